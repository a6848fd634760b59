/*
 * COM interop declarations that let managed code drive the Windows shell automation object through
 * its dual interfaces. A caller writes new Shell(), which the CoClass attribute turns into a
 * ShellClass instance. From there, NameSpace or BrowseForFolder yields a Folder, Folder.Items
 * yields FolderItems, and enumerating or indexing that collection yields FolderItem objects whose
 * Verbs and InvokeVerb act on single entries. Every member carries the DispId the COM type
 * expects. Calls bind by vtable slot, so the member order inside each interface must match the COM
 * definition.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace Shell
{
    /// <summary>
    /// The main shell automation interface. Reordering or inserting members here shifts every later
    /// vtable slot and sends calls to the wrong COM method.
    /// </summary>
    [Guid("D8F015C0-C278-11CE-A49E-444553540000")]
    [TypeLibType((short)0x1050)]
    [ComImport]
    public interface IShellDispatch
    {
        /// <summary>
        /// IDispatch results arrive as plain object, so callers cast or use late binding to reach
        /// their members.
        /// </summary>
        [DispId(0x60020000)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020001)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// An object marshaled as UnmanagedType.Struct travels as a VARIANT, so vDir can be any
        /// value a VARIANT holds; the COM side decides which ones it accepts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020002)]
        Folder NameSpace([In, MarshalAs(UnmanagedType.Struct)] object vDir);
        /// <summary>
        /// RootFolder is Optional. A C# caller may omit it, and Type.Missing is then sent in its
        /// place.
        /// </summary>
        [DispId(0x60020003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Folder BrowseForFolder([In] int Hwnd, [In, MarshalAs(UnmanagedType.BStr)] string Title, [In] int Options, [Optional, In, MarshalAs(UnmanagedType.Struct)] object RootFolder);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x60020004)]
        object Windows();
        [DispId(0x60020005)]
        void Open([In, MarshalAs(UnmanagedType.Struct)] object vDir);
        [DispId(0x60020006)]
        void Explore([In, MarshalAs(UnmanagedType.Struct)] object vDir);
        [DispId(0x60020007)]
        void MinimizeAll();
        [DispId(0x60020008)]
        void UndoMinimizeALL();
        [DispId(0x60020009)]
        void FileRun();
        [DispId(0x6002000a)]
        void CascadeWindows();
        [DispId(0x6002000b)]
        void TileVertically();
        [DispId(0x6002000c)]
        void TileHorizontally();
        [DispId(0x6002000d)]
        void ShutdownWindows();
        [DispId(0x6002000e)]
        void Suspend();
        [DispId(0x6002000f)]
        void EjectPC();
        [DispId(0x60020010)]
        void SetTime();
        [DispId(0x60020011)]
        void TrayProperties();
        [DispId(0x60020012)]
        void Help();
        [DispId(0x60020013)]
        void FindFiles();
        [DispId(0x60020014)]
        void FindComputer();
        [DispId(0x60020015)]
        void RefreshMenu();
        [DispId(0x60020016)]
        void ControlPanelItem([In, MarshalAs(UnmanagedType.BStr)] string szDir);
    }

    /// <summary>
    /// One entry in a shell folder, reached through FolderItems. The DispId 0 member is Name, and
    /// the DefaultMember attribute names the same property.
    /// </summary>
    [TypeLibType((short)0x1040)]
    [Guid("FAC32C80-CBE4-11CE-8350-444553540000")]
    [ComImport, DefaultMember("Name")]
    public interface FolderItem
    {
        [DispId(0x60020000)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020001)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Name is the only settable string here; assigning it goes through the COM setter with a
        /// BSTR.
        /// </summary>
        [DispId(0)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x60020004)]
        string Path { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020005)]
        object GetLink { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020006)]
        object GetFolder { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020007)]
        bool IsLink { get; }
        [DispId(0x60020008)]
        bool IsFolder { get; }
        [DispId(0x60020009)]
        bool IsFileSystem { get; }
        [DispId(0x6002000a)]
        bool IsBrowsable { get; }
        /// <summary>
        /// DateTime crosses the boundary as an OLE DATE value in both directions.
        /// </summary>
        [DispId(0x6002000b)]
        DateTime ModifyDate { get; [param: In] set; }
        /// <summary>
        /// Size is a 32-bit int, so the declared range caps what it can report.
        /// </summary>
        [DispId(0x6002000d)]
        int Size { get; }
        [DispId(0x6002000e)]
        string Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The returned FolderItemVerbs declares no members here, so managed code can hold it or
        /// pass it on but not query it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6002000f)]
        FolderItemVerbs Verbs();
        /// <summary>
        /// vVerb is an optional VARIANT; leaving it out sends Type.Missing to the COM side.
        /// </summary>
        [DispId(0x60020010)]
        void InvokeVerb([Optional, In, MarshalAs(UnmanagedType.Struct)] object vVerb);
    }

    /// <summary>
    /// A single verb of an item; DoIt carries out that verb.
    /// </summary>
    [TypeLibType((short)0x1040)]
    [ComImport]
    [Guid("08EC3E00-50B0-11CF-960C-0080C7F4EE85")]
    [DefaultMember("Name")]
    public interface FolderItemVerb
    {
        [DispId(0x60020000)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020001)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020003)]
        void DoIt();
    }

    /// <summary>
    /// The shell automation object as callers hold it; new Shell() creates a ShellClass.
    /// </summary>
    [Guid("D8F015C0-C278-11CE-A49E-444553540000")]
    [CoClass(typeof(ShellClass))]
    [ComImport]
    public interface Shell : IShellDispatch
    {
    }

    /// <summary>
    /// A folder of the shell namespace. Title (DispId 0) is its display name.
    /// </summary>
    [Guid("BBCBDE60-C3FF-11CE-8350-444553540000")]
    [TypeLibType((short)0x1040)]
    [ComImport]
    public interface Folder
    {
        /// <summary>
        /// Title uses DispId 0, which makes it this dispatch interface's default value.
        /// </summary>
        [DispId(0)]
        string Title { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60020001)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020002)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// ParentFolder is typed as Folder rather than object, so walking upward needs no cast.
        /// </summary>
        [DispId(0x60020003)]
        Folder ParentFolder { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Items is the step from a folder to its contents; the result is enumerable or indexable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020004)]
        FolderItems Items();
    }

    /// <summary>
    /// The items of a folder, enumerated through _NewEnum.
    /// </summary>
    [Guid("744129E0-CBE5-11CE-8350-444553540000")]
    [TypeLibType((short)0x1040)]
    [ComImport]
    public interface FolderItems : IEnumerable
    {
        [DispId(0x60020000)]
        int Count { get; }
        [DispId(0x60020001)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020002)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// index is an optional VARIANT passed straight through, so its accepted types and range
        /// are set by the COM object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020003)]
        FolderItem Item([Optional, In, MarshalAs(UnmanagedType.Struct)] object index);
        /// <summary>
        /// DispId -4 marks the COM enumerator member. The custom marshaler wraps the returned
        /// IEnumVARIANT as a managed IEnumerator. Declaring it with new hides
        /// IEnumerable.GetEnumerator, so foreach gets this marshaled version, and each element
        /// comes back as object to be cast to FolderItem.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
        [DispId(-4)]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// The verbs of a folder item.
    /// </summary>
    [Guid("1F8352C0-50B0-11CF-960C-0080C7F4EE85")]
    [TypeLibType((short)0x1040)]
    [ComImport]
    public interface FolderItemVerbs
    {
    }

    /// <summary>
    /// The creatable coclass behind Shell. Its methods are extern InternalCall, so the runtime
    /// forwards each call to the COM object and no managed body exists. ClassInterfaceType.None
    /// means only the listed interfaces are exposed.
    /// </summary>
    [Guid("13709620-C279-11CE-A49E-444553540000")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class ShellClass : Shell, IShellDispatch
    {
        /// <summary>
        /// The Application and Parent getters appear as get_ methods on the class. The interface
        /// properties are implemented explicitly further down against the same DispIds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020000)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object get_Application();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60020001)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object get_Parent();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Folder NameSpace([In, MarshalAs(UnmanagedType.Struct)] object vDir);
        /// <summary>
        /// Same signature as IShellDispatch.BrowseForFolder, so calls through the class and through
        /// the interface reach the same COM method.
        /// </summary>
        [DispId(0x60020003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Folder BrowseForFolder([In] int Hwnd, [MarshalAs(UnmanagedType.BStr), In] string Title, [In] int Options, [Optional, In, MarshalAs(UnmanagedType.Struct)] object RootFolder);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Windows();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
        public virtual extern void Open([In, MarshalAs(UnmanagedType.Struct)] object vDir);
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Explore([In, MarshalAs(UnmanagedType.Struct)] object vDir);
        [DispId(0x60020007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MinimizeAll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020008)]
        public virtual extern void UndoMinimizeALL();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020009)]
        public virtual extern void FileRun();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000a)]
        public virtual extern void CascadeWindows();
        [DispId(0x6002000b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TileVertically();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000c)]
        public virtual extern void TileHorizontally();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000d)]
        public virtual extern void ShutdownWindows();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000e)]
        public virtual extern void Suspend();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6002000f)]
        public virtual extern void EjectPC();
        [DispId(0x60020010), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetTime();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020011)]
        public virtual extern void TrayProperties();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020012)]
        public virtual extern void Help();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020013)]
        public virtual extern void FindFiles();
        [DispId(0x60020014)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FindComputer();
        [DispId(0x60020015)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RefreshMenu();
        [DispId(0x60020016)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ControlPanelItem([In, MarshalAs(UnmanagedType.BStr)] string szDir);

        /// <summary>
        /// Explicit implementation of the interface property, so a ShellClass used as
        /// IShellDispatch still reaches DispId 0x60020000 through a marshaled IDispatch getter.
        /// </summary>
        [DispId(0x60020000)]
        extern object IShellDispatch.Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60020000)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// Matches get_Parent above for callers going through the interface.
        /// </summary>
        [DispId(0x60020001)]
        extern object IShellDispatch.Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0x60020001)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
