using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DXLtoPSTConverter;
using Xunit;

public class ExportToOffice365Tests
{
	private static string Doc(string form, string items)
	{
		return "<?xml version='1.0' encoding='utf-8'?><document xmlns='http://www.lotus.com/dxl' form='" + form + "'>" + items + "</document>";
	}

	private static string Text(string name, string value)
	{
		return "<item name='" + name + "'><text>" + value + "</text></item>";
	}

	private static string Date(string name, string value)
	{
		return "<item name='" + name + "'><datetime>" + value + "</datetime></item>";
	}

	private static void Write(string root, string folder, string file, string dxl)
	{
		Directory.CreateDirectory(Path.Combine(root, folder));
		File.WriteAllText(Path.Combine(root, folder, file), dxl);
	}

	/// <summary>The window as the main window opens it, on root's folders (all checked).</summary>
	private static ExportToOffice365 OpenWindow(string root, string softwareAs)
	{
		TreeView tree = new TreeView { PathSeparator = Path.DirectorySeparatorChar.ToString() };
		TreeNode rootNode = tree.Nodes.Add(root);
		List<clsFolderList> folders = new List<clsFolderList>();
		foreach (string dir in Directory.GetDirectories(root, "*", SearchOption.AllDirectories).OrderBy(d => d))
		{
			TreeNode parent = folders.Select(f => f.TreeNode).LastOrDefault(n => dir.StartsWith(n.FullPath + Path.DirectorySeparatorChar)) ?? rootNode;
			TreeNode node = parent.Nodes.Add(Path.GetFileName(dir));
			node.Checked = true;
			folders.Add(new clsFolderList { TreeNode = node });
		}
		ExportToOffice365 window = new ExportToOffice365 { FolderList = folders, DXLFolderPath = root, currentFolderPath = root, SoftwareAs = softwareAs, LicenseInfo = new Lisense(), ProductInfo = new Product(), tempPath = Ui.TempDir() + Path.DirectorySeparatorChar, server_type = "Microsoft Office 365" };
		window.Show();
		return window;
	}

	/// <summary>Fills the sign-in fields, clicks Export (clicks times) and waits for the worker; answers the mailbox folder.</summary>
	private static string Export(ExportToOffice365 window, string address, int clicks = 1)
	{
		string mailboxRoot = Ui.TempDir();
		Environment.SetEnvironmentVariable("EWS_STUB_MAILBOX_ROOT", mailboxRoot);
		((TextBox)Ui.Get(window, "txtEmail")).Text = address;
		((TextBox)Ui.Get(window, "txtPassword")).Text = "secret";
		for (int i = 0; i < clicks; i++)
		{
			((Button)Ui.Get(window, "btnExport")).PerformClick();
		}
		Ui.Pump(() => Ui.Get(window, "worker") != null && !((BackgroundWorker)Ui.Get(window, "worker")).IsBusy);
		return Path.Combine(mailboxRoot, address);
	}

	private static string Find(string mailbox, string pattern, string content)
	{
		return Directory.GetFiles(mailbox, pattern).Select(File.ReadAllText).Single(t => t.Contains(content));
	}

	[Fact]
	public void ExportMirrorsTheFoldersWithEachKindOfItem()
	{
		string root = Ui.TempDir();
		Write(root, "Mail", "m.dxl", Doc("Memo", Text("Subject", "Quarterly report") + Text("From", "alice@example.com") + Text("DeliveredTo", "bob@example.com")
			+ "<item name='Body'><richtext><par>See the figures.</par><par><attachmentref name='notes.txt'/></par></richtext></item>"
			+ "<item name='$FILE'><object><file name='notes.txt'><filedata>" + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("attached notes")) + "</filedata></file></object></item>"));
		Write(root, "People", "c.dxl", Doc("Person", Text("name", "Carol Smith") + Text("lastname", "Smith") + Text("JobTitle", "Engineer") + Text("CellPhoneNumber", "555-0100")));
		Write(root, Path.Combine("Old", "People"), "c.dxl", Doc("Person", Text("name", "Dan Brown") + Text("lastname", "Brown")));
		Write(root, "Diary", "a.dxl", Doc("Appointment", Text("Subject", "Team meeting") + Date("ApptStartDate", "20240501T090000,00+02") + Date("ApptEndDate", "20240501T100000,00+02") + Text("subcategory", "Room 4")));
		Write(root, "Todo", "t.dxl", Doc("Task", Text("Subject", "File taxes") + Date("StartDate", "20240401T080000,00+02") + Date("DueBy", "20240415T080000,00+02")));
		string[] mixed = { "People", "Diary", "Todo" };
		foreach (string folder in mixed)
		{
			Write(root, folder, "x.dxl", Doc("Memo", Text("Subject", "Follow-up " + folder) + Text("DeliveredTo", "bob@example.com")));
		}
		using (ExportToOffice365 window = OpenWindow(root, "val1"))
		{
			string mailbox = Export(window, "user@example.com");

			Assert.Equal(new[] { "Diary", "Mail", "Old", "People", "Todo" }, Directory.GetDirectories(mailbox).Select(Path.GetFileName).OrderBy(n => n));
			string mail = Find(Path.Combine(mailbox, "Mail"), "*.eml", "Quarterly report");
			Assert.Contains("bob@example.com", mail);
			Assert.Contains("alice@example.com", mail);
			Assert.Contains("filename=notes.txt", mail);
			Assert.Contains("tag=0x0E07; type=Integer; value=1", mail);
			string contact = Find(Path.Combine(mailbox, "People", "Junk Email"), "*.contact.xml", "Carol Smith");
			Assert.Contains("555-0100", contact);
			Assert.Contains("<Surname>Smith</Surname>", contact);
			Assert.Contains("<JobTitle>Engineer</JobTitle>", contact);
			string appointment = Find(Path.Combine(mailbox, "Diary", "Calendar"), "*.appointment.xml", "Team meeting");
			Assert.Contains("Room 4", appointment);
			Assert.Contains("2024-05-01", appointment);
			Assert.Contains("2024-04-15", Find(Path.Combine(mailbox, "Todo", "tasks"), "*.task.xml", "File taxes"));
			Assert.All(mixed, folder => Find(Path.Combine(mailbox, folder), "*.eml", "Follow-up " + folder));
			ListView log = (ListView)Ui.Get(window, "olvLog");
			Assert.Equal(5, log.VirtualListSize);
			Assert.Equal(new[] { "2", "1", "1", "2", "2" }, Enumerable.Range(0, 5).Select(i => log.Items[i].SubItems[2].Text));
		}
	}

	[Fact]
	public void ExchangeModeExportsIntoTheMailboxOfTheAddress()
	{
		string root = Ui.TempDir();
		Write(root, "Mail", "m.dxl", Doc("Memo", Text("Subject", "On premises") + Text("DeliveredTo", "bob@example.com")));
		using (ExportToOffice365 window = OpenWindow(root, "val1"))
		{
			((RadioButton)Ui.Get(window, "radioButton2")).Checked = true;
			((TextBox)Ui.Get(window, "txtDomain")).Text = "localhost";
			((ComboBox)Ui.Get(window, "cmbVersion")).SelectedIndex = 0;
			string mailbox = Export(window, "user@example.com");
			Find(Path.Combine(mailbox, "Mail"), "*.eml", "On premises");
		}
	}

	[Fact]
	public void TrialModeStopsEachFolderAfterThirtyItems()
	{
		string root = Ui.TempDir();
		for (int i = 0; i < 32; i++)
		{
			Write(root, "Mail", "m" + i + ".dxl", Doc("Memo", Text("Subject", "Message " + i) + Text("DeliveredTo", "bob@example.com")));
		}
		using (ExportToOffice365 window = OpenWindow(root, "val1"))
		{
			// The second click comes while the first run is busy and starts no other run.
			string mailbox = Export(window, "user@example.com", 2);
			Assert.Equal(30, Directory.GetFiles(Path.Combine(mailbox, "Mail"), "*.eml").Length);
		}
	}

	[Fact]
	public void MissingOrMalformedSignInShowsItsMessageAndStartsNothing()
	{
		string root = Ui.TempDir();
		Write(root, "Mail", "m.dxl", Doc("Memo", Text("Subject", "x")));
		foreach (string[] input in new[]
		{
			new[] { "Microsoft Office 365", "", "", "secret", "Please enter a Email Address." },
			new[] { "Microsoft Office 365", "", "user@example.com", "", "Please enter a Password." },
			new[] { "Microsoft Office 365", "", "user@@example", "secret", "Invalid Email Address format." },
			new[] { "Microsoft Exchange 2013", "", "user@example.com", "secret", "Please enter a Domain Name." },
		})
		{
			using (ExportToOffice365 window = OpenWindow(root, "val1"))
			{
				window.server_type = input[0];
				((TextBox)Ui.Get(window, "txtDomain")).Text = input[1];
				((TextBox)Ui.Get(window, "txtEmail")).Text = input[2];
				((TextBox)Ui.Get(window, "txtPassword")).Text = input[3];
				List<Form> boxes = Ui.WithDialogs(() => ((Button)Ui.Get(window, "btnExport")).PerformClick(), delegate { });
				Assert.StartsWith(input[4], Ui.MessageText(boxes.Single()));
				Assert.Null(Ui.Get(window, "worker"));
			}
		}
		// A mailbox that can't be reached (its root is a file): the sign-in fails and says so.
		Environment.SetEnvironmentVariable("EWS_STUB_MAILBOX_ROOT", Path.Combine(root, "Mail", "m.dxl"));
		using (ExportToOffice365 window = OpenWindow(root, "val1"))
		{
			((TextBox)Ui.Get(window, "txtEmail")).Text = "user@example.com";
			((TextBox)Ui.Get(window, "txtPassword")).Text = "secret";
			List<Form> boxes = Ui.WithDialogs(() => ((Button)Ui.Get(window, "btnExport")).PerformClick(), delegate { });
			Assert.StartsWith("Error Connecting Account With Exchange Server.", Ui.MessageText(boxes.Last()));
			Assert.Null(Ui.Get(window, "worker"));
		}
	}
}
