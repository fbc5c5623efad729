/*
 * Runs a StoringForm as the application's main window until it closes.
 */
using System;

namespace Storing
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            // Run blocks here until the form closes; Main then returns.
            System.Windows.Forms.Application.Run(new StoringForm());
        }
    }
}
