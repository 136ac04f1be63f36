/*
 * Gives every repository the same Dapper helpers over MySQL. Each helper opens its own connection
 * from MyConnection.CreateConnection, switches to the Database set at construction, runs one
 * command and disposes the connection. No connection or transaction is shared between calls. The
 * Query overloads differ only in how rows are mapped: to T, to another type, or to two to four
 * types joined by a map function.
 */
using System.Collections.Generic;
using System.Data;
using Dapper;
using MySql.Data.MySqlClient;
using cspModCommon;

namespace ClickSocketDaemon.Repositories {
  /// <summary>
  /// T is the row type for the untyped Query and QueryFirst. Subclasses choose the database and,
  /// optionally, the table name through the constructors.
  /// </summary>
  public abstract class RepositoryBase<T> {
    /// <summary>
    /// Set once in the constructor. Table stays null with the one-argument constructor, so
    /// subclasses built that way must name their tables in SQL.
    /// </summary>
    protected readonly string Database;
    protected readonly string Table;

    public RepositoryBase() : this(null, null) {
    }

    public RepositoryBase(string database) : this(database, null) {
    }

    public RepositoryBase(string database, string table) {
      Database = database;
      Table = table;
    }

    /// <summary>
    /// Dapper buffers rows by default, so the returned sequence is already read before the using
    /// block closes the connection.
    /// </summary>
    protected IEnumerable<T> Query(string sql, object param = null) {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        return connection.Query<T>(sql, param);
      }
    }

    protected IEnumerable<TReturn> Query<TReturn>(string sql, object param = null) {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        return connection.Query<TReturn>(sql, param);
      }
    }

    /// <summary>
    /// splitOn names the columns where each next type begins; the default "Id" fits only results
    /// that have such a column.
    /// </summary>
    protected IEnumerable<TReturn> Query<TFirst, TSecond, TReturn>(string sql,
      System.Func<TFirst, TSecond, TReturn> map, object param = null, string splitOn = "Id") {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        return connection.Query(sql, map, param, splitOn: splitOn);
      }
    }

    protected IEnumerable<TReturn> Query<TFirst, TSecond, TThird, TReturn>(string sql,
      System.Func<TFirst, TSecond, TThird, TReturn> map, object param = null, string splitOn = "Id") {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        return connection.Query(sql, map, param, splitOn: splitOn);
      }
    }

    protected IEnumerable<TReturn> Query<TFirst, TSecond, TThird, TFourth, TReturn>(
      string sql, System.Func<TFirst, TSecond, TThird, TFourth, TReturn> map, object param = null,
      string splitOn = "Id") {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        return connection.Query(sql, map, param, splitOn: splitOn);
      }
    }

    /// <summary>
    /// Returns default(T), which is null for classes, when no row comes back; any rows after the
    /// first are ignored.
    /// </summary>
    protected T QueryFirst(string sql, object param = null) {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        return connection.QueryFirstOrDefault<T>(sql, param);
      }
    }

    protected TReturn QueryFirst<TReturn>(string sql, object param = null) {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        return connection.QueryFirstOrDefault<TReturn>(sql, param);
      }
    }

    /// <summary>
    /// Discards the affected-row count and returns LAST_INSERT_ID instead. MySQL keeps that value
    /// per connection, so it must be read on this same connection right after the insert.
    /// </summary>
    protected long Execute(string sql, object param = null, IDbTransaction transaction = null,
      int? commandTimeout = null, CommandType? commandType = null) {
      using (MySqlConnection connection = MyConnection.CreateConnection()) {
        connection.ChangeDatabase(Database);
        connection.Execute(sql, param, transaction, commandTimeout, commandType);
        return connection.ExecuteScalar<long>("SELECT LAST_INSERT_ID()");
      }
    }
  }
}
