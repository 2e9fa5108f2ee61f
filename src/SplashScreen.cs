using System.Windows.Forms;

namespace Exam_Center
{
    /// <summary>
    /// Borderless window showing one message while content loads; SplashForm runs it on its own
    /// thread.
    /// </summary>
    public partial class SplashScreen : Form
    {
        public SplashScreen(string message)
        {
            InitializeComponent();
            lbl_message.Text = message;
        }
    }
}
