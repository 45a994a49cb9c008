/*
 * Holds process-wide static state for the touch sales screen and, through the _dB constructor,
 * opens the database connection and loads every setting at startup. The constructor picks a
 * DatabaseConnection overload by argument count, builds the helpers on that connection,
 * initialises Sls, then AbrirParametros opens the parameter groups and reads the local XML flags.
 * It also resolves the couvert and consumacao products, restores the last print type and finally
 * creates ComandaBO, writing each result into Global's static fields. Global.Run drives an edit
 * form in a given status and returns the confirmed ID, and the TelaDados helpers wrap it for edit
 * and view.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Draberix.Database;
using Draberix.Params;
using Draberix.Models;
using Draberix.Log_Events;
using Draberix.Sql_Assistant;
using Draberix.Solus;
using Draberix.Serialization;
using Draberix.Solus.Param;
using Draberix.Dialog;
using Draberix.Security;
using Draberix.Class;
using Draberix.Solus.Comanda.BLL;
using static LayoutImpressao.GeraImpressao;


namespace Touch
{
    //Global - Global Auxiliar, usado para criar link entre as classes do programa.
    public class Global
    {
        /// <summary>
        /// Null until assigned; existeMesa dereferences it, so it must be set before any table
        /// lookup.
        /// </summary>
        public static _dB dB;

        /// <summary>
        /// Loaded from cfgPRILANO.xml in the startup folder; CarregarIdentificador reads and may
        /// add keys to this instance.
        /// </summary>
        public static Param Config = new Param(Application.StartupPath + "\\cfgPRILANO.xml");
        public static LogEvents logEvt = new LogEvents();
        /// <summary>
        /// These six flags keep their false defaults until setParametros copies them from the XML;
        /// SaveParametros writes their current values back.
        /// </summary>
        public static bool usaPrecoWeb = false;
        public static bool HabilitaBotoes = false;
        public static bool FotoCliente = false;
        public static bool BloqueiaTecladoVendedor = false;
        public static bool BloqueiaTecladoComanda = false;
        public static bool TecladoCodBarraModoRapido = false;
        /// <summary>
        /// AbrirParametros passes this to Identificacao.Open, so it must be assigned before _dB is
        /// constructed to take effect there.
        /// </summary>
        public static int identificadorPV = 0;
        public static int codGarcon;
        public static int CodMesa = 0;
        public static string NomeGarcon;
        /// <summary>
        /// Evaluated once when the class initialises: true only when no debugger is attached at
        /// that moment.
        /// </summary>
        public static bool TopMostForm = !Debugger.IsAttached;
        public static int idCouvCons = -99;

        // Identificador Visual da Comanda no Pdv Touch (Mesa ou Comanda)
        public static string tituloMesaComanda;
        /// <summary>
        /// Created in AbrirParametros, whose product lookups fill in or clear its product
        /// references.
        /// </summary>
        public static ParamCouvertConsumacao paramCouvertConsumacao;

        /// <summary>
        /// Built last in AbrirParametros, after every parameter group has been opened.
        /// </summary>
        public static ComandaBO bsComanda;

        /// <summary>
        /// Separate XML file that holds the last chosen print type under the key named by
        /// nomeChave.
        /// </summary>
        public static Param Arq_Register = new Param(Application.StartupPath + "\\Register.xml");
        public static string nomeChave = "TipoImpressaoLista"; // Nome da chave que guarda o ultimo tipo de impressao escolhido
        public static Draberix.Solus.Comanda.enmTipoImpressao tipoImpressao = Draberix.Solus.Comanda.enmTipoImpressao.Todos; // Tipo da Impressao.

        // CS2060055848 - Escutar do param a opção de calcular ou não o VL_IMPOSTO via rotina.
        public static bool calculaTxVlrLiquido = false;

        /// <summary>
        /// Opens the form in Include mode with code 0, so a confirmed insert returns the new
        /// record's ID and a cancel returns 0.
        /// </summary>
        public static int Run(mdlBaseEdit E)
        {
            return Run(0, enmStatusForm.Include, E);
        }
        /// <summary>
        /// Sets the central code and status before calling Confirmed, so the form opens on that
        /// record in that mode; e.g. code 15 in Edit, confirmed, returns E.ID as int, otherwise 0.
        /// </summary>
        private static int Run(int aCod, enmStatusForm aTipo, mdlBaseEdit E)
        {
            try
            {
                int codret = 0;
                E.ID.CentralObject = aCod;
                E.StatusForm = aTipo;

                if (E.Confirmed())
                    codret = E.ID.ToInt();

                return codret;
            }
            catch (Exception ex)
            {
                // Any exception yields 0, the same result as an unconfirmed form.
                string erro = ex.ToString();
                return 0;
            }
        }

        //ATUALIZA INFORMAÇÕES
        public static void TelaDadosUpdt(ref int Code, string xMsg_erro, mdlBaseEdit E)
        {
            // Code is passed by ref and overwritten with Run's result, so cancelling the edit
            // leaves Code at 0; a zero code only shows the warning.
            if (Code != 0)
                Code = Global.Run(Code, enmStatusForm.Edit, E);
            else
                Msg.Warning(xMsg_erro);
        }

        //CONSULTA DADOS
        public static void TelaDadosConsult(ref int Code, string xMsg_erro, mdlBaseEdit E)
        {
            // Same flow as TelaDadosUpdt but in View mode; Code becomes 0 unless the form is
            // confirmed.
            if (Code != 0)
                Code = Global.Run(Code, enmStatusForm.View, E);
            else
                Msg.Warning(xMsg_erro);
        }

        // Verifica se a mesa que esta sendo selecionada existe.
        public static bool existeMesa(int codMesa)
        {
            // True only when exactly one row with STATUS '1' has this code; zero rows or two
            // matching rows both return false.
            return Global.dB.Dados.SQL(" SELECT COUNT(*) FROM CMTCOMANDAS WHERE CODCOMANDA = '" + codMesa.ToString() + "' AND STATUS = '1'").ToInt() == 1 ? true : false;
        }


        // Metodo que Busca o identificador PDV armazenado no param.
        public static int CarregarIdentificador()
        {
            // newParam is used only for its key name; the loop below decides whether the key must
            // be created.
            ParamItem newParam = new ParamItem();
            newParam.Key = "IdentificadorPV";
            bool insertParam = true;

            // Verifica se o param IdentificadorPV ja existe.
            foreach (ParamItem p in Global.Config.Params)
            {
                // Caso tenha achado o param não e necessario insere-lo.
                if (p.Key == "IdentificadorPV")
                {
                    insertParam = false;
                    break;
                }
            }

            // When the key is missing it is written as 0 and saved, so a fresh install returns 0
            // until the file is edited.
            if (insertParam)
            {
                Config.EditKey(newParam.Key, 0);
                Config.Save();
            }

            int retorno = Config.Key("IdentificadorPV").ToInt();
            return retorno;
        }


        // Força buscar o ultimo tipo de impressão escolhido. 
        // Se não achou nada mantem o padrão 'Todos'.
        public static void PreencheUltimoTipoImpressao()
        {
            try
            {

                // If reading the key throws, the outer catch leaves tipoImpressao at its current
                // value.
                string value = Arq_Register.Key(nomeChave).ToString();

                try
                {
                    Draberix.Solus.Comanda.enmTipoImpressao? novo = Enum.Parse(typeof(Draberix.Solus.Comanda.enmTipoImpressao), value, true) as Draberix.Solus.Comanda.enmTipoImpressao?;
                    if (novo != null)
                        tipoImpressao = (Draberix.Solus.Comanda.enmTipoImpressao)novo;
                }
                catch
                {
                    tipoImpressao = Draberix.Solus.Comanda.enmTipoImpressao.Todos;// Caso tenha algum problema, forço o valor para "Todos", valor default
                }
            }
            catch { }
        }

    }

    /// <summary>
    /// Owns the database connection and the helpers built on it; constructing it also loads all
    /// parameters into Global.
    /// </summary>
    public class _dB
    {
        public DatabaseConnection Dados;
        public dbUtils dbU;
        public SqlAssistant SqlAss;

        public _dB(string[] args)
        {
            // Only 5, 4 or 3 arguments are passed through; any other count, e.g. 2 or 6, ignores
            // args and uses the parameterless connection.
            int totparm = args.Length;

            switch (totparm)
            {
                case 5: Dados = new DatabaseConnection(args[0], args[1], args[2], args[3], args[4]); break;
                case 4: Dados = new DatabaseConnection(args[0], args[1], args[2], args[3]); break;
                case 3: Dados = new DatabaseConnection(args[0], args[1], args[2]); break;
                default: Dados = new DatabaseConnection(); break;
            }

            // dbU, SqlAss and Sls all share the same Dados, and Sls is initialised before
            // AbrirParametros runs.
            dbU = new dbUtils(Dados);

            SqlAss = new SqlAssistant(Dados);

            Draberix.Solus.Sls.Inicialize(Dados);

            AbrirParametros();
        }

        public Parametros par;
        private void AbrirParametros()
        {
            // Each group is opened on the same connection before setParametros and the product
            // lookups depend on them.
            par = new Parametros(Dados);

            par.Geral.Open();
            par.Vendas.Open();
            par.Touch.Open();
            par.PdvGeral.Open();
            par.Pdv.Open();
            par.Identificacao.Open(Global.identificadorPV, "TOUCH");
            setParametros();

            // UsaMesa picks the label shown for an order: "Mesa" when true, otherwise "Comanda".
            Global.tituloMesaComanda = par.PdvGeral.UsaMesa ? "Mesa" : "Comanda";
            Global.paramCouvertConsumacao = new ParamCouvertConsumacao();

            // One FindProd instance serves both barcode lookups below.
            FindProd FindProd = new FindProd(Dados, dbU);

            // Seta a referencia do Produto de Couvert
            if (Global.paramCouvertConsumacao.produtoCouvert == null && !string.IsNullOrEmpty(par.Geral.CodBarraProdComplemCouvert))
            {
                // Looked up only when the barcode setting is non-empty; a failed lookup sets the
                // reference back to null, so null means no couvert product.
                Global.paramCouvertConsumacao.produtoCouvert = new Draberix.Solus.Prod();

                if (!FindProd.BuscaProduto(ref Global.paramCouvertConsumacao.produtoCouvert, par.Geral.CodBarraProdComplemCouvert))
                    Global.paramCouvertConsumacao.produtoCouvert = null;
            }

            // Seta a referencia do Produto de Consumacao
            if (Global.paramCouvertConsumacao.produtoConsumacao == null && !string.IsNullOrEmpty(par.Geral.CodBarraProdComplementaConsumacao))
            {
                // Same rule for the consumacao product: a failed or skipped lookup leaves it null.
                Global.paramCouvertConsumacao.produtoConsumacao = new Draberix.Solus.Prod();

                if (!FindProd.BuscaProduto(ref Global.paramCouvertConsumacao.produtoConsumacao, par.Geral.CodBarraProdComplementaConsumacao))
                    Global.paramCouvertConsumacao.produtoConsumacao = null;
            }

            Global.paramCouvertConsumacao.incluiCouvert = par.PdvGeral.IncluirCouvertConsumacao;
            Global.paramCouvertConsumacao.usaConsumacao = par.PdvGeral.UsaConsumacao;
            // Restores the print type here so it is set before ComandaBO is created.
            Global.PreencheUltimoTipoImpressao();

            // Receives par only after every group above has been opened.
            Global.bsComanda = new ComandaBO(Dados, par);
        }

        /// <summary>
        /// Writes the six flags from Global into a fresh Param on cfgPRILANO.xml; errors are
        /// logged, not thrown to the caller.
        /// </summary>
        public void SaveParametros()
        {
            try
            {
                // CS2060056014

                Param gravaParam = new Param(Application.StartupPath + "\\cfgPRILANO.xml");

                gravaParam.EditKey("UsaPrecoWeb", Global.usaPrecoWeb);
                gravaParam.EditKey("HabilitaBotoes", Global.HabilitaBotoes);
                gravaParam.EditKey("FotoCliente", Global.FotoCliente);
                gravaParam.EditKey("BloqueiaTecladoVendedor", Global.BloqueiaTecladoVendedor);
                gravaParam.EditKey("BloqueiaTecladoComanda", Global.BloqueiaTecladoComanda);
                gravaParam.EditKey("TecladoCodBarraModoRapido", Global.TecladoCodBarraModoRapido);
                gravaParam.Save(true);
            }
            catch (Exception ex)
            {
                Global.logEvt.Save(ex);
            }
        }

        // =================================================================================================

        private void setParametros()
        {
            // Makes sure each of the six keys exists, writing false for missing ones, then loads
            // them into Global; e.g. a file holding only UsaPrecoWeb=true gets the other five as
            // false, and only usaPrecoWeb ends up true.
            try
            {
                // CS2060056014

                Param setParametros = new Param(Application.StartupPath + "\\cfgPRILANO.xml");
                if (setParametros != null)
                {
                    // Missing keys are added only when the file already has at least one entry.
                    if (setParametros.Params.Count > 0)
                    {
                        bool gravaUsaPrecoWeb = true;
                        bool gravaHabilitaBotoes = true;
                        bool gravaFotoCliente = true;
                        bool gravaBloqueiaTecladoVendedor = true;
                        bool gravaBloqueiaTecladoComanda = true;
                        bool gravaTecladoCodBarraModoRapido = true;
                        // A key found in the file clears its grava flag, so existing values are
                        // never overwritten.
                        for (int i = 0; i < setParametros.Params.Count; i++)
                        {
                            if (setParametros.Params[i].Key == "UsaPrecoWeb")
                                gravaUsaPrecoWeb = false;
                            else if (setParametros.Params[i].Key == "HabilitaBotoes")
                                gravaHabilitaBotoes = false;
                            else if (setParametros.Params[i].Key == "FotoCliente")
                                gravaFotoCliente = false;
                            else if (setParametros.Params[i].Key == "BloqueiaTecladoVendedor")
                                gravaBloqueiaTecladoVendedor = false;
                            else if (setParametros.Params[i].Key == "BloqueiaTecladoComanda")
                                gravaBloqueiaTecladoComanda = false;
                            else if (setParametros.Params[i].Key == "TecladoCodBarraModoRapido")
                                gravaTecladoCodBarraModoRapido = false;
                        }
                        if (gravaUsaPrecoWeb)
                        {
                            setParametros.EditKey("UsaPrecoWeb", false);
                            setParametros.Save(false);
                        }
                        if (gravaHabilitaBotoes)
                        {
                            setParametros.EditKey("HabilitaBotoes", false);
                            setParametros.Save(true);
                        }
                        if (gravaFotoCliente)
                        {
                            setParametros.EditKey("FotoCliente", false);
                            setParametros.Save(true);
                        }
                        if (gravaBloqueiaTecladoVendedor)
                        {
                            setParametros.EditKey("BloqueiaTecladoVendedor", false);
                            setParametros.Save(true);
                        }
                        if (gravaBloqueiaTecladoComanda)
                        {
                            setParametros.EditKey("BloqueiaTecladoComanda", false);
                            setParametros.Save(true);
                        }
                        if (gravaTecladoCodBarraModoRapido)
                        {
                            setParametros.EditKey("TecladoCodBarraModoRapido", false);
                            setParametros.Save(true);
                        }
                    }
                    // Read after the seeding above, so a key that was just added reads as false.
                    Global.usaPrecoWeb = setParametros.Key("UsaPrecoWeb").ToBool();
                    Global.HabilitaBotoes = setParametros.Key("HabilitaBotoes").ToBool();
                    Global.FotoCliente = setParametros.Key("FotoCliente").ToBool();
                    Global.BloqueiaTecladoVendedor = setParametros.Key("BloqueiaTecladoVendedor").ToBool();
                    Global.BloqueiaTecladoComanda = setParametros.Key("BloqueiaTecladoComanda").ToBool();
                    Global.TecladoCodBarraModoRapido = setParametros.Key("TecladoCodBarraModoRapido").ToBool();
                }
                else
                {
                    setParametros.EditKey("UsaPrecoWeb", false);
                    setParametros.EditKey("HabilitaBotoes", false);
                    setParametros.EditKey("FotoCliente", false);
                    setParametros.EditKey("BloqueiaTecladoVendedor", false);
                    setParametros.EditKey("BloqueiaTecladoComanda", false);
                    setParametros.EditKey("TecladoCodBarraModoRapido", false);
                    setParametros.Save();
                }
            }
            catch (Exception ex)
            {
                // Flags assigned before a failure keep their new values; the rest keep what they
                // held before.
                Global.logEvt.Save(ex);
            }
        }
    }
}
