/*
 * Holds the texts shown to the user for login, connection and logout problems, and shows one of
 * them with displayMessage.
 */
using System.Windows.Forms;

namespace Exam_Center
{
    /// <summary>
    /// Some names match Error codes, such as SERVERDOWN, DOWNLOADFAILED, INTERNETDISCONNECTED and
    /// UNKNOWN, but these are strings, not integers, and this class holds no mapping between the
    /// two.
    /// </summary>
    class Warning
    {
        public const string CURRENTLY_LOGGED_IN = "You are already logged in ";
        public const string LOGGED_AT_ANOTHER_LOCATION = "You are already logged in through another system. Please logout out from that system or wait for 30 minutes to try again or contact administrator support.";
        public const string INCORRECT_CREDS = "Either email or password entered is incorrect. Please type correctly and try again.";
        public const string SERVERDOWN = "Our servers are currently down, try again after few minutes";
        public const string DOWNLOADFAILED = "Download Failed";
        public const string INTERNETDISCONNECTED = "You are not connected to internet. We can't operate in a offline Mode.";
        public const string DATABASE_MAINTAINENCE = "Database is currently going under a maintainence. Please try again after some time";
        public const string USERNAME_BLANK = "Invalid Username. Enter a valid email Address";
        public const string PASSWORD_BLANK = "Invalid password. Enter a valid password";
        public const string AUTHENTICATING = "Authenticating...";
        public const string NORECORD = "This email address doesn't exist in our database record. Register with us";
        public const string BRUTE = "Password is incorrect. Please try a correct password. Click on 'Forget Password' button to recover your password.";
        public const string UNKNOWN = "Unknown Error Occured. Try again after some time. Possible reasons: (a) You are entering invalid email or password. (b) Your account is not created yet. Please contact support for help.";
        public const string LOGOUT = "Failed to logout properly";
        /// <summary>
        /// Shows the text in a plain MessageBox with only an OK button and no caption, blocking
        /// until the user closes it.
        /// </summary>
        public static void displayMessage(string message)
        {
            MessageBox.Show(message);
        }
    }
}
