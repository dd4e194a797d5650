using System;
using System.Windows.Forms;

namespace PharmacyTermDictionary
{
    static class Program
    {
        /// <summary>
        /// Điểm chính đi vào ứng dụng.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DictMainBoundary());
        }
    }
}
