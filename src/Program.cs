/*
 * Runs the HomeInfo main window, handing it the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace LANRONOR
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new HomeInfo(args));
        }
    }
}
