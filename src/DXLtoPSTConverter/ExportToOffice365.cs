/*
 * Exports DXL documents from disk folders into an Exchange mailbox through Exchange Web Services,
 * using either the fixed Office 365 endpoint or a host the user types in. The Export click checks
 * the credential fields and runs a connection probe on a separate thread while the UI thread keeps
 * pumping messages. On success it passes the connected ExchangeService through Return_exchservices
 * into exservices and starts a BackgroundWorker. The worker walks the checked nodes of FolderList
 * and loads each .dxl file with the TextCleaner. It turns each file into a contact, appointment,
 * task or mail item and saves it through EWS into a mailbox folder path built from the node path
 * minus DXLFolderPath, creating missing folders on the way. Folder lookups are cached through
 * currentFolderPath and the per-type folder fields, and every control update from the worker,
 * including the per-folder summary row, is marshalled onto the UI thread with Invoke.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using System.IO;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using MRG.Controls.UI;
using System.Text;
using Welbelix;
using System.Linq;
using System.Threading;
using TextCleaning;
using DXLtoPSTConverter.Properties;

namespace DXLtoPSTConverter
{
    public partial class ExportToOffice365 : Form
    {
        /// <summary>
        /// Shared parser used on the worker thread to load each DXL file and to read named items by
        /// name: GetSingleText gives one value and GetFormulaText gives the list of body parts. One
        /// instance serves every file of every folder in a run.
        /// </summary>
        private TextCleaner dtools;
        /// <summary>
        /// Null until the first successful Export click, then replaced by a new BackgroundWorker on
        /// each click that finds no run in progress. It is also what the IsBusy test reads to stop
        /// a second concurrent export.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Mailbox folder for the checked node being exported, resolved once per checked node with
        /// an empty type. The mail branch saves only while it is non-null, so a failed resolution
        /// makes mail items of that node count as processed without being stored.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder CurrentFolder;
        /// <summary>
        /// Folder that receives the items the worker builds as contacts (doctype
        /// IPF.Note.OutlookHomepage), resolved as the "Junk Email" child of the node's path. It is
        /// reused across items until currentFolderPath moves to another target.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder ContactFolder;
        /// <summary>
        /// Target for appointment items, resolved as the "Calendar" child of the node's path and
        /// reused while currentFolderPath still names that path.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder AppointmentFolder;
        /// <summary>
        /// Target for task items, resolved as the "tasks" child of the node's path and cached the
        /// same way as the other type folders.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder TaskFolder;
        /// <summary>
        /// The credentials and host are copied into fields by testConnection because the connection
        /// thread starts a parameterless method, runthis, which reads them back from here.
        /// </summary>
        private string UserEmail;
        private string UserPassword;
        private string ServerLocation;
        /// <summary>
        /// Cleared before every connection test and appended after "Response Received:" in both
        /// connection error messages.
        /// </summary>
        private string originalFolderPath;
        /// <summary>
        /// Text of the version combo at the time of the test; getexchversion maps it to an
        /// ExchangeVersion for the on-premises branch only.
        /// </summary>
        private string server_version;


        /// <summary>
        /// Written by the connection thread: cleared first, then replaced by the service built in
        /// testexchconnect. If server_type matches neither branch string, no service is built and
        /// the field stays null.
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.ExchangeService exchservices;
        /// <summary>
        /// The service used by every folder lookup, folder creation and item save during an export.
        /// It changes only just before a new worker starts, so a later connection test does not
        /// swap it out under a running export.
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.ExchangeService exservices;

        /// <summary>
        /// Summary row for the folder being exported. The worker creates a fresh one per checked
        /// node, adds it to the list on the UI thread, and then updates its saved count in place
        /// followed by a list refresh.
        /// </summary>
        private savingLogProgress lastLog;

        /// <summary>
        /// Result of the latest connection probe. The connection thread writes it and the UI thread
        /// reads it once the wait loop in testConnection has seen that thread end.
        /// </summary>
        bool success;
        /// <summary>
        /// Compared only against "val2"; any other value, null included, makes the worker stop each
        /// folder after 30 DXL items.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// Holds one of two strings, "Microsoft Office 365" or "Microsoft Exchange 2013", which
        /// select the validation rules, the EWS endpoint and which input controls are enabled. The
        /// designer checks radioButton1 before its handler is attached, so opening the form leaves
        /// this as the caller set it.
        /// </summary>
        public string server_type { get; set; }
        /// <summary>
        /// Set true by the Cancel button just before the form closes, and reset to false after each
        /// successful connection test.
        /// </summary>
        public bool CancelProcess { get; set; }
        /// <summary>
        /// Folders offered for export. Only entries whose TreeNode is checked are processed, and
        /// each node's FullPath is opened as a directory on disk.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Root prefix that the worker removes from each node path to build the mailbox path.
        /// Example: root "C:\Export" and node "C:\Export\Mail\Inbox" give "\Mail\Inbox", which
        /// becomes Inbox under Mail under the mailbox root.
        /// </summary>
        public string DXLFolderPath { get; set; }
        /// <summary>
        /// Cache key for the last type folder resolved (Junk Email, Calendar or tasks), compared
        /// case-insensitively against the next target. It is read before the worker first assigns
        /// it, so it has to hold a non-null value when a run starts.
        /// </summary>
        public string currentFolderPath { get; set; }
        public Lisense LicenseInfo { get; set; }
        /// <summary>
        /// Its pd_title is the caption of the validation and connection message boxes.
        /// </summary>
        public Product ProductInfo { get; set; }
        /// <summary>
        /// Directory used for temporary files. saveMessage adds its own backslash before the file
        /// name, but SaveDXLtoEMAIL appends attachment names directly, so for attachments the value
        /// needs a trailing separator to place files inside the directory.
        /// </summary>
        public string tempPath { get; set; }
        /// <summary>
        /// The connected service, published after a successful probe and copied into exservices
        /// when the worker starts.
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.ExchangeService Return_exchservices { get; set; }
        /// <summary>
        /// Every string field starts as an empty string and both service fields start as
        /// unconfigured instances, so nothing is null before the first test. InitializeComponent
        /// runs last and builds the controls.
        /// </summary>
        public ExportToOffice365()
        {
            dtools = new TextCleaner();
            originalFolderPath = "";
            UserEmail = "";
            UserPassword = "";
            ServerLocation = "";
            server_version = "";

            exchservices = new Microsoft.Exchange.WebServices.Data.ExchangeService();
            exservices = new Microsoft.Exchange.WebServices.Data.ExchangeService();

            InitializeComponent();
        }

        /// <summary>
        /// Runs the probe off the UI thread and blocks this click handler until it ends. The result
        /// is read from success afterwards rather than returned. The version and location arguments
        /// matter only on the on-premises branch of testexchconnect.
        /// </summary>
        private void testConnection(string EmailAddress, string Password, string server_ver, string Location)
        {
            UserEmail = EmailAddress;
            UserPassword = Password;
            ServerLocation = Location;
            server_version = server_ver;

            // Cleared before the thread starts so a true value from an earlier test cannot survive
            // into this one.
            success = false;
            originalFolderPath = "";

            // A parameterless thread start, which is why the inputs were copied into fields just
            // above.
            Thread newthread = new Thread(runthis);
            newthread.Start();

            // The UI thread pumps its message queue every 100 ms while the connection thread runs,
            // so the form keeps repainting and responding during the network call. The loop ends
            // when the connection thread has finished, whether the test succeeded or not.
            while (newthread.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Thread body for testConnection. Any exception is swallowed so that the thread always
        /// ends and the caller's wait loop exits.
        /// </summary>
        private void runthis()
        {
            try
            {
                // Cleared so that, when testexchconnect builds no service (server_type matching
                // neither branch), no service from an earlier test is left behind.
                exchservices = null;

                success = testexchconnect(UserEmail, UserPassword, ServerLocation);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a new ExchangeService for the selected server type and probes it by listing the
        /// folders under the message root. Success means that one call returned without throwing;
        /// its result is discarded. Failure messages are shown in a message box raised from the
        /// connection thread. Both the field and the return value carry the result.
        /// </summary>
        private bool testexchconnect(string EmailAddress, string Password, string location)
        {
            success = false;

            try
            {
                // Office 365 path: the service is built with the library's default version, the
                // URL is fixed, and the location argument is not used.
                if (server_type == "Microsoft Office 365")
                {
                    exchservices = new Microsoft.Exchange.WebServices.Data.ExchangeService();
                    exchservices.Credentials = new Microsoft.Exchange.WebServices.Data.WebCredentials(EmailAddress, Password);
                    exchservices.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");
                    Mailbox EWSMailbox = new Mailbox(EmailAddress);

                    try
                    {
                        // A page size of int.MaxValue asks for every child folder in one response.
                        // The probe only needs the request to be accepted.
                        FolderView view = new FolderView(int.MaxValue);
                        exchservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);

                        success = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        success = false;
                    }
                }
                if (server_type == "Microsoft Exchange 2013")
                {
                    ExchangeVersion ewsver = getexchversion(server_version);

                    exchservices = new Microsoft.Exchange.WebServices.Data.ExchangeService(ewsver);
                    // Turned off so that the explicit WebCredentials below are sent instead of the
                    // Windows logon identity.
                    exchservices.UseDefaultCredentials = false;
                    exchservices.Credentials = new Microsoft.Exchange.WebServices.Data.WebCredentials(EmailAddress, Password);
                    exchservices.Url = new Uri("https://" + location + "/ews/Exchange.asmx");
                    Mailbox EWSMailbox = new Mailbox(EmailAddress);
                    try
                    {
                        FolderView view = new FolderView(int.MaxValue);
                        exchservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        success = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner probe, such as a host string that cannot form
                // a valid Uri, and reports them the same way.
                MessageBox.Show(ex.Message);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Maps the combo text to an EWS version by exact, case-sensitive string match. The initial
        /// Exchange2007_SP1 value is overwritten on every path; for example, "Microsoft Exchange
        /// Server 2010 SP2" gives Exchange2010_SP2, while empty or unlisted text falls to the else
        /// branch and gives Exchange2010_SP1.
        /// </summary>
        private static ExchangeVersion getexchversion(string ews_version)
        {
            ExchangeVersion exchangeVersion = ExchangeVersion.Exchange2007_SP1;
            if (ews_version == "Microsoft Exchange Server 2007 SP1")
            {
               exchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2007_SP1;
            }
            else if (ews_version == "Microsoft Exchange Server 2010")
            {
               exchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010;
            }
            else if (ews_version == "Microsoft Exchange Server 2010 SP1")
            {
               exchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010_SP1;
            }
            else if (ews_version == "Microsoft Exchange Server 2010 SP2")
            {
               exchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010_SP2;
            }
            else if (ews_version == "Microsoft Exchange Server 2013")
            {
               exchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2013;
            }
            else if (ews_version == "Microsoft Exchange Server 2013 SP1")
            {
               exchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2013_SP1;
            }
            else
            {
               exchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion.Exchange2010_SP1;
            }
            return exchangeVersion;
        }

        private bool checkEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the fields for the selected server type, runs the blocking connection test,
        /// and starts the export worker when the test succeeds. Office 365 requires an email, a
        /// password and a valid email format, checked in that order. The Exchange path requires a
        /// domain, a version, an email and a password, with no format check. Each failed check
        /// focuses the offending field and returns before any network call.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (server_type == "Microsoft Office 365")
            {
                if (string.IsNullOrEmpty(txtEmail.Text))
                {
                    MessageBox.Show("Please enter a Email Address.", ProductInfo.pd_title);
                    txtEmail.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter a Password.", ProductInfo.pd_title);
                    txtPassword.Focus();
                    return;
                }

                else if (!checkEmail(txtEmail.Text))
                {
                    MessageBox.Show("Invalid Email Address format.\nPlease enter a valid Email Address.", ProductInfo.pd_title);
                    txtEmail.Focus();
                    return;
                }

                // Only the Office 365 path makes the status label visible before the test; the
                // Exchange path updates its text without this.
                lblConnectionStatus.Visible = true;
                // An empty location is passed because the Office 365 branch uses its fixed URL.
                // The combo text is passed even though that control is disabled in this mode.
                testConnection(txtEmail.Text, txtPassword.Text, cmbVersion.Text, "");

                if (success)
                {
                    lblConnectionStatus.Text = "Connected";

                    try
                    {
                        // Published only after a successful probe, so a failed test leaves the
                        // previous Return_exchservices in place.
                        Return_exchservices = exchservices;
                        CancelProcess = false;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    lblConnectionStatus.Text = "Not Connected";
                    MessageBox.Show("Error Connecting Account With Exchange Server.\nResponse Received:\n" + originalFolderPath + "", ProductInfo.pd_title);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(txtDomain.Text))
                {
                    MessageBox.Show(this, "Please enter a Domain Name.", "Error", MessageBoxButtons.OK);
                    txtDomain.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(cmbVersion.Text))
                {
                    MessageBox.Show("Please select a Version.", ProductInfo.pd_title);
                    cmbVersion.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(txtEmail.Text))
                {
                    MessageBox.Show("Please enter a Email Address.", ProductInfo.pd_title);
                    txtEmail.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter a Password.", ProductInfo.pd_title);
                    txtPassword.Focus();
                    return;
                }

                // The domain text is passed as the host part of the EWS URL.
                testConnection(txtEmail.Text, txtPassword.Text, cmbVersion.Text, txtDomain.Text);

                if (success)
                {
                    lblConnectionStatus.Text = "Connected";

                    try
                    {
                        Return_exchservices = exchservices;
                        CancelProcess = false;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    MessageBox.Show("Error Connecting Account With Exchange Server.\nResponse Received:\n" + originalFolderPath + "", ProductInfo.pd_title);
                }
            }

            // The worker starts only when the probe succeeded and no earlier export is still
            // running. A click during a run repeats the connection test, but the running worker
            // keeps its exservices and no second worker starts.
            if(success && (worker == null || !worker.IsBusy))
            {
                try
                {
                    // The export uses this copy, so later connection tests, which replace
                    // exchservices, do not change the service a running export uses.
                    exservices = Return_exchservices;

                    // A new worker is created for each run, and the handlers are attached to that
                    // new instance only.
                    worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                    worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                    // DoWork runs on a thread-pool thread, so its control updates have to go
                    // through Invoke. RunWorkerCompleted and ProgressChanged are raised on the UI
                    // thread that started the worker.
                    worker.DoWork += worker_DoWork;

                    if (!worker.IsBusy)
                        worker.RunWorkerAsync();
                }
                catch
                {
                }
            }
        }

        //Get FolderByPath
        private Microsoft.Exchange.WebServices.Data.Folder CreateFolderPath(string folderpath, string folderType)
        {
            // Resolves a backslash path under the mailbox message root one segment at a time. Each
            // missing segment is created with the normalised folder class. The deepest folder is
            // returned, or null if any EWS call fails.
            try
            {
                // Both separators are the backslash on Windows, so a path from the worker such as
                // "\Mail\Inbox" splits into "", "Mail" and "Inbox". The empty first segment is
                // skipped below.
                string[] imapsubfolders = folderpath.Split('\\', Path.DirectorySeparatorChar);

                // Normalises the requested class. The ".DXL" suffix is dropped for appointment,
                // task, contact and sticky-note types. "IPF.Note", "IPF.Note.DXL" and
                // "IPF.Note.OutlookHomepage" all become "IPF.Note.OutlookHomepage". Any other
                // value, including the empty string the worker passes for CurrentFolder, becomes
                // "IPF.Note".
                if (folderType == "IPF.Appointment.DXL" || folderType == "IPF.Appointment") { folderType = @"IPF.Appointment"; }
                else if (folderType == "IPF.Task.DXL" || folderType == "IPF.Task") { folderType = "IPF.Task"; }
                else if (folderType == "IPF.Contact.DXL" || folderType == "IPF.Contact") { folderType = "IPF.Contact"; }
                else if (folderType == "IPF.StickyNote.DXL" || folderType == "IPF.StickyNote") { folderType = "IPF.StickyNote"; }
                else if (folderType == "IPF.Note.DXL" || folderType == "IPF.Note" || folderType == "IPF.Note.OutlookHomepage") { folderType = "IPF.Note.OutlookHomepage"; }
                else { folderType = "IPF.Note"; }

                // Every resolution starts with a bind to the message root, so each call costs at
                // least one round trip even for an empty path.
                Microsoft.Exchange.WebServices.Data.Folder defaultfolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);

                foreach (string subfoldername in imapsubfolders)
                {
                    if (!string.IsNullOrEmpty(subfoldername))
                    {
                        if (exservices != null)
                        {
                            try
                            {
                                // Lists only the direct children of the current folder, one
                                // request per path segment. A path of depth three therefore makes
                                // three listings after the root bind.
                                FindFoldersResults findFolderResults = exservices.FindFolders(defaultfolder.Id, new FolderView(Int32.MaxValue));

                                bool existfolder = false;
                                // The match is exact and case-sensitive, and the loop does not
                                // stop at the first hit, so if two children share a display name
                                // the last one listed becomes the parent for the next segment.
                                foreach (Microsoft.Exchange.WebServices.Data.Folder folder in findFolderResults)
                                {
                                    if (folder.DisplayName == subfoldername)
                                    {
                                        existfolder = true;
                                        defaultfolder = folder;
                                    }
                                }

                                if (!existfolder)
                                {
                                    if (folderType == "")
                                    {
                                        if (subfoldername == "Inbox")
                                        { folderType = "IPF.Note"; }
                                        else if (subfoldername == "Junk Email")
                                        { folderType = "IPF.Note.OutlookHomepage"; }
                                        else if (subfoldername == "Deleted Items")
                                        { folderType = "IPF.Appointment"; }
                                        else if (subfoldername == "Contacts")
                                        { folderType = "IPF.Contact"; }
                                        else if (subfoldername == "Notes")
                                        { folderType = "IPF.StickyNote"; }
                                        else if (subfoldername == "Tasks")
                                        { folderType = "IPF.Task"; }
                                        else
                                        { folderType = "IPF.Note"; }
                                    }

                                    // The new folder is saved under the current parent and becomes
                                    // the parent for the next segment. Every segment created in
                                    // one call gets the same class; for example, "\Mail\Calendar"
                                    // with IPF.Appointment, where Mail is missing, creates both
                                    // folders as appointment folders.
                                    Microsoft.Exchange.WebServices.Data.Folder exchfolder = new Microsoft.Exchange.WebServices.Data.Folder(exservices);
                                    exchfolder.DisplayName = subfoldername;
                                    exchfolder.FolderClass = folderType;
                                    exchfolder.Save(defaultfolder.Id);
                                    defaultfolder = exchfolder;
                                }
                            }
                            catch (Exception)
                            {
                                // A failure part way down returns null instead of a partial
                                // result. Folders already created by earlier segments stay in the
                                // mailbox.
                                return null;
                            }
                        }
                    }
                }

                return defaultfolder;
            }
            catch (Exception)
            {
                // Covers a failed root bind and a null path, since Split on a null string throws.
                return null;
            }
        }

        //Get FolderByPath
        public Microsoft.Exchange.WebServices.Data.Folder InitFolderPathID(string folderpath, string folderType)
        {
            // Entry point the worker uses for every folder lookup. It returns what
            // CreateFolderPath returns, and callers check for null before saving into the folder.
            Microsoft.Exchange.WebServices.Data.Folder fold = null;
            try
            {
                fold = CreateFolderPath(folderpath, folderType);
                return fold;
            }
            catch (Exception)
            {
                fold = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, WellKnownFolderName.Inbox);
                return fold;
            }
        }

        // Helper function to remove HTML tags
        private string RemoveHtmlTag(string strTxt)
        {
            // Turns a contact's HTML body text into plain text; the worker uses it for the contact
            // Body. The literal lowercase "<br>" is deleted first and "<br/>" becomes a line
            // break. Because of that, the later case-insensitive "<br>" pattern only catches other
            // casings such as "<BR>".
            strTxt = strTxt.Replace("<br>", "");
            strTxt = strTxt.Replace("</br>", "");
            strTxt = strTxt.Replace("<br/>", "\r\n");
            // Script, style and head blocks are removed together with their content. Singleline
            // and the lazy match make each match stop at the nearest closing tag, so
            // "<style>p{}</style>Hi" becomes "Hi".
            Regex rRemScript = new Regex(@"<script[^>]*>[\s\S]*?</script>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemScript.Replace(strTxt, "");
            Regex rRemStyle = new Regex(@"<style[^>]*>[\s\S]*?</style>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemStyle.Replace(strTxt, "");
            Regex rRemTag = new Regex(@"<head[^>]*>[\s\S]*?</head>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemTag.Replace(strTxt, "");
            Regex rRemBreak = new Regex("<br>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemBreak.Replace(strTxt, "\r\n");
            //Exact tags
            Regex rRemNonInlineTags = new Regex(@"(<table[^>.*]>)|(<tr[^>.*]>)|(<div[^>.*]>)|(<p[^>.*]>)|(<th[^>.*]>)|(<li[^>.*]>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemNonInlineTags.Replace(strTxt, "");
            //other tags which needs to be removed
            Regex rRemTag2 = new Regex(@"</table>|</tr>|</div>|</li>|</p>|</th>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemTag2.Replace(strTxt, "");
            Regex rRemBreak2 = new Regex("<br>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemBreak2.Replace(strTxt, "");
            strTxt = strTxt.Replace("<br/>", "");

            // HTML comments are removed after the tag passes, and the final Trim drops whitespace
            // left at the ends by removed blocks.
            Regex rRemTag3 = new Regex(@"(<!--[\s\S]*?-->)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = rRemTag3.Replace(strTxt, "");

            strTxt = strTxt.Trim();

            return strTxt;
        }

        // Helper function to remove HTML tags, leaving comments and surrounding white space
        private string StripHtmlTag(string strTxt)
        {
            // Performs the same replacements in the same order as RemoveHtmlTag up to the
            // closing-tag pass, using the static Regex.Replace overloads. The worker applies it to
            // body parts marked "rtf".
            strTxt = strTxt.Replace("<br>", "");
            strTxt = strTxt.Replace("</br>", "");
            strTxt = strTxt.Replace("<br/>", "\r\n");
            strTxt = Regex.Replace(strTxt, @"<script[^>]*>[\s\S]*?</script>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = Regex.Replace(strTxt, @"<style[^>]*>[\s\S]*?</style>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = Regex.Replace(strTxt, @"<head[^>]*>[\s\S]*?</head>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = Regex.Replace(strTxt, "<br>", "\r\n", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = Regex.Replace(strTxt, @"(<table[^>.*]>)|(<tr[^>.*]>)|(<div[^>.*]>)|(<p[^>.*]>)|(<th[^>.*]>)|(<li[^>.*]>)", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = Regex.Replace(strTxt, @"</table>|</tr>|</div>|</li>|</p>|</th>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = Regex.Replace(strTxt, "<br>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            strTxt = strTxt.Replace("<br/>", "");
            return strTxt;
        }

        /// <summary>
        /// Builds a MIME message from a DXL document's items and writes it to foldpath. Recipients,
        /// sender, date and subject come from named items. Each attachment's bytes are written
        /// under tempPath and then attached from that file. A body part is added only when
        /// copyattachment is true; the worker passes false and sets the body later on the MAPI
        /// message. Any failure that escapes the inner handlers yields null.
        /// </summary>
        private string SaveDXLtoEMAIL(string foldpath, dxlfiledataobject dfobj, bool copyattachment)
        {
            string savepath = "";
            try
            {
                string dxlsubject = dtools.GetSingleText(dfobj.dxldata, "subject");
                dtools.GetSingleText(dfobj.dxldata, "bodytext");
                // If "recipientsfromnote" is empty, the To list is filled from "deliveredto"
                // instead.
                string dxlrecipientsfromnote = dtools.GetSingleText(dfobj.dxldata, "recipientsfromnote");
                if (string.IsNullOrEmpty(dxlrecipientsfromnote))
                {
                    dxlrecipientsfromnote = dtools.GetSingleText(dfobj.dxldata, "deliveredto");
                }

                string dxlcarboncopy = dtools.GetSingleText(dfobj.dxldata, "carboncopy");
                string dxlblindcarboncopy = dtools.GetSingleText(dfobj.dxldata, "blindcarboncopy");

                // The message date comes from "originalfolder", or from "posteddate" when that is
                // empty, and is parsed further down.
                string dxloriginalfolder = dtools.GetSingleText(dfobj.dxldata, "originalfolder");
                if (string.IsNullOrEmpty(dxloriginalfolder))
                {
                    dxloriginalfolder = dtools.GetSingleText(dfobj.dxldata, "posteddate");
                }
                string dxlfrom = dtools.GetSingleText(dfobj.dxldata, "From");

                Mime message = new Mime();
                MimeEntity mainEntity = message.MainEntity;
                // To is always given an empty list, even when no recipients follow. From, Cc and
                // Bcc are created only when their items are non-empty.
                mainEntity.To = new AddressList();
                dxlrecipientsfromnote = dxlrecipientsfromnote.Trim();
                if (dxlrecipientsfromnote != "")
                {
                    try
                    {

                        string[] RecipientArray = Regex.Split(dxlrecipientsfromnote, ";");
                        foreach (string recipient in RecipientArray)
                        {
                            // Empty pieces, such as the one after a trailing ";", are skipped.
                            if (recipient != "")
                            {
                                string[] recarr = Regex.Split(recipient, "<");
                                int count = 0;
                                string recipientdisplayname = "";
                                string recipientemailaddress = "";
                                count = recarr.Length;
                                if (count == 1)
                                {
                                    mainEntity.To.Add(new MailboxAddress(recipient));
                                }
                                else
                                {
                                    if (count > 1)
                                    {
                                        // Only the first two pieces are used, so text after a
                                        // second "<" in one recipient is dropped. The closing ">"
                                        // is removed from the address part.
                                        recipientdisplayname = recarr[0];
                                        recipientemailaddress = recarr[1];
                                        string newremail = recipientemailaddress.Replace(">", "");
                                        recipientemailaddress = newremail;
                                    }
                                    if (recipientdisplayname == recipientemailaddress)
                                    {
                                        mainEntity.To.Add(new MailboxAddress(recipientdisplayname));
                                    }
                                    else
                                    {
                                        mainEntity.To.Add(new MailboxAddress(recipientdisplayname, recipientemailaddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // The sender is parsed with the same rules as To, and every entry found is added
                // to From.
                if (dxlfrom != "")
                {
                    try
                    {

                        mainEntity.From = new AddressList();
                        dxlfrom = dxlfrom.Trim();

                        string[] RecipientArray = Regex.Split(dxlfrom, ";");
                        foreach (string recipient in RecipientArray)
                        {
                            if (recipient != "")
                            {
                                string[] recarr = Regex.Split(recipient, "<");
                                int count = 0;
                                count = recarr.Length;
                                if (count == 1)
                                {
                                    mainEntity.From.Add(new MailboxAddress(recipient));
                                }
                                else
                                {
                                    string recipientdisplayname = "";
                                    string recipientemailaddress = "";
                                    if (count > 1)
                                    {
                                        recipientdisplayname = recarr[0];
                                        recipientemailaddress = recarr[1];
                                        string newremail = recipientemailaddress.Replace(">", "");
                                        recipientemailaddress = newremail;
                                    }
                                    if (recipientdisplayname == recipientemailaddress)
                                    {
                                        mainEntity.From.Add(new MailboxAddress(recipientdisplayname));
                                    }
                                    else
                                    {
                                        mainEntity.From.Add(new MailboxAddress(recipientdisplayname, recipientemailaddress));
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }

                // Cc uses the same parsing; the list is created only when the item text is
                // non-empty.
                if (dxlcarboncopy != "")
                {
                    try
                    {
                        mainEntity.Cc = new AddressList();
                        dxlcarboncopy = dxlcarboncopy.Trim();

                        string[] RecipientArray = Regex.Split(dxlcarboncopy, ";");
                        foreach (string recipient in RecipientArray)
                        {
                            if (recipient != "")
                            {
                                string[] recarr = Regex.Split(recipient, "<");
                                int count = 0;
                                count = recarr.Length;
                                if (count == 1)
                                {
                                    mainEntity.Cc.Add(new MailboxAddress(recipient));
                                }
                                else
                                {
                                    string recipientdisplayname = "";
                                    string recipientemailaddress = "";
                                    if (count > 1)
                                    {
                                        recipientdisplayname = recarr[0];
                                        recipientemailaddress = recarr[1];
                                        string newremail = recipientemailaddress.Replace(">", "");
                                        recipientemailaddress = newremail;
                                    }
                                    if (recipientdisplayname == recipientemailaddress)
                                    {
                                        mainEntity.Cc.Add(new MailboxAddress(recipientdisplayname));
                                    }
                                    else
                                    {
                                        mainEntity.Cc.Add(new MailboxAddress(recipientdisplayname, recipientemailaddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Bcc is parsed the same way as Cc.
                if (dxlblindcarboncopy != "")
                {
                    try
                    {
                        mainEntity.Bcc = new AddressList();
                        dxlblindcarboncopy = dxlblindcarboncopy.Trim();
                        string[] RecipientArray = Regex.Split(dxlblindcarboncopy, ";");
                        foreach (string recipient in RecipientArray)
                        {
                            if (recipient != "")
                            {
                                string[] recarr = Regex.Split(recipient, "<");
                                int count = 0;
                                count = recarr.Length;
                                if (count == 1)
                                {
                                    mainEntity.Bcc.Add(new MailboxAddress(recipient));
                                }
                                else
                                {
                                    string recipientdisplayname = "";
                                    string recipientemailaddress = "";
                                    if (count > 1)
                                    {
                                        recipientdisplayname = recarr[0];
                                        recipientemailaddress = recarr[1];
                                        string newremail = recipientemailaddress.Replace(">", "");
                                        recipientemailaddress = newremail;
                                    }
                                    if (recipientdisplayname == recipientemailaddress)
                                    {
                                        mainEntity.Bcc.Add(new MailboxAddress(recipientdisplayname));
                                    }
                                    else
                                    {
                                        mainEntity.Bcc.Add(new MailboxAddress(recipientdisplayname, recipientemailaddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // DateTime.Parse uses the current culture, so a date string is read the way the
                // machine's regional settings read it. A value that cannot be parsed leaves the
                // header unset.
                if (dxloriginalfolder != null && dxloriginalfolder != "")
                {
                    try
                    {
                        mainEntity.Date = DateTime.Parse(dxloriginalfolder);
                    }
                    catch { }
                }

                if (dxlsubject != null)
                {
                    mainEntity.Subject = dxlsubject;
                }

                try
                {
                    // Multipart/mixed lets the attachments and the optional body sit as sibling
                    // child entities. Attachments are added first, so any body part follows them.
                    mainEntity.ContentType = MediaType_enum.Multipart_mixed;
                    int attachnum = dfobj.Attachments.Count;

                    for (int i = 0; i < attachnum; i++)
                    {
                        if (dfobj.Attachments[i].filename != null)
                        {
                            string attachmentfilename = dfobj.Attachments[i].filename;
                            // Every occurrence of "attach_" is removed, and only the text after
                            // the last '\', '/' or ':' is kept. For example,
                            // "attach_C:\docs\report.pdf" becomes "report.pdf".
                            attachmentfilename = attachmentfilename.Replace("attach_", "");
                            attachmentfilename = attachmentfilename.Substring(attachmentfilename.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar }) + 1);

                            // The temporary file is named after the attachment, so two attachments
                            // with the same name in one document write to the same file.
                            string original = tempPath + attachmentfilename;

                            try
                            {
                                if (dfobj.Attachments[i].filedata != null)
                                    CreateFileFromData(original, dfobj.Attachments[i].filedata);
                            }
                            catch (Exception)
                            {
                            }

                            try
                            {
                                // The bare file name becomes the attachment's Content-Disposition
                                // filename. The data is then read back from the temporary file as
                                // Base64.
                                savepath = Path.GetFileName(original);

                                MimeEntity attachmentEntity = mainEntity.ChildEntities.Add();
                                attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentEntity.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachmentEntity.ContentDisposition_FileName = savepath;
                                attachmentEntity.DataFromFile(original);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (copyattachment)
                    {
                        // Body parts are loaded here and stored back on dfobj, so later readers of
                        // dfobj.Body see the same list.
                        dfobj.Body = dtools.GetFormulaText(dfobj.dxldata, "body");

                        // A single child entity holds the body, and each qualifying part
                        // overwrites its content, so the last text, rich-text or rtf part in list
                        // order is the one written.
                        MimeEntity body = mainEntity.ChildEntities.Add();
                        List<messageBody> body_bodylist = dfobj.Body;
                        foreach (messageBody item in body_bodylist)
                        {
                            // Rich text is cleaned into HTML by the TextCleaner. A rich-text part
                            // marked base64 is not used as the body; its MessageBody is blanked
                            // instead.
                            if (item.messagetype == "richtext")
                            {
                                TextCleaner htmlClass = new TextCleaner();

                                string result2 = htmlClass.CleanText(item.MessageBody.ToString());
                                if (!String.IsNullOrEmpty(result2))
                                {
                                    result2 = result2.Trim();
                                    if (item.encoding == "base64")
                                    {
                                        item.MessageBody = "";
                                    }
                                    else
                                    {
                                        body.ContentType = MediaType_enum.Text_html;
                                        body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable; // 'This statement converts the special characters to correct format
                                        body.ContentDisposition = ContentDisposition_enum.Inline;
                                        body.DataText = result2;
                                    }
                                }
                            }
                            else if (item.messagetype == "text")
                            {
                                // A plain-text part is decoded from Base64 as UTF-8 when marked
                                // base64, and used as is otherwise. An empty part is skipped, so
                                // it does not overwrite an earlier body.
                                if (!String.IsNullOrEmpty(item.MessageBody))
                                {
                                    if (!String.IsNullOrEmpty(item.encoding))
                                    {
                                        if (item.encoding == "base64")
                                        {
                                            body.ContentType = MediaType_enum.Text_plain;
                                            body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable; // 'This statement converts the special characters to correct format
                                            body.ContentDisposition = ContentDisposition_enum.Inline;
                                            body.DataText = decodeBase64(item.MessageBody);
                                        }
                                        else
                                        {
                                            body.ContentType = MediaType_enum.Text_plain;
                                            body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable; // 'This statement converts the special characters to correct format
                                            body.ContentDisposition = ContentDisposition_enum.Inline;
                                            body.DataText = item.MessageBody;
                                        }
                                    }
                                    else
                                    {
                                        body.ContentType = MediaType_enum.Text_plain;
                                        body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable; // 'This statement converts the special characters to correct format
                                        body.ContentDisposition = ContentDisposition_enum.Inline;
                                        body.DataText = item.MessageBody;
                                    }
                                }
                            }
                            else if (item.messagetype == "rtf")
                            {
                                // An "rtf" part has its markup stripped by StripHtmlTag and is
                                // written as text/plain here, while attachmentandbodymapi sets the
                                // same part as HTML.
                                item.MessageBody = StripHtmlTag(item.MessageBody);
                                body.ContentType = MediaType_enum.Text_plain;
                                body.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable; // 'This statement converts the special characters to correct format
                                body.ContentDisposition = ContentDisposition_enum.Inline;
                                body.DataText = item.MessageBody;
                            }
                        }
                    }
                }
                catch { }

                try
                {
                    // Save as MIME/EML
                    message.ToFile(foldpath);
                }
                catch
                {
                    // A write failure turns the returned path into null, as does any failure
                    // caught further out.
                    foldpath = null;
                }
            }
            catch
            {
                foldpath = null;
            }

            // The caller gets back the path it passed in, which it then loads. A failed save
            // gives null, so no earlier file left at that path is loaded in its place.
            return foldpath;
        }

        //This function decodes from Base64 string to string
        string decodeBase64(string enc)
        {
            // Invalid Base64 throws a FormatException, which the calling method's catch handles.
            // Example: "SGk=" gives the bytes 0x48 0x69, read as UTF-8 "Hi".
            byte[] arry = Convert.FromBase64String(enc);
            return System.Text.Encoding.UTF8.GetString(arry);
        }

        /// <summary>
        /// FileMode.Create replaces any existing file at the path. A failure is written to the
        /// console and reported as false; the caller in SaveDXLtoEMAIL ignores the result.
        /// </summary>
        private bool CreateFileFromData(string path, byte[] data)
        {
            try
            {
                System.IO.FileStream FileSav = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                FileSav.Write(data, 0, data.Length);
                FileSav.Close();

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("File transfer error : {0}", ex.ToString());
            }
            return false;
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Without a service nothing is exported, and the progress bar and status label keep
            // their current state.
            if (exservices == null)
            {
                return;
            }

            try
            {
                // DoWork runs on a pool thread, so this branch is the one normally taken; the
                // direct branch covers a call made on the UI thread.
                if (btnExport.InvokeRequired)
                {
                    btnExport.Invoke((MethodInvoker)delegate
                    {
                        progressBar1.Style = ProgressBarStyle.Marquee;
                    });
                }
                else
                {
                    progressBar1.Style = ProgressBarStyle.Marquee;
                }

                // Checked folders are exported in list order, each on its own. A node's child
                // folders are exported only if their own nodes are checked.
                foreach (clsFolderList tn in FolderList)
                {
                    if (tn.TreeNode.Checked)
                    {
                        string trimpath = DXLFolderPath;

                        string dxlfolderpath = tn.TreeNode.FullPath;
                        
                        // Each checked folder gets a fresh summary row, with loaded and saved
                        // counts starting at zero.
                        lastLog = new savingLogProgress();
                        lastLog.folder_path = dxlfolderpath;
                        lastLog.loaded_message_count = 0;
                        lastLog.saved_message_count = 0;

                        // Removes the DXL root from the node path to give the mailbox path.
                        // Example: root "C:\Export" and node "C:\Export\Mail" give "\Mail".
                        string currentPath = dxlfolderpath.Replace(trimpath, "");

                        // Resolved, and created if missing, for every checked folder before its
                        // files are read, even if the folder holds only contacts, appointments or
                        // tasks.
                        CurrentFolder = InitFolderPathID(currentPath, "");

                        try
                        {
                            // The node's full path is opened as a directory, so the tree's path
                            // text has to match a real disk path. GetFiles lists only the files
                            // directly inside it.
                            DirectoryInfo directory = new DirectoryInfo(tn.TreeNode.FullPath);

                            // A folder with no files gets no summary row and leaves CurrentFolder
                            // resolved but unused.
                            if (directory.GetFiles().Count() > 0)
                            {
                                if (btnExport.InvokeRequired)
                                {
                                    btnExport.Invoke((MethodInvoker)delegate
                                    {
                                        // The maximum counts every file, including non-.dxl ones,
                                        // and messageCount rises by at most one per file, so the
                                        // Value set later never exceeds this Maximum.
                                        progressBar1.Maximum = directory.GetFiles().Count();
                                        lblStatus.Text = "Initiating Export To Office 365 for: " + dxlfolderpath;
                                        if (lastLog != null)
                                        {
                                            lastLog.loaded_message_count = directory.GetFiles().Count();
                                            // The row is added and scrolled into view on the UI
                                            // thread. Later updates change the same object and
                                            // call Refresh.
                                            olvLog.AddObject(lastLog);
                                            olvLog.RefreshObject(lastLog);
                                            olvLog.EnsureVisible(olvLog.GetItemCount() - 1);
                                        }
                                    });
                                }
                                else
                                {
                                    progressBar1.Maximum = directory.GetFiles().Count();
                                    lblStatus.Text = "Initiating Export To Office 365 for: " + dxlfolderpath;
                                    if (lastLog != null)
                                    {
                                        lastLog.loaded_message_count = directory.GetFiles().Count();
                                        olvLog.AddObject(lastLog);
                                        olvLog.RefreshObject(lastLog);
                                        olvLog.EnsureVisible(olvLog.GetItemCount() - 1);
                                    }
                                }

                                if (directory.GetFiles().Count() > 0)
                                {
                                    // One counter per folder, shared by all item kinds. It drives
                                    // the progress value, the saved count in the summary row and
                                    // the 30-item limit.
                                    int messageCount = 0;

                                    foreach (var fi in directory.GetFiles())
                                    {
                                        string ext = fi.Extension;

                                        // Extension matching is exact and case-sensitive, so
                                        // "X.DXL" is skipped and does not count toward the
                                        // progress or the limit.
                                        if (ext == ".dxl")
                                        {
                                            try
                                            {
                                                dxlfiledataobject DXLObjData = new dxlfiledataobject();
                                                // A null result or an empty item collection skips
                                                // the file without changing the counter.
                                                DXLObjData = dtools.LoadDXLDataObject(fi.FullName);

                                                if (DXLObjData != null)
                                                {
                                                    if (DXLObjData.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            // A missing document type is treated as IPF.Note.
                                                            if (DXLObjData.doctype == null)
                                                            {
                                                                DXLObjData.doctype = "IPF.Note";
                                                            }

                                                            if (DXLObjData.doctype != null)
                                                            {
                                                                // Only types outside the six plain classes reach the
                                                                // branches below. The test lowercases first, so
                                                                // "IPF.Task" and "ipf.task" both skip all four
                                                                // branches and the file adds nothing, while
                                                                // "IPF.Task.DXL" reaches the task branch. By
                                                                // example: "IPF.Note.OutlookHomepage" builds a
                                                                // contact, "IPF.Appointment.DXL" an appointment,
                                                                // "IPF.Task.DXL" a task, and any other value outside
                                                                // the six, such as "IPF.Note.DXL", becomes mail.
                                                                if (DXLObjData.doctype.ToLower() != "ipf.note" && DXLObjData.doctype.ToLower() != "ipf.task" && DXLObjData.doctype.ToLower() != "ipf.journal" && DXLObjData.doctype.ToLower() != "ipf.stickynote" && DXLObjData.doctype.ToLower() != "ipf.contact" && DXLObjData.doctype.ToLower() != "ipf.appointment")
                                                                {
                                                                    // Both casings of the homepage class are accepted.
                                                                    // The item is built as a MAPI contact and saved into
                                                                    // a "Junk Email" child of the folder's mailbox path.
                                                                    if (DXLObjData.doctype == "IPF.Note.OutlookHomepage" || DXLObjData.doctype == "IPF.Note.OutlookHomePage")
                                                                    {
                                                                        string outlookhomepagefolder = currentPath + "\\Junk Email";

                                                                        // The contact folder is resolved once and reused
                                                                        // while currentFolderPath is still the target path,
                                                                        // which avoids a folder lookup for every item.
                                                                        if (!currentFolderPath.ToLower().Equals(outlookhomepagefolder.ToLower()))
                                                                        {
                                                                            currentFolderPath = outlookhomepagefolder;
                                                                            currentFolderPath = currentFolderPath.Replace(DXLFolderPath, "");

                                                                            if (string.IsNullOrEmpty(currentFolderPath))
                                                                            {
                                                                                currentFolderPath = outlookhomepagefolder;
                                                                            }

                                                                            // The requested class is normalised by
                                                                            // CreateFolderPath, so any Junk Email folder it
                                                                            // creates gets IPF.Note.OutlookHomepage.
                                                                            ContactFolder = InitFolderPathID(currentFolderPath, "IPF.Note.OutlookHomepage");
                                                                        }

                                                                        // The counter rises before the limit check, so the
                                                                        // 31st item trips the break and exactly 30 items are
                                                                        // processed. The break leaves only this folder's
                                                                        // file loop; the next checked folder starts again at
                                                                        // zero.
                                                                        messageCount = messageCount + 1;

                                                                        if (SoftwareAs != "val2")
                                                                        {
                                                                            if (messageCount > 30)
                                                                            { //only 30 emails megration in special version
                                                                                break;
                                                                            }
                                                                        }

                                                                        try
                                                                        {
                                                                            dxlfiledataobject dfobj = DXLObjData;

                                                                            // Each non-empty DXL item is copied to the contact
                                                                            // property it is paired with here. Some items feed
                                                                            // two properties: "name" sets the display name and
                                                                            // the nickname, "city" the office location and the
                                                                            // work city, "AssistantsStreetAddress" the
                                                                            // department and the work street, and
                                                                            // "hstreetaddress" both home address fields.
                                                                            MapiContact contact = new MapiContact();

                                                                            string contactCompany = dtools.GetSingleText(dfobj.dxldata, "name");
                                                                            if (!string.IsNullOrEmpty(contactCompany))
                                                                            {
                                                                                contact.NameInfo.DisplayName = contactCompany;
                                                                            }

                                                                            string workAddress = dtools.GetSingleText(dfobj.dxldata, "workaddress");
                                                                            string managerName = dtools.GetSingleText(dfobj.dxldata, "managername");

                                                                            if (!string.IsNullOrEmpty(workAddress))
                                                                            {
                                                                                // ProfessionalInfo is replaced with a new set built
                                                                                // from the work address and manager name only when a
                                                                                // work address exists. The following assignments
                                                                                // then set fields on whichever set the contact
                                                                                // holds.
                                                                                contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(workAddress, managerName);
                                                                            }
                                                                            if (!string.IsNullOrEmpty(managerName))
                                                                            {
                                                                                contact.ProfessionalInfo.Profession = managerName;
                                                                            }

                                                                            string assistantsStreetAddress = dtools.GetSingleText(dfobj.dxldata, "AssistantsStreetAddress");
                                                                            if (!string.IsNullOrEmpty(assistantsStreetAddress))
                                                                            {
                                                                                contact.ProfessionalInfo.DepartmentName = assistantsStreetAddress;
                                                                            }

                                                                            string city = dtools.GetSingleText(dfobj.dxldata, "city");
                                                                            if (!string.IsNullOrEmpty(city))
                                                                            {
                                                                                contact.ProfessionalInfo.OfficeLocation = city;
                                                                            }

                                                                            string title = dtools.GetSingleText(dfobj.dxldata, "title");
                                                                            if (!string.IsNullOrEmpty(title))
                                                                            {
                                                                                contact.ProfessionalInfo.Assistant = title;
                                                                            }

                                                                            string jobtitle = dtools.GetSingleText(dfobj.dxldata, "JobTitle");
                                                                            if (!string.IsNullOrEmpty(jobtitle))
                                                                            {
                                                                                contact.ProfessionalInfo.Title = jobtitle;
                                                                            }

                                                                            string MaritalStatus = dtools.GetSingleText(dfobj.dxldata, "MaritalStatus");
                                                                            if (!string.IsNullOrEmpty(MaritalStatus))
                                                                            {
                                                                                contact.PersonalInfo.SpouseName = MaritalStatus;
                                                                            }

                                                                            string Children = dtools.GetSingleText(dfobj.dxldata, "Children");
                                                                            if (!string.IsNullOrEmpty(Children))
                                                                            {
                                                                                // Split on single spaces with no options, so "A B C"
                                                                                // gives three children, while a double space
                                                                                // produces an empty entry between names.
                                                                                contact.PersonalInfo.Children = Children.Split(new[] { ' ' });
                                                                            }

                                                                            string wPhoneNumber = dtools.GetSingleText(dfobj.dxldata, "wPhoneNumber");
                                                                            if (!string.IsNullOrEmpty(wPhoneNumber))
                                                                            {
                                                                                contact.Telephones.BusinessTelephoneNumber = wPhoneNumber;
                                                                            }

                                                                            string wPhoneFax = dtools.GetSingleText(dfobj.dxldata, "wPhoneFax");
                                                                            if (!string.IsNullOrEmpty(wPhoneFax))
                                                                            {
                                                                                contact.ElectronicAddresses.BusinessFax.FaxNumber = wPhoneFax;
                                                                            }

                                                                            string MobilePhone = dtools.GetSingleText(dfobj.dxldata, "CellPhoneNumber");
                                                                            if (!string.IsNullOrEmpty(MobilePhone))
                                                                            {
                                                                                contact.Telephones.MobileTelephoneNumber = MobilePhone;
                                                                            }

                                                                            string AssistantPhoneNumber = dtools.GetSingleText(dfobj.dxldata, "AssistantPhoneNumber");
                                                                            if (!string.IsNullOrEmpty(AssistantPhoneNumber))
                                                                            {
                                                                                contact.Telephones.AssistantTelephoneNumber = AssistantPhoneNumber;
                                                                            }

                                                                            string hPhoneNumber = dtools.GetSingleText(dfobj.dxldata, "hPhoneNumber");
                                                                            if (!string.IsNullOrEmpty(hPhoneNumber))
                                                                            {
                                                                                contact.Telephones.PrimaryTelephoneNumber = hPhoneNumber;
                                                                            }

                                                                            string hphonefax = dtools.GetSingleText(dfobj.dxldata, "hphonefax");
                                                                            if (!string.IsNullOrEmpty(hphonefax))
                                                                            {
                                                                                contact.ElectronicAddresses.HomeFax.FaxNumber = hphonefax;
                                                                            }

                                                                            string homeWebPage = dtools.GetSingleText(dfobj.dxldata, "homeWebPage");
                                                                            if (!string.IsNullOrEmpty(homeWebPage))
                                                                            {
                                                                                contact.PersonalInfo.PersonalHomePage = homeWebPage;
                                                                            }

                                                                            string oPostalCode = dtools.GetSingleText(dfobj.dxldata, "oPostalCode");
                                                                            if (!string.IsNullOrEmpty(oPostalCode))
                                                                            {
                                                                                contact.PhysicalAddresses.WorkAddress.PostalCode = oPostalCode;
                                                                            }

                                                                            string oCountry = dtools.GetSingleText(dfobj.dxldata, "oCountry");
                                                                            if (!string.IsNullOrEmpty(oCountry))
                                                                            {
                                                                                contact.PhysicalAddresses.WorkAddress.Country = oCountry;
                                                                            }

                                                                            string hPostalCode = dtools.GetSingleText(dfobj.dxldata, "hPostalCode");
                                                                            if (!string.IsNullOrEmpty(hPostalCode))
                                                                            {
                                                                                contact.PhysicalAddresses.HomeAddress.PostalCode = hPostalCode;
                                                                            }

                                                                            string hCountry = dtools.GetSingleText(dfobj.dxldata, "hCountry");
                                                                            if (!string.IsNullOrEmpty(hCountry))
                                                                            {
                                                                                contact.PhysicalAddresses.HomeAddress.Country = hCountry;
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "hCountryCode");

                                                                            string hstreetaddress = dtools.GetSingleText(dfobj.dxldata, "hstreetaddress");
                                                                            if (!string.IsNullOrEmpty(hstreetaddress))
                                                                            {
                                                                                contact.PhysicalAddresses.HomeAddress.Address = hstreetaddress;
                                                                            }

                                                                            string fileas = dtools.GetSingleText(dfobj.dxldata, "fileas");
                                                                            if (!string.IsNullOrEmpty(fileas))
                                                                            {
                                                                                contact.NameInfo.FileUnder = fileas;
                                                                            }

                                                                            string boPhoneNumber = dtools.GetSingleText(dfobj.dxldata, "boPhoneNumber");
                                                                            if (!string.IsNullOrEmpty(boPhoneNumber))
                                                                            {
                                                                                contact.Telephones.Business2TelephoneNumber = boPhoneNumber;
                                                                            }

                                                                            string wPhoneNumber2 = dtools.GetSingleText(dfobj.dxldata, "wPhoneNumber2");
                                                                            if (!string.IsNullOrEmpty(wPhoneNumber2))
                                                                            {
                                                                                contact.Telephones.HomeTelephoneNumber = wPhoneNumber2;
                                                                            }

                                                                            string hsPhoneNumber = dtools.GetSingleText(dfobj.dxldata, "hsPhoneNumber");
                                                                            if (!string.IsNullOrEmpty(hsPhoneNumber))
                                                                            {
                                                                                contact.Telephones.Home2TelephoneNumber = hsPhoneNumber;
                                                                            }

                                                                            string PagerPhone = dtools.GetSingleText(dfobj.dxldata, "PagerPhone");
                                                                            if (!string.IsNullOrEmpty(PagerPhone))
                                                                            {
                                                                                contact.Telephones.PagerTelephoneNumber = PagerPhone;
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "$$ScriptFormula");

                                                                            string lastname = dtools.GetSingleText(dfobj.dxldata, "lastname");
                                                                            if (!string.IsNullOrEmpty(lastname))
                                                                            {
                                                                                contact.NameInfo.Surname = lastname;
                                                                            }

                                                                            string MiddleInitial = dtools.GetSingleText(dfobj.dxldata, "MiddleInitial");
                                                                            if (!string.IsNullOrEmpty(MiddleInitial))
                                                                            {
                                                                                contact.NameInfo.Initials = MiddleInitial;
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "DisplayPhone");

                                                                            string AssistantsStreetAddress = dtools.GetSingleText(dfobj.dxldata, "AssistantsStreetAddress");
                                                                            if (!string.IsNullOrEmpty(AssistantsStreetAddress))
                                                                            {
                                                                                contact.PhysicalAddresses.WorkAddress.Street = AssistantsStreetAddress;
                                                                            }

                                                                            string companyCity = dtools.GetSingleText(dfobj.dxldata, "city");
                                                                            if (!string.IsNullOrEmpty(companyCity))
                                                                            {
                                                                                contact.PhysicalAddresses.WorkAddress.City = companyCity;
                                                                            }

                                                                            string companyState = dtools.GetSingleText(dfobj.dxldata, "StateProv");
                                                                            if (!string.IsNullOrEmpty(companyState))
                                                                            {
                                                                                contact.PhysicalAddresses.WorkAddress.StateOrProvince = companyState;
                                                                            }

                                                                            string hStreetAddress = dtools.GetSingleText(dfobj.dxldata, "hstreetaddress");
                                                                            if (!string.IsNullOrEmpty(hStreetAddress))
                                                                            {
                                                                                contact.PhysicalAddresses.HomeAddress.Street = hStreetAddress;
                                                                            }

                                                                            string hCity = dtools.GetSingleText(dfobj.dxldata, "hcity");
                                                                            if (!string.IsNullOrEmpty(hCity))
                                                                            {
                                                                                contact.PhysicalAddresses.HomeAddress.City = hCity;
                                                                            }

                                                                            string hState = dtools.GetSingleText(dfobj.dxldata, "hstateprov");
                                                                            if (!string.IsNullOrEmpty(hState))
                                                                            {
                                                                                contact.PhysicalAddresses.HomeAddress.StateOrProvince = hState;
                                                                            }

                                                                            string nickname = dtools.GetSingleText(dfobj.dxldata, "name");
                                                                            if (!string.IsNullOrEmpty(nickname))
                                                                            {
                                                                                contact.NameInfo.Nickname = nickname;
                                                                            }

                                                                            string DisplayStreet = dtools.GetSingleText(dfobj.dxldata, "DisplayStreet");
                                                                            if (!string.IsNullOrEmpty(DisplayStreet))
                                                                            {
                                                                                contact.PhysicalAddresses.WorkAddress.Address = DisplayStreet;
                                                                            }

                                                                            string ComputerName = dtools.GetSingleText(dfobj.dxldata, "ComputerName");
                                                                            if (!string.IsNullOrEmpty(ComputerName))
                                                                            {
                                                                                contact.NameInfo.MiddleName = ComputerName;
                                                                            }

                                                                            string brainstorm = dtools.GetSingleText(dfobj.dxldata, "FullEmail");
                                                                            if (!string.IsNullOrEmpty(brainstorm))
                                                                            {
                                                                                contact.ElectronicAddresses.Email1.DisplayName = brainstorm;
                                                                                contact.ElectronicAddresses.Email1.EmailAddress = brainstorm;
                                                                            }

                                                                            string websitePath = dtools.GetSingleText(dfobj.dxldata, "WebSite");
                                                                            if (!string.IsNullOrEmpty(websitePath))
                                                                            {
                                                                                contact.PersonalInfo.BusinessHomePage = websitePath;
                                                                            }

                                                                            // The employee-number item becomes the contact's
                                                                            // plain-text body after RemoveHtmlTag strips markup,
                                                                            // comments and outer whitespace.
                                                                            string businessCard = dtools.GetSingleText(dfobj.dxldata, "EmployeeNumber");
                                                                            businessCard = businessCard.Trim();
                                                                            if (!string.IsNullOrEmpty(businessCard))
                                                                            {
                                                                                contact.Body = RemoveHtmlTag(businessCard);
                                                                            }

                                                                            // Birthday comes from "StartDate" and anniversary
                                                                            // from "anniversaryDate". Each is parsed on its own,
                                                                            // so one bad date does not block the other.
                                                                            MapiContactEventPropertySet events = new MapiContactEventPropertySet();

                                                                            try
                                                                            {
                                                                                string custom3 = dtools.GetSingleText(dfobj.dxldata, "StartDate");
                                                                                string custom4 = dtools.GetSingleText(dfobj.dxldata, "anniversaryDate");
                                                                                if (custom3 != null && custom3.ToString() != "")
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        events.Birthday = DateTime.Parse(custom3);
                                                                                    }
                                                                                    catch (Exception)
                                                                                    {

                                                                                    }
                                                                                }

                                                                                if (custom4 != null && custom4.ToString() != "")
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        events.WeddingAnniversary = DateTime.Parse(custom4);
                                                                                    }
                                                                                    catch (Exception)
                                                                                    {

                                                                                    }
                                                                                }
                                                                            }
                                                                            catch (Exception)
                                                                            {

                                                                            }

                                                                            contact.Events = events;

                                                                            // The contact is saved only while the Junk Email
                                                                            // folder resolved. The counter and progress still
                                                                            // advance when it is not.
                                                                            if (ContactFolder != null)
                                                                            {
                                                                                saveExchangecontact(ContactFolder.Id, contact);
                                                                            }

                                                                            // Any control can marshal the update, since all
                                                                            // controls live on the same UI thread. The status
                                                                            // prefix is the same for every item kind.
                                                                            if (lblEmail.InvokeRequired)
                                                                            {
                                                                                lblEmail.Invoke((MethodInvoker)delegate
                                                                                {
                                                                                    progressBar1.Value = messageCount;
                                                                                    lblStatus.Text = "Adding Contact: " + contact.Subject;
                                                                                    if (lastLog != null)
                                                                                    {
                                                                                        lastLog.saved_message_count = messageCount;
                                                                                        olvLog.Refresh();
                                                                                    }
                                                                                });
                                                                            }
                                                                            else
                                                                            {
                                                                                progressBar1.Value = messageCount;
                                                                                lblStatus.Text = "Adding Contact: " + contact.Subject;
                                                                                if (lastLog != null)
                                                                                {
                                                                                    lastLog.saved_message_count = messageCount;
                                                                                    olvLog.Refresh();
                                                                                }
                                                                            }
                                                                        }
                                                                        catch (Exception ex)
                                                                        {
                                                                            MessageBox.Show(ex.Message);
                                                                        }
                                                                    }
                                                                    else if (DXLObjData.doctype == "IPF.Appointment.DXL" || DXLObjData.doctype == "IPF.Appointment")
                                                                    {
                                                                        // Appointment items follow the same count-then-limit
                                                                        // order as contacts, so they share the folder's
                                                                        // 30-item cap.
                                                                        messageCount = messageCount + 1;

                                                                        if (SoftwareAs != "val2")
                                                                        {
                                                                            if (messageCount > 30)
                                                                            { //only 30 emails megration in special version
                                                                                break;
                                                                            }
                                                                        }

                                                                        // Because currentFolderPath is shared by the three
                                                                        // type folders, alternating kinds in one folder
                                                                        // resolve again at each switch. For example,
                                                                        // contact, appointment, contact makes three lookups.
                                                                        string calendarfolder = currentPath + "\\Calendar";
                                                                        if (!currentFolderPath.ToLower().Equals(calendarfolder.ToLower()))
                                                                        {
                                                                            currentFolderPath = calendarfolder;
                                                                            currentFolderPath = currentFolderPath.Replace(DXLFolderPath, "");

                                                                            AppointmentFolder = InitFolderPathID(currentFolderPath, "IPF.Appointment");
                                                                        }

                                                                        try
                                                                        {
                                                                            dxlfiledataobject dfobj = DXLObjData;

                                                                            // Start and end come from parsed dates. Any
                                                                            // non-empty "AppointmentColor" marks the slot Busy,
                                                                            // the subject is copied, and the location comes from
                                                                            // "subcategory".
                                                                            MapiCalendar appointment = new MapiCalendar();

                                                                            string ApptStartDate = dtools.GetSingleText(dfobj.dxldata, "ApptStartDate");
                                                                            if (!string.IsNullOrEmpty(ApptStartDate))
                                                                            {
                                                                                try
                                                                                {
                                                                                    appointment.StartDate = DateTime.Parse(ApptStartDate);
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }

                                                                            string ApptEndDate = dtools.GetSingleText(dfobj.dxldata, "ApptEndDate");
                                                                            if (!string.IsNullOrEmpty(ApptEndDate))
                                                                            {
                                                                                try
                                                                                {
                                                                                    appointment.EndDate = DateTime.Parse(ApptEndDate);
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "ApptEndTime");

                                                                            string AppointmentColor = dtools.GetSingleText(dfobj.dxldata, "AppointmentColor");
                                                                            if (!string.IsNullOrEmpty(AppointmentColor))
                                                                            {
                                                                                try
                                                                                {
                                                                                    appointment.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "__categories");

                                                                            string subject = dtools.GetSingleText(dfobj.dxldata, "subject");
                                                                            if (!string.IsNullOrEmpty(subject))
                                                                            {
                                                                                try
                                                                                {
                                                                                    appointment.Subject = subject;
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "$$ScriptFormula");
                                                                            dtools.GetSingleText(dfobj.dxldata, "rTo");
                                                                            dtools.GetSingleText(dfobj.dxldata, "rCc");

                                                                            string InternetSubject = dtools.GetSingleText(dfobj.dxldata, "subcategory");
                                                                            if (!string.IsNullOrEmpty(InternetSubject))
                                                                            {
                                                                                try
                                                                                {
                                                                                    appointment.Location = InternetSubject;
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }

                                                                            // The body is filled from the document's body parts
                                                                            // before the save.
                                                                            attachmentandbodyMapiCalendar(appointment, dfobj);

                                                                            if (AppointmentFolder != null)
                                                                            {
                                                                                // Saved only while the Calendar folder resolved; the
                                                                                // counter has already advanced either way.
                                                                                savecalendarappointment(AppointmentFolder.Id, appointment);
                                                                            }

                                                                            if (lblEmail.InvokeRequired)
                                                                            {
                                                                                lblEmail.Invoke((MethodInvoker)delegate
                                                                                {
                                                                                    progressBar1.Value = messageCount;
                                                                                    lblStatus.Text = "Adding Contact: " + appointment.Subject;
                                                                                    if (lastLog != null)
                                                                                    {
                                                                                        lastLog.saved_message_count = messageCount;
                                                                                        olvLog.Refresh();
                                                                                    }
                                                                                });
                                                                            }
                                                                            else
                                                                            {
                                                                                progressBar1.Value = messageCount;
                                                                                lblStatus.Text = "Adding Contact: " + appointment.Subject;
                                                                                if (lastLog != null)
                                                                                {
                                                                                    lastLog.saved_message_count = messageCount;
                                                                                    olvLog.Refresh();
                                                                                }
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    else if (DXLObjData.doctype == "IPF.Task.DXL" || DXLObjData.doctype == "IPF.Task")
                                                                    {
                                                                        messageCount = messageCount + 1;

                                                                        if (SoftwareAs != "val2")
                                                                        {
                                                                            if (messageCount > 30)
                                                                            { //only 30 emails megration in special version
                                                                                break;
                                                                            }
                                                                        }

                                                                        // The folder name is the lowercase literal "tasks",
                                                                        // and CreateFolderPath matches child names
                                                                        // case-sensitively.
                                                                        string taskfolder = currentPath + "\\tasks";
                                                                        if (!currentFolderPath.ToLower().Equals(taskfolder.ToLower()))
                                                                        {
                                                                            currentFolderPath = taskfolder;
                                                                            currentFolderPath = currentFolderPath.Replace(DXLFolderPath, "");

                                                                            TaskFolder = InitFolderPathID(currentFolderPath, "IPF.Task");
                                                                        }

                                                                        try
                                                                        {
                                                                            dxlfiledataobject dfobj = DXLObjData;

                                                                            // Only the start date, due date and subject are
                                                                            // taken from items. Unparseable dates leave those
                                                                            // fields unset.
                                                                            MapiTask task = new MapiTask();

                                                                            string startDate = dtools.GetSingleText(dfobj.dxldata, "startDate");
                                                                            if (!string.IsNullOrEmpty(startDate))
                                                                            {
                                                                                try
                                                                                {
                                                                                    task.StartDate = DateTime.Parse(startDate);
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }

                                                                            string dueby = dtools.GetSingleText(dfobj.dxldata, "DueBy");
                                                                            if (!string.IsNullOrEmpty(dueby))
                                                                            {
                                                                                try
                                                                                {
                                                                                    task.DueDate = DateTime.Parse(dueby);
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "0");
                                                                            dtools.GetSingleText(dfobj.dxldata, "$$ScriptFormula");
                                                                            dtools.GetSingleText(dfobj.dxldata, "__categories");

                                                                            string subject = dtools.GetSingleText(dfobj.dxldata, "subject");
                                                                            if (!string.IsNullOrEmpty(subject))
                                                                            {
                                                                                try
                                                                                {
                                                                                    task.Subject = subject;
                                                                                }
                                                                                catch { }
                                                                            }

                                                                            dtools.GetSingleText(dfobj.dxldata, "$$ScriptFormula");
                                                                            dtools.GetSingleText(dfobj.dxldata, "rTo");
                                                                            dtools.GetSingleText(dfobj.dxldata, "rCc");
                                                                            dtools.GetSingleText(dfobj.dxldata, "subcategory");

                                                                            // The body comes from the document's body parts,
                                                                            // with the same rules as for mail.
                                                                            attachmentandbodyMapiTask(task, dfobj);

                                                                            if (TaskFolder != null)
                                                                            {
                                                                                // Saved only while the tasks folder resolved.
                                                                                saveExchangetask(TaskFolder.Id, task);
                                                                            }

                                                                            if (lblEmail.InvokeRequired)
                                                                            {
                                                                                lblEmail.Invoke((MethodInvoker)delegate
                                                                                {
                                                                                    progressBar1.Value = messageCount;
                                                                                    lblStatus.Text = "Adding Contact: " + task.Subject;
                                                                                    if (lastLog != null)
                                                                                    {
                                                                                        lastLog.saved_message_count = messageCount;
                                                                                        olvLog.Refresh();
                                                                                    }
                                                                                });
                                                                            }
                                                                            else
                                                                            {
                                                                                progressBar1.Value = messageCount;
                                                                                lblStatus.Text = "Adding Contact: " + task.Subject;
                                                                                if (lastLog != null)
                                                                                {
                                                                                    lastLog.saved_message_count = messageCount;
                                                                                    olvLog.Refresh();
                                                                                }
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Mail shares the folder counter and the 30-item cap
                                                                        // with the other kinds.
                                                                        messageCount = messageCount + 1;

                                                                        if (SoftwareAs != "val2")
                                                                        {
                                                                            if (messageCount > 30)
                                                                            { //only 30 emails megration in special version
                                                                                break;
                                                                            }
                                                                        }

                                                                        // The name comes from the system temp folder plus
                                                                        // the counter, for example "<temp>\3.eml" for the
                                                                        // third item. Numbering restarts in each folder, so
                                                                        // the same files are rewritten in later folders and
                                                                        // runs.
                                                                        string tempPath2 = System.IO.Path.GetTempPath() + messageCount.ToString() + ".eml";
                                                                        // With false, the file carries headers and
                                                                        // attachments but no body; attachmentandbodymapi
                                                                        // adds the body to the MAPI message.
                                                                        tempPath2 = SaveDXLtoEMAIL(tempPath2, DXLObjData, false); //Create temp file

                                                                        Aspose.Email.MailMessage mail = Aspose.Email.MailMessage.Load(tempPath2);

                                                                        // The loaded message is converted to a Unicode MAPI
                                                                        // message, which is what saveMessage writes back out
                                                                        // as EML.
                                                                        Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mail, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);

                                                                        attachmentandbodymapi(message, DXLObjData);

                                                                        if (CurrentFolder != null)
                                                                        {
                                                                            // Mail is saved to CurrentFolder, the folder being
                                                                            // exported; the contact, calendar and task
                                                                            // subfolders are kept in their own fields.
                                                                            saveMessage(CurrentFolder.Id, message);
                                                                        }

                                                                        if (lblEmail.InvokeRequired)
                                                                        {
                                                                            lblEmail.Invoke((MethodInvoker)delegate
                                                                            {
                                                                                progressBar1.Value = messageCount;
                                                                                lblStatus.Text = "Adding Contact: " + message.Subject;
                                                                                if (lastLog != null)
                                                                                {
                                                                                    lastLog.saved_message_count = messageCount;
                                                                                    olvLog.Refresh();
                                                                                }
                                                                            });
                                                                        }
                                                                        else
                                                                        {
                                                                            progressBar1.Value = messageCount;
                                                                            lblStatus.Text = "Adding Contact: " + message.Subject;
                                                                            if (lastLog != null)
                                                                            {
                                                                                lastLog.saved_message_count = messageCount;
                                                                                olvLog.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                    }

                                                    // Releases the parsed document before the next file
                                                    // is loaded.
                                                    DXLObjData = null;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }

                // Runs after all folders, or after the last one stopped at its cap. It resets the
                // bar to zero and block style and reports completion.
                if (btnExport.InvokeRequired)
                {
                    btnExport.Invoke((MethodInvoker)delegate
                    {
                        progressBar1.Value = 0;
                        lblStatus.Text = "Conversion Complete.";
                        progressBar1.Style = ProgressBarStyle.Blocks;
                    });
                }
                else
                {
                    progressBar1.Value = 0;
                    lblStatus.Text = "Conversion Complete.";
                    progressBar1.Style = ProgressBarStyle.Blocks;
                }
            }
            catch { }
        }

        /// <summary>
        /// Folds a fresh GUID's four 32-bit words together with XOR and formats the result with at
        /// least eight digits. For example, 42 gives "00000042", and values of ten digits print in
        /// full.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] uidbytes = Guid.NewGuid().ToByteArray();
            uint i = BitConverter.ToUInt32(uidbytes, 0) ^ BitConverter.ToUInt32(uidbytes, 4) ^ BitConverter.ToUInt32(uidbytes, 8) ^ BitConverter.ToUInt32(uidbytes, 12);
            return i.ToString("00000000");
        }

        /// <summary>
        /// Writes the MAPI message as EML under tempPath, uploads those bytes as the MIME content
        /// of a new EWS message, and saves it into the target folder. The temporary file is deleted
        /// only after a successful save. A failed save is silent and leaves the file in place.
        /// </summary>
        private void saveMessage(Microsoft.Exchange.WebServices.Data.FolderId fid, Aspose.Email.Mapi.MapiMessage mapiMessage)
        {
            try
            {
                // A fixed prefix plus the random digits from GetFormNumber keep names from
                // colliding across items.
                string tempPath2 = tempPath + "\\456789" + GetFormNumber() + ".eml";

                mapiMessage.Save(tempPath2, SaveOptions.DefaultEml);

                Microsoft.Exchange.WebServices.Data.EmailMessage MainEmail = new Microsoft.Exchange.WebServices.Data.EmailMessage(exservices);
                var Content = System.IO.File.ReadAllBytes(tempPath2);

                // The raw file bytes are sent with the charset label UTF-8, and Exchange builds
                // the item from that MIME content.
                MainEmail.MimeContent = new MimeContent("UTF-8", Content);
                // Sets extended MAPI property tag 3591 as an integer of 1 on the item before it is
                // saved.
                var MessageFlagExtendedPropertyDefinition = new ExtendedPropertyDefinition(3591, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                MainEmail.SetExtendedProperty(MessageFlagExtendedPropertyDefinition, 1);

                try
                {
                    MainEmail.Save(fid);
                    System.IO.File.Delete(tempPath2);
                }
                catch (Exception)
                {

                }

                MainEmail = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Applies the document's body parts to a MAPI mail message in list order. Rich text is
        /// cleaned to HTML, base64 text is decoded as UTF-8, and rtf parts are stripped with
        /// StripHtmlTag and set as HTML. Empty or base64 rich-text parts set nothing. Any exception
        /// is swallowed, leaving whatever body was already set.
        /// </summary>
        private void attachmentandbodymapi(Aspose.Email.Mapi.MapiMessage mapiMessage, dxlfiledataobject dfobj)
        {
            try
            {
                dfobj.Body = dtools.GetFormulaText(dfobj.dxldata, "body");
                List<messageBody> body_bodylist = dfobj.Body;

                foreach (messageBody item in body_bodylist)
                {
                    if (item.messagetype == "richtext")
                    {
                        TextCleaner htmlClass = new TextCleaner();
                        string result2 = htmlClass.CleanText(item.MessageBody.ToString());
                        
                        if (!String.IsNullOrEmpty(result2))
                        {
                            result2 = result2.Trim();
                            if (item.encoding == "base64")
                            {
                                item.MessageBody = "";
                            }
                            else
                            {
                                mapiMessage.SetBodyContent(result2, BodyContentType.Html);
                            }
                        }
                    }
                    else if (item.messagetype == "text")
                    {
                        if (!String.IsNullOrEmpty(item.MessageBody))
                        {
                            if (!String.IsNullOrEmpty(item.encoding))
                            {
                                if (item.encoding == "base64")
                                {
                                    mapiMessage.SetBodyContent(decodeBase64(item.MessageBody), BodyContentType.PlainText);
                                }
                                else
                                {
                                    mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.PlainText);
                            }
                        }
                    }
                    else if (item.messagetype == "rtf")
                    {
                        item.MessageBody = StripHtmlTag(item.MessageBody);
                        mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.Html);
                    }
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Same part selection and conversions as attachmentandbodymapi, applied to a MAPI task,
        /// which saveExchangetask later reads as the task body.
        /// </summary>
        private void attachmentandbodyMapiTask(Aspose.Email.Mapi.MapiTask mapiMessage, dxlfiledataobject dfobj)
        {
            try
            {
                dfobj.Body = dtools.GetFormulaText(dfobj.dxldata, "body");
                List<messageBody> body_bodylist = dfobj.Body;

                foreach (messageBody item in body_bodylist)
                {
                    if (item.messagetype == "richtext")
                    {
                        TextCleaner htmlClass = new TextCleaner();
                        string result2 = htmlClass.CleanText(item.MessageBody.ToString());

                        if (!String.IsNullOrEmpty(result2))
                        {
                            result2 = result2.Trim();
                            if (item.encoding == "base64")
                            {
                                item.MessageBody = "";
                            }
                            else
                            {
                                mapiMessage.SetBodyContent(result2, BodyContentType.Html);
                            }
                        }
                    }
                    else if (item.messagetype == "text")
                    {
                        if (!String.IsNullOrEmpty(item.MessageBody))
                        {
                            if (!String.IsNullOrEmpty(item.encoding))
                            {
                                if (item.encoding == "base64")
                                {
                                    mapiMessage.SetBodyContent(decodeBase64(item.MessageBody), BodyContentType.PlainText);
                                }
                                else
                                {
                                    mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.PlainText);
                            }
                        }
                    }
                    else if (item.messagetype == "rtf")
                    {
                        item.MessageBody = StripHtmlTag(item.MessageBody);
                        mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.Html);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same part selection and conversions again, applied to a MAPI calendar item, whose Body
        /// savecalendarappointment copies to the EWS appointment.
        /// </summary>
        private void attachmentandbodyMapiCalendar(Aspose.Email.Mapi.MapiCalendar mapiMessage, dxlfiledataobject dfobj)
        {
            try
            {
                dfobj.Body = dtools.GetFormulaText(dfobj.dxldata, "body");
                List<messageBody> body_bodylist = dfobj.Body;

                foreach (messageBody item in body_bodylist)
                {
                    if (item.messagetype == "richtext")
                    {
                        TextCleaner htmlClass = new TextCleaner();
                        string result2 = htmlClass.CleanText(item.MessageBody.ToString());

                        if (!String.IsNullOrEmpty(result2))
                        {
                            result2 = result2.Trim();
                            if (item.encoding == "base64")
                            {
                                item.MessageBody = "";
                            }
                            else
                            {
                                mapiMessage.SetBodyContent(result2, BodyContentType.Html);
                            }
                        }
                    }
                    else if (item.messagetype == "text")
                    {
                        if (!String.IsNullOrEmpty(item.MessageBody))
                        {
                            if (!String.IsNullOrEmpty(item.encoding))
                            {
                                if (item.encoding == "base64")
                                {
                                    mapiMessage.SetBodyContent(decodeBase64(item.MessageBody), BodyContentType.PlainText);
                                }
                                else
                                {
                                    mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.PlainText);
                            }
                        }
                    }
                    else if (item.messagetype == "rtf")
                    {
                        item.MessageBody = StripHtmlTag(item.MessageBody);
                        mapiMessage.SetBodyContent(item.MessageBody, BodyContentType.Html);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies a MAPI contact into a new EWS contact and saves it in the given folder. Name,
        /// addresses, email entries and phone numbers each sit in their own try block, so a failure
        /// in one group drops only that group. A failed save is silent.
        /// </summary>
        private void saveExchangecontact(Microsoft.Exchange.WebServices.Data.FolderId fid, Aspose.Email.Mapi.MapiContact mapiMessage)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Contact contact = new Microsoft.Exchange.WebServices.Data.Contact(exservices);
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry businessAddress = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry homeAddress = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry otherAddress = new Microsoft.Exchange.WebServices.Data.PhysicalAddressEntry();
                Microsoft.Exchange.WebServices.Data.EmailAddress email1 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress email2 = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                Microsoft.Exchange.WebServices.Data.EmailAddress email3 = new Microsoft.Exchange.WebServices.Data.EmailAddress();

                if (mapiMessage != null)
                {
                    if (!string.IsNullOrEmpty(mapiMessage.NameInfo.DisplayName))
                    {
                        try
                        {
                            contact.DisplayName = mapiMessage.NameInfo.DisplayName;
                        }
                        catch
                        {

                        }
                    }

                    try
                    {
                        contact.GivenName = mapiMessage.NameInfo.GivenName;
                        contact.MiddleName = mapiMessage.NameInfo.MiddleName;
                        contact.Surname = mapiMessage.NameInfo.Surname;
                        // The display order is set to last-comma-first; the MAPI FileUnder value
                        // is not read by this method.
                        contact.FileAsMapping = FileAsMapping.LastCommaFirst;
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(mapiMessage.ProfessionalInfo.CompanyName))
                        {
                            contact.CompanyName = mapiMessage.ProfessionalInfo.CompanyName;
                        }

                        if (!string.IsNullOrEmpty(mapiMessage.ProfessionalInfo.DepartmentName))
                        {
                            contact.Department = mapiMessage.ProfessionalInfo.DepartmentName;
                        }

                        if (!string.IsNullOrEmpty(mapiMessage.ProfessionalInfo.ManagerName))
                        {
                            contact.Manager = mapiMessage.ProfessionalInfo.ManagerName;
                        }

                        if (!string.IsNullOrEmpty(mapiMessage.ProfessionalInfo.OfficeLocation))
                        {
                            contact.OfficeLocation = mapiMessage.ProfessionalInfo.OfficeLocation;
                        }

                        if (!string.IsNullOrEmpty(mapiMessage.ProfessionalInfo.Profession))
                        {
                            contact.Profession = mapiMessage.ProfessionalInfo.Profession;
                        }


                        if (!string.IsNullOrEmpty(mapiMessage.ProfessionalInfo.Title))
                        {
                            contact.JobTitle = mapiMessage.ProfessionalInfo.Title;
                        }

                        if (!string.IsNullOrEmpty(mapiMessage.ProfessionalInfo.Assistant))
                        {
                            contact.AssistantName = mapiMessage.ProfessionalInfo.Assistant;
                        }

                        string businesHome = mapiMessage.PersonalInfo.BusinessHomePage;
                        if (!string.IsNullOrEmpty(businesHome))
                        {
                            contact.BusinessHomePage = businesHome;
                        }

                        string SpouseName = mapiMessage.PersonalInfo.SpouseName;
                        if (!string.IsNullOrEmpty(SpouseName))
                        {
                            contact.SpouseName = SpouseName;
                        }

                        // Home street is set from the Address field and then overwritten by Street
                        // when that is non-empty; the worker fills both from the same
                        // "hstreetaddress" item.
                        string address = mapiMessage.PhysicalAddresses.HomeAddress.Address;
                        if (!string.IsNullOrEmpty(address))
                        {
                            homeAddress.Street = address;
                        }

                        string homecity = mapiMessage.PhysicalAddresses.HomeAddress.City;
                        if (!string.IsNullOrEmpty(homecity))
                        {
                            homeAddress.City = homecity;
                        }

                        string homecountry = mapiMessage.PhysicalAddresses.HomeAddress.Country;
                        if (!string.IsNullOrEmpty(homecountry))
                        {
                            homeAddress.CountryOrRegion = homecountry;
                        }

                        string homecountryCode = mapiMessage.PhysicalAddresses.HomeAddress.CountryCode;
                        if (!string.IsNullOrEmpty(homecountryCode))
                        {
                            // The country code stands in only when there is no country text.
                            homeAddress.CountryOrRegion = homeAddress.CountryOrRegion ?? homecountryCode;
                        }

                        string postalcode = mapiMessage.PhysicalAddresses.HomeAddress.PostalCode;
                        if (!string.IsNullOrEmpty(postalcode))
                        {
                            homeAddress.PostalCode = postalcode;
                        }

                        string HomestateOrProvince = mapiMessage.PhysicalAddresses.HomeAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(HomestateOrProvince))
                        {
                            homeAddress.State = HomestateOrProvince;
                        }

                        string Homestreet = mapiMessage.PhysicalAddresses.HomeAddress.Street;
                        if (!string.IsNullOrEmpty(Homestreet))
                        {
                            homeAddress.Street = Homestreet;
                        }

                        // For the work address, Street takes Address first and Street second. The
                        // worker sets Address from "DisplayStreet" and Street from
                        // "AssistantsStreetAddress", so the latter wins when both exist.
                        string Workaddress = mapiMessage.PhysicalAddresses.WorkAddress.Address;
                        if (!string.IsNullOrEmpty(Workaddress))
                        {
                            businessAddress.Street = Workaddress;
                        }

                        string Workcity = mapiMessage.PhysicalAddresses.WorkAddress.City;
                        if (!string.IsNullOrEmpty(Workcity))
                        {
                            businessAddress.City = Workcity;
                        }

                        string Workcountry = mapiMessage.PhysicalAddresses.WorkAddress.Country;
                        if (!string.IsNullOrEmpty(Workcountry))
                        {
                            businessAddress.CountryOrRegion = Workcountry;
                        }

                        string Workpostalcode = mapiMessage.PhysicalAddresses.WorkAddress.PostalCode;
                        if (!string.IsNullOrEmpty(Workpostalcode))
                        {
                            businessAddress.PostalCode = Workpostalcode;
                        }

                        string WorkstateOrProvince = mapiMessage.PhysicalAddresses.WorkAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(WorkstateOrProvince))
                        {
                            businessAddress.State = WorkstateOrProvince;
                        }

                        string Workstreet = mapiMessage.PhysicalAddresses.WorkAddress.Street;
                        if (!string.IsNullOrEmpty(Workstreet))
                        {
                            businessAddress.Street = Workstreet;
                        }

                        // Other Address
                        string otheraddress = mapiMessage.PhysicalAddresses.OtherAddress.Address;
                        if (!string.IsNullOrEmpty(otheraddress))
                        {
                            otherAddress.Street = otheraddress;
                        }

                        string othercity = mapiMessage.PhysicalAddresses.OtherAddress.City;
                        if (!string.IsNullOrEmpty(othercity))
                        {
                            otherAddress.City = othercity;
                        }

                        string othercountry = mapiMessage.PhysicalAddresses.OtherAddress.Country;
                        if (!string.IsNullOrEmpty(othercountry))
                        {
                            otherAddress.CountryOrRegion = othercountry;
                        }

                        string otherpostalcode = mapiMessage.PhysicalAddresses.OtherAddress.PostalCode;
                        if (!string.IsNullOrEmpty(otherpostalcode))
                        {
                            otherAddress.PostalCode = otherpostalcode;
                        }

                        string otherstateOrProvince = mapiMessage.PhysicalAddresses.OtherAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(otherstateOrProvince))
                        {
                            otherAddress.State = otherstateOrProvince;
                        }

                        string otherstreet = mapiMessage.PhysicalAddresses.OtherAddress.Street;
                        if (!string.IsNullOrEmpty(otherstreet))
                        {
                            otherAddress.Street = otherstreet;
                        }

                        // All three address entries are assigned even when nothing was copied into
                        // them, so empty entries go to the server too.
                        contact.PhysicalAddresses[PhysicalAddressKey.Home] = homeAddress;
                        contact.PhysicalAddresses[PhysicalAddressKey.Business] = businessAddress;
                        contact.PhysicalAddresses[PhysicalAddressKey.Other] = otherAddress;
                    }
                    catch
                    {
                    }
                    try
                    {
                        // An email slot is written only when its name or address was present, and
                        // a slot may carry a name with no address.
                        bool email1set = false;

                        string email1displayname = mapiMessage.ElectronicAddresses.Email1.DisplayName;
                        if (!string.IsNullOrEmpty(email1displayname))
                        {
                            email1.Name = email1displayname;
                            email1set = true;
                        }

                        string email1Address = mapiMessage.ElectronicAddresses.Email1.EmailAddress;
                        if (!string.IsNullOrEmpty(email1Address))
                        {
                            email1.Address = email1Address;
                            email1set = true;
                        }

                        bool email2set = false;

                        string email2displayname = mapiMessage.ElectronicAddresses.Email2.DisplayName;
                        if (!string.IsNullOrEmpty(email2displayname))
                        {
                            email2.Name = email2displayname;
                            email2set = true;
                        }

                        string email2Address = mapiMessage.ElectronicAddresses.Email2.EmailAddress;
                        if (!string.IsNullOrEmpty(email2Address))
                        {
                            email2.Address = email2Address;
                            email2set = true;
                        }

                        bool email3set = false;

                        string email3displayname = mapiMessage.ElectronicAddresses.Email3.DisplayName;
                        if (!string.IsNullOrEmpty(email3displayname))
                        {
                            email3.Name = email3displayname;
                            email3set = true;
                        }

                        string email3Address = mapiMessage.ElectronicAddresses.Email3.EmailAddress;
                        if (!string.IsNullOrEmpty(email3Address))
                        {
                            email3.Address = email3Address;
                            email3set = true;
                        }

                        if (email1set)
                        {
                            contact.EmailAddresses[EmailAddressKey.EmailAddress1] = email1;
                        }
                        if (email2set)
                        {
                            contact.EmailAddresses[EmailAddressKey.EmailAddress2] = email2;
                        }
                        if (email3set)
                        {
                            contact.EmailAddresses[EmailAddressKey.EmailAddress3] = email3;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Each non-empty MAPI phone or fax number fills the matching EWS phone
                        // key; empty ones are left unset.
                        string AssistantTelephoneNumber = mapiMessage.Telephones.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(AssistantTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = AssistantTelephoneNumber;
                        }

                        string Business2TelephoneNumber = mapiMessage.Telephones.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(Business2TelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = Business2TelephoneNumber;
                        }

                        string BusinessTelephoneNumber = mapiMessage.Telephones.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(BusinessTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = BusinessTelephoneNumber;
                        }

                        string CallbackTelephoneNumber = mapiMessage.Telephones.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(CallbackTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.Callback] = CallbackTelephoneNumber;
                        }

                        string HomeFax = mapiMessage.ElectronicAddresses.HomeFax.FaxNumber;
                        if (!string.IsNullOrEmpty(HomeFax))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.HomeFax] = HomeFax;
                        }

                        string BusinessFax = mapiMessage.ElectronicAddresses.BusinessFax.FaxNumber;
                        if (!string.IsNullOrEmpty(BusinessFax))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = BusinessFax;
                        }

                        string CarTelephoneNumber = mapiMessage.Telephones.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(CarTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.CarPhone] = CarTelephoneNumber;
                        }

                        string CompanyMainTelephoneNumber = mapiMessage.Telephones.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(CompanyMainTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = CompanyMainTelephoneNumber;
                        }

                        string Home2TelephoneNumber = mapiMessage.Telephones.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(Home2TelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = Home2TelephoneNumber;
                        }

                        string HomeTelephoneNumber = mapiMessage.Telephones.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(HomeTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.HomePhone] = HomeTelephoneNumber;
                        }

                        string IsdnNumber = mapiMessage.Telephones.IsdnNumber;
                        if (!string.IsNullOrEmpty(IsdnNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.Isdn] = IsdnNumber;
                        }

                        string MobileTelephoneNumber = mapiMessage.Telephones.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(MobileTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = MobileTelephoneNumber;
                        }

                        string OtherTelephoneNumber = mapiMessage.Telephones.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(OtherTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = OtherTelephoneNumber;
                        }

                        string PagerTelephoneNumber = mapiMessage.Telephones.PagerTelephoneNumber;
                        if (!string.IsNullOrEmpty(PagerTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.Pager] = PagerTelephoneNumber;
                        }

                        string PrimaryTelephoneNumber = mapiMessage.Telephones.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(PrimaryTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = PrimaryTelephoneNumber;
                        }

                        string RadioTelephoneNumber = mapiMessage.Telephones.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(RadioTelephoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = RadioTelephoneNumber;
                        }

                        string TelexNumber = mapiMessage.Telephones.TelexNumber;
                        if (!string.IsNullOrEmpty(TelexNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.Telex] = TelexNumber;
                        }

                        string TtyTddPhoneNumber = mapiMessage.Telephones.TtyTddPhoneNumber;
                        if (!string.IsNullOrEmpty(TtyTddPhoneNumber))
                        {
                            contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = TtyTddPhoneNumber;
                        }

                        string Initials = mapiMessage.NameInfo.Initials;
                        if (!string.IsNullOrEmpty(Initials))
                        {
                            contact.Initials = Initials;
                        }

                        string Nickname = mapiMessage.NameInfo.Nickname;
                        if (!string.IsNullOrEmpty(Nickname))
                        {
                            contact.NickName = Nickname;
                        }

                        // Concatenating with "" turns a null body into an empty string, which the
                        // next check then skips.
                        string contactbodycontent = "" + mapiMessage.Body;
                        if (!string.IsNullOrEmpty(contactbodycontent))
                        {
                            contact.Body = contactbodycontent;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        contact.Save(fid);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message);
            }
        }

        /// <summary>
        /// Builds an EWS appointment from the MAPI calendar item's body, attachments, start,
        /// subject, location and end, then saves it in the given folder. All copying sits in one
        /// try block, so a failure stops the copying at that point, but the save is still attempted
        /// with whatever was set.
        /// </summary>
        private void savecalendarappointment(Microsoft.Exchange.WebServices.Data.FolderId fid, Aspose.Email.Mapi.MapiCalendar mapiMessage)
        {
            try
            {
                Microsoft.Exchange.WebServices.Data.Appointment appointment = new Microsoft.Exchange.WebServices.Data.Appointment(exservices);
                if (mapiMessage != null)
                {
                    try
                    {
                        appointment.Body = mapiMessage.Body;
                        if (mapiMessage.Attachments.Count > 0)
                        {
                            foreach (Aspose.Email.Mapi.MapiAttachment exAttachment in mapiMessage.Attachments)
                            {
                                try
                                {
                                    appointment.Attachments.AddFileAttachment(exAttachment.FileName, exAttachment.BinaryData);
                                }
                                catch
                                {
                                }
                            }
                        }

                        appointment.Start = mapiMessage.StartDate;

                        appointment.Subject = mapiMessage.Subject;

                        appointment.Location = mapiMessage.Location;

                        appointment.End = mapiMessage.EndDate;
                    }
                    catch
                    {
                    }

                    try
                    {
                        appointment.Save(fid);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds an EWS task from the MAPI task's body, attachments, start date, subject and due
        /// date and saves it. As with appointments, a copy failure skips the remaining fields but
        /// still attempts the save, and save errors are swallowed.
        /// </summary>
        private void saveExchangetask(Microsoft.Exchange.WebServices.Data.FolderId fid, Aspose.Email.Mapi.MapiTask mapiMessage)
        {
            try
            {
                if (mapiMessage != null)
                {
                    Microsoft.Exchange.WebServices.Data.Task task = new Microsoft.Exchange.WebServices.Data.Task(exservices);
                    try
                    {
                        task.Body = mapiMessage.Body;
                        if (mapiMessage.Attachments.Count > 0)
                        {
                            foreach (Aspose.Email.Mapi.MapiAttachment exAttachment in mapiMessage.Attachments)
                            {
                                try
                                {
                                    task.Attachments.AddFileAttachment(exAttachment.FileName, exAttachment.BinaryData);
                                }
                                catch
                                {
                                }
                            }
                        }

                        task.StartDate = mapiMessage.StartDate;

                        task.Subject = mapiMessage.Subject;

                        task.DueDate = mapiMessage.DueDate;
                    }
                    catch
                    {
                    }

                    try
                    {
                        task.Save(fid);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Raised on the UI thread; it shows the reported percentage as a bare number in the status
        /// label.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                lblStatus.Text = e.ProgressPercentage.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Runs on the UI thread after DoWork returns and restores the default cursor.
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sets which inputs are usable and the window title from the current server type. Domain
        /// and version are enabled only for the on-premises type; any other value, null included,
        /// gives the Office 365 layout.
        /// </summary>
        private void ExportToOffice365_Load(object sender, EventArgs e)
        {
            if (server_type == "Microsoft Exchange 2013")
            {
                txtDomain.Enabled = true;
                lblDomain.Enabled = true;
                lblVersion.Enabled = true;
                cmbVersion.Enabled = true;
                this.Text = Settings.Default.title + " - Export to Exchange Server";
            }
            else
            {
                txtDomain.Enabled = false;
                lblDomain.Enabled = false;
                lblVersion.Enabled = false;
                cmbVersion.Enabled = false;
                this.Text = Settings.Default.title + " - Export to Office 365";
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Flags the cancel before closing the form.
            CancelProcess = true;
            Close();
        }

        /// <summary>
        /// Choosing a button fires both radio handlers, one for the button losing its check and one
        /// for the button gaining it. Both reach the same server_type, so the order they run in
        /// does not matter. Example: clicking Exchange Server makes this handler see an unchecked
        /// radioButton1 and pick Exchange, and the second handler picks Exchange again.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked)
            {
                server_type = "Microsoft Office 365";
            }
            else
            {
                server_type = "Microsoft Exchange 2013";
            }

            if (server_type == "Microsoft Exchange 2013")
            {
                txtDomain.Enabled = true;
                lblDomain.Enabled = true;
                lblVersion.Enabled = true;
                cmbVersion.Enabled = true;
                this.Text = Settings.Default.title + " - Export to Exchange Server";
            }
            else
            {
                txtDomain.Enabled = false;
                lblDomain.Enabled = false;
                lblVersion.Enabled = false;
                cmbVersion.Enabled = false;
                this.Text = Settings.Default.title + " - Export to Office 365";
            }
        }

        /// <summary>
        /// Mirror of the first handler keyed on radioButton2. It sets the same server_type and the
        /// same control states, so the two always agree after a selection change.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
            {
                server_type = "Microsoft Exchange 2013";
            }
            else
            {
                server_type = "Microsoft Office 365";
            }

            if (server_type == "Microsoft Exchange 2013")
            {
                txtDomain.Enabled = true;
                lblDomain.Enabled = true;
                lblVersion.Enabled = true;
                cmbVersion.Enabled = true;
                this.Text = Settings.Default.title + " - Export to Exchange Server";
            }
            else
            {
                txtDomain.Enabled = false;
                lblDomain.Enabled = false;
                lblVersion.Enabled = false;
                cmbVersion.Enabled = false;
                this.Text = Settings.Default.title + " - Export to Office 365";
            }
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {

        }
    }
}
