using System;
using System.Windows.Forms;

namespace DXLtoPSTConverter
{
	/// <summary>
	/// Status line and progress bar docked at the bottom of the main window.
	/// </summary>
	public class ProgressForm : UserControl
	{
		private readonly ProgressBar progressBar = new ProgressBar();
		private readonly Label statusLabel = new Label();

		public ProgressForm()
		{
			progressBar.Dock = DockStyle.Right;
			progressBar.Width = 250;
			statusLabel.Dock = DockStyle.Fill;
			statusLabel.AutoEllipsis = true;
			statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Controls.Add(statusLabel);
			Controls.Add(progressBar);
			Height = 24;
		}

		public int ProgressMaximumValue
		{
			set { progressBar.Maximum = value; }
		}

		public int ProgressValue
		{
			set { progressBar.Value = Math.Min(Math.Max(value, 0), progressBar.Maximum); }
		}

		public string prStatus
		{
			set { statusLabel.Text = value; }
		}

		public ProgressBarStyle ProgressStyle
		{
			set { progressBar.Style = value; }
		}
	}
}
