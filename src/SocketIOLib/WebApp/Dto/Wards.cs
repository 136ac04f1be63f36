/*
 * Carries the ward-board exchange: GetWardsDto asks for one page of wards for a user, and the
 * result is a plain list of wards, each listing its patients by bed.
 */
using System.Collections.Generic;

namespace SocketIOLib.WebApp.Dto
{
    // 병실현황판
    public class GetWardsDto
    {
        public string UserId { get; set; }
        public int Page { get; set; }
        public int PageStartIndex { get; set; }
        public int Count { get; set; }
    }

    public class GetWardsResult : List<WardDto>
    {
        public GetWardsResult(IEnumerable<WardDto> items) : base(items)
        {
        }
    }

    public class WardDto
    {
        public string Name { get; set; }
        public List<WardPatient> Patients { get; set; }
    }

    public class WardPatient
    {
        public string Bed { get; set; }
        public string Chart { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public int Age { get; set; }
        public string PcpName { get; set; }
    }
}
