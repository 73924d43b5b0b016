using System;
using System.Windows.Forms;

namespace DirectoryAnalyzer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Holding Ctrl as the program starts lists only the files directly in the folder, the
            // same rule as in the Browse handler.
            Application.Run(new DirectoryAnalyzerForm(args, Control.ModifierKeys == Keys.Control));
        }
    }
}
