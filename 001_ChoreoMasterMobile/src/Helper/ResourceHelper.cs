using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ChoreoMasterMobile.Helper
{
	/// <summary>
	/// Reads images that are built into the program as WPF resources, by their path such as
	/// "UI/Resources/close.png".
	/// </summary>
	public static class ResourceHelper
	{
		public static BitmapImage LoadBitmapFromResource(string path, Assembly assembly = null)
		{
			return new BitmapImage(GetResourceUri(path, assembly));
		}

		/// <summary>
		/// The file of the resource, e.g. for the PDF export.
		/// </summary>
		public static Stream LoadStreamFromResource(string path, Assembly assembly = null)
		{
			return Application.GetResourceStream(GetResourceUri(path, assembly)).Stream;
		}

		private static Uri GetResourceUri(string path, Assembly assembly)
		{
			var assemblyName = (assembly ?? Assembly.GetEntryAssembly()).GetName().Name;
			return new Uri($"pack://application:,,,/{assemblyName};component/{path.Replace('\\', '/').TrimStart('/')}");
		}
	}
}
