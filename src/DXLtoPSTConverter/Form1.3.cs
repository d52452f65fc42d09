/*
 * The main form's partial class sets the licence mode on load and takes the root folder from
 * BrowseLoadDialog. Its context-menu and selection handlers run folder work on a new
 * BackgroundWorker. That work parses each .dxl file through DxlReader into Aspose MAPI items and
 * passes per-item progress to the UI thread through OnUi, using small reporter objects that share
 * a counter. The export handlers open ExportOption or ExportToOffice365 and give them the form's
 * folderList, rootFolder, licence data and temp folder. A failure inside the work, such as a file
 * that is not XML, ends the job and is shown by Worker_RunWorkerCompleted.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using DXLtoPSTConverter.Properties;

namespace DXLtoPSTConverter
{
	public partial class Form1 : Form
	{
		private sealed class p
		{
			/// <summary>
			/// Each background handler creates a new instance holding this form and gives it to its
			/// reporter objects.
			/// </summary>
			public Form1 utM8LjxrPx;
		}

		private sealed partial class ExportScope
		{
			/// <summary>
			/// Holds the folder path passed as the worker argument in CountScopeMessages.
			/// </summary>
			public string HciU9UAJxW;
		}

		/// <summary>
		/// Form1_Load sets this to "val2" when licensed and "val1" otherwise, and both export
		/// dialogs receive it.
		/// </summary>
		public string SoftwareAs { get; set; }

		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Any failure of the licence check (WMI throws under Mono) counts as not licensed: trial mode.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			bool licensed = false;
			try
			{
				licensed = ValidateLicense();
			}
			catch
			{
			}
			SoftwareAs = licensed ? "val2" : "val1";
		}

		/// <summary>
		/// Called by BrowseLoadDialog as it closes: a folder (OK) makes the closed handler load the
		/// tree, null (Cancel) leaves the tree as it is.
		/// </summary>
		internal void SetRootFolder(string folder)
		{
			// The flag is set on every call, so a Cancel clears a flag left by an earlier OK,
			// while rootFolder keeps its old value.
			Aupsml0sbt = folder != null;
			if (Aupsml0sbt)
			{
				rootFolder = folder;
				// Marquee style shows activity without a percentage.
				progressForm.ProgressStyle = ProgressBarStyle.Marquee;
			}
		}

		private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			progressForm.ProgressValue = e.ProgressPercentage;
		}

		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs after every background job and resets the bar; if the work delegate threw, it
			// re-enables the tree that ShowFolderPreview disabled and shows the exception's
			// message.
			progressForm.ProgressValue = 0;
			if (e.Error != null)
			{
				folderTree.Enabled = true;
				MessageBox.Show(e.Error.Message);
			}
		}

		/// <summary>
		/// Drops the folders of an earlier load; the root node just added (the last one) stays.
		/// </summary>
		private void bXTgrYhIWb()
		{
			// folderList is cleared on the calling thread, but the node removal is marshalled to
			// the UI thread.
			folderList.Clear();
			OnUi(delegate
			{
				// Removing index 0 until one node remains keeps only the last node; on an empty
				// tree the loop does nothing.
				while (folderTree.Nodes.Count > 1)
				{
					folderTree.Nodes.RemoveAt(0);
				}
			});
		}

		private string RgZguRklTc(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				// Each digest byte becomes two lowercase hex digits, for example 0x0A becomes
				// "0a", so every input gives a 32-character string.
				return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
			}
		}

		private void OnUi(MethodInvoker method)
		{
			// Invoke blocks the worker until the delegate has run on the UI thread, so a report
			// reads the shared counter before the worker increments it again.
			if (folderTree.InvokeRequired)
			{
				folderTree.Invoke(method);
			}
			else
			{
				method();
			}
		}

		private static string TempFolder()
		{
			// The trailing separator lets callers append a file name directly, as
			// ShowFolderPreview does with "preview.html"; CreateDirectory does nothing if the
			// folder already exists.
			string path = Path.Combine(Path.GetTempPath(), Settings.Default.title) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(path);
			return path;
		}

		private void RunInBackground(DoWorkEventHandler work, object argument)
		{
			// With no nodes loaded, no worker starts and the handler does nothing.
			if (folderTree.Nodes.Count == 0)
			{
				return;
			}
			// Each call creates its own worker and attaches only the completed handler, so
			// progress reaches the form through OnUi rather than ReportProgress.
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += work;
			worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
			worker.RunWorkerAsync(argument);
		}

		private string SelectedFolder()
		{
			// The selected node's FullPath is used as a disk path; with no selection the root
			// folder is used, or "" if none was loaded.
			return folderTree.SelectedNode != null ? folderTree.SelectedNode.FullPath : rootFolder ?? "";
		}

		private static MapiMessageItemBase[] FolderItems(string folder, SearchOption option)
		{
			// All matching files are read into an array before any progress is reported, and a
			// file that DxlReader cannot parse throws out of the worker and ends the whole job.
			return Directory.GetFiles(folder, "*.dxl", option).Select(ReadItem).ToArray();
		}

		private static MapiMessageItemBase ReadItem(string file)
		{
			dxlfiledataobject data = DxlReader.GetdxlFileData(file);
			MapiMessageItemBase item;
			// Any doctype other than contact, calendar or task, including the default for an
			// unknown form, becomes a mail message.
			if (data.doctype == DxlReader.ContactType)
			{
				item = new MapiContact();
			}
			else if (data.doctype == DxlReader.CalendarType)
			{
				item = new MapiCalendar();
			}
			else if (data.doctype == DxlReader.TaskType)
			{
				item = new MapiTask();
			}
			else
			{
				item = new MapiMessage();
			}
			// Contacts take their subject from the FullName item and all other kinds from Subject;
			// a missing item gives "" because Getdata never returns null.
			item.Subject = DxlReader.Getdata(data.dxldata, item is MapiContact ? "FullName" : "Subject");
			// Only the Body item's joined text is used, set as plain text.
			item.SetBodyContent(DxlReader.Getdata(data.dxldata, "Body"), BodyContentType.PlainText);
			return item;
		}

		// Context menu: the messages of the selected folder and all its subfolders.
		private void CountScopeMessages(object sender, EventArgs e)
		{
			RunInBackground(delegate (object o, DoWorkEventArgs arg)
			{
				p context = new p { utM8LjxrPx = this };
				ExportScope scope = new ExportScope { HciU9UAJxW = (string)arg.Argument };
				// OfType keeps only mail items, so contacts, calendar entries and tasks under the
				// folder are read but not counted.
				MapiMessage[] messages = FolderItems(scope.HciU9UAJxW, SearchOption.AllDirectories).OfType<MapiMessage>().ToArray();
				MaxProgressReporter maxReporter = new MaxProgressReporter { Scope = scope, Context = context, MaxValue = messages.Length };
				// The count of mail items is reported once, before the loop.
				OnUi(maxReporter.ReportMaximum);
				ItemProgress progress = new ItemProgress();
				foreach (MapiMessage message in messages)
				{
					// Every reporter holds the same counter object; because OnUi waits for the UI,
					// each report sees the number of its own message, for example 1 for the first
					// of 3.
					progress.Progress++;
					OnUi(new MessageProgressReporter { Progress = progress, MaxReporter = maxReporter, Scope = scope, Context = context, Message = message }.ReportMessage);
				}
			}, SelectedFolder());
		}

		// Context menu: the messages of the selected folder.
		private void ListFolderMessages(object sender, EventArgs e)
		{
			RunInBackground(delegate (object o, DoWorkEventArgs arg)
			{
				p context = new p { utM8LjxrPx = this };
				FolderPath2 folder = new FolderPath2 { FolderName = (string)arg.Argument };
				// Unlike CountScopeMessages, this reads only the folder itself and not its
				// subfolders.
				MapiMessage[] messages = FolderItems(folder.FolderName, SearchOption.TopDirectoryOnly).OfType<MapiMessage>().ToArray();
				FolderProgressReporter folderReporter = new FolderProgressReporter { Folder = folder, Context = context, MaxValue = messages.Length };
				OnUi(folderReporter.ReportFolder);
				MessageIndex index = new MessageIndex();
				foreach (MapiMessage message in messages)
				{
					index.Value++;
					OnUi(new MessageItemReporter { Index = index, FolderReporter = folderReporter, Folder = folder, Context = context, Message = message }.ReportMessageItem);
				}
			}, SelectedFolder());
		}

		// Context menu: the messages of every checked folder of the tree.
		private void ListCheckedFolders(object sender, EventArgs e)
		{
			RunInBackground(delegate
			{
				p context = new p { utM8LjxrPx = this };
				// ToArray fixes the set of checked folders when the job starts, and each folder's
				// disk path is its node's FullPath.
				foreach (clsFolderList folders in folderList.Where(f => f.TreeNode.Checked).ToArray())
				{
					FolderListHolder holder = new FolderListHolder { Folders = folders };
					MapiMessage[] messages = FolderItems(folders.TreeNode.FullPath, SearchOption.TopDirectoryOnly).OfType<MapiMessage>().ToArray();
					// A new reporter is made per folder, carrying that folder's own message count.
					FolderTreeReporter treeReporter = new FolderTreeReporter { Holder = holder, Context = context, MaxValue = messages.Length };
					OnUi(treeReporter.ReportFolderTree);
					ItemOrdinal ordinal = new ItemOrdinal();
					foreach (MapiMessage message in messages)
					{
						ordinal.Value++;
						OnUi(new MessageTreeReporter { Ordinal = ordinal, TreeReporter = treeReporter, Holder = holder, Context = context, Message = message }.ReportTreeMessage);
					}
				}
			}, null);
		}

		// Context menu: every item of the selected folder, each reported by its kind.
		private void ListFolderContents(object sender, EventArgs e)
		{
			RunInBackground(delegate (object o, DoWorkEventArgs arg)
			{
				p context = new p { utM8LjxrPx = this };
				ContentText content = new ContentText { Text = (string)arg.Argument };
				// Unlike the message-only handlers, this keeps every kind of item, and the shared
				// index counts them all together.
				MapiMessageItemBase[] items = FolderItems(content.Text, SearchOption.TopDirectoryOnly);
				ContentProgressReporter contentReporter = new ContentProgressReporter { Content = content, Context = context, MaxValue = items.Length };
				OnUi(contentReporter.ReportContent);
				ContactIndex index = new ContactIndex();
				foreach (MapiMessageItemBase item in items)
				{
					index.Value++;
					if (item is MapiContact)
					{
						OnUi(new ContactProgressReporter { Index = index, ContentReporter = contentReporter, Content = content, Context = context, Contact = (MapiContact)item }.ReportContact);
					}
					else if (item is MapiCalendar)
					{
						OnUi(new CalendarProgressReporter { Index = index, ContentReporter = contentReporter, Content = content, Context = context, Calendar = (MapiCalendar)item }.ReportCalendar);
					}
					else if (item is MapiTask)
					{
						OnUi(new TaskProgressReporter { Index = index, ContentReporter = contentReporter, Content = content, Context = context, Task = (MapiTask)item }.ReportTask);
					}
					else
					{
						// This cast holds because ReadItem creates a MapiMessage for every other
						// doctype.
						OnUi(new MailItemProgressReporter { Index = index, ContentReporter = contentReporter, Content = content, Context = context, Message = (MapiMessage)item }.ReportMessage);
					}
				}
			}, SelectedFolder());
		}

		/// <summary>
		/// Selecting a folder writes its items to an HTML page in the temp folder and shows it in the
		/// preview; the tree stays disabled until PreviewLoader has run.
		/// </summary>
		private void ShowFolderPreview(object sender, TreeViewEventArgs e)
		{
			// The tree is disabled before the worker starts so no new selection can begin a second
			// preview; Worker_RunWorkerCompleted re-enables it only on error.
			folderTree.Enabled = false;
			RunInBackground(delegate (object o, DoWorkEventArgs arg)
			{
				// Every preview writes to the same preview.html, replacing the previous page.
				PreviewLoader preview = new PreviewLoader { Form = this, FilePath = TempFolder() + "preview.html" };
				StatusText status = new StatusText { Text = (string)arg.Argument };
				MapiMessageItemBase[] items = FolderItems(status.Text, SearchOption.TopDirectoryOnly);
				StatusProgressReporter statusReporter = new StatusProgressReporter { Status = status, Preview = preview, MaxValue = items.Length };
				OnUi(statusReporter.ReportStatus);
				ItemCounter counter = new ItemCounter();
				StringBuilder html = new StringBuilder("<html><body>");
				foreach (MapiMessageItemBase item in items)
				{
					counter.Value++;
					// HtmlEncode turns characters such as < and & into entities, so "a < b"
					// appears as text rather than markup.
					html.Append("<p><b>" + WebUtility.HtmlEncode(item.Subject) + "</b><br>" + WebUtility.HtmlEncode(item.Body) + "</p>");
					if (item is MapiContact)
					{
						OnUi(new ContactStatusReporter { Counter = counter, StatusReporter = statusReporter, Status = status, Preview = preview, Contact = (MapiContact)item }.ReportContact);
					}
					else if (item is MapiCalendar)
					{
						OnUi(new CalendarStatusReporter { Counter = counter, StatusReporter = statusReporter, Status = status, Preview = preview, Calendar = (MapiCalendar)item }.ReportCalendar);
					}
					else if (item is MapiTask)
					{
						OnUi(new TaskStatusReporter { Counter = counter, StatusReporter = statusReporter, Status = status, Preview = preview, Task = (MapiTask)item }.ReportTask);
					}
					else
					{
						OnUi(new MessageStatusReporter { Counter = counter, StatusReporter = statusReporter, Status = status, Preview = preview, Message = (MapiMessage)item }.ReportMessage);
					}
				}
				// The page is written on the worker thread after all items are added, and only
				// then loaded on the UI thread.
				File.WriteAllText(preview.FilePath, html.Append("</body></html>").ToString());
				OnUi(preview.LoadPreview);
			}, e.Node.FullPath);
		}

		private void OpenExportOption(object sender, EventArgs e)
		{
			// Any exception while building or showing the dialog is shown as a message instead of
			// reaching the caller.
			try
			{
				ExportOption exportOption = new ExportOption();
				// The dialog receives the form's own folderList object and rootFolder, matching
				// what the tree loaded.
				exportOption.FolderList = folderList;
				exportOption.DXLFolderPath = rootFolder;
				exportOption.tempPath = TempFolder();
				exportOption.SoftwareAs = SoftwareAs;
				exportOption.License = license;
				exportOption.ProductDetails = productInfo;
				exportOption.StartPosition = FormStartPosition.CenterScreen;
				exportOption.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void OpenExportToOffice365(object sender, EventArgs e)
		{
			try
			{
				ExportToOffice365 exportForm = new ExportToOffice365();
				exportForm.FolderList = folderList;
				exportForm.DXLFolderPath = rootFolder;
				exportForm.currentFolderPath = SelectedFolder();
				exportForm.SoftwareAs = SoftwareAs;
				exportForm.LicenseInfo = license;
				exportForm.ProductInfo = productInfo;
				exportForm.tempPath = TempFolder();
				exportForm.server_type = "Microsoft Office 365";
				// The handler object keeps a reference to the dialog for its closed event.
				exportForm.FormClosed += new ExportClosedHandler { ExportForm = exportForm }.OnFormClosed;
				exportForm.StartPosition = FormStartPosition.CenterScreen;
				exportForm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
