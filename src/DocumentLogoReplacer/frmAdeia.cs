/*
 * A dialog that takes an e-mail address; its Activate button passes the form itself to
 * LicenseActivator and starts activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Launcher;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// Activates the licence bought under an e-mail address on this computer, through
    /// LicenseActivator.
    /// </summary>
    public class frmAdeia : Form
    {
        public TextBox txtEmail;
        private Label lblEmail;
        private Button btnActivate;
        private Button btnCancel;

        public frmAdeia()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.btnActivate = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblEmail.Location = new Point(12, 12);
            this.lblEmail.Size = new Size(336, 20);
            this.lblEmail.Text = "E-mail address of the purchase:";
            this.txtEmail.Location = new Point(12, 36);
            this.txtEmail.Size = new Size(336, 22);
            this.btnActivate.Image = ImageResources.key1;
            this.btnActivate.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnActivate.Location = new Point(168, 70);
            this.btnActivate.Size = new Size(99, 26);
            this.btnActivate.Text = "Activate";
            this.btnActivate.Click += new EventHandler(this.Activate);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(273, 70);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnActivate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 108);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Enter License Key";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Activate(object sender, EventArgs e)
        {
            // MainForm is set before ActivateLicense runs; txtEmail is public, so the address is
            // reachable through that form.
            LicenseActivator.MainForm = this;
            LicenseActivator.ActivateLicense();
        }
    }
}
