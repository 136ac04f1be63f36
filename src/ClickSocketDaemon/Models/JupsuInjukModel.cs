/*
 * Bundles a Jupsu, an Injuk and a Status model under Column names, so one result can fill all
 * three together.
 */
using chsMain.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace ClickSocketDaemon.Models
{
    public class JupsuInjukModel
    {
        [Column("Jupsu")] public ExamJupsuModel Jupsu { get; set; }
        [Column("Injuk")] public ExamInjukModel Injuk { get; set; }
        [Column("Status")] public ExamStatusModel Status { get; set; }
    }
}
