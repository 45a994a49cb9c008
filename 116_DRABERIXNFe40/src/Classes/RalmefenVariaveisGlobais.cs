/*
 * Enums of fixed codes for tax situations, payment, emission, transport and ISS, plus internal
 * selectors for schemas, table names, file kinds and field types. Many members carry explicit
 * values, so casting to int yields the number written. Where values are left implicit, C# numbers
 * each member as the previous one plus one, starting from 0 for the first, so reordering or
 * inserting members changes stored numbers. Leading zeros such as 01 or 09 are plain decimal
 * literals in C#. An unset enum field is 0, which several of these types do not name.
 */
namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Card brands run from 1 to 9, with a jump to 99 for Outros; no member is 0, so an unset value
    /// names none of them.
    /// </summary>
    public enum EnmBandeiraCartao
    {
        Visa = 1,
        Mastercard = 2,
        American_Express = 3,
        Sorocred = 4,
        Diners_Club = 5,
        Elo = 6,
        Hipercard = 7,
        Aura = 8,
        Cabal = 9,
        Outros = 99,
    }

    /// <summary>
    /// Values 1 to 4 and 6 to 9 follow the written literals, with no 5, and OUTRAS_OPERACOES is 99;
    /// NULO gives 0 a name, so an unset field reads as NULO.
    /// </summary>
    public enum EnmCOFINS_CodigoSituacaoTributariaCOFINS
    {
        NULO = 0,

        OPERACAO_TRIBUTAVEL_ALIQUOTA_NORMAL = 01,

        OPERACAO_TRIBUTAVEL_ALIQUOTA_DIFERENCIADA = 02,

        OPERACAO_TRIBUTAVEL = 03,

        OPERACAO_TRIBUTAVEL_MONOFASICA = 04,

        OPERACAO_TRIBUTAVEL_ALIQ_ZERO = 06,

        OPERACAO_ISENTA_CONTRIBUICAO = 07,

        OPERACAO_SEM_INCIDENCIA_CONTRIBUICAO = 08,

        OPERACAO_COM_SUSPENSAO_CONTRIBUICAO = 09,

        OUTRAS_OPERACOES = 99,
    }

    /// <summary>
    /// Implicit values: ENVIO is 0 and CANCELAMENTO is 1.
    /// </summary>
    public enum EnmEsquemas
    {
        ENVIO,

        CANCELAMENTO
    }

    /// <summary>
    /// Only NORMAL is explicit, so COMPLEMENTAR is 2, AJUSTE 3 and DEVOLUCAO_RETORNO 4.
    /// </summary>
    public enum EnmFinalidadeEmissao
    {
        NORMAL = 1,

        COMPLEMENTAR,

        AJUSTE,

        DEVOLUCAO_RETORNO,
    }

    /// <summary>
    /// The literals skip from 5 to 10 and from 13 to 99; a value such as 6 casts to this type
    /// without error but matches no member.
    /// </summary>
    public enum EnmFormaDePagamento
    {
        Dinheiro = 1,

        Cheque = 2,

        Cartao_de_Credito = 3,

        Cartao_de_debito = 4,

        Credito_loja = 5,

        Vale_alimentacao = 10,

        Vale_refeicao = 11,

        Vale_presente = 12,

        Vale_combustivel = 13,

        Outros = 99
    }

    /// <summary>
    /// Values run from 1 to 7, then 9; CONTINGENCIA_OFFLINE is 9, not 8.
    /// </summary>
    public enum EnmFormaEmissaoNFE
    {
        NORMAL = 1,

        CONTINGENCIA_FS = 2,

        CONTINGENCIA_SCAN = 3,

        CONTINGENCIA_DPEC = 4,

        CONTINGENCIA_FSDA = 5,

        CONTINGENCIA_SVC_AN = 6,

        CONTINGENCIA_SVC_RS = 7,

        CONTINGENCIA_OFFLINE = 9
    }

    public enum EnmFormaImportacao
    {
        Importacao_Conta_Propria = 1,

        Importacao_Conta_Ordem = 2,

        Importacao_Encomenda = 3
    }

    /// <summary>
    /// Starts at 0, unlike EnmFormaDePagamento, so A_VISTA is also the value of an unset field.
    /// </summary>
    public enum EnmFormaPagamento
    {
        A_VISTA = 0,

        A_PRAZO = 1,

        OUTROS = 2,
    }

    /// <summary>
    /// Each name ends in its two-digit code, but the value is an int, so TRIBUTADA_INTEGRALMENTE_00
    /// casts to 0 and ISENTA_40 to 40; writing "00" needs the int padded to two digits, for example
    /// with ToString("00").
    /// </summary>
    public enum EnmICMS_CodigosTributacaoICMS
    {
        TRIBUTADA_INTEGRALMENTE_00 = 00,

        TRIBUTADA_COBRANCA_POR_SUBSTITUICAO_10 = 10,

        TRIBUTADA_COM_REDUCAO_BASE_CALCULO_20 = 20,

        ISENTA_OU_NAO_TRIBUTADA_COM_COBRANCA_SUB_TRIBUTARIA_30 = 30,

        ISENTA_40 = 40,

        NAO_TRIBUTADA_41 = 41,

        SUSPENSAO_50 = 50,

        DIFERIMENTO_51 = 51,

        COBRADO_ANTERIORMENTE_SUB_TRIBUTARIA_60 = 60,

        REDUCAO_BASE_CALCULO_COM_COBRANCA_SUB_TRIBUTARIA_70 = 70,

        OUTROS_90 = 90
    }

    /// <summary>
    /// Values run from 0 to 3; MARGEM_VALOR_AGREGADO is 0 here but 4 in the substitution enum
    /// below, so converting between the two by number would change meaning.
    /// </summary>
    public enum EnmICMS_ModalidadeBaseCalculoICMS
    {
        MARGEM_VALOR_AGREGADO = 00,

        PAUTA = 01,

        PRECO_TABELADO_MAX = 02,

        VALOR_OPERACAO = 03,
    }

    public enum EnmICMS_ModalidadeBaseCalculoICMSSubTrib
    {
        PRECO_TABELADO_OU_MAX_SUGERIDO = 00,

        LISTA_NEGATIVA = 01,

        LISTA_POSITIVA = 02,

        LISTA_NEUTRA = 03,

        MARGEM_VALOR_AGREGADO = 04,

        PAUTA = 05,
    }

    /// <summary>
    /// No member has an explicit value, so each is its position: Codigo_101 is 0, Codigo_108 is 7
    /// and Codigo_201 is 8. The code in a name can only be recovered from the name, for example via
    /// ToString, and inserting a member shifts every later number.
    /// </summary>
    public enum EnmISSQN_CodigoListaServicos
    {
        Codigo_101,

        Codigo_102,

        Codigo_103,

        Codigo_104,

        Codigo_105,

        Codigo_106,

        Codigo_107,

        Codigo_108,

        Codigo_201,

        Codigo_302,

        Codigo_303,

        Codigo_304,

        Codigo_305,

        Codigo_401,

        Codigo_402,

        Codigo_403,

        Codigo_404,

        Codigo_405,

        Codigo_406,

        Codigo_407,

        Codigo_408,

        Codigo_409,

        Codigo_410,

        Codigo_411,

        Codigo_412,

        Codigo_413,

        Codigo_414,

        Codigo_415,

        Codigo_416,

        Codigo_417,

        Codigo_418,

        Codigo_419,

        Codigo_420,

        Codigo_421,

        Codigo_422,

        Codigo_423,

        Codigo_501,

        Codigo_502,

        Codigo_503,

        Codigo_504,

        Codigo_505,

        Codigo_506,

        Codigo_507,

        Codigo_508,

        Codigo_509,

        Codigo_601,

        Codigo_602,

        Codigo_603,

        Codigo_604,

        Codigo_605,

        Codigo_701,

        Codigo_702,

        Codigo_703,

        Codigo_704,

        Codigo_705,

        Codigo_706,

        Codigo_707,

        Codigo_708,

        Codigo_709,

        Codigo_710,

        Codigo_711,

        Codigo_712,

        Codigo_713,

        Codigo_716,

        Codigo_717,

        Codigo_718,

        Codigo_719,

        Codigo_720,

        Codigo_721,

        Codigo_722,

        Codigo_801,

        Codigo_802,

        Codigo_901,

        Codigo_902,

        Codigo_903,

        Codigo_1001,

        Codigo_1002,

        Codigo_1003,

        Codigo_1004,

        Codigo_1005,

        Codigo_1006,

        Codigo_1007,

        Codigo_1008,

        Codigo_1009,

        Codigo_1010,

        Codigo_1101,

        Codigo_1102,

        Codigo_1103,

        Codigo_1104,

        Codigo_1201,

        Codigo_1202,

        Codigo_1203,

        Codigo_1204,

        Codigo_1205,

        Codigo_1206,

        Codigo_1207,

        Codigo_1208,

        Codigo_1209,

        Codigo_1210,

        Codigo_1211,

        Codigo_1212,

        Codigo_1213,

        Codigo_1214,

        Codigo_1215,

        Codigo_1216,

        Codigo_1217,

        Codigo_1302,

        Codigo_1303,

        Codigo_1304,

        Codigo_1305,

        Codigo_1401,

        Codigo_1402,

        Codigo_1403,

        Codigo_1404,

        Codigo_1405,

        Codigo_1406,

        Codigo_1407,

        Codigo_1408,

        Codigo_1409,

        Codigo_1410,

        Codigo_1411,

        Codigo_1412,

        Codigo_1413,

        Codigo_1501,

        Codigo_1502,

        Codigo_1503,

        Codigo_1504,

        Codigo_1505,

        Codigo_1506,

        Codigo_1507,

        Codigo_1508,

        Codigo_1509,

        Codigo_1510,

        Codigo_1511,

        Codigo_1512,

        Codigo_1513,

        Codigo_1514,

        Codigo_1515,

        Codigo_1516,

        Codigo_1517,

        Codigo_1518,

        Codigo_1601,

        Codigo_1701,

        Codigo_1702,

        Codigo_1703,

        Codigo_1704,

        Codigo_1705,

        Codigo_1706,

        Codigo_1708,

        Codigo_1709,

        Codigo_1710,

        Codigo_1711,

        Codigo_1712,

        Codigo_1713,

        Codigo_1714,

        Codigo_1715,

        Codigo_1716,

        Codigo_1717,

        Codigo_1718,

        Codigo_1719,

        Codigo_1720,

        Codigo_1721,

        Codigo_1722,

        Codigo_1723,

        Codigo_1724,

        Codigo_1801,

        Codigo_1901,

        Codigo_2001,

        Codigo_2002,

        Codigo_2003,

        Codigo_2101,

        Codigo_2201,

        Codigo_2301,

        Codigo_2401,

        Codigo_2501,

        Codigo_2502,

        Codigo_2503,

        Codigo_2504,

        Codigo_2601,

        Codigo_2701,

        Codigo_2801,

        Codigo_2901,

        Codigo_3001,

        Codigo_3101,

        Codigo_3201,

        Codigo_3301,

        Codigo_3401,

        Codigo_3501,

        Codigo_3601,

        Codigo_3701,

        Codigo_3801,

        Codigo_3901,

        Codigo_4001,
    }

    /// <summary>
    /// Only the first member is explicit: Operacao_Interna is 1, Operacao_Interestadual 2 and
    /// Operacao_Com_Exterior 3.
    /// </summary>
    public enum EnmIdentDestinoOperacao
    {
        Operacao_Interna = 1,

        Operacao_Interestadual,

        Operacao_Com_Exterior,
    }

    /// <summary>
    /// Sim is 1 and Nao is 2, unlike EnmIndicaConsumidorFinal, where Nao is 0 and Sim is 1; an
    /// unset field here is 0 and names neither.
    /// </summary>
    public enum EnmIncentivoFiscal
    {
        Sim = 1,

        Nao
    }

    public enum EnmIndicaConsumidorFinal
    {
        Nao = 0,

        Sim = 1,
    }

    /// <summary>
    /// Exigivel is 1, and the rest count up to Suspensa_Processo_Administrativo at 7.
    /// </summary>
    public enum EnmIndicadorExigibilidadeISS
    {
        Exigivel = 1,

        Nao_Incidencia,

        Isencao,

        Exportacao,

        Imunidade,

        Suspensa_Decisao_Judicial,

        Suspensa_Processo_Administrativo,
    }

    /// <summary>
    /// Contribuinte_Isento follows Contribuinte_ICMS and so is 2; Nao_Contribuinte jumps to 9.
    /// </summary>
    public enum EnmIndicadorIEDestinatario
    {
        Contribuinte_ICMS = 1,

        Contribuinte_Isento,

        Nao_Contribuinte = 9,
    }


    /// <summary>
    /// Values run from 0 to 4, then Nao_Presencial_Outros is 9.
    /// </summary>
    public enum EnmIndicadorPresencaConsumidor
    {
        Nao_Aplica = 0,

        Presencial = 1,

        Nao_Presencial_Internet = 2,

        Nao_Presencial_Teleatendimento = 3,

        // Aplicavel somente para NFC-e
        NFCe_entrega_domicilio = 4,

        Nao_Presencial_Outros = 9,
    }

    /// <summary>
    /// POR_CONTA_DESTINATARIO_REMETENTE is 1 and POR_CONTA_TERCEIROS is 2 by implicit numbering;
    /// SEM_FRETE is set to 9.
    /// </summary>
    public enum EnmModalidadeFrete
    {
        POR_CONTA_EMITENTE = 0,

        POR_CONTA_DESTINATARIO_REMETENTE,

        POR_CONTA_TERCEIROS,

        SEM_FRETE = 9
    }

    public enum EnmModeloDocumentoFiscal
    {
        NaoFiscal = 00,
        
        FiscalPDV = 01,

        FscalECF = 02
    }

    /// <summary>
    /// Member names keep the mixed case shown, such as cancNFe and COFINSAliq, so ToString yields
    /// exactly that text; values are positions from 0, so order matters wherever they are stored as
    /// numbers.
    /// </summary>
    public enum EnmNomesTabelas
    {
        cancNFe,

        conSitNFe,

        COFINS,

        COFINSAliq,

        det,
        
        dest,

        enderDest,

        enderEmit,

        entrega,

        enviNFe,

        emit,

        emit_IE,

        ICMS,

        ICMS00,

        ICMSTot,

        ide,

        imposto,

        infAdic,

        infNFe,

        infCanc,

        infCons,

        infInut,

        lacres,

        nfe,

        PIS,

        PISAliq,

        prod,

        reboque,

        retirada,

        total,

        transp,

        transporta,

        veicTransp,

        vol,

        consStatServ,

        formaPgto,

        infEvento,
    }

    /// <summary>
    /// Values run from 0 to 8, one per origin, all explicit.
    /// </summary>
    public enum EnmOrigemMercadoria
    {
        NACIONAL = 0,

        ESTRANGEIRA_IMP_DIRETA = 1,

        ESTRANGEIRA_ADQ_MERC_INTERNO = 2,

        NACIONAL_MERCADORIA_DE_IMP_SUPERIOR_40_E_INFERIOR_70 = 3,

        NACIONAL_PRODUCAO_BASICA_DOS_AJUSTES = 4,

        NACIONAL_MERCADORIA_DE_IMP_INFERIOR_40 = 5,

        ESTRANGEIRA_IMP_DIRETA_SEM_SIMILAR_NACIONAL = 6,

        ESTRANGEIRA_ADQ_MERCADO_INTERNO_SEM_SIMILAR_NACIONAL = 7,

        NACIONAL_MERCADORIA_DE_IMP_SUPERIOR_70 = 8
    }


    /// <summary>
    /// SEFAZ is 0, then JusticaFederal 1, JusticaEstadual 2 and SecexOuRFB 3 by implicit numbering;
    /// Outros is 9.
    /// </summary>
    public enum EnmOrigemProcesso
    {
        SEFAZ = 0,

        JusticaFederal,

        JusticaEstadual,

        SecexOuRFB,

        Outros = 9,
    }


    /// <summary>
    /// Same names and values as EnmCOFINS_CodigoSituacaoTributariaCOFINS, so a value converts
    /// between the two by casting through int and keeps its name.
    /// </summary>
    public enum EnmPIS_CodigoSituacaoTributariaPIS
    {
        NULO = 0,

        OPERACAO_TRIBUTAVEL_ALIQUOTA_NORMAL = 01,

        OPERACAO_TRIBUTAVEL_ALIQUOTA_DIFERENCIADA = 02,

        OPERACAO_TRIBUTAVEL = 03,

        OPERACAO_TRIBUTAVEL_MONOFASICA = 04,

        OPERACAO_TRIBUTAVEL_ALIQ_ZERO = 06,

        OPERACAO_ISENTA_CONTRIBUICAO = 07,

        OPERACAO_SEM_INCIDENCIA_CONTRIBUICAO = 08,

        OPERACAO_COM_SUSPENSAO_CONTRIBUICAO = 09,

        OUTRAS_OPERACOES = 99,
    }

    public enum EnmProcessoEmissaoNFE
    {
        APLICATIVO_CONTRIBUINTE = 00,
        AVULSA_FISCO = 01,
        AVULSA_CONTRIB_C_CERTIFICADO = 02,
        CONTRIB_COM_APLICATIVO_FISCO = 03
    }

    /// <summary>
    /// Microempresa_Municipal is 1, and the rest count up to MEeEPP at 6.
    /// </summary>
    public enum EnmRegimeEspecialTributacao
    {
        Microempresa_Municipal = 1,

        Estimativa,

        Sociedade_de_Profissionais,

        Cooperativa,

        MEI,

        MEeEPP

    }

    /// <summary>
    /// SIMPLES_NACIONAL is 1, SIMPLES_NACIONAL_EXCESSO_RECEITA_BRUTA 2 and REGIME_NORMAL 3.
    /// </summary>
    public enum EnmRegimeTributario
    {
        SIMPLES_NACIONAL = 1,

        SIMPLES_NACIONAL_EXCESSO_RECEITA_BRUTA,

        REGIME_NORMAL
    }

    public enum EnmSituacaoTributariaISSQN
    {
        NORMAL = 0,

        RETIDA = 1,

        SUBSTITUTA = 2,

        ISENTA = 3
    }

    /// <summary>
    /// PRODUCAO is 1 and HOMOLOGACAO is 2; 0 names neither.
    /// </summary>
    public enum EnmTipoAmbiente
    {
        PRODUCAO = 1,

        HOMOLOGACAO = 2
    }

    /// <summary>
    /// Implicit values run from Cabecalho at 0 to RecepcaoEventoCancelamento at 10.
    /// </summary>
    public enum EnmTipoArquivo
    {
        Cabecalho,

        Recepcao,

        RetRecepcao,

        Cancelamento,

        Inutilizacao,

        Consulta,

        StatusServico,

        ConsCadastro,

        EnviNFe,

        RecepcaoEventoCCe,

        RecepcaoEventoCancelamento
    }

    /// <summary>
    /// ENTRADA is 0, so an unset field reads as ENTRADA.
    /// </summary>
    public enum EnmTipoDocFiscal
    {
        ENTRADA = 0,

        SAIDA = 1
    }

    /// <summary>
    /// INDIVIDUAL is 0 and LOTe is 1; the lower-case e is part of the name and shows up in
    /// ToString.
    /// </summary>
    public enum EnmTipoGeracao
    {
        INDIVIDUAL = 00,

        LOTe = 01
    }

    /// <summary>
    /// Only RETRATO is explicit, so PAISAGEM is 2, SIMPLIFICADO 3, DANFE_NFCe 4 and
    /// DANFE_NFCe_EMAIL 5.
    /// </summary>
    public enum EnmTipoImpressaoDANFE
    {
        RETRATO = 1,

        PAISAGEM,

        SIMPLIFICADO,

        DANFE_NFCe,

        DANFE_NFCe_EMAIL
    }

    /// <summary>
    /// Maritima is 1 and the rest count up, so Rodoviaria is 7 and Entrada_Saida_Ficta is 10.
    /// </summary>
    public enum EnmViaTranspInternacional
    {
        Maritima = 1,

        Fluvial,

        Lacustre,

        Aerea,

        Postal,

        Ferroviaria,

        Rodoviaria,

        Conduto_Rede_Transmissao,

        Meios_Proprios,

        Entrada_Saida_Ficta
    }

    /// <summary>
    /// Entry codes run from 0 to 5, with Outras_Entradas at 49; exit codes run from 50 to 55, with
    /// Outras_Saidas at 99, so any value below 50 names an entry case.
    /// </summary>
    public enum Enm_CodigoSituacaoTributaria_IPI
    {
        Entrada_Com_RecuperaCAo_De_Credito = 0,

        Entrada_Tributada_Com_Aliquota_Zero = 1,

        Entrada_Isenta = 2,

        Entrada_Nao_Tributada = 3,

        Entrada_Imune = 4,

        Entrada_Com_Suspensao = 5,

        Outras_Entradas = 49,
               
        Saida_Tributada = 50,

        Saida_Tributada_Com_Aliquota_Zero = 51,

        Saida_Isenta = 52,

        Saida_Nao_Tributada = 53,

        Saida_Imune = 54,

        Saida_Com_Suspensao = 55,

        Outras_Saidas = 99,
    }

    /// <summary>
    /// Values are 1 and then 3 to 12; no member is 0 or 2.
    /// </summary>
    public enum Enm_MotivoDesoneracaoICMS
    {
        // Táxi
        TAXI = 1,

        // Produtor Agropecuário
        PRODUTOR_AGROPECUARIO = 3,

        // Frotista/Locadora
        FROTISTA_LOCADORA = 4,

        // Diplomático/Consular
        DIPLOMATICO_CONSULAR = 5,

        // Utilitários e Motocicletas da aréa de Livre Comercio
        UTILITARIO_MOTOCICLETAS_AMAZONIA_OCIDENTAL_AREAS_DE_LIVRE_COMERCIO = 6,

        // SUFRAMA
        SUFRAMA = 7,

        // Venda a Órgão Público
        VENDA_A_ORGAO_PUBLICO = 8,

        // Outros
        OUTROS = 9,

        // Deficiente Condutor
        DEFICIENTE_CONDUTOR = 10,

        // Deficiente Não Condutor
        DEFICIENTE_NAO_CONDUTOR = 11,

        // Órgão de Fomento e Desenvolvimento Agropecuário
        ORGAO_FOMENTO_DESENVOLVIMENTO_AGROPECUARIO = 12

    }

    /// <summary>
    /// Field-type selector with implicit values from String at 0 to DateTime at 4.
    /// </summary>
    public enum enmTipoCampo
    {
        String,

        Int,

        Decimal,

        Bool,

        DateTime
    }
}
