/*
 * Starts the Windows Forms application on an STA thread and runs the main form until it closes.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using inicls;

namespace dravalio.schoolmaster.hf_suhang_plan
{
    static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Uses the parameterless constructor, because only that one calls InitializeComponent
            // to build the controls.
            Application.Run(new Form1());
        }
    }
}
