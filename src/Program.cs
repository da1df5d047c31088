/*
 * Starts the WinForms app and runs CSRSimForm with the first command-line argument, or null when
 * none is given.
 */
using System;
using System.Windows.Forms;

namespace ZALVETIA.Rescue
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CSRSimForm(args.Length > 0 ? args[0] : null));
        }
    }
}
