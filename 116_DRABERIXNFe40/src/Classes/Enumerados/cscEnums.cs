/*
 * Declares the integer-backed enumerations of the NFe40 namespace, covering issue purpose,
 * environment, payment, freight, goods origin, ICMS, PIS and ISSQN tax codes, table and file
 * kinds, and the stored note status. Every member has an explicit value, and many sets start at 1
 * or skip numbers, so code that stores, sends or casts these enums depends on each member's
 * number, not on its position. No type here has behaviour; the second namespace block reopens the
 * same namespace and adds StatusNFE and EntradaSaida.
 */
namespace DRABERIX.NFe40.Classes.Enumerados
{
    public enum FinalidadeEmissao
    {
        /// <summary>
        /// No member has the value 0, so default(FinalidadeEmissao), as in an unassigned field, is
        /// 0 and Enum.IsDefined reports it as undefined. The same holds for every enum here whose
        /// values begin at 1.
        /// </summary>
        normal = 1,
        complementar = 2,
        ajuste = 3,
        devolucaoRetorno = 4
    }

    public enum TipoAmbiente
    {
        producao = 1,
        homologacao = 2
    }

    public enum IndicadorIntermediador
    {
        semIntermediador = 0,
        emSitePlataformaTerceiros = 1
    }

    public enum ModeloDocumentoFiscal
    {
        naoFiscal = 0,
        fiscalPDV = 1,
        fiscalECF = 2
    }

    public enum TipoDocFiscal
    {
        entrada = 0,
        saida = 1
    }

    public enum IdentDestinoOperacao
    {
        operacaoInterna = 1,
        operacaoInterestadual = 2,
        operacaoComExterior = 3
    }

    public enum TipoImpressaoDANFE
    {
        retrato = 1,
        paisagem = 2,
        simplificado = 3,
        danfeNfce = 4,
        danfeNfceEmail = 5
    }

    public enum IncentivoFiscal
    {
        sim = 1,
        nao = 2
    }

    public enum FormaDePagamento
    {
        dinheiro = 1,
        cheque = 2,
        cartaoDeCredito = 3,
        cartaoDeDebito = 4,
        creditoLoja = 5,
        /// <summary>
        /// Values jump from 5 to 10 and from 15 to 90, so (FormaDePagamento)7 compiles and runs but
        /// names no member. FormaPagamento below is a separate enum whose values 0 to 2 do not line
        /// up with these.
        /// </summary>
        valeAlimentacao = 10,
        valeRefeicao = 11,
        valePresente = 12,
        valeCombustivel = 13,
        DuplicataMercantil = 14,
        BoletoBancario = 15,
        SemPagamento = 90,
        outros = 99
    }

    public enum FormaEmissaoNFe
    {
        normal = 1,
        contingenciaFs = 2,
        contingenciaScan = 3,
        contingenciaDpec = 4,
        contingenciaFsda = 5,
        contingenciaSvcAN = 6,
        contingenciaSvcRs = 7,
        /// <summary>
        /// The value 8 is skipped: contingenciaSvcRs is 7 and contingenciaOffline is 9.
        /// </summary>
        contingenciaOffline = 9
    }

    public enum ModalidadeFrete
    {
        porContaEmitente = 0,
        porContaDestinatarioRemetente = 1,
        porContaTerceiros = 2,
        transporteProprioPorContaDoRemetente = 3,
        transporteProprioPorContaDoDestinatario = 4,
        semFrete = 9
    }

    public enum OrigemMercadoria
    {
        nacional = 0,
        estrangeiraImpDireta = 1,
        estrangeiraAdqMercInterno = 2,
        nacionalMercDeImpSuperior40Inferior70 = 3,
        nacionalProducaoBasicaDosAjustes = 4,
        nacionalMercDeImpInferior40 = 5,
        estrangeiraImpDiretaSemSimilarNacional = 6,
        estrangeiraAdqMercadoInternoSemSimilarNacional = 7,
        nacionalMercDeImpSuperior70 = 8
    }

    public enum ModalidadeBaseCalculoIcms
    {
        margemVlrAgregado = 0,
        pauta = 1,
        precoTabeladoMax = 2,
        valorOperacao = 3
    }

    public enum ModalidadeBaseCalculoIcmsSubTrib
    {
        precoTabeladoOuMaxSugerido = 0,
        listaNegativa = 1,
        listaPositiva = 2,
        listaNeutra = 3,
        margemValorAgregado = 4,
        /// <summary>
        /// ModalidadeBaseCalculoIcms also has pauta and valorOperacao, but there they are 1 and 3,
        /// against 5 and 6 here. Converting between the two enums must therefore go by name;
        /// casting through int would turn pauta (1) into listaNegativa.
        /// </summary>
        pauta = 5,
        valorOperacao = 6
    }

    public enum MotivoDesoneracaoIcms
    {
        taxi = 1,
        /// <summary>
        /// The value 2 is skipped between taxi and produtorAgropecuario.
        /// </summary>
        produtorAgropecuario = 3,
        frotistaLocadora = 4,
        diplomaticoConsular = 5,
        utilitarioMotocicletasAmazoniaOcidentalAreasDeLivreComercio = 6,
        suframa = 7,
        vendaAOrgaoPublico = 8,
        outros = 9,
        deficienteCondutor = 10,
        deficienteNaoCondutor = 11,
        orgaoFomentoDesenvolvimentoAgropecuario = 12
    }

    public enum ProcessoEmissaoNFe
    {
        aplicativoContribuinte = 0,
        avulsaFisco = 1,
        avulsaContribComCertificado = 2,
        contribComAplicativoFisco = 3
    }

    public enum IndicaConsumidorFinal
    {
        nao = 0,
        sim = 1
    }

    public enum IndicadorPresencaConsumidor
    {
        naoAplica = 0,
        presencial = 1,
        naoPresencialInternet = 2,
        naoPresencialTeleatendimento = 3,
        nfceEntregaDomicilio = 4,
        /// <summary>
        /// This name contains accented letters, so ToString returns them and Enum.Parse by name
        /// must match them exactly.
        /// </summary>
        operaçãoPresencialForaDoEstabelecimento = 5,
        naoPresencialOutros = 9
    }

    public enum IndicadorExigibilidadeIss
    {
        exigivel = 1,
        naoIncidencia = 2,
        isencao = 3,
        exportacao = 4,
        imunidade = 5,
        suspensaDecisaoJudicial = 6,
        suspensaProcessoAdministrativo = 7
    }

    public enum IndicadorIEDestinatario
    {
        contribuinteIcms = 1,
        contribuinteIsento = 2,
        /// <summary>
        /// Values jump from 2 to 9, so 3 through 8 name no member.
        /// </summary>
        naoContribuinte = 9
    }

    public enum SituacaoTributariaIssqn
    {
        normal = 0,
        retida = 1,
        substituta = 2,
        isenta = 3
    }

    public enum RegimeTributario
    {
        simplesNacional = 1,
        simplesNacionalExcessoReceitaBruta = 2,
        regimeNormal = 3
    }

    public enum CodigosTributacaoIcms
    {
        /// <summary>
        /// Each name ends in the member's own number, but casting to int gives 0 here, not the two
        /// digits 00. Formatting the int with two digits, as ToString("00"), yields 00, 10, 20 and
        /// so on.
        /// </summary>
        tributadaIntegralmente00 = 0,
        tributadaCobrancaPorSubstituicao10 = 10,
        tributadaComReducaoBaseCalculo20 = 20,
        isentaOuNaoTributadaComCobrancaSubTributaria30 = 30,
        isenta40 = 40,
        naoTributada41 = 41,
        suspensao50 = 50,
        diferimento51 = 51,
        cobradoAnteriormenteSubTributaria60 = 60,
        reducaoBaseCalculoComCobrancaSubTributaria70 = 70,
        outros90 = 90
    }

    public enum CodigoSituacaoTributariaPis
    {
        nulo = 0,  // Para validar a falta do valor
        operacaoTributavelAliquotaNormal = 1,
        operacaoTributavelAliquotaDiferenciada = 2,
        operacaoTributavel = 3,
        operacaoTributavelMonofasica = 4,
        /// <summary>
        /// The value 5 is skipped between operacaoTributavelMonofasica and
        /// operacaoTributavelAliqZero.
        /// </summary>
        operacaoTributavelAliqZero = 6,
        operacaoIsentaContribuicao = 7,
        operacaoSemIncidenciaContribuicao = 8,
        operacaoComSuspensaoContribuicao = 9,
        outrasOperacoes = 99
    }

    public enum Esquemas
    {
        envio = 0,
        cancelamento = 1
    }

    public enum FormaPagamento
    {
        aVista = 0,
        aPrazo = 1,
        outros = 2
    }

    public enum FormaImportacao
    {
        importacaoContaPropria = 1,
        importacaoContaOrdem = 2,
        importacaoEncomenda = 3
    }

    public enum OrigemProcesso
    {
        sefaz = 0,
        justicaFederal = 1,
        justicaEstadual = 2,
        secexOuRFB = 3,
        outros = 9
    }

    public enum NomesTabelas
    {
        /// <summary>
        /// Values run from 0 to 36 without gaps. Because each one is written out, a new member
        /// needs its own unused number; reusing one would make two names share a value.
        /// </summary>
        cancNFe = 0,
        conSitNFe = 1,
        COFINS = 2,
        COFINSAliq = 3,
        det = 4,
        dest = 5,
        enderDest = 6,
        enderEmit = 7,
        entrega = 8,
        enviNFe = 9,
        emit = 10,
        emit_IE = 11,
        ICMS = 12,
        ICMS00 = 13,
        ICMSTot = 14,
        ide = 15,
        imposto = 16,
        infAdic = 17,
        infNFe = 18,
        infCanc = 19,
        infCons = 20,                
        infInut = 21,
        lacres = 22,
        nfe = 23,
        PIS = 24,
        PISAliq = 25,
        prod = 26,
        reboque = 27,
        retirada = 28,
        total = 29,
        transp = 30,
        transporta = 31,
        veicTransp = 32,
        vol = 33,
        consStatServ = 34,
        formaPgto = 35,
        infEvento = 36
    }

    public enum TipoGeracao
    {
        individual = 0,
        lote = 1
    }

    public enum TipoArquivo
    {
        cabecalho = 0,
        Recepcao = 1,
        RetRecepcao = 2,
        Cancelamento = 3,
        Inutilizacao = 4,
        Consulta = 5,
        StatusServico = 6,
        ConsCadastro = 7,
        EnviNFe = 8,
        RecepcaoEventoCCe = 9,
        /// <summary>
        /// C# allows the trailing comma after the last member, and it adds no member.
        /// </summary>
        RecepcaoEventoCancelamento = 10,
    }

    public enum RegimeEspecialTributacao
    {
        microempresaMunicipal = 1,
        estimativa = 2,
        sociedadeDeProfissionais = 3,
        cooperativa = 4,
        mei = 5,
        meEpp = 6
    }

    public enum ViaTranspInternacional
    {
        maritima = 1,
        fluvial = 2,
        lacustre = 3,
        aerea = 4,
        postal = 5,
        ferroviaria = 6,
        rodoviaria = 7,
        condutoRedeTransmissao = 8,
        meiosProprios = 9,
        entradaSaidaFicta = 10
    }
}

namespace DRABERIX.NFe40.Classes.Enumerados
{
    /// <summary>
    /// Note status stored in NOTA.CODSTATUSNFE (4 is written with the receipt, 7 is authorized, 8 cancelled,
    /// 11 is stored with the denied flag).
    /// </summary>
    public enum StatusNFE
    {
        /// <summary>
        /// Codes below 4, and the codes 5 and 10, have no member, so such a stored value cast to
        /// StatusNFE is an unnamed number.
        /// </summary>
        AguardandoRetorno = 4,
        NFeRejeitada = 6,
        Autorizado = 7,
        CanceladoPelaSEFAZ = 8,
        FalhaCancelamento = 9,
        Denegado = 11
    }

    /// <summary>
    /// Purposes of a note (finNFe) that are sent with no payment (tPag 90).
    /// </summary>
    public enum EntradaSaida
    {
        /// <summary>
        /// Each value equals the FinalidadeEmissao member with the same number (2 complementar, 3
        /// ajuste, 4 devolucaoRetorno). A cast such as (FinalidadeEmissao)EntradaSaida.compra
        /// therefore yields complementar, even though the names differ.
        /// </summary>
        compra = 2,
        ajuste = 3,
        devolucao = 4
    }
}
