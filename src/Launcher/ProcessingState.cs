using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;

namespace Launcher
{
    /// <summary>
    /// The Word instance that a run or an extraction works through, made once by its ProgID and
    /// quit and released before and after each run.
    /// </summary>
    public static class ProcessingState
    {
        public static object WordApplication = null;

        public static void EnsureWordApplication()
        {
            if (WordApplication == null)
            {
                WordApplication = Interaction.CreateObject("Word.Application");
            }
        }

        /// <summary>
        /// Quits the Word instance that the program made. A Word that is already gone leaves it to
        /// ReleaseWord.
        /// </summary>
        public static void QuitWord()
        {
            if (WordApplication == null) return;
            try
            {
                WordApplication.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, WordApplication, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releases the instance once it has quit, so the next run makes a new one.
        /// </summary>
        public static void ReleaseWord()
        {
            if (WordApplication != null && Marshal.IsComObject(WordApplication))
            {
                Marshal.ReleaseComObject(WordApplication);
            }
            WordApplication = null;
        }

        /// <summary>
        /// A run starts and ends unpaused.
        /// </summary>
        public static void ResetPause()
        {
            DocumentLogoReplacer.frmMain.Instance.OperationPaused = false;
        }

        /// <summary>
        /// Builds DialogHelper.SupportedExtensions from the document patterns of DocumentFileFilter.
        /// </summary>
        public static string InitSupportedExtensions()
        {
            string extensions = "";
            foreach (string pattern in DialogHelper.DocumentFileFilter.Split('|')[1].Split(';'))
            {
                extensions += StringTable.Get(14313) + pattern.Substring(1) + StringTable.Get(14316);
            }
            return DialogHelper.SupportedExtensions = extensions;
        }
    }
}
