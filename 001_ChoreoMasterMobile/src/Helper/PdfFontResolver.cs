using System;
using System.IO;
using PdfSharp.Fonts;

namespace ChoreoMasterMobile.Helper
{
	/// <summary>
	/// Gives PDFsharp the fonts of the PDF export from the Windows fonts folder: Verdana in its four
	/// styles and Consolas. Other families are drawn in Verdana.
	/// </summary>
	public class PdfFontResolver : IFontResolver
	{
		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			var file = string.Equals(familyName, "Consolas", StringComparison.OrdinalIgnoreCase) ? "consola" : "verdana";
			var style = isBold ? (isItalic ? "z" : "b") : (isItalic ? "i" : string.Empty);
			return new FontResolverInfo(file + style);
		}

		public byte[] GetFont(string faceName)
			=> File.ReadAllBytes(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), faceName + ".ttf"));
	}
}
