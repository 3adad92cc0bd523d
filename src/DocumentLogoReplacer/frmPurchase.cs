/*
 * Shows a borderless modal dialog that reports the license or trial state and offers buying,
 * activating, continuing or exiting. The constructor picks the layout. With an expired message, it
 * hides the trial button and countdown and moves the renew button into their place. With a
 * days-remaining message, it parses two stored timestamps and ends the process if the clock reads
 * earlier than either. It then either shows the current trial day or falls back to the expired
 * layout. A one-second timer counts TimerCount down, refreshes the countdown label, and at zero
 * enables the trial button and may close the dialog with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
using Launcher;

namespace DocumentLogoReplacer
{
	public class frmPurchase : CustomForm
	{

		/// <summary>
		/// Process-wide flag, set the first time a days-remaining dialog finds itself inside the
		/// period, so that the frmMain creation below happens once. The activate and renew handlers
		/// also read it to decide whether to show this form again.
		/// </summary>
		public static bool RenMove=false;

		/// <summary>
		/// Shared across instances: holds the message type from the most recent parameterised
		/// constructor.
		/// </summary>
		public static DisplayMessageType1 Msg;
		private Button BBuy;
		private Label lblDescription;
		private Button btnTrial;
		private Label lblTimerInfo;
		private System.Windows.Forms.Timer timer1;
		private Label label1;
		private Button btnActivate;
		private Button btnRenew;
		/// <summary>
		/// Raw timestamp strings from the three-argument constructor, in the fourteen-digit form
		/// ParseDate reads.
		/// </summary>
		public static string Datefrom= "";
		public static string Datelast= "";
		/// <summary>
		/// Every constructor overwrites this with the newest form.
		/// </summary>
		public static frmPurchase Instance=null;

		/// <summary>
		/// Defaults that only the in-period branch of the three-argument constructor replaces.
		/// </summary>
		public int TrialDay = 1;
		public int RemainingDays = 30;
		/// <summary>
		/// Ticks left before the trial button is enabled; at the 1000 ms timer interval, 10 means
		/// ten seconds.
		/// </summary>
		public int TimerCount = 10;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the controls, with the countdown timer already enabled by InitializeComponent.
		/// </summary>
		public frmPurchase()
		{
			InitializeComponent();
			Instance= this;
		}

		/// <summary>
		/// Only swaps the description text for an expired license; the trial button and countdown
		/// stay as designed.
		/// </summary>
		public frmPurchase(DisplayMessageType1 msgtype):this()
		{
			if(msgtype == DisplayMessageType1.License_Expired)
			{
				lblDescription.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(22151));
			}
			Msg= msgtype;
		}


		public frmPurchase(DisplayMessageType1 msgtype, string datefrom, string datelast):this()
		{
			Msg= msgtype;
			Datefrom= datefrom;
			Datelast= datelast;
			
			if(msgtype == DisplayMessageType1.License_Expired)
			{
				lblDescription.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(22151));
				btnTrial.Enabled=false;
				btnTrial.Visible=false;
				
				lblTimerInfo.Visible=false;
				timer1.Enabled=false;
				btnRenew.Visible=true;
				btnRenew.Left = btnTrial.Left;
				btnRenew.Top = btnTrial.Top;
			
			}
			else if(msgtype == DisplayMessageType1.License_N_Days_Remaining)
			{
				// Starts at the current time. If parsing fails and the key opened under
				// HKEY_CURRENT_USER does not exist, the process goes on with now as the start, so
				// the elapsed days come out as zero and TrialDay as 1.
				DateTime dFrom = DateTime.Now;
				try
				{
					dFrom= ParseDate(datefrom);
				}
				catch
				{
					RegistryKey rUninst = Registry.CurrentUser;
					rUninst = rUninst.OpenSubKey(ErrorFormatter.DecryptString(StringTable.GetLangString(22365)));
					if(rUninst != null)
					{
						Environment.Exit(0);
					}	
				}
				DateTime dLast = DateTime.Now;
				try
				{
					dLast= ParseDate(datelast);
				}
				catch
				{
					RegistryKey rUninst = Registry.CurrentUser;
					rUninst = rUninst.OpenSubKey(ErrorFormatter.DecryptString(StringTable.GetLangString(22365)));
					if(rUninst != null)
					{
						Environment.Exit(0);
					}	
				}
				
				DateTime d = DateTime.Now;
							
				// A clock earlier than the recorded start ends the process.
				if(d.CompareTo(dFrom)<0)
				{
					Environment.Exit(0);
					this.Dispose();
					SettingsHelper.RenMove= true;
				}
				else
				{
					d= DateTime.Now;
					// The same check against the last recorded timestamp.
					if(d.CompareTo(dLast)<0)
					{
						Environment.Exit(0);
						this.Dispose();
						SettingsHelper.RenMove= true;
					}
					else
					{

						// The period ends at dFrom plus a day count read from the string table;
						// the dialog is in-period while that end is not earlier than now.
						d= dFrom.AddDays(Int32.Parse(ErrorFormatter.DecryptString(StringTable.GetLangString(22386))));
						if(!(d.CompareTo(DateTime.Now)<0))
						{
							// check delta
							d= DateTime.Now;
							// TimeSpan.Days truncates. For example, with a start at 10:00 and now
							// two days and 23 hours later, dd.Days is 2, so TrialDay is 3 and
							// RemainingDays is the count minus 2.
							TimeSpan dd = d.Subtract(dFrom);
							int ddd = Int32.Parse(ErrorFormatter.DecryptString(StringTable.GetLangString(22386))) - dd.Days;
							TrialDay= dd.Days + 1;
							RemainingDays= ddd	;
							// Default text; each branch below replaces it when the UI culture name
							// matches, and otherwise it stays.
							lblDescription.Text= StringTable.GetLangString(22435) + TrialDay.ToString() + StringTable.GetLangString(22466) + RemainingDays.ToString() + StringTable.GetLangString(22577) ;
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12163))
							{
								lblDescription.Text= StringTable.GetLangString(22835) + TrialDay.ToString() + StringTable.GetLangString(22882) + RemainingDays.ToString() + StringTable.GetLangString(22995) ;
							}
							else
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12141))
							{
								lblDescription.Text= StringTable.GetLangString(23339) + TrialDay.ToString() + StringTable.GetLangString(23372) + RemainingDays.ToString() + StringTable.GetLangString(23487) ;
							}
							else
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12174))
							{
								lblDescription.Text= StringTable.GetLangString(23855) + TrialDay.ToString() + StringTable.GetLangString(23880) + RemainingDays.ToString() + StringTable.GetLangString(24007) ;
							}
							else
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12152))
							{
								lblDescription.Text= StringTable.GetLangString(24275) + TrialDay.ToString() + StringTable.GetLangString(24312) + RemainingDays.ToString() + StringTable.GetLangString(24456) ;
							}
							else
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12185))
							{
								lblDescription.Text= StringTable.GetLangString(24778) + TrialDay.ToString() + StringTable.GetLangString(24807) + RemainingDays.ToString() + StringTable.GetLangString(24918) ;
							}
							else
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12209))
							{
								lblDescription.Text= StringTable.GetLangString(25190) + TrialDay.ToString() + StringTable.GetLangString(25213) + RemainingDays.ToString() + StringTable.GetLangString(25254) ;
							}
							else
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12196))
							{
								lblDescription.Text= StringTable.GetLangString(25424) + TrialDay.ToString() + StringTable.GetLangString(25441) + RemainingDays.ToString() + StringTable.GetLangString(25472) ;
							}
							else
							if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12220))
							{
								lblDescription.Text= StringTable.GetLangString(25555) + TrialDay.ToString() + StringTable.GetLangString(25598) + RemainingDays.ToString() + StringTable.GetLangString(25734) ;
							}

							// On the first in-period dialog only, creates a frmMain, publishes it
							// as frmMain.Instance and enables its timer without showing it.
							if(!RenMove)
							{
								RenMove= true;
								frmMain ff= new frmMain();
								frmMain.Instance=ff ;
								frmMain.Instance.timer1.Enabled= true;
							}
						}
						else
						{
							// Period over: same layout as the expired case above.
							lblDescription.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(22151));
							btnTrial.Enabled=false;
							btnTrial.Visible=false;
						
							lblTimerInfo.Visible=false;
							timer1.Enabled=false;
							btnRenew.Visible=true;
							btnRenew.Left = btnTrial.Left;
							btnRenew.Top = btnTrial.Top;

						}
					}

				}
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPurchase));
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.btnRenew = new System.Windows.Forms.Button();
			this.btnActivate = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lblTimerInfo = new System.Windows.Forms.Label();
			this.btnTrial = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.BBuy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// btnRenew
			// 
			this.btnRenew.Image = ImageResources.exit;
			resources.ApplyResources(this.btnRenew, StringTable.GetLangString(11310));
			this.btnRenew.Name = StringTable.GetLangString(11310);
			this.btnRenew.UseVisualStyleBackColor = true;
			this.btnRenew.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnActivate
			// 
			this.btnActivate.Image = ImageResources.key1;
			resources.ApplyResources(this.btnActivate, StringTable.GetLangString(11164));
			this.btnActivate.Name = StringTable.GetLangString(11164);
			this.btnActivate.UseVisualStyleBackColor = true;
			this.btnActivate.Click += new System.EventHandler(this.btnRenew_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, StringTable.GetLangString(11325));
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.DarkBlue;
			this.label1.Name = StringTable.GetLangString(11325);
			// 
			// lblTimerInfo
			// 
			resources.ApplyResources(this.lblTimerInfo, StringTable.GetLangString(22113));
			this.lblTimerInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblTimerInfo.ForeColor = System.Drawing.Color.DarkBlue;
			this.lblTimerInfo.Name = StringTable.GetLangString(22113);
			// 
			// btnTrial
			// 
			resources.ApplyResources(this.btnTrial, StringTable.GetLangString(11042));
			this.btnTrial.Image = ImageResources.arrow_right_blue;
			this.btnTrial.Name = StringTable.GetLangString(11042);
			this.btnTrial.UseVisualStyleBackColor = true;
			this.btnTrial.Click += new System.EventHandler(this.btnTrial_Click);
			// 
			// lblDescription
			// 
			this.lblDescription.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblDescription, StringTable.GetLangString(20979));
			this.lblDescription.Name = StringTable.GetLangString(20979);
			this.lblDescription.Click += new System.EventHandler(this.lblTimerInfo_Click);
			// 
			// BBuy
			// 
			this.BBuy.BackColor = System.Drawing.Color.Gold;
			resources.ApplyResources(this.BBuy, StringTable.GetLangString(11124));
			this.BBuy.ForeColor = System.Drawing.Color.DarkBlue;
			this.BBuy.Image = ImageResources.cart_icon_b_24;
			this.BBuy.Name = StringTable.GetLangString(11124);
			this.BBuy.UseVisualStyleBackColor = false;
			this.BBuy.Click += new System.EventHandler(this.BBuy_Click);
			// 
			// frmPurchase
			// 
			resources.ApplyResources(this, StringTable.GetLangString(11265));
			this.Controls.Add(this.btnRenew);
			this.Controls.Add(this.btnActivate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblTimerInfo);
			this.Controls.Add(this.btnTrial);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.BBuy);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = StringTable.GetLangString(22128);
			this.ShowInTaskbar = true;
			this.Load += new System.EventHandler(this.frmPurchase_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	

		/// <summary>
		/// Centres the title label horizontally and appends the configured price to the buy button
		/// text when one is set.
		/// </summary>
		private void frmPurchase_Load(object sender, System.EventArgs e)
		{
			this.label1.Text = DialogHelper.AppTitle;		
			this.label1.Left = this.Width /2 - label1.Width /2;
			if(Properties.Settings.Default.Price != string.Empty)
			this.BBuy.Text = this.BBuy.Text + StringTable.GetLangString(13801) + Properties.Settings.Default.Price;

			// Re-enables the countdown even when a constructor disabled it, so in the expired
			// layout it still runs but does not auto-close (see timer1_Tick).
			this.timer1.Enabled= true;

			// A set SettingsHelper.RenMove ends the process while the form loads.
			if(SettingsHelper.RenMove)
			{
				Environment.Exit(0);
				this.DialogResult = DialogResult.Cancel;
				this.Dispose();			
			}
		}

		/// <summary>
		/// Hides this form while frmAdeia runs modally, then shows it again only if RenMove is set.
		/// </summary>
		private void btnActivate_Click(object sender, System.EventArgs e)
		{
			this.Visible= false;
			frmAdeia ff= new frmAdeia();
			DialogResult rr = ff.ShowDialog();
			if(RenMove)
			{
				this.Show();
			}
		}

		/// <summary>
		/// Decrements first, so starting from 10 the count reaches 0 on the tenth tick. At zero,
		/// the timer stops and the trial button is enabled.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			TimerCount--;
			if(TimerCount == 0)
			{
				btnTrial.Enabled= true;
				timer1.Enabled= false;	
				// A visible renew button marks the expired layout, where the dialog stays open;
				// otherwise it closes as if trial were clicked.
				if(btnRenew.Visible == false)
				{
					btnTrial_Click(null, null);
				}
			}
			// Refreshes the label for values 10 down to 0; the timer stops at 0, so this handler
			// never sees a negative value.
			if(TimerCount>=0)
			{
				lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(21850)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				// Culture-specific prefixes replace the default one set just above.
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12163))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(21881)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}
				else
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12141))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(21914)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}
				else
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12174))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(21939)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}
				else
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12152))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(21974)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}	
				else
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12185))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(22011)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}		
				else
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12209))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(22042)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}	
				else
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12196))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(22065)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}
				else
				if(System.Threading.Thread.CurrentThread.CurrentUICulture.ToString()  == StringTable.GetLangString(12220))
				{
					lblTimerInfo.Text= ErrorFormatter.DecryptString(StringTable.GetLangString(22072)) + StringTable.GetLangString(21873) + TimerCount.ToString() + StringTable.GetLangString(21878) ;
				}
			}

		}

		/// <summary>
		/// Setting DialogResult closes a form shown with ShowDialog and returns OK to the caller.
		/// </summary>
		private void btnTrial_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;		
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Draws a gray frame inset by two pixels, since the form has no border of its own.
			e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(2,2, this.Width-4, this.Height-4));
		}


		private void BBuy_Click(object sender, System.EventArgs e)
		{
			// Opens the purchase address with the system's default handler.
			Process.Start(DialogHelper.PurchaseUrl);
		}
		
		/// <summary>
		/// Reads fixed positions in yyyyMMddHHmmss order: characters 0-3 are the year, then two
		/// each for month, day, hour, minute and second. A string that is short, non-numeric or out
		/// of range throws, and the three-argument constructor catches that.
		/// </summary>
		public static DateTime ParseDate(string datestr)
		{
			return new DateTime(Int32.Parse(datestr.Substring(0,4)),  Int32.Parse(datestr.Substring(4,2)),  Int32.Parse(datestr.Substring(6,2)),  Int32.Parse(datestr.Substring(8,2)),  Int32.Parse(datestr.Substring(10,2)),  Int32.Parse(datestr.Substring(12,2))  );
		}

		/// <summary>
		/// The activate button's Click is wired here; like btnActivate_Click, it re-shows this form
		/// after frmAdeia only when RenMove is set.
		/// </summary>
		private void btnRenew_Click(object sender, System.EventArgs e)
		{
			this.Visible= false;
			frmAdeia ff= new frmAdeia();
			DialogResult rr = ff.ShowDialog();
			if(RenMove)
			{
				this.Show();
			}		
		}

		/// <summary>
		/// Wired to the renew button's Click. Application.Exit closes every open form and ends the
		/// message loop.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void lblTimerInfo_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
