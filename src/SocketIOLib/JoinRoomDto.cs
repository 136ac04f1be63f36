/*
 * A plain transfer object carrying one settable Room string.
 */
namespace SocketIOLib
{
    public class JoinRoomDto
    {
        public string Room { get; set; }
    }
}
