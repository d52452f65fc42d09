namespace DXLtoPSTConverter
{
    partial class ExportToOffice365
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToOffice365));
            this.lblVersion = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.lblConnectionStatus = new System.Windows.Forms.Label();
            this.lblServerType = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblLog = new System.Windows.Forms.Label();
            this.olvLog = new Welbelix.FastObjectListView();
            this.colFolderPath = new Welbelix.OLVColumn();
            this.colLoadedCount = new Welbelix.OLVColumn();
            this.colSavedCount = new Welbelix.OLVColumn();
            this.grpAccount = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvLog)).BeginInit();
            this.grpAccount.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Location = new System.Drawing.Point(11, 71);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(93, 13);
            this.lblVersion.TabIndex = 12;
            this.lblVersion.Text = "Exchange Version:";
            // 
            // cmbVersion
            // 
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.FormattingEnabled = true;
            this.cmbVersion.Items.AddRange(new object[] {
            "Microsoft Exchange Server 2007 SP1",
            "Microsoft Exchange Server 2010",
            "Microsoft Exchange Server 2010 SP1",
            "Microsoft Exchange Server 2010 SP2",
            "Microsoft Exchange Server 2013",
            "Microsoft Exchange Server 2013 SP1"});
            this.cmbVersion.Location = new System.Drawing.Point(130, 71);
            this.cmbVersion.Name = "cmbVersion";
            this.cmbVersion.Size = new System.Drawing.Size(277, 21);
            this.cmbVersion.TabIndex = 11;
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(130, 45);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(277, 20);
            this.txtDomain.TabIndex = 10;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.BackColor = System.Drawing.Color.Transparent;
            this.lblDomain.Location = new System.Drawing.Point(10, 45);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(98, 13);
            this.lblDomain.TabIndex = 9;
            this.lblDomain.Text = "Domain Name:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(130, 124);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(277, 20);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(130, 98);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(277, 20);
            this.txtEmail.TabIndex = 4;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Location = new System.Drawing.Point(11, 127);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(62, 13);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password:";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Location = new System.Drawing.Point(11, 98);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(116, 13);
            this.lblEmail.TabIndex = 2;
            this.lblEmail.Text = "Email Address:";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(187, 581);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 29);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(181)))), ((int)(((byte)(73)))));
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.ForeColor = System.Drawing.Color.White;
            this.btnExport.Location = new System.Drawing.Point(187, 264);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(112, 29);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "Export";
            this.btnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lblConnectionStatus
            // 
            this.lblConnectionStatus.AutoSize = true;
            this.lblConnectionStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblConnectionStatus.Location = new System.Drawing.Point(326, 88);
            this.lblConnectionStatus.Name = "lblConnectionStatus";
            this.lblConnectionStatus.Size = new System.Drawing.Size(79, 13);
            this.lblConnectionStatus.TabIndex = 6;
            this.lblConnectionStatus.Text = "Not Connected";
            // 
            // lblServerType
            // 
            this.lblServerType.AutoSize = true;
            this.lblServerType.BackColor = System.Drawing.Color.Transparent;
            this.lblServerType.Location = new System.Drawing.Point(11, 17);
            this.lblServerType.Name = "lblServerType";
            this.lblServerType.Size = new System.Drawing.Size(68, 13);
            this.lblServerType.TabIndex = 14;
            this.lblServerType.Text = "Server Type:";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = System.Drawing.Color.Transparent;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(132, 17);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 17);
            this.radioButton1.TabIndex = 15;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Microsoft Office 365";
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.BackColor = System.Drawing.Color.Transparent;
            this.radioButton2.Location = new System.Drawing.Point(282, 17);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(107, 17);
            this.radioButton2.TabIndex = 16;
            this.radioButton2.Text = "Exchange Server";
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.White;
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(-3, -1);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(442, 86);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox5.TabIndex = 17;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = true;
            this.loadingCircle1.BackColor = System.Drawing.Color.White;
            this.loadingCircle1.Color = System.Drawing.SystemColors.MenuHighlight;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(6, 538);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.Size = new System.Drawing.Size(39, 34);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 58;
            this.loadingCircle1.Text = "loadingCircle1";
            this.loadingCircle1.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(50, 550);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(28, 13);
            this.lblStatus.TabIndex = 57;
            this.lblStatus.Text = "Ready";
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.Location = new System.Drawing.Point(4, 493);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(133, 13);
            this.lblProgress.TabIndex = 56;
            this.lblProgress.Text = "Export Progress:";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(4, 515);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(430, 16);
            this.progressBar1.TabIndex = 55;
            // 
            // lblLog
            // 
            this.lblLog.AutoSize = true;
            this.lblLog.BackColor = System.Drawing.Color.White;
            this.lblLog.Location = new System.Drawing.Point(7, 292);
            this.lblLog.Name = "lblLog";
            this.lblLog.Size = new System.Drawing.Size(83, 13);
            this.lblLog.TabIndex = 54;
            this.lblLog.Text = "Export Summary:";
            // 
            // olvLog
            // 
            this.olvLog.AllColumns.Add(this.colFolderPath);
            this.olvLog.AllColumns.Add(this.colLoadedCount);
            this.olvLog.AllColumns.Add(this.colSavedCount);
            this.olvLog.AllowColumnReorder = true;
            this.olvLog.AllowDrop = true;
            this.olvLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.olvLog.CellEditUseWholeCell = false;
            this.olvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFolderPath,
            this.colLoadedCount,
            this.colSavedCount});
            this.olvLog.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvLog.FullRowSelect = true;
            this.olvLog.GridLines = true;
            this.olvLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvLog.HeaderUsesThemes = true;
            this.olvLog.HeaderWordWrap = true;
            this.olvLog.HideSelection = false;
            this.olvLog.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.olvLog.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.olvLog.IncludeColumnHeadersInCopy = true;
            this.olvLog.Location = new System.Drawing.Point(5, 311);
            this.olvLog.Name = "olvLog";
            this.olvLog.SelectColumnsOnRightClickBehaviour = Welbelix.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.olvLog.ShowGroups = false;
            this.olvLog.ShowImagesOnSubItems = true;
            this.olvLog.Size = new System.Drawing.Size(429, 173);
            this.olvLog.TabIndex = 53;
            this.olvLog.UseCompatibleStateImageBehavior = false;
            this.olvLog.UseExplorerTheme = true;
            this.olvLog.UseFiltering = true;
            this.olvLog.View = System.Windows.Forms.View.Details;
            this.olvLog.VirtualMode = true;
            // 
            // colFolderPath
            // 
            this.colFolderPath.AspectName = "folder_path";
            this.colFolderPath.FillsFreeSpace = true;
            this.colFolderPath.Text = "Folder Path";
            this.colFolderPath.Width = 289;
            // 
            // colLoadedCount
            // 
            this.colLoadedCount.AspectName = "loaded_message_count";
            this.colLoadedCount.Text = "Loaded Items";
            this.colLoadedCount.Width = 120;
            // 
            // colSavedCount
            // 
            this.colSavedCount.AspectName = "saved_message_count";
            this.colSavedCount.Text = "Saved Items";
            this.colSavedCount.Width = 120;
            // 
            // grpAccount
            // 
            this.grpAccount.Controls.Add(this.radioButton1);
            this.grpAccount.Controls.Add(this.lblServerType);
            this.grpAccount.Controls.Add(this.radioButton2);
            this.grpAccount.Controls.Add(this.txtPassword);
            this.grpAccount.Controls.Add(this.lblPassword);
            this.grpAccount.Controls.Add(this.txtEmail);
            this.grpAccount.Controls.Add(this.lblEmail);
            this.grpAccount.Controls.Add(this.lblDomain);
            this.grpAccount.Controls.Add(this.lblVersion);
            this.grpAccount.Controls.Add(this.txtDomain);
            this.grpAccount.Controls.Add(this.cmbVersion);
            this.grpAccount.Location = new System.Drawing.Point(12, 104);
            this.grpAccount.Name = "grpAccount";
            this.grpAccount.Size = new System.Drawing.Size(413, 155);
            this.grpAccount.TabIndex = 59;
            this.grpAccount.TabStop = false;
            // 
            // ExportToOffice365
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(438, 623);
            this.Controls.Add(this.grpAccount);
            this.Controls.Add(this.loadingCircle1);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblLog);
            this.Controls.Add(this.olvLog);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.lblConnectionStatus);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportToOffice365";
            this.Text = "Export to Office 365";
            this.Load += new System.EventHandler(this.ExportToOffice365_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.olvLog)).EndInit();
            this.grpAccount.ResumeLayout(false);
            this.grpAccount.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.ComboBox cmbVersion;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Label lblConnectionStatus;
        private System.Windows.Forms.Label lblServerType;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.PictureBox pictureBox5;
        private MRG.Controls.UI.LoadingCircle loadingCircle1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblLog;
        private Welbelix.FastObjectListView olvLog;
        private Welbelix.OLVColumn colFolderPath;
        private Welbelix.OLVColumn colLoadedCount;
        private Welbelix.OLVColumn colSavedCount;
        private System.Windows.Forms.GroupBox grpAccount;
    }
}
