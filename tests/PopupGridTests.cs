/*
 * xUnit tests that drive the taskbar popup's message grid on a UI thread against a Scratch
 * fixture, which holds settings files, a data folder and a local site. Each test loads messages
 * through the fixture, shows the popup, clicks a grid cell or image, and then checks what the site
 * recorded and the stored message rows. The clsApp fields the tests change are static and shared,
 * so each test sets them back before it ends.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AutoFillWebForm;
using Xunit;

public class PopupGridTests
{
    /// <summary>
    /// Builds the popup the way each test needs it: Download runs before Show, and the later
    /// assertions expect two messages, ids 201 and 101, to be listed.
    /// </summary>
    private static clsTaskBarNotifier Popup(Scratch s)
    {
        s.Download();
        clsTaskBarNotifier popup = new clsTaskBarNotifier();
        popup.Show("", "", 500, 2073600000, 500, true);
        return popup;
    }

    [Fact]
    public void FillItFillsTheFormReportsTheSubmissionAndMarksTheRow()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsTaskBarNotifier popup = Popup(s);
                // Column 8 of the first row starts the fill; only that row's isSubmitted flag and
                // dtSubmit change, and the second row stays unsubmitted.
                Ui.ClickCell(popup, 8, 0);
                Assert.Equal("7 101 1", File.ReadAllText(Path.Combine(s.Data, "submitted.txt")).Trim());
                Assert.True((bool)s.Messages()[0]["isSubmitted"]);
                Assert.IsType<DateTime>(s.Messages()[0]["dtSubmit"]);
                Assert.False((bool)s.Messages()[1]["isSubmitted"]);
                popup.Dispose();
            });
    }

    [Fact]
    public void FillItFillsOnlyTextFieldsAndSelectsAndMarksOnlyReportedRows()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsTaskBarNotifier popup = Popup(s);
                string submitUrl = clsApp.SubmitUrl;
                // Sending the submission report to an address the site lacks makes the report fail
                // while the fields are still filled and printed, so the row must stay unmarked and
                // submitted.txt must not appear.
                clsApp.SubmitUrl = s.Site + "/extlogin/missing.php";
                string shown = Ui.Output(() => Ui.ClickCell(popup, 8, 0));
                Assert.Contains("titel value = Neue Filiale in Hamburg eröffnet", shown);
                Assert.Contains("text value = Am Montag öffnet die neue Filiale am Jungfernstieg.", shown);
                Assert.Contains("rubrik value = wirtschaft", shown);
                // The email field is not filled, so it never appears in the printed output.
                Assert.DoesNotContain("email", shown);
                Assert.False(File.Exists(Path.Combine(s.Data, "submitted.txt")));
                Assert.False((bool)s.Messages()[0]["isSubmitted"]);

                // With the real address back, the second row's report succeeds and only that row
                // is marked.
                clsApp.SubmitUrl = submitUrl;
                Assert.Contains("kontakt value = Anna Berg", Ui.Output(() => Ui.ClickCell(popup, 8, 1)));
                Assert.True((bool)s.Messages()[1]["isSubmitted"]);
                popup.Dispose();
            });
    }

    [Fact]
    public void TheDeleteImageMovesOneMessageToTheDeletedList()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsTaskBarNotifier popup = Popup(s);
                // Removing the deleted-list file first means the list holds only the message
                // removed by this click.
                File.Delete(s.Settings("LocalDeletedFile.xml"));
                Ui.ClickCell(popup, 7, 1);
                DataGridView grid = Ui.Field<DataGridView>(popup, "dataGridInfo");
                Assert.Equal(1, grid.Rows.Count);
                // Row 1 held message 201, so after its delete image is clicked the remaining row
                // shows 101 and the deleted list holds 201.
                Assert.Equal(101, grid.Rows[0].Cells[1].Value);
                Assert.Single(s.Deleted());
                Assert.Equal(201, s.Deleted()[0]["messageid"]);
                popup.Dispose();
            });
    }

    [Fact]
    public void DeleteAllMovesEveryMessageAfterTheWarningAndCanSkipItLater()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsTaskBarNotifier popup = Popup(s);
                // Answers the delete warning as if its "don't show again" box were ticked; the
                // finally block resets it so later tests see the default.
                Dialogs.DontShowAgain = true;
                try { Ui.Click(popup, "picDeleteAll"); }
                finally { Dialogs.DontShowAgain = false; }
                Assert.Equal(0, Ui.Field<DataGridView>(popup, "dataGridInfo").Rows.Count);
                Assert.Equal(2, s.Deleted().Length);
                Assert.True(clsApp.HideDeletePopUp);
                Assert.True(Convert.ToBoolean(s.Preference("HideDeletePopup")));
                popup.Dispose();

                // A data file without tables leaves nothing to delete.
                File.WriteAllText(s.Settings("LocalSchema.xml"), "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"NewDataSet\" /></xs:schema>");
                File.WriteAllText(s.Settings("LocalFile.xml"), "<NewDataSet />");
                popup = new clsTaskBarNotifier();
                popup.Show("", "", 500, 2073600000, 500, true);
                Ui.Click(popup, "picDeleteAll");
                popup.Dispose();
            });
    }

    [Fact]
    public void TheLinkOpensThePortalPageWithoutFilling()
    {
        using (Scratch s = new Scratch("Reminder=-1"))
            Ui.Run(() =>
            {
                clsTaskBarNotifier popup = Popup(s);
                // Column 3 is the link: it only prints the browser and the portal address, and
                // nothing is submitted.
                string shown = Ui.Output(() => Ui.ClickCell(popup, 3, 0));
                Assert.Equal("InternetExplorer: " + s.Site + "/portals/nord.html", shown.Trim());
                Assert.False(File.Exists(Path.Combine(s.Data, "submitted.txt")));
                popup.Dispose();
            });
    }
}
