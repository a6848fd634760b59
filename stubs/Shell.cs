// Stand-in for the Windows shell's automation object (the COM class ShellClass): a namespace built
// on this machine's file system. Members that the project doesn't call throw NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Shell;

namespace ShellStub
{
	/// <summary>
	/// The object that CoCreateInstance hands out for ShellClass.
	/// </summary>
	public class ShellDispatch : Shell.Shell
	{
		/// <summary>
		/// A path gives that directory's folder, a CSIDL (an int) the special folder it names;
		/// Desktop (0) is the namespace root. Null where there is no such folder.
		/// </summary>
		public Folder NameSpace(object vDir)
		{
			string path = vDir as string;
			if(path == null)
			{
				int csidl = Convert.ToInt32(vDir);
				if(csidl == 0)
				{
					return new ShellFolder(null);
				}
				path = Environment.GetFolderPath((Environment.SpecialFolder)csidl);
			}
			return Directory.Exists(path) ? new ShellFolder(new DirectoryInfo(path)) : null;
		}

		public object Application { get { throw new NotSupportedException(); } }
		public object Parent { get { throw new NotSupportedException(); } }
		public Folder BrowseForFolder(int Hwnd, string Title, int Options, object RootFolder) { throw new NotSupportedException(); }
		public object Windows() { throw new NotSupportedException(); }
		public void Open(object vDir) { throw new NotSupportedException(); }
		public void Explore(object vDir) { throw new NotSupportedException(); }
		public void MinimizeAll() { throw new NotSupportedException(); }
		public void UndoMinimizeALL() { throw new NotSupportedException(); }
		public void FileRun() { throw new NotSupportedException(); }
		public void CascadeWindows() { throw new NotSupportedException(); }
		public void TileVertically() { throw new NotSupportedException(); }
		public void TileHorizontally() { throw new NotSupportedException(); }
		public void ShutdownWindows() { throw new NotSupportedException(); }
		public void Suspend() { throw new NotSupportedException(); }
		public void EjectPC() { throw new NotSupportedException(); }
		public void SetTime() { throw new NotSupportedException(); }
		public void TrayProperties() { throw new NotSupportedException(); }
		public void Help() { throw new NotSupportedException(); }
		public void FindFiles() { throw new NotSupportedException(); }
		public void FindComputer() { throw new NotSupportedException(); }
		public void RefreshMenu() { throw new NotSupportedException(); }
		public void ControlPanelItem(string szDir) { throw new NotSupportedException(); }
	}

	/// <summary>
	/// A directory, or with none the virtual Desktop at the namespace root, which holds the home
	/// folder, the file-system root and the entries of the desktop directory.
	/// </summary>
	class ShellFolder : Folder
	{
		readonly DirectoryInfo directory;

		public ShellFolder(DirectoryInfo directory)
		{
			this.directory = directory;
		}

		public string Title
		{
			get { return directory == null ? "Desktop" : directory.Name; }
		}

		public Folder ParentFolder
		{
			get { return directory == null || directory.Parent == null ? null : new ShellFolder(directory.Parent); }
		}

		/// <summary>
		/// The entries in name order, those whose names start with "." left out as hidden; a
		/// directory that can't be read has none.
		/// </summary>
		public FolderItems Items()
		{
			List<FolderItem> items = new List<FolderItem>();
			DirectoryInfo listed = directory;
			if(listed == null)
			{
				items.Add(new ShellFolderItem(new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile))));
				items.Add(new ShellFolderItem(new DirectoryInfo("/")));
				listed = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			}
			try
			{
				FileSystemInfo[] entries = listed.GetFileSystemInfos();
				Array.Sort(entries, (a, b) => StringComparer.OrdinalIgnoreCase.Compare(a.Name, b.Name));
				foreach(FileSystemInfo entry in entries)
				{
					if(!entry.Name.StartsWith("."))
					{
						items.Add(new ShellFolderItem(entry));
					}
				}
			}
			catch(IOException)
			{
			}
			catch(UnauthorizedAccessException)
			{
			}
			return new ShellFolderItems(items);
		}

		public object Application { get { throw new NotSupportedException(); } }
		public object Parent { get { throw new NotSupportedException(); } }
	}

	class ShellFolderItems : FolderItems
	{
		readonly List<FolderItem> items;

		public ShellFolderItems(List<FolderItem> items)
		{
			this.items = items;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public int Count { get { throw new NotSupportedException(); } }
		public object Application { get { throw new NotSupportedException(); } }
		public object Parent { get { throw new NotSupportedException(); } }
		public FolderItem Item(object index) { throw new NotSupportedException(); }
	}

	/// <summary>
	/// A file or directory.
	/// </summary>
	class ShellFolderItem : FolderItem
	{
		readonly FileSystemInfo entry;

		public ShellFolderItem(FileSystemInfo entry)
		{
			this.entry = entry;
		}

		public string Name
		{
			get { return entry.Name; }
			set { throw new NotSupportedException(); }
		}

		public string Path
		{
			get { return entry.FullName; }
		}

		public bool IsFolder
		{
			get { return entry is DirectoryInfo; }
		}

		public bool IsFileSystem
		{
			get { return true; }
		}

		public bool IsBrowsable
		{
			get { return false; }
		}

		public object GetFolder
		{
			get { return IsFolder ? new ShellFolder((DirectoryInfo)entry) : null; }
		}

		/// <summary>
		/// "File folder", or the extension's "EXT File".
		/// </summary>
		public string Type
		{
			get { return IsFolder ? "File folder" : (entry.Extension.TrimStart('.').ToUpperInvariant() + " File").TrimStart(); }
		}

		public int Size
		{
			get { return entry.Exists && !IsFolder ? (int)((FileInfo)entry).Length : 0; }
		}

		public DateTime ModifyDate
		{
			get { return entry.LastWriteTime; }
			set { throw new NotSupportedException(); }
		}

		public object Application { get { throw new NotSupportedException(); } }
		public object Parent { get { throw new NotSupportedException(); } }
		public object GetLink { get { throw new NotSupportedException(); } }
		public bool IsLink { get { throw new NotSupportedException(); } }
		public FolderItemVerbs Verbs() { throw new NotSupportedException(); }
		public void InvokeVerb(object vVerb) { throw new NotSupportedException(); }
	}
}
