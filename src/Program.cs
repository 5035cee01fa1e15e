using System;
using System.Windows.Forms;

namespace EigenbelegToolAlpha
{
    internal static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            return 0;
        }
    }
}
