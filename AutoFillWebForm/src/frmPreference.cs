/*
 * Loads the saved preference row into the form's controls, checks and writes it back, and can
 * switch the form's display language. On load the text is localized, each drop-down is filled with
 * Text/Value rows, and then the preference DataSet is read. If the table or its first row is
 * missing, both are built from the current clsApp values and written out at once. Saving rewrites
 * that first row and copies the values into clsApp only when the write succeeds. Language changes
 * reload an XML file into the dsLan cache that findValue reads through LanValue.
 */
using System;
using System.IO;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using System.Diagnostics;

namespace AutoFillWebForm
{
    public partial class frmPreference : Form
    {
        /// <summary>
        /// Cached language DataSet for this form. Null means LanValue reads the file again on next
        /// use, which is how a language change takes effect.
        /// </summary>
        DataSet dsLan = null;
        public frmPreference()
        {
            InitializeComponent();
        }

        private void frmPreference_Load(object sender, EventArgs e)
        {
            // The first pass of translation goes through clsApp. Later language changes use this
            // form's own SetControlLanguage, which reads the file picked in ddlLanguage.
            clsApp.SetControlLanguage(this.Controls, this);
            // The drop-downs are bound before the saved values are read, because the SelectedValue
            // assignments below match against ValueMember and need a bound list. BindLanguage must
            // run before BindUpdateInterval: findValue reads LanValue, which loads the file named
            // by ddlLanguage.SelectedValue.
            BindIntervalServer();
            BindReminder();
            BindIntervalDelete();
            BindLanguage();
            BindUpdateInterval();
            DataSet dsPreference = clsApp.ReadPreferenceFile();
            DataRow dr;
            // A preference file with no tables gets a 13-column schema. The columns are untyped,
            // so they hold strings and a bool is stored as "True" or "False".
            if (dsPreference.Tables.Count == 0)
            {
                dsPreference.Tables.Add("Table1");
                dsPreference.Tables[0].Columns.Add("UserName");
                dsPreference.Tables[0].Columns.Add("Password");
                dsPreference.Tables[0].Columns.Add("LoginType");
                dsPreference.Tables[0].Columns.Add("ServerAddress");
                dsPreference.Tables[0].Columns.Add("SubmitAddress");
                dsPreference.Tables[0].Columns.Add("IntervalServer");
                dsPreference.Tables[0].Columns.Add("Reminder");
                dsPreference.Tables[0].Columns.Add("IntervalDelete");
                dsPreference.Tables[0].Columns.Add("Language");
                dsPreference.Tables[0].Columns.Add("UpdateAddress");
                dsPreference.Tables[0].Columns.Add("UpdateInterval");
                dsPreference.Tables[0].Columns.Add("LastUpdate");
                dsPreference.Tables[0].Columns.Add("HideDeletePopup");
            }
            // With no row yet, a default row is built from the clsApp settings and written
            // straight away. That way btnSave_Click can later rely on Rows[0] being in the file.
            if (dsPreference.Tables[0].Rows.Count == 0)
            {
                dr = dsPreference.Tables[0].NewRow();
                dr["UserName"] = "";
                dr["Password"] = "";
                dr["LoginType"] = false;
                dr["ServerAddress"] = clsApp.ServerAddress;
                dr["SubmitAddress"] = clsApp.SubmitUrl;
                dr["IntervalServer"] = clsApp.IntervalServer;
                dr["Reminder"] = clsApp.Reminder;
                dr["IntervalDelete"] = clsApp.IntervalDelete;
                dr["Language"] = clsApp.Language;
                dr["UpdateAddress"] = clsApp.UpdateAddress;
                dr["UpdateInterval"] = clsApp.UpdateInterval;
                dr["LastUpdate"] = clsApp.LastUpdate;
                dr["HideDeletePopup"] = clsApp.HideDeletePopUp;
                dsPreference.Tables[0].Rows.Add(dr);
                dsPreference.AcceptChanges();
                clsApp.WritePreferenceFile(dsPreference);
            }
            txtUserName.Text= Convert.ToString(dsPreference.Tables[0].Rows[0]["UserName"]);
            txtPassword.Text = Convert.ToString(dsPreference.Tables[0].Rows[0]["Password"]);
            // The text "True" or "False" in the LoginType column is parsed back into a bool for
            // the check box.
            chkAutoLogin.Checked = Convert.ToBoolean(dsPreference.Tables[0].Rows[0]["LoginType"]);
            txtServerAddress.Text = Convert.ToString(dsPreference.Tables[0].Rows[0]["ServerAddress"]);
            txtSubmitAddress.Text = Convert.ToString(dsPreference.Tables[0].Rows[0]["SubmitAddress"]);
            // The stored string is matched against the Value column; for example, "15" selects the
            // 15th interval row.
            ddlIntervalServer.SelectedValue= Convert.ToString(dsPreference.Tables[0].Rows[0]["IntervalServer"]);
            ddlReminder.SelectedValue = Convert.ToString(dsPreference.Tables[0].Rows[0]["Reminder"]);
            ddlIntervalDelete.SelectedValue = Convert.ToString(dsPreference.Tables[0].Rows[0]["IntervalDelete"]);
            ddlLanguage.SelectedValue = Convert.ToString(dsPreference.Tables[0].Rows[0]["Language"]);
            txtUpdateAddress.Text = Convert.ToString(dsPreference.Tables[0].Rows[0]["UpdateAddress"]);
            ddlUpdateFrequency.SelectedValue = Convert.ToString(dsPreference.Tables[0].Rows[0]["UpdateInterval"]);
            // A table read from a file may lack this column. When it does, the check box starts
            // unchecked.
            if (dsPreference.Tables[0].Columns.Contains("HideDeletePopup"))
                chkDeletePopup.Checked = Convert.ToBoolean(dsPreference.Tables[0].Rows[0]["HideDeletePopup"]);
            else
                chkDeletePopup.Checked = false;
            // The row has been copied into the controls, so the DataSet is no longer needed.
            dsPreference.Dispose();
            
            
        }

        /// <summary>
        /// User name and password are required only when auto-login is checked. The user name is
        /// trimmed before the empty test; the password is not. The three addresses are then checked
        /// in order (collect, submit, update). The first empty one shows a message and takes focus,
        /// and nothing is written.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (chkAutoLogin.Checked)
            {
                if (txtUserName.Text.Trim() == "")
                {
                    clsApp.ShowErrorMessage(clsApp.findValue("frmPreference_UserName"));
                    txtUserName.Focus();
                    return;
                }
                if (txtPassword.Text == "")
                {
                    clsApp.ShowErrorMessage(clsApp.findValue("frmPreference_Password"));
                    txtPassword.Focus();
                    return;
                }
            }

            if (txtServerAddress.Text.Trim() == "")
            {
                clsApp.ShowErrorMessage(clsApp.findValue("frmPreference_Collectddress"));
                txtServerAddress.Focus();
            }
            else
            {
                if (txtSubmitAddress.Text.Trim() == "")
                {
                    clsApp.ShowErrorMessage(clsApp.findValue("frmPreference_SubmitAddress"));
                    txtSubmitAddress.Focus();
                }
                else
                {
                    if (txtUpdateAddress.Text.Trim() == "")
                    {
                        clsApp.ShowErrorMessage(clsApp.findValue("frmPreference_UpdateAddress"));
                        txtUpdateAddress.Focus();
                    }
                    else
                    { 
                        // The file is read again rather than reusing the load data.
                        // Tables[0].Rows[0] is expected to exist because frmPreference_Load writes
                        // a default row when there is none.
                        DataSet dsPreference = clsApp.ReadPreferenceFile();
                        DataRow dr = null;
                        // Adds the column for files that do not have it, so the assignment to
                        // dr["HideDeletePopup"] below does not fail.
                        if (!dsPreference.Tables[0].Columns.Contains("HideDeletePopup"))
                        {
                            dsPreference.Tables[0].Columns.Add("HideDeletePopup");
                        }
                        dr = dsPreference.Tables[0].Rows[0];
                        dr["UserName"] = txtUserName.Text;
                        dr["Password"] = txtPassword.Text;
                        dr["LoginType"] = chkAutoLogin.Checked;
                        dr["ServerAddress"] = txtServerAddress.Text;
                        dr["SubmitAddress"] = txtSubmitAddress.Text;
                        dr["IntervalServer"] = ddlIntervalServer.SelectedValue.ToString();
                        dr["Reminder"] = ddlReminder.SelectedValue.ToString();
                        dr["IntervalDelete"] = ddlIntervalDelete.SelectedValue.ToString();
                        dr["Language"] = ddlLanguage.SelectedValue.ToString();
                        dr["UpdateAddress"] = txtUpdateAddress.Text;
                        dr["UpdateInterval"] = ddlUpdateFrequency.SelectedValue.ToString();
                        dr["HideDeletePopup"] = chkDeletePopup.Checked;
                        // The clsApp settings change only after a successful write, so the
                        // in-memory settings match the file. On failure the form stays open with
                        // the user's input intact.
                        if (clsApp.WritePreferenceFile(dsPreference))
                        {
                            clsApp.AutoLogin = chkAutoLogin.Checked;
                            clsApp.ServerAddress = txtServerAddress.Text;
                            clsApp.SubmitUrl = txtSubmitAddress.Text;
                            clsApp.IntervalServer = ddlIntervalServer.SelectedValue.ToString();
                            clsApp.Reminder = ddlReminder.SelectedValue.ToString();
                            clsApp.IntervalDelete = ddlIntervalDelete.SelectedValue.ToString();
                            clsApp.Language = ddlLanguage.SelectedValue.ToString();
                            clsApp.UpdateAddress = txtUpdateAddress.Text;
                            clsApp.UpdateInterval = ddlUpdateFrequency.SelectedValue.ToString();
                            clsApp.HideDeletePopUp = chkDeletePopup.Checked;
                            dsPreference.Dispose();
                            this.Close();
                        }
                        else
                        {
                            clsApp.ShowErrorMessage(clsApp.findValue("frmPreference_Error"));
                            dsPreference.Dispose();
                        }
                    }
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills 60 rows, 1 to 60, with the same string as both Text and Value.
        /// </summary>
        private void BindIntervalServer()
        {
            DataTable dtInterval = new DataTable();
            dtInterval.Columns.Add("Text");
            dtInterval.Columns.Add("Value");
            DataRow drNew = null;

            for (int i = 1; i < 61; i++)
            {
                drNew = dtInterval.NewRow();
                drNew["Text"] = i.ToString();
                drNew["Value"] = i.ToString();
                dtInterval.Rows.Add(drNew);
            }
            ddlIntervalServer.DataSource = dtInterval;
            ddlIntervalServer.DisplayMember = "Text";
            ddlIntervalServer.ValueMember = "Value";
        }

        /// <summary>
        /// Values 1 to 60, then a final "Never" row with value "-1". A stored "-1" therefore
        /// selects Never.
        /// </summary>
        private void BindReminder()
        {
            DataTable dtInterval = new DataTable();
            dtInterval.Columns.Add("Text");
            dtInterval.Columns.Add("Value");
            DataRow drNew = null;

            for (int i = 1; i < 61; i++)
            {
                drNew = dtInterval.NewRow();
                drNew["Text"] = i.ToString();
                drNew["Value"] = i.ToString();
                dtInterval.Rows.Add(drNew);
            }
            drNew = dtInterval.NewRow();
            drNew["Text"] = "Never";
            drNew["Value"] = "-1";
            dtInterval.Rows.Add(drNew);
            ddlReminder.Items.Clear();
            ddlReminder.DataSource = dtInterval;
            ddlReminder.DisplayMember = "Text";
            ddlReminder.ValueMember = "Value";
        }

        /// <summary>
        /// Day counts 1 to 30, with Text and Value the same.
        /// </summary>
        private void BindIntervalDelete()
        {
            DataTable dtInterval = new DataTable();
            dtInterval.Columns.Add("Text");
            dtInterval.Columns.Add("Value");
            for (int i = 1; i < 31; i++)
            {
                DataRow drNew = dtInterval.NewRow();
                drNew["Text"] = i.ToString();
                drNew["Value"] = i.ToString();
                dtInterval.Rows.Add(drNew);
            }

            ddlIntervalDelete.Items.Clear();
            ddlIntervalDelete.DataSource = dtInterval;
            ddlIntervalDelete.DisplayMember = "Text";
            ddlIntervalDelete.ValueMember = "Value";
        }

        /// <summary>
        /// Each Value is a language file name, for example "en-US" becomes "en-US.xml".
        /// ddlLanguage_SelectedIndexChanged and readLanguageFile combine it with the Languages
        /// folder.
        /// </summary>
        private void BindLanguage()
        {
            DataTable dtInterval = new DataTable();
            dtInterval.Columns.Add("Text");
            dtInterval.Columns.Add("Value");
            string[] strLan = {"de-DE","en-US"};
            foreach (string LanPack in strLan)
            {
                DataRow drNew = dtInterval.NewRow();
                drNew["Text"] = LanPack;
                drNew["Value"] =LanPack+".xml";
                dtInterval.Rows.Add(drNew);
            }
            ddlLanguage.Items.Clear();
            ddlLanguage.DataSource = dtInterval;
            ddlLanguage.DisplayMember = "Text";
            ddlLanguage.ValueMember = "Value";
        }


        /// <summary>
        /// Two rows: value "1" (daily) and "-1" (never). Their labels come from the language file
        /// and fall back to English when a key has no entry. The list is rebuilt after a language
        /// change so the labels follow the new language.
        /// </summary>
        private void BindUpdateInterval()
        {
            DataTable dtInterval = new DataTable();
            dtInterval.Columns.Add("Text");
            dtInterval.Columns.Add("Value");

            dtInterval.Rows.Clear();
            DataRow drNew = dtInterval.NewRow();
            drNew["Text"] = findValue("ddlUpdateFrequency_Daily")!=string.Empty?findValue("ddlUpdateFrequency_Daily"):"Daily";
            drNew["Value"] = "1";
            dtInterval.Rows.Add(drNew);
            drNew = dtInterval.NewRow();
            drNew["Text"] = findValue("ddlUpdateFrequency_Never") != string.Empty ? findValue("ddlUpdateFrequency_Never") : "Never";
            drNew["Value"] = "-1";
            dtInterval.Rows.Add(drNew);
            ddlUpdateFrequency.DataSource = dtInterval;
            ddlUpdateFrequency.ValueMember = "Value";
            ddlUpdateFrequency.DisplayMember = "Text";
        }

        /// <summary>
        /// If the chosen file is missing, clsApp.makeLanguageFile is called. The second check means
        /// the form is only relabeled if the file exists afterwards.
        /// </summary>
        private void ddlLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!File.Exists(Path.Combine(clsApp.UserSettingFolder + "\\Languages\\", ddlLanguage.SelectedValue.ToString())))
                clsApp.makeLanguageFile();
            if (File.Exists(Path.Combine(clsApp.UserSettingFolder + "\\Languages\\", ddlLanguage.SelectedValue.ToString())))
            {
                // Clearing the cache makes LanValue load the newly chosen file on the next
                // findValue.
                dsLan = null;
                SetControlLanguage(this.Controls, this);
                // Rebinding replaces the DataSource, so the current update-frequency value is
                // saved here and selected again afterwards.
                string selectedvalue= ddlUpdateFrequency.SelectedValue.ToString();
                BindUpdateInterval();
                ddlUpdateFrequency.SelectedValue = selectedvalue;
            }
        }
        /// <summary>
        /// Loads the language DataSet lazily on first access and reuses it until dsLan is set to
        /// null.
        /// </summary>
        private DataSet LanValue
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

        /// <summary>
        /// Reads the XML named by the current language choice, for example UserSettingFolder +
        /// "\Languages\" combined with "de-DE.xml". Errors from ReadXml are not caught here.
        /// </summary>
        private DataSet readLanguageFile()
        {
            DataSet dsNew = new DataSet();
            dsNew.ReadXml(Path.Combine(clsApp.UserSettingFolder + "\\Languages\\", ddlLanguage.SelectedValue.ToString()));
            return dsNew;
        }
        /// <summary>
        /// Walks the control tree recursively and sets each control's Text when the language file
        /// has an entry for its Name. Controls without an entry keep their text. Only the top-level
        /// call passes the form, so the caption is set once; nested calls pass null.
        /// </summary>
        private void SetControlLanguage(Control.ControlCollection coll, Form frm)
        {
            string strLanValue = string.Empty;
            foreach (Control ctl in coll)
            {
                strLanValue = findValue(ctl.Name);
                if (strLanValue != string.Empty)
                {
                    ctl.Text = strLanValue;
                    strLanValue = string.Empty;
                }
                if (ctl.HasChildren)
                {
                    SetControlLanguage(ctl.Controls, null);
                }
            }
            if (frm != null)
            {
                strLanValue = findValue(frm.Name);
                if (strLanValue != string.Empty) frm.Text = strLanValue;
                frm = null;
            }
        }
        /// <summary>
        /// Filters the first table of the language data on its Name column and returns the Value of
        /// the first match, or an empty string when nothing matches. The name is placed inside
        /// single quotes in the filter expression.
        /// </summary>
        private string findValue(string name)
        {
            if (LanValue.Tables[0].Select("Name = '" + name + "'").Length > 0)
            {
                return Convert.ToString(LanValue.Tables[0].Select("Name = '" + name + "'")[0]["Value"]);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Starts AutoUpdate.exe from the application's base directory with the argument "disp" and
        /// a hidden window. It does not wait for the process to end.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            ProcessStartInfo procInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpdate.exe"));
            procInfo.Arguments = "disp";
            procInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(procInfo);
        }

        /// <summary>
        /// Hands the request to clsApp.WriteShowPopupFile; this form changes no state of its own
        /// here.
        /// </summary>
        private void btnUpdateNow_Click(object sender, EventArgs e)
        {
            clsApp.WriteShowPopupFile();
        }
    }
}
