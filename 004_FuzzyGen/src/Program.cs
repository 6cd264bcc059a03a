using System;
using System.Windows.Forms;

namespace FuzzyGen
{
    static class Program
    {
        /// <summary>
        /// MainForm reads the arguments itself: [/fb=FLCU [/mmf=name] [/s]] [project.xml]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }
    }
}
