/*
 * Runs the export as a BackgroundWorker DoWork handler. For each checked folder in FolderList it
 * reads every file whose extension equals string 9990 through DxlReader, sorts each parsed
 * document by its doctype into contact, calendar, task or mail, and writes it in the form that
 * export_mode selects. One mode adds items into a store opened by CreatePST and closed by
 * ReleaseStore, one appends every mail to a single text file, and the rest write one file per item
 * in a directory tree under destinationPath. UI updates run directly when no Invoke is needed;
 * otherwise they go through Control.Invoke on StartButton, using small state objects that share
 * the per-folder counter, progress and name objects. Form fields such as currentSavingLog and the
 * folder-info fields carry state between documents and folders, and every run ends by resetting
 * the progress bar, status label, start button and loading indicator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using MRG.Controls.UI;


namespace DXLtoPSTConverter
{
    public partial class ExportOption : Form
    {
        /// <summary>
        /// Runs on the worker thread once the BackgroundWorker starts and does the whole export in
        /// one pass, without reading e or setting a result. Each per-item step sits inside nested
        /// try blocks, so a failing document, file or folder is skipped and the loop goes on. Only
        /// errors that escape every inner handler reach the final catch, which shows the message
        /// and skips ReleaseStore and Process.Start. The UI reset at the end runs in both cases.
        /// </summary>
        private void backupWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The sender is stored in the backupWorker field. The as cast leaves that field null
            // if the handler is raised by anything other than a BackgroundWorker.
            this.backupWorker = (sender as BackgroundWorker);
            // The worker waits half a second before touching any control, so the first visible
            // change comes at least 500 ms after the run starts.
            Thread.Sleep(500);
            // InvokeRequired is true when this code runs on a thread other than the one that owns
            // StartButton's handle, which is the normal case inside DoWork. Control.Invoke then
            // runs ShowProgress on the owning thread and blocks the worker until ShowProgress
            // returns, so the start-up UI work finishes before any file is read.
            if (this.StartButton.InvokeRequired)
            {
                MethodInvoker method = new MethodInvoker(this.ShowProgress);
                this.StartButton.Invoke(method);
            }
            else
            {
                // When already on the owning thread, the start-up work is done inline. The loading
                // indicator is shown and started, DetailLabel changes only for one SoftwareAs
                // value, and StartButton is disabled.
                this.LoadingIndicator.Visible = true;
                this.LoadingIndicator.Active = true;
                // SoftwareAs is compared with string 1692 by exact, case-sensitive equality. Only
                // that value puts the text of string 33970 into DetailLabel, and this check runs
                // only on the direct path.
                if (SoftwareAs == StringLookup.Strings.Get(1692))
                {
                    this.DetailLabel.Text = StringLookup.Strings.Get(33970);
                }
                // StartButton stays disabled until the reset code after the export enables it
                // again, so the button cannot start a second run while this one is in progress.
                this.StartButton.Enabled = false;
            }
            // This try covers all mode branches plus ReleaseStore and Process.Start. An exception
            // that escapes the inner handlers, for example from CreatePST, AddFolder or
            // Directory.CreateDirectory, ends the whole export and is shown in the message box at
            // the end.
            try
            {
                // savingLogs is replaced by an empty list at the start of every run, so entries
                // from an earlier run are not carried over.
                this.savingLogs = new List<savingLogProgress>();
                // export_mode selects exactly one branch. Each test is an exact, case-sensitive
                // match against a looked-up string. If export_mode matches none of them, no folder
                // is processed, but Process.Start on destinationPath still runs.
                if (this.export_mode == StringLookup.Strings.Get(15494))
                {
                    // The store is created once, before any folder is visited. Its path is the one
                    // getPSTPath derives from destinationPath and its name comes from
                    // GetStoreName. Every AddFolder and initFolder call in this branch comes after
                    // this, and ReleaseStore is called once after the last folder.
                    this.CreatePST(this.getPSTPath(this.destinationPath), this.GetStoreName());
                    // Folders are handled in FolderList order. Only entries whose tree node is
                    // checked are exported; unchecked entries get no UI change and no log row.
                    foreach (clsFolderList folderItem in this.FolderList)
                    {
                        if (folderItem.TreeNode.Checked)
                        {
                            // folderState is a new object for each folder. It is handed to the
                            // progress and job objects so that the methods invoked on the UI
                            // thread can read this folder's name.
                            ExportOption.FolderInfo2 folderState = new ExportOption.FolderInfo2();
                            folderState.FolderName = folderItem.TreeNode.FullPath;
                            // relativePath is the node's full path with every occurrence of
                            // DXLFolderPath removed, because String.Replace replaces all matches.
                            // With DXLFolderPath D:\src and a node at D:\src\Inbox, relativePath
                            // becomes \Inbox. It names the folder in the store and is the base for
                            // the contact, calendar and task subfolder paths.
                            string relativePath = folderState.FolderName.Replace(this.DXLFolderPath, "");
                            // AddFolder and initFolder run before the per-folder try. A failure in
                            // either escapes to the outer catch and ends the whole export, not
                            // just this folder. The folder is added even if it turns out to hold
                            // no files.
                            this.AddFolder(relativePath, StringLookup.Strings.Get(4400));
                            // sourceFolderInfo now refers to this folder. Mail items below are
                            // added to it, and the contact, calendar and task branches check its
                            // full path before creating their subfolders.
                            this.sourceFolderInfo = this.initFolder(relativePath);
                            // A new log row is started for each checked folder, with both counts
                            // at zero. It is added to folderListView only when the folder has at
                            // least one file, so an empty folder leaves no row.
                            this.currentSavingLog = new savingLogProgress();
                            this.currentSavingLog.folder_path = relativePath;
                            this.currentSavingLog.loaded_message_count = 0L;
                            this.currentSavingLog.saved_message_count = 0L;
                            // This try covers the listing and the file loop. Any exception not
                            // caught deeper, such as one from DirectoryInfo or GetFiles on a
                            // missing or unreadable directory, skips the rest of this folder
                            // silently and moves on to the next checked folder.
                            try
                            {
                                // GetFiles lists only the files directly inside this directory. A
                                // subdirectory on disk is exported only if it has its own checked
                                // entry in FolderList.
                                DirectoryInfo directoryInfo = new DirectoryInfo(folderItem.TreeNode.FullPath);
                                // A folder with no files is skipped here, before any progress
                                // object, UI update or log row is created.
                                if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                {
                                    // progress bundles this folder's name state, the form and the
                                    // file count, so that BeginFolderExport has what it needs when
                                    // it runs on the UI thread.
                                    ExportOption.FolderProgressUpdater progress = new ExportOption.FolderProgressUpdater();
                                    progress.NameState = folderState;
                                    progress.ExportForm = this;
                                    // TotalItems counts every file in the directory, not only
                                    // those with the matching extension or an exportable type. In
                                    // a folder of 10 files where 7 documents are exported, the
                                    // counter ends at 7 while the maximum taken from this count is
                                    // 10.
                                    progress.TotalItems = directoryInfo.GetFiles().Count<FileInfo>();
                                    // From the worker thread, the start of the folder is reported
                                    // through BeginFolderExport on the owning thread. Invoke waits
                                    // for it to finish before the first file is read.
                                    if (this.StartButton.InvokeRequired)
                                    {
                                        MethodInvoker folderMethod = new MethodInvoker(progress.BeginFolderExport);
                                        this.StartButton.Invoke(folderMethod);
                                    }
                                    else
                                    {
                                        // On the owning thread, the bar's maximum becomes the file
                                        // count, and the status label shows string 15504 followed
                                        // by the full node path rather than the relative path.
                                        this.ExportProgressBar.Maximum = progress.TotalItems;
                                        this.StatusLabel.Text = StringLookup.Strings.Get(15504) + folderState.FolderName;
                                        // The row's loaded count is set to the file count before
                                        // the row is added, so the count is already in place when
                                        // the row is first drawn.
                                        if (this.currentSavingLog != null)
                                        {
                                            this.currentSavingLog.loaded_message_count = progress.TotalItems;
                                            this.folderListView.AddObject(this.currentSavingLog);
                                            this.folderListView.RefreshObject(this.currentSavingLog);
                                            // EnsureVisible gets the last index, GetItemCount
                                            // minus one, which is the row just added, so the list
                                            // scrolls to the folder now being exported.
                                            this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                        }
                                    }
                                    // The counter is created here, once per folder. Both the
                                    // 30-item limit and the number used in temporary file names
                                    // therefore start again for each folder.
                                    if (progress.TotalItems > 0)
                                    {
                                        // The same counter object is shared by reference with
                                        // every job created in this folder, so a report method
                                        // invoked on the UI thread reads the value as it was
                                        // raised here.
                                        ExportOption.PstCounter counter = new ExportOption.PstCounter();
                                        counter.SavedItems = 0;
                                        // The directory is listed again for the loop, and files
                                        // are handled in the order of this array.
                                        FileInfo[] fileData = directoryInfo.GetFiles();
                                        for (int i = 0; i < fileData.Length; i++)
                                        {
                                            FileInfo fileInfo = fileData[i];
                                            string extension = fileInfo.Extension;
                                            // FileInfo.Extension includes the leading dot and is
                                            // compared with string 9990 exactly, so an extension
                                            // that differs only in letter case is not read. A file
                                            // that does not match is skipped without touching the
                                            // counter.
                                            if (extension == StringLookup.Strings.Get(9990))
                                            {
                                                // This try is the last guard for one file. A failure
                                                // to read or parse it, or any error that escapes the
                                                // inner handlers, skips only this file.
                                                try
                                                {
                                                    // DxlReader parses the file into ss. A null result,
                                                    // or one with no entries in dxldata, is skipped
                                                    // without using a slot of the item limit.
                                                    var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                    if (ss != null && ss.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            // A document with no type is given string 2166 as
                                                            // its type, so it is classified below like any other
                                                            // document.
                                                            if (ss.doctype == null)
                                                            {
                                                                ss.doctype = StringLookup.Strings.Get(2166);
                                                            }
                                                            // A document whose lower-cased type equals one of
                                                            // six looked-up strings is skipped entirely and not
                                                            // counted. Only doctype is lower-cased, so one of
                                                            // those strings can match only if it is itself lower
                                                            // case. The null test always passes here because a
                                                            // null type was replaced just above.
                                                            if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)))
                                                            {
                                                                // Contact documents are recognised by an exact,
                                                                // case-sensitive match of doctype with string 2018
                                                                // or string 1918. No lower-casing is applied here,
                                                                // unlike in the exclusion test above.
                                                                if (ss.doctype == StringLookup.Strings.Get(2018) || ss.doctype == StringLookup.Strings.Get(1918))
                                                                {
                                                                    // contactsPath is this folder's relative path with
                                                                    // string 15546 appended. It names the subfolder that
                                                                    // receives the folder's contacts.
                                                                    string contactsPath = relativePath + StringLookup.Strings.Get(15546);
                                                                    // The subfolder is added only when the full path of
                                                                    // sourceFolderInfo does not contain contactsPath,
                                                                    // compared in lower case. The test looks at
                                                                    // sourceFolderInfo, not at targetFolderInfo, so it
                                                                    // is repeated for every contact document. When it
                                                                    // fails, targetFolderInfo keeps the folder it was
                                                                    // last set to.
                                                                    if (!this.sourceFolderInfo.RetrieveFullPath().ToLower().Contains(contactsPath.ToLower()))
                                                                    {
                                                                        // The subfolder is created with string 15192 as the
                                                                        // second argument, and targetFolderInfo is pointed
                                                                        // at it. Contacts from this folder are added to
                                                                        // targetFolderInfo below.
                                                                        this.AddFolder(contactsPath, StringLookup.Strings.Get(15192));
                                                                        this.targetFolderInfo = this.initFolder(contactsPath);
                                                                    }
                                                                    // For contacts the subfolder check runs before the
                                                                    // counter is raised, so a contact that reaches the
                                                                    // limit has already caused AddFolder to run.
                                                                    counter.SavedItems++;
                                                                    // Unless SoftwareAs equals string 1704, at most 30
                                                                    // documents are exported per folder. The 31st
                                                                    // counted document raises the counter to 31, and
                                                                    // break leaves the file loop, skipping every
                                                                    // remaining file in this folder. The next checked
                                                                    // folder starts again from zero.
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    // An error while building, adding or reporting the
                                                                    // contact is caught at the end of this branch and
                                                                    // shown in a message box. The loop then goes on with
                                                                    // the next file.
                                                                    try
                                                                    {
                                                                        // contactJob carries the shared counter, this
                                                                        // folder's progress and name state, and the contact
                                                                        // itself, so ReportContactSaved has all of it when
                                                                        // invoked on the UI thread.
                                                                        ExportOption.ContactSaveUpdater contactJob = new ExportOption.ContactSaveUpdater();
                                                                        contactJob.SavedCounter = counter;
                                                                        contactJob.FolderProgress = progress;
                                                                        contactJob.FolderNameState = folderState;
                                                                        // A new MapiContact is filled one field at a time
                                                                        // from dxldata. Each lookup uses its own looked-up
                                                                        // key, and a property is set only when the value
                                                                        // found is neither null nor empty, so a missing
                                                                        // field keeps the library default.
                                                                        contactJob.Contact = new MapiContact();
                                                                        // The display name is read from key 10544 and set
                                                                        // before any other name part. Surname, initials,
                                                                        // middle name and nickname are written later into
                                                                        // separate NameInfo properties.
                                                                        string displayName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10544));
                                                                        if (!string.IsNullOrEmpty(displayName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.DisplayName = displayName;
                                                                        }
                                                                        // Title and profession are both read before either
                                                                        // is applied, because the professional set is built
                                                                        // with both values at once.
                                                                        string title = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10338));
                                                                        string profession = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10662));
                                                                        if (!string.IsNullOrEmpty(title))
                                                                        {
                                                                            // A new professional set is created only when a
                                                                            // title exists, and it receives the profession as
                                                                            // well. Without a title, ProfessionalInfo is not
                                                                            // replaced, and the profession and the fields after
                                                                            // it are written into whatever object the contact
                                                                            // already holds.
                                                                            contactJob.Contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(title, profession);
                                                                        }
                                                                        if (!string.IsNullOrEmpty(profession))
                                                                        {
                                                                            // The profession is assigned again after the
                                                                            // constructor call, so when both title and
                                                                            // profession are present it is written twice with
                                                                            // the same value.
                                                                            contactJob.Contact.ProfessionalInfo.Profession = profession;
                                                                        }
                                                                        // Department, office location, assistant and manager
                                                                        // name all go into ProfessionalInfo. When a title
                                                                        // exists they land in the set created just above.
                                                                        string department = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10720));
                                                                        if (!string.IsNullOrEmpty(department))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.DepartmentName = department;
                                                                        }
                                                                        // Key 10786 is also the key the calendar branches
                                                                        // read for an appointment's location. Here it fills
                                                                        // the office location.
                                                                        string officeLocation = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                        if (!string.IsNullOrEmpty(officeLocation))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.OfficeLocation = officeLocation;
                                                                        }
                                                                        string assistant = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10844));
                                                                        if (!string.IsNullOrEmpty(assistant))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.Assistant = assistant;
                                                                        }
                                                                        string managerName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10906));
                                                                        if (!string.IsNullOrEmpty(managerName))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.ManagerName = managerName;
                                                                        }
                                                                        // Spouse, children and the two home pages go into
                                                                        // PersonalInfo, not ProfessionalInfo.
                                                                        string spouseName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10960));
                                                                        if (!string.IsNullOrEmpty(spouseName))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.SpouseName = spouseName;
                                                                        }
                                                                        string children = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11010));
                                                                        if (!string.IsNullOrEmpty(children))
                                                                        {
                                                                            // Children are split on single spaces, one entry per
                                                                            // piece. A B  C, with two spaces before C, gives A,
                                                                            // B, an empty entry and C, because Split keeps the
                                                                            // empty piece between two separators that touch.
                                                                            contactJob.Contact.PersonalInfo.Children = children.Split(new char[]
                                                                            {
                                                                                ' '
                                                                            });
                                                                        }
                                                                        // Business, mobile, assistant, primary, second
                                                                        // business, home, second home and pager numbers are
                                                                        // each written to their own Telephones property. A
                                                                        // missing value leaves that number unset.
                                                                        string businessPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11068));
                                                                        if (!string.IsNullOrEmpty(businessPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                                                        }
                                                                        string businessFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11162));
                                                                        if (!string.IsNullOrEmpty(businessFax))
                                                                        {
                                                                            // Fax numbers are stored on the fax entries under
                                                                            // ElectronicAddresses, not under Telephones.
                                                                            contactJob.Contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                                                        }
                                                                        string mobilePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11268));
                                                                        if (!string.IsNullOrEmpty(mobilePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.MobileTelephoneNumber = mobilePhone;
                                                                        }
                                                                        string assistantPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11354));
                                                                        if (!string.IsNullOrEmpty(assistantPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.AssistantTelephoneNumber = assistantPhone;
                                                                        }
                                                                        string primaryPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11432));
                                                                        if (!string.IsNullOrEmpty(primaryPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.PrimaryTelephoneNumber = primaryPhone;
                                                                        }
                                                                        string homeFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11502));
                                                                        if (!string.IsNullOrEmpty(homeFax))
                                                                        {
                                                                            contactJob.Contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                                                        }
                                                                        string personalHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11600));
                                                                        if (!string.IsNullOrEmpty(personalHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.PersonalHomePage = personalHomePage;
                                                                        }
                                                                        // Work and home address parts are read in a mixed
                                                                        // order: postal code, country, street, city, state
                                                                        // and the full address text. Each value is written
                                                                        // to its own property of WorkAddress or HomeAddress.
                                                                        string workPostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11654));
                                                                        if (!string.IsNullOrEmpty(workPostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                                                        }
                                                                        string workCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11716));
                                                                        if (!string.IsNullOrEmpty(workCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                                                        }
                                                                        string homePostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11794));
                                                                        if (!string.IsNullOrEmpty(homePostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                                                        }
                                                                        string homeCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11832));
                                                                        if (!string.IsNullOrEmpty(homeCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                                                        }
                                                                        string homeAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12044));
                                                                        if (!string.IsNullOrEmpty(homeAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                                                        }
                                                                        // FileUnder, surname, initials, nickname and middle
                                                                        // name each fill one NameInfo property, and each is
                                                                        // set only when its key yields text.
                                                                        string fileUnder = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12114));
                                                                        if (!string.IsNullOrEmpty(fileUnder))
                                                                        {
                                                                            contactJob.Contact.NameInfo.FileUnder = fileUnder;
                                                                        }
                                                                        string business2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12172));
                                                                        if (!string.IsNullOrEmpty(business2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Business2TelephoneNumber = business2Phone;
                                                                        }
                                                                        string homePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12238));
                                                                        if (!string.IsNullOrEmpty(homePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.HomeTelephoneNumber = homePhone;
                                                                        }
                                                                        string home2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12304));
                                                                        if (!string.IsNullOrEmpty(home2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Home2TelephoneNumber = home2Phone;
                                                                        }
                                                                        string pager = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12370));
                                                                        if (!string.IsNullOrEmpty(pager))
                                                                        {
                                                                            contactJob.Contact.Telephones.PagerTelephoneNumber = pager;
                                                                        }
                                                                        string surname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12544));
                                                                        if (!string.IsNullOrEmpty(surname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Surname = surname;
                                                                        }
                                                                        string initials = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12590));
                                                                        if (!string.IsNullOrEmpty(initials))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Initials = initials;
                                                                        }
                                                                        string workStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12706));
                                                                        if (!string.IsNullOrEmpty(workStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                                                        }
                                                                        string workCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12808));
                                                                        if (!string.IsNullOrEmpty(workCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.City = workCity;
                                                                        }
                                                                        string workState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12874));
                                                                        if (!string.IsNullOrEmpty(workState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                                                        }
                                                                        string homeStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12944));
                                                                        if (!string.IsNullOrEmpty(homeStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                                                        }
                                                                        string homeCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13022));
                                                                        if (!string.IsNullOrEmpty(homeCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                                                        }
                                                                        string homeState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13064));
                                                                        if (!string.IsNullOrEmpty(homeState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                                                        }
                                                                        string nickname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10316));
                                                                        if (!string.IsNullOrEmpty(nickname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Nickname = nickname;
                                                                        }
                                                                        string workAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13150));
                                                                        if (!string.IsNullOrEmpty(workAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                                                        }
                                                                        string middleName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13236));
                                                                        if (!string.IsNullOrEmpty(middleName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.MiddleName = middleName;
                                                                        }
                                                                        // The same value is used as both the display name
                                                                        // and the address of the first e-mail entry, so both
                                                                        // fields hold the raw text from key 13314.
                                                                        string email = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13314));
                                                                        if (!string.IsNullOrEmpty(email))
                                                                        {
                                                                            contactJob.Contact.ElectronicAddresses.Email1.DisplayName = email;
                                                                            contactJob.Contact.ElectronicAddresses.Email1.EmailAddress = email;
                                                                        }
                                                                        string businessHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13384));
                                                                        if (!string.IsNullOrEmpty(businessHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.BusinessHomePage = businessHomePage;
                                                                        }
                                                                        // The body is trimmed before the emptiness test, so
                                                                        // a body made only of spaces or line breaks is not
                                                                        // set. A non-empty body is passed through
                                                                        // CleanBodyText first.
                                                                        string body = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13470));
                                                                        body = body.Trim();
                                                                        if (!string.IsNullOrEmpty(body))
                                                                        {
                                                                            contactJob.Contact.Body = this.CleanBodyText(body);
                                                                        }
                                                                        // A new event set is built and attached for every
                                                                        // contact. If neither date is present or parses, the
                                                                        // set is attached with its dates left at their
                                                                        // defaults.
                                                                        MapiContactEventPropertySet eventSet = new MapiContactEventPropertySet();
                                                                        // Each DateTime.Parse has its own empty catch, so a
                                                                        // bad birthday does not stop the anniversary from
                                                                        // being read. The outer catch covers the two
                                                                        // lookups.
                                                                        try
                                                                        {
                                                                            string birthday = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11886));
                                                                            string anniversary = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12432));
                                                                            // ToString on a string returns the same string, so
                                                                            // this is a plain not-null and not-empty test.
                                                                            if (birthday != null && birthday.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // DateTime.Parse uses the current culture's formats.
                                                                                    // A value it cannot read leaves Birthday unset, and
                                                                                    // the failure is ignored.
                                                                                    eventSet.Birthday = DateTime.Parse(birthday);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                            if (anniversary != null && anniversary.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // The anniversary follows the same rule: it is
                                                                                    // parsed with the current culture and left unset
                                                                                    // when parsing fails.
                                                                                    eventSet.WeddingAnniversary = DateTime.Parse(anniversary);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                        }
                                                                        catch (Exception)
                                                                        {
                                                                        }
                                                                        contactJob.Contact.Events = eventSet;
                                                                        // In this branch contacts go only into
                                                                        // targetFolderInfo, the contacts subfolder, and
                                                                        // never into sourceFolderInfo.
                                                                        this.targetFolderInfo.AddMapiMessageItem(contactJob.Contact);
                                                                        // From the worker thread, the save is reported
                                                                        // through ReportContactSaved on the owning thread.
                                                                        // The else branch makes the updates directly when
                                                                        // already on that thread.
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            MethodInvoker contactMethod = new MethodInvoker(contactJob.ReportContactSaved);
                                                                            this.StartButton.Invoke(contactMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            // The bar value is this folder's running count. It
                                                                            // can stay below the maximum, because the maximum
                                                                            // counts every file in the directory.
                                                                            this.ExportProgressBar.Value = counter.SavedItems;
                                                                            // The status label shows string 15566 followed by
                                                                            // the contact's Subject.
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15566) + contactJob.Contact.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                // saved_message_count is changed on the row object
                                                                                // itself, and Refresh redraws the list so the new
                                                                                // count appears.
                                                                                this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // The error is shown from the worker thread.
                                                                        // MessageBox.Show blocks until the box is closed, so
                                                                        // the export pauses on every failing contact.
                                                                        MessageBox.Show(ex.Message);
                                                                    }
                                                                }
                                                                else if (ss.doctype == StringLookup.Strings.Get(13554) || ss.doctype == StringLookup.Strings.Get(1848))
                                                                {
                                                                    // Calendar documents, those of type string 13554 or
                                                                    // 1848, are counted before their subfolder is
                                                                    // created. The document that reaches the limit
                                                                    // therefore breaks out before AddFolder runs, unlike
                                                                    // in the contact branch.
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    // calendarPath is relativePath with string 15604
                                                                    // appended. The subfolder is created with string
                                                                    // 14994 and kept in spareFolderInfo.
                                                                    string calendarPath = relativePath + StringLookup.Strings.Get(15604);
                                                                    // As with contacts, the test is against the path of
                                                                    // sourceFolderInfo. spareFolderInfo is reassigned
                                                                    // for each calendar document that passes it and
                                                                    // otherwise keeps its last value.
                                                                    if (!this.sourceFolderInfo.RetrieveFullPath().ToLower().Contains(calendarPath.ToLower()))
                                                                    {
                                                                        this.AddFolder(calendarPath, StringLookup.Strings.Get(14994));
                                                                        this.spareFolderInfo = this.initFolder(calendarPath);
                                                                    }
                                                                    // Any error in building, adding or reporting the
                                                                    // appointment is swallowed by the empty catch at the
                                                                    // end of this branch. The slot already counted stays
                                                                    // used, and nothing is shown.
                                                                    try
                                                                    {
                                                                        // calendarJob bundles the counter, progress, folder
                                                                        // name state and the new MapiCalendar for
                                                                        // ReportCalendarSaved.
                                                                        ExportOption.CalendarSaveUpdater calendarJob = new ExportOption.CalendarSaveUpdater();
                                                                        calendarJob.SavedCounter = counter;
                                                                        calendarJob.FolderProgress = progress;
                                                                        calendarJob.FolderNameState = folderState;
                                                                        calendarJob.Calendar = new MapiCalendar();
                                                                        // Start and end come from keys 13574 and 13652. Each
                                                                        // is parsed with DateTime.Parse in the current
                                                                        // culture, and a value that fails leaves that date
                                                                        // unset without stopping the item.
                                                                        string startDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13574));
                                                                        if (!string.IsNullOrEmpty(startDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.StartDate = DateTime.Parse(startDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string endDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13652));
                                                                        if (!string.IsNullOrEmpty(endDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.EndDate = DateTime.Parse(endDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // Any non-empty value under key 13812 sets the
                                                                        // status to Busy. The text itself is never examined,
                                                                        // so every value present gives Busy, and a missing
                                                                        // value keeps the library default.
                                                                        string busyStatus = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13812));
                                                                        if (!string.IsNullOrEmpty(busyStatus))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // The subject comes from key 10126, the same key the
                                                                        // task branches use. Without it the appointment
                                                                        // keeps its default subject, and that is what the
                                                                        // status label shows later.
                                                                        string subject = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10126));
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // The location uses key 10786, the key the contact
                                                                        // branches read for the office location.
                                                                        string location = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                        if (!string.IsNullOrEmpty(location))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.Location = location;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // Calendar bodies are applied after the other fields
                                                                        // and before the entry is added, so whatever
                                                                        // processEncryptedCalendar sets is what gets stored.
                                                                        this.processEncryptedCalendar(calendarJob.Calendar, ss);
                                                                        // The appointment goes into spareFolderInfo, the
                                                                        // calendar subfolder, not into the folder created
                                                                        // for the directory itself.
                                                                        this.spareFolderInfo.AddMapiMessageItem(calendarJob.Calendar);
                                                                        // Reporting follows the contact pattern, through
                                                                        // ReportCalendarSaved when called from the worker
                                                                        // thread.
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            MethodInvoker calendarMethod = new MethodInvoker(calendarJob.ReportCalendarSaved);
                                                                            this.StartButton.Invoke(calendarMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ExportProgressBar.Value = counter.SavedItems;
                                                                            // As for contacts, the status text here starts with
                                                                            // string 15566. The task and mail branches use
                                                                            // string 15666.
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15566) + calendarJob.Calendar.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else if (ss.doctype == StringLookup.Strings.Get(2044) || ss.doctype == StringLookup.Strings.Get(2044))
                                                                {
                                                                    // Tasks follow the same limit rule as the other
                                                                    // types, and their count is raised before the tasks
                                                                    // subfolder is added.
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    // tasksPath is relativePath plus string 15626. The
                                                                    // subfolder is created with string 2044, the same
                                                                    // string that identifies task documents, and kept in
                                                                    // extraFolderInfo.
                                                                    string tasksPath = relativePath + StringLookup.Strings.Get(15626);
                                                                    if (!this.sourceFolderInfo.RetrieveFullPath().ToLower().Contains(tasksPath.ToLower()))
                                                                    {
                                                                        this.AddFolder(tasksPath, StringLookup.Strings.Get(2044));
                                                                        this.extraFolderInfo = this.initFolder(tasksPath);
                                                                    }
                                                                    // As with appointments, any error in this branch is
                                                                    // swallowed silently by the empty catch at its end.
                                                                    try
                                                                    {
                                                                        // taskJob bundles the counter, progress, name state
                                                                        // and the new MapiTask for ReportTaskSaved.
                                                                        ExportOption.PstTaskJob taskJob = new ExportOption.PstTaskJob();
                                                                        taskJob.SavedCounter = counter;
                                                                        taskJob.FolderProgress = progress;
                                                                        taskJob.FolderNameState = folderState;
                                                                        taskJob.Task = new MapiTask();
                                                                        // The start date shares key 13574 with appointments.
                                                                        // Like the due date below, it is parsed in the
                                                                        // current culture and left unset when parsing fails.
                                                                        string startDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13574));
                                                                        if (!string.IsNullOrEmpty(startDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.StartDate = DateTime.Parse(startDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // The due date comes from key 15640, a key that only
                                                                        // the task branches read.
                                                                        string dueDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(15640));
                                                                        if (!string.IsNullOrEmpty(dueDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.DueDate = DateTime.Parse(dueDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // The subject uses key 10126, as for appointments,
                                                                        // and keeps its default when the value is empty.
                                                                        string subject = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10126));
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // ApplyMessageBodies gets the task and the parsed
                                                                        // document after the subject and dates are set and
                                                                        // before the task is stored, so whatever it writes
                                                                        // is part of the stored item.
                                                                        this.ApplyMessageBodies(taskJob.Task, ss);
                                                                        // Tasks go into the task subfolder, held in
                                                                        // extraFolderInfo.
                                                                        this.extraFolderInfo.AddMapiMessageItem(taskJob.Task);
                                                                        // Task reports go through ReportTaskSaved. The
                                                                        // direct status text uses prefix string 15666,
                                                                        // shared with mail items.
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            MethodInvoker taskMethod = new MethodInvoker(taskJob.ReportTaskSaved);
                                                                            this.StartButton.Invoke(taskMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ExportProgressBar.Value = counter.SavedItems;
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15666) + taskJob.Task.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Every type not matched above is handled as mail.
                                                                    // That includes the default type string 2166 given
                                                                    // to untyped documents, unless that string equals a
                                                                    // contact, calendar or task type.
                                                                    ExportOption.MessageSaveUpdater messageJob = new ExportOption.MessageSaveUpdater();
                                                                    messageJob.SavedCounter = counter;
                                                                    messageJob.FolderProgress = progress;
                                                                    messageJob.FolderNameState = folderState;
                                                                    // The counter is taken before the EML is built, so a
                                                                    // document that fails in CreateMimeFile or Load still
                                                                    // uses up one of the 30 slots. The exception is
                                                                    // caught by the document-level handler, and no
                                                                    // progress is reported for it.
                                                                    counter.SavedItems++;
                                                                    // The mail limit check is the same as in the other
                                                                    // branches and runs after the increment.
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    // The temporary name is the system temp folder, the
                                                                    // counter and string 15702. The third counted
                                                                    // document of a folder uses the temp path followed
                                                                    // by 3 and that suffix. Because the counter restarts
                                                                    // for each folder, the same names come up again in
                                                                    // every folder.
                                                                    string path = Path.GetTempPath() + counter.SavedItems.ToString() + StringLookup.Strings.Get(15702);
                                                                    // CreateMimeFile may return a different path from the
                                                                    // one passed in. The returned path is the one
                                                                    // loaded.
                                                                    path = this.CreateMimeFile(path, ss, false);
                                                                    // MailMessage.Load reads back the file that
                                                                    // CreateMimeFile produced.
                                                                    MailMessage message = MailMessage.Load(path);
                                                                    // FromMailMessage with UnicodeFormat converts the
                                                                    // loaded message into a MapiMessage whose string
                                                                    // properties are stored as Unicode.
                                                                    messageJob.Message = MapiMessage.FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
                                                                    // processEncryptedMail gets the converted message
                                                                    // and the parsed document before the message is
                                                                    // stored, so its changes are part of what AddMessage
                                                                    // receives.
                                                                    this.processEncryptedMail(messageJob.Message, ss);
                                                                    // Mail items go into sourceFolderInfo, the folder
                                                                    // created for this directory, not into a subfolder.
                                                                    this.sourceFolderInfo.AddMessage(messageJob.Message);
                                                                    // A failure in AddMessage or in the report also
                                                                    // falls through to the document-level handler, which
                                                                    // ignores it.
                                                                    if (this.StartButton.InvokeRequired)
                                                                    {
                                                                        MethodInvoker messageMethod = new MethodInvoker(messageJob.ReportMessageSaved);
                                                                        this.StartButton.Invoke(messageMethod);
                                                                    }
                                                                    else
                                                                    {
                                                                        this.ExportProgressBar.Value = counter.SavedItems;
                                                                        this.StatusLabel.Text = StringLookup.Strings.Get(15666) + messageJob.Message.Subject;
                                                                        if (this.currentSavingLog != null)
                                                                        {
                                                                            this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                            this.folderListView.Refresh();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The parsed document is released before the next
                                                    // file is read.
                                                    ss = null;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if (this.export_mode == StringLookup.Strings.Get(15714) || this.export_mode == StringLookup.Strings.Get(15724))
                {
                    // Both export_mode values, string 15714 and string 15724, lead here. Every
                    // exported item becomes its own file in MSG format, in a directory tree
                    // mirrored under destinationPath, and no store is opened.
                    foreach (clsFolderList folderItem in this.FolderList)
                    {
                        if (folderItem.TreeNode.Checked)
                        {
                            // folderState holds the node's full path for this folder and is shared
                            // with its progress and job objects.
                            ExportOption.FileFolderInfo folderState = new ExportOption.FileFolderInfo();
                            folderState.FolderName = folderItem.TreeNode.FullPath;
                            // outputFolder is destinationPath, then string 14756, then the node
                            // path with every occurrence of DXLFolderPath removed. With
                            // DXLFolderPath D:\src and a node at D:\src\Inbox, the part appended
                            // is \Inbox.
                            string outputFolder = this.destinationPath + StringLookup.Strings.Get(14756) + folderState.FolderName.Replace(this.DXLFolderPath, "");
                            // Every occurrence of string 15734 in the whole output path, including
                            // inside destinationPath, is then replaced by string 14756.
                            outputFolder = outputFolder.Replace(StringLookup.Strings.Get(15734), StringLookup.Strings.Get(14756));
                            // Directory.CreateDirectory creates any missing parent directories and
                            // does nothing if the directory exists. It runs before the per-folder
                            // try, so a failure here ends the whole export through the outer
                            // catch.
                            Directory.CreateDirectory(outputFolder);
                            // In this mode the log row records the output directory rather than
                            // the relative source path.
                            this.currentSavingLog = new savingLogProgress();
                            this.currentSavingLog.folder_path = outputFolder;
                            this.currentSavingLog.loaded_message_count = 0L;
                            this.currentSavingLog.saved_message_count = 0L;
                            // Errors not caught deeper skip the rest of this folder silently, but
                            // the directory created above stays in place.
                            try
                            {
                                // As in the store mode, only files directly inside the directory
                                // are listed, and an empty directory gets no log row.
                                DirectoryInfo directoryInfo = new DirectoryInfo(folderItem.TreeNode.FullPath);
                                if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                {
                                    // FileFolderContext is the progress object for this mode, and
                                    // BeginSubfolderExport is the method invoked for the start of
                                    // a folder.
                                    ExportOption.FileFolderContext progress = new ExportOption.FileFolderContext();
                                    progress.FolderNameState = folderState;
                                    progress.ExportForm = this;
                                    // The total counts every file in the directory, whatever its
                                    // extension or type.
                                    progress.TotalItems = directoryInfo.GetFiles().Count<FileInfo>();
                                    if (this.StartButton.InvokeRequired)
                                    {
                                        MethodInvoker folderMethod = new MethodInvoker(progress.BeginSubfolderExport);
                                        this.StartButton.Invoke(folderMethod);
                                    }
                                    else
                                    {
                                        // On the direct path of this mode, the log row is added
                                        // before the bar's maximum and the status are set. Both
                                        // happen before any item is processed.
                                        if (this.currentSavingLog != null)
                                        {
                                            this.currentSavingLog.loaded_message_count = progress.TotalItems;
                                            this.folderListView.AddObject(this.currentSavingLog);
                                            this.folderListView.RefreshObject(this.currentSavingLog);
                                            this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                        }
                                        this.ExportProgressBar.Maximum = progress.TotalItems;
                                        this.StatusLabel.Text = StringLookup.Strings.Get(15504) + folderState.FolderName;
                                    }
                                    if (progress.TotalItems > 0)
                                    {
                                        // FileCounter is created once per folder. Its value
                                        // becomes part of each output file name, which keeps names
                                        // distinct within one folder.
                                        ExportOption.FileCounter counter = new ExportOption.FileCounter();
                                        counter.SavedItems = 0;
                                        FileInfo[] fileData = directoryInfo.GetFiles();
                                        for (int i = 0; i < fileData.Length; i++)
                                        {
                                            FileInfo fileInfo = fileData[i];
                                            string extension = fileInfo.Extension;
                                            // Only files whose extension equals string 9990
                                            // exactly are read, and others are skipped without
                                            // counting.
                                            if (extension == StringLookup.Strings.Get(9990))
                                            {
                                                try
                                                {
                                                    // A null or empty parse result is skipped without
                                                    // using a slot.
                                                    var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                    if (ss != null && ss.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            if (ss.doctype == null)
                                                            {
                                                                ss.doctype = StringLookup.Strings.Get(2166);
                                                            }
                                                            // This is the same six-way exclusion as in the store
                                                            // mode, and excluded documents are not counted.
                                                            if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)))
                                                            {
                                                                // Contacts in this mode need no subfolder, so the
                                                                // count is raised and the limit checked straight
                                                                // away.
                                                                if (ss.doctype == StringLookup.Strings.Get(2018) || ss.doctype == StringLookup.Strings.Get(1918))
                                                                {
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        // ContactSubfolderUpdater has the same role as
                                                                        // contactJob in the store mode, with
                                                                        // ReportSubfolderContactSaved as its report method.
                                                                        ExportOption.ContactSubfolderUpdater contactJob = new ExportOption.ContactSubfolderUpdater();
                                                                        contactJob.SavedCounter = counter;
                                                                        contactJob.SubfolderProgress = progress;
                                                                        contactJob.FolderNameState = folderState;
                                                                        contactJob.Contact = new MapiContact();
                                                                        // The contact is filled exactly as in the store
                                                                        // mode, one key per property, and only non-empty
                                                                        // values are applied.
                                                                        string displayName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10544));
                                                                        if (!string.IsNullOrEmpty(displayName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.DisplayName = displayName;
                                                                        }
                                                                        string title = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10338));
                                                                        string profession = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10662));
                                                                        if (!string.IsNullOrEmpty(title))
                                                                        {
                                                                            // A title causes a new professional set built from
                                                                            // both title and profession. Without a title, the
                                                                            // existing set is written into.
                                                                            contactJob.Contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(title, profession);
                                                                        }
                                                                        if (!string.IsNullOrEmpty(profession))
                                                                        {
                                                                            // The profession is written here whether or not a
                                                                            // title created the set above.
                                                                            contactJob.Contact.ProfessionalInfo.Profession = profession;
                                                                        }
                                                                        string department = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10720));
                                                                        if (!string.IsNullOrEmpty(department))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.DepartmentName = department;
                                                                        }
                                                                        // Office location comes from key 10786, shared with
                                                                        // the appointment location.
                                                                        string officeLocation = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                        if (!string.IsNullOrEmpty(officeLocation))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.OfficeLocation = officeLocation;
                                                                        }
                                                                        string assistant = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10844));
                                                                        if (!string.IsNullOrEmpty(assistant))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.Assistant = assistant;
                                                                        }
                                                                        string managerName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10906));
                                                                        if (!string.IsNullOrEmpty(managerName))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.ManagerName = managerName;
                                                                        }
                                                                        string spouseName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10960));
                                                                        if (!string.IsNullOrEmpty(spouseName))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.SpouseName = spouseName;
                                                                        }
                                                                        string children = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11010));
                                                                        if (!string.IsNullOrEmpty(children))
                                                                        {
                                                                            // A value such as A B gives the two entries A and B.
                                                                            // Each single space is a separator, and empty pieces
                                                                            // are kept.
                                                                            contactJob.Contact.PersonalInfo.Children = children.Split(new char[]
                                                                            {
                                                                                ' '
                                                                            });
                                                                        }
                                                                        string businessPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11068));
                                                                        if (!string.IsNullOrEmpty(businessPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                                                        }
                                                                        string businessFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11162));
                                                                        if (!string.IsNullOrEmpty(businessFax))
                                                                        {
                                                                            // The business fax goes onto the BusinessFax entry
                                                                            // of ElectronicAddresses.
                                                                            contactJob.Contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                                                        }
                                                                        string mobilePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11268));
                                                                        if (!string.IsNullOrEmpty(mobilePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.MobileTelephoneNumber = mobilePhone;
                                                                        }
                                                                        string assistantPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11354));
                                                                        if (!string.IsNullOrEmpty(assistantPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.AssistantTelephoneNumber = assistantPhone;
                                                                        }
                                                                        string primaryPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11432));
                                                                        if (!string.IsNullOrEmpty(primaryPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.PrimaryTelephoneNumber = primaryPhone;
                                                                        }
                                                                        string homeFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11502));
                                                                        if (!string.IsNullOrEmpty(homeFax))
                                                                        {
                                                                            // The home fax goes onto the HomeFax entry, again
                                                                            // under ElectronicAddresses rather than Telephones.
                                                                            contactJob.Contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                                                        }
                                                                        string personalHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11600));
                                                                        if (!string.IsNullOrEmpty(personalHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.PersonalHomePage = personalHomePage;
                                                                        }
                                                                        string workPostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11654));
                                                                        if (!string.IsNullOrEmpty(workPostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                                                        }
                                                                        string workCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11716));
                                                                        if (!string.IsNullOrEmpty(workCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                                                        }
                                                                        string homePostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11794));
                                                                        if (!string.IsNullOrEmpty(homePostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                                                        }
                                                                        string homeCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11832));
                                                                        if (!string.IsNullOrEmpty(homeCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                                                        }
                                                                        string homeAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12044));
                                                                        if (!string.IsNullOrEmpty(homeAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                                                        }
                                                                        string fileUnder = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12114));
                                                                        if (!string.IsNullOrEmpty(fileUnder))
                                                                        {
                                                                            contactJob.Contact.NameInfo.FileUnder = fileUnder;
                                                                        }
                                                                        string business2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12172));
                                                                        if (!string.IsNullOrEmpty(business2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Business2TelephoneNumber = business2Phone;
                                                                        }
                                                                        string homePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12238));
                                                                        if (!string.IsNullOrEmpty(homePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.HomeTelephoneNumber = homePhone;
                                                                        }
                                                                        string home2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12304));
                                                                        if (!string.IsNullOrEmpty(home2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Home2TelephoneNumber = home2Phone;
                                                                        }
                                                                        string pager = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12370));
                                                                        if (!string.IsNullOrEmpty(pager))
                                                                        {
                                                                            contactJob.Contact.Telephones.PagerTelephoneNumber = pager;
                                                                        }
                                                                        string surname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12544));
                                                                        if (!string.IsNullOrEmpty(surname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Surname = surname;
                                                                        }
                                                                        string initials = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12590));
                                                                        if (!string.IsNullOrEmpty(initials))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Initials = initials;
                                                                        }
                                                                        string workStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12706));
                                                                        if (!string.IsNullOrEmpty(workStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                                                        }
                                                                        string workCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12808));
                                                                        if (!string.IsNullOrEmpty(workCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.City = workCity;
                                                                        }
                                                                        string workState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12874));
                                                                        if (!string.IsNullOrEmpty(workState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                                                        }
                                                                        string homeStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12944));
                                                                        if (!string.IsNullOrEmpty(homeStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                                                        }
                                                                        string homeCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13022));
                                                                        if (!string.IsNullOrEmpty(homeCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                                                        }
                                                                        string homeState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13064));
                                                                        if (!string.IsNullOrEmpty(homeState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                                                        }
                                                                        string nickname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10316));
                                                                        if (!string.IsNullOrEmpty(nickname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Nickname = nickname;
                                                                        }
                                                                        string workAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13150));
                                                                        if (!string.IsNullOrEmpty(workAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                                                        }
                                                                        string middleName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13236));
                                                                        if (!string.IsNullOrEmpty(middleName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.MiddleName = middleName;
                                                                        }
                                                                        string email = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13314));
                                                                        if (!string.IsNullOrEmpty(email))
                                                                        {
                                                                            // Display name and address of the first e-mail entry
                                                                            // both receive the raw value from key 13314.
                                                                            contactJob.Contact.ElectronicAddresses.Email1.DisplayName = email;
                                                                            contactJob.Contact.ElectronicAddresses.Email1.EmailAddress = email;
                                                                        }
                                                                        string businessHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13384));
                                                                        if (!string.IsNullOrEmpty(businessHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.BusinessHomePage = businessHomePage;
                                                                        }
                                                                        string body = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13470));
                                                                        // Trimming first means a body of only whitespace is
                                                                        // treated as empty and not set.
                                                                        body = body.Trim();
                                                                        if (!string.IsNullOrEmpty(body))
                                                                        {
                                                                            // A non-empty body is stored only after
                                                                            // CleanBodyText has processed it.
                                                                            contactJob.Contact.Body = this.CleanBodyText(body);
                                                                        }
                                                                        // The event set is attached even when both dates are
                                                                        // missing or fail to parse.
                                                                        MapiContactEventPropertySet eventSet = new MapiContactEventPropertySet();
                                                                        try
                                                                        {
                                                                            string birthday = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11886));
                                                                            string anniversary = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12432));
                                                                            if (birthday != null && birthday.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // The birthday is parsed in the current culture, and
                                                                                    // failures are ignored.
                                                                                    eventSet.Birthday = DateTime.Parse(birthday);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                            if (anniversary != null && anniversary.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // The anniversary is parsed the same way, and a
                                                                                    // failure leaves it unset.
                                                                                    eventSet.WeddingAnniversary = DateTime.Parse(anniversary);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                        }
                                                                        catch (Exception)
                                                                        {
                                                                        }
                                                                        contactJob.Contact.Events = eventSet;
                                                                        try
                                                                        {
                                                                            // Four looked-up strings in the subject are each
                                                                            // replaced with string 162 before the subject
                                                                            // becomes part of the file name. A null Subject
                                                                            // makes Replace throw, and the save's failure goes
                                                                            // on to the handler below.
                                                                            string safeName = contactJob.Contact.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                            // The path is outputFolder, string 14756, the
                                                                            // cleaned subject, the counter and string 15742,
                                                                            // saved in MSG format. Two contacts both titled
                                                                            // Notes, counted third and fifth, get names ending
                                                                            // Notes3 and Notes5 before the extension, so equal
                                                                            // subjects do not overwrite each other in one
                                                                            // folder.
                                                                            contactJob.Contact.Save(string.Concat(new string[]
                                                                            {
                                                                                outputFolder,
                                                                                StringLookup.Strings.Get(14756),
                                                                                safeName,
                                                                                counter.SavedItems.ToString(),
                                                                                StringLookup.Strings.Get(15742)
                                                                            }), ContactSaveFormat.Msg);
                                                                        }
                                                                        catch
                                                                        {
                                                                            throw;
                                                                        }
                                                                        // Progress is reported only when the save above
                                                                        // succeeded.
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            // From the worker thread,
                                                                            // ReportSubfolderContactSaved runs on the owning
                                                                            // thread. The else branch makes the same kind of
                                                                            // update directly.
                                                                            MethodInvoker contactMethod = new MethodInvoker(contactJob.ReportSubfolderContactSaved);
                                                                            this.StartButton.Invoke(contactMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            // The bar shows the running count for this folder.
                                                                            this.ExportProgressBar.Value = counter.SavedItems;
                                                                            // The status text uses prefix string 15566, as
                                                                            // contacts do in the store mode.
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15566) + contactJob.Contact.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // The text of the save error reaches the user
                                                                        // through this box. The loop then moves on, and the
                                                                        // number taken by this contact stays used.
                                                                        MessageBox.Show(ex.Message);
                                                                    }
                                                                }
                                                                else if (ss.doctype == StringLookup.Strings.Get(13554) || ss.doctype == StringLookup.Strings.Get(1848))
                                                                {
                                                                    // Appointments count toward the same per-folder
                                                                    // limit as every other type in this mode.
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        // CalendarSubfolderUpdater bundles the counter,
                                                                        // progress, name state and the appointment for
                                                                        // ReportSubfolderCalendarSaved.
                                                                        ExportOption.CalendarSubfolderUpdater calendarJob = new ExportOption.CalendarSubfolderUpdater();
                                                                        calendarJob.SavedCounter = counter;
                                                                        calendarJob.SubfolderProgress = progress;
                                                                        calendarJob.FolderNameState = folderState;
                                                                        calendarJob.Calendar = new MapiCalendar();
                                                                        // The start date is parsed in the current culture,
                                                                        // and a failure leaves it unset.
                                                                        string startDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13574));
                                                                        if (!string.IsNullOrEmpty(startDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.StartDate = DateTime.Parse(startDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // The end date is parsed the same way, independently
                                                                        // of the start date.
                                                                        string endDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13652));
                                                                        if (!string.IsNullOrEmpty(endDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.EndDate = DateTime.Parse(endDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string busyStatus = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13812));
                                                                        if (!string.IsNullOrEmpty(busyStatus))
                                                                        {
                                                                            try
                                                                            {
                                                                                // Any non-empty value under key 13812 gives Busy,
                                                                                // whatever the text.
                                                                                calendarJob.Calendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // Without a subject the appointment keeps its
                                                                        // default, and if that subject is null the file name
                                                                        // below cannot be built.
                                                                        string subject = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10126));
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string location = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                        if (!string.IsNullOrEmpty(location))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.Location = location;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // processEncryptedCalendar runs after all fields are
                                                                        // set and before the file is written, so its changes
                                                                        // are saved.
                                                                        this.processEncryptedCalendar(calendarJob.Calendar, ss);
                                                                        try
                                                                        {
                                                                            // Four looked-up strings in the subject are each
                                                                            // replaced by string 162 before it is used as the
                                                                            // file name. A null subject makes Replace throw, and
                                                                            // the empty catch at the end of this branch skips
                                                                            // the item without a message.
                                                                            string safeName = calendarJob.Calendar.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                            // Appointments in this mode are saved in MSG format
                                                                            // with extension string 15742, like contacts, tasks
                                                                            // and mail.
                                                                            calendarJob.Calendar.Save(string.Concat(new string[]
                                                                            {
                                                                                outputFolder,
                                                                                StringLookup.Strings.Get(14756),
                                                                                safeName,
                                                                                counter.SavedItems.ToString(),
                                                                                StringLookup.Strings.Get(15742)
                                                                            }), AppointmentSaveFormat.Msg);
                                                                        }
                                                                        catch
                                                                        {
                                                                            // The rethrow sends a save failure to the silent
                                                                            // catch below, so the report step is skipped for
                                                                            // this appointment.
                                                                            throw;
                                                                        }
                                                                        // From the worker thread,
                                                                        // ReportSubfolderCalendarSaved runs on the owning
                                                                        // thread.
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            MethodInvoker calendarMethod = new MethodInvoker(calendarJob.ReportSubfolderCalendarSaved);
                                                                            this.StartButton.Invoke(calendarMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ExportProgressBar.Value = counter.SavedItems;
                                                                            // Here the calendar status text uses prefix string
                                                                            // 15666, whereas the store mode uses string 15566
                                                                            // for appointments.
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15666) + calendarJob.Calendar.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else if (ss.doctype == StringLookup.Strings.Get(2044) || ss.doctype == StringLookup.Strings.Get(2044))
                                                                {
                                                                    // Tasks are counted and checked against the limit
                                                                    // before anything is built.
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        // FileTaskJob bundles the counter, progress, name
                                                                        // state and the task for ReportSubfolderTaskSaved.
                                                                        ExportOption.FileTaskJob taskJob = new ExportOption.FileTaskJob();
                                                                        taskJob.SavedCounter = counter;
                                                                        taskJob.SubfolderProgress = progress;
                                                                        taskJob.FolderNameState = folderState;
                                                                        taskJob.Task = new MapiTask();
                                                                        // The start date uses key 13574, shared with
                                                                        // appointments, and is left unset if it does not
                                                                        // parse.
                                                                        string startDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13574));
                                                                        if (!string.IsNullOrEmpty(startDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.StartDate = DateTime.Parse(startDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // The due date uses key 15640 and follows the same
                                                                        // parse rule.
                                                                        string dueDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(15640));
                                                                        if (!string.IsNullOrEmpty(dueDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.DueDate = DateTime.Parse(dueDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // The subject uses key 10126. An empty value leaves
                                                                        // the default, which the file name step below
                                                                        // depends on.
                                                                        string subject = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10126));
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // ApplyMessageBodies runs before the file is
                                                                        // written, so what it sets is part of the saved
                                                                        // task.
                                                                        this.ApplyMessageBodies(taskJob.Task, ss);
                                                                        try
                                                                        {
                                                                            // The subject is cleaned with the same four
                                                                            // replacements by string 162 as for the other types.
                                                                            string safeName = taskJob.Task.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                            // The task is saved in MSG format under the same
                                                                            // name pattern: folder, separator, cleaned subject,
                                                                            // counter, extension string 15742.
                                                                            taskJob.Task.Save(string.Concat(new string[]
                                                                            {
                                                                                outputFolder,
                                                                                StringLookup.Strings.Get(14756),
                                                                                safeName,
                                                                                counter.SavedItems.ToString(),
                                                                                StringLookup.Strings.Get(15742)
                                                                            }), TaskSaveFormat.Msg);
                                                                        }
                                                                        catch
                                                                        {
                                                                            // A failed save leaves this branch through its
                                                                            // silent catch, so the task is not reported and its
                                                                            // number is skipped.
                                                                            throw;
                                                                        }
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            // From the worker thread, ReportSubfolderTaskSaved
                                                                            // runs on the owning thread.
                                                                            MethodInvoker taskMethod = new MethodInvoker(taskJob.ReportSubfolderTaskSaved);
                                                                            this.StartButton.Invoke(taskMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ExportProgressBar.Value = counter.SavedItems;
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15666) + taskJob.Task.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Documents of every other type are written as mail
                                                                    // through a temporary EML file.
                                                                    ExportOption.FileMailJob mailJob = new ExportOption.FileMailJob();
                                                                    mailJob.SavedCounter = counter;
                                                                    mailJob.SubfolderProgress = progress;
                                                                    mailJob.FolderNameState = folderState;
                                                                    // The slot is taken before the temporary file is
                                                                    // built, so a document that fails later still counts
                                                                    // toward the 30.
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    // The temporary name is the temp folder, the counter
                                                                    // and string 15702, reused folder after folder
                                                                    // because the counter restarts.
                                                                    string path = Path.GetTempPath() + counter.SavedItems.ToString() + StringLookup.Strings.Get(15702);
                                                                    // The path that CreateMimeFile returns is the one
                                                                    // loaded next.
                                                                    path = this.CreateMimeFile(path, ss, false);
                                                                    MailMessage message = MailMessage.Load(path);
                                                                    mailJob.Message = MapiMessage.FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
                                                                    // processEncryptedMail changes the converted message
                                                                    // before it is saved.
                                                                    this.processEncryptedMail(mailJob.Message, ss);
                                                                    try
                                                                    {
                                                                        // A null Subject makes this Replace chain throw, and
                                                                        // the mail branch has no catch of its own.
                                                                        string safeName = mailJob.Message.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                        // The mail item is written with
                                                                        // SaveOptions.DefaultMsg to outputFolder under the
                                                                        // same name pattern as the other types.
                                                                        mailJob.Message.Save(string.Concat(new string[]
                                                                        {
                                                                            outputFolder,
                                                                            StringLookup.Strings.Get(14756),
                                                                            safeName,
                                                                            counter.SavedItems.ToString(),
                                                                            StringLookup.Strings.Get(15742)
                                                                        }), SaveOptions.DefaultMsg);
                                                                    }
                                                                    catch
                                                                    {
                                                                        // The rethrow takes a save error past this branch to
                                                                        // the document-level handler, where it is ignored
                                                                        // without a message.
                                                                        throw;
                                                                    }
                                                                    if (this.StartButton.InvokeRequired)
                                                                    {
                                                                        // From the worker thread,
                                                                        // ReportSubfolderMessageSaved runs on the owning
                                                                        // thread.
                                                                        MethodInvoker messageMethod = new MethodInvoker(mailJob.ReportSubfolderMessageSaved);
                                                                        this.StartButton.Invoke(messageMethod);
                                                                    }
                                                                    else
                                                                    {
                                                                        this.ExportProgressBar.Value = counter.SavedItems;
                                                                        this.StatusLabel.Text = StringLookup.Strings.Get(15666) + mailJob.Message.Subject;
                                                                        if (this.currentSavingLog != null)
                                                                        {
                                                                            this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                            this.folderListView.Refresh();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The parsed document is dropped before the next
                                                    // file.
                                                    ss = null;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if (this.export_mode == StringLookup.Strings.Get(15754))
                {
                    // Only appointments are exported in this mode, each as an ICS file in the
                    // mirrored directory tree. Every other document is skipped.
                    foreach (clsFolderList folderItem in this.FolderList)
                    {
                        if (folderItem.TreeNode.Checked)
                        {
                            // CalendarFolderInfo keeps the node path in ItemName, and the progress
                            // and job objects of this mode read it.
                            ExportOption.CalendarFolderInfo folderState = new ExportOption.CalendarFolderInfo();
                            folderState.ItemName = folderItem.TreeNode.FullPath;
                            // The output directory is built the same way as in the other file
                            // modes, from destinationPath, string 14756 and the node path without
                            // DXLFolderPath.
                            string outputFolder = this.destinationPath + StringLookup.Strings.Get(14756) + folderState.ItemName.Replace(this.DXLFolderPath, "");
                            // Each occurrence of string 15734 in the output path becomes string
                            // 14756.
                            outputFolder = outputFolder.Replace(StringLookup.Strings.Get(15734), StringLookup.Strings.Get(14756));
                            // The directory is created before the per-folder try, so a failure
                            // here ends the export.
                            Directory.CreateDirectory(outputFolder);
                            this.currentSavingLog = new savingLogProgress();
                            this.currentSavingLog.folder_path = outputFolder;
                            this.currentSavingLog.loaded_message_count = 0L;
                            this.currentSavingLog.saved_message_count = 0L;
                            try
                            {
                                DirectoryInfo directoryInfo = new DirectoryInfo(folderItem.TreeNode.FullPath);
                                if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                {
                                    // CalendarFolderContext is this mode's progress object, and
                                    // BeginItemExport is invoked for the start of a folder.
                                    ExportOption.CalendarFolderContext progress = new ExportOption.CalendarFolderContext();
                                    progress.ItemNameState = folderState;
                                    progress.ExportForm = this;
                                    // The total counts every file in the directory, including
                                    // files that are not appointments.
                                    progress.TotalItems = directoryInfo.GetFiles().Count<FileInfo>();
                                    if (this.StartButton.InvokeRequired)
                                    {
                                        MethodInvoker folderMethod = new MethodInvoker(progress.BeginItemExport);
                                        this.StartButton.Invoke(folderMethod);
                                    }
                                    else
                                    {
                                        this.ExportProgressBar.Maximum = progress.TotalItems;
                                        // This mode's folder status uses prefix string 15764
                                        // instead of string 15504.
                                        this.StatusLabel.Text = StringLookup.Strings.Get(15764) + folderState.ItemName;
                                        if (this.currentSavingLog != null)
                                        {
                                            this.currentSavingLog.loaded_message_count = progress.TotalItems;
                                            this.folderListView.AddObject(this.currentSavingLog);
                                            this.folderListView.RefreshObject(this.currentSavingLog);
                                            this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                        }
                                    }
                                    if (progress.TotalItems > 0)
                                    {
                                        // CalendarCounter is created per folder, so the limit and
                                        // the file numbering restart for each folder.
                                        ExportOption.CalendarCounter counter = new ExportOption.CalendarCounter();
                                        counter.SavedItems = 0;
                                        FileInfo[] fileData = directoryInfo.GetFiles();
                                        for (int i = 0; i < fileData.Length; i++)
                                        {
                                            FileInfo fileInfo = fileData[i];
                                            string extension = fileInfo.Extension;
                                            // Only files whose extension equals string 9990
                                            // exactly are parsed.
                                            if (extension == StringLookup.Strings.Get(9990))
                                            {
                                                try
                                                {
                                                    var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                    if (ss != null && ss.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            if (ss.doctype == null)
                                                            {
                                                                ss.doctype = StringLookup.Strings.Get(2166);
                                                            }
                                                            // The same six exclusions apply, and a document is
                                                            // exported only if its type is exactly string 13554
                                                            // or 1848. Any other document passes without being
                                                            // counted, so in this mode the 30-item limit counts
                                                            // appointments only.
                                                            if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)) && (ss.doctype == StringLookup.Strings.Get(13554) || ss.doctype == StringLookup.Strings.Get(1848)))
                                                            {
                                                                // The limit check comes before the appointment is
                                                                // built, so the 31st appointment stops the folder.
                                                                counter.SavedItems++;
                                                                if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                {
                                                                    break;
                                                                }
                                                                try
                                                                {
                                                                    // CalendarItemJob carries the counter as
                                                                    // ItemCountState, the progress as ItemProgress and
                                                                    // the name state as ItemNameState for
                                                                    // ReportItemCalendarSaved.
                                                                    ExportOption.CalendarItemJob calendarJob = new ExportOption.CalendarItemJob();
                                                                    calendarJob.ItemCountState = counter;
                                                                    calendarJob.ItemProgress = progress;
                                                                    calendarJob.ItemNameState = folderState;
                                                                    calendarJob.Calendar = new MapiCalendar();
                                                                    // Start and end are filled as in the other modes:
                                                                    // current-culture parsing, and the value is left
                                                                    // unset on failure.
                                                                    string startDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13574));
                                                                    if (!string.IsNullOrEmpty(startDate))
                                                                    {
                                                                        try
                                                                        {
                                                                            calendarJob.Calendar.StartDate = DateTime.Parse(startDate);
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    string endDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13652));
                                                                    if (!string.IsNullOrEmpty(endDate))
                                                                    {
                                                                        try
                                                                        {
                                                                            calendarJob.Calendar.EndDate = DateTime.Parse(endDate);
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    // A present status value of any kind sets Busy.
                                                                    string busyStatus = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13812));
                                                                    if (!string.IsNullOrEmpty(busyStatus))
                                                                    {
                                                                        try
                                                                        {
                                                                            calendarJob.Calendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    // The subject is set only when key 10126 yields
                                                                    // text. It feeds the file name below.
                                                                    string subject = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10126));
                                                                    if (!string.IsNullOrEmpty(subject))
                                                                    {
                                                                        try
                                                                        {
                                                                            calendarJob.Calendar.Subject = subject;
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    // The location comes from key 10786, as in the other
                                                                    // calendar branches.
                                                                    string location = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                    if (!string.IsNullOrEmpty(location))
                                                                    {
                                                                        try
                                                                        {
                                                                            calendarJob.Calendar.Location = location;
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    // processEncryptedCalendar runs before the file is
                                                                    // written.
                                                                    this.processEncryptedCalendar(calendarJob.Calendar, ss);
                                                                    try
                                                                    {
                                                                        // The four replacements by string 162 are applied to
                                                                        // the subject before it becomes part of the file
                                                                        // name.
                                                                        string safeName = calendarJob.Calendar.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                        // The appointment is saved with
                                                                        // AppointmentSaveFormat.Ics and extension string
                                                                        // 15808. The counter in the name keeps two
                                                                        // appointments with the same subject apart.
                                                                        calendarJob.Calendar.Save(string.Concat(new string[]
                                                                        {
                                                                            outputFolder,
                                                                            StringLookup.Strings.Get(14756),
                                                                            safeName,
                                                                            counter.SavedItems.ToString(),
                                                                            StringLookup.Strings.Get(15808)
                                                                        }), AppointmentSaveFormat.Ics);
                                                                    }
                                                                    catch
                                                                    {
                                                                        // A save error goes on to the silent catch below, so
                                                                        // the appointment is neither reported nor retried.
                                                                        throw;
                                                                    }
                                                                    if (this.StartButton.InvokeRequired)
                                                                    {
                                                                        // From the worker thread, ReportItemCalendarSaved
                                                                        // runs on the owning thread.
                                                                        MethodInvoker calendarMethod = new MethodInvoker(calendarJob.ReportItemCalendarSaved);
                                                                        this.StartButton.Invoke(calendarMethod);
                                                                    }
                                                                    else
                                                                    {
                                                                        this.ExportProgressBar.Value = counter.SavedItems;
                                                                        // The status text for saved appointments here starts
                                                                        // with string 15566.
                                                                        this.StatusLabel.Text = StringLookup.Strings.Get(15566) + calendarJob.Calendar.Subject;
                                                                        if (this.currentSavingLog != null)
                                                                        {
                                                                            this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                            this.folderListView.Refresh();
                                                                        }
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The parsed document is released before the next
                                                    // file.
                                                    ss = null;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if (this.export_mode == StringLookup.Strings.Get(15820))
                {
                    // Only contacts are written in this mode, each as a vCard file. There is no
                    // branch for other types, so they are skipped and not counted.
                    foreach (clsFolderList folderItem in this.FolderList)
                    {
                        if (folderItem.TreeNode.Checked)
                        {
                            // ChildNameState holds this folder's node path in ChildName.
                            ExportOption.ChildNameState folderState = new ExportOption.ChildNameState();
                            folderState.ChildName = folderItem.TreeNode.FullPath;
                            // The output directory is mirrored from the node path under
                            // destinationPath, as in the other file modes.
                            string outputFolder = this.destinationPath + StringLookup.Strings.Get(14756) + folderState.ChildName.Replace(this.DXLFolderPath, "");
                            outputFolder = outputFolder.Replace(StringLookup.Strings.Get(15734), StringLookup.Strings.Get(14756));
                            // Creating the directory before the per-folder try means a failure
                            // here stops the whole export.
                            Directory.CreateDirectory(outputFolder);
                            this.currentSavingLog = new savingLogProgress();
                            this.currentSavingLog.folder_path = outputFolder;
                            this.currentSavingLog.loaded_message_count = 0L;
                            this.currentSavingLog.saved_message_count = 0L;
                            try
                            {
                                DirectoryInfo directoryInfo = new DirectoryInfo(folderItem.TreeNode.FullPath);
                                if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                {
                                    // ChildProgressUpdater holds the file total as TotalChildren,
                                    // and BeginChildExport is invoked for the start of a folder.
                                    ExportOption.ChildProgressUpdater progress = new ExportOption.ChildProgressUpdater();
                                    progress.ChildNameState = folderState;
                                    progress.ExportForm = this;
                                    // TotalChildren counts every file, not only contacts.
                                    progress.TotalChildren = directoryInfo.GetFiles().Count<FileInfo>();
                                    if (this.StartButton.InvokeRequired)
                                    {
                                        MethodInvoker folderMethod = new MethodInvoker(progress.BeginChildExport);
                                        this.StartButton.Invoke(folderMethod);
                                    }
                                    else
                                    {
                                        this.ExportProgressBar.Maximum = progress.TotalChildren;
                                        this.StatusLabel.Text = StringLookup.Strings.Get(15504) + folderState.ChildName;
                                        if (this.currentSavingLog != null)
                                        {
                                            this.currentSavingLog.loaded_message_count = progress.TotalChildren;
                                            this.folderListView.AddObject(this.currentSavingLog);
                                            this.folderListView.RefreshObject(this.currentSavingLog);
                                            this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                        }
                                    }
                                    if (progress.TotalChildren > 0)
                                    {
                                        // ChildCountState is the per-folder counter for this mode.
                                        ExportOption.ChildCountState counter = new ExportOption.ChildCountState();
                                        counter.SavedItems = 0;
                                        FileInfo[] fileData = directoryInfo.GetFiles();
                                        for (int i = 0; i < fileData.Length; i++)
                                        {
                                            FileInfo fileInfo = fileData[i];
                                            string extension = fileInfo.Extension;
                                            if (extension == StringLookup.Strings.Get(9990))
                                            {
                                                try
                                                {
                                                    var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                    if (ss != null && ss.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            if (ss.doctype == null)
                                                            {
                                                                ss.doctype = StringLookup.Strings.Get(2166);
                                                            }
                                                            // After the six exclusions, only the contact test
                                                            // below leads anywhere. Documents of any other type
                                                            // fall through without being counted.
                                                            if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)))
                                                            {
                                                                if (ss.doctype == StringLookup.Strings.Get(2018) || ss.doctype == StringLookup.Strings.Get(1918))
                                                                {
                                                                    // Only contacts raise the counter here, so up to 30
                                                                    // contacts per folder are written when the limit
                                                                    // applies.
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        // ContactChildUpdater carries the counter, the
                                                                        // progress, the name state and the contact for
                                                                        // ReportChildContactSaved.
                                                                        ExportOption.ContactChildUpdater contactJob = new ExportOption.ContactChildUpdater();
                                                                        contactJob.SavedCounter = counter;
                                                                        contactJob.ChildProgress = progress;
                                                                        contactJob.ChildNameState = folderState;
                                                                        contactJob.Contact = new MapiContact();
                                                                        // The contact is filled with the same
                                                                        // key-to-property mapping as in the other contact
                                                                        // branches.
                                                                        string displayName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10544));
                                                                        if (!string.IsNullOrEmpty(displayName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.DisplayName = displayName;
                                                                        }
                                                                        string title = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10338));
                                                                        string profession = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10662));
                                                                        if (!string.IsNullOrEmpty(title))
                                                                        {
                                                                            // With a title, a new professional set is built from
                                                                            // title and profession.
                                                                            contactJob.Contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(title, profession);
                                                                        }
                                                                        if (!string.IsNullOrEmpty(profession))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.Profession = profession;
                                                                        }
                                                                        string department = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10720));
                                                                        if (!string.IsNullOrEmpty(department))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.DepartmentName = department;
                                                                        }
                                                                        string officeLocation = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                        if (!string.IsNullOrEmpty(officeLocation))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.OfficeLocation = officeLocation;
                                                                        }
                                                                        string assistant = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10844));
                                                                        if (!string.IsNullOrEmpty(assistant))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.Assistant = assistant;
                                                                        }
                                                                        string managerName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10906));
                                                                        if (!string.IsNullOrEmpty(managerName))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.ManagerName = managerName;
                                                                        }
                                                                        string spouseName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10960));
                                                                        if (!string.IsNullOrEmpty(spouseName))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.SpouseName = spouseName;
                                                                        }
                                                                        string children = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11010));
                                                                        if (!string.IsNullOrEmpty(children))
                                                                        {
                                                                            // Children split on each single space, and empty
                                                                            // pieces between adjacent spaces are kept.
                                                                            contactJob.Contact.PersonalInfo.Children = children.Split(new char[]
                                                                            {
                                                                                ' '
                                                                            });
                                                                        }
                                                                        string businessPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11068));
                                                                        if (!string.IsNullOrEmpty(businessPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                                                        }
                                                                        string businessFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11162));
                                                                        if (!string.IsNullOrEmpty(businessFax))
                                                                        {
                                                                            contactJob.Contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                                                        }
                                                                        string mobilePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11268));
                                                                        if (!string.IsNullOrEmpty(mobilePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.MobileTelephoneNumber = mobilePhone;
                                                                        }
                                                                        string assistantPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11354));
                                                                        if (!string.IsNullOrEmpty(assistantPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.AssistantTelephoneNumber = assistantPhone;
                                                                        }
                                                                        string primaryPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11432));
                                                                        if (!string.IsNullOrEmpty(primaryPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.PrimaryTelephoneNumber = primaryPhone;
                                                                        }
                                                                        string homeFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11502));
                                                                        if (!string.IsNullOrEmpty(homeFax))
                                                                        {
                                                                            contactJob.Contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                                                        }
                                                                        string personalHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11600));
                                                                        if (!string.IsNullOrEmpty(personalHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.PersonalHomePage = personalHomePage;
                                                                        }
                                                                        string workPostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11654));
                                                                        if (!string.IsNullOrEmpty(workPostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                                                        }
                                                                        string workCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11716));
                                                                        if (!string.IsNullOrEmpty(workCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                                                        }
                                                                        string homePostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11794));
                                                                        if (!string.IsNullOrEmpty(homePostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                                                        }
                                                                        string homeCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11832));
                                                                        if (!string.IsNullOrEmpty(homeCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                                                        }
                                                                        string homeAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12044));
                                                                        if (!string.IsNullOrEmpty(homeAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                                                        }
                                                                        string fileUnder = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12114));
                                                                        if (!string.IsNullOrEmpty(fileUnder))
                                                                        {
                                                                            contactJob.Contact.NameInfo.FileUnder = fileUnder;
                                                                        }
                                                                        string business2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12172));
                                                                        if (!string.IsNullOrEmpty(business2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Business2TelephoneNumber = business2Phone;
                                                                        }
                                                                        string homePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12238));
                                                                        if (!string.IsNullOrEmpty(homePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.HomeTelephoneNumber = homePhone;
                                                                        }
                                                                        string home2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12304));
                                                                        if (!string.IsNullOrEmpty(home2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Home2TelephoneNumber = home2Phone;
                                                                        }
                                                                        string pager = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12370));
                                                                        if (!string.IsNullOrEmpty(pager))
                                                                        {
                                                                            contactJob.Contact.Telephones.PagerTelephoneNumber = pager;
                                                                        }
                                                                        string surname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12544));
                                                                        if (!string.IsNullOrEmpty(surname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Surname = surname;
                                                                        }
                                                                        string initials = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12590));
                                                                        if (!string.IsNullOrEmpty(initials))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Initials = initials;
                                                                        }
                                                                        string workStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12706));
                                                                        if (!string.IsNullOrEmpty(workStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                                                        }
                                                                        string workCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12808));
                                                                        if (!string.IsNullOrEmpty(workCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.City = workCity;
                                                                        }
                                                                        string workState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12874));
                                                                        if (!string.IsNullOrEmpty(workState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                                                        }
                                                                        string homeStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12944));
                                                                        if (!string.IsNullOrEmpty(homeStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                                                        }
                                                                        string homeCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13022));
                                                                        if (!string.IsNullOrEmpty(homeCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                                                        }
                                                                        string homeState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13064));
                                                                        if (!string.IsNullOrEmpty(homeState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                                                        }
                                                                        string nickname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10316));
                                                                        if (!string.IsNullOrEmpty(nickname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Nickname = nickname;
                                                                        }
                                                                        string workAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13150));
                                                                        if (!string.IsNullOrEmpty(workAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                                                        }
                                                                        string middleName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13236));
                                                                        if (!string.IsNullOrEmpty(middleName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.MiddleName = middleName;
                                                                        }
                                                                        string email = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13314));
                                                                        if (!string.IsNullOrEmpty(email))
                                                                        {
                                                                            // The first e-mail entry gets the same value as both
                                                                            // display name and address.
                                                                            contactJob.Contact.ElectronicAddresses.Email1.DisplayName = email;
                                                                            contactJob.Contact.ElectronicAddresses.Email1.EmailAddress = email;
                                                                        }
                                                                        string businessHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13384));
                                                                        if (!string.IsNullOrEmpty(businessHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.BusinessHomePage = businessHomePage;
                                                                        }
                                                                        string body = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13470));
                                                                        // A whitespace-only body is trimmed to empty and not
                                                                        // set.
                                                                        body = body.Trim();
                                                                        if (!string.IsNullOrEmpty(body))
                                                                        {
                                                                            contactJob.Contact.Body = this.CleanBodyText(body);
                                                                        }
                                                                        // An event set is built and attached for every
                                                                        // contact.
                                                                        MapiContactEventPropertySet eventSet = new MapiContactEventPropertySet();
                                                                        try
                                                                        {
                                                                            string birthday = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11886));
                                                                            string anniversary = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12432));
                                                                            if (birthday != null && birthday.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // The birthday parse uses the current culture, and
                                                                                    // failures are ignored.
                                                                                    eventSet.Birthday = DateTime.Parse(birthday);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                            if (anniversary != null && anniversary.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    // The anniversary is parsed the same way,
                                                                                    // independently of the birthday.
                                                                                    eventSet.WeddingAnniversary = DateTime.Parse(anniversary);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                        }
                                                                        catch (Exception)
                                                                        {
                                                                        }
                                                                        contactJob.Contact.Events = eventSet;
                                                                        try
                                                                        {
                                                                            // The cleaned subject becomes part of the vCard file
                                                                            // name. A null Subject makes Replace throw, and the
                                                                            // contact catch below shows that error.
                                                                            string safeName = contactJob.Contact.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                            // Saved with ContactSaveFormat.VCard and extension
                                                                            // string 15830. The counter in the name keeps
                                                                            // contacts with equal subjects apart.
                                                                            contactJob.Contact.Save(string.Concat(new string[]
                                                                            {
                                                                                outputFolder,
                                                                                StringLookup.Strings.Get(14756),
                                                                                safeName,
                                                                                counter.SavedItems.ToString(),
                                                                                StringLookup.Strings.Get(15830)
                                                                            }), ContactSaveFormat.VCard);
                                                                        }
                                                                        catch
                                                                        {
                                                                            // The rethrow lets the contact catch below show the
                                                                            // save error in a message box.
                                                                            throw;
                                                                        }
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            // From the worker thread, ReportChildContactSaved
                                                                            // runs on the owning thread.
                                                                            MethodInvoker contactMethod = new MethodInvoker(contactJob.ReportChildContactSaved);
                                                                            this.StartButton.Invoke(contactMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ExportProgressBar.Value = counter.SavedItems;
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15566) + contactJob.Contact.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Failed contacts are shown one box at a time, and
                                                                        // the worker waits for each box to close.
                                                                        MessageBox.Show(ex.Message);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The parsed document is released before the next
                                                    // file.
                                                    ss = null;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if (this.export_mode == StringLookup.Strings.Get(15842))
                {
                    // Only mail-type documents are exported in this mode, each as an EML file in
                    // the mirrored directory tree.
                    foreach (clsFolderList folderItem in this.FolderList)
                    {
                        if (folderItem.TreeNode.Checked)
                        {
                            // MailFolderInfo keeps the node path in SubchildName.
                            ExportOption.MailFolderInfo folderState = new ExportOption.MailFolderInfo();
                            folderState.SubchildName = folderItem.TreeNode.FullPath;
                            // The output directory is built from destinationPath, string 14756 and
                            // the node path without DXLFolderPath.
                            string outputFolder = this.destinationPath + StringLookup.Strings.Get(14756) + folderState.SubchildName.Replace(this.DXLFolderPath, "");
                            outputFolder = outputFolder.Replace(StringLookup.Strings.Get(15734), StringLookup.Strings.Get(14756));
                            // The directory is created before the per-folder try.
                            Directory.CreateDirectory(outputFolder);
                            this.currentSavingLog = new savingLogProgress();
                            this.currentSavingLog.folder_path = outputFolder;
                            this.currentSavingLog.loaded_message_count = 0L;
                            this.currentSavingLog.saved_message_count = 0L;
                            try
                            {
                                DirectoryInfo directoryInfo = new DirectoryInfo(folderItem.TreeNode.FullPath);
                                if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                {
                                    // MailFolderContext holds the total as TotalSubchildren, and
                                    // BeginSubchildExport is invoked for the start of a folder.
                                    ExportOption.MailFolderContext progress = new ExportOption.MailFolderContext();
                                    progress.SubchildNameState = folderState;
                                    progress.ExportForm = this;
                                    progress.TotalSubchildren = directoryInfo.GetFiles().Count<FileInfo>();
                                    if (this.StartButton.InvokeRequired)
                                    {
                                        MethodInvoker folderMethod = new MethodInvoker(progress.BeginSubchildExport);
                                        this.StartButton.Invoke(folderMethod);
                                    }
                                    else
                                    {
                                        this.ExportProgressBar.Maximum = progress.TotalSubchildren;
                                        this.StatusLabel.Text = StringLookup.Strings.Get(15504) + folderState.SubchildName;
                                        if (this.currentSavingLog != null)
                                        {
                                            this.currentSavingLog.loaded_message_count = progress.TotalSubchildren;
                                            this.folderListView.AddObject(this.currentSavingLog);
                                            this.folderListView.RefreshObject(this.currentSavingLog);
                                            this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                        }
                                    }
                                    if (progress.TotalSubchildren > 0)
                                    {
                                        // MailCounter is per folder. It numbers both the temporary
                                        // files and the output names.
                                        ExportOption.MailCounter counter = new ExportOption.MailCounter();
                                        counter.SavedItems = 0;
                                        FileInfo[] fileData = directoryInfo.GetFiles();
                                        for (int i = 0; i < fileData.Length; i++)
                                        {
                                            FileInfo fileInfo = fileData[i];
                                            string extension = fileInfo.Extension;
                                            if (extension == StringLookup.Strings.Get(9990))
                                            {
                                                try
                                                {
                                                    var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                    if (ss != null && ss.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            if (ss.doctype == null)
                                                            {
                                                                ss.doctype = StringLookup.Strings.Get(2166);
                                                            }
                                                            // On top of the six exclusions, this test rejects
                                                            // the contact, calendar and task types. Only
                                                            // documents that would take the mail path in the
                                                            // other modes are exported, and only they use slots
                                                            // of the limit.
                                                            if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)) && !(ss.doctype == StringLookup.Strings.Get(2018)) && !(ss.doctype == StringLookup.Strings.Get(1918)) && !(ss.doctype == StringLookup.Strings.Get(13554)) && !(ss.doctype == StringLookup.Strings.Get(1848)) && !(ss.doctype == StringLookup.Strings.Get(2044)) && !(ss.doctype == StringLookup.Strings.Get(2044)))
                                                            {
                                                                // MailItemJob carries the counter, the progress and
                                                                // the name state for ReportSubchildMessageSaved.
                                                                ExportOption.MailItemJob mailJob = new ExportOption.MailItemJob();
                                                                mailJob.SavedCounter = counter;
                                                                mailJob.SubchildProgress = progress;
                                                                mailJob.SubchildNameState = folderState;
                                                                // The count is raised before the temporary file is
                                                                // built, so a document that fails to convert still
                                                                // takes a number.
                                                                counter.SavedItems++;
                                                                if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                {
                                                                    break;
                                                                }
                                                                // The temporary path uses the temp folder, the
                                                                // counter and string 15702, the same suffix the
                                                                // final file uses.
                                                                string path = Path.GetTempPath() + counter.SavedItems.ToString() + StringLookup.Strings.Get(15702);
                                                                // The path that CreateMimeFile returns is the one
                                                                // loaded.
                                                                path = this.CreateMimeFile(path, ss, false);
                                                                MailMessage message = MailMessage.Load(path);
                                                                // The loaded message is converted to a MapiMessage
                                                                // with Unicode string properties.
                                                                mailJob.Message = MapiMessage.FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
                                                                // processEncryptedMail may change the message before
                                                                // it is written out.
                                                                this.processEncryptedMail(mailJob.Message, ss);
                                                                try
                                                                {
                                                                    // The subject is cleaned with the four replacements
                                                                    // by string 162. A null subject throws here, outside
                                                                    // any catch of this branch.
                                                                    string safeName = mailJob.Message.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                    // The final file uses string 15702 as its extension,
                                                                    // like the temporary file, but is placed in
                                                                    // outputFolder. It is written with
                                                                    // SaveOptions.DefaultEml from the converted message.
                                                                    mailJob.Message.Save(string.Concat(new string[]
                                                                    {
                                                                        outputFolder,
                                                                        StringLookup.Strings.Get(14756),
                                                                        safeName,
                                                                        counter.SavedItems.ToString(),
                                                                        StringLookup.Strings.Get(15702)
                                                                    }), SaveOptions.DefaultEml);
                                                                }
                                                                catch
                                                                {
                                                                    // A save error goes on to the document-level
                                                                    // handler, which ignores it.
                                                                    throw;
                                                                }
                                                                if (this.StartButton.InvokeRequired)
                                                                {
                                                                    // From the worker thread, ReportSubchildMessageSaved
                                                                    // runs on the owning thread.
                                                                    MethodInvoker messageMethod = new MethodInvoker(mailJob.ReportSubchildMessageSaved);
                                                                    this.StartButton.Invoke(messageMethod);
                                                                }
                                                                else
                                                                {
                                                                    this.ExportProgressBar.Value = counter.SavedItems;
                                                                    this.StatusLabel.Text = StringLookup.Strings.Get(15666) + mailJob.Message.Subject;
                                                                    if (this.currentSavingLog != null)
                                                                    {
                                                                        this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                        this.folderListView.Refresh();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The parsed document is released before the next
                                                    // file.
                                                    ss = null;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if (this.export_mode == StringLookup.Strings.Get(15852))
                {
                    // Only mail-type documents are exported here, each as an EMLX file in the
                    // mirrored directory tree.
                    foreach (clsFolderList folderItem in this.FolderList)
                    {
                        if (folderItem.TreeNode.Checked)
                        {
                            // EmlxFolderInfo keeps the node path in PathName.
                            ExportOption.EmlxFolderInfo folderState = new ExportOption.EmlxFolderInfo();
                            folderState.PathName = folderItem.TreeNode.FullPath;
                            // The output directory comes from destinationPath, string 14756 and
                            // the node path without DXLFolderPath.
                            string outputFolder = this.destinationPath + StringLookup.Strings.Get(14756) + folderState.PathName.Replace(this.DXLFolderPath, "");
                            outputFolder = outputFolder.Replace(StringLookup.Strings.Get(15734), StringLookup.Strings.Get(14756));
                            // The directory is created before the per-folder try, so a failure
                            // ends the export.
                            Directory.CreateDirectory(outputFolder);
                            this.currentSavingLog = new savingLogProgress();
                            this.currentSavingLog.folder_path = outputFolder;
                            this.currentSavingLog.loaded_message_count = 0L;
                            this.currentSavingLog.saved_message_count = 0L;
                            try
                            {
                                DirectoryInfo directoryInfo = new DirectoryInfo(folderItem.TreeNode.FullPath);
                                if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                {
                                    // EmlxFolderContext holds the total as TotalPaths, and
                                    // BeginPathExport is invoked for the start of a folder.
                                    ExportOption.EmlxFolderContext progress = new ExportOption.EmlxFolderContext();
                                    progress.PathNameState = folderState;
                                    progress.ExportForm = this;
                                    progress.TotalPaths = directoryInfo.GetFiles().Count<FileInfo>();
                                    if (this.StartButton.InvokeRequired)
                                    {
                                        MethodInvoker folderMethod = new MethodInvoker(progress.BeginPathExport);
                                        this.StartButton.Invoke(folderMethod);
                                    }
                                    else
                                    {
                                        this.ExportProgressBar.Maximum = progress.TotalPaths;
                                        // As in the calendar-only mode, the folder status prefix
                                        // here is string 15764.
                                        this.StatusLabel.Text = StringLookup.Strings.Get(15764) + folderState.PathName;
                                        if (this.currentSavingLog != null)
                                        {
                                            this.currentSavingLog.loaded_message_count = progress.TotalPaths;
                                            this.folderListView.AddObject(this.currentSavingLog);
                                            this.folderListView.RefreshObject(this.currentSavingLog);
                                            this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                        }
                                    }
                                    if (progress.TotalPaths > 0)
                                    {
                                        // EmlxCounter restarts at zero for each folder.
                                        ExportOption.EmlxCounter counter = new ExportOption.EmlxCounter();
                                        counter.SavedItems = 0;
                                        FileInfo[] fileData = directoryInfo.GetFiles();
                                        for (int i = 0; i < fileData.Length; i++)
                                        {
                                            FileInfo fileInfo = fileData[i];
                                            string extension = fileInfo.Extension;
                                            if (extension == StringLookup.Strings.Get(9990))
                                            {
                                                try
                                                {
                                                    var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                    if (ss != null && ss.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            if (ss.doctype == null)
                                                            {
                                                                ss.doctype = StringLookup.Strings.Get(2166);
                                                            }
                                                            // The same combined test as in the EML mode: the six
                                                            // exclusions plus the contact, calendar and task
                                                            // types.
                                                            if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)) && !(ss.doctype == StringLookup.Strings.Get(2018)) && !(ss.doctype == StringLookup.Strings.Get(1918)) && !(ss.doctype == StringLookup.Strings.Get(13554)) && !(ss.doctype == StringLookup.Strings.Get(1848)) && !(ss.doctype == StringLookup.Strings.Get(2044)) && !(ss.doctype == StringLookup.Strings.Get(2044)))
                                                            {
                                                                // EmlxItemJob carries the counter, the progress and
                                                                // the name state for ReportPathMessageSaved.
                                                                ExportOption.EmlxItemJob mailJob = new ExportOption.EmlxItemJob();
                                                                mailJob.SavedCounter = counter;
                                                                mailJob.PathProgress = progress;
                                                                mailJob.PathNameState = folderState;
                                                                // The slot is taken before conversion, so a failed
                                                                // conversion still counts toward the limit.
                                                                counter.SavedItems++;
                                                                if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                {
                                                                    break;
                                                                }
                                                                // The temporary EML name repeats for equal counter
                                                                // values in different folders.
                                                                string path = Path.GetTempPath() + counter.SavedItems.ToString() + StringLookup.Strings.Get(15702);
                                                                path = this.CreateMimeFile(path, ss, false);
                                                                MailMessage message = MailMessage.Load(path);
                                                                mailJob.Message = MapiMessage.FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
                                                                // processEncryptedMail runs on the converted message
                                                                // before it is saved.
                                                                this.processEncryptedMail(mailJob.Message, ss);
                                                                try
                                                                {
                                                                    // The four replacements by string 162 turn the
                                                                    // subject into the file name part.
                                                                    string safeName = mailJob.Message.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                    // Saved through SaveOptions.CreateSaveOptions with
                                                                    // MailMessageSaveType.EmlxFormat, under extension
                                                                    // string 15864.
                                                                    mailJob.Message.Save(string.Concat(new string[]
                                                                    {
                                                                        outputFolder,
                                                                        StringLookup.Strings.Get(14756),
                                                                        safeName,
                                                                        counter.SavedItems.ToString(),
                                                                        StringLookup.Strings.Get(15864)
                                                                    }), SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                                }
                                                                catch
                                                                {
                                                                    // A save error leaves through the document-level
                                                                    // handler without a message.
                                                                    throw;
                                                                }
                                                                if (this.StartButton.InvokeRequired)
                                                                {
                                                                    // From the worker thread, ReportPathMessageSaved
                                                                    // runs on the owning thread.
                                                                    MethodInvoker messageMethod = new MethodInvoker(mailJob.ReportPathMessageSaved);
                                                                    this.StartButton.Invoke(messageMethod);
                                                                }
                                                                else
                                                                {
                                                                    this.ExportProgressBar.Value = counter.SavedItems;
                                                                    this.StatusLabel.Text = StringLookup.Strings.Get(15666) + mailJob.Message.Subject;
                                                                    if (this.currentSavingLog != null)
                                                                    {
                                                                        this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                        this.folderListView.Refresh();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The parsed document is released before the next
                                                    // file.
                                                    ss = null;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if (this.export_mode == StringLookup.Strings.Get(15878))
                {
                    // All exported mail goes into one file, destinationPath followed by string
                    // 15890. No per-folder directory is created or mirrored in this mode.
                    string mboxPath = this.destinationPath + StringLookup.Strings.Get(15890);
                    // A single log row serves the whole run. Its loaded count is overwritten for
                    // each folder, and it is passed to AddObject once for every folder that has
                    // files.
                    this.currentSavingLog = new savingLogProgress();
                    this.currentSavingLog.folder_path = mboxPath;
                    this.currentSavingLog.loaded_message_count = 0L;
                    this.currentSavingLog.saved_message_count = 0L;
                    // A StreamWriter built from a path alone creates the file, or overwrites an
                    // existing one, and writes UTF-8 text.
                    StreamWriter streamWriter = new StreamWriter(mboxPath);
                    // The finally below disposes the writer even when an exception leaves the
                    // folder loop. On the normal path the writer is closed first, at the end of
                    // the try.
                    try
                    {
                        // One context object is shared by every folder. FolderList2 is reassigned
                        // on each pass, so the progress object made for a folder reads that folder
                        // through it.
                        ExportOption.ExportContext exportContext = new ExportOption.ExportContext();
                        foreach (clsFolderList folderItem in this.FolderList)
                        {
                            exportContext.FolderList2 = folderItem;
                            // The checked test reads the entry through the shared context, which
                            // now holds the current folder.
                            if (exportContext.FolderList2.TreeNode.Checked)
                            {
                                // A folder that fails to list is skipped silently, and the writer
                                // stays open for the next folder.
                                try
                                {
                                    DirectoryInfo directoryInfo = new DirectoryInfo(exportContext.FolderList2.TreeNode.FullPath);
                                    if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                    {
                                        // FolderTreeProgressUpdater holds the file total as
                                        // TotalFolders, and BeginTreeExport is invoked for the
                                        // start of a folder.
                                        ExportOption.FolderTreeProgressUpdater progress = new ExportOption.FolderTreeProgressUpdater();
                                        progress.FolderListState = exportContext;
                                        progress.ExportForm = this;
                                        progress.TotalFolders = directoryInfo.GetFiles().Count<FileInfo>();
                                        if (this.StartButton.InvokeRequired)
                                        {
                                            MethodInvoker folderMethod = new MethodInvoker(progress.BeginTreeExport);
                                            this.StartButton.Invoke(folderMethod);
                                        }
                                        else
                                        {
                                            this.ExportProgressBar.Maximum = progress.TotalFolders;
                                            // The status shows string 15504 followed by the node's
                                            // full path, read through the shared context.
                                            this.StatusLabel.Text = StringLookup.Strings.Get(15504) + exportContext.FolderList2.TreeNode.FullPath;
                                            if (this.currentSavingLog != null)
                                            {
                                                this.currentSavingLog.loaded_message_count = progress.TotalFolders;
                                                this.folderListView.AddObject(this.currentSavingLog);
                                                this.folderListView.RefreshObject(this.currentSavingLog);
                                                this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                            }
                                        }
                                        if (progress.TotalFolders > 0)
                                        {
                                            // MessageCounter is created per folder, so the limit
                                            // and the temporary names restart for each folder even
                                            // though every message goes into the same output file.
                                            ExportOption.MessageCounter counter = new ExportOption.MessageCounter();
                                            counter.SavedItems = 0;
                                            FileInfo[] fileData = directoryInfo.GetFiles();
                                            for (int i = 0; i < fileData.Length; i++)
                                            {
                                                FileInfo fileInfo = fileData[i];
                                                string extension = fileInfo.Extension;
                                                // Only files whose extension equals string 9990
                                                // exactly are read.
                                                if (extension == StringLookup.Strings.Get(9990))
                                                {
                                                    try
                                                    {
                                                        var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                        if (ss != null && ss.dxldata.Count > 0)
                                                        {
                                                            try
                                                            {
                                                                if (ss.doctype == null)
                                                                {
                                                                    ss.doctype = StringLookup.Strings.Get(2166);
                                                                }
                                                                // Only mail-type documents pass: the six exclusions
                                                                // plus the contact, calendar and task types are
                                                                // rejected.
                                                                if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)) && !(ss.doctype == StringLookup.Strings.Get(2018)) && !(ss.doctype == StringLookup.Strings.Get(1918)) && !(ss.doctype == StringLookup.Strings.Get(13554)) && !(ss.doctype == StringLookup.Strings.Get(1848)) && !(ss.doctype == StringLookup.Strings.Get(2044)) && !(ss.doctype == StringLookup.Strings.Get(2044)))
                                                                {
                                                                    // MailMessageSaveContext keeps the counter as
                                                                    // Counter, the progress as Dialog and the shared
                                                                    // context as Container for ApplySavedCount.
                                                                    ExportOption.MailMessageSaveContext mailJob = new ExportOption.MailMessageSaveContext();
                                                                    mailJob.Counter = counter;
                                                                    mailJob.Dialog = progress;
                                                                    mailJob.Container = exportContext;
                                                                    // The count is raised before conversion, so a
                                                                    // failing document still uses a slot.
                                                                    counter.SavedItems++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedItems > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    // The temporary EML path is built from the temp
                                                                    // folder, the counter and string 15702.
                                                                    string path = Path.GetTempPath() + counter.SavedItems.ToString() + StringLookup.Strings.Get(15702);
                                                                    // The returned path is used both for loading and for
                                                                    // the re-save below.
                                                                    path = this.CreateMimeFile(path, ss, false);
                                                                    MailMessage message = MailMessage.Load(path);
                                                                    mailJob.Message = MapiMessage.FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
                                                                    // processEncryptedMail runs before the message is
                                                                    // written back to the temporary file.
                                                                    this.processEncryptedMail(mailJob.Message, ss);
                                                                    try
                                                                    {
                                                                        // The message is saved back over the temporary EML
                                                                        // path and read in full. This makes the appended
                                                                        // text the converted message, not the file
                                                                        // CreateMimeFile wrote.
                                                                        mailJob.Message.Save(path, SaveOptions.DefaultEml);
                                                                        // The whole re-saved file is read into memory before
                                                                        // it is appended, and the reader is closed before a
                                                                        // later message reuses a temporary path.
                                                                        StreamReader streamReader = new StreamReader(path);
                                                                        string value = streamReader.ReadToEnd();
                                                                        streamReader.Close();
                                                                        // Each message starts with a line made of string
                                                                        // 15932 and the message's DeliveryTime, formatted by
                                                                        // DateTime.ToString in the current culture.
                                                                        streamWriter.WriteLine(StringLookup.Strings.Get(15932) + mailJob.Message.DeliveryTime);
                                                                        // The EML text follows unchanged. WriteLine of
                                                                        // Environment.NewLine then writes two line breaks,
                                                                        // one from the string and one from WriteLine,
                                                                        // leaving a blank line before the next header line.
                                                                        streamWriter.Write(value);
                                                                        streamWriter.WriteLine(Environment.NewLine);
                                                                    }
                                                                    catch
                                                                    {
                                                                        // A write error goes to the document-level handler,
                                                                        // so the message is not reported, but anything
                                                                        // already written for it stays in the file.
                                                                        throw;
                                                                    }
                                                                    if (this.StartButton.InvokeRequired)
                                                                    {
                                                                        // From the worker thread, ApplySavedCount runs on
                                                                        // the owning thread.
                                                                        MethodInvoker messageMethod = new MethodInvoker(mailJob.ApplySavedCount);
                                                                        this.StartButton.Invoke(messageMethod);
                                                                    }
                                                                    else
                                                                    {
                                                                        this.ExportProgressBar.Value = counter.SavedItems;
                                                                        // The status prefix for mail in this mode is string
                                                                        // 15566.
                                                                        this.StatusLabel.Text = StringLookup.Strings.Get(15566) + mailJob.Message.Subject;
                                                                        if (this.currentSavingLog != null)
                                                                        {
                                                                            this.currentSavingLog.saved_message_count = counter.SavedItems;
                                                                            this.folderListView.Refresh();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        // The parsed document is released before the next
                                                        // file.
                                                        ss = null;
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        // Closing here flushes the writer once all folders are done. The Dispose
                        // in finally then runs on a writer that is already closed, which
                        // StreamWriter allows.
                        streamWriter.Close();
                    }
                    finally
                    {
                        // The writer was created before the try and is never reassigned, so this
                        // check passes whenever the finally runs.
                        if (streamWriter != null)
                        {
                            streamWriter.Dispose();
                        }
                    }
                }
                else if (this.export_mode == StringLookup.Strings.Get(14214))
                {
                    // This mode writes contacts as vCard, appointments as ICS, tasks in MSG format
                    // and mail items with SaveOptions.DefaultHtml, one file per item in the
                    // mirrored directory tree.
                    foreach (clsFolderList folderItem in this.FolderList)
                    {
                        if (folderItem.TreeNode.Checked)
                        {
                            // FolderInfo3 keeps the node path in Name.
                            ExportOption.FolderInfo3 folderState = new ExportOption.FolderInfo3();
                            folderState.Name = folderItem.TreeNode.FullPath;
                            // The output directory is mirrored under destinationPath, as in the
                            // other file modes.
                            string outputFolder = this.destinationPath + StringLookup.Strings.Get(14756) + folderState.Name.Replace(this.DXLFolderPath, "");
                            outputFolder = outputFolder.Replace(StringLookup.Strings.Get(15734), StringLookup.Strings.Get(14756));
                            // The directory is created before the per-folder try, so a failure
                            // stops the export.
                            Directory.CreateDirectory(outputFolder);
                            this.currentSavingLog = new savingLogProgress();
                            this.currentSavingLog.folder_path = outputFolder;
                            this.currentSavingLog.loaded_message_count = 0L;
                            this.currentSavingLog.saved_message_count = 0L;
                            try
                            {
                                DirectoryInfo directoryInfo = new DirectoryInfo(folderItem.TreeNode.FullPath);
                                if (directoryInfo.GetFiles().Count<FileInfo>() > 0)
                                {
                                    // HtmlFolderContext holds the form as Owner and the file total
                                    // as LoadedCount, and ShowLoadedCount is invoked for the start
                                    // of a folder.
                                    ExportOption.HtmlFolderContext progress = new ExportOption.HtmlFolderContext();
                                    progress.Folder = folderState;
                                    progress.Owner = this;
                                    // LoadedCount counts every file in the directory.
                                    progress.LoadedCount = directoryInfo.GetFiles().Count<FileInfo>();
                                    if (this.StartButton.InvokeRequired)
                                    {
                                        MethodInvoker folderMethod = new MethodInvoker(progress.ShowLoadedCount);
                                        this.StartButton.Invoke(folderMethod);
                                    }
                                    else
                                    {
                                        this.ExportProgressBar.Maximum = progress.LoadedCount;
                                        this.StatusLabel.Text = StringLookup.Strings.Get(15504) + folderState.Name;
                                        if (this.currentSavingLog != null)
                                        {
                                            this.currentSavingLog.loaded_message_count = progress.LoadedCount;
                                            this.folderListView.AddObject(this.currentSavingLog);
                                            this.folderListView.RefreshObject(this.currentSavingLog);
                                            this.folderListView.EnsureVisible(this.folderListView.GetItemCount() - 1);
                                        }
                                    }
                                    if (progress.LoadedCount > 0)
                                    {
                                        // HtmlCounter uses SavedCount as its per-folder count.
                                        ExportOption.HtmlCounter counter = new ExportOption.HtmlCounter();
                                        counter.SavedCount = 0;
                                        FileInfo[] fileData = directoryInfo.GetFiles();
                                        for (int i = 0; i < fileData.Length; i++)
                                        {
                                            FileInfo fileInfo = fileData[i];
                                            string extension = fileInfo.Extension;
                                            if (extension == StringLookup.Strings.Get(9990))
                                            {
                                                try
                                                {
                                                    var ss = DxlReader.GetdxlFileData(fileInfo.FullName);
                                                    if (ss != null && ss.dxldata.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            if (ss.doctype == null)
                                                            {
                                                                ss.doctype = StringLookup.Strings.Get(2166);
                                                            }
                                                            // The usual six exclusions apply before the type
                                                            // branches below.
                                                            if (ss.doctype != null && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10002)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10016)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10052)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10070)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10084)) && !(ss.doctype.ToLower() == StringLookup.Strings.Get(10106)))
                                                            {
                                                                if (ss.doctype == StringLookup.Strings.Get(2018) || ss.doctype == StringLookup.Strings.Get(1918))
                                                                {
                                                                    // The contact slot is taken first, and the limit
                                                                    // applies as in every other branch.
                                                                    counter.SavedCount++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedCount > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        // ContactSaveContext keeps the counter as Saved, the
                                                                        // progress as Progress and the name state as
                                                                        // FolderInfo for UpdateContactProgress.
                                                                        ExportOption.ContactSaveContext contactJob = new ExportOption.ContactSaveContext();
                                                                        contactJob.Saved = counter;
                                                                        contactJob.Progress = progress;
                                                                        contactJob.FolderInfo = folderState;
                                                                        contactJob.Contact = new MapiContact();
                                                                        // The contact mapping matches the other contact
                                                                        // branches: one key per property, non-empty values
                                                                        // only.
                                                                        string displayName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10544));
                                                                        if (!string.IsNullOrEmpty(displayName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.DisplayName = displayName;
                                                                        }
                                                                        string title = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10338));
                                                                        string profession = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10662));
                                                                        if (!string.IsNullOrEmpty(title))
                                                                        {
                                                                            // A title causes a new professional set that also
                                                                            // carries the profession.
                                                                            contactJob.Contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(title, profession);
                                                                        }
                                                                        if (!string.IsNullOrEmpty(profession))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.Profession = profession;
                                                                        }
                                                                        string department = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10720));
                                                                        if (!string.IsNullOrEmpty(department))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.DepartmentName = department;
                                                                        }
                                                                        string officeLocation = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                        if (!string.IsNullOrEmpty(officeLocation))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.OfficeLocation = officeLocation;
                                                                        }
                                                                        string assistant = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10844));
                                                                        if (!string.IsNullOrEmpty(assistant))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.Assistant = assistant;
                                                                        }
                                                                        string managerName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10906));
                                                                        if (!string.IsNullOrEmpty(managerName))
                                                                        {
                                                                            contactJob.Contact.ProfessionalInfo.ManagerName = managerName;
                                                                        }
                                                                        string spouseName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10960));
                                                                        if (!string.IsNullOrEmpty(spouseName))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.SpouseName = spouseName;
                                                                        }
                                                                        string children = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11010));
                                                                        if (!string.IsNullOrEmpty(children))
                                                                        {
                                                                            // Children are split on single spaces, one entry per
                                                                            // piece.
                                                                            contactJob.Contact.PersonalInfo.Children = children.Split(new char[]
                                                                            {
                                                                                ' '
                                                                            });
                                                                        }
                                                                        string businessPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11068));
                                                                        if (!string.IsNullOrEmpty(businessPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.BusinessTelephoneNumber = businessPhone;
                                                                        }
                                                                        string businessFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11162));
                                                                        if (!string.IsNullOrEmpty(businessFax))
                                                                        {
                                                                            contactJob.Contact.ElectronicAddresses.BusinessFax.FaxNumber = businessFax;
                                                                        }
                                                                        string mobilePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11268));
                                                                        if (!string.IsNullOrEmpty(mobilePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.MobileTelephoneNumber = mobilePhone;
                                                                        }
                                                                        string assistantPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11354));
                                                                        if (!string.IsNullOrEmpty(assistantPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.AssistantTelephoneNumber = assistantPhone;
                                                                        }
                                                                        string primaryPhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11432));
                                                                        if (!string.IsNullOrEmpty(primaryPhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.PrimaryTelephoneNumber = primaryPhone;
                                                                        }
                                                                        string homeFax = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11502));
                                                                        if (!string.IsNullOrEmpty(homeFax))
                                                                        {
                                                                            contactJob.Contact.ElectronicAddresses.HomeFax.FaxNumber = homeFax;
                                                                        }
                                                                        string personalHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11600));
                                                                        if (!string.IsNullOrEmpty(personalHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.PersonalHomePage = personalHomePage;
                                                                        }
                                                                        string workPostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11654));
                                                                        if (!string.IsNullOrEmpty(workPostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                                                        }
                                                                        string workCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11716));
                                                                        if (!string.IsNullOrEmpty(workCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                                                        }
                                                                        string homePostalCode = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11794));
                                                                        if (!string.IsNullOrEmpty(homePostalCode))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                                                        }
                                                                        string homeCountry = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11832));
                                                                        if (!string.IsNullOrEmpty(homeCountry))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                                                        }
                                                                        string homeAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12044));
                                                                        if (!string.IsNullOrEmpty(homeAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Address = homeAddress;
                                                                        }
                                                                        string fileUnder = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12114));
                                                                        if (!string.IsNullOrEmpty(fileUnder))
                                                                        {
                                                                            contactJob.Contact.NameInfo.FileUnder = fileUnder;
                                                                        }
                                                                        string business2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12172));
                                                                        if (!string.IsNullOrEmpty(business2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Business2TelephoneNumber = business2Phone;
                                                                        }
                                                                        string homePhone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12238));
                                                                        if (!string.IsNullOrEmpty(homePhone))
                                                                        {
                                                                            contactJob.Contact.Telephones.HomeTelephoneNumber = homePhone;
                                                                        }
                                                                        string home2Phone = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12304));
                                                                        if (!string.IsNullOrEmpty(home2Phone))
                                                                        {
                                                                            contactJob.Contact.Telephones.Home2TelephoneNumber = home2Phone;
                                                                        }
                                                                        string pager = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12370));
                                                                        if (!string.IsNullOrEmpty(pager))
                                                                        {
                                                                            contactJob.Contact.Telephones.PagerTelephoneNumber = pager;
                                                                        }
                                                                        string surname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12544));
                                                                        if (!string.IsNullOrEmpty(surname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Surname = surname;
                                                                        }
                                                                        string initials = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12590));
                                                                        if (!string.IsNullOrEmpty(initials))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Initials = initials;
                                                                        }
                                                                        string workStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12706));
                                                                        if (!string.IsNullOrEmpty(workStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                                                        }
                                                                        string workCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12808));
                                                                        if (!string.IsNullOrEmpty(workCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.City = workCity;
                                                                        }
                                                                        string workState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12874));
                                                                        if (!string.IsNullOrEmpty(workState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                                                        }
                                                                        string homeStreet = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12944));
                                                                        if (!string.IsNullOrEmpty(homeStreet))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                                                        }
                                                                        string homeCity = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13022));
                                                                        if (!string.IsNullOrEmpty(homeCity))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.City = homeCity;
                                                                        }
                                                                        string homeState = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13064));
                                                                        if (!string.IsNullOrEmpty(homeState))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                                                        }
                                                                        string nickname = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10316));
                                                                        if (!string.IsNullOrEmpty(nickname))
                                                                        {
                                                                            contactJob.Contact.NameInfo.Nickname = nickname;
                                                                        }
                                                                        string workAddress = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13150));
                                                                        if (!string.IsNullOrEmpty(workAddress))
                                                                        {
                                                                            contactJob.Contact.PhysicalAddresses.WorkAddress.Address = workAddress;
                                                                        }
                                                                        string middleName = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13236));
                                                                        if (!string.IsNullOrEmpty(middleName))
                                                                        {
                                                                            contactJob.Contact.NameInfo.MiddleName = middleName;
                                                                        }
                                                                        string email = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13314));
                                                                        if (!string.IsNullOrEmpty(email))
                                                                        {
                                                                            // Both fields of the first e-mail entry receive the
                                                                            // same value.
                                                                            contactJob.Contact.ElectronicAddresses.Email1.DisplayName = email;
                                                                            contactJob.Contact.ElectronicAddresses.Email1.EmailAddress = email;
                                                                        }
                                                                        string businessHomePage = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13384));
                                                                        if (!string.IsNullOrEmpty(businessHomePage))
                                                                        {
                                                                            contactJob.Contact.PersonalInfo.BusinessHomePage = businessHomePage;
                                                                        }
                                                                        string body = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13470));
                                                                        // A body that trims to empty is not set.
                                                                        body = body.Trim();
                                                                        if (!string.IsNullOrEmpty(body))
                                                                        {
                                                                            contactJob.Contact.Body = this.CleanBodyText(body);
                                                                        }
                                                                        // An event set is attached for every contact, dated
                                                                        // or not.
                                                                        MapiContactEventPropertySet eventSet = new MapiContactEventPropertySet();
                                                                        try
                                                                        {
                                                                            string birthday = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(11886));
                                                                            string anniversary = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(12432));
                                                                            if (birthday != null && birthday.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    eventSet.Birthday = DateTime.Parse(birthday);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                            if (anniversary != null && anniversary.ToString() != "")
                                                                            {
                                                                                try
                                                                                {
                                                                                    eventSet.WeddingAnniversary = DateTime.Parse(anniversary);
                                                                                }
                                                                                catch (Exception)
                                                                                {
                                                                                }
                                                                            }
                                                                        }
                                                                        catch (Exception)
                                                                        {
                                                                        }
                                                                        contactJob.Contact.Events = eventSet;
                                                                        try
                                                                        {
                                                                            // A null subject throws here, and the contact catch
                                                                            // below shows the error.
                                                                            string safeName = contactJob.Contact.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                            // Saved as a vCard with extension string 15830,
                                                                            // named with the cleaned subject and the counter.
                                                                            contactJob.Contact.Save(string.Concat(new string[]
                                                                            {
                                                                                outputFolder,
                                                                                StringLookup.Strings.Get(14756),
                                                                                safeName,
                                                                                counter.SavedCount.ToString(),
                                                                                StringLookup.Strings.Get(15830)
                                                                            }), ContactSaveFormat.VCard);
                                                                        }
                                                                        catch
                                                                        {
                                                                            // The rethrow lets the message box below show the
                                                                            // save error.
                                                                            throw;
                                                                        }
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            // From the worker thread, UpdateContactProgress runs
                                                                            // on the owning thread.
                                                                            MethodInvoker contactMethod = new MethodInvoker(contactJob.UpdateContactProgress);
                                                                            this.StartButton.Invoke(contactMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ExportProgressBar.Value = counter.SavedCount;
                                                                            // Contacts in this mode use status prefix string
                                                                            // 15666.
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15666) + contactJob.Contact.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedCount;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // The worker waits here until the box is closed,
                                                                        // then goes on with the next file.
                                                                        MessageBox.Show(ex.Message);
                                                                    }
                                                                }
                                                                else if (ss.doctype == StringLookup.Strings.Get(13554) || ss.doctype == StringLookup.Strings.Get(1848))
                                                                {
                                                                    // Appointments share the folder's 30-item limit with
                                                                    // contacts, tasks and mail.
                                                                    counter.SavedCount++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedCount > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        // CalendarSaveContext carries the counter, the
                                                                        // progress, the name state and the appointment for
                                                                        // UpdateCalendarProgress.
                                                                        ExportOption.CalendarSaveContext calendarJob = new ExportOption.CalendarSaveContext();
                                                                        calendarJob.Saved = counter;
                                                                        calendarJob.Progress = progress;
                                                                        calendarJob.FolderInfo = folderState;
                                                                        calendarJob.Calendar = new MapiCalendar();
                                                                        string startDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13574));
                                                                        if (!string.IsNullOrEmpty(startDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                // The start date is parsed in the current culture
                                                                                // and left unset on failure.
                                                                                calendarJob.Calendar.StartDate = DateTime.Parse(startDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string endDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13652));
                                                                        if (!string.IsNullOrEmpty(endDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.EndDate = DateTime.Parse(endDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string busyStatus = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13812));
                                                                        if (!string.IsNullOrEmpty(busyStatus))
                                                                        {
                                                                            try
                                                                            {
                                                                                // Any value present gives Busy.
                                                                                calendarJob.Calendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string subject = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10126));
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string location = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10786));
                                                                        if (!string.IsNullOrEmpty(location))
                                                                        {
                                                                            try
                                                                            {
                                                                                calendarJob.Calendar.Location = location;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // processEncryptedCalendar runs before the ICS file
                                                                        // is written.
                                                                        this.processEncryptedCalendar(calendarJob.Calendar, ss);
                                                                        try
                                                                        {
                                                                            string safeName = calendarJob.Calendar.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                            // The appointment is saved as ICS with extension
                                                                            // string 15808.
                                                                            calendarJob.Calendar.Save(string.Concat(new string[]
                                                                            {
                                                                                outputFolder,
                                                                                StringLookup.Strings.Get(14756),
                                                                                safeName,
                                                                                counter.SavedCount.ToString(),
                                                                                StringLookup.Strings.Get(15808)
                                                                            }), AppointmentSaveFormat.Ics);
                                                                        }
                                                                        catch
                                                                        {
                                                                            // A save error goes on to the silent catch of this
                                                                            // branch.
                                                                            throw;
                                                                        }
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            // From the worker thread, UpdateCalendarProgress
                                                                            // runs on the owning thread.
                                                                            MethodInvoker calendarMethod = new MethodInvoker(calendarJob.UpdateCalendarProgress);
                                                                            this.StartButton.Invoke(calendarMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            this.ExportProgressBar.Value = counter.SavedCount;
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15666) + calendarJob.Calendar.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedCount;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else if (ss.doctype == StringLookup.Strings.Get(2044) || ss.doctype == StringLookup.Strings.Get(2044))
                                                                {
                                                                    // Tasks are counted before they are built.
                                                                    counter.SavedCount++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedCount > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        // HtmlTaskJob carries the counter, the progress, the
                                                                        // name state and the task for UpdateTaskProgress.
                                                                        ExportOption.HtmlTaskJob taskJob = new ExportOption.HtmlTaskJob();
                                                                        taskJob.Saved = counter;
                                                                        taskJob.Progress = progress;
                                                                        taskJob.FolderInfo = folderState;
                                                                        taskJob.Task = new MapiTask();
                                                                        string startDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(13574));
                                                                        if (!string.IsNullOrEmpty(startDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.StartDate = DateTime.Parse(startDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string dueDate = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(15640));
                                                                        if (!string.IsNullOrEmpty(dueDate))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.DueDate = DateTime.Parse(dueDate);
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        string subject = DxlReader.Getdata(ss.dxldata, StringLookup.Strings.Get(10126));
                                                                        if (!string.IsNullOrEmpty(subject))
                                                                        {
                                                                            try
                                                                            {
                                                                                taskJob.Task.Subject = subject;
                                                                            }
                                                                            catch
                                                                            {
                                                                            }
                                                                        }
                                                                        // ApplyMessageBodies runs before the task file is
                                                                        // written.
                                                                        this.ApplyMessageBodies(taskJob.Task, ss);
                                                                        try
                                                                        {
                                                                            string safeName = taskJob.Task.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                            // In this mode tasks are still saved in MSG format,
                                                                            // with extension string 15742.
                                                                            taskJob.Task.Save(string.Concat(new string[]
                                                                            {
                                                                                outputFolder,
                                                                                StringLookup.Strings.Get(14756),
                                                                                safeName,
                                                                                counter.SavedCount.ToString(),
                                                                                StringLookup.Strings.Get(15742)
                                                                            }), TaskSaveFormat.Msg);
                                                                        }
                                                                        catch
                                                                        {
                                                                            throw;
                                                                        }
                                                                        if (this.StartButton.InvokeRequired)
                                                                        {
                                                                            MethodInvoker taskMethod = new MethodInvoker(taskJob.UpdateTaskProgress);
                                                                            this.StartButton.Invoke(taskMethod);
                                                                        }
                                                                        else
                                                                        {
                                                                            // The direct path for tasks sets only the status
                                                                            // text and the log count. ExportProgressBar.Value is
                                                                            // not changed here.
                                                                            this.StatusLabel.Text = StringLookup.Strings.Get(15666) + taskJob.Task.Subject;
                                                                            if (this.currentSavingLog != null)
                                                                            {
                                                                                this.currentSavingLog.saved_message_count = counter.SavedCount;
                                                                                this.folderListView.Refresh();
                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // HtmlMailJob carries the counter, the progress and
                                                                    // the name state for UpdateMessageProgress.
                                                                    ExportOption.HtmlMailJob mailJob = new ExportOption.HtmlMailJob();
                                                                    mailJob.Saved = counter;
                                                                    mailJob.Progress = progress;
                                                                    mailJob.FolderInfo = folderState;
                                                                    // The slot is taken before the temporary file is
                                                                    // built.
                                                                    counter.SavedCount++;
                                                                    if (SoftwareAs != StringLookup.Strings.Get(1704) && counter.SavedCount > 30)
                                                                    {
                                                                        break;
                                                                    }
                                                                    // The temporary EML name comes from the temp folder,
                                                                    // the counter and string 15702.
                                                                    string path = Path.GetTempPath() + counter.SavedCount.ToString() + StringLookup.Strings.Get(15702);
                                                                    path = this.CreateMimeFile(path, ss, false);
                                                                    MailMessage message = MailMessage.Load(path);
                                                                    mailJob.Message = MapiMessage.FromMailMessage(message, MapiConversionOptions.UnicodeFormat);
                                                                    // processEncryptedMail runs on the converted message
                                                                    // before it is saved.
                                                                    this.processEncryptedMail(mailJob.Message, ss);
                                                                    try
                                                                    {
                                                                        string safeName = mailJob.Message.Subject.Replace(StringLookup.Strings.Get(9864), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14756), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(14988), StringLookup.Strings.Get(162)).Replace(StringLookup.Strings.Get(10406), StringLookup.Strings.Get(162));
                                                                        // The mail item is written with
                                                                        // SaveOptions.DefaultHtml under extension string
                                                                        // 15948.
                                                                        mailJob.Message.Save(string.Concat(new string[]
                                                                        {
                                                                            outputFolder,
                                                                            StringLookup.Strings.Get(14756),
                                                                            safeName,
                                                                            counter.SavedCount.ToString(),
                                                                            StringLookup.Strings.Get(15948)
                                                                        }), SaveOptions.DefaultHtml);
                                                                    }
                                                                    catch
                                                                    {
                                                                        // A save error leaves through the document-level
                                                                        // handler without a message.
                                                                        throw;
                                                                    }
                                                                    if (this.StartButton.InvokeRequired)
                                                                    {
                                                                        MethodInvoker messageMethod = new MethodInvoker(mailJob.UpdateMessageProgress);
                                                                        this.StartButton.Invoke(messageMethod);
                                                                    }
                                                                    else
                                                                    {
                                                                        // As for tasks, the direct path here sets the status
                                                                        // and the log count but not the bar value.
                                                                        this.StatusLabel.Text = StringLookup.Strings.Get(15666) + mailJob.Message.Subject;
                                                                        if (this.currentSavingLog != null)
                                                                        {
                                                                            this.currentSavingLog.saved_message_count = counter.SavedCount;
                                                                            this.folderListView.Refresh();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The parsed document is released before the next
                                                    // file.
                                                    ss = null;
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                // The store is released only in the store mode and only after every folder is
                // done. If an exception reaches the outer catch first, this call does not run.
                if (this.export_mode == StringLookup.Strings.Get(15494))
                {
                    this.ReleaseStore();
                }
                // Process.Start is given destinationPath after every run that reaches this line,
                // whichever mode ran. A failure it raises is caught below and shown like an export
                // error.
                Process.Start(this.destinationPath);
            }
            catch (Exception exception)
            {
                // Errors that escape every inner handler end up here and are shown in a message
                // box from the worker thread. The UI reset below still runs.
                MessageBox.Show(exception.Message);
            }
            // From the worker thread, the reset goes through ResetProgress on the owning thread,
            // and the method returns right after Invoke so the direct reset below does not run as
            // well.
            if (this.StartButton.InvokeRequired)
            {
                MethodInvoker resetMethod = new MethodInvoker(this.ResetProgress);
                this.StartButton.Invoke(resetMethod);
                return;
            }
            // The direct reset sets the bar back to zero, shows string 32536, enables StartButton
            // again and hides and stops the loading indicator, undoing the start-up steps at the
            // top.
            this.ExportProgressBar.Value = 0;
            this.StatusLabel.Text = StringLookup.Strings.Get(32536);
            this.StartButton.Enabled = true;
            this.StartButton.Enabled = true;
            this.LoadingIndicator.Visible = false;
            this.LoadingIndicator.Active = false;
        }
    }
}
