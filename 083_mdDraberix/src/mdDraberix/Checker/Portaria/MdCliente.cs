/*
 * Pairs a tab code with a client name and client code, which start as null and -1.
 */
namespace mdDraberix.Checker.Portaria {
  public class MdCliente {
    public string nomeCliente;
    public int codCliente;
    public int codComanda;
    public MdCliente(int codComanda) {
      nomeCliente = null;
      codCliente = -1;
      this.codComanda = codComanda;
    }
  }
}
