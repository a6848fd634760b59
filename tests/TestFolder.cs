using System;
using System.IO;
using Xunit;

// The controls share one display and are driven one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NIconView.Tests
{
	/// <summary>
	/// A folder made for a test: the folder "zeta", the text file "alpha.txt" and "icons.dll",
	/// a PE file that holds three icon groups (red, green with a PNG image beside its bitmaps, and
	/// blue with a PNG image alone).
	/// </summary>
	public class TestFolder : IDisposable
	{
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "niconview-" + Guid.NewGuid().ToString("N"));

		public TestFolder()
		{
			Directory.CreateDirectory(System.IO.Path.Combine(Path, "zeta"));
			File.WriteAllText(System.IO.Path.Combine(Path, "alpha.txt"), "hello");
			File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "icons.dll"), System.IO.Path.Combine(Path, "icons.dll"));
		}

		public void Dispose()
		{
			Directory.Delete(Path, true);
		}
	}
}
