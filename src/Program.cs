using System;
using System.Windows.Forms;

namespace ZalbeRel
{
    static class Program
    {
        /// <summary>
        /// The loop ends when the main window is disposed. Under Mono, Application.Exit disposes the
        /// main window before it posts its quit message, which is then lost, so the loop does not end
        /// on that message.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm mainForm = new MainForm();
            ApplicationContext context = new ApplicationContext();
            mainForm.Disposed += (sender, e) => context.ExitThread();
            mainForm.Show();
            Application.Run(context);
        }
    }
}
