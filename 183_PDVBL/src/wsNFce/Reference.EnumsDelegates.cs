using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PDV.BL.wsNFce
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2102.0")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum CodigoSituacaoTributariaIpi
    {
        entradaComRecuperacaoDeCredito,
        entradaTributadaComAliquotaZero,
        entradaIsenta,
        entradaNaoTributada,
        entradaImune,
        entradaComSuspensao,
        outrasEntradas,
        saidaTributada,
        saidaTributadaComAliquotaZero,
        saidaIsenta,
        saidaNaoTributada,
        saidaImune,
        saidaComSuspensao,
        outrasSaidas
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2102.0")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum CodigosTributacaoIcms
    {
        tributadaIntegralmente00,
        tributadaCobrancaPorSubstituicao10,
        tributadaComReducaoBaseCalculo20,
        isentaOuNaoTributadaComCobrancaSubTributaria30,
        isenta40,
        naoTributada41,
        suspensao50,
        diferimento51,
        cobradoAnteriormenteSubTributaria60,
        reducaoBaseCalculoComCobrancaSubTributaria70,
        outros90
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2102.0")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum IndicadorExigibilidadeIss
    {
        exigivel,
        naoIncidencia,
        isencao,
        exportacao,
        imunidade,
        suspensaDecisaoJudicial,
        suspensaProcessoAdministrativo
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2102.0")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum ModalidadeBaseCalculoIcms
    {
        margemVlrAgregado,
        pauta,
        precoTabeladoMax,
        valorOperacao
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2102.0")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum ModalidadeBaseCalculoIcmsSubTrib
    {
        precoTabeladoOuMaxSugerido,
        listaNegativa,
        listaPositiva,
        listaNeutra,
        margemValorAgregado,
        pauta
    }

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteDadosNFeCompletedEventHandler(object sender, ConverteDadosNFeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteEventoCancelamento2CompletedEventHandler(object sender, ConverteEventoCancelamento2CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteEventoCancelamentoCompletedEventHandler(object sender, ConverteEventoCancelamentoCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteEventoCartaCorrecao2CompletedEventHandler(object sender, ConverteEventoCartaCorrecao2CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteEventoCartaCorrecaoCompletedEventHandler(object sender, ConverteEventoCartaCorrecaoCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteInutilizacaoCompletedEventHandler(object sender, ConverteInutilizacaoCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteNotasInutilizadasCompletedEventHandler(object sender, ConverteNotasInutilizadasCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteStructDadosNFeCompletedEventHandler(object sender, ConverteStructDadosNFeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.7.2046.0")]
    public delegate void ConverteStructInutilizacaoCompletedEventHandler(object sender, ConverteStructInutilizacaoCompletedEventArgs e);
}
