/*
 * Pairs a cspModels.Cs2002 Ch value with a La value in one object.
 */
namespace ClickSocketDaemon.Models {
  public class ChLa {
    public cspModels.Cs2002.Ch Ch { get; set;}
    public cspModels.Cs2002.La La { get; set;}
  }
}
