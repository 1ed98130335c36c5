// Stand-in for the maker's Syvetix.GSUtils library: only the logging and SQL helper members that
// the deadline calculator calls.
using System;
using System.Diagnostics;

namespace Syvetix.GSUtils
{
    public static class Logger
    {
        public static void WriteToLog(string message)
        {
            Trace.WriteLine(message);
        }
    }

    public static class SqlUtils
    {
        /// <summary>SQL Server's smallest datetime value.</summary>
        public static readonly DateTime DateMinValue = new DateTime(1753, 1, 1);
    }
}
