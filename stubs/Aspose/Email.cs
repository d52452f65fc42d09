// Stand-in for the paid Aspose.Email library (not used here), written from the project's callers.
// This file: Aspose.Email (MailMessage, SaveOptions, MailMessageSaveType) and
// Aspose.Email.Calendar (AppointmentSaveFormat). MIME parsing is handed on to MimeKit.

using System;
using MimeKit;

namespace Aspose.Email
{
	/// <summary>
	/// A MIME message read from an .eml file. Callers only load it and hand it to
	/// MapiMessage.FromMailMessage.
	/// </summary>
	public class MailMessage
	{
		internal MimeMessage Mime { get; private set; }

		private MailMessage(MimeMessage mime)
		{
			Mime = mime;
		}

		/// <summary>
		/// Reads the whole file into memory, so the file may be overwritten afterwards.
		/// </summary>
		public static MailMessage Load(string path)
		{
			return new MailMessage(MimeMessage.Load(path));
		}
	}

	/// <summary>
	/// A named save type; only the Apple emlx type is used by the callers.
	/// </summary>
	public class MailMessageSaveType
	{
		internal SaveFormat Format { get; private set; }

		private MailMessageSaveType(SaveFormat format)
		{
			Format = format;
		}

		public static MailMessageSaveType EmlxFormat
		{
			get
			{
				return new MailMessageSaveType(SaveFormat.Emlx);
			}
		}
	}

	/// <summary>
	/// Tells MapiMessage.Save which file format to write.
	/// </summary>
	public class SaveOptions
	{
		internal SaveFormat Format { get; private set; }

		private SaveOptions(SaveFormat format)
		{
			Format = format;
		}

		public static SaveOptions DefaultEml
		{
			get
			{
				return new SaveOptions(SaveFormat.Eml);
			}
		}

		public static SaveOptions DefaultHtml
		{
			get
			{
				return new SaveOptions(SaveFormat.Html);
			}
		}

		public static SaveOptions DefaultMsg
		{
			get
			{
				return new SaveOptions(SaveFormat.Msg);
			}
		}

		public static SaveOptions CreateSaveOptions(MailMessageSaveType saveType)
		{
			if (saveType == null)
			{
				throw new ArgumentNullException("saveType");
			}
			return new SaveOptions(saveType.Format);
		}
	}

	internal enum SaveFormat
	{
		Eml,
		Emlx,
		Html,
		Msg
	}
}

namespace Aspose.Email.Calendar
{
	public enum AppointmentSaveFormat
	{
		Ics,
		Msg
	}
}
