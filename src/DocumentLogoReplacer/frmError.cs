namespace DocumentLogoReplacer
{
    /// <summary>
    /// The errors of adding files, under their title.
    /// </summary>
    public class frmError : frmMessage
    {
        public frmError(string title, string text)
        {
            this.Text = title;
            this.lblMsg.Text = title;
            this.txtMsg.Text = text;
        }
    }
}
