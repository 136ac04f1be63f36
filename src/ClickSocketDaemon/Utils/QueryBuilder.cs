/*
 * Builds an OR group of SQL conditions from search words. Each word goes through modCommon.SqlStr
 * and then the callback, which returns its condition.
 */
using System.Collections.Generic;
using cspModCommon;
using System;

namespace ClickSocketDaemon.Utils
{
    public class QueryBuilder
    {
        public static string WordsToQuery(IEnumerable<string> words, Func<string, string> callback)
        {
            var queries = new List<string>();
            foreach (string word in words)
            {
                queries.Add(callback.Invoke(modCommon.SqlStr(word)));
            }
            // With no words the result is empty, so the caller can append it unconditionally. Two
            // words give "AND (c1 OR c2)".
            if (queries.Count <= 0)
                return "";
            return "AND (" + string.Join(" OR ", queries) + ")";
        }
    }
}
