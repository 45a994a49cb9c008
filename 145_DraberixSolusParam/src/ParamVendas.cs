/*
 * Presents the sales settings kept in the PARAM_VENDAS table as typed properties. The constructor
 * sets the inherited Table. Each getter reads one named column from the inherited Source through
 * the ConvertValue method matching the property's type, and each setter hands the same column name
 * and the new value to the inherited InsereCampo. The class holds no fields, so all state goes
 * through those inherited members. Four enum properties (PedidoTipoMontagemItem, TipoComissao,
 * AmbienteNFE and TipoNFE) translate to and from one-letter codes. The date and time properties
 * pass an enmTypeDateField to InsereCampo, and PathConsultaNFe and UrlNFEConsulta share one
 * column.
 */
using System;

using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.Param
{
	/// <summary>
        /// @UNIDADE: Param
        /// @DESCRICAO: Parametrização do sistema para Vendas
	/// </summary>
	public class ParamVendas : BasicParam
	{
            /// <summary>
            /// Sets the inherited Table to PARAM_VENDAS. Nothing else in this class assigns it.
            /// </summary>
            public ParamVendas()
            {
                Table = "PARAM_VENDAS";
            }

            /// <summary>
            /// VDA_PRAZO_CLIENTE_SEM_LIMITE and CHECA_LIMITE_CLI below are separate bool columns.
            /// Nothing in this class makes one depend on the other, so callers that combine them
            /// decide what a mix such as false and true means.
            /// </summary>
            public bool VdaPrazoClienteSemLimite
            {
                get
                {
                    return (ConvertValue.ToBool("VDA_PRAZO_CLIENTE_SEM_LIMITE", Source));
                }

                set
                {
                    InsereCampo("VDA_PRAZO_CLIENTE_SEM_LIMITE", value);
                }
            }

            public bool ChecaLimiteCliente
            {
                get
                {
                    return (ConvertValue.ToBool("CHECA_LIMITE_CLI", Source));
                }

                set
                {
                    InsereCampo("CHECA_LIMITE_CLI", value);
                }
            }

            /// <summary>
            /// PERM_CADCLI here and PERM_ALTCLI in PermiteAlterarCliente are separate columns, so
            /// allowing one does not allow the other.
            /// </summary>
            public bool PermiteCadastroCliente
            {
                get
                {
                    return (ConvertValue.ToBool("PERM_CADCLI", Source));
                }

                set
                {
                    InsereCampo("PERM_CADCLI", value);
                }
            }

            /// <summary>
            /// Uses column PED_LANC_FIN. NFatLancFin further down uses NFFAT_LANC_FIN, a different
            /// column, so the two flags are stored independently.
            /// </summary>
            public bool LancaPedidoNoFinanceiro
            {
                get
                {
                    return (ConvertValue.ToBool("PED_LANC_FIN", Source));
                }

                set
                {
                    InsereCampo("PED_LANC_FIN", value);
                }
            }

            public bool PedidoAlteraEstoque
            {
                get
                {
                    return (ConvertValue.ToBool("PED_ALTER_ESTQ", Source));
                }

                set
                {
                    InsereCampo("PED_ALTER_ESTQ", value);
                }
            }

            /// <summary>
            /// The scale settings are three columns: PED_INSTALL_BALANCA as a bool,
            /// PED_PORTA_BALANCA as a string and PED_TIPO_BALANCA as an int. The port and type are
            /// stored whether or not the bool is set, and none of the three is validated here.
            /// </summary>
            public bool PedidoInstalaBalanca
            {
                get
                {
                    return (ConvertValue.ToBool("PED_INSTALL_BALANCA", Source));
                }

                set
                {
                    InsereCampo("PED_INSTALL_BALANCA", value);
                }
            }

            public string PedidoPortaBalanca
            {
                get
                {
                    return (ConvertValue.ToString("PED_PORTA_BALANCA", Source));
                }

                set
                {
                    InsereCampo("PED_PORTA_BALANCA", value);
                }
            }

            public int PedidoTipoBalanca
            {
                get
                {
                    return (ConvertValue.ToInt("PED_TIPO_BALANCA", Source));
                }

                set
                {
                    InsereCampo("PED_TIPO_BALANCA", value);
                }
            }

            public enmTipoMontagem PedidoTipoMontagemItem
            {
                get
                {
                    char tipo;

                    // Read as a single char so the switch below can compare it with character
                    // literals.
                    tipo = ConvertValue.ToChar("PED_TIPO_MONT_ITEM", Source);

                    switch (tipo)
                    {
                            // The match is case-sensitive. 'M' gives Maior and 'N' gives Menor,
                            // while 'C', lowercase letters and any other character fall to the
                            // default and give Correto.
                            case 'M':
                                return enmTipoMontagem.Maior;
                            case 'N':
                                return enmTipoMontagem.Menor;
                            default:
                                return enmTipoMontagem.Correto;
                    }
                }

                set
                {
                    // "C"[0] is the char 'C'. This starting value is always replaced, because
                    // every branch of the switch, the default included, assigns tipo.
                    char tipo="C"[0];

                    switch (value)
                    {
                            case enmTipoMontagem.Maior:
                                tipo="M"[0];
                                break;
                            case enmTipoMontagem.Menor:
                                tipo="N"[0];
                                break;
                            // Correto and any enum value other than Maior and Menor are written as
                            // 'C', which the getter reads back as Correto. Writing and then
                            // reading therefore returns the same member for Maior, Menor and
                            // Correto.
                            default:
                                tipo="C"[0];
                                break;
                    }

                    // The char, not the enum, is passed to InsereCampo, using the same one-letter
                    // code the getter reads.
                    InsereCampo("PED_TIPO_MONT_ITEM", tipo);
                }
            }

            /// <summary>
            /// The columns are PED_ITNF here and PED_ITPORTA for the next property. Both are plain
            /// strings with no format checks in this class.
            /// </summary>
            public string PedidoInterImprNF
            {
                get
                {
                    return (ConvertValue.ToString("PED_ITNF", Source));
                }

                set
                {
                    InsereCampo("PED_ITNF", value);
                }
            }

            public string PedidoItPorta
            {
                get
                {
                    return (ConvertValue.ToString("PED_ITPORTA", Source));
                }

                set
                {
                    InsereCampo("PED_ITPORTA", value);
                }
            }

            /// <summary>
            /// Stored as 'V' or 'P'. Only 'V' reads as Vendedor, and any other stored character,
            /// including a missing one, reads as Produto.
            /// </summary>
            public enmTipoComissao TipoComissao
            {
                get
                {
                    char tipo;

                    tipo = ConvertValue.ToChar("TIPO_COMISSAO", Source);

                    return (tipo == 'V'?enmTipoComissao.Vendedor:enmTipoComissao.Produto);
                }

                set
                {
                    // Every value other than Vendedor is written as 'P'. This agrees with the
                    // getter, which turns anything but 'V' into Produto.
                    InsereCampo("TIPO_COMISSAO", value == enmTipoComissao.Vendedor?'V':'P');
                }
            }

            /// <summary>
            /// Ped_BloqItem_SemEstoq, Checar_Estoque and ChecarEstqPedVenda use three different
            /// columns (PED_BLOQITEM_SEMESTOQ, CHECAR_ESTOQUE and CHECAR_ESTOQUE_PED_VENDA), so
            /// setting one does not change the others.
            /// </summary>
            public bool Ped_BloqItem_SemEstoq
            {
                get
                {
                    return (ConvertValue.ToBool("PED_BLOQITEM_SEMESTOQ", Source));
                }

                set
                {
                    InsereCampo("PED_BLOQITEM_SEMESTOQ", value);
                }
            }

            public bool Checar_Estoque
            {
                get
                {
                    return (ConvertValue.ToBool("CHECAR_ESTOQUE", Source));
                }

                set
                {
                    InsereCampo("CHECAR_ESTOQUE", value);
                }
            }

            /// <summary>
            /// The delivery and corporate order report names are kept in separate string columns
            /// and returned exactly as stored, with no path handling here.
            /// </summary>
            public string ReportPedDelivery
            {
                get
                {
                    return (ConvertValue.ToString("REPORT_PED_DELIVERY", Source));
                }

                set
                {
                    InsereCampo("REPORT_PED_DELIVERY", value);
                }
            }

            public string ReportPedCorp
            {
                get
                {
                    return (ConvertValue.ToString("REPORT_PED_CORP", Source));
                }

                set
                {
                    InsereCampo("REPORT_PED_CORP", value);
                }
            }

            /// <summary>
            /// DUAL_QTDE_LINHA and DUAL_QTDE_AVANCO are plain ints. Zero or negative values are
            /// stored and returned without checks in this class.
            /// </summary>
            public int DualQtdeLinha
            {
                get
                {
                    return (ConvertValue.ToInt("DUAL_QTDE_LINHA", Source));
                }

                set
                {
                    InsereCampo("DUAL_QTDE_LINHA", value);
                }
            }

            public int DualQtdeAvanco
            {
                get
                {
                    return (ConvertValue.ToInt("DUAL_QTDE_AVANCO", Source));
                }

                set
                {
                    InsereCampo("DUAL_QTDE_AVANCO", value);
                }
            }

            /// <summary>
            /// Uses column NFFAT_MOSTRA_CUSTO. The related NFatMostraCustoMargem uses
            /// MOSTRAR_CUSTO_MARGEM, without the NFFAT_ prefix, so the two flags are set
            /// independently.
            /// </summary>
            public bool Mostra_Custo
            {
                get
                {
		    return ConvertValue.ToBool("NFFAT_MOSTRA_CUSTO", Source);
                }

                set
                {
                    InsereCampo("NFFAT_MOSTRA_CUSTO", value);
                }
            }

            public bool UsaTabPrecos
            {
                get
                {
		    return ConvertValue.ToBool("USATABPRECOS", Source);
                }

                set
                {
                    InsereCampo("USATABPRECOS", value);
                }
            }

            public bool NFatMostraCustoMargem 
            {
                get 
                {
                    return ConvertValue.ToBool("MOSTRAR_CUSTO_MARGEM", Source);
                }
                set 
                {
                        InsereCampo("MOSTRAR_CUSTO_MARGEM",value);
                }
            }

            public bool NFatNfLocal 
            {
                get 
                {
                    return ConvertValue.ToBool("NFFAT_NF_LOCAL", Source);
                }
                set 
                {
                        InsereCampo("NFFAT_NF_LOCAL",value);
                }
            }

            public bool NFatLancFin 
            {
                get 
                {
                    return ConvertValue.ToBool("NFFAT_LANC_FIN", Source);			
                }
                set 
                {
                        InsereCampo("NFFAT_LANC_FIN",value);
                }
            }

            /// <summary>
            /// Only the flag is stored here. No value is truncated anywhere in this class.
            /// </summary>
            public bool Truncar_Vlr_Prod 
            {
                get 
                {
                    return ConvertValue.ToBool("TRUNCAR_VLR_PROD", Source);
                }
                set 
                {
                        InsereCampo("TRUNCAR_VLR_PROD",value);
                }
            }

            public int QtdePda 
            {
                get 
                {
                    return ConvertValue.ToInt("QTDE_PDA", Source);
                }
                set 
                {
                        InsereCampo("QTDE_PDA",value);
                }
            }

            /// <summary>
            /// IdEmpresa is only the ID_EMPRESA column of this table. The class does not filter its
            /// other columns by it.
            /// </summary>
            public int IdEmpresa 
            {
                get 
                {
                    return ConvertValue.ToInt("ID_EMPRESA", Source);
                }
                set 
                {
                        InsereCampo("ID_EMPRESA",value);
                }
            }

            /// <summary>
            /// Kept as a plain string. The class neither parses nor checks the address.
            /// </summary>
            public string UrlServicoCardapio 
            {
                get 
                {
                    return ConvertValue.ToString("URL_SERVICO_CARDAPIO", Source);
                }
                set 
                {
                        InsereCampo("URL_SERVICO_CARDAPIO",value);
                }
            }

            /// <summary>
            /// The column is GERA_NF_AUTO, which differs from the property name, so search by the
            /// column name when tracing this flag in the table.
            /// </summary>
            public bool Gera_NrNota 
            {
                get 
                {
                    return ConvertValue.ToBool("GERA_NF_AUTO", Source);			
                }
                set 
                {
                        InsereCampo("GERA_NF_AUTO",value);			
                }
            }

            public int IdCdTipoEstoque 
            {
                get 
                {
                    return ConvertValue.ToInt("IDCDTIPOESTOQUE", Source);			
                }
                set 
                {
                        InsereCampo("IDCDTIPOESTOQUE",value);			
                }
            }

            /// <summary>
            /// The column is FAT_NRITENSPAGINA. A zero or negative count passes through unchanged.
            /// </summary>
            public int NrItensPag 
            {
                get 
                {
                    return ConvertValue.ToInt("FAT_NRITENSPAGINA", Source);			
                }
                set 
                {
                        InsereCampo("FAT_NRITENSPAGINA",value);								
                }
            }

            /// <summary>
            /// The two credit settings are kept in CRED_PRECO_VIGENTE and CRED_DIAS_VALIDADE. The
            /// day count that follows is an int with no range check.
            /// </summary>
            public bool Cred_Obedece_Preco_Vigente 
            {
                get 
                {
                    return ConvertValue.ToBool("CRED_PRECO_VIGENTE", Source);			
                }
                set 
                {
                        InsereCampo("CRED_PRECO_VIGENTE",value);			
                }
            }

            public int Cred_Qtd_Dias_Validade 
            {
                get 
                {
                    return ConvertValue.ToInt("CRED_DIAS_VALIDADE", Source);			
                }
                set 
                {
                        InsereCampo("CRED_DIAS_VALIDADE",value);			
                }
            }

            public bool PermiteAlterarCliente 
            {
                get 
                {
                    return ConvertValue.ToBool("PERM_ALTCLI", Source);						
                }
                set 
                {
                        InsereCampo("PERM_ALTCLI",value);												
                }
            }

            /// <summary>
            /// This report name, the name in REP_CRED_DEV_PERSONALIZADO and its flag
            /// USA_REP_CRED_DEV_PERSONALIZADO are three separate columns. Nothing in this class
            /// chooses between the two report names.
            /// </summary>
            public string ReportCreditoDevolucao 
            {
                get 
                {
                    return ConvertValue.ToString("REPORT_CRED_DEVOL", Source);						
                }
                set 
                {
                        InsereCampo("REPORT_CRED_DEVOL",value);																		
                }
            }

            public int CodOSStatusFatura 
            {
                get 
                {
                    return ConvertValue.ToInt("NFFAT_CODOSSTATUS_FATURA", Source);						
                }
                set 
                {
                        InsereCampo("NFFAT_CODOSSTATUS_FATURA",value);																						
                }
            }

            public bool PedidoPedeSenhaVendedor 
            {
                get 
                {
                    return ConvertValue.ToBool("PED_PEDSENHAVENDEDOR", Source);						
                }
                set 
                {
                        InsereCampo("PED_PEDSENHAVENDEDOR",value);																										
                }
            }

            public bool ExibirRateios 
            {
                get 
                {
                    return ConvertValue.ToBool("EXIBIR_RATEIOS", Source);						
                }
                set 
                {
                        InsereCampo("EXIBIR_RATEIOS",value);																													
                }
            }

            /// <summary>
            /// Each Usa…Personalizado flag and its matching path are separate columns. The class
            /// stores a path even while its flag is false and never checks one against the other.
            /// </summary>
            public bool UsaPedPersonalizado 
            {
                get 
                {
                    return ConvertValue.ToBool("USAPEDPERSONALIZADO", Source);						
                }
                set 
                {
                        InsereCampo("USAPEDPERSONALIZADO",value);
                }
            }

            public string PathPedPersonalizado 
            {
                get 
                {
                    return ConvertValue.ToString("PATHPEDPERSONALIZADO", Source);						
                }
                set 
                {
                        InsereCampo("PATHPEDPERSONALIZADO",value);																																							
                }
            }

            /// <summary>
            /// The columns USAPROPOSTAPERSONALIZADO and PATHPROPOSTAPERSONALIZADO spell out the
            /// word that the property names shorten to Prop.
            /// </summary>
            public bool UsaPropPersonalizado 
            {
                get 
                {
                    return ConvertValue.ToBool("USAPROPOSTAPERSONALIZADO", Source);						
                }
                set 
                {
                        InsereCampo("USAPROPOSTAPERSONALIZADO",value);																																																		
                }
            }

            public string PathPropPersonalizado 
            {
                get 
                {
                    return ConvertValue.ToString("PATHPROPOSTAPERSONALIZADO", Source);						
                }
                set 
                {
                        InsereCampo("PATHPROPOSTAPERSONALIZADO",value);																																																									
                }
            }

            public bool UsaCMT 
            {
                get 
                {
                    return ConvertValue.ToBool("USACMT", Source);						
                }
                set 
                {
                        InsereCampo("USACMT",value);																																																												
                }
            }

            public bool ImprimeResumoViaRemota
            {
                get
                {
                    return ConvertValue.ToBool("IMPRIME_RESUMO_VIA_REMOTA", Source);
                }
                set
                {
                    InsereCampo("IMPRIME_RESUMO_VIA_REMOTA", value);

                }
            }

            public bool ImprimeEnderecoDeliveryNegrito
            {
                get
                {
                    return ConvertValue.ToBool("IMPRIME_ENDERECO_DELIVERY_NEGRITO", Source);
                }
                set
                {
                    InsereCampo("IMPRIME_ENDERECO_DELIVERY_NEGRITO", value);
                }
            }

            public DateTime DataMovimento
            {
		get 
                {
                    // The getter has no date-or-time flag. It returns whatever DateTime
                    // ConvertValue.ToDateTime gives for DTMOVTO.
                    return ConvertValue.ToDateTime("DTMOVTO", Source);                            
                }
                set 
                {
                        // Uses the InsereCampo overload that also takes an enmTypeDateField,
                        // passing Date here and Time for HRMOVTO in HoraMovimento. The two
                        // properties are therefore written in different modes even though both
                        // take a full DateTime.
                        InsereCampo("DTMOVTO",enmTypeDateField.Date,value);																																																																			
                }
            }
            
            public DateTime HoraMovimento
            {
		get 
                {
                    return ConvertValue.ToDateTime("HRMOVTO", Source);                            
                }
                set 
                {
                    // Date and time are two columns, so setting DataMovimento leaves HRMOVTO
                    // unchanged, and the reverse holds too.
                    InsereCampo("HRMOVTO",enmTypeDateField.Time,value);																																																																							
                }
            }

            public bool UsaRepCredDevPersonalizado
            {
                get
                {
                    return ConvertValue.ToBool("USA_REP_CRED_DEV_PERSONALIZADO", Source);
                }
                set
                {
                    InsereCampo("USA_REP_CRED_DEV_PERSONALIZADO", value);
                }
            }

            public string RepCredDevPersonalizado
            {
                get
                {
                    return ConvertValue.ToString("REP_CRED_DEV_PERSONALIZADO", Source);
                }
                set
                {
                    InsereCampo("REP_CRED_DEV_PERSONALIZADO", value);
                }
            }
            /// <summary>
            /// QTDREGS_TABCONTROLEIMPRESS is an int stored as given, with no range check here.
            /// </summary>
            public int QtdeRegsTabControleImpressao
            {
                get
                {
                    return ConvertValue.ToInt("QTDREGS_TABCONTROLEIMPRESS", Source);
                }
                set
                {
                    InsereCampo("QTDREGS_TABCONTROLEIMPRESS", value);
                }
            }

            public string RepRomaneioEntrega
            {
                get
                {
                    return ConvertValue.ToString("REP_ROMANEIO_ENTREGA", Source);		
                }
                set
                {
                    InsereCampo("REP_ROMANEIO_ENTREGA",value);
                }
            }
            /// <summary>
            /// GERA_NFE and PATH_NFE are separate columns. PATH_NFE is stored whether or not
            /// GERA_NFE is true.
            /// </summary>
            public bool GeraNFE 
            {
                get 
                {
                    return ConvertValue.ToBool("GERA_NFE", Source);
                }
                set 
                {
                    InsereCampo("GERA_NFE",value);
                }
            }

            public string PathNFE 
            {
                get 
                {
                    return ConvertValue.ToString("PATH_NFE", Source);
                }
                set 
                {
                    InsereCampo("PATH_NFE",value);
                }
            }

            /// <summary>
            /// CABECALHO_NAO_FISCAL and RODAPE_NAO_FISCAL are stored as raw strings, with no length
            /// or line checks here.
            /// </summary>
            public string CabecalhoNaoFiscal 
            {
                get 
                {
                    return ConvertValue.ToString("CABECALHO_NAO_FISCAL", Source);
                }
                set 
                {
                    InsereCampo("CABECALHO_NAO_FISCAL",value);
                }
            }

            public string RodapeNaoFiscal 
            {
                get 
                {
                    return ConvertValue.ToString("RODAPE_NAO_FISCAL", Source);
                }
                set 
                {
                    InsereCampo("RODAPE_NAO_FISCAL",value);
                }
            }

            /// <summary>
            /// USATEMPLATEPEDIDO is a different column from USAPEDPERSONALIZADO. This class lets
            /// both flags be true at once.
            /// </summary>
            public bool UsaTemplatePedido 
            {
                get 
                {
                    return ConvertValue.ToBool("USATEMPLATEPEDIDO", Source);
                }
                set 
                {
                    InsereCampo("USATEMPLATEPEDIDO",value);
                }
            }

            /// <summary>
            /// ARQUIVO_CALC and ARQUIVO_CALC_CLI_FINAL are two string columns. The class does not
            /// fall back from one to the other when one is empty.
            /// </summary>
            public string ArqCalcDefault 
            {
                get 
                {
                    return ConvertValue.ToString("ARQUIVO_CALC", Source);
                }
                set 
                {
                    InsereCampo("ARQUIVO_CALC",value);
                }
            }

            public string ArqCalcClienteFinal 
            {
                get 
                {
                    return ConvertValue.ToString("ARQUIVO_CALC_CLI_FINAL", Source);
                }
                set 
                {
                    InsereCampo("ARQUIVO_CALC_CLI_FINAL",value);
                }
            }

            public bool UsaCarnePersonalizado 
            {
                get 
                {
                    return ConvertValue.ToBool("USA_CARNE_PERSONALIZADO", Source);
                }
                set 
                {
                    InsereCampo("USA_CARNE_PERSONALIZADO",value);
                }
            }

            public string PathCarnePersonalizado 
            {
                get 
                {
                    return ConvertValue.ToString("PATH_CARNE_PERSONALIZADO", Source);
                }
                set 
                {
                    InsereCampo("PATH_CARNE_PERSONALIZADO",value);
                }
            }

            /// <summary>
            /// PATH_REPORT_CARNE is its own column, separate from PATH_CARNE_PERSONALIZADO above.
            /// </summary>
            public string PathReportCarne 
            {
                get 
                {
                    return ConvertValue.ToString("PATH_REPORT_CARNE", Source);
                }
                set 
                {
                    InsereCampo("PATH_REPORT_CARNE",value);
                }
            }
            /// <summary>
            /// USA_IDENTIFICADOR_CHAMADA and IT_BINA are separate columns. IT_BINA is kept as a
            /// string whether the flag is on or off.
            /// </summary>
            public bool UsaIdentificadorChamada
            {
                get
                {
                    return ConvertValue.ToBool("USA_IDENTIFICADOR_CHAMADA", Source);
                }
                set
                {
                    InsereCampo("USA_IDENTIFICADOR_CHAMADA", value);
                }
            }

            public string ItBina
            {
                get
                {
                    return ConvertValue.ToString("IT_BINA", Source);
                }
                set
                {
                    InsereCampo("IT_BINA", value);
                }
            }
            /// <summary>
            /// Reads and writes URL_NFE_CONSULTA, the same column as UrlNFEConsulta below. The two
            /// properties are two names for one stored value, and a write through either passes
            /// that same column to InsereCampo.
            /// </summary>
            public string PathConsultaNFe 
            {
                get 
                {
                    return ConvertValue.ToString("URL_NFE_CONSULTA", Source);
                }
                set 
                {
                    InsereCampo("URL_NFE_CONSULTA",value);
                }
            }

            public enmAmbienteNFE AmbienteNFE 
            {
                get 
                {
                    string amb;
                    
                    amb = ConvertValue.ToString("AMBIENTE_NFE",Source);
                    // The match is exact and case-sensitive. Only "P" gives Producao, while "H", a
                    // lowercase "p", an empty string or a null result all give Homologacao.
                    return (amb=="P"?enmAmbienteNFE.Producao:enmAmbienteNFE.Homologacao);
                }
                set 
                {
                    // Homologacao is written as "H" and every other enum value as "P". Producao
                    // therefore reads back as Producao and Homologacao as Homologacao, because the
                    // getter treats anything but "P" as Homologacao.
                    InsereCampo("AMBIENTE_NFE",(value==enmAmbienteNFE.Homologacao?"H":"P"));
                }
            }
            /// <summary>
            /// Only "K" reads as DRABERIX, and everything else reads as FIT. The setter writes "K"
            /// or "F" to match.
            /// </summary>
            public enmTipoNFe TipoNFE 
            {
                get 
                {
                    string tipoNfe;
                    
                    tipoNfe = ConvertValue.ToString("TIPO_NFE",Source);
                    return (tipoNfe=="K"?enmTipoNFe.DRABERIX:enmTipoNFe.FIT);
                }
                set 
                {
                    InsereCampo("TIPO_NFE",(value==enmTipoNFe.DRABERIX?"K":"F"));
                }
            }

            /// <summary>
            /// Shares the column URL_NFE_CONSULTA with PathConsultaNFe above.
            /// </summary>
            public string UrlNFEConsulta 
            {
                get 
                {
                    return ConvertValue.ToString("URL_NFE_CONSULTA", Source);
                }
                set 
                {
                    InsereCampo("URL_NFE_CONSULTA",value);
                }
            }
              /// <summary>
              /// URL_NFE_WEBSERVICE is stored as a plain string in its own column, separate from
              /// URL_NFE_CONSULTA.
              /// </summary>
              public string UrlNFEWebService 
            {
                get 
                {
                    return ConvertValue.ToString("URL_NFE_WEBSERVICE", Source);
                }
                set 
                {
                    InsereCampo("URL_NFE_WEBSERVICE",value);           
                }
            }
              /// <summary>
              /// COD_FORMNFE is a plain int, read and written with no check.
              /// </summary>
              public int CodFormNfe
              {
                  get { return ConvertValue.ToInt("COD_FORMNFE", Source); }
                  set { InsereCampo("COD_FORMNFE", value); }
              }

              /// <summary>
              /// REPORT_PROPOSTA is a different column from PATHPROPOSTAPERSONALIZADO, and nothing
              /// here links the two.
              /// </summary>
              public string PathReportProposta
              {
                  get
                  {
                      return ConvertValue.ToString("REPORT_PROPOSTA", Source);
                  }
                  set
                  {
                      InsereCampo("REPORT_PROPOSTA", value);
                  }
              }

              public bool ChecarEstqPedVenda
              {
                  get
                  {
                      return ConvertValue.ToBool("CHECAR_ESTOQUE_PED_VENDA", Source);
                  }
                  set
                  {
                      InsereCampo("CHECAR_ESTOQUE_PED_VENDA", value);
                  }
              }

              /// <summary>
              /// TIPOSEPARACAOPRODUCAO is a raw int. Unlike the enum-backed properties, no mapping
              /// limits it to known values, so callers must interpret the number.
              /// </summary>
              public int TipoSeparacaoProducao
              {
                  get
                  {
                      return ConvertValue.ToInt("TIPOSEPARACAOPRODUCAO", Source);
                  }
                  set
                  {
                      InsereCampo("TIPOSEPARACAOPRODUCAO", value);
                  }
              }

              /// <summary>
              /// The column ALTERAR_PRECO_VENDA_EXIGE_SENHA_ADM orders its words differently from
              /// the property name.
              /// </summary>
              public bool ExigirSenhaAdmAlterarPrecoVenda
              {
                  get
                  {
                      return ConvertValue.ToBool("ALTERAR_PRECO_VENDA_EXIGE_SENHA_ADM", Source);
                  }
                  set
                  {
                      InsereCampo("ALTERAR_PRECO_VENDA_EXIGE_SENHA_ADM", value);
                  }
              }

              public bool EsconderObservacaoProdDanfe
              {
                  get
                  {
                      return ConvertValue.ToBool("ESCONDER_OBSERVACAO_PRODUTO_DANFE", Source);
                  }
                  set
                  {
                      InsereCampo("ESCONDER_OBSERVACAO_PRODUTO_DANFE", value);
                  }
              }

            #region Faturamento altera financeiro do pedido
              /// <summary>
              /// FATURAMENTO_ALTERA_FINANCEIRO_PEDIDO is a plain bool in its own column, separate
              /// from PED_LANC_FIN and NFFAT_LANC_FIN. None of the three is derived from another.
              /// </summary>
              public bool FaturamentoAlteraFinanceiroPedido
              {
                  get
                  {
                      return ConvertValue.ToBool("FATURAMENTO_ALTERA_FINANCEIRO_PEDIDO", Source);
                  }
                  set
                  {
                      InsereCampo("FATURAMENTO_ALTERA_FINANCEIRO_PEDIDO", value);
                  }
              } 
            #endregion
        }
}
