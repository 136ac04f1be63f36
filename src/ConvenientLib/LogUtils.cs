/*
 * Appends timestamped lines to a per-day log file in a logs folder beside the executable, and
 * creates the folder when needed.
 */
using System;
using System.IO;

namespace ConvenientLib.Common.Utils
{
    /// <summary>실행 파일 옆 logs\yyyyMMdd.log 에 한 줄씩 기록합니다.</summary>
    public static class LogUtils
    {
        private static readonly object SyncRoot = new object();

        public static void Save(string message)
        {
            var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            var now = DateTime.Now;
            var line = $"[{now:yyyy-MM-dd HH:mm:ss}] {message}{Environment.NewLine}";
            // The lock serializes writers within this process. The file name and the line use the
            // same now, so a line written near midnight lands in the file of its own date.
            lock (SyncRoot)
            {
                Directory.CreateDirectory(directory);
                File.AppendAllText(Path.Combine(directory, $"{now:yyyyMMdd}.log"), line);
            }
        }
    }
}
