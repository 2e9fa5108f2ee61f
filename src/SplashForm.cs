using System.Threading;
using System.Windows.Forms;

namespace Exam_Center
{
    internal class SplashForm
    {
        private static SplashScreen splashForm;
        // Set once the splash thread has shown the form, so CloseForm can reach it.
        private static readonly ManualResetEvent shown = new ManualResetEvent(false);

        public static void ShowSplashScreen(string message)
        {
            // Make sure it’s only launched once.
            if (splashForm != null)
                return;
            shown.Reset();
            // Background, so the splash thread never keeps the process alive. Windows Forms needs
            // STA.
            Thread thread =
                new Thread(() => ShowForm(message)) {IsBackground = true};

            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private static void ShowForm(string message)
        {
            splashForm = new SplashScreen(message);
            splashForm.Load += (s, e) => shown.Set();
            Application.Run(splashForm);
        }

        public static void CloseForm()
        {
            // The form belongs to the splash thread, so Invoke closes it there once it is shown.
            shown.WaitOne();
            splashForm.Invoke(new CloseDelegate(CloseFormInternal));
        }

        private delegate void CloseDelegate();

        private static void CloseFormInternal()
        {
            splashForm.Close();
            // Cleared so a later ShowSplashScreen call can launch again.
            splashForm = null;
        }
    }
}
