// 진료 내역 월 테이블 (jy{yyyyMM}) 모델
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModels.Jinryo
{
    // 진료 내역 (jy{yyyyMM})
    public class Jy
    {
        [Column("jy_auto")] public long Auto { get; set; }
        [Column("jy_ymd")] public string Ymd { get; set; }
        [Column("jy_chart")] public string Chart { get; set; }
        [Column("jy_yscode")] public string Yscode { get; set; }
        [Column("jy_myung")] public string Myung { get; set; }
        [Column("jy_ilto")] public string Ilto { get; set; }
        [Column("jy_haesu")] public string Haesu { get; set; }
        [Column("jy_chongto")] public string Chongto { get; set; }
        [Column("jy_yongbup")] public string Yongbup { get; set; }
        [Column("jy_dup")] public int Dup { get; set; }
        [Column("jy_gu")] public string Gu { get; set; }
        [Column("jy_mcauto")] public long Mcauto { get; set; }
    }
}
