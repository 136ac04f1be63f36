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
        private static readonly object _lock = new object();
        private static bool _registered;

        public static void Register()
        {
            lock (_lock)
            {
                if (_registered) return;

                Type[] types;
                try
                {
                    types = Assembly.GetExecutingAssembly().GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                foreach (var type in types.Where(t => t.GetProperties().Any(p => p.GetCustomAttribute<ColumnAttribute>() != null)))
                {
                    SqlMapper.SetTypeMap(type, new ColumnTypeMap(type));
                }

                _registered = true;
            }
        }

        private sealed class ColumnTypeMap : SqlMapper.ITypeMap
        {
            private readonly CustomPropertyTypeMap _columnMap;
            private readonly DefaultTypeMap _defaultMap;

            public ColumnTypeMap(Type type)
            {
                _columnMap = new CustomPropertyTypeMap(type, (t, column) => t.GetProperties().FirstOrDefault(p =>
                    string.Equals(p.GetCustomAttribute<ColumnAttribute>()?.Name, column, StringComparison.OrdinalIgnoreCase)));
                _defaultMap = new DefaultTypeMap(type);
            }

            public ConstructorInfo FindConstructor(string[] names, Type[] types) => _defaultMap.FindConstructor(names, types);

            public ConstructorInfo FindExplicitConstructor() => _defaultMap.FindExplicitConstructor();

            public SqlMapper.IMemberMap GetConstructorParameter(ConstructorInfo constructor, string columnName) =>
                _defaultMap.GetConstructorParameter(constructor, columnName);

            public SqlMapper.IMemberMap GetMember(string columnName) =>
                _columnMap.GetMember(columnName) ?? _defaultMap.GetMember(columnName);
        }
    }
}
