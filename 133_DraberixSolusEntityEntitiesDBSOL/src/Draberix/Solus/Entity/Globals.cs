using Draberix.Log_Events;

namespace Draberix.Solus.Entity
{
  /// <summary>
  /// Globals: Para facilitar o uso de variáveis Globais
  /// </summary>
  public static class Globals
  {
    public static bool ExecuteDoEvents { get; set; }
    /// <summary>
    /// One instance shared across the process, created before Globals is first used.
    /// </summary>
    public static LogEvents Log = new LogEvents();
  }
}
