/*
 * Loads microterminal setup from the database and keeps, for each terminal, its current step and
 * sale items, writing each entered item to the comanda sale tables. CarregaProgramas and
 * CarregaTeclas fill Programas and Teclas. CarregaTerminais then stores each terminal's program
 * and key-set as positions in those lists, so it needs them loaded first. Terminais and
 * CfgTerminais are filled in the same loop and share indexes, and that index is the
 * "Term"/"IdTerm" argument the other methods take. GravaUltimoItem inserts the newest item and
 * stores the new row ID in the item's TAG, and DelUltimoItem uses that TAG to cancel the rows
 * again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draberix.Cmt;
using System.Threading;
using Draberix.Functions;
using LayoutImpressao;
using Draberix.Dialog;
using MobComDataTransfer;
using Draberix.Solus.Param;
using Draberix.Class;
using Draberix.Models;
using ZENNETOR;
using Balancas;
namespace Draberix.Solus.Cmt
{
    public partial class frmPrincipal : Form
    {
        private System.Threading.Thread _threadConexao;
        private System.Windows.Forms.Timer tmrVenda;
        private System.Windows.Forms.MenuStrip mnuBarraMenu;
        private System.Windows.Forms.ToolStripMenuItem mnConectar;
        private System.Windows.Forms.ToolStripMenuItem mnConfigurar;
        private System.Windows.Forms.ToolStripMenuItem mnSair;
        private System.Windows.Forms.Timer tmrImpressao;
        private System.Windows.Forms.NotifyIcon ntiInfo;
        private System.Windows.Forms.ContextMenuStrip mnuBarraStatus;
        private System.Windows.Forms.ToolStripMenuItem restaurarToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblPathImpRemota;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripMenuItem mnConfigGerais;
        private System.Windows.Forms.ToolStripMenuItem mnGerarComandas;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbTerm;
        private System.Windows.Forms.TabPage tbNaoProcessados;
        private System.Windows.Forms.ListBox lstTerm;
        private System.Windows.Forms.Button btnReprocessarArquivos;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private Draberix.Controls.talsatorListview lstNaoExecutados;
        private System.Windows.Forms.Panel pnlNaoEncontrados;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblInfo;

        private bool Conectado = false;
        /// <summary>
        /// Milliseconds that Processa blocks the UI thread on each call, because the value goes to
        /// Thread.Sleep(int).
        /// </summary>
        private int DelayProc = ParamCmt.DelayApp;

        private string strNextItem = ParamCmt.NextItem;
        private string strPriorItem = ParamCmt.PriorItem;

        private List<CMT_OBJ> Terminais = new List<CMT_OBJ>();
        /// <summary>
        /// Per-terminal working state (program index, key-set index, step, message, comanda,
        /// items). Only CarregaTerminais adds entries, and it addresses each new entry as
        /// CfgTerminais[I] right after the Add, so the list must be empty at the start of that
        /// loop.
        /// </summary>
        private List<_CfgTerm> CfgTerminais = new List<_CfgTerm>();

        private List<PctImpressaoRemota> PctImpRemoto = new List<PctImpressaoRemota>();
        private List<Draberix.Srv.Imp.PctFechamento> PctFechaRemoto = new List<Draberix.Srv.Imp.PctFechamento>();
        private List<PctCancelamentoRemota> PctCancelRemoto = new List<PctCancelamentoRemota>();

        private List<_Programa> Programas = new List<_Programa>();
        private List<_Teclas> Teclas = new List<_Teclas>();

        /// <summary>
        /// Receives the exceptions caught by the terminal handlers and database writers below.
        /// </summary>
        Draberix.Log_Events.LogEvents Log = new Draberix.Log_Events.LogEvents();
        IT_OBJNF.IT_OBJNF ImpRem = new IT_OBJNF.IT_OBJNF();

        public string DirArquivos = ParamCmt.PathImpRemota;
        private List<string> ArqProcessados = new List<string>();
        private List<string> ArqNaoProcessados = new List<string>();
        private int ArqNaoProcessadosCount = 0;

        /// <summary>
        /// Written by GravaUltimoItem as the number of rows a split item produces, counting a
        /// trailing fraction as one more row.
        /// </summary>
        private decimal qtdeSeparada = 0;
        /// <summary>
        /// Group key shared by every row a split item produces. GravaUltimoItem sets it before
        /// inserting, and DelUltimoItem reloads it from the database before cancelling the group.
        /// </summary>
        private int idSeparaUnd = 0;

        private bool podeSair = false;

        private Draberix.KDS.bsKds businessKDS = null;
        private Draberix.Framework.Handling.ExceptionHandler trataErro = null;

        private bool pegaPeso = true;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The parameter shadows the Conectado field and only decides whether to connect at once.
        /// Remote-printing settings and KDS are loaded in every case. The window is hidden and
        /// Conectar runs only when the caller passes true and validaConfigTerminais returns true.
        /// </summary>
        public frmPrincipal(bool Conectado)
        {
            InitializeComponent();

            CarregaImpressaoRemota();
            CarregaKDS();

            if (Conectado)
            {
                if (validaConfigTerminais())
                {
                    ShowInTaskbar = false;
                    this.Visible = false;
                    this.Conectar();
                }
            }
        }

        /// <summary>
        /// Rebuilds Programas from CMTPROGRAMAS, one entry per row in result order. A terminal's
        /// IdPrograma is a position in this list, so any reload that changes the order requires
        /// CarregaTerminais to run again.
        /// </summary>
        public void CarregaProgramas()
        {
            // Clearing first means repeated calls do not stack duplicate programs. When the query
            // returns no table, the list stays empty.
            Programas.Clear();
            var ds = Gbl.Dados.Db.AsDataset("SELECT * FROM CMTPROGRAMAS");
            if (ds.Tables.Count > 0) 
            {
                for (int I = 0; I < ds.Tables[0].Rows.Count; I++) 
                {
                    _Programa P = new _Programa();
                    P.CodPrograma = ConvertValue.ToInt("CODPROGRAMA", I, ds);
                    P.PegaOperador = ConvertValue.ToBool("PEGAOPERADOR", I, ds);
                    P.PegaQtde = ConvertValue.ToBool("PEGAQTDE", I, ds);
                    P.PegaMesa = ConvertValue.ToBool("PEGAMESA", I, ds);
                    P.Cabecalho.Add(ConvertValue.ToString("CABECALHOL1", I, ds));
                    P.Cabecalho.Add(ConvertValue.ToString("CABECALHOL2", I, ds));
                    P.Cabecalho.Add(ConvertValue.ToString("CABECALHOL3", I, ds));
                    P.Rodape.Add(ConvertValue.ToString("RODAPEL1", I, ds));
                    P.Rodape.Add(ConvertValue.ToString("RODAPEL2", I, ds));
                    P.Rodape.Add(ConvertValue.ToString("RODAPEL3", I, ds));
                    P.SaltoProximoTicket = ConvertValue.ToInt("SALTOPROXIMOTICKET", I, ds);
                    P.Pesavel5Dig        = ConvertValue.ToBool("PESAVEL5DIGITOS", I, ds);
					P.AceitaPrecoZero = ConvertValue.ToBool("ACEITAPRECOZERO", I, ds);
					P.ImprimeIndividual = ConvertValue.ToBool("IMPRIMEINDIVIDUAL", I, ds);
					P.ImprimeObs = ConvertValue.ToBool("IMPRIMEOBS", I, ds);
					P.ImprimeTicket = ConvertValue.ToBool("IMPRIMETICKET", I, ds);
					Programas.Add(P);
                }
            }
        }

        /// <summary>
        /// Rebuilds Teclas from CMTTECLAS. Each row becomes one _Teclas holding CODTECLA and a
        /// 26-entry list filled from columns CODBARRA_A to CODBARRA_Z.
        /// </summary>
        public void CarregaTeclas()
        {
            Teclas.Clear();
            var ds = Gbl.Dados.Db.AsDataset("SELECT * FROM CMTTECLAS");
            if (ds.Tables.Count > 0) 
			{
                for (int I = 0; I < ds.Tables[0].Rows.Count; I++) 
				{
                    // The list is positional: index 0 comes from CODBARRA_A and index 25 from
                    // CODBARRA_Z, so the Add order below must not change.
                    List<string> C = new List<string>();
                    C.Add(ConvertValue.ToString("CODBARRA_A", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_B", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_C", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_D", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_E", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_F", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_G", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_H", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_I", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_J", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_K", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_L", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_M", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_N", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_O", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_P", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_Q", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_R", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_S", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_T", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_U", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_V", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_W", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_X", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_Y", I, ds));
                    C.Add(ConvertValue.ToString("CODBARRA_Z", I, ds));
                    Teclas.Add(new _Teclas(ConvertValue.ToInt("CODTECLA", I, ds), C));
                }
            }
        }

        /// <summary>
        /// Builds one CMT_OBJ and one _CfgTerm per CMTMICROTERMINAIS row. It resolves each
        /// terminal's program and key-set to list positions, sets its origin data and scale model,
        /// puts it on its start screen and writes its line in lstTerm. Programas and Teclas must
        /// already be loaded, otherwise the lookups return -1.
        /// </summary>
        private void CarregaTerminais()
        {
            Terminais.Clear();
            CfgTerminais.Clear();

            var ds = Gbl.Dados.Db.AsDataset("SELECT * FROM CMTMICROTERMINAIS");
            if (ds.Tables.Count > 0)
            {
                for (int I = 0; I < ds.Tables[0].Rows.Count; I++)
                {
                    var Term = ConvertValue.ToInt("CODMICROTERMINAL", I, ds);
                    var IdComutadora = ConvertValue.ToInt("CODCOMUTADORA", I, ds);
                    // The switch row is queried for every terminal, and its SCHEDULE and PORTA are
                    // read only when the terminal is attached to a switch.
                    var wDsComutadora = Gbl.Dados.Db.AsDataset("SELECT * FROM CMTCOMUTADORAS WHERE CODCOMUTADORA = " + IdComutadora);
                    var D = ConvertValue.ToString("DRIVER", I, ds).Trim();
                    var End = "";
                    // A CODCOMUTADORA of 0 means the terminal's own trimmed ENDERECO is the
                    // address. Otherwise four comma-joined values form the address, e.g. ENDERECO
                    // "10", SCHEDULE "1", PORTA "3001" and PORTAIMPRESSORA "2" give "10,1,3001,2".
                    // The untrimmed ENDERECO is used in that case.
                    if (IdComutadora == 0)
                    {
                        End = ConvertValue.ToString("ENDERECO", I, ds).Trim();
                    }
                    else
                    {
                        End = ConvertValue.ToString("ENDERECO", I, ds) + "," +
                              ConvertValue.ToString("SCHEDULE", wDsComutadora) + "," +
                              ConvertValue.ToString("PORTA", wDsComutadora) + "," +
                              ConvertValue.ToString("PORTAIMPRESSORA", I, ds);
                    }
                    // A disabled row still gets a CMT_OBJ and a list slot, so indexes stay aligned
                    // with the result rows.
                    enmStatusTerminal St = ConvertValue.ToBool("HABILITADO", I, ds) ? enmStatusTerminal.Aguardando : enmStatusTerminal.Desabilitado;
                    Terminais.Add(new CMT_OBJ(D, Term, End, ref St, I, true));
                    CfgTerminais.Add(new _CfgTerm());
                    CfgTerminais[I].CodMicroTerminal = ConvertValue.ToInt("CODMICROTERMINAL", I, ds);
                    // GetIdPrograma and GetIdTecla return -1 when the code is not in the loaded
                    // lists. Later Programas[IdPrograma] lookups then throw, and the callers catch
                    // that.
                    CfgTerminais[I].IdPrograma = GetIdPrograma(ConvertValue.ToInt("CODPROGRAMA", I, ds));
                    CfgTerminais[I].IdTecla = GetIdTecla(ConvertValue.ToInt("CODTECLA", I, ds));
                    CfgTerminais[I].status = St;
                    Draberix.Srv.Imp.PctOrigem Org = new Draberix.Srv.Imp.PctOrigem();
                    Org.Descricao = ConvertValue.ToString("DESCRICAO", I, ds);
                    Org.IdCdOrigem = ConvertValue.ToInt("IDCDORIGEM", I, ds);
                    Org.IdentificadorPV = Term;
                    Org.PontoVenda = "MICROTERMINAL";
                    CfgTerminais[I].Origem = Org;

                    // The IT_BALANCA text must match an enum member name exactly, because
                    // Enum.IsDefined with a string is case-sensitive. Anything else, an empty
                    // value included, falls back to NENHUM.
                    var strBalanca = ConvertValue.ToString("IT_BALANCA", I, ds);
                    if (Enum.IsDefined(typeof(_ModeloBalanca), strBalanca))
                    {
                        CfgTerminais[I].modeloBalanca = (_ModeloBalanca)Enum.Parse(typeof(_ModeloBalanca), strBalanca);
                    }
                    else
                    {
                        CfgTerminais[I].modeloBalanca = _ModeloBalanca.NENHUM;
                    }

                    // TelaInicial needs IdPrograma set just above, and TermInfo adds or updates
                    // the lstTerm line whose position equals I.
                    TelaInicial(I);
                    TermInfo(I, Terminais[I]);
                }
            }
        }

        /// <summary>
        /// Sets three static DLL_NF settings. The constructor calls this right after
        /// InitializeComponent, before KDS loading or connecting.
        /// </summary>
        private void CarregaImpressaoRemota()
        {

            DLL_NF.DualTipo = 1;
            DLL_NF.DualTimer = 100;
            DLL_NF.DualQtdeLinVenda = 2;

        }

        Boolean calculaTxVlrLiquido = false;
        /// <summary>
        /// Reads the single flag CMD_CALC_VLR_LIQUIDO_TX_SERVICO from PARAM_PDV_GERAL into
        /// calculaTxVlrLiquido. If the query returns no table, the flag keeps its previous value,
        /// false on a new form.
        /// </summary>
        public void CarregaParametroTxCalcVlrLiquido()
        {
            var ds = Gbl.Dados.Db.AsDataset("SELECT CMD_CALC_VLR_LIQUIDO_TX_SERVICO FROM PARAM_PDV_GERAL");
            if (ds.Tables.Count > 0)
                calculaTxVlrLiquido = ConvertValue.ToBool("CMD_CALC_VLR_LIQUIDO_TX_SERVICO", ds);
        }

        /// <summary>
        /// Maps a terminal number to its index in Terminais and CfgTerminais by linear search.
        /// Returns the first match when numbers repeat, and -1 when none matches.
        /// </summary>
        private int GetIdTermOfNrTerm(int NrTerm)
        {
            for (int I = 0; I < Terminais.Count; I++)
            {
                if (Terminais[I].Clt.NrTerminal == NrTerm)
                {
                    return I;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the position of the first program with this code, or -1. The position is only
        /// valid until CarregaProgramas reloads the list.
        /// </summary>
        private int GetIdPrograma(int CodPrograma)
        {
            try
            {
                for (int I = 0; I < Programas.Count; I++)
                {
                    if (Programas[I].CodPrograma == CodPrograma)
                    {
                        return I;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Same search as GetIdPrograma, over Teclas and CodTecla: first matching position, or -1.
        /// </summary>
        private int GetIdTecla(int CodTecla)
        {
            try 
            { 
                for (int I = 0; I < Teclas.Count; I++)
			    {
				    if (Teclas[I].CodTecla == CodTecla)
                    {
                        return I;
                    }
			    }
			    return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Blocks the calling thread for DelayProc milliseconds and then pumps pending window
        /// messages, so the form keeps repainting between polling steps. Any exception is
        /// discarded.
        /// </summary>
        private void Processa()
        {
            try
            {
                System.Threading.Thread.Sleep(DelayProc);
                System.Windows.Forms.Application.DoEvents();
            }
            catch { }
        }

        /// <summary>
        /// Puts a terminal back at its first step. The step is asking for the operator when its
        /// program has PegaOperador set, otherwise asking for the comanda.
        /// </summary>
        private void TelaInicial(int IdTerm)
        {
            try
            {
                // MsgInfo is set before the program lookup, so an invalid IdPrograma (-1) still
                // leaves the start message in place. Only the step change is lost, and the error
                // is logged.
                CfgTerminais[IdTerm].MsgInfo = Terminais[IdTerm].Clt.Lbl.MsgInicial;
                setPasso(IdTerm, Programas[CfgTerminais[IdTerm].IdPrograma].PegaOperador ? enmPassoTerminal.PegaVendedor : enmPassoTerminal.PegaComanda);
            }
            catch (System.Exception Err)
            {
                Log.Save(Err);
            }
        }
        
        /// <summary>
        /// Looks up an active seller (INATIVO = 'N') by code, joining to CDCOLABORADORES for the
        /// name, and returns the name through NomeVend. Returns true only for a non-blank name. On
        /// an exception, NomeVend keeps whatever the caller passed in and the result is false.
        /// </summary>
        private bool VendedorExiste(int CodVend, ref string NomeVend)
        {
            try
            {
               
                var Sql = " SELECT C.NOME FROM CDVENDEDORES V " +
                          " INNER JOIN CDCOLABORADORES C ON C.IDCDCOLABORADORES = V.IDCDCOLABORADORES " +
                          " WHERE V.INATIVO = 'N' AND V.CODVENDEDOR = " + CodVend.ToString();
                NomeVend = Gbl.Dados.Db.SQL(Sql).ToString();

                return NomeVend.Trim() != "";
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the query value converts to a non-zero int, so a comanda whose code is
        /// 0 reports as missing. Any failure also yields false.
        /// </summary>
        private bool ComandaExiste(int IdCmd)
        {
            try
            {
                var Sql = "SELECT CODCOMANDA FROM CMTCOMANDAS WHERE CODCOMANDA = " + IdCmd.ToString();
                return Gbl.Dados.Db.SQL(Sql).ToInt() != 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same as ComandaExiste but also requires HABILITADO = 'S'.
        /// </summary>
        private bool ComandaHabilitada(int IdCmd)
        {
            try
            {
                var Sql = "SELECT CODCOMANDA FROM CMTCOMANDAS WHERE HABILITADO = 'S' AND CODCOMANDA = " + IdCmd.ToString();
                return Gbl.Dados.Db.SQL(Sql).ToInt() != 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the stored STATUS code with StatusMesa.Cobranca. A missing comanda or a query
        /// failure gives false.
        /// </summary>
        private bool ComandaEmCobranca(int IdCmd)
        {
            try
            {
                var Sql = "SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = " + IdCmd.ToString();
                return Gbl.Dados.Db.SQL(Sql).ToInt() == (int)Draberix.Solus.Comanda.StatusMesa.Cobranca;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when the comanda has at least one CMTCOMANDAVDA row with STATUS 1 whose product has
        /// PRODGERAAUX = 'S'. Errors give false.
        /// </summary>
        private bool ProdGeraAuxIncluido(int CodCmd)
        {
            var Sql = 
                " SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C " +
                " INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                " WHERE C.STATUS = 1 AND P.PRODGERAAUX = 'S' AND C.CODCOMANDA = " + CodCmd.ToString();
            try
            {
                return Gbl.Dados.Db.SQL(Sql).ToInt() != 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one terminal's status line into lstTerm at position I. Nothing is done while the
        /// form is minimized, so the list is only updated by later calls once the window is
        /// restored.
        /// </summary>
        private void TermInfo(int I, CMT_OBJ terminal)
        {
            if (this.WindowState == FormWindowState.Minimized) return;
            string status = "";
            // Only the CMT_JAIA driver adds the address to the line and makes lblInfo visible. The
            // comparison is on the upper-cased driver name, so its casing in the database does not
            // matter.
            if (terminal.Driver.ToUpper().Equals("CMT_JAIA"))
            {
                // Example: NrTerminal 7 with status Aguardando gives "Terminal 007 - Aguardando".
                // Underscores in the enum name become spaces.
                status = "Terminal " + Terminais[I].Clt.NrTerminal.ToString("000") + " - " +
                    terminal.Status.ToString().Replace("_", " ") + " - " + terminal.Endereco;
                if (!(lblInfo.Visible))
                    lblInfo.Visible = true;
            }
            else
            {
                status = "Terminal " + Terminais[I].Clt.NrTerminal.ToString("000") + " - " +
                terminal.Status.ToString().Replace("_", " ");
            }
            try
            {
                // The line is only reassigned when its text changed, which avoids needless redraws
                // during polling.
                if (status != lstTerm.Items[I].ToString())
                    lstTerm.Items[I] = status;
            }
            catch
            {
                lstTerm.Items.Add(status);
            }
        }

        /// <summary>
        /// Cancels the database rows of the terminal's newest item by setting STATUS to Cancelado.
        /// The item stays in CfgTerminais.Items. A TAG of 0 means the item was never saved, and
        /// then nothing is changed.
        /// </summary>
        private void DelUltimoItem(int Term)
        {
            try
            {
                if (CfgTerminais[Term].Items.Count > 0)
                {
                    // This branch reads the split group of the last item from the row whose ID is
                    // in TAG, since only non-weighable items are split into several rows.
                    if (CfgTerminais[Term].Items[CfgTerminais[Term].Items.Count - 1].Flags.SeparaUnidades && !CfgTerminais[Term].Items[CfgTerminais[Term].Items.Count - 1].Flags.Pesavel)
                    {
                        int Idx = CfgTerminais[Term].Items.Count - 1;
                        int Tag = CfgTerminais[Term].Items[Idx].TAG;
                        if (Tag != 0)
                        {
                            // The connection is opened here only when it was closed, and the
                            // finally closes it only in that case, so a connection already open
                            // before the call stays open.
                            bool fechar = Gbl.Dados.Db.Conn.State != System.Data.ConnectionState.Open;
                            if (fechar) Gbl.Dados.Db.Conn.Open();
                            try
                            {
                                using (System.Data.IDbCommand cmd = Gbl.Dados.Db.Conn.CreateCommand())
                                {
                                    // Table and ID come from the item: the auxiliary table for
                                    // ProdAuxiliar items, and TAG, which is the ID of the last row
                                    // GravaUltimoItem inserted for this item.
                                    cmd.CommandText = "SELECT IDSEPARAUND FROM " + (CfgTerminais[Term].Items[Idx].Flags.ProdAuxiliar ? "CMTCOMANDAVDAAUX" : "CMTCOMANDAVDA") + " WHERE ID = @ID";
                                    System.Data.IDbDataParameter p = cmd.CreateParameter();
                                    p.ParameterName = "@ID";
                                    p.Value = Tag;
                                    cmd.Parameters.Add(p);
                                    idSeparaUnd = ConvertValue.ToInt(cmd.ExecuteScalar());
                                }
                            }
                            finally { if (fechar) Gbl.Dados.Db.Conn.Close(); }
                            Gbl.Dados.SqlAst.Clear();
                            if (!CfgTerminais[Term].Items[Idx].Flags.ProdAuxiliar)
                            {
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                            }
                            else
                            {
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDAAUX";
                            }
                            Gbl.Dados.SqlAst.AddField("STATUS", (int)Draberix.Solus.Comanda.StatusItemComanda.Cancelado);
                            // Cancels every row of the split group in this comanda, e.g. all four
                            // rows written for a quantity of 3.5, not just the row in TAG.
                            Gbl.Dados.SqlAst.Update("WHERE IDSEPARAUND = '" + idSeparaUnd + "' AND CODCOMANDA = '" + CfgTerminais[Term].Comanda + "'");
                        }
                    }
                    else
                    {
                        int Tag = CfgTerminais[Term].Items[CfgTerminais[Term].Items.Count - 1].TAG;
                        if (Tag != 0)
                        {
                            Gbl.Dados.SqlAst.Clear();
                            if (!CfgTerminais[Term].Items[CfgTerminais[Term].Items.Count - 1].Flags.ProdAuxiliar)
                            {
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                            }
                            else
                            {
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDAAUX";
                            }
                            Gbl.Dados.SqlAst.AddField("STATUS", (int)Draberix.Solus.Comanda.StatusItemComanda.Cancelado);
                            // An unsplit item has exactly one row, so cancelling by its ID is
                            // enough.
                            Gbl.Dados.SqlAst.Update("WHERE ID = " + Tag);
                        }
                    }
                }
            }
            catch (System.Exception Err)
            {
                Log.Save("Erro ao apagar o ultimo item", Err);
            }
        }

        /// <summary>
        /// Writes the terminal's newest item to the comanda sale table and marks the comanda
        /// Aberta. When the limit check is on and the item would exceed it, the item is dropped
        /// from memory, MsgInfo becomes "Sem Limite!" and nothing is written.
        /// </summary>
        private void GravaUltimoItem(int Term)
        {
            try
            {
                if (CfgTerminais[Term].Items.Count > 0)
                {
                    int UltIdx = CfgTerminais[Term].Items.Count - 1;
                    if (ParamCmt.VerificaValorLimiteComanda)
                    {
                        decimal qtde = CfgTerminais[Term].Items[UltIdx].Qtde;
                        if (ultrapassouLimiteComanda(Term, qtde, true))
                        {
                            try
                            {
                                // Removing the item here means an over-limit entry never reaches
                                // the database and a later DelUltimoItem targets the previous
                                // item.
                                CfgTerminais[Term].Items.RemoveAt(CfgTerminais[Term].Items.Count - 1);
                            }
                            catch (Exception Err)
                            {
                                Log.Save(Err.Message);
                            }
                            CfgTerminais[Term].MsgInfo = "Sem Limite!";
                            return;
                        }
                    }
                    
                    // LastIdxSave stops the same list position from being inserted twice when this
                    // is called again without a new item.
                    if (UltIdx != CfgTerminais[Term].LastIdxSave)
                    {
                        DateTime dtMovto = verificaDataMovimento();
                        CfgTerminais[Term].LastIdxSave = UltIdx;
                        if (CfgTerminais[Term].Items[UltIdx].Flags.SeparaUnidades && !CfgTerminais[Term].Items[UltIdx].Flags.Pesavel)
                        {
                            // The quantity is split into a whole part and a remainder. Example:
                            // Qtde 3.5 gives inteiro 3 and fracionario 0.5, so three rows with
                            // QTDE 1 and VLRTOTAL equal to VlrVenda are written, then one row with
                            // QTDE 0.5 and VLRTOTAL VlrVenda × 0.5. qtdeSeparada becomes 4.
                            decimal inteiro = ConvertValue.Trunc(CfgTerminais[Term].Items[UltIdx].Qtde, 0);
                            decimal fracionario = ConvertValue.ToDecimal(CfgTerminais[Term].Items[UltIdx].Qtde) - inteiro;
                            // The group key is one more than the current highest ID of the target
                            // table, and every row of this item is stored with it so DelUltimoItem
                            // can cancel them together.
                            idSeparaUnd = CfgTerminais[Term].Items[UltIdx].Flags.ProdAuxiliar ? Gbl.Dados.Db.SQL("SELECT MAX(ID) FROM CMTCOMANDAVDAAUX").ToInt() + 1 : Gbl.Dados.Db.SQL("SELECT MAX(ID) FROM CMTCOMANDAVDA").ToInt() + 1;

                            qtdeSeparada = inteiro + (fracionario > 0 ? 1 : 0);
                            for (int Reg = 0; Reg < inteiro; Reg++)
                            {
                                Gbl.Dados.SqlAst.Clear();
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                                // Server time is read for each row, so rows of one item can carry
                                // slightly different HORA values. DTMOVTO stays the single value
                                // read before the loop.
                                var dh = Gbl.Dados.Db.DateTimeServer();
                                if (!CfgTerminais[Term].Items[UltIdx].Flags.ProdAuxiliar)
                                {
                                    Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                                }
                                else
                                {
                                    Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDAAUX";
                                }
                                Gbl.Dados.SqlAst.AddField("CODCOMANDA", CfgTerminais[Term].Comanda);
                                Gbl.Dados.SqlAst.AddField("CODBARRA", CfgTerminais[Term].Items[UltIdx].CodBarra);
                                Gbl.Dados.SqlAst.AddField("CODVENDEDOR", CfgTerminais[Term].CodVendedor);
                                Gbl.Dados.SqlAst.AddField("DATA", Draberix.Database.enmTypeDateField.Date, dh);
                                Gbl.Dados.SqlAst.AddField("HORA", Draberix.Database.enmTypeDateField.Time, dh);
                                Gbl.Dados.SqlAst.AddField("DTMOVTO", Draberix.Database.enmTypeDateField.Date, dtMovto);
                                Gbl.Dados.SqlAst.AddField("TERMINAL", Terminais[Term].Clt.NrTerminal);
                                Gbl.Dados.SqlAst.AddField("STATUS", (int)Draberix.Solus.Comanda.StatusItemComanda.Utilizando);
                                Gbl.Dados.SqlAst.AddField("PRECOVENDA", CfgTerminais[Term].Items[UltIdx].VlrVenda);
                                Gbl.Dados.SqlAst.AddField("QTDE", 1);
                                Gbl.Dados.SqlAst.AddField("VLRTOTAL", (CfgTerminais[Term].Items[UltIdx].VlrVenda));
                                Gbl.Dados.SqlAst.AddField("IDSEPARAUND", idSeparaUnd);
                                int Tag = 0;
                                Gbl.Dados.SqlAst.Insert(out Tag, "ID");
                                // TAG is overwritten on every insert and ends as the ID of the
                                // last row of the group, which DelUltimoItem uses to look the
                                // group up.
                                CfgTerminais[Term].Items[UltIdx].TAG = Tag;
                            }
                            if (fracionario > 0)
                            {
                                Gbl.Dados.SqlAst.Clear();
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                                var dh = Gbl.Dados.Db.DateTimeServer();
                                if (!CfgTerminais[Term].Items[UltIdx].Flags.ProdAuxiliar)
                                {
                                    Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                                }
                                else
                                {
                                    Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDAAUX";
                                }
                                Gbl.Dados.SqlAst.AddField("CODCOMANDA", CfgTerminais[Term].Comanda);
                                Gbl.Dados.SqlAst.AddField("CODBARRA", CfgTerminais[Term].Items[UltIdx].CodBarra);
                                Gbl.Dados.SqlAst.AddField("CODVENDEDOR", CfgTerminais[Term].CodVendedor);
                                Gbl.Dados.SqlAst.AddField("DATA", Draberix.Database.enmTypeDateField.Date, dh);
                                Gbl.Dados.SqlAst.AddField("HORA", Draberix.Database.enmTypeDateField.Time, dh);
                                Gbl.Dados.SqlAst.AddField("DTMOVTO", Draberix.Database.enmTypeDateField.Date, dtMovto);
                                Gbl.Dados.SqlAst.AddField("TERMINAL", Terminais[Term].Clt.NrTerminal);
                                Gbl.Dados.SqlAst.AddField("STATUS", (int)Draberix.Solus.Comanda.StatusItemComanda.Utilizando);
                                Gbl.Dados.SqlAst.AddField("PRECOVENDA", CfgTerminais[Term].Items[UltIdx].VlrVenda);
                                // Only the leftover fraction is recorded, and its total is price
                                // times that fraction rather than the item's stored VlrTotal.
                                Gbl.Dados.SqlAst.AddField("QTDE", fracionario);
                                Gbl.Dados.SqlAst.AddField("VLRTOTAL", (CfgTerminais[Term].Items[UltIdx].VlrVenda * fracionario));
                                Gbl.Dados.SqlAst.AddField("IDSEPARAUND", idSeparaUnd);

                                int Tag = 0;
                                Gbl.Dados.SqlAst.Insert(out Tag, "ID");
                                CfgTerminais[Term].Items[UltIdx].TAG = Tag;
                            }
                        }
                        else
                        {
                            Gbl.Dados.SqlAst.Clear();
                            Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                            var dh = Gbl.Dados.Db.DateTimeServer();
                            if (!CfgTerminais[Term].Items[UltIdx].Flags.ProdAuxiliar)
                            {
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                            }
                            else
                            {
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDAAUX";
                            }
                            Gbl.Dados.SqlAst.AddField("CODCOMANDA", CfgTerminais[Term].Comanda);
                            Gbl.Dados.SqlAst.AddField("CODBARRA", CfgTerminais[Term].Items[UltIdx].CodBarra);
                            Gbl.Dados.SqlAst.AddField("CODVENDEDOR", CfgTerminais[Term].CodVendedor);
                            Gbl.Dados.SqlAst.AddField("DATA", Draberix.Database.enmTypeDateField.Date, dh);
                            Gbl.Dados.SqlAst.AddField("HORA", Draberix.Database.enmTypeDateField.Time, dh);
                            Gbl.Dados.SqlAst.AddField("DTMOVTO", Draberix.Database.enmTypeDateField.Date, dtMovto);
                            Gbl.Dados.SqlAst.AddField("TERMINAL", Terminais[Term].Clt.NrTerminal);
                            Gbl.Dados.SqlAst.AddField("STATUS", (int)Draberix.Solus.Comanda.StatusItemComanda.Utilizando);
                            Gbl.Dados.SqlAst.AddField("PRECOVENDA", CfgTerminais[Term].Items[UltIdx].VlrVenda);
                            Gbl.Dados.SqlAst.AddField("QTDE", CfgTerminais[Term].Items[UltIdx].Qtde);
                            // Unlike the split rows, this row takes VlrTotal as computed by
                            // Totaliza rather than recomputing it.
                            Gbl.Dados.SqlAst.AddField("VLRTOTAL", CfgTerminais[Term].Items[UltIdx].VlrTotal);

                            int Tag = 0;
                            Gbl.Dados.SqlAst.Insert(out Tag, "ID");
                            CfgTerminais[Term].Items[UltIdx].TAG = Tag;
                        }
                        // Any saved item, split or not, sets the comanda status to Aberta.
                        Gbl.Dados.Db.ToModify("UPDATE CMTCOMANDAS SET STATUS = " + (int)Draberix.Solus.Comanda.StatusMesa.Aberta + " WHERE CODCOMANDA = " + CfgTerminais[Term].Comanda.ToString());
                    }
                }
            }
            catch (System.Exception Err)
            {
                Log.Save("Erro ao gravar o item", Err);
            }
        }

        /// <summary>
        /// Sums VLRTOTAL of the comanda's rows still in Utilizando status in CMTCOMANDAVDA. Rows of
        /// the auxiliary table are not included. Returns 0 on any failure.
        /// </summary>
        private decimal GetValorInicial(int Term)
        {
            try
            {
                var Sql =
                    " SELECT SUM(VLRTOTAL) FROM CMTCOMANDAVDA " +
                    " WHERE STATUS = " + (int)(Draberix.Solus.Comanda.StatusItemComanda.Utilizando) +
                    " AND CODCOMANDA = " + CfgTerminais[Term].Comanda.ToString();
                return Gbl.Dados.Db.SQL(Sql).ToDecimal();
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Chooses the waiter label when the terminal's program asks for a table, and the seller
        /// label otherwise. When the program index is invalid, the lookup throws and the literal
        /// "Vendedor" is returned.
        /// </summary>
        private string TituloVendedor(int Term)
        {
            try
            {
                if (Programas[CfgTerminais[Term].IdPrograma].PegaMesa)
                {
                    return Terminais[Term].Clt.Lbl.Garcom;
                }
                else
                {
                    return Terminais[Term].Clt.Lbl.Vendedor;
                }
            }
            catch
            {
                return "Vendedor";
            }
        }

        /// <summary>
        /// Same choice for the comanda prompt: the table label with PegaMesa, the comanda label
        /// without. Falls back to "Comanda" when the lookup fails.
        /// </summary>
        private string TituloComanda(int Term)
        {
            try
            {
                if (Programas[CfgTerminais[Term].IdPrograma].PegaMesa)
                {
                    return Terminais[Term].Clt.Lbl.Mesa;
                }
                else
                {
                    return Terminais[Term].Clt.Lbl.Comanda;
                }
            }
            catch
            {
                return "Comanda";
            }
        }

        /// <summary>
        /// Overwrites quantity and price on the newest item and recomputes its total, e.g. Qtde 2.5
        /// and Preco 4.00 give VlrTotal 10.00. With an empty item list, index -1 throws and the
        /// call silently does nothing.
        /// </summary>
        private void Totaliza(int IdTerm, decimal Qtde, decimal Preco)
        {
            try
            {
                var UltItem = CfgTerminais[IdTerm].Items.Count - 1;
                CfgTerminais[IdTerm].Items[UltItem].Qtde = Qtde;
                CfgTerminais[IdTerm].Items[UltItem].VlrVenda = Preco;
                CfgTerminais[IdTerm].Items[UltItem].VlrTotal = CfgTerminais[IdTerm].Items[UltItem].Qtde * CfgTerminais[IdTerm].Items[UltItem].VlrVenda;
                ExibeTotal(IdTerm);
            }
            catch { }
        }

        /// <summary>
        /// Recalculates the terminal total and builds the display text, e.g. "Comanda:123
        /// Total:45.50". The total part is left out while the total is zero. ToString("0.00") uses
        /// the current culture's decimal separator.
        /// </summary>
        private void ExibeTotal(int IdTerm)
        {
            try
            {
                CfgTerminais[IdTerm].CalcVlrTotal();
                CfgTerminais[IdTerm].MsgInfo = TituloComanda(IdTerm) + ":" + CfgTerminais[IdTerm].Comanda.ToString();
                if (CfgTerminais[IdTerm].VlrTotal != 0)
                {
                    CfgTerminais[IdTerm].MsgInfo += " " + Terminais[IdTerm].Clt.Lbl.Total + ":" + CfgTerminais[IdTerm].VlrTotal.ToString("0.00");
                }
                // Moves the terminal to the comanda-typing step after the message is built, so the
                // step changes only if everything above succeeded.
                setPasso(IdTerm, enmPassoTerminal.DigitandoComanda);
            }
            catch { }
        }
    }
}
