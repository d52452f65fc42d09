using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DXLtoPSTConverter;
using TextCleaning;
using Xunit;

public class DxlReaderTests
{
	private static string WriteDxl(string body)
	{
		string path = Path.Combine(Path.GetTempPath(), "dxlreader" + Guid.NewGuid().ToString("N") + ".dxl");
		File.WriteAllText(path, "<?xml version='1.0' encoding='utf-8'?>\n" + body);
		return path;
	}

	private static dxlfiledataobject Read(string items, string form = "Memo")
	{
		string path = WriteDxl("<document xmlns='http://www.lotus.com/dxl' form='" + form + "'>" + items + "</document>");
		try
		{
			return DxlReader.GetdxlFileData(path);
		}
		finally
		{
			File.Delete(path);
		}
	}

	/// <summary>A MIME part item as Domino stores it: MIME_PART header, then headers and body.</summary>
	private static string MimePartItem(string headers, string body)
	{
		byte[] head = Encoding.ASCII.GetBytes(headers);
		byte[] raw = new byte[20].Concat(head).Concat(Encoding.UTF8.GetBytes(body)).ToArray();
		raw[0] = 2;
		raw[2] = 2;
		raw[12] = (byte)head.Length;
		return "<item name='Body'><rawitemdata type='19'>" + Convert.ToBase64String(raw) + "</rawitemdata></item>";
	}

	[Fact]
	public void ProgramReadsADocumentThroughTextCleaner()
	{
		string path = WriteDxl(@"<database xmlns='http://www.lotus.com/dxl'>
<document form='Memo'>
<noteinfo noteid='8fa'><created><datetime>20230114T120000,00+01</datetime></created></noteinfo>
<item name='Subject'><text>Hello &amp; welcome</text></item>
<item name='SendTo'><textlist><text>Ann &lt;ann@example.com&gt;</text><text>bob@example.com</text></textlist></item>
<item name='PostedDate'><datetime dst='true'>20230115T093000,00+01</datetime></item>
<item name='Body'><richtext>
<pardef id='1'/>
<par def='1'>First line</par>
<par def='1'>Second <run><font style='bold'/>line</run></par>
<par def='1'><attachmentref name='note.txt' displayname='note.txt'><picture height='34px' width='61px'><gif>R0lGODlh</gif></picture></attachmentref></par>
</richtext></item>
<item name='$FILE'><object><file hosttype='msdos' compression='none' name='note.txt'><created><datetime>20230115T093000,00+01</datetime></created><filedata>aGVsbG8=</filedata></file></object></item>
</document>
</database>");
		try
		{
			TextCleaner dtools = new TextCleaner();
			dxlfiledataobject doc = dtools.LoadDXLDataObject(path);

			Assert.Equal("IPF.Note.DXL", doc.doctype);
			Assert.Equal("Hello & welcome", dtools.GetSingleText(doc.dxldata, "subject"));
			Assert.Equal("Ann <ann@example.com>;bob@example.com", dtools.GetSingleText(doc.dxldata, "sendto"));
			Assert.Equal(new DateTimeOffset(2023, 1, 15, 9, 30, 0, TimeSpan.FromHours(1)), new DateTimeOffset(DateTime.Parse(dtools.GetSingleText(doc.dxldata, "posteddate"))));
			messageBody body = Assert.Single(dtools.GetFormulaText(doc.dxldata, "body"));
			Assert.Equal("richtext", body.messagetype);
			Assert.Equal("none", body.encoding);
			Assert.Equal("First line<br/>\r\nSecond line<br/>\r\n", body.MessageBody);
			DxlAttachment file = Assert.Single(doc.Attachments);
			Assert.Equal("note.txt", file.filename);
			Assert.Equal("hello", Encoding.ASCII.GetString(file.filedata));
		}
		finally
		{
			File.Delete(path);
		}
	}

	[Fact]
	public void MissingItemGivesEmptyTextAndNoParts()
	{
		dxlfiledataobject doc = Read("<item name='Subject'><text>x</text></item>");

		Assert.Equal("", DxlReader.Getdata(doc.dxldata, "carboncopy"));
		Assert.Equal("", DxlReader.QaYDC2Ze0A(doc.dxldata, "$$ScriptFormula"));
		Assert.Empty(DxlReader.GOIDg6idLZ(doc.dxldata, "body"));
		Assert.Equal("x", DxlReader.Getdata(doc.dxldata, "SUBJECT"));
	}

	[Theory]
	[InlineData("Memo", "IPF.Note.DXL")]
	[InlineData("Person", "IPF.Note.OutlookHomepage")]
	[InlineData("Appointment", "IPF.Appointment.DXL")]
	[InlineData("Task", "IPF.Task.DXL")]
	public void FormGivesTheDoctypeItsExportBranchTests(string form, string doctype)
	{
		Assert.Equal(doctype, Read("<item name='Subject'><text>x</text></item>", form).doctype);
	}

	[Fact]
	public void FormItemCountsWhenTheDocumentNamesNone()
	{
		Assert.Equal("IPF.Task.DXL", Read("<item name='Form'><text>Task</text></item>", "").doctype);
	}

	[Theory]
	[InlineData("20230115T093000,00+01", "2023-01-15T09:30:00+01:00")]
	[InlineData("20230115T093000,25-0530", "2023-01-15T09:30:00.25-05:30")]
	[InlineData("20230115T093000,00Z", "2023-01-15T09:30:00Z")]
	[InlineData("20230115", "2023-01-15")]
	[InlineData("T093000,00", "09:30:00")]
	public void NotesTimesComeAsIsoText(string notes, string iso)
	{
		Assert.Equal(iso, DxlReader.TimeText(notes));
		DateTime.Parse(iso);
	}

	[Fact]
	public void BodyKinds()
	{
		List<messageBody> rich = DxlReader.GOIDg6idLZ(Read("<item name='Body'><richtext><par>a &lt; b<break/>c</par><table><tablerow><tablecell><par>cell</par></tablecell></tablerow></table></richtext></item>").dxldata, "body");
		List<messageBody> plain = DxlReader.GOIDg6idLZ(Read("<item name='Body'><text>just text</text></item>").dxldata, "body");
		dxlfiledataobject mime = Read(MimePartItem("Content-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\n", "caf=C3=A9")
			+ MimePartItem("Content-Type: text/html; charset=utf-8\r\n", "<p>caf\u00e9</p>"));
		List<messageBody> parts = DxlReader.GOIDg6idLZ(mime.dxldata, "body");

		Assert.Equal(new[] { "richtext", "none", "a &lt; b<br/>\r\nc<br/>\r\ncell" }, new[] { rich[0].messagetype, rich[0].encoding, rich[0].MessageBody });
		Assert.Equal(new[] { "text", "none", "just text" }, new[] { plain[0].messagetype, plain[0].encoding, plain[0].MessageBody });
		Assert.Equal(new[] { "text", "base64", "richtext", "none", "<p>caf\u00e9</p>" }, new[] { parts[0].messagetype, parts[0].encoding, parts[1].messagetype, parts[1].encoding, parts[1].MessageBody });
		Assert.Equal("caf\u00e9", Encoding.UTF8.GetString(Convert.FromBase64String(parts[0].MessageBody)));
		Assert.Equal("caf\u00e9", DxlReader.Getdata(mime.dxldata, "body"));
	}

	[Fact]
	public void EveryFileItemGivesItsDecodedAttachment()
	{
		dxlfiledataobject doc = Read("<item name='$FILE'><object><file name='a.bin'><filedata>\n AAEC\n/w==\n</filedata></file></object></item>"
			+ "<item name='$FILE'><object><file name='b.txt'><filedata>Yg==</filedata></file></object></item>");

		Assert.Equal(new[] { "a.bin", "b.txt" }, doc.Attachments.Select(a => a.filename));
		Assert.Equal(new byte[] { 0, 1, 2, 255 }, doc.Attachments[0].filedata);
		Assert.Equal(new byte[] { (byte)'b' }, doc.Attachments[1].filedata);
	}
}
