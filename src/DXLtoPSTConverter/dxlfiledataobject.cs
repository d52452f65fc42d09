using System;
using System.Collections.Generic;

namespace DXLtoPSTConverter
{
	/// <summary>
	/// One parsed DXL document, as DxlReader.GetdxlFileData gives it.
	/// </summary>
	public class dxlfiledataobject
	{
		public DxlData dxldata { get; set; } = new DxlData();

		/// <summary>
		/// "IPF.Note.DXL" (mail), "IPF.Note.OutlookHomepage" (contact), "IPF.Appointment.DXL" or
		/// "IPF.Task.DXL"; see DxlReader.DocType.
		/// </summary>
		public string doctype { get; set; }

		public List<DxlAttachment> Attachments { get; set; } = new List<DxlAttachment>();

		public List<messageBody> Body { get; set; } = new List<messageBody>();
	}

	/// <summary>
	/// The items of a document: their text by item name (names compared without regard to case),
	/// and for each item the body parts that DxlReader.GOIDg6idLZ hands out.
	/// </summary>
	public class DxlData : Dictionary<string, string>
	{
		public DxlData() : base(StringComparer.OrdinalIgnoreCase)
		{
		}

		public Dictionary<string, List<messageBody>> Parts { get; } = new Dictionary<string, List<messageBody>>(StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>
	/// A file attached to the document ($FILE item), its data decoded.
	/// </summary>
	public class DxlAttachment
	{
		public string filename { get; set; }

		public byte[] filedata { get; set; }
	}

	/// <summary>
	/// One part of an item's content. messagetype: "richtext" (rich text as HTML), "text" (plain)
	/// or "rtf" (text to strip of tags); encoding: "base64" when MessageBody is base64 of UTF-8
	/// text, else "none".
	/// </summary>
	public class messageBody
	{
		public string messagetype { get; set; }

		public string encoding { get; set; }

		public string MessageBody { get; set; }
	}
}
