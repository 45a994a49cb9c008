/*
 * Runs one full-screen digital-signage layout with three parts: a price table paged through a
 * genre, group and subgroup tree, a first zone that plays images, videos and news, and a second
 * zone that cycles news. Each part runs on its own low-priority thread and sends every UI change
 * through the Dispatcher. Zone 1 has two feeders, the schedule loop and the media thread for the
 * current department, and they take turns through zona1Lock and the ExibindoMidiaGradeZona1 busy
 * flag. While the price thread fills a page it sets sleepThreadZonaMidia, which briefly delays the
 * next zone 1 item. The Loaded event starts everything through Load, and the Escape key aborts all
 * the tracked threads before it closes the owner window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.IO;
using Draberix.Database;
using Draberix.Class;
using System.Threading;
using System.Windows.Threading;
using WPFMediaKit.DirectShow.MediaPlayers;

using Draberix.Solus.MidiaIndoor;
namespace Draberix.Beldelin.MidiaIndoor
{
    /// <summary>
    /// Interaction logic for ucMODELO2.xaml
    /// </summary>
    public partial class ucMODELO2 : UserControl
    {
        #region Variaveis de controle

        Database.DatabaseConnection db;
        /// <summary>
        /// Controle de fechamento/encerramento da GRADE
        /// </summary>
        public bool EndShow { get; set; }

        /// <summary>
        /// Handle da janela de exibição da grade
        /// </summary>
        public Window Owner { get; set; }

        /// <summary>
        /// Grade referente a visualização da programação da grade
        /// </summary>
        public cad_grade Grade { get; set; }

        /// <summary>
        /// Thread dos ítens da tabela de preço
        /// </summary>
        public Thread thExibeItens { get; set; }

        /// <summary>
        /// Thread que controlas as midias da tabela de preço
        /// </summary>
        public Thread thgenero_midia { get; set; }

        /// <summary>
        /// Thread que controla as midias da zona 1
        /// </summary>
        public Thread grade_midia_zona1 { get; set; }

        /// <summary>
        /// Thread que controla as midias da zona 2
        /// </summary>
        public Thread grade_midia_zona2 { get; set; }

        /// <summary>
        /// Thread para exibir tabela de preço dentro da ZONA1 e paralelo a exibição de mídias da grade
        /// </summary>
        public Thread thTabelaMidia { get; set; }
        #endregion

        #region Private Variables

        /// <summary>
        /// Set to true by ExibirItensVisuais while it adds rows to a page and to false while a full
        /// page stays on screen. SleepThreadZonaMidia polls it so the next zone 1 item can wait,
        /// for at most four 275 ms waits, until the rows are in place.
        /// </summary>
        bool sleepThreadZonaMidia = false;

        int waitSleepProcessForMidia = 700;

        /// <summary>
        /// Busy flag for zone 1. ExibirMidiaEmZona1 sets it under zona1Lock once it takes the zone
        /// and clears it in its finally block only if that call set it. WaitToDisplayNextMid loops
        /// for as long as it is true.
        /// </summary>
        bool ExibindoMidiaGradeZona1 = false;

        /// <summary>
        /// Makes the check of the busy flag and the claim of the zone one step. Without it, the
        /// schedule thread and the department media thread could both see the zone as free and draw
        /// over each other.
        /// </summary>
        readonly object zona1Lock = new object();

        #endregion

        /// <summary>
        /// Keeps only the owner window and the schedule here. All work starts in the Loaded
        /// handler, because Load reads and restyles named XAML elements that InitializeComponent
        /// creates.
        /// </summary>
        public ucMODELO2(Window owner, cad_grade grade, DatabaseConnection database)
        {
            InitializeComponent();
            // Load, and through it every display thread, runs when WPF raises Loaded for this
            // control, not when the control is constructed.
            this.Loaded += new RoutedEventHandler(ucMODELO3_Loaded);
            this.Owner = owner;
            this.Grade = grade;
        }

        /// <summary>
        /// pega a midia do genero passado
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            // Turns a genre media row into the common midia shape that ExibirMidiaEmZona1 plays.
            // Only the file name, the display time and the fill mode come from the row.
            midia newmidia = new midia();

            // A zone of -1 and a news id of -1 show that this item belongs to no zone schedule and
            // to no news row. An interval of "00:00:00" means it has no repeat wait.
            newmidia.cod_zona = -1;
            newmidia.exibir_cada = "00:00:00";
            newmidia.id_cad_grade = Grade.id_cad_grade;
            newmidia.id_cad_noticia = -1;
            newmidia.nome_midia = m.nome_midia;
            newmidia.tempo_exibicao = m.tempo_exibicao;
            newmidia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            // VideoImagem sends the item to the image and video branch of ExibirMidiaEmZona1. That
            // branch finds the file under tpd_files by nome_midia.
            newmidia.TipoMidia = TipoMidia.VideoImagem;
            return newmidia;
        }

        /// <summary>
        /// pega a midia do grupo passado
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            // Does the same conversion as the genre overload, for media linked to a group. The
            // fixed zone -1, news id -1 and zero interval mean the same here.
            midia newmidia = new midia();

            newmidia.cod_zona = -1;
            newmidia.exibir_cada = "00:00:00";
            newmidia.id_cad_grade = Grade.id_cad_grade;
            newmidia.id_cad_noticia = -1;
            newmidia.nome_midia = m.nome_midia;
            newmidia.tempo_exibicao = m.tempo_exibicao;
            newmidia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            newmidia.TipoMidia = TipoMidia.VideoImagem;
            return newmidia;
        }
        /// <summary>
        /// pega midia da grade mídia
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            // Schedule media keep their own zone, repeat interval and schedule id, so the zone
            // loops can wait exibir_cada before each showing.
            midia newmidia = new midia();

            newmidia.cod_zona = m.cod_zona;
            newmidia.exibir_cada = m.exibir_cada;
            newmidia.id_cad_grade = m.id_cad_grade;
            newmidia.id_cad_noticia = -1;
            newmidia.nome_midia = m.nome_midia;
            newmidia.tempo_exibicao = m.tempo_exibicao;
            newmidia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            newmidia.TipoMidia = TipoMidia.VideoImagem;
            return newmidia;
        }

        /// <summary>
        /// pega midia da grade noticia
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            // A news item carries no file name and no fill mode. Its TipoMidia makes both zone
            // players look up cad_noticia by id_cad_noticia and render the text, not a file.
            midia newmidia = new midia();

            newmidia.cod_zona = m.cod_zona;
            newmidia.exibir_cada = m.exibir_cada;
            newmidia.id_cad_grade = m.id_cad_grade;
            newmidia.id_cad_noticia = m.id_cad_noticia;
            newmidia.nome_midia = null;
            newmidia.tempo_exibicao = m.tempo_exibicao;
            newmidia.tipo_preenchimento_midia = null;
            newmidia.TipoMidia = TipoMidia.Noticia;
            return newmidia;
        }

        /// <summary>
        /// ADICIONAR LABEL DE CABEÇALHO DA TABELA DE PREÇO
        /// </summary>
        public void AdicionarCabecalhoTabelaPreco()
        {
            try
            {
                // Touches stkTabelaPrecoCabecalho directly, so it must run on the UI thread. Its
                // callers in this class, Load and AdicionarItemsTabelaPreco, both run from the
                // Loaded handler on that thread.
                lock (this)
                {
                    // The header row is built from the price-table settings with the Cabecalho
                    // type and no product.
                    var g = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, TabelaPrecoGridItemType.Cabecalho, null);
                    // Clearing before adding keeps exactly one header row even when this method
                    // runs again.
                    stkTabelaPrecoCabecalho.Children.Clear();
                    stkTabelaPrecoCabecalho.Children.Add(g);
                }

            }
            catch (Exception e)
            {
                // A ThreadAbortException raised by DisposeThreads is not logged. Any other
                // exception is saved through Global.logEv and then swallowed, so the display keeps
                // running.
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
        }

        /// <summary>
        /// Clears the table, rebuilds the header, stops any earlier walk and department media
        /// thread, and then starts a new thread. That thread walks the genre, group and subgroup
        /// tree and pages each level's products through ExibirItensVisuais. The calling thread
        /// returns as soon as the walk starts.
        /// </summary>
        public void AdicionarItemsTabelaPreco()
        {
            try
            {
                // This runs on the calling thread before the worker exists, so the table starts
                // empty even if the walk finds no products.
                stkTabelaPreco.Children.Clear();

                AdicionarCabecalhoTabelaPreco();

                try
                {
                    // The media thread of the last department is stopped and cleared so that its
                    // images do not keep running in zone 1 while the new walk starts. The empty
                    // catch ignores any error these aborts raise.
                    if (thgenero_midia != null)
                    {
                        thgenero_midia.Abort();
                        thgenero_midia = null;
                    }

                    if (thExibeItens != null)
                        thExibeItens.Abort();
                }
                catch
                {
                }

                // Each step of this walk blocks inside ExibirItensVisuais for the paging delays,
                // so the walk moves at display speed. The thread ends after one full pass.
                thExibeItens = new Thread(new ThreadStart(() =>
                {
                    #region PROFUNDIDADE DE EXIBIÇÃO DO PRODUTO DENTRO ARVORE MERCADOLOGICA

                    #region DEFINIÇÃO DE PROFUNDIDADE

                    // When no department setup exists, the whole tree walk is skipped and the
                    // thread only sets EndShow.
                    if (Grade.cad_tabela_preco_departamento != null && Grade.cad_tabela_preco_departamento.Count > 0)
                    {
                        // This must run before the loops below, because it copies the inativo
                        // flags and display times from the department setup onto the genres,
                        // groups and subgroups that the loops then test.
                        this.ListaDepartamentoConfigurado();

                        // lista usada para realizar remoções a fim de melhorar a perfomace
                        List<tabela_cad_produto> listaClone = new List<tabela_cad_produto>(Grade.tabela_cad_produtos);

                        // pega todos os produtos dos generos e envia para ser add na lista visual (item.Lv. Genero[0] > Grupo[0] > Subrupo[0])
                        for (int i = 0; i < Grade.generos.Count; i++)
                        {
                            var genero = Grade.generos[i];

                            if (!genero.inativo)
                            {
                                // Level 1 rows are the products of this genre with group and
                                // subgroup set to 0. For example, a product with codes (5,0,0) is
                                // shown here under the genre header, while (5,3,0) waits for group
                                // 3.
                                var linhaGenero = listaClone.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                                // remove as linhas que serão adicionadas visualmente para melhor a perfomace da busca    
                                listaClone.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);

                                if (linhaGenero.Count > 0)
                                {
                                    // The label belongs to the UI thread, so the header text is
                                    // set through a synchronous Invoke before the rows are drawn.
                                    lblDescricaoDepartamento.Dispatcher.Invoke(
                                                 new Action(delegate
                                                 {
                                                     lblDescricaoDepartamento.Content = genero.descricao;
                                                 }), null);

                                    // Returns only after every page of these rows has been shown
                                    // and the final paging delay has passed.
                                    ExibirItensVisuais(linhaGenero);  
                                }

                                // pega os produtos dos grupos e envia para ser ADD na lista visual (item.Lvl 2 = Genero[0] > grupo[1] > subgrupo[0])
                                var grupos = Grade.grupos.FindAll(grp => grp.cod_genero == genero.cod_genero);

                                // Groups are found by genre code. An active genre with no matching
                                // groups shows only its level 1 rows.
                                if (grupos.Count > 0)
                                {
                                    for (int i2 = 0; i2 < grupos.Count; i2++)
                                    {
                                        var grupo = grupos[i2];

                                        // Skipping an inactive group also skips all of its
                                        // subgroups, because the subgroup lookup is inside this
                                        // branch.
                                        if (!grupo.inativo)
                                        {
                                            // Level 2 rows are products of this genre and group
                                            // with subgroup 0. Removing them from the working copy
                                            // keeps later searches smaller.
                                            var linhaGrupo = listaClone.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);
                                            // remove as linhas que serão adicionadas visualmente para melhor a perfomace da busca    
                                            listaClone.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);

                                            if (linhaGrupo.Count > 0)
                                            {
                                                lblDescricaoDepartamento.Dispatcher.Invoke(
                                                             new Action(delegate
                                                             {
                                                                 lblDescricaoDepartamento.Content = grupo.descricao;
                                                             }), null);

                                                // Starts the group's and the genre's media in zone 1
                                                // on their own thread before the rows are drawn, so
                                                // both play side by side.
                                                ExibeImagem(grupo, genero);

                                                ExibirItensVisuais(linhaGrupo); 
                                            }

                                            //pega os produtos dos Subgrupos e envia para a ser add na lista visual (item.Lvl 3 = Genero[0] > grupo[0] > subgrupo[1])
                                            var subgrupos = Grade.subgrupos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo);

                                            if (subgrupos.Count > 0)
                                            {
                                                // Subgroups are visited in list order. Inactive
                                                // subgroups are passed over, and the loop goes on.
                                                for (int i3 = 0; i3 < subgrupos.Count; i3++)
                                                {
                                                    var subgrupo = subgrupos[i3];

                                                    if (!subgrupo.inativo)
                                                    {
                                                        // Level 3 rows must match all three codes. For
                                                        // example, subgroup 7 of group 3 in genre 5 picks
                                                        // products (5,3,7).
                                                        var linhaSubgrupo = listaClone.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);
                                                        // remove as linhas que serão adicionadas visualmente para melhor a perfomace da busca    
                                                        listaClone.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);

                                                        if (linhaSubgrupo.Count > 0)
                                                        {
                                                            lblDescricaoDepartamento.Dispatcher.Invoke(
                                                                         new Action(delegate
                                                                         {
                                                                             lblDescricaoDepartamento.Content = subgrupo.descricao;
                                                                         }), null);

                                                            // A subgroup page restarts the media of its parent
                                                            // group and genre. Subgroups have no media set of
                                                            // their own in this walk.
                                                            ExibeImagem(grupo, genero);

                                                            ExibirItensVisuais(linhaSubgrupo); 
                                                        }
                                                        // adiciona por a abordagem não #consegir exibir todos os produtos de todos o subgrupos e todos os grupos e todos os generos 
                                                        // sendo necessário parar a execussão
                                                        else
                                                        {
                                                            // The first active subgroup with no products ends
                                                            // this group's subgroup loop. For example, if
                                                            // subgroups 1, 2 and 3 exist and 2 has no products,
                                                            // subgroup 3 is not shown.
                                                            break;
                                                        }
                                                    }
                                                }  // END FOR SUBGRUPO
                                            }

                                            // After every active group has finished, a media
                                            // thread still running is aborted, so the group's
                                            // images do not carry over into the next group's
                                            // header.
                                            if (thgenero_midia != null)
                                            {
                                                if (thgenero_midia.IsAlive)
                                                {
                                                    thgenero_midia.Abort();
                                                }
                                            }
                                        } // END IF GRUPO INATIVO
                                    } // END GRUPO FOR

                                } // END IF GRUPO.COUNT > 0
                            } // END IF GENERO INATIVO
                        } //END GENERO FOR
                    }// END IF IS NULLL

                    #endregion DEFINIÇÃO DE PROFUNDIDADE

                    #endregion PROFUNDIDADE DE EXIBIÇÃO DO PRODUTO DENTRO ARVORE MERCADOLOGICA

                    // Set only after the single pass ends. This thread does not loop, so the tree
                    // is shown once per call to this method.
                    EndShow = true;
                }));
                // Lowest priority lets the UI thread and the higher-priority RSS readers run first
                // when the CPU is busy.
                thExibeItens.Priority = ThreadPriority.Lowest;

                thExibeItens.Start();
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
        }


        private void ExibeImagem(tabela_cad_grupo grupo, tabela_cad_genero genero)
        {
            // The previous media thread is stopped while it is still alive, whether it is
            // running, sleeping or joining.
            if (thgenero_midia != null && thgenero_midia.IsAlive)
            {
                thgenero_midia.Interrupt();
                thgenero_midia.Abort();
            }

            // Plays the group's media first and then the genre's media, one after another in zone
            // 1. Each call blocks for that item's display time.
            thgenero_midia = new Thread(new ThreadStart(() =>
            {
                #region MIDIAS DE GRUPO

                // Group media are matched by the group's id_cad_grupo, not by its code. Genre
                // media below are matched the same way, by id_cad_genero.
                var grupoMidias = Grade.grupo_midias.FindAll(m => m.id_cad_grupo == grupo.id_cad_grupo);

                foreach (var item in grupoMidias)
                {
                    var midiaItem = GetMidiaClass(item);
                    // Passing false makes ExibirMidiaEmZona1 join thgenero_midia for 500 ms when
                    // it ends. While that field still holds this thread, the join is a 500 ms
                    // pause between items, because a thread cannot end while it waits on itself.
                    ExibirMidiaEmZona1(false, midiaItem);
                }

                #endregion

                #region MIDIAS DE GENEROS

                var generoMidias = Grade.genero_midias.FindAll(m => m.id_cad_genero == genero.id_cad_genero);

                foreach (var item in generoMidias)
                {
                    var midiaItem = GetMidiaClass(item);
                    ExibirMidiaEmZona1(false, midiaItem);
                }

                #endregion
            }));

            // Started at lowest priority, like the other display loops, so the UI thread gets the
            // CPU first.
            thgenero_midia.Priority = ThreadPriority.Lowest;
            thgenero_midia.Start();
        }

        /// <summary>
        /// Copies each department setup row onto the matching tree node. The codes that are set
        /// choose the level: (4,0,0) updates genre 4, (4,2,0) updates group 2 of genre 4, and
        /// (4,2,7) updates subgroup 7 of that group. A row with genre 0, or with group 0 and a
        /// nonzero subgroup, matches no branch and is ignored. Later rows for the same node
        /// override earlier ones.
        /// </summary>
        private void ListaDepartamentoConfigurado()
        {
            int codgen = 0;
            int codgrp = 0;
            int codsgrp = 0;
            string tempo_exibicao = null;
            bool tempo_exibicao_fixo = false;
            bool inativo = false;

            //busca generos
            for (int i = 0; i < Grade.cad_tabela_preco_departamento.Count; i++)
            {
                codgen = Grade.cad_tabela_preco_departamento[i].cod_genero;
                codgrp = Grade.cad_tabela_preco_departamento[i].cod_grupo;
                codsgrp = Grade.cad_tabela_preco_departamento[i].cod_subgrupo;
                tempo_exibicao = Grade.cad_tabela_preco_departamento[i].tempo_exibicao;
                tempo_exibicao_fixo = Grade.cad_tabela_preco_departamento[i].tempo_exibicao_fixo;
                inativo = Grade.cad_tabela_preco_departamento[i].inativo;

                if (codgen != 0 && codgrp == 0 && codsgrp == 0)
                {
                    // Only the first genre with this code is changed. Any later entries with the
                    // same code keep their old values.
                    var genero = Grade.generos.FirstOrDefault(g => g.cod_genero == codgen);

                    if (genero != null)
                    {
                        genero.tempo_exibicao = tempo_exibicao;
                        genero.inativo = inativo;
                        genero.tempo_exibicao_fixo = tempo_exibicao_fixo;

                        // Stores the changed item back at its own index. This keeps the change in
                        // the list whether the item is a reference type or a value type.
                        int indx = Grade.generos.IndexOf(genero);
                        Grade.generos[indx] = genero;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp == 0)
                {
                    // A group is found by both genre and group code, because group codes are only
                    // unique within a genre.
                    var grupo = Grade.grupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp);

                    if (grupo != null)
                    {
                        grupo.tempo_exibicao = tempo_exibicao;
                        grupo.inativo = inativo;
                        grupo.tempo_exibicao_fixo = tempo_exibicao_fixo;

                        int indx = Grade.grupos.IndexOf(grupo);
                        Grade.grupos[indx] = grupo;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp != 0)
                {
                    // A subgroup needs all three codes to match. Nodes with no setup row keep
                    // their loaded values.
                    var subgroup = Grade.subgrupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp && g.cod_subgrupo == codsgrp);

                    if (subgroup != null)
                    {
                        subgroup.tempo_exibicao = tempo_exibicao;
                        subgroup.inativo = inativo;
                        subgroup.tempo_exibicao_fixo = tempo_exibicao_fixo;

                        int indx = Grade.subgrupos.IndexOf(subgroup);
                        Grade.subgrupos[indx] = subgroup;
                    }
                }
            }
        }

        /// <summary>
        /// aguarda midia finalizar exibição para seguir para proxima
        /// </summary>
        private void WaitToDisplayNextMid()
        {
            // Loops while another caller holds zone 1. Each pass joins the department media thread
            // for up to 325 ms, but only while that thread's state is exactly Running or
            // WaitSleepJoin. In any other state the pass returns at once. When the department
            // thread itself calls this, the join is a plain 325 ms wait. Callers hold zona1Lock
            // here, so a third caller blocks on the lock.
            while (ExibindoMidiaGradeZona1)
            {
                if (thgenero_midia != null && (thgenero_midia.ThreadState == ThreadState.Running || thgenero_midia.ThreadState == ThreadState.WaitSleepJoin))
                    thgenero_midia.Join(325);
            }
            // After the zone is free, the next item can still be delayed a little while the price
            // table is filling its rows.
            SleepThreadZonaMidia();
        }

        /// <summary>
        /// realiza a pausa da exibição das mídias da zona para poder ralizar exibição de outra midias da zona
        /// </summary>
        private void SleepThreadZonaMidia()
        {
            // Allows at most four passes. Each pass waits up to 275 ms on the department media
            // thread, about 1.1 s in total. It ends at once when the flag is false, and the passes
            // go by without waiting when that thread is not active.
            int sleepCount = 0;

            while (sleepThreadZonaMidia && sleepCount < 4)
            {
                if (thgenero_midia != null && (thgenero_midia.ThreadState == ThreadState.Running || thgenero_midia.ThreadState == ThreadState.WaitSleepJoin))
                    thgenero_midia.Join(275);

                sleepCount++;

            }
        }

        /// <summary>
        /// processo para exibir midia na zona 1 do layout de grade MODELO 2
        /// </summary>
        /// <param name="midia"></param>
        private void ExibirMidiaEmZona1(bool midiaFromGrade, midia midia)
        {
            // Records whether this call set the busy flag, so the finally block clears only a
            // claim this call made.
            bool ocupouZona1 = false;
            try
            {
                // An empty display time shows nothing and claims no zone. Only the finally block's
                // join still runs.
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {

                    // The time is read as "hh:mm:ss". For example, "00:00:15" gives 15 seconds. A
                    // value with fewer than three parts throws when indexed, and the exception is
                    // logged in the catch block.
                    string[] tempExib = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempExib[0]), ConvertValue.ToInt(tempExib[1]), ConvertValue.ToInt(tempExib[2]));

                    MidiaType mediaType = Global.GetMidiaType(midia.nome_midia);

                    #region EXIBIÇÃO DE MIDIA IMAGEM E VIDEO

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {


                        // Images with a zero time are skipped. Videos always go through, because
                        // the branch below replaces the time with the file's own length.
                        if (tp_tempo_exib.TotalSeconds > 0 || mediaType == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;

                            // A missing file is skipped without taking zone 1, so the other caller
                            // is never blocked by it.
                            if (File.Exists(caminhoMidia))
                            {

                                // The wait runs inside the lock, so no other caller can claim the
                                // zone between the moment it is seen as free and the moment this
                                // call claims it.
                                lock (zona1Lock)
                                {
                                    WaitToDisplayNextMid();
                                    ocupouZona1 = true;
                                    ExibindoMidiaGradeZona1 = true;
                                }


                                switch (mediaType)
                                {

                                    #region EXIBIÇÃO DE VIDEO
                                    case MidiaType.Video:

                                        ExibindoMidiaGradeZona1 = true;
                                        // All player setup runs on the UI thread. The player
                                        // starts hidden, muted and in manual mode, so Play starts
                                        // it, and its source is the local file.
                                        ZonaImagem.Dispatcher.Invoke(new Action(delegate
                                        {
                                            ZonaVideo.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            ZonaVideo.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            ZonaVideo.Stretch = Stretch.Fill;
                                            ZonaVideo.Visibility = System.Windows.Visibility.Collapsed;
                                            ZonaVideo.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            ZonaVideo.Volume = 0;
                                            ZonaVideo.Source = new Uri(caminhoMidia);
                                            // The configured time is replaced by the video's
                                            // length. Because the invoke is synchronous, the sleep
                                            // below sees this new value, and the video plays in
                                            // full.
                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                            ZonaVideo.Play();
                                        }));

                                        // Waits about one second, in two 500 ms sleeps, while the
                                        // player starts. Until the swap below, the earlier image
                                        // or news stays visible.
                                        byte cont = 0;

                                        while (cont < 2)
                                        {
                                            cont++;
                                            Thread.Sleep(500);
                                        }

                                        ZonaImagem.Dispatcher.Invoke(new Action(delegate
                                        {
                                            ZonaVideo.Visibility = System.Windows.Visibility.Visible;
                                            ZonaImagem.Visibility = System.Windows.Visibility.Collapsed;
                                            Zona1Noticia.Visibility = System.Windows.Visibility.Collapsed;
                                        }));
                                        break;
                                    #endregion

                                    #region EXIBIÇÃO DE IMAGEM
                                    case MidiaType.Imagem:
                                        ExibindoMidiaGradeZona1 = true;
                                        ZonaImagem.Dispatcher.Invoke(new Action(delegate
                                        {
                                            BitmapImage imagemIm = new BitmapImage();
                                            imagemIm.BeginInit();
                                            // OnLoad makes EndInit read the whole file. The stream
                                            // can then close at the end of the using block without
                                            // losing the image, and the file is not left open.
                                            imagemIm.CacheOption = BitmapCacheOption.OnLoad;
                                            using (System.IO.FileStream fs = new System.IO.FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                            {
                                                imagemIm.StreamSource = fs;
                                                imagemIm.EndInit();
                                            }

                                            // The fill mode text is parsed with case counting, so
                                            // it must match a Stretch name exactly. A null or
                                            // unknown value throws, the error reaches this
                                            // method's catch block, and the display sleep is
                                            // skipped.
                                            ZonaImagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                            ZonaImagem.Source = imagemIm;

                                            ZonaVideo.Visibility = System.Windows.Visibility.Collapsed;
                                            Zona1Noticia.Visibility = System.Windows.Visibility.Collapsed;
                                            ZonaImagem.Visibility = System.Windows.Visibility.Visible;
                                        }));
                                        break;
                                    #endregion

                                    // Other media types keep the zone claimed and still sleep for
                                    // the configured time, so the content shown before stays on
                                    // screen.
                                    default:
                                        break;
                                }

                                // The busy flag stays set for the whole display time, so the other
                                // zone 1 feeder waits this long.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    #endregion

                    #region EXIBIÇÃO DE NOTICIA
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // A news item claims the zone before its lookup. If no news row has this
                        // id, the finally block frees the zone at once, without any sleep.
                        lock (zona1Lock)
                        {
                            WaitToDisplayNextMid();
                            ocupouZona1 = true;
                            ExibindoMidiaGradeZona1 = true;
                        }

                        var noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        if (noticia != null)
                        {
                            // Called from this worker thread. The method sends its own UI work to
                            // the dispatcher and may start an RSS reader thread.
                            SetarConfiguracaoGradeNoticiaZONA1(noticia);

                            // Only the news panel is made visible. The video and image panels are
                            // hidden, so only one zone 1 panel shows.
                            Zona1Noticia.Dispatcher.Invoke(new Action(delegate
                            {
                                Zona1Noticia.Visibility = System.Windows.Visibility.Visible;
                                ZonaVideo.Visibility = System.Windows.Visibility.Collapsed;
                                ZonaImagem.Visibility = System.Windows.Visibility.Collapsed;
                            }));

                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                // An abort that lands during a sleep still reaches the finally block below, so the
                // busy flag is always released.
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
            finally
            {
                // The busy flag is cleared, even on abort, when this call claimed it, so the other
                // zone 1 caller is not left waiting.
                if (ocupouZona1)
                    ExibindoMidiaGradeZona1 = false;
                // Only calls from the department media thread pay this 500 ms join. Schedule items
                // pass true and move straight on to their next repeat wait.
                if (!midiaFromGrade)
                {
                    if (thgenero_midia != null)
                        thgenero_midia.Join(500);
                }
            }
        }

        /// <summary>
        /// Thread para exibição de midias de grade para zona 1
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            // Starts the endless zone 1 schedule loop. When the layout's zone 1 string lists all
            // four codes, it also starts a second thread that switches the zone between the price
            // table and the media.
            try
            {
                // Stops an earlier table switcher before a new one may be created below.
                if (thTabelaMidia != null)
                    thTabelaMidia.Abort();

                // The thread builds its item list once, at start. Changes made to the schedule
                // after this are not seen until the method runs again.
                grade_midia_zona1 = new Thread(new ThreadStart(() =>
                {
                    List<midia> midias = new List<midia>();
                    Action midias_cad_grade_midia = new Action((() =>
                    {
                        var gradeMidias = Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1);

                        foreach (var item in gradeMidias)
                        {
                            var midiaItem = new midia();

                            midiaItem = GetMidiaClass(item);
                            midias.Add(midiaItem);
                        }
                    }));

                    Action midias_cad_grade_noticia = new Action(() =>
                    {
                        var gradeNoticias = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1);

                        foreach (var item in gradeNoticias)
                        {
                            var midiaAddItem = new midia();

                            midiaAddItem = GetMidiaClass(item);
                            midias.Add(midiaAddItem);
                        }
                    });

                    // When zona1_prioridade_exibicao_midia is true, media items come before news
                    // items in every cycle. When it is false, news comes first.
                    if (Grade.zona1_prioridade_exibicao_midia)
                    {
                        midias_cad_grade_midia();
                        midias_cad_grade_noticia();
                    }
                    else
                    {
                        midias_cad_grade_noticia();
                        midias_cad_grade_midia();
                    }

                    bool zonasComTabela = false;

                    // With no zone 1 items, the thread ends at once and the table switcher is
                    // never started.
                    if (midias.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(Grade.cad_grade_modelo.zona1))
                        {
                            //verifica se contem V (EXIIR VIDEOs E IMAGENS); N (EXIBIR NOTÍCIAS);
                            var layZonas = Grade.cad_grade_modelo.zona1.Split(';');
                            var zonas = layZonas.ToList();
                            // The layout string is split on ';', and each code must be present
                            // exactly, with matching case. "V;N;I;T" enables the switcher, and
                            // "V;N" does not.
                            zonasComTabela = zonas.Contains("V") && zonas.Contains("N") && zonas.Contains("I") && zonas.Contains("T");
                        }

                        //verifica se contem zonas que possuem tabela de preço
                        if (zonasComTabela)
                        {
                            // Switches zone 1 between the price table and the media panel for as
                            // long as it runs. Only an abort ends it.
                            thTabelaMidia = new Thread(new ThreadStart((() =>
                            {
                                // Both times default to 30 seconds, and each is replaced when its
                                // schedule field is not empty.
                                TimeSpan tempoExibTabela = new TimeSpan(0, 0, 30);
                                TimeSpan tempoCadaExibTabela = new TimeSpan(0, 0, 30);
                                bool isFirstShow = true;

                                #region Atribui o tempo que deverah ser exibida a tabela de preço
                                if (!string.IsNullOrEmpty(Grade.tempo_exibicao_midia_tabela))
                                {
                                    string[] temp = Grade.tempo_exibicao_midia_tabela.Split(':');
                                    tempoExibTabela = new TimeSpan(ConvertValue.ToInt(temp[0]), ConvertValue.ToInt(temp[1]), ConvertValue.ToInt(temp[2]));
                                }
                                #endregion
                                #region Atribui o tempo que irah exibir a tabela de preço novamente
                                if (!string.IsNullOrEmpty(Grade.exibir_midia_tabela_cada))
                                {
                                    string[] temp = Grade.exibir_midia_tabela_cada.Split(':');
                                    tempoCadaExibTabela = new TimeSpan(ConvertValue.ToInt(temp[0]), ConvertValue.ToInt(temp[1]), ConvertValue.ToInt(temp[2]));
                                }
                                #endregion
                                //exibe na primeiro comeco da Zona a tabela de preço
                                while (true)
                                {
                                    ZonaTabela.Dispatcher.Invoke(new Action(delegate
                                        {
                                            ZonaTabela.Visibility = System.Windows.Visibility.Visible;
                                            ZonaMidia.Visibility = System.Windows.Visibility.Collapsed;
                                        }));

                                    if (isFirstShow)
                                    {
                                        // The first showing of the table lasts 2 seconds longer.
                                        // Joining the current thread works as a timed wait,
                                        // because the thread cannot end while it waits on itself.
                                        thTabelaMidia.Join(new TimeSpan(0, 0, 2));
                                        isFirstShow = false;
                                    }

                                    // The table stays visible for the exibir_midia_tabela_cada
                                    // span and the media panel for the tempo_exibicao_midia_tabela
                                    // span. With the defaults, the table shows for 32 s the first
                                    // time and 30 s after that, and each media period lasts 30 s.
                                    thTabelaMidia.Join(tempoCadaExibTabela);
                                    
                                    ZonaTabela.Dispatcher.Invoke(new Action(delegate
                                    {
                                        ZonaTabela.Visibility = Visibility.Collapsed;
                                        ZonaMidia.Visibility = System.Windows.Visibility.Visible;
                                    }));

                                    thTabelaMidia.Join(tempoExibTabela);
                                }
                            }
                            )));
                            thTabelaMidia.Priority = ThreadPriority.Lowest;
                            thTabelaMidia.Start();
                        }


                        // Cycles through the list forever. Only DisposeThreads, a new call that
                        // replaces the thread, or an exception that leaves the loop can stop it.
                        while (true)
                        {
                            foreach (var item in midias)
                            {
                                TimeSpan tempEstCad = new TimeSpan(0, 0, 0);
                                TimeSpan tempCadaExib = new TimeSpan(0, 0, 0);

                                // An empty time or interval leaves that value at zero. For
                                // example, tempo "00:00:10" with interval "00:01:00" waits one
                                // minute and then shows the item for 10 seconds.
                                if (!string.IsNullOrEmpty(item.tempo_exibicao))
                                {
                                    string[] temp = item.tempo_exibicao.Split(':');

                                    #region TEMPO ESTE EM CADA EXIBIÇÃO

                                    tempEstCad = new TimeSpan(ConvertValue.ToInt(temp[0]), ConvertValue.ToInt(temp[1]), ConvertValue.ToInt(temp[2]));
                                    #endregion
                                }
                                if (!string.IsNullOrEmpty(item.exibir_cada))
                                {
                                    string[] temp = item.exibir_cada.Split(':');
                                    #region EXIBIR A CADA

                                    tempCadaExib = new TimeSpan(ConvertValue.ToInt(temp[0]), ConvertValue.ToInt(temp[1]), ConvertValue.ToInt(temp[2]));
                                    #endregion
                                }

                                MidiaType mediaType = Global.GetMidiaType(item.nome_midia);

                                // Items with no time are skipped unless they are videos. This
                                // applies the same test ExibirMidiaEmZona1 uses, so no repeat wait
                                // is spent on them.
                                if (tempEstCad.TotalSeconds > 0 || mediaType == MidiaType.Video)
                                {
                                    // Waits the item's interval on this thread before each
                                    // showing. An interval of "00:00:00" shows the items one right
                                    // after another.
                                    grade_midia_zona1.Join(tempCadaExib);
                                    // True means the zone 1 player skips its 500 ms join on the
                                    // department media thread when it ends.
                                    ExibirMidiaEmZona1(true, item);
                                }
                            }
                        }
                    }
                }));
                grade_midia_zona1.Priority = ThreadPriority.Lowest;
                grade_midia_zona1.Start();
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
            finally
            {
                // Runs on the calling thread right after the thread starts, not when the schedule
                // loop ends.
                ExibindoMidiaGradeZona1 = false;
            }
        }

        #region Controle Zona 2

        /// <summary>
        /// processo para exibir midia na zona 2 do layout de grade MODELO 2
        /// </summary>
        /// <param name="midia"></param>
        private void ExibirMidiaEmZona2(midia midia)
        {
            // Only news items produce output here. Any other type is passed over without a wait.
            // Zone 2 has a single feeder, so no lock or busy flag is needed.
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    string[] tempExib = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempExib[0]), ConvertValue.ToInt(tempExib[1]), ConvertValue.ToInt(tempExib[2]));

                    MidiaType mediaType = Global.GetMidiaType(midia.nome_midia);

                    #region EXIBIÇÃO DE NOTICIA
                    if (midia.TipoMidia == TipoMidia.Noticia)
                    {

                        var noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        if (noticia != null)
                        {
                            SetarConfiguracaoGradeNoticiaZONA2(noticia);
                            // Holds this news for its display time. Its RSS text, if any, may
                            // arrive during this wait.
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
            finally
            {
            }
        }

        private void ExibirMidiaGradeZona2()
        {

            try
            {
                // Builds the zone 2 list once from the news rows with cod_zona 2, then shows them
                // in order forever, waiting each item's interval first.
                grade_midia_zona2 = new Thread(new ThreadStart(() =>
                {
                    List<midia> midias = new List<midia>();
                    Action midias_noticia = new Action((() =>
                    {
                        var gradeMidias = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 2);

                        foreach (var item in gradeMidias)
                        {
                            var midiaItem = new midia();

                            midiaItem = GetMidiaClass(item);
                            midias.Add(midiaItem);
                        }
                    }));

                    midias_noticia();

                    // With no zone 2 news, the thread ends at once and zone 2 keeps its empty text
                    // from Load.
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (var item in midias)
                            {
                                TimeSpan tempEstCad = new TimeSpan(0, 0, 0);
                                TimeSpan tempCadaExib = new TimeSpan(0, 0, 0);

                                if (!string.IsNullOrEmpty(item.tempo_exibicao))
                                {
                                    string[] temp = item.tempo_exibicao.Split(':');

                                    #region TEMPO ESTE EM CADA EXIBIÇÃO

                                    tempEstCad = new TimeSpan(ConvertValue.ToInt(temp[0]), ConvertValue.ToInt(temp[1]), ConvertValue.ToInt(temp[2]));
                                    #endregion
                                }
                                if (!string.IsNullOrEmpty(item.exibir_cada))
                                {
                                    string[] temp = item.exibir_cada.Split(':');
                                    #region EXIBIR A CADA

                                    tempCadaExib = new TimeSpan(ConvertValue.ToInt(temp[0]), ConvertValue.ToInt(temp[1]), ConvertValue.ToInt(temp[2]));
                                    #endregion
                                }

                                MidiaType mediaType = Global.GetMidiaType(item.nome_midia);

                                if (tempEstCad.TotalSeconds > 0 || mediaType == MidiaType.Video)
                                {
                                    // A timed wait of exibir_cada on the current thread, the same
                                    // pattern the zone 1 loop uses.
                                    grade_midia_zona2.Join(tempCadaExib);
                                    ExibirMidiaEmZona2(item);
                                }
                            }
                        }
                    }
                }));
                grade_midia_zona2.Priority = ThreadPriority.Lowest;
                grade_midia_zona2.Start();
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
            finally
            {
                ExibindoMidiaGradeZona1 = false;
            }
        }

        #endregion

        /// <summary>
        /// Pages a product list into the table. With a row limit of 12 and 30 products, the pages
        /// hold 12, 12 and 6 rows. At z = 12 the row count reaches the limit, so the method holds
        /// the page and then moves z back to 11, which makes the loop handle product 12 again as
        /// the first row of the next page. The last page is held once more after the loop.
        /// </summary>
        private void ExibirItensVisuais(List<tabela_cad_produto> listProdutos)
        {
            try
            {
                // Every level starts on an empty table, so rows from the previous genre, group or
                // subgroup never mix with the new ones.
                stkTabelaPreco.Dispatcher.Invoke(
                             new Action(delegate
                             {
                                 stkTabelaPreco.Children.Clear();
                             }), null);

                if (listProdutos.Count > 0)
                {
                    int qtdeAdicionadoEmlistaVisual = 0;

                    for (int z = 0; z < listProdutos.Count; z++)
                    {
                        // Set for every product processed, so zone 1 waits briefly while rows are
                        // being drawn.
                        sleepThreadZonaMidia = true;

                        if (qtdeAdicionadoEmlistaVisual < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                        {

                            stkTabelaPreco.Dispatcher.Invoke(
                            new Action(delegate
                            {
                                TabelaPrecoGridItemType type = TabelaPrecoGridItemType.ProdutoComum;


                                // Only the dates are compared, and both ends count. For example, a
                                // sale from day 10 to day 12 still shows as a promotion all day on
                                // day 12.
                                DateTime promoDe = new DateTime(listProdutos[z].preco_promo_de.Year, listProdutos[z].preco_promo_de.Month, listProdutos[z].preco_promo_de.Day);
                                DateTime promoAte = new DateTime(listProdutos[z].preco_promo_ate.Year, listProdutos[z].preco_promo_ate.Month, listProdutos[z].preco_promo_ate.Day);
                                DateTime dataSistem = DateTime.Now;
                                DateTime sistLimpo = new DateTime(dataSistem.Year, dataSistem.Month, dataSistem.Day);

                                if (promoDe <= sistLimpo && promoAte >= sistLimpo)
                                {
                                    type = TabelaPrecoGridItemType.ProdutoEmPromocao;
                                }

                                ucTabelaPrecoGridItem product = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, type, listProdutos[z]);

                                double heightClientTabela = 27.99;

                                // Row height depends on the number of lines per page: 12 to 16
                                // lines have fixed heights, and any other count uses 27.99.
                                switch (Grade.cad_tabela_preco.produto_layout_qtde_linha)
                                {
                                    case 12:
                                        heightClientTabela = 39.8;
                                        break;
                                    case 13:
                                        heightClientTabela = 36.72;
                                        break;
                                    case 14:
                                        heightClientTabela = 33.97;
                                        break;
                                    case 15:
                                        heightClientTabela = 31.75;
                                        break;
                                    case 16:
                                        heightClientTabela = 29.78;
                                        break;
                                    default:
                                        break;
                                }
                                product.StkItemHeight = heightClientTabela;

                                // The first page appends rows. Later pages replace each slot in
                                // place, so old rows stay visible until their new row arrives. For
                                // example, with a row limit of 12, row 3 of page 2 replaces row 3
                                // of page 1.
                                if (qtdeAdicionadoEmlistaVisual > stkTabelaPreco.Children.Count - 1)
                                    stkTabelaPreco.Children.Add(product);
                                else
                                {
                                    stkTabelaPreco.Children.RemoveAt(qtdeAdicionadoEmlistaVisual);
                                    stkTabelaPreco.Children.Insert(qtdeAdicionadoEmlistaVisual, product);
                                }
                            }), null);
                            // An 80 ms gap between rows makes them appear one by one.
                            Thread.Sleep(80);
                            qtdeAdicionadoEmlistaVisual++;

                        }
                        else
                        {

                            // Between pages, a full garbage collection is forced, and the method
                            // waits up to 3 s for it to finish.
                            GC.Collect();
                            GC.WaitForFullGCComplete(3000);
                            // Cleared while the full page holds, so zone 1 waits on the table end
                            // early.
                            sleepThreadZonaMidia = false;
                            z--;

                            // Pages hold for tempo_paginacao in "hh:mm:ss" form when paging time
                            // is turned on and set. Otherwise they hold for 15 seconds.
                            if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                            {
                                string[] tempExib = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                                TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempExib[0]), ConvertValue.ToInt(tempExib[1]), ConvertValue.ToInt(tempExib[2]));

                                Thread.Sleep(tp_tempo_exib);
                            }
                            else
                            {
                                Thread.Sleep(15000);
                            }

                            qtdeAdicionadoEmlistaVisual = 0;
                            // limpa a zona tabela de preco quando os itens restantes não completam uma página
                            var qtd = listProdutos.Count - (z + 1);
                            if (qtd < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                            {

                                stkTabelaPreco.Dispatcher.Invoke(
                                 new Action(delegate
                                 {
                                     stkTabelaPreco.Children.Clear();
                                 }), null);
                            }
                        }
                    } // END FOR

                    // The last, possibly partial, page gets the same hold before the walk moves on
                    // to the next level.
                    sleepThreadZonaMidia = false;
                    if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                    {
                        string[] tempExib = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                        TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempExib[0]), ConvertValue.ToInt(tempExib[1]), ConvertValue.ToInt(tempExib[2]));

                        Thread.Sleep(tp_tempo_exib);
                    }
                    else
                    {
                        Thread.Sleep(15000);
                    }
                }
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(e);
            }
            finally
            {
                // Also runs on abort, so zone 1 is never left waiting on a table that has stopped.
                sleepThreadZonaMidia = false;
            }
        }

        /// <summary>
        /// Applies the header style, then starts the work in order: header row, zone 2 loop, zone 1
        /// loop, price-table walk. An exception thrown at any step skips all the steps after it,
        /// including the threads that have not started yet.
        /// </summary>
        private void Load()
        {
            try
            {
                #region ZONA 2
                this.lblZona2Noticia.Text = string.Empty;
                #endregion

                #region CONFIGURAÇÃO DE CABEÇALHO

                // The alignment text is parsed without case counting, so "center" works. An
                // unknown value throws and stops Load before any thread starts.
                this.lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), Grade.cabecalho_layout_alinhamento_horizontal, true);
                this.lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), Grade.cabecalho_layout_alinhamento_vertical, true);

                // Hidden keeps the glass bar's layout space when the effect is turned off.
                this.imgBarraEfeitoVidro.Visibility = Grade.cabecalho_layout_usar_efeito_vidro ? Visibility.Visible : Visibility.Hidden;

                Color topBg = GetColor(Grade.cabecalho_bg_top_color);
                Color bottomBg = GetColor(Grade.cabecalho_bg_bottom_color);

                // The background gradient goes from the top color at 0 to the bottom color at
                // 0.87. It copies the start and end points of the brush set in XAML, so Fill must
                // hold a LinearGradientBrush there.
                LinearGradientBrush bgBrushDeg = new LinearGradientBrush();
                bgBrushDeg.GradientStops.Add(new GradientStop(topBg, 0));
                bgBrushDeg.GradientStops.Add(new GradientStop(bottomBg, 0.87));

                LinearGradientBrush FkBrusg = (LinearGradientBrush)recFundoBackground.Fill;
                bgBrushDeg.StartPoint = FkBrusg.StartPoint;
                bgBrushDeg.EndPoint = FkBrusg.EndPoint;

                recFundoBackground.Fill = bgBrushDeg;


                Color topFr = GetColor(Grade.cabecalho_texto_top_color);
                Color bottomFr = GetColor(Grade.cabecalho_texto_bottom_color);

                // The text gradient spans the whole height, from 0 to 1, and reuses the label's
                // XAML gradient direction in the same way.
                LinearGradientBrush fgBrushDeg = new LinearGradientBrush();
                fgBrushDeg.GradientStops.Add(new GradientStop(topFr, 0));
                fgBrushDeg.GradientStops.Add(new GradientStop(bottomFr, 1));

                LinearGradientBrush fkBrush2 = (LinearGradientBrush)lblDescricaoDepartamento.Foreground;
                fgBrushDeg.StartPoint = fkBrush2.StartPoint;
                fgBrushDeg.EndPoint = fkBrush2.EndPoint;
                this.lblDescricaoDepartamento.Foreground = fgBrushDeg;




                this.lblDescricaoDepartamento.FontFamily = new FontFamily(Grade.cabecalho_texto_fonte_familia);
                this.lblDescricaoDepartamento.FontSize = Grade.cabecalho_texto_fonte_tamanho;
                this.lblDescricaoDepartamento.FontWeight = Grade.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                this.lblDescricaoDepartamento.FontStyle = Grade.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                #endregion

                #region ADD CABEÇALHOS

                AdicionarCabecalhoTabelaPreco();
                #endregion
                #region EXIBIR MIDIA DE GRADE NA ZONA MIDIA 2

                // Zone 2 starts before zone 1. Each start returns at once, because the loops run
                // on their own threads.
                ExibirMidiaGradeZona2();
                #endregion

                #region EXIBIR MIDIA ZONA 1

                ExibirMidiaGradeZona1();
                #endregion

                #region ADICIONAR ITENS VISUAIS NA TABELA DE PREÇO

                // The table walk starts last, on its own thread. The header row is rebuilt once
                // more inside this call.
                AdicionarItemsTabelaPreco();
                #endregion
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
        }

        /// <summary>
        /// Retorna a cor pelo código RGB
        /// </summary>
        /// <param name="rgb">Texto RGB no padrão '0;127;244'</param>
        /// <returns></returns>
        private Color GetColor(string rgb)
        {
            // Gray is returned when the text is empty or null, has fewer than three parts, or
            // holds a part that does not fit in a byte, such as 300. In those cases Convert.ToByte
            // or the indexing throws, and the catch keeps the default. For example, "0;127;244"
            // gives R 0, G 127, B 244.
            Color cor = Colors.Gray;

            try
            {
                string[] backG = new string[0];

                if (!string.IsNullOrEmpty(rgb))
                {
                    backG = rgb.Split(';');
                    cor = Color.FromRgb(Convert.ToByte(ConvertValue.ToInt(backG[0])), Convert.ToByte(ConvertValue.ToInt(backG[1])), Convert.ToByte(ConvertValue.ToInt(backG[2])));
                }
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }

            return cor;
        }

        #region SETAR CONFIGURAÇÃO GRADE NOTICIA

        /// <summary>
        /// Styles and fills the zone 1 news panel from a news row. Plain news uses its description
        /// text. RSS news starts a reader thread that writes the feed's first item later. The style
        /// block always clears the text first and writes content last, which is empty when the feed
        /// is still loading at that moment.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZONA1(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;

                if (noticia.usa_rss)
                {
                    Thread carregaRss = new Thread(new ThreadStart(() =>
                    {
                        // Only the first feed item is used. The text has the form "host - title",
                        // a new line, then the description, and the host part is left out when the
                        // item has no link.
                        var m = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (m != null)
                        {
                            string site = string.Empty;

                            if (m.Link != null)
                            {
                                if (m.Link.Host != null)
                                {
                                    site = ConvertValue.ToString(m.Link.Host) + " - ";
                                }
                            }
                            content = site + m.Title + Environment.NewLine + m.Description;

                            
                        }
                        else
                        {
                            // When the feed returns no items, this fixed error text is shown, not
                            // an empty panel.
                            content = "ERRO DE LEITURA RSS";
                        }

                        lblZona1Noticia.Dispatcher.Invoke(
                                     new Action(delegate
                                     {
                                         lblZona1Noticia.Text = content;
                                     }), null);

                    }));
                    // Highest priority lets the feed text appear while the low-priority display
                    // loops are sleeping.
                    carregaRss.Priority = ThreadPriority.Highest;
                    carregaRss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                Zona1Noticia.Dispatcher.Invoke(
                     new Action(delegate
                     {
                         this.lblZona1Noticia.Text = string.Empty;
                         // Both alignments are parsed without case counting. An unknown value
                         // throws inside the invoke, the error reaches the catch below, and the
                         // rest of the styling is skipped.
                         this.lblZona1Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                         this.lblZona1Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                         Color topBg = GetColor(noticia.bg_top_color);
                         Color bottomBg = GetColor(noticia.bg_bottom_color);

                         LinearGradientBrush bgBrushDeg = new LinearGradientBrush();
                         bgBrushDeg.GradientStops.Add(new GradientStop(topBg, 0));
                         bgBrushDeg.GradientStops.Add(new GradientStop(bottomBg, 0.87));

                         // The background brush keeps the gradient direction of the XAML fill in
                         // the news rectangle.
                         LinearGradientBrush FkBrusg = (LinearGradientBrush)recZona1FundoBackgroundNoticia.Fill;
                         bgBrushDeg.StartPoint = FkBrusg.StartPoint;
                         bgBrushDeg.EndPoint = FkBrusg.EndPoint;

                         recZona1FundoBackgroundNoticia.Fill = bgBrushDeg;


                         Color topFr = GetColor(noticia.texto_top_color);
                         Color bottomFr = GetColor(noticia.texto_bottom_color);

                         LinearGradientBrush fgBrushDeg = new LinearGradientBrush();
                         fgBrushDeg.GradientStops.Add(new GradientStop(topFr, 0));
                         fgBrushDeg.GradientStops.Add(new GradientStop(bottomFr, 1));

                         // Both branches set the same gradient, using the background rectangle's
                         // direction. In the second branch the cast needs the current foreground
                         // to be a LinearGradientBrush, and any other brush type throws into the
                         // outer catch.
                         if (lblZona1Noticia.Foreground is SolidColorBrush)
                         {
                             SolidColorBrush ssc = (SolidColorBrush)this.lblZona1Noticia.Foreground;
                             LinearGradientBrush fkBrush2 = FkBrusg;
                             fgBrushDeg.StartPoint = fkBrush2.StartPoint;
                             fgBrushDeg.EndPoint = fkBrush2.EndPoint;
                             this.lblZona1Noticia.Foreground = fgBrushDeg;
                         }
                         else
                         {
                             LinearGradientBrush ssc = (LinearGradientBrush)this.lblZona1Noticia.Foreground;
                             LinearGradientBrush fkBrush2 = FkBrusg;
                             fgBrushDeg.StartPoint = fkBrush2.StartPoint;
                             fgBrushDeg.EndPoint = fkBrush2.EndPoint;
                             this.lblZona1Noticia.Foreground = fgBrushDeg;
                         }


                         this.lblZona1Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                         this.lblZona1Noticia.FontSize = noticia.texto_fonte_tamanho;
                         this.lblZona1Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                         this.lblZona1Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                         // Plain news text is final here. For RSS news, this writes whatever the
                         // reader thread has stored in content so far.
                         this.lblZona1Noticia.Text = content;
                     }), null);
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
        }

        /// <summary>
        /// Works like the zone 1 styling, but uses the zone 2 label and rectangle. It is called
        /// only from ExibirMidiaEmZona2, on the zone 2 thread.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZONA2(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;
                if (noticia.usa_rss)
                {
                    Thread carregaRss = new Thread(new ThreadStart(() =>
                    {
                        // Takes only the first feed item and builds the same "host - title", new
                        // line, description text as zone 1.
                        var m = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();

                        if (m != null)
                        {
                            string site = string.Empty;
                            if (m.Link != null)
                            {
                                if (m.Link.Host != null)
                                {
                                    site = ConvertValue.ToString(m.Link.Host) + " - ";
                                }
                            }
                            content = site + m.Title + Environment.NewLine + m.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }

                        lblZona2Noticia.Dispatcher.Invoke(
                                     new Action(delegate
                                     {
                                         lblZona2Noticia.Text = content;
                                     }), null);
                    }));
                    // Started at highest priority, so the feed text can arrive during the news
                    // display wait.
                    carregaRss.Priority = ThreadPriority.Highest;
                    carregaRss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                Zona2Noticia.Dispatcher.Invoke(
                                     new Action(delegate
                                     {
                                         // The label is cleared first. A late RSS result can then
                                         // replace the text set at the end of this block.
                                         this.lblZona2Noticia.Text = string.Empty;
                                         this.lblZona2Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                                         this.lblZona2Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                                         Color topBg = GetColor(noticia.bg_top_color);
                                         Color bottomBg = GetColor(noticia.bg_bottom_color);

                                         LinearGradientBrush bgBrushDeg = new LinearGradientBrush();
                                         bgBrushDeg.GradientStops.Add(new GradientStop(topBg, 0));
                                         bgBrushDeg.GradientStops.Add(new GradientStop(bottomBg, 0.87));

                                         LinearGradientBrush FkBrusg = (LinearGradientBrush)recZona2FundoBackgroundNoticia.Fill;
                                         bgBrushDeg.StartPoint = FkBrusg.StartPoint;
                                         bgBrushDeg.EndPoint = FkBrusg.EndPoint;

                                         recZona2FundoBackgroundNoticia.Fill = bgBrushDeg;


                                         Color topFr = GetColor(noticia.texto_top_color);
                                         Color bottomFr = GetColor(noticia.texto_bottom_color);

                                         LinearGradientBrush fgBrushDeg = new LinearGradientBrush();
                                         fgBrushDeg.GradientStops.Add(new GradientStop(topFr, 0));
                                         fgBrushDeg.GradientStops.Add(new GradientStop(bottomFr, 1));

                                         if (lblZona2Noticia.Foreground is SolidColorBrush)
                                         {
                                             SolidColorBrush ssc = (SolidColorBrush)this.lblZona2Noticia.Foreground;
                                             LinearGradientBrush fkBrush2 = FkBrusg;
                                             fgBrushDeg.StartPoint = fkBrush2.StartPoint;
                                             fgBrushDeg.EndPoint = fkBrush2.EndPoint;
                                             this.lblZona2Noticia.Foreground = fgBrushDeg;
                                         }
                                         else
                                         {
                                             LinearGradientBrush ssc = (LinearGradientBrush)this.lblZona2Noticia.Foreground;
                                             LinearGradientBrush fkBrush2 = FkBrusg;
                                             fgBrushDeg.StartPoint = fkBrush2.StartPoint;
                                             fgBrushDeg.EndPoint = fkBrush2.EndPoint;
                                             this.lblZona2Noticia.Foreground = fgBrushDeg;
                                         }


                                         this.lblZona2Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                                         this.lblZona2Noticia.FontSize = noticia.texto_fonte_tamanho;
                                         this.lblZona2Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                                         this.lblZona2Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                                         this.lblZona2Noticia.Text = content;
                                     }), null);
            }
            catch (Exception e)
            {
                if (e.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(e);
                }
            }
        }

        #endregion

        /// <summary>
        /// aborta as todas instâncias de threads criadas seguindo essa instância de programação gráde criada
        /// </summary>
        public void DisposeThreads()
        {
            // Aborts the five tracked threads in a fixed order. Because they share one empty
            // catch, an error on one abort skips the aborts after it. RSS reader threads are not
            // held in fields, so they are not aborted here.
            try
            {
                if (thExibeItens != null)
                    thExibeItens.Abort();

                if (thgenero_midia != null)
                    thgenero_midia.Abort();

                if (grade_midia_zona1 != null)
                    grade_midia_zona1.Abort();

                if (grade_midia_zona2 != null)
                    grade_midia_zona2.Abort();

                if (thTabelaMidia != null)
                    thTabelaMidia.Abort();

            }
            catch
            {

            }
        }

        #region METHODS EVENTS

        private void ucMODELO3_Loaded(object sender, RoutedEventArgs e)
        {

            // All display threads begin here, once the control is loaded and its named elements
            // exist.
            Load();
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Threads are aborted before the window closes. The display loops run forever, and
                // new threads are foreground threads by default, so they would keep the process
                // alive after the window is gone.
                if (e.Key == Key.Escape)
                {
                    DisposeThreads();
                    Owner.Close();
                }
            }
            catch (Exception er)
            {

                if (er.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(er);
                }
            }
            finally
            {

            }
        }

        #endregion
    }
}
