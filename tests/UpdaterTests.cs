/*
 * Tests of the update form: a check with no newer version only sets LastUpdate to today; a newer
 * version is downloaded and installed; a file name leading outside the settings folder is refused
 * and leaves LastUpdate unchanged.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AutoUpdate;
using Xunit;

public class UpdaterTests
{
    /// <summary>
    /// Seven days ago in the yyyy-MM-dd form that the tests store, so that the update check runs.
    /// </summary>
    private static readonly string Old = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd");

    [Fact]
    public void TheCheckFindsNoNewerVersionAndSetsLastUpdate()
    {
        using (Scratch s = new Scratch("LastUpdate=" + Old))
            Ui.Run(() =>
            {
                frmUpdate update = new frmUpdate();
                update.DispMsg = true;
                update.ShowDialog();
                Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(s.Preference("LastUpdate")));
                Assert.True(Dialogs.Saw("Your product is up to date."));
            });
    }

    [Fact]
    public void ANewerVersionIsInstalledAndAFileNameOutsideTheFolderIsRefused()
    {
        string path = Environment.GetEnvironmentVariable("PATH");
        // Puts the msiexec folder under the program directory first on PATH, so that it is the
        // installer found; PATH is restored in the finally block.
        Environment.SetEnvironmentVariable("PATH", Path.Combine(Scratch.Bin, "msiexec") + Path.PathSeparator + path);
        // Answers Yes to the prompt that offers the new version.
        Dialogs.Answer = DialogResult.Yes;
        try
        {
            using (Scratch s = new Scratch("LastUpdate=" + Old))
            {
                string version = Path.Combine(s.Data, "www/update/version.txt");
                File.WriteAllText(version, "1.0.0.1 | setup.msi");
                Ui.Run(() => new frmUpdate().ShowDialog());
                Assert.Equal(File.ReadAllText(Path.Combine(s.Data, "www/update/setup.msi")), File.ReadAllText(s.Settings("setup.msi")));
                Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(s.Preference("LastUpdate")));
                Assert.True(Dialogs.Saw("New updates are found."));
                Assert.False(Dialogs.Saw("Exception"));

                s.SetPreferences("LastUpdate=" + Old);
                // "../x.msi" points one folder up, so the update must fail with
                // InvalidDataException, write no x.msi there and keep LastUpdate at Old.
                File.WriteAllText(version, "1.0.0.2 | ../x.msi");
                Ui.Run(() => new frmUpdate().ShowDialog());
                Assert.True(Dialogs.Saw("InvalidDataException"));
                Assert.False(File.Exists(Path.Combine(s.Root, "x.msi")));
                Assert.Equal(Old, s.Preference("LastUpdate"));
            }
        }
        finally
        {
            Dialogs.Answer = DialogResult.OK;
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
