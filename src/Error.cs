/*
 * Logs an error code with a short description through Program._logger and ends the program on
 * TERMINATE. handleError first joins any strings held in MESSAGE with commas and clears the list,
 * then appends a newline and the code's text. Codes with no case, such as SUCCESS, DEBUG and
 * ERROR, log only the joined part. Whenever it returns, it returns SUCCESS.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Exam_Center
{
    class Error
    {
        public const int DEBUG = 9082;
        public const int ERROR = 9345;
        public const int TERMINATE = -1;
        public const int SUCCESS = 0;
        public const int FILENOTFOUND = 1;
        public const int INSUFFICIENT_PRIVILEGES = 2;
        public const int CONNECTION_FAILED = 3;
        public const int SERVERDOWN = 4;
        public const int DOWNLOADFAILED = 5;
        public const int INTERNETDISCONNECTED = 6;
        public const int COMEXCEPTION = 7;
        public const int TAMPEREDPARAMETERS = 8;
        public const int INVALIDPARAMETERS = 9;
        public const int UNABLE_TO_READ_WORD_FILE = 10;
        public const int UNABLE_TO_READ_EXCEL_FILE = 11;
        public const int UNABLE_TO_CLONE_EXCEL = 12;
        public const int UNKNOWN = 13;
        public const int NULLREFERENCE = 14;

        /// <summary>
        /// Shared across all calls; each handleError call consumes and clears it.
        /// </summary>
        private static List<string> MESSAGE = new List<string>();

        public static int handleError(int errorCode)
        {
            try
            {
                // Example: with MESSAGE empty, handleError(FILENOTFOUND) logs a newline followed
                // by "1 : File not found error".
                string errMessage = String.Join(",", Error.MESSAGE.ToArray());
                Error.MESSAGE.Clear();
                switch (errorCode)
                {
                    case FILENOTFOUND:
                        errMessage += "\n" + errorCode.ToString() + " : File not found error";
                        break;
                    case INSUFFICIENT_PRIVILEGES:
                        errMessage += "\n" + errorCode.ToString() + " : Insufficient Privileges";
                        break;
                    case CONNECTION_FAILED:
                        errMessage += "\n" + errorCode.ToString() + " : Connection Failed";
                        break;
                    case SERVERDOWN:
                        errMessage += "\n" + errorCode.ToString() + " : Server is Down";
                        break;
                    case DOWNLOADFAILED:
                        errMessage += "\n" + errorCode.ToString() + " : Download failed";
                        break;
                    case INTERNETDISCONNECTED:
                        errMessage += "\n" + errorCode.ToString() + " : Internet is disconnected";
                        break;
                    case COMEXCEPTION:
                        errMessage += "\n" + errorCode.ToString() + " : COM Exception encountered";
                        break;
                    case TAMPEREDPARAMETERS:
                        errMessage += "\n" + errorCode.ToString() + " : Tampered parameters";
                        break;
                    case INVALIDPARAMETERS:
                        errMessage += "\n" + errorCode.ToString() + " : Invalid Parameters";
                        break;
                    case UNABLE_TO_READ_WORD_FILE:
                        errMessage += "\n" + errorCode.ToString() + " : Unable to read Word File";
                        break;
                    case UNABLE_TO_READ_EXCEL_FILE:
                        errMessage += "\n" + errorCode.ToString() + " : Unable to read Excel File";
                        break;
                    case UNABLE_TO_CLONE_EXCEL:
                        errMessage += "\n" + errorCode.ToString() + " : Unable to clone excel file";
                        break;
                    case UNKNOWN:
                        errMessage += "\n" + errorCode.ToString() + " : Unknown Error";
                        break;
                    case NULLREFERENCE:
                        errMessage += "\n" + errorCode.ToString() + " : Null Reference Exception";
                        break;
                }
                Program._logger.Error(errMessage);
            }
            catch (Exception e)
            {
                Program._logger.Error(e.ToString());
            }
            //If error is terminate than exit
            if (errorCode == TERMINATE)
            {
                Application.Exit();
                Environment.Exit(0);
            }

            //Return Success
            return SUCCESS;
        }
    }
}
