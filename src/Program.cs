using System;
using System.Windows.Forms;

namespace GetRanges
{
    static class Program
    {
        /// <summary>
        /// The entry point: runs the GetRanges window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new GetRanges());
        }
    }
}
