using System;
using System.IO;

namespace CalviNor.Utils
{
    /// <summary>
    /// Helpers of the console model engines: the file names listed in the run's Nomfich.dat (keyword lines
    /// read from the current folder) and the messages written to the console while the run reads its data.
    /// </summary>
    public static class ModelUtils
    {
        public enum ErrorTypes { Information, Warning, WARNING, Verification, Error, ERROR, Critical, Terminate }

        /// <summary>The run's file list, in the folder the engine runs in.</summary>
        public const string FileList = "Nomfich.dat";

        /// <summary>The file named by the keyword in Nomfich.dat; null (logged as an error when mandatory) when absent.</summary>
        public static string ReadFileName(string keyword, bool mandatory)
        {
            return ReadCustomFileName(FileList, keyword, mandatory);
        }

        /// <summary>The file named by the keyword in the given file list.</summary>
        public static string ReadCustomFileName(string fileList, string keyword, bool mandatory)
        {
            string fileName = null;
            if (File.Exists(fileList))
                using (var enterData = new EnterData(fileList, FileAccess.Read))
                    enterData.GetData(keyword, ref fileName);
            if (string.IsNullOrEmpty(fileName) && mandatory)
                LogMissingKeyword(keyword, fileList, ErrorTypes.Error);
            return fileName;
        }

        /// <summary>Path of a time series output file in the run's ROOT_SRT folder (the current folder when unset).</summary>
        public static string GetTimeSeriesFileName(string fileName)
        {
            string root = ReadFileName("ROOT_SRT", false) ?? "";
            return root.EndsWith("\\") || root.EndsWith("/") ? root + fileName : Path.Combine(root, fileName);
        }

        public static void LogMissingKeyword(string keyword, string fileName, ErrorTypes errorType = ErrorTypes.Error)
        {
            LogErrorMessage(string.Format("Keyword {0} is missing in file {1}", keyword, fileName), errorType);
        }

        /// <summary>Writes the message to the console; a Terminate error then stops the reading with a ModelException.</summary>
        public static void LogErrorMessage(string message, ErrorTypes errorType = ErrorTypes.Error)
        {
            Console.WriteLine(errorType.ToString().ToUpper() + ": " + message);
            if (errorType == ErrorTypes.Terminate)
                throw new ModelException(ModelException.ModelExceptionTypes.CriticalException);
        }
    }
}
