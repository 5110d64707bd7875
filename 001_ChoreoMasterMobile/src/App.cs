using System;
using System.Windows;

namespace ChoreoMasterMobile
{
    public class App : Application
    {
        [STAThread]
        public static void Main(string[] args)
        {
            new App().Run();
        }
    }
}
