/*
 * Moves the first standard dialog box on the current UI thread so it is centred over an owner
 * form. The constructor queues findDialog with BeginInvoke, so it runs only when the thread pumps
 * messages again, such as inside a modal dialog's loop. findDialog checks the thread's windows
 * through checkWindow and queues itself again while none is found, and Dispose stops any queued
 * attempt.
 */
using System;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Exam_Center
{
    class CenterWinDialog : IDisposable
    {
        private int mTries;
        private Form mOwner;

        public CenterWinDialog(Form owner)
        {
            mOwner = owner;
            if (owner.WindowState != FormWindowState.Minimized) 
                owner.BeginInvoke(new MethodInvoker(findDialog));
        }
        private void findDialog()
        {
            // Dispose sets mTries to -1, so a call still queued does nothing after disposal.
            if (mTries < 0) 
                return;

            EnumThreadWndProc callback = new EnumThreadWndProc(checkWindow);
            // EnumThreadWindows returns true only when checkWindow never stopped it, meaning no
            // dialog was found; mTries then counts attempts, allowing 10 calls in all.
            if (EnumThreadWindows(GetCurrentThreadId(), callback, IntPtr.Zero))
            {
                if (++mTries < 10)
                    mOwner.BeginInvoke(new MethodInvoker(findDialog));
            }
        }
        private bool checkWindow(IntPtr hWnd, IntPtr lp)
        {
            StringBuilder sb = new StringBuilder(260);
            GetClassName(hWnd, sb, sb.Capacity);
            // #32770 is the Win32 class name of system dialog boxes; any other window is skipped
            // by returning true, which keeps the enumeration going.
            if (sb.ToString() != "#32770")
                return true;
            Rectangle frmRect = new Rectangle(mOwner.Location, mOwner.Size);
            RECT dlgRect;
            GetWindowRect(hWnd, out dlgRect);
            // Centres on the form's screen rectangle: an 800x600 form at (100,100) with a 300x200
            // dialog gives (350,300).
            MoveWindow(hWnd, 
                frmRect.Left + (frmRect.Width - dlgRect.Right + dlgRect.Left) / 2,
                frmRect.Top + (frmRect.Height - dlgRect.Bottom + dlgRect.Top) / 2,
                dlgRect.Right - dlgRect.Left, dlgRect.Bottom - dlgRect.Top, true);
            return false;
        }
        public void Dispose()
        {
            mTries = -1;
        }

        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(int tid, EnumThreadWndProc callback, IntPtr lp);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
        [DllImport("user32.dll")]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder buffer, int buflen);
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rc);
        [DllImport("user32.dll")]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int w, int h, bool repaint);
        private delegate bool EnumThreadWndProc(IntPtr hWnd, IntPtr lp);
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
