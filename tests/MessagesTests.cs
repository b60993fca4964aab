using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AutoFillWebForm;
using Xunit;

public class MessagesTests
{
    /// <summary>
    /// Renders the held messages as portalid:messageid pairs sorted by portal, then message, e.g.
    /// "1:101 2:201", so one string checks both the set and its order.
    /// </summary>
    private static string Ids(Scratch s)
    {
        return string.Join(" ", s.Messages().Select(r => r["portalid"] + ":" + r["messageid"]));
    }

    [Fact]
    public void UpdateNowDownloadsMergesAndShowsThePopup()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsApp.IsSignIn = true;
                clsNotifyIcon icon = new clsNotifyIcon();
                clsTaskBarNotifier popup = Ui.Field<clsTaskBarNotifier>(icon, "objNotifyWindow");
                Ui.Click(popup, "picUpdateNow");
                // Called by hand instead of waiting for its timer; as in Scratch.Download, it acts
                // on ShowPopupFile.txt, which the next assert expects to be gone afterwards.
                icon.TimerShowPopup(null);
                Assert.False(File.Exists(s.Settings("ShowPopupFile.txt")));
                // The user's id is 7, as the submitted.txt lines in a later test show. The seeded
                // data gives that user message 101 on portal 1 and message 201 on portal 2.
                Assert.Equal("1:101 2:201", Ids(s));
                Assert.All(s.Messages(), r => Assert.False((bool)r["isSubmitted"]));
                Assert.All(s.Messages(), r => Assert.IsType<DateTime>(r["dtArrive"]));
                Assert.True(Ui.Pump(() => popup.Visible));
                Assert.Equal(2, Ui.Field<DataGridView>(popup, "dataGridInfo").Rows.Count);

                clsApp.WriteShowPopupFile();
                icon.TimerShowPopup(null);
                // A second update with unchanged server data must leave the same two rows, so the
                // merge adds no duplicates.
                Assert.Equal("1:101 2:201", Ids(s));

                // A local file that cannot be read leaves it free for the next read or write.
                File.WriteAllText(s.Settings("LocalFile.xml"), "<NewDataSet>");
                // The unclosed root makes the file unreadable XML, and ReadXmlFile is expected to
                // give null rather than throw.
                Assert.Null(clsApp.ReadXmlFile(true, false, true));
                Assert.False(clsApp.LocalInUse);
                // Stops the icon's timers and removes its tray icon, so none of them keep running
                // after the test.
                Ui.Close(icon);
            });
    }

    [Fact]
    public void ThePeriodicDownloadFetchesMessages()
    {
        // IntervalServer is set small; the Pump below waits up to 20000 ms for the timer-driven
        // download.
        using (Scratch s = new Scratch("Reminder=-1", "IntervalServer=0.02"))
            Ui.Run(() =>
            {
                clsApp.IsSignIn = true;
                clsNotifyIcon icon = new clsNotifyIcon();
                icon.StartTimer();
                try
                {
                    Assert.True(Ui.Pump(() =>
                    {
                        // A read that collides with the download still writing the file counts as
                        // not yet, instead of failing the test.
                        try { return File.ReadAllText(s.Settings("LocalFile.xml")).Contains("<messageid>201</messageid>"); }
                        catch (IOException) { return false; }
                    }, 20000));
                }
                finally { Ui.Close(icon); }
            });
    }

    [Fact]
    public void TheMergeAddsOnlyMessagesItDoesNotHold()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                s.Download();
                string data = Path.Combine(s.Data, "service.xml");
                // Adds a second message with id 101, this time under portal 2 for user 7. The next
                // download must give 1:101 2:101 2:201, so the merge tells messages apart by
                // portal and message id together, not by message id alone.
                File.WriteAllText(data, File.ReadAllText(data).Replace("<message id=\"201\"",
                    "<message id=\"101\" user=\"7\"><form url=\"/forms/sued.html\"><field name=\"titel\">Zweite</field></form></message><message id=\"201\""));
                new clsTimer().TimerFireDownload(null);
                Assert.Equal("1:101 2:101 2:201", Ids(s));
            });
    }

    [Fact]
    public void SubmittedMessagesOlderThanIntervalDeleteArePurged()
    {
        using (Scratch s = new Scratch("Reminder=-1", "IntervalDelete=2"))
            Ui.Run(() =>
            {
                s.Download();
                DataSet ds = (DataSet)clsApp.ReadXmlFile(false, true, true);
                DataRow[] rows = ds.Tables["portal"].Select("", "portalid");
                // Rows are sorted by portalid, so rows[0] is 1:101, marked submitted 3 days ago,
                // and rows[1] is 2:201, marked 1 day ago.
                rows[0]["isSubmitted"] = true;
                rows[0]["dtSubmit"] = DateTime.Now.AddDays(-3);
                rows[1]["isSubmitted"] = true;
                rows[1]["dtSubmit"] = DateTime.Now.AddDays(-1);
                clsApp.WriteXmlFile(false, true, ds, null, true);
                // Lines of the form "uid mid pid" make the service's SignIn skip both messages.
                // Any row left afterwards therefore comes from local data, not from a new
                // download.
                File.WriteAllText(Path.Combine(s.Data, "submitted.txt"), "7 101 1\n7 201 2\n");
                new clsTimer().TimerFireDownload(null);
                // With IntervalDelete=2, the row submitted 3 days ago is purged, while the one
                // submitted 1 day ago is kept.
                Assert.Equal("2:201", Ids(s));
            });
    }

    [Fact]
    public void RefusedDownloadsWriteNothing()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsTimer timer = new clsTimer();
                clsApp.IsSignIn = true;
                // Two refused sign-ins: another user name, then the right name with a wrong
                // password. Both must leave no FileFromServer.xml and no local messages.
                clsApp.SetPreferences("ben", "secret");
                timer.TimerFireDownload(null);
                clsApp.SetPreferences("anna", "wrong");
                timer.TimerFireDownload(null);
                // The service's error message must have reached a message box, which Dialogs
                // answered and recorded.
                Assert.True(Dialogs.Saw("Wrong user name or password."));
                Assert.False(File.Exists(s.Settings("FileFromServer.xml")));
                Assert.Empty(s.Messages());
            });
    }

    [Fact]
    public void ThePopupListsTheMessagesAndHidesForToday()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                s.Download();
                clsTaskBarNotifier popup = new clsTaskBarNotifier();
                popup.Show("", "", 500, 2073600000, 500, true);
                DataGridView grid = Ui.Field<DataGridView>(popup, "dataGridInfo");
                Assert.Equal(2, grid.Rows.Count);
                // The service prefixes each portal url with its own scheme and authority, hence
                // s.Site plus the path.
                Assert.Equal(s.Site + "/portals/nord.html", grid.Rows[0].Cells[3].Value);
                Assert.Equal("Neue Filiale in Hamburg eröffnet", grid.Rows[0].Cells[4].Value);
                Assert.True(Ui.Pump(() => popup.TaskBarState == clsTaskBarNotifier.TaskbarStates.Visible));
                // Checking the box must hide the popup at once and set clsApp.HidePopUp; Scratch
                // resets HidePopUp for the next test.
                Ui.Field<CheckBox>(popup, "chkHidePopUp").Checked = true;
                Assert.False(popup.Visible);
                Assert.True(clsApp.HidePopUp);
                popup.Dispose();
            });
    }

    [Fact]
    public void ThePopupShowsItsEmptyLabelClosesAndStaysQuietWhenHidden()
    {
        using (new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsApp.IsSignIn = true;
                clsNotifyIcon icon = new clsNotifyIcon();
                clsTaskBarNotifier popup = Ui.Field<clsTaskBarNotifier>(icon, "objNotifyWindow");
                // Nothing has been downloaded here, so the popup opens with its empty-list label.
                icon.TimerFire(null);
                Assert.True(Ui.Pump(() => popup.Visible));
                Label empty = Ui.Field<Label>(popup, "lblEmptyMsg");
                Assert.True(empty.Visible);
                Assert.Equal("No new press releases", empty.Text);

                // A pointer move followed by a left-button release at the same point, 455 by 10,
                // stands in for a click; afterwards the popup must be hidden.
                popup.GetType().GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(popup, new object[] { new MouseEventArgs(MouseButtons.None, 0, 455, 10, 0) });
                popup.GetType().GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(popup, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 455, 10, 0) });
                Assert.False(popup.Visible);

                clsApp.HidePopUp = true;
                icon.TimerFire(null);
                // With HidePopUp set, TimerFire must not show the popup. Pump is given only 1000
                // ms and is expected to run out and return false.
                Assert.False(Ui.Pump(() => popup.Visible, 1000));
                Ui.Close(icon);
            });
    }
}
