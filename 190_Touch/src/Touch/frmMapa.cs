/*
 * Shows the comandas as large icons in listMesas, and each side button re-queries the database and
 * redraws the list for one view. Every display method clears listMesas and the shared mesaAB list
 * and reads CMTCOMANDAS. The idle and cleaning views also read CMTCOMANDAVDA and PARAM_TOUCH. Each
 * method copies the codes into mesaAB, then adds one list item per entry, with an ImageIndex into
 * imageList1 chosen by status or by view. Load draws the initial view, the buttons switch views,
 * and errors are caught per method and logged under that method's name.
 */
#region Using...

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Class;
using Draberix.Solus.Comanda;

#endregion Using...

namespace Touch
{
    public partial class frmMapa : frmBase
    {
        #region Construtor
        /// <summary>
        /// InitializeComponent creates the list, the image list and the buttons and wires their
        /// Click and Load handlers, so the list is only filled once Load fires.
        /// </summary>
        public frmMapa()
        {
            InitializeComponent();
        }
        #endregion Construtor

        #region Variaveis

        /// <summary>
        /// Rebuilt from scratch by every display method. Position i here matches
        /// listMesas.Items[i], which the ImageIndex assignments rely on.
        /// </summary>
        private List<MesaAB> mesaAB = new List<MesaAB>();
        /// <summary>
        /// Shared result set for the status-filtered views; MesaOciosa and MesaLimpeza declare a
        /// local ds that hides this field.
        /// </summary>
        DataSet ds = new DataSet();

        #endregion Variaveis

        #region metodos privados...
        /// <summary>
        /// Initial view: comandas with status 2, 3 or 0, ordered by code, with the status kept per
        /// row so each icon can be chosen from it.
        /// </summary>
        private void mostraMesasInicializacao()
        {
            try
            {
                listMesas.Clear();
                ds.Clear();
                mesaAB.Clear();
                ds = Global.dB.Dados.AsDataset("SELECT CODCOMANDA,STATUS FROM CMTCOMANDAS WHERE (STATUS = 2 OR STATUS = 3 OR STATUS = 0 )ORDER BY CODCOMANDA");

                for (int intCont = 0; intCont < ds.Tables[0].Rows.Count; intCont++)
                {
                    mesaAB.Add(new MesaAB());
                    mesaAB[intCont].codComanda = ConvertValue.ToInt("CODCOMANDA", intCont, ds);
                    mesaAB[intCont].status = ConvertValue.ToInt("STATUS", intCont, ds);
                }


                // With no matching rows the list stays empty and no column is added.
                if (mesaAB.Count > 0)
                {
                    // BeginUpdate and EndUpdate stop the list from redrawing after each added item
                    // while the whole set is loaded.
                    this.listMesas.BeginUpdate();

                    this.listMesas.Clear();
                    this.listMesas.AddColumn("CODCOMANDA", "CODCOMANDA");

                    for (int intCont = 0; intCont < mesaAB.Count; intCont++)
                    {
                        this.listMesas.AddItems(new string[] { ConvertValue.ToString(mesaAB[intCont].codComanda), ConvertValue.ToString(mesaAB[intCont].status) });

                        // Status 2 and 0 share image 1 and status 3 uses image 2; the query
                        // returns no other status, so no else branch is needed.
                        if (mesaAB[intCont].status == 2)
                        {
                            this.listMesas.Items[intCont].ImageIndex = 1;
                            
                        }
                        else if (mesaAB[intCont].status == 3)
                        {
                            this.listMesas.Items[intCont].ImageIndex = 2;
                        }
                        else if (mesaAB[intCont].status == 0)
                        {
                            this.listMesas.Items[intCont].ImageIndex = 1;
                        }
                    }

                    this.listMesas.EndUpdate();
                    
                }

               // The cleaning button, hidden and disabled in the designer, is shown only when
               // PARAM_TOUCH has a row with LIMPA_MESA = 'S'; nothing here hides it again.
               DataSet dsLimp = Global.dB.Dados.AsDataset("SELECT LIMPA_MESA FROM PARAM_TOUCH WHERE LIMPA_MESA = 'S'");
                if (dsLimp.Tables[0].Rows.Count > 0)
                {
                    btnLimpeza.Enabled = true;
                    btnLimpeza.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than shown, so a failed query leaves the list cleared
                // or only partly filled.
                Global.logEvt.Save("mostraMesasInicializacao", ex);
            }
        }

        /// <summary>
        /// Metodo para exibir mesas ociosas
        /// </summary>
        private void MesaOciosa()
        {
            try
            {
                DataSet ds = Global.dB.Dados.AsDataset("SELECT CODCOMANDA FROM CMTCOMANDAS");
                DataSet ds2 = null;
                // intCont counts only the tables added to mesaAB, so mesaAB[intCont] is always the
                // entry just added, while intCont2 walks every comanda row.
                int intCont = 0;

                listMesas.Clear();
                mesaAB.Clear();
                

                // Each comanda code read from CMTCOMANDAS is checked in turn.
                for (int intCont2 = 0; intCont2 < ds.Tables[0].Rows.Count; intCont2++)
                {
                    int codComanda = ConvertValue.ToInt("CODCOMANDA", intCont2, ds);
                    // Only status 1 entries count. ORDER BY ID DESC puts the newest entry first,
                    // and DATAHORA joins DATA and HORA with a space so they read as one date and
                    // time.
                    ds2 = Global.dB.Dados.AsDataset("SELECT ID, CODCOMANDA, DATA ||' '||HORA AS DATAHORA FROM CMTCOMANDAVDA WHERE STATUS = 1 AND CODCOMANDA = " + codComanda.ToString() + " ORDER BY ID DESC ");
                    // The threshold is read again for each comanda, but the same query runs on
                    // every pass.
                    double MinutosOcioso = Global.dB.Dados.SQL("SELECT MINUTOS_OCIOSA FROM PARAM_TOUCH").ToInt();

                    // A comanda with no status 1 entry is never listed as idle.
                    if (ds2.Tables[0].Rows.Count > 0)
                    {  
                        DateTime dataHoraRegistro = ConvertValue.ToDateTime("DATAHORA", ds2);
                        TimeSpan diferenca = DateTime.Now.Subtract(dataHoraRegistro);

                        // Strictly greater: with MinutosOcioso = 30, an entry 45 minutes old gives
                        // 45 > 30 and the table is listed, while one exactly 30 minutes old is
                        // not.
                        if (diferenca.TotalMinutes > MinutosOcioso)
                        {
                            mesaAB.Add(new MesaAB());
                            mesaAB[intCont].codComanda = codComanda;
                            intCont++;
                        }
                    }

                }

                if (mesaAB.Count > 0)
                {
                    // Every idle table gets image 3.
                    this.listMesas.AddColumn("CODCOMANDA", "CODCOMANDA");

                    for (int intCont2 = 0; intCont2 < mesaAB.Count; intCont2++)
                    {
                        this.listMesas.AddItems(new string[] { ConvertValue.ToString(mesaAB[intCont2].codComanda) });
                        this.listMesas.Items[intCont2].ImageIndex = 3;
                    }
                }

            }
            catch (Exception ex)
            {
                Global.logEvt.Save("MesaOciosa", ex);
            }
        }

        /// <summary>
        /// Cleaning view: tables whose latest status 2 entry is younger than the TEMPO_LIMPEZA
        /// minutes read from PARAM_TOUCH.
        /// </summary>
        private void MesaLimpeza()
        {
            try
            {
                listMesas.Clear();
                mesaAB.Clear();
                TimeSpan tempoPassado;
                
                DataSet ds = Global.dB.Dados.AsDataset("SELECT * FROM CMTCOMANDAS ORDER BY CODCOMANDA");
                DataSet ds2 = null;
                    double TempoLimpeza =  Global.dB.Dados.SQL("SELECT TEMPO_LIMPEZA FROM PARAM_TOUCH").ToInt();
                int intCont = 0;
                // Each comanda code read from CMTCOMANDAS is checked in turn, as in MesaOciosa.
                for (int intCont2 = 0; intCont2 < ds.Tables[0].Rows.Count; intCont2++)
                {
                    int codComanda = ConvertValue.ToInt("CODCOMANDA", intCont2, ds);
                    // Here the data layer builds the date-time expression, unlike the inline
                    // concatenation in MesaOciosa.
                    string RetornaDataHoraConcatenada = Global.dB.Dados.getDateTimeConcatenado("DATA", "HORA");
                    // Status 2 entries are read newest ID first, so the latest closing is compared.
                    ds2 = Global.dB.Dados.AsDataset("SELECT " + RetornaDataHoraConcatenada  + " AS DATAHORA FROM CMTCOMANDAVDA WHERE STATUS = 2 AND CODCOMANDA = " + codComanda.ToString() + " ORDER BY ID DESC");

                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        DateTime dataLimpeza = ConvertValue.ToDateTime("DATAHORA", ds2);
                        tempoPassado = DateTime.Now.Subtract(dataLimpeza);

                        // With TempoLimpeza = 15, a table closed 10 minutes ago gives 10 < 15 and
                        // is listed; at 15 minutes or more it drops out.
                        if (tempoPassado.TotalMinutes < TempoLimpeza)
                        {
                            mesaAB.Add(new MesaAB());
                            mesaAB[intCont].codComanda = codComanda;
                            intCont++;
                        }
                    }
                    
                    
                }

                // Unlike the other views, the column is added even when no table qualifies; every
                // item gets image 4.
                this.listMesas.AddColumn("CODCOMANDA", "CODCOMANDA");
                for (int intCont2 = 0; intCont2 < mesaAB.Count; intCont2++)
                {
                    this.listMesas.AddItems(new string[] { ConvertValue.ToString(mesaAB[intCont2].codComanda) });
                    this.listMesas.Items[intCont2].ImageIndex = 4;
                }
                
                

                
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("MesaLimpeza", ex);
            }
        }
        
                

        /// <summary>
        /// Billing view: only status 3 comandas, each drawn with image 2, the same icon the initial
        /// view gives status 3.
        /// </summary>
        private void mostraMesasCobranca()
        {
            try
            {
                listMesas.Clear();
                ds.Clear();
                // ds is replaced by this result, so the Clear above only empties the previous set
                // before it is dropped.
                ds = Global.dB.Dados.AsDataset("SELECT CODCOMANDA FROM CMTCOMANDAS WHERE STATUS = 3");
                mesaAB.Clear();

                for (int intCont = 0; intCont < ds.Tables[0].Rows.Count; intCont++)
                {
                    mesaAB.Add(new MesaAB());
                    mesaAB[intCont].codComanda = ConvertValue.ToInt("CODCOMANDA", intCont, ds);
                }


                if (mesaAB.Count > 0)
                {
                    this.listMesas.Clear();

                    this.listMesas.AddColumn("CODCOMANDA", "CODCOMANDA");

                    for (int intCont = 0; intCont < mesaAB.Count; intCont++)
                    {
                        // The query reads only CODCOMANDA, so the second item text is whatever
                        // status MesaAB holds by default.
                        this.listMesas.AddItems(new string[] { ConvertValue.ToString(mesaAB[intCont].codComanda), ConvertValue.ToString(mesaAB[intCont].status) });
                        this.listMesas.Items[intCont].ImageIndex = 2;
                    }
                }

            
            
            }
            catch (Exception ex)
            {
                Global.logEvt.Save("mostraMesasCobranca", ex);
            }
        }

        /// <summary>
        /// In-use view: only status 1 comandas, each drawn with image 0.
        /// </summary>
        private void mostraMesasEmUso()
        {
            try
            {
                
                listMesas.Clear();
                ds.Clear();
                mesaAB.Clear();

                ds = Global.dB.Dados.AsDataset("SELECT CODCOMANDA FROM CMTCOMANDAS WHERE STATUS = 1");
                

                for (int intCont = 0; intCont < ds.Tables[0].Rows.Count; intCont++)
                {
                    mesaAB.Add(new MesaAB());
                    mesaAB[intCont].codComanda = ConvertValue.ToInt("CODCOMANDA", intCont, ds);
                }


                if (mesaAB.Count > 0)
                {
                    this.listMesas.Clear();

                    this.listMesas.AddColumn("CODCOMANDA", "CODCOMANDA");

                    for (int intCont = 0; intCont < mesaAB.Count; intCont++)
                    {
                        this.listMesas.AddItems(new string[] { ConvertValue.ToString(mesaAB[intCont].codComanda), ConvertValue.ToString(mesaAB[intCont].status) });
                        this.listMesas.Items[intCont].ImageIndex = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                Global.logEvt.Save("mostraMesasEmUso", ex);
            }
        }

        /// <summary>
        /// Available view: status 2 or 0, all drawn with image 1, the icon the initial view gives
        /// these statuses; with no ORDER BY, rows come in the order the database returns.
        /// </summary>
        private void mostraMesasDisponiveis()
        {
            try
            {
                listMesas.Clear();
                ds.Clear();
                ds = Global.dB.Dados.AsDataset("SELECT CODCOMANDA FROM CMTCOMANDAS WHERE (STATUS = 2 OR STATUS = 0)");
                mesaAB.Clear();

                for (int intCont = 0; intCont < ds.Tables[0].Rows.Count; intCont++)
                {
                    mesaAB.Add(new MesaAB());
                    mesaAB[intCont].codComanda = ConvertValue.ToInt("CODCOMANDA", intCont, ds);
                }


                if (mesaAB.Count > 0)
                {
                    this.listMesas.Clear();

                    this.listMesas.AddColumn("CODCOMANDA", "CODCOMANDA");

                    for (int intCont = 0; intCont < mesaAB.Count; intCont++)
                    {
                        this.listMesas.AddItems(new string[] { ConvertValue.ToString(mesaAB[intCont].codComanda), ConvertValue.ToString(mesaAB[intCont].status) });
                        this.listMesas.Items[intCont].ImageIndex = 1;
                    }
                }


            }
            catch (Exception ex)
            {
                Global.logEvt.Save("mostraMesasDisponiveis", ex);
            }
        }

        #endregion metodos privados

        #region Eventos...

        /// <summary>
        /// The initial view is drawn on Load, after InitializeComponent has built the controls.
        /// </summary>
        private void frmMapa_Load(object sender, EventArgs e)
        {
            this.mostraMesasInicializacao();
            

        }

        /// <summary>
        /// Closes the application's active form instead of naming this one; a click on this button
        /// normally makes this form the active one.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Form.ActiveForm.Close();
        }

        /// <summary>
        /// The view buttons only redraw the list; apart from listMesas, mesaAB and ds, they change
        /// no state.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            mostraMesasCobranca();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            mostraMesasEmUso();
        }

        private void btnOciosa_Click(object sender, EventArgs e)
        {
            MesaOciosa();
        }

        private void btnFechada_Click(object sender, EventArgs e)
        {
            mostraMesasDisponiveis();
        }

        /// <summary>
        /// Reachable only after mostraMesasInicializacao has enabled and shown btnLimpeza.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            MesaLimpeza();
        }

        #endregion Eventos...
    }
}
