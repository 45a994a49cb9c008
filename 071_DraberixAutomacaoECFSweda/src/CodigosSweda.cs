namespace Draberix.Automacao.ECF.Sweda
{
    // Code names SwedaEcf uses. The numbers are those of the RetornoIF message table, of the
    // IECF.RetornaStatus requests (the numbers SIMUECF.RetornaStatus answers) or Convecf.dll returns.

    internal enum CodMensagemECF
    {
        Z0001_SEM_RETORNO = -1,
        Z0000_RETORNO_EXCEPTION = 0,
        X1062_STATUS_OK = 1,
        X1063_STATUS_OK = 1,
        X1064_STATUS_OK = 1,
        X1065_STATUS_OK = 1,
        X0002_EXCEPTION = 2,
        X0005_ALIQUOTA_NAO_CADASTRADA = 4,
        X0009_ALQ_NAO_PROG = 4,
        X0029_DATA_INV_LEITURA = 321,
        X0030_RG_NAO_IMP = 125,
        X0031_RG_NAO_CAD = 169,
        X0003_IMPRESSORA_NAO_RESPONDE = 258,
        X1066_RG_ENCERRADO = 125,
        E1030_SEM_CUPOM_ABERTURA = 122,
        C2001_CUPOM_FISCAL_ABERTO = 118,
        C2015_NOTA_DE_CONSUMIDOR_ABERTA = 119,
        C2010_VENDA_OFF = 155,
        C1006_DOC_FINALIZADO_NAO_IMP = 160,
        C1050_FIM_MF = 110,
        C1054_FORMA_PAGTO_ABERTA = 445,
        X1052_FORMA_PAGTO_ABERTA = 445,
        C1055_INICIO_EMISSAO = 185
    }

    internal static class Mensagem
    {
        public const int COMANDO_NAO_VERIFICADO = -27;
        public const int REQUISICAO_EXECUTADA_COM_ERRO = 0;
        public const int REQUISICAO_REGISTRADA_COM_SUCESSO = 1;
        public const int MensagemException = 2;
        public const int ErroInesperadoObtendoDadosImpressora = 0;
        public const int ECFDesligado = 7;
        public const int ComandoNaoSuportadoPelaLbraryDestaClasse = 54;
        public const int ECFEstaEmModoDeCupomFiscal = 118;
        public const int ECFEstaEmModoDeComprovanteNaoFiscal = 119;
        public const int ECFNaoEstaEmModoDeCupomFiscal = 122;
        public const int ECFNaoEstaEmModoDeComprovanteNaoFiscal = 123;
        public const int ErroRZPendente = 128;
        public const int DocumentoFiscalPendenteDeFechamento = 160;
        public const int DLLFabricanteInativa = 247;
        public const int GavetaDesconectada = 254;
        public const int ECFSemPapel = 262;
        public const int DLLFabricanteAtiva = 263;
        public const int ECFLigado = 264;
        public const int ImpressoraPapelPresente = 265;
        public const int ReducaoZRealizada = 266;
        public const int GavetaConectada = 272;
        public const int ModoFiscal = 273;
        public const int ModoNaofiscal = 274;
        public const int Leitura = 283;
        public const int LeituraDoc = 284;
        public const int ImpLeitura = 285;
        public const int ImpLeituraDoc = 286;
        public const int MemoriaFiscalPresente = 288;
        public const int MemoriaFiscalAusente = 289;
        public const int FitaDetalheAssinada = 290;
        public const int FitaDetalheNaoAssinadaOuNaoInstalada = 291;
        public const int FitaDetalheMemFiscalDisponivel = 292;
        public const int FitaDetalheMemFiscalIndisponivel = 293;
        public const int UsuarioProgramado = 295;
        public const int UsuarioNaoProgramado = 277;
        public const int DiaAberto = 302;
        public const int DiaFechado = 303;
        public const int GavetaFechada = 306;
        public const int GavetaAberta = 307;
    }

    /// <summary>IECF.RetornaStatus requests.</summary>
    internal enum Status
    {
        MemoriaFiscalPresente = 1, MemoriaFitaDetalhePresente = 2, MemoriaFitaDetalheDisponivel = 4, UsuarioProgramado = 7,
        DiaFiscal = 10, ReducaoZ = 11, PapelPresente = 13, GavetaAberta = 14, ECFLigado = 19, CupomFiscal = 22,
        ComprovanteNaoFiscal = 23, DLLFabricanteAtiva = 24, ModoFiscal = 25, Leitura = 27, LeituraDoc = 28, ImpLeitura = 29,
        ImpDoc = 30, ImpLeituraX = 32, TipoDocumentoAtual = 33, ImpLeituraReduzido = 35, ReducaoZDia = 36
    }

    /// <summary>Further status requests SwedaEcf makes; RetornaStatus has no case for them.</summary>
    internal enum StatusIF
    {
        PreCupomGerencialMedioPagamento = 40, PreCupomGerencial = 41, MemoriaFiscalCheia = 42, DocFinalizadoNaoImpresso = 43, InicioEmissão = 44
    }
}
