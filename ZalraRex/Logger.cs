using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace ZalraRex
{
    /// <summary>
    /// Appends log messages to text files.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Prints the Log Info to a file based off the log string.
        /// </summary>   
        public static void Write(string filename, string message)
        {
            PrintFile(filename, GetAppPath(), message);
        }

        public static void Write(string message)
        {
            // Writes one file per day, named from the local date as year-month-day plus ".log".
            PrintFile(DateTime.Now.ToString("yyyy-MM-dd") + ".log", GetAppPath(), message);
        }

        public static void Write(string filename, string message, bool useDate)
        {
            // The date is appended with no separator, e.g. "Run" becomes "Run" + date + ".log".
            // Without useDate it becomes "Run.log".
            PrintFile(filename + (useDate ? DateTime.Now.ToString("yyyy-MM-dd")  : "") + ".log", GetAppPath(), message); 
        }

        ///<summary>
        ///  Print the message to the log file 
        ///</summary>
        public static void Write(string filename, string path, string message)
        {
            // The path is joined to the filename by plain concatenation, so it must end with a
            // separator.
            PrintFile(filename, path, message);
        }

        ///<summary>
        ///  Print the text to the log file
        /// **Put this in a try catch and print to trace incase we have a problem creating the list
        ///</summary>
        private static void PrintFile(string filename, string path, string message)
        {
            string logfile = path + filename; 

            try
            {                    
                // verify if the directory exists
                // if folders do not exist create them
                if (!Directory.Exists(path))
                {
                        Directory.CreateDirectory(path);
                }

                if (!File.Exists(logfile))
                {
                        FileStream fs = File.Create(logfile);
                        fs.Close();
                }

                StreamWriter sw = File.AppendText(logfile);
                sw.WriteLine(message);
                sw.Flush();
                sw.Close();
            }

            catch (Exception ex)
            {
                // Any file error is reported to the trace and swallowed, so callers never see an
                // exception from logging.
                new TraceEntry("Error logging to file: " + ex.Message,  TraceLevel.Error, typeof(Logger), "General");
            }
        }

        ///<summary>
        ///  Returns the Logs folder beside the executing assembly.
        ///</summary>
        private static string GetAppPath()
        {
            string path = string.Empty;

            try
            {
                // If the assembly location can't be read, path stays empty and only the Logs
                // suffix is returned.
                path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).ToLower();                
            }

            catch (Exception ex)
            {               
                new TraceEntry("Error, Log Path not found: " + ex.Message + ", Setting path to: " + System.IO.Directory.GetCurrentDirectory(),  TraceLevel.Error, typeof(Logger), "General");
            }
          
            // The result always ends with a backslash, which PrintFile relies on when joining the
            // filename.
            path += "\\Logs\\";

            return path;
        }
    }
}
