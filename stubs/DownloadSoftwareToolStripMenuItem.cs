/*
 * Stand-in for the menu item of the maker's own library that lists its other programs for
 * download. That library is not available; this item only takes its place in the main menu.
 */
using System.Windows.Forms;

namespace com._4dots_software.download_software
{
    public class DownloadSoftwareToolStripMenuItem : ToolStripMenuItem
    {
    }
}
