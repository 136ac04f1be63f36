/*
 * Holds an Id and Pw pair; IsAnyEmpty is true when either is null or empty, though whitespace
 * counts as filled.
 */
namespace ClickSocketDaemon.Models {
  public class HsAccount {
    public string Id { get; set;}
    public string Pw { get; set;}

    public bool IsAnyEmpty() {
      return string.IsNullOrEmpty(Id) || string.IsNullOrEmpty(Pw);
    }
  }
}
