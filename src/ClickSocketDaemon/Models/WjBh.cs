/*
 * Flat row combining wj_ columns with bh_yuhyung, which maps the prefixed column names to short
 * property names. Every value, the birthday included, is a string.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ClickSocketDaemon.Models
{
    public class WjBh
    {
        [Column("wj_chart")] public string Chart { get; set; }
        [Column("wj_suname")] public string SuName { get; set; }
        [Column("wj_sex")] public string Sex { get; set; }
        [Column("wj_birthday")] public string Birthday { get; set; }
        [Column("wj_jinchal")] public string Jinchal { get; set; }
        [Column("bh_yuhyung")] public string Yuhyung { get; set; }
    }
}
