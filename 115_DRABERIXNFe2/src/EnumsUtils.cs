/*
 * Declares the value types shared by the NFe code: enums whose explicit numbers carry fiscal code
 * values or list positions, and structs of public fields that hold rows of invoice data. None of
 * these types has behavior. The structs are mutable value types, so assigning one or passing it to
 * a method copies every field, nested structs included. Many amounts, dates and codes are declared
 * as strings, which leaves their formatting to the code that fills them.
 */
using System;
using System.Collections.Generic;

namespace DRABERIX.NFe2
{
    public struct configuracaoEmail
    {
        /// <summary>
        /// A default instance has null strings, port 0 and both flags false.
        /// </summary>
        public string SMTP_CLIENT;
        public string SMTP_USER;
        public string SMTP_PASSWD;
        public int SMTP_PORT;
        public bool SMTP_AUTHENTICATION;
        public bool SMTP_ENABLE_SSL;
    }

    /// <summary>
    /// String is 0, so an unset field of this type reads as String.
    /// </summary>
    public enum enmTipoCampo
    {
        String = 0,
        Int = 1,
        Decimal = 2,
        Bool = 3,
        DateTime = 4
    }

    /// <summary>
    /// Código da Situação Tributária do COFINS
    /// </summary>
    public enum EnmCOFINS_CodigoSituacaoTributariaCOFINS
    {
        NULO = 0,
        OPERACAO_TRIBUTAVEL_ALIQUOTA_NORMAL = 1,
        OPERACAO_TRIBUTAVEL_ALIQUOTA_DIFERENCIADA = 2,
        OPERACAO_TRIBUTAVEL = 3,
        OPERACAO_TRIBUTAVEL_MONOFASICA = 4,
        /// <summary>
        /// No member has the value 5, and the numbers jump from 9 to 99; casting 5 to this enum
        /// gives an unnamed value that Enum.IsDefined rejects.
        /// </summary>
        OPERACAO_TRIBUTAVEL_ALIQ_ZERO = 6,
        OPERACAO_ISENTA_CONTRIBUICAO = 7,
        OPERACAO_SEM_INCIDENCIA_CONTRIBUICAO = 8,
        OPERACAO_COM_SUSPENSAO_CONTRIBUICAO = 9,
        OUTRAS_OPERACOES = 99
    }

    public enum EnmEsquemas
    {
        ENVIO = 0,
        CANCELAMENTO = 1
    }

    /// <summary>
    /// Operação de Origem do Processo Administrativo
    /// </summary>
    public enum EnmOrigemProcesso
    {
        SEFAZ = 0,
        JusticaFederal = 1,
        JusticaEstadual = 2,
        SecexOuRFB = 3,
        /// <summary>
        /// Outros is 9, which leaves 4 to 8 without a name.
        /// </summary>
        Outros = 9
    }

    /// <summary>
    /// Código da Situação Tributária do IPI
    /// </summary>
    public enum Enm_CodigoSituacaoTributaria_IPI
    {
        /// <summary>
        /// Values run without gaps from 0 to 13 with all Entrada members first, so any value of 7
        /// or more is one of the Saida members or Outras_Saidas.
        /// </summary>
        Entrada_Com_RecuperaCAo_De_Credito = 0,
        Entrada_Tributada_Com_Aliquota_Zero = 1,
        Entrada_Isenta = 2,
        Entrada_Nao_Tributada = 3,
        Entrada_Imune = 4,
        Entrada_Com_Suspensao = 5,
        Outras_Entradas = 6,
        Saida_Tributada = 7,
        Saida_Tributada_Com_Aliquota_Zero = 8,
        Saida_Isenta = 9,
        Saida_Nao_Tributada = 10,
        Saida_Imune = 11,
        Saida_Com_Suspensao = 12,
        Outras_Saidas = 13
    }

    /// <summary>
    /// Motivo da desoneração do ICMS
    /// </summary>
    public enum Enm_MotivoDesoneracaoICMS
    {
        /// <summary>
        /// Starts at 1 and skips 8, so neither the default value 0 nor 8 has a name.
        /// </summary>
        TAXI = 1,
        DEFICIENTE_FISICO = 2,
        PRODUTOR_AGROPECUARIO = 3,
        FROTISTA_LOCADORA = 4,
        DIPLOMATICO_CONSULAR = 5,
        UTILITARIO_MOTOCICLETAS_AMAZONIA_OCIDENTAL_AREAS_DE_LIVRE_COMERCIO = 6,
        SUFRAMA = 7,
        OUTROS = 9
    }

    /// <summary>
    /// Values are running positions, not the digits in the names. Implicit members count up by one
    /// from the previous value, and the explicit ones agree with that count. Example: Codigo_402 =
    /// 14, so Codigo_423 is 35 and Codigo_501 is 36; Codigo_1706 is 147 and, with no Codigo_1707,
    /// Codigo_1708 is 148. Inserting a member shifts the implicit members after it, and the next
    /// explicit value can then repeat an earlier one.
    /// </summary>
    public enum EnmISSQN_CodigoListaServicos
    {
        Codigo_101 = 0, Codigo_102, Codigo_103, Codigo_104, Codigo_105, Codigo_106, Codigo_107, Codigo_108,
        Codigo_201 = 8, Codigo_302 = 9, Codigo_303 = 10, Codigo_304 = 11, Codigo_305 = 12,
        Codigo_401 = 13, Codigo_402 = 14, Codigo_403, Codigo_404, Codigo_405, Codigo_406, Codigo_407,
        Codigo_408, Codigo_409, Codigo_410, Codigo_411, Codigo_412, Codigo_413, Codigo_414, Codigo_415,
        Codigo_416, Codigo_417, Codigo_418, Codigo_419, Codigo_420, Codigo_421, Codigo_422, Codigo_423,
        Codigo_501 = 36, Codigo_502 = 37, Codigo_503, Codigo_504, Codigo_505, Codigo_506, Codigo_507,
        Codigo_508, Codigo_509,
        Codigo_601 = 45, Codigo_602 = 46, Codigo_603 = 47, Codigo_604 = 48, Codigo_605 = 49,
        Codigo_701 = 50, Codigo_702 = 51, Codigo_703 = 52, Codigo_704 = 53, Codigo_705 = 54, Codigo_706 = 55,
        Codigo_707 = 56, Codigo_708 = 57, Codigo_709 = 58, Codigo_710 = 59, Codigo_711 = 60, Codigo_712 = 61,
        Codigo_713 = 62, Codigo_716 = 63, Codigo_717 = 64, Codigo_718 = 65, Codigo_719 = 66, Codigo_720 = 67,
        Codigo_721 = 68, Codigo_722 = 69, Codigo_801 = 70, Codigo_802 = 71,
        Codigo_901 = 72, Codigo_902, Codigo_903,
        Codigo_1001 = 75, Codigo_1002, Codigo_1003, Codigo_1004, Codigo_1005, Codigo_1006, Codigo_1007,
        Codigo_1008, Codigo_1009, Codigo_1010,
        Codigo_1101 = 85, Codigo_1102, Codigo_1103, Codigo_1104,
        Codigo_1201 = 89, Codigo_1202, Codigo_1203, Codigo_1204, Codigo_1205, Codigo_1206, Codigo_1207, Codigo_1208,
        Codigo_1209, Codigo_1210, Codigo_1211, Codigo_1212, Codigo_1213, Codigo_1214, Codigo_1215, Codigo_1216,
        Codigo_1217, Codigo_1302 = 106, Codigo_1303, Codigo_1304, Codigo_1305, Codigo_1401, Codigo_1402, Codigo_1403,
        Codigo_1404, Codigo_1405, Codigo_1406, Codigo_1407, Codigo_1408, Codigo_1409, Codigo_1410, Codigo_1411,
        Codigo_1412, Codigo_1413, Codigo_1501, Codigo_1502, Codigo_1503, Codigo_1504, Codigo_1505, Codigo_1506,
        Codigo_1507, Codigo_1508, Codigo_1509, Codigo_1510, Codigo_1511, Codigo_1512, Codigo_1513, Codigo_1514,
        Codigo_1515, Codigo_1516, Codigo_1517, Codigo_1518, Codigo_1601 = 141, Codigo_1701 = 142, Codigo_1702 = 143,
        Codigo_1703, Codigo_1704, Codigo_1705, Codigo_1706, Codigo_1708, Codigo_1709, Codigo_1710, Codigo_1711, Codigo_1712,
        Codigo_1713, Codigo_1714, Codigo_1715, Codigo_1716, Codigo_1717, Codigo_1718, Codigo_1719, Codigo_1720, Codigo_1721,
        Codigo_1722, Codigo_1723, Codigo_1724, Codigo_1801 = 165, Codigo_1901 = 166, Codigo_2001 = 167, Codigo_2002, Codigo_2003,
        Codigo_2101 = 170, Codigo_2201 = 171, Codigo_2301 = 172, Codigo_2401 = 173, Codigo_2501 = 174, Codigo_2502, Codigo_2503,
        Codigo_2504, Codigo_2601 = 178, Codigo_2701 = 179, Codigo_2801 = 180, Codigo_2901 = 181, Codigo_3001 = 182, Codigo_3101 = 183,
        Codigo_3201 = 184, Codigo_3301 = 185, Codigo_3401 = 186, Codigo_3501 = 187, Codigo_3601 = 188, Codigo_3701 = 189,
        Codigo_3801 = 190, Codigo_3901 = 191, Codigo_4001 = 192
    }

    /// <summary>
    /// Código da Situação Tributária do PIS
    /// </summary>
    public enum EnmPIS_CodigoSituacaoTributariaPIS
    {
        NULO = 0,
        OPERACAO_TRIBUTAVEL_ALIQUOTA_NORMAL = 1,
        OPERACAO_TRIBUTAVEL_ALIQUOTA_DIFERENCIADA = 2,
        OPERACAO_TRIBUTAVEL = 3,
        OPERACAO_TRIBUTAVEL_MONOFASICA = 4,
        /// <summary>
        /// Same numbering as the COFINS enum, including the gaps at 5 and at 10 to 98.
        /// </summary>
        OPERACAO_TRIBUTAVEL_ALIQ_ZERO = 6,
        OPERACAO_ISENTA_CONTRIBUICAO = 7,
        OPERACAO_SEM_INCIDENCIA_CONTRIBUICAO = 8,
        OPERACAO_COM_SUSPENSAO_CONTRIBUICAO = 9,
        OUTRAS_OPERACOES = 99
    }

    public enum EnmProcessoEmissaoNFE
    {
        APLICATIVO_CONTRIBUINTE = 0,
        AVULSA_FISCO = 1,
        AVULSA_CONTRIB_C_CERTIFICADO = 2,
        CONTRIB_COM_APLICATIVO_FISCO = 3
    }

    public enum EnmTipoImpressaoDANFE
    {
        /// <summary>
        /// Starts at 1, so an unset field of this type holds 0, which is not a member.
        /// </summary>
        RETRATO = 1,
        PAISAGEM = 2
    }

    /// <summary>Tipo de ambiente de geração da NFe</summary>
    public enum EnmTipoAmbiente
    {
        /// <summary>
        /// Also starts at 1, so the default 0 is not a named environment.
        /// </summary>
        PRODUCAO = 1,
        HOMOLOGACAO = 2,
    }

    public enum EnmTipoArquivo
    {
        /// <summary>
        /// Values run from 0 to 10 in declaration order with no gaps.
        /// </summary>
        Cabecalho = 0,
        Recepcao = 1,
        RetRecepcao = 2,
        Cancelamento = 3,
        Inutilizacao = 4,
        Consulta = 5,
        StatusServico = 6,
        ConsCadastro = 7,
        EnviNFe = 8,
        RecepcaoEventoCCe = 9,
        RecepcaoEventoCancelamento = 10
    }

    public enum EnmTipoDocFiscal
    {
        ENTRADA = 0,
        SAIDA = 1
    }

    public enum EnmTipoGeracao
    {
        INDIVIDUAL = 0,
        LOTe = 1
    }

    public enum EnmFormaPagamento
    {
        A_VISTA = 0,
        A_PRAZO = 1,
        OUTROS = 2
    }

    public enum EnmModalidadeFrete
    {
        /// <summary>
        /// SEM_FRETE is 9, and 3 to 8 have no member.
        /// </summary>
        POR_CONTA_EMITENTE = 0,
        POR_CONTA_DESTINATARIO_REMETENTE = 1,
        POR_CONTA_TERCEIROS = 2,
        SEM_FRETE = 9
    }

    public enum EnmModeloDocumentoFiscal
    {
        NaoFiscal = 0,
        FiscalPDV = 1,
        FscalECF = 2
    }

    /// <summary>Indica a finalidade da emissão do documento</summary>
    /// <list type="bullet">
    /// <item>NORMAL = 1</item>
    /// <item>COMPLEMENTAR = 2</item>
    /// <item>AJUSTE = 3</item>
    /// </list>
    /// <remarks>Esta tag não existe na assinatura digital da NFe</remarks>
    public enum EnmFinalidadeEmissao
    {
        /// <summary>
        /// The default value 0 is not one of these members.
        /// </summary>
        NORMAL = 1,
        COMPLEMENTAR = 2,
        AJUSTE = 3
    }

    public enum EnmFormaEmissaoNFE
    {
        /// <summary>
        /// Starts at 1; the default 0 has no name.
        /// </summary>
        NORMAL = 1,
        CONTINGENCIA_FS = 2,
        CONTINGENCIA_SCAN = 3,
        CONTINGENCIA_DPEC = 4,
        CONTINGENCIA_FSDA = 5
    }

    public enum EnmICMS_CodigosTributacaoICMS
    {
        /// <summary>
        /// Each value equals the two-digit number at the end of its name, so formatting the integer
        /// to two digits gives that suffix, e.g. 0 becomes "00". The default 0 is therefore
        /// TRIBUTADA_INTEGRALMENTE_00.
        /// </summary>
        TRIBUTADA_INTEGRALMENTE_00 = 0,
        TRIBUTADA_COBRANCA_POR_SUBSTITUICAO_10 = 10,
        TRIBUTADA_COM_REDUCAO_BASE_CALCULO_20 = 20,
        ISENTA_OU_NAO_TRIBUTADA_COM_COBRANCA_SUB_TRIBUTARIA_30 = 30,
        ISENTA_40 = 40,
        NAO_TRIBUTADA_41 = 41,
        SUSPENSAO_50 = 50,
        DIFERIMENTO_51 = 51,
        COBRADO_ANTERIORMENTE_SUB_TRIBUTARIA_60 = 60,
        REDUCAO_BASE_CALCULO_COM_COBRANCA_SUB_TRIBUTARIA_70=70,
        OUTROS_90=90
    }

    /// <summary>
    /// Situação Tributária do ISSQN
    /// </summary>
    public enum EnmSituacaoTributariaISSQN
    {
        NORMAL = 0,
        RETIDA = 1,
        SUBSTITUTA = 2,
        ISENTA = 3
    }

    /// <summary>Sistema de tributação regulamentado pelo Simples Nacional</summary>
    public enum EnmRegimeTributario
    {
        /// <summary>Regime de Tributação Simplificado (Art 12, Seção III, LC 123, de 14/12/06 - ME e EPP)</summary>
        SIMPLES_NACIONAL = 1,
        /// <summary>
        /// Regime de Tributação Simples Nacional, excesso de sublimite de receita bruta,
        /// Regime Normal de apuração dos impostos devidos
        /// </summary>
        SIMPLES_NACIONAL_EXCESSO_RECEITA_BRUTA = 2,
        /// <summary>Regime Normal de Apuração de Impostos Fe Serviços</summary>
        REGIME_NORMAL = 3
    }

    public enum EnmICMS_ModalidadeBaseCalculoICMS
    {
        MARGEM_VALOR_AGREGADO = 0,
        PAUTA = 1,
        PRECO_TABELADO_MAX = 2,
        /// <summary>Valor da operação (GR/MR).</summary>
        VALOR_OPERACAO = 3
    }

    public enum EnmICMS_ModalidadeBaseCalculoICMSSubTrib
    {
        PRECO_TABELADO_OU_MAX_SUGERIDO = 0,
        LISTA_NEGATIVA = 1,
        LISTA_POSITIVA = 2,
        LISTA_NEUTRA = 3,
        MARGEM_VALOR_AGREGADO = 4,
        PAUTA = 5
    }

    public enum EnmNomesTabelas
    {
        /// <summary>
        /// With no explicit values, members count from 0 in declaration order, so inserting one in
        /// the middle renumbers every member after it. ToString returns each name with its exact
        /// casing, such as nfe in lower case.
        /// </summary>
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
        infEvento
    }

    public enum EnmOrigemMercadoria
    {
        NACIONAL = 0,
        ESTRANGEIRA_IMP_DIRETA = 1,
        ESTRANGEIRA_ADQ_MERC_INTERNO = 2
    }

    public struct ralmefenDadosAdicao
    {
        public int NumeroAdicao;
        public int NumeroSequencialAdicao;
        public string CodFabricanteEstrangeiro;
        public string ValorDescontoItemDI;
        public int DI_Id;
    }

    /// <summary>
    /// NumeroDocumentoArrecadacaoReceita is an int, so a number with leading zeros loses them once
    /// stored here, while the DAR dates and total stay as strings.
    /// </summary>
    public struct ralmefenDadosAvulsa
    {
        public string CNPJ;
        public string OrgaoEmitente;
        public string MatriculaAgente;
        public string NomeAgente;
        public string Fone;
        public string UF;
        public int NumeroDocumentoArrecadacaoReceita;
        public string DataEmissaoDAR;
        public string ValorTotalDAR;
        public string ReparticaoEmitente;
        public string DataPagamentoDAR;
        public int infNFe_Id;
    }

    public struct ralmefenDadosCOFINS
    {
        public int COFINS_Id;
        public int imposto_Id;
        /// <summary>
        /// All four COFINS group structs are held by value, so every instance carries each of them,
        /// zero-filled unless set; no field records which one applies.
        /// </summary>
        public ralmefenDadosCOFINSAliq ralmefen_cofinsaliq;
        public ralmefenDadosCOFINSQtde ralmefen_cofinsqtde;
        public ralmefenDadosCOFINSNT ralmefen_cofinsnt;
        public ralmefenDadosCOFINSOutr ralmefen_cofinsoutr;
    }

    /// <summary>
    /// Base, rate and value are strings, so no arithmetic happens here and the text is kept exactly
    /// as it was set.
    /// </summary>
    public struct ralmefenDadosCOFINSAliq
    {
        public string COFINS_CodigoSituacaoTributaria;
        public string ValorBaseCalculo;
        public string AliquotaCOFINS;
        public string ValorCOFINS;
        public int COFINS_Id;
    }

    public struct ralmefenDadosCOFINSNT
    {
        public string COFINS_CodigoSituacaoTributaria;
        public int COFINS_Id;
    }

    public struct ralmefenDadosCOFINSOutr
    {
        public string COFINS_CodigoSituacaoTributaria;
        public string ValorBaseCalculo;
        public string AliquotaCOFINS;
        public string QuantidadeBaseCalculoProd;
        public string AliquotaCOFINSProd;
        public string ValorCOFINS;
        public int COFINS_Id;
    }

    public struct ralmefenDadosCOFINSQtde
    {
        public string COFINS_CodigoSituacaoTributaria;
        public string QuantidadeBaseCalculoProd;
        public string AliquotaCOFINSProd;
        public string ValorCOFINS;
        public int COFINS_Id;
    }

    /// <summary>
    /// Unlike the other COFINS structs, this one has imposto_Id and no COFINS_Id.
    /// </summary>
    public struct ralmefenDadosCOFINSST
    {
        public string ValorBaseCalculo;
        public string AliquotaCOFINS;
        public string QuantidadeBaseCalculoProd;
        public string ValorAliquotaProd;
        public string ValorCOFINS;
        public int imposto_Id;
    }

    public struct ralmefenDadosCompra
    {
        public string NotaEmpenhoComprasPublicas;
        public string InformacaoPedido;
        public string InformacaoContrato;
        public int infNFe_Id;
    }

    public struct ralmefenDadosDestinatarioNota
    {
        public int dest_Id;
        public string CNPJ;
        public string CPF;
        public string RazaoSocial;
        public string InscricaoEstadual;
        public string InscricaoSUFRAMA;
        public int infNFe_Id;
        public string Email;
        /// <summary>
        /// The nested address is held by value and declares its own dest_Id; nothing here keeps
        /// that field equal to this struct's dest_Id.
        /// </summary>
        public ralmefenDadosEnderecoDestinatario ralmefen_enderdest;
    }

    public struct ralmefenDadosDuplicatas
    {
        public string NumeroDuplicatas;
        public string DataVencimento;
        public string ValorDuplicata;
        public int cobr_Id;
    }

    public struct ralmefenDadosEnderecoDestinatario
    {
        public string Logradouro;
        public string Numero;
        public string Complemento;
        public string Bairro;
        public string CodigoMunicipio;
        public string Municipio;
        public string UF;
        public string CEP;
        public string CodigoPais;
        public string Pais;
        public string Fone;
        public int dest_Id;
    }
}
