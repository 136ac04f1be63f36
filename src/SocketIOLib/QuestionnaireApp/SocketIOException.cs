using System;

namespace SocketIOLib.QuestionnaireApp
{
    /// <summary> 소켓 요청 처리 오류. 응답(ack)에 { error, code } 로 전달됩니다. </summary>
    public class SocketIOException : Exception
    {
        public string Code { get; }

        public SocketIOException(string message, string code = null) : base(message)
        {
            Code = code;
        }
    }
}
