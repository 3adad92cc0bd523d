/*
 * Builds a two-level launcher menu from strings looked up by numeric key in StringTable. Each of
 * ten category captions becomes a submenu of the menu passed to BuildMenu, and each submenu holds
 * product entries that start a process when clicked. Product captions and launch strings sit in
 * two parallel lists of equal length, and a shared marker entry ends each category's run.
 * BuildMenu walks those lists in order and hands consecutive runs to successive categories. It
 * stores each product's launch string in the item's Tag, where ProductItem_Click reads it back.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;using System.Diagnostics; 
namespace Launcher
{
	/// <summary>
	/// Holds the three lookup lists that BuildMenu fills. Nothing is shared between instances.
	/// </summary>
	class LauncherMenu
	{
		private ToolStripMenuItem parentMenu=null;
		/// <summary>
		/// Ten entries, one per submenu, in the order the submenus appear.
		/// </summary>
		private List<string> categoryTitles=new List<string>();
		/// <summary>
		/// Each run of captions up to a marker entry (StringTable key 3788) belongs to one
		/// category. The final run has no trailing marker.
		/// </summary>
		private List<string> productTitles = new List<string>();
		/// <summary>
		/// Index-aligned with productTitles: entry k is the launch string for caption k. Marker
		/// slots sit at the same indices, so they are never read.
		/// </summary>
		private List<string> productTargets = new List<string>();
		public LauncherMenu()
		{
		}
		
		/// <summary>
		/// The lists are appended to and never cleared, so the method is meant to run once per
		/// instance. A second call would add ten more categories built from the entries already in
		/// the lists.
		/// </summary>
		public void BuildMenu(ToolStripMenuItem menu)
		{
			parentMenu=menu;
			
			// Category captions pass through ErrorFormatter.Format. Product captions and launch
			// strings are used exactly as StringTable.Get returns them.
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(879)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(916)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(953)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(986)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(1043)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(1076)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(1111)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(1156)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(1199)));
			categoryTitles.Add(global::Launcher.ErrorFormatter.Format(global::Launcher.StringTable.Get(1240)));

			// 73 entries, matching productTitles. The key-3788 entries at indices 23, 31, 40, 49,
			// 53, 57, 63, 67 and 70 mirror the markers in the caption list.
			productTargets.Add(global::Launcher.StringTable.Get(1277));
			productTargets.Add(global::Launcher.StringTable.Get(1382));
			productTargets.Add(global::Launcher.StringTable.Get(1503));
			productTargets.Add(global::Launcher.StringTable.Get(1624));
			productTargets.Add(global::Launcher.StringTable.Get(1719));
			productTargets.Add(global::Launcher.StringTable.Get(1826));
			productTargets.Add(global::Launcher.StringTable.Get(1931));
			productTargets.Add(global::Launcher.StringTable.Get(2036));
			productTargets.Add(global::Launcher.StringTable.Get(2141));
			productTargets.Add(global::Launcher.StringTable.Get(2246));
			productTargets.Add(global::Launcher.StringTable.Get(2355));
			productTargets.Add(global::Launcher.StringTable.Get(2472));
			productTargets.Add(global::Launcher.StringTable.Get(2591));
			productTargets.Add(global::Launcher.StringTable.Get(2700));
			productTargets.Add(global::Launcher.StringTable.Get(2805));
			productTargets.Add(global::Launcher.StringTable.Get(2914));
			productTargets.Add(global::Launcher.StringTable.Get(3023));
			productTargets.Add(global::Launcher.StringTable.Get(3132));
			productTargets.Add(global::Launcher.StringTable.Get(3241));
			productTargets.Add(global::Launcher.StringTable.Get(3350));
			productTargets.Add(global::Launcher.StringTable.Get(3461));
			productTargets.Add(global::Launcher.StringTable.Get(3570));
			productTargets.Add(global::Launcher.StringTable.Get(3679));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(3791));
			productTargets.Add(global::Launcher.StringTable.Get(3900));
			productTargets.Add(global::Launcher.StringTable.Get(4007));
			productTargets.Add(global::Launcher.StringTable.Get(4108));
			productTargets.Add(global::Launcher.StringTable.Get(4217));
			productTargets.Add(global::Launcher.StringTable.Get(4322));
			productTargets.Add(global::Launcher.StringTable.Get(4433));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(4542));
			productTargets.Add(global::Launcher.StringTable.Get(4653));
			productTargets.Add(global::Launcher.StringTable.Get(4760));
			productTargets.Add(global::Launcher.StringTable.Get(4855));
			productTargets.Add(global::Launcher.StringTable.Get(4964));
			productTargets.Add(global::Launcher.StringTable.Get(1503));
			productTargets.Add(global::Launcher.StringTable.Get(5073));
			productTargets.Add(global::Launcher.StringTable.Get(5164));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(5275));
			productTargets.Add(global::Launcher.StringTable.Get(5374));
			productTargets.Add(global::Launcher.StringTable.Get(5483));
			productTargets.Add(global::Launcher.StringTable.Get(5586));
			productTargets.Add(global::Launcher.StringTable.Get(5683));
			productTargets.Add(global::Launcher.StringTable.Get(5768));
			productTargets.Add(global::Launcher.StringTable.Get(5859));
			productTargets.Add(global::Launcher.StringTable.Get(5964));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(1503));
			productTargets.Add(global::Launcher.StringTable.Get(6063));
			productTargets.Add(global::Launcher.StringTable.Get(6172));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(6273));
			productTargets.Add(global::Launcher.StringTable.Get(6388));
			productTargets.Add(global::Launcher.StringTable.Get(6503));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(6618));
			productTargets.Add(global::Launcher.StringTable.Get(6721));
			productTargets.Add(global::Launcher.StringTable.Get(6818));
			productTargets.Add(global::Launcher.StringTable.Get(6923));
			productTargets.Add(global::Launcher.StringTable.Get(7016));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(7119));
			productTargets.Add(global::Launcher.StringTable.Get(7216));
			productTargets.Add(global::Launcher.StringTable.Get(7311));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(7406));
			productTargets.Add(global::Launcher.StringTable.Get(7495));
			productTargets.Add(global::Launcher.StringTable.Get(3788));
			productTargets.Add(global::Launcher.StringTable.Get(7598));
			productTargets.Add(global::Launcher.StringTable.Get(7691));

			// Nine marker entries split these 73 captions into ten runs of 23, 7, 8, 8, 3, 3, 5,
			// 3, 2 and 2 products, one run per category in order.
			productTitles.Add(global::Launcher.StringTable.Get(7810));
			productTitles.Add(global::Launcher.StringTable.Get(7853));
			productTitles.Add(global::Launcher.StringTable.Get(7916));
			productTitles.Add(global::Launcher.StringTable.Get(7951));
			productTitles.Add(global::Launcher.StringTable.Get(7986));
			productTitles.Add(global::Launcher.StringTable.Get(8025));
			productTitles.Add(global::Launcher.StringTable.Get(8062));
			productTitles.Add(global::Launcher.StringTable.Get(8099));
			productTitles.Add(global::Launcher.StringTable.Get(8136));
			productTitles.Add(global::Launcher.StringTable.Get(8173));
			productTitles.Add(global::Launcher.StringTable.Get(8214));
			productTitles.Add(global::Launcher.StringTable.Get(8263));
			productTitles.Add(global::Launcher.StringTable.Get(8314));
			productTitles.Add(global::Launcher.StringTable.Get(8355));
			productTitles.Add(global::Launcher.StringTable.Get(8392));
			productTitles.Add(global::Launcher.StringTable.Get(8433));
			productTitles.Add(global::Launcher.StringTable.Get(8474));
			productTitles.Add(global::Launcher.StringTable.Get(8515));
			productTitles.Add(global::Launcher.StringTable.Get(8556));
			productTitles.Add(global::Launcher.StringTable.Get(8597));
			productTitles.Add(global::Launcher.StringTable.Get(8640));
			productTitles.Add(global::Launcher.StringTable.Get(8681));
			productTitles.Add(global::Launcher.StringTable.Get(8722));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(8763));
			productTitles.Add(global::Launcher.StringTable.Get(8812));
			productTitles.Add(global::Launcher.StringTable.Get(8857));
			productTitles.Add(global::Launcher.StringTable.Get(8896));
			productTitles.Add(global::Launcher.StringTable.Get(8943));
			productTitles.Add(global::Launcher.StringTable.Get(8986));
			productTitles.Add(global::Launcher.StringTable.Get(9037));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(9084));
			productTitles.Add(global::Launcher.StringTable.Get(9135));
			productTitles.Add(global::Launcher.StringTable.Get(9182));
			productTitles.Add(global::Launcher.StringTable.Get(9217));
			productTitles.Add(global::Launcher.StringTable.Get(9266));
			productTitles.Add(global::Launcher.StringTable.Get(9315));
			productTitles.Add(global::Launcher.StringTable.Get(9364));
			productTitles.Add(global::Launcher.StringTable.Get(9413));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(9466));
			productTitles.Add(global::Launcher.StringTable.Get(9503));
			productTitles.Add(global::Launcher.StringTable.Get(9550));
			productTitles.Add(global::Launcher.StringTable.Get(9591));
			productTitles.Add(global::Launcher.StringTable.Get(9626));
			productTitles.Add(global::Launcher.StringTable.Get(9645));
			productTitles.Add(global::Launcher.StringTable.Get(9674));
			productTitles.Add(global::Launcher.StringTable.Get(9719));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(9756));
			productTitles.Add(global::Launcher.StringTable.Get(9793));
			productTitles.Add(global::Launcher.StringTable.Get(9842));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(9881));
			productTitles.Add(global::Launcher.StringTable.Get(9936));
			productTitles.Add(global::Launcher.StringTable.Get(9991));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(10046));
			productTitles.Add(global::Launcher.StringTable.Get(10087));
			productTitles.Add(global::Launcher.StringTable.Get(10120));
			productTitles.Add(global::Launcher.StringTable.Get(10163));
			productTitles.Add(global::Launcher.StringTable.Get(10192));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(10233));
			productTitles.Add(global::Launcher.StringTable.Get(10270));
			productTitles.Add(global::Launcher.StringTable.Get(10299));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(10330));
			productTitles.Add(global::Launcher.StringTable.Get(10355));
			productTitles.Add(global::Launcher.StringTable.Get(3788));
			productTitles.Add(global::Launcher.StringTable.Get(10398));
			productTitles.Add(global::Launcher.StringTable.Get(10427));
			
			
			// Index of the next unread entry in both parallel lists. It carries over between
			// categories, so each category resumes just after the previous marker.
			int position = 0;
			for (int i = 0; i < categoryTitles.Count; i++)
			{
				var categoryItem = new ToolStripMenuItem(categoryTitles[i]);
				
				// The category submenu is added before its products are known, so it stays in the
				// menu even if its run is empty.
				menu.DropDownItems.Add(categoryItem);
				
				// Inside this loop j and position advance together, so position always equals j
				// when an item is added.
				for (int j = position; j < productTitles.Count; j++)
				{

					// A marker ends the current category. For example, in the first category j
					// runs from 0 to 22 and adds 23 items. At j = 23 the marker is hit, position
					// becomes 24, and the next category starts there.
					if (productTitles[j] != global::Launcher.StringTable.Get(3788))
					{
												
						var productItem = new ToolStripMenuItem(productTitles[j]);
						
						var itemIndex = categoryItem.DropDownItems.Add(productItem);
						
						// Because position equals j here, the launch string taken is the one at
						// the same index as the caption.
						productItem.Tag=productTargets[position];
						productItem.Click += new System.EventHandler(ProductItem_Click);
						
						position++;
					}else{
						// Steps past the marker so the next category does not start on it. If the
						// markers ran out before the categories did, position would already equal
						// productTitles.Count, and the remaining submenus would stay empty. The
						// last category instead ends when the list ends.
						position++;
						break;
					}
				}
			}
			
		}
		/// <summary>
		/// Only product items are wired to this handler, and each had its Tag set in BuildMenu, so
		/// Tag is non-null here.
		/// </summary>
		private void ProductItem_Click(object sender, EventArgs e)
		{
			var clickedItem=(ToolStripMenuItem)sender;
			
			// The whole launch string is passed to Process.Start as the file name, with no
			// separate argument string.
			var process = System.Diagnostics.Process.Start(clickedItem.Tag.ToString());
			// Process.Start can return null when no new process is started, hence the
			// null-conditional. Disposing releases only this Process object, not the program that
			// was started.
			process?.Dispose();
		}
	}
}
