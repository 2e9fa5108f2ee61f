/*
 * Reports whether the machine has an internet connection by calling the wininet
 * InternetGetConnectedState function and discarding the returned description flags.
 */
using System.Runtime.InteropServices;

namespace Exam_Center
{
    public class InternetAvailability
    {
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int description, int reservedValue);

        public static bool IsInternetAvailable()
        {
            int d;
            return InternetGetConnectedState(out d, 0);
        }
    }
}
