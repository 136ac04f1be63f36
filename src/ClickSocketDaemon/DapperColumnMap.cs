/*
 * Registers Dapper type maps so query columns bind to properties by their [Column] name. Each call
 * scans the executing assembly and replaces the map of every type that has at least one [Column]
 * property; other types keep Dapper's default matching.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Dapper;

namespace ClickSocketDaemon
{
    /// <summary>DB 컬럼명([Column]) → 속성 매핑 (없으면 속성 이름)</summary>
    public static class DapperColumnMap
    {
        public static void Register()
        {
            foreach (var type in Assembly.GetExecutingAssembly().GetTypes().Where(t => t.GetProperties().Any(p => p.GetCustomAttribute<ColumnAttribute>() != null)))
            {
                var defaultMap = new DefaultTypeMap(type);
                // Lookup order: first a property whose [Column] name equals the column ignoring
                // case, else Dapper's default match. For example, column USER_ID binds to
                // [Column("user_id")]. A default match on a field has a null Property, which
                // leaves that column unbound.
                SqlMapper.SetTypeMap(type, new CustomPropertyTypeMap(type, (t, column) =>
                    t.GetProperties().FirstOrDefault(p => string.Equals(p.GetCustomAttribute<ColumnAttribute>()?.Name, column, StringComparison.OrdinalIgnoreCase))
                    ?? defaultMap.GetMember(column)?.Property));
            }
        }
    }
}
