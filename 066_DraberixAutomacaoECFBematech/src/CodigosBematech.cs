/*
 * Names the numeric codes that BemaECF and BemaECF2100 use: RetornoIF message numbers,
 * IECF.RetornaStatus requests and BemaFI32.dll parameter values, plus one string-to-decimal
 * extension. Everything is internal except TipoStatusIF. Several names share one number, which
 * matters because a switch cannot hold two labels with the same constant, and Enum.ToString of a
 * shared value may return either name.
 */
using System;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF
{
    // Code names BemaECF2100 uses; the numbers are those of the RetornoIF message table and of the
    // IECF.RetornaStatus requests.

    internal static class Retorno
    {
        internal static class Operacao
        {
            /// <summary>
            /// NAK and ACK equal the 0 and 1 used for failure and success elsewhere in these
            /// tables, so as ints they compare equal to TipoRetorno.falha and TipoRetorno.sucesso.
            /// </summary>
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
        /// <summary>
        /// ReducaoZDia (32) is declared after StaReducaoZDia (36), out of numeric order.
        /// RetornaStatus receives the values, so declaration order has no effect.
        /// </summary>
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
        ReducaoZDia = 32
    }
}

namespace Draberix.Automacao.ECF.Bematech
{
    // Code names BemaECF and BemaECF2100 use. The numbers are those of the RetornoIF message table
    // (where BemaECF answers with a literal in the same place, that number), or IECF.RetornaStatus
    // requests, or BemaFI32.dll parameters.

    internal enum RetornosIF
    {
        /// <summary>
        /// Listed in ascending order from 118 to 458. Some numbers recur in the enums below; 258,
        /// for example, is also in ErrosIF, eRetornoEcf, eMsgRetorno and Mensagens, so an int equal
        /// to it matches all of those names.
        /// </summary>
        CupomAberto = 118, CupomNaoFiscalAberto = 119, CupomRecebimentoAberto = 120, CupomVinculadoAberto = 121,
        CupomFechado = 122, CupomNaoFiscalFechado = 123, ReducaoZEmitida = 128, DllFabricanteNaoEncontrada = 247,
        EcfDesligada = 258, ErroPapelAcabando = 262, DllFabricanteOk = 263, EcfLigada = 264, ImpPapelPresente = 265,
        ReducaoZNOEmitida = 266, ModoFiscal = 273, ModoNaoFiscal = 274, EsperaDados = 283, EsperaDadosDocumento = 284,
        ConImpressoraOcupada = 285, ConImpressoraOcupadaDocumento = 286, NenhumaReducaoZNoModoEsperaParaHoje = 302,
        ExecutaReducaoZ = 304, NaoExecutarReducaoZ = 305, GavetaAberta = 306, GavetaFechada = 307,
        CancelamentoCaixaAberto = 322, ReducaoZNoModoEsperaParaHoje = 458
    }

    internal enum TipoRetorno { indefinido = -1, falha = 0, sucesso = 1, dllSintegraNaoEncontrada = 27, dllsSintegraLocalizadas = 263 }

    internal enum TipoErrosIF { Critico = 0, Erro = 2 }

    internal enum TipoMensagemErro { erroExcecao = 2 }

    internal enum Metodos { Indefinido = -1, NaoExecutado = 0, Executado = 1 }

    internal enum SIGLA_IF { Desconhecido = -1 }

    internal enum RetornAviso { CodigoAliquotaTrocado = 250 }

    internal enum ErrosIF { RetornoBaixoNivel = 258, ParamaetroInvalidoCodStatus = 277, MsgValidacaoImpressaoDataInicialMaiorQueDataFinal = 321 }

    internal enum eRetornoEcf { RetOk = 1, CnfAberto = 119, CcdAberto = 120, PapelAcabando = 251, EcfDesligado = 258, EcfLigado = 264, cnfVincBaixado = 322 }

    internal enum eMsgRetorno
    {
        ErroInesperado = 2, ErroFpgTotalizadorInvalido = 14, ErroAcrDescTotCupom = 157, ErroCancelaCupomNCnf = 165,
        EcfSemErro = 258, ErroAcrDescItemCupom = 320, MsgDataFinalMenorInicial = 321, ErroDiretorioSintegra = 323,
        ErroFpgInvalido = 342, ErroCancelaCupomSemCupom = 567
    }

    internal enum Mensagens
    {
        /// <summary>
        /// ErroGenerico and FuncaoNaoExecutada are both 0, so (Mensagens)0 may print as either
        /// name.
        /// </summary>
        ErroGenerico = 0, FuncaoNaoExecutada = 0, Erro_Inesperado = 2, ParametroInvalido = 3, Aliquota_Nao_Programada = 4,
        Erro_Link = 6, ECF_Desligada = 7, Valor_Maior_Zero = 117, QtdeInvalida = 255, Perda_de_Conec = 258,
        Nao_Achou_Memoria = 289, ValorInvalido = 319
    }

    internal enum TiposErros
    {
        tnf = 14, naoInformadoCodigo = 131, naoInformadoDescricao = 132, naoInformadoUnidade = 221, valorNegativo = 246,
        valorInvalidoParametros = 257, valorInvalido = 319, diretorioInexistenteOuSemPermissao = 323, invalidoFormaPgto = 342,
        erroSintaxe = 397, indiceInvalidoParaCancelamento = 570
    }

    internal enum Avisos { Aviso_Nao_Identificado = -1, ECF_RegistrosExcedidos = 72, ECF_Aviso_Papel_Acabando = 251, Reducao_Z_Imprimida = 266 }

    /// <summary>IECF.RetornaStatus requests.</summary>
    internal enum eOpcStatusECF { StatusCNFAberto = 23, StatusComprovanteCNF = 33, StatusCNFVincBaixado = 33 }

    internal static class eCodPortaCOM
    {
        /// <summary>Status request asking whether the printer is free for a reading.</summary>
        public const int IF_JSwitch = 27;
    }

    /// <summary>Bematech_FI_AcionaGuilhotina modes.</summary>
    internal enum eGuilhotinaCortar { CorteParcial = 0, CorteTotal = 1 }

    internal static class eCodRetorno
    {
        /// <summary>
        /// eCodRetorno.Geral and eCodRetorno.ECF.Geral are different classes with the same simple
        /// name; write the full path to pick one.
        /// </summary>
        internal static class Geral
        {
            public const int MetodoLancouExcecao = 0;
        }

        internal static class ECF
        {
            internal static class Geral
            {
                /// <summary>
                /// ExceptionFatal is 0, the same as eCodRetorno.Geral.MetodoLancouExcecao, while
                /// Excecao is 2, so two similar names stand for different numbers.
                /// </summary>
                public const int ExceptionFatal = 0;
                public const int Sucesso = 1;
                public const int Excecao = 2;
                public const int ErroDeComunicacao = 258;
                public const int TarefaEmAndamento = 283;
                public const int LeituraMemoriaFiscalFalha = 438;
            }
        }
    }

    internal static class StringFormataDecimal
    {
        /// <summary>
        /// Digits with two implied decimals, as ECF.FormataDecimal reads them: "12345" is 123.45.
        /// </summary>
        public static decimal FormataDecimal(this string valor)
        {
            // The fill width of 18 matches the mask's 16 digit places plus the 2 after the comma,
            // and ToDecimal(2) reads two decimals. A null valor throws at Trim, because Trim is an
            // instance call on string.
            return valor.Trim().FillToLeft('0', 18).ToMasked("NNNNNNNNNNNNNNNN,NN").ToDecimal(2);
        }
    }
}
