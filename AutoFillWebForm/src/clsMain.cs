/*
 * Starts the tray application: it shows a notify icon whose context menu is enabled only while
 * signed in, then, once, copies the preference, server and local files from the install folder to
 * the user settings folder when the preference row's PathChange flag is set. It then tries an
 * automatic sign-in with stored credentials, reads the XML reply and falls back to the login
 * dialog when the reply asks for it or is missing. Finally it refreshes the menu, starts the icon
 * timer and may launch the updater, before SubMain runs the message loop.
 */
using System;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
namespace AutoFillWebForm
{
    public class clsMain
    {
        public clsNotifyIcon objNotifyIcon = null;
        public clsMain()
        {
            // Called first, before the notify icon is built and before any preference file is
            // read.
            clsApp.SetApplicationFolder();
            objNotifyIcon = new clsNotifyIcon();


            // This reflects the sign-in state before the automatic login; the menu is set again
            // after the login attempt below.
            if (clsApp.IsSignIn)
            {
                objNotifyIcon.EnableContextMenu();
            }
            else
            {
                
                objNotifyIcon.DisableContextMenu();
            }

            objNotifyIcon.Show();
            
            // Only the first row of the first table is used; an empty DataSet or table skips the
            // file move entirely.
            DataSet DST = clsApp.ReadPreferenceFile();
            string strResult = string.Empty;
             if (DST.Tables.Count > 0)
             {
                 if (DST.Tables[0].Rows.Count > 0)
                 {                    
                    // Needs a PathChange column whose value converts to bool, such as the string
                    // "True".
                    if (Convert.ToBoolean(DST.Tables[0].Rows[0]["PathChange"]))
                    {
                        try
                        {
                            // Each file is copied only if it exists in the install folder, and
                            // CopyTo with overwrite true replaces any copy already in the user
                            // settings folder.
                            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.PreferenceFile)))
                            {
                                FileInfo objFiles = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.PreferenceFile));
                                objFiles.Attributes = FileAttributes.Normal;
                                objFiles.IsReadOnly = false;
                                objFiles.CopyTo(Path.Combine(clsApp.UserSettingFolder, clsApp.PreferenceFile), true);
                                objFiles = null;
                            }
                            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.ServerFile)))
                            {
                                FileInfo objFiles = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.ServerFile));
                                objFiles.Attributes = FileAttributes.Normal;
                                objFiles.IsReadOnly = false;
                                objFiles.CopyTo(Path.Combine(clsApp.UserSettingFolder, clsApp.ServerFile), true);
                                objFiles = null;
                            }
                            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.LocalFile)))
                            {
                                FileInfo objFiles = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, clsApp.LocalFile));
                                objFiles.Attributes = FileAttributes.Normal;
                                objFiles.IsReadOnly = false;
                                objFiles.CopyTo(Path.Combine(clsApp.UserSettingFolder, clsApp.LocalFile), true);
                                objFiles = null;
                            }

                        }
                        catch
                        {
                            // A failure on any copy stops the remaining copies, but the flag below
                            // is still cleared, so the move is not retried on the next start.
                            clsApp.ShowErrorMessage("Cannot import old data. You need to move LocalFile.xml & Preferences.xml files " +
                                "from \"" + AppDomain.CurrentDomain.BaseDirectory + "\" to \"" + clsApp.UserSettingFolder + "\" manually.");
                        }
                        // Read again after the copies so the row written back comes from the file
                        // as it now reads, not from the earlier DataSet.
                        DST = clsApp.ReadPreferenceFile();

                        if ((DST.Tables.Count > 0) && (DST.Tables[0].Rows.Count > 0))
                        {
                            if (!DST.Tables[0].Columns.Contains("PathChange"))
                                DST.Tables[0].Columns.Add("PathChange");

                            // Writing false back keeps this one-time move from running on later
                            // starts.
                            DST.Tables[0].Rows[0]["PathChange"] = false;
                            DST.AcceptChanges();
                            clsApp.WritePreferenceFile(DST);

                        }
                    }
                    //-----Preference file moved to User Setting Folder
                 }
             }

            #region Automatic login
            // Read a third time because the move above may have replaced the preference file.
            DST = clsApp.ReadPreferenceFile();
            if (DST.Tables.Count != 0)
            {
                if (DST.Tables[0].Rows.Count != 0)
                {
                    // Called with empty values before the attempt; a successful reply below calls
                    // it again with the real username and password.
                    clsApp.SetPreferences("", "");
                    if (Convert.ToBoolean(DST.Tables[0].Rows[0]["LoginType"]))
                    {
                         // A sign-in is sent only when both stored values are non-empty; otherwise
                         // strResult stays empty and the login form is shown.
                         if (Convert.ToString(DST.Tables[0].Rows[0]["UserName"]) != string.Empty && Convert.ToString(DST.Tables[0].Rows[0]["Password"]) != string.Empty)
                        {
                            clsApp.Username = Convert.ToString(DST.Tables[0].Rows[0]["UserName"]);
                            clsApp.Password = Convert.ToString(DST.Tables[0].Rows[0]["Password"]);
                             strResult = clsAuthentication.SignIn(clsApp.Username, clsApp.Password);
                        }
                    }
                }
            }
            DST.Dispose();
            frmLogin objfrmLogin = new frmLogin();
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external references inside the reply are not fetched while it is
            // parsed.
            xmlDocument.XmlResolver = null;
            // A reply that is no XML, such as an error page, counts as no reply.
            try { if (strResult != string.Empty) xmlDocument.InnerXml = strResult; }
            catch (XmlException ex) { clsApp.LogError(ex); strResult = string.Empty; }
            if (strResult != string.Empty)
            {
                // The reply is read as items/errornumber and items/errormessage; a reply lacking
                // either node counts as a successful sign-in.
                XmlNode errornumber = xmlDocument.SelectSingleNode("items/errornumber");
                XmlNode errormessage = xmlDocument.SelectSingleNode("items/errormessage");
                if (errornumber != null && errormessage != null)
                {
                // "1" shows the message and the login form, "2" signs in, and any other number
                // leaves the user signed out without showing the form.
                switch (errornumber.InnerText)
                {
                    case "1":
                        {
                            clsApp.ShowErrorMessage(errormessage.InnerText);
                            // Show Login form for manual authentication
                            objfrmLogin.ShowDialog();
                            objfrmLogin.Dispose();
                            break;
                        }
                    case "2":
                        {
                            clsApp.SetPreferences(clsApp.Username, clsApp.Password);
                            clsApp.IsSignIn = true;
                        } break;
                }
                }
                else
                {
                    clsApp.SetPreferences(clsApp.Username, clsApp.Password);
                    clsApp.IsSignIn = true;

                }
                errormessage = null;
                errornumber = null;
                xmlDocument = null;
                objfrmLogin.Dispose();
            }
            else
            {
                // Show Login form for manual authentication
                objfrmLogin.ShowDialog();
                objfrmLogin.Dispose();
            }
            #endregion

            // Menu state is set again now that the automatic or manual sign-in has finished.
            if (clsApp.IsSignIn)
            {
                objNotifyIcon.EnableContextMenu();
            }
            else
            {
                objNotifyIcon.DisableContextMenu();
            }


            objNotifyIcon.Show();
            objNotifyIcon.StartTimer();

           
            // UpdateInterval is taken as a day count, and zero or less turns update checks off.
            if (Convert.ToInt32(clsApp.UpdateInterval) > 0)
            {
               
                // Only dates are compared: with an interval of 7 on the 10th the cutoff is the
                // 3rd, so a LastUpdate on the 3rd or earlier launches the updater.
                if (clsApp.LastUpdate.Date <= DateTime.Now.AddDays(-Convert.ToInt32(clsApp.UpdateInterval)) .Date)
                {
                    // AutoUpdate.exe is expected beside the executable; it is started hidden and
                    // not waited on.
                    ProcessStartInfo objStartInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpdate.exe"));
                    objStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Process.Start(objStartInfo);
                }
            }
        }

        public void SubMain()
        {
            // No form is passed, so this blocks on the message loop until the application exits.
            Application.Run();
        }
    }
}
