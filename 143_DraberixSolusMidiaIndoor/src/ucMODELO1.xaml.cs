/*
 * Runs a signage screen with two parts: a price list paged by department, and a media zone, "zona
 * 1", that shows videos, images and news items. When the control loads, Load styles the department
 * header and then starts two worker threads. The first plays the grade's zone-1 media in an
 * endless loop. The second walks genre, group and subgroup, showing each batch of products page by
 * page, and starts a side thread for that group's and genre's media. Zone 1 is shared through
 * ExibindoMidiaGradeZona1 and donoZona1, guarded by lockZona1, while sleepThreadZonaMidia briefly
 * holds back media during row insertion. All UI changes go through Dispatcher.Invoke, and
 * DisposeThreads aborts every tracked thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Argotic.Syndication;
using Draberix.Class;
using Draberix.Database;
using Draberix.Solus.MidiaIndoor.Functions;
using Draberix.Solus.MidiaIndoor.Models;
using Draberix.Solus.MidiaIndoor.Visual;
using WPFMediaKit.DirectShow.Controls;
using WPFMediaKit.DirectShow.MediaPlayers;
using Draberix.Solus.MidiaIndoor.Class;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Threading;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Interaction logic for ucMODELO1.xaml
    /// </summary>
    public partial class ucMODELO1 : UserControl
    {
        private DatabaseConnection db = null;
        /// <summary>
        /// Set to true by the price-list thread once its walk over the departments has ended,
        /// including at once when no department is configured.
        /// </summary>
        public bool EndShow { get; set; }
        public Window Owner { get; set; }
        public cad_grade Grade { get; set; }
        /// <summary>
        /// Each of these four properties keeps the latest thread of its kind, so that a restart or
        /// DisposeThreads can abort it.
        /// </summary>
        public Thread thExibeItens { get; set; }
        public Thread thgenero_midia { get; set; }
        public Thread grade_midia_zona1 { get; set; }
        public Thread thTabelaMidia { get; set; }
        /// <summary>
        /// True while ExibirItensVisuais is inserting rows of a page; SleepThreadZonaMidia reads it
        /// to delay a media that has just claimed zone 1.
        /// </summary>
        private bool sleepThreadZonaMidia = false;
        /// <summary>
        /// Zone-1 ownership flag: it is set together with donoZona1 under lockZona1, and
        /// ExibirMidiaEmZona1 clears it only when donoZona1 is the current thread.
        /// </summary>
        private Boolean ExibindoMidiaGradeZona1 = false;
        private readonly object lockZona1 = new object();
        private Thread donoZona1;

        /// <summary>
        /// Owner is the window closed on Escape, and Grade supplies every list, layout and media
        /// setting read later; Load is deferred to the Loaded event so the named XAML elements
        /// exist when it styles them.
        /// </summary>
        public ucMODELO1(Window owner, cad_grade grade, DatabaseConnection database)
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(ucMODELO3_Loaded);
            this.Owner = owner;
            this.Grade = grade;
        }

        /// <summary>
        /// Wraps a genre media entry for ExibirMidiaEmZona1: zone and news id are -1, exibir_cada
        /// "00:00:00" means no wait, and the grade id comes from this.Grade.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia c = new midia();
            c.cod_zona = -1;
            c.exibir_cada = "00:00:00";
            c.id_cad_grade = this.Grade.id_cad_grade;
            c.id_cad_noticia = -1;
            c.nome_midia = m.nome_midia;
            c.tempo_exibicao = m.tempo_exibicao;
            c.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            c.TipoMidia = TipoMidia.VideoImagem;

            return c;
        }

        /// <summary>
        /// Same wrapping as the genre overload, for a media tied to a product group; only name,
        /// display time and fill mode carry over.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia c = new midia();
            c.cod_zona = -1;
            c.exibir_cada = "00:00:00";
            c.id_cad_grade = this.Grade.id_cad_grade;
            c.id_cad_noticia = -1;
            c.nome_midia = m.nome_midia;
            c.tempo_exibicao = m.tempo_exibicao;
            c.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            c.TipoMidia = TipoMidia.VideoImagem;

            return c;
        }

        /// <summary>
        /// Grade media keeps its own zone, grade id and exibir_cada; the zone-1 loop waits that
        /// exibir_cada span before each showing.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia c = new midia();
            c.cod_zona = m.cod_zona;
            c.exibir_cada = m.exibir_cada;
            c.id_cad_grade = m.id_cad_grade;
            c.id_cad_noticia = -1;
            c.nome_midia = m.nome_midia;
            c.tempo_exibicao = m.tempo_exibicao;
            c.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            c.TipoMidia = TipoMidia.VideoImagem;

            return c;
        }

        /// <summary>
        /// A news entry carries no file name or fill mode; TipoMidia.Noticia makes
        /// ExibirMidiaEmZona1 look the text up by id_cad_noticia instead of reading a file.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia c = new midia();
            c.cod_zona = m.cod_zona;
            c.exibir_cada = m.exibir_cada;
            c.id_cad_grade = m.id_cad_grade;
            c.id_cad_noticia = m.id_cad_noticia;
            c.nome_midia = null;
            c.tempo_exibicao = m.tempo_exibicao;
            c.tipo_preenchimento_midia = null;
            c.TipoMidia = TipoMidia.Noticia;

            return c;
        }

        /// <summary>
        /// Replaces the header stack with one header row built from the price table; clearing first
        /// keeps exactly one header after repeated calls.
        /// </summary>
        public void AdicionarCabecalhoTabelaPreco()
        {
            try
            {
                // lock(this) keeps two callers from interleaving the Clear and the Add.
                lock (this)
                {
                    ucTabelaPrecoGridItem ucCabecalho = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, TabelaPrecoGridItemType.Cabecalho, null);
                    stkTabelaPrecoCabecalho.Children.Clear();
                    stkTabelaPrecoCabecalho.Children.Add(ucCabecalho);
                }
            }
            catch(Exception ex)
            {
                // Thread aborts are expected whenever threads are stopped, so only other
                // exceptions are logged; all are swallowed.
                if(ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Restarts the price-list walk: it clears shown products, rebuilds the header, aborts the
        /// old walker and group-media threads, then starts a new walker.
        /// </summary>
        public void AdicionarItemsTabelaPreco()
        {
            try
            {
                stkTabelaPreco.Children.Clear();
                AdicionarCabecalhoTabelaPreco();
                // A failure while aborting old threads is ignored so that the new walker always
                // starts.
                try
                {
                    if (thgenero_midia != null)
                    {
                        thgenero_midia.Abort();
                        thgenero_midia = null;
                    }

                    if (thExibeItens != null)
                        thExibeItens.Abort();
                }
                catch { }
                // The walk runs only when per-department settings exist; without them the thread
                // goes straight to setting EndShow.
                thExibeItens = new Thread(() =>
                    {
                        if (Grade.cad_tabela_preco_departamento != null
                            && Grade.cad_tabela_preco_departamento.Count > 0)
                        {
                            // Copies each department's display time and inactive flag onto the
                            // matching genre, group or subgroup first, so the inactive checks
                            // below see them.
                            ListaDepartamentoConfigurado();

                            // A copy of Grade.tabela_cad_produtos, so the removals below leave the
                            // grade's own list whole for the next pass of the price list.
                            List<tabela_cad_produto> listProdutos = new List<tabela_cad_produto>(Grade.tabela_cad_produtos);

                            // Order per active genre: products directly under it (grupo 0,
                            // subgrupo 0), then each active group's own products, then each active
                            // subgroup's. A taken product is removed from listProdutos, so it
                            // appears in one batch per pass; for example (genero 3, grupo 2,
                            // subgrupo 0) is shown only at group 2.
                            for (int i = 0; i < Grade.generos.Count; i++)
                            {
                                tabela_cad_genero g = Grade.generos[i];
                                if (!g.inativo)
                                {
                                    List<tabela_cad_produto> produtosGenero =
                                        listProdutos.FindAll(p => p.cod_genero == g.cod_genero
                                            && p.cod_grupo == 0 && p.cod_subgrupo == 0);

                                    // Taken products leave the working list, so later filters in
                                    // this pass search a smaller list.
                                    listProdutos.RemoveAll(p => p.cod_genero == g.cod_genero
                                            && p.cod_grupo == 0 && p.cod_subgrupo == 0);

                                    listProdutos.RemoveAll(p => p.cod_genero == g.cod_genero
                                            && p.cod_grupo == 0 && p.cod_subgrupo == 0);

                                    if (produtosGenero.Count > 0)
                                    {
                                        // Invoke is synchronous, so the department title is on
                                        // screen before its rows are added.
                                        lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                            {
                                                lblDescricaoDepartamento.Content = g.descricao;
                                            }));

                                        // Blocks this thread for the whole paging of the batch, so
                                        // the walk moves on only after every page has been shown.
                                        ExibirItensVisuais(produtosGenero);
                                    }

                                    // Groups are looked up only under an active genre, so an
                                    // inactive genre hides its groups and subgroups as well.
                                    List<tabela_cad_grupo> grupos = Grade.grupos.FindAll(grp => grp.cod_genero == g.cod_genero);
                                    if (grupos.Count > 0)
                                    {
                                        for (int k = 0; k < grupos.Count; k++)
                                        {
                                            tabela_cad_grupo grupo = grupos[k];
                                            if (!grupo.inativo)
                                            {
                                                List<tabela_cad_produto> produtosGrupo
                                                    = listProdutos.FindAll(p => p.cod_genero == g.cod_genero
                                                        && p.cod_grupo == grupo.cod_grupo
                                                        && p.cod_subgrupo == 0);

                                                listProdutos.RemoveAll(p => p.cod_genero == g.cod_genero
                                                        && p.cod_grupo == grupo.cod_grupo
                                                        && p.cod_subgrupo == 0);

                                                if (produtosGrupo.Count > 0)
                                                {
                                                    lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                                        {
                                                            lblDescricaoDepartamento.Content = grupo.descricao;
                                                        }));

                                                    // Starts the group's and genre's media in zone 1,
                                                    // replacing any earlier media thread, only when the
                                                    // group has products of its own.
                                                    ExibeImagem(grupo, g);
                                                    ExibirItensVisuais(produtosGrupo);
                                                }

                                                List<tabela_cad_subgrupo> subgrupos
                                                    = Grade.subgrupos.FindAll(p => p.cod_genero == g.cod_genero
                                                        && p.cod_grupo == grupo.cod_grupo);

                                                if (subgrupos.Count > 0)
                                                {
                                                    for (int w = 0; w < subgrupos.Count; w++)
                                                    {
                                                        tabela_cad_subgrupo subgrupo = subgrupos[w];
                                                        if (!subgrupo.inativo)
                                                        {
                                                            List<tabela_cad_produto> produtosSubGrupo
                                                                = listProdutos.FindAll(p => p.cod_genero == g.cod_genero
                                                                    && p.cod_grupo == grupo.cod_grupo
                                                                    && p.cod_subgrupo == subgrupo.cod_subgrupo);

                                                            listProdutos.RemoveAll(p => p.cod_genero == g.cod_genero
                                                                    && p.cod_grupo == grupo.cod_grupo
                                                                    && p.cod_subgrupo == subgrupo.cod_subgrupo);
                                                            if (produtosSubGrupo.Count > 0)
                                                            {
                                                                lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                                                    {
                                                                        lblDescricaoDepartamento.Content = subgrupo.descricao;
                                                                    }));

                                                                // A subgroup batch also replays media keyed by its
                                                                // parent group and genre; there is no subgroup-level
                                                                // media.
                                                                ExibeImagem(grupo, g);
                                                                ExibirItensVisuais(produtosSubGrupo);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // After each group, whether active or not, a media
                                            // thread still alive is aborted so one group's
                                            // pictures do not run into the next group.
                                            if (thgenero_midia != null)
                                            {
                                                if (thgenero_midia.IsAlive)
                                                {
                                                    thgenero_midia.Abort();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        EndShow = true;
                    });
                // Lowest priority lets the UI thread and the zone-1 threads run ahead of the
                // walker.
                thExibeItens.Priority = ThreadPriority.Lowest;
                thExibeItens.Start();
            }
            catch(Exception ex)
            {
                if(ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
        }

        private void ExibeImagem(tabela_cad_grupo grupo, tabela_cad_genero g)
        {
            // Any thread still alive is stopped here, including one that is sleeping while it
            // shows a picture.
            if(thgenero_midia != null)
            {
                if (thgenero_midia.IsAlive)
                {
                    thgenero_midia.Interrupt();
                    thgenero_midia.Abort();
                }
            }

            // The new thread shows the group's media and then the genre's, one after the other;
            // each call waits for zone 1 and holds it for the media's display time.
            thgenero_midia = new Thread(() =>
                {
                    foreach (cad_grupo_midia gp_midia in
                        Grade.grupo_midias.FindAll(m => m.id_cad_grupo == grupo.id_cad_grupo))
                    {
                        midia md = GetMidiaClass(gp_midia);

                        ExibirMidiaEmZona1(false, md);
                    }

                    foreach (cad_genero_midia gen_midia in
                        Grade.genero_midias.FindAll(m => m.id_cad_genero == g.id_cad_genero))
                    {
                        midia md = GetMidiaClass(gen_midia);

                        ExibirMidiaEmZona1(false, md);
                    }
                });

            // Started at lowest priority, like the other worker threads.
            thgenero_midia.Priority = ThreadPriority.Lowest;
            thgenero_midia.Start();
        }

        /// <summary>
        /// Each department row targets one level by which codes are non-zero: (5,0,0) updates genre
        /// 5, (5,2,0) group 2 of genre 5, and (5,2,7) subgroup 7 there. A row with cod_genero 0, or
        /// with only the group code 0, matches no branch and is ignored. Later rows for the same
        /// target overwrite earlier ones.
        /// </summary>
        private void ListaDepartamentoConfigurado()
        {
            int codgen = 0;
            int codgrp = 0;
            int codsgrp = 0;
            string tp = "";
            bool tpfixo = false;
            bool inativo = false;
            for (int i = 0; i < Grade.cad_tabela_preco_departamento.Count; i++)
            {
                codgen = Grade.cad_tabela_preco_departamento[i].cod_genero;
                codgrp = Grade.cad_tabela_preco_departamento[i].cod_grupo;
                codsgrp = Grade.cad_tabela_preco_departamento[i].cod_subgrupo;
                tp = Grade.cad_tabela_preco_departamento[i].tempo_exibicao;
                tpfixo = Grade.cad_tabela_preco_departamento[i].tempo_exibicao_fixo;
                inativo = Grade.cad_tabela_preco_departamento[i].inativo;

                if (codgen != 0 && codgrp == 0 && codsgrp == 0)
                {
                    tabela_cad_genero temp = Grade.generos.FirstOrDefault(g => g.cod_genero == codgen);
                    if (temp != null)
                    {
                        temp.tempo_exibicao = tp;
                        temp.inativo = inativo;
                        temp.tempo_exibicao_fixo = tpfixo;
                        // The entry is written back at its own index, so the list holds the
                        // updated values whether the element type is a reference or a value type.
                        int i2 = Grade.generos.IndexOf(temp);
                        Grade.generos[i2] = temp;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp == 0)
                {
                    tabela_cad_grupo temp = Grade.grupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp);
                    if (temp != null)
                    {
                        temp.tempo_exibicao = tp;
                        temp.inativo = inativo;
                        temp.tempo_exibicao_fixo = tpfixo;
                        int i2 = Grade.grupos.IndexOf(temp);
                        Grade.grupos[i2] = temp;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp != 0)
                {
                    tabela_cad_subgrupo temp = Grade.subgrupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp && g.cod_subgrupo == codsgrp);
                    if (temp != null)
                    {
                        temp.tempo_exibicao = tp;
                        temp.inativo = inativo;
                        temp.tempo_exibicao_fixo = tpfixo;
                        int i2 = Grade.subgrupos.IndexOf(temp);
                        Grade.subgrupos[i2] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Spins until zone 1 is free, then claims it and records the owner under the lock. Between
        /// tries it waits up to 325 ms on thgenero_midia when that thread is running or sleeping;
        /// otherwise it retries at once.
        /// </summary>
        private void WaitToDisplayNextMid()
        {
            while (true)
            {
                lock (lockZona1)
                {
                    if (!ExibindoMidiaGradeZona1)
                    {
                        ExibindoMidiaGradeZona1 = true;
                        donoZona1 = Thread.CurrentThread;
                        break;
                    }
                }
                if (thgenero_midia != null)
                    if (thgenero_midia.ThreadState == System.Threading.ThreadState.Running
                        || thgenero_midia.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        thgenero_midia.Join(325);
            }

            // After claiming the zone, this adds the extra delay applied while price rows are
            // being inserted.
            SleepThreadZonaMidia();
        }

        /// <summary>
        /// At most four rounds: each one waits up to 275 ms on thgenero_midia if it is running or
        /// sleeping, so the delay is at most about 4 × 275 = 1100 ms, and it ends early once
        /// sleepThreadZonaMidia turns false.
        /// </summary>
        private void SleepThreadZonaMidia()
        {
            int i = 0;
            while (sleepThreadZonaMidia && i < 4)
            {
                if (thgenero_midia != null)
                    if (thgenero_midia.ThreadState == System.Threading.ThreadState.Running
                        || thgenero_midia.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        thgenero_midia.Join(275);
                i++;
            }
        }

        /// <summary>
        /// Shows one media in zone 1 and blocks the calling thread for its display time.
        /// midiaFromGrade is true for the grade loop and false for group or genre media.
        /// </summary>
        private void ExibirMidiaEmZona1(bool midiaFromGrade, midia midia)
        {
            try
            {
                // Display time is "hh:mm:ss", so "00:00:15" gives 15 s. An empty value shows
                // nothing; fewer than three parts throws and is logged below.
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    string[] tab = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new
                        TimeSpan(tab[0].ToInt(), tab[1].ToInt(), tab[2].ToInt());
                    MidiaType midiaType = Global.GetMidiaType(midia.nome_midia);

                    // A file media is shown only with a positive time or when it is a video,
                    // because a video's time comes from its own length. A file missing under
                    // tpd_files is skipped without waiting.
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        if (tp_tempo_exib.TotalSeconds > 0d || midiaType == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" +
                                midia.nome_midia;

                            if (File.Exists(caminhoMidia))
                            {
                                // The zone is claimed before any UI change, so two threads never
                                // swap zone contents at the same time.
                                WaitToDisplayNextMid();

                                if (midiaType == MidiaType.Video)
                                {
                                    ExibindoMidiaGradeZona1 = true;

                                    // On the UI thread the player is set to manual, muted and
                                    // hidden, then given the file and started. tp_tempo_exib is
                                    // replaced by the video's duration; since Invoke is
                                    // synchronous, the sleep below uses the new value.
                                    ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            ZonaVideo.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            ZonaVideo.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            ZonaVideo.Stretch = Stretch.Fill;
                                            ZonaVideo.Visibility = Visibility.Collapsed;
                                            ZonaVideo.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            ZonaVideo.Volume = 0;
                                            ZonaVideo.Source = new Uri(caminhoMidia);
                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                            ZonaVideo.Play();

                                        }));

                                    // Two 500 ms sleeps, one second in total, pass while the
                                    // player stays hidden before it becomes visible and the other
                                    // zones collapse.
                                    byte j = 0;
                                    while (j < 2)
                                    {
                                        j++;
                                        Thread.Sleep(500);
                                    }

                                    ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            ZonaVideo.Visibility = Visibility.Visible;
                                            ZonaImagem.Visibility = Visibility.Collapsed;
                                            ZonaNoticia.Visibility = Visibility.Collapsed;
                                        }));
                                }
                                else if (midiaType == MidiaType.Imagem)
                                {
                                    ExibindoMidiaGradeZona1 = true;

                                    // The bitmap is built on the UI thread, which owns ZonaImagem.
                                    ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            BitmapImage bi = new BitmapImage();

                                            bi.BeginInit();
                                            // The image is read fully on load, so the FileStream
                                            // is closed straight after.
                                            bi.CacheOption = BitmapCacheOption.OnLoad;
                                            using (FileStream fs = new FileStream(caminhoMidia,
                                                FileMode.Open, FileAccess.Read))
                                            {
                                                bi.StreamSource = fs;
                                                bi.EndInit();
                                            }
                                            // Enum.Parse is case-sensitive here, so
                                            // tipo_preenchimento_midia must match a Stretch name
                                            // exactly, such as "Fill" or "Uniform".
                                            ZonaImagem.Stretch = (Stretch)
                                                Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                            ZonaImagem.Source = bi;

                                            ZonaVideo.Visibility = Visibility.Collapsed;
                                            ZonaNoticia.Visibility = Visibility.Collapsed;

                                            ZonaImagem.Visibility = Visibility.Visible;
                                        }));
                                }

                                // The thread keeps the zone flag for the whole display time, so
                                // every other zone-1 media waits in WaitToDisplayNextMid.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News also waits for the zone. An id not found in Grade.cad_noticia shows
                        // nothing, and the flag is released in finally.
                        WaitToDisplayNextMid();

                        ExibindoMidiaGradeZona1 = true;
                        cad_noticia noticia_fil =
                            Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia_fil != null)
                        {
                            // Runs on this worker thread; the method does its own dispatching, and
                            // for RSS it starts a further thread.
                            SetarConfiguracaoGradeNoticia(noticia_fil);

                            ZonaNoticia.Dispatcher.Invoke(new Action(() =>
                                {
                                    ZonaNoticia.Visibility = Visibility.Visible;
                                    ZonaVideo.Visibility = Visibility.Collapsed;
                                    ZonaImagem.Visibility = Visibility.Collapsed;
                                }));

                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
            finally
            {
                // The flag is cleared on every path, including an abort, when this call holds it,
                // so WaitToDisplayNextMid never waits forever on a media that failed.
                lock (lockZona1)
                {
                    if (donoZona1 == Thread.CurrentThread)
                    {
                        ExibindoMidiaGradeZona1 = false;
                        donoZona1 = null;
                    }
                }
                // For group or genre media, a running thgenero_midia is waited on for up to 500 ms
                // more after the zone is released.
                if (!midiaFromGrade)
                    if (thgenero_midia != null)
                        if (thgenero_midia.ThreadState == System.Threading.ThreadState.Running)
                            thgenero_midia.Join(500);
            }
        }

        /// <summary>
        /// Starts the endless zone-1 loop for the grade's own media and news, aborting an earlier
        /// table/media toggle thread first.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                if (thTabelaMidia != null)
                    thTabelaMidia.Abort();

                grade_midia_zona1 = new Thread(() =>
                    {
                        List<midia> midias = new List<midia>();
                        Action addMidiasGrade = new Action(() =>
                            {
                                // Only entries assigned to zone 1 are collected; the list is built
                                // once, when the thread starts.
                                List<cad_grade_midia> gradeMidiaZona1 = Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1);
                                foreach (cad_grade_midia gm in gradeMidiaZona1)
                                {
                                    midia m = new midia();
                                    m = this.GetMidiaClass(gm);
                                    midias.Add(m);
                                }
                            });

                        Action addNoticiaGrade = new Action(() =>
                            {
                                List<cad_grade_noticia> gradeNoticiaZona1 =
                                    Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1);
                                foreach (cad_grade_noticia gn in gradeNoticiaZona1)
                                {
                                    midia m = new midia();
                                    m = this.GetMidiaClass(gn);
                                    midias.Add(m);
                                }
                            });

                        // With the priority flag set, media come before news in every cycle;
                        // otherwise news come first.
                        if (Grade.zona1_prioridade_exibicao_midia)
                        {
                            addMidiasGrade();
                            addNoticiaGrade();
                        }
                        else
                        {
                            addNoticiaGrade();
                            addMidiasGrade();
                        }

                        bool contemTodas = false;
                        // With no zone-1 entries the thread ends here, and neither the toggle
                        // thread nor the loop starts.
                        if (midias.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(Grade.cad_grade_modelo.zona1))
                            {
                                string[] zonaVisualizacao = Grade.cad_grade_modelo.zona1.Split(';');
                                List<string> zonaVizualizacao = zonaVisualizacao.ToList();

                                contemTodas = zonaVizualizacao.Contains("V") && zonaVizualizacao.Contains("N") &&
                                    zonaVizualizacao.Contains("I") && zonaVizualizacao.Contains("T");

                                if (contemTodas)
                                {
                                    thTabelaMidia = new Thread(() =>
                                        {
                                            // Both spans default to 30 s.
                                            // tempo_exibicao_midia_tabela sets how long the media
                                            // zone stays visible, and exibir_midia_tabela_cada
                                            // sets how long the table stays visible.
                                            TimeSpan exibirMidiaTabelaCada = new TimeSpan(0, 0, 30);
                                            TimeSpan exibirMidiaTabelaPor = new TimeSpan(0, 0, 30);

                                            if (!string.IsNullOrEmpty(Grade.tempo_exibicao_midia_tabela))
                                            {
                                                string[] tab = Grade.tempo_exibicao_midia_tabela.Split(':');
                                                exibirMidiaTabelaCada = new TimeSpan(tab[0].ToInt(), tab[1].ToInt(), tab[2].ToInt());
                                            }

                                            if (!string.IsNullOrEmpty(Grade.exibir_midia_tabela_cada))
                                            {
                                                string[] tab = Grade.exibir_midia_tabela_cada.Split(':');
                                                exibirMidiaTabelaPor = new TimeSpan(tab[0].ToInt(), tab[1].ToInt(), tab[2].ToInt());
                                            }

                                            bool isFirst = true;
                                            while (true)
                                            {
                                                ZonaTabela.Dispatcher.Invoke(new Action(() =>
                                                    {
                                                        ZonaTabela.Visibility = Visibility.Visible;
                                                        ZonaMidia.Visibility = Visibility.Collapsed;
                                                    }));

                                                if (isFirst)
                                                {
                                                    // The first cycle keeps the table up 2 s longer.
                                                    // Joining the thread's own handle cannot end early
                                                    // through the thread finishing, so each Join here
                                                    // waits out its span.
                                                    thTabelaMidia.Join(TimeSpan.FromSeconds(2));
                                                    isFirst = false;
                                                }
                                                // The table stays visible for the span read from
                                                // exibir_midia_tabela_cada.
                                                thTabelaMidia.Join(exibirMidiaTabelaPor);

                                                ZonaTabela.Dispatcher.Invoke(new Action(() =>
                                                    {
                                                        ZonaTabela.Visibility = Visibility.Collapsed;
                                                        ZonaMidia.Visibility = Visibility.Visible;
                                                    }));

                                                // The media zone stays visible for the span read
                                                // from tempo_exibicao_midia_tabela, then the cycle
                                                // repeats.
                                                thTabelaMidia.Join(exibirMidiaTabelaCada);
                                            }
                                        });
                                    thTabelaMidia.Priority = ThreadPriority.Lowest;
                                    thTabelaMidia.Start();
                                }
                            }

                            // Cycles through the list forever; each entry waits its exibir_cada
                            // span before showing, so "00:01:00" adds a 60 s pause before that
                            // entry.
                            while (true)
                            {
                                foreach (midia md in midias)
                                {
                                    TimeSpan tempo_exibicao = new TimeSpan(0, 0, 0);
                                    TimeSpan exibir_midia_cada = new TimeSpan(0, 0, 0);
                                    MidiaType midiaType;

                                    if (!string.IsNullOrEmpty(md.tempo_exibicao))
                                    {
                                        string[] tab = md.tempo_exibicao.Split(':');
                                        tempo_exibicao = new TimeSpan(tab[0].ToInt(), tab[1].ToInt(), tab[2].ToInt());
                                    }

                                    if (!string.IsNullOrEmpty(md.exibir_cada))
                                    {
                                        string[] tab = md.exibir_cada.Split(':');
                                        exibir_midia_cada = new TimeSpan(
                                            tab[0].ToInt(), tab[1].ToInt(), tab[2].ToInt());
                                    }

                                    midiaType = Global.GetMidiaType(md.nome_midia);

                                    // Same rule as in ExibirMidiaEmZona1: a zero time is skipped
                                    // unless the entry is a video.
                                    if (tempo_exibicao.TotalSeconds > 0d || midiaType == MidiaType.Video)
                                    {

                                        grade_midia_zona1.Join(exibir_midia_cada);
                                        // Competes for zone 1 with the group-media thread;
                                        // whichever claims the flag first shows first.
                                        ExibirMidiaEmZona1(true, md);
                                    }
                                }
                            }
                        }
                    });

                grade_midia_zona1.Priority = ThreadPriority.Lowest;
                grade_midia_zona1.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
            finally
            {
                // This runs on the calling thread right after the new thread starts, not when that
                // thread ends, and it writes the flag outside lockZona1.
                ExibindoMidiaGradeZona1 = false;
            }
        }


        /// <summary>
        /// Pages a batch into stkTabelaPreco: rows are added one at a time, 80 ms apart, up to
        /// produto_layout_qtde_linha per page, and each full page is held for the paging time. For
        /// 30 products at 14 per page, i=14 triggers a pause and refills slots 0–13 in place with
        /// products 14–27; i=28 triggers a pause, then j = 30 − 28 = 2 &lt; 14 clears the stack,
        /// and products 28–29 fill slots 0–1.
        /// </summary>
        private void ExibirItensVisuais(List<tabela_cad_produto> listProdutos)
        {
            try
            {
                stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                    {
                        stkTabelaPreco.Children.Clear();
                    }));

                if (listProdutos.Count > 0)
                {
                    int qtdeAdicionadoEmlistaVisual = 0;
                    for (int i = 0; i < listProdutos.Count; i++)
                    {
                        // Row insertion is under way, so media that claims zone 1 now waits in
                        // SleepThreadZonaMidia.
                        this.sleepThreadZonaMidia = true;
                        if (qtdeAdicionadoEmlistaVisual < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                        {
                            int i2 = i;
                            stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                                {
                                    TabelaPrecoGridItemType type = TabelaPrecoGridItemType.ProdutoComum;
                                    // Promotion bounds and today are compared as dates only, with
                                    // both ends inclusive; a promotion from the 1st to the 10th
                                    // still applies on the 10th.
                                    DateTime promoDe =
                                        new DateTime(listProdutos[i2].preco_promo_de.Year,
                                            listProdutos[i2].preco_promo_de.Month,
                                            listProdutos[i2].preco_promo_de.Day);

                                    DateTime promoAte =
                                        new DateTime(listProdutos[i2].preco_promo_ate.Year,
                                            listProdutos[i2].preco_promo_ate.Month,
                                            listProdutos[i2].preco_promo_ate.Day);

                                    DateTime dataHoje = DateTime.Now;
                                    DateTime dtHoje = new DateTime(dataHoje.Year, dataHoje.Month, dataHoje.Day);

                                    if (promoDe <= dtHoje
                                        && promoAte >= dtHoje)
                                    {
                                        type = TabelaPrecoGridItemType.ProdutoEmPromocao;
                                    }

                                    ucTabelaPrecoGridItem ucProdItem =
                                        new ucTabelaPrecoGridItem(Grade.cad_tabela_preco,
                                            type, listProdutos[i2]);

                                    // Row height depends on the line count so that each page
                                    // totals about 533: 12 × 44.47 ≈ 533.6, 16 × 33.333 ≈ 533.3;
                                    // other counts get 31.333, and 17 × 31.333 ≈ 532.7.
                                    double stkItemHeight = 31.333;
                                    switch (Grade.cad_tabela_preco.produto_layout_qtde_linha)
                                    {
                                        case 12:
                                            stkItemHeight = 44.47;
                                            break;
                                        case 13:
                                            stkItemHeight = 41.07;
                                            break;
                                        case 14:
                                            stkItemHeight = 38.10;
                                            break;
                                        case 15:
                                            stkItemHeight = 35.50;
                                            break;
                                        case 16:
                                            stkItemHeight = 33.333;
                                            break;
                                    }

                                    ucProdItem.StkItemHeight = stkItemHeight;

                                    // A slot past the current children is appended, and an
                                    // existing slot is replaced in place, so a later page
                                    // overwrites the previous one row by row.
                                    if (qtdeAdicionadoEmlistaVisual > stkTabelaPreco.Children.Count - 1)
                                        stkTabelaPreco.Children.Add(ucProdItem);
                                    else
                                    {
                                        stkTabelaPreco.Children.RemoveAt(qtdeAdicionadoEmlistaVisual);
                                        stkTabelaPreco.Children.Insert(qtdeAdicionadoEmlistaVisual, ucProdItem);
                                    }
                                }));

                            System.Threading.Thread.Sleep(80);

                            qtdeAdicionadoEmlistaVisual++;
                        }
                        else
                        {
                            GC.Collect();
                            GC.WaitForFullGCComplete(3000);
                            // Row insertion has paused, so zone-1 media is not held back during
                            // the page wait.
                            this.sleepThreadZonaMidia = false;
                            // The page stays for tempo_paginacao ("hh:mm:ss") when paging time is
                            // enabled, otherwise for 15 s.
                            if (Grade.cad_tabela_preco.tempo_paginacao_ativado
                                && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                            {
                                string[] tab = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                                TimeSpan tempo_paginacao = new TimeSpan(
                                    tab[0].ToInt(), tab[1].ToInt(), tab[2].ToInt());
                                System.Threading.Thread.Sleep(tempo_paginacao);
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(15000);
                            }

                            qtdeAdicionadoEmlistaVisual = 0;
                            // Stepping back one makes the loop's increment revisit this product,
                            // which then goes into slot 0 of the next page.
                            i--;
                            int j = listProdutos.Count - (i + 1);
                            // j is the number of products still to show. When they do not fill a
                            // whole page, the stack is cleared so rows from the previous page do
                            // not remain under them.
                            if (j < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                            {
                                stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                                    {
                                        stkTabelaPreco.Children.Clear();
                                    }));
                            }
                        }
                    }
                    // The last, possibly partial, page gets the same pause before the walker moves
                    // on.
                    this.sleepThreadZonaMidia = false;
                    if (Grade.cad_tabela_preco.tempo_paginacao_ativado
                        && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                    {
                        string[] tab = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                        TimeSpan tempo_paginacao = new TimeSpan(
                            tab[0].ToInt(), tab[1].ToInt(), tab[2].ToInt());
                        System.Threading.Thread.Sleep(tempo_paginacao);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(15000);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
            finally
            {
                // Reset on every exit, including an abort, so zone-1 media is never left waiting
                // on this flag.
                this.sleepThreadZonaMidia = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread. Alignments are parsed ignoring case, and the gradients reuse the
        /// start and end points of the XAML brushes, so those brushes must be LinearGradientBrush.
        /// Any failure here skips the three start calls at the end.
        /// </summary>
        private void Load()
        {
            try
            {
                lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)
                    Enum.Parse(typeof(HorizontalAlignment),
                    Grade.cabecalho_layout_alinhamento_horizontal, true);
                lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)
                    Enum.Parse(typeof(VerticalAlignment),
                    Grade.cabecalho_layout_alinhamento_vertical, true);


                imgBarraEfeitoVidro.Visibility = Grade.cabecalho_layout_usar_efeito_vidro
                    ? System.Windows.Visibility.Visible
                    : System.Windows.Visibility.Hidden;

                Color top,
                        bottom;

                top = GetColor(Grade.cabecalho_bg_top_color);
                bottom = GetColor(Grade.cabecalho_bg_bottom_color);
                LinearGradientBrush bg = new LinearGradientBrush();
                bg.GradientStops.Add(new GradientStop(top, 0d));
                // The bottom stop at 0.87 leaves the last 13% of the background in the bottom
                // color.
                bg.GradientStops.Add(new GradientStop(bottom, 0.87d));

                LinearGradientBrush _temp_bg_val = (LinearGradientBrush)recFundoBackground.Fill;
                bg.StartPoint = _temp_bg_val.StartPoint;
                bg.EndPoint = _temp_bg_val.EndPoint;

                recFundoBackground.Fill = bg;

                top = GetColor(Grade.cabecalho_texto_top_color);
                bottom = GetColor(Grade.cabecalho_texto_bottom_color);
                LinearGradientBrush lbl = new LinearGradientBrush();
                lbl.GradientStops.Add(new GradientStop(top, 0d));
                lbl.GradientStops.Add(new GradientStop(bottom, 1d));

                LinearGradientBrush _temp_lbl_val = (LinearGradientBrush)lblDescricaoDepartamento.Foreground;
                lbl.StartPoint = _temp_lbl_val.StartPoint;
                lbl.EndPoint = _temp_lbl_val.EndPoint;
                lblDescricaoDepartamento.Foreground = lbl;

                lblDescricaoDepartamento.FontFamily = new FontFamily(Grade.cabecalho_texto_fonte_familia);
                lblDescricaoDepartamento.FontSize = Grade.cabecalho_texto_fonte_tamanho;
                lblDescricaoDepartamento.FontWeight = Grade.cabecalho_texto_fonte_negrito
                    ? System.Windows.FontWeights.Bold
                    : System.Windows.FontWeights.Normal;
                lblDescricaoDepartamento.FontStyle = Grade.cabecalho_texto_fonte_italico
                    ? System.Windows.FontStyles.Italic
                    : System.Windows.FontStyles.Normal;

                // Header first, then the zone-1 loop, then the price-list walker; both of the
                // latter return at once after starting their threads.
                AdicionarCabecalhoTabelaPreco();
                this.ExibirMidiaGradeZona1();
                AdicionarItemsTabelaPreco();

            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Parses decimal "r;g;b", so "255;128;0" gives R=255, G=128, B=0. Null or empty returns
        /// Gray; a value over 255 or fewer than three parts throws, is logged, and also returns
        /// Gray.
        /// </summary>
        private Color GetColor(string rgb)
        {
            Color _return = Colors.Gray;
            try
            {
                string[] rgbArray = new string[0];

                if (!string.IsNullOrEmpty(rgb))
                {
                    rgbArray = rgb.Split(';');
                    _return = Color.FromRgb(Convert.ToByte(rgbArray[0].ToInt()),
                        Convert.ToByte(rgbArray[1].ToInt()), Convert.ToByte(rgbArray[2].ToInt()));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
            return _return;
        }

        /// <summary>
        /// Applies a news item's layout and text to the news zone; the caller is a worker thread,
        /// so every UI change goes through Invoke.
        /// </summary>
        private void SetarConfiguracaoGradeNoticia(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;
                // An RSS item is fetched on its own thread: the first feed item becomes "host -
                // title", a new line and the description, or a fixed error text when the feed has
                // no item. That thread then writes the label itself.
                if (noticia.usa_rss)
                {
                    Thread th = new Thread(() =>
                        {
                            RssItem itemAtual =
                                RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();

                            if (itemAtual != null)
                            {
                                string link = string.Empty;
                                if (itemAtual.Link != null)
                                {
                                    if (itemAtual.Link.Host != null)
                                    {
                                        link = itemAtual.Link.Host.ToString() + " - ";
                                    }
                                }
                                content = link + itemAtual.Title + Environment.NewLine +
                                    itemAtual.Description;
                            }
                            else
                            {
                                content = "ERRO DE LEITURA RSS";
                            }

                            lblNoticia.Dispatcher.Invoke(new Action(() =>
                                lblNoticia.Text = content));
                        });
                    th.Priority = ThreadPriority.Highest;
                    th.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                ZonaNoticia.Dispatcher.Invoke(new Action(() =>
                    {
                        lblNoticia.Text = string.Empty;
                        lblNoticia.HorizontalAlignment = (HorizontalAlignment)
                            Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal,
                                true);
                        lblNoticia.VerticalAlignment = (VerticalAlignment)
                            Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical,
                                true);

                        Color top,
                            bottom;

                        top = GetColor(noticia.bg_top_color);
                        bottom = GetColor(noticia.bg_bottom_color);
                        LinearGradientBrush _tmp_bg_val = new LinearGradientBrush();
                        _tmp_bg_val.GradientStops.Add(new GradientStop(top, 0d));
                        _tmp_bg_val.GradientStops.Add(new GradientStop(bottom, 0.87d));

                        LinearGradientBrush _temp_bg_val = (LinearGradientBrush)recFundoBackgroundNoticia.Fill;
                        _tmp_bg_val.StartPoint = _temp_bg_val.StartPoint;
                        _tmp_bg_val.EndPoint = _temp_bg_val.EndPoint;

                        recFundoBackgroundNoticia.Fill = _tmp_bg_val;

                        top = GetColor(noticia.texto_top_color);
                        bottom = GetColor(noticia.texto_bottom_color);
                        LinearGradientBrush _tmp_lbl_val = new LinearGradientBrush();
                        _tmp_lbl_val.GradientStops.Add(new GradientStop(top, 0d));
                        _tmp_lbl_val.GradientStops.Add(new GradientStop(bottom, 1d));

                        // Both branches give the text gradient the background brush's direction;
                        // the solid-brush branch covers the first call, while lblNoticia still has
                        // a plain foreground.
                        if (lblNoticia.Foreground is SolidColorBrush)
                        {
                            SolidColorBrush _temp_solid_lbl_val = (SolidColorBrush)lblNoticia.Foreground;
                            _tmp_lbl_val.StartPoint = _temp_bg_val.StartPoint;
                            _tmp_lbl_val.EndPoint = _temp_bg_val.EndPoint;

                            lblNoticia.Foreground = _tmp_lbl_val;
                        }
                        else
                        {
                            LinearGradientBrush _temp_lbl_val = (LinearGradientBrush)lblNoticia.Foreground;
                            _tmp_lbl_val.StartPoint = _temp_bg_val.StartPoint;
                            _tmp_lbl_val.EndPoint = _temp_bg_val.EndPoint;

                            lblNoticia.Foreground = _tmp_lbl_val;
                        }
                        lblNoticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                        lblNoticia.FontSize = noticia.texto_fonte_tamanho;
                        lblNoticia.FontWeight = noticia.texto_fonte_negrito
                            ? System.Windows.FontWeights.Bold
                            : System.Windows.FontWeights.Normal;
                        lblNoticia.FontStyle = noticia.texto_fonte_italico
                            ? System.Windows.FontStyles.Italic
                            : System.Windows.FontStyles.Normal;
                        lblNoticia.Text = content;
                    }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Aborts every tracked worker thread; an exception from any Abort is swallowed, and the
        /// threads after it in this block are then not aborted.
        /// </summary>
        public void DisposeThreads()
        {
            try
            {
                if (thExibeItens != null)
                    thExibeItens.Abort();

                if (thgenero_midia != null)
                    thgenero_midia.Abort();

                if (grade_midia_zona1 != null)
                    grade_midia_zona1.Abort();

                if (thTabelaMidia != null)
                    thTabelaMidia.Abort();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Load needs the XAML elements in place, so it runs from the Loaded event.
        /// </summary>
        private void ucMODELO3_Loaded(object sender, RoutedEventArgs e)
        {
            Load();
        }

        /// <summary>
        /// Escape stops the worker threads before closing the owner window, so no thread keeps
        /// dispatching to a closed window.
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
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
        }
    }
}
