/*
 * Parses command-line options for a Word or Excel exam, checks that all three document paths
 * exist, optionally kills running Word and Excel processes, and then runs the TakeExam form until
 * it closes. Every failure before the form starts is logged and returns exit code 1, while
 * reaching the form returns 0. The shared async logger is disposed both at the end of Main and on
 * process exit so queued entries are written.
 */
using NDesk.Options;
using Serilog;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Exam_Center
{
    internal static class Program
    {
        /// <summary>
        /// Log writes go through a background queue, so entries reach logs/myapp.log (relative to
        /// the working directory) only once this logger is disposed, which happens when the process
        /// exits.
        /// </summary>
        public static readonly ILogger _logger = new LoggerConfiguration()
            .MinimumLevel.Verbose()
            .WriteTo.Async((a) => a.File("logs/myapp.log"))
            .CreateLogger();

        [STAThread]
        private static int Main(string[] args)
        {
            // Registered first so the async logger is still disposed, and its queue written out,
            // when Main returns early on one of the validation failures below.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => (_logger as IDisposable)?.Dispose();
            bool showHelp = false;
            bool safeMode = false;
            string questionPaper = null;
            string answerPaper = null;
            string template = null;
            // Minutes; multiplied by 60 when the form is created, so the default gives 600
            // seconds.
            int timer = 10;
            // A value of -1 means no recognised application type and makes the mandatory-argument
            // check fail.
            int appType = -1;

            _logger.Information("Starting application");
            // The appType handler compares case-insensitively, so "Word" or "EXCEL" map to
            // Global.WORD or Global.EXCEL and anything else leaves -1. The timer handler expects
            // an integer, and a value like "ten" makes Parse throw OptionException. Flag options
            // without '=' receive a non-null value when present, which sets the booleans.
            var p = new OptionSet() {
                {"x|appType=", "word | excel", (v) => appType = v.ToUpper().Equals("WORD") ? Global.WORD : v.ToUpper().Equals("EXCEL") ? Global.EXCEL : -1},
                {"q|question=", "Absolute path to question paper. Wrap the entire location in double quotes to avoid pitfalls", (v) => questionPaper = v},
                {"a|answer=", "Absolute path to answer paper. Wrap the entire location in double quotes to avoid pitfalls", (v) => answerPaper = v},
                {"m|modal=", "Absolute path to template. Wrap the entire location in double quotes to avoid pitfalls", (v) => template= v},
                {"t|timer=", "Time in minutes for the exam to be conducted.", (int v) => timer = v},
                {"s|safemode", "Enable safe mode. This will terminate all existing word and excel application", (v) => safeMode = v != null },
                {"h|help", "show this message and exit", (v) => showHelp = v != null }
            };

            _logger.Information("Parsing arguments");

            try
            {
                p.Parse(args);
            }
            catch (OptionException e)
            {
                _logger.Error($"Error in parsing arguments. : {e}");
                _logger.Error("Try `dorrevia --help' for more information");
                return 1;
            }

            // Help is checked before the mandatory arguments, so --help alone prints usage, but it
            // still exits with code 1.
            if (showHelp)
            {
                Console.WriteLine(@"
                --x                | --appType={word|excel}       ----- Specifies the type of application test. Word is for Microsoft Word, Excel is for Microsoft Excel. Both of them must be installed on remote system.
                --q={Path_to_File} | --question={Path_to_File} ----- Absolute path to question paper.
                --a={Path_to_File} | --answer={Path_to_File}   ----- Absolute path to answer paper.
                --m={Path_to_File} | --modal={Path_to_File}    ----- Absolute path to template. 
                --t=10             | --timer=10                ----- Time in minutes for the exam to be conducted.
                --s                | --safemode                ----- Enable safe mode. This will terminate all existing word and excel application
                --h                | --help                    ----- Show this message and exit");
                return 1;
            }

            if (String.IsNullOrEmpty(questionPaper) ||
                String.IsNullOrEmpty(answerPaper) ||
                String.IsNullOrEmpty(template) ||
                appType == -1)
            {
                _logger.Error("Mandatory arguments were not passed. Pass all of the arguments");
                // Logs the raw arguments to show what was actually received.
                _logger.Error(String.Join(",",args));
                return 1;
            }

            // Only existence is checked, and a relative path is resolved against the working
            // directory.
            if (!File.Exists(questionPaper))
            {
                _logger.Error("Question paper given is invalid. Check the path provided. If path contains spaces, pass it in double quotes");
                return 1;
            }

            if (!File.Exists(answerPaper))
            {
                _logger.Error("Answer paper given is invalid. Check the path provided. If path contains spaces, pass it in double quotes");
                return 1;
            }

            if (!File.Exists(template))
            {
                _logger.Error("Template document given is invalid. Check the path provided. If path contains spaces, pass it in double quotes");
                return 1;
            }

            _logger.Information("Validation complete");

            // Safe mode kills every process named winword or excel, along with their child
            // processes, before the exam form starts.
            if (safeMode)
            {
                var wdProces = Process.GetProcessesByName("winword");
                foreach (var proc in wdProces)
                {
                    Utility.KillProcessAndChildren(proc.Id);
                }
                var exProces = Process.GetProcessesByName("excel");
                foreach (var proc in exProces)
                {
                    Utility.KillProcessAndChildren(proc.Id);
                }
            }

            // These settings must be applied before the first form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            _logger.Information("Starting exam");

            try
            {
                // The timer is passed in seconds, so --timer=45 becomes 2700.
                var examForm = new TakeExam(appType, template, answerPaper, questionPaper, timer * 60);
                examForm.Visible = true;
                examForm.Show();
                examForm.Activate();
                // Application.Run blocks until the form closes.
                Application.Run(examForm);
            }
            catch (Exception e)
            {
                // Exceptions from the form are only logged, and Main still returns 0 afterwards.
                _logger.Error(e.ToString());
            }
            _logger.Information("Ending Exam");
            Log.CloseAndFlush();
            (_logger as IDisposable)?.Dispose();
            return 0;
        }
    }
}
