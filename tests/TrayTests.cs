/*
 * Tests of the tray program: first start, moving settings files, sign-in by startup and by dialog,
 * refused sign-ins, the tray menu, language choice and the startup update check. Scratch takes
 * preference entries as "Key=Value" strings and writes them into the settings file that clsApp and
 * the forms read. clsMain is built and its tray icon closed, so startup runs without a message
 * loop, except in the Exit test, which runs one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AutoFillWebForm;
using Xunit;

public class TrayTests
{
    [Fact]
    public void FirstStartWritesTheSettingsFiles()
    {
        using (Scratch s = new Scratch())
            Ui.Run(() =>
            {
                // Removing the whole settings folder makes startup write every settings file anew;
                // LastUpdate is set to today first so the update check counts as current.
                Directory.Delete(clsApp.UserSettingFolder, true);
                clsApp.LastUpdate = DateTime.Now.Date;
                Ui.Close(new clsMain().objNotifyIcon);
                foreach (string file in new[] { "Preferences.xml", "Languages/de-DE.xml", "Languages/en-US.xml", "LocalSchema.xml" })
                    Assert.True(File.Exists(s.Settings(file)), file);
                Assert.False(clsApp.IsSignIn);
            });
    }

    [Fact]
    public void PathChangeCopiesTheSettingsFilesBesideTheProgramOnce()
    {
        using (Scratch s = new Scratch("PathChange=True", "LoginType=False", "IntervalDelete=9"))
            Ui.Run(() =>
            {
                string[] names = { "Preferences.xml", "FileFromServer.xml", "LocalFile.xml" };
                // The copy beside the program carries IntervalDelete=9; the user's settings are
                // then changed to 2, so reading 9 after startup proves the copy replaced them.
                File.Copy(s.Settings("Preferences.xml"), Path.Combine(Scratch.Bin, names[0]), true);
                File.WriteAllText(Path.Combine(Scratch.Bin, names[1]), "<NewDataSet />");
                File.WriteAllText(Path.Combine(Scratch.Bin, names[2]), "<NewDataSet><items><userid>7</userid></items></NewDataSet>");
                s.SetPreferences("IntervalDelete=2");
                // The files beside the program are shared by every test, so they are removed even
                // if startup throws.
                try { Ui.Close(new clsMain().objNotifyIcon); }
                finally { foreach (string name in names) File.Delete(Path.Combine(Scratch.Bin, name)); }
                Assert.Equal("9", s.Preference("IntervalDelete"));
                // PathChange is cleared after the copy, so the next start does not copy again.
                Assert.False(Convert.ToBoolean(s.Preference("PathChange")));
                Assert.True(File.Exists(s.Settings("FileFromServer.xml")));
                Assert.Contains("<userid>7</userid>", File.ReadAllText(s.Settings("LocalFile.xml")));
            });
    }

    [Fact]
    public void StartSignsInWithTheSavedCredentials()
    {
        using (new Scratch("UpdateInterval=-1", "Reminder=-1"))
            Ui.Run(() =>
            {
                clsMain main = new clsMain();
                Ui.Close(main.objNotifyIcon);
                Assert.True(clsApp.IsSignIn);
                Assert.Equal("anna", clsApp.Username);
            });
    }

    [Fact]
    public void TheLoginDialogSignsIn()
    {
        using (new Scratch())
            Ui.Run(() =>
            {
                clsApp.SetPreferences("", "");
                frmLogin login = new frmLogin();
                Ui.Field<TextBox>(login, "txtUserName").Text = "anna";
                Ui.Field<TextBox>(login, "txtPassword").Text = "secret";
                Ui.Click(login, "btnSignin");
                Assert.True(clsApp.IsSignIn);
                Assert.Equal("anna", clsApp.Username);
            });
    }

    [Fact]
    public void RefusedSignInsShowTheirMessageAndLeaveTheUserSignedOut()
    {
        using (Scratch s = new Scratch("UpdateInterval=-1", "Reminder=-1", "Password=wrong"))
            Ui.Run(() =>
            {
                Ui.Close(new clsMain().objNotifyIcon);
                Assert.True(Dialogs.Saw("Wrong user name or password."));

                frmLogin login = new frmLogin();
                Ui.Click(login, "btnSignin");
                // Each refusal shows the message for the first missing field: user name first,
                // then password.
                Assert.True(Dialogs.Saw(clsApp.findValue("frmLogin_UserName")));
                Ui.Field<TextBox>(login, "txtUserName").Text = "anna";
                Ui.Click(login, "btnSignin");
                Assert.True(Dialogs.Saw(clsApp.findValue("frmLogin_Password")));
                Ui.Field<TextBox>(login, "txtPassword").Text = "wrong";
                // The wrong-password text was already seen at startup, so the list is cleared for
                // this assertion to count only the new dialog.
                Dialogs.Seen.Clear();
                Ui.Click(login, "btnSignin");
                Assert.True(Dialogs.Saw("Wrong user name or password."));
                Ui.Field<TextBox>(login, "txtPassword").Text = "secret";
                // Port 1 on the local host takes no connections, so the request fails and the
                // generic login error is shown.
                clsApp.ServerAddress = "http://127.0.0.1:1/extlogin/ausgabe.php";
                Ui.Click(login, "btnSignin");
                Assert.True(Dialogs.Saw(clsApp.findValue("frmLogin_ErrorLogin")));
                Assert.False(clsApp.IsSignIn);

                // A reply that is no XML, such as an error page, refuses the sign-in.
                clsApp.ServerAddress = s.Site + "/portals/nord.html";
                Dialogs.Seen.Clear();
                Ui.Click(login, "btnSignin");
                Assert.True(Dialogs.Saw(clsApp.findValue("frmLogin_ErrorLogin")));
                // Even with the right password saved, a start against the page that is not XML
                // leaves the user signed out.
                s.SetPreferences("Password=secret", "ServerAddress=" + clsApp.ServerAddress);
                Ui.Close(new clsMain().objNotifyIcon);
                Assert.False(clsApp.IsSignIn);
            });
    }

    [Fact]
    public void SignOutFromTheTrayOffersSignInAndStopsTheTimers()
    {
        using (new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsApp.IsSignIn = true;
                clsNotifyIcon icon = new clsNotifyIcon();
                icon.EnableContextMenu();
                icon.StartTimer();
                ContextMenu menu = Ui.Field<NotifyIcon>(icon, "objNotifyIcon").ContextMenu;
                // Item 1 signs out; afterwards item 0 is shown, item 2 is hidden and the download
                // timer field is null.
                menu.MenuItems[1].PerformClick();
                Assert.False(clsApp.IsSignIn);
                Assert.True(menu.MenuItems[0].Visible);
                Assert.False(menu.MenuItems[2].Visible);
                Assert.Null(Ui.Field<System.Threading.Timer>(icon, "objTimerDownload"));
                Ui.Close(icon);
            });
    }

    [Fact]
    public void ExitFromTheTrayEndsTheMessageLoop()
    {
        using (new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsNotifyIcon icon = new clsNotifyIcon();
                icon.Show();
                NotifyIcon tray = Ui.Field<NotifyIcon>(icon, "objNotifyIcon");
                // The click on item 5 is queued on the popup's message loop, so it runs only once
                // Application.Run starts; Application.Run returns only after that click ends the
                // loop.
                Ui.Field<clsTaskBarNotifier>(icon, "objNotifyWindow").BeginInvoke(new MethodInvoker(() => tray.ContextMenu.MenuItems[5].PerformClick()));
                Application.Run();
                Assert.False(tray.Visible);
                Ui.Close(icon);
            });
    }

    [Fact]
    public void FormsAndTheMenuSpeakTheChosenLanguage()
    {
        using (Scratch s = new Scratch("Language=de-DE.xml"))
            Ui.Run(() =>
            {
                // The title is taken from the language file when the form is built, so the form
                // built after the preference change shows English.
                Assert.Equal("WellaBex | Anmelden", new frmLogin().Text);
                Assert.Equal("Abmelden", clsApp.findValue("Sign out"));
                s.SetPreferences("Language=en-US.xml");
                frmLogin login = new frmLogin();
                Assert.Equal("WellaBex | Sign In", login.Text);
                Assert.Equal("User Name:", Ui.Field<Label>(login, "lblUserName").Text);
            });
    }

    [Fact]
    public void StartRunsTheUpdaterWhenLastUpdateIsOld()
    {
        using (Scratch s = new Scratch("UpdateInterval=1", "Reminder=-1", "LastUpdate=" + DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd")))
            Ui.Run(() =>
            {
                Ui.Close(new clsMain().objNotifyIcon);
                // The update runs apart from startup, so the settings file is polled for up to
                // 60000 until LastUpdate reads today; a failed read or parse, as while the file is
                // being written, counts as not yet.
                Assert.True(Ui.Pump(() =>
                {
                    try
                    {
                        XmlDocument preferences = new XmlDocument();
                        preferences.Load(s.Settings("Preferences.xml"));
                        return Convert.ToDateTime(preferences.SelectSingleNode("//LastUpdate").InnerText) == DateTime.Now.Date;
                    }
                    catch (Exception) { return false; }
                }, 60000));
            });
    }
}
