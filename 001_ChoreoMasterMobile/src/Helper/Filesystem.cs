/*
 * Finds the running program's file path by trying the entry, calling, then executing assembly
 * until one gives a non-blank location, and can return its directory.
 */
using System.IO;
using System.Reflection;

namespace ChoreoMasterMobile.Helper
{
	public class Filesystem
	{
		public static string GetAssemblyFilePath()
		{
			var path = Assembly.GetEntryAssembly().Location;
			if (string.IsNullOrWhiteSpace(path))
				path = Assembly.GetCallingAssembly().Location;
			if (string.IsNullOrWhiteSpace(path))
				path = Assembly.GetExecutingAssembly().Location;
			return path;
		}

		public static string GetAssemblyDirectoryPath()
		{
			return Path.GetDirectoryName(GetAssemblyFilePath());
		}
	}
}
