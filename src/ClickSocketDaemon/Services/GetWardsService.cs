/*
 * Returns inpatients grouped by ward for a user, paging over the wards rather than the patients.
 * The ibwon rows come through a cache entry under CacheKeys.Wards that lasts 60 seconds and is
 * tagged with the user id. Page 1 always reloads it. Later pages reuse the cached rows only when
 * they belong to the same user and are not empty. Ward codes come from the member record and are
 * passed to the repository together with the dto. Rows are grouped on the first seven characters
 * of Bscode, and each ward name and bed number is built from that code.
 */
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Utils;
using cspModCommon;
using SocketIOLib.WebApp.Dto;
using System.Collections.Generic;
using System.Linq;

namespace ClickSocketDaemon.Services
{
    public class GetWardsService : IGetWardsService
    {
        private readonly IIbwonRepository _ibwonRepository;
        private readonly ICacheService _cacheService;

        public GetWardsService(IIbwonRepository ibwonRepository, ICacheService cacheService)
        {
            _ibwonRepository = ibwonRepository;
            _cacheService = cacheService;
        }

        private List<string> GetWardCodes(string userId)
        {
            // Only a member whose bu equals this value gets ward codes.
            const string SpecialtyCodeOfNurse = "11";

            MemberModel member = MemberData.GetModel(userId);

            int wardCode;

            // For example, bu "11" with jinchal "3" gets its codes from clsIt.getWards("3"). A
            // jinchal of "0" or "abc", or any other bu, yields an empty list.
            if (member.bu == SpecialtyCodeOfNurse && int.TryParse(member.jinchal, out wardCode) && wardCode > 0)
            {
                return clsIt.getWards(member.jinchal);
            }

            return new List<string>();
        }

        private IEnumerable<IbwonModel> GetCachedWards(GetWardsDto dto)
        {
            var cached = _cacheService.GetCache<System.Tuple<string, IEnumerable<IbwonModel>>>(CacheKeys.Wards);
            // A cached tuple is reused only when its stored user id matches the request. Another
            // user's entry gives null and forces a reload.
            var wards = cached?.Item1 == dto.UserId ? cached.Item2 : null;

            // Assigns the captured wards variable and rewrites the cache with this user's id, so
            // the next page request can reuse the rows.
            void SetNewWards()
            {
                MemberData.GetModel(dto.UserId);
                var wardCodes = GetWardCodes(dto.UserId);
                wards = _ibwonRepository.GetWards(dto, wardCodes);
                _cacheService.SetCache(CacheKeys.Wards, System.Tuple.Create(dto.UserId, wards), expirationInSeconds: 60);
            }

            // Page 1 always fetches fresh rows. Later pages keep paging over the same cached set
            // for up to 60 seconds, which keeps group offsets consistent between pages.
            if (dto.Page == 1)
            {
                SetNewWards();
            }
            else if (wards == null || !wards.Any())
            {
                SetNewWards();
            }

            return wards;
        }

        public GetWardsResult GetWards(GetWardsDto dto)
        {
            // Rows are grouped on the first seven characters of Bscode and sorted by that key.
            // Skip and Take then count whole wards: PageStartIndex 10 with Count 5 returns the
            // 11th to 15th ward.
            var wards = GetCachedWards(dto)
                .GroupBy(w=> string.Join("", w.Bscode.Take(7)))
                .OrderBy(g=> g.Key)
                .Skip(dto.PageStartIndex)
                .Take(dto.Count);

            // Ages and PCP names are worked out against today's date.
            string nowYmd = System.DateTime.Now.ToString("yyyyMMdd");
            List<WardDto> dtoWards = new List<WardDto>();
            using (var doctor = new FindDoctor())
            {
                foreach (var ward in wards)
                {
                    // The seven-character key is padded with '0' to nine characters for the ward
                    // name lookup. The bed is the eighth and ninth characters of Bscode.
                    dtoWards.Add(new WardDto
                    {
                        Name = clsIt.GetBsCodeStr_DongSil(ward.Key.PadRight(9, '0')),
                        Patients = ward.Select(ibwon => new WardPatient
                        {
                            Bed = string.Join("", ibwon.Bscode.Skip(7).Take(2)),
                            Chart = ibwon.ItChart,
                            Name = ibwon.ItSuname,
                            Gender = ibwon.ItSex,
                            Age = modCommon.AgeCalculate2(nowYmd, ibwon.ItBirthday),
                            PcpName = doctor.GetName(ibwon.Jinchal, nowYmd)
                        }).ToList()
                    });
                }
            }

            return new GetWardsResult(dtoWards);
        }
    }
}
