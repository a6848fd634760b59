/*
 * Drives a FolderTreeView over a TestFolder. Drilling to a folder selects its node, and drilling
 * to a missing folder returns false and selects the first root node.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ShellControls;
using Xunit;

namespace NIconView.Tests
{
	public class FolderTreeViewTests
	{
		[Fact]
		public void DrillsToAFolderAndExpandsItIntoItsSubfolders()
		{
			using(TestFolder folder = new TestFolder())
			using(FolderTreeView tree = new FolderTreeView())
			{
				tree.PopulateTree();
				Assert.True(tree.DrillToFolder(folder.Path));
				Assert.Equal(folder.Path, tree.GetSelectedNodePath());

				TreeNode node = tree.SelectedNode;
				// Until it is expanded, a folder node's only child is a placeholder tagged
				// DUMMYNODE. Expanding replaces it with the subfolders only, leaving out the
				// files.
				Assert.Equal("DUMMYNODE", node.Nodes.Cast<TreeNode>().Single().Tag);
				node.Expand();
				Assert.Equal(new[] { "zeta" }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));
			}
		}

		[Fact]
		public void AMissingFolderSelectsTheRoot()
		{
			using(TestFolder folder = new TestFolder())
			using(FolderTreeView tree = new FolderTreeView())
			{
				tree.PopulateTree();
				Assert.False(tree.DrillToFolder(Path.Combine(folder.Path, "missing")));
				Assert.Same(tree.Nodes[0], tree.SelectedNode);
			}
		}
	}
}
