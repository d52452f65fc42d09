/*
 * Lets the user pick a DXL export folder, either by typing it or through a folder browser, and
 * hands the choice to the owning Form1 as the dialog closes.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DXLtoPSTConverter
{
	public partial class BrowseLoadDialog : Form
	{
		public Lisense License { get; set; }

		public Product ProductDetails { get; set; }

		public BrowseLoadDialog()
		{
			InitializeComponent();
		}

		private void OnBrowseClick(object sender, EventArgs e)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			{
				folderBrowserDialog.SelectedPath = folderTextBox.Text;
				// The browser opens at the typed path, and a cancelled browse leaves the text
				// unchanged.
				if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
				{
					folderTextBox.Text = folderBrowserDialog.SelectedPath;
				}
			}
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			// The dialog closes with OK only when the folder exists, so the owner is handed only a
			// folder that existed when OK was pressed.
			if (!Directory.Exists(folderTextBox.Text))
			{
				MessageBox.Show("Folder not found: " + folderTextBox.Text, Text);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Hands the owner the chosen folder on OK; any other close hands it null, so the tree stays.
		/// </summary>
		private void OnDialogClosing(object sender, FormClosingEventArgs e)
		{
			Form1 form1 = Owner as Form1;
			if (form1 != null)
			{
				form1.SetRootFolder(DialogResult == DialogResult.OK ? folderTextBox.Text : null);
			}
		}
	}
}
