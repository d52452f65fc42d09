// Stand-in for the EWS managed API (Microsoft.Exchange.WebServices.Data): the library is not
// served here and no Exchange or Office 365 server can be had, so the "server" is a mailbox kept
// in folders on this machine. Root: the directory named by EWS_STUB_MAILBOX_ROOT (default
// <temp>/ews-mailbox); below it one directory per signed-in address, below that one directory per
// mail folder. The Url is stored and never contacted. Written from the callers in
// ExportToOffice365.cs only; it has just the members the project uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
	public enum ExchangeVersion
	{
		Exchange2007_SP1,
		Exchange2010,
		Exchange2010_SP1,
		Exchange2010_SP2,
		Exchange2013,
		Exchange2013_SP1
	}

	public enum WellKnownFolderName
	{
		MsgFolderRoot,
		Inbox
	}

	/// <summary>
	/// The sign-in of the stand-in: it accepts any address and password. The address chooses the
	/// mailbox directory.
	/// </summary>
	public class WebCredentials
	{
		internal readonly string Address;
		internal readonly string Password;

		public WebCredentials(string username, string password)
		{
			Address = username;
			Password = password;
		}
	}

	/// <summary>
	/// Created by the callers and never used further.
	/// </summary>
	public class Mailbox
	{
		internal readonly string Address;

		public Mailbox(string address)
		{
			Address = address;
		}
	}

	public class FolderView
	{
		internal readonly int PageSize;

		public FolderView(int pageSize)
		{
			PageSize = pageSize;
		}
	}

	public class ExchangeService
	{
		internal readonly ExchangeVersion Version;

		public ExchangeService()
			: this(ExchangeVersion.Exchange2013_SP1)
		{
		}

		public ExchangeService(ExchangeVersion requestedServerVersion)
		{
			Version = requestedServerVersion;
		}

		public WebCredentials Credentials { get; set; }

		/// <summary>
		/// Kept only; nothing is sent there. The mailbox is chosen by the credentials' address.
		/// </summary>
		public Uri Url { get; set; }

		public bool UseDefaultCredentials { get; set; }

		public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
		{
			return FindFolders(Folder.Bind(this, parentFolderName).Id, view);
		}

		public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
		{
			LocalStore.MailboxPath(this);
			if (parentFolderId == null)
			{
				throw new ArgumentNullException("parentFolderId");
			}
			if (!Directory.Exists(parentFolderId.Path))
			{
				throw new DirectoryNotFoundException("The folder does not exist in the mailbox: " + parentFolderId.Path);
			}
			int pageSize = view == null ? int.MaxValue : view.PageSize;
			List<Folder> folders = Directory.GetDirectories(parentFolderId.Path)
				.OrderBy(path => path, StringComparer.Ordinal)
				.Take(pageSize)
				.Select(path => Folder.Load(this, path))
				.ToList();
			return new FindFoldersResults(folders);
		}
	}

	public class FindFoldersResults : IEnumerable<Folder>
	{
		private readonly List<Folder> folders;

		internal FindFoldersResults(List<Folder> folders)
		{
			this.folders = folders;
		}

		public IEnumerator<Folder> GetEnumerator()
		{
			return folders.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
