using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MimeKit.Text;

namespace DXLtoPSTConverter
{
	/// <summary>
	/// Reads one Domino DXL document (namespace http://www.lotus.com/dxl; elements are matched by
	/// local name). TextCleaner.LoadDXLDataObject/GetSingleText/GetFormulaText/GOIDg6idLZ lead here.
	/// </summary>
	public static class DxlReader
	{
		public const string MailType = "IPF.Note.DXL";
		public const string ContactType = "IPF.Note.OutlookHomepage";
		public const string CalendarType = "IPF.Appointment.DXL";
		public const string TaskType = "IPF.Task.DXL";

		// Notes time: 20230115T093000,00+01 (date, time and zone each optional).
		static readonly Regex NotesTime = new Regex(@"^(?:(\d{4})(\d{2})(\d{2}))?(?:T(\d{2})(\d{2})(\d{2})(?:,(\d{1,2}))?)?(Z|[+-]\d{2}(?:\d{2})?)?$");

		/// <summary>
		/// Parses the file: a &lt;document&gt; root, or the first &lt;document&gt; of a &lt;database&gt;.
		/// Throws when the file is not XML; a file without a document gives no items.
		/// </summary>
		public static dxlfiledataobject GetdxlFileData(string path)
		{
			XElement root = XDocument.Load(path, LoadOptions.PreserveWhitespace).Root;
			XElement document = root.Name.LocalName == "document" ? root : Named(root.Descendants(), "document").FirstOrDefault();
			dxlfiledataobject result = new dxlfiledataobject();
			if (document == null)
			{
				return result;
			}
			foreach (XElement item in Named(document.Elements(), "item"))
			{
				ReadItem(result, item);
			}
			string form = (string)document.Attribute("form");
			result.doctype = DocType(string.IsNullOrEmpty(form) ? Getdata(result.dxldata, "Form") : form);
			return result;
		}

		/// <summary>
		/// The item's text, "" when absent. List values and repeated items are joined by ';', the
		/// separator the callers split address lists on; times come as ISO 8601 (see TimeText).
		/// </summary>
		public static string Getdata(DxlData data, string name)
		{
			string value;
			return data != null && name != null && data.TryGetValue(name, out value) && value != null ? value : "";
		}

		public static string QaYDC2Ze0A(DxlData data, string name)
		{
			return Getdata(data, name);
		}

		/// <summary>
		/// The item's parts as fresh copies (callers overwrite MessageBody), empty when absent.
		/// </summary>
		public static List<messageBody> GOIDg6idLZ(DxlData data, string name)
		{
			List<messageBody> parts;
			if (data == null || name == null || !data.Parts.TryGetValue(name, out parts))
			{
				return new List<messageBody>();
			}
			return parts.Select(p => new messageBody { messagetype = p.messagetype, encoding = p.encoding, MessageBody = p.MessageBody }).ToList();
		}

		/// <summary>
		/// Lotus form name → the doctype string that ExportToOffice365's branch for that kind
		/// tests (its base names "IPF.Note", "IPF.Contact"… are skipped there, so none is used).
		/// </summary>
		public static string DocType(string form)
		{
			switch ((form ?? "").Trim().ToLowerInvariant())
			{
				case "person":
				case "contact":
					return ContactType;
				case "appointment":
				case "notice":
					return CalendarType;
				case "task":
					return TaskType;
				default:
					return MailType;
			}
		}

		/// <summary>
		/// "20230115T093000,00+01" → "2023-01-15T09:30:00+01:00", which DateTime.Parse reads
		/// in any culture; a date alone gives "2023-01-15", a time alone "09:30:00".
		/// </summary>
		public static string TimeText(string notesTime)
		{
			Match m = NotesTime.Match(notesTime.Trim());
			if (!m.Success || (!m.Groups[1].Success && !m.Groups[4].Success))
			{
				return notesTime.Trim();
			}
			string date = m.Groups[1].Success ? m.Groups[1].Value + "-" + m.Groups[2].Value + "-" + m.Groups[3].Value : "";
			if (!m.Groups[4].Success)
			{
				return date;
			}
			string time = m.Groups[4].Value + ":" + m.Groups[5].Value + ":" + m.Groups[6].Value;
			if (m.Groups[7].Success && m.Groups[7].Value.Trim('0') != "")
			{
				time += "." + m.Groups[7].Value;
			}
			if (date == "")
			{
				return time;
			}
			string zone = m.Groups[8].Value;
			if (zone.Length > 1)
			{
				zone = zone.Substring(0, 3) + ":" + (zone.Length == 5 ? zone.Substring(3) : "00");
			}
			return date + "T" + time + zone;
		}

		static void ReadItem(dxlfiledataobject doc, XElement item)
		{
			string name = (string)item.Attribute("name");
			if (name == null)
			{
				return;
			}
			List<string> texts = new List<string>();
			List<messageBody> parts = new List<messageBody>();
			foreach (XElement value in item.Elements())
			{
				switch (value.Name.LocalName)
				{
					case "richtext":
						List<string> lines = RichTextLines(value);
						texts.Add(string.Join("\r\n", lines));
						parts.Add(new messageBody { messagetype = "richtext", encoding = "none", MessageBody = string.Join("<br/>\r\n", lines.Select(WebUtility.HtmlEncode)) });
						break;
					case "object":
						foreach (XElement file in Named(value.Descendants(), "file"))
						{
							XElement data = Named(file.Elements(), "filedata").FirstOrDefault();
							doc.Attachments.Add(new DxlAttachment { filename = (string)file.Attribute("name"), filedata = data == null ? null : Convert.FromBase64String(data.Value) });
							texts.Add((string)file.Attribute("name"));
						}
						break;
					case "rawitemdata":
						string plain = "";
						messageBody part = (string)value.Attribute("type") == "19" ? MimePart(Convert.FromBase64String(value.Value), ref plain) : null;
						if (part != null)
						{
							parts.Add(part);
							texts.Add(plain);
						}
						break;
					default:
						string text = ValueText(value);
						if (text != null)
						{
							texts.Add(text);
							parts.Add(new messageBody { messagetype = "text", encoding = "none", MessageBody = text });
						}
						break;
				}
			}
			string old;
			doc.dxldata.TryGetValue(name, out old);
			doc.dxldata[name] = string.Join(";", new[] { old }.Concat(texts).Where(t => !string.IsNullOrEmpty(t)));
			List<messageBody> oldParts;
			if (doc.dxldata.Parts.TryGetValue(name, out oldParts))
			{
				oldParts.AddRange(parts);
			}
			else
			{
				doc.dxldata.Parts[name] = parts;
			}
			// A MIME body's parts are alternatives: its text/plain part (base64 "text") is the text.
			string[] plainTexts = doc.dxldata.Parts[name].Where(p => p.messagetype == "text" && p.encoding == "base64").Select(p => Encoding.UTF8.GetString(Convert.FromBase64String(p.MessageBody))).ToArray();
			if (plainTexts.Length > 0)
			{
				doc.dxldata[name] = string.Join(";", plainTexts);
			}
		}

		// text, number, datetime and their lists; null for what holds no text value.
		static string ValueText(XElement value)
		{
			switch (value.Name.LocalName)
			{
				case "text":
				case "number":
				case "formula":
					return value.Value;
				case "datetime":
					return TimeText(value.Value);
				case "textlist":
				case "numberlist":
				case "datetimelist":
				case "datetimepair":
					return string.Join(";", value.Elements().Select(ValueText).Where(t => !string.IsNullOrEmpty(t)));
				default:
					return null;
			}
		}

		// One line per paragraph (outermost <par>) and per <break/>; pictures, pardefs and the
		// like hold no text.
		static List<string> RichTextLines(XElement richtext)
		{
			List<string> lines = new List<string>();
			foreach (XElement par in Named(richtext.Descendants(), "par"))
			{
				if (!par.Ancestors().TakeWhile(a => a != richtext).Any(a => a.Name.LocalName == "par"))
				{
					StringBuilder line = new StringBuilder();
					AppendText(par, line);
					lines.AddRange(line.ToString().Split('\n'));
				}
			}
			return lines;
		}

		static void AppendText(XElement element, StringBuilder line)
		{
			foreach (XNode node in element.Nodes())
			{
				XElement child = node as XElement;
				if (node is XText)
				{
					line.Append(((XText)node).Value);
				}
				else if (child != null)
				{
					switch (child.Name.LocalName)
					{
						case "break":
							line.Append('\n');
							break;
						case "tab":
							line.Append('\t');
							break;
						case "pardef":
						case "font":
						case "picture":
						case "attachmentref":
						case "objectref":
						case "imagemap":
						case "code":
						case "formula":
							break;
						default:
							AppendText(child, line);
							break;
					}
				}
			}
		}

		/// <summary>
		/// A MIME part item (rawitemdata type 19): a MIME_PART header of 20 bytes (little-endian;
		/// flags at 2, boundary length at 10, headers length at 12), then the boundary, the headers
		/// and the body. A text/html part comes back as "richtext" with its HTML as it is (like Notes
		/// rich text) and its words without tags in plain; other text as "text", base64 of its decoded
		/// UTF-8 text; other parts (prologue, attachments) give null.
		/// </summary>
		static messageBody MimePart(byte[] raw, ref string plain)
		{
			int start = raw.Length < 20 ? 0 : 20 + (raw[10] | raw[11] << 8);
			if (start == 0 || start > raw.Length || (raw[2] & 2) == 0 || (raw[2] & 4) != 0)
			{
				return null;
			}
			int headersEnd = Math.Min(raw.Length, start + (raw[12] | raw[13] << 8));
			int trimmed = headersEnd;
			while (trimmed > start && (raw[trimmed - 1] == '\r' || raw[trimmed - 1] == '\n'))
			{
				trimmed--;
			}
			MimeKit.TextPart part;
			using (MemoryStream stream = new MemoryStream())
			{
				stream.Write(raw, start, trimmed - start);
				stream.Write(new byte[] { 13, 10, 13, 10 }, 0, 4);
				stream.Write(raw, headersEnd, raw.Length - headersEnd);
				stream.Position = 0;
				part = MimeKit.MimeEntity.Load(stream) as MimeKit.TextPart;
			}
			if (part == null || part.IsAttachment)
			{
				return null;
			}
			string text = part.Text ?? "";
			if (part.IsHtml)
			{
				plain = HtmlWords(text);
				return new messageBody { messagetype = "richtext", encoding = "none", MessageBody = text };
			}
			plain = text;
			return new messageBody { messagetype = "text", encoding = "base64", MessageBody = Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) };
		}

		// The words of an HTML text: its data, with a line break for <br> and after each paragraph,
		// block and table row.
		static string HtmlWords(string html)
		{
			StringBuilder words = new StringBuilder();
			HtmlTokenizer tokenizer = new HtmlTokenizer(new StringReader(html));
			HtmlToken token;
			while (tokenizer.ReadNextToken(out token))
			{
				HtmlTagToken tag = token as HtmlTagToken;
				if (token.Kind == HtmlTokenKind.Data)
				{
					words.Append(((HtmlDataToken)token).Data);
				}
				else if (tag != null && (tag.Id == HtmlTagId.Br || tag.IsEndTag && (tag.Id == HtmlTagId.P || tag.Id == HtmlTagId.Div || tag.Id == HtmlTagId.TR)))
				{
					words.Append("\r\n");
				}
			}
			return words.ToString().Trim();
		}

		static IEnumerable<XElement> Named(IEnumerable<XElement> elements, string localName)
		{
			return elements.Where(e => e.Name.LocalName == localName);
		}
	}
}
