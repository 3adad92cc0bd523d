/*
 * A fixed dialog saying the trial is used up. Buy hands the purchase address to the shell, Enter
 * License Key opens frmAdeia over it, and Close or Escape returns DialogResult.Cancel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Launcher;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// Shown when a trial has used its allowance: buy the program or enter a licence key.
    /// </summary>
    public class frmPleaseBuy : Form
    {
        private Label lblMessage;
        private Button btnBuy;
        private Button btnEnterKey;
        private Button btnClose;

        public frmPleaseBuy()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnBuy = new Button();
            this.btnEnterKey = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(376, 40);
            this.lblMessage.Text = "The trial version has replaced as many images as it can. Please buy the program to go on.";
            this.btnBuy.BackColor = Color.Gold;
            this.btnBuy.Image = ImageResources.cart_icon_b_24;
            this.btnBuy.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnBuy.Location = new Point(12, 64);
            this.btnBuy.Size = new Size(120, 30);
            this.btnBuy.Text = "Buy";
            this.btnBuy.Click += new EventHandler(this.btnBuy_Click);
            this.btnEnterKey.Image = ImageResources.key1;
            this.btnEnterKey.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnEnterKey.Location = new Point(140, 64);
            this.btnEnterKey.Size = new Size(140, 30);
            this.btnEnterKey.Text = "Enter License Key";
            this.btnEnterKey.Click += new EventHandler(this.btnEnterKey_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(308, 64);
            this.btnClose.Size = new Size(80, 30);
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(400, 106);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnBuy);
            this.Controls.Add(this.btnEnterKey);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = DialogHelper.AppTitle;
            this.ResumeLayout(false);
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            // Neither Buy nor key entry closes this dialog, so the user can still close it
            // afterwards.
            Process.Start(DialogHelper.PurchaseUrl);
        }

        private void btnEnterKey_Click(object sender, EventArgs e)
        {
            frmAdeia frmAdeia = new frmAdeia();
            frmAdeia.ShowDialog(this);
        }
    }
}
