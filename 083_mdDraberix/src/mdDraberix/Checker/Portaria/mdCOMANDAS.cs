namespace mdDraberix.Checker.Portaria {
  /// <summary>
  /// Declares no members, so instances carry no tab data.
  /// </summary>
  public class mdCOMANDAS {

  }
}
