/*
 * Request and reply for winAccountVerification: a user id and password come in, and a name, the Bu
 * and Part strings and a list of Saup entries, each flagged IsHanbang, go back in camelCase.
 */
using System.Collections.Generic;

namespace SocketIOLib.WebApp.Dto
{
    // 윈도우 계정 로그인 인증
    public class WinAccountVerificationDto
    {
        public string UserId { get; set; }
        public string Password { get; set; }
    }

    public class WinAccountVerificationResult
    {
        public string Name { get; set; }
        public string Bu { get; set; }
        public string Part { get; set; }
        public List<HanbangSaup> HanbangSaups { get; set; }
    }

    public class HanbangSaup
    {
        public string Saup { get; set; }
        public bool IsHanbang { get; set; }
    }
}
