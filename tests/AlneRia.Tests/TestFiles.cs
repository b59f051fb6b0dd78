using System;
using System.IO;

namespace AlneRia.Tests
{
	static class TestFiles
	{
		/// The checkout's root folder: the first folder above the test assembly that holds AlneRia.sln.
		public static string Root
		{
			get
			{
				DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory);
				while (!File.Exists(Path.Combine(folder.FullName, "AlneRia.sln")))
				{
					// Past the drive root, Parent is null, so a missing AlneRia.sln ends in a
					// NullReferenceException.
					folder = folder.Parent;
				}
				return folder.FullName;
			}
		}
	}
}
