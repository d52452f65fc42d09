/*
 * Fills the body of Aspose MAPI calendar items and messages from a record's DXL body entries. It
 * also builds a multipart MIME file from the record's addresses, date, subject, attachments and
 * body. Body entries come from DxlReader.GOIDg6idLZ(record.dxldata, "body"), which also replaces
 * record.Body, and are handled by messagetype richtext, text or rtf. A later entry replaces what
 * an earlier one set. Attachments are written through SaveFile into files under tempPath, then
 * read into MIME parts, with AttachmentFileName stripping any directory from the stored name. Most
 * steps swallow their own exceptions, so a record with bad fields still gives output with those
 * fields left out.
 */
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TextCleaning;


namespace DXLtoPSTConverter
{
	public partial class ExportOption : Form
	{
		/// <summary>
		/// Sets the calendar item's body from the record's body entries, calling SetBodyContent
		/// again for each qualifying entry, so the last one wins. Richtext goes through TextCleaner
		/// and is set as Html. Text is set as plain text, decoded first when its encoding is
		/// base64. Rtf is passed through CleanHtmlBody and set as Html. Any exception ends the loop
		/// silently, keeping whatever body was set before it.
		/// </summary>
		private void processEncryptedCalendar(MapiCalendar msg, dxlfiledataobject record)
		{
			try
			{
				// Replaces record.Body, so callers that read it afterwards see these entries.
				record.Body = DxlReader.GOIDg6idLZ(record.dxldata, "body");
				var body = record.Body;
				TextCleaner dc;
				string messageBody;



				foreach (var item in body)
				{
					if (item.messagetype == "richtext")
					{
						dc = new TextCleaner();

						messageBody = dc.CleanText((item.MessageBody).ToString());

						// A richtext entry that cleans to null or empty sets nothing and leaves an
						// earlier entry's body in place.
						if (!String.IsNullOrEmpty(messageBody))
						{
							messageBody = messageBody.Trim();

							// Rich-text entries in base64 are cleared and never used as the body,
							// while base64 text entries below are decoded (the same values as
							// ExportToOffice365).
							if (item.encoding == "base64")
							{
								item.MessageBody = "";
							}
							else
							{
								msg.SetBodyContent(messageBody, Aspose.Email.Mapi.BodyContentType.Html);

							}
						}
					}
					else if (item.messagetype == "text")
					{

						// Empty text entries are skipped, so they never blank a body an earlier
						// entry set.
						if (!String.IsNullOrEmpty(item.MessageBody))
						{
							if (!String.IsNullOrEmpty(item.encoding))
							{
								if (item.encoding == "base64")
								{

									msg.SetBodyContent(DecodeBase64Text(item.MessageBody), Aspose.Email.Mapi.BodyContentType.PlainText);
								}
								else
								{
									msg.SetBodyContent(item.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
								}
							}
							else
							{
								msg.SetBodyContent(item.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
							}
						}
					}
					else if (item.messagetype == "rtf")
					{
						item.MessageBody = CleanHtmlBody(item.MessageBody);
						msg.SetBodyContent(item.MessageBody, Aspose.Email.Mapi.BodyContentType.Html);
					}

				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Same steps as processEncryptedCalendar, applied to a MapiMessage; a base64 richtext
		/// entry is cleared here too and is never set as the body.
		/// </summary>
		private void processEncryptedMail(MapiMessage msg, dxlfiledataobject record)
		{
			try
			{
				record.Body = DxlReader.GOIDg6idLZ(record.dxldata, "body");
				var body = record.Body;
				TextCleaner dc;
				string messageBody;



				foreach (var item in body)
				{
					if (item.messagetype == "richtext")
					{
						dc = new TextCleaner();

						messageBody = dc.CleanText((item.MessageBody).ToString());

						if (!String.IsNullOrEmpty(messageBody))
						{
							messageBody = messageBody.Trim();

							if (item.encoding == "base64")
							{
								item.MessageBody = "";
							}
							else
							{
								msg.SetBodyContent(messageBody, Aspose.Email.Mapi.BodyContentType.Html);

							}
						}
					}
					else if (item.messagetype == "text")
					{

						if (!String.IsNullOrEmpty(item.MessageBody))
						{
							if (!String.IsNullOrEmpty(item.encoding))
							{
								if (item.encoding == "base64")
								{

									msg.SetBodyContent(DecodeBase64Text(item.MessageBody), Aspose.Email.Mapi.BodyContentType.PlainText);
								}
								else
								{
									msg.SetBodyContent(item.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
								}
							}
							else
							{
								msg.SetBodyContent(item.MessageBody, Aspose.Email.Mapi.BodyContentType.PlainText);
							}
						}
					}
					else if (item.messagetype == "rtf")
					{
						item.MessageBody = CleanHtmlBody(item.MessageBody);
						msg.SetBodyContent(item.MessageBody, Aspose.Email.Mapi.BodyContentType.Html);
					}

				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps only the part after the last backslash or slash, whichever comes later:
		/// "a/b\c.pdf" gives "c.pdf", a name with neither is returned as is, and a name ending in a
		/// separator gives an empty string.
		/// </summary>
		private static string AttachmentFileName(string name)
		{
			int index = name.LastIndexOfAny(new[] { '\\', '/' });
			return index >= 0 ? name.Substring(index + 1) : name;
		}

		/// <summary>
		/// Writes buff to FileName, replacing any existing file because of FileMode.Create. Returns
		/// true on success; on any exception it prints the exception to the console and returns
		/// false, so callers check the result instead of catching.
		/// </summary>
		private bool SaveFile(string FileName,
byte[] buff)
		{
			try
			{
				// The using block closes the file even when Write throws.
				using (FileStream newFile = new System.IO.FileStream(FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
				{
					newFile.Write(buff, 0, buff.Length);


					newFile.Close();
				}

				return true;
			}
			catch (System.Exception ex)
			{
				System.Console.WriteLine("Unable to write file because: {0}",
				   ex.ToString());
			}
			return false;
		}
		/// <summary>
		/// Returns the given filepath once the file is written. Failures of an attachment or of the
		/// body are caught where they happen; any other failure is thrown to the caller.
		/// </summary>
		private string CreateMimeFile(string filepath, dxlfiledataobject record, bool writebody)
		{
			string filepath1 = "";

			try
			{
				string subject = DxlReader.QaYDC2Ze0A(record.dxldata, "subject");
				DxlReader.QaYDC2Ze0A(record.dxldata, "body");
				string TO = DxlReader.QaYDC2Ze0A(record.dxldata, "sentto");
				// A record with no sentto value uses principal for the To list instead.
				if (string.IsNullOrEmpty(TO))
				{
					TO = DxlReader.QaYDC2Ze0A(record.dxldata, "principal");
				}
				string CC = DxlReader.QaYDC2Ze0A(record.dxldata, "copyto");
				string From = DxlReader.QaYDC2Ze0A(record.dxldata, "from");
				string BCC = DxlReader.QaYDC2Ze0A(record.dxldata, "blindcopyto");
				string deliverytime = DxlReader.QaYDC2Ze0A(record.dxldata, "delivereddate");
				// Falls back to postedDate when delivereddate is null or empty.
				if (string.IsNullOrEmpty(deliverytime))
				{
					deliverytime = DxlReader.QaYDC2Ze0A(record.dxldata, "postedDate");
				}

				Mime mime = new Mime();
				MimeEntity doc = mime.MainEntity;
				// To gets an empty list even when no recipients are found, while From, Cc and Bcc
				// are only created when their field is non-empty.
				doc.To = new AddressList();
				TO.Trim();
				if (TO != "")
				{
					// Each of the four address lists is parsed inside its own try, so a failure
					// stops only that list and keeps the addresses already added.
					try
					{
						// Recipients are separated by ";", and each one is split again on "<#>". A
						// one-part entry becomes a mailbox from the whole text. Otherwise the
						// first part is the name and the second, with every "|<|" removed, is the
						// address: "A<#>|<|B" gives name A and address B, while "A<#>A" gives a
						// single mailbox A. Parts after the second are ignored, and empty entries,
						// as after a trailing ";", are skipped.
						string[] split = Regex.Split(TO, ";");
						foreach (string Indivisual_Address in split)
						{
							if (Indivisual_Address != "")
							{
								string[] split1 = Regex.Split(Indivisual_Address, "<#>");
								int lengthofarray = 0;
								string Name = "", Email = "", name = "";


								lengthofarray = split1.Length;
								if (lengthofarray == 1)
								{
									doc.To.Add(new MailboxAddress(Indivisual_Address));
								}
								else
								{
									if (lengthofarray > 1)
									{
										Name = split1[0];
										Email = split1[1];
										name = Email.Replace("|<|", "");
										Email = name;
									}
									if (Name == Email)
									{
										doc.To.Add(new MailboxAddress(Name));
									}
									else
									{
										doc.To.Add(new MailboxAddress(Name, Email));
									}
								}

							}

						}
					}

					catch
					{

					}
				}
				// From, Cc and Bcc below parse their fields the same way as To.
				if (From != "")
				{
					try
					{
						doc.From = new AddressList();
						From.Trim();
						string[] from = Regex.Split(From, ";");

						foreach (string Indivisual_Address1 in from)
						{
							if (Indivisual_Address1 != "")
							{
								string[] split11 = Regex.Split(Indivisual_Address1, "<#>");
								int lengthofarray1 = 0;
								lengthofarray1 = split11.Length;
								if (lengthofarray1 == 1)
								{
									doc.From.Add(new MailboxAddress(Indivisual_Address1));
								}
								else
								{
									string Name = "", Email = "";
									if (lengthofarray1 > 1)
									{
										Name = split11[0];
										Email = split11[1];
										string name = Email.Replace("|<|", "");
										Email = name;
									}
									if (Name == Email)
									{
										doc.From.Add(new MailboxAddress(Name));
									}
									else
									{
										doc.From.Add(new MailboxAddress(Name, Email));
									}
								}
							}
						}
					}

					catch
					{ }

				}
				if (CC != "")
				{

					try
					{
						doc.Cc = new AddressList();
						CC.Trim();
						string[] cc = Regex.Split(CC, ";");

						foreach (string Indivisual_Address2 in cc)
						{
							if (Indivisual_Address2 != "")
							{
								string[] split2 = Regex.Split(Indivisual_Address2, "<#>");
								int lengthofarray2 = 0;
								lengthofarray2 = split2.Length;
								if (lengthofarray2 == 1)
								{ doc.Cc.Add(new MailboxAddress(Indivisual_Address2)); }

								else
								{
									string Name = "", Email = "";
									if (lengthofarray2 > 1)
									{
										Name = split2[0];
										Email = split2[1];
										string name = Email.Replace("|<|", "");
										Email = name;
									}
									if (Name == Email)
									{
										doc.Cc.Add(new MailboxAddress(Name));
									}
									else
									{
										doc.Cc.Add(new MailboxAddress(Name, Email));
									}
								}
							}
						}

					}

					catch
					{ }
				}
				if (BCC != "")
				{
					try
					{
						doc.Bcc = new AddressList();
						BCC.Trim();
						string[] bcc = Regex.Split(BCC, ";");

						foreach (string Indivisual_Address3 in bcc)
						{
							if (Indivisual_Address3 != "")
							{
								string[] split3 = Regex.Split(Indivisual_Address3, "<#>");
								int lengthofarray3 = 0;

								lengthofarray3 = split3.Length;

								if (lengthofarray3 == 1)
								{ doc.Bcc.Add(new MailboxAddress(Indivisual_Address3)); }

								else
								{
									string Name = "", Email = "";
									if (lengthofarray3 > 1)
									{
										Name = split3[0];
										Email = split3[1];
										string name = Email.Replace("|<|", "");
										Email = name;
									}
									if (Name == Email)
									{
										doc.Bcc.Add(new MailboxAddress(Name));
									}
									else
									{
										doc.Bcc.Add(new MailboxAddress(Name, Email));
									}
								}
							}
						}

					}
					catch
					{

					}
				}

				// DateTime.Parse uses the current culture; a value it cannot read leaves Date
				// unset instead of failing the file.
				if (deliverytime != null && deliverytime != "")
				{
					try
					{
						doc.Date = DateTime.Parse(deliverytime);
					}
					catch
					{
					}

				}
				if (subject != null)
				{
					doc.Subject = subject;
				}

				try
				{
					// Set before any part is added, so attachments and the body become child parts
					// of one multipart/mixed entity.
					doc.ContentType = MediaType_enum.Multipart_mixed;


					for (int cntAttach = 0; cntAttach < record.Attachments.Count; cntAttach++)
					{

						if (record.Attachments[cntAttach].filename != null)
						{
							String filename = record.Attachments[cntAttach].filename;
							// Removes the "Actual File Name:" label and any directory, so only the
							// bare file name is joined to tempPath.
							filename = filename.Replace("Actual File Name:", "");
							filename = AttachmentFileName(filename);
							String filepath2 = tempPath + filename;

							// An entry without data, or whose data could not be written, gets no part,
							// so no file left from an earlier record is read in its place.
							if (record.Attachments[cntAttach].filedata != null && SaveFile(filepath2, record.Attachments[cntAttach].filedata))
							{
								try
								{
									filepath1 = Path.GetFileName(filepath2);

								// Each attachment part is base64 encoded and carries the bare file
								// name as its disposition file name.
								MimeEntity doc2 = doc.ChildEntities.Add();
								doc2.ContentType = MediaType_enum.Application_octet_stream;
								doc2.ContentDisposition = ContentDisposition_enum.Attachment;
									doc2.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
									doc2.ContentDisposition_FileName = filepath1;
									doc2.DataFromFile(filepath2);
								}
								catch (System.Exception)
							{ }
							}
						}

					}

				}
			 catch
				{ }
            
				try
				{
					if (writebody)
					{
						// Body entries are handled as in processEncryptedMail, but here each
						// qualifying entry rewrites the one doc1 part, so the last one decides its
						// type and text.
						record.Body = DxlReader.GOIDg6idLZ(record.dxldata, "body");
						// Added before the loop, so this part stays among the child parts even
						// when no entry fills it.
						MimeEntity doc1 = doc.ChildEntities.Add();
						var body = record.Body;
						TextCleaner dc;
						string messageBody;
						foreach (var item in body)
						{

							if (item.messagetype == "richtext")
							{
								dc = new TextCleaner();

								messageBody = dc.CleanText((item.MessageBody).ToString());

								if (!String.IsNullOrEmpty(messageBody))
								{
									messageBody = messageBody.Trim();

									// Rich-text entries in base64 are cleared and not
									// used as the body.
									if (item.encoding == "base64")
									{
										item.MessageBody = "";
									}
									else
									{
										doc1.ContentType = MediaType_enum.Text_html;
										doc1.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
										doc1.ContentDisposition = ContentDisposition_enum.Inline;
										doc1.DataText = messageBody;

									}
								}
							}
							else if (item.messagetype == "text")
							{
								if (!String.IsNullOrEmpty(item.MessageBody))
								{

									if (!String.IsNullOrEmpty(item.encoding))
									{
										if (item.encoding == "base64")
										{
											doc1.ContentType = MediaType_enum.Text_plain;
											doc1.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
											doc1.ContentDisposition = ContentDisposition_enum.Inline;
											doc1.DataText = DecodeBase64Text(item.MessageBody);
										}
										else
										{
											doc1.ContentType = MediaType_enum.Text_plain;
											doc1.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
											doc1.ContentDisposition = ContentDisposition_enum.Inline;
											doc1.DataText = (item.MessageBody);
										}
									}
									else
									{
										doc1.ContentType = MediaType_enum.Text_plain;
										doc1.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
										doc1.ContentDisposition = ContentDisposition_enum.Inline;
										doc1.DataText = item.MessageBody;
									}
								}
							}
							else if (item.messagetype == "rtf")
							{
								item.MessageBody = CleanHtmlBody(item.MessageBody);
								// Rtf text is cleaned with CleanHtmlBody but stored as
								// text/plain, unlike processEncryptedMail, which sets it as Html.
								doc1.ContentType = MediaType_enum.Text_plain;
								doc1.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
								doc1.ContentDisposition = ContentDisposition_enum.Inline;
								doc1.DataText = item.MessageBody;

							}
						}

					}
				}
				catch
				{

				}
				// Writes to filepath even when address, attachment or body steps failed, since
				// each of those swallows its own exception.
				mime.ToFile(filepath);
			}
			catch
			{
				// Any other failure goes to the caller, which must not load a file that was not
				// written.
				throw;
			}
			return filepath;
		}
    }
}
