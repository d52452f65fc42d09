// Stand-in for the paid Aspose.Email library (not used here), written from the project's callers.
// This file: Aspose.Email.Storage.Pst (PersonalStorage, FolderInfo, the store, the enums).
//
// No served package writes real Outlook PST files, so the store is kept in a plain XML file of
// our own, under the name the caller gives (*.pst). It is a journal: each change is one record
// appended right away, so nothing is lost when Dispose is never called:
//
//   <?xml version="1.0" encoding="utf-8"?>
//   <PersonalStorage Format="DXLtoPSTConverter plain store" Version="1" FileFormat="Unicode">
//     <Store DisplayName="..." />                                    (the last one counts)
//     <Folder Id="1" ParentId="0" DisplayName="Inbox" ContainerClass="IPF.Note" Predefined="Inbox" />
//     <Item Id="1" FolderId="1" MessageClass="IPM.Note"> Subject, Body, BodyHtml, Sender,
//       Recipient, Attachment (base64), dates and the item's own fields as child elements </Item>
//   </PersonalStorage>
//
// The root folder has Id 0 and is not written. FromFile reads the folder tree back and goes on
// appending to the same file.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
	public enum FileFormatVersion
	{
		Unicode
	}

	public enum StandardIpmFolder
	{
		Appointments,
		Contacts,
		Journal,
		Inbox,
		Outbox,
		SentItems,
		Tasks
	}

	/// <summary>The store's own properties; only its display name is changed by the callers.</summary>
	public class MessageStore
	{
		private readonly PersonalStorage storage;

		internal MessageStore(PersonalStorage storage)
		{
			this.storage = storage;
		}

		internal string DisplayName { get; set; }

		public void ChangeDisplayName(string displayName)
		{
			XElement record = new XElement("Store");
			record.SetAttributeValue("DisplayName", TextFormat.XmlSafe(displayName ?? ""));
			storage.Append(record);
			DisplayName = displayName;
		}
	}

	/// <summary>
	/// A store file with a folder tree and the items added to its folders. Every change is
	/// written to the file at once; Dispose only closes the store.
	/// </summary>
	public class PersonalStorage : IDisposable
	{
		private const string RootElement = "PersonalStorage";
		private static readonly byte[] Tail = new UTF8Encoding(false).GetBytes("</" + RootElement + ">\n");

		private readonly object sync = new object();
		private readonly string path;
		private readonly bool writable;
		private readonly MessageStore store;
		private readonly FolderInfo rootFolder;
		private int nextFolderId = 1;
		private int nextItemId = 1;
		private bool disposed;

		private PersonalStorage(string path, bool writable)
		{
			this.path = Path.GetFullPath(path);
			this.writable = writable;
			store = new MessageStore(this);
			rootFolder = new FolderInfo(this, 0, null, "", null);
		}

		public MessageStore Store
		{
			get
			{
				return store;
			}
		}

		public FolderInfo RootFolder
		{
			get
			{
				return rootFolder;
			}
		}

		/// <summary>Creates (or overwrites) an empty store file.</summary>
		public static PersonalStorage Create(string path, FileFormatVersion version)
		{
			PersonalStorage storage = new PersonalStorage(path, true);
			storage.WriteFile(version, new XElement[0]);
			return storage;
		}

		/// <summary>
		/// Opens a store file written by Create. With writable true further changes are appended
		/// to it; with false any change throws.
		/// </summary>
		public static PersonalStorage FromFile(string path, bool writable)
		{
			XDocument document;
			try
			{
				document = XDocument.Load(path);
			}
			catch (XmlException exception)
			{
				throw new InvalidDataException("'" + path + "' is not a store file of this program (plain XML stand-in for PST).", exception);
			}
			XElement root = document.Root;
			if (root == null || root.Name.LocalName != RootElement)
			{
				throw new InvalidDataException("'" + path + "' is not a store file of this program (plain XML stand-in for PST).");
			}
			PersonalStorage storage = new PersonalStorage(path, writable);
			Dictionary<int, FolderInfo> folders = new Dictionary<int, FolderInfo>();
			folders[0] = storage.rootFolder;
			List<XElement> records = new List<XElement>();
			foreach (XElement record in root.Elements())
			{
				records.Add(record);
				switch (record.Name.LocalName)
				{
					case "Store":
						storage.store.DisplayName = (string)record.Attribute("DisplayName");
						break;
					case "Folder":
						int id = (int)record.Attribute("Id");
						FolderInfo parent;
						if (!folders.TryGetValue((int)record.Attribute("ParentId"), out parent))
						{
							throw new InvalidDataException("Folder " + id.ToString(CultureInfo.InvariantCulture) + " in '" + path + "' has an unknown parent.");
						}
						FolderInfo folder = new FolderInfo(storage, id, parent, (string)record.Attribute("DisplayName") ?? "", (string)record.Attribute("ContainerClass"));
						parent.Children.Add(folder);
						folders[id] = folder;
						storage.nextFolderId = Math.Max(storage.nextFolderId, id + 1);
						break;
					case "Item":
						storage.nextItemId = Math.Max(storage.nextItemId, (int)record.Attribute("Id") + 1);
						break;
				}
			}
			if (writable && !storage.EndsWithTail())
			{
				storage.WriteFile(FileFormatVersion.Unicode, records);
			}
			return storage;
		}

		/// <summary>
		/// Adds a top-level folder of the given kind, or returns the one of that name already
		/// there.
		/// </summary>
		public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folderType)
		{
			return CreateFolder(rootFolder, name, ContainerClassOf(folderType), folderType.ToString());
		}

		public void Dispose()
		{
			lock (sync)
			{
				disposed = true;
			}
		}

		private static string ContainerClassOf(StandardIpmFolder folderType)
		{
			switch (folderType)
			{
				case StandardIpmFolder.Appointments:
					return "IPF.Appointment";
				case StandardIpmFolder.Contacts:
					return "IPF.Contact";
				case StandardIpmFolder.Journal:
					return "IPF.Journal";
				case StandardIpmFolder.Tasks:
					return "IPF.Task";
				default:
					return "IPF.Note";
			}
		}

		internal FolderInfo CreateFolder(FolderInfo parent, string name, string containerClass, string predefined)
		{
			lock (sync)
			{
				name = name ?? "";
				foreach (FolderInfo existing in parent.Children)
				{
					if (existing.DisplayName == name)
					{
						return existing;
					}
				}
				FolderInfo folder = new FolderInfo(this, nextFolderId, parent, name, containerClass);
				XElement record = new XElement("Folder");
				record.SetAttributeValue("Id", folder.Id);
				record.SetAttributeValue("ParentId", parent.Id);
				record.SetAttributeValue("DisplayName", TextFormat.XmlSafe(name));
				record.SetAttributeValue("ContainerClass", TextFormat.XmlSafe(containerClass));
				record.SetAttributeValue("Predefined", predefined);
				Append(record);
				nextFolderId++;
				parent.Children.Add(folder);
				return folder;
			}
		}

		internal void AddItem(FolderInfo folder, MapiMessageItemBase item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			lock (sync)
			{
				XElement record = new XElement("Item");
				record.SetAttributeValue("Id", nextItemId);
				record.SetAttributeValue("FolderId", folder.Id);
				record.SetAttributeValue("MessageClass", item.MessageClass);
				item.WriteFields(record);
				Append(record);
				nextItemId++;
			}
		}

		/// <summary>Writes one record just before the closing tag, keeping the file well-formed.</summary>
		internal void Append(XElement record)
		{
			lock (sync)
			{
				if (disposed)
				{
					throw new ObjectDisposedException("PersonalStorage");
				}
				if (!writable)
				{
					throw new InvalidOperationException("The store '" + path + "' was opened read-only.");
				}
				byte[] text = new UTF8Encoding(false).GetBytes(RecordText(record));
				using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
				{
					long position = stream.Length - Tail.Length;
					if (position < 0 || !StreamEndsWithTail(stream))
					{
						throw new InvalidDataException("The store file '" + path + "' was changed by someone else.");
					}
					stream.Position = position;
					stream.Write(text, 0, text.Length);
					stream.Write(Tail, 0, Tail.Length);
				}
			}
		}

		private bool EndsWithTail()
		{
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				return StreamEndsWithTail(stream);
			}
		}

		private static bool StreamEndsWithTail(FileStream stream)
		{
			if (stream.Length < Tail.Length)
			{
				return false;
			}
			byte[] end = new byte[Tail.Length];
			stream.Position = stream.Length - Tail.Length;
			int read = 0;
			while (read < end.Length)
			{
				int count = stream.Read(end, read, end.Length - read);
				if (count <= 0)
				{
					return false;
				}
				read += count;
			}
			for (int i = 0; i < end.Length; i++)
			{
				if (end[i] != Tail[i])
				{
					return false;
				}
			}
			return true;
		}

		private void WriteFile(FileFormatVersion version, IEnumerable<XElement> records)
		{
			StringBuilder text = new StringBuilder();
			text.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
			text.Append("<" + RootElement + " Format=\"DXLtoPSTConverter plain store\" Version=\"1\" FileFormat=\"" + version.ToString() + "\">\n");
			foreach (XElement record in records)
			{
				text.Append(RecordText(record));
			}
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
			{
				byte[] head = new UTF8Encoding(false).GetBytes(text.ToString());
				stream.Write(head, 0, head.Length);
				stream.Write(Tail, 0, Tail.Length);
			}
		}

		/// <summary>
		/// One record as indented XML. Carriage returns in text are written as character
		/// references, so bodies read back exactly.
		/// </summary>
		private static string RecordText(XElement record)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			settings.Indent = true;
			settings.IndentChars = "\t";
			settings.NewLineChars = "\n";
			settings.NewLineHandling = NewLineHandling.Entitize;
			StringBuilder text = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				record.WriteTo(writer);
			}
			return text.ToString() + "\n";
		}
	}

	/// <summary>
	/// A folder of the store: its subfolders, and items added to it.
	/// </summary>
	public class FolderInfo
	{
		private readonly PersonalStorage storage;
		private readonly FolderInfo parent;
		private readonly List<FolderInfo> children = new List<FolderInfo>();

		internal FolderInfo(PersonalStorage storage, int id, FolderInfo parent, string displayName, string containerClass)
		{
			this.storage = storage;
			this.parent = parent;
			Id = id;
			DisplayName = displayName;
			ContainerClass = containerClass;
		}

		public string DisplayName { get; private set; }

		internal int Id { get; private set; }

		internal string ContainerClass { get; private set; }

		internal List<FolderInfo> Children
		{
			get
			{
				return children;
			}
		}

		public IEnumerable<FolderInfo> EnumerateFolders()
		{
			return children.ToArray();
		}

		/// <summary>Adds a subfolder, or returns the one of that name already there.</summary>
		public FolderInfo AddSubFolder(string name)
		{
			return storage.CreateFolder(this, name, null, null);
		}

		/// <summary>Adds a subfolder with a container class (IPF.Note, IPF.Contact, ...).</summary>
		public FolderInfo AddSubFolder(string name, string containerClass)
		{
			return storage.CreateFolder(this, name, containerClass, null);
		}

		/// <summary>The names from the root down, each after a backslash; "" for the root.</summary>
		public string RetrieveFullPath()
		{
			if (parent == null)
			{
				return "";
			}
			return parent.RetrieveFullPath() + "\\" + DisplayName;
		}

		public void AddMessage(MapiMessage message)
		{
			storage.AddItem(this, message);
		}

		public void AddMapiMessageItem(MapiMessageItemBase item)
		{
			storage.AddItem(this, item);
		}
	}
}
