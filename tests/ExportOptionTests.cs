using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using DXLtoPSTConverter;
using StringLookup;
using Xunit;

public class ExportOptionTests
{
	/// <summary>An export window on root/Inbox (a memo) and root/Empty, as the main window opens it.</summary>
	private static ExportOption OpenWindow(out string root)
	{
		root = Ui.TempDir();
		Directory.CreateDirectory(Path.Combine(root, "Inbox"));
		Directory.CreateDirectory(Path.Combine(root, "Empty"));
		File.WriteAllText(Path.Combine(root, "Inbox", "a.dxl"), "<document xmlns='http://www.lotus.com/dxl' form='Memo'><item name='Subject'><text>Hi</text></item></document>");
		TreeView tree = new TreeView { PathSeparator = Path.DirectorySeparatorChar.ToString(), CheckBoxes = true };
		TreeNode rootNode = tree.Nodes.Add(root);
		List<clsFolderList> folders = new List<clsFolderList> { new clsFolderList { TreeNode = rootNode } };
		foreach (string name in new[] { "Inbox", "Empty" })
		{
			folders.Add(new clsFolderList { TreeNode = rootNode.Nodes.Add(name), type = Strings.Wy1iNLXR7G(4400) });
		}
		foreach (clsFolderList folder in folders)
		{
			folder.TreeNode.Checked = true;
		}
		ExportOption window = new ExportOption { FolderList = folders, DXLFolderPath = root, SoftwareAs = "val1", License = new Lisense(), ProductDetails = new Product() };
		window.Show();
		return window;
	}

	[Fact]
	public void PstRunCreatesTheStoreWithTheFoldersLogsThemAndEndsReady()
	{
		string root;
		using (ExportOption window = OpenWindow(out root))
		{
			window.destinationPath = Ui.TempDir();
			string pst = window.getPSTPath(window.destinationPath);
			List<Form> boxes = Ui.WithDialogs(() => Ui.Call(window, "backupWorker_DoWork", null, new DoWorkEventArgs(null)), delegate { });

			PersonalStorage store = PersonalStorage.FromFile(pst, false);
			FolderInfo top = store.RootFolder.EnumerateFolders().Single(f => f.DisplayName == "");
			Assert.Equal(new[] { "Empty", "Inbox" }, top.EnumerateFolders().Select(f => f.DisplayName).OrderBy(n => n));
			ListView log = (ListView)Ui.Get(window, "folderListView");
			Assert.Equal(new[] { Path.DirectorySeparatorChar + "Inbox" }, Enumerable.Range(0, log.VirtualListSize).Select(i => log.Items[i].Text));
			Assert.Equal("1", log.Items[0].SubItems[1].Text);
			Assert.True(((Button)Ui.Get(window, "StartButton")).Enabled);
			Assert.Equal(0, ((ProgressBar)Ui.Get(window, "ExportProgressBar")).Value);
			Assert.Equal("Cannot find the specified file", Ui.MessageText(boxes.Single()));
		}
	}

	[Fact]
	public void EachBranchOfTheRunIsReachedByAnOption()
	{
		string root;
		using (ExportOption window = OpenWindow(out root))
		{
			Assert.Equal(Strings.Get(15494), window.export_mode);
			HashSet<string> modes = new HashSet<string>();
			foreach (string n in new[] { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" })
			{
				Ui.Call(window, "OnModeOption" + n + "Checked", null, EventArgs.Empty);
				modes.Add(window.export_mode);
			}
			Assert.Equal(new[] { 15494, 15714, 15754, 15820, 15842, 15852, 15878, 14214 }.Select(Strings.Get).OrderBy(s => s), modes.OrderBy(s => s));
		}
	}

	[Fact]
	public void MboxRunWritesTheMailboxFile()
	{
		string root;
		using (ExportOption window = OpenWindow(out root))
		{
			Ui.Call(window, "OnModeOptionTwoChecked", null, EventArgs.Empty);
			window.destinationPath = Ui.TempDir();
			Ui.WithDialogs(() => Ui.Call(window, "backupWorker_DoWork", null, new DoWorkEventArgs(null)), delegate { });
			Assert.True(File.Exists(window.destinationPath + Strings.Get(15890)));
		}
	}

	[Fact]
	public void ExportNeedsADestinationAndStartsOneRunAtATime()
	{
		string root;
		using (ExportOption window = OpenWindow(out root))
		{
			Button start = (Button)Ui.Get(window, "StartButton");
			List<Form> boxes = Ui.WithDialogs(() => start.PerformClick(), delegate { });
			Assert.Equal(Strings.Wy1iNLXR7G(33844), Ui.MessageText(boxes.Single()));
			Assert.Null(Ui.Get(window, "exportWorker"));

			window.destinationPath = Ui.TempDir();
			boxes = Ui.WithDialogs(delegate
			{
				start.PerformClick();
				BackgroundWorker worker = (BackgroundWorker)Ui.Get(window, "exportWorker");
				start.PerformClick();
				Assert.Same(worker, Ui.Get(window, "exportWorker"));
				Ui.Pump(() => !worker.IsBusy);
			}, delegate { });
			Assert.Equal(new[] { "Cannot find the specified file" }, boxes.Select(Ui.MessageText));
		}
	}
}
