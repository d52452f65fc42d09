// Stand-in for the paid Aspose.Email library (not used here), written from the project's callers.
// This file: internal helpers shared by the stand-in (iCalendar/vCard line folding and escaping,
// HTML to text, XML-safe text for the store file). Nothing here is called by the project.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Aspose.Email
{
	internal static class TextFormat
	{
		private static readonly Regex HiddenBlocks = new Regex(@"<(script|style|head)\b[^>]*>.*?</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex Comments = new Regex(@"<!--.*?-->", RegexOptions.Singleline);
		private static readonly Regex LineBreaks = new Regex(@"<br\s*/?>|</(p|div|tr|li|h[1-6]|table|blockquote)\s*>", RegexOptions.IgnoreCase);
		private static readonly Regex Tags = new Regex(@"<[^>]*>");
		private static readonly Regex Spaces = new Regex(@"[ \t\f\v]+");
		private static readonly Regex BlankLines = new Regex(@"\n{3,}");
		private static readonly Regex BodyContent = new Regex(@"<body\b[^>]*>(.*?)(</body\s*>|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		/// <summary>Plain text from HTML: tags removed, block ends as line breaks, entities decoded.</summary>
		public static string HtmlToText(string html)
		{
			if (html == null)
			{
				return null;
			}
			string text = Comments.Replace(html, "");
			text = HiddenBlocks.Replace(text, "");
			text = text.Replace("\r\n", "\n").Replace('\r', '\n').Replace('\n', ' ');
			text = LineBreaks.Replace(text, "\n");
			text = Tags.Replace(text, "");
			text = WebUtility.HtmlDecode(text).Replace('\u00A0', ' ');
			text = Spaces.Replace(text, " ");
			text = text.Replace(" \n", "\n").Replace("\n ", "\n");
			text = BlankLines.Replace(text, "\n\n");
			return text.Trim().Replace("\n", "\r\n");
		}

		/// <summary>What goes between body tags: the inside of the body element, or the whole text.</summary>
		public static string HtmlBodyContent(string html)
		{
			Match match = BodyContent.Match(html);
			return match.Success ? match.Groups[1].Value : html;
		}

		/// <summary>Escapes a text value of iCalendar and vCard.</summary>
		public static string Escape(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return "";
			}
			return value.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\r", "\\n").Replace("\n", "\\n");
		}

		/// <summary>
		/// Appends one content line with CRLF, folded so no line is longer than 75 octets.
		/// </summary>
		public static void AppendLine(StringBuilder output, string line)
		{
			int octets = 0;
			for (int i = 0; i < line.Length; i++)
			{
				int length = char.IsHighSurrogate(line[i]) && i + 1 < line.Length ? 2 : 1;
				int size = Encoding.UTF8.GetByteCount(line.ToCharArray(i, length));
				if (octets + size > 75)
				{
					output.Append("\r\n ");
					octets = 1;
				}
				output.Append(line, i, length);
				octets += size;
				i += length - 1;
			}
			output.Append("\r\n");
		}

		/// <summary>UTC times end with Z; other times are written as floating local time.</summary>
		public static string IcsDate(DateTime value)
		{
			if (value.Kind == DateTimeKind.Utc)
			{
				return value.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
			}
			return value.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
		}

		/// <summary>Drops characters that XML 1.0 cannot hold.</summary>
		public static string XmlSafe(string value)
		{
			if (value == null)
			{
				return null;
			}
			StringBuilder safe = null;
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				bool ok;
				if (char.IsHighSurrogate(c) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]))
				{
					if (safe != null)
					{
						safe.Append(c).Append(value[i + 1]);
					}
					i++;
					continue;
				}
				ok = !char.IsSurrogate(c) && XmlConvert.IsXmlChar(c);
				if (!ok && safe == null)
				{
					safe = new StringBuilder(value.Length);
					safe.Append(value, 0, i);
				}
				else if (ok && safe != null)
				{
					safe.Append(c);
				}
			}
			return safe == null ? value : safe.ToString();
		}

		/// <summary>Escapes markup characters only; other characters stay as they are (UTF-8 pages).</summary>
		public static string HtmlEncode(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return "";
			}
			return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}

		public static string XmlEscape(string value)
		{
			return SecurityElement.Escape(XmlSafe(value ?? ""));
		}

		public static void AddField(XElement parent, string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				parent.Add(new XElement(name, XmlSafe(value)));
			}
		}

		public static void AddDate(XElement parent, string name, DateTime value)
		{
			if (value != DateTime.MinValue)
			{
				parent.Add(new XElement(name, value.ToString("o", CultureInfo.InvariantCulture)));
			}
		}

		/// <summary>An element holding every non-empty string property of a property set.</summary>
		public static XElement PropertySet(string name, object set)
		{
			XElement element = new XElement(name);
			foreach (PropertyInfo property in set.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.PropertyType == typeof(string))
				{
					AddField(element, property.Name, (string)property.GetValue(set, null));
				}
			}
			return element;
		}

		/// <summary>A file name not used yet in this item ("a.txt", "a (2).txt", ...).</summary>
		public static string UniqueName(string name, HashSet<string> used)
		{
			if (string.IsNullOrEmpty(name))
			{
				name = "attachment";
			}
			string candidate = name;
			int dot = name.LastIndexOf('.');
			string stem = dot > 0 ? name.Substring(0, dot) : name;
			string extension = dot > 0 ? name.Substring(dot) : "";
			for (int number = 2; used.Contains(candidate); number++)
			{
				candidate = stem + " (" + number.ToString(CultureInfo.InvariantCulture) + ")" + extension;
			}
			used.Add(candidate);
			return candidate;
		}
	}
}
