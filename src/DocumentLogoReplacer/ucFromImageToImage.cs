/*
 * A tile that pairs an extracted image with its replacement. The left picture shows the file given
 * at construction, Replace with... puts the user's chosen file into ToImageFilepath and the right
 * picture, and FromToWordImages collects the document places added through AddFromToWordImage.
 * Both pictures hold in-memory copies, and the control disposes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Launcher;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// One extracted image, with the places in the documents where it stands, and the image the
    /// user picks to replace it.
    /// </summary>
    public class ucFromImageToImage : UserControl
    {
        public string ImageFilepath = "";
        /// <summary>
        /// Stays empty until a file is picked, and a cancelled dialog leaves it and the picture
        /// unchanged.
        /// </summary>
        public string ToImageFilepath = "";
        public List<FromToWordImage> FromToWordImages = new List<FromToWordImage>();
        public PictureBox picToImage;
        private PictureBox picFromImage;
        private Button btnBrowse;

        public ucFromImageToImage(string imageFilepath)
        {
            InitializeComponent();
            this.ImageFilepath = imageFilepath;
            this.picFromImage.Image = LoadImage(imageFilepath);
        }

        private void InitializeComponent()
        {
            this.picFromImage = new PictureBox();
            this.picToImage = new PictureBox();
            this.btnBrowse = new Button();
            this.SuspendLayout();
            this.picFromImage.BackColor = Color.DimGray;
            this.picFromImage.Location = new Point(4, 4);
            this.picFromImage.Size = new Size(100, 100);
            this.picFromImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.picToImage.BackColor = Color.DimGray;
            this.picToImage.Location = new Point(112, 4);
            this.picToImage.Size = new Size(100, 100);
            this.picToImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnBrowse.Location = new Point(112, 108);
            this.btnBrowse.Size = new Size(100, 26);
            this.btnBrowse.Text = "Replace with...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.Controls.Add(this.picFromImage);
            this.Controls.Add(this.picToImage);
            this.Controls.Add(this.btnBrowse);
            this.Size = new Size(216, 138);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both pictures hold Bitmaps made by LoadImage, so the control disposes them with
                // itself.
                picFromImage.Image?.Dispose();
                picToImage.Image?.Dispose();
            }
            base.Dispose(disposing);
        }

        public void AddFromToWordImage(FromToWordImage fromToWordImage)
        {
            this.FromToWordImages.Add(fromToWordImage);
        }

        /// <summary>
        /// Reads the image into memory, so the file stays free to be compared or deleted.
        /// </summary>
        private static Image LoadImage(string filepath)
        {
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(filepath)))
            {
                // Image.FromStream needs its stream open for as long as the image lives, so a new
                // Bitmap copies it before the using block disposes the stream.
                return new Bitmap(Image.FromStream(stream));
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DialogHelper.ImagesDialogFilter;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.ToImageFilepath = dlg.FileName;
                this.picToImage.Image = LoadImage(dlg.FileName);
            }
        }
    }
}
