/// <summary>
/// Name/value pair from which clsData builds SQL and which BuscaParametros returns.
/// </summary>
public class parametros {
    public string Valor { get; set; }
    public string Nome { get; set; }
}
