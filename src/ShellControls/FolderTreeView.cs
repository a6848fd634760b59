/*
 * A tree of shell folders rooted at the Desktop that loads lazily: each node holds its FolderItem
 * in Tag. A node known to have subfolders gets one placeholder child so it shows an expander
 * before its contents are read, and the first expansion swaps that placeholder for real children.
 * Every node adds a normal and an open icon to one shared image list whose index 0 is the desktop
 * icon. Selecting a different node raises SelectedFolderChanged, and DrillToFolder walks the tree
 * by path to select a folder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Shell;

namespace ShellControls
{
	public class SelectedFolderChangedEventArgs : EventArgs
	{
		TreeNode node;
		FolderItem fldrItem;
		
		public SelectedFolderChangedEventArgs(TreeNode node)
		{
			this.node = node;
			this.fldrItem = (FolderItem)node.Tag;
		}	
		public TreeNode Node
		{
			get
			{
				return this.node;
			}
		}
		public FolderItem FldrItem
		{
			get
			{
				return this.fldrItem;
			}
		}
		public string Path
		{
			get
			{
				return this.fldrItem.Path;
			}
		}
	}

	public class FolderTreeView : System.Windows.Forms.TreeView
	{		
		/// <summary>
		/// Passed to Shell.NameSpace to open a special folder; this control opens Desktop and
		/// DesktopDir.
		/// </summary>
		public enum ShellFolder : int
		{
            UserProfiles = 0x003e,
            DesktopDir_All = 0x0019,
            ApplicationData_All = 0x0023,
            MyDocuments_All = 0x002E,
            MyFavorites_All = 0x001F,
            MyMusic_All = 0x0035,
            MyPictures_All = 0x0036,
            StartMenu_All = 0x0016,
            MyVideos_All = 0x0037,
            Desktop = 0x0000,
            DesktopDir = 0x0010,
            MyComputer = 0x0011,
            MyFavorites = 0x0006,
            ApplicationData = 0x001c,
            MyDocuments = 0x000c,
            MyMusic = 0x000d,
            MyPictures = 0x0027,
            MyVideos = 0x000e,
            MyNetworkPlaces = 0x0012,
            MyDocumentsDir = 0x0005,
            StartMenu = 0x000b,
            ControlPanel = 0x0003,
            Printers = 0x0004,
            ProgramFiles = 0x0026,
            SendTo = 0x0009,
            System = 0x0025,
            Windows = 0x0024,
            RecycleBin = 0x000a
		}
		
		ImageList folderTreeViewImageList;
		/// <summary>
		/// The node last reported through SelectedFolderChanged, so selecting the same node again
		/// raises nothing.
		/// </summary>
		TreeNode oldSelected = null;


		public event SelectedFolderChangedEventHandler SelectedFolderChanged;

		private void OnSelectedFolderChanged(SelectedFolderChangedEventArgs e)
		{
			if (SelectedFolderChanged!= null)
				SelectedFolderChanged(this, e);
		}	

		public FolderTreeView():base()
		{
			folderTreeViewImageList = new ImageList();
            folderTreeViewImageList.ColorDepth = ColorDepth.Depth32Bit;
            folderTreeViewImageList.ImageSize = new Size(16, 16);
            folderTreeViewImageList.TransparentColor = Color.Transparent;
			try
			{
				// Index 0 is kept for the desktop icon; if it cannot be loaded, a blank 16x16
				// image holds the slot so later node indexes stay the same.
				folderTreeViewImageList.Images.Add(ShellIcons.GetDesktopIcon());
			}
			catch
			{
				Bitmap newImage = new Bitmap(16,16);
				folderTreeViewImageList.Images.Add((Image)newImage.Clone());
				newImage.Dispose();
			}
			
			this.ImageList = folderTreeViewImageList;
			this.HideSelection = false;
			this.BeforeExpand +=new TreeViewCancelEventHandler(this.HandleBeforeExpand);
			this.AfterSelect +=new TreeViewEventHandler(this.HandleAfterSelect);
		}
		
		public void PopulateTree()
		{
			oldSelected = null;
			Nodes.Clear();
			AddRootNode(ShellFolder.Desktop, true);
			if(Nodes.Count > 0)
			{
				Nodes[0].Expand();
			}
			if(Nodes.Count > 1)
			{
				this.SelectedNode = Nodes[1];
				ExpandBranch(Nodes[1]);
			}
		}
		
		private static string GetFilePath(TreeNode tn)
		{
			// Only an existing file-system directory path is returned; virtual shell items, a
			// missing Tag or any failure give an empty string.
			try
			{
				FolderItem fItem =  (FolderItem)tn.Tag;
				string path = fItem.Path;
				if(Directory.Exists(path))
				{
					return path;
				}
				else
				{
					return "";					
				}
			}
			catch
			{
				return "";
			}
		}	
		
		private void AddRootNode(ShellFolder shellFolder, bool getIcons)
		{
			Shell.Shell shell = new ShellClass();
			Folder rootFolder = shell.NameSpace(shellFolder);
			FolderItems dirs = rootFolder.Items();
			this.Nodes.Clear();
			TreeNode rootNode = new TreeNode("Desktop", 0, 0);
			Folder desktopFolder = shell.NameSpace(ShellFolder.DesktopDir);
			FolderItems parentFolderItems = desktopFolder.ParentFolder.Items();
			// The root's FolderItem is found by matching the Desktop folder's title among the
			// items of its parent; with no match the root's Tag stays null.
			foreach(FolderItem item in parentFolderItems)
			{
				if(item.Name == desktopFolder.Title)
				{
					rootNode.Tag = item;
					break;
				}
			}
			this.Nodes.Add(rootNode);
			foreach(FolderItem item in dirs)
			{
				// At the top level every folder item is added, without the file-system and
				// browsable checks used further down.
				if(item.IsFolder)
				{
					TreeNode child = AddTreeNode(item, getIcons);
					rootNode.Nodes.Add(child);
					CheckForSubDirs(child);
				}
			}
		}
		
		private void FillSubDirectories(TreeNode tn, bool getIcons)
		{
			FolderItem fItem = (FolderItem)tn.Tag;
			Folder nextFolder = (Folder)fItem.GetFolder;
			
			Cursor oldCur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;		
			
			this.BeginUpdate();
			
			FolderItems folderItems = nextFolder.Items();
			foreach(FolderItem item in folderItems)
			{
				// Only file-system folders that are not browsable become child nodes;
				// CheckForSubDirs and ExpandBranch use the same filter.
				if(item.IsFileSystem && item.IsFolder && !item.IsBrowsable)
				{
					TreeNode child = AddTreeNode(item, getIcons);
					tn.Nodes.Add(child);
					CheckForSubDirs(child);
				}
				
			}
			
			this.EndUpdate();
			
			Cursor.Current = oldCur;
		}
		
		private static void CheckForSubDirs(TreeNode tn)
		{
			// Runs only on a node with no children yet, and stops at the first qualifying
			// subfolder, so a large folder is not fully read just to decide whether to show an
			// expander.
			if(tn.Nodes.Count == 0)
			{
				try
				{		
					FolderItem fItem = (FolderItem)tn.Tag;
					Folder nextFolder = (Folder)fItem.GetFolder;
					
					bool found = false;
					FolderItems folderItems = nextFolder.Items();
					foreach(FolderItem item in folderItems)
					{
						if(item.IsFileSystem && item.IsFolder && !item.IsBrowsable)
						{
							found = true;
							break;
						}
					}
					if(found)
					{
						TreeNode child = new TreeNode();											
						// This string marks the placeholder that ExpandBranch looks for and
						// replaces.
						child.Tag = "DUMMYNODE";
						tn.Nodes.Add(child);
					}				
				}
				catch
				{}
			}
		}	
			
		private void ExpandBranch(TreeNode tn)
		{
			// Children are read only on the first expansion, when the sole child is the
			// placeholder; later expansions reuse the loaded nodes.
			if(tn.Nodes.Count == 1 && tn.Nodes[0].Tag.ToString() == "DUMMYNODE")
			{
				tn.Nodes.Clear();
				
				FolderItem fItem = (FolderItem)tn.Tag;
				Folder nextFolder = (Folder)fItem.GetFolder;
				
				Cursor oldCur = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				
				this.BeginUpdate();
				
				FolderItems folderItems = nextFolder.Items();
				foreach(FolderItem item in folderItems)
				{
					if(item.IsFileSystem && item.IsFolder && !item.IsBrowsable)
					{
						TreeNode child = AddTreeNode(item, true);
						tn.Nodes.Add(child);
						CheckForSubDirs(child);
					}				
				}
				
				this.EndUpdate();
				
				Cursor.Current = oldCur;
			}
		}	
		
		private TreeNode AddTreeNode(FolderItem item, bool getIcons)
		{
			// Example: with only the desktop icon in the list (count 1), idx starts at 0, the node
			// gets ImageIndex 1 and SelectedImageIndex 2, and the normal and open icons are then
			// added at those positions.
			int idx = folderTreeViewImageList.Images.Count-1;
			TreeNode node = new TreeNode();
			node.Text = item.Name;
			node.Tag = item;
			if(getIcons)
			{
				try
				{
					idx++;
					node.ImageIndex = idx;
					idx++;
					node.SelectedImageIndex = idx; 
					this.folderTreeViewImageList.Images.Add(ShellIcons.GetSmallIcon(item.Path, false));
					this.folderTreeViewImageList.Images.Add(ShellIcons.GetSmallIcon(item.Path, true));  
				}
				catch
				{
					// On failure the node falls back to the icon pair at indexes 1 and 2.
					node.ImageIndex = 1;
					node.SelectedImageIndex = 2;                    
				}
			}
			else
			{
				node.ImageIndex = 1;
				node.SelectedImageIndex = 2;
			}
			return node;
		}
		
		private void HandleBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			this.BeginUpdate();
			ExpandBranch(e.Node);
			this.EndUpdate();
		}
		
		private void HandleAfterSelect(object sender, TreeViewEventArgs e)
		{
			if(oldSelected != e.Node)
			{
				oldSelected = e.Node;
				OnSelectedFolderChanged(new SelectedFolderChangedEventArgs(e.Node));
			}
		}
		
		public string GetSelectedNodePath()
		{
			return GetFilePath(this.SelectedNode);
		}			
		
		private System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
		/// <summary>
		/// Expand the tree to display the folderPath.
		/// </summary>
		public bool DrillToFolder(string folderPath)
		{
			bool retVal = false;
			if(Directory.Exists(folderPath))
			{
				this.BeginUpdate();
				// A trailing backslash is dropped except on a drive root: C:\Data\ becomes
				// C:\Data, while C:\ (length 3) is kept.
				if(folderPath.Length > 3 && folderPath.LastIndexOf("\\") == folderPath.Length-1)
				{
					folderPath = folderPath.Substring(0, folderPath.Length-1);
				}
				// Both sides are upper-cased with the same culture so the comparison in DrillTree
				// ignores case; the search starts under the root node, which PopulateTree must
				// have built.
				DrillTree(this.Nodes[0].Nodes, folderPath.ToUpper(this.cultureInfo), ref retVal);
				this.EndUpdate();
			}
			if(!retVal)
			{
				// When the folder is not found, including a path that does not exist, the root
				// node is selected.
				this.SelectedNode = this.Nodes[0];
			}
			return retVal;
		}

		private void DrillTree(TreeNodeCollection tnc, string path, ref bool folderFound)
		{
			foreach(TreeNode node in tnc)
			{						
				if(!folderFound)
				{
					// Every visited node becomes the selected node in turn, so
					// SelectedFolderChanged can fire for nodes along the way, not only for the
					// target.
					SelectedNode = node;
					string testPath = GetFilePath(node).ToUpper(this.cultureInfo);					
					if(path == testPath && !folderFound)
					{
						SelectedNode = node;
						node.EnsureVisible();
						folderFound = true;
						break;
					}
					else if(path.IndexOf(testPath) > -1 && !folderFound)
					{
						// A node whose path is contained in the target is expanded and searched,
						// e.g. C:\ inside C:\DATA\X; a node with no file-system path gives an
						// empty string, which IndexOf finds at 0, so it is searched too.
						node.Expand();
						DrillTree(node.Nodes, path, ref folderFound);
					}						
				}
			}//foreach
		}
				
	}//FolderTreeView

	class TreeViewSorter : IComparer
	{
		public int Compare(Object x, Object y)
		{
			TreeNode item1 = x as TreeNode;
			TreeNode item2 = y as TreeNode;
			// Same ordering as the list sorter: folders before files, same kind by name, untagged
			// nodes before tagged ones.
			if(item1.Tag != null && item2.Tag!=null)
			{					
				FolderItem fItem1 = (FolderItem)item1.Tag;
				FolderItem fItem2 = (FolderItem)item2.Tag;
				if((fItem1.IsFolder && fItem2.IsFolder) || (!fItem1.IsFolder && !fItem2.IsFolder))
				{
					return System.String.Compare(fItem1.Name, fItem2.Name);
				}
				else
				{
					if(fItem1.IsFolder)
					{
						return -1;	
					}
					else if(fItem2.IsFolder)
					{
						return 1;
					}
					else
					{
						return 0;
					}
				}
			}
			else if (item1.Tag != null)
			{
				return 1;
			}
			else if (item2.Tag != null)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
		
	}
	
}// end name space ( ShellControls )
