/*
 * A fixed dialog that asks for a subfolder name. OK or Enter returns DialogResult.OK and Cancel or
 * Escape returns DialogResult.Cancel; callers read the typed name from the public txtSubfolder.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// Asks for the name of the subfolder that the results are saved to, beside each document.
    /// </summary>
    public class frmOutputSubFolder : Form
    {
        public TextBox txtSubfolder;
        private Label lblSubfolder;
        private Button btnOK;
        private Button btnCancel;

        public frmOutputSubFolder()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblSubfolder = new Label();
            this.txtSubfolder = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblSubfolder.Location = new Point(12, 12);
            this.lblSubfolder.Size = new Size(336, 20);
            this.lblSubfolder.Text = "Subfolder name:";
            this.txtSubfolder.Location = new Point(12, 36);
            this.txtSubfolder.Size = new Size(336, 22);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(192, 70);
            this.btnOK.Size = new Size(75, 26);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(273, 70);
            this.btnCancel.Size = new Size(75, 26);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 108);
            this.Controls.Add(this.lblSubfolder);
            this.Controls.Add(this.txtSubfolder);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "New Subfolder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
