/*
 * Shared helpers over the main connection: a table-existence check, a descending month loop, a
 * settings table behind typed properties, a code-to-name lookup, BMI text, a save-history log and
 * AutoMapper mappers. Every settings and log call goes to the database. Only the hhy names and the
 * mappers are kept for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using AutoMapper;

namespace cspModCommon
{
    public class TableManagement
    {
        public static TableManagement Instance { get; } = new TableManagement();

        private TableManagement()
        {
        }

        public bool Exists(string database, string table)
        {
            // Queries information_schema on each call, so the answer reflects the schema at that
            // moment.
            return MyConnection.QueryFirst<long>(
                "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = @database AND TABLE_NAME = @table",
                new { database, table }) > 0;
        }
    }

    public static class DateUtils
    {
        /// <summary>from 의 달부터 to 의 달까지 거꾸로 (각 달의 1일)</summary>
        public static IEnumerable<DateTime> LoopMonthRangeDesc(DateTime from, DateTime to)
        {
            // Days are dropped so every step lands on the 1st. from is the later month: from in
            // March and to in January yields March 1, February 1 and January 1. If from's month is
            // before to's, nothing is yielded.
            var month = new DateTime(from.Year, from.Month, 1);
            var last = new DateTime(to.Year, to.Month, 1);
            while (month >= last)
            {
                yield return month;
                // Stops at January of year 1, because AddMonths(-1) there would throw
                // ArgumentOutOfRangeException.
                if (month.Year == 1 && month.Month == 1) yield break;
                month = month.AddMonths(-1);
            }
        }
    }

    /// <summary>설정 저장소 (table settings: set_section, set_key, set_value)</summary>
    internal static class SettingsStore
    {
        internal static string Read(string section, string key)
        {
            // A missing row comes back as "" rather than null.
            return MyConnection.QueryFirst<string>(
                "SELECT set_value FROM settings WHERE set_section = @section AND set_key = @key",
                new { section, key }) ?? "";
        }

        internal static void Write(string section, string key, string value)
        {
            // The row is updated in place only if settings has a unique key over section and key.
            // A null value is stored as "".
            MyConnection.Execute(@"
INSERT INTO settings (set_section, set_key, set_value) VALUES (@section, @key, @value)
ON DUPLICATE KEY UPDATE set_value = @value", new { section, key, value = value ?? "" });
        }
    }

    public static class BaseListData
    {
        /// <summary>HS 계정</summary>
        public static class SocketDaemon
        {
            public static string ID
            {
                // Every get and set is a database round trip.
                get => SettingsStore.Read("SocketDaemon", "ID");
                set => SettingsStore.Write("SocketDaemon", "ID", value);
            }

            public static string PW
            {
                get => SettingsStore.Read("SocketDaemon", "PW");
                set => SettingsStore.Write("SocketDaemon", "PW", value);
            }
        }
    }

    public static class SettingsText
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>마지막 DB ping 시각 (없으면 DateTime.MinValue)</summary>
        public static DateTime SocketDaemonPingDate
        {
            // Stored in invariant culture to the second, so fractions of a second are lost. A
            // malformed value also reads as MinValue.
            get => DateTime.TryParseExact(SettingsStore.Read("SettingsText", "SocketDaemonPingDate"), DateFormat,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;
            set => SettingsStore.Write("SettingsText", "SocketDaemonPingDate",
                value.ToString(DateFormat, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>경혈 (table hhy)</summary>
    public static class HhyRepository
    {
        /// <summary>
        /// With PublicationOnly, concurrent first callers may each run the query and one result is
        /// kept. A failed load is not cached, so the next call retries. Once loaded, later changes
        /// to hhy are not seen.
        /// </summary>
        private static readonly Lazy<Dictionary<string, string>> _names = new Lazy<Dictionary<string, string>>(
            () => MyConnection.Query<(string, string)>("SELECT hy_code, hy_myung FROM hhy").ToCodeNames(),
            LazyThreadSafetyMode.PublicationOnly);

        public static string GetHyMyung(string hyulCode)
        {
            if (string.IsNullOrEmpty(hyulCode)) return "";
            return _names.Value.TryGetValue(hyulCode, out var myung) ? myung : "";
        }
    }

    public static class CalculateUtils
    {
        /// <summary>체중(kg), 키(cm) → BMI 소수 한 자리, 계산할 수 없으면 ""</summary>
        public static string CalculateBMI(string weight, string height)
        {
            // Parses in invariant culture, so "70.5" works but "70,5" gives "". Zero or negative
            // values also give "".
            if (!double.TryParse(weight, NumberStyles.Float, CultureInfo.InvariantCulture, out var kg) ||
                !double.TryParse(height, NumberStyles.Float, CultureInfo.InvariantCulture, out var cm) ||
                kg <= 0 || cm <= 0)
            {
                return "";
            }

            // Example: 70 kg and 175 cm give 70 / (1.75 × 1.75) = 22.857, which rounds to "22.9".
            var meter = cm / 100;
            return Math.Round(kg / (meter * meter), 1, MidpointRounding.AwayFromZero)
                .ToString("0.0", CultureInfo.InvariantCulture);
        }
    }

    public enum SaveLogKind
    {
        Insert,
        Update,
        Delete,
        /// <summary>
        /// TYPE_INSERT and TYPE_UPDATE are logged exactly like Insert and Update.
        /// </summary>
        TYPE_INSERT,
        TYPE_UPDATE
    }

    /// <summary>저장/수정/삭제 이력 (table cslog)</summary>
    public static class CsLog
    {
        public static void Save(string database, string table, SaveLogKind kind, string userId, string where)
        {
            var kindText = kind == SaveLogKind.Insert || kind == SaveLogKind.TYPE_INSERT ? "INSERT"
                : kind == SaveLogKind.Update || kind == SaveLogKind.TYPE_UPDATE ? "UPDATE"
                : "DELETE";

            var now = DateTime.Now;
            // Date and time are local, as yyyyMMdd and HHmmss. A null userId is stored as "".
            MyConnection.Execute(@"
INSERT INTO cslog (log_ymd, log_time, log_database, log_table, log_kind, log_userid, log_where)
VALUES (@ymd, @time, @database, @table, @kindText, @userId, @where)", new
            {
                ymd = now.ToString("yyyyMMdd"),
                time = now.ToString("HHmmss"),
                database,
                table,
                kindText,
                userId = userId ?? "",
                where
            });
        }
    }

    /// <summary>AutoMapper: 형식 쌍마다 한 번 만든 설정으로 같은 이름의 속성을 복사</summary>
    public static class AutoMapperConfig
    {
        private static class Holder<TSrc, TDest>
        {
            /// <summary>
            /// One static field per type pair, built on first use under the runtime's
            /// type-initialization lock. If the configuration throws, that pair keeps failing with
            /// TypeInitializationException for the life of the process.
            /// </summary>
            internal static readonly IMapper Mapper =
                new MapperConfiguration(cfg => cfg.CreateMap<TSrc, TDest>()).CreateMapper();
        }

        public static TDest MapSingle<TSrc, TDest>(this TSrc source)
        {
            return Holder<TSrc, TDest>.Mapper.Map<TSrc, TDest>(source);
        }

        public static IEnumerable<TDest> MapEnumerable<TSrc, TDest>(IEnumerable<TSrc> source)
        {
            var mapper = Holder<TSrc, TDest>.Mapper;
            // ToList maps every item at once rather than lazily.
            return source.Select(item => mapper.Map<TSrc, TDest>(item)).ToList();
        }
    }
}
