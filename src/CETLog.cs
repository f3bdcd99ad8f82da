using System;
using System.IO;

namespace NeroSensorConfig
{
    /// <summary>
    /// Error log: each call appends one line, with the time, the place and the message, to a
    /// file in the working directory.
    /// </summary>
    public class CETLog
    {
        public static void WriteError(String place, String message, String fileName)
        {
            StreamWriter sw = File.AppendText(fileName);
            sw.WriteLine(DateTime.Now + " " + place + ": " + message);
            sw.Close();
        }
    }
}
