/*
 * Builds named loggers and writes formatted lines. LogManager.GetLogger fills in DefaultPattern
 * when no pattern is given. Each Logger call goes through Write, which builds the line with Format
 * and then, under one lock shared by every logger, writes it to standard error and appends it to
 * logFile when one is set. With LogDestination.None the logger writes nothing anywhere, not even
 * to the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace GalviDex.Base
{
    /// <summary>
    /// Where a logger writes its lines.
    /// </summary>
    public enum LogDestination
    {
        /// <summary>Standard error.</summary>
        Console = 0,
        /// <summary>Nothing is written.</summary>
        None
    }

    public static class LogManager
    {
        public const string DefaultPattern = "%date %exacttime [%pid-%thread] %level %class - %message";

        /// <summary>
        /// A logger named after the type. The pattern's tokens are %date, %exacttime, %pid,
        /// %thread, %level, %class and %message; logFile, when given, receives the lines too.
        /// </summary>
        public static Logger GetLogger(Type type, LogDestination destination = default(LogDestination),
            string pattern = null, string logFile = null)
        {
            return new Logger(type, destination, pattern ?? DefaultPattern, logFile);
        }
    }

    public class Logger
    {
        /// <summary>
        /// Static, so lines from all loggers and threads come out whole and in one order on
        /// standard error and in the file.
        /// </summary>
        private static readonly object writeLock = new object();
        /// <summary>
        /// Read once per process, since the process id cannot change while it runs.
        /// </summary>
        private static readonly string processId = Process.GetCurrentProcess().Id.ToString();

        private readonly Type type;
        private readonly LogDestination destination;
        private readonly string pattern;
        private readonly string logFile;

        internal Logger(Type type, LogDestination destination, string pattern, string logFile)
        {
            this.type = type;
            this.destination = destination;
            this.pattern = pattern;
            this.logFile = logFile;
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Info(string format, params object[] args)
        {
            // string.Format runs only when arguments are given, so Info("{x}") logs "{x}" as it
            // is.
            Write("INFO", args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public void Info(string message, Exception e)
        {
            Write("INFO", message + ": " + WTDebug.MessagesChainAsString(e));
        }

        internal string Format(string level, string message)
        {
            // One DateTime.Now feeds both %date and %exacttime, so the two cannot disagree across
            // midnight.
            DateTime now = DateTime.Now;
            // %message is replaced last, so tokens inside the message text, such as "%level", are
            // not expanded.
            return pattern
                .Replace("%date", now.ToString("yyyy-MM-dd"))
                .Replace("%exacttime", now.ToString("HH:mm:ss.fff"))
                .Replace("%pid", processId)
                .Replace("%thread", Thread.CurrentThread.ManagedThreadId.ToString())
                .Replace("%level", level)
                .Replace("%class", type.Name)
                .Replace("%message", message);
        }

        private void Write(string level, string message)
        {
            // This also stops the logFile copy, not just the console line.
            if (destination == LogDestination.None)
            {
                return;
            }

            string line = Format(level, message);
            lock (writeLock)
            {
                System.Console.Error.WriteLine(line);
                if (logFile != null)
                {
                    // Opens and closes the file for every line, which lets other readers see each
                    // line as soon as it is written.
                    File.AppendAllText(logFile, line + Environment.NewLine);
                }
            }
        }
    }
}
