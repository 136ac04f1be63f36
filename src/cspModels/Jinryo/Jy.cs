/*
 * Maps the jy_ymd, jy_yscode and jy_dup columns onto a plain row class.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace cspModels.Jinryo
{
    public class Jy
    {
        [Column("jy_ymd")] public string Ymd { get; set; }
        [Column("jy_yscode")] public string Yscode { get; set; }
        [Column("jy_dup")] public int Dup { get; set; }
    }
}
