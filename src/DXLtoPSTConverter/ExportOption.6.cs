/*
 * Nested helper classes of the ExportOption form that hold the state needed to report export
 * progress, one item or one folder at a time. Each context keeps references to a counter, the
 * owning form (directly or through Dialog.ExportForm) and a MAPI item or folder, so its update
 * method can run later and read the values current at that moment.
 * HtmlFolderContext.ShowLoadedCount sets the progress bar's maximum and adds the current log row
 * to the list. The per-item update methods then move the bar to the saved count and write that
 * count into the same log row. Every update method touches WinForms controls directly, so it must
 * run on the thread that owns the form.
 */
using Aspose.Email.Mapi;
using DXLtoPSTConverter;
using MRG.Controls.UI;
using Welbelix;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DXLtoPSTConverter
{
	public partial class ExportOption : Form
	{
		private sealed partial class MessageCounter
		{
			public MessageCounter() {
				global::Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Carries everything ApplySavedCount needs for one saved mail message, reaching the form
		/// through Dialog.ExportForm.
		/// </summary>
		private sealed class MailMessageSaveContext
		{
			
			public ExportOption.MessageCounter Counter;

			
			public ExportOption.FolderTreeProgressUpdater Dialog;

			
			public ExportOption.ExportContext Container;

			
			public MapiMessage Message;
			
			public MailMessageSaveContext() {
				global::Helpers.GeneralHelper.Setup();
			}

			public void ApplySavedCount() {
				// ProgressBar throws ArgumentOutOfRangeException when Value is outside
				// Minimum..Maximum, so Maximum must already cover SavedItems. For example, with
				// Maximum 40, a SavedItems of 41 fails here.
				this.Dialog.ExportForm.ExportProgressBar.Value = this.Counter.SavedItems;
				this.Dialog.ExportForm.StatusLabel.Text = global::StringLookup.Strings.Wy1iNLXR7G(15566) + this.Message.Subject;
				// With no current log row, only the bar and the status label change.
				if (this.Dialog.ExportForm.currentSavingLog != null)
				{
					this.Dialog.ExportForm.currentSavingLog.saved_message_count = this.Counter.SavedItems;
					((Control)this.Dialog.ExportForm.folderListView).Refresh();
				}
			}
		}
		private sealed class FolderInfo3
		{
			
			public string Name;

			public FolderInfo3() {
				global::Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// Opens a folder's progress: it holds the folder, its loaded item count and the form that
		/// the per-item contexts reach through Progress.Owner.
		/// </summary>
		private sealed class HtmlFolderContext
		{
			
			public ExportOption.FolderInfo3 Folder;

			
			public int LoadedCount;

			
			public ExportOption Owner;
			
			public HtmlFolderContext() {
				global::Helpers.GeneralHelper.Setup();
			}
			public void ShowLoadedCount() {
				// This must run before any per-item update sets Value. If LoadedCount is 0, any
				// later saved count above 0 would throw.
				this.Owner.ExportProgressBar.Maximum = this.LoadedCount;
				this.Owner.StatusLabel.Text = global::StringLookup.Strings.Wy1iNLXR7G(15504) + this.Folder.Name;
				if (this.Owner.currentSavingLog != null)
				{
					// The log object is added, then redrawn, then scrolled into view. After
					// AddObject the list holds at least one row, so GetItemCount() - 1 is a valid
					// index.
					this.Owner.currentSavingLog.loaded_message_count = this.LoadedCount;
					((global::Welbelix.ObjectListView)this.Owner.folderListView).AddObject(this.Owner.currentSavingLog);
					((global::Welbelix.ObjectListView)this.Owner.folderListView).RefreshObject(this.Owner.currentSavingLog);
					((ListView)this.Owner.folderListView).EnsureVisible(((global::Welbelix.ObjectListView)this.Owner.folderListView).GetItemCount() - 1);
				}
			}
		}
		/// <summary>
		/// A reference holder for the saved count, so every context pointing at the same instance
		/// reads the same, current number.
		/// </summary>
		private sealed class HtmlCounter
		{
			
			public int SavedCount;
			public HtmlCounter() {
				global::Helpers.GeneralHelper.Setup();
			}
		}

		/// <summary>
		/// The four item contexts that follow differ only in the MAPI item type whose Subject goes
		/// into the status text. All of them read the form through Progress.Owner.
		/// </summary>
		private sealed class ContactSaveContext
		{
			
			public ExportOption.HtmlCounter Saved;

			
			public ExportOption.HtmlFolderContext Progress;

			
			public ExportOption.FolderInfo3 FolderInfo;

			
			public MapiContact Contact;
			
			public ContactSaveContext() {
				global::Helpers.GeneralHelper.Setup();
			}
			public void UpdateContactProgress() {
				// Relies on ShowLoadedCount having set Maximum on the same owner form; see the
				// range rule in ApplySavedCount.
				this.Progress.Owner.ExportProgressBar.Value = this.Saved.SavedCount;
				this.Progress.Owner.StatusLabel.Text = global::StringLookup.Strings.Wy1iNLXR7G(15666) + this.Contact.Subject;
				if (this.Progress.Owner.currentSavingLog != null)
				{
					this.Progress.Owner.currentSavingLog.saved_message_count = this.Saved.SavedCount;
					((Control)this.Progress.Owner.folderListView).Refresh();
				}
			}
		}

		private sealed class CalendarSaveContext
		{
			
			public ExportOption.HtmlCounter Saved;

			
			public ExportOption.HtmlFolderContext Progress;

			
			public ExportOption.FolderInfo3 FolderInfo;

			
			public MapiCalendar Calendar;
			
			public CalendarSaveContext() {
				global::Helpers.GeneralHelper.Setup();
			}
			/// <summary>
			/// Follows the same steps as UpdateContactProgress, but uses the calendar item's
			/// subject.
			/// </summary>
			public void UpdateCalendarProgress() {
				this.Progress.Owner.ExportProgressBar.Value = this.Saved.SavedCount;
				this.Progress.Owner.StatusLabel.Text = global::StringLookup.Strings.Wy1iNLXR7G(15666) + this.Calendar.Subject;
				if (this.Progress.Owner.currentSavingLog != null)
				{
					this.Progress.Owner.currentSavingLog.saved_message_count = this.Saved.SavedCount;
					((Control)this.Progress.Owner.folderListView).Refresh();
				}
			}
		}

		private sealed class HtmlTaskJob
		{
			
			public ExportOption.HtmlCounter Saved;

			
			public ExportOption.HtmlFolderContext Progress;

			
			public ExportOption.FolderInfo3 FolderInfo;

			
			public MapiTask Task;
			
			public HtmlTaskJob() {
				global::Helpers.GeneralHelper.Setup();
			}
			/// <summary>
			/// Follows the same steps as UpdateContactProgress, but uses the task's subject.
			/// </summary>
			public void UpdateTaskProgress() {
				this.Progress.Owner.ExportProgressBar.Value = this.Saved.SavedCount;
				this.Progress.Owner.StatusLabel.Text = global::StringLookup.Strings.Wy1iNLXR7G(15666) + this.Task.Subject;
				if (this.Progress.Owner.currentSavingLog != null)
				{
					this.Progress.Owner.currentSavingLog.saved_message_count = this.Saved.SavedCount;
					((Control)this.Progress.Owner.folderListView).Refresh();
				}
			}
		}

		private sealed class HtmlMailJob
		{
			
			public ExportOption.HtmlCounter Saved;

			
			public ExportOption.HtmlFolderContext Progress;

			
			public ExportOption.FolderInfo3 FolderInfo;

			
			public MapiMessage Message;
			
			public HtmlMailJob() {
				global::Helpers.GeneralHelper.Setup();
			}
			/// <summary>
			/// Follows the same steps as UpdateContactProgress, but uses the message's subject.
			/// </summary>
			public void UpdateMessageProgress() {
				this.Progress.Owner.ExportProgressBar.Value = this.Saved.SavedCount;
				this.Progress.Owner.StatusLabel.Text = global::StringLookup.Strings.Wy1iNLXR7G(15666) + this.Message.Subject;
				if (this.Progress.Owner.currentSavingLog != null)
				{
					this.Progress.Owner.currentSavingLog.saved_message_count = this.Saved.SavedCount;
					((Control)this.Progress.Owner.folderListView).Refresh();
				}
			}
		}
	}
}
