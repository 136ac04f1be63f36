/*
 * Wraps insurance lookups for reception. FetchPatInfoCert blocks on the qualification request and
 * stores the reply as a new nmessage2 row under a clinic code made from DoctorData.GetSaup for
 * jinchal and today. It then checks consent with that same code. FetchPatInfoByQrCode returns
 * service failures inside the result instead of throwing.
 */
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Utils;
using cspModCommon;
using System;

namespace cspCareSupply
{
    public static class modCareSupply
    {
        /// <summary> 건강보험 자격조회 결과 (nmessage2) </summary>
        public class Msg2Record
        {
            public string Yuhyung { get; set; } = "";
            public string sedaejuNm { get; set; } = "";
            public string Jongbl { get; set; } = "";
            public string asylmSym { get; set; } = "";
            public string protAdminSym { get; set; } = "";
            public string disRegPrson1 { get; set; } = "";
            public string disRegPrson3 { get; set; } = "";
        }
    }

    public class PatInfoCertDto
    {
        public string Chart { get; set; }
        public string Jinchal { get; set; }
        public string Jumin { get; set; }
        public string Suname { get; set; }
        public bool IsQRScanned { get; set; }
    }

    /// <summary> 모바일 건강보험증 QR 조회 결과 </summary>
    public class PatInfoQrResult
    {
        public string sujinjaJuminNo { get; set; } = "";
        public string sujinjaJuminNm { get; set; } = "";
        public string errorMessage { get; set; }
    }

    public class clsCareSupply
    {
        /// <summary> 자격조회 후 nmessage2 에 저장하고, 개인정보 동의 여부를 함께 돌려준다. 조회 실패 시 예외(errorMessage). </summary>
        public (modCareSupply.Msg2Record msg2, bool isConsented) FetchPatInfoCert(PatInfoCertDto dto)
        {
            // On a failure reply this throws with the service's errorMessage before anything is
            // written.
            var msg2 = NhisClient.PostOrThrowAsync<modCareSupply.Msg2Record>("/qualification", new { jumin = dto.Jumin, suname = dto.Suname }).GetAwaiter().GetResult();

            // Today's local date is used both for the saup lookup and for the stored row.
            var ymd = DateTime.Now.ToString("yyyyMMdd");
            var jinchal = dto.Jinchal ?? "";
            var saup = DoctorData.GetSaup(jinchal, ymd);
            // Nmessage2Repository.UpdateAcceptYn / PiInformation 과 같은 요양기관번호
            var yoyangkiho = TextConvertUtil.SaupToYoyangkiho(saup);

            var sql = $@"
INSERT INTO nmessage2
(
  msg2_yoyangkiho, msg2_ymd, msg2_jumin, msg2_saup, msg2_jinchal, msg2_chart, msg2_suname, msg2_etc5,
  msg2_yuhyung, msg2_sedaejunm, msg2_jongbl, msg2_asylmsym, msg2_protadminsym, msg2_disregprson1, msg2_disregprson3
)
VALUES
(
  @yoyangkiho, @ymd, {modCommon.Encryptsql(dto.Jumin)}, @saup, @jinchal, @Chart, @Suname, '',
  @Yuhyung, @sedaejuNm, @Jongbl, @asylmSym, @protAdminSym, @disRegPrson1, @disRegPrson3
)";
            // The anonymous members must match the @names in the SQL. Chart and Suname become ""
            // when the DTO leaves them null. The statement only inserts and has no duplicate-key
            // clause.
            MyConnection.Execute(sql, new
            {
                yoyangkiho, ymd, saup, jinchal, Chart = dto.Chart ?? "", Suname = dto.Suname ?? "",
                msg2.Yuhyung, msg2.sedaejuNm, msg2.Jongbl, msg2.asylmSym, msg2.protAdminSym, msg2.disRegPrson1, msg2.disRegPrson3
            });

            var isConsented = new PiInformationRepository().Exists(yoyangkiho, dto.Jumin);
            return (msg2, isConsented);
        }

        /// <summary> 모바일 건강보험증 QR 로 수진자 조회. 실패 시 errorMessage 가 채워진 결과. </summary>
        public PatInfoQrResult FetchPatInfoByQrCode(string qrCode)
        {
            var (ok, body) = NhisClient.PostAsync("/qr", new { qrCode }).GetAwaiter().GetResult();
            if (!ok)
            {
                // Connection failures still throw from PostAsync; only non-success replies come
                // back as a result.
                return new PatInfoQrResult() { errorMessage = NhisClient.ErrorMessage(body) };
            }
            return NhisClient.Deserialize<PatInfoQrResult>(body);
        }
    }
}
