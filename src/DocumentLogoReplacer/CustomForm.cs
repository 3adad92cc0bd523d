using System.Windows.Forms;

namespace DocumentLogoReplacer
{
    /// <summary>
    /// The common base of the program's main window and its trial screen.
    /// </summary>
    public class CustomForm : Form
    {
    }
}
