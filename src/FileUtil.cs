/*
 * Deletes a list of files without stopping at the first failure, and asks the Windows Restart
 * Manager which processes hold a file open. WhoIsLocking starts a session under a fresh key,
 * registers the one path, asks for the list size, fetches the list and turns each entry into a
 * running Process. Once the session has started, it is ended even when a later step throws. The
 * private structs and rstrtmgr.dll imports below serve only that call sequence.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Exam_Center
{
    static class FileUtil
    {
        /// <summary>
        /// Deletes each listed file that exists. A relative name is taken against directory, or
        /// Global.EXECDIR when directory is null. A file that can't be deleted is logged and the
        /// rest are still deleted.
        /// </summary>
        public static void filesCleanUp(List<string> files, string directory)
        {
            foreach (string file in files)
            {
                string path = Path.Combine(directory ?? Global.EXECDIR, file);
                try
                {
                    // A missing file is skipped quietly; only a failed delete, for example a
                    // locked or protected file, reaches the log.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception e)
                {
                    Program._logger.Error("Unable to delete " + path + " : " + e.Message);
                }
            }
        }

        /// <summary>
        /// Lists the processes that hold path open, as the Windows Restart Manager reports them.
        /// </summary>
        public static List<Process> WhoIsLocking(string path)
        {
            // Each call uses a new GUID as its session key, so calls made at the same time never
            // share a session.
            string key = Guid.NewGuid().ToString();
            List<Process> processes = new List<Process>();

            if (RmStartSession(out uint handle, 0, key) != 0)
                throw new Exception("Could not begin restart session. Unable to determine file locker.");

            try
            {
                uint pnProcInfoNeeded = 0, pnProcInfo = 0, lpdwRebootReasons = RmRebootReasonNone;
                string[] resources = { path };

                // Registers one file and no applications or services, so the list holds only
                // processes using that file.
                if (RmRegisterResources(handle, (uint)resources.Length, resources, 0, null, 0, null) != 0)
                    throw new Exception("Could not register resource.");

                // The first call asks how many processes there are; the second fetches them.
                int res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);
                // When no process holds the file, the first call returns 0 and an empty list is
                // returned.
                if (res == ERROR_MORE_DATA)
                {
                    RM_PROCESS_INFO[] processInfo = new RM_PROCESS_INFO[pnProcInfoNeeded];
                    // The array size is passed in so the second call knows how many entries it may
                    // fill.
                    pnProcInfo = pnProcInfoNeeded;

                    res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref lpdwRebootReasons);
                    // If more processes appear between the two calls, this call reports
                    // ERROR_MORE_DATA again and the method throws.
                    if (res != 0)
                        throw new Exception("Could not list processes locking resource.");

                    // Loops over the count written back by the second call, not the requested
                    // size.
                    for (int i = 0; i < pnProcInfo; i++)
                    {
                        try
                        {
                            processes.Add(Process.GetProcessById(processInfo[i].Process.dwProcessId));
                        }
                        catch (ArgumentException)
                        {
                            // The process has exited since the list was made.
                        }
                    }
                }
                else if (res != 0)
                    throw new Exception("Could not list processes locking resource. Failed to get size of result.");
            }
            finally
            {
                // Runs after the session started, whether the query succeeded or threw.
                RmEndSession(handle);
            }

            return processes;
        }

        /// <summary>
        /// Values of the Windows constants of the same names, used by the calls and struct sizes
        /// below.
        /// </summary>
        private const int RmRebootReasonNone = 0;
        private const int CCH_RM_MAX_APP_NAME = 255;
        private const int CCH_RM_MAX_SVC_NAME = 63;
        private const int ERROR_MORE_DATA = 234;

        [StructLayout(LayoutKind.Sequential)]
        private struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// Field order, sizes and the Unicode charset must match the native RM_PROCESS_INFO for
        /// RmGetList to fill the array correctly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;
            /// <summary>
            /// The extra character holds the string's terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
            public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
            public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            /// <summary>
            /// Marshalled as a four-byte Win32 BOOL, not a one-byte bool.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, [In] RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Auto)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);
    }
}
