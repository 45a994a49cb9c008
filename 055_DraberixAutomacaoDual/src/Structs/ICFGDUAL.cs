namespace Draberix.Automacao.Dual.Structs
{
    /// <summary>
    /// Configuração de um driver Dual: largura das fontes (caracteres por linha), modo da gaveta e gravação.
    /// </summary>
    public interface ICFGDUAL
    {
        int FontePequena { get; }
        int FonteNormal { get; }
        int FonteGrande { get; }
        string ModoGaveta { get; set; }
        RetornoDual Salvar();
    }
}
