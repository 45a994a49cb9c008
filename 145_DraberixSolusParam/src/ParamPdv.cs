/*
 * Maps the rows of four settings tables, PARAM_PDV, CFG_SYNOZA, PARAM_DRE and PARAM_NFP_GERAL, to
 * typed C# properties. Each class derives from BasicParam, and its constructor sets Table to name
 * the table its column strings belong to. Every property getter reads one column from Source
 * through the ConvertValue.ToX call that matches the property's type. Every setter passes the
 * column name and the new value to InsereCampo, so reads and writes take separate paths. Three
 * properties translate between an enum and a stored int or char code; all the others pass the
 * value through unchanged.
 */
using System;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.Param
{
    /// <summary>
    /// Holds one PARAM_PDV record. Several property names differ from their column strings, for
    /// example DelayLeitor reads DELAY_LEITOR_PS2. When tracing a value to its column, search by
    /// the quoted string rather than the property name.
    /// </summary>
    public class ParamPdv : BasicParam
    {
        #region Construtores
        /// <summary>
        /// Table is the only state the constructor sets, and every column string in this class is
        /// read and written against PARAM_PDV.
        /// </summary>
        public ParamPdv()
        {
            this.Table = "PARAM_PDV";
        }
        #endregion

        #region campos PDV
        /// <summary>
        /// Int columns go through ConvertValue.ToInt with the column name and Source. This class
        /// does not check what ToInt returns for an empty or missing value.
        /// </summary>
        public int PDV
        {
            get { return ConvertValue.ToInt("PDV", Source); }
            // The setter repeats the getter's column literal. Nothing ties the two together, so
            // both strings must change together if a column is renamed, or reads and writes will
            // hit different columns.
            set { InsereCampo("PDV", value); }
        }
        public int CodOperador
        {
            get { return ConvertValue.ToInt("COD_OPERADOR", Source); }
            set { InsereCampo("COD_OPERADOR", value); }
        }
        public int PDVLoja
        {
            get { return ConvertValue.ToInt("PDV_LOJA", Source); }
            set { InsereCampo("PDV_LOJA", value); }
        }
        /// <summary>
        /// Reduces the stored int to two cases: 0 reads as Dual, and any other value, such as 1 or
        /// 2, reads as Fiscal. A stored 2 therefore becomes 1 after a get followed by a set of the
        /// same value.
        /// </summary>
        public enmPDVTipo PDVTipo
        {
            get { return (ConvertValue.ToInt("PDV_TIPO", Source) == 0) ? enmPDVTipo.Dual : enmPDVTipo.Fiscal; }
            set
            {
                // Starts at 0, so any enmPDVTipo value the switch does not match is stored as
                // Dual's code.
                int v = 0;
                switch (value)
                {
                    case enmPDVTipo.Dual:
                        {
                            v = 0;
                            break;
                        }
                    case enmPDVTipo.Fiscal:
                        {
                            v = 1;
                            break;
                        }
                }
                InsereCampo("PDV_TIPO", v);
            }
        }
        public int PDVNF
        {
            get { return ConvertValue.ToInt("PDVNF", Source); }
            set { InsereCampo("PDVNF", value); }
        }
        public DateTime DataAbertura
        {
            // The setter uses the three-argument InsereCampo overload, passing a date format value
            // along with the DateTime. Only date properties in this document call that overload.
            get { return ConvertValue.ToDateTime("DATAABERTURA", Source); }
            // Stored at DateTime precision, unlike the DateTimeMil columns in ParamSynoza.
            set { InsereCampo("DATAABERTURA", enmTypeDateField.DateTime, value); }
        }
        /// <summary>
        /// Bool columns come back through ConvertValue.ToBool. The setter hands the bool itself to
        /// InsereCampo, so how true and false are encoded in the column is decided there, not here.
        /// </summary>
        public bool CupomAberto
        {
            get { return ConvertValue.ToBool("CUPOM_ABERTO", Source); }
            set { InsereCampo("CUPOM_ABERTO", value); }
        }
        public bool CupomNFAberto
        {
            get { return ConvertValue.ToBool("CUPOMNF_ABERTO", Source); }
            set { InsereCampo("CUPOMNF_ABERTO", value); }
        }
        /// <summary>
        /// UltimoCupom and UltimoCupomNF, like the other NF-suffixed pairs, use separate columns.
        /// Setting one leaves the other unchanged.
        /// </summary>
        public bool UltimoCupom
        {
            get { return ConvertValue.ToBool("ULTIMO_CUPOM", Source); }
            set { InsereCampo("ULTIMO_CUPOM", value); }
        }
        public bool UltimoCupomNF
        {
            get { return ConvertValue.ToBool("ULTIMO_CUPOMNF", Source); }
            set { InsereCampo("ULTIMO_CUPOMNF", value); }
        }
        /// <summary>
        /// No range check is made on set, so zero or negative numbers go to InsereCampo as given.
        /// </summary>
        public int TempoEspera
        {
            get { return ConvertValue.ToInt("TEMPO_ESPERA", Source); }
            set { InsereCampo("TEMPO_ESPERA", value); }
        }
        /// <summary>
        /// String columns come back through ConvertValue.ToString. The setter passes the string as
        /// given, null included.
        /// </summary>
        public string LetreiroEspera
        {
            get { return ConvertValue.ToString("LETREIRO_ESPERA", Source); }
            set { InsereCampo("LETREIRO_ESPERA", value); }
        }
        public string DiretorioImagem
        {
            get { return ConvertValue.ToString("DIRETORIO_IMAGEM", Source); }
            set { InsereCampo("DIRETORIO_IMAGEM", value); }
        }
        public string NomeTeclado
        {
            get { return ConvertValue.ToString("NOME_TECLADO", Source); }
            set { InsereCampo("NOME_TECLADO", value); }
        }
        public bool DisplayTeclado
        {
            get { return ConvertValue.ToBool("DISPLAYTECLADO", Source); }
            set { InsereCampo("DISPLAYTECLADO", value); }
        }
        /// <summary>
        /// Each of the six Instal flags has its own column. They are independent of the Porta
        /// string columns below, so turning a flag on does not set a port, and the reverse is also
        /// true.
        /// </summary>
        public bool InstalImpressao
        {
            get { return ConvertValue.ToBool("INSTAL_IMPRESSAO", Source); }
            set { InsereCampo("INSTAL_IMPRESSAO", value); }
        }

        public bool InstalImpressaoNF
        {
            get { return ConvertValue.ToBool("INSTAL_IMPRESSAO_NF", Source); }
            set { InsereCampo("INSTAL_IMPRESSAO_NF", value); }
        }
        public bool InstalGaveta
        {
            get { return ConvertValue.ToBool("INSTAL_GAVETA", Source); }
            set { InsereCampo("INSTAL_GAVETA", value); }
        }
        public bool InstalLeitor
        {
            get { return ConvertValue.ToBool("INSTAL_LEITOR", Source); }
            set { InsereCampo("INSTAL_LEITOR", value); }
        }
        public bool InstalTEF
        {
            get { return ConvertValue.ToBool("INSTAL_TEF", Source); }
            set { InsereCampo("INSTAL_TEF", value); }
        }
        public bool InstalBalanca
        {
            get { return ConvertValue.ToBool("INSTAL_BALANCA", Source); }
            set { InsereCampo("INSTAL_BALANCA", value); }
        }


        /// <summary>
        /// These setters call this.InsereCampo while most others call InsereCampo without a
        /// qualifier. Both forms reach the same inherited method.
        /// </summary>
        public string PortaImpressao
        {
            get { return ConvertValue.ToString("PORTA_IMPRESSAO", Source); }
            set { this.InsereCampo("PORTA_IMPRESSAO", value); }
        }
        public string PortaImpressaoNF
        {
            get { return ConvertValue.ToString("PORTA_IMPRESSAO_NF", Source); }
            set { this.InsereCampo("PORTA_IMPRESSAO_NF", value); }
        }



        /// <summary>
        /// Read with ConvertValue.ToChar, so the property holds exactly one character. Compare
        /// ImpDual_CodGaveta, which is a string.
        /// </summary>
        public char TipoGaveta
        {
            get { return ConvertValue.ToChar("TIPO_GAVETA", Source); }
            set { this.InsereCampo("TIPO_GAVETA", value); }
        }

        public string PortaLeitor
        {
            get { return ConvertValue.ToString("PORTA_LEITOR", Source); }
            set { this.InsereCampo("PORTA_LEITOR", value); }
        }
        public string PortaBalanca
        {
            get { return ConvertValue.ToString("PORTA_BALANCA", Source); }
            set { this.InsereCampo("PORTA_BALANCA", value); }
        }

        /// <summary>
        /// The IT strings are read and written as given, with no parsing or trimming in this class.
        /// </summary>
        public string ITImpressao
        {
            get { return ConvertValue.ToString("IT_IMPRESSAO", Source); }
            set { InsereCampo("IT_IMPRESSAO", value); }
        }
        public string ITImpressaoNF
        {
            get { return ConvertValue.ToString("IT_IMPRESSAO_NF", Source); }
            set { InsereCampo("IT_IMPRESSAO_NF", value); }
        }
        /// <summary>
        /// Kept as a raw int, unlike PDVTipo and Modulo. Whatever code is stored comes back
        /// unchanged, and no set of allowed values is enforced here.
        /// </summary>
        public int TipoBalanca
        {
            get { return ConvertValue.ToInt("TIPO_BALANCA", Source); }
            set { InsereCampo("TIPO_BALANCA", value); }
        }

        /// <summary>
        /// The two TEF flags below are bools, not stored numbers or amounts: the getters return
        /// only ToBool's result for the column.
        /// </summary>
        public bool UltimoCOOTef
        {
            get { return ConvertValue.ToBool("ULTIMOCOO_TEF", Source); }
            set { InsereCampo("ULTIMOCOO_TEF", value); }
        }

        public bool UltimoValorTef
        {
            get { return ConvertValue.ToBool("ULTIMOVALOR_TEF", Source); }
            set { InsereCampo("ULTIMOVALOR_TEF", value); }
        }

        public bool TruncarVlrProd
        {
            get { return ConvertValue.ToBool("TRUNCAR_VLR_PROD", Source); }
            set { InsereCampo("TRUNCAR_VLR_PROD", value); }
        }
        public bool EmiteTotFechaDual
        {
            get { return ConvertValue.ToBool("EMITE_TOT_FECHA_DUAL", Source); }
            set { InsereCampo("EMITE_TOT_FECHA_DUAL", value); }
        }
        public bool HabImpRemota
        {
            get { return ConvertValue.ToBool("HAB_IMP_REMOTA", Source); }
            set { InsereCampo("HAB_IMP_REMOTA", value); }
        }

        /// <summary>
        /// TX_UPD_DISPLAY and DELAY_LEITOR_PS2 are plain ints. This class applies no unit
        /// conversion or minimum value.
        /// </summary>
        public int TxUpdDisplay
        {
            get { return ConvertValue.ToInt("TX_UPD_DISPLAY", Source); }
            set { InsereCampo("TX_UPD_DISPLAY", value); }
        }
        /// <summary>
        /// The property name drops the _PS2 suffix that its column DELAY_LEITOR_PS2 has.
        /// </summary>
        public int DelayLeitor
        {
            get { return ConvertValue.ToInt("DELAY_LEITOR_PS2", Source); }
            set { InsereCampo("DELAY_LEITOR_PS2", value); }
        }
        public bool EcoaBarra
        {
            get { return ConvertValue.ToBool("ECOABARRA", Source); }
            set { InsereCampo("ECOABARRA", value); }
        }

        /// <summary>
        /// Uses the same two-way reduction as PDVTipo: 0 reads as PDV and any other stored int
        /// reads as Totem. The column string is written in mixed case as "Modulo", unlike the
        /// upper-case names around it.
        /// </summary>
        public enmModulo Modulo
        {
            get { return (ConvertValue.ToInt("Modulo", Source) == 0) ? enmModulo.PDV : enmModulo.Totem; }
            set
            {
                // Starts at 0, so an enmModulo value the switch does not match is stored as PDV's
                // code.
                int v = 0;
                switch (value)
                {
                    case enmModulo.PDV:
                        {
                            v = 0;
                            break;
                        }
                    case enmModulo.Totem:
                        {
                            v = 1;
                            break;
                        }
                }
                InsereCampo("Modulo", v);
            }
        }
        /// <summary>
        /// The property name HabitaComanda differs from its column HABILITA_COMANDA.
        /// </summary>
        public bool HabitaComanda
        {
            get { return ConvertValue.ToBool("HABILITA_COMANDA", Source); }
            set { InsereCampo("HABILITA_COMANDA", value); }
        }

        public bool AlterStatusCmdVda
        {
            get { return ConvertValue.ToBool("ALTER_STATUS_CMD_VDA", Source); }
            set { InsereCampo("ALTER_STATUS_CMD_VDA", value); }
        }
        public bool AlterStatusCmdAux
        {
            get { return ConvertValue.ToBool("ALTER_STATUS_CMD_AUX", Source); }
            set { InsereCampo("ALTER_STATUS_CMD_AUX", value); }
        }

        /// <summary>
        /// Each Cmd flag maps to a CMD_ column built from the same words. The CmdAux flags further
        /// down use a separate CMD_AUX_ set, so setting CmdGerar leaves CmdAuxGerar as it was.
        /// </summary>
        public bool CmdGerar
        {
            get { return ConvertValue.ToBool("CMD_GERAR", Source); }
            set { InsereCampo("CMD_GERAR", value); }
        }
        public bool CmdFechar
        {
            get { return ConvertValue.ToBool("CMD_FECHAR", Source); }
            set { InsereCampo("CMD_FECHAR", value); }
        }
        public bool CmdTransferir
        {
            get { return ConvertValue.ToBool("CMD_TRANSFERIR", Source); }
            set { InsereCampo("CMD_TRANSFERIR", value); }
        }
        public bool CmdConsultar
        {
            get { return ConvertValue.ToBool("CMD_CONSULTAR", Source); }
            set { InsereCampo("CMD_CONSULTAR", value); }
        }
        public bool CmdCancelar
        {
            get { return ConvertValue.ToBool("CMD_CANCELAR", Source); }
            set { InsereCampo("CMD_CANCELAR", value); }
        }
        public bool CmdEmitir
        {
            get { return ConvertValue.ToBool("CMD_EMITIR", Source); }
            set { InsereCampo("CMD_EMITIR", value); }
        }

        public bool CmdAuxGerar
        {
            get { return ConvertValue.ToBool("CMD_AUX_GERAR", Source); }
            set { InsereCampo("CMD_AUX_GERAR", value); }
        }
        public bool CmdAuxConsultar
        {
            get { return ConvertValue.ToBool("CMD_AUX_CONSULTAR", Source); }
            set { InsereCampo("CMD_AUX_CONSULTAR", value); }
        }
        public bool CmdAuxEmitir
        {
            get { return ConvertValue.ToBool("CMD_AUX_EMITIR", Source); }
            set { InsereCampo("CMD_AUX_EMITIR", value); }
        }

        public bool CmdBloquear
        {
            get { return ConvertValue.ToBool("CMD_BLOQUEAR", Source); }
            set { InsereCampo("CMD_BLOQUEAR", value); }
        }
        public bool CmdMapaMesas
        {
            get { return ConvertValue.ToBool("CMD_MAPA_MESAS", Source); }
            set { InsereCampo("CMD_MAPA_MESAS", value); }
        }
        public bool PedeNRPessoas
        {
            get { return ConvertValue.ToBool("PEDE_NRPESSOAS", Source); }
            set { InsereCampo("PEDE_NRPESSOAS", value); }
        }
        public bool BloqComandaFechar
        {
            get { return ConvertValue.ToBool("BLOQ_COMANDA_FECHAR", Source); }
            set { InsereCampo("BLOQ_COMANDA_FECHAR", value); }
        }

        /// <summary>
        /// The column carries a CMD_ prefix that the property name lacks.
        /// </summary>
        public bool PermitePgtoParcial
        {
            get { return ConvertValue.ToBool("CMD_PERMITE_PGTO_PARCIAL", Source); }
            set { InsereCampo("CMD_PERMITE_PGTO_PARCIAL", value); }
        }

        /// <summary>
        /// Read through ConvertValue.ToDecimal and written as a decimal. No sign or range check is
        /// made, so 0 or a negative amount is stored as given.
        /// </summary>
        public decimal VlrMaxItemVenda
        {
            get { return ConvertValue.ToDecimal("VLR_MAX_ITEM_VENDA", Source); }
            set { InsereCampo("VLR_MAX_ITEM_VENDA", value); }
        }

        public int NRLinhaEspDual
        {
            get { return ConvertValue.ToInt("NR_LINHA_ESP_DUAL", Source); }
            set { InsereCampo("NR_LINHA_ESP_DUAL", value); }
        }

        public bool CmdHabImpRemota
        {
            get { return ConvertValue.ToBool("CMD_HAB_IMP_REMOTA", Source); }
            set { InsereCampo("CMD_HAB_IMP_REMOTA", value); }
        }
        public bool FechaPDVCmdAberta
        {
            get { return ConvertValue.ToBool("FECHA_PDV_CMD_ABERTA", Source); }
            set { InsereCampo("FECHA_PDV_CMD_ABERTA", value); }
        }

        public bool CmdImprimeListaLocal
        {
            get { return ConvertValue.ToBool("CMD_IMP_LISTA_LOCAL", Source); }
            set { InsereCampo("CMD_IMP_LISTA_LOCAL", value); }
        }

        /// <summary>
        /// Instalado has a single column of its own and is not derived from the Instal flags above.
        /// </summary>
        public bool Instalado
        {
            get { return ConvertValue.ToBool("INSTALADO", Source); }
            set { InsereCampo("INSTALADO", value); }
        }
        public bool Perm_AlterPdv
        {
            get { return ConvertValue.ToBool("PERM_ALTERPDV", Source); }
            set { InsereCampo("PERM_ALTERPDV", value); }
        }
        public bool ImprimeCheque
        {
            get { return ConvertValue.ToBool("IMPRIME_CHEQUE", Source); }
            set { InsereCampo("IMPRIME_CHEQUE", value); }
        }
        public bool ExibirTelaPesagem
        {
            get { return ConvertValue.ToBool("EXIBIR_TELA_PESAGEM", Source); }
            set { InsereCampo("EXIBIR_TELA_PESAGEM", value); }
        }

        public bool ExibirPrecoTelaPesagem
        {
            get { return ConvertValue.ToBool("EXIBIR_PRECO_TELA_PESAGEM", Source); }
            set { InsereCampo("EXIBIR_PRECO_TELA_PESAGEM", value); }
        }
        /// <summary>
        /// The ImpDual ints are stored as raw numbers. This class does not map them to enums or
        /// limit their range.
        /// </summary>
        public int ImpDual_Tipo
        {
            get { return ConvertValue.ToInt("IMPDUAL_TIPO", Source); }
            set { InsereCampo("IMPDUAL_TIPO", value); }
        }
        public int ImpDual_LinVenda
        {
            get { return ConvertValue.ToInt("IMPDUAL_LINVENDA", Source); }
            set { InsereCampo("IMPDUAL_LINVENDA", value); }
        }
        /// <summary>
        /// A string, unlike the char TipoGaveta, so it can hold a code longer than one character.
        /// </summary>
        public string ImpDual_CodGaveta
        {
            get { return ConvertValue.ToString("IMPDUAL_CODGAVETA", Source); }
            set { InsereCampo("IMPDUAL_CODGAVETA", value); }
        }
        public int ImpDual_Timer
        {
            get { return ConvertValue.ToInt("IMPDUAL_TIMER", Source); }
            set { InsereCampo("IMPDUAL_TIMER", value); }
        }
        /// <summary>
        /// The property name has an L before the underscore; the column
        /// IMPFISCAL_CONTRAVALEAPENASDUAL does not.
        /// </summary>
        public bool ImpFiscalL_ContraValeApenasDual
        {
            get { return ConvertValue.ToBool("IMPFISCAL_CONTRAVALEAPENASDUAL", Source); }
            set { InsereCampo("IMPFISCAL_CONTRAVALEAPENASDUAL", value); }
        }
        /// <summary>
        /// Stored as a single string. Any ordering it describes is not parsed or checked here.
        /// </summary>
        public string ImpFiscal_OrdemResumoVenda
        {
            get { return ConvertValue.ToString("IMPFISCAL_ORDEMRESUMOVENDA", Source); }
            set { InsereCampo("IMPFISCAL_ORDEMRESUMOVENDA", value); }
        }

        public bool ImpFiscal_VerificaStatusPapel
        {
            get { return ConvertValue.ToBool("IMPFISCAL_VERIFICASTATUSPAPEL", Source); }
            set { InsereCampo("IMPFISCAL_VERIFICASTATUSPAPEL", value); }
        }

        public string ComandoDual
        {
            get { return ConvertValue.ToString("COMANDODUAL", Source); }
            set { InsereCampo("COMANDODUAL", value); }
        }
        public bool CmdPedeJustificativaCancelamentoItem
        {
            get { return ConvertValue.ToBool("CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM", Source); }
            set { InsereCampo("CMD_PEDE_JUSTIFICATIVA_CANCELAMENTOITEM", value); }
        }

        /// <summary>
        /// The column is USA_INDICADORES, which shares no words with the property name. Keep this
        /// pairing in mind when searching.
        /// </summary>
        public bool CmdUsaIndicadorMapaMesasPDV
        {
            get { return ConvertValue.ToBool("USA_INDICADORES", Source); }
            set { InsereCampo("USA_INDICADORES", value); }
        }

        public bool ImpDual_ImprimeComprovante
        {
            get { return ConvertValue.ToBool("IMPDUAL_IMPRIMECOMPROVANTE", Source); }
            set { InsereCampo("IMPDUAL_IMPRIMECOMPROVANTE", value); }
        }

        /// <summary>
        /// Maps to column IDCDORIGEM, which has a CD the property name lacks.
        /// </summary>
        public int idOrigem
        {
            get { return ConvertValue.ToInt("IDCDORIGEM", Source); }
            set { InsereCampo("IDCDORIGEM", value); }
        }
        public string descricao
        {
            get { return ConvertValue.ToString("DESCRICAO", Source); }
            set { InsereCampo("DESCRICAO", value); }
        }

        public int idEcf
        {
            get { return ConvertValue.ToInt("IDECF", Source); }
            set { InsereCampo("IDECF", value); }
        }

        /// <summary>
        /// Here set is declared before get. The order of accessors has no effect in C#.
        /// </summary>
        public bool CmdPedeSenhaVendedor
        {
            set { InsereCampo("CMD_PEDE_SENHA_VENDEDOR", value); }
            get { return ConvertValue.ToBool("CMD_PEDE_SENHA_VENDEDOR", Source); }
        }

        public bool CmdPermFecharSemItens
        {
            set { InsereCampo("CMD_PERM_FECHAR_SEM_ITENS", value); }
            get { return ConvertValue.ToBool("CMD_PERM_FECHAR_SEM_ITENS", Source); }
        }

        /// <summary>
        /// Stored in column TP_GERA_ARQ_SINTEGRA as a one-character code: Impressora as 'I',
        /// Sistema as 'S' and NaoGerar as 'N'.
        /// </summary>
        public enmGeraArqNfp TipoGeraNfp
        {
            set
            {
                // Starts at 'N', so any enmGeraArqNfp value outside the three cases is written as
                // NaoGerar's code.
                char id = 'N';
                switch (value)
                {
                    case enmGeraArqNfp.Impressora:
                        id = 'I';
                        break;
                    case enmGeraArqNfp.Sistema:
                        id = 'S';
                        break;
                    case enmGeraArqNfp.NaoGerar:
                        id = 'N';
                        break;
                }

                this.InsereCampo("TP_GERA_ARQ_SINTEGRA", id);
            }
            get
            {
                // Only 'S' and 'I' are matched. Any other char, including 'N', lowercase 's' or
                // whatever ToChar yields for an empty column, falls through to NaoGerar.
                char v = ConvertValue.ToChar("TP_GERA_ARQ_SINTEGRA", Source);
                switch (v)
                {
                    case 'S':
                        return enmGeraArqNfp.Sistema;
                    case 'I':
                        return enmGeraArqNfp.Impressora;
                }
                return enmGeraArqNfp.NaoGerar;
            }
        }

        /// <summary>
        /// From here on, most property names repeat their column string exactly; idSat and
        /// AmbienteNfce are the exceptions.
        /// </summary>
        public bool USA_RECARGA_TEF
        {
            set { this.InsereCampo("USA_RECARGA_TEF", value); }
            get { return ConvertValue.ToBool("USA_RECARGA_TEF", Source); }
        }

        public bool USA_ELSAVO
        {
            set { this.InsereCampo("USA_ELSAVO", value); }
            get { return ConvertValue.ToBool("USA_ELSAVO", Source); }
        }

        public bool USA_REDE_CIELO_PREMIA_TEF
        {
            set { this.InsereCampo("USA_REDE_CIELO_PREMIA_TEF", value); }
            get { return ConvertValue.ToBool("USA_REDE_CIELO_PREMIA_TEF", Source); }
        }

        /// <summary>
        /// The two speed values are raw ints. This class does not check them against any list of
        /// allowed speeds.
        /// </summary>
        public int IMPECF_VELOCIDADE
        {
            set { this.InsereCampo("IMPECF_VELOCIDADE", value); }
            get { return ConvertValue.ToInt("IMPECF_VELOCIDADE", Source); }
        }

        public int IMPDUAL_VELOCIDADE
        {
            set { this.InsereCampo("IMPDUAL_VELOCIDADE", value); }
            get { return ConvertValue.ToInt("IMPDUAL_VELOCIDADE", Source); }
        }

        /// <summary>
        /// The port is kept as a string, like the other Porta columns, with no format check.
        /// </summary>
        public string PORTA_PINPAD
        {
            set { this.InsereCampo("PORTA_PINPAD", value); }
            get { return ConvertValue.ToString("PORTA_PINPAD", Source); }
        }

        public bool GERA_ARQ_NFP_AUTO
        {
            set { this.InsereCampo("GERA_ARQ_NFP_AUTO", value); }
            get { return ConvertValue.ToBool("GERA_ARQ_NFP_AUTO", Source); }
        }

        public bool USA_TAXA_EMBARQUE_TEF
        {
            set { this.InsereCampo("USA_TAXA_EMBARQUE_TEF", value); }
            get { return ConvertValue.ToBool("USA_TAXA_EMBARQUE_TEF", Source); }
        }

        public bool USA_TAXA_SERVICO_TEF
        {
            set { this.InsereCampo("USA_TAXA_SERVICO_TEF", value); }
            get { return ConvertValue.ToBool("USA_TAXA_SERVICO_TEF", Source); }
        }

        public bool USA_SAQUE_TEF
        {
            set { this.InsereCampo("USA_SAQUE_TEF", value); }
            get { return ConvertValue.ToBool("USA_SAQUE_TEF", Source); }
        }

        public bool USA_ECOPAG
        {
            set { this.InsereCampo("USA_ECOPAG", value); }
            get { return ConvertValue.ToBool("USA_ECOPAG", Source); }
        }

        /// <summary>
        /// USA_SAT and ID_SAT are separate columns. Setting idSat does not switch USA_SAT on, and
        /// clearing USA_SAT does not reset idSat.
        /// </summary>
        public bool USA_SAT
        {
            set { this.InsereCampo("USA_SAT", value); }
            get { return ConvertValue.ToBool("USA_SAT", Source); }
        }

        public int idSat
        {
            set { this.InsereCampo("ID_SAT", value); }
            get { return ConvertValue.ToInt("ID_SAT", Source); }
        }

        /// <summary>
        /// The column string is written in mixed case as "USA_NFCe".
        /// </summary>
        public bool USA_NFCe
        {
            set { this.InsereCampo("USA_NFCe", value); }
            get { return ConvertValue.ToBool("USA_NFCe", Source); }
        }

        /// <summary>
        /// Stored as a raw int. No enum or range limits the environment code here.
        /// </summary>
        public int AmbienteNfce
        {
            set { this.InsereCampo("AMBIENTE_NFCE", value); }
            get { return ConvertValue.ToInt("AMBIENTE_NFCE", Source); }
        }
        #endregion
    }

    /// <summary>
    /// Settings for the store sync service, stored in CFG_SYNOZA. The timestamps here are saved at
    /// millisecond precision. The only exception is DT_MANUT_DBPDV, which uses DateTime precision.
    /// </summary>
    public class ParamSynoza : BasicParam
    {
        #region Construtores
        public ParamSynoza()
        {
            // All columns below belong to CFG_SYNOZA, so this must be set before the record is used.
            this.Table = "CFG_SYNOZA";
        }
        #endregion

        #region Configurações SYNOZA
        /// <summary>
        /// This setter, like every DateTime setter in this class including DT_MANUT_DBPDV, passes
        /// enmTypeDateField.DateTime to InsereCampo. No other format value is passed anywhere in
        /// the class.
        /// </summary>
        public DateTime DtAnterior
        {
            get { return ConvertValue.ToDateTime("DH_ANTERIOR", Source); }
            set { InsereCampo("DH_ANTERIOR", enmTypeDateField.DateTime, value); }
        }
        /// <summary>
        /// DH_ATUAL and DH_ANTERIOR are separate columns. Setting one does not move the other, so
        /// any shift from current to previous has to be done by the caller.
        /// </summary>
        public DateTime DtAtual
        {
            get { return ConvertValue.ToDateTime("DH_ATUAL", Source); }
            set { InsereCampo("DH_ATUAL", enmTypeDateField.DateTime, value); }
        }
        public DateTime DtAlterProd
        {
            get { return ConvertValue.ToDateTime("DH_ALTER_PROD", Source); }
            set { InsereCampo("DH_ALTER_PROD", enmTypeDateField.DateTime, value); }
        }
        /// <summary>
        /// Stored apart from the int DiasManutDbPdv. This class does no date arithmetic between the
        /// two.
        /// </summary>
        public DateTime DtManutDbPdv
        {
            get { return ConvertValue.ToDateTime("DT_MANUT_DBPDV", Source); }
            set { InsereCampo("DT_MANUT_DBPDV", enmTypeDateField.DateTime, value); }
        }
        /// <summary>
        /// A plain bool flag that the setter passes to InsereCampo as given.
        /// </summary>
        public bool RefazerAtu
        {
            get { return ConvertValue.ToBool("REFAZER_ATU", Source); }
            set { InsereCampo("REFAZER_ATU", value); }
        }
        /// <summary>
        /// The folder path is stored as given, with no check that it exists and no
        /// trailing-separator handling.
        /// </summary>
        public string PastaServer
        {
            get { return ConvertValue.ToString("PASTA_SERVER", Source); }
            set { InsereCampo("PASTA_SERVER", value); }
        }
        /// <summary>
        /// Taken as a raw int. Zero or a negative number is stored unchanged, and no unit is
        /// applied here.
        /// </summary>
        public int TmpEntreCiclos
        {
            get { return ConvertValue.ToInt("TMP_ENTRE_CICLOS", Source); }
            set { InsereCampo("TMP_ENTRE_CICLOS", value); }
        }
        public int NrCicloAtuParam
        {
            get { return ConvertValue.ToInt("NR_CICLO_ATU_PARAM", Source); }
            set { InsereCampo("NR_CICLO_ATU_PARAM", value); }
        }
        public int DiasManutDbPdv
        {
            get { return ConvertValue.ToInt("DIAS_MANUT_DBPDV", Source); }
            set { InsereCampo("DIAS_MANUT_DBPDV", value); }
        }
        public int TmpDlyProcess
        {
            get { return ConvertValue.ToInt("TMP_DLY_PROCESS", Source); }
            set { InsereCampo("TMP_DLY_PROCESS", value); }
        }
        /// <summary>
        /// A plain int count with no lower or upper bound in this class.
        /// </summary>
        public int NrVendasCache
        {
            get { return ConvertValue.ToInt("NR_VENDAS_CACHE", Source); }
            set { InsereCampo("NR_VENDAS_CACHE", value); }
        }
        /// <summary>
        /// Written at the same DateTime format value as the other dates in this class.
        /// </summary>
        public DateTime DhHistorico
        {
            get { return ConvertValue.ToDateTime("DH_HISTORICO", Source); }
            set { InsereCampo("DH_HISTORICO", enmTypeDateField.DateTime, value); }
        }
        /// <summary>
        /// The product and data timestamps are independent columns, as are the ProcessaProd and
        /// ProcessaDado flags below. Updating one pair leaves the other unchanged.
        /// </summary>
        public DateTime DtUltimoEnvioProd
        {
            get { return ConvertValue.ToDateTime("DTULTIMOENVIOPROD", Source); }
            set { InsereCampo("DTULTIMOENVIOPROD", enmTypeDateField.DateTime, value); }
        }
        public DateTime DtUltimoEnvioDado
        {
            get { return ConvertValue.ToDateTime("DTULTIMOENVIODADO", Source); }
            set { InsereCampo("DTULTIMOENVIODADO", enmTypeDateField.DateTime, value); }
        }
        public bool ProcessaProd
        {
            get { return ConvertValue.ToBool("PROCESSAPROD", Source); }
            set { InsereCampo("PROCESSAPROD", value); }
        }
        public bool ProcessaDado
        {
            get { return ConvertValue.ToBool("PROCESSADADO", Source); }
            set { InsereCampo("PROCESSADADO", value); }
        }
        #endregion
    }

    /// <summary>
    /// Holds one PARAM_DRE record with eight IDPLNCNT_ string columns. All of them are read through
    /// ConvertValue.ToString, and none is parsed or checked.
    /// </summary>
    public class ParamDRE : BasicParam
    {
        #region Construtores
        /// <summary>
        /// Table is the only state set here. All eight columns below are read and written against
        /// PARAM_DRE.
        /// </summary>
        public ParamDRE()
        {
            this.Table = "PARAM_DRE";
        }
        #endregion

        #region campos ParamDRE
        public string IDPlnCntMatPrima
        {
            // ConvertValue is written with its full namespace here. Draberix.Class is also the
            // namespace brought in by the using directive at the top.
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_MATPRIMA", Source); }
            set { InsereCampo("IDPLNCNT_MATPRIMA", value); }
        }
        public string IDPlnCntScraps
        {
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_SCRAPS", Source); }
            set { InsereCampo("IDPLNCNT_SCRAPS", value); }
        }
        public string IDPlnCntFretes
        {
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_FRETES", Source); }
            set { InsereCampo("IDPLNCNT_FRETES", value); }
        }
        public string IDPlnCntComissoes
        {
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_COMISSOES", Source); }
            set { InsereCampo("IDPLNCNT_COMISSOES", value); }
        }
        public string IDPlnCntOutros
        {
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_OUTROS", Source); }
            set { InsereCampo("IDPLNCNT_OUTROS", value); }
        }
        public string IDPlnCntDespFixas
        {
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_DESPFIXAS", Source); }
            set { InsereCampo("IDPLNCNT_DESPFIXAS", value); }
        }
        /// <summary>
        /// The property name IDPlnCntDesVar lacks the P that the column IDPLNCNT_DESPVAR has.
        /// </summary>
        public string IDPlnCntDesVar
        {
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_DESPVAR", Source); }
            set { InsereCampo("IDPLNCNT_DESPVAR", value); }
        }
        /// <summary>
        /// The property name IDPlnCntInvetmtos differs in spelling from its column
        /// IDPLNCNT_INVESTMTOS.
        /// </summary>
        public string IDPlnCntInvetmtos
        {
            get { return Draberix.Class.ConvertValue.ToString("IDPLNCNT_INVESTMTOS", Source); }
            set { InsereCampo("IDPLNCNT_INVESTMTOS", value); }
        }
        #endregion

    }

    /// <summary>
    /// Holds one PARAM_NFP_GERAL record with two int columns and three string columns, each passed
    /// through unchanged.
    /// </summary>
    public class ParamNfpGeral : BasicParam
    {
        #region Construtores
        public ParamNfpGeral()
        {
            this.Table = "PARAM_NFP_GERAL";
        }
        #endregion

        #region campos ParamNfpGeral
        /// <summary>
        /// Read as an int, so a stored value cannot keep leading zeros once read.
        /// </summary>
        public int ImSoftwareHouse
        {
            get { return ConvertValue.ToInt("IM_SOFTWARE_HOUSE", Source); }
            set { InsereCampo("IM_SOFTWARE_HOUSE", value); }
        }
        /// <summary>
        /// DADOS_APP1 and DADOS_APP2 are separate columns. This class does not split or join text
        /// across them.
        /// </summary>
        public string DadosApp1
        {
            get { return ConvertValue.ToString("DADOS_APP1", Source); }
            set { InsereCampo("DADOS_APP1", value); }
        }
        public string DadosApp2
        {
            get { return ConvertValue.ToString("DADOS_APP2", Source); }
            set { InsereCampo("DADOS_APP2", value); }
        }
        /// <summary>
        /// The version is kept as a string and is not parsed or compared here.
        /// </summary>
        public string VersaoCOTEP
        {
            get { return ConvertValue.ToString("VERSAO_COTEP", Source); }
            set { InsereCampo("VERSAO_COTEP", value); }
        }
        /// <summary>
        /// A plain int with no range check before it reaches InsereCampo.
        /// </summary>
        public int NrApp
        {
            get { return ConvertValue.ToInt("NR_APP", Source); }
            set { InsereCampo("NR_APP", value); }
        }
        #endregion

    }
}
