using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DXLtoPSTConverter
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        private string registryKeyPath = "Software\\DXLtoPSTConverter";
        private string productId = "DXLtoPSTConverter";
        private string storedLicense = "";
        private Lisense license = new Lisense();
        private Product productInfo = new Product();
        private string rootFolder = "";
        private bool Aupsml0sbt;
        private BackgroundWorker loadWorker;
        private List<clsFolderList> folderList = new List<clsFolderList>();

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOptionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem office365MenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton openButton;
        private System.Windows.Forms.ToolStripButton exportButton;
        private System.Windows.Forms.ToolStripButton office365Button;
        private System.Windows.Forms.ToolStripButton buyButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem countMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkedMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kindMenuItem;
        private System.Windows.Forms.TreeView folderTree;
        private System.Windows.Forms.WebBrowser FkwXAOBi2X;
        private ProgressForm progressForm;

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
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOptionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.office365MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.openButton = new System.Windows.Forms.ToolStripButton();
            this.exportButton = new System.Windows.Forms.ToolStripButton();
            this.office365Button = new System.Windows.Forms.ToolStripButton();
            this.buyButton = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.countMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderTree = new System.Windows.Forms.TreeView();
            this.FkwXAOBi2X = new System.Windows.Forms.WebBrowser();
            this.progressForm = new ProgressForm();
            this.menuStrip1.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.exportMenuItem,
            this.helpMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(984, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "File";
            this.fileMenuItem.Click += new System.EventHandler(this.HandleNoOpClick);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Text = "Open DXL Folder";
            this.openMenuItem.Click += new System.EventHandler(this.OpenBrowseDialog);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.OnExitClick);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportOptionMenuItem,
            this.office365MenuItem});
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Text = "Export";
            this.exportMenuItem.Click += new System.EventHandler(this.HandleNoOpClick);
            // 
            // exportOptionMenuItem
            // 
            this.exportOptionMenuItem.Name = "exportOptionMenuItem";
            this.exportOptionMenuItem.Text = "Export to PST / MSG / EML ...";
            this.exportOptionMenuItem.Click += new System.EventHandler(this.OpenExportOption);
            // 
            // office365MenuItem
            // 
            this.office365MenuItem.Name = "office365MenuItem";
            this.office365MenuItem.Text = "Export to Office 365";
            this.office365MenuItem.Click += new System.EventHandler(this.OpenExportToOffice365);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.activateMenuItem,
            this.buyMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Text = "Help";
            this.helpMenuItem.Click += new System.EventHandler(this.HandleNoOpClick);
            // 
            // activateMenuItem
            // 
            this.activateMenuItem.Name = "activateMenuItem";
            this.activateMenuItem.Text = "Activate";
            this.activateMenuItem.Click += new System.EventHandler(this.OpenActivationDialog);
            // 
            // buyMenuItem
            // 
            this.buyMenuItem.Name = "buyMenuItem";
            this.buyMenuItem.Text = "Buy Now";
            this.buyMenuItem.Click += new System.EventHandler(this.OpenBuyLink);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openButton,
            this.exportButton,
            this.office365Button,
            this.buyButton});
            this.toolStrip4.Location = new System.Drawing.Point(0, 24);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(984, 25);
            this.toolStrip4.TabIndex = 1;
            // 
            // openButton
            // 
            this.openButton.Name = "openButton";
            this.openButton.Text = "Open DXL Folder";
            this.openButton.Click += new System.EventHandler(this.OpenBrowseDialog);
            // 
            // exportButton
            // 
            this.exportButton.Name = "exportButton";
            this.exportButton.Text = "Export";
            this.exportButton.Click += new System.EventHandler(this.OpenExportOption);
            // 
            // office365Button
            // 
            this.office365Button.Name = "office365Button";
            this.office365Button.Text = "Office 365";
            this.office365Button.Click += new System.EventHandler(this.OpenExportToOffice365);
            // 
            // buyButton
            // 
            this.buyButton.Name = "buyButton";
            this.buyButton.Text = "Buy Now";
            this.buyButton.Click += new System.EventHandler(this.OpenBuyLinkOnClick);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.countMenuItem,
            this.listMenuItem,
            this.checkedMenuItem,
            this.kindMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            // 
            // countMenuItem
            // 
            this.countMenuItem.Name = "countMenuItem";
            this.countMenuItem.Text = "Count Messages (with Subfolders)";
            this.countMenuItem.Click += new System.EventHandler(this.CountScopeMessages);
            // 
            // listMenuItem
            // 
            this.listMenuItem.Name = "listMenuItem";
            this.listMenuItem.Text = "List Messages";
            this.listMenuItem.Click += new System.EventHandler(this.ListFolderMessages);
            // 
            // checkedMenuItem
            // 
            this.checkedMenuItem.Name = "checkedMenuItem";
            this.checkedMenuItem.Text = "List Messages of Checked Folders";
            this.checkedMenuItem.Click += new System.EventHandler(this.ListCheckedFolders);
            // 
            // kindMenuItem
            // 
            this.kindMenuItem.Name = "kindMenuItem";
            this.kindMenuItem.Text = "List Items by Kind";
            this.kindMenuItem.Click += new System.EventHandler(this.ListFolderContents);
            // 
            // folderTree
            // 
            this.folderTree.CheckBoxes = true;
            this.folderTree.ContextMenuStrip = this.contextMenuStrip2;
            this.folderTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.folderTree.HideSelection = false;
            this.folderTree.Name = "folderTree";
            this.folderTree.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            this.folderTree.Size = new System.Drawing.Size(300, 500);
            this.folderTree.TabIndex = 2;
            this.folderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ShowFolderPreview);
            // 
            // FkwXAOBi2X
            // 
            this.FkwXAOBi2X.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FkwXAOBi2X.Name = "FkwXAOBi2X";
            this.FkwXAOBi2X.TabIndex = 3;
            // 
            // progressForm
            // 
            this.progressForm.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressForm.Name = "progressForm";
            this.progressForm.TabIndex = 4;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 611);
            this.Controls.Add(this.FkwXAOBi2X);
            this.Controls.Add(this.folderTree);
            this.Controls.Add(this.progressForm);
            this.Controls.Add(this.toolStrip4);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = DXLtoPSTConverter.Properties.Settings.Default.title;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
