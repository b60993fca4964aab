/*
 * Tests of the preferences form: it shows the stored user name, a save writes the reminder value
 * to both the file and clsApp and hides the form, blank fields are refused with messages in the
 * chosen language, and a language change relabels the form at once.
 */
using System.Windows.Forms;
using AutoFillWebForm;
using Xunit;

public class PreferencesTests
{
    [Fact]
    public void PreferencesShowsAndSavesTheSettings()
    {
        using (Scratch s = new Scratch())
            Ui.Run(() =>
            {
                frmPreference preferences = new frmPreference();
                preferences.Show();
                Assert.Equal("anna", Ui.Field<TextBox>(preferences, "txtUserName").Text);
                // Sets the value, not the display text, of the reminder list.
                Ui.Field<ComboBox>(preferences, "ddlReminder").SelectedValue = "5";
                Ui.Click(preferences, "btnSave");
                Assert.Equal("5", s.Preference("Reminder"));
                Assert.Equal("5", clsApp.Reminder);
                Assert.False(preferences.Visible);
            });
    }

    [Fact]
    public void PreferencesRefusesEmptyFieldsAndRelabelsForTheLanguage()
    {
        using (Scratch s = new Scratch())
            Ui.Run(() =>
            {
                frmPreference preferences = new frmPreference();
                preferences.Show();
                // A lone space counts as empty, so saving is refused with the server address
                // message.
                Ui.Field<TextBox>(preferences, "txtServerAddress").Text = " ";
                Ui.Click(preferences, "btnSave");
                Assert.True(Dialogs.Saw(clsApp.findValue("frmPreference_Collectddress")));
                Ui.Field<TextBox>(preferences, "txtUserName").Text = "";
                Ui.Click(preferences, "btnSave");
                Assert.True(Dialogs.Saw(clsApp.findValue("frmPreference_UserName")));
                // The stored user name is still "anna", so neither refused save wrote anything,
                // and the form stays open.
                Assert.Equal("anna", s.Preference("UserName"));
                Assert.True(preferences.Visible);

                // Choosing a language relabels the header and the list entries without a save.
                Ui.Field<ComboBox>(preferences, "ddlLanguage").SelectedValue = "de-DE.xml";
                Assert.Equal("PR - Gateway Einstellungen", Ui.Field<Label>(preferences, "lblHeader").Text);
                Assert.Equal("Täglich", Ui.Field<ComboBox>(preferences, "ddlUpdateFrequency").Text);
                preferences.Close();
            });
    }
}
