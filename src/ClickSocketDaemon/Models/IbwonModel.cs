/*
 * Row shape whose column names are mapped to properties by Column attributes. it_auto is the only
 * numeric column; the others, the birthday included, are read as strings.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ClickSocketDaemon.Models
{
    public class IbwonModel
    {
        [Column("it_auto")] public long ItAuto { get; set; }
        [Column("it_chart")] public string ItChart { get; set; }
        [Column("ch_saup")] public string ChSaup { get; set; }
        [Column("ch_yuhyung")] public string ChYuhyung { get; set; }
        [Column("it_suname")] public string ItSuname { get; set; }
        [Column("it_sex")] public string ItSex { get; set; }
        [Column("it_birthday")] public string ItBirthday { get; set; }
        [Column("Bscode")] public string Bscode { get; set; }
        [Column("Jinchal")] public string Jinchal { get; set; }
    }
}
