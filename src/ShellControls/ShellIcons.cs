using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ShellControls
{
	class ShellIcons
	{
		#region UnManaged Code
		struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
			public SHFILEINFO(bool b)
			{
				hIcon = System.IntPtr.Zero;
				iIcon = 0;
				dwAttributes = 0;
				szDisplayName = "";
				szTypeName = "";
			}
		}
		enum SHGFI : int
		{
			SHGFI_ICON              = 0x000000100,     // get icon
			SHGFI_DISPLAYNAME       = 0x000000200,     // get display name
			SHGFI_TYPENAME          = 0x000000400,     // get type name
			SHGFI_ATTRIBUTES        = 0x000000800,     // get attributes
			SHGFI_ICONLOCATION      = 0x000001000,     // get icon location
			SHGFI_EXETYPE           = 0x000002000,     // return exe type
			SHGFI_SYSICONINDEX      = 0x000004000,     // get system icon index
			SHGFI_LINKOVERLAY       = 0x000008000,     // put a link overlay on icon
			SHGFI_SELECTED          = 0x000010000,     // show icon in selected state
			SHGFI_ATTR_SPECIFIED    = 0x000020000,     // get only specified attributes
			SHGFI_LARGEICON         = 0x000000000,     // get large icon
			SHGFI_SMALLICON         = 0x000000001,     // get small icon
			SHGFI_OPENICON          = 0x000000002,     // get open icon
			SHGFI_SHELLICONSIZE     = 0x000000004,     // get shell size icon
			SHGFI_PIDL              = 0x000000008,     // pszPath is a pidl
			SHGFI_USEFILEATTRIBUTES = 0x000000010		// use passed dwFileAttribute			
		}
		
		[DllImport("shell32.dll")]
		private static extern IntPtr SHGetFileInfo(
			string pszPath,
			uint dwFileAttributes, 
			out SHFILEINFO psfi, 
			uint cbfileInfo, 
			SHGFI uFlags 
			);
		
		[DllImport("shell32.dll", 
			 CharSet = CharSet.Auto)]
		private static extern uint ExtractIconEx(
			string lpszFile, 
			int nIconIndex, 
			IntPtr[] phiconLarge, 
			IntPtr[] phiconSmall, 
			uint nIcons 
			);
		
		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);
		#endregion UnManaged Code
		
		/// <summary>
		/// A copy of the icon that owns its own handle; the given handle is destroyed.
		/// </summary>
		private static System.Drawing.Icon TakeIcon(IntPtr hIcon)
		{
			Icon icon = (Icon)Icon.FromHandle(hIcon).Clone();
			DestroyIcon(hIcon);
			return icon;
		}
		
		public static System.Drawing.Icon GetSmallIcon(string strPath, bool selected) 
		{        
			// Get the small icon
			SHFILEINFO shinfo = new SHFILEINFO(true);
			int size = Marshal.SizeOf(shinfo);
			SHGetFileInfo(strPath , 
				0x100 , 
				out shinfo  , 
				(uint)size , 
				(selected) ? (SHGFI.SHGFI_ICON | SHGFI.SHGFI_SMALLICON | SHGFI.SHGFI_OPENICON) : (SHGFI.SHGFI_ICON | SHGFI.SHGFI_SMALLICON)        
				);
			return TakeIcon(shinfo.hIcon);
		}
		
		public static System.Drawing.Icon GetLargeIcon(string strPath, bool selected) 
		{        
			// Get the large icon
			SHFILEINFO shinfo = new SHFILEINFO(true);
			int size = Marshal.SizeOf(shinfo);
			SHGetFileInfo(strPath , 
				0x100 , 
				out shinfo  , 
				(uint)size , 
				(selected) ? (SHGFI.SHGFI_ICON | SHGFI.SHGFI_OPENICON) : SHGFI.SHGFI_ICON        
				);
			return TakeIcon(shinfo.hIcon);
		}

		public static System.Drawing.Icon GetDesktopIcon()
		{
			IntPtr[] Large = new IntPtr[1];
			IntPtr[] Small = new IntPtr[1];    
			// Index 34 is passed as the icon index inside the system shell32.dll; only the small
			// handle is used, copied before both are destroyed.
			ExtractIconEx(System.Environment.SystemDirectory + "\\shell32.dll",34, Large, Small, 1);
			DestroyIcon(Large[0]);
			return TakeIcon(Small[0]);
		}
				
		public static ImageList GetFileIcons(string pFileName, bool pSmallIcons)
		{
			ImageList images = new ImageList();
			images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			images.TransparentColor = Color.Transparent;
			if(pSmallIcons)
			{
				images.ImageSize = new Size(16,16);
			}
			else
			{
				images.ImageSize = new Size(32,32);
			}
			
			// Index -1 with null arrays asks ExtractIconEx for the icon count instead of
			// extracting; a non-icon file gives 0 and an empty list.
			uint iconCount = ShellIcons.ExtractIconEx(pFileName, -1, null, null, 1);
			IntPtr[] hLarge = new IntPtr[1] { IntPtr.Zero };
			IntPtr[] hSmall = new IntPtr[1] { IntPtr.Zero };
			
			// One icon per call reuses the same one-element arrays; a call returning 0 skips that
			// index, so list positions can differ from icon indices in the file.
			for (int i = 0; i < iconCount; i++)
			{
				if (ShellIcons.ExtractIconEx(pFileName, i, hLarge, hSmall, 1) > 0)
				{
					if (pSmallIcons)
					{
						images.Images.Add(Icon.FromHandle(hSmall[0]));
					}
					else
					{
						images.Images.Add(Icon.FromHandle(hLarge[0]));
					}
					// The image list keeps its own copy, so both extracted handles are destroyed.
					DestroyIcon(hLarge[0]);
					DestroyIcon(hSmall[0]);
				}
			}
			return images;
		}
	}//ShellIcons

}// end namespace ( ShellControls )
