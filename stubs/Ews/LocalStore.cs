// Part of the stand-in for the EWS managed API (not served here; no Exchange server can be had):
// where the local mailbox lives and how its files are written.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
	internal static class LocalStore
	{
		internal const string RootVariable = "EWS_STUB_MAILBOX_ROOT";
		internal const string FolderInfoFile = ".folder.xml";

		private static readonly char[] BadNameChars = Path.GetInvalidFileNameChars()
			.Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' })
			.Distinct()
			.ToArray();

		/// <summary>
		/// The mailbox directory of the service's signed-in address, made if missing. Any address
		/// and password are accepted; there must only be an address.
		/// </summary>
		internal static string MailboxPath(ExchangeService service)
		{
			if (service == null)
			{
				throw new ArgumentNullException("service");
			}
			if (service.Credentials == null || string.IsNullOrWhiteSpace(service.Credentials.Address))
			{
				throw new InvalidOperationException("The mailbox stand-in needs WebCredentials with an address.");
			}
			string root = Environment.GetEnvironmentVariable(RootVariable);
			if (string.IsNullOrEmpty(root))
			{
				root = Path.Combine(Path.GetTempPath(), "ews-mailbox");
			}
			string path = Path.Combine(root, CleanName(service.Credentials.Address.Trim()));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// A name that is safe as one file or directory name here and on Windows.
		/// </summary>
		internal static string CleanName(string name)
		{
			StringBuilder clean = new StringBuilder();
			foreach (char c in name ?? "")
			{
				clean.Append(c < ' ' || BadNameChars.Contains(c) ? '_' : c);
			}
			string result = clean.ToString().Trim().TrimEnd('.');
			return result.Length == 0 ? "_" : result;
		}

		/// <summary>
		/// Writes a new item file into the folder: the cleaned title (at most 60 characters), "_",
		/// eight hex digits of a new Guid, then the extension. Returns the path.
		/// </summary>
		internal static string WriteItem(FolderId folder, string title, string extension, byte[] content)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (!Directory.Exists(folder.Path))
			{
				throw new DirectoryNotFoundException("The folder does not exist in the mailbox: " + folder.Path);
			}
			string stem = CleanName(string.IsNullOrWhiteSpace(title) ? "item" : title);
			if (stem.Length > 60)
			{
				stem = stem.Substring(0, 60).TrimEnd('.', ' ');
			}
			while (true)
			{
				string path = Path.Combine(folder.Path, stem + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + extension);
				if (File.Exists(path))
				{
					continue;
				}
				using (FileStream stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write))
				{
					stream.Write(content, 0, content.Length);
				}
				return path;
			}
		}

		/// <summary>
		/// The element as tab-indented UTF-8 XML (no BOM, LF line ends) with a declaration.
		/// </summary>
		internal static byte[] ToXml(XElement element)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";
			settings.NewLineChars = "\n";
			// Carriage returns in the text are kept as &#xD; so the text reads back unchanged.
			settings.NewLineHandling = NewLineHandling.Entitize;
			settings.Encoding = new UTF8Encoding(false);
			using (MemoryStream stream = new MemoryStream())
			{
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					new XDocument(element).Save(writer);
				}
				return stream.ToArray();
			}
		}

		/// <summary>
		/// An element with the text, or null (left out by XElement) when the text is null.
		/// </summary>
		internal static XElement Text(string name, string value)
		{
			return value == null ? null : new XElement(name, XmlSafe(value));
		}

		internal static XElement Date(string name, DateTime? value)
		{
			return value == null ? null : new XElement(name, XmlConvert.ToString(value.Value, XmlDateTimeSerializationMode.RoundtripKind));
		}

		/// <summary>
		/// The text without the characters XML 1.0 cannot hold.
		/// </summary>
		internal static string XmlSafe(string text)
		{
			if (text == null)
			{
				return null;
			}
			StringBuilder safe = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
				{
					safe.Append(c).Append(text[i + 1]);
					i++;
				}
				else if (XmlConvert.IsXmlChar(c))
				{
					safe.Append(c);
				}
			}
			return safe.ToString();
		}
	}
}
