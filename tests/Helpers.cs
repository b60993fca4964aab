using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AutoFillWebForm;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scratch settings folder (ApplicationData points at it) and a service stand-in on a free
/// port with its own copy of the data, and a Preferences.xml that points the program at it.
/// </summary>
public class Scratch : IDisposable
{
    public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
    public readonly string Root = Path.Combine(Path.GetTempPath(), "wbx-" + Guid.NewGuid().ToString("N"));
    public readonly string Data;
    public readonly string Site;
    private readonly Service service;

    public Scratch(params string[] preferences)
    {
        Data = Path.Combine(Root, "service");
        Copy(Path.Combine(Bin, "stand-in"), Data);
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        service = new Service(port, Data);
        Site = "http://127.0.0.1:" + port;

        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
        clsApp.SetApplicationFolder();
        clsApp.makeLanguageFile();
        string text = File.ReadAllText(Path.Combine(Data, "Preferences.xml")).Replace("http://127.0.0.1:8080", Site);
        File.WriteAllText(Settings("Preferences.xml"), text);
        // Updated today, so that only a test that asks for it starts the updater.
        SetPreferences("LastUpdate=" + DateTime.Now.ToString("yyyy-MM-dd"));
        SetPreferences(preferences);
        clsApp.IsSignIn = false;
        clsApp.HidePopUp = false;
        Dialogs.Seen.Clear();
    }

    public string Settings(string name)
    {
        return Path.Combine(clsApp.UserSettingFolder, name);
    }

    /// <summary>Sets preference columns given as "Name=Value" and reloads clsApp's values.</summary>
    public void SetPreferences(params string[] preferences)
    {
        DataSet ds = clsApp.ReadPreferenceFile();
        foreach (string pair in preferences)
        {
            string[] parts = pair.Split(new[] { '=' }, 2);
            ds.Tables[0].Rows[0][parts[0]] = parts[1];
        }
        clsApp.WritePreferenceFile(ds);
        clsApp.SetPreferences("anna", "secret");
    }

    public string Preference(string name)
    {
        return Convert.ToString(clsApp.ReadPreferenceFile().Tables[0].Rows[0][name]);
    }

    /// <summary>
    /// Update now as the program runs it: the user's messages go to LocalFile.xml and the popup
    /// shows them.
    /// </summary>
    public void Download()
    {
        clsApp.IsSignIn = true;
        clsApp.WriteShowPopupFile();
        clsTimer timer = new clsTimer();
        timer.TimerShowPopup(null);
        Assert.True(Ui.Pump(() => Ui.Field<clsTaskBarNotifier>(timer, "objNotifyWindow").Visible));
    }

    public DataRow[] Messages()
    {
        return ((DataSet)clsApp.ReadXmlFile(false, true, true)).Tables["portal"].Select("", "portalid, messageid");
    }

    public DataRow[] Deleted()
    {
        return ((DataSet)clsApp.ReadDeletedXmlFile(false, true, true)).Tables["portal"].Select("", "portalid");
    }

    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    public void Dispose()
    {
        service.Stop();
        clsApp.IsSignIn = false;
    }
}

/// <summary>
/// Runs test bodies one after another on one STA thread, as the program runs its UI on one thread:
/// the runtime sends some messages, such as the end of a message loop, to the first UI thread.
/// </summary>
public static class Ui
{
    private static readonly System.Collections.Concurrent.BlockingCollection<Action> bodies = new System.Collections.Concurrent.BlockingCollection<Action>();

    static Ui()
    {
        Thread thread = new Thread(() =>
        {
            foreach (Action body in bodies.GetConsumingEnumerable()) body();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
    }

    public static void Run(Action body)
    {
        Exception failure = null;
        ManualResetEvent done = new ManualResetEvent(false);
        bodies.Add(() =>
        {
            try { body(); }
            catch (Exception ex) { failure = ex; }
            // Forms left open would be closed by a later Application.Exit, and messages left
            // queued, such as a quit, would end the next test's message loop.
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms)) form.Dispose();
            Application.DoEvents();
            done.Set();
        });
        Assert.True(done.WaitOne(90000), "the test body did not end");
        if (failure != null) throw new Exception(failure.Message, failure);
    }

    /// <summary>Ends what a test's tray icon started: its timers and its place in the tray.</summary>
    public static void Close(clsNotifyIcon icon)
    {
        icon.StopTimer();
        Field<System.Threading.Timer>(icon, "objTimerShowPopup")?.Dispose();
        Field<NotifyIcon>(icon, "objNotifyIcon").Dispose();
    }

    /// <summary>Lets queued messages and BeginInvoke calls run until the condition holds.</summary>
    public static bool Pump(Func<bool> condition, int milliseconds = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return condition();
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy).GetValue(owner);
    }

    /// <summary>Raises a control's Click as a mouse click does, shown or not.</summary>
    public static void Click(object form, string control)
    {
        Control target = Field<Control>(form, control);
        target.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty });
    }

    /// <summary>Clicks a grid cell as the mouse does: the row becomes current, then CellClick.</summary>
    public static void ClickCell(object form, int column, int row)
    {
        DataGridView grid = Field<DataGridView>(form, "dataGridInfo");
        grid.CurrentCell = grid.Rows[row].Cells[2];
        typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
    }

    /// <summary>What the code writes to standard output while the action runs.</summary>
    public static string Output(Action action)
    {
        TextWriter original = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(original); }
        return output.ToString();
    }
}

/// <summary>
/// Answers the message boxes and dialogs that the code opens, so that no run hangs: message boxes
/// get Answer (their text, read from Mono's message box, is kept in Seen), the login dialog is
/// cancelled and the Delete All warning is confirmed.
/// </summary>
public static class Dialogs
{
    public static readonly List<string> Seen = new List<string>();
    public static DialogResult Answer = DialogResult.OK;
    public static bool DontShowAgain = false;
    private static readonly HashSet<Form> handled = new HashSet<Form>();

    static Dialogs()
    {
        new Thread(Watch) { IsBackground = true }.Start();
    }

    private static void Watch()
    {
        while (true)
        {
            Thread.Sleep(100);
            Form[] forms;
            try
            {
                forms = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
            }
            catch (Exception) { continue; }
            foreach (Form form in forms)
            {
                if (form == null || !form.IsHandleCreated || !form.Visible || handled.Contains(form)) continue;
                Form target = form;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    lock (Seen) Seen.Add(Ui.Field<string>(form, "msgbox_text"));
                    form.BeginInvoke(new MethodInvoker(() => target.DialogResult = Answer));
                }
                else if (form is frmLogin)
                {
                    form.BeginInvoke(new MethodInvoker(() => target.Close()));
                }
                else if (form is frmDeleteMessages)
                {
                    form.BeginInvoke(new MethodInvoker(() =>
                    {
                        Ui.Field<CheckBox>(target, "chkDelWarning").Checked = DontShowAgain;
                        Ui.Click(target, "btnYes");
                    }));
                }
                else continue;
                handled.Add(form);
            }
        }
    }

    public static bool Saw(string text)
    {
        lock (Seen) return Seen.Exists(s => s != null && s.Contains(text));
    }
}
