/*
 * Handler signatures pairing a sender with folder-enter or selection-change event data.
 */
namespace ShellControls
{
    public delegate void FolderEnterEventHandler(object sender, FolderEnterEventArgs e);

    public delegate void SelectedFolderChangedEventHandler(object sender, SelectedFolderChangedEventArgs e);
}
