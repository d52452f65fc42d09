/*
 * Keeps the export form's progress display in step with a running export: a progress bar, a status
 * label, a busy indicator, the start button and a per-folder log list. ShowProgress and
 * ResetProgress bracket a run, turning the indicator on and the start button off, then back again.
 * The nested classes hold state for one folder or one item. A context class sets the bar's maximum
 * to a total and adds a log row, and a matching item class later moves the bar to a shared
 * counter's value and updates that row's saved count. Name holders and counters are reference
 * objects shared by a context and its item classes, so code that advances a counter before calling
 * a report method decides what the bar shows. The log row is the form's currentSavingLog, and
 * every begin and report method here skips the log update while it is null.
 */
using System.Globalization;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace DXLtoPSTConverter
{
	public partial class ExportOption : Form
	{
		/// <summary>
		/// Puts the form into its busy state before an export; ResetProgress undoes each change
		/// made here.
		/// </summary>
		private void ShowProgress()
		{
			LoadingIndicator.Visible = true;
			LoadingIndicator.Active = true;
			// The detail label changes only when SoftwareAs equals this looked-up string;
			// otherwise it keeps its current text.
			if (SoftwareAs == StringLookup.Strings.Wy1iNLXR7G(1692))
			{
				DetailLabel.Text = StringLookup.Strings.Wy1iNLXR7G(33970);
			}
			// Disabling Start keeps a second export from starting until ResetProgress turns the
			// button back on.
			StartButton.Enabled = false;
		}

		/// <summary>
		/// Returns the form to idle: the bar empties, the status text is replaced, Start is enabled
		/// and the indicator is hidden and stopped.
		/// </summary>
		private void ResetProgress()
		{
			ExportProgressBar.Value = 0;
			StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(32536);
			StartButton.Enabled = true;
			LoadingIndicator.Visible = false;
			LoadingIndicator.Active = false;
		}

		/// <summary>
		/// Records the total for the current log row and shows it in the list. It dereferences
		/// currentSavingLog without a check, so callers must test it for null first, as every
		/// caller here does.
		/// </summary>
		private void AddLogEntry(int loadedCount)
		{
			// The loaded count is written before AddObject so the new row is drawn with its total,
			// for example 40 when a folder holds 40 items.
			currentSavingLog.loaded_message_count = loadedCount;
			folderListView.AddObject(currentSavingLog);
			folderListView.RefreshObject(currentSavingLog);
			// Scrolls to the last row so the newest folder entry stays in view.
			folderListView.EnsureVisible(folderListView.GetItemCount() - 1);
		}

		/// <summary>
		/// Stores the running saved count on the current log row. Like AddLogEntry it needs a
		/// non-null currentSavingLog.
		/// </summary>
		private void UpdateSavedCount(int savedCount)
		{
			currentSavingLog.saved_message_count = savedCount;
			// The row object was changed in place, so the list is repainted to show the new saved
			// count.
			folderListView.Refresh();
		}

		/// <summary>
		/// Holds the folder name read by the FolderProgressUpdater and item classes that share this
		/// object.
		/// </summary>
		private sealed class FolderInfo2
		{
			public string FolderName;

			public FolderInfo2()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Links one folder's total item count and name to the form; its item classes reach the
		/// form through ExportForm.
		/// </summary>
		private sealed class FolderProgressUpdater
		{
			public FolderInfo2 NameState;
			public int TotalItems;
			public ExportOption ExportForm;

			public FolderProgressUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Prepares the bar and log for one folder. It must run before the folder's item
			/// reports, because a WinForms ProgressBar rejects a Value above its Maximum.
			/// </summary>
			public void BeginFolderExport()
			{
				// With TotalItems 40 the bar runs 0 to 40, and a later report of 3 saved items
				// fills it to 3/40.
				ExportForm.ExportProgressBar.Maximum = TotalItems;
				ExportForm.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15504) + NameState.FolderName;
				// The null check keeps AddLogEntry from dereferencing a missing log row.
				if (ExportForm.currentSavingLog != null)
				{
					ExportForm.AddLogEntry(TotalItems);
				}
			}
		}

		/// <summary>
		/// Counter object shared by the item classes for one folder, so each reads the same running
		/// total.
		/// </summary>
		private sealed class PstCounter
		{
			public int SavedItems;

			public PstCounter()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Reports one contact using the folder context, counter and name it shares with the other
		/// item classes.
		/// </summary>
		private sealed class ContactSaveUpdater
		{
			public PstCounter SavedCounter;
			public FolderProgressUpdater FolderProgress;
			public FolderInfo2 FolderNameState;
			public MapiContact Contact;

			public ContactSaveUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Reads SavedItems when it runs, so the counter must already include this contact.
			/// With 40 items and SavedItems 7 the bar shows 7/40 and the log row's saved count
			/// becomes 7.
			/// </summary>
			public void ReportContactSaved()
			{
				ExportOption form = FolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(43482) + Contact.Subject;
				// The saved count goes to the log row only when one exists; the bar and status
				// label update either way.
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Same pattern as ContactSaveUpdater, for a calendar item.
		/// </summary>
		private sealed class CalendarSaveUpdater
		{
			public PstCounter SavedCounter;
			public FolderProgressUpdater FolderProgress;
			public FolderInfo2 FolderNameState;
			public MapiCalendar Calendar;

			public CalendarSaveUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Sets the bar to the shared count, shows the calendar item's subject and updates the
			/// log row if present.
			/// </summary>
			public void ReportCalendarSaved()
			{
				ExportOption form = FolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15566) + Calendar.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Same pattern as ContactSaveUpdater, for a task.
		/// </summary>
		private sealed class PstTaskJob
		{
			public PstCounter SavedCounter;
			public FolderProgressUpdater FolderProgress;
			public FolderInfo2 FolderNameState;
			public MapiTask Task;

			public PstTaskJob()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Sets the bar to the shared count, shows the task's subject and updates the log row
			/// if present.
			/// </summary>
			public void ReportTaskSaved()
			{
				ExportOption form = FolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15666) + Task.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Same pattern as ContactSaveUpdater, for a message.
		/// </summary>
		private sealed class MessageSaveUpdater
		{
			public PstCounter SavedCounter;
			public FolderProgressUpdater FolderProgress;
			public FolderInfo2 FolderNameState;
			public MapiMessage Message;

			public MessageSaveUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Sets the bar to the shared count, shows the message subject and updates the log row
			/// if present.
			/// </summary>
			public void ReportMessageSaved()
			{
				ExportOption form = FolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15666) + Message.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Folder name shared by FileFolderContext and its item classes.
		/// </summary>
		private sealed class FileFolderInfo
		{
			public string FolderName;

			public FileFolderInfo()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Second context/item family with the same rules as FolderProgressUpdater, using
		/// FileCounter and FileFolderInfo.
		/// </summary>
		private sealed class FileFolderContext
		{
			public FileFolderInfo FolderNameState;
			public int TotalItems;
			public ExportOption ExportForm;

			public FileFolderContext()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Must run before this family's item reports so that Maximum is at least each reported
			/// count.
			/// </summary>
			public void BeginSubfolderExport()
			{
				ExportForm.ExportProgressBar.Maximum = TotalItems;
				ExportForm.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15504) + FolderNameState.FolderName;
				if (ExportForm.currentSavingLog != null)
				{
					ExportForm.AddLogEntry(TotalItems);
				}
			}
		}

		/// <summary>
		/// Running count shared by this family's item classes.
		/// </summary>
		private sealed class FileCounter
		{
			public int SavedItems;

			public FileCounter()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Reports one contact against FileFolderContext; the counter must already include it.
		/// </summary>
		private sealed class ContactSubfolderUpdater
		{
			public FileCounter SavedCounter;
			public FileFolderContext SubfolderProgress;
			public FileFolderInfo FolderNameState;
			public MapiContact Contact;

			public ContactSubfolderUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			public void ReportSubfolderContactSaved()
			{
				ExportOption form = SubfolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15566) + Contact.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Reports one calendar item against FileFolderContext.
		/// </summary>
		private sealed class CalendarSubfolderUpdater
		{
			public FileCounter SavedCounter;
			public FileFolderContext SubfolderProgress;
			public FileFolderInfo FolderNameState;
			public MapiCalendar Calendar;

			public CalendarSubfolderUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			public void ReportSubfolderCalendarSaved()
			{
				ExportOption form = SubfolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15666) + Calendar.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Reports one task against FileFolderContext.
		/// </summary>
		private sealed class FileTaskJob
		{
			public FileCounter SavedCounter;
			public FileFolderContext SubfolderProgress;
			public FileFolderInfo FolderNameState;
			public MapiTask Task;

			public FileTaskJob()
			{
				Helpers.GeneralHelper.Setup();
			}

			public void ReportSubfolderTaskSaved()
			{
				ExportOption form = SubfolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15666) + Task.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Reports one message against FileFolderContext.
		/// </summary>
		private sealed class FileMailJob
		{
			public FileCounter SavedCounter;
			public FileFolderContext SubfolderProgress;
			public FileFolderInfo FolderNameState;
			public MapiMessage Message;

			public FileMailJob()
			{
				Helpers.GeneralHelper.Setup();
			}

			public void ReportSubfolderMessageSaved()
			{
				ExportOption form = SubfolderProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15666) + Message.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		private sealed class CalendarFolderInfo
		{
			public string ItemName;

			public CalendarFolderInfo()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Context for a calendar family; its total comes from TotalItems and its label from
		/// ItemName.
		/// </summary>
		private sealed class CalendarFolderContext
		{
			public CalendarFolderInfo ItemNameState;
			public int TotalItems;
			public ExportOption ExportForm;

			public CalendarFolderContext()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Sets the maximum from TotalItems before any CalendarItemJob reports, then adds a log
			/// row if one exists.
			/// </summary>
			public void BeginItemExport()
			{
				ExportForm.ExportProgressBar.Maximum = TotalItems;
				ExportForm.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15504) + ItemNameState.ItemName;
				if (ExportForm.currentSavingLog != null)
				{
					ExportForm.AddLogEntry(TotalItems);
				}
			}
		}

		/// <summary>
		/// Count that CalendarItemJob reads as ItemCountState.
		/// </summary>
		private sealed class CalendarCounter
		{
			public int SavedItems;

			public CalendarCounter()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		private sealed class CalendarItemJob
		{
			public CalendarCounter ItemCountState;
			public CalendarFolderContext ItemProgress;
			public CalendarFolderInfo ItemNameState;
			public MapiCalendar Calendar;

			public CalendarItemJob()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Moves the bar to ItemCountState.SavedItems and shows the calendar item's subject.
			/// </summary>
			public void ReportItemCalendarSaved()
			{
				ExportOption form = ItemProgress.ExportForm;
				form.ExportProgressBar.Value = ItemCountState.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15566) + Calendar.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(ItemCountState.SavedItems);
				}
			}
		}

		private sealed class ChildNameState
		{
			public string ChildName;

			public ChildNameState()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Context for a contact family whose total is TotalChildren.
		/// </summary>
		private sealed class ChildProgressUpdater
		{
			public ChildNameState ChildNameState;
			public int TotalChildren;
			public ExportOption ExportForm;

			public ChildProgressUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Runs before ContactChildUpdater reports so the bar's maximum is TotalChildren.
			/// </summary>
			public void BeginChildExport()
			{
				ExportForm.ExportProgressBar.Maximum = TotalChildren;
				ExportForm.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15504) + ChildNameState.ChildName;
				if (ExportForm.currentSavingLog != null)
				{
					ExportForm.AddLogEntry(TotalChildren);
				}
			}
		}

		private sealed class ChildCountState
		{
			public int SavedItems;

			public ChildCountState()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		private sealed class ContactChildUpdater
		{
			public ChildCountState SavedCounter;
			public ChildProgressUpdater ChildProgress;
			public ChildNameState ChildNameState;
			public MapiContact Contact;

			public ContactChildUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Moves the bar to the shared ChildCountState count and shows the contact's subject.
			/// </summary>
			public void ReportChildContactSaved()
			{
				ExportOption form = ChildProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15566) + Contact.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		private sealed class MailFolderInfo
		{
			public string SubchildName;

			public MailFolderInfo()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Context for a message family whose total is TotalSubchildren.
		/// </summary>
		private sealed class MailFolderContext
		{
			public MailFolderInfo SubchildNameState;
			public int TotalSubchildren;
			public ExportOption ExportForm;

			public MailFolderContext()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Runs before MailItemJob reports so the bar's maximum is TotalSubchildren.
			/// </summary>
			public void BeginSubchildExport()
			{
				ExportForm.ExportProgressBar.Maximum = TotalSubchildren;
				ExportForm.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15504) + SubchildNameState.SubchildName;
				if (ExportForm.currentSavingLog != null)
				{
					ExportForm.AddLogEntry(TotalSubchildren);
				}
			}
		}

		private sealed class MailCounter
		{
			public int SavedItems;

			public MailCounter()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		private sealed class MailItemJob
		{
			public MailCounter SavedCounter;
			public MailFolderContext SubchildProgress;
			public MailFolderInfo SubchildNameState;
			public MapiMessage Message;

			public MailItemJob()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Moves the bar to the shared MailCounter value and shows the message subject.
			/// </summary>
			public void ReportSubchildMessageSaved()
			{
				ExportOption form = SubchildProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15666) + Message.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		private sealed class EmlxFolderInfo
		{
			public string PathName;

			public EmlxFolderInfo()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Context for a message family keyed by a path name; its status text uses a different
		/// lookup key from the other contexts.
		/// </summary>
		private sealed class EmlxFolderContext
		{
			public EmlxFolderInfo PathNameState;
			public int TotalPaths;
			public ExportOption ExportForm;

			public EmlxFolderContext()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Sets the maximum to TotalPaths before any EmlxItemJob reports, then adds a log row
			/// if one exists.
			/// </summary>
			public void BeginPathExport()
			{
				ExportForm.ExportProgressBar.Maximum = TotalPaths;
				ExportForm.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15764) + PathNameState.PathName;
				if (ExportForm.currentSavingLog != null)
				{
					ExportForm.AddLogEntry(TotalPaths);
				}
			}
		}

		private sealed class EmlxCounter
		{
			public int SavedItems;

			public EmlxCounter()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		private sealed class EmlxItemJob
		{
			public EmlxCounter SavedCounter;
			public EmlxFolderContext PathProgress;
			public EmlxFolderInfo PathNameState;
			public MapiMessage Message;

			public EmlxItemJob()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Moves the bar to the shared EmlxCounter value and shows the message subject.
			/// </summary>
			public void ReportPathMessageSaved()
			{
				ExportOption form = PathProgress.ExportForm;
				form.ExportProgressBar.Value = SavedCounter.SavedItems;
				form.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15666) + Message.Subject;
				if (form.currentSavingLog != null)
				{
					form.UpdateSavedCount(SavedCounter.SavedItems);
				}
			}
		}

		/// <summary>
		/// Holds the folder list entry whose tree node supplies the status label text.
		/// </summary>
		private sealed class ExportContext
		{
			public clsFolderList FolderList2;

			public ExportContext()
			{
				Helpers.GeneralHelper.Setup();
			}
		}

		private sealed class FolderTreeProgressUpdater
		{
			public ExportContext FolderListState;
			public int TotalFolders;
			public ExportOption ExportForm;

			public FolderTreeProgressUpdater()
			{
				Helpers.GeneralHelper.Setup();
			}

			/// <summary>
			/// Sets the bar's maximum to TotalFolders and labels the status with the node's
			/// FullPath, the node's full tree path.
			/// </summary>
			public void BeginTreeExport()
			{
				ExportForm.ExportProgressBar.Maximum = TotalFolders;
				// FolderList2 and its TreeNode must be set before this call, or the dereference
				// throws.
				ExportForm.StatusLabel.Text = StringLookup.Strings.Wy1iNLXR7G(15504) + FolderListState.FolderList2.TreeNode.FullPath;
				if (ExportForm.currentSavingLog != null)
				{
					ExportForm.AddLogEntry(TotalFolders);
				}
			}
		}

		private sealed partial class MessageCounter
		{
			/// <summary>
			/// Count kept in its own object so every holder of the reference sees one shared value.
			/// </summary>
			public int SavedItems;
		}
	}
}
