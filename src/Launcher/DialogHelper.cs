using System;
using System.IO;
using System.Windows.Forms;

namespace Launcher
{
    /// <summary>
    /// The program's title, message boxes, file dialog filters, web addresses and working folders.
    /// </summary>
    public static class DialogHelper
    {
        public static string AppTitle = Application.ProductName;

        /// <summary>
        /// The documents that can be added to the list.
        /// </summary>
        public static string DocumentFileFilter = "Word Documents (*.doc;*.docx;*.docm;*.dot;*.dotx;*.dotm;*.rtf)|*.doc;*.docx;*.docm;*.dot;*.dotx;*.dotm;*.rtf|All Files (*.*)|*.*";

        public static string ImagesDialogFilter = "Images (*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tif;*.tiff;*.wmf;*.emf)|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tif;*.tiff;*.wmf;*.emf|All Files (*.*)|*.*";

        /// <summary>
        /// Each extension of DocumentFileFilter wrapped the way AddFolder wraps a file's extension
        /// before it looks it up here.
        /// </summary>
        public static string SupportedExtensions = ProcessingState.InitSupportedExtensions();

        public static string[] StartupArgs = null;

        /// <summary>
        /// The folder that the current extraction saves its images to.
        /// </summary>
        public static string TempFolder = "";

        public static string ExtractedImagesDir = Path.Combine(Path.GetTempPath(), AppTitle);

        // The product's web addresses are not part of this source.
        public static string WebsiteUrl = "";
        public static string SupportUrl = "";
        public static string PurchaseUrl = "";

        public static string FeedbackSubject = AppTitle + " " + Application.ProductVersion;

        public static void ShowMessage(string message)
        {
            MessageBox.Show(ErrorFormatter.Format(message), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void Show(string message)
        {
            ShowMessage(message);
        }

        public static DialogResult AskYesNo(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowQuestion(string message, string caption)
        {
            return AskYesNo(ErrorFormatter.Format(message), caption);
        }
    }
}
