/*
 * A details-style list view that shows the contents of a shell folder, one row per item, with
 * small and large shell icons per item. Folders sort ahead of files, and double-clicking a single
 * folder row raises an event. PopulateList resets the icon lists and rebuilds every row through
 * AddListItem, which keeps a running icon index that must restart at -1 for each fill. Each row's
 * Tag carries the item's shell object, which the sorter and the double-click handler read back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Shell;

namespace ShellControls
{
	public class FolderEnterEventArgs : EventArgs
	{
		ListViewItem listItem;
		FolderItem fldrItem;
		
		public FolderEnterEventArgs(ListViewItem item)
		{
			this.listItem = item;
			// The row's Tag must hold a FolderItem, as FileListView sets it; the cast is done once
			// here.
			this.fldrItem = (FolderItem)item.Tag;
		}
		
		public ListViewItem ListItem 
		{
			get
			{
				return this.listItem;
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
	
	public class FileListView : System.Windows.Forms.ListView
	{
		ListViewSorter sorter = new ListViewSorter();
		private ImageList sImageList;
		private ImageList lImageList;
		/// <summary>
		/// Index of the last icon added to both image lists; -1 means none yet, so the next icon
		/// lands at 0.
		/// </summary>
		private int imageCount;

		public event FolderEnterEventHandler FolderEnter;
		private void OnFolderEnter(FolderEnterEventArgs e)
		{
			if (FolderEnter!= null)
				FolderEnter(this, e);
		}

		private System.Windows.Forms.ListViewItem AddListItem(FolderItem item, bool getIcons) 
		{			
			ListViewItem listItem = new ListViewItem();
			listItem.Text = item.Name;
			listItem.Tag = item;
			// Only files get the extension, type, size and modification-date columns; folders show
			// just their name.
			if(!item.IsFolder)
			{
				listItem.SubItems.Add(Path.GetExtension(item.Path));
				listItem.SubItems.Add(item.Type);
				listItem.SubItems.Add(item.Size.ToString());
				listItem.SubItems.Add(item.ModifyDate.ToString());
			}
			if(getIcons)
			{
				try
				{
					// The index is taken after the icons are added, so an icon call that throws
					// leaves imageCount in step with the lists.
					this.sImageList.Images.Add(ShellIcons.GetSmallIcon(item.Path, false));
					this.lImageList.Images.Add(ShellIcons.GetLargeIcon(item.Path, false));
					imageCount++;
					listItem.ImageIndex = imageCount;
				}
				catch
				{
					// When an icon lookup throws, the row uses the image at index 1 instead.
					listItem.ImageIndex = 1;                    
				}
			}
			else
			{
				listItem.ImageIndex = 1;
			}
			return listItem;
		}
		
		public void PopulateList(Folder folder)
		{
			// Reset together with the cleared image lists so the first icon added gets index 0 in
			// both.
			imageCount = -1;
			this.sImageList.Images.Clear();
            this.lImageList.Images.Clear();
			Items.Clear();
			if(folder != null)
			{
				FolderItems folderItems = folder.Items();
				Cursor oldCur = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				BeginUpdate();
				foreach(FolderItem item in folderItems)
				{
					this.Items.Add(AddListItem(item, true));
				}
				EndUpdate();
				Cursor.Current = oldCur;
			}
		}
		
		public void PopulateList(string path)
		{
			Shell.Shell shell = new ShellClass();
			Folder folder = shell.NameSpace(path);
			PopulateList(folder);
		}

		private void Handle_DoubleClick(object sender, System.EventArgs e)
		{
			// Only a single selected row that is a folder raises FolderEnter; files and multiple
			// selections are ignored.
			if (this.SelectedItems.Count == 1)
			{
				FolderItem item = (FolderItem)this.SelectedItems[0].Tag;
				if (item.IsFolder)
				{
					this.OnFolderEnter(new FolderEnterEventArgs(this.SelectedItems[0]));
				}
			}	
		}
		
		public FileListView()
		{
			this.Columns.Add("Name", 250, HorizontalAlignment.Left);
			this.Columns.Add("Extension", 80, HorizontalAlignment.Left);
			this.Columns.Add("Type", 200, HorizontalAlignment.Left);
			this.Columns.Add("Size", 100, HorizontalAlignment.Right);
			this.Columns.Add("Last Modification", 120, HorizontalAlignment.Right);
			this.View = View.Details;

            this.sImageList = new ImageList();
            this.sImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.sImageList.ImageSize = new Size(16, 16);
            this.sImageList.TransparentColor = Color.Transparent;
            this.SmallImageList = this.sImageList;

            this.lImageList = new ImageList();
            this.lImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.lImageList.ImageSize = new Size(32, 32);
            this.lImageList.TransparentColor = Color.Transparent;
            this.LargeImageList = this.lImageList;

			this.DoubleClick += new EventHandler(this.Handle_DoubleClick);
			
			this.ListViewItemSorter = sorter;
		}
		
	}
			
	class ListViewSorter : IComparer
	{
		public int Compare(Object x, Object y)
		{
			ListViewItem item1 = x as ListViewItem;
			ListViewItem item2 = y as ListViewItem;
			// Rows with a Tag put folders before files and compare rows of the same kind by name
			// with String.Compare; a row without a Tag sorts before one with a Tag.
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
		
	}//ListViewSorter
}// end namespace ( ShellControls )
