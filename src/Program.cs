/*
 * Starts the WinForms message loop on the main window; CreateMainForm builds the colour table
 * before the form exists, and tests call it too so the table is refilled.
 */
using System;
using System.Windows.Forms;

namespace Fractal
{
    // 程式進入點。
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
        }

        // 建立色彩表後，產生主視窗。
        public static MainForm CreateMainForm()
        {
            MathClass.Creat_colorRound_table();
            return new MainForm();
        }
    }
}
