using System;
using System.Windows.Forms;
using ShellControls;

namespace ShellControlsExample
{
	/// <summary>
	/// Example of the ShellControls: a folder tree beside the list of the chosen folder's files.
	/// Entering a folder in the list drills the tree to it; the folder to start in may be given on
	/// the command line.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Form form = new Form();
			form.Text = "ShellControls example";
			form.ClientSize = new System.Drawing.Size(900, 500);
			FolderTreeView tree = new FolderTreeView();
			tree.Dock = DockStyle.Left;
			tree.Width = 250;
			FileListView list = new FileListView();
			list.Dock = DockStyle.Fill;
			form.Controls.Add(list);
			form.Controls.Add(tree);

			tree.SelectedFolderChanged += (sender, e) => list.PopulateList(e.Path);
			list.FolderEnter += (sender, e) => tree.DrillToFolder(e.Path);
			form.Load += (sender, e) =>
			{
				tree.PopulateTree();
				if(args.Length > 0)
				{
					tree.DrillToFolder(args[0]);
				}
			};
			Application.Run(form);
		}
	}
}
