/*
 * A resizable dialog with a one-line label over a read-only, scrolling text box that grows with
 * the window; OK or Enter closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// A message above a longer text, such as the errors of a run.
    /// </summary>
    public class frmMessage : Form
    {
        public Label lblMsg;
        public TextBox txtMsg;
        private Button btnOK;

        public frmMessage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMsg = new Label();
            this.txtMsg = new TextBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblMsg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMsg.Location = new Point(12, 12);
            this.lblMsg.Size = new Size(496, 20);
            this.txtMsg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtMsg.Location = new Point(12, 38);
            this.txtMsg.Multiline = true;
            this.txtMsg.ReadOnly = true;
            this.txtMsg.ScrollBars = ScrollBars.Both;
            this.txtMsg.Size = new Size(496, 250);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(433, 298);
            this.btnOK.Size = new Size(75, 26);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(520, 336);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.btnOK);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Launcher.DialogHelper.AppTitle;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
