/*
 * Browses folders and shows the icons stored inside a chosen file. Choosing a folder in the tree
 * fills the file list with the names of its files. Choosing a file there extracts its large icons
 * into the icon view, each labelled by its index.
 */
using System;
using System.Windows.Forms;
using ShellControls;

namespace NIconView
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// True only while a folder change is refilling the file list, so selection changes raised
		/// by that refill do not load icons.
		/// </summary>
		private bool refreshMode = false;
		
		void LoadFiles(string path)
		{
			lbFiles.Items.Clear();
			
			if(!System.IO.Directory.Exists(path))
				return;
			
			Cursor oldCur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			lbFiles.BeginUpdate();
			
			try
			{
				string[] files = System.IO.Directory.GetFiles(path);
				foreach(string f in files)
				{
					lbFiles.Items.Add(System.IO.Path.GetFileName(f));
				}
			}
			finally
			{
				lbFiles.EndUpdate();
				
				Cursor.Current = oldCur;
			}
		}
		
		void LoadIcons(string file)
		{
			lvIcons.Items.Clear();
			
			// The icon view holds the image list made by the previous call, so that list is
			// disposed here before a new one replaces it.
			ImageList imgList = lvIcons.LargeImageList;
			if(imgList != null)
			{
				imgList.Dispose();
			}
			
			if(!System.IO.File.Exists(file))
				return;
			
			Cursor oldCur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			lvIcons.BeginUpdate();
			
			lvIcons.LargeImageList = ShellIcons.GetFileIcons(file, false);
			
			for (int i = 0; i < lvIcons.LargeImageList.Images.Count; i++) {
				lvIcons.Items.Add(i.ToString(), i);
			}
			
			lvIcons.EndUpdate();
			
			Cursor.Current = oldCur;
			
			GC.Collect();
		}
		
		public MainForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		void MainFormLoad(object sender, EventArgs e)
		{
			ftvFolders.PopulateTree();
		}
		
		void FtvFoldersSelectedFolderChanged(object sender, SelectedFolderChangedEventArgs e)
		{
			refreshMode = true;
			try
			{
				LoadFiles(e.Path);
			}
			finally
			{
				refreshMode = false;
			}
		}
		
		void LbFilesSelectedIndexChanged(object sender, EventArgs e)
		{
			if(!refreshMode)
			{
				if(lbFiles.SelectedIndex >= 0)
				{
					LoadIcons(System.IO.Path.Combine(ftvFolders.GetSelectedNodePath(), lbFiles.Items[lbFiles.SelectedIndex].ToString()));
				}
			}
		}
	}
}
