using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DXLtoPSTConverter;
using Xunit;

public class Form1Tests
{
	private static string Dxl(string form, string subject)
	{
		return "<?xml version='1.0' encoding='utf-8'?><document xmlns='http://www.lotus.com/dxl' form='" + form + "'>"
			+ "<item name='Subject'><text>" + subject + "</text></item>"
			+ "<item name='Body'><richtext><par>Body of " + subject + "</par></richtext></item></document>";
	}

	/// <summary>A shown Form1 with root/Inbox/Sub (.dxl files in each) loaded through Worker_DoWork.</summary>
	private static Form1 LoadedForm(out string root)
	{
		root = Ui.TempDir();
		Directory.CreateDirectory(Path.Combine(root, "Inbox", "Sub"));
		File.WriteAllText(Path.Combine(root, "Inbox", "a.dxl"), Dxl("Memo", "Hello Inbox"));
		File.WriteAllText(Path.Combine(root, "Inbox", "b.dxl"), Dxl("Task", "Do it"));
		File.WriteAllText(Path.Combine(root, "Inbox", "Sub", "c.dxl"), Dxl("Memo", "Hello Sub"));
		Form1 form = new Form1();
		form.Show();
		form.SetRootFolder(root);
		Ui.Call(form, "Worker_DoWork", null, new DoWorkEventArgs(null));
		TreeView tree = (TreeView)Ui.Get(form, "folderTree");
		Ui.Pump(() => tree.Enabled);
		return form;
	}

	[Fact]
	public void StartOpensInTrialMode()
	{
		using (Form1 form = new Form1())
		{
			form.Show();
			Assert.Equal("val1", form.SoftwareAs);
		}
	}

	[Fact]
	public void LoadingFillsTreeCheckedAndExpanded_CancelKeepsIt()
	{
		string root;
		using (Form1 form = LoadedForm(out root))
		{
			TreeView tree = (TreeView)Ui.Get(form, "folderTree");
			string sep = tree.PathSeparator;
			TreeNode rootNode = tree.Nodes.Cast<TreeNode>().Single();
			TreeNode inbox = rootNode.Nodes.Cast<TreeNode>().Single();
			TreeNode sub = inbox.Nodes.Cast<TreeNode>().Single();
			Assert.Equal(new[] { root, "Inbox", "Sub" }, new[] { rootNode.Text, inbox.Text, sub.Text });
			Assert.Equal(root + sep + "Inbox" + sep + "Sub", sub.FullPath);
			Assert.True(Directory.Exists(sub.FullPath));
			Assert.True(rootNode.Checked && inbox.Checked && sub.Checked && rootNode.IsExpanded && inbox.IsExpanded);
			Assert.Equal(3, ((List<clsFolderList>)Ui.Get(form, "folderList")).Count);

			BrowseLoadDialog dialog = new BrowseLoadDialog { Owner = form };
			dialog.Show();
			dialog.Close();
			Assert.False((bool)Ui.Get(form, "Aupsml0sbt"));
			Assert.Same(rootNode, tree.Nodes[0]);
		}
	}

	[Fact]
	public void SelectingFolderWritesAndLoadsPreview()
	{
		string root;
		using (Form1 form = LoadedForm(out root))
		{
			TreeView tree = (TreeView)Ui.Get(form, "folderTree");
			string preview = Path.Combine(Path.GetTempPath(), DXLtoPSTConverter.Properties.Settings.Default.title, "preview.html");
			File.Delete(preview);
			tree.SelectedNode = tree.Nodes[0].Nodes[0];
			Assert.False(tree.Enabled);
			Ui.Pump(() => tree.Enabled);
			string html = File.ReadAllText(preview);
			Assert.Contains("Hello Inbox", html);
			Assert.Contains("Do it", html);
			Assert.DoesNotContain("Hello Sub", html);
		}
	}

	[Fact]
	public void CountMessagesReportsTheMessagesOfTheTree()
	{
		string root;
		using (Form1 form = LoadedForm(out root))
		{
			ProgressForm progress = (ProgressForm)Ui.Get(form, "progressForm");
			Label status = (Label)Ui.Get(progress, "statusLabel");
			((ToolStripMenuItem)Ui.Get(form, "countMenuItem")).PerformClick();
			Ui.Pump(() => status.Text.EndsWith("Hello Sub"));
			Assert.Equal(StringLookup.Strings.Wy1iNLXR7G(15666) + "Hello Sub", status.Text);
			Assert.Equal(2, ((ProgressBar)Ui.Get(progress, "progressBar")).Maximum);
		}
	}

	[Fact]
	public void ExportItemsOpenBothExportWindowsWithTheTree()
	{
		string root;
		using (Form1 form = LoadedForm(out root))
		{
			object folders = Ui.Get(form, "folderList");
			List<Form> opened = Ui.WithDialogs(delegate
			{
				((ToolStripMenuItem)Ui.Get(form, "exportOptionMenuItem")).PerformClick();
				((ToolStripMenuItem)Ui.Get(form, "office365MenuItem")).PerformClick();
			}, delegate { });
			ExportOption export = opened.OfType<ExportOption>().Single();
			ExportToOffice365 office = opened.OfType<ExportToOffice365>().Single();
			Assert.Same(folders, export.FolderList);
			Assert.Same(folders, office.FolderList);
			Assert.Equal(root, export.DXLFolderPath);
			Assert.Equal(root, office.DXLFolderPath);
			Assert.Equal("val1", office.SoftwareAs);
			Assert.True(Directory.Exists(office.tempPath));
			Assert.NotNull(office.currentFolderPath);
			Assert.Equal("Microsoft Office 365", office.server_type);
		}
	}

	[Fact]
	public void ActivateWithAnyKeyIsRefused()
	{
		using (Form1 form = new Form1())
		{
			form.Show();
			List<Form> boxes = null;
			List<Form> opened = Ui.WithDialogs(() => ((ToolStripMenuItem)Ui.Get(form, "activateMenuItem")).PerformClick(), delegate (Form f)
			{
				((TextBox)Ui.Get(f, "keyTextBox")).Text = "ANY-KEY-1234";
				boxes = Ui.WithDialogs(() => ((Button)Ui.Get(f, "activateButton")).PerformClick(), delegate { });
			});
			Assert.IsType<ActivateSoftware>(opened.Single());
			Assert.Contains("not activated", Ui.MessageText(boxes.Single()));
			Assert.Equal("val1", form.SoftwareAs);
		}
	}
}
