/*
 * A fixed progress window for a run. Its bar, file label and timer are public so code outside can
 * set them, while Pause and Stop only write flags on frmMain.Instance. The elapsed time counts
 * from when this form was built, and the static Instance points to the most recently built form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// Shows a run's progress, the file at hand and the time it has taken; Stop ends the run after
    /// the current document and Pause holds it.
    /// </summary>
    public class frmProgress : Form
    {
        public static frmProgress Instance = null;

        public ProgressBar progressBar1;
        public Label lblOutputFile;
        public Timer timTime;
        private Label lblTime;
        private Button btnPause;
        private Button btnStop;
        private IContainer components = null;
        /// <summary>
        /// Set when the form is built, so the elapsed time also counts any time before it is shown.
        /// </summary>
        private DateTime started = DateTime.Now;

        public frmProgress()
        {
            InitializeComponent();
            // Each new form replaces the previous one here, and nothing in this class clears it.
            Instance = this;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.progressBar1 = new ProgressBar();
            this.lblOutputFile = new Label();
            this.lblTime = new Label();
            this.btnPause = new Button();
            this.btnStop = new Button();
            this.timTime = new Timer(this.components);
            this.SuspendLayout();
            this.lblOutputFile.Location = new Point(12, 12);
            this.lblOutputFile.Size = new Size(396, 20);
            this.progressBar1.Location = new Point(12, 38);
            this.progressBar1.Size = new Size(396, 23);
            this.lblTime.Location = new Point(12, 72);
            this.lblTime.Size = new Size(150, 20);
            this.btnPause.Location = new Point(252, 68);
            this.btnPause.Size = new Size(75, 26);
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new EventHandler(this.btnPause_Click);
            this.btnStop.Location = new Point(333, 68);
            this.btnStop.Size = new Size(75, 26);
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.timTime.Interval = 1000;
            this.timTime.Tick += new EventHandler(this.timTime_Tick);
            this.ClientSize = new Size(420, 106);
            this.Controls.Add(this.lblOutputFile);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnStop);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Please wait...";
            this.ResumeLayout(false);
        }

        private void timTime_Tick(object sender, EventArgs e)
        {
            // After 1 hour, 2 minutes and 5 seconds this shows 01:02:05.
            this.lblTime.Text = (DateTime.Now - this.started).ToString(@"hh\:mm\:ss");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Stop only sets the flag and does not close this window.
            frmMain.Instance.OperationStopped = true;
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            frmMain.Instance.OperationPaused = !frmMain.Instance.OperationPaused;
            // The caption names what the next click will do: Resume while paused, Pause while
            // running.
            this.btnPause.Text = frmMain.Instance.OperationPaused ? "Resume" : "Pause";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
