/*
 * Runs a one-shot update check while the hidden form loads. The Load handler reads preferences
 * from an XML file in the application's folder under roaming application data. It compares the
 * version of the desktop executable beside this program with the version in version.txt at the
 * configured update address. If the server is newer and the user agrees, it downloads the
 * installer into that folder, kills running desktop processes, stores today's date and starts
 * msiexec silently. Message texts come from a language XML file named in the preferences, loaded
 * on first use through LanguageData and findValue.
 */
namespace AutoUpdate
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;
    using System.Reflection;
    using System.Net;
    using System.Diagnostics;


    public class frmUpdate : System.Windows.Forms.Form
    {
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();

            // Form
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 142);
            this.Name = "frmUpdate";
            this.ShowInTaskbar = false;
            this.Text = "frmUpdate";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.frmUpdate_Load);
            this.ResumeLayout(false);

        }

        #region members

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Language file name from the preferences; readLanguageFile combines it into the path, so
        /// it must be set before LanguageData is first read.
        /// </summary>
        private string filename = string.Empty;

        /// <summary>
        /// Read only inside the Load handler, so it must be set before ShowDialog; when true, the
        /// no-update message is shown.
        /// </summary>
        public bool DispMsg
        {
            get { return dispMsg; }
            set { dispMsg = value; }
        }

        private bool dispMsg = false;

        /// <summary>
        /// Cache for the language file, filled by the first access to LanguageData and kept for
        /// later lookups.
        /// </summary>
        DataSet dsLan = null;
        #endregion

        #region constructor

        public frmUpdate()
        {
            InitializeComponent();
            // Together with the minimized state and ShowInTaskbar false, this keeps a window from
            // appearing during the check.
            this.Visible = false;
               }

        #endregion

        #region eventhandling

        private void frmUpdate_Load(object sender, EventArgs e)
        {
            // The form only carries the check. Closed here, ShowDialog ends once Load is done;
            // otherwise Application.Exit disposes the form while ShowDialog still shows it.
            this.Close();
            // Holds the preferences; the same DataSet is written back when LastUpdate changes.
            DataSet ds = new DataSet();
            try
            {
                String pfad = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                // Without the separator the appended folder name would be glued onto the last
                // segment instead of becoming a subfolder.
                if (!pfad.EndsWith("\\")) pfad += "\\";


                pfad += "WellaBex";

                //Einstellungen einlesen
                ds.ReadXml(Path.Combine(pfad, "Preferences.xml"));

                if (ds.Tables.Count != 0)
                {
                    // Only the first row of the first table is read; empty preferences skip the
                    // whole check without any message.
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        //Sprachdatei
                        filename = Convert.ToString(ds.Tables[0].Rows[0]["Language"]);

                        //Updateadresse
                        string strUpdateAddress = Convert.ToString(ds.Tables[0].Rows[0]["UpdateAddress"]);

                        //last update
                        DateTime dtLastUpdate = Convert.ToDateTime(ds.Tables[0].Rows[0]["LastUpdate"]);

      
                        // Reads the version of the desktop executable in this program's base
                        // directory, not of the updater itself; a missing file ends in the outer
                        // catch.
                        Assembly assem = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WellaBexDesktop.exe"));
                        Version version = assem.GetName().Version;

                        //now the server     
                        // Get the application version from the server
                        WebRequest httpWR =
                            WebRequest.Create(new Uri(strUpdateAddress + "version.txt"));
                        // version.txt is appended directly to the update address, so the address
                        // needs its trailing slash for the URL to point into that folder.
                        string strServerVersion;
                        using (WebResponse httpWResp = httpWR.GetResponse())
                        using (StreamReader sRead = new StreamReader(httpWResp.GetResponseStream()))
                        {
                            strServerVersion = sRead.ReadToEnd();
                        }
                        if (strServerVersion != string.Empty)
                        {
                            //Version aus Txt Datei
                            string serverVersion = strServerVersion.Split('|')[0].Trim();

                            //Installationsdateiname aus Txt Datei
                            string serverFile = strServerVersion.Substring(strServerVersion.IndexOf("|") + 1);
                            serverFile = serverFile.Trim();
                            // Throws on text that is not two to four dot-separated numbers, which
                            // lands in the outer catch.
                            Version serverVer = new Version(serverVersion);
                            if (version < serverVer)
                            {
                                DialogResult dlgRes = MessageBox.Show(findValue("frmUpdate_New"),
                                    "PR - Gateway", System.Windows.Forms.MessageBoxButtons.YesNo);

                                if (dlgRes == DialogResult.Yes)
                                {
                                    string pfadAndFilename = Path.Combine(pfad, serverFile);
                                    string basePath = Path.GetFullPath(pfad).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                                    // Rejects a server-supplied name that resolves outside the
                                    // application data folder, such as one with "..\"; the
                                    // trailing separator on basePath stops a sibling folder
                                    // sharing the prefix from passing.
                                    if (!Path.GetFullPath(pfadAndFilename).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                                    {
                                        throw new InvalidDataException("Invalid installer file name: " + serverFile);
                                    }

                                    using (System.Net.WebClient webClient = new System.Net.WebClient())
                                    {
                                        try
                                        {
                                            System.IO.Stream stream = null;
                                            System.IO.FileStream localFile = null;
                                            HttpWebResponse httpWResp1 = null;
                                            HttpWebRequest myReq = null;
                                            webClient.DownloadFile(strUpdateAddress + "/" + serverFile, pfadAndFilename);
                                            myReq = (HttpWebRequest)WebRequest.Create(strUpdateAddress + "/" + serverFile);
                                            myReq.Credentials = CredentialCache.DefaultCredentials;
                                            // GetResponse throws for an error status from the
                                            // server, which the inner catch reports.
                                            httpWResp1 = (HttpWebResponse)myReq.GetResponse();
                                            httpWResp1.Close();
                                            using (stream = webClient.OpenRead(strUpdateAddress + "/" + serverFile))
                                            using (localFile = new System.IO.FileStream(
                                                pfadAndFilename, System.IO.FileMode.Create,
                                                System.IO.FileAccess.Write, System.IO.FileShare.None))
                                            {
                                                int bytesSize = 0;
                                                byte[] downBuffer = new byte[2048];

                                                // Copies in 2048-byte chunks until Read returns 0;
                                                // only bytesSize bytes of each chunk are written, so
                                                // a short last read adds no stale bytes.
                                                while ((bytesSize = stream.Read(downBuffer, 0, downBuffer.Length)) > 0)
                                                {
                                                    localFile.Write(downBuffer, 0, bytesSize);
                                                }
                                            }


                                            // Ends every running process with this name before
                                            // msiexec starts, so none of them holds the installed
                                            // files open.
                                            Process[] processes = Process.GetProcessesByName("WellaBexDesktop");

                                            foreach (Process process in processes)
                                            {
                                                process.Kill();
                                            }
                                            // Only the date part is stored, and it is saved before
                                            // the installer is launched.
                                            ds.Tables[0].Rows[0]["LastUpdate"] = DateTime.Now.Date;

                                            ds.WriteXml(Path.Combine(pfad, "Preferences.xml"));
                                            ds.Dispose();

                                            Process proc = new Process();

                                            proc.StartInfo.FileName = "msiexec.exe";

                                            // /i installs the downloaded package and /qn
                                            // suppresses all installer UI; the quotes keep a path
                                            // with spaces as one argument.
                                            proc.StartInfo.Arguments = "/i " + "\"" + pfadAndFilename + "\"" + " /qn";
                      
                                            proc.Start();

                                            // Start does not wait for msiexec, so the updater
                                            // exits while the install carries on.
                                            Application.Exit();
                                        }
                                        catch (Exception exe)
                                        {
                                            // Download and launch failures are shown here and not
                                            // rethrown, so control continues to the final
                                            // Application.Exit.
                                            MessageBox.Show(exe.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        }
                                    }
                                }
                                else
                                {
                                    // Declining leaves the preferences untouched, so LastUpdate
                                    // keeps its old value.
                                    Application.Exit();
                                    return;
                                }
                            }
                            else
                            {


                                // Up to date: today's date is recorded as the last check.
                                if (ds.Tables.Count > 0)
                                {
                                    if (ds.Tables[0].Rows.Count > 0)
                                    {

                                        ds.Tables[0].Rows[0]["LastUpdate"] = DateTime.Now.Date;
                                        ds.WriteXml(Path.Combine(pfad, "Preferences.xml"));
                                    }
                                }
                                ds.Dispose();

                                if (DispMsg)
                                {
                                    MessageBox.Show(findValue("frmUpdate_No_Need"));
                                }
                            }
                        }
                        else
                        {
                            // An empty version.txt is treated as up to date, but LastUpdate is not
                            // written.
                            if (DispMsg)
                            {
                                MessageBox.Show(findValue("frmUpdate_No_Need"));
                                                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures reading preferences, loading the executable, requesting or parsing the
                // version end here with the full exception text.
                MessageBox.Show(ex.ToString(), "PR - Gateway", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Application.Exit();
            }

            Application.Exit();
        }

        /// <summary>
        /// Loads the language file once and returns the cached DataSet afterwards; if loading
        /// throws, dsLan stays null and the next access tries again.
        /// </summary>
        private DataSet LanguageData
        {
            get
            {
                if (dsLan == null)
                {
                    dsLan = readLanguageFile();
                }
                return dsLan;
            }

        }

        private DataSet readLanguageFile()
        {
            /*Sprachdatei einlesen*/
            String pfad = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!pfad.EndsWith("\\")) pfad += "\\";


            pfad += "WellaBex";
            DataSet ds = new DataSet();
            // Reads from the Languages subfolder of the same application data folder the
            // preferences come from.
            ds.ReadXml(Path.Combine(Path.Combine(pfad, "Languages"), filename));
            return ds;
        }

        private string findValue(string name)
        {
            // Filters the first table for the row whose Name equals the key and returns its Value;
            // an unknown key yields an empty string, so the message box shows no text.
            if (LanguageData.Tables[0].Select("Name = '" + name + "'").Length > 0)
            {
                return Convert.ToString(LanguageData.Tables[0].Select("Name = '" + name + "'")[0]["Value"]);
            }
            else
                return string.Empty;
        }

        #endregion

    }


}
