namespace Draberix.Automacao.ECF
{
    // Code names BemaECF2100 uses; the numbers are those of the RetornoIF message table and of the
    // IECF.RetornaStatus requests.

    internal static class Retorno
    {
        internal static class Operacao
        {
            public const int NAK = 0;
            public const int ACK = 1;
            /// <summary>Status request asking whether the printer is free for a reading.</summary>
            public const int EnvioRapidoStatus = 27;
        }
    }

    internal static class Enumeracoes
    {
        internal static class CodigosErroECF
        {
            /// <summary>"Erro do Método."</summary>
            public const int RetornoInvalido = 2;
        }
    }
}

namespace Draberix.Automacao.ECF.EnumeradoresIF
{
    /// <summary>
    /// IECF.RetornaStatus requests, numbered as the comments in BemaECF2100.RetornaStatus give them.
    /// </summary>
    public enum TipoStatusIF
    {
        StaReducaoZEmitida = 11,
        StaReducaoZDiaFiscalAnterior = 12,
        StaPapelPresente = 13,
        StaGavetaAberta = 14,
        StaEcfLigado = 19,
        StaCupomFiscal = 22,
        StaCupomNaoFiscal = 23,
        StaDllFabricante = 24,
        StaModoFiscal = 25,
        StaTSDisponivel = 26,
        StaTSLeitura = 27,
        StaTSLeituraDoc = 28,
        StaTSImpLeitura = 29,
        StaTSImpDoc = 30,
        StaTSFuncDiferente = 33,
        StaTSImpLeituraReduzida = 35,
        StaReducaoZDia = 36,
        ReducaoZDia = StaReducaoZDia
    }
}
