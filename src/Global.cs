/*
 * Holds process-wide state in static members: fixed file names for the Excel and Word workflows,
 * registry and preference key names, login and session values, the server address, three table
 * names each for Excel and Word, and the Excel formatting operation names. Setters write plain
 * static fields with no locking, so every form and thread shares one copy. Defaults such as the
 * Guest user, ID -1 and Normal difficulty stay until something assigns them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;

namespace Exam_Center
{
    internal static class Global
    {
        // Application Type
        public const int EXCEL = 52535, WORD = 2415;

        // Application Path
        public static readonly string EXECDIR = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Both question-paper constants hold the same file name, so either one refers to the same
        /// document.
        /// </summary>
        public const string
            EXCEL_EVALUATIONSHEET = "modelPaper.xlsm",
            WORD_EVALUATIONDOC = "modelPaper.docm",
            EXCEL_ANSWERPAPER = "sheet.xlsx",
            WORD_ANSWERPAPER = "sheet.docx",
            EXCEL_QUESTIONPAPER = "question.docx",
            WORD_QUESTIONPAPER = "question.docx",
            EXCEL_TEMPLATE = "model.xlsm",
            WORD_TEMPLATE = "model.docm";

        /// <summary>
        /// Lists seven file names. EXCEL_QUESTIONPAPER is not added separately, but its value
        /// equals WORD_QUESTIONPAPER, so the question document still appears once.
        /// </summary>
        public static List<string> finalCleanUpList = new List<string>
        {
            // Data
            WORD_TEMPLATE,
            EXCEL_TEMPLATE,
            WORD_EVALUATIONDOC,
            EXCEL_EVALUATIONSHEET,
            WORD_QUESTIONPAPER,
            WORD_ANSWERPAPER,
            EXCEL_ANSWERPAPER
        };

        // Application selected
        public static string SelectedApp
        {
            get { return _applicationSelected; }
            set { _applicationSelected = value; }
        }

        private static string _applicationSelected = "";
        /// <summary>
        /// Backs IsUser and starts false.
        /// </summary>
        private static bool loggedIn = false;

        // StartUp Keys
        public const string KEYNAME = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        /// <summary>
        /// A mutable static flag, unlike the constants around it.
        /// </summary>
        public static bool isUpdating = false;
        public const string CREDS_KEY = "examCenter_creds";
        public const string PREFS_KEY = "examCenter_settings";
        public const string DEBUGFILE = "Debug.log";

        // Login values
        public static bool IsUser
        {
            set { loggedIn = value; }
            get { return loggedIn; }
        }

        private static string username = "Guest";

        public static string Username
        {
            get { return username; }
            set { username = value; }
        }

        private static int userID = -1;

        public static int UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        /// <summary>
        /// Exposed only through the getter-only pepper property, so the value is fixed for the life
        /// of the process.
        /// </summary>
        private static readonly string hashed =
            "<PEPPER_PLACEHOLDER>";

        public static string pepper
        {
            get { return hashed; }
        }

        // server details
        private static readonly string SERVERNAME = "https://examserver.example/";

        public static string ServerName
        {
            get { return SERVERNAME; }
        }

        // Database table names
        private static readonly string[] excelTableName = {"normalexcel", "intermediateexcel","hardexcel"},
            wordTableName = {"normalword", "intermediateword", "hardword"};

        /// <summary>
        /// Returns the array instance itself. Readonly fixes only the reference, so a caller that
        /// writes an element changes it for every reader.
        /// </summary>
        public static string[] ExcelTableName
        {
            get { return excelTableName; }
        }

        public static string[] WordTableName
        {
            get { return wordTableName; }
        }

        // Paper Difficulty
        public static string PaperDifficulty
        {
            get { return paperDifficulty; }
            set { paperDifficulty = value; }
        }

        /// <summary>
        /// Stays Normal until assigned through PaperDifficulty.
        /// </summary>
        private static string paperDifficulty = "Normal";

        // excel operations table
        private static readonly string[] excelOperations =
        {
            "bold", "underline", "italic", "strikethrough", "d_strikethrough", "d_underline", "backcolor",
            "forecolor", "fontsize", "fontfamily", "valign", "halign", "dataformat", "borderstyle",
            "borderwidth", "subscript", "superscript", "wrap", "textdirection", "merge"
        };

        /// <summary>
        /// Shares the same array instance in the same way and lists twenty operation names.
        /// </summary>
        public static string[] ExcelOperations
        {
            get { return excelOperations; }
        }

        // Question ID
        public static int QuestionID { get; set; } = -1;

        // guid
        public static string Guid { get; set; } = "";

        // session token
        public static string Session { get; set; } = "";

        /// <summary>
        /// Has no initializer, so it reads as null until something assigns it.
        /// </summary>
        public static List<SpecPapers> Specials { get; set; }

        /// <summary>
        /// Also starts null until assigned.
        /// </summary>
        public static PrivateFontCollection Pfc { get; set; }

        /// <summary>
        /// Exit codes are Error's codes under this name.
        /// </summary>
        public class ExitCode : Error
        {
        }
    }
}
