/*
 * Runs Form1 as the application's main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Золотая_арифметика_1 {
    internal static class Program {
        [STAThread]
        private static void Main() {
            Application.Run(new Form1());
        }
    }
}
