/*
 * Runs the tray icon that shows the sign-in state and drives the app from its context menu. It
 * derives from clsTimer and shares that class's popup window and timers. Signing in through the
 * menu sets the regular icon, shows the sign-out and popup items and starts the timers; signing
 * out or a failed login restores the gray icon and stops them. Menu captions are looked up each
 * time the menu opens, while each item's Tag keeps the fixed key that the click handler switches
 * on.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SHDocVw;
using System.Drawing;

namespace AutoFillWebForm
{
	public class clsNotifyIcon : clsTimer
	{
		private NotifyIcon objNotifyIcon = null;
		string strNotifyIconImageRegular = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.NotifyIconImageRegular);
		string strNotifyIconImageGray = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.NotifyIconImageGray);
		/// <summary>
		/// Order matters: EnableContextMenu and DisableContextMenu address items by index 0, 1 and
		/// 2, so Sign in, Sign out and Show Popup must stay first. Each string also becomes the
		/// item's Tag, and "-" as a caption renders as a separator.
		/// </summary>
		string[]	strArrayContextMenuItems = new[]{"Sign in", "Sign out", "Show Popup", "-", "Preferences", "Exit"};

		public clsNotifyIcon()
		{
			objNotifyIcon = new NotifyIcon();
			// Starts gray, the signed-out look; the items have no text until the first Popup event
			// fills it in.
			objNotifyIcon.Icon = new Icon(strNotifyIconImageGray);
			objNotifyIcon.ContextMenu = GetContextMenu();
			objNotifyIcon.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
			objNotifyIcon.Click += new EventHandler(objNotifyIcon_Click);
		}

		private void objNotifyIcon_Click(object sender, EventArgs e)
		{
			// A click reopens the popup only when it is not already showing and the user is signed
			// in, and it replaces the window with a fresh clsTaskBarNotifier instead of reshowing
			// the old one.
			if (!objNotifyWindow.Visible && clsApp.IsSignIn)
			{
				objNotifyWindow.Hide();
				objNotifyWindow.Dispose();
				objNotifyWindow = new clsTaskBarNotifier();
				objNotifyWindow.Show("", "", 500, 2073600000, 500, true);
			}
			clsMemoryManagement.FlushMemory();
		}

		public void Show()
		{
			objNotifyIcon.Visible = true;
		}

		public void Hide()
		{
			objNotifyIcon.Visible = false;
		}

		public void EnableContextMenu()
		{
			objNotifyIcon.Text = clsApp.ApplicationName;
			// The icon it replaces is disposed once the new one is set.
			using (objNotifyIcon.Icon) objNotifyIcon.Icon = new Icon(strNotifyIconImageRegular);
			objNotifyIcon.ContextMenu.MenuItems[0].Visible = false;
			objNotifyIcon.ContextMenu.MenuItems[1].Visible = true;
			objNotifyIcon.ContextMenu.MenuItems[2].Visible = true;
		}

		public void DisableContextMenu()
		{
			objNotifyIcon.Text = clsApp.ApplicationName;
			using (objNotifyIcon.Icon) objNotifyIcon.Icon = new Icon(strNotifyIconImageGray);
			objNotifyIcon.ContextMenu.MenuItems[0].Visible = true;
			objNotifyIcon.ContextMenu.MenuItems[1].Visible = false;
			objNotifyIcon.ContextMenu.MenuItems[2].Visible = false;
		}

		private ContextMenu GetContextMenu()
		{   
			ContextMenu objContextMenu = new ContextMenu();

			foreach (string strItem in strArrayContextMenuItems)
			{
				MenuItem objMenuItem = new MenuItem();
				// Only the Tag is set here; Text is assigned in ContextMenu_Popup.
				objMenuItem.Tag = strItem;
				objMenuItem.Click += new EventHandler(OnNotifyIconContextMenuClick);
				objContextMenu.MenuItems.Add(objMenuItem);
			}
			return objContextMenu;
		}

		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			Menu.MenuItemCollection objMenuItemCollection = objNotifyIcon.ContextMenu.MenuItems;
			foreach (MenuItem objMenuItem in objMenuItemCollection)
			{
				// An empty lookup falls back to the Tag, so an item tagged "Exit" with no entry is
				// captioned "Exit".
				if (clsApp.findValue(objMenuItem.Tag.ToString()) != string.Empty)
				{
					objMenuItem.Text = clsApp.findValue(objMenuItem.Tag.ToString());
				}
				else
				{
					objMenuItem.Text = objMenuItem.Tag.ToString();
				}
			}
		}

		private void OnNotifyIconContextMenuClick(object sender, EventArgs e)
		{
			MenuItem objMenuItem = (MenuItem)sender;

			switch (objMenuItem.Tag.ToString())
			{
				case "Sign in":
					// ShowDialog blocks until the login form closes, so IsSignIn is read only
					// after the attempt.
					frmLogin objLogin = new frmLogin();
					objLogin.ShowDialog();
					objLogin.Dispose();
					if (clsApp.IsSignIn)
					{
						EnableContextMenu();
						StartTimer();
					}
					else
					{
						DisableContextMenu();
						StopTimer();
					}
					break;
				case "Sign out":
					clsAuthentication.SignOut();
					DisableContextMenu();
					objNotifyWindow.Hide();
					StopTimer();
					break;
				case "Preferences":
					// Captured before the dialog so a language change can be detected once it
					// closes.
					string strLanguage = clsApp.Language;
					frmPreference objPreferences = new frmPreference();
					objPreferences.ShowDialog();
					objPreferences.Dispose();
					// The timers take the new intervals. After Preferences, the first reminder tick
					// waits a full period instead of firing at once.
					if (objTimer != null && clsApp.Reminder == "-1")
					{
						// A Reminder of "-1" parks the reminder timer. Any other value is parsed
						// as a number and scaled by IntervalType and 1000 into milliseconds, e.g.
						// Reminder "2" with IntervalType 60 gives 120000 ms.
						objTimer.Change(-1, -1);
					}
					else if (objTimer != null)
					{
						objTimer.Change((long)(Convert.ToDouble(clsApp.Reminder) * clsApp.IntervalType * 1000), (long)(Convert.ToDouble(clsApp.Reminder) * clsApp.IntervalType * 1000));
					}

					// Guarded because the timers are null before StartTimer and after StopTimer.
					if (objTimerDownload != null)
					{
						objTimerDownload.Change((long)(Convert.ToDouble(clsApp.IntervalServer) * clsApp.IntervalType * 1000), (long)(Convert.ToDouble(clsApp.IntervalServer) * clsApp.IntervalType * 1000));
					}

					if (strLanguage != clsApp.Language)
					{
						if (clsApp.IsSignIn)
						{
							if (!clsApp.HidePopUp)
							{
								// After a language change, only a popup that is appearing or
								// visible is rebuilt; a hidden or disappearing one is left alone.
								switch (objNotifyWindow.TaskBarState)
								{
									case clsTaskBarNotifier.TaskbarStates.Appearing:
									case clsTaskBarNotifier.TaskbarStates.Visible:
										objNotifyWindow.Hide();
										objNotifyWindow.Dispose();
										objNotifyWindow = new clsTaskBarNotifier();
										objNotifyWindow.Show("", "", 500, 2073600000, 500, true);
										break;
								}
							}
						}
					}
					break;
				case "Show Popup":
					if(!objNotifyWindow.Visible)
					{
						objNotifyWindow.Hide();
						objNotifyWindow.Dispose();
						objNotifyWindow = new clsTaskBarNotifier();
						objNotifyWindow.Show("", "", 500, 2073600000, 500, true);
					}
					break;
				case "Exit":
					clsAuthentication.SignOut();
					// The icon is hidden before the message loops end so that it does not linger
					// in the tray.
					objNotifyIcon.Visible = false;
					Application.ExitThread();
					Application.Exit();
					break;
			}

			// Runs after every menu action, including ones that match no case, such as the
			// separator.
			clsMemoryManagement.FlushMemory();
		}
	}
}
