/*
 * Builds lab results for a chart: one Lab per test order from the Gd03 repository, each filled
 * with detail rows joined from month-specific ch and la tables. Each detail is flagged by
 * GetAbNormalUpOrDown as above (1), below (-1) or within (0) its reference range. The bounds used
 * are child, male or female, chosen from the order's age and sex. The join repository is called
 * once per order, so a page of N orders makes N+1 repository calls.
 */
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Lib.Converters;
using cspRepositories;
using cspModels.Cs2002;
using SocketIOLib.WebApp.Dto;
using System.Linq;
using cspCareSupply;
using System.Collections.Generic;
using System;

namespace ClickSocketDaemon.Services
{
    public class GetLabsService : IGetLabsService
    {
        private readonly IGd03Repository _gdRepository;
        private readonly IChLaRepository _chLaRepository;

        public GetLabsService(IGd03Repository gdRepository, IChLaRepository chLaRepository)
        {
            _gdRepository = gdRepository;
            _chLaRepository = chLaRepository;
        }

        public GetLabsResult GetLabs(GetLabsDto dto)
        {
            var gums = _gdRepository.GetGumsaList(new GetGumsaListArgs
            {
                Chart = dto.ChartNo,
                Symd = dto.StartYmd,
                Eymd = dto.EndYmd,
                Count = dto.Count,
                PageStartIndex = dto.PageStartIndex,
                Weib = dto.Weib
            });

            var labs = new List<Lab>();
            foreach(var gum in gums)
            {
                // The first six characters of Ymd pick the monthly table pair, so a Ymd of
                // "ABCDEFGH" queries chABCDEF and laABCDEF. A null Ymd yields bare "ch" and "la",
                // and a Ymd shorter than six characters throws.
                var ymd = gum.Ymd?.Substring(0, 6);

                var chlas = _chLaRepository.GetChLaJoinedList($"ch{ymd}", $"la{ymd}", gum.Auto, gum.Chart, gum.Ymd, gum.SebuGubun);

                var laDetails = new List<LabDetail>();
                foreach(var chla in chlas)
                {
                    var ch = chla.Ch;
                    var la = chla.La;

                    // The detail Id joins the order's Auto and the la row's Auto with an
                    // underscore, so details from different orders carry different prefixes.
                    var laDetail = new LabDetail
                    {
                        Id = $"{gum.Auto}_{la.Auto}",
                        Code = ch.YsCode,
                        Myung = ch.Myung,
                        Danwi = la.Danwi,
                        LabMyung = la.SubMyung,
                        LabYmd = la.FinishYmd,
                        NormalRange = la.Jungsang,
                        Value = la.Values,
                        UpDown = GetAbNormalUpOrDown(la.Values, gum, la.Etc5)
                    };

                    laDetails.Add(laDetail);
                }

                
                var lab = new Lab
                {
                    Id = gum.Auto.ToString(),
                    Headers = new System.Collections.Generic.List<ContentInfo>
                    {
                        new ContentInfo { Title = "처방일", Text = gum.Ymd.FormatDateShortText() },
                        new ContentInfo { Title = "외/입", Text = gum.Weibgu.WeibguToText() },
                        new ContentInfo { Title = "유형", Text = gum.Yuhyung.YuhyungToText() }
                    },
                    Chamgo = gum.Chamgo,
                    LabDetails = laDetails
                };

                labs.Add(lab);
            }

            return new GetLabsResult(labs);
        }

        /// <summary>
        /// Empty or non-numeric values return 0. An age under 8 uses the child bounds, and an
        /// unparseable Nai parses to 0 and so also lands there. Otherwise Sex "M" uses the male
        /// bounds and any other value the female bounds.
        /// </summary>
        int GetAbNormalUpOrDown(string laValue, Gd gd, string laEtc5)
        {
            var laValues = new LaValues(laEtc5);

            if (laValue == "")
                return 0;

            int upDown = 0;
            var high = 0f;
            var low = 0f;
            if (!float.TryParse(laValue, out float cVal))
                return 0;
            int.TryParse(gd.Nai, out int age);
            if (age < 8)
            {
                high = laValues.ChildHigh;
                low = laValues.ChildLow;
            }
            else if(gd.Sex == "M")
            {
                high = laValues.MaleHigh;
                low = laValues.MaleLow;
            }
            else
            {
                high = laValues.FemaleHigh;
                low = laValues.FemaleLow;
            }

            // A pair of bounds that are both zero counts as no range and returns 0. With low 3.5
            // and high 5.0, a value of 5.6 gives 1, 3.0 gives -1 and 4.2 gives 0. With low 10 and
            // high 0, a value of 5 passes both checks, and the later check leaves -1.
            if ((high != 0 || low != 0) && (cVal > high || cVal < low))
            {
                if (cVal > high)
                {
                    upDown = 1;
                }
                if (cVal < low)
                {
                    upDown = -1;
                }
            }

            return upDown;
        }
    }
}
