/*
 * Entry point: turns on visual styles and non-compatible text rendering, then runs Form1's message
 * loop on this STA thread until that form closes.
 */
namespace IxlaDex
{
    static class Program
    {
        [System.STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new Form1());
        }
    }
}
