/*
 * Shows a signage layout: a price table paged department by department under a header label, and
 * zones 1, 2 and 4 cycling scheduled videos, images and news on background threads. On Loaded,
 * Load styles the header from Grade, starts the zone threads and then the price-table thread. That
 * thread walks genres, groups and subgroups and, per group, starts another thread that plays the
 * group's and genre's media in zone 1. That media thread and the zone 1 schedule take turns
 * through ExibindoMidiaGradeZona1, donoZona1 and lockZona1. While price rows are drawn,
 * sleepThreadZonaMidia briefly holds back zone 1 and 2 media, and Escape aborts the stored threads
 * and closes Owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Draberix.Database;
using Draberix.Solus.MidiaIndoor.Visual.Dialog;
using Draberix.Class;

namespace Draberix.Solus.MidiaIndoor
{
    public partial class ucMODELO6 : UserControl
    {
        #region Propriedades

        /// <summary>
        /// Set to true by the price-table thread only after its walk over the departments returns
        /// without an exception; nothing in this class resets it to false.
        /// </summary>
        public Boolean EndShow { get; set; }
        /// <summary>
        /// Window that UserControl_KeyDown closes when Escape is pressed, after the threads are
        /// aborted.
        /// </summary>
        public Window Owner { get; set; }
        private Database.DatabaseConnection db;
        /// <summary>
        /// Configuration every method reads from: header style, zone schedules, news, departments
        /// and products. ListaDepartamentoConfigurado writes department overrides into its genre,
        /// group and subgroup objects, so those changes stay for later passes.
        /// </summary>
        public cad_grade Grade { get; set; }

        /// <summary>
        /// Thread running the price-table pass; AdicionarItemsTabelaPreco aborts the previous one
        /// before storing a new one here.
        /// </summary>
        public System.Threading.Thread thExibeItens { get; set; }
        /// <summary>
        /// Thread playing department media in zone 1, created by ExibeImagem. Other methods check
        /// its ThreadState and call timed Join on it as their way of pausing, so a null or finished
        /// thread makes those pauses return at once.
        /// </summary>
        public System.Threading.Thread thgenero_midia { get; set; }
        /// <summary>
        /// Zone schedule threads; each loops over its playlist until aborted by DisposeThreads.
        /// </summary>
        public System.Threading.Thread grade_midia_zona1 { get; set; }
        public System.Threading.Thread grade_midia_zona2 { get; set; }
        public System.Threading.Thread grade_midia_zona4 { get; set; }

        /// <summary>
        /// True while ExibirItensVisuais is adding rows to the current page and false during the
        /// page wait. SleepThreadZonaMidia polls it, so zone 1 and 2 media that is about to start
        /// waits briefly while rows are being drawn.
        /// </summary>
        Boolean sleepThreadZonaMidia = false;

        /// <summary>
        /// Divided by 175 in SleepThreadZonaMidia, giving at most 700 / 175 = 4 waiting rounds.
        /// </summary>
        int waitSleepProcessForMidia = 700;

        /// <summary>
        /// Zone 1 busy flag. WaitToDisplayNextMid tests and sets it together with donoZona1 under
        /// lockZona1, and ExibirMidiaEmZona1 clears it in its finally only when the current thread
        /// is the recorded owner.
        /// </summary>
        Boolean ExibindoMidiaGradeZona1 = false;

        /// <summary>
        /// Guards ExibindoMidiaGradeZona1 and donoZona1 so that the check and the claim happen as
        /// one step.
        /// </summary>
        private readonly object lockZona1 = new object();
        /// <summary>
        /// Thread that currently holds zone 1. A call that was aborted while still waiting never
        /// became the owner, so its finally leaves another thread's claim untouched.
        /// </summary>
        private System.Threading.Thread donoZona1;

        #endregion

        #region Inicializar

        /// <summary>
        /// Only stores the owner window and grade. No thread starts until Loaded fires and calls
        /// Load, so the named elements from InitializeComponent already exist when the work begins.
        /// </summary>
        public ucMODELO6(Window owner, cad_grade grade, Database.DatabaseConnection database)
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(ucMODELO6_Loaded);

            this.Owner = owner;
            this.Grade = grade;
        }

        #endregion

        #region Gets

        /// <summary>
        /// Turns a genre media row into a playable item. Zone and news id are -1 and the repeat
        /// interval is zero, because ExibeImagem plays these items once in order and never reads
        /// the schedule fields. TipoMidia.VideoImagem sends it down the file branch of
        /// ExibirMidiaEmZona1.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia t = new midia();
            t.cod_zona = -1;
            t.exibir_cada = "00:00:00";
            t.id_cad_grade = Grade.id_cad_grade;
            t.id_cad_noticia = -1;
            t.nome_midia = m.nome_midia;
            t.tempo_exibicao = m.tempo_exibicao;
            t.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            t.TipoMidia = TipoMidia.VideoImagem;
            return t;
        }
        /// <summary>
        /// Same mapping as the genre overload, for a group media row; the two produce items with
        /// identical field values apart from what the rows supply.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia t = new midia();
            t.cod_zona = -1;
            t.exibir_cada = "00:00:00";
            t.id_cad_grade = Grade.id_cad_grade;
            t.id_cad_noticia = -1;
            t.nome_midia = m.nome_midia;
            t.tempo_exibicao = m.tempo_exibicao;
            t.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            t.TipoMidia = TipoMidia.VideoImagem;
            return t;
        }
        /// <summary>
        /// Maps a zone schedule media row, keeping its zone and exibir_cada. The
        /// ExibirMidiaGradeZona threads read exibir_cada as the pause before each play, so copying
        /// it here is what spaces the items out.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia t = new midia();
            t.cod_zona = m.cod_zona;
            t.exibir_cada = m.exibir_cada;
            t.id_cad_grade = m.id_cad_grade;
            t.id_cad_noticia = -1;
            t.nome_midia = m.nome_midia;
            t.tempo_exibicao = m.tempo_exibicao;
            t.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            t.TipoMidia = TipoMidia.VideoImagem;
            return t;
        }
        /// <summary>
        /// Maps a scheduled news row. No file is involved, so nome_midia and the fill mode are
        /// null, and TipoMidia.Noticia routes the item to the news branch. That branch looks up the
        /// text by id_cad_noticia in Grade.cad_noticia.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia t = new midia();
            t.cod_zona = m.cod_zona;
            t.exibir_cada = m.exibir_cada;
            t.id_cad_grade = m.id_cad_grade;
            t.id_cad_noticia = m.id_cad_noticia;
            t.nome_midia = null;
            t.tempo_exibicao = m.tempo_exibicao;
            t.tipo_preenchimento_midia = null;
            t.TipoMidia = TipoMidia.Noticia;
            return t;
        }
        #endregion

        #region Adicionar

        /// <summary>
        /// Rebuilds the single header row of the price table from Grade.cad_tabela_preco. Load
        /// calls it directly and again through AdicionarItemsTabelaPreco, so Clear before Add keeps
        /// one header row rather than two.
        /// </summary>
        public void AdicionarCabecalhoTabelaPreco()
        {
            try
            {
                // Serialises with any other code that locks on this control instance; no other
                // method in this class takes this lock.
                lock (this)
                {
                    // A header item has no product, so the third argument is null; the Cabecalho
                    // type tells the item to render as a header.
                    ucTabelaPrecoGridItem gridItemCabecalho = new ucTabelaPrecoGridItem(this.Grade.cad_tabela_preco, TabelaPrecoGridItemType.Cabecalho,null);

                    this.stkTabelaPrecoCabecalho.Children.Clear();
                    this.stkTabelaPrecoCabecalho.Children.Add(gridItemCabecalho);
                }
            }
            catch (Exception ex)
            {
                // Thread aborts are how this class stops its work, so they are not logged; any
                // other failure is saved through Global.logEv.
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Starts a new price-table pass. It clears the rows, redraws the header and stops the
        /// previous pass and its media thread. It then runs the department walk on a
        /// below-normal-priority thread, so the UI thread returns at once while the walk blocks on
        /// page waits.
        /// </summary>
        public void AdicionarItemsTabelaPreco()
        {
            try
            {
                // Runs on the caller's thread with no Dispatcher.Invoke, so it must be called on
                // the UI thread, as Load does.
                this.stkTabelaPreco.Children.Clear();

                AdicionarCabecalhoTabelaPreco();

                try
                {
                    // The media thread is stopped and nulled first, so ExibeImagem in the new pass
                    // sees no previous media thread.
                    if (this.thgenero_midia != null)
                    {
                        this.thgenero_midia.Abort();
                        this.thgenero_midia = null;
                    }

                    // Stops the previous price-table thread. The surrounding empty catch swallows
                    // any error from these aborts so the new pass still starts.
                    if (this.thExibeItens != null) this.thExibeItens.Abort();
                }
                catch { }

                this.thExibeItens = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                  {
                      try
                      {

                          // Without department configuration the walk is skipped entirely, and the
                          // thread goes straight to setting EndShow.
                          if (Grade.cad_tabela_preco_departamento != null && Grade.cad_tabela_preco_departamento.Count > 0)
                          {
                              // Applies the department overrides before any inativo flag is read
                              // below, so configured inactive departments are skipped in this same
                              // pass.
                              ListaDepartamentoConfigurado();

                              // Works on a copy, so the RemoveAll calls below never shrink
                              // Grade.tabela_cad_produtos and the next pass starts from the full
                              // list. Products whose genre, group or subgroup is inactive or not
                              // listed are never matched and stay unused in the copy.
                              List<tabela_cad_produto> produtos = new List<tabela_cad_produto>(Grade.tabela_cad_produtos);

                              // Genres are visited in list order; for each active genre the order
                              // is its own products, then each active group's products, then that
                              // group's active subgroups.
                              for (int x = 0; x < Grade.generos.Count; x++)
                              {
                                  tabela_cad_genero genero = Grade.generos[x];

                                  if (!genero.inativo)
                                  {
                                      List<tabela_cad_produto> listProdutos, listProdutosGrupo, listProdutosSubGrupo;

                                      // Genre-level products are those with group 0 and subgroup
                                      // 0. For example, with cod_genero 5 the filter keeps (5, 0,
                                      // 0) and skips (5, 2, 0).
                                      listProdutos = produtos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                                      // Removing what was just matched means no later filter in
                                      // this pass can pick the same product again, and later
                                      // searches scan a shorter list.
                                      produtos.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);

                                      if (listProdutos.Count > 0)
                                      {
                                          // Invoke is synchronous, so the label shows the genre
                                          // name before the first row of its products is drawn.
                                          this.lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                          {
                                              this.lblDescricaoDepartamento.Content = genero.descricao;
                                          }));

                                          // Blocks this thread for the page waits of these
                                          // products, which keeps departments strictly one after
                                          // another. No media thread is started for genre-level
                                          // products.
                                          ExibirItensVisuais(listProdutos);
                                      }

                                      // Includes inactive groups; they are filtered inside the
                                      // loop so that their subgroups are skipped too.
                                      List<tabela_cad_grupo> listGrupos = Grade.grupos.FindAll(grp => grp.cod_genero == genero.cod_genero);

                                      if (listGrupos.Count > 0)
                                      {
                                          for (int y = 0; y < listGrupos.Count; y++)
                                          {
                                              tabela_cad_grupo grupo = listGrupos[y];

                                              if (!grupo.inativo)
                                              {
                                                  // Products directly under this group have subgroup
                                                  // 0, for example (5, 2, 0) for group 2 of genre 5.
                                                  listProdutosGrupo = produtos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);
                                                  produtos.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);

                                                  if (listProdutosGrupo.Count > 0)
                                                  {
                                                      this.lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                                      {
                                                          this.lblDescricaoDepartamento.Content = grupo.descricao;
                                                      }));

                                                      // Starts zone 1 media for this group and its genre
                                                      // so it plays while the group's rows are paged. It
                                                      // is called before ExibirItensVisuais because that
                                                      // call blocks until every page has been shown.
                                                      ExibeImagem(grupo, genero);

                                                      ExibirItensVisuais(listProdutosGrupo);
                                                  }

                                                  // Subgroups are matched on both genre and group
                                                  // codes, since a subgroup code alone does not
                                                  // identify the parent here.
                                                  List<tabela_cad_subgrupo> listSubgrupo = Grade.subgrupos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo);

                                                  if (listSubgrupo.Count > 0)
                                                  {
                                                      for (int z = 0; z < listSubgrupo.Count; z++)
                                                      {
                                                          tabela_cad_subgrupo subgrupo = listSubgrupo[z];

                                                          if (!subgrupo.inativo)
                                                          {
                                                              // Products of this subgroup match all three codes,
                                                              // for example (5, 2, 7).
                                                              listProdutosSubGrupo = produtos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);
                                                              produtos.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);

                                                              if (listProdutosSubGrupo.Count > 0)
                                                              {
                                                                  this.lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                                                  {
                                                                      this.lblDescricaoDepartamento.Content = subgrupo.descricao;
                                                                  }));

                                                                  // Passes the group and genre again, not the
                                                                  // subgroup, so each non-empty subgroup aborts the
                                                                  // running media thread and restarts the group's
                                                                  // media from its first item.
                                                                  ExibeImagem(grupo, genero);

                                                                  ExibirItensVisuais(listProdutosSubGrupo);
                                                              }
                                                              else { continue; }
                                                          }
                                                      }
                                                  }

                                                  // Once a group and its subgroups are done, its media
                                                  // thread is aborted so group media does not carry
                                                  // over into the next group or genre.
                                                  if (this.thgenero_midia != null)
                                                  {
                                                      if (this.thgenero_midia.IsAlive)
                                                      { this.thgenero_midia.Abort(); }
                                                  }
                                              }
                                          }
                                      }
                                  }
                              }
                          }

                          // Reached only when the walk finishes; an exception thrown inside the
                          // walk goes to the empty catch below and leaves EndShow as it was.
                          EndShow = true;
                      }
                      catch (Exception) { }
                      finally
                      {

                      }
                  }));

                // Below-normal priority keeps the UI thread and the other threads favoured over
                // this mostly sleeping loop.
                this.thExibeItens.Priority = System.Threading.ThreadPriority.BelowNormal;
                this.thExibeItens.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Starts a new thread that plays the media of the group and then of the department in zone
        /// 1, once through. If the previous one is still alive it is aborted, whether running or
        /// sleeping.
        /// </summary>
        private void ExibeImagem(tabela_cad_grupo grupo, tabela_cad_genero genero)
        {
            // A previous thread that is still alive is stopped, also when it is sleeping through an
            // item, so it never keeps going next to the new one.
            if (this.thgenero_midia != null && this.thgenero_midia.IsAlive)
            {
                this.thgenero_midia.Interrupt();
                this.thgenero_midia.Abort();
            }

            // The lambda captures grupo and genero, so the thread plays exactly the media of the
            // department that started it. Each ExibirMidiaEmZona1 call waits for zone 1 to be free
            // and then holds it for the item's time, so the whole list takes the sum of those
            // times plus any waits.
            this.thgenero_midia = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                // An id with no rows gives an empty list and no media from this part; the genre
                // list below still plays.
                List<cad_grupo_midia> gruposMidia = this.Grade.grupo_midias.FindAll(m => m.id_cad_grupo == grupo.id_cad_grupo);

                foreach (cad_grupo_midia m in gruposMidia)
                {
                    midia midia = GetMidiaClass(m);

                    // Passing false makes ExibirMidiaEmZona1 end with its short timed wait on the
                    // media thread, which the schedule thread skips.
                    ExibirMidiaEmZona1(false, midia);
                }

                List<cad_genero_midia> generoMidia = this.Grade.genero_midias.FindAll(m => m.id_cad_genero == genero.id_cad_genero);

                foreach (cad_genero_midia m in generoMidia)
                {
                    midia midia = GetMidiaClass(m);

                    ExibirMidiaEmZona1(false, midia);
                }
            }));

            // Lowest priority, like the zone schedule threads, so media playback competes least
            // with the price-table pass.
            this.thgenero_midia.Priority = System.Threading.ThreadPriority.Lowest;
            this.thgenero_midia.Start();
        }

        /// <summary>
        /// Copies display time, the fixed-time flag and inativo from each department row onto the
        /// matching genre, group or subgroup in Grade. The level is chosen by which codes are
        /// non-zero: (5, 0, 0) targets genre 5, (5, 2, 0) group 2 of genre 5, and (5, 2, 7)
        /// subgroup 7. Rows with genre 0, or with group 0 but a subgroup set, match no branch, and
        /// rows with no matching object are ignored.
        /// </summary>
        private void ListaDepartamentoConfigurado()
        {
            int codgen = 0;
            int codgrp = 0;
            int codsgrp = 0;
            String tmp_exib = String.Empty;
            Boolean tmp_exib_fixo = false;
            Boolean inativo = false;

            // Rows are applied in list order, so when two rows target the same object the later
            // row's values win.
            for (int x = 0; x < Grade.cad_tabela_preco_departamento.Count; x++)
            {
                codgen = Grade.cad_tabela_preco_departamento[x].cod_genero;
                codgrp = Grade.cad_tabela_preco_departamento[x].cod_grupo;
                codsgrp = Grade.cad_tabela_preco_departamento[x].cod_subgrupo;
                tmp_exib = Grade.cad_tabela_preco_departamento[x].tempo_exibicao;
                tmp_exib_fixo = Grade.cad_tabela_preco_departamento[x].tempo_exibicao_fixo;
                inativo = Grade.cad_tabela_preco_departamento[x].inativo;

                if (codgen != 0 && codgrp == 0 && codsgrp == 0)
                {
                    tabela_cad_genero genero = Grade.generos.FirstOrDefault(g => g.cod_genero == codgen);

                    if (genero != null)
                    {
                        genero.tempo_exibicao = tmp_exib;
                        genero.inativo = inativo;
                        genero.tempo_exibicao_fixo = tmp_exib_fixo;

                        int idx = Grade.generos.IndexOf(genero);
                        Grade.generos[idx] = genero;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp == 0)
                {
                    tabela_cad_grupo grupo = Grade.grupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp);

                    if (grupo != null)
                    {
                        grupo.tempo_exibicao = tmp_exib;
                        grupo.inativo = inativo;
                        grupo.tempo_exibicao_fixo = tmp_exib_fixo;

                        int idx = Grade.grupos.IndexOf(grupo);
                        Grade.grupos[idx] = grupo;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp != 0)
                {
                    tabela_cad_subgrupo subgrupo = Grade.subgrupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp && g.cod_subgrupo == codsgrp);

                    if (subgrupo != null)
                    {
                        subgrupo.tempo_exibicao = tmp_exib;
                        subgrupo.inativo = inativo;
                        subgrupo.tempo_exibicao_fixo = tmp_exib_fixo;

                        int idx = Grade.subgrupos.IndexOf(subgrupo);
                        Grade.subgrupos[idx] = subgrupo;
                    }
                }
            }
        }

        /// <summary>
        /// Loops until the current thread claims zone 1. Inside lockZona1 it checks the busy flag
        /// and, if the zone is free, sets the flag and records itself as owner in one step. After
        /// claiming, it defers to SleepThreadZonaMidia so playback does not start while price rows
        /// are being drawn.
        /// </summary>
        private void WaitToDisplayNextMid()
        {
            while (true)
            {
                lock (this.lockZona1)
                {
                    if (!this.ExibindoMidiaGradeZona1)
                    {
                        this.ExibindoMidiaGradeZona1 = true;
                        this.donoZona1 = System.Threading.Thread.CurrentThread;
                        break;
                    }
                }

                // While the zone is busy, waits up to 325 ms on the department media thread if it
                // is Running or sleeping; if that thread is null or in any other state, the loop
                // retries at once.
                if (this.thgenero_midia != null)
                    if (this.thgenero_midia.ThreadState == System.Threading.ThreadState.Running || this.thgenero_midia.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        this.thgenero_midia.Join(325);
            }

            SleepThreadZonaMidia();
        }

        /// <summary>
        /// Delays media while price rows are being added. It runs at most 700 / 175 = 4 rounds, and
        /// each round waits up to 275 ms on the department media thread when it is Running or
        /// sleeping, so the longest delay is about 4 × 275 = 1100 ms.
        /// </summary>
        private void SleepThreadZonaMidia()
        {
            int idxSleepProcess = 0;

            // The flag is re-read every round, so the delay ends early as soon as
            // ExibirItensVisuais reaches a full page and clears it. If the flag is already false,
            // the method returns without waiting.
            while (this.sleepThreadZonaMidia && idxSleepProcess < (waitSleepProcessForMidia / 175))
            {
                if (this.thgenero_midia != null)
                    if (this.thgenero_midia.ThreadState == System.Threading.ThreadState.Running || this.thgenero_midia.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        this.thgenero_midia.Join(275);

                idxSleepProcess++;
            }
        }

        /// <summary>
        /// Shows one item in zone 1 and holds the zone for its display time. A video is loaded and
        /// played, an image is decoded from file, and news text and style are applied before the
        /// matching panel is made visible. midiaFromGrade is false for department media and adds a
        /// short timed wait in the finally.
        /// </summary>
        private void ExibirMidiaEmZona1(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                // An empty display time skips the item entirely, without claiming zone 1.
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    String[] tempo_exibicao = midia.tempo_exibicao.Split(':');

                    // The time is "hh:mm:ss" split on ':'. For example "00:01:30" becomes 1 minute
                    // 30 seconds. A value with fewer than three parts throws, and the exception is
                    // logged by the catch below.
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]), ConvertValue.ToInt(tempo_exibicao[1]), ConvertValue.ToInt(tempo_exibicao[2]));

                    // The kind of media is decided from the file name; only Video and Imagem have
                    // display code below.
                    MidiaType tpMidia = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // Images need a positive time, but videos pass even with zero because
                        // their own length replaces the time below.
                        if (tp_tempo_exib.TotalSeconds > 0 || tpMidia == MidiaType.Video)
                        {
                            // Media files are looked up under the tpd_files folder of the
                            // application directory; a missing file skips the item without
                            // claiming the zone.
                            String caminhoMidia = Global.ApplicationDirectory + @"\tpd_files\" + midia.nome_midia;

                            if (System.IO.File.Exists(caminhoMidia))
                            {
                                // Waits until the screen is free and takes
                                // ExibindoMidiaGradeZona1 in the same step, so a second caller
                                // cannot get through in a gap.
                                WaitToDisplayNextMid();

                                switch (tpMidia)
                                {
                                    case MidiaType.Video:

                                        this.ExibindoMidiaGradeZona1 = true;

                                        // Runs synchronously on the UI thread. The player is set
                                        // up muted, collapsed and in manual mode, then started.
                                        // Global.GetVideoDuration is assigned to the captured
                                        // local tp_tempo_exib, so the Sleep after the switch lasts
                                        // as long as the video.
                                        this.Zona1Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Zona1Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            Zona1Video.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
                                            Zona1Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            Zona1Video.Visibility = Visibility.Collapsed;
                                            Zona1Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            Zona1Video.Volume = 0.0;
                                            Zona1Video.Source = new Uri(caminhoMidia);

                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);

                                            Zona1Video.Play();
                                        }));

                                        // Two 500 ms sleeps let the video play hidden for about
                                        // one second before it is made visible and the image and
                                        // news panels are hidden.
                                        for (byte i = 0; i < 2; i++ )
                                            System.Threading.Thread.Sleep(500);

                                        Zona1Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Zona1Video.Visibility = Visibility.Visible;
                                            Zona1Imagem.Visibility = Visibility.Collapsed;
                                            Zona1Noticia.Visibility = Visibility.Collapsed;
                                        }));

                                        break;

                                    case MidiaType.Imagem:

                                        this.ExibindoMidiaGradeZona1 = true;

                                        Zona1Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            // The bitmap is decoded on the UI thread because the
                                            // Image element that shows it lives there.
                                            BitmapImage img = new BitmapImage();
                                            img.BeginInit();
                                            // The bitmap is read fully on load, so the stream is
                                            // closed straight after.
                                            img.CacheOption = BitmapCacheOption.OnLoad;
                                            using (System.IO.FileStream fs = new System.IO.FileStream(caminhoMidia, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                            {
                                                img.StreamSource = fs;
                                                img.EndInit();
                                            }

                                            // The fill mode name is parsed case-sensitively, since
                                            // no ignoreCase argument is given. A null or unknown
                                            // name throws inside the Invoke, and Invoke rethrows
                                            // it here, so the exception is logged and the finally
                                            // frees the zone.
                                            Zona1Imagem.Stretch = ((System.Windows.Media.Stretch)System.Enum.Parse(typeof(System.Windows.Media.Stretch), midia.tipo_preenchimento_midia));
                                            Zona1Imagem.Source = img;

                                            Zona1Noticia.Visibility = Visibility.Collapsed;
                                            Zona1Video.Visibility = Visibility.Collapsed;

                                            Zona1Imagem.Visibility = Visibility.Visible;
                                        }));

                                        break;
                                }

                                // Zone 1 stays claimed during this sleep, so the other producer
                                // waits in WaitToDisplayNextMid until the item's time has passed.
                                System.Threading.Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News claims the zone before the lookup below. When no news matches the
                        // id, nothing is shown and the finally frees the zone straight away.
                        WaitToDisplayNextMid();

                        this.ExibindoMidiaGradeZona1 = true;

                        // The first news entry with a matching id is used; duplicates after it are
                        // ignored.
                        cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        if (noticia != null)
                        {
                            // Text and style are applied synchronously before the panel is made
                            // visible. For RSS news the text may appear a little later, once the
                            // feed thread sets it.
                            SetarConfiguracaoGradeNoticiaZona1(noticia);

                            this.Zona1Noticia.Dispatcher.Invoke(new Action(() =>
                            {
                                Zona1Noticia.Visibility = Visibility.Visible;
                                Zona1Video.Visibility = Visibility.Collapsed;
                                Zona1Imagem.Visibility = Visibility.Collapsed;
                            }));

                            // Holds zone 1 for the configured news time; a zero time gives the
                            // zone back almost at once.
                            System.Threading.Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // Frees zone 1 if this call holds it, whatever happened, even on abort, so a
                // waiting item can go ahead.
                lock (this.lockZona1)
                {
                    if (this.donoZona1 == System.Threading.Thread.CurrentThread)
                    {
                        this.ExibindoMidiaGradeZona1 = false;
                        this.donoZona1 = null;
                    }
                }

                // Only department media does this: when the media thread is Running, the call
                // waits on it for up to 500 ms before returning to the next item.
                if (!midiaFromGrade)
                {
                    if (this.thgenero_midia != null)
                        if (this.thgenero_midia.ThreadState == System.Threading.ThreadState.Running)
                            this.thgenero_midia.Join(500);
                }
            }
        }

        /// <summary>
        /// Starts the zone 1 schedule thread. The playlist is built once when the thread starts, so
        /// rows added to Grade afterwards are not picked up until a new thread is created.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                this.grade_midia_zona1 = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        List<midia> midias = new List<midia>();

                        // Collects zone 1 media rows; it runs on the schedule thread, not the UI
                        // thread.
                        Action AddMidiaList = () =>
                            {
                                List<cad_grade_midia> thGridMidias = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1);

                                foreach (cad_grade_midia item in thGridMidias)
                                {
                                    midia midia = new midia();
                                    midia = GetMidiaClass(item);
                                    midias.Add(midia);
                                }
                            };

                        Action AddNoticiaList = () =>
                            {
                                List<cad_grade_noticia> thGridNoticias = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1);

                                foreach (cad_grade_noticia item in thGridNoticias)
                                {
                                    midia midia = new midia();
                                    midia = GetMidiaClass(item);
                                    midias.Add(midia);
                                }
                            };

                        // When zona1_prioridade_exibicao_midia is true, the playlist lists all
                        // scheduled media before all news; otherwise it lists news first.
                        if (Grade.zona1_prioridade_exibicao_midia)
                        {
                            AddMidiaList();
                            AddNoticiaList();
                        }
                        else
                        {
                            AddNoticiaList();
                            AddMidiaList();
                        }

                        // An empty playlist ends the thread at once, leaving zone 1 to the
                        // department media alone.
                        if (midias.Count > 0)
                        {
                            Boolean repeat = true;

                            // repeat is never set to false, so the playlist cycles until the
                            // thread is aborted, for example by DisposeThreads.
                            while (repeat)
                            {
                                foreach (midia midia in midias)
                                {
                                    // Both times default to zero, so an item with no exibir_cada
                                    // is played right after the previous one.
                                    TimeSpan ts_tempo_exib = new TimeSpan(0, 0, 0);
                                    TimeSpan ts_time_repeat = new TimeSpan(0, 0, 0);

                                    if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                                    {
                                        String[] tempo_exibicao = midia.tempo_exibicao.Split(':');

                                        ts_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]), ConvertValue.ToInt(tempo_exibicao[1]), ConvertValue.ToInt(tempo_exibicao[2]));
                                    }

                                    if (!String.IsNullOrEmpty(midia.exibir_cada))
                                    {
                                        String[] exibir_cada = midia.exibir_cada.Split(':');

                                        // Same "hh:mm:ss" format; "00:05:00" gives a five-minute
                                        // pause before this item is played.
                                        ts_time_repeat = new TimeSpan(ConvertValue.ToInt(exibir_cada[0]), ConvertValue.ToInt(exibir_cada[1]), ConvertValue.ToInt(exibir_cada[2]));
                                    }

                                    MidiaType tpMidia = Global.GetMidiaType(midia.nome_midia);

                                    // Same filter as ExibirMidiaEmZona1: images with zero time are
                                    // skipped here, before the pause is spent.
                                    if (ts_tempo_exib.TotalSeconds > 0 || tpMidia == MidiaType.Video)
                                    {
                                        // This field holds the thread that is running this code,
                                        // and a timed Join on the current thread cannot see it
                                        // end. It therefore simply waits the full ts_time_repeat,
                                        // and a zero interval returns at once.
                                        this.grade_midia_zona1.Join(ts_time_repeat);

                                        // Passing true skips the extra wait at the end that
                                        // department media uses.
                                        this.ExibirMidiaEmZona1(true, midia);
                                    }
                                }
                            }
                        }
                    }));

                // Lowest priority, since the thread spends almost all of its time sleeping.
                this.grade_midia_zona1.Priority = System.Threading.ThreadPriority.Lowest;
                this.grade_midia_zona1.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // This finally runs right after Start on the calling thread, not when the schedule
                // thread ends, and it resets the zone 1 flag outside lockZona1.
                this.ExibindoMidiaGradeZona1 = false;
            }
        }

        /// <summary>
        /// Zone 2 counterpart of ExibirMidiaEmZona1. Only the zone 2 schedule thread plays here, so
        /// there is no claim, owner or release. It still defers through SleepThreadZonaMidia while
        /// price rows are being drawn.
        /// </summary>
        private void ExibirMidiaEmZona2(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                // Same parsing rule as zone 1: an empty time skips the item, and a malformed time
                // throws and is logged.
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    String[] tempo_exibicao = midia.tempo_exibicao.Split(':');

                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]), ConvertValue.ToInt(tempo_exibicao[1]), ConvertValue.ToInt(tempo_exibicao[2]));
                    MidiaType tpMidia = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        if (tp_tempo_exib.TotalSeconds > 0 || tpMidia == MidiaType.Video)
                        {
                            String caminhoMidia = Global.ApplicationDirectory + @"\tpd_files\" + midia.nome_midia;

                            if (System.IO.File.Exists(caminhoMidia))
                            {
                                // Waits up to about 1.1 s while price rows are being added, before
                                // touching the zone 2 controls.
                                SleepThreadZonaMidia();

                                switch (tpMidia)
                                {
                                    case MidiaType.Video:

                                        this.Zona2Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Zona2Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            Zona2Video.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
                                            Zona2Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            Zona2Video.Visibility = Visibility.Collapsed;
                                            Zona2Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            Zona2Video.Volume = 0.0;
                                            Zona2Video.Source = new Uri(caminhoMidia);
                                            // Forces a layout pass on the video element before its
                                            // duration is read and playback starts.
                                            Zona2Video.UpdateLayout();

                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);

                                            Zona2Video.Play();
                                        }));

                                        // The video plays hidden for about one second before the
                                        // swap below makes it visible.
                                        for (byte i = 0; i < 2; i++)
                                            System.Threading.Thread.Sleep(500);

                                        Zona2Video.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Zona2Video.Visibility = Visibility.Visible;
                                            Zona2Imagem.Visibility = Visibility.Collapsed;
                                            Zona2Noticia.Visibility = Visibility.Collapsed;
                                        }));

                                        break;

                                    case MidiaType.Imagem:

                                        this.Zona2Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            BitmapImage img = new BitmapImage();
                                            img.BeginInit();
                                            // OnLoad decodes the whole file before the using block
                                            // closes the stream.
                                            img.CacheOption = BitmapCacheOption.OnLoad;
                                            using (System.IO.FileStream fs = new System.IO.FileStream(caminhoMidia, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                            {
                                                img.StreamSource = fs;
                                                img.EndInit();
                                            }

                                            // Case-sensitive parse of the fill mode, as in zone 1;
                                            // an invalid name is logged and the item is not shown.
                                            Zona2Imagem.Stretch = ((System.Windows.Media.Stretch)System.Enum.Parse(typeof(System.Windows.Media.Stretch), midia.tipo_preenchimento_midia));
                                            Zona2Imagem.Source = img;

                                            Zona2Noticia.Visibility = Visibility.Collapsed;
                                            Zona2Video.Visibility = Visibility.Collapsed;

                                            Zona2Imagem.Visibility = Visibility.Visible;
                                        }));

                                        break;
                                }

                                // Blocks the zone 2 thread for the image time or the video's
                                // length taken from GetVideoDuration.
                                System.Threading.Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News also defers while rows are drawn, then waits its configured time
                        // only when the news id is found.
                        SleepThreadZonaMidia();

                        cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        if (noticia != null)
                        {
                            SetarConfiguracaoGradeNoticiaZona2(noticia);

                            this.Zona2Noticia.Dispatcher.Invoke(new Action(() =>
                            {
                                Zona2Noticia.Visibility = Visibility.Visible;
                                Zona2Video.Visibility = Visibility.Collapsed;
                                Zona2Imagem.Visibility = Visibility.Collapsed;
                            }));

                            System.Threading.Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Starts the zone 2 schedule thread. It builds its playlist once from zone 2 media and
        /// news, ordered by zona2_prioridade_exibicao_midia, then cycles it until aborted.
        /// </summary>
        private void ExibirMidiaGradeZona2()
        {
            try
            {
                this.grade_midia_zona2 = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action AddMidiaList = () =>
                    {
                        List<cad_grade_midia> thGridMidias = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == 2);

                        foreach (cad_grade_midia item in thGridMidias)
                        {
                            midia midia = new midia();
                            midia = GetMidiaClass(item);
                            midias.Add(midia);
                        }
                    };

                    Action AddNoticiaList = () =>
                    {
                        List<cad_grade_noticia> thGridNoticias = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 2);

                        foreach (cad_grade_noticia item in thGridNoticias)
                        {
                            midia midia = new midia();
                            midia = GetMidiaClass(item);
                            midias.Add(midia);
                        }
                    };

                    // True puts all zone 2 media before all zone 2 news; false puts the news
                    // first.
                    if (Grade.zona2_prioridade_exibicao_midia)
                    {
                        AddMidiaList();
                        AddNoticiaList();
                    }
                    else
                    {
                        AddNoticiaList();
                        AddMidiaList();
                    }

                    if (midias.Count > 0)
                    {
                        Boolean repeat = true;

                        // repeat is never cleared, so the thread only stops through an abort.
                        while (repeat)
                        {
                            foreach (midia midia in midias)
                            {
                                TimeSpan ts_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan ts_time_repeat = new TimeSpan(0, 0, 0);

                                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                                {
                                    String[] tempo_exibicao = midia.tempo_exibicao.Split(':');

                                    ts_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]), ConvertValue.ToInt(tempo_exibicao[1]), ConvertValue.ToInt(tempo_exibicao[2]));
                                }

                                if (!String.IsNullOrEmpty(midia.exibir_cada))
                                {
                                    String[] exibir_cada = midia.exibir_cada.Split(':');

                                    ts_time_repeat = new TimeSpan(ConvertValue.ToInt(exibir_cada[0]), ConvertValue.ToInt(exibir_cada[1]), ConvertValue.ToInt(exibir_cada[2]));
                                }

                                MidiaType tpMidia = Global.GetMidiaType(midia.nome_midia);

                                if (ts_tempo_exib.TotalSeconds > 0 || tpMidia == MidiaType.Video)
                                {
                                    // A timed Join on this same thread returns only when the
                                    // timeout ends, so it acts as the exibir_cada pause before the
                                    // item.
                                    this.grade_midia_zona2.Join(ts_time_repeat);

                                    this.ExibirMidiaEmZona2(true, midia);
                                }
                            }
                        }
                    }
                }));

                this.grade_midia_zona2.Priority = System.Threading.ThreadPriority.Lowest;
                this.grade_midia_zona2.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Zone 4 shows news only: it applies the text and style of the matching news and then
        /// holds for its time. A media item is read but nothing is displayed for it, and no
        /// visibility is switched, since zone 4 has a single news panel.
        /// </summary>
        private void ExibirMidiaEmZona4(midia midia)
        {
            try
            {
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    String[] tempo_exibicao = midia.tempo_exibicao.Split(':');

                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]), ConvertValue.ToInt(tempo_exibicao[1]), ConvertValue.ToInt(tempo_exibicao[2]));

                    MidiaType tpMidia = Global.GetMidiaType(midia.nome_midia);

                    // Items that are not news pass through without any wait.
                    if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        if (noticia != null)
                        {
                            SetarConfiguracaoGradeNoticiaZONA4(noticia);

                            // With the news found, the zone 4 thread sleeps its display time
                            // before the next item.
                            System.Threading.Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Starts the zone 4 schedule thread from zone 4 news only. There is no media list and no
        /// priority flag, and the playlist cycles until the thread is aborted.
        /// </summary>
        private void ExibirMidiaGradeZona4()
        {
            try
            {
                this.grade_midia_zona4 = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action AddNoticiaList = () =>
                    {
                        List<cad_grade_noticia> thGridNoticias = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 4);

                        foreach (cad_grade_noticia item in thGridNoticias)
                        {
                            midia midia = new midia();
                            midia = GetMidiaClass(item);
                            midias.Add(midia);
                        }
                    };

                    AddNoticiaList();

                    if (midias.Count > 0)
                    {
                        Boolean repeat = true;

                        while (repeat)
                        {
                            foreach (midia midia in midias)
                            {
                                TimeSpan ts_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan ts_time_repeat = new TimeSpan(0, 0, 0);

                                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                                {
                                    String[] tempo_exibicao = midia.tempo_exibicao.Split(':');

                                    ts_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]), ConvertValue.ToInt(tempo_exibicao[1]), ConvertValue.ToInt(tempo_exibicao[2]));
                                }

                                if (!String.IsNullOrEmpty(midia.exibir_cada))
                                {
                                    String[] exibir_cada = midia.exibir_cada.Split(':');

                                    ts_time_repeat = new TimeSpan(ConvertValue.ToInt(exibir_cada[0]), ConvertValue.ToInt(exibir_cada[1]), ConvertValue.ToInt(exibir_cada[2]));
                                }

                                MidiaType tpMidia = Global.GetMidiaType(midia.nome_midia);

                                if (ts_tempo_exib.TotalSeconds > 0 || tpMidia == MidiaType.Video)
                                {
                                    // Same self-Join pause of exibir_cada before each news item.
                                    this.grade_midia_zona4.Join(ts_time_repeat);

                                    this.ExibirMidiaEmZona4(midia);
                                }
                            }
                        }
                    }
                }));

                this.grade_midia_zona4.Priority = System.Threading.ThreadPriority.Lowest;
                this.grade_midia_zona4.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Shows the products as pages of produto_layout_qtde_linha rows, waiting the paging time
        /// after each full page and after the last one. With 12 rows and 30 products, the rows for
        /// products 0 to 11 are drawn and the code pauses at i = 12. Page 2 then overwrites the
        /// slots in place with products 12 to 23. At i = 24 only 6 remain, so the list is cleared
        /// before products 24 to 29 are added.
        /// </summary>
        private void ExibirItensVisuais(List<tabela_cad_produto> listProdutos)
        {
            try
            {
                // Clears the previous department's rows first, so a new department never starts
                // with stale rows.
                this.stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                {
                    this.stkTabelaPreco.Children.Clear();
                }));

                if (listProdutos.Count > 0)
                {
                    int qtdeAdicionadoEmlistaVisual = 0;

                    for (int i = 0; i < listProdutos.Count; i++)
                    {
                        // Set at every step, so zone media stays held back while rows are being
                        // added; the page-full branch clears it again.
                        sleepThreadZonaMidia = true;

                        if (qtdeAdicionadoEmlistaVisual < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                        {
                            // Invoke is synchronous, so the captured loop index i cannot change
                            // while the lambda reads listProdutos[i].
                            this.stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                            {
                                TabelaPrecoGridItemType tipoItem = TabelaPrecoGridItemType.ProdutoComum;

                                // Dates are rebuilt without their time part, so the promotion test
                                // compares whole days. The range is inclusive: a promotion from
                                // the 1st to the 10th still applies on the 10th.
                                DateTime preco_promo_de = new DateTime(listProdutos[i].preco_promo_de.Year, listProdutos[i].preco_promo_de.Month, listProdutos[i].preco_promo_de.Day);
                                DateTime preco_promo_ate = new DateTime(listProdutos[i].preco_promo_ate.Year, listProdutos[i].preco_promo_ate.Month, listProdutos[i].preco_promo_ate.Day);
                                DateTime now = DateTime.Now;
                                DateTime preco_now = new DateTime(now.Year, now.Month, now.Day);

                                if (preco_promo_de <= preco_now && preco_promo_ate >= preco_now)
                                {
                                    tipoItem = TabelaPrecoGridItemType.ProdutoEmPromocao;
                                }

                                ucTabelaPrecoGridItem gridItem1 = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, tipoItem, listProdutos[i]);
                                // The row height comes from the configured row count: 12 rows
                                // gives 39.80, 16 gives 29.78, and any count outside 12 to 16
                                // keeps 27.99.
                                double itemHeight = 27.99;

                                switch (Grade.cad_tabela_preco.produto_layout_qtde_linha)
                                {
                                    case 12: itemHeight = 39.80; break;
                                    case 13: itemHeight = 36.72; break;
                                    case 14: itemHeight = 33.97; break;
                                    case 15: itemHeight = 31.75; break;
                                    case 16: itemHeight = 29.78; break;
                                }

                                gridItem1.StkItemHeight = itemHeight;

                                // If the slot does not exist yet, the row is appended; after a
                                // clear, Count is 0, so slot 0 gives 0 > -1 and the row is added.
                                // Otherwise the row already in that slot is replaced, which is how
                                // later pages overwrite earlier ones.
                                if (qtdeAdicionadoEmlistaVisual > stkTabelaPreco.Children.Count - 1)
                                    this.stkTabelaPreco.Children.Add(gridItem1);
                                else
                                {
                                    this.stkTabelaPreco.Children.RemoveAt(qtdeAdicionadoEmlistaVisual);
                                    this.stkTabelaPreco.Children.Insert(qtdeAdicionadoEmlistaVisual, gridItem1);
                                }
                            }));

                            // 80 ms between rows, so filling a 12-row page takes about one second.
                            System.Threading.Thread.Sleep(80);

                            qtdeAdicionadoEmlistaVisual++;
                        }
                        else
                        {
                            GC.Collect();

                            // During the page wait zone media may start freely, since
                            // SleepThreadZonaMidia sees the flag false.
                            sleepThreadZonaMidia = false;

                            // With paging enabled and set, its "hh:mm:ss" value is used, for
                            // example "00:00:20" gives 20 s per page; otherwise the page stays for
                            // 15 s.
                            if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !String.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                            {
                                String[] tempo_paginacao = Grade.cad_tabela_preco.tempo_paginacao.Split(':');

                                TimeSpan tp_tempo_paginacao = new TimeSpan(ConvertValue.ToInt(tempo_paginacao[0]), ConvertValue.ToInt(tempo_paginacao[1]), ConvertValue.ToInt(tempo_paginacao[2]));

                                System.Threading.Thread.Sleep(tp_tempo_paginacao);
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(15000);
                            }

                            qtdeAdicionadoEmlistaVisual = 0;

                            // Steps back one index so that, after the for loop increments, the
                            // product that found the page full becomes the first row of the next
                            // page.
                            i--;

                            // Counts the products from the current one to the end; for example
                            // with 30 products and i back at 23, 30 - 24 = 6 remain.
                            int qtde_restante_exibicao = listProdutos.Count - (i + 1);

                            // A last page shorter than a full page would leave old rows in the
                            // unused slots, so the list is cleared and those rows are appended
                            // fresh.
                            if (qtde_restante_exibicao < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                            {
                                this.stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                                {
                                    this.stkTabelaPreco.Children.Clear();
                                }));
                            }
                        }
                    }

                    // After the last product the final page is held for the same paging time, so a
                    // department's last page is not cut short by the next one.
                    sleepThreadZonaMidia = false;

                    if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !String.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                    {
                        String[] tempo_paginacao = Grade.cad_tabela_preco.tempo_paginacao.Split(':');

                        TimeSpan tp_tempo_paginacao = new TimeSpan(ConvertValue.ToInt(tempo_paginacao[0]), ConvertValue.ToInt(tempo_paginacao[1]), ConvertValue.ToInt(tempo_paginacao[2]));

                        System.Threading.Thread.Sleep(tp_tempo_paginacao);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(15000);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                    Global.logEv.Save(ex);
            }
            finally
            {
                // Runs even on abort, so zone 1 and 2 media are never left held back by a stopped
                // pass.
                sleepThreadZonaMidia = false;
            }
        }

        #endregion

        #region "Load"
        /// <summary>
        /// Runs on the UI thread from Loaded. It styles the header label and its background from
        /// Grade and then starts the work. If any styling step throws, for example on an unknown
        /// alignment name, the catch logs it and none of the threads are started.
        /// </summary>
        private void Load()
        {
            try
            {
                this.lblZona4Noticia.Text = String.Empty;

                // Alignment names are parsed case-insensitively, so "center" and "Center" both
                // work.
                this.lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), Grade.cabecalho_layout_alinhamento_horizontal, true);
                this.lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), Grade.cabecalho_layout_alinhamento_vertical, true);
                // The glass bar is hidden but still takes its layout space, since Hidden is used
                // rather than Collapsed.
                this.imgBarraEfeitoVidro.Visibility = Grade.cabecalho_layout_usar_efeito_vidro == true ? Visibility.Visible : Visibility.Hidden;

                Color cabecalho_bg_top_color = GetColor(Grade.cabecalho_bg_top_color);
                Color cabecalho_bg_bottom_color = GetColor(Grade.cabecalho_bg_bottom_color);

                LinearGradientBrush cabecalho_Bg_Gradient_color = new LinearGradientBrush();
                cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_top_color, 0));
                // Two stops: the top colour at offset 0 and the bottom colour at 0.87, so the last
                // part of the gradient shows the bottom colour alone.
                cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_bottom_color, 0.87));

                // The new brush keeps the direction of the brush defined on the element; Fill must
                // be a LinearGradientBrush, or the cast throws.
                LinearGradientBrush lgb_bg_fundo = ((LinearGradientBrush)this.recFundoBackground.Fill);
                cabecalho_Bg_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                cabecalho_Bg_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                this.recFundoBackground.Fill = cabecalho_Bg_Gradient_color;

                Color cabecalho_texto_top_color = GetColor(Grade.cabecalho_texto_top_color);
                Color cabecalho_texto_bottom_color = GetColor(Grade.cabecalho_texto_bottom_color);

                LinearGradientBrush cabecalho_texto_Gradient_color = new LinearGradientBrush();
                cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_top_color, 0));
                cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_bottom_color, 1));

                // Same direction copy for the text gradient; the label's foreground must already
                // be a LinearGradientBrush.
                LinearGradientBrush lgb_fg_texto = ((LinearGradientBrush)this.lblDescricaoDepartamento.Foreground);
                cabecalho_texto_Gradient_color.StartPoint = lgb_fg_texto.StartPoint;
                cabecalho_texto_Gradient_color.EndPoint = lgb_fg_texto.EndPoint;

                this.lblDescricaoDepartamento.Foreground = cabecalho_texto_Gradient_color;
                this.lblDescricaoDepartamento.FontFamily = new System.Windows.Media.FontFamily(Grade.cabecalho_texto_fonte_familia);
                this.lblDescricaoDepartamento.FontSize = Grade.cabecalho_texto_fonte_tamanho;
                this.lblDescricaoDepartamento.FontWeight = Grade.cabecalho_texto_fonte_negrito == true ? FontWeights.Bold : FontWeights.Normal;
                this.lblDescricaoDepartamento.FontStyle = Grade.cabecalho_texto_fonte_italico == true ? FontStyles.Italic : FontStyles.Normal;

                // Header first, then the three zone threads, then the price-table pass. That pass
                // clears and re-adds the header, so it is drawn twice at load.
                AdicionarCabecalhoTabelaPreco();
                ExibirMidiaGradeZona1();
                ExibirMidiaGradeZona2();
                ExibirMidiaGradeZona4();
                AdicionarItemsTabelaPreco();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        /// <summary>
        /// Parses "R;G;B" into a colour, for example "255;128;0" gives FromRgb(255, 128, 0). A null
        /// or empty input returns gray. Fewer than three parts, or a part above 255, throws; the
        /// exception is logged and gray is returned. Parts after the third are ignored.
        /// </summary>
        private System.Windows.Media.Color GetColor(String rgb)
        {
            System.Windows.Media.Color color = Colors.Gray;

            try
            {
                String[] rgb_color = new String[0];

                if (!String.IsNullOrEmpty(rgb))
                {
                    rgb_color = rgb.Split(';');

                    color = System.Windows.Media.Color.FromRgb(Convert.ToByte(ConvertValue.ToInt(rgb_color[0])), Convert.ToByte(ConvertValue.ToInt(rgb_color[1])), Convert.ToByte(ConvertValue.ToInt(rgb_color[2])));
                }

            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }

            return color;
        }

        /// <summary>
        /// Applies a news item's text and style to zone 1. RSS text is fetched on a separate
        /// high-priority thread that this method does not wait for. The UI block below writes
        /// whatever text holds at that moment, which is empty if the feed has not been read yet;
        /// the feed thread then sets the label itself.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona1(cad_noticia noticia)
        {
            try
            {
                String text = String.Empty;

                if (noticia.usa_rss)
                {
                    System.Threading.Thread th_rss = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        // Only the first item of the feed is shown.
                        Argotic.Syndication.RssItem rss = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();

                        if (rss != null)
                        {
                            String str_url = String.Empty;

                            if (rss.Link != null)
                            {
                                if (rss.Link.Host != null)
                                {
                                    str_url = ConvertValue.ToString(rss.Link.Host) + " - ";
                                }
                            }

                            // Builds "host - title", a line break and then the description; the
                            // host part is left out when the item has no link or host.
                            text = str_url + rss.Title + Environment.NewLine + rss.Description;
                        }
                        else
                        {
                            // A feed with no items shows a fixed error text instead.
                            text = "ERRO DE LEITURA RSS";
                        }

                        // Sets only the label text; the styling is done by the UI block below,
                        // independently of this thread.
                        lblZona1Noticia.Dispatcher.Invoke(new Action(() => lblZona1Noticia.Text = text));
                    }));

                    // Highest priority, so the feed is read ahead of the lower-priority display
                    // threads.
                    th_rss.Priority = System.Threading.ThreadPriority.Highest;
                    th_rss.Start();
                }
                else
                {
                    // Without RSS the stored description is used, so the text is ready before the
                    // UI block runs.
                    text = noticia.descricao;
                }

                // Synchronous, so the news style is applied before the caller makes the zone 1
                // news panel visible.
                Zona1Noticia.Dispatcher.Invoke(new Action(() =>
                {
                    lblZona1Noticia.Text = String.Empty;
                    // Case-insensitive parse; an unknown name throws, is rethrown by Invoke and
                    // logged, and the text is not set.
                    lblZona1Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona1Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color cabecalho_bg_top_color = GetColor(noticia.bg_top_color);
                    Color cabecalho_bg_bottom_color = GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush cabecalho_Bg_Gradient_color = new LinearGradientBrush();
                    cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_top_color, 0));
                    // Same 0 and 0.87 stops as the header background.
                    cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_bottom_color, 0.87));

                    LinearGradientBrush lgb_bg_fundo = ((LinearGradientBrush)this.recZona1FundoBackgroundNoticia.Fill);
                    cabecalho_Bg_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                    cabecalho_Bg_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                    this.recZona1FundoBackgroundNoticia.Fill = cabecalho_Bg_Gradient_color;

                    Color cabecalho_texto_top_color = GetColor(noticia.texto_top_color);
                    Color cabecalho_texto_bottom_color = GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush cabecalho_texto_Gradient_color = new LinearGradientBrush();
                    cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_top_color, 0));
                    cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_bottom_color, 1));

                    // In both branches the text gradient takes its direction from the background
                    // brush lgb_bg_fundo. In the else branch the cast requires the foreground to
                    // be a LinearGradientBrush; any other brush type throws and is logged.
                    if (this.lblZona1Noticia.Foreground is System.Windows.Media.SolidColorBrush)
                    {
                        System.Windows.Media.SolidColorBrush backBrush = (System.Windows.Media.SolidColorBrush)this.lblZona1Noticia.Foreground;

                        cabecalho_texto_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                        cabecalho_texto_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                        this.lblZona1Noticia.Foreground = cabecalho_texto_Gradient_color;
                    }
                    else
                    {
                        LinearGradientBrush lgb_fg_texto = ((LinearGradientBrush)this.lblZona1Noticia.Foreground);

                        cabecalho_texto_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                        cabecalho_texto_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                        this.lblZona1Noticia.Foreground = cabecalho_texto_Gradient_color;
                    }

                    lblZona1Noticia.FontFamily = new System.Windows.Media.FontFamily(noticia.texto_fonte_familia);
                    lblZona1Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona1Noticia.FontWeight = noticia.texto_fonte_negrito == true ? FontWeights.Bold : FontWeights.Normal;
                    lblZona1Noticia.FontStyle = noticia.texto_fonte_italico == true ? FontStyles.Italic : FontStyles.Normal;

                    // Written last, after the font settings, so the text appears already styled.
                    lblZona1Noticia.Text = text;
                }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }
        /// <summary>
        /// Same steps as the zone 1 version, applied to zone 2's label and background: RSS text on
        /// its own thread, otherwise the description, then a synchronous style-and-text block.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona2(cad_noticia noticia)
        {
            try
            {
                String text = String.Empty;

                if (noticia.usa_rss)
                {
                    System.Threading.Thread th_rss = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        Argotic.Syndication.RssItem rss = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();

                        if (rss != null)
                        {
                            String str_url = String.Empty;

                            if (rss.Link != null)
                            {
                                if (rss.Link.Host != null)
                                {
                                    str_url = ConvertValue.ToString(rss.Link.Host) + " - ";
                                }
                            }

                            text = str_url + rss.Title + Environment.NewLine + rss.Description;
                        }
                        else
                        {
                            text = "ERRO DE LEITURA RSS";
                        }

                        lblZona2Noticia.Dispatcher.Invoke(new Action(() => lblZona2Noticia.Text = text));
                    }));

                    th_rss.Priority = System.Threading.ThreadPriority.Highest;
                    th_rss.Start();
                }
                else
                {
                    text = noticia.descricao;
                }

                Zona2Noticia.Dispatcher.Invoke(new Action(() =>
                {
                    lblZona2Noticia.Text = String.Empty;
                    lblZona2Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona2Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color cabecalho_bg_top_color = GetColor(noticia.bg_top_color);
                    Color cabecalho_bg_bottom_color = GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush cabecalho_Bg_Gradient_color = new LinearGradientBrush();
                    cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_top_color, 0));
                    cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_bottom_color, 0.87));

                    LinearGradientBrush lgb_bg_fundo = ((LinearGradientBrush)this.recZona2FundoBackgroundNoticia.Fill);
                    cabecalho_Bg_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                    cabecalho_Bg_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                    this.recZona2FundoBackgroundNoticia.Fill = cabecalho_Bg_Gradient_color;

                    Color cabecalho_texto_top_color = GetColor(noticia.texto_top_color);
                    Color cabecalho_texto_bottom_color = GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush cabecalho_texto_Gradient_color = new LinearGradientBrush();
                    cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_top_color, 0));
                    cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_bottom_color, 1));

                    // As in zone 1, the text gradient direction comes from the zone 2 background
                    // brush in both branches.
                    if (this.lblZona2Noticia.Foreground is System.Windows.Media.SolidColorBrush)
                    {
                        System.Windows.Media.SolidColorBrush backBrush = (System.Windows.Media.SolidColorBrush)this.lblZona2Noticia.Foreground;

                        cabecalho_texto_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                        cabecalho_texto_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                        this.lblZona2Noticia.Foreground = cabecalho_texto_Gradient_color;
                    }
                    else
                    {
                        LinearGradientBrush lgb_fg_texto = ((LinearGradientBrush)this.lblZona2Noticia.Foreground);

                        cabecalho_texto_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                        cabecalho_texto_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                        this.lblZona2Noticia.Foreground = cabecalho_texto_Gradient_color;
                    }

                    lblZona2Noticia.FontFamily = new System.Windows.Media.FontFamily(noticia.texto_fonte_familia);
                    lblZona2Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona2Noticia.FontWeight = noticia.texto_fonte_negrito == true ? FontWeights.Bold : FontWeights.Normal;
                    lblZona2Noticia.FontStyle = noticia.texto_fonte_italico == true ? FontStyles.Italic : FontStyles.Normal;

                    lblZona2Noticia.Text = text;
                }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }
        /// <summary>
        /// Same steps for zone 4's label and background. ExibirMidiaEmZona4 calls this and then
        /// sleeps the news time, without switching any visibility.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZONA4(cad_noticia noticia)
        {
            try
            {
                String text = String.Empty;

                if (noticia.usa_rss)
                {
                    System.Threading.Thread th_rss = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        Argotic.Syndication.RssItem rss = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();

                        if (rss != null)
                        {
                            String str_url = String.Empty;

                            if (rss.Link != null)
                            {
                                if (rss.Link.Host != null)
                                {
                                    str_url = ConvertValue.ToString(rss.Link.Host) + " - ";
                                }
                            }

                            text = str_url + rss.Title + Environment.NewLine + rss.Description;
                        }
                        else
                        {
                            text = "ERRO DE LEITURA RSS";
                        }

                        lblZona4Noticia.Dispatcher.Invoke(new Action(() => lblZona4Noticia.Text = text));
                    }));

                    th_rss.Priority = System.Threading.ThreadPriority.Highest;
                    th_rss.Start();
                }
                else
                {
                    text = noticia.descricao;
                }

                Zona4Noticia.Dispatcher.Invoke(new Action(() =>
                {
                    lblZona4Noticia.Text = String.Empty;
                    lblZona4Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona4Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color cabecalho_bg_top_color = GetColor(noticia.bg_top_color);
                    Color cabecalho_bg_bottom_color = GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush cabecalho_Bg_Gradient_color = new LinearGradientBrush();
                    cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_top_color, 0));
                    cabecalho_Bg_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_bg_bottom_color, 0.87));

                    LinearGradientBrush lgb_bg_fundo = ((LinearGradientBrush)this.recZona4FundoBackgroundNoticia.Fill);
                    cabecalho_Bg_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                    cabecalho_Bg_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                    this.recZona4FundoBackgroundNoticia.Fill = cabecalho_Bg_Gradient_color;

                    Color cabecalho_texto_top_color = GetColor(noticia.texto_top_color);
                    Color cabecalho_texto_bottom_color = GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush cabecalho_texto_Gradient_color = new LinearGradientBrush();
                    cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_top_color, 0));
                    cabecalho_texto_Gradient_color.GradientStops.Add(new GradientStop(cabecalho_texto_bottom_color, 1));

                    if (this.lblZona4Noticia.Foreground is System.Windows.Media.SolidColorBrush)
                    {
                        System.Windows.Media.SolidColorBrush backBrush = (System.Windows.Media.SolidColorBrush)this.lblZona4Noticia.Foreground;

                        cabecalho_texto_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                        cabecalho_texto_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                        this.lblZona4Noticia.Foreground = cabecalho_texto_Gradient_color;
                    }
                    else
                    {
                        LinearGradientBrush lgb_fg_texto = ((LinearGradientBrush)this.lblZona4Noticia.Foreground);

                        cabecalho_texto_Gradient_color.StartPoint = lgb_bg_fundo.StartPoint;
                        cabecalho_texto_Gradient_color.EndPoint = lgb_bg_fundo.EndPoint;

                        this.lblZona4Noticia.Foreground = cabecalho_texto_Gradient_color;
                    }

                    lblZona4Noticia.FontFamily = new System.Windows.Media.FontFamily(noticia.texto_fonte_familia);
                    lblZona4Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona4Noticia.FontWeight = noticia.texto_fonte_negrito == true ? FontWeights.Bold : FontWeights.Normal;
                    lblZona4Noticia.FontStyle = noticia.texto_fonte_italico == true ? FontStyles.Italic : FontStyles.Normal;

                    lblZona4Noticia.Text = text;
                }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        /// <summary>
        /// Aborts the price-table thread, the department media thread and the three zone threads.
        /// All five calls share one try, and an error from any of them is swallowed.
        /// </summary>
        public void DisposeThreads()
        {
            try
            {
                if (this.thExibeItens != null) this.thExibeItens.Abort();

                if (this.thgenero_midia != null) this.thgenero_midia.Abort();

                if (this.grade_midia_zona1 != null) this.grade_midia_zona1.Abort();

                if (this.grade_midia_zona2 != null) this.grade_midia_zona2.Abort();

                if (this.grade_midia_zona4 != null) this.grade_midia_zona4.Abort();
            }
            catch (Exception) { }
        }

        #region Events

        /// <summary>
        /// Load starts all the work, so it runs only once the control is part of a loaded tree.
        /// </summary>
        private void ucMODELO6_Loaded(object sender, RoutedEventArgs e)
        {
            Load();
        }

        /// <summary>
        /// On Escape the threads are aborted before Owner.Close, so no thread goes on calling into
        /// this control's dispatcher for a closed window.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    DisposeThreads();
                    Owner.Close();
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        #endregion
        #endregion
    }
}
