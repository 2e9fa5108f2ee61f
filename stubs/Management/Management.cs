// Stand-in for WMI (System.Management) on systems without Windows, with only what
// Utility.KillProcessAndChildren calls. The one query it answers, the processes whose parent is a
// given process, is answered from the running processes' real parent ids in /proc/<pid>/stat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// Runs "Select * From Win32_Process Where ParentProcessID=N": one object for each
        /// running process whose parent is N.
        /// </summary>
        public List<ManagementObject> Get()
        {
            Match match = Regex.Match(query, @"^Select \* From Win32_Process Where ParentProcessID=(\d+)$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new NotSupportedException("Query not supported: " + query);
            string parent = match.Groups[1].Value;
            var children = new List<ManagementObject>();
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(folder), out pid))
                    continue;
                string stat;
                try
                {
                    stat = File.ReadAllText(Path.Combine(folder, "stat"));
                }
                catch (IOException)
                {
                    continue; // The process has already exited.
                }
                // "pid (name) state ppid ...": the name may hold spaces and brackets.
                string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                if (fields[1] == parent)
                    children.Add(new ManagementObject(pid));
            }
            return children;
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        readonly int processId;

        internal ManagementObject(int processId)
        {
            this.processId = processId;
        }

        public object this[string propertyName]
        {
            get
            {
                if (!string.Equals(propertyName, "ProcessID", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("Property not supported: " + propertyName);
                return processId;
            }
        }
    }
}
