// Stand-in for the paid Aspose.Email library (not used here), written from the project's callers.
// This file: Aspose.Email.Mapi.MapiContact and its property sets, saved as vCard 3.0 text or
// as MSG (through MsgKit).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace Aspose.Email.Mapi
{
	/// <summary>
	/// Holds a contact's name, job, personal, telephone, address, e-mail/fax and date fields in
	/// plain property sets, which MapiContact creates at construction so callers write into them
	/// directly; setting ProfessionalInfo or Events to null puts an empty set in their place. Save
	/// writes vCard 3.0 text as UTF-8 without a byte order mark when given VCard, and for any other
	/// format maps the fields onto a MsgKit.Contact and saves that as MSG. The vCard output emits a
	/// line only for non-empty values, skips dates equal to DateTime.MinValue, and builds FN from
	/// the display name, then the joined given, middle and surname, then Subject. WriteFields adds
	/// each property set as an XML element after the base fields.
	/// </summary>
	public class MapiContactNamePropertySet
	{
		public string DisplayName { get; set; }

		public string FileUnder { get; set; }

		public string GivenName { get; set; }

		public string Initials { get; set; }

		public string MiddleName { get; set; }

		public string Nickname { get; set; }

		public string Surname { get; set; }
	}

	public class MapiContactProfessionalPropertySet
	{
		internal MapiContactProfessionalPropertySet()
		{
		}

		/// <summary>
		/// The callers pass (title, profession) here and set Profession again on their own when
		/// there is no title.
		/// </summary>
		public MapiContactProfessionalPropertySet(string title, string profession)
		{
			Title = title;
			Profession = profession;
		}

		public string Assistant { get; set; }

		public string CompanyName { get; set; }

		public string DepartmentName { get; set; }

		public string ManagerName { get; set; }

		public string OfficeLocation { get; set; }

		public string Profession { get; set; }

		public string Title { get; set; }
	}

	public class MapiContactPersonalInfoPropertySet
	{
		public string BusinessHomePage { get; set; }

		public string[] Children { get; set; }

		public string PersonalHomePage { get; set; }

		public string SpouseName { get; set; }
	}

	public class MapiContactTelephonePropertySet
	{
		public string AssistantTelephoneNumber { get; set; }

		public string Business2TelephoneNumber { get; set; }

		public string BusinessTelephoneNumber { get; set; }

		public string CallbackTelephoneNumber { get; set; }

		public string CarTelephoneNumber { get; set; }

		public string CompanyMainTelephoneNumber { get; set; }

		public string Home2TelephoneNumber { get; set; }

		public string HomeTelephoneNumber { get; set; }

		public string IsdnNumber { get; set; }

		public string MobileTelephoneNumber { get; set; }

		public string OtherTelephoneNumber { get; set; }

		public string PagerTelephoneNumber { get; set; }

		public string PrimaryTelephoneNumber { get; set; }

		public string RadioTelephoneNumber { get; set; }

		public string TelexNumber { get; set; }

		public string TtyTddPhoneNumber { get; set; }
	}

	public class MapiContactPhysicalAddress
	{
		/// <summary>The whole address as one text.</summary>
		public string Address { get; set; }

		public string City { get; set; }

		public string Country { get; set; }

		public string CountryCode { get; set; }

		public string PostalCode { get; set; }

		public string StateOrProvince { get; set; }

		public string Street { get; set; }

		internal bool HasParts
		{
			get
			{
				return !string.IsNullOrEmpty(Street) || !string.IsNullOrEmpty(City) || !string.IsNullOrEmpty(StateOrProvince) || !string.IsNullOrEmpty(PostalCode) || !string.IsNullOrEmpty(Country);
			}
		}
	}

	public class MapiContactPhysicalAddressPropertySet
	{
		private readonly MapiContactPhysicalAddress homeAddress = new MapiContactPhysicalAddress();
		private readonly MapiContactPhysicalAddress otherAddress = new MapiContactPhysicalAddress();
		private readonly MapiContactPhysicalAddress workAddress = new MapiContactPhysicalAddress();

		public MapiContactPhysicalAddress HomeAddress
		{
			get
			{
				return homeAddress;
			}
		}

		public MapiContactPhysicalAddress OtherAddress
		{
			get
			{
				return otherAddress;
			}
		}

		public MapiContactPhysicalAddress WorkAddress
		{
			get
			{
				return workAddress;
			}
		}
	}

	public class MapiContactElectronicAddress
	{
		public string DisplayName { get; set; }

		public string EmailAddress { get; set; }

		public string FaxNumber { get; set; }
	}

	public class MapiContactElectronicAddressPropertySet
	{
		private readonly MapiContactElectronicAddress businessFax = new MapiContactElectronicAddress();
		private readonly MapiContactElectronicAddress email1 = new MapiContactElectronicAddress();
		private readonly MapiContactElectronicAddress email2 = new MapiContactElectronicAddress();
		private readonly MapiContactElectronicAddress email3 = new MapiContactElectronicAddress();
		private readonly MapiContactElectronicAddress homeFax = new MapiContactElectronicAddress();

		public MapiContactElectronicAddress BusinessFax
		{
			get
			{
				return businessFax;
			}
		}

		public MapiContactElectronicAddress Email1
		{
			get
			{
				return email1;
			}
		}

		public MapiContactElectronicAddress Email2
		{
			get
			{
				return email2;
			}
		}

		public MapiContactElectronicAddress Email3
		{
			get
			{
				return email3;
			}
		}

		public MapiContactElectronicAddress HomeFax
		{
			get
			{
				return homeFax;
			}
		}
	}

	public class MapiContactEventPropertySet
	{
		/// <summary>MinValue means not set.</summary>
		public DateTime Birthday { get; set; }

		/// <summary>MinValue means not set.</summary>
		public DateTime WeddingAnniversary { get; set; }
	}

	/// <summary>
	/// A contact. Every property set exists from construction, so callers can write into them
	/// at once. Its subject, unless set, is the display name.
	/// </summary>
	public class MapiContact : MapiMessageItemBase
	{
		private readonly MapiContactNamePropertySet nameInfo = new MapiContactNamePropertySet();
		private readonly MapiContactPersonalInfoPropertySet personalInfo = new MapiContactPersonalInfoPropertySet();
		private readonly MapiContactTelephonePropertySet telephones = new MapiContactTelephonePropertySet();
		private readonly MapiContactPhysicalAddressPropertySet physicalAddresses = new MapiContactPhysicalAddressPropertySet();
		private readonly MapiContactElectronicAddressPropertySet electronicAddresses = new MapiContactElectronicAddressPropertySet();
		private MapiContactProfessionalPropertySet professionalInfo = new MapiContactProfessionalPropertySet();
		private MapiContactEventPropertySet events = new MapiContactEventPropertySet();

		public MapiContact()
		{
		}

		public MapiContactNamePropertySet NameInfo
		{
			get
			{
				return nameInfo;
			}
		}

		public MapiContactProfessionalPropertySet ProfessionalInfo
		{
			get
			{
				return professionalInfo;
			}
			set
			{
				professionalInfo = value ?? new MapiContactProfessionalPropertySet();
			}
		}

		public MapiContactPersonalInfoPropertySet PersonalInfo
		{
			get
			{
				return personalInfo;
			}
		}

		public MapiContactTelephonePropertySet Telephones
		{
			get
			{
				return telephones;
			}
		}

		public MapiContactPhysicalAddressPropertySet PhysicalAddresses
		{
			get
			{
				return physicalAddresses;
			}
		}

		public MapiContactElectronicAddressPropertySet ElectronicAddresses
		{
			get
			{
				return electronicAddresses;
			}
		}

		public MapiContactEventPropertySet Events
		{
			get
			{
				return events;
			}
			set
			{
				events = value ?? new MapiContactEventPropertySet();
			}
		}

		internal override string DefaultSubject
		{
			get
			{
				return nameInfo.DisplayName ?? "";
			}
		}

		internal override string MessageClass
		{
			get
			{
				return "IPM.Contact";
			}
		}

		public void Save(string path, ContactSaveFormat format)
		{
			if (format == ContactSaveFormat.VCard)
			{
				File.WriteAllText(path, ToVCard(), new UTF8Encoding(false));
			}
			else
			{
				SaveMsg(path);
			}
		}

		private string FullName()
		{
			if (!string.IsNullOrEmpty(nameInfo.DisplayName))
			{
				return nameInfo.DisplayName;
			}
			List<string> parts = new List<string>();
			foreach (string part in new string[] { nameInfo.GivenName, nameInfo.MiddleName, nameInfo.Surname })
			{
				if (!string.IsNullOrEmpty(part))
				{
					parts.Add(part);
				}
			}
			if (parts.Count > 0)
			{
				return string.Join(" ", parts.ToArray());
			}
			return Subject;
		}

		private string ToVCard()
		{
			StringBuilder card = new StringBuilder();
			TextFormat.AppendLine(card, "BEGIN:VCARD");
			TextFormat.AppendLine(card, "VERSION:3.0");
			TextFormat.AppendLine(card, "N:" + TextFormat.Escape(nameInfo.Surname) + ";" + TextFormat.Escape(nameInfo.GivenName) + ";" + TextFormat.Escape(nameInfo.MiddleName) + ";;");
			TextFormat.AppendLine(card, "FN:" + TextFormat.Escape(FullName()));
			AppendProperty(card, "NICKNAME", nameInfo.Nickname);
			if (!string.IsNullOrEmpty(professionalInfo.CompanyName) || !string.IsNullOrEmpty(professionalInfo.DepartmentName))
			{
				TextFormat.AppendLine(card, "ORG:" + TextFormat.Escape(professionalInfo.CompanyName) + ";" + TextFormat.Escape(professionalInfo.DepartmentName));
			}
			AppendProperty(card, "TITLE", professionalInfo.Title);
			AppendProperty(card, "ROLE", professionalInfo.Profession);
			AppendProperty(card, "TEL;TYPE=PREF,VOICE", telephones.PrimaryTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=WORK,VOICE", telephones.BusinessTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=WORK,VOICE", telephones.Business2TelephoneNumber);
			AppendProperty(card, "TEL;TYPE=HOME,VOICE", telephones.HomeTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=HOME,VOICE", telephones.Home2TelephoneNumber);
			AppendProperty(card, "TEL;TYPE=CELL,VOICE", telephones.MobileTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=PAGER", telephones.PagerTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=CAR,VOICE", telephones.CarTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=ISDN", telephones.IsdnNumber);
			AppendProperty(card, "TEL;TYPE=VOICE", telephones.OtherTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=X-ASSISTANT", telephones.AssistantTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=X-CALLBACK", telephones.CallbackTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=X-COMPANY", telephones.CompanyMainTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=X-RADIO", telephones.RadioTelephoneNumber);
			AppendProperty(card, "TEL;TYPE=X-TELEX", telephones.TelexNumber);
			AppendProperty(card, "TEL;TYPE=X-TTYTDD", telephones.TtyTddPhoneNumber);
			AppendProperty(card, "TEL;TYPE=WORK,FAX", electronicAddresses.BusinessFax.FaxNumber);
			AppendProperty(card, "TEL;TYPE=HOME,FAX", electronicAddresses.HomeFax.FaxNumber);
			AppendAddress(card, "WORK", physicalAddresses.WorkAddress);
			AppendAddress(card, "HOME", physicalAddresses.HomeAddress);
			AppendAddress(card, "POSTAL", physicalAddresses.OtherAddress);
			AppendProperty(card, "EMAIL;TYPE=INTERNET,PREF", electronicAddresses.Email1.EmailAddress);
			AppendProperty(card, "EMAIL;TYPE=INTERNET", electronicAddresses.Email2.EmailAddress);
			AppendProperty(card, "EMAIL;TYPE=INTERNET", electronicAddresses.Email3.EmailAddress);
			AppendProperty(card, "URL;TYPE=WORK", personalInfo.BusinessHomePage);
			AppendProperty(card, "URL;TYPE=HOME", personalInfo.PersonalHomePage);
			if (events.Birthday != DateTime.MinValue)
			{
				TextFormat.AppendLine(card, "BDAY:" + events.Birthday.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			}
			if (events.WeddingAnniversary != DateTime.MinValue)
			{
				TextFormat.AppendLine(card, "X-MS-ANNIVERSARY:" + events.WeddingAnniversary.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			}
			AppendProperty(card, "X-MS-SPOUSE", personalInfo.SpouseName);
			if (personalInfo.Children != null)
			{
				foreach (string child in personalInfo.Children)
				{
					AppendProperty(card, "X-MS-CHILD", child);
				}
			}
			AppendProperty(card, "X-MS-MANAGER", professionalInfo.ManagerName);
			AppendProperty(card, "X-MS-ASSISTANT", professionalInfo.Assistant);
			AppendProperty(card, "X-MS-OFFICE", professionalInfo.OfficeLocation);
			AppendProperty(card, "NOTE", Body);
			TextFormat.AppendLine(card, "END:VCARD");
			return card.ToString();
		}

		private static void AppendProperty(StringBuilder card, string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				TextFormat.AppendLine(card, name + ":" + TextFormat.Escape(value));
			}
		}

		private static void AppendAddress(StringBuilder card, string type, MapiContactPhysicalAddress address)
		{
			if (address.HasParts)
			{
				TextFormat.AppendLine(card, "ADR;TYPE=" + type + ":;;" + TextFormat.Escape(address.Street) + ";" + TextFormat.Escape(address.City) + ";" + TextFormat.Escape(address.StateOrProvince) + ";" + TextFormat.Escape(address.PostalCode) + ";" + TextFormat.Escape(address.Country));
			}
			else if (!string.IsNullOrEmpty(address.Address))
			{
				TextFormat.AppendLine(card, "ADR;TYPE=" + type + ":;;" + TextFormat.Escape(address.Address) + ";;;;");
			}
			if (!string.IsNullOrEmpty(address.Address))
			{
				TextFormat.AppendLine(card, "LABEL;TYPE=" + type + ":" + TextFormat.Escape(address.Address));
			}
		}

		private void SaveMsg(string path)
		{
			using (MsgKit.Contact contact = new MsgKit.Contact(new MsgKit.Sender("", ""), Subject, false, false))
			{
				contact.GivenName = nameInfo.GivenName;
				contact.MiddleName = nameInfo.MiddleName;
				contact.SurName = nameInfo.Surname;
				contact.Initials = nameInfo.Initials;
				contact.NickName = nameInfo.Nickname;
				contact.FileUnder = !string.IsNullOrEmpty(nameInfo.FileUnder) ? nameInfo.FileUnder : FullName();
				contact.Title = professionalInfo.Title;
				contact.Profession = professionalInfo.Profession;
				contact.DepartmentName = professionalInfo.DepartmentName;
				contact.OfficeLocation = professionalInfo.OfficeLocation;
				contact.ManagerName = professionalInfo.ManagerName;
				MsgKit.ContactAssistant assistant = new MsgKit.ContactAssistant();
				assistant.Name = professionalInfo.Assistant;
				assistant.TelephoneNumber = telephones.AssistantTelephoneNumber;
				contact.Assistant = assistant;
				MsgKit.ContactCompanyMain company = new MsgKit.ContactCompanyMain();
				company.Name = professionalInfo.CompanyName;
				company.TelephoneNumber = telephones.CompanyMainTelephoneNumber;
				contact.CompanyMain = company;
				contact.SpouseName = personalInfo.SpouseName;
				if (personalInfo.Children != null && personalInfo.Children.Length > 0)
				{
					contact.ChildrensNames = new List<string>(personalInfo.Children);
				}
				contact.PersonalHomePage = personalInfo.PersonalHomePage;
				contact.PrimaryTelephoneNumber = telephones.PrimaryTelephoneNumber;
				contact.OfficeTelephoneNumber = telephones.Business2TelephoneNumber;
				contact.MobileTelephoneNumber = telephones.MobileTelephoneNumber;
				contact.PagerTelephoneNumber = telephones.PagerTelephoneNumber;
				contact.CallBackTelePhoneNumber = telephones.CallbackTelephoneNumber;
				contact.CarTelePhoneNumber = telephones.CarTelephoneNumber;
				contact.ISDNNumber = telephones.IsdnNumber;
				contact.RadioTelephoneNumber = telephones.RadioTelephoneNumber;
				contact.TelexNumber = telephones.TelexNumber;
				contact.TTYTDDPhoneNumber = telephones.TtyTddPhoneNumber;
				MapiContactPhysicalAddress work = physicalAddresses.WorkAddress;
				MsgKit.ContactBusiness business = new MsgKit.ContactBusiness();
				business.Street = work.Street;
				business.City = work.City;
				business.State = work.StateOrProvince;
				business.PostalCode = work.PostalCode;
				business.Country = work.Country;
				business.HomePage = personalInfo.BusinessHomePage;
				business.TelephoneNumber = telephones.BusinessTelephoneNumber;
				business.FaxNumber = electronicAddresses.BusinessFax.FaxNumber;
				contact.Business = business;
				MsgKit.ContactWork workAddress = new MsgKit.ContactWork();
				workAddress.Address = work.Address;
				workAddress.Street = work.Street;
				workAddress.City = work.City;
				workAddress.PostalCode = work.PostalCode;
				workAddress.Country = work.Country;
				workAddress.CountryCode = work.CountryCode;
				contact.Work = workAddress;
				MapiContactPhysicalAddress homeAddress = physicalAddresses.HomeAddress;
				MsgKit.ContactHome home = new MsgKit.ContactHome();
				home.Address = homeAddress.Address;
				home.Street = homeAddress.Street;
				home.City = homeAddress.City;
				home.State = homeAddress.StateOrProvince;
				home.PostalCode = homeAddress.PostalCode;
				home.Country = homeAddress.Country;
				home.TelephoneNumber = telephones.HomeTelephoneNumber;
				home.TelephoneNumber2 = telephones.Home2TelephoneNumber;
				home.FaxNumber = electronicAddresses.HomeFax.FaxNumber;
				contact.Home = home;
				MapiContactPhysicalAddress otherAddress = physicalAddresses.OtherAddress;
				MsgKit.ContactOther other = new MsgKit.ContactOther();
				other.Address = otherAddress.Address;
				other.Street = otherAddress.Street;
				other.City = otherAddress.City;
				other.State = otherAddress.StateOrProvince;
				other.PostalCode = otherAddress.PostalCode;
				other.Country = otherAddress.Country;
				other.TelephoneNumber = telephones.OtherTelephoneNumber;
				contact.Other = other;
				contact.Email1 = MsgAddress(electronicAddresses.Email1);
				contact.Email2 = MsgAddress(electronicAddresses.Email2);
				contact.Email3 = MsgAddress(electronicAddresses.Email3);
				if (events.Birthday != DateTime.MinValue)
				{
					contact.BirthDay = events.Birthday;
				}
				if (events.WeddingAnniversary != DateTime.MinValue)
				{
					contact.WeddingAnniversary = events.WeddingAnniversary;
				}
				SetMsgBody(contact);
				contact.Save(path);
			}
		}

		private static MsgKit.Address MsgAddress(MapiContactElectronicAddress address)
		{
			if (string.IsNullOrEmpty(address.EmailAddress))
			{
				return null;
			}
			return new MsgKit.Address(address.EmailAddress, string.IsNullOrEmpty(address.DisplayName) ? address.EmailAddress : address.DisplayName, MsgKit.Enums.AddressType.Smtp);
		}

		internal override void WriteFields(XElement item)
		{
			base.WriteFields(item);
			item.Add(TextFormat.PropertySet("NameInfo", nameInfo));
			item.Add(TextFormat.PropertySet("ProfessionalInfo", professionalInfo));
			XElement personal = TextFormat.PropertySet("PersonalInfo", personalInfo);
			if (personalInfo.Children != null)
			{
				foreach (string child in personalInfo.Children)
				{
					TextFormat.AddField(personal, "Child", child);
				}
			}
			item.Add(personal);
			item.Add(TextFormat.PropertySet("Telephones", telephones));
			item.Add(TextFormat.PropertySet("WorkAddress", physicalAddresses.WorkAddress));
			item.Add(TextFormat.PropertySet("HomeAddress", physicalAddresses.HomeAddress));
			item.Add(TextFormat.PropertySet("OtherAddress", physicalAddresses.OtherAddress));
			item.Add(TextFormat.PropertySet("Email1", electronicAddresses.Email1));
			item.Add(TextFormat.PropertySet("Email2", electronicAddresses.Email2));
			item.Add(TextFormat.PropertySet("Email3", electronicAddresses.Email3));
			item.Add(TextFormat.PropertySet("HomeFax", electronicAddresses.HomeFax));
			item.Add(TextFormat.PropertySet("BusinessFax", electronicAddresses.BusinessFax));
			XElement eventSet = new XElement("Events");
			TextFormat.AddDate(eventSet, "Birthday", events.Birthday);
			TextFormat.AddDate(eventSet, "WeddingAnniversary", events.WeddingAnniversary);
			item.Add(eventSet);
		}
	}
}
