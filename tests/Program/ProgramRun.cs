using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests.Program
{
    /// <summary>
    /// The program as its start joins it: CultureInfo.Main on a thread of its own, with its message
    /// loop running, fed input as the Win32 host gives it (posted messages to its windows).
    /// </summary>
    public sealed class ProgramRun
    {
        public const int WM_NOTIFY = 0x004E, WM_CLOSE = 0x0010, WM_COMMAND = 0x0111;
        public readonly Thread Thread;
        public Exception Failure;

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        public ProgramRun()
        {
            Thread = new Thread(() =>
            {
                try { global::CultureInfo.Units.CultureInfo.Main(); }
                catch (Exception e) { Failure = e; }
            }) { IsBackground = true };
            Thread.Start();
            Until(() => Failure != null || MainForm != null && AboutForm != null && MainForm.HandleAllocated() && MainForm.Visible, "the main form shown");
            if (Failure != null)
                throw new Exception("the program failed", Failure);
        }

        public global::Main.TMainForm MainForm { get { return global::Main.Units.Main.MainForm; } }
        public global::About.TAboutForm AboutForm { get { return global::About.Units.About.AboutForm; } }

        public static void Until(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("waited for " + what);
                Thread.Sleep(10);
            }
        }

        public void Command(Elrevia.Vcl.TMenuItem item)
        {
            PostMessage(MainForm.Handle, WM_COMMAND, (IntPtr)item.Command, IntPtr.Zero);
        }

        /// <summary>
        /// A control's notification to its parent, as the native control sends it: an NMHDR with
        /// the code, then (for a list view's column click, an NMLISTVIEW) the item and the column.
        /// </summary>
        public void Notify(Elrevia.Vcl.TWinControl parent, Elrevia.Vcl.TWinControl control, int code, int column)
        {
            IntPtr nm = Marshal.AllocHGlobal(64);
            for (int i = 0; i < 64; i += 4) Marshal.WriteInt32(nm, i, 0);
            Marshal.WriteIntPtr(nm, 0, control.Handle);
            Marshal.WriteInt32(nm, 2 * IntPtr.Size, code);
            Marshal.WriteInt32(nm, 3 * IntPtr.Size, -1);
            Marshal.WriteInt32(nm, 3 * IntPtr.Size + 4, column);
            PostMessage(parent.Handle, WM_NOTIFY, IntPtr.Zero, nm);
        }
    }

    /// <summary>The jobs share one run of the program, so they go in the order of their names.</summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
