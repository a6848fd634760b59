namespace NIconView
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposing resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.gbFolders = new System.Windows.Forms.GroupBox();
			this.ftvFolders = new ShellControls.FolderTreeView();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.gbFiles = new System.Windows.Forms.GroupBox();
			this.lbFiles = new System.Windows.Forms.ListBox();
			this.gbIcons = new System.Windows.Forms.GroupBox();
			this.lvIcons = new System.Windows.Forms.ListView();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.gbFolders.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.gbFiles.SuspendLayout();
			this.gbIcons.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.gbFolders);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Size = new System.Drawing.Size(662, 525);
			this.splitContainer1.SplitterDistance = 197;
			this.splitContainer1.TabIndex = 0;
			// 
			// gbFolders
			// 
			this.gbFolders.Controls.Add(this.ftvFolders);
			this.gbFolders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbFolders.Location = new System.Drawing.Point(0, 0);
			this.gbFolders.Name = "gbFolders";
			this.gbFolders.Size = new System.Drawing.Size(197, 525);
			this.gbFolders.TabIndex = 0;
			this.gbFolders.TabStop = false;
			this.gbFolders.Text = " Folders ";
			// 
			// ftvFolders
			// 
			this.ftvFolders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ftvFolders.HideSelection = false;
			this.ftvFolders.ImageIndex = 0;
			this.ftvFolders.Location = new System.Drawing.Point(3, 16);
			this.ftvFolders.Name = "ftvFolders";
			this.ftvFolders.SelectedImageIndex = 0;
			this.ftvFolders.Size = new System.Drawing.Size(191, 506);
			this.ftvFolders.TabIndex = 1;
			this.ftvFolders.SelectedFolderChanged += new ShellControls.SelectedFolderChangedEventHandler(this.FtvFoldersSelectedFolderChanged);
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.gbFiles);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.gbIcons);
			this.splitContainer2.Size = new System.Drawing.Size(461, 525);
			this.splitContainer2.SplitterDistance = 246;
			this.splitContainer2.TabIndex = 0;
			// 
			// gbFiles
			// 
			this.gbFiles.Controls.Add(this.lbFiles);
			this.gbFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbFiles.Location = new System.Drawing.Point(0, 0);
			this.gbFiles.Name = "gbFiles";
			this.gbFiles.Size = new System.Drawing.Size(461, 246);
			this.gbFiles.TabIndex = 0;
			this.gbFiles.TabStop = false;
			this.gbFiles.Text = " Files ";
			// 
			// lbFiles
			// 
			this.lbFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbFiles.FormattingEnabled = true;
			this.lbFiles.Location = new System.Drawing.Point(3, 16);
			this.lbFiles.Name = "lbFiles";
			this.lbFiles.Size = new System.Drawing.Size(455, 225);
			this.lbFiles.TabIndex = 0;
			this.lbFiles.SelectedIndexChanged += new System.EventHandler(this.LbFilesSelectedIndexChanged);
			// 
			// gbIcons
			// 
			this.gbIcons.Controls.Add(this.lvIcons);
			this.gbIcons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbIcons.Location = new System.Drawing.Point(0, 0);
			this.gbIcons.Name = "gbIcons";
			this.gbIcons.Size = new System.Drawing.Size(461, 275);
			this.gbIcons.TabIndex = 0;
			this.gbIcons.TabStop = false;
			this.gbIcons.Text = " Icons ";
			// 
			// lvIcons
			// 
			this.lvIcons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvIcons.Location = new System.Drawing.Point(3, 16);
			this.lvIcons.Name = "lvIcons";
			this.lvIcons.Size = new System.Drawing.Size(455, 256);
			this.lvIcons.TabIndex = 0;
			this.lvIcons.UseCompatibleStateImageBehavior = false;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(662, 525);
			this.Controls.Add(this.splitContainer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NIconView";
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.gbFolders.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.gbFiles.ResumeLayout(false);
			this.gbIcons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		private System.Windows.Forms.ListView lvIcons;
		private System.Windows.Forms.ListBox lbFiles;
		private System.Windows.Forms.GroupBox gbIcons;
		private System.Windows.Forms.GroupBox gbFiles;
		private System.Windows.Forms.GroupBox gbFolders;
		private ShellControls.FolderTreeView ftvFolders;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.SplitContainer splitContainer1;
	}
}
