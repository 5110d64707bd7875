using System;
using System.Windows;
using ChoreoMasterMobile.Helper;
using PdfSharp.Fonts;

namespace ChoreoMasterMobile
{
    public class App : Application
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // PDFsharp finds no font by itself; PdfCreator's fonts are created on its first use.
            GlobalFontSettings.FontResolver = new PdfFontResolver();
            new App().Run();
        }
    }
}
