/*
 * Runs the built program as a separate process, each run in a new temporary working folder, and
 * checks its exit code, printed output, log file and the windows it opens. Run is for runs that
 * end by themselves: it waits up to a minute, reads logs/myapp.log from the working folder and
 * then deletes that folder. The window tests keep their processes alive instead. They poll for
 * window titles with xdotool through WaitFor and kill whatever is still running in their finally
 * blocks. Running reads /proc, so these tests need Linux and an X display.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using NUnit.Framework;

namespace Exam_Center.Tests
{
    /// <summary>
    /// The built program, started with mono as a user starts it.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// The working folder must exist before the process starts, because Run later reads the
        /// program's log from inside it. Arguments are joined with plain spaces, so callers must
        /// quote any paths themselves.
        /// </summary>
        private static Process Start(string folder, params string[] args)
        {
            Directory.CreateDirectory(folder);
            // The runtime under the program's name, as the README starts it.
            var info = new ProcessStartInfo(Global.EXECDIR + "Exam_Center", "\"" + Global.EXECDIR + "Exam_Center.exe\" " + string.Join(" ", args))
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // Only standard output is redirected; anyone using the returned process must drain it
            // or let it be.
            return Process.Start(info);
        }

        /// <summary>
        /// Returns the exit code, everything printed to standard output and the text of the log the
        /// run wrote.
        /// </summary>
        private static (int code, string output, string log) Run(params string[] args)
        {
            string folder = Path.Combine(Path.GetTempPath(), "program-" + Guid.NewGuid());
            using (var process = Start(folder, args))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot stall
                // the child while the test waits for it.
                string output = process.StandardOutput.ReadToEnd();
                // Fails the test if the program is still running after 60 seconds.
                Assert.That(process.WaitForExit(60000), Is.True);
                // The log is read before the folder is deleted, since it lives inside that folder.
                string log = File.ReadAllText(Path.Combine(folder, "logs", "myapp.log"));
                Directory.Delete(folder, true);
                return (process.ExitCode, output, log);
            }
        }

        /// <summary>
        /// Returns one window id per output line; xdotool matches the name as a regular expression,
        /// which is why callers anchor titles with ^ and $. No match gives an empty array.
        /// </summary>
        private static string[] Windows(string name)
        {
            var xdotool = Process.Start(new ProcessStartInfo("xdotool", "search --name \"" + name + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            string output = xdotool.StandardOutput.ReadToEnd();
            xdotool.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Checks up to 300 times, 200 ms apart, for about 60 seconds in all. It checks once more
        /// after the loop, so the result is the latest state and not the last state seen inside the
        /// loop.
        /// </summary>
        private static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
                Thread.Sleep(200);
            return done();
        }

        // Ended: gone, or a zombie that its parent has not yet reaped.
        private static bool Running(int pid)
        {
            try
            {
                // The stat line reads "pid (name) state ...", and the name may itself contain ')'.
                // So the state letter is taken two characters after the last ')'; for "1234 (bash)
                // Z ..." that is 'Z'.
                string stat = File.ReadAllText("/proc/" + pid + "/stat");
                return stat[stat.LastIndexOf(')') + 2] != 'Z';
            }
            catch (IOException)
            {
                // A missing /proc entry means the process is gone.
                return false;
            }
        }

        [Test]
        public void Help_PrintsTheOptionsAndExits1()
        {
            var (code, output, _) = Run("-h");
            Assert.That(code, Is.EqualTo(1));
            Assert.That(output, Does.Contain("--appType={word|excel}").And.Contain("--timer=10").And.Contain("--safemode"));
        }

        [Test]
        public void BadArguments_LogAnErrorAndExit1()
        {
            // Real papers are made so that in each case only the argument under test is wrong.
            string[] papers = Papers.WordExam(Path.Combine(Path.GetTempPath(), "arguments-" + Guid.NewGuid()));
            string files = "-q \"" + papers[0] + "\" -a \"" + papers[1] + "\" -m \"" + papers[2] + "\"";
            // Cases in order: answer and template missing, an unknown app type, a non-numeric
            // timer, -q with no value, and a question paper that does not exist.
            var cases = new[]
            {
                ("-x word -q \"" + papers[0] + "\"", "Mandatory arguments were not passed"),
                ("-x pdf " + files, "Mandatory arguments were not passed"),
                ("-x word -t abc " + files, "Error in parsing arguments"),
                ("-x word -q", "Error in parsing arguments"),
                ("-x word -q nothing.docx -a \"" + papers[1] + "\" -m \"" + papers[2] + "\"", "Question paper given is invalid"),
            };
            foreach (var (args, error) in cases)
            {
                var (code, _, log) = Run(args);
                Assert.That(code, Is.EqualTo(1), args);
                Assert.That(log, Does.Contain("[ERR] " + error), args);
            }
            // Runs that fail on their arguments leave the given papers in place.
            Assert.That(papers.All(File.Exists), Is.True);
        }

        [Test]
        public void SecondInstance_WarnsAndOpensNoExam()
        {
            string first = Path.Combine(Path.GetTempPath(), "first-" + Guid.NewGuid());
            string second = Path.Combine(Path.GetTempPath(), "second-" + Guid.NewGuid());
            // Every run here passes -s as well.
            string Args(string[] p) => "-x word -s -q \"" + p[0] + "\" -a \"" + p[1] + "\" -m \"" + p[2] + "\"";
            string[] secondPapers = Papers.WordExam(second);
            Process running = null, another = null;
            try
            {
                // Safe mode finds no Word or Excel running here and the exam opens.
                running = Start(first, Args(Papers.WordExam(first)));
                Assert.That(WaitFor(() => Windows("^Vallelio Office Test$").Length == 1), Is.True, "the exam opens");

                another = Start(second, Args(secondPapers));
                Assert.That(WaitFor(() => Windows("^Only one test is allowed$").Length == 1), Is.True, "the warning");
                // Gives the second instance time to open an exam window if it were going to,
                // before checking that there is still only one.
                Thread.Sleep(1000);
                Assert.That(Windows("^Vallelio Office Test$").Length, Is.EqualTo(1));
                // The refused instance leaves its own papers in place.
                Assert.That(secondPapers.All(File.Exists), Is.True);
            }
            finally
            {
                foreach (var process in new[] { running, another }.Where(p => p != null && !p.HasExited))
                    process.Kill();
            }
        }

        [Test]
        public void SafeMode_EndsWordAndExcelWithTheirChildrenAndOpensTheExam()
        {
            string folder = Path.Combine(Path.GetTempPath(), "safe-" + Guid.NewGuid());
            string[] papers = Papers.WordExam(folder);
            var pids = new List<int>();
            Process exam = null;
            try
            {
                // A process named winword and one named excel, each with a child process.
                foreach (string name in new[] { "winword", "excel" })
                {
                    string copy = Path.Combine(folder, name);
                    // A copy of bash under the given name makes the process show up with that
                    // name.
                    File.Copy("/bin/bash", copy);
                    // The shell starts a sleeping child, prints the child's pid and waits for it,
                    // so each named process stays alive with one child.
                    var office = Process.Start(new ProcessStartInfo(copy, "-c \"sleep 300 & echo $!; wait\"")
                        { UseShellExecute = false, RedirectStandardOutput = true });
                    pids.Add(office.Id);
                    pids.Add(int.Parse(office.StandardOutput.ReadLine()));
                }

                exam = Start(folder, "-x word -s -q \"" + papers[0] + "\" -a \"" + papers[1] + "\" -m \"" + papers[2] + "\"");
                Assert.That(WaitFor(() => Windows("^Vallelio Office Test$").Length == 1), Is.True, "the exam opens");
                // All four pids, two parents and two children, must have ended by the time the
                // exam window is open.
                Assert.That(pids.Where(Running), Is.Empty);
            }
            finally
            {
                foreach (int pid in pids.Where(Running))
                    Process.GetProcessById(pid).Kill();
                if (exam != null && !exam.HasExited)
                    exam.Kill();
            }
        }
    }
}
