/*
 * Writes an exception's full text, including stack trace and inner exceptions, through
 * LogUtils.Save on a thread-pool task.
 */
using System;
using System.Threading.Tasks;
using ConvenientLib.Common.Utils;

namespace cspLogs.Exceptions
{
    /// <summary>처리되지 않은 예외를 로그 파일에 남깁니다.</summary>
    public class ExceptionLogService
    {
        public Task LoggingErrorAsync(Exception e)
        {
            return Task.Run(() => LogUtils.Save(e.ToString()));
        }
    }
}
