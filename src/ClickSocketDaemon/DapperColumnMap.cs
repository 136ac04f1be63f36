// DB 컬럼명([Column("wj_chart")]) → 속성 매핑을 Dapper 에 한 번 등록한다. (없으면 속성 이름으로 매핑)
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Dapper;

namespace ClickSocketDaemon
{
    public static class DapperColumnMap
    {
        public static void Register()
        {
            foreach (var type in Assembly.GetExecutingAssembly().GetTypes().Where(t => t.GetProperties().Any(p => p.GetCustomAttribute<ColumnAttribute>() != null)))
            {
                var defaultMap = new DefaultTypeMap(type);
                SqlMapper.SetTypeMap(type, new CustomPropertyTypeMap(type, (t, column) =>
                    t.GetProperties().FirstOrDefault(p => string.Equals(p.GetCustomAttribute<ColumnAttribute>()?.Name, column, StringComparison.OrdinalIgnoreCase))
                    ?? defaultMap.GetMember(column)?.Property));
            }
        }
    }
}
