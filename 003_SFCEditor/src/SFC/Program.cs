/*
 * Starts the Windows Forms application with the main form. When the first argument is exactly
 * "/fb=ATMT", it sets openFromTelretia, reads nSteps and ntr from the second and third arguments,
 * and opens the project named by the fourth before Run. Otherwise nSteps stays 16 and ntr stays
 * 64.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
namespace SFC
{
    static class Program
    {
        public static bool openFromTelretia = false;
        public static int nSteps=16;
        public static int ntr = 64;
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            MainForm mf=new MainForm();
            if (args.Length!=0 && args[0] == "/fb=ATMT")
            {
                openFromTelretia = true;
                // The pattern matches the first run of digits, so "/fbnsteps=32" yields 32; an
                // argument without digits makes int.Parse throw.
                Regex rG = new Regex("\\d\\d*");
                //В args прилетает строка со значениями в таком формате:
                //"/fb=ATMT /fbnsteps=%nsteps% /fbtimeRange=%tr% ...
                Program.nSteps=int.Parse(rG.Match(args[1]).ToString());
                Program.ntr = int.Parse(rG.Match(args[2]).ToString());
                string prName=args[3].ToString();
                mf.OpenProject(prName);
            }
            Application.Run(mf);        
        }
    }
}
