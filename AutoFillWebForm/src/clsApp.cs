/*
 * Keeps the program's shared settings in static fields and handles every file the program stores
 * in a per-user folder under the roaming application data path: the popup marker file, two XSD
 * schemas, the local, server and deleted message files, the preferences file and the two language
 * files. SetApplicationFolder has to run first, because every path is built from
 * UserSettingFolder. Message files go through ReadXmlFile and WriteXmlFile, or their Deleted
 * counterparts. These pair a DataSet with the schema from ReadLocalSchema or ReadServerSchema, and
 * they serialise access through objLock plus the LocalInUse busy flag. Preferences flow from
 * ReadPreferenceFile into the static properties via SetPreferences, and on-screen text comes from
 * the cached LanguageData through findValue and SetControlLanguage.
 */
#region "Imports"
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Xml;
#endregion

namespace AutoFillWebForm
{
    /// <summary>
    /// Every member is static, so the class acts as process-wide state. Any form or thread that
    /// sets a property changes it for every other caller, and all the file methods share one lock
    /// object and one busy flag.
    /// </summary>
    public class clsApp
    {
        #region "Declarations"

        /// <summary>
        /// Serves both as the folder name appended in SetApplicationFolder and as the caption of
        /// every message box. Changing it therefore moves the settings folder, and files already
        /// written under the old folder are no longer found.
        /// </summary>
        private const string m_ApplicationName = "WellaBex";
        /// <summary>
        /// ReadServerSchema and ReadLocalSchema write these two XSD files on first use. Each is
        /// created only when missing, so a copy already on disk wins over the text built in code.
        /// </summary>
        public const string _strServerSchema = "ServerSchema.xml";
        public const string _strLocalSchema = "LocalSchema.xml";
        /// <summary>
        /// A single monitor shared by ReadXmlFile, WriteXmlFile and their deleted-file variants. A
        /// C# lock is re-entrant for the thread that holds it, which is what lets ReadXmlFile call
        /// WriteXmlFile while it already holds this lock.
        /// </summary>
        public static object objLock = new object();

        /// <summary>
        /// The Local argument of the read and write methods chooses between these two files: true
        /// selects LocalFile.xml and false selects FileFromServer.xml.
        /// </summary>
        public const string _strFileFromServer = "FileFromServer.xml";
        public const string _strLocalFile = "LocalFile.xml";
        /// <summary>
        /// Only ReadDeletedXmlFile and WriteDeletedXmlFile use this file, and only when Local is
        /// true. Unlike the names above it is not const, so it can be reassigned at run time.
        /// </summary>
        public static string _strDeletedLocalFile = "LocalDeletedFile.xml";

        /// <summary>
        /// Only its existence matters. WriteShowPopupFile creates it empty, ReadShowPopupFile tests
        /// for it and DeleteShowPopupFile removes it.
        /// </summary>
        public const string _strShowPopupFile = "ShowPopupFile.txt";

        /// <summary>
        /// ReadPreferenceFile and WritePreferenceFile read and write this file as a DataSet with
        /// one table.
        /// </summary>
        public const string _strPreference = "Preferences.xml";

        /// <summary>
        /// Bare image file names with no folder part, exposed through the read-only properties
        /// below.
        /// </summary>
        public const string _strNotifyIconImageRegular = "pr.ico";
        public const string _strNotifyIconImageGray = "prgray.ico";
        public const string _strBackgroundBitmap = "prpopup.bmp";
        public const string _strCloseBitmap = "prclose.bmp";
        public const string _strCheckImg = "check.gif";
        public const string _strDeleteImg = "delete.png";
        public const string _strDeleteAllImg = "deleteall.png";
        public const string _strUpdateNowImg = "updatenow.png";
        public const string _strUncheckImg = "back.jpg";

        /// <summary>
        /// Empty until SetApplicationFolder runs. With an empty value, the methods that first make
        /// sure the folder exists throw ArgumentException from Directory.CreateDirectory. The
        /// methods that use Path.Combine resolve the bare file name against the current directory
        /// instead.
        /// </summary>
        private static string strUserSettingFolder = "";

        /// <summary>
        /// SetPreferences sets these from its arguments, not from the preferences file. The default
        /// preferences row that ReadPreferenceFile builds stores both as empty strings.
        /// </summary>
        private static string strUsername = string.Empty;
        private static string strPassword = string.Empty;
        private static bool boolAutoLogin = false;
        private static string strServerAddress = "http://www.release-hub.example/extlogin/ausgabe.php";
        private static string strSubmitAddress = "http://www.release-hub.example/extlogin/return.php";
        /// <summary>
        /// These are kept as strings, exactly as stored in the preferences file. SetPreferences
        /// overwrites them from row 0, or with its own fallback values when the file yields no row.
        /// </summary>
        private static string strIntervalServer = "1";
        private static string strReminder = "1";
        private static string strIntervalDelete = "2";
        private static bool boolIsSignIn = false;
        /// <summary>
        /// A bare file name inside the Languages subfolder. readLanguageFile loads the Languages
        /// folder plus this value, and makeLanguageFile only ever creates de-DE.xml and en-US.xml.
        /// </summary>
        private static string strLanguage = "de-DE.xml";
        /// <summary>
        /// The IsUpdateFile property reads and writes this same public field, so a change made
        /// through either one is seen by both.
        /// </summary>
        public static bool _isUpdateFile = false;
        private static string _strUpdateAddress = "http://www.release-hub.example/";
        private static string _strUpdateInterval = "1";
        /// <summary>
        /// Evaluated once when the class is first used, which gives today's date at midnight. It
        /// stays that way until SetPreferences replaces it with the stored LastUpdate.
        /// </summary>
        private static DateTime _dtLastUpdate = DateTime.Now.Date;
        private static bool boolHidePopUp = false;
        private static bool boolHideDeletePopUp = false;
        /// <summary>
        /// Hand-rolled busy flag for the local file, set and cleared around each read and write in
        /// this class. Volatile, so that the wait loops see another thread clear it.
        /// </summary>
        private static volatile bool boolLocalInUse = false;
        /// <summary>
        /// Starts as true. It goes into the default preferences row, and SetPreferences reads it
        /// back from the PathChange column.
        /// </summary>
        private static bool boolPathChange = true;

        public const int _IntervalType = 60;

        #endregion

        #region "Properties"
        public static string ApplicationName
        {
            get { return m_ApplicationName; }
        }
        public static bool IsUpdateFile
        {
            get { return _isUpdateFile; }
            set { _isUpdateFile = value; }
        }
        public static string UserSettingFolder
        {
            get { return strUserSettingFolder; }
        }

        public static string ServerSchema
        {
            get { return _strServerSchema; }
        }

        public static string LocalSchema
        {
            get { return _strLocalSchema; }
        }

        public static string ServerFile
        {
            get { return _strFileFromServer; }
        }

        public static string LocalFile
        {
            get { return _strLocalFile; }
        }

        public static string ShowPopupFile
        {
            get { return _strShowPopupFile; }
        }

        public static string PreferenceFile
        {
            get { return _strPreference; }
        }


        public static string NotifyIconImageRegular
        {
            get { return _strNotifyIconImageRegular; }
        }

        public static string NotifyIconImageGray
        {
            get { return _strNotifyIconImageGray; }
        }

        public static string PopUpBackgroundBitmap
        {
            get { return _strBackgroundBitmap; }
        }

        public static string PopUpCloseBitmap
        {
            get { return _strCloseBitmap; }
        }

        public static string CheckImg
        {
            get { return _strCheckImg; }
        }

        public static string DeleteImg
        {
            get { return _strDeleteImg; }
        }

        public static string DeleteAllImg
        {
            get { return _strDeleteAllImg; }
        }

        public static string UpdateNowImg
        {
            get { return _strUpdateNowImg; }
        }

        public static string UnCheckImg
        {
            get { return _strUncheckImg; }
        }

        public static string DeletedLocalFile
        {
            get { return _strDeletedLocalFile; }
        }

        public static string Username
        {
            get { return strUsername; }
            set { strUsername = value; }
        }

        public static string Password
        {
            get { return strPassword; }
            set { strPassword = value; }
        }

        public static bool IsSignIn
        {
            get { return boolIsSignIn; }
            set { boolIsSignIn = value; }
        }

        public static int IntervalType
        {
            get { return _IntervalType; }
        }

        public static bool AutoLogin
        {
            get { return boolAutoLogin; }
            set { boolAutoLogin = value; }
        }

        public static string ServerAddress
        {
            get { return strServerAddress; }
            set { strServerAddress = value; }
        }

        public static string SubmitUrl
        {
            get { return strSubmitAddress; }
            set { strSubmitAddress = value; }
        }

        public static string IntervalServer
        {
            get { return strIntervalServer; }
            set { strIntervalServer = value; }
        }

        public static string Reminder
        {
            get { return strReminder; }
            set { strReminder = value; }
        }

        public static string IntervalDelete
        {
            get { return strIntervalDelete; }
            set { strIntervalDelete = value; }
        }

        public static string Language
        {
            get { return strLanguage; }
            set { strLanguage = value; }
        }

        public static string UpdateAddress
        {
            get { return _strUpdateAddress; }
            set { _strUpdateAddress = value; }
        }

        public static string UpdateInterval
        {
            get { return _strUpdateInterval; }
            set { _strUpdateInterval = value; }
        }

        public static DateTime LastUpdate
        {
            get { return _dtLastUpdate; }
            set { _dtLastUpdate = value; }
        }

        public static bool HidePopUp
        {
            get { return boolHidePopUp; }
            set { boolHidePopUp = value; }
        }

        public static bool HideDeletePopUp
        {
            get { return boolHideDeletePopUp; }
            set { boolHideDeletePopUp = value; }
        }

        /// <summary>
        /// Exposes the busy flag declared above. Code outside this class can join the same protocol
        /// through this property: wait until the flag is false, set it, then clear it once done.
        /// </summary>
        public static bool LocalInUse
        {
            get { return boolLocalInUse; }
            set { boolLocalInUse = value; }
        }

        public static bool PathChange
        {
            get { return boolPathChange; }
            set { boolPathChange = value; }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Builds the per-user folder path from the roaming application data folder. The backslash
        /// check avoids a doubled separator. The finished path has no trailing backslash, which is
        /// why the other methods insert one before every file name. Example: a data folder of
        /// C:\Data\Roaming becomes C:\Data\Roaming\ and then gets the application name appended.
        /// The folder itself is not created here; the file methods create it when they need it.
        /// </summary>
        public static void SetApplicationFolder()
        {
            strUserSettingFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (!strUserSettingFolder.EndsWith(@"\")) strUserSettingFolder += @"\";

            strUserSettingFolder += m_ApplicationName;
        }


        /// <summary>
        /// Returns true when the marker file exists and false otherwise, creating the settings
        /// folder first if it is missing. Nothing is read from the file, since its presence alone
        /// is the answer. clsMemoryManagement.FlushMemory runs on every call, just before the
        /// result is returned.
        /// </summary>
        public static bool ReadShowPopupFile()
        {
            bool result = false;
            if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder);

            if (File.Exists(UserSettingFolder + "\\" + ShowPopupFile) == true)
            {
                result = true;
            }

            //Clear Memory
            clsMemoryManagement.FlushMemory(); return result;
        }

        /// <summary>
        /// Removes the marker file if it is present. Returns true only when a file was actually
        /// deleted, so a second call in a row returns false.
        /// </summary>
        public static bool DeleteShowPopupFile()
        {
            bool result = false;
            if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder);

            if (File.Exists(UserSettingFolder + "\\" + ShowPopupFile) == true)
            {
                File.Delete(UserSettingFolder + "\\" + ShowPopupFile);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Deletes the two built-in language files, so that makeLanguageFile writes them afresh the
        /// next time it runs. Returns true when at least one file was deleted. A failure on the
        /// first file skips the second, is logged through LogError, and leaves the result as it
        /// was. The LanguageData cache is not cleared here, so text already loaded stays in use
        /// until something resets the cache.
        /// </summary>
        public static bool DeleteLanguageFiles()
        {
            bool result = false;
            if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder);
            if (!Directory.Exists(UserSettingFolder + "\\Languages")) Directory.CreateDirectory(UserSettingFolder + "\\Languages");

            try
            {
                if (File.Exists(UserSettingFolder + "\\Languages\\de-DE.xml") == true)
                {
                    File.Delete(UserSettingFolder + "\\Languages\\de-DE.xml"); result = true;
                }
                if (File.Exists(UserSettingFolder + "\\Languages\\en-US.xml") == true)
                {
                    File.Delete(UserSettingFolder + "\\Languages\\en-US.xml"); result = true;
                }
            }
            catch (Exception ex)
            {
                clsApp.LogError(ex);
            }
            return result;
        }

        /// <summary>
        /// Creates the marker file empty if it is missing. File.Create returns an open FileStream,
        /// which is disposed at once so the open handle does not block DeleteShowPopupFile later.
        /// Returns true only when the file was newly created.
        /// </summary>
        public static bool WriteShowPopupFile()
        {
            bool result = false;
            if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder);
            if (File.Exists(UserSettingFolder + "\\" + ShowPopupFile) == false)
            {
                File.Create(UserSettingFolder + "\\" + ShowPopupFile).Dispose();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Used when read server data
        /// </summary> 
        public static DataSet ReadServerSchema()
        {
            // Writes the server XSD to the settings folder the first time, then loads it into a
            // new DataSet that has tables but no rows, which the caller owns. Because the file is
            // written only when missing, changes to the text below reach a machine only after its
            // existing ServerSchema.xml is removed.
            if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder);

            if (!File.Exists(UserSettingFolder + "\\" + ServerSchema))
            {
                XmlDocument xmlDoc = new XmlDocument();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                sb.Append("<?xml version=\"1.0\" standalone=\"yes\"?>");
                sb.Append("<xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">");
                // Nesting: items holds an optional userid and any number of portal elements. Each
                // portal has name, url and portalid attributes, a messageid, and any number of
                // form elements. Each form has a url attribute and any number of field elements,
                // whose text lands in a field_Text column and whose name is an attribute.
                // ReadXmlSchema turns each repeating complex element into its own table tied to
                // its parent by a nested relation. That is why later code finds a table named
                // portal.
                sb.Append("<xs:element name=\"items\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:sequence>");
                sb.Append("<xs:element name=\"userid\" type=\"xs:int\" minOccurs=\"0\" />");
                sb.Append("<xs:element name=\"portal\" minOccurs=\"0\" maxOccurs=\"unbounded\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:sequence>");
                sb.Append("<xs:element name=\"messageid\" type=\"xs:int\" minOccurs=\"0\" msdata:Ordinal=\"0\" />");
                sb.Append("<xs:element name=\"form\" minOccurs=\"0\" maxOccurs=\"unbounded\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:sequence>");
                sb.Append("<xs:element name=\"field\" nillable=\"true\" minOccurs=\"0\" maxOccurs=\"unbounded\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:simpleContent msdata:ColumnName=\"field_Text\" msdata:Ordinal=\"1\">");
                sb.Append("<xs:extension base=\"xs:string\">");
                sb.Append("<xs:attribute name=\"name\" type=\"xs:string\" />");
                sb.Append("</xs:extension>");
                sb.Append("</xs:simpleContent>");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:sequence>");
                sb.Append("<xs:attribute name=\"url\" type=\"xs:string\" />");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:sequence>");
                sb.Append("<xs:attribute name=\"name\" type=\"xs:string\" />");
                sb.Append("<xs:attribute name=\"url\" type=\"xs:string\" />");
                sb.Append("<xs:attribute name=\"portalid\" type=\"xs:int\" />");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:sequence>");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                // The root element is marked as the DataSet itself, and the choice lets any number
                // of items records sit directly under NewDataSet.
                sb.Append("<xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:UseCurrentLocale=\"true\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:choice minOccurs=\"0\" maxOccurs=\"unbounded\">");
                sb.Append("<xs:element ref=\"items\" />");
                sb.Append("</xs:choice>");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:schema>");
                // Setting InnerXml parses the whole string, so a malformed edit above throws here
                // before anything is saved.
                xmlDoc.InnerXml = sb.ToString();
                xmlDoc.Save(UserSettingFolder + "\\" + ServerSchema);
                xmlDoc = null;
            }
            // Path.Combine here and the string concatenation above give the same path, because
            // UserSettingFolder has no trailing separator after SetApplicationFolder.
            string strDsSchemaFile = Path.Combine(UserSettingFolder, ServerSchema);
            DataSet ds = new DataSet();
            ds.ReadXmlSchema(strDsSchemaFile);
            return ds;
        }

        /// <summary>
        /// Used when read local data
        /// </summary> 
        public static DataSet ReadLocalSchema()
        {
            // Follows the same write-once-then-load pattern as ReadServerSchema, but the portal
            // element also gets dtArrive, dtSubmit and isSubmitted. WriteXmlFile stamps dtArrive
            // and isSubmitted on unsubmitted rows when it saves local data.
            if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder);

            if (!File.Exists(UserSettingFolder + "\\" + LocalSchema))
            {
                XmlDocument xmlDoc = new XmlDocument();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                sb.Append("<?xml version=\"1.0\" standalone=\"yes\"?>");
                sb.Append("<xs:schema id=\"NewDataSet\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">");
                sb.Append("<xs:element name=\"NewDataSet\" msdata:IsDataSet=\"true\" msdata:UseCurrentLocale=\"true\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:choice minOccurs=\"0\" maxOccurs=\"unbounded\">");
                // Here items is declared inline inside the choice, instead of through a ref as in
                // the server schema.
                sb.Append("<xs:element name=\"items\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:sequence>");
                sb.Append("<xs:element name=\"userid\" type=\"xs:int\" minOccurs=\"0\" />");
                sb.Append("<xs:element name=\"portal\" minOccurs=\"0\" maxOccurs=\"unbounded\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:sequence>");
                sb.Append("<xs:element name=\"messageid\" type=\"xs:int\" minOccurs=\"0\" msdata:Ordinal=\"0\" />");
                // Typed as xs:date in the schema. When the schema is loaded first, the columns
                // already exist, so WriteXmlFile's code that adds them as DateTime does not run.
                sb.Append("<xs:element name=\"dtArrive\" type=\"xs:date\" minOccurs=\"0\" msdata:Ordinal=\"1\" />");
                sb.Append("<xs:element name=\"dtSubmit\" type=\"xs:date\" minOccurs=\"0\" msdata:Ordinal=\"2\" />");
                // The default attribute becomes the column's DefaultValue, so rows created without
                // an isSubmitted value start as false.
                sb.Append("<xs:element name=\"isSubmitted\" type=\"xs:boolean\" minOccurs=\"0\" msdata:Ordinal=\"3\" default=\"false\"/>");
                
                sb.Append("<xs:element name=\"form\" minOccurs=\"0\" maxOccurs=\"unbounded\">");


                sb.Append("<xs:complexType>");
                sb.Append("<xs:sequence>");
                sb.Append("<xs:element name=\"field\" nillable=\"true\" minOccurs=\"0\" maxOccurs=\"unbounded\">");
                sb.Append("<xs:complexType>");
                sb.Append("<xs:simpleContent msdata:ColumnName=\"field_Text\" msdata:Ordinal=\"1\">");
                sb.Append("<xs:extension base=\"xs:string\">");
                sb.Append("<xs:attribute name=\"name\" type=\"xs:string\" />");
                sb.Append("</xs:extension>");
                sb.Append("</xs:simpleContent>");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:sequence>");
                sb.Append("<xs:attribute name=\"url\" type=\"xs:string\" />");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:sequence>");
                sb.Append("<xs:attribute name=\"name\" type=\"xs:string\" />");
                sb.Append("<xs:attribute name=\"url\" type=\"xs:string\" />");
                sb.Append("<xs:attribute name=\"portalid\" type=\"xs:int\" />");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:sequence>");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:choice>");
                sb.Append("</xs:complexType>");
                sb.Append("</xs:element>");
                sb.Append("</xs:schema>");
                xmlDoc.InnerXml = sb.ToString();
                xmlDoc.Save(UserSettingFolder + "\\" + LocalSchema);
                xmlDoc = null;
            }

            string strDsSchemaFile = Path.Combine(UserSettingFolder, LocalSchema);
            DataSet ds = new DataSet();
            ds.ReadXmlSchema(strDsSchemaFile);
            return ds;
        }

        /// <summary>
        /// Read XML file
        /// </summary> 
        /// <param name="FileAsXmlDoc">return as Xml Document</param>
        /// <param name="FileAsDataset">return as Dataset</param>
        /// <param name="Local">local or server file to use</param>
        public static Object ReadXmlFile(bool FileAsXmlDoc, bool FileAsDataset, bool Local)
        {
            // Returns a clone of the file as an XmlDocument, a copy of it as a DataSet, or null.
            // If both flags are set, both branches run and the DataSet replaces the XmlDocument as
            // the result; if neither is set, the result is null. Any exception is shown in a
            // message box and not rethrown, so callers must expect null on failure as well.
            object objRetVal = null;
            string strFile = "";

            XmlDocument tempXmlDoc;
            XmlDeclaration xmlDeclaration;
            XmlElement NewDataSetElement;
            DataSet tempDs;

            if (Local)
            {
                strFile = Path.Combine(UserSettingFolder, LocalFile);
            }
            else
            {
                strFile = Path.Combine(UserSettingFolder, ServerFile);
            }

            if (FileAsXmlDoc)
            {
                tempXmlDoc = new XmlDocument();
                try
                {
                    if (File.Exists(strFile))
                    {
                        // The read holds objLock, as the writes do, so that it never overlaps a
                        // write on another thread. Every touch of the local file also first waits
                        // in this loop until LocalInUse is false, then sets it, and clears it once
                        // the file operation is done or has failed. The server file never uses the
                        // flag.
                        lock (objLock)
                        {
                            // The empty loop spins on the volatile flag until it reads false. The
                            // finally clears the flag even when Load throws, because a flag left
                            // set would keep every later local access spinning.
                            if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                            try { tempXmlDoc.Load(strFile); }
                            finally { if (Local) LocalInUse = false; }
                        }
                        // Clone hands the caller a detached copy, so changes the caller makes to
                        // the returned document do not reach the local tempXmlDoc.
                        objRetVal = tempXmlDoc.Clone();
                        tempXmlDoc = null;
                    }
                    else
                    {
                        // The branch that creates a missing file holds objLock throughout.
                        lock (objLock)
                        {
                            // A missing file is first written as an empty NewDataSet root with a
                            // UTF-8 declaration, which gives the later ReadXml valid content to
                            // load.
                            tempXmlDoc = new XmlDocument();
                            xmlDeclaration = tempXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                            NewDataSetElement = tempXmlDoc.CreateElement("NewDataSet");
                            // DocumentElement is still null at this point, and InsertBefore with a
                            // null reference node appends, so the declaration goes in first and
                            // the root follows it.
                            tempXmlDoc.InsertBefore(xmlDeclaration, tempXmlDoc.DocumentElement);
                            tempXmlDoc.AppendChild(NewDataSetElement);
                            if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                            try { tempXmlDoc.Save(strFile); }
                            finally { if (Local) LocalInUse = false; }
                            NewDataSetElement = null;
                            xmlDeclaration = null;
                            tempXmlDoc = null;
                            // The skeleton is loaded into a schema-typed DataSet and written back
                            // through WriteXmlFile, so the new file has the same layout as any
                            // other save. LocalInUse must already be false here: WriteXmlFile
                            // spins on it on this same thread, and a flag that was still set would
                            // never clear.
                            if (Local) { tempDs = ReadLocalSchema(); }
                            else tempDs = ReadServerSchema();
                            tempDs.ReadXml(strFile);
                            WriteXmlFile(false, true, tempDs, null, Local);
                            tempDs.Dispose();
                            // The file is then loaded again, so the caller receives the document
                            // as WriteXmlFile left it rather than the bare skeleton.
                            if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                            tempXmlDoc = new XmlDocument();
                            try { tempXmlDoc.Load(strFile); }
                            finally { if (Local) LocalInUse = false; }
                            objRetVal = tempXmlDoc.Clone();
                            tempXmlDoc = null;
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The full exception text, stack trace included, goes to a modal box on the
                    // calling thread. The method then carries on and may return null.
                    ShowErrorMessage(ex.ToString());
                }
                tempXmlDoc = null;
            }

            // The schema is loaded first because WriteXmlFile writes data with DataSet.WriteXml,
            // which carries no schema. Without the typed tables, ReadXml would infer every column
            // as a string.
            if (FileAsDataset)
            {
                try
                {
                    if (Local)
                    {
                        tempDs = ReadLocalSchema();
                    }
                    else tempDs = ReadServerSchema();

                    if (File.Exists(strFile))
                    {
                        // This read serialises with the writers through objLock alone.
                        lock (objLock) tempDs.ReadXml(strFile);
                        // Copy duplicates both structure and rows, so the caller owns an
                        // independent DataSet and the temporary one can be disposed.
                        objRetVal = tempDs.Copy(); tempDs.Dispose();
                    }
                    else
                    {
                        lock (objLock)
                        {
                            // The schema DataSet made above is discarded and built again after the
                            // skeleton file is written. The steps that follow match the
                            // XmlDocument branch: create, reload and rewrite.
                            tempDs.Dispose();
                            tempXmlDoc = new XmlDocument();
                            xmlDeclaration = tempXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                            NewDataSetElement = tempXmlDoc.CreateElement("NewDataSet");
                            tempXmlDoc.InsertBefore(xmlDeclaration, tempXmlDoc.DocumentElement);
                            tempXmlDoc.AppendChild(NewDataSetElement);

                            if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                            try { tempXmlDoc.Save(strFile); }
                            finally { if (Local) LocalInUse = false; }
                            NewDataSetElement = null;
                            xmlDeclaration = null;
                            tempXmlDoc = null;
                            if (Local) { tempDs = ReadLocalSchema(); }
                            else tempDs = ReadServerSchema();
                            tempDs.ReadXml(strFile);
                            WriteXmlFile(false, true, tempDs, null, Local);
                            objRetVal = tempDs.Copy();
                            tempDs.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowErrorMessage(ex.ToString());
                }
            }

            // The return value is taken before the finally runs, so setting the local to null
            // there does not change what the caller receives.
            try { return objRetVal; }
            finally { objRetVal = null; }
        }


        /// <summary>
        /// Read XML file
        /// </summary> 
        /// <param name="FileAsXmlDoc">return as Xml Document</param>
        /// <param name="FileAsDataset">return as Dataset</param>
        /// <param name="Local">local or server file to use</param>
        public static Object ReadDeletedXmlFile(bool FileAsXmlDoc, bool FileAsDataset, bool Local)
        {
            // Follows the same flow as ReadXmlFile. With Local true it works on the
            // deleted-messages file and rewrites a new file through WriteDeletedXmlFile; with
            // Local false it reads the same server file as ReadXmlFile. The local case still loads
            // its schema from ReadLocalSchema, which has no isDeleted column; WriteDeletedXmlFile
            // adds that column when a DataSet passes through it.
            object objRetVal = null;
            string strFile = "";

            XmlDocument tempXmlDoc;
            XmlDeclaration xmlDeclaration;
            XmlElement NewDataSetElement;
            DataSet tempDs;

            if (Local)
            {
                strFile = Path.Combine(UserSettingFolder, DeletedLocalFile);
            }
            else
            {
                strFile = Path.Combine(UserSettingFolder, ServerFile);
            }

            if (FileAsXmlDoc)
            {
                tempXmlDoc = new XmlDocument();
                try
                {
                    if (File.Exists(strFile))
                    {
                        if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                        try { tempXmlDoc.Load(strFile); }
                        finally { if (Local) LocalInUse = false; }
                        objRetVal = tempXmlDoc.Clone();
                        tempXmlDoc = null;
                    }
                    else
                    {
                        lock (objLock)
                        {
                            tempXmlDoc = new XmlDocument();
                            xmlDeclaration = tempXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                            NewDataSetElement = tempXmlDoc.CreateElement("NewDataSet");
                            tempXmlDoc.InsertBefore(xmlDeclaration, tempXmlDoc.DocumentElement);
                            tempXmlDoc.AppendChild(NewDataSetElement);
                            if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                            try { tempXmlDoc.Save(strFile); }
                            finally { if (Local) LocalInUse = false; }
                            NewDataSetElement = null;
                            xmlDeclaration = null;
                            tempXmlDoc = null;
                            if (Local) { tempDs = ReadLocalSchema(); }
                            else tempDs = ReadServerSchema();
                            tempDs.ReadXml(strFile);
                            // WriteDeletedXmlFile also stamps isDeleted as false on rows that are
                            // not yet stamped, then disposes tempDs.
                            WriteDeletedXmlFile(false, true, tempDs, null, Local);
                            tempDs.Dispose();
                            if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                            tempXmlDoc = new XmlDocument();
                            try { tempXmlDoc.Load(strFile); }
                            finally { if (Local) LocalInUse = false; }
                            objRetVal = tempXmlDoc.Clone();
                            tempXmlDoc = null;
                        }
                    }

                }
                catch (Exception ex)
                {
                    ShowErrorMessage(ex.ToString());
                }
                tempXmlDoc = null;
            }

            if (FileAsDataset)
            {
                try
                {
                    if (Local)
                    {
                        tempDs = ReadLocalSchema();
                    }
                    else tempDs = ReadServerSchema();

                    if (File.Exists(strFile))
                    {
                        tempDs.ReadXml(strFile);
                        objRetVal = tempDs.Copy(); tempDs.Dispose();
                    }
                    else
                    {
                        lock (objLock)
                        {
                            tempDs.Dispose();
                            tempXmlDoc = new XmlDocument();
                            xmlDeclaration = tempXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                            NewDataSetElement = tempXmlDoc.CreateElement("NewDataSet");
                            tempXmlDoc.InsertBefore(xmlDeclaration, tempXmlDoc.DocumentElement);
                            tempXmlDoc.AppendChild(NewDataSetElement);
                            if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                            try { tempXmlDoc.Save(strFile); }
                            finally { if (Local) LocalInUse = false; }
                            NewDataSetElement = null;
                            xmlDeclaration = null;
                            tempXmlDoc = null;
                            if (Local) { tempDs = ReadLocalSchema(); }
                            else tempDs = ReadServerSchema();
                            tempDs.ReadXml(strFile);
                            WriteDeletedXmlFile(false, true, tempDs, null, Local);
                            objRetVal = tempDs.Copy();
                            tempDs.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowErrorMessage(ex.ToString());
                }
            }

            try { return objRetVal; } finally { objRetVal = null; }
        }

        /// <summary>
        /// Write Xml File
        /// </summary> 
        /// <param name="FileAsXmlDoc">file has to save from xmldocument</param>
        /// <param name="FileAsDataset">file has to save from datatset</param>
        /// <param name="xmlDoc">xml document to save</param>
        /// <param name="ds">dataset to save</param>
        /// <param name="Local">local or server file to use</param>
        public static void WriteXmlFile(bool FileAsXmlDoc, bool FileAsDataset, DataSet ds, XmlDocument xmlDoc, bool Local)
        {
            // Saves a DataSet, an XmlDocument, or both, to the local or server file. The DataSet
            // passed in is disposed after it is written, so the caller must not use it afterwards.
            // With FileAsXmlDoc, the ds argument is replaced by a schema DataSet. Every write
            // holds objLock, and writes to the local file also go through the LocalInUse flag.
            string strFile = "";
            DataRow[] dr;
            if (Local)
            {
                strFile = Path.Combine(UserSettingFolder, LocalFile);
            }
            else
            {
                strFile = Path.Combine(UserSettingFolder, ServerFile);
            }
            // An existing file with any attribute other than Normal, such as ReadOnly, Hidden or
            // Archive, is reset to Normal, so that the overwrite below is not refused.
            if (File.Exists(strFile))
            {
                if (File.GetAttributes(strFile) != FileAttributes.Normal)
                {
                    File.SetAttributes(strFile, FileAttributes.Normal);
                }
            }


            if (FileAsDataset)
            {
                // Only local DataSets get the extra columns and the stamping; server data is
                // written exactly as it was given.
                if (Local == true)
                {
                    // A DataSet that has tables must contain a portal table, because
                    // ds.Tables["portal"] is used without a null check. The three columns are
                    // added only when they are absent, for example in a DataSet built from the
                    // server schema, which lets such data be saved as local data.
                    if (ds.Tables.Count > 0)
                    {

                        if (ds.Tables["portal"].Columns.Contains("dtArrive") == false)
                        {
                            ds.Tables["portal"].Columns.Add("dtArrive", typeof(System.DateTime));
                        }

                        if (ds.Tables["portal"].Columns.Contains("dtSubmit") == false)
                        {
                            ds.Tables["portal"].Columns.Add("dtSubmit", typeof(System.DateTime));
                        }

                        if (ds.Tables["portal"].Columns.Contains("isSubmitted") == false)
                        {
                            ds.Tables["portal"].Columns.Add("isSubmitted", typeof(Boolean));
                        }

                        // Only portal rows that are not submitted (isSubmitted empty or false) are
                        // visited. A row without dtArrive gets the current time and is set to not
                        // submitted, which is how newly arrived messages are marked.
                        dr = ds.Tables["portal"].Select("isSubmitted IS NULL OR isSubmitted <> 'true'");
                        foreach (DataRow tempDr in dr)
                        {
                            // Example: a portal row with no dtArrive and no isSubmitted is
                            // selected, and gets the current time and false. A row that already
                            // has dtArrive keeps it, and a row with isSubmitted true is skipped
                            // entirely. So rows stamped on one save are left alone on every later
                            // save.
                            if (tempDr["dtArrive"] == DBNull.Value)
                            {
                                tempDr["dtArrive"] = DateTime.Now;
                                tempDr["isSubmitted"] = false;
                            }
                        }
                    }
                }



                // WriteXml without a mode writes only the data, not the schema, which is why every
                // reader loads the XSD before calling ReadXml. If WriteXml throws, the flag is
                // still cleared, the exception reaches the caller, and ds is not disposed.
                lock (objLock)
                {
                    if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                    try { ds.WriteXml(strFile); }
                    finally { if (Local) LocalInUse = false; }
                    ds.Dispose();

                }
            }

            // The document is saved as given, then read back through the schema DataSet and
            // written again, so the file on disk always ends up in DataSet.WriteXml form. This
            // path does not stamp dtArrive or isSubmitted.
            if (FileAsXmlDoc)
            {
                lock (objLock)
                {
                    if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                    try { xmlDoc.Save(strFile); }
                    finally { if (Local) LocalInUse = false; }
                    xmlDoc = null;
                    // The flag is released between the Save and the rewrite, while objLock stays
                    // held across both, so other threads that wait on objLock still see only the
                    // final file.
                    if (Local) ds = ReadLocalSchema(); else ds = ReadServerSchema();
                    ds.ReadXml(strFile);
                    if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                    try { ds.WriteXml(strFile); }
                    finally { if (Local) LocalInUse = false; }
                    ds.Dispose();
                }
            }

        }

        /// <summary>
        /// Write Xml File
        /// </summary> 
        /// <param name="FileAsXmlDoc">file has to save from xmldocument</param>
        /// <param name="FileAsDataset">file has to save from datatset</param>
        /// <param name="xmlDoc">xml document to save</param>
        /// <param name="ds">dataset to save</param>
        /// <param name="Local">local or server file to use</param>
        public static void WriteDeletedXmlFile(bool FileAsXmlDoc, bool FileAsDataset, DataSet ds, XmlDocument xmlDoc, bool Local)
        {
            // The DataSet counterpart of WriteXmlFile, for the deleted-messages file when Local is
            // true and the server file otherwise. It adds an isDeleted column next to the three
            // local columns, and stamps it as false together with dtArrive and isSubmitted. The
            // DataSet passed in is disposed after the write.
            string strFile = "";
            DataRow[] dr;
            if (Local)
            {
                strFile = Path.Combine(UserSettingFolder, DeletedLocalFile);
            }
            else
            {
                strFile = Path.Combine(UserSettingFolder, ServerFile);
            }
            if (File.Exists(strFile))
            {
                if (File.GetAttributes(strFile) != FileAttributes.Normal)
                {
                    File.SetAttributes(strFile, FileAttributes.Normal);
                }
            }


            if (FileAsDataset)
            {
                if (Local == true)
                {
                    if (ds.Tables.Count > 0)
                    {

                        if (ds.Tables["portal"].Columns.Contains("dtArrive") == false)
                        {
                            ds.Tables["portal"].Columns.Add("dtArrive", typeof(System.DateTime));
                        }

                        if (ds.Tables["portal"].Columns.Contains("dtSubmit") == false)
                        {
                            ds.Tables["portal"].Columns.Add("dtSubmit", typeof(System.DateTime));
                        }

                        if (ds.Tables["portal"].Columns.Contains("isSubmitted") == false)
                        {
                            ds.Tables["portal"].Columns.Add("isSubmitted", typeof(Boolean));
                        }

                        if (ds.Tables["portal"].Columns.Contains("isDeleted") == false)
                        {
                            ds.Tables["portal"].Columns.Add("isDeleted", typeof(Boolean));
                        }

                        // Uses the same selection as WriteXmlFile: only rows not marked as
                        // submitted and still missing dtArrive are stamped. An isDeleted value
                        // already set on an older row is therefore left as it is.
                        dr = ds.Tables["portal"].Select("isSubmitted IS NULL OR isSubmitted <> 'true'");
                        foreach (DataRow tempDr in dr)
                        {
                            if (tempDr["dtArrive"] == DBNull.Value)
                            {
                                tempDr["dtArrive"] = DateTime.Now;
                                tempDr["isSubmitted"] = false;
                                tempDr["isDeleted"] = false;
                            }
                        }
                    }
                }



                lock (objLock)
                {
                    if (Local) { do { } while (LocalInUse); LocalInUse = true; }
                    try { ds.WriteXml(strFile); }
                    finally { if (Local) LocalInUse = false; }
                    ds.Dispose();

                }
            }  
        }

        /// <summary>
        /// Used to read Parameters from preference xml
        /// </summary> 
        public static DataSet ReadPreferenceFile()
        {
            // Loads the preferences file into a new DataSet. When the file is missing or is not
            // valid XML, a default file is built from the current static values, saved, and read
            // back. Other failures, including a missing settings folder (which raises
            // DirectoryNotFoundException, not FileNotFoundException), only show a message box.
            DataSet ds = new DataSet();
            try
            {
                ds.ReadXml(Path.Combine(UserSettingFolder, PreferenceFile));
            }
            catch (Exception ex)
            {
                // The exception's exact type name is compared, so subclasses of these two
                // exceptions do not take the default path.
                if (ex.GetType().ToString() == "System.IO.FileNotFoundException" || ex.GetType().ToString() == "System.Xml.XmlException")
                {
                    // Clearing the language cache makes the next LanguageData access reload the
                    // file named by Language.
                    dsLan = null;
                    ds = new DataSet();
                    ds.Tables.Add("Table1");
                    // The columns are added without a type, so they hold text. Values such as true
                    // and LastUpdate are converted to strings when assigned, and SetPreferences
                    // converts them back with Convert.ToBoolean and Convert.ToDateTime.
                    ds.Tables[0].Columns.Add("UserName");
                    ds.Tables[0].Columns.Add("Password");
                    ds.Tables[0].Columns.Add("LoginType");
                    ds.Tables[0].Columns.Add("ServerAddress");
                    ds.Tables[0].Columns.Add("SubmitAddress");
                    ds.Tables[0].Columns.Add("IntervalServer");
                    ds.Tables[0].Columns.Add("Reminder");
                    ds.Tables[0].Columns.Add("IntervalDelete");
                    ds.Tables[0].Columns.Add("Language");
                    ds.Tables[0].Columns.Add("UpdateAddress");
                    ds.Tables[0].Columns.Add("UpdateInterval");
                    ds.Tables[0].Columns.Add("LastUpdate");
                    ds.Tables[0].Columns.Add("HideDeletePopup");
                    //Add columns for Batch Path change management
                    ds.Tables[0].Columns.Add("PathChange");

                    DataRow dr = ds.Tables[0].NewRow();
                    dr["UserName"] = "";
                    dr["Password"] = "";
                    // LoginType starts as true, so after a first run that created this default
                    // file, SetPreferences sets AutoLogin to true.
                    dr["LoginType"] = true;
                    dr["ServerAddress"] = ServerAddress;
                    dr["SubmitAddress"] = SubmitUrl;
                    dr["IntervalServer"] = IntervalServer;
                    dr["Reminder"] = Reminder;
                    dr["IntervalDelete"] = IntervalDelete;
                    dr["Language"] = Language;
                    dr["UpdateAddress"] = UpdateAddress;
                    dr["UpdateInterval"] = UpdateInterval;
                    dr["LastUpdate"] = LastUpdate;
                    dr["PathChange"] = PathChange;
                    dr["HideDeletePopup"] = HideDeletePopUp;
                    ds.Tables[0].Rows.Add(dr);
                    ds.AcceptChanges();
                    // WritePreferenceFile disposes ds and returns false on failure instead of
                    // throwing. If the write failed and no file exists, the ReadXml on the next
                    // line throws out of this catch block to the caller.
                    WritePreferenceFile(ds);
                    ds.ReadXml(Path.Combine(UserSettingFolder, PreferenceFile));
                }
                else
                {
                    ShowErrorMessage(ex.ToString());
                }
            }

            try { return ds; }
            finally { ds.Dispose(); }
        }

        /// <summary>
        /// Used to write Preferences
        /// </summary> 
        public static bool WritePreferenceFile(DataSet ds)
        {
            // Writes the DataSet as the preferences file, replacing any existing one, and disposes
            // the DataSet whether or not the write succeeds. A null DataSet shows the localized
            // frmPreference_Error text instead. That lookup goes through LanguageData, which was
            // cleared just before, so the language file is reloaded from disk. Returns true only
            // when the write went through.
            dsLan = null;
            if (ds != null)
            {
                try
                {
                    ds.WriteXml(Path.Combine(UserSettingFolder, PreferenceFile));
                    ds.Dispose();
                    return true;
                }
                catch (Exception ex)
                {
                    ShowErrorMessage(ex.ToString());
                    ds.Dispose();
                    return false;
                }

            }
            else
            {
                ShowErrorMessage(findValue("frmPreference_Error"));
                return false;
            }
        }

        /// <summary>
        /// Used to Show Error Messages
        /// </summary> 
        public static void ShowErrorMessage(string messageToShow)
        {
            // Blocks the calling thread until the user closes the box, which is captioned with the
            // application name. The file methods call it from their catch blocks, so a failing
            // read or write on any thread waits here for the user.
            MessageBox.Show(messageToShow, m_ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Used to Show Info Messages
        /// </summary> 
        public static void ShowInfoMessage(string messageToShow)
        {
            // Works like ShowErrorMessage but shows the information icon.
            MessageBox.Show(messageToShow, m_ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Used to Read Language from the Dataset
        /// </summary> 
        public static void SetControlLanguage(Control.ControlCollection coll, Form frm)
        {
            // Walks the control tree depth-first, replacing each control's Text with the entry
            // whose Name equals the control's Name; controls with no entry keep their text.
            // Recursive calls pass null for the form, so only the outermost call sets the form
            // caption. That caption becomes empty if the form's name has no entry. Each lookup
            // runs two Select calls on the language table.
            string strValue = string.Empty;
            foreach (Control ctrl in coll)
            {
                strValue = findValue(ctrl.Name);

                if (strValue != string.Empty)
                {
                    ctrl.Text = strValue; strValue = string.Empty;
                }

                if (ctrl.HasChildren)
                {
                    SetControlLanguage(ctrl.Controls, null);
                }
            }

            if (frm != null)
            {
                frm.Text = findValue(frm.Name); frm = null;
            }
        }

        /// <summary>
        /// The cache for the current language's table. ReadPreferenceFile's default path,
        /// WritePreferenceFile and SetPreferences set it to null, so a changed Language takes
        /// effect on the next access.
        /// </summary>
        private static DataSet dsLan = null;
        public static DataSet LanguageData
        {
            get
            {
                // The first access after a reset reads the language file from disk, and later
                // accesses reuse the same DataSet object.
                if (dsLan == null)
                {
                    dsLan = readLanguageFile();
                }

                return dsLan;

            }
        }

        public static DataSet readLanguageFile()
        {
            // Makes sure the settings and Languages folders exist, and calls makeLanguageFile when
            // the file named by Language is missing. makeLanguageFile only writes de-DE.xml and
            // en-US.xml, so a Language value that names any other missing file reaches ReadXml and
            // throws FileNotFoundException.
            DataSet tempDs; if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder); if (!Directory.Exists(UserSettingFolder + "\\Languages")) Directory.CreateDirectory(UserSettingFolder + "\\Languages");
            tempDs = new DataSet();

            if (File.Exists(UserSettingFolder + "\\Languages\\" + Language) == false)
            {
                makeLanguageFile();
            }

            // No schema is loaded first, so ReadXml infers one: a Table1 table with string columns
            // Name and Value.
            tempDs.ReadXml(UserSettingFolder + "\\Languages\\" + Language);
            return tempDs;
        }

        /// <summary>
        /// Writes each built-in language file only if it is missing, so edits to these strings
        /// reach a machine only after DeleteLanguageFiles or a manual delete. Each entry is a
        /// Table1 row that pairs a control or message key in Name with the display text in Value.
        /// Always returns true; a failed write throws to the caller.
        /// </summary>
        public static bool makeLanguageFile()
        {
            if (!Directory.Exists(UserSettingFolder)) Directory.CreateDirectory(UserSettingFolder);
            if (!Directory.Exists(UserSettingFolder + "\\Languages")) Directory.CreateDirectory(UserSettingFolder + "\\Languages");
            if (File.Exists(UserSettingFolder + "\\Languages\\de-DE.xml") == false)
            {
                XmlDocument xmlDoc = new XmlDocument();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                sb.Append("<NewDataSet>");
                // Some keys appear more than once, such as lblUserName and lblPassword. findValue
                // returns the first matching row, so the entry written first is the one used.
                sb.Append("<Table1><Name>frmLogin</Name><Value>WellaBex | Anmelden</Value></Table1>");
                sb.Append("<Table1><Name>lblUserName</Name><Value>Benutzername:</Value></Table1>");
                sb.Append("<Table1><Name>lblPassword</Name><Value>Passwort:</Value></Table1>");
                sb.Append("<Table1><Name>lblProgress</Name><Value>Herstellen einer Verbindung zum Server .....</Value></Table1>");
                // The &amp; is unescaped to & on load, and Windows Forms then shows the following
                // letter as the keyboard mnemonic.
                sb.Append("<Table1><Name>btnSignin</Name><Value>&amp;Anmelden</Value></Table1>");
                sb.Append("<Table1><Name>btnCancel</Name><Value>&amp;Abbrechen</Value></Table1>");
                
                sb.Append("<Table1><Name>frmPreference</Name><Value>PR - Gateway | Einstellungen</Value></Table1>");
                sb.Append("<Table1><Name>lblHeader</Name><Value>PR - Gateway Einstellungen</Value></Table1>");
                sb.Append("<Table1><Name>lblUserName</Name><Value>Benutzername:</Value></Table1>");
                sb.Append("<Table1><Name>lblPassword</Name><Value>Passwort:</Value></Table1>");
                sb.Append("<Table1><Name>lblLogintype</Name><Value>Login-Typ</Value></Table1>");
                sb.Append("<Table1><Name>chkAutoLogin</Name><Value>Automatisches Login</Value></Table1>");
                sb.Append("<Table1><Name>lblServerAddressCollect</Name><Value>Adresse für Meldungen vom Server: </Value></Table1>");
                sb.Append("<Table1><Name>lblServerAddressSubmit</Name><Value>Server-Adresse in dem Sie Datei:</Value></Table1>");
                sb.Append("<Table1><Name>lblServerInterval</Name><Value>Aktualisieren jetzt, um neue Meldungen abzuholen:</Value></Table1>");
                sb.Append("<Table1><Name>lblPopupInterval</Name><Value>Intervall, um Meldungen anzuzeigen:</Value></Table1>");
                sb.Append("<Table1><Name>lblDeleteInterval</Name><Value>Intervall, um alte Meldungen zu löschen</Value></Table1>");
                sb.Append("<Table1><Name>lblServerHour</Name><Value>Minute</Value></Table1>");
                sb.Append("<Table1><Name>lblPopupHour</Name><Value>Minute</Value></Table1>");
                sb.Append("<Table1><Name>lblDays</Name><Value>Tage</Value></Table1>");
                sb.Append("<Table1><Name>lblLanguage</Name><Value>Bevorzugte Sprache:</Value></Table1>");
                sb.Append("<Table1><Name>btnSave</Name><Value>&amp;Sichern</Value></Table1>");
                sb.Append("<Table1><Name>btnClose</Name><Value>&amp;Abbrechen</Value></Table1>");
                // Keys such as Sign in and Show Popup contain spaces. findValue matches them as
                // whole strings, so a key does not have to be a valid control name.
                sb.Append("<Table1><Name>Sign in</Name><Value>Anmelden</Value></Table1>");
                sb.Append("<Table1><Name>Sign out</Name><Value>Abmelden</Value></Table1>");
                sb.Append("<Table1><Name>Show Popup</Name><Value>Meldungen anzeigen</Value></Table1>");
                sb.Append("<Table1><Name>Update</Name><Value>Updates</Value></Table1>");
                // The key "-" maps to itself, so a lookup of "-" returns "-" rather than an empty
                // string.
                sb.Append("<Table1><Name>-</Name><Value>-</Value></Table1>");
                sb.Append("<Table1><Name>Preferences</Name><Value>Einstellungen</Value></Table1>");
                sb.Append("<Table1><Name>Exit</Name><Value>Exit</Value></Table1>");
                sb.Append("<Table1><Name>objNotifyIconSignIn</Name><Value> Unterzeichnet in</Value></Table1>");
                sb.Append("<Table1><Name>objNotifyIconSignOut</Name><Value> Abgemeldet</Value></Table1>");

                sb.Append("<Table1><Name>lblUpdateAddress</Name><Value>Update-Adresse:</Value></Table1>");
                sb.Append("<Table1><Name>lblUpdateInterval</Name><Value>Update-Frequenz:</Value></Table1>");
                sb.Append("<Table1><Name>tabUpdate</Name><Value> Updates </Value></Table1>");
                sb.Append("<Table1><Name>tabGeneral</Name><Value> Allgemeine </Value></Table1>");
                sb.Append("<Table1><Name>btnUpdate</Name><Value>Jetzt aktualisieren</Value></Table1>");
                sb.Append("<Table1><Name>btnFillIt</Name><Value>ausfüllen</Value></Table1>");
                sb.Append("<Table1><Name>ddlUpdateFrequency_Daily</Name><Value>Täglich</Value></Table1>");
                sb.Append("<Table1><Name>ddlUpdateFrequency_Never</Name><Value>Nie</Value></Table1>");

                sb.Append("<Table1><Name>chkHidePopUp</Name><Value>keine weitere Anzeige des Popup-Fensters für heute</Value></Table1>");

                // This is an XML comment, not a Table1 row, so it does not appear in the loaded
                // table.
                sb.Append("<!--Start for messege Language -->");
                sb.Append("<Table1><Name>Programm_Same_Process</Name><Value>Dieser Prozess läuft bereits.</Value></Table1>");
                sb.Append("<Table1><Name>clsApp_Error</Name><Value>Fehler bei der Rettung werden. Bitte versuchen Sie es ....!</Value></Table1>");
                sb.Append("<Table1><Name>frmLogin_ErrorLogin</Name><Value>Fehler bei der Anmeldung. Bitte überprüfen Sie Einstellungen.</Value></Table1>");

                sb.Append("<Table1><Name>frmLogin_UserName</Name><Value>User-Name ist erforderlich</Value></Table1>");
                sb.Append("<Table1><Name>frmLogin_Password</Name><Value>Passwort ist erforderlich</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_UserName</Name><Value>User-Name ist erforderlich</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_Password</Name><Value>Passwort ist erforderlich</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_Collectddress</Name><Value>Server-Adresse zu Collect-Datei wird</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_SubmitAddress</Name><Value>Server-Adresse in dem Sie Datei wird</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_UpdateAddress</Name><Value>Update-Adresse erforderlich</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_Error</Name><Value>Fehler bei der Rettung Record. Bitte versuchen Sie es ...!</Value></Table1>");

                sb.Append("<Table1><Name>frmUpdate_New</Name><Value>Es wurde ein neues Update von WellaBex Desktop gefunden. Möchten Sie es herunterladen?</Value></Table1>");
                sb.Append("<Table1><Name>frmUpdate_No_Need</Name><Value>Ihr Produkt ist auf dem neuesten Stand</Value></Table1>");

                sb.Append("<Table1><Name>btnUpdateNow</Name><Value>Aktualisieren</Value></Table1>");
                sb.Append("<Table1><Name>btnDeleteAll</Name><Value>Alles löschen</Value></Table1>");

                sb.Append("<Table1><Name>isDeleted</Name><Value>Löschen</Value></Table1>");
                sb.Append("<Table1><Name>file_updated</Name><Value>Nachrichten Aktualisiert</Value></Table1>");
                sb.Append("<Table1><Name>tpDeleteAll</Name><Value>Alles löschen</Value></Table1>");
                sb.Append("<Table1><Name>tpUpdateNow</Name><Value>Aktualisieren</Value></Table1>");
                sb.Append("<Table1><Name>tpDelete</Name><Value>Löschen</Value></Table1>");
                sb.Append("<Table1><Name>picUpdateNow</Name><Value>Aktualisieren</Value></Table1>");
                sb.Append("<Table1><Name>picDeleteAll</Name><Value>Alles löschen</Value></Table1>");

                sb.Append("<Table1><Name>btnYes</Name><Value>Ja</Value></Table1>");
                sb.Append("<Table1><Name>btnNo</Name><Value>Nein</Value></Table1>");
                sb.Append("<Table1><Name>frmDeleteMessages</Name><Value>Warnung</Value></Table1>");
                sb.Append("<Table1><Name>lblWarningMsg</Name><Value>Sind Sie sicher, dass Sie alle Nachrichten aus dem Tool entfernen möchten?</Value></Table1>");
                sb.Append("<Table1><Name>chkDelWarning</Name><Value>Warnung nicht mehr anzeigen</Value></Table1>");
                sb.Append("<Table1><Name>lblDeletePopup</Name><Value>Alle Mitteilungen löschen popup:</Value></Table1>");
                sb.Append("<Table1><Name>chkDeletePopup</Name><Value>Popup Ausblenden</Value></Table1>");

                sb.Append("<Table1><Name>lblEmptyMessage</Name><Value>Keine neuen Pressemitteilungen</Value></Table1>");

                sb.Append("</NewDataSet>");
                xmlDoc.InnerXml = sb.ToString();
                xmlDoc.Save(UserSettingFolder + "\\Languages\\de-DE.xml");
                xmlDoc = null;
            }

            // The English file is checked and written on its own, so if only one of the two files
            // is deleted, only that one is written again.
            if (File.Exists(UserSettingFolder + "\\Languages\\en-US.xml") == false)
            {
                XmlDocument xmlDoc = new XmlDocument();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<?xml version=\"1.0\" standalone=\"yes\"?>");
                sb.Append("<NewDataSet>");
                sb.Append("<Table1><Name>frmLogin</Name><Value>WellaBex | Sign In</Value></Table1>");
                sb.Append("<Table1><Name>lblUserName</Name><Value>User Name:</Value></Table1>");
                sb.Append("<Table1><Name>lblPassword</Name><Value>Password:</Value></Table1>");
                sb.Append("<Table1><Name>lblProgress</Name><Value>Connecting to Server.....</Value></Table1>");
                sb.Append("<Table1><Name>btnSignin</Name><Value>&amp;Sign In</Value></Table1>");
                sb.Append("<Table1><Name>btnCancel</Name><Value>&amp;Cancel</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference</Name><Value>PR - Gateway | Preference</Value></Table1>");
                sb.Append("<Table1><Name>lblHeader</Name><Value>PR - Gateway Preference</Value></Table1>");
                sb.Append("<Table1><Name>lblUserName</Name><Value>User Name:</Value></Table1>");
                sb.Append("<Table1><Name>lblPassword</Name><Value>Password:</Value></Table1>");
                sb.Append("<Table1><Name>lblLogintype</Name><Value>Login Type</Value></Table1>");
                sb.Append("<Table1><Name>chkAutoLogin</Name><Value>Login Automatically</Value></Table1>");
                sb.Append("<Table1><Name>lblServerAddressCollect</Name><Value>Server Address to Collect File: </Value></Table1>");
                sb.Append("<Table1><Name>lblServerAddressSubmit</Name><Value>Server Address to Submit File:</Value></Table1>");
                sb.Append("<Table1><Name>lblServerInterval</Name><Value>Update now, to get file from server:</Value></Table1>");
                sb.Append("<Table1><Name>lblPopupInterval</Name><Value>Interval to Show Popup:</Value></Table1>");
                sb.Append("<Table1><Name>lblDeleteInterval</Name><Value>Interval to delete Records:</Value></Table1>");
                sb.Append("<Table1><Name>lblServerHour</Name><Value>Minute</Value></Table1>");
                sb.Append("<Table1><Name>lblPopupHour</Name><Value>Minute</Value></Table1>");
                sb.Append("<Table1><Name>lblDays</Name><Value>Days</Value></Table1>");
                sb.Append("<Table1><Name>lblLanguage</Name><Value>Prefered Language:</Value></Table1>");
                sb.Append("<Table1><Name>btnSave</Name><Value>&amp;Save</Value></Table1>");
                sb.Append("<Table1><Name>btnClose</Name><Value>&amp;Cancel</Value></Table1>");
                sb.Append("<Table1><Name>Sign in</Name><Value>Sign in</Value></Table1>");
                sb.Append("<Table1><Name>Sign out</Name><Value>Sign out</Value></Table1>");
                sb.Append("<Table1><Name>Show Popup</Name><Value>Show Popup</Value></Table1>");
                sb.Append("<Table1><Name>Update</Name><Value>Update</Value></Table1>");
                sb.Append("<Table1><Name>-</Name><Value>-</Value></Table1>");
                sb.Append("<Table1><Name>Preferences</Name><Value>Preferences</Value></Table1>");
                sb.Append("<Table1><Name>Exit</Name><Value>Exit</Value></Table1>");
                sb.Append("<Table1><Name>objNotifyIconSignIn</Name><Value> Signed In</Value></Table1>");
                sb.Append("<Table1><Name>objNotifyIconSignOut</Name><Value> Signed Out</Value></Table1>");

                sb.Append("<Table1><Name>lblUpdateAddress</Name><Value>Update Address:</Value></Table1>");
                sb.Append("<Table1><Name>lblUpdateInterval</Name><Value>Update Frequency:</Value></Table1>");
                sb.Append("<Table1><Name>tabUpdate</Name><Value> Update </Value></Table1>");
                sb.Append("<Table1><Name>tabGeneral</Name><Value> General </Value></Table1>");
                sb.Append("<Table1><Name>btnUpdate</Name><Value>Update Now</Value></Table1>");
                sb.Append("<Table1><Name>btnFillIt</Name><Value>Fill It</Value></Table1>");
                sb.Append("<Table1><Name>ddlUpdateFrequency_Daily</Name><Value>Daily</Value></Table1>");
                sb.Append("<Table1><Name>ddlUpdateFrequency_Never</Name><Value>Never</Value></Table1>");

                sb.Append("<Table1><Name>chkHidePopUp</Name><Value>Do not display popup today</Value></Table1>");

                sb.Append("<!--Start for messege Language -->");
                sb.Append("<Table1><Name>Programm_Same_Process</Name><Value>This process is already running.</Value></Table1>");
                sb.Append("<Table1><Name>clsApp_Error</Name><Value>Error in saving record. Please try again....!</Value></Table1>");
                sb.Append("<Table1><Name>frmLogin_ErrorLogin</Name><Value>Error in Login. Please check preferences.</Value></Table1>");

                sb.Append("<Table1><Name>frmLogin_UserName</Name><Value>User Name is required</Value></Table1>");
                sb.Append("<Table1><Name>frmLogin_Password</Name><Value>Password is required</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_UserName</Name><Value>User Name is required</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_Password</Name><Value>Password is required</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_Collectddress</Name><Value>Server Address to Collect File is Required</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_SubmitAddress</Name><Value>Server Address to Submit File is Required</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_UpdateAddress</Name><Value>Update Address is Required.</Value></Table1>");
                sb.Append("<Table1><Name>frmPreference_Error</Name><Value>Error in saving Record. Please try again...!</Value></Table1>");

                sb.Append("<Table1><Name>frmUpdate_New</Name><Value>New updates are found. Do you want to download it?</Value></Table1>");
                sb.Append("<Table1><Name>frmUpdate_No_Need</Name><Value>Your product is up to date.</Value></Table1>");

                sb.Append("<Table1><Name>btnUpdateNow</Name><Value>Update Now</Value></Table1>");
                sb.Append("<Table1><Name>btnDeleteAll</Name><Value>Delete All</Value></Table1>");

                sb.Append("<Table1><Name>isDeleted</Name><Value>Delete</Value></Table1>");
                sb.Append("<Table1><Name>file_updated</Name><Value>File Updated</Value></Table1>");
                sb.Append("<Table1><Name>tpDeleteAll</Name><Value>Delete All</Value></Table1>");
                sb.Append("<Table1><Name>tpUpdateNow</Name><Value>Update Now</Value></Table1>");
                sb.Append("<Table1><Name>tpDelete</Name><Value>Delete</Value></Table1>");
                sb.Append("<Table1><Name>picUpdateNow</Name><Value>Update Now</Value></Table1>");
                sb.Append("<Table1><Name>picDeleteAll</Name><Value>Delete All</Value></Table1>");

                sb.Append("<Table1><Name>btnYes</Name><Value>Yes</Value></Table1>");
                sb.Append("<Table1><Name>btnNo</Name><Value>No</Value></Table1>");
                sb.Append("<Table1><Name>frmDeleteMessages</Name><Value>Warning</Value></Table1>");
                sb.Append("<Table1><Name>lblWarningMsg</Name><Value>Are you sure you want to remove all messages from the tool?</Value></Table1>");
                sb.Append("<Table1><Name>chkDelWarning</Name><Value>Don’t show this message again</Value></Table1>");
                sb.Append("<Table1><Name>lblDeletePopup</Name><Value>Delete All Message Popup:</Value></Table1>");
                sb.Append("<Table1><Name>chkDeletePopup</Name><Value>Hide Popup</Value></Table1>");
                sb.Append("<Table1><Name>lblEmptyMessage</Name><Value>No new press releases</Value></Table1>");
                sb.Append("</NewDataSet>");
                xmlDoc.InnerXml = sb.ToString();
                xmlDoc.Save(UserSettingFolder + "\\Languages\\en-US.xml");
                xmlDoc = null;
            }
            return true;
        }

        /// <summary>
        /// Single quotes are doubled because DataTable.Select takes a filter expression whose
        /// string literals are quoted with single quotes; for example, a name of it's becomes the
        /// literal 'it''s'. A null name is searched as the empty string. The search uses the first
        /// table of LanguageData, is case-insensitive by default, and an unknown name yields an
        /// empty string.
        /// </summary>
        public static string findValue(string name)
        {
            string escapedName = (name ?? string.Empty).Replace("'", "''");
            // The filter is evaluated twice: once to test for a match and once to fetch the value.
            if (LanguageData.Tables[0].Select("Name = '" + escapedName + "'").Length > 0)
            {
                return Convert.ToString(LanguageData.Tables[0].Select("Name = '" + escapedName + "'")[0]["Value"]);
            }
            else return string.Empty;
        }

        /// <summary>
        /// Stores the given credentials in the static properties and loads every other setting from
        /// row 0 of the preferences file. If the file yields no table or no row, a fixed set of
        /// fallback values is used, and the addresses, update settings and LastUpdate keep their
        /// current values. Clearing dsLan at the end makes the next text lookup use the language
        /// just loaded.
        /// </summary>
        public static void SetPreferences(string username, string password)
        {
            DataSet ds = ReadPreferenceFile();
            Username = username; Password = password;

            if (ds.Tables.Count != 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    // Convert.ToBoolean accepts the stored text True or False, and any other
                    // value, an empty one included, throws out of this method.
                    AutoLogin = Convert.ToBoolean(ds.Tables[0].Rows[0]["LoginType"]);
                    ServerAddress = Convert.ToString(ds.Tables[0].Rows[0]["ServerAddress"]);
                    SubmitUrl = Convert.ToString(ds.Tables[0].Rows[0]["SubmitAddress"]);
                    IntervalServer = Convert.ToString(ds.Tables[0].Rows[0]["IntervalServer"]);
                    Reminder = Convert.ToString(ds.Tables[0].Rows[0]["Reminder"]);
                    IntervalDelete = Convert.ToString(ds.Tables[0].Rows[0]["IntervalDelete"]);
                    Language = Convert.ToString(ds.Tables[0].Rows[0]["Language"]);
                    UpdateAddress = Convert.ToString(ds.Tables[0].Rows[0]["UpdateAddress"]);
                    UpdateInterval = Convert.ToString(ds.Tables[0].Rows[0]["UpdateInterval"]);
                    // Convert.ToDateTime parses the stored text using the current culture.
                    LastUpdate = Convert.ToDateTime(ds.Tables[0].Rows[0]["LastUpdate"]);
                    PathChange = Convert.ToBoolean(ds.Tables[0].Rows[0]["PathChange"]);

                    // A file without the HideDeletePopup column leaves HideDeletePopUp as false,
                    // instead of throwing on the missing column.
                    if (ds.Tables[0].Columns.Contains("HideDeletePopup")) HideDeletePopUp = Convert.ToBoolean(ds.Tables[0].Rows[0]["HideDeletePopup"]); else { HideDeletePopUp = false; }
                }
                else
                {
                    // The fallback values differ from the field initialisers: IntervalServer
                    // becomes "0.5" instead of "1", and Language becomes "en-US.xml" instead of
                    // "de-DE.xml".
                    AutoLogin = false;
                    IntervalServer = "0.5";
                    Reminder = "1";
                    IntervalDelete = "2";
                    Language = "en-US.xml";
                    HideDeletePopUp = false;
                }
            }
            else
            {
                AutoLogin = false;
                IntervalServer = "0.5";
                Reminder = "1";
                IntervalDelete = "2";
                Language = "en-US.xml";
                HideDeletePopUp = false;
            }

            ds.Dispose(); dsLan = null;
        }

        #region "Error Handling"
        /// <summary>
        /// Appends a block with the time, message, stack trace and inner message to ErrorLog.txt in
        /// the executable's folder. Any failure during logging is swallowed, so calling this from a
        /// catch block never raises a new exception.
        /// </summary>
        public static void LogError(Exception ex)
        {
            try
            {
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string logFile = path + @"\ErrorLog.txt";
                // DateTime.Now.ToString() uses the current culture, so the date format in the log
                // follows the user's regional settings.
                string strContent = "Error Date " + DateTime.Now.ToString() + System.Environment.NewLine;
                strContent += ex.Message + System.Environment.NewLine;
                strContent += ex.StackTrace + System.Environment.NewLine;
                if (ex.InnerException != null) strContent += ex.InnerException.Message + System.Environment.NewLine;

                strContent += " Error End " + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine;

                FileInfo fileInfo = new FileInfo(logFile);
                // 5242880 bytes is 5 × 1024 × 1024. The size is checked before appending, so the
                // file can pass the limit by one entry; on the next call it is deleted and the new
                // entry starts a fresh file.
                if (fileInfo.Exists && fileInfo.Length > 5242880)
                {
                    //File > 5 MB ,delete
                    fileInfo.Delete();
                }

                // Write to log file
                File.AppendAllText(logFile, strContent);
            }
            catch
            {

            }
        }
        #endregion
        #endregion

    }
}
