/*
 * Loads every member id/name pair once at construction and looks names up in that list. An unknown
 * id returns null, because Find yields a default tuple.
 */
using cspModCommon;
using System;
using System.Collections.Generic;

namespace ClickSocketDaemon.Utils
{
    public class FindMember : IDisposable
    {
        private List<(string Id, string Name)> _userNames = MemberRepository.GetIdAndNames();

        public void Dispose()
        {
            _userNames.Clear();
        }

        public string GetNameById(string id)
        {
            return _userNames.Find(user => user.Id == id).Name;
        }
    }
}
