using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ShellControls;
using Xunit;

namespace NIconView.Tests
{
	public class MainFormTests
	{
		/// <summary>
		/// Searches nested controls too, and throws when no control has the name.
		/// </summary>
		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void ShowsTheIconsOfTheFileChosenInTheChosenFolder()
		{
			using(TestFolder folder = new TestFolder())
			using(MainForm form = new MainForm())
			{
				form.Show();
				FolderTreeView tree = Find<FolderTreeView>(form, "ftvFolders");
				ListBox files = Find<ListBox>(form, "lbFiles");
				ListView icons = Find<ListView>(form, "lvIcons");
				Assert.Equal("Desktop", tree.Nodes[0].Text);
				Assert.Contains(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "/");

				Assert.True(tree.DrillToFolder(folder.Path));
				Assert.Equal(new[] { "alpha.txt", "icons.dll" }, files.Items.Cast<string>().OrderBy(f => f));

				files.SelectedItem = "icons.dll";
				// Each icon is labelled with its index in the file.
				Assert.Equal(new[] { "0", "1", "2" }, icons.Items.Cast<ListViewItem>().Select(i => i.Text));
				Assert.Equal(new Size(32, 32), icons.LargeImageList.ImageSize);
				Color[] colours = { Color.Red, Color.Lime, Color.Blue };
				for(int i = 0; i < 3; i++)
				{
					// Checks the centre pixel of each 32 by 32 image.
					Assert.Equal(colours[i].ToArgb(), ((Bitmap)icons.LargeImageList.Images[i]).GetPixel(16, 16).ToArgb());
				}

				files.SelectedItem = "alpha.txt";
				Assert.Empty(icons.Items);
			}
		}

		[DllImport("libc")]
		static extern int chmod(string path, int mode);

		[DllImport("libc")]
		static extern int setfsuid(int uid);

		[Fact]
		public void AFolderThatCannotBeListedLeavesTheWindowUsable()
		{
			using(TestFolder folder = new TestFolder())
			using(MainForm form = new MainForm())
			{
				form.Show();
				FolderTreeView tree = Find<FolderTreeView>(form, "ftvFolders");
				Assert.True(tree.DrillToFolder(folder.Path));
				TreeNode folderNode = tree.SelectedNode;
				folderNode.Expand();
				string zeta = Path.Combine(folder.Path, "zeta");
				// Mode 0 removes every permission, but root ignores that, hence the change of
				// file-system user below.
				chmod(zeta, 0);
				// A user without access rights: as root, this thread checks files as "nobody".
				setfsuid(65534);
				try
				{
					Assert.Throws<UnauthorizedAccessException>(() => tree.SelectedNode = folderNode.Nodes[0]);
				}
				finally
				{
					// Back to root first, since "nobody" cannot change the folder's mode.
					setfsuid(0);
					chmod(zeta, 0x1ED);
				}
				// The wait cursor must not stay on after the exception escaped the selection.
				Assert.NotEqual(Cursors.WaitCursor, Cursor.Current);
			}
		}
	}
}
