/*
 * Fills a FileListView from a TestFolder and checks the rows, their columns and the FolderEnter
 * event raised by double-clicking a folder row. Each test hosts the list on a shown form before
 * filling it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ShellControls;
using Xunit;

namespace NIconView.Tests
{
	public class FileListViewTests
	{
		/// <summary>
		/// Subclass that lets a test raise the protected OnDoubleClick directly, after selecting a
		/// row itself.
		/// </summary>
		class ClickableFileListView : FileListView
		{
			public void DoubleClickSelected()
			{
				OnDoubleClick(EventArgs.Empty);
			}
		}

		[Fact]
		public void ListsFoldersFirstThenFilesByName()
		{
			using(TestFolder folder = new TestFolder())
			using(Form form = new Form())
			{
				FileListView list = new FileListView();
				form.Controls.Add(list);
				form.Show();
				list.PopulateList(folder.Path);
				// The folder zeta comes first, then the files in name order.
				Assert.Equal(new[] { "zeta", "alpha.txt", "icons.dll" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
				// The columns of alpha.txt are its name, extension, the type made from the
				// extension, and its size, 5 being the length of "hello".
				Assert.Equal(new[] { "alpha.txt", ".txt", "TXT File", "5" }, list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(s => s.Text));

				// A folder that doesn't exist leaves the list empty instead of throwing.
				list.PopulateList(Path.Combine(folder.Path, "missing"));
				Assert.Empty(list.Items);
			}
		}

		[Fact]
		public void DoubleClickingAFolderEntersIt()
		{
			using(TestFolder folder = new TestFolder())
			using(Form form = new Form())
			{
				ClickableFileListView list = new ClickableFileListView();
				form.Controls.Add(list);
				form.Show();
				list.PopulateList(folder.Path);
				string entered = null;
				list.FolderEnter += (sender, e) => entered = e.Path;
				// Row 0 is zeta, so entering it reports that folder's full path.
				list.Items[0].Selected = true;
				list.DoubleClickSelected();
				Assert.Equal(Path.Combine(folder.Path, "zeta"), entered);
			}
		}
	}
}
