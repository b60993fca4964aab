/*
 * Posts a user name and password as a URL-encoded form to clsApp.ServerAddress and returns the
 * server's reply text. It returns an empty string when either field is empty or the request fails.
 * Signing out only clears clsApp.IsSignIn and contacts no server.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace AutoFillWebForm
{
    class clsAuthentication
    {
        public static string SignIn(string strUserName, string strPassword)
        {
            try
            {
                // A null value is not equal to String.Empty, so it passes this check and is sent
                // as an empty field below.
                if (strUserName == String.Empty | strPassword == String.Empty)
                {
                    return "";
                }
                else
                {
                    string ParamData = "user=" + Uri.EscapeDataString(strUserName ?? "") + "&pass=" + Uri.EscapeDataString(strPassword ?? "");

                    HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(clsApp.ServerAddress);
                    WebReq.ServicePoint.Expect100Continue = false;
                    WebReq.ContentType = "application/x-www-form-urlencoded";
                    // EscapeDataString leaves only ASCII characters, so the character count
                    // matches the bytes written.
                    WebReq.ContentLength = ParamData.Length;
                    WebReq.Method = "POST";
                    WebReq.Credentials = CredentialCache.DefaultCredentials;

                    // Disposing the writer flushes and closes the request stream, which must
                    // happen before GetResponse is called.
                    using (StreamWriter streamWriter = new StreamWriter(WebReq.GetRequestStream()))
                    {
                        streamWriter.Write(ParamData);
                    }

                    using (WebResponse WebResp = WebReq.GetResponse())
                    using (StreamReader streamReader = new StreamReader(WebResp.GetResponseStream()))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
            catch (WebException WeEx)
            {
                // Logged failures also return an empty string, so callers cannot tell them apart
                // from an empty reply.
                clsApp.LogError(WeEx);
                return "";
            }
            catch (InvalidOperationException ivEx)
            {
                clsApp.LogError(ivEx);
                return "";
            }
            catch (Exception ex)
            {
                clsApp.ShowErrorMessage(ex.ToString());
                return "";
            }
        }

        public static bool SignOut()
        {
            try
            {
                clsApp.IsSignIn = false;

                return true;
            }
            catch (Exception ex)
            {
                clsApp.ShowErrorMessage(ex.ToString());
                return false;
            }
        }
    }
}
