// Stand-in for the Windows shell's native entry points, CoCreateInstance (ole32.dll), SHGetFileInfo
// and ExtractIconEx (shell32.dll) and DestroyIcon (user32.dll): shell.c exports them and calls these
// methods. Under Mono an icon handle is a libgdiplus image handle, made by Bitmap.GetHicon.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Shell;

namespace ShellStub
{
	static class Native
	{
		const int SHGFI_SMALLICON = 0x1;

		/// <summary>
		/// The shell object's IUnknown for ShellClass's CLSID; zero for any other class.
		/// </summary>
		static IntPtr CoCreateInstance(Guid clsid)
		{
			return clsid == typeof(ShellClass).GUID ? Marshal.GetIUnknownForObject(new ShellDispatch()) : IntPtr.Zero;
		}

		/// <summary>
		/// A blank placeholder icon, 16x16 with SHGFI_SMALLICON and 32x32 without, as the shell's
		/// icon art is not here; zero for a path that doesn't exist.
		/// </summary>
		static IntPtr SHGetFileInfo(string path, int flags)
		{
			if(!File.Exists(path) && !Directory.Exists(path))
			{
				return IntPtr.Zero;
			}
			int size = (flags & SHGFI_SMALLICON) != 0 ? 16 : 32;
			return new Bitmap(size, size).GetHicon();
		}

		/// <summary>
		/// With index -1, how many icons the file holds; else the index-th icon, 32x32 into
		/// large[0] and 16x16 into small[0] where they are given, returning 1, or 0 where there is
		/// no such icon.
		/// </summary>
		static int ExtractIconEx(string file, int index, IntPtr large, IntPtr small)
		{
			try
			{
				using(IconFile icons = new IconFile(file))
				{
					if(index == -1)
					{
						return icons.Count;
					}
					if(index < 0 || index >= icons.Count)
					{
						return 0;
					}
					List<KeyValuePair<byte[], byte[]>> images = icons.Images(index);
					if(large != IntPtr.Zero)
					{
						Marshal.WriteIntPtr(large, IconFile.Picture(images, 32).GetHicon());
					}
					if(small != IntPtr.Zero)
					{
						Marshal.WriteIntPtr(small, IconFile.Picture(images, 16).GetHicon());
					}
					return 1;
				}
			}
			catch(Exception)
			{
				return 0;
			}
		}

		[DllImport("gdiplus")]
		static extern int GdipDisposeImage(IntPtr image);

		/// <summary>
		/// Frees an icon handle made by SHGetFileInfo or ExtractIconEx; false for one that isn't.
		/// </summary>
		static bool DestroyIcon(IntPtr icon)
		{
			return GdipDisposeImage(icon) == 0;
		}
	}

	/// <summary>
	/// The icons of an .ico file (one), or of a PE file (.exe, .dll …: one per RT_GROUP_ICON
	/// resource, in the resource directory's order). Any other file holds none.
	/// </summary>
	class IconFile : IDisposable
	{
		const int RT_ICON = 3;
		const int RT_GROUP_ICON = 14;

		readonly BinaryReader reader;
		readonly bool ico;
		long root;      // file offset of the resource directory
		long rvaToFile; // what to add to an RVA of the resource section to get its file offset
		readonly List<int[]> groups = new List<int[]>();

		public IconFile(string file)
		{
			reader = new BinaryReader(File.OpenRead(file));
			int magic = reader.ReadInt32();
			ico = magic == 0x10000;
			if((magic & 0xFFFF) == 0x5A4D) // "MZ"
			{
				ReadResourceDirectory();
			}
		}

		public int Count
		{
			get { return ico ? 1 : groups.Count; }
		}

		void ReadResourceDirectory()
		{
			reader.BaseStream.Position = 0x3C;
			long pe = reader.ReadInt32();
			reader.BaseStream.Position = pe + 6;
			int sections = reader.ReadUInt16();
			reader.BaseStream.Position = pe + 20;
			int optionalSize = reader.ReadUInt16();
			reader.BaseStream.Position = pe + 24;
			bool pe32Plus = reader.ReadUInt16() == 0x20B;
			reader.BaseStream.Position = pe + 24 + (pe32Plus ? 112 : 96) + 2 * 8;
			long rva = reader.ReadUInt32();
			for(int i = 0; i < sections && rva != 0; i++)
			{
				reader.BaseStream.Position = pe + 24 + optionalSize + 40 * i + 8;
				long virtualSize = reader.ReadUInt32(), virtualAddress = reader.ReadUInt32();
				reader.BaseStream.Position += 4;
				long rawData = reader.ReadUInt32();
				if(rva >= virtualAddress && rva < virtualAddress + virtualSize)
				{
					rvaToFile = rawData - virtualAddress;
					root = rva + rvaToFile;
					int[] groupType = Entries(0).Find(e => e[0] == RT_GROUP_ICON);
					if(groupType != null)
					{
						groups.AddRange(Entries(groupType[1]));
					}
				}
			}
		}

		/// <summary>
		/// The entries of the resource directory at an offset from the root: each its id (or
		/// name) and its target, a data entry or, with the high bit set, a subdirectory.
		/// </summary>
		List<int[]> Entries(int directory)
		{
			reader.BaseStream.Position = root + (directory & 0x7FFFFFFF) + 12;
			int count = reader.ReadUInt16() + reader.ReadUInt16();
			List<int[]> entries = new List<int[]>();
			for(int i = 0; i < count; i++)
			{
				entries.Add(new int[] { reader.ReadInt32(), reader.ReadInt32() });
			}
			return entries;
		}

		/// <summary>
		/// The data of a resource entry's target, taking the first language of a subdirectory.
		/// </summary>
		byte[] Data(int target)
		{
			while(target < 0)
			{
				target = Entries(target)[0][1];
			}
			reader.BaseStream.Position = root + target;
			long rva = reader.ReadUInt32();
			int size = reader.ReadInt32();
			return ReadAt(rva + rvaToFile, size);
		}

		byte[] ReadAt(long offset, int size)
		{
			reader.BaseStream.Position = offset;
			return reader.ReadBytes(size);
		}

		/// <summary>
		/// The images of the index-th icon: each the first 8 bytes of its directory entry (width,
		/// height, colours, reserved, planes, bit count) and its data.
		/// </summary>
		public List<KeyValuePair<byte[], byte[]>> Images(int index)
		{
			List<KeyValuePair<byte[], byte[]>> images = new List<KeyValuePair<byte[], byte[]>>();
			BinaryReader directory = ico ? reader : new BinaryReader(new MemoryStream(Data(groups[index][1])));
			List<int[]> icons = ico ? null : Entries(Entries(0).Find(e => e[0] == RT_ICON)[1]);
			directory.BaseStream.Position = 4;
			int count = directory.ReadUInt16();
			for(int i = 0; i < count; i++)
			{
				directory.BaseStream.Position = 6 + i * (ico ? 16 : 14);
				byte[] header = directory.ReadBytes(8);
				int size = directory.ReadInt32();
				if(ico)
				{
					images.Add(new KeyValuePair<byte[], byte[]>(header, ReadAt(directory.ReadUInt32(), size)));
				}
				else
				{
					int id = directory.ReadUInt16();
					images.Add(new KeyValuePair<byte[], byte[]>(header, Data(icons.Find(e => e[0] == id)[1])));
				}
			}
			return images;
		}

		/// <summary>
		/// The icon's picture at size x size, from its closest image. PNG-compressed images are
		/// passed over while there are others.
		/// </summary>
		public static Bitmap Picture(List<KeyValuePair<byte[], byte[]>> images, int size)
		{
			List<KeyValuePair<byte[], byte[]>> bitmaps = images.FindAll(i => i.Value[0] != 0x89 || i.Value[1] != 'P');
			if(bitmaps.Count == 0)
			{
				return new Bitmap(Image.FromStream(new MemoryStream(images[0].Value)), size, size);
			}
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(0x10000);
			writer.Write((short)bitmaps.Count);
			int offset = 6 + 16 * bitmaps.Count;
			foreach(KeyValuePair<byte[], byte[]> image in bitmaps)
			{
				writer.Write(image.Key);
				writer.Write(image.Value.Length);
				writer.Write(offset);
				offset += image.Value.Length;
			}
			foreach(KeyValuePair<byte[], byte[]> image in bitmaps)
			{
				writer.Write(image.Value);
			}
			stream.Position = 0;
			using(Icon icon = new Icon(stream, size, size))
			{
				return new Bitmap(icon.ToBitmap(), size, size);
			}
		}

		public void Dispose()
		{
			reader.Close();
		}
	}
}
