/*
 * Gives typed read and write access to the columns of the PARAM_PDV_GERAL table. Each property
 * pairs one column key with a getter and a setter. The getter converts that column out of the
 * inherited Source with the Draberix.Class.ConvertValue helper that matches the property's type.
 * The setter passes the new value to the inherited InsereCampo under the same key. The class keeps
 * no fields of its own, so every value moves through Source and InsereCampo. Only TipoMontItem
 * converts between a stored character code and an enum; every other property passes its value
 * through as the converter or caller supplies it.
 */
using Draberix.Class;

namespace Draberix.Solus.Param
{
    /// <summary>
    /// Every property here reads with the key its setter writes, so a value set through a property
    /// is looked up again under that same key.
    /// </summary>
    public class ParamPdvGeral : BasicParam
    {
        /// <summary>
        /// The constructor assigns Table and nothing else; none of the properties below reads or
        /// changes Table.
        /// </summary>
        public ParamPdvGeral()
        {
            Table = "PARAM_PDV_GERAL";
        }
        /// <summary>
        /// The getter reads TIPO_MONT_ITEM as a single character and maps 'M' to Maior and 'N' to
        /// Menor. Any other character falls to the default and gives Correto. That includes 'C',
        /// lowercase 'm' and whatever ToChar yields for an absent or empty column. For example, a
        /// stored 'N' comes back as Menor, and a stored 'X' comes back as Correto.
        /// </summary>
        public enmTipoMontagem TipoMontItem
        {
            get
            {
                switch (Draberix.Class.ConvertValue.ToChar("TIPO_MONT_ITEM", Source))
                {
                    case 'M': return enmTipoMontagem.Maior;
                    case 'N': return enmTipoMontagem.Menor;
                    default: return enmTipoMontagem.Correto;
                }
            }
            // The setter is the inverse of the getter: Maior is stored as 'M', Menor as 'N' and
            // Correto as 'C'. Each of the three named values therefore survives a round trip, for
            // example Menor to 'N' and back to Menor.
            set
            {
                // The 'C' start value covers enum values outside the three cases, such as an
                // integer cast to enmTipoMontagem. Those are stored as 'C' and read back as
                // Correto rather than being left unassigned.
                char tipo = 'C';
                switch (value)
                {
                    case enmTipoMontagem.Maior: tipo = 'M'; break;
                    case enmTipoMontagem.Menor: tipo = 'N'; break;
                    case enmTipoMontagem.Correto: tipo = 'C'; break;                    
                }
                InsereCampo("TIPO_MONT_ITEM", tipo);
            }
        }
        /// <summary>
        /// ProdSemPreco shows the pattern most properties below follow: ToBool on read and the raw
        /// bool on write, with no check or side effect in between.
        /// </summary>
        public bool ProdSemPreco
        {
            get { return Draberix.Class.ConvertValue.ToBool("PROD_SEM_PRECO", Source); }
            set { InsereCampo("PROD_SEM_PRECO", value); }
        }
        /// <summary>
        /// The setter stores any decimal unchanged, so negative amounts or values of any size reach
        /// InsereCampo as given. Any limit has to be enforced by the caller.
        /// </summary>
        public decimal DescontoMaximoPermitido
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("DESCONTO_MAXIMO_PERMITIDO", Source); }
            set { InsereCampo("DESCONTO_MAXIMO_PERMITIDO", value); }
        }
        public bool MostrarQtdEstqPdv
        {
            get { return Draberix.Class.ConvertValue.ToBool("MOSTRAR_QTD_ESTQ_PDV", Source); }
            set { InsereCampo("MOSTRAR_QTD_ESTQ_PDV", value); }
        }
        public bool BarraProdEstqAbaixo1
        {
            get { return Draberix.Class.ConvertValue.ToBool("BARRA_PROD_ESTQ_ABAIXO_1", Source); }
            set { InsereCampo("BARRA_PROD_ESTQ_ABAIXO_1", value); }
        }
        public bool BarrarClienteNaoCadastrado
        {
            get { return Draberix.Class.ConvertValue.ToBool("BARRAR_CLIENTE_NAO_CADASTRADO", Source); }
            set { InsereCampo("BARRAR_CLIENTE_NAO_CADASTRADO", value); }
        }
        public bool CriticarCpfRecebimentoCupom
        {
            get { return Draberix.Class.ConvertValue.ToBool("CRITICAR_CPF_RECEBIMENTO_CUPOM", Source); }
            set { InsereCampo("CRITICAR_CPF_RECEBIMENTO_CUPOM", value); }
        }
        public bool ImprimirDadosRodapeCupom
        {
            get { return Draberix.Class.ConvertValue.ToBool("IMPRIMIR_DADOS_RODAPE_CUPOM", Source); }
            set { InsereCampo("IMPRIMIR_DADOS_RODAPE_CUPOM", value); }
        }
        /// <summary>
        /// Like DescontoMaximoPermitido, this decimal is stored without a range or sign check.
        /// </summary>
        public decimal ValorMaximoSangria
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("VALOR_MAXIMO_SANGRIA", Source); }
            set { InsereCampo("VALOR_MAXIMO_SANGRIA", value); }
        }
        public bool DescontoSenha
        {
            get { return Draberix.Class.ConvertValue.ToBool("DESCONTO_SENHA", Source); }
            set { InsereCampo("DESCONTO_SENHA", value); }
        }
        public bool GavetaSenha
        {
            get { return Draberix.Class.ConvertValue.ToBool("GAVETA_SENHA", Source); }
            set { InsereCampo("GAVETA_SENHA", value); }
        }
        public bool FechamentoCaixaImprValores
        {
            get { return Draberix.Class.ConvertValue.ToBool("FECHAMENTO_CAIXA_IMPR_VALORES", Source); }
            set { InsereCampo("FECHAMENTO_CAIXA_IMPR_VALORES", value); }
        }
        /// <summary>
        /// The key is PESAVEL5DIGITOS, with no underscore before the digit, unlike most keys in
        /// this class.
        /// </summary>
        public bool Pesavel5Digitos
        {
            get { return Draberix.Class.ConvertValue.ToBool("PESAVEL5DIGITOS", Source); }
            set { InsereCampo("PESAVEL5DIGITOS", value); }
        }
        /// <summary>
        /// This is an int with no bounds check in either direction, so zero or a negative value is
        /// stored as given.
        /// </summary>
        public int PesoMaximoBalanca
        {
            get { return Draberix.Class.ConvertValue.ToInt("PESO_MAXIMO_BALANCA", Source); }
            set { InsereCampo("PESO_MAXIMO_BALANCA", value); }
        }
        public bool ChequeFavorecido
        {
            get { return Draberix.Class.ConvertValue.ToBool("CHEQUE_FAVORECIDO", Source); }
            set { InsereCampo("CHEQUE_FAVORECIDO", value); }
        }
        public bool PedeVendedor
        {
            get { return Draberix.Class.ConvertValue.ToBool("PEDE_VENDEDOR", Source); }
            set { InsereCampo("PEDE_VENDEDOR", value); }
        }
        /// <summary>
        /// The property name and the key differ: PlanoContaSuplemento reads and writes
        /// PLANO_CONTA_SUPRIMENTO. Search for the key, not the property name, when tracing the
        /// column.
        /// </summary>
        public int PlanoContaSuplemento
        {
            get { return Draberix.Class.ConvertValue.ToInt("PLANO_CONTA_SUPRIMENTO", Source); }
            set { InsereCampo("PLANO_CONTA_SUPRIMENTO", value); }
        }
        /// <summary>
        /// The PlanoConta properties are independent int columns; nothing here links or checks them
        /// against each other.
        /// </summary>
        public int PlanoContaSangria
        {
            get { return Draberix.Class.ConvertValue.ToInt("PLANO_CONTA_SANGRIA", Source); }
            set { InsereCampo("PLANO_CONTA_SANGRIA", value); }
        }
        public int PlanoContaAbertura
        {
            get { return Draberix.Class.ConvertValue.ToInt("PLANO_CONTA_ABERTURA", Source); }
            set { InsereCampo("PLANO_CONTA_ABERTURA", value); }
        }
        public int PlanoContaRecarga
        {
            get { return Draberix.Class.ConvertValue.ToInt("PLANO_CONTA_RECARGA", Source); }
            set { InsereCampo("PLANO_CONTA_RECARGA", value); }
        }
        /// <summary>
        /// String properties use ConvertValue.ToString on read and pass the string to InsereCampo
        /// on write, with no trimming or length check in this class.
        /// </summary>
        public string MsgPromoECF
        {
            get { return Draberix.Class.ConvertValue.ToString("MSG_PROMO_ECF", Source); }
            set { InsereCampo("MSG_PROMO_ECF", value); }
        }
        /// <summary>
        /// The key MSG_PROMO_EMISSAOLISTA has no underscore between its last two words, unlike the
        /// property name.
        /// </summary>
        public string MsgPromoEmissaoLista
        {
            get { return Draberix.Class.ConvertValue.ToString("MSG_PROMO_EMISSAOLISTA", Source); }
            set { InsereCampo("MSG_PROMO_EMISSAOLISTA", value); }
        }
        /// <summary>
        /// The property is ImprimeLogo, but the key it reads and writes is IMPRIME_LOGOTIPO.
        /// </summary>
        public bool ImprimeLogo
        {
            get { return Draberix.Class.ConvertValue.ToBool("IMPRIME_LOGOTIPO", Source); }
            set { InsereCampo("IMPRIME_LOGOTIPO", value); }
        }
        public bool PermiteTrocoGorjeta
        {
            get { return Draberix.Class.ConvertValue.ToBool("PERMITE_TROCO_GORJETA", Source); }
            set { InsereCampo("PERMITE_TROCO_GORJETA", value); }
        }
        /// <summary>
        /// CtaDestFechamento, PlanoContaFechamento and CentroCustoFechamento are separate int
        /// columns. Setting one does not touch the others.
        /// </summary>
        public int CtaDestFechamento
        {
            get { return Draberix.Class.ConvertValue.ToInt("CTA_DEST_FECHAMENTO", Source); }
            set { InsereCampo("CTA_DEST_FECHAMENTO", value); }
        }
        public int PlanoContaFechamento
        {
            get { return Draberix.Class.ConvertValue.ToInt("PLANO_CONTA_FECHAMENTO", Source); }
            set { InsereCampo("PLANO_CONTA_FECHAMENTO", value); }
        }
        public bool GerenciaSenha
        {
            get { return Draberix.Class.ConvertValue.ToBool("GERENCIA_SENHA", Source); }
            set { InsereCampo("GERENCIA_SENHA", value); }
        }
        public bool UsaMesa
        {
            get { return Draberix.Class.ConvertValue.ToBool("USA_MESA", Source); }
            set { InsereCampo("USA_MESA", value); }
        }
        public string CabecalhoNaoFiscal
        {
            get { return Draberix.Class.ConvertValue.ToString("CABECALHO_NAO_FISCAL", Source); }
            set { InsereCampo("CABECALHO_NAO_FISCAL", value); }
        }
        /// <summary>
        /// The key is VAR_DIAS_DTVENC, which is longer than the property name VarDiasDTVen.
        /// </summary>
        public int VarDiasDTVen
        {
            get { return Draberix.Class.ConvertValue.ToInt("VAR_DIAS_DTVENC", Source); }
            set { InsereCampo("VAR_DIAS_DTVENC", value); }
        }
        public string RodapeNaoFiscal
        {
            get { return Draberix.Class.ConvertValue.ToString("RODAPE_NAO_FISCAL", Source); }
            set { InsereCampo("RODAPE_NAO_FISCAL", value); }
        }
        public int CentroCustoFechamento
        {
            get { return Draberix.Class.ConvertValue.ToInt("CENTRO_CUSTO_FECHAMENTO", Source); }
            set { InsereCampo("CENTRO_CUSTO_FECHAMENTO", value); }
        }
        public bool AlterPDVSenha
        {
            get { return Draberix.Class.ConvertValue.ToBool("ALTERPDV_SENHA", Source); }
            set { InsereCampo("ALTERPDV_SENHA", value); }
        }
        public int NRViaNP
        {
            get { return Draberix.Class.ConvertValue.ToInt("NR_VIA_NP", Source); }
            set { InsereCampo("NR_VIA_NP", value); }
        }
        /// <summary>
        /// This is a decimal like DescontoMaximoPermitido, stored with no range check.
        /// </summary>
        public decimal PercAcresGeral
        {
            get { return Draberix.Class.ConvertValue.ToDecimal("PERC_ACRES_GERAL", Source); }
            set { InsereCampo("PERC_ACRES_GERAL", value); }
        }
        /// <summary>
        /// The key is IMPRIME_FEC_CEGO, shortened differently from the property name
        /// ImprimeFechCego.
        /// </summary>
        public bool ImprimeFechCego
        {
            get { return Draberix.Class.ConvertValue.ToBool("IMPRIME_FEC_CEGO", Source); }
            set { InsereCampo("IMPRIME_FEC_CEGO", value); }
        }
        public bool GeraCarnePedido
        {
            get { return Draberix.Class.ConvertValue.ToBool("GERA_CARNE_PEDIDO", Source); }
            set { InsereCampo("GERA_CARNE_PEDIDO", value); }
        }
        public bool AlterLancFinPedido
        {
            get { return Draberix.Class.ConvertValue.ToBool("ALTER_LANC_FIN_PEDIDO", Source); }
            set { InsereCampo("ALTER_LANC_FIN_PEDIDO", value); }
        }
        /// <summary>
        /// The color codes are strings, not numbers; this class neither parses nor validates them.
        /// The key here is CODCORFORM.
        /// </summary>
        public string CodCorFormulario
        {
            get { return Draberix.Class.ConvertValue.ToString("CODCORFORM", Source); }
            set { InsereCampo("CODCORFORM", value); }
        }
        public string CodCorCampoDados
        {
            get { return Draberix.Class.ConvertValue.ToString("CODCORCAMPODADOS", Source); }
            set { InsereCampo("CODCORCAMPODADOS", value); }
        }
        /// <summary>
        /// The key is QTD_DIAS_DELETA_BKPFILES, spelled out more fully than the property name
        /// QtdeDiasDelBkpFiles.
        /// </summary>
        public int QtdeDiasDelBkpFiles
        {
            get { return Draberix.Class.ConvertValue.ToInt("QTD_DIAS_DELETA_BKPFILES", Source); }
            set { InsereCampo("QTD_DIAS_DELETA_BKPFILES", value); }
        }
        /// <summary>
        /// The key is VER_IMP_FECHAMENTO, an abbreviation of the property name.
        /// </summary>
        public bool VerificaImpressaoFechamento
        {
            get { return Draberix.Class.ConvertValue.ToBool("VER_IMP_FECHAMENTO", Source); }
            set { InsereCampo("VER_IMP_FECHAMENTO", value); }
        }
        /// <summary>
        /// Comanda properties map to keys beginning CMD_, such as CMD_FECHAR_DEFAULT here, so
        /// search by that prefix.
        /// </summary>
        public bool ComandaFecharDefault
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_FECHAR_DEFAULT", Source); }
            set { InsereCampo("CMD_FECHAR_DEFAULT", value); }
        }
        /// <summary>
        /// The key is CMD_IMPRIME_LUGAR_MESA.
        /// </summary>
        public bool ComandaImprimirPorLugarMesa
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_IMPRIME_LUGAR_MESA", Source); }
            set { InsereCampo("CMD_IMPRIME_LUGAR_MESA", value); }
        }
        /// <summary>
        /// Both via counts, NrViasTef here and NRViaNP above, are ints stored without a lower
        /// bound, so zero or negative values pass through.
        /// </summary>
        public int NrViasTef
        {
            get { return Draberix.Class.ConvertValue.ToInt("NR_VIAS_TEF", Source); }
            set { InsereCampo("NR_VIAS_TEF", value); }
        }
        public string FavorecidoCheque
        {
            get { return Draberix.Class.ConvertValue.ToString("FAVORECIDO_CHEQUE", Source); }
            set { InsereCampo("FAVORECIDO_CHEQUE", value); }
        }
        public string CidadeCheque
        {
            get { return Draberix.Class.ConvertValue.ToString("CIDADE_CHEQUE", Source); }
            set { InsereCampo("CIDADE_CHEQUE", value); }
        }
        /// <summary>
        /// The key is PERM_Z_CAIXA_ABERTO, much shorter than the property name.
        /// </summary>
        public bool PermiteReducaoZCaixaAberto
        {
            get { return Draberix.Class.ConvertValue.ToBool("PERM_Z_CAIXA_ABERTO", Source); }
            set { InsereCampo("PERM_Z_CAIXA_ABERTO", value); }
        }
        /// <summary>
        /// ImpFiscal_NrCasasValor and ImpFiscal_NrCasasQtde are separate int columns. Neither
        /// setter limits the number it receives.
        /// </summary>
        public int ImpFiscal_NrCasasValor
        {
            get { return Draberix.Class.ConvertValue.ToInt("IMPFISCAL_NRCASASVALOR", Source); }
            set { InsereCampo("IMPFISCAL_NRCASASVALOR", value); }
        }
        public int ImpFiscal_NrCasasQtde
        {
            get { return Draberix.Class.ConvertValue.ToInt("IMPFISCAL_NRCASASQTDE", Source); }
            set { InsereCampo("IMPFISCAL_NRCASASQTDE", value); }
        }
        public string Imp_TaxaServico
        {
            get { return Draberix.Class.ConvertValue.ToString("IMP_TAXASERVICO", Source); }
            set { InsereCampo("IMP_TAXASERVICO", value); }
        }
        /// <summary>
        /// Cmd_TextoMenuComanda is a bool, while the Cmd_Texto properties after it are strings, so
        /// it is read with ToBool rather than ToString.
        /// </summary>
        public bool Cmd_TextoMenuComanda
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_TEXTOMENUCOMANDA", Source); }
            set { InsereCampo("CMD_TEXTOMENUCOMANDA", value); }
        }
        public string Cmd_TextoGeraComanda
        {
            get { return Draberix.Class.ConvertValue.ToString("CMD_TEXTOGERACOMANDA", Source); }
            set { InsereCampo("CMD_TEXTOGERACOMANDA", value); }
        }
        public string Cmd_TextoFechaComanda
        {
            get { return Draberix.Class.ConvertValue.ToString("CMD_TEXTOFECHACOMANDA", Source); }
            set { InsereCampo("CMD_TEXTOFECHACOMANDA", value); }
        }
        public string Cmd_TextoEmitirLista
        {
            get { return Draberix.Class.ConvertValue.ToString("CMD_TEXTOEMITIRLISTA", Source); }
            set { InsereCampo("CMD_TEXTOEMITIRLISTA", value); }
        }
        /// <summary>
        /// Cmd_DefineLimite is only a flag; no limit value is stored by this class.
        /// </summary>
        public bool Cmd_DefineLimite
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_DEFINELIMITE", Source); }
            set { InsereCampo("CMD_DEFINELIMITE", value); }
        }
        public bool UsaConsumacao
        {
            get { return Draberix.Class.ConvertValue.ToBool("USA_CONSUMACAO", Source); }
            set { InsereCampo("USA_CONSUMACAO", value); }
        }
        public bool ChecaLimiteCliente
        {
            get { return Draberix.Class.ConvertValue.ToBool("CHECA_LIMITE_CLI", Source); }
            set { InsereCampo("CHECA_LIMITE_CLI", value); }
        }
        public bool UsaPreVenda
        {
            get { return Draberix.Class.ConvertValue.ToBool("USA_PREVENDA", Source); }
            set { InsereCampo("USA_PREVENDA", value); }
        }
        /// <summary>
        /// Unlike TipoMontItem, TipoFechamento is kept as raw text with no mapping to an enum.
        /// Callers compare the string themselves, and any text is accepted on write.
        /// </summary>
        public string TipoFechamento
        {
            get { return Draberix.Class.ConvertValue.ToString("TIPO_FECHAMENTO", Source); }
            set { InsereCampo("TIPO_FECHAMENTO", value); }
        }
        public bool MascaraValores
        {
            get { return Draberix.Class.ConvertValue.ToBool("MASCARA_VALORES", Source); }
            set { InsereCampo("MASCARA_VALORES", value); }
        }
        public bool ExibeSenhaIniciar
        {
            get { return Draberix.Class.ConvertValue.ToBool("EXIBE_SENHA_INICIAR", Source); }
            set { InsereCampo("EXIBE_SENHA_INICIAR", value); }
        }
        /// <summary>
        /// The hour and minute are kept as one string under HR_MIN_FECHAMENTO. No time format is
        /// parsed or enforced here.
        /// </summary>
        public string HoraMinutoFechamento
        {
            get { return Draberix.Class.ConvertValue.ToString("HR_MIN_FECHAMENTO", Source); }
            set { InsereCampo("HR_MIN_FECHAMENTO", value); }
        }
        public bool IncluirCouvertConsumacao
        {
            get { return Draberix.Class.ConvertValue.ToBool("INCLUIR_COUVERT_CONSUMACAO", Source); }
            set { InsereCampo("INCLUIR_COUVERT_CONSUMACAO", value); }
        }
        /// <summary>
        /// Senha_NrDigitosPDV and Senha_NrDigitosSenha are two independent int columns; neither is
        /// checked against the other.
        /// </summary>
        public int Senha_NrDigitosPDV
        {
            get { return Draberix.Class.ConvertValue.ToInt("SENHA_NRDIGITOSPDV", Source); }
            set { InsereCampo("SENHA_NRDIGITOSPDV", value); }
        }
        public int Senha_NrDigitosSenha
        {
            get { return Draberix.Class.ConvertValue.ToInt("SENHA_NRDIGITOSSENHA", Source); }
            set { InsereCampo("SENHA_NRDIGITOSSENHA", value); }
        }
        /// <summary>
        /// The property name and the key are the same text, PDVSRV_NFPSERVER.
        /// </summary>
        public string PDVSRV_NFPSERVER
        {
            get { return Draberix.Class.ConvertValue.ToString("PDVSRV_NFPSERVER", Source); }
            set { InsereCampo("PDVSRV_NFPSERVER", value); }
        }
        /// <summary>
        /// The property is Inf_Adic_CFe, but the key is MSG_ADICIONAL_SAT, so the column name
        /// shares no words with the property.
        /// </summary>
        public string Inf_Adic_CFe
        {
            get { return Draberix.Class.ConvertValue.ToString("MSG_ADICIONAL_SAT", Source); }
            set { InsereCampo("MSG_ADICIONAL_SAT", value); }
        }
        public bool SolicitaImpExtratoCfe
        {
            get { return Draberix.Class.ConvertValue.ToBool("SOLICITA_IMPRESSAO_EXTRATO_CFE", Source); }
            set { InsereCampo("SOLICITA_IMPRESSAO_EXTRATO_CFE", value); }
        }
        /// <summary>
        /// TipoImpExtratoCfe is free text, while SolicitaImpExtratoCfe above is a bool; the two are
        /// stored independently.
        /// </summary>
        public string TipoImpExtratoCfe
        {
            get { return Draberix.Class.ConvertValue.ToString("TIPO_IMPRESSAO_EXTRATO_CFE", Source); }
            set { InsereCampo("TIPO_IMPRESSAO_EXTRATO_CFE", value); }
        }
        /// <summary>
        /// The key TAM_MIN_DESCRICAO_ITEM holds an int with no lower bound enforced by this setter.
        /// </summary>
        public int TamanhoMinimoDescricaoItem
        {
            get { return Draberix.Class.ConvertValue.ToInt("TAM_MIN_DESCRICAO_ITEM", Source); }
            set { InsereCampo("TAM_MIN_DESCRICAO_ITEM", value); }
        }
        /// <summary>
        /// The NFCe keys from here on are passed in mixed case, such as Tipo_Contingencia_NFCe,
        /// unlike the uppercase keys above. Each is passed exactly as written.
        /// </summary>
        public string TipoContingenciaNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("Tipo_Contingencia_NFCe", Source); }
            set { InsereCampo("Tipo_Contingencia_NFCe", value); }
        }
        public string JustContingenciaNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("Just_Contingencia_NFCe", Source); }
            set { InsereCampo("Just_Contingencia_NFCe", value); }
        }
        /// <summary>
        /// IDCodSegContribuinteNFCe and CodSegContribuinteNFCe are stored as two separate string
        /// columns; this class does not keep them in step.
        /// </summary>
        public string IDCodSegContribuinteNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("ID_Cod_Seg_Contribuinte_NFCe", Source); }
            set { InsereCampo("ID_Cod_Seg_Contribuinte_NFCe", value); }
        }
        public string CodSegContribuinteNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("Cod_Seg_Contribuinte_NFCe", Source); }
            set { InsereCampo("Cod_Seg_Contribuinte_NFCe", value); }
        }
        public string TipoImpNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("Tipo_Imp_NFCe", Source); }
            set { InsereCampo("Tipo_Imp_NFCe", value); }
        }
        /// <summary>
        /// The property starts with a lowercase letter, and its key info_Adic_NFCe is also mixed
        /// case.
        /// </summary>
        public string infoAdicNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("info_Adic_NFCe", Source); }
            set { InsereCampo("info_Adic_NFCe", value); }
        }
        /// <summary>
        /// The property is idSrvTef, but the key is IDTEF.
        /// </summary>
        public int idSrvTef
        {
            get { return Draberix.Class.ConvertValue.ToInt("IDTEF", Source); }
            set { InsereCampo("IDTEF", value); }
        }
        /// <summary>
        /// Both certificate keys are all lowercase and are passed to ToString and InsereCampo
        /// unchanged.
        /// </summary>
        public string caminhoCertificadoNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("caminho_certificado_nfce", Source); }
            set { InsereCampo("caminho_certificado_nfce", value); }
        }
        public string senhaCertificadoNFCe
        {
            get { return Draberix.Class.ConvertValue.ToString("senha_certificado_nfce", Source); }
            set { InsereCampo("senha_certificado_nfce", value); }
        }
        /// <summary>
        /// tipoSenha is a plain int rather than an enum, so any integer is accepted and returned as
        /// stored.
        /// </summary>
        public int tipoSenha
        {
            get { return Draberix.Class.ConvertValue.ToInt("TIPO_SENHA", Source); }
            set { InsereCampo("TIPO_SENHA", value); }
        }
        /// <summary>
        /// The two treinamento flags are separate bool columns; setting one does not change the
        /// other.
        /// </summary>
        public bool imprimeCupomTreinamento
        {
            get { return Draberix.Class.ConvertValue.ToBool("IMPRIME_CUPOM_TREINAMENTO", Source); }
            set { InsereCampo("IMPRIME_CUPOM_TREINAMENTO", value); }
        }
        public bool exibeOpcaoCupomTreinamento
        {
            get { return Draberix.Class.ConvertValue.ToBool("EXIBE_OPCAO_CUPOM_TREINAMENTO", Source); }
            set { InsereCampo("EXIBE_OPCAO_CUPOM_TREINAMENTO", value); }
        }
        public bool PedeSenhaVendaMultipla
        {
            get { return Draberix.Class.ConvertValue.ToBool("PEDE_SENHA_VENDA_MULTIPLA", Source); }
            set { InsereCampo("PEDE_SENHA_VENDA_MULTIPLA", value); }
        }
        /// <summary>
        /// The key is CMD_CALC_VLR_LIQUIDO_TX_SERVICO; the property name drops some underscores and
        /// changes the case.
        /// </summary>
        public bool CmdCalc_Vlr_Liquido_TxServico
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_CALC_VLR_LIQUIDO_TX_SERVICO", Source); }
            set { InsereCampo("CMD_CALC_VLR_LIQUIDO_TX_SERVICO", value); }
        }
        public bool ExibeTelaAlterarParcela
        {
            get { return Draberix.Class.ConvertValue.ToBool("EXIBE_TELA_ALTERAR_PARCELA", Source); }
            set { InsereCampo("EXIBE_TELA_ALTERAR_PARCELA", value); }
        }
        public bool ExibeTotalConsultaComanda
        {
            get { return Draberix.Class.ConvertValue.ToBool("EXIBE_TOTAL_CONSULTA_COMANDA", Source); }
            set { InsereCampo("EXIBE_TOTAL_CONSULTA_COMANDA", value); }
        }
        public bool ExibeTelaJustificativaCancelamento
        {
            get { return Draberix.Class.ConvertValue.ToBool("EXIBE_TELA_JUSTIFICATIVA_CANCELAMENTO", Source); }
            set { InsereCampo("EXIBE_TELA_JUSTIFICATIVA_CANCELAMENTO", value); }
        }
        /// <summary>
        /// This property uses the column key itself, CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR, as its
        /// name.
        /// </summary>
        public bool CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR", Source); }
            set { InsereCampo("CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR", value); }
        }
        /// <summary>
        /// The key is CMD_IMPRIME_REMOTO_FECHAR_COMANDA_MESA, read with ToBool.
        /// </summary>
        public bool CmdImprimeRemotoFecharComandaMesa
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_IMPRIME_REMOTO_FECHAR_COMANDA_MESA", Source); }
            set { InsereCampo("CMD_IMPRIME_REMOTO_FECHAR_COMANDA_MESA", value); }
        }
        /// <summary>
        /// The property is CmdOrdemItensAuxiliares, but the key is
        /// CMD_ITENS_AUXILIARES_APOS_GERADORES. It is a single bool flag, not an order value.
        /// </summary>
        public bool CmdOrdemItensAuxiliares
        {
            get { return Draberix.Class.ConvertValue.ToBool("CMD_ITENS_AUXILIARES_APOS_GERADORES", Source); }
            set { InsereCampo("CMD_ITENS_AUXILIARES_APOS_GERADORES", value); }
        }
    }
}
