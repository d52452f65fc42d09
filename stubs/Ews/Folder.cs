// Stand-in for the EWS managed API folders (not served here; no Exchange server can be had): a
// folder is a directory of the local mailbox (see ExchangeService.cs). Its display name and folder
// class are kept in the file ".folder.xml" inside it; a directory without that file shows its own
// name.
using System;
using System.IO;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
	/// <summary>
	/// Names a folder directory of the local mailbox.
	/// </summary>
	public class FolderId
	{
		internal readonly string Path;

		internal FolderId(string path)
		{
			Path = path;
		}

		public override string ToString()
		{
			return Path;
		}
	}

	public class Folder
	{
		private readonly ExchangeService service;

		public Folder(ExchangeService service)
		{
			this.service = service;
		}

		public string DisplayName { get; set; }

		public string FolderClass { get; set; }

		/// <summary>
		/// Null until the folder is saved or bound.
		/// </summary>
		public FolderId Id { get; private set; }

		/// <summary>
		/// MsgFolderRoot is the mailbox directory of the signed-in address; Inbox is its
		/// subdirectory "Inbox", made on first use.
		/// </summary>
		public static Folder Bind(ExchangeService service, WellKnownFolderName name)
		{
			string path = LocalStore.MailboxPath(service);
			if (name == WellKnownFolderName.Inbox)
			{
				path = System.IO.Path.Combine(path, "Inbox");
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
					WriteInfo(path, "Inbox", "IPF.Note");
				}
			}
			return Load(service, path);
		}

		/// <summary>
		/// Makes the folder as a new child directory of the parent. A name that is already taken
		/// by another display name gets " (2)", " (3)" ... appended to the directory name.
		/// </summary>
		public void Save(FolderId parentFolderId)
		{
			if (Id != null)
			{
				throw new InvalidOperationException("The folder has already been saved.");
			}
			if (parentFolderId == null)
			{
				throw new ArgumentNullException("parentFolderId");
			}
			if (string.IsNullOrEmpty(DisplayName))
			{
				throw new InvalidOperationException("A folder needs a DisplayName to be saved.");
			}
			LocalStore.MailboxPath(service);
			if (!Directory.Exists(parentFolderId.Path))
			{
				throw new DirectoryNotFoundException("The parent folder does not exist in the mailbox: " + parentFolderId.Path);
			}
			foreach (Folder sibling in service.FindFolders(parentFolderId, new FolderView(int.MaxValue)))
			{
				if (sibling.DisplayName == DisplayName)
				{
					throw new InvalidOperationException("A folder with the same name already exists: " + DisplayName);
				}
			}
			string stem = System.IO.Path.Combine(parentFolderId.Path, LocalStore.CleanName(DisplayName));
			string path = stem;
			for (int n = 2; Directory.Exists(path) || File.Exists(path); n++)
			{
				path = stem + " (" + n + ")";
			}
			Directory.CreateDirectory(path);
			WriteInfo(path, DisplayName, FolderClass);
			Id = new FolderId(path);
		}

		internal static Folder Load(ExchangeService service, string path)
		{
			Folder folder = new Folder(service);
			folder.DisplayName = System.IO.Path.GetFileName(path);
			string info = System.IO.Path.Combine(path, LocalStore.FolderInfoFile);
			if (File.Exists(info))
			{
				XElement root = XElement.Load(info);
				folder.DisplayName = (string)root.Attribute("DisplayName") ?? folder.DisplayName;
				folder.FolderClass = (string)root.Attribute("FolderClass");
			}
			folder.Id = new FolderId(path);
			return folder;
		}

		private static void WriteInfo(string path, string displayName, string folderClass)
		{
			XElement root = new XElement("Folder",
				new XAttribute("DisplayName", LocalStore.XmlSafe(displayName)),
				folderClass == null ? null : new XAttribute("FolderClass", LocalStore.XmlSafe(folderClass)));
			File.WriteAllBytes(System.IO.Path.Combine(path, LocalStore.FolderInfoFile), LocalStore.ToXml(root));
		}
	}
}
