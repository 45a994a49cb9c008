/*
 * Shows the comandas as a map the operator can filter and pick from. The constructor registers the
 * window in GBL.FrmMapaMesaREF and calls PreencheListasMesas, which loads comandas from the
 * database into `lista`. On load, ListarMesas(0) shows all of them. The filter buttons and F6 to
 * F10 reload `lista` and call ListarMesas with a filter code, which binds the matching items to
 * lstComandas. A comanda is opened by a typed number plus Enter, by CodBarraLeitor, or by Enter or
 * a double-click on a list item. Each path calls ValidaComanda and then
 * FrmMenuComanda.EditarItensComanda, and success closes the window with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;
using PDV.UI.Forms.ModeloVisual;
using PDV.UI.Helpers;
using Draberix.Framework.Core;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmMapaMesa.xaml
    /// </summary>
    public partial class FrmMapaMesa : Window
    {
        #region Propriedades

        /// <summary>
        /// Holds the GBL.TelaOwner that was current before this window loaded, so
        /// frmMapaMesa_Closing can pass it to GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus = null;
        /// <summary>
        /// These flags record which filter was applied last. Each filter handler sets its own flag
        /// to false right before testing it, so the list is rebuilt on every click.
        /// </summary>
        private bool MesasListadas = false;
        private bool MesasListadasDisp = false;
        private bool MesasListadasOcup = false;
        private bool MesasListadasOcio = false;
        private bool MesasListadasCobr = false;
        /// <summary>
        /// Every loaded comanda, sorted by number. ListarMesas filters it by Estado: "0" available,
        /// "1" occupied, "3" billing, following the switch comments. The filtered views hold the
        /// same instances, so Ociosa and TempoOciosa written there change these objects.
        /// </summary>
        private List<ModeloMesa> lista = new List<ModeloMesa>();

        #endregion Propriedades

        #region Inicialização

        public FrmMapaMesa()
        {
            // Must run before the later lines, which use ucDisplayOperador.
            InitializeComponent();

            //Passa para a janela de comandas a referência deste janela de mapa de mesas. 
            GBL.FrmMapaMesaREF = this;

            //Busca as comandas/mesas com seus respectivos itens e atribui todo o resultado em uma lista.
            PreencheListasMesas();


            //Quando a janela é carregada é chamado a função "frmMapaMesas_Loaded".
            this.Loaded += new RoutedEventHandler(frmMapaMesas_Loaded);

            //Seta propriedades no componente de Display
            ucDisplayOperador.DInputMode = Helpers.Enumerates.DisplayInputMode.Number;
            // The label takes its noun from FrmMenuComanda.nome, as do the title and the error
            // message.
            ucDisplayOperador.DisplayTop = "N° da " + FrmMenuComanda.nome;
        }

        /// <summary>
        /// True while the list or its wrap panel has focus and false once the scroll viewer takes
        /// it. A double-click opens a comanda only while this is true.
        /// </summary>
        private bool _cliqueOK = false;

        #endregion Inicialização

        #region Eventos

        private void frmMapaMesas_Loaded(object sender, RoutedEventArgs e)
        {
            //Foca a janela recém aberta
            TelaOwnerFocus = GBL.TelaOwner;
            // Saves the previous owner first, then makes this window the owner, so closing can
            // hand focus back.
            GBL.TelaOwner = frmMapaMesa;

            // Resets the main window's DescansoTela.Descanso counter, as every user-activity
            // handler here does.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // Filter 0 lists everything and also marks occupied comandas past the idle threshold.
            ListarMesas(0);//Lista todas as Mesas/Comandas

            MesasListadas = true;
            MesasListadasCobr = false;
            MesasListadasDisp = false;
            MesasListadasOcio = false;
            MesasListadasOcup = false;

            //Setta foco na tecla desejada
            ucDisplayOperador.txtNumberInput.Focus();

            txtTitulo.Text = "Consulta de " + FrmMenuComanda.nome;
        }

        /// <summary>
        /// Selects the first item and moves keyboard focus onto its ListBoxItem. It does nothing
        /// when the list is empty.
        /// </summary>
        private void FocaLista()
        {
            if (lstComandas.Items.Count > 0)
            {
                //Coloca foco na primeira comanda
                lstComandas.SelectedItem = lstComandas.Items.GetItemAt(0);
                // Scrolling first gives the item a generated container, so ContainerFromItem has
                // something to return.
                lstComandas.ScrollIntoView(lstComandas.SelectedItem);
                ((ListBoxItem)lstComandas.ItemContainerGenerator.ContainerFromItem(lstComandas.SelectedItem)).Focus();
                // Clears the typed number so the display does not show a value that disagrees with
                // the selected item.
                ucDisplayOperador.DisplayInput = "";
            }
        }

        /// <summary>
        /// Evento que trata a leitura do código de barras do Leitor Óptico ou cliques nos botões numéricos.
        /// </summary>
        /// <param name="codigo"></param>
        public void CodBarraLeitor(string codigo)
        {
            // Writes the scanned or keyed code into the text box, then reads the number back
            // through DisplayInput for the checks below.
            ucDisplayOperador.txtNumberInput.Text = codigo;
            // Runs three checks in order: ValidaComanda, which also sets
            // FrmMenuComanda.codigoComanda; ValidaComandaFech; and EditarItensComanda. Any failure
            // clears the selection and returns focus to the display.
            if (ValidaComanda(ucDisplayOperador.DisplayInput.ToInt32()))
            {
                //valida a comanda. Todas as comandas que estão abertas, status = 1, podem chamar este método.
                if (FrmMenuComanda.ValidaComandaFech(ucDisplayOperador.DisplayInput.ToInt32()))
                {
                    if (FrmMenuComanda.EditarItensComanda(ucDisplayOperador.DisplayInput.ToInt32()))
                    {
                        // Closes the window, reporting success to the caller.
                        DialogResult = true;
                    }
                    else
                    {
                        lstComandas.SelectedIndex = -1;
                        ucDisplayOperador.Focus();
                    }
                }
                else
                {
                    ucDisplayOperador.txtNumberInput.Text = "";
                    ucDisplayOperador.Focus();
                    lstComandas.SelectedIndex = -1;
                }
            }
            else
            {
                ucDisplayOperador.txtNumberInput.Text = "";
                ucDisplayOperador.Focus();
                lstComandas.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Reads the idle threshold in minutes from the first cell of PARAM_TOUCH. Any exception is
        /// swallowed and 0 is returned, so every occupied comanda with any elapsed time then counts
        /// as idle. ListarMesas calls this once per comanda it checks.
        /// </summary>
        public int ParametroMinutosOciosa()
        {
            int ms = 0;
            try
            {
                DataSet dsParam = bsPdv.dbLegacy.GetDataSet("SELECT MINUTOS_OCIOSA FROM PARAM_TOUCH");
                ms = dsParam.Tables[0].GetCell<int>(0);
            }
            catch { }
            return ms;
        }

        /// <summary>
        /// Returns the distinct comanda numbers with status 0 or 2 and HABILITADO = 'S', or null if
        /// the query throws.
        /// </summary>
        private DataSet ComandasDisponiveis()
        {
            DataSet dsComandasDisponíveis = null;
            try
            {
                string filtro = " WHERE (STATUS = 2 OR STATUS = 0) AND HABILITADO = 'S' ";
                dsComandasDisponíveis = bsPdv.dbLegacy.GetDataSet("SELECT DISTINCT CODCOMANDA as Comanda FROM CMTCOMANDAS " + filtro);
            }
            catch { }
            return dsComandasDisponíveis;
        }

        /// <summary>
        /// Rebuilds `lista` from three sources: comandas in use that have items, comandas in use
        /// without items, and available comandas. All three are merged and sorted by number.
        /// </summary>
        private void PreencheListasMesas()
        {
            lista = new List<ModeloMesa>();
            DataSet dsComandasEmUso = new DataSet();
            DataSet dsComandasEmUsoSemItens = new DataSet();
            // Single quotes are doubled because these codes are concatenated into SQL string
            // literals below.
            string codBarraConsumacao = (bsPdv.Parametros.CodBarraComplConsumacao ?? "").Replace("'", "''");
            string codBarraCouvert = (bsPdv.Parametros.CodBarraComplCouvert ?? "").Replace("'", "''");

            // Groups by comanda. DATA is the latest item date and time, TOTAL sums items with
            // status 1 or 3, and TOTCOUCONS is the same sum minus couvert and consumação items.
            // Only COMANDA, STATUS, TOTAL and DATA are read in this method.
            string sqlComEmUso =
                " SELECT MAX(" + bsPdv.dbLegacyComanda.getDateTimeConcatenado("I.DATA", "I.HORA") + ") DATA, C.STATUS STATUS, C.CODCOMANDA COMANDA, SUM(CASE WHEN I.STATUS IN ('1', '3') THEN I.VLRTOTAL ELSE 0 END) TOTAL, " +
                " SUM(CASE WHEN I.STATUS IN ('1', '3') THEN (CASE WHEN I.CODBARRA IN ('" + codBarraCouvert + "', '" + codBarraConsumacao + "') THEN 0 ELSE I.VLRTOTAL END) ELSE 0 END) TOTCOUCONS, " + //para o operador exibe um valor diferente do cliente que exibe o total junto com os complementos.
                " C.VLRDESCONTO DESCONTO, C.VLRCONSUMACAO CONSUMACAO, C.VLRCOUVERT COUVERT, C.HABILITADO " +
                " FROM CMTCOMANDAS C INNER JOIN CMTCOMANDAVDA I " +
                " ON C.CODCOMANDA = I.CODCOMANDA " +
                " WHERE C.STATUS IN ('1', '3') " +
                " GROUP BY C.CODCOMANDA, C.STATUS, C.VLRDESCONTO, C.VLRCONSUMACAO, C.VLRCOUVERT, C.HABILITADO " +
                " ORDER BY C.CODCOMANDA";
            // Has no join, so it also returns comandas in status 1 or 3 that have no item rows.
            // The inner join above drops those.
            string sqlComEmUsoSemItens =
                "SELECT C.STATUS STATUS, "+
                " C.CODCOMANDA COMANDA, " +
                " C.VLRDESCONTO DESCONTO, C.VLRCONSUMACAO CONSUMACAO, " +
                " C.VLRCOUVERT COUVERT, C.HABILITADO " +
                " FROM CMTCOMANDAS c WHERE C.STATUS IN ('1', '3') " +
                " GROUP BY C.CODCOMANDA, C.STATUS, C.VLRDESCONTO, C.VLRCONSUMACAO, C.VLRCOUVERT, C.HABILITADO " +
                " ORDER BY C.CODCOMANDA ";

            try //consulta comandas e devolve listas
            {
                dsComandasEmUso = bsPdv.dbLegacy.GetDataSet(sqlComEmUso);
                dsComandasEmUsoSemItens = bsPdv.dbLegacy.GetDataSet(sqlComEmUsoSemItens);
            }
            catch (Exception ex)
            {
                // After a failure, whichever query threw leaves its empty DataSet from above, and
                // the Tables.Count checks below skip it.
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao consultar " + FrmMenuComanda.nome + "." });
                bsPdv.GravarErroExibirTela(ex);
            }

            // Collects the numbers from the first query, so the second loop does not add the same
            // comanda twice.
            List<int> listaComandaESI = new List<int>();
            if (dsComandasEmUso != null && dsComandasEmUso.Tables.Count > 0 && dsComandasEmUso.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsComandasEmUso.Tables[0].Rows.Count; i++)
                {
                    // Status "1" becomes "3" when the number is in bsPdv.VendaPdv.CodComanda, and
                    // other statuses are kept. Example: comanda 12 with status "1" becomes "3" if
                    // 12 is in CodComanda, otherwise it stays "1".
                    listaComandaESI.Add(dsComandasEmUso.GetRowCell<int>(i, "COMANDA"));
                    // cria na lista um modelo de mesa, adicionando propriedades necessárias para exibir na lista de comandas.
                    lista.Add(new ModeloMesa(dsComandasEmUso.GetRowCell<int>(i, "COMANDA"),
                                            dsComandasEmUso.GetRowCell<string>(i, "STATUS").Equals("1")
                                                    ? (bsPdv.VendaPdv.CodComanda.Find(x => x.Equals(dsComandasEmUso.GetRowCell<int>(i, "COMANDA"))) > 0
                                                            ? "3" : "1")
                                                    : dsComandasEmUso.GetRowCell<string>(i, "STATUS"),
                                            dsComandasEmUso.GetRowCell<decimal>(i, "TOTAL"),
                                            dsComandasEmUso.GetRowCell<DateTime>(i, "DATA")));
                }
            }
            if (dsComandasEmUsoSemItens != null && dsComandasEmUsoSemItens.Tables.Count > 0 && dsComandasEmUsoSemItens.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsComandasEmUsoSemItens.Tables[0].Rows.Count; i++)
                {
                    // List.Find returns 0 when the number is absent, so "< 1" means not added yet.
                    // Such comandas get total 0 and DateTime.Now as their time, so their elapsed
                    // time starts at load.
                    if (listaComandaESI.Find(x => x.Equals(dsComandasEmUsoSemItens.GetRowCell<int>(i, "COMANDA"))) < 1)
                    {
                        // cria na lista um modelo de mesa, adicionando propriedades necessárias para exibir na lista de comandas.
                        lista.Add(new ModeloMesa(dsComandasEmUsoSemItens.GetRowCell<int>(i, "COMANDA"),
                                            dsComandasEmUsoSemItens.GetRowCell<string>(i, "STATUS").Equals("1")
                                                    ? (bsPdv.VendaPdv.CodComanda.Find(x => x.Equals(dsComandasEmUsoSemItens.GetRowCell<int>(i, "COMANDA"))) > 0
                                                            ? "3" : "1")
                                                    : dsComandasEmUsoSemItens.GetRowCell<string>(i, "STATUS"),
                                            0,
                                            DateTime.Now));
                    }
                }
            }

            // Available comandas always get Estado "0", total 0 and the current time.
            DataSet dsComandasDisponiveis = ComandasDisponiveis();
            if (dsComandasDisponiveis != null && dsComandasDisponiveis.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsComandasDisponiveis.Tables[0].Rows.Count; i++)
                {
                    //cria na lista um modelo de mesa, adicionando propriedades necessárias para exibir na lista de comandas.
                    lista.Add(new ModeloMesa(dsComandasDisponiveis.GetRowCell<int>(i, "COMANDA"),
                                            "0",
                                            0.00m,
                                            DateTime.Now));
                }
            }

            // Sorting by NumComanda interleaves the three sources into one ascending order.
            if (lista != null && lista.Count > 0)
                lista = lista.OrderBy(l => l.NumComanda).ToList();
        }//PreencheListaMesas()

        /// <summary>
        /// Filter codes: 0 all, 1 Estado "0", 2 Estado "1", 3 Estado "3", 4 occupied and idle. The
        /// result is a new list assigned to lstComandas.ItemsSource.
        /// </summary>
        private void ListarMesas(Int32 filtro)
        {
            List<ModeloMesa> lstComandasMap = new List<ModeloMesa>();

            switch (filtro)
            {
                #region Filtro-Disponíveis

                case 1://Disponíveis
                    {
                        foreach (var item in lista.FindAll(m => m.Estado == "0"))
                        {
                            // Filters other than 0 and 4 clear the idle mark, so their views never
                            // show one.
                            item.Ociosa = 0;
                            lstComandasMap.Add(item);
                        }
                        break;
                    }

                #endregion Filtro-Disponíveis

                #region Filtro-Ocupadas

                case 2://Ocupadas
                    {
                        foreach (var item in lista.FindAll(m => m.Estado == "1"))
                        {
                            item.Ociosa = 0;
                            lstComandasMap.Add(item);
                        }
                        break;
                    }

                #endregion Filtro-Ocupadas

                #region Filtro-Cobranças

                case 3://Cobrança
                    {
                        foreach (var item in lista.FindAll(m => m.Estado == "3"))
                        {
                            item.Ociosa = 0;
                            lstComandasMap.Add(item);
                        }
                        break;
                    }

                #endregion Filtro-Cobranças

                #region Filtro-Ociosas

                case 4:// Ociosas.
                    {
                        // A wait screen is shown around the loop because each item runs the
                        // threshold query, and it is closed after the loop.
                        bsPdv.ExibirTelaProcesso("Aguarde", new List<string>() { "Carregando comandas" });
                        foreach (var item in lista.FindAll(m => m.Estado == "1"))
                        {
                            TimeSpan minutos = new TimeSpan();
                            // Elapsed time since HoraCompleta, which is the latest item timestamp
                            // or the load time for comandas without items.
                            minutos = DateTime.Now.Subtract(item.HoraCompleta);
                            DateTime data = new DateTime();
                            // Example: threshold 30 and elapsed 45.5 minutes gives 45.5 > 30, so
                            // the comanda is idle. Exactly 30 minutes is not.
                            if (minutos.TotalMinutes > this.ParametroMinutosOciosa())
                            {
                                // Adding the span to a default DateTime, which is midnight, makes
                                // "HH:mm:ss" print the elapsed time. Example: 95 minutes gives
                                // "01:35:00". Whole days are not shown, so 25 hours prints
                                // "01:00:00".
                                data = data.Add(minutos);

                                item.TempoOciosa = data.ToString("HH:mm:ss");

                                item.Ociosa = 1;
                                lstComandasMap.Add(item);
                            }
                        }
                        bsPdv.FechaTelaProcesso();
                        break;
                    }

                #endregion Filtro-Ociosas

                #region Filtro-Todas

                case 0://Todas
                    {
                        foreach (var item in lista)
                        {
                            TimeSpan minutos = new TimeSpan();
                            minutos = DateTime.Now.Subtract(item.HoraCompleta);
                            DateTime data = new DateTime();
                            // Every comanda is listed here, but only occupied ones (Estado "1")
                            // past the threshold get the idle mark.
                            if (minutos.TotalMinutes > this.ParametroMinutosOciosa() && item.Estado.Equals("1"))
                            {
                                data = data.Add(minutos);
                                item.TempoOciosa = data.ToString("HH:mm:ss");
                                item.Ociosa = 1;
                            }
                            lstComandasMap.Add(item);
                        }
                        break;
                    }

                    #endregion Filtro-Todas
            }

            this.lstComandas.ItemsSource = lstComandasMap;
        }//ListarMesas()

        /// <summary>
        /// Sets FrmMenuComanda.codigoComanda before calling ValidarComanda, which takes no
        /// argument. Reversing the two lines would validate the previous comanda.
        /// </summary>
        private Boolean ValidaComanda(int numComanda)
        {
            //Seta numComanda na FrmMenuComanda, passando para a tela de comanda qual a comanda será trabalhada.
            FrmMenuComanda.codigoComanda = numComanda;
            //Verifica e se a comanda é valida.
            if (FrmMenuComanda.ValidarComanda())
                return true;

            return false;
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Key up and key down both go to GBL.PreviewKeyDown with a null sender before the base
            // handling.
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);
        }//frmMapaMesa_PreviewKeyUp

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        #region ucDisplayOperador

        /// <summary>
        /// Enter with empty input moves focus to the list, and with a number it runs the same three
        /// checks as CodBarraLeitor. Each key is matched both to the WPF key and to the code
        /// configured in bsPdv.Teclado, through GBL.ConverteTeclas.
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if ((e.Key == Key.Return || e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEnter.Value)))
            {
                #region Enter

                if (ucDisplayOperador.DisplayInput.Length == 0)
                {
                    FocaLista();
                    e.Handled = true;
                }
                else
                {
                    if (ValidaComanda(ucDisplayOperador.DisplayInput.ToInt32()))
                    {
                        //valida a comanda aberta.
                        if (FrmMenuComanda.ValidaComandaFech(ucDisplayOperador.DisplayInput.ToInt32()))
                        {
                            if (FrmMenuComanda.EditarItensComanda(ucDisplayOperador.DisplayInput.ToInt32()))
                            {
                                DialogResult = true;
                            }
                            else
                            {
                                lstComandas.SelectedIndex = -1;
                                ucDisplayOperador.Focus();
                                e.Handled = true;
                            }
                        }
                        else
                        {
                            lstComandas.SelectedIndex = -1;
                            ucDisplayOperador.Focus();
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        lstComandas.SelectedIndex = -1;
                        ucDisplayOperador.Focus();
                        e.Handled = true;
                    }
                }

                // Clears the input after every Enter, whether the comanda opened or not.
                ucDisplayOperador.DisplayInput = "";

                #endregion Enter
            }
            else if ((e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEsc.Value)))
            {
                #region Esc

                // Closes the window reporting cancel to the caller.
                DialogResult = false;
                e.Handled = true;

                #endregion Esc
            }
            else if ((e.Key == Key.Tab))
            {
                #region Tab

                FocaLista();
                e.Handled = true;

                #endregion Tab
            }
        }

        #endregion ucDisplayOperador

        #region Botões de Filtro Mesas

        /// <summary>
        /// Each filter button resets the counter, reloads `lista` from the database, applies its
        /// filter code, and leaves only its own flag set.
        /// </summary>
        private void btnDisponiveis_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            PreencheListasMesas();

            // Forcing the flag to false makes the test below always pass, so the reload is always
            // followed by a relist.
            MesasListadasDisp = false;
            if (!MesasListadasDisp)
            {
                ListarMesas(1);
                MesasListadas = false;
                MesasListadasCobr = false;
                MesasListadasDisp = true;
                MesasListadasOcio = false;
                MesasListadasOcup = false;
            }
        }

        private void btnOcupadas_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            PreencheListasMesas();

            MesasListadasOcup = false;
            if (!MesasListadasOcup)
            {
                ListarMesas(2);
                MesasListadas = false;
                MesasListadasCobr = false;
                MesasListadasDisp = false;
                MesasListadasOcio = false;
                MesasListadasOcup = true;
            }
        }

        private void btnOciosa_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            PreencheListasMesas();

            MesasListadasOcio = false;
            if (!MesasListadasOcio)
            {
                ListarMesas(4);
                MesasListadas = false;
                MesasListadasCobr = false;
                MesasListadasDisp = false;
                MesasListadasOcio = true;
                MesasListadasOcup = false;
            }
        }

        private void btnCobrancas_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            PreencheListasMesas();

            MesasListadasCobr = false;
            if (!MesasListadasCobr)
            {
                ListarMesas(3);
                MesasListadas = false;
                MesasListadasCobr = true;
                MesasListadasDisp = false;
                MesasListadasOcio = false;
                MesasListadasOcup = false;
            }
        }

        private void btnTodas_Click(object sender, RoutedEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            PreencheListasMesas();

            MesasListadas = false;
            if (!MesasListadas)
            {
                ListarMesas(0);
                MesasListadas = true;
                MesasListadasCobr = false;
                MesasListadasDisp = false;
                MesasListadasOcio = false;
                MesasListadasOcup = false;
            }
        }

        #endregion Botões de Filtro Mesas

        #region Telas

        /// <summary>
        /// F6 to F9 trigger the four filter buttons. WPF reports F10 as Key.System with the real
        /// key in SystemKey, so it needs its own check before triggering "all".
        /// </summary>
        private void frmMapaMesa_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            switch (e.Key)
            {
                #region Teclas F...

                case Key.F6:
                    this.btnDisponiveis_Click(sender, e);
                    e.Handled = true;
                    break;

                case Key.F7:
                    this.btnOcupadas_Click(sender, e);
                    e.Handled = true;
                    break;

                case Key.F8:
                    this.btnOciosa_Click(sender, e);
                    e.Handled = true;
                    break;

                case Key.F9:
                    this.btnCobrancas_Click(sender, e);
                    e.Handled = true;
                    break;

                case Key.System:
                    if (e.SystemKey == Key.F10)
                    {
                        this.btnTodas_Click(sender, e);
                        e.Handled = true;
                    }
                    break;

                #endregion Teclas F...
            }
        }

        private void frmMapaMesa_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Returns focus to the owner saved when the window loaded.
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }//frmMapaMesa_Closing

        /// <summary>
        /// Makes this window the owner again and loads the info bar into grdBarraInfo.
        /// </summary>
        private void frmMapaMesa_Loaded(object sender, RoutedEventArgs e)
        {
            //Carrega barra informativa
            GBL.TelaOwner = frmMapaMesa;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        #endregion Telas

        #region Controles

        /// <summary>
        /// Enter on a selected item sets FrmMenuComanda.Auxiliar to false, validates, and opens the
        /// comanda. Unlike the display path, it does not call ValidaComandaFech. Esc and Tab clear
        /// the selection and send focus back to the display.
        /// </summary>
        private void lstComandas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if ((e.Key == Key.Return || e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEnter.Value)))
            {
                #region Enter

                if (lstComandas.SelectedItem != null)
                {
                    ModeloMesa mesa = (ModeloMesa)lstComandas.SelectedItem;

                    FrmMenuComanda.Auxiliar = false;
                    if (ValidaComanda(mesa.NumComanda.ToInt32()))
                    {
                        if (FrmMenuComanda.EditarItensComanda(mesa.NumComanda.ToInt32()))
                            DialogResult = true;
                        else
                        {
                            lstComandas.SelectedIndex = -1;
                            ucDisplayOperador.Focus();
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        lstComandas.SelectedIndex = -1;
                        ucDisplayOperador.Focus();
                        e.Handled = true;
                    }
                }

                #endregion Enter
            }
            else if ((e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEsc.Value)) ||
                      e.Key == Key.Tab)
            {
                #region Esc e Tab

                lstComandas.SelectedIndex = -1;
                ucDisplayOperador.Focus();
                e.Handled = true;

                #endregion Esc e Tab
            }
        }//lstComandas_PreviewKeyDown

        /// <summary>
        /// Opens the selected comanda only while _cliqueOK is true, meaning the list or wrap panel
        /// had focus. The event is always marked handled at the end.
        /// </summary>
        private void lstComandas_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            //Se a lista buscada estiver com itens e o clique estiver ok (foi clicado somente na lista, e não no wrappanel)
            if (lstComandas != null && lstComandas.Items.Count > 0 && _cliqueOK)
            {
                //Se a comanda em foco não for nula
                if (lstComandas.SelectedItem != null)
                {
                    ModeloMesa mesa = (ModeloMesa)lstComandas.SelectedItem;
                    FrmMenuComanda.Auxiliar = false;

                    if (ValidaComanda(mesa.NumComanda.ToInt32()))
                    {
                        if (FrmMenuComanda.EditarItensComanda(mesa.NumComanda.ToInt32()))
                            DialogResult = true;
                    }
                    else
                    {
                        lstComandas.SelectedIndex = -1;
                        ucDisplayOperador.Focus();
                        e.Handled = true;
                    }
                }
            }
            //Previne repetição de eventos
            e.Handled = true;
        }


        /// <summary>
        /// A selection change clears the typed number so the display and the picked item do not
        /// disagree.
        /// </summary>
        private void lstComandas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Se a lista buscada estiver com itens.
            if (lstComandas != null && lstComandas.Items.Count > 0)
            {
                //Colocar ou limpar o foco no item em foco.
                ucDisplayOperador.DisplayInput = "";                
            }

            e.Handled = true;
        }//lstComandas_SelectionChanged

        private void scrMesas_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer sc = ((ScrollViewer)sender);
            // Moves the offset by the wheel delta. One notch up (Delta 120) lowers VerticalOffset
            // by 120, and marking the event handled stops the default scrolling.
            sc.ScrollToVerticalOffset(sc.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        #endregion Controles

        #region Focus

        private void wrpMesas_GotFocus(object sender, RoutedEventArgs e)
        {
            #region WrapPanel

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // Focus landing inside the wrap panel counts as a click on a comanda, which enables
            // the double-click.
            _cliqueOK = true;
            e.Handled = true;

            #endregion WrapPanel
        }

        private void scrMesas_GotFocus(object sender, RoutedEventArgs e)
        {
            #region ScrollViewer

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // Focus on the scroll viewer itself, outside any item, disables the double-click,
            // clears the selection and input, and sends focus back to the display.
            _cliqueOK = false;
            lstComandas.SelectedIndex = -1;
            ucDisplayOperador.DisplayInput = "";
            ucDisplayOperador.Focus();
            e.Handled = true;

            #endregion ScrollViewer
        }

        private void lstComandas_GotFocus(object sender, RoutedEventArgs e)
        {
            #region Lista

            // Focus on the list enables the double-click.
            _cliqueOK = true;
            e.Handled = true;

            #endregion Lista
        }

        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // Pressing on the display takes focus there and clears the list selection. The press
            // is marked handled so it goes no further.
            ucDisplayOperador.Focus();
            lstComandas.SelectedIndex = -1;
            e.Handled = true;
        }

        #endregion Focus

        #region Mouse

        private void frmMapaMesa_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement over the window resets the counter.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        #endregion Mouse

        #endregion Eventos
    }
}
