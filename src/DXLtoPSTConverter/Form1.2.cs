/*
 * Holds the state and callbacks that update the shared progress form while items are processed.
 * Small holder classes (ItemProgress, MessageIndex, ItemOrdinal, ContactIndex, ItemCounter) wrap
 * one mutable int, so a reporter reads the count current at the moment it runs rather than a copy
 * taken when it was built. Maximum reporters set ProgressMaximumValue and a status line naming the
 * current scope, folder, path or text. Item reporters set ProgressValue and a status line naming
 * the item's subject. PreviewLoader points the browser control at a file and re-enables the folder
 * tree, and ExportClosedHandler reacts to the export form closing.
 */
using Aspose.Email.Mapi;
using StringLookup;
using System;
using System.IO;
using System.Windows.Forms;


namespace DXLtoPSTConverter
{
	public partial class Form1 : Form
	{
		private sealed partial class ExportScope
		{
		}

		private sealed class MaxProgressReporter
		{
			public Form1.ExportScope Scope;
			public Form1.p Context;
			public int MaxValue;

			/// <summary>
			/// Sets the bar's upper bound from MaxValue, which is fixed per instance, and builds
			/// the status from a looked-up prefix plus Scope.HciU9UAJxW, which is read at call
			/// time.
			/// </summary>
			public void ReportMaximum()
			{
				Context.utM8LjxrPx.progressForm.ProgressMaximumValue = MaxValue;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15504) + Scope.HciU9UAJxW;
			}
		}

		/// <summary>
		/// Reference wrapper for a running count: reporters hold this object rather than an int, so
		/// a later change is seen. For example, if Progress is raised to 7 before ReportMessage
		/// runs, the bar shows 7.
		/// </summary>
		private sealed class ItemProgress
		{
			public int Progress;
		}

		private sealed class MessageProgressReporter
		{
			public Form1.ItemProgress Progress;
			public Form1.MaxProgressReporter MaxReporter;
			public Form1.ExportScope Scope;
			public Form1.p Context;
			public MapiMessage Message;

			/// <summary>
			/// Moves the bar to Progress.Progress and shows a looked-up prefix followed by the
			/// message subject. Progress, Context and Message must be assigned first, or a
			/// NullReferenceException is thrown.
			/// </summary>
			public void ReportMessage()
			{
				Context.utM8LjxrPx.progressForm.ProgressValue = Progress.Progress;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15666) + Message.Subject;
			}
		}

		private sealed class FolderPath2
		{
			public string FolderName;
		}

		private sealed class FolderProgressReporter
		{
			public Form1.FolderPath2 Folder;
			public Form1.p Context;
			public int MaxValue;

			/// <summary>
			/// Works like ReportMaximum but names the folder, and uses the same prefix index as
			/// ReportStatus.
			/// </summary>
			public void ReportFolder()
			{
				Context.utM8LjxrPx.progressForm.ProgressMaximumValue = MaxValue;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15764) + Folder.FolderName;
			}
		}

		private sealed class MessageIndex
		{
			public int Value;
		}

		private sealed class MessageItemReporter
		{
			public Form1.MessageIndex Index;
			public Form1.FolderProgressReporter FolderReporter;
			public Form1.FolderPath2 Folder;
			public Form1.p Context;
			public MapiMessage Message;

			public void ReportMessageItem()
			{
				// The value comes from the shared MessageIndex holder, so it reflects any
				// increments made after this reporter was created.
				Context.utM8LjxrPx.progressForm.ProgressValue = Index.Value;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15666) + Message.Subject;
			}
		}

		private sealed class FolderListHolder
		{
			public clsFolderList Folders;
		}

		private sealed class FolderTreeReporter
		{
			public Form1.FolderListHolder Holder;
			public Form1.p Context;
			public int MaxValue;

			public void ReportFolderTree()
			{
				// TreeNode.FullPath gives the node's whole path from the tree root, joined by the
				// tree view's PathSeparator, rather than just the node's own text.
				Context.utM8LjxrPx.progressForm.ProgressMaximumValue = MaxValue;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15504) + Holder.Folders.TreeNode.FullPath;
			}
		}

		private sealed class ItemOrdinal
		{
			public int Value;
		}

		private sealed class MessageTreeReporter
		{
			public Form1.ItemOrdinal Ordinal;
			public Form1.FolderTreeReporter TreeReporter;
			public Form1.FolderListHolder Holder;
			public Form1.p Context;
			public MapiMessage Message;

			public void ReportTreeMessage()
			{
				Context.utM8LjxrPx.progressForm.ProgressValue = Ordinal.Value;
				// Uses prefix index 15566, unlike the 15666 used by the other context-based item
				// reporters.
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15566) + Message.Subject;
			}
		}

		private sealed class ContentText
		{
			public string Text;
		}

		private sealed class ContentProgressReporter
		{
			public Form1.ContentText Content;
			public Form1.p Context;
			public int MaxValue;

			public void ReportContent()
			{
				Context.utM8LjxrPx.progressForm.ProgressMaximumValue = MaxValue;
				// Content.Text is read when the method runs, so a change to the shared ContentText
				// after construction shows up here.
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15504) + Content.Text;
			}
		}

		private sealed class ContactIndex
		{
			public int Value;
		}

		/// <summary>
		/// ContactProgressReporter, CalendarProgressReporter, TaskProgressReporter and
		/// MailItemProgressReporter differ only in the item type whose Subject they show. Each
		/// reads its position from a ContactIndex holder.
		/// </summary>
		private sealed class ContactProgressReporter
		{
			public Form1.ContactIndex Index;
			public Form1.ContentProgressReporter ContentReporter;
			public Form1.ContentText Content;
			public Form1.p Context;
			public MapiContact Contact;

			public void ReportContact()
			{
				Context.utM8LjxrPx.progressForm.ProgressValue = Index.Value;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15666) + Contact.Subject;
			}
		}

		private sealed class CalendarProgressReporter
		{
			public Form1.ContactIndex Index;
			public Form1.ContentProgressReporter ContentReporter;
			public Form1.ContentText Content;
			public Form1.p Context;
			public MapiCalendar Calendar;

			public void ReportCalendar()
			{
				Context.utM8LjxrPx.progressForm.ProgressValue = Index.Value;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15666) + Calendar.Subject;
			}
		}

		private sealed class TaskProgressReporter
		{
			public Form1.ContactIndex Index;
			public Form1.ContentProgressReporter ContentReporter;
			public Form1.ContentText Content;
			public Form1.p Context;
			public MapiTask Task;

			public void ReportTask()
			{
				Context.utM8LjxrPx.progressForm.ProgressValue = Index.Value;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15666) + Task.Subject;
			}
		}

		private sealed class MailItemProgressReporter
		{
			public Form1.ContactIndex Index;
			public Form1.ContentProgressReporter ContentReporter;
			public Form1.ContentText Content;
			public Form1.p Context;
			public MapiMessage Message;

			public void ReportMessage()
			{
				Context.utM8LjxrPx.progressForm.ProgressValue = Index.Value;
				Context.utM8LjxrPx.progressForm.prStatus = Strings.Wy1iNLXR7G(15666) + Message.Subject;
			}
		}

		private sealed class PreviewLoader
		{
			public string FilePath;
			public Form1 Form;

			public void LoadPreview()
			{
				// The Url is set only for a non-empty path that names an existing file; otherwise
				// the browser keeps its current page. A null FilePath passes the first test but
				// fails File.Exists. A relative path makes new Uri throw UriFormatException before
				// folderTree is re-enabled.
				if (FilePath != "" && File.Exists(FilePath))
				{
					Form.FkwXAOBi2X.Url = new Uri(FilePath);
				}
				// Runs whether or not a preview was loaded, so the tree becomes usable again when
				// there is nothing to show.
				Form.folderTree.Enabled = true;
			}
		}

		private sealed class StatusText
		{
			public string Text;
		}

		private sealed class StatusProgressReporter
		{
			public Form1.StatusText Status;
			public Form1.PreviewLoader Preview;
			public int MaxValue;

			public void ReportStatus()
			{
				// Reaches the progress form through Preview.Form, so Preview must be assigned
				// before this runs.
				Preview.Form.progressForm.ProgressMaximumValue = MaxValue;
				Preview.Form.progressForm.prStatus = Strings.Wy1iNLXR7G(15764) + Status.Text;
			}
		}

		private sealed class ItemCounter
		{
			public int Value;
		}

		private sealed class ContactStatusReporter
		{
			public Form1.ItemCounter Counter;
			public Form1.StatusProgressReporter StatusReporter;
			public Form1.StatusText Status;
			public Form1.PreviewLoader Preview;
			public MapiContact Contact;

			public void ReportContact()
			{
				Preview.Form.progressForm.ProgressValue = Counter.Value;
				// Places the subject between two looked-up strings, whereas the context-based
				// reporters only add a prefix.
				Preview.Form.progressForm.prStatus = Strings.Wy1iNLXR7G(16084) + Contact.Subject + Strings.Wy1iNLXR7G(16118);
			}
		}

		private sealed class CalendarStatusReporter
		{
			public Form1.ItemCounter Counter;
			public Form1.StatusProgressReporter StatusReporter;
			public Form1.StatusText Status;
			public Form1.PreviewLoader Preview;
			public MapiCalendar Calendar;

			public void ReportCalendar()
			{
				Preview.Form.progressForm.ProgressValue = Counter.Value;
				Preview.Form.progressForm.prStatus = Strings.Wy1iNLXR7G(16084) + Calendar.Subject + Strings.Wy1iNLXR7G(16118);
			}
		}

		private sealed class TaskStatusReporter
		{
			public Form1.ItemCounter Counter;
			public Form1.StatusProgressReporter StatusReporter;
			public Form1.StatusText Status;
			public Form1.PreviewLoader Preview;
			public MapiTask Task;

			public void ReportTask()
			{
				Preview.Form.progressForm.ProgressValue = Counter.Value;
				Preview.Form.progressForm.prStatus = Strings.Wy1iNLXR7G(16084) + Task.Subject + Strings.Wy1iNLXR7G(16118);
			}
		}

		private sealed class MessageStatusReporter
		{
			public Form1.ItemCounter Counter;
			public Form1.StatusProgressReporter StatusReporter;
			public Form1.StatusText Status;
			public Form1.PreviewLoader Preview;
			public MapiMessage Message;

			public void ReportMessage()
			{
				Preview.Form.progressForm.ProgressValue = Counter.Value;
				Preview.Form.progressForm.prStatus = Strings.Wy1iNLXR7G(16084) + Message.Subject + Strings.Wy1iNLXR7G(16118);
			}
		}

		private sealed class ExportClosedHandler
		{
			public ExportToOffice365 ExportForm;

			public void OnFormClosed(object o, FormClosedEventArgs arg)
			{
				// Clears the reference only when the export form exists and was not cancelled.
				// When CancelProcess is true, the reference is kept.
				if (ExportForm != null && !ExportForm.CancelProcess)
				{
					ExportForm = null;
				}
			}
		}
	}
}
