/*
 * Windows Forms dialog that exports items into a PST store through Aspose.Email. A start click
 * checks the destination and launches a BackgroundWorker, whose progress and completion handlers
 * update the form on the UI thread. The store is held in the shared pstStore field: CreatePST must
 * open or create it before AddFolder or initFolder walk backslash-separated paths from its root,
 * and ReleaseStore disposes it at the end. getPSTPath builds the store file name from
 * destinationPath and storeName, and adds a time-based suffix when that file already exists.
 * ApplyMessageBodies turns an item's parsed body parts into the body of a MapiTask, using the HTML
 * cleaning and Base64 helpers at the end of the class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TextCleaning;

namespace DXLtoPSTConverter
{
    public partial class ExportOption : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the worker of the latest run and is replaced on each start click that goes ahead,
        /// so IsBusy on it tells whether an export is still running.
        /// </summary>
        private BackgroundWorker exportWorker;
        private BackgroundWorker backupWorker;
        /// <summary>
        /// Shared by CreatePST, AddFolder, initFolder and ReleaseStore. It stays null until
        /// CreatePST runs, and ReleaseStore disposes it without clearing the reference.
        /// </summary>
        private PersonalStorage pstStore;
        private FolderInfo sourceFolderInfo;
        private FolderInfo targetFolderInfo;
        private FolderInfo spareFolderInfo;
        private FolderInfo extraFolderInfo;
        /// <summary>
        /// Built once in the constructor and reused by every ApplyMessageBodies call to parse an
        /// item's raw data into body parts.
        /// </summary>
        private TextCleaner bodyConverter;
        private List<savingLogProgress> savingLogs;
        private savingLogProgress currentSavingLog;
        private IContainer components;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.TextBox destinationTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label destinationLabel;
        private System.Windows.Forms.Button startButton;
        /// <summary>
        /// Only the letter case sets this name apart from startButton, and C# treats the two as
        /// different identifiers.
        /// </summary>
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.RadioButton singleFolderRadio;
        private System.Windows.Forms.RadioButton allFoldersRadio;
        private System.Windows.Forms.RadioButton mailRadio;
        private System.Windows.Forms.RadioButton calendarRadio;
        private System.Windows.Forms.RadioButton contactRadio;
        private System.Windows.Forms.RadioButton taskRadio;
        private System.Windows.Forms.RadioButton noteRadio;
        private System.Windows.Forms.RadioButton journalRadio;
        private System.Windows.Forms.RadioButton dateRangeRadio;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.TableLayoutPanel layoutPanel;
        private System.Windows.Forms.Panel optionsPanel;
        private System.Windows.Forms.CheckBox includeSubfoldersCheck;
        private System.Windows.Forms.Label folderTypeLabel;
        private System.Windows.Forms.ComboBox folderTypeCombo;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.CheckBox overwriteCheck;
        private Welbelix.FastObjectListView folderListView;
        private Welbelix.OLVColumn nameColumn;
        private Welbelix.OLVColumn sizeColumn;
        private Welbelix.OLVColumn pathColumn;
        private System.Windows.Forms.Label waitLabel;
        private MRG.Controls.UI.LoadingCircle LoadingIndicator;
        /// <summary>
        /// Only the letter case sets this apart from statusLabel; OnWorkerProgressChanged writes
        /// the percentage into this one.
        /// </summary>
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.ProgressBar ExportProgressBar;
        private System.Windows.Forms.Label fileCountLabel;
        private System.Windows.Forms.Label DetailLabel;

        #region properties
        /// <summary>
        /// Must be non-empty for OnStartClick to launch a run, and getPSTPath uses it as the
        /// leading part of the store file path.
        /// </summary>
        public string destinationPath { get;set; }
        /// <summary>
        /// OnCancelClick sets this to true just before the form closes, so any code that reads it
        /// afterwards sees the request to stop.
        /// </summary>
        public bool CancelProcess { get; set; }
        public string tempPath { get; set; }
        public string export_mode { get; set; }

        public string SoftwareAs { get; set; }

        public Lisense License { get; set; }

        public Product ProductDetails { get; set; }

        /// <summary>
        /// Base name of the store file, which getPSTPath reads through GetStoreName. If
        /// SetStoreName was never called, the value is null and that part of the path comes out
        /// empty in the concatenation.
        /// </summary>
        string storeName;
        private void SetStoreName(string value)
        {
            storeName = value;
        }

        private string GetStoreName()
        {
            return storeName;
        }

        public List<clsFolderList> FolderList { get; set; }

        public string DXLFolderPath { get; set; }

        public string currentFolderPath { get; set; }

        #endregion

        public ExportOption()
        {
            bodyConverter = new TextCleaner();
            // InitializeComponent builds the controls declared in the fields above.
            InitializeComponent();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // The flag is raised before Close, so it is already true when anything reacts to the
            // form closing.
            CancelProcess = true;
            this.Close();
        }

        #region background worker
        //progress changed
        private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Runs on the thread that started the worker, here the UI thread, so the label can
                // be set directly; a report of 42 shows as the text "42".
                this.StatusLabel.Text = e.ProgressPercentage.ToString();
            }
            catch (Exception ex)
            {
                // Any failure while updating the label is shown to the user instead of escaping
                // the handler.
                MessageBox.Show(ex.Message);
            }
        }

        //work completed
        private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Restores the normal pointer whether the run finished, failed or was cancelled;
                // e.Error and e.Cancelled are not inspected here.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion background worker

        /// <summary>
        /// start export process
        /// </summary>
        private void OnStartClick(object sender, EventArgs e)
        {
            // A null or empty destination stops here with a message titled with the product name,
            // before any worker is made, so ProductDetails must already be set.
            if (string.IsNullOrEmpty(destinationPath))
            {
                MessageBox.Show(StringLookup.Strings.Wy1iNLXR7G(33844), ProductDetails.pd_title);
                return;
            }
            try
            {
                // A click while the last run's worker is still busy starts nothing.
                if (exportWorker != null && exportWorker.IsBusy)
                {
                    return;
                }
                // Otherwise a fresh worker is built and wired up, with progress reporting and
                // cancellation turned on.
                exportWorker = new BackgroundWorker();
                exportWorker.WorkerReportsProgress = true;
                exportWorker.WorkerSupportsCancellation = true;
                exportWorker.RunWorkerCompleted += OnWorkerCompleted;
                exportWorker.ProgressChanged += OnWorkerProgressChanged;
                exportWorker.DoWork += backupWorker_DoWork;

                // A newly built worker is never busy, so this starts it once. DoWork then runs on
                // a thread-pool thread and reports back through the two handlers above.
                if (!exportWorker.IsBusy)
                {
                    exportWorker.RunWorkerAsync();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens or creates the store file at Path and keeps it in pstStore for the folder methods,
        /// so it has to run before AddFolder, initFolder or ReleaseStore.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            // A missing file gets a new Unicode-format store; an existing file is opened instead,
            // so its contents are kept and added to.
            if (!File.Exists(Path))
            {
                pstStore = PersonalStorage.Create(Path, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
            }
            else
            {
                pstStore = PersonalStorage.FromFile(Path, true);
            }

            // Only a non-empty name renames the store and sets up the standard folders; an empty
            // name leaves the opened or new store as it is.
            if (PSTStoreName != "")
            {
                pstStore.Store.ChangeDisplayName(PSTStoreName);

                // The seven folders are created in this order. The first one that throws ends the
                // block silently, and the folders after it are not attempted.
                try
                {
                    // These looked-up names are the same ones AddFolder tests path segments
                    // against when it chooses a folder type.
                    pstStore.CreatePredefinedFolder(StringLookup.Strings.Wy1iNLXR7G(13554), StandardIpmFolder.Appointments);
                    pstStore.CreatePredefinedFolder(StringLookup.Strings.Wy1iNLXR7G(14762), StandardIpmFolder.Contacts);
                    pstStore.CreatePredefinedFolder(StringLookup.Strings.Wy1iNLXR7G(14782), StandardIpmFolder.Journal);
                    pstStore.CreatePredefinedFolder(StringLookup.Strings.Wy1iNLXR7G(14800), StandardIpmFolder.Inbox);
                    pstStore.CreatePredefinedFolder(StringLookup.Strings.Wy1iNLXR7G(14814), StandardIpmFolder.Outbox);
                    pstStore.CreatePredefinedFolder(StringLookup.Strings.Wy1iNLXR7G(14830), StandardIpmFolder.SentItems);
                    pstStore.CreatePredefinedFolder(StringLookup.Strings.Wy1iNLXR7G(14854), StandardIpmFolder.Tasks);
                }
                catch
                {

                }
            }
        }

        public void ReleaseStore()
        {
            try
            {
                // Any exception here is ignored, including the one from a store that was never
                // created, and pstStore keeps pointing to the disposed object.
                pstStore.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Joins destinationPath, a separator string, the store name and an extension string. If
        /// that file exists, a time-based suffix goes before the extension so that a different file
        /// name is returned.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string store_path = destinationPath + StringLookup.Strings.Wy1iNLXR7G(14756) + GetStoreName() + StringLookup.Strings.Wy1iNLXR7G(14976);
            if (File.Exists(store_path))
            {
                string ddd;
                // DateTime.Now.ToString() follows the current culture's format, so the suffix
                // differs between machines; the four replacements strip looked-up strings from it
                // before it goes into the file name.
                ddd = DateTime.Now.ToString();
                ddd = ddd.Replace(StringLookup.Strings.Wy1iNLXR7G(9864), "");
                ddd = ddd.Replace(StringLookup.Strings.Wy1iNLXR7G(14756), "");
                ddd = ddd.Replace(StringLookup.Strings.Wy1iNLXR7G(10406), "");
                ddd = ddd.Replace(StringLookup.Strings.Wy1iNLXR7G(14988), "");

                // Same pattern as above, with the suffix placed between the store name and the
                // extension.
                store_path = destinationPath + StringLookup.Strings.Wy1iNLXR7G(14756) + GetStoreName() + ddd + StringLookup.Strings.Wy1iNLXR7G(14976);
            }

            return store_path;
        }

        /// <summary>
        /// Makes sure each segment of a backslash-separated path exists under the store root.
        /// Missing segments are added with a container class taken from FolderType or, when that is
        /// empty, from the name of the first missing segment.
        /// </summary>
        public string AddFolder(string folderPath, string FolderType)
        {
            // On Windows both separators are the backslash. A leading or doubled separator gives
            // an empty segment, which is matched or added like any other name.
            string[] folders = folderPath.Split('\\', Path.DirectorySeparatorChar);
            // Each branch folds two accepted spellings of a type into one canonical string; a
            // value that matches none of the five pairs passes through unchanged and is used as
            // given.
            if(FolderType == StringLookup.Strings.Wy1iNLXR7G(1848) || FolderType == StringLookup.Strings.Wy1iNLXR7G(14994))
            {
                FolderType = StringLookup.Strings.Wy1iNLXR7G(15014);
            }
            else if (FolderType == StringLookup.Strings.Wy1iNLXR7G(15048) || FolderType == StringLookup.Strings.Wy1iNLXR7G(15068))
            {
                FolderType = StringLookup.Strings.Wy1iNLXR7G(15086);
            }
            else if (FolderType == StringLookup.Strings.Wy1iNLXR7G(2044) || FolderType == StringLookup.Strings.Wy1iNLXR7G(2076))
            {
                FolderType = StringLookup.Strings.Wy1iNLXR7G(15114);
            }
            else if (FolderType == StringLookup.Strings.Wy1iNLXR7G(15134) || FolderType == StringLookup.Strings.Wy1iNLXR7G(15148))
            {
                FolderType = StringLookup.Strings.Wy1iNLXR7G(15160);
            }
            else if(FolderType == StringLookup.Strings.Wy1iNLXR7G(1918) || FolderType == StringLookup.Strings.Wy1iNLXR7G(15192))
            {
                FolderType = StringLookup.Strings.Wy1iNLXR7G(15210);
            }

            // The walk starts at the root, so CreatePST must already have set pstStore; reading
            // RootFolder on a null store throws here, outside the per-segment handling.
            FolderInfo childFolder = pstStore.RootFolder;
            foreach (string folder in folders)
            {
                if (pstStore != null)
                {
                    try
                    {
                        var cfolders = childFolder.EnumerateFolders();
                        bool isAdded = false;
                        // The scan does not stop at a match, so when several children share a
                        // display name the last one enumerated becomes the parent for the next
                        // segment. The comparison is exact and case-sensitive.
                        foreach (var cfolder in cfolders)
                        {
                            if (cfolder.DisplayName == folder)
                            {
                                isAdded = true;
                                childFolder = cfolder;
                            }
                        }
                        if (!isAdded)
                        {
                            // FolderType is chosen only at the first segment that has to be
                            // created, and deeper new segments keep it. For example, with an empty
                            // type and both segments of "X\Y" missing, Y gets the type that the
                            // last branch picked for X.
                            if(FolderType == "")
                            {
                                // These segment names match the ones CreatePST gives its
                                // predefined folders, and they map onto the same canonical strings
                                // as the FolderType folding above. Any other name falls to the
                                // last branch, which picks the same type as this first one.
                                if (folder == StringLookup.Strings.Wy1iNLXR7G(14800))
                                {
                                    FolderType = StringLookup.Strings.Wy1iNLXR7G(15236);
                                }
                                else if(folder == StringLookup.Strings.Wy1iNLXR7G(14762))
                                {
                                    FolderType = StringLookup.Strings.Wy1iNLXR7G(15210);
                                }
                                else if (folder == StringLookup.Strings.Wy1iNLXR7G(13554))
                                {
                                    FolderType = StringLookup.Strings.Wy1iNLXR7G(15014);
                                }
                                else if (folder == StringLookup.Strings.Wy1iNLXR7G(14782))
                                {
                                    FolderType = StringLookup.Strings.Wy1iNLXR7G(15086);
                                }
                                else if (folder == StringLookup.Strings.Wy1iNLXR7G(15134))
                                {
                                    FolderType = StringLookup.Strings.Wy1iNLXR7G(15160);
                                }
                                else if (folder == StringLookup.Strings.Wy1iNLXR7G(15256))
                                {
                                    FolderType = StringLookup.Strings.Wy1iNLXR7G(15114);
                                }
                                else
                                {
                                    FolderType = StringLookup.Strings.Wy1iNLXR7G(15236);
                                }
                            }
                            // The new folder becomes the parent for the next segment, so the
                            // remaining segments are created beneath it.
                            childFolder = childFolder.AddSubFolder(folder, FolderType);
                        }
                    }
                    catch
                    {
                        // A segment that fails ends the walk, so no deeper segment is created
                        // under the wrong parent.
                        break;
                    }
                }
            }
            // The value returned is the root folder's full path, whichever folder the walk ended
            // on.
            return pstStore.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Walks the same kind of path as AddFolder, but adds missing folders without a container
        /// class and returns the deepest folder reached.
        /// </summary>
        public FolderInfo initFolder(string FolderPath)
        {
            FolderInfo childFolder = null;
            try
            {
                string[] folders = FolderPath.Split('\\', Path.DirectorySeparatorChar);
                childFolder = pstStore.RootFolder;
                foreach (string folder in folders)
                {
                    if (pstStore != null)
                    {
                        // A failing segment is skipped and the walk goes on under the same parent;
                        // for "A\B\C" with B failing, C is looked up or added directly under A.
                        try
                        {
                            var cfolders = childFolder.EnumerateFolders();
                            bool isAdded = false;
                            foreach (var cfolder in cfolders)
                            {
                                if (cfolder.DisplayName == folder)
                                {
                                    isAdded = true;
                                    childFolder = cfolder;
                                }
                            }
                            if (!isAdded)
                            {
                                // Unlike AddFolder, no container class is passed here.
                                childFolder = childFolder.AddSubFolder(folder);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            // Null only when the failure came before the root was read, for example with a null
            // FolderPath or store; otherwise this is the last folder reached, which can be the
            // root itself.
            return childFolder;
        }

        #region DXL functions

        /// <summary>
        /// Parses the item's raw data with the shared converter and stores the parts on
        /// dxlcontent.Body. It then sets the task's body from each part in list order, by message
        /// type: cleaned HTML, plain text that may be Base64-decoded, or HTML passed through
        /// CleanHtmlBody.
        /// </summary>
        private void ApplyMessageBodies(MapiTask mapimessage, dxlfiledataobject dxlcontent)
        {
            // Any exception, such as a failed parse or a bad Base64 part, silently ends processing
            // of the remaining parts and leaves the task with whatever body was already set.
            try
            {
                // The parsed list replaces whatever dxlcontent.Body held, so after the call Body
                // reflects this parse.
                dxlcontent.Body = bodyConverter.GOIDg6idLZ(dxlcontent.dxldata, StringLookup.Strings.Wy1iNLXR7G(10304));
                List<messageBody> mssBody = dxlcontent.Body;
                foreach (messageBody body in mssBody)
                {
                    // For this type the text goes through a fresh TextCleaner's CleanText, and an
                    // empty result sets nothing. A part whose encoding equals the lookup in the
                    // next test has its MessageBody cleared instead of being applied.
                    if (body.messagetype == StringLookup.Strings.Wy1iNLXR7G(14214))
                    {
                        TextCleaner hrmlToRtfAfterConvert = new TextCleaner();
                        string bodyRTF = hrmlToRtfAfterConvert.CleanText(body.MessageBody.ToString());

                        if (!string.IsNullOrEmpty(bodyRTF))
                        {
                            bodyRTF = bodyRTF.Trim();
                            if (body.encoding == StringLookup.Strings.Wy1iNLXR7G(14226))
                            {
                                body.MessageBody = "";
                            }
                            else
                            {
                                ((Aspose.Email.Mapi.MapiMessageItemBase)mapimessage).SetBodyContent(bodyRTF, Aspose.Email.Mapi.BodyContentType.Html);
                            }
                        }
                    }
                    else if (body.messagetype == StringLookup.Strings.Wy1iNLXR7G(14238))
                    {
                        //plain
                        if (!string.IsNullOrEmpty(body.MessageBody))
                        {
                            if (!string.IsNullOrEmpty(body.encoding))
                            {
                                // Parts with this encoding are Base64-decoded as UTF-8 first; text
                                // that is not valid Base64 throws, which ends the whole loop
                                // through the outer catch.
                                if (body.encoding == StringLookup.Strings.Wy1iNLXR7G(14270))
                                {
                                    ((Aspose.Email.Mapi.MapiMessageItemBase)mapimessage).SetBodyContent(DecodeBase64Text(body.MessageBody), Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                                else
                                {
                                    ((Aspose.Email.Mapi.MapiMessageItemBase)mapimessage).SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                                }
                            }
                            else
                            {
                                ((Aspose.Email.Mapi.MapiMessageItemBase)mapimessage).SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }
                        }
                    }
                    else if (body.messagetype == StringLookup.Strings.Wy1iNLXR7G(14286))
                    {
                        //strip HTML
                        body.MessageBody = CleanHtmlBody(body.MessageBody);
                        ((Aspose.Email.Mapi.MapiMessageItemBase)mapimessage).SetBodyContent(body.MessageBody, Aspose.Email.Mapi.BodyContentType.Html);
                    }
                }
            }
            catch
            {
            }
        }

        //strip html
        private string CleanBodyText(string toStrip)
        {
            // An ordered chain of literal and regex replacements in which each step works on the
            // output of the previous one, so moving a step changes what the later patterns see.
            // Null input throws at the first Replace.
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14374), "");
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14388), "");
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14404), StringLookup.Strings.Wy1iNLXR7G(14420));
            // IgnoreCase makes each pattern match in any letter case, and Singleline lets '.'
            // cross line breaks, so a match can span several lines.
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14438), StringLookup.Strings.Wy1iNLXR7G(14468), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14476), StringLookup.Strings.Wy1iNLXR7G(14500), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14510), StringLookup.Strings.Wy1iNLXR7G(14468), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14536), StringLookup.Strings.Wy1iNLXR7G(10606), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14564), "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14632), "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14682), "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The string swapped out at the start is now removed outright, after all regex passes
            // have run.
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14404), "");
            // Beyond what CleanHtmlBody does, this method also removes matches of this pattern and
            // trims leading and trailing white space.
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(15288), "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = toStrip.Trim();
            return toStrip;
        }

        //strip html
        private string CleanHtmlBody(string toStrip)
        {
            // Same first ten steps as CleanBodyText, without its final pattern removal and trim,
            // so surrounding white space is kept. ApplyMessageBodies calls this one before setting
            // an HTML body.
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14374), "");
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14388), "");
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14404), StringLookup.Strings.Wy1iNLXR7G(14420));
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14438), StringLookup.Strings.Wy1iNLXR7G(14468), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14476), StringLookup.Strings.Wy1iNLXR7G(14500), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14510), StringLookup.Strings.Wy1iNLXR7G(14468), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14536), StringLookup.Strings.Wy1iNLXR7G(10606), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14564), "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14632), "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = Regex.Replace(toStrip, StringLookup.Strings.Wy1iNLXR7G(14682), "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            toStrip = toStrip.Replace(StringLookup.Strings.Wy1iNLXR7G(14404), "");
            return toStrip;
        }

        private string DecodeBase64Text(string encodedText)
        {
            // Throws FormatException for input that is not valid Base64. The bytes are read as
            // UTF-8 and invalid sequences become U+FFFD; for example "aGk=" decodes to the bytes
            // 0x68 0x69 and returns "hi".
            byte[] bytes = Convert.FromBase64String(encodedText);
            return Encoding.UTF8.GetString(bytes);
        }
        #endregion DXL functions
    }
}
