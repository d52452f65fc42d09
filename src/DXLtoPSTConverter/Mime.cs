// A small MIME builder with the members of the LumiSoft API the exporters call; MimeKit
// does the encoding when the message is written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DXLtoPSTConverter
{
	public enum MediaType_enum
	{
		Multipart_mixed,
		Application_octet_stream,
		Text_html,
		Text_plain
	}

	public enum ContentTransferEncoding_enum
	{
		Base64,
		QuotedPrintable
	}

	public class Mime
	{
		public MimeEntity MainEntity { get; } = new MimeEntity();

		/// <summary>
		/// Writes the message (CRLF line ends), replacing any file at the path.
		/// </summary>
		public void ToFile(string path)
		{
			MimeKit.MimeMessage message = new MimeKit.MimeMessage();
			MimeEntity main = MainEntity;
			Copy(main.From, message.From);
			Copy(main.To, message.To);
			Copy(main.Cc, message.Cc);
			Copy(main.Bcc, message.Bcc);
			message.Subject = main.Subject ?? "";
			if (main.DateSet)
			{
				message.Date = new DateTimeOffset(main.Date);
			}
			else
			{
				message.Headers.Remove(MimeKit.HeaderId.Date);
			}
			message.Body = main.ToMimeKit();
			MimeKit.FormatOptions options = MimeKit.FormatOptions.Default.Clone();
			options.NewLineFormat = MimeKit.NewLineFormat.Dos;
			message.WriteTo(options, path);
		}

		// Names and addresses are trimmed; an address that is no addr-spec (a Notes name such as
		// "CN=Ann/O=Acme"), which MimeKit refuses as a mailbox, is kept as an empty group's name.
		static void Copy(AddressList from, MimeKit.InternetAddressList to)
		{
			foreach (MailboxAddress address in from == null ? new List<MailboxAddress>() : from.Items)
			{
				string name = (address.DisplayName ?? "").Trim();
				string mailbox = (address.Address ?? "").Trim();
				try
				{
					to.Add(new MimeKit.MailboxAddress(name, mailbox));
				}
				catch (MimeKit.ParseException)
				{
					to.Add(new MimeKit.GroupAddress(name == "" ? mailbox : name));
				}
			}
		}
	}

	public class MimeEntity
	{
		DateTime date;
		byte[] data;

		public AddressList To { get; set; }

		public AddressList From { get; set; }

		public AddressList Cc { get; set; }

		public AddressList Bcc { get; set; }

		public string Subject { get; set; }

		public DateTime Date
		{
			get { return date; }
			set { date = value; DateSet = true; }
		}

		internal bool DateSet { get; private set; }

		public MediaType_enum ContentType { get; set; } = MediaType_enum.Text_plain;

		public ContentTransferEncoding_enum ContentTransferEncoding { get; set; } = ContentTransferEncoding_enum.QuotedPrintable;

		public ContentDisposition_enum ContentDisposition { get; set; } = ContentDisposition_enum.NotSpecified;

		public string ContentDisposition_FileName { get; set; }

		public MimeEntityCollection ChildEntities { get; } = new MimeEntityCollection();

		/// <summary>
		/// The part's text, written as UTF-8.
		/// </summary>
		public string DataText
		{
			set { data = Encoding.UTF8.GetBytes(value ?? ""); }
		}

		/// <summary>
		/// Reads the file now; throws when it cannot be read, leaving the entity without data.
		/// </summary>
		public void DataFromFile(string path)
		{
			data = File.ReadAllBytes(path);
		}

		/// <summary>
		/// A multipart keeps its children that have content; a child that never got data (an
		/// attachment whose file could not be read, a body part no entry filled) is left out.
		/// </summary>
		internal MimeKit.MimeEntity ToMimeKit()
		{
			if (ContentType == MediaType_enum.Multipart_mixed)
			{
				MimeKit.Multipart multipart = new MimeKit.Multipart("mixed");
				foreach (MimeEntity child in ChildEntities.Items.Where(c => c.data != null || c.ContentType == MediaType_enum.Multipart_mixed))
				{
					multipart.Add(child.ToMimeKit());
				}
				return multipart;
			}
			MimeKit.MimePart part = ContentType == MediaType_enum.Application_octet_stream
				? new MimeKit.MimePart("application", "octet-stream")
				: new MimeKit.TextPart(ContentType == MediaType_enum.Text_html ? "html" : "plain");
			if (part is MimeKit.TextPart)
			{
				part.ContentType.Charset = "utf-8";
			}
			part.Content = new MimeKit.MimeContent(new MemoryStream(data ?? new byte[0]));
			part.ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64 ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.QuotedPrintable;
			if (ContentDisposition == ContentDisposition_enum.Attachment || ContentDisposition == ContentDisposition_enum.Inline)
			{
				part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? MimeKit.ContentDisposition.Attachment : MimeKit.ContentDisposition.Inline);
			}
			if (!string.IsNullOrEmpty(ContentDisposition_FileName))
			{
				part.FileName = ContentDisposition_FileName;
			}
			return part;
		}
	}

	public class MimeEntityCollection
	{
		internal List<MimeEntity> Items { get; } = new List<MimeEntity>();

		/// <summary>
		/// Adds a new child entity and returns it.
		/// </summary>
		public MimeEntity Add()
		{
			MimeEntity entity = new MimeEntity();
			Items.Add(entity);
			return entity;
		}
	}

	public class AddressList
	{
		internal List<MailboxAddress> Items { get; } = new List<MailboxAddress>();

		public void Add(MailboxAddress address)
		{
			Items.Add(address);
		}
	}

	public class MailboxAddress
	{
		public MailboxAddress(string address) : this("", address)
		{
		}

		public MailboxAddress(string displayName, string address)
		{
			DisplayName = displayName;
			Address = address;
		}

		public string DisplayName { get; }

		public string Address { get; }
	}
}
