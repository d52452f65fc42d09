using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace DXLtoPSTConverter
{
    public partial class ExportOption : Form
    {
        // Methods
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportOption));
            this.statusLabel = new System.Windows.Forms.Label();
            this.destinationTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.destinationLabel = new System.Windows.Forms.Label();
            this.startButton = new System.Windows.Forms.Button();
            this.StartButton = new System.Windows.Forms.Button();
            this.noteRadio = new System.Windows.Forms.RadioButton();
            this.journalRadio = new System.Windows.Forms.RadioButton();
            this.dateRangeRadio = new System.Windows.Forms.RadioButton();
            this.singleFolderRadio = new System.Windows.Forms.RadioButton();
            this.allFoldersRadio = new System.Windows.Forms.RadioButton();
            this.mailRadio = new System.Windows.Forms.RadioButton();
            this.calendarRadio = new System.Windows.Forms.RadioButton();
            this.contactRadio = new System.Windows.Forms.RadioButton();
            this.taskRadio = new System.Windows.Forms.RadioButton();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.overwriteCheck = new System.Windows.Forms.CheckBox();
            this.optionsPanel = new System.Windows.Forms.Panel();
            this.includeSubfoldersCheck = new System.Windows.Forms.CheckBox();
            this.folderTypeLabel = new System.Windows.Forms.Label();
            this.folderTypeCombo = new System.Windows.Forms.ComboBox();
            this.formatLabel = new System.Windows.Forms.Label();
            this.folderListView = new Welbelix.FastObjectListView();
            this.nameColumn = new Welbelix.OLVColumn();
            this.sizeColumn = new Welbelix.OLVColumn();
            this.pathColumn = new Welbelix.OLVColumn();
            this.waitLabel = new System.Windows.Forms.Label();
            this.LoadingIndicator = new MRG.Controls.UI.LoadingCircle();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.ExportProgressBar = new System.Windows.Forms.ProgressBar();
            this.fileCountLabel = new System.Windows.Forms.Label();
            this.DetailLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.layoutPanel.SuspendLayout();
            this.optionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.folderListView)).BeginInit();
            this.SuspendLayout();
            // 
            // Label2
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.BackColor = System.Drawing.Color.White;
            this.statusLabel.Location = new System.Drawing.Point(6, 61);
            this.statusLabel.Name = "Label2";
            this.statusLabel.Size = new System.Drawing.Size(122, 13);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "Destination of Folder : ";
            // 
            // TextBox1
            // 
            this.destinationTextBox.Enabled = false;
            this.destinationTextBox.Location = new System.Drawing.Point(7, 80);
            this.destinationTextBox.Multiline = true;
            this.destinationTextBox.Name = "TextBox1";
            this.destinationTextBox.Size = new System.Drawing.Size(464, 24);
            this.destinationTextBox.TabIndex = 1;
            // 
            // Button2
            // 
            this.browseButton.Image = ((System.Drawing.Image)(resources.GetObject("Button2.Image")));
            this.browseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.browseButton.Location = new System.Drawing.Point(478, 79);
            this.browseButton.Name = "Button2";
            this.browseButton.Size = new System.Drawing.Size(97, 26);
            this.browseButton.TabIndex = 2;
            this.browseButton.Text = "Browse...";
            this.browseButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.browseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.BrowseDestination);
            // 
            // Label1
            // 
            this.destinationLabel.AutoSize = true;
            this.destinationLabel.BackColor = System.Drawing.Color.Transparent;
            this.destinationLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.destinationLabel.Location = new System.Drawing.Point(7, 111);
            this.destinationLabel.Name = "Label1";
            this.destinationLabel.Size = new System.Drawing.Size(91, 14);
            this.destinationLabel.TabIndex = 23;
            this.destinationLabel.Text = "Export Options";
            // 
            // SubBtnExp1
            // 
            this.startButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
            this.startButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.startButton.ForeColor = System.Drawing.Color.White;
            this.startButton.Image = ((System.Drawing.Image)(resources.GetObject("SubBtnExp1.Image")));
            this.startButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.startButton.Location = new System.Drawing.Point(319, 596);
            this.startButton.Name = "SubBtnExp1";
            this.startButton.Size = new System.Drawing.Size(85, 32);
            this.startButton.TabIndex = 26;
            this.startButton.Text = "Exit";
            this.startButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.startButton.UseVisualStyleBackColor = false;
            this.startButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // SubBtnClose
            // 
            this.StartButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(181)))), ((int)(((byte)(73)))));
            this.StartButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StartButton.ForeColor = System.Drawing.Color.White;
            this.StartButton.Image = ((System.Drawing.Image)(resources.GetObject("SubBtnClose.Image")));
            this.StartButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StartButton.Location = new System.Drawing.Point(191, 596);
            this.StartButton.Name = "SubBtnClose";
            this.StartButton.Size = new System.Drawing.Size(122, 32);
            this.StartButton.TabIndex = 25;
            this.StartButton.Text = "Export Now";
            this.StartButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.StartButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.StartButton.UseVisualStyleBackColor = false;
            this.StartButton.Click += new System.EventHandler(this.OnStartClick);
            // 
            // rdbTasks
            // 
            this.noteRadio.AutoSize = true;
            this.noteRadio.Location = new System.Drawing.Point(4, 139);
            this.noteRadio.Name = "rdbTasks";
            this.noteRadio.Size = new System.Drawing.Size(86, 17);
            this.noteRadio.TabIndex = 8;
            this.noteRadio.Text = "Task Items";
            this.noteRadio.UseVisualStyleBackColor = true;
            this.noteRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionNineChecked);
            // 
            // rdbContacts
            // 
            this.journalRadio.AutoSize = true;
            this.journalRadio.Location = new System.Drawing.Point(249, 112);
            this.journalRadio.Name = "rdbContacts";
            this.journalRadio.Size = new System.Drawing.Size(95, 17);
            this.journalRadio.TabIndex = 7;
            this.journalRadio.Text = "Contact Items";
            this.journalRadio.UseVisualStyleBackColor = true;
            this.journalRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionEightChecked);
            // 
            // rdbJournal
            // 
            this.dateRangeRadio.AutoSize = true;
            this.dateRangeRadio.Location = new System.Drawing.Point(249, 85);
            this.dateRangeRadio.Name = "rdbJournal";
            this.dateRangeRadio.Size = new System.Drawing.Size(86, 17);
            this.dateRangeRadio.TabIndex = 6;
            this.dateRangeRadio.Text = "Journal Item";
            this.dateRangeRadio.UseVisualStyleBackColor = true;
            this.dateRangeRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionSevenChecked);
            // 
            // rdbEmails
            // 
            this.singleFolderRadio.AutoSize = true;
            this.singleFolderRadio.Location = new System.Drawing.Point(4, 112);
            this.singleFolderRadio.Name = "rdbEmails";
            this.singleFolderRadio.Size = new System.Drawing.Size(93, 17);
            this.singleFolderRadio.TabIndex = 5;
            this.singleFolderRadio.Text = "Mail || Invites";
            this.singleFolderRadio.UseVisualStyleBackColor = true;
            this.singleFolderRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionSixChecked);
            // 
            // rdbCalender
            // 
            this.allFoldersRadio.AutoSize = true;
            this.allFoldersRadio.Location = new System.Drawing.Point(4, 58);
            this.allFoldersRadio.Name = "rdbCalender";
            this.allFoldersRadio.Size = new System.Drawing.Size(87, 17);
            this.allFoldersRadio.TabIndex = 4;
            this.allFoldersRadio.Text = "Calendar Item";
            this.allFoldersRadio.UseVisualStyleBackColor = true;
            this.allFoldersRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionThreeChecked);
            // 
            // rdbNotes
            // 
            this.mailRadio.AutoSize = true;
            this.mailRadio.Location = new System.Drawing.Point(249, 58);
            this.mailRadio.Name = "rdbNotes";
            this.mailRadio.Size = new System.Drawing.Size(89, 17);
            this.mailRadio.TabIndex = 3;
            this.mailRadio.Text = "Note || Links";
            this.mailRadio.UseVisualStyleBackColor = true;
            this.mailRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionFiveChecked);
            // 
            // rdbAll
            // 
            this.calendarRadio.AutoSize = true;
            this.calendarRadio.Location = new System.Drawing.Point(4, 85);
            this.calendarRadio.Name = "rdbAll";
            this.calendarRadio.Size = new System.Drawing.Size(94, 17);
            this.calendarRadio.TabIndex = 2;
            this.calendarRadio.Text = "All Data Items";
            this.calendarRadio.UseVisualStyleBackColor = true;
            this.calendarRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionFourChecked);
            // 
            // rdbSeleted
            // 
            this.contactRadio.AutoSize = true;
            this.contactRadio.Location = new System.Drawing.Point(4, 31);
            this.contactRadio.Name = "rdbSeleted";
            this.contactRadio.Size = new System.Drawing.Size(96, 17);
            this.contactRadio.TabIndex = 1;
            this.contactRadio.Text = "Folders Selected";
            this.contactRadio.UseVisualStyleBackColor = true;
            this.contactRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionTwoChecked);
            // 
            // rdbCurrent
            // 
            this.taskRadio.Checked = true;
            this.taskRadio.Location = new System.Drawing.Point(4, 4);
            this.taskRadio.Name = "rdbCurrent";
            this.taskRadio.Size = new System.Drawing.Size(117, 20);
            this.taskRadio.TabIndex = 0;
            this.taskRadio.TabStop = true;
            this.taskRadio.Text = "Current Folder";
            this.taskRadio.UseVisualStyleBackColor = true;
            this.taskRadio.CheckedChanged += new System.EventHandler(this.OnModeOptionOneChecked);
            // 
            // PictureBox1
            // 
            this.logoPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
            this.logoPictureBox.Location = new System.Drawing.Point(0, -1);
            this.logoPictureBox.Name = "PictureBox1";
            this.logoPictureBox.Size = new System.Drawing.Size(587, 52);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoPictureBox.TabIndex = 45;
            this.logoPictureBox.TabStop = false;
            // 
            // TableLayoutPanel1
            // 
            this.layoutPanel.BackColor = System.Drawing.Color.White;
            this.layoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.layoutPanel.ColumnCount = 2;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.361F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56.639F));
            this.layoutPanel.Controls.Add(this.overwriteCheck, 1, 1);
            this.layoutPanel.Controls.Add(this.optionsPanel, 1, 0);
            this.layoutPanel.Controls.Add(this.noteRadio, 0, 5);
            this.layoutPanel.Controls.Add(this.taskRadio, 0, 0);
            this.layoutPanel.Controls.Add(this.journalRadio, 1, 4);
            this.layoutPanel.Controls.Add(this.contactRadio, 0, 1);
            this.layoutPanel.Controls.Add(this.singleFolderRadio, 0, 4);
            this.layoutPanel.Controls.Add(this.dateRangeRadio, 1, 3);
            this.layoutPanel.Controls.Add(this.allFoldersRadio, 0, 2);
            this.layoutPanel.Controls.Add(this.calendarRadio, 0, 3);
            this.layoutPanel.Controls.Add(this.mailRadio, 1, 2);
            this.layoutPanel.Location = new System.Drawing.Point(8, 141);
            this.layoutPanel.Name = "TableLayoutPanel1";
            this.layoutPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.layoutPanel.RowCount = 6;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.layoutPanel.Size = new System.Drawing.Size(567, 164);
            this.layoutPanel.TabIndex = 46;
            // 
            // chkMSG
            // 
            this.overwriteCheck.AutoSize = true;
            this.overwriteCheck.Location = new System.Drawing.Point(249, 31);
            this.overwriteCheck.Name = "chkMSG";
            this.overwriteCheck.Size = new System.Drawing.Size(194, 17);
            this.overwriteCheck.TabIndex = 38;
            this.overwriteCheck.Text = "TINA data file DATA(*.msg || &&.+)";
            this.overwriteCheck.UseVisualStyleBackColor = true;
            // 
            // Panel1
            // 
            this.optionsPanel.Controls.Add(this.includeSubfoldersCheck);
            this.optionsPanel.Controls.Add(this.folderTypeLabel);
            this.optionsPanel.Controls.Add(this.folderTypeCombo);
            this.optionsPanel.Controls.Add(this.formatLabel);
            this.optionsPanel.Location = new System.Drawing.Point(249, 4);
            this.optionsPanel.Name = "Panel1";
            this.optionsPanel.Size = new System.Drawing.Size(257, 20);
            this.optionsPanel.TabIndex = 37;
            // 
            // chkexport
            // 
            this.includeSubfoldersCheck.AutoSize = true;
            this.includeSubfoldersCheck.Location = new System.Drawing.Point(4, 3);
            this.includeSubfoldersCheck.Name = "chkexport";
            this.includeSubfoldersCheck.Size = new System.Drawing.Size(70, 17);
            this.includeSubfoldersCheck.TabIndex = 33;
            this.includeSubfoldersCheck.Text = "Export By";
            this.includeSubfoldersCheck.UseVisualStyleBackColor = true;
            // 
            // lblprivacy
            // 
            this.folderTypeLabel.AutoSize = true;
            this.folderTypeLabel.Location = new System.Drawing.Point(231, 4);
            this.folderTypeLabel.Name = "lblprivacy";
            this.folderTypeLabel.Size = new System.Drawing.Size(22, 13);
            this.folderTypeLabel.TabIndex = 33;
            this.folderTypeLabel.Text = " To ";
            // 
            // cmbprivacy
            // 
            this.folderTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.folderTypeCombo.FormattingEnabled = true;
            this.folderTypeCombo.Items.AddRange(new object[] {
            "--none--",
            "2001",
            "2002",
            "2003",
            "2004",
            "2005",
            "2006",
            "2007",
            "2008",
            "2009",
            "2010",
            "2011",
            "2012"});
            this.folderTypeCombo.Location = new System.Drawing.Point(165, 0);
            this.folderTypeCombo.Name = "cmbprivacy";
            this.folderTypeCombo.Size = new System.Drawing.Size(60, 21);
            this.folderTypeCombo.TabIndex = 35;
            // 
            // Label111
            // 
            this.formatLabel.AutoSize = true;
            this.formatLabel.Location = new System.Drawing.Point(83, 4);
            this.formatLabel.Name = "Label111";
            this.formatLabel.Size = new System.Drawing.Size(76, 13);
            this.formatLabel.TabIndex = 34;
            this.formatLabel.Text = "Select Year :";
            // 
            // olvFolders
            // 
            this.folderListView.AllColumns.Add(this.nameColumn);
            this.folderListView.AllColumns.Add(this.sizeColumn);
            this.folderListView.AllColumns.Add(this.pathColumn);
            this.folderListView.AllowColumnReorder = true;
            this.folderListView.AllowDrop = true;
            this.folderListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.folderListView.CellEditUseWholeCell = false;
            this.folderListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.sizeColumn,
            this.pathColumn});
            this.folderListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.folderListView.FullRowSelect = true;
            this.folderListView.GridLines = true;
            this.folderListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.folderListView.HeaderUsesThemes = true;
            this.folderListView.HeaderWordWrap = true;
            this.folderListView.HideSelection = false;
            this.folderListView.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.folderListView.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.folderListView.IncludeColumnHeadersInCopy = true;
            this.folderListView.Location = new System.Drawing.Point(8, 331);
            this.folderListView.Name = "olvFolders";
            this.folderListView.SelectColumnsOnRightClickBehaviour = Welbelix.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.folderListView.ShowGroups = false;
            this.folderListView.ShowImagesOnSubItems = true;
            this.folderListView.Size = new System.Drawing.Size(567, 173);
            this.folderListView.TabIndex = 47;
            this.folderListView.UseCompatibleStateImageBehavior = false;
            this.folderListView.UseExplorerTheme = true;
            this.folderListView.UseFiltering = true;
            this.folderListView.View = System.Windows.Forms.View.Details;
            this.folderListView.VirtualMode = true;
            // 
            // FolderName
            // 
            this.nameColumn.AspectName = "folder_path";
            this.nameColumn.FillsFreeSpace = true;
            this.nameColumn.Text = "Folder Name";
            this.nameColumn.Width = 289;
            // 
            // DXLSize
            // 
            this.sizeColumn.AspectName = "loaded_message_count";
            this.sizeColumn.Text = "Outlook Size";
            this.sizeColumn.Width = 120;
            // 
            // SizeAfterExp
            // 
            this.pathColumn.AspectName = "saved_message_count";
            this.pathColumn.Text = "PST Size";
            this.pathColumn.Width = 120;
            // 
            // Label3
            // 
            this.waitLabel.AutoSize = true;
            this.waitLabel.BackColor = System.Drawing.Color.White;
            this.waitLabel.Location = new System.Drawing.Point(10, 312);
            this.waitLabel.Name = "Label3";
            this.waitLabel.Size = new System.Drawing.Size(83, 13);
            this.waitLabel.TabIndex = 48;
            this.waitLabel.Text = "Folder Selection";
            // 
            // loadingCircle1
            // 
            this.LoadingIndicator.Active = true;
            this.LoadingIndicator.BackColor = System.Drawing.Color.White;
            this.LoadingIndicator.Color = System.Drawing.SystemColors.MenuHighlight;
            this.LoadingIndicator.InnerCircleRadius = 5;
            this.LoadingIndicator.Location = new System.Drawing.Point(9, 558);
            this.LoadingIndicator.Name = "loadingCircle1";
            this.LoadingIndicator.NumberSpoke = 12;
            this.LoadingIndicator.OuterCircleRadius = 11;
            this.LoadingIndicator.RotationSpeed = 100;
            this.LoadingIndicator.Size = new System.Drawing.Size(39, 34);
            this.LoadingIndicator.SpokeThickness = 2;
            this.LoadingIndicator.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.LoadingIndicator.TabIndex = 52;
            this.LoadingIndicator.Text = "loadingCircle1";
            this.LoadingIndicator.Visible = false;
            // 
            // lblLoadingMessage
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.BackColor = System.Drawing.Color.White;
            this.StatusLabel.Location = new System.Drawing.Point(53, 570);
            this.StatusLabel.Name = "lblLoadingMessage";
            this.StatusLabel.Size = new System.Drawing.Size(28, 13);
            this.StatusLabel.TabIndex = 51;
            this.StatusLabel.Text = "Exit";
            // 
            // lblStatus
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.BackColor = System.Drawing.Color.Transparent;
            this.messageLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.Location = new System.Drawing.Point(7, 513);
            this.messageLabel.Name = "lblStatus";
            this.messageLabel.Size = new System.Drawing.Size(133, 13);
            this.messageLabel.TabIndex = 50;
            this.messageLabel.Text = "Converting : PST/msg/+..";
            // 
            // PB
            // 
            this.ExportProgressBar.Location = new System.Drawing.Point(7, 535);
            this.ExportProgressBar.Name = "PB";
            this.ExportProgressBar.Size = new System.Drawing.Size(568, 16);
            this.ExportProgressBar.TabIndex = 49;
            // 
            // Label5
            // 
            this.fileCountLabel.AutoSize = true;
            this.fileCountLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.fileCountLabel.Location = new System.Drawing.Point(94, 27);
            this.fileCountLabel.Name = "Label5";
            this.fileCountLabel.Size = new System.Drawing.Size(186, 13);
            this.fileCountLabel.TabIndex = 53;
            this.fileCountLabel.Text = "Outlook to PST Transfer Converter";
            // 
            // lblDrop
            // 
            this.DetailLabel.AutoSize = true;
            this.DetailLabel.BackColor = System.Drawing.Color.Transparent;
            this.DetailLabel.Location = new System.Drawing.Point(15, 629);
            this.DetailLabel.Name = "lblDrop";
            this.DetailLabel.Size = new System.Drawing.Size(39, 13);
            this.DetailLabel.TabIndex = 54;
            this.DetailLabel.Text = "Exit...";
            // 
            // ExportOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(587, 648);
            this.Controls.Add(this.DetailLabel);
            this.Controls.Add(this.fileCountLabel);
            this.Controls.Add(this.LoadingIndicator);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.ExportProgressBar);
            this.Controls.Add(this.waitLabel);
            this.Controls.Add(this.folderListView);
            this.Controls.Add(this.layoutPanel);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.destinationLabel);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.destinationTextBox);
            this.Controls.Add(this.statusLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportOption";
            this.Text = "Export Options ";
            this.Load += new System.EventHandler(this.StartExportClick);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.optionsPanel.ResumeLayout(false);
            this.optionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.folderListView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
