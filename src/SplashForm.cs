using System.Threading;
using System.Windows.Forms;

namespace Exam_Center
{
    internal class SplashForm
    {
        private static SplashScreen splashForm;

        public static void ShowSplashScreen(string message)
        {
            // Make sure it’s only launched once.
            if (splashForm != null)
                return;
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
            Application.Run(splashForm);
        }

        public static void CloseForm()
        {
            // The form belongs to the splash thread, so Invoke closes it there.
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
