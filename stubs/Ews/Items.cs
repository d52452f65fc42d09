// Stand-in for the EWS managed API items (not served here; no Exchange server can be had): Save
// writes the item as one file into the folder's directory of the local mailbox (see
// ExchangeService.cs). A mail becomes <subject>_<8 hex>.eml: its MIME content, preceded by one
// "X-Ews-Extended-Property:" header line per extended property. A contact, appointment or task
// becomes <title>_<8 hex>.contact.xml / .appointment.xml / .task.xml with the properties set on it
// and its attachments embedded as base64. Save needs a service with credentials, like a server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MimeKit;

namespace Microsoft.Exchange.WebServices.Data
{
	public enum MapiPropertyType
	{
		Integer
	}

	public enum FileAsMapping
	{
		LastCommaFirst
	}

	public enum PhysicalAddressKey
	{
		Business,
		Home,
		Other
	}

	public enum EmailAddressKey
	{
		EmailAddress1,
		EmailAddress2,
		EmailAddress3
	}

	public enum PhoneNumberKey
	{
		AssistantPhone,
		BusinessFax,
		BusinessPhone,
		BusinessPhone2,
		Callback,
		CarPhone,
		CompanyMainPhone,
		HomeFax,
		HomePhone,
		HomePhone2,
		Isdn,
		MobilePhone,
		OtherTelephone,
		Pager,
		PrimaryPhone,
		RadioPhone,
		Telex,
		TtyTddPhone
	}

	public class MimeContent
	{
		internal readonly string CharacterSet;
		internal readonly byte[] Content;

		public MimeContent(string characterSet, byte[] content)
		{
			CharacterSet = characterSet;
			Content = content;
		}
	}

	public class ExtendedPropertyDefinition
	{
		internal readonly int Tag;
		internal readonly MapiPropertyType Type;

		public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
		{
			Tag = tag;
			Type = type;
		}
	}

	/// <summary>
	/// An item body; made from a string.
	/// </summary>
	public class MessageBody
	{
		internal readonly string Text;

		private MessageBody(string text)
		{
			Text = text;
		}

		public static implicit operator MessageBody(string text)
		{
			return text == null ? null : new MessageBody(text);
		}

		public override string ToString()
		{
			return Text;
		}
	}

	public class AttachmentCollection
	{
		internal readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();

		internal AttachmentCollection()
		{
		}

		public void AddFileAttachment(string name, byte[] content)
		{
			if (content == null)
			{
				throw new ArgumentNullException("content");
			}
			Files.Add(new KeyValuePair<string, byte[]>(name, content));
		}

		internal XElement ToXml()
		{
			if (Files.Count == 0)
			{
				return null;
			}
			return new XElement("Attachments", Files.Select(file => new XElement("Attachment",
				new XAttribute("Name", LocalStore.XmlSafe(file.Key ?? "")),
				new XAttribute("Size", file.Value.Length),
				Convert.ToBase64String(file.Value))));
		}
	}

	/// <summary>
	/// The keyed entries of a contact (phones, addresses, e-mail addresses). Setting null removes
	/// the entry.
	/// </summary>
	public class EntryDictionary<TKey, TEntry>
	{
		internal readonly SortedDictionary<TKey, TEntry> Entries = new SortedDictionary<TKey, TEntry>();

		internal EntryDictionary()
		{
		}

		public TEntry this[TKey key]
		{
			get
			{
				TEntry entry;
				Entries.TryGetValue(key, out entry);
				return entry;
			}
			set
			{
				if (value == null)
				{
					Entries.Remove(key);
				}
				else
				{
					Entries[key] = value;
				}
			}
		}
	}

	public class PhysicalAddressEntry
	{
		public string Street { get; set; }

		public string City { get; set; }

		public string State { get; set; }

		public string CountryOrRegion { get; set; }

		public string PostalCode { get; set; }
	}

	public class EmailAddress
	{
		public string Name { get; set; }

		public string Address { get; set; }
	}

	public class EmailMessage
	{
		private readonly ExchangeService service;
		private readonly List<KeyValuePair<ExtendedPropertyDefinition, object>> extendedProperties = new List<KeyValuePair<ExtendedPropertyDefinition, object>>();

		public EmailMessage(ExchangeService service)
		{
			this.service = service;
		}

		public MimeContent MimeContent { get; set; }

		public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
		{
			if (definition == null)
			{
				throw new ArgumentNullException("definition");
			}
			extendedProperties.RemoveAll(property => property.Key.Tag == definition.Tag);
			extendedProperties.Add(new KeyValuePair<ExtendedPropertyDefinition, object>(definition, value));
		}

		/// <summary>
		/// Writes the MIME content as an .eml file; each extended property goes first as a header
		/// line "X-Ews-Extended-Property: tag=0x0E07; type=Integer; value=1".
		/// </summary>
		public void Save(FolderId parentFolderId)
		{
			LocalStore.MailboxPath(service);
			if (MimeContent == null || MimeContent.Content == null)
			{
				throw new InvalidOperationException("The message has no MimeContent to save.");
			}
			StringBuilder lines = new StringBuilder();
			foreach (KeyValuePair<ExtendedPropertyDefinition, object> property in extendedProperties)
			{
				lines.Append("X-Ews-Extended-Property: tag=0x").Append(property.Key.Tag.ToString("X4"))
					.Append("; type=").Append(property.Key.Type)
					.Append("; value=").Append(Convert.ToString(property.Value, System.Globalization.CultureInfo.InvariantCulture))
					.Append("\r\n");
			}
			byte[] head = Encoding.ASCII.GetBytes(lines.ToString());
			byte[] content = new byte[head.Length + MimeContent.Content.Length];
			head.CopyTo(content, 0);
			MimeContent.Content.CopyTo(content, head.Length);
			LocalStore.WriteItem(parentFolderId, ReadSubject(MimeContent.Content), ".eml", content);
		}

		private static string ReadSubject(byte[] content)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream(content))
				{
					HeaderList headers = new MimeParser(stream, MimeFormat.Entity).ParseHeaders();
					return headers[HeaderId.Subject];
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}

	public class Contact
	{
		private readonly ExchangeService service;

		public Contact(ExchangeService service)
		{
			this.service = service;
		}

		public string DisplayName { get; set; }

		public string GivenName { get; set; }

		public string MiddleName { get; set; }

		public string Surname { get; set; }

		public string Initials { get; set; }

		public string NickName { get; set; }

		public FileAsMapping? FileAsMapping { get; set; }

		public string CompanyName { get; set; }

		public string Department { get; set; }

		public string JobTitle { get; set; }

		public string Manager { get; set; }

		public string OfficeLocation { get; set; }

		public string Profession { get; set; }

		public string AssistantName { get; set; }

		public string BusinessHomePage { get; set; }

		public string SpouseName { get; set; }

		public MessageBody Body { get; set; }

		public EntryDictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; } = new EntryDictionary<EmailAddressKey, EmailAddress>();

		public EntryDictionary<PhoneNumberKey, string> PhoneNumbers { get; } = new EntryDictionary<PhoneNumberKey, string>();

		public EntryDictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; } = new EntryDictionary<PhysicalAddressKey, PhysicalAddressEntry>();

		public void Save(FolderId parentFolderId)
		{
			LocalStore.MailboxPath(service);
			XElement xml = new XElement("Contact",
				LocalStore.Text("DisplayName", DisplayName),
				LocalStore.Text("GivenName", GivenName),
				LocalStore.Text("MiddleName", MiddleName),
				LocalStore.Text("Surname", Surname),
				LocalStore.Text("Initials", Initials),
				LocalStore.Text("NickName", NickName),
				LocalStore.Text("FileAsMapping", FileAsMapping == null ? null : FileAsMapping.ToString()),
				LocalStore.Text("CompanyName", CompanyName),
				LocalStore.Text("Department", Department),
				LocalStore.Text("JobTitle", JobTitle),
				LocalStore.Text("Manager", Manager),
				LocalStore.Text("OfficeLocation", OfficeLocation),
				LocalStore.Text("Profession", Profession),
				LocalStore.Text("AssistantName", AssistantName),
				LocalStore.Text("BusinessHomePage", BusinessHomePage),
				LocalStore.Text("SpouseName", SpouseName),
				new XElement("EmailAddresses", EmailAddresses.Entries.Select(entry => new XElement("EmailAddress",
					new XAttribute("Key", entry.Key),
					LocalStore.Text("Name", entry.Value.Name),
					LocalStore.Text("Address", entry.Value.Address)))),
				new XElement("PhoneNumbers", PhoneNumbers.Entries.Select(entry => new XElement("PhoneNumber",
					new XAttribute("Key", entry.Key),
					LocalStore.XmlSafe(entry.Value)))),
				new XElement("PhysicalAddresses", PhysicalAddresses.Entries.Select(entry => new XElement("PhysicalAddress",
					new XAttribute("Key", entry.Key),
					LocalStore.Text("Street", entry.Value.Street),
					LocalStore.Text("City", entry.Value.City),
					LocalStore.Text("State", entry.Value.State),
					LocalStore.Text("CountryOrRegion", entry.Value.CountryOrRegion),
					LocalStore.Text("PostalCode", entry.Value.PostalCode)))),
				LocalStore.Text("Body", Body == null ? null : Body.Text));
			string title = DisplayName;
			if (string.IsNullOrWhiteSpace(title))
			{
				title = (GivenName + " " + Surname).Trim();
			}
			LocalStore.WriteItem(parentFolderId, title, ".contact.xml", LocalStore.ToXml(xml));
		}
	}

	public class Appointment
	{
		private readonly ExchangeService service;

		public Appointment(ExchangeService service)
		{
			this.service = service;
		}

		public string Subject { get; set; }

		public MessageBody Body { get; set; }

		public DateTime Start { get; set; }

		public DateTime End { get; set; }

		public string Location { get; set; }

		public AttachmentCollection Attachments { get; } = new AttachmentCollection();

		public void Save(FolderId parentFolderId)
		{
			LocalStore.MailboxPath(service);
			XElement xml = new XElement("Appointment",
				LocalStore.Text("Subject", Subject),
				LocalStore.Date("Start", Start),
				LocalStore.Date("End", End),
				LocalStore.Text("Location", Location),
				LocalStore.Text("Body", Body == null ? null : Body.Text),
				Attachments.ToXml());
			LocalStore.WriteItem(parentFolderId, Subject, ".appointment.xml", LocalStore.ToXml(xml));
		}
	}

	public class Task
	{
		private readonly ExchangeService service;

		public Task(ExchangeService service)
		{
			this.service = service;
		}

		public string Subject { get; set; }

		public MessageBody Body { get; set; }

		public DateTime? StartDate { get; set; }

		public DateTime? DueDate { get; set; }

		public AttachmentCollection Attachments { get; } = new AttachmentCollection();

		public void Save(FolderId parentFolderId)
		{
			LocalStore.MailboxPath(service);
			XElement xml = new XElement("Task",
				LocalStore.Text("Subject", Subject),
				LocalStore.Date("StartDate", StartDate),
				LocalStore.Date("DueDate", DueDate),
				LocalStore.Text("Body", Body == null ? null : Body.Text),
				Attachments.ToXml());
			LocalStore.WriteItem(parentFolderId, Subject, ".task.xml", LocalStore.ToXml(xml));
		}
	}
}
