using System;
using System.Windows.Forms;

namespace BaggerAbmessung
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
        }
    }
}
