/*
 * A sign-in dialog that requires both fields and calls clsAuthentication.SignIn. It parses the XML
 * reply and, when the reply is accepted, stores the credentials through clsApp.SetPreferences,
 * sets clsApp.IsSignIn and closes. Cancel only closes, so IsSignIn keeps whatever value it had
 * before.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace AutoFillWebForm
{
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the controls passed in already exist.
            clsApp.SetControlLanguage(this.Controls, this);
        }

        /// <summary>
        /// The reply is read as clsMain reads it: error number 1 shows the service's message and
        /// keeps the dialog open, any other reply signs in, and no reply at all, or one that is no
        /// XML, is an error.
        /// </summary>
        private void btnSignin_Click(object sender, EventArgs e)
        {
            // The user name is trimmed, so a name of only spaces counts as empty; the password is
            // not, so "  " passes this check.
            if (txtUserName.Text.Trim() == "")
            {
                clsApp.ShowErrorMessage(clsApp.findValue("frmLogin_UserName"));
                txtUserName.Focus();
                return;
            }
            if (txtPassword.Text == "")
            {
                clsApp.ShowErrorMessage(clsApp.findValue("frmLogin_Password"));
                txtPassword.Focus();
                return;
            }

            lblProgress.Visible = true;
            // SignIn blocks this UI thread, so the label is painted now or it would never appear
            // before the call returns.
            lblProgress.Refresh();
            string strResult = clsAuthentication.SignIn(txtUserName.Text, txtPassword.Text);
            lblProgress.Visible = false;
            XmlDocument xmlDocument = new XmlDocument();
            // Without a resolver, parsing the reply fetches no external DTDs or entities.
            xmlDocument.XmlResolver = null;
            try { if (strResult != string.Empty) xmlDocument.InnerXml = strResult; }
            catch (XmlException ex) { clsApp.LogError(ex); strResult = string.Empty; }
            if (strResult == string.Empty)
            {
                clsApp.ShowErrorMessage(clsApp.findValue("frmLogin_ErrorLogin"));
                return;
            }

            XmlNode errornumber = xmlDocument.SelectSingleNode("items/errornumber");
            XmlNode errormessage = xmlDocument.SelectSingleNode("items/errormessage");
            // An error reply must carry both nodes with number "1" to stop here. The service's
            // error "2" (no new press releases) falls through and signs in, as does a "1" with no
            // message.
            if (errornumber != null && errormessage != null && errornumber.InnerText == "1")
            {
                clsApp.ShowErrorMessage(errormessage.InnerText);
                return;
            }

            // Stores the user name untrimmed, as typed.
            clsApp.SetPreferences(txtUserName.Text, txtPassword.Text);
            clsApp.IsSignIn = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
