using System;
using System.Windows.Forms;

namespace TeaMachine
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Blocks until the main form closes. The whole app runs inside this call.
            Application.Run(new Form1());
        }
    }
}
