using System;
using System.Windows.Forms;

namespace DXLtoPSTConverter
{
    public partial class ExportOption : Form
    {
        private void BrowseDestination(object sender, EventArgs e)
        {
           
            DialogResult result;
            // The using block disposes the folder browser even if showing it throws.
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                result = fbd.ShowDialog();

                if (result == DialogResult.OK)
                {
                    destinationPath = fbd.SelectedPath.ToString();
                    // An empty selection leaves the text box showing its previous folder.
                    // destinationPath itself is still overwritten.
                    if (destinationPath != "")
                    {
                        destinationTextBox.Text = destinationPath;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the cancel flag before a new run, so a cancel from an earlier run does not stop
        /// this one. It also defaults the mode to the PST branch until a format option is checked.
        /// </summary>
        private void StartExportClick(object sender, EventArgs e)
        {
            CancelProcess = false;
            export_mode = StringLookup.Strings.Get(15494);
            // The mode names are passed as one string, separated by "~".
            loadModeCombo("Export~Convert");
        }

        private void loadModeCombo(string modes)
        {
            folderTypeCombo.Items.Clear();
            folderTypeCombo.Items.AddRange(modes.Split('~'));
        }

        /// <summary>
        /// Each option handler overwrites export_mode with the value that its backupWorker_DoWork
        /// branch tests. The last option checked decides the format for the run.
        /// </summary>
        private void OnModeOptionOneChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15494);
        }

        private void OnModeOptionTwoChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15878);
        }

        private void OnModeOptionThreeChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15820);
        }

        private void OnModeOptionFourChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15714);
        }

        private void OnModeOptionFiveChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15842);
        }

        private void OnModeOptionSixChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15494);
        }

        private void OnModeOptionSevenChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15754);
        }

        private void OnModeOptionEightChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(14214);
        }

        private void OnModeOptionNineChecked(object sender, EventArgs e)
        {
            export_mode = StringLookup.Strings.Get(15852);
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container may be null when no components were added.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
