/*
 * Return codes known to the message table, with explicit numbers that are not consecutive: 0, 1, 2
 * and 12, then a scattered range from 43 to 91. Casting an integer that is not listed, such as 52,
 * still succeeds. Enum.IsDefined returns false for it, and its ToString gives the bare number.
 */
namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// Return codes known to ReturnMessageTable.
    /// </summary>
    public enum TipoRetorno
    {
        Erro = 0,
        Sucesso = 1,
        Metodo = 2,
        TimeOut = 12,
        CodigoProdutoInvalido = 43,
        DescricaoProdInvalida = 44,
        UnidadeProdInvalida = 45,
        CFOPInvalido = 46,
        ValorProdInvalido = 47,
        ValorDescAcresInvalido = 48,
        ValorFormaPagtoInvalido = 49,
        CodCredenciadoraInvalido = 50,
        CNPJEmitenteInvalido = 51,
        SignACInvalida = 53,
        TagInvalida = 54,
        NomeConsumidorInvalido = 55,
        QtdProdInvalido = 56,
        NumCaixaInvalido = 59,
        IEEmitenteInvalida = 60,
        CodigoICMSInvalido = 63,
        PisInvalido = 64,
        CofinsInvalido = 65,
        NatOperacaoInvalida = 66,
        CPFDestinatarioInvalido = 68,
        DLLInvalida = 69,
        DLLInicializacaoInvalida = 70,
        ConfigInvalida = 72,
        EstruturaIncorreta = 74,
        RegimeTributarioIncorreto = 75,
        NCMInvalido = 76,
        GTINInvalido = 77,
        OrigemIcmsInvalida = 78,
        AliquotaICMSInvalida = 79,
        PercAliqPisInvalida = 80,
        BCPisInvalida = 82,
        PercAliqCofinsInvalida = 83,
        VlrAliqCofinsInvalida = 84,
        BCCofinsInvalida = 85,
        MosFormPagtoInvalida = 88,
        TotalInvalido = 90,
        CstIcmsInvalido = 91
    }
}
