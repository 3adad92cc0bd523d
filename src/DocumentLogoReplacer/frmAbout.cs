/*
 * Builds a fixed-size dialog showing the title with the product version and either the licensee
 * from LDT or a trial line.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Launcher;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// The program's name, version and licensee.
    /// </summary>
    public class frmAbout : Form
    {
        /// <summary>
        /// The licensee, set by LicenseValidator from a valid licence; empty in a trial.
        /// </summary>
        public static string LDT = "";

        /// <summary>
        /// A trial's allowance: the replacements it counts in lstbufluf stop at its length.
        /// </summary>
        public static string[] bufluf = new string[10];
        public static List<string> lstbufluf = new List<string>();

        private Label lblTitle;
        private Label lblLicense;
        private Button btnOK;

        public frmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LDT is read once here, so a licensee set after the form is built shows only in a new
        /// instance.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblLicense = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 16);
            this.lblTitle.Size = new Size(336, 20);
            this.lblTitle.Text = DialogHelper.AppTitle + " " + Application.ProductVersion;
            this.lblLicense.Location = new Point(12, 46);
            this.lblLicense.Size = new Size(336, 20);
            this.lblLicense.Text = LDT == string.Empty ? "Unlicensed trial" : "Licensed to: " + LDT;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(273, 80);
            this.btnOK.Size = new Size(75, 26);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(360, 118);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
