/*
 * Runs a looping screen with a product table, a department title, and two media zones, all fed
 * from the Grade object. When the control loads, Load styles the title from Grade and adds the
 * table header. It then starts one endless playlist thread per zone and a thread that walks genero
 * → grupo → subgrupo, paging each level's products into stkTabelaPreco. The product pager sets
 * sleepThreadZonaMidia while it fills rows, and the media players wait on that flag for a bounded
 * time. In zone 1, the grade playlist and the per-group thread thgenero_midia compete, and
 * ExibindoMidiaGradeZona1/donoZona1 under lockZona1 decide which one plays. Every UI change from
 * these threads goes through Dispatcher.Invoke, and Escape calls DisposeThreads to abort the
 * tracked threads before the owner window closes.
 */
using Argotic.Syndication;
using Draberix.Class;
using Draberix.Database;
using Draberix.Forms;
using Draberix.Framework.Core.Db;
using Draberix.Model.Core.Applications;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Draberix.Solus.MidiaIndoor
{
    public partial class ucMODELO5 : UserControl
    {
        private DatabaseConnection db;

        /// <summary>
        /// Only stores the owner and grade and hooks Loaded. No display work runs here, because
        /// Load needs the named XAML elements, which exist only after InitializeComponent and
        /// loading.
        /// </summary>
        public ucMODELO5(Window owner, cad_grade grade, DatabaseConnection database)
        {
            InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(ucMODELO5_Loaded);
            this.Owner  = owner;
            this.Grade = grade;
        }

        /// <summary>
        /// Indica que a exibicao dos itens da tabela de preco terminou
        /// </summary>
        public Boolean EndShow { get; set; }
        /// <summary>
        /// Window that UserControl_KeyDown closes on Escape, after the threads have been aborted.
        /// </summary>
        public Window Owner { get; set; }
        /// <summary>
        /// Source of every list, layout setting and media entry used here.
        /// ListaDepartamentoConfigurado changes its genero, grupo and subgrupo entries in place
        /// before the product walk reads them.
        /// </summary>
        public cad_grade Grade { get; set; }

        #region Threads

        /// <summary>
        /// Thread que exibe os itens da tabela de preco na tela
        /// </summary>
        public Thread thExibeItens { get; set; }

        /// <summary>
        /// Thread que exibe as midias do genero
        /// </summary>
        public Thread thgenero_midia { get; set; }

        /// <summary>
        /// Thread que exibe a grade de noticias ou imagem na zona 1
        /// </summary>
        public Thread grade_midia_zona1 { get; set; }

        /// <summary>
        /// Thread que exibe a grade de noticias ou imagem na zona 2
        /// </summary>
        public Thread grade_midia_zona2 { get; set; }

        #endregion

        #region Metodos de classe

        /// <summary>
        /// Set to true by ExibirItensVisuais while it adds product rows, and false while a page is
        /// held and in its finally. SleepThreadZonaMidia polls it so both zones delay new media
        /// while rows are being built.
        /// </summary>
        bool sleepThreadZonaMidia = false;
        int waitSleepProcessForMidia = 700;
        /// <summary>
        /// True while some thread holds zone 1. It is taken in WaitToDisplayNextMid under lockZona1
        /// and cleared in ExibirMidiaEmZona1's finally only by the thread recorded in donoZona1.
        /// </summary>
        bool ExibindoMidiaGradeZona1 = false;
        /// <summary>
        /// Guards the test-and-set of ExibindoMidiaGradeZona1 together with donoZona1, so two
        /// players cannot both see the zone as free.
        /// </summary>
        readonly object lockZona1 = new object();
        /// <summary>
        /// Thread that last claimed zone 1. The release in ExibirMidiaEmZona1 compares against it,
        /// so a call that returned early without claiming (missing file, empty time) cannot free
        /// another thread's claim.
        /// </summary>
        Thread donoZona1;

        /// <summary>
        /// Wraps a genero media entry for ExibirMidiaEmZona1. Zone -1 and a zero exibir_cada mark
        /// it as unscheduled, since these items are played one after another by thgenero_midia
        /// rather than by a zone playlist.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia e = new midia();
            e.cod_zona = -1;
            e.exibir_cada = "00:00:00";
            e.id_cad_grade = Grade.id_cad_grade;
            e.id_cad_noticia = -1;
            e.nome_midia = m.nome_midia;
            e.tempo_exibicao = m.tempo_exibicao;
            e.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            e.TipoMidia = TipoMidia.VideoImagem;
            return e;
        }

        /// <summary>
        /// Same mapping as the genero overload, for media attached to a grupo. The grade id comes
        /// from the current Grade, not from the entry.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia e = new midia();
            e.cod_zona = -1;
            e.exibir_cada = "00:00:00";
            e.id_cad_grade = Grade.id_cad_grade;
            e.id_cad_noticia = -1;
            e.nome_midia = m.nome_midia;
            e.tempo_exibicao = m.tempo_exibicao;
            e.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            e.TipoMidia = TipoMidia.VideoImagem;
            return e;
        }

        /// <summary>
        /// Grade playlist media keep their own zone, interval and grade id. id_cad_noticia -1 and
        /// TipoMidia.VideoImagem send them down the file branch of the zone players.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia e = new midia();
            e.cod_zona = m.cod_zona;
            e.exibir_cada = m.exibir_cada;
            e.id_cad_grade = m.id_cad_grade;
            e.id_cad_noticia = -1;
            e.nome_midia = m.nome_midia;
            e.tempo_exibicao = m.tempo_exibicao;
            e.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            e.TipoMidia = TipoMidia.VideoImagem;
            return e;
        }

        /// <summary>
        /// News entries carry no file name and no fill mode. TipoMidia.Noticia makes the zone
        /// players look the text up in Grade.cad_noticia by id_cad_noticia instead of opening a
        /// file.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia e = new midia();
            e.cod_zona = m.cod_zona;
            e.exibir_cada = m.exibir_cada;
            e.id_cad_grade = m.id_cad_grade;
            e.id_cad_noticia = m.id_cad_noticia;
            e.nome_midia = null;
            e.tempo_exibicao = m.tempo_exibicao;
            e.tipo_preenchimento_midia = null;
            e.TipoMidia = TipoMidia.Noticia;
            return e;
        }

        /// <summary>
        /// Replaces whatever is in stkTabelaPrecoCabecalho with a single new header row built from
        /// Grade.cad_tabela_preco. Clearing first keeps exactly one header when it is called twice
        /// (from Load and again from AdicionarItemsTabelaPreco). It touches Children directly, so
        /// it must run on the UI thread, as both shown callers do.
        /// </summary>
        public void AdicionarCabecalhoTabelaPreco()
        {
            try
            {
                lock (this)
                {
                    ucTabelaPrecoGridItem cabecalho = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, TabelaPrecoGridItemType.Cabecalho, null);
                    stkTabelaPrecoCabecalho.Children.Clear();
                    stkTabelaPrecoCabecalho.Children.Add(cabecalho);
                }
            }
            catch (Exception ex)
            {
                // ThreadAbortException is how this control stops its threads, so it is not logged.
                // Every other exception is logged and ignored.
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Clears the rows, redraws the header, aborts the running product and group-media threads,
        /// and starts a fresh thExibeItens that walks the whole hierarchy once. The method returns
        /// at once. EndShow becomes true only when that walk finishes without being aborted.
        /// </summary>
        public void AdicionarItemsTabelaPreco()
        {
            try
            {
                stkTabelaPreco.Children.Clear();
                AdicionarCabecalhoTabelaPreco();
                // Any error from aborting the old threads is swallowed, so the restart always goes
                // on. thgenero_midia is nulled so ExibeImagem later starts from a clean state.
                try
                {
                    if (thgenero_midia != null)
                    {
                        thgenero_midia.Abort();
                        thgenero_midia = null;
                    }
                    if (thExibeItens != null) thExibeItens.Abort();
                }
                catch
                {
                }
                thExibeItens = new Thread(new ThreadStart(delegate()
                {
                    // With no department configuration, the thread does no walk and only sets
                    // EndShow.
                    if (Grade.cad_tabela_preco_departamento != null && Grade.cad_tabela_preco_departamento.Count > 0)
                    {
                        // Applies the department overrides (inativo, display times) before the
                        // walk, so the inactive checks below see the configured values.
                        ListaDepartamentoConfigurado();
                        // Working copy: each level removes the products it has just shown, so a
                        // product appears at most once, under the level its three codes match
                        // exactly. For example, (genero 3, 0, 0) shows on genero 3's own page, (3,
                        // 5, 0) under grupo 5, and (3, 5, 7) under subgrupo 7. Products whose
                        // codes match no active level are never shown.
                        List<tabela_cad_produto> produtos = new List<tabela_cad_produto>(Grade.tabela_cad_produtos);
                        for (Int32 i = 0; i < Grade.generos.Count; i++)
                        {
                            tabela_cad_genero genero = Grade.generos[i];
                            if (genero.inativo) continue;

                            // FindAll and RemoveAll use the same predicate, so exactly the
                            // products that were taken leave the working copy.
                            List<tabela_cad_produto> produtosGenero = produtos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                            produtos.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                            if (produtosGenero.Count > 0)
                            {
                                // The label belongs to the UI thread. Invoke is synchronous, so
                                // the title is up before the first row of this level appears.
                                lblDescricaoDepartamento.Dispatcher.Invoke(new Action(delegate()
                                {
                                    lblDescricaoDepartamento.Content = genero.descricao;
                                }));
                                // Blocks this thread through every page of these products plus the
                                // final hold, so the next level starts only after that.
                                ExibirItensVisuais(produtosGenero);
                            }

                            // Grupos are filtered from the full Grade list. Only products are
                            // consumed from the working copy.
                            List<tabela_cad_grupo> grupos = Grade.grupos.FindAll(grp => grp.cod_genero == genero.cod_genero);
                            for (Int32 j = 0; j < grupos.Count; j++)
                            {
                                tabela_cad_grupo grupo = grupos[j];
                                if (grupo.inativo) continue;

                                List<tabela_cad_produto> produtosGrupo = produtos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);
                                produtos.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);
                                if (produtosGrupo.Count > 0)
                                {
                                    lblDescricaoDepartamento.Dispatcher.Invoke(new Action(delegate()
                                    {
                                        lblDescricaoDepartamento.Content = grupo.descricao;
                                    }));
                                    // Starts this group's media in zone 1 so it plays alongside
                                    // the product pages. A genero-only page does not change zone
                                    // 1.
                                    ExibeImagem(grupo, genero);
                                    ExibirItensVisuais(produtosGrupo);
                                }

                                // Subgrupos are matched on both the genero and grupo codes,
                                // because subgroup codes alone are not used as a unique key
                                // anywhere here.
                                List<tabela_cad_subgrupo> subgrupos = Grade.subgrupos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo);
                                for (Int32 k = 0; k < subgrupos.Count; k++)
                                {
                                    tabela_cad_subgrupo subgrupo = subgrupos[k];
                                    if (subgrupo.inativo) continue;

                                    List<tabela_cad_produto> produtosSubgrupo = produtos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);
                                    produtos.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);
                                    if (produtosSubgrupo.Count > 0)
                                    {
                                        lblDescricaoDepartamento.Dispatcher.Invoke(new Action(delegate()
                                        {
                                            lblDescricaoDepartamento.Content = subgrupo.descricao;
                                        }));
                                        // Each subgroup that has products restarts the same group
                                        // and genero media sequence from its first item.
                                        ExibeImagem(grupo, genero);
                                        ExibirItensVisuais(produtosSubgrupo);
                                    }
                                    else
                                    {
                                        // Moves on to the next subgroup when this active
                                        // subgroup has no products, so later subgroups of the
                                        // same group are still shown in this pass.
                                        continue;
                                    }
                                }

                                // After the group's subgroups, any leftover group media thread is
                                // stopped so it does not run into the next group's pages.
                                if (thgenero_midia != null && thgenero_midia.IsAlive)
                                {
                                    thgenero_midia.Abort();
                                }
                            }
                        }
                    }
                    // Reached only after the whole walk. An aborted thread leaves EndShow
                    // unchanged.
                    EndShow = true;
                }));
                thExibeItens.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Copies tempo_exibicao, tempo_exibicao_fixo and inativo from each department row onto the
        /// matching Grade entry. The target kind depends on which codes are zero: (g,0,0) is a
        /// genero, (g,p,0) a grupo, (g,p,s) a subgrupo. Rows with genero 0, or shaped like (g,0,s),
        /// match nothing. When two rows name the same target, the later one wins. Example: row
        /// (2,4,0) with inativo true makes the walk skip grupo 4 of genero 2.
        /// </summary>
        private void ListaDepartamentoConfigurado()
        {
            int codgen = 0;
            int codgrp = 0;
            int codsgrp = 0;
            string tempoExibicao;
            bool tempoExibicaoFixo, inativo;
            for (Int32 n = 0; n < Grade.cad_tabela_preco_departamento.Count; n++)
            {
                codgen = Grade.cad_tabela_preco_departamento[n].cod_genero;
                codgrp = Grade.cad_tabela_preco_departamento[n].cod_grupo;
                codsgrp = Grade.cad_tabela_preco_departamento[n].cod_subgrupo;
                tempoExibicao = Grade.cad_tabela_preco_departamento[n].tempo_exibicao;
                tempoExibicaoFixo = Grade.cad_tabela_preco_departamento[n].tempo_exibicao_fixo;
                inativo = Grade.cad_tabela_preco_departamento[n].inativo;

                if (codgen != 0 && codgrp == 0 && codsgrp == 0)
                {
                    tabela_cad_genero genero = Grade.generos.FirstOrDefault(g => g.cod_genero == codgen);
                    if (genero != null)
                    {
                        genero.tempo_exibicao = tempoExibicao;
                        genero.inativo = inativo;
                        genero.tempo_exibicao_fixo = tempoExibicaoFixo;
                        int indice = Grade.generos.IndexOf(genero);
                        Grade.generos[indice] = genero;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp == 0)
                {
                    tabela_cad_grupo grupo = Grade.grupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp);
                    if (grupo != null)
                    {
                        grupo.tempo_exibicao = tempoExibicao;
                        grupo.inativo = inativo;
                        grupo.tempo_exibicao_fixo = tempoExibicaoFixo;
                        int indice = Grade.grupos.IndexOf(grupo);
                        Grade.grupos[indice] = grupo;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp != 0)
                {
                    tabela_cad_subgrupo subgrupo = Grade.subgrupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp && g.cod_subgrupo == codsgrp);
                    if (subgrupo != null)
                    {
                        subgrupo.tempo_exibicao = tempoExibicao;
                        subgrupo.inativo = inativo;
                        subgrupo.tempo_exibicao_fixo = tempoExibicaoFixo;
                        int indice = Grade.subgrupos.IndexOf(subgrupo);
                        Grade.subgrupos[indice] = subgrupo;
                    }
                }
            }
        }

        /// <summary>
        /// Restarts zone 1 media for a new group. The old thread is aborted whenever it is still
        /// alive, including while it is sleeping or joined.
        /// </summary>
        private void ExibeImagem(tabela_cad_grupo grupo, tabela_cad_genero genero)
        {
            if (thgenero_midia != null && thgenero_midia.IsAlive)
            {
                thgenero_midia.Interrupt();
                thgenero_midia.Abort();
            }
            // The new thread plays the group's media first, then the genero's media, each once and
            // in list order. It passes midiaFromGrade false, so each item competes with the zone 1
            // playlist for the zone and is followed by the pause in ExibirMidiaEmZona1's finally.
            thgenero_midia = new Thread(new ThreadStart(delegate()
            {
                foreach (cad_grupo_midia grupoMidia in Grade.grupo_midias.FindAll(m => m.id_cad_grupo == grupo.id_cad_grupo))
                {
                    midia item = GetMidiaClass(grupoMidia);
                    ExibirMidiaEmZona1(false, item);
                }
                foreach (cad_genero_midia generoMidia in Grade.genero_midias.FindAll(m => m.id_cad_genero == genero.id_cad_genero))
                {
                    midia item = GetMidiaClass(generoMidia);
                    ExibirMidiaEmZona1(false, item);
                }
            }));
            // Lowest priority, like the zone playlists, so these threads yield CPU to the UI and
            // the RSS fetch.
            thgenero_midia.Priority = ThreadPriority.Lowest;
            thgenero_midia.Start();
        }

        /// <summary>
        /// Blocks until this thread owns zone 1. The free-check and the claim happen together under
        /// lockZona1, and the owner is recorded for the later release. While the zone is busy, it
        /// waits up to 325 ms on thgenero_midia when that thread is running or sleeping. Otherwise
        /// it retries at once. After claiming, it also defers to product row building through
        /// SleepThreadZonaMidia.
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
                if (thgenero_midia != null && (thgenero_midia.ThreadState == System.Threading.ThreadState.Running || thgenero_midia.ThreadState == System.Threading.ThreadState.WaitSleepJoin)) thgenero_midia.Join(325);
            }
            SleepThreadZonaMidia();
        }

        /// <summary>
        /// Waits while product rows are being added, in at most four rounds. Each round joins
        /// thgenero_midia for up to 275 ms if it is running or sleeping, so the worst case is about
        /// 4 × 275 = 1100 ms. If that thread is absent or stopped, the four rounds pass
        /// immediately. The loop ends early as soon as the flag clears.
        /// </summary>
        private void SleepThreadZonaMidia()
        {
            int tentativas = 0;
            while (sleepThreadZonaMidia && tentativas < 4)
            {
                if (thgenero_midia != null && (thgenero_midia.ThreadState == System.Threading.ThreadState.Running || thgenero_midia.ThreadState == System.Threading.ThreadState.WaitSleepJoin)) thgenero_midia.Join(275);
                tentativas++;
            }
        }

        /// <summary>
        /// Shows one item in zone 1 and keeps the calling thread busy for its display time.
        /// tempo_exibicao is read as "hh:mm:ss", so "00:00:15" gives 15 s. An item with an empty
        /// time does nothing. A value with fewer than three parts throws inside the try and is
        /// logged.
        /// </summary>
        private void ExibirMidiaEmZona1(bool midiaFromGrade, midia midia)
        {
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    string[] tempoSplit = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempoSplit[0]), ConvertValue.ToInt(tempoSplit[1]), ConvertValue.ToInt(tempoSplit[2]));
                    MidiaType tipoArquivo = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // Images need a positive time. Videos play even with a zero time, because
                        // the time is replaced by the video's own duration below.
                        if (tp_tempo_exib.TotalSeconds > 0 || tipoArquivo == MidiaType.Video)
                        {
                            // A missing file skips the item before any claim, so zone 1 stays with
                            // whoever holds it.
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {
                                // Claims the zone before touching any zone 1 element.
                                WaitToDisplayNextMid();
                                switch (tipoArquivo)
                                {
                                    case MidiaType.Video:
                                        {
                                            ExibindoMidiaGradeZona1 = true;
                                            Zona1Imagem.Dispatcher.Invoke(new Action(delegate()
                                            {
                                                // The video is loaded collapsed and muted, then
                                                // started. tp_tempo_exib is overwritten with the
                                                // video's duration. Invoke is synchronous, so the
                                                // Sleep below already sees that duration.
                                                Zona1Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                                Zona1Video.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
                                                Zona1Video.Stretch = Stretch.Fill;
                                                Zona1Video.Visibility = Visibility.Collapsed;
                                                Zona1Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                                Zona1Video.Volume = 0;
                                                Zona1Video.Source = new Uri(caminhoMidia);
                                                tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                                Zona1Video.Play();
                                            }));
                                            // Waits about 1 s (2 × 500 ms) with the video still
                                            // collapsed before showing it. The zone is therefore
                                            // held for this second plus the video's duration.
                                            for (byte espera = 0; espera < 2; espera++)
                                            {
                                                Thread.Sleep(500);
                                            }
                                            Zona1Imagem.Dispatcher.Invoke(new Action(delegate()
                                            {
                                                Zona1Video.Visibility = Visibility.Visible;
                                                Zona1Imagem.Visibility = Visibility.Collapsed;
                                                Zona1Noticia.Visibility = Visibility.Collapsed;
                                            }));
                                            break;
                                        }
                                    case MidiaType.Imagem:
                                        {
                                            ExibindoMidiaGradeZona1 = true;
                                            Zona1Imagem.Dispatcher.Invoke(new Action(delegate()
                                            {
                                                BitmapImage imagem = new BitmapImage();
                                                imagem.BeginInit();
                                                // The bitmap is read fully on load, so the file stream
                                                // is closed straight after.
                                                imagem.CacheOption = BitmapCacheOption.OnLoad;
                                                using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                                {
                                                    imagem.StreamSource = fs;
                                                    imagem.EndInit();
                                                }
                                                // tipo_preenchimento_midia must name a Stretch value
                                                // exactly, since this parse is case-sensitive.
                                                // Anything else throws; the exception is logged, and
                                                // the item gets no display time.
                                                Zona1Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                                Zona1Imagem.Source = imagem;
                                                Zona1Noticia.Visibility = Visibility.Collapsed;
                                                Zona1Video.Visibility = Visibility.Collapsed;
                                                Zona1Imagem.Visibility = Visibility.Visible;
                                            }));
                                            break;
                                        }
                                }
                                // Holds the zone for the display time. A file type that is neither
                                // video nor image changes nothing on screen but still sleeps.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News claims the zone without any file check. If the id is not found in
                        // Grade.cad_noticia, the claim is released in finally without waiting.
                        WaitToDisplayNextMid();
                        ExibindoMidiaGradeZona1 = true;
                        cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            // Called from this background thread; the method marshals its own UI
                            // work onto the dispatcher.
                            SetarConfiguracaoGradeNoticiaZona1(noticia);
                            Zona1Noticia.Dispatcher.Invoke(new Action(delegate()
                            {
                                Zona1Noticia.Visibility = Visibility.Visible;
                                Zona1Video.Visibility = Visibility.Collapsed;
                                Zona1Imagem.Visibility = Visibility.Collapsed;
                            }));
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
            finally
            {
                // Runs even when the thread is aborted, so an aborted group-media thread still
                // frees zone 1. Only the owner releases, so a call that never claimed leaves
                // another player's claim in place.
                lock (lockZona1)
                {
                    if (donoZona1 == Thread.CurrentThread)
                    {
                        ExibindoMidiaGradeZona1 = false;
                        donoZona1 = null;
                    }
                }
                // For group media, this is called on the ExibeImagem thread, whose own state is
                // Running. Joining itself therefore waits the full 500 ms, spacing consecutive
                // group items apart.
                if (!midiaFromGrade)
                {
                    if (thgenero_midia != null && thgenero_midia.ThreadState == System.Threading.ThreadState.Running) thgenero_midia.Join(500);
                }
            }
        }

        /// <summary>
        /// Builds the zone 1 playlist once from Grade and replays it forever on a background
        /// thread, until DisposeThreads aborts it. If zona1_prioridade_exibicao_midia is true,
        /// grade media come before news; otherwise news comes first. With no zone 1 entries, the
        /// thread ends at once.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                grade_midia_zona1 = new Thread(new ThreadStart(delegate()
                {
                    List<midia> midias = new List<midia>();
                    Action adicionarMidias = new Action(delegate()
                    {
                        foreach (cad_grade_midia gradeMidia in Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1))
                        {
                            midias.Add(GetMidiaClass(gradeMidia));
                        }
                    });
                    Action adicionarNoticias = new Action(delegate()
                    {
                        foreach (cad_grade_noticia gradeNoticia in Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1))
                        {
                            midias.Add(GetMidiaClass(gradeNoticia));
                        }
                    });
                    if (Grade.zona1_prioridade_exibicao_midia)
                    {
                        adicionarMidias();
                        adicionarNoticias();
                    }
                    else
                    {
                        adicionarNoticias();
                        adicionarMidias();
                    }
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (midia item in midias)
                            {
                                // Missing times count as zero, so an item with no exibir_cada
                                // plays without a delay.
                                TimeSpan tempoExibicao = new TimeSpan(0, 0, 0);
                                TimeSpan exibirCada = new TimeSpan(0, 0, 0);
                                if (!string.IsNullOrEmpty(item.tempo_exibicao))
                                {
                                    string[] tempoSplit = item.tempo_exibicao.Split(':');
                                    tempoExibicao = new TimeSpan(ConvertValue.ToInt(tempoSplit[0]), ConvertValue.ToInt(tempoSplit[1]), ConvertValue.ToInt(tempoSplit[2]));
                                }
                                if (!string.IsNullOrEmpty(item.exibir_cada))
                                {
                                    string[] cadaSplit = item.exibir_cada.Split(':');
                                    exibirCada = new TimeSpan(ConvertValue.ToInt(cadaSplit[0]), ConvertValue.ToInt(cadaSplit[1]), ConvertValue.ToInt(cadaSplit[2]));
                                }
                                MidiaType tipoArquivo = Global.GetMidiaType(item.nome_midia);
                                // Items with a zero display time are skipped on every pass, unless
                                // their file is a video.
                                if (tempoExibicao.TotalSeconds > 0 || tipoArquivo == MidiaType.Video)
                                {
                                    // The thread joins itself, which can never complete, so this
                                    // simply waits the exibir_cada interval. For example,
                                    // "00:01:00" waits 60 s before the item is shown.
                                    grade_midia_zona1.Join(exibirCada);
                                    // midiaFromGrade true skips the extra 500 ms pause that group
                                    // media get in the finally.
                                    ExibirMidiaEmZona1(true, item);
                                }
                            }
                        }
                    }
                }));
                // Lowest priority, so playback yields to the UI and to the product pager.
                grade_midia_zona1.Priority = ThreadPriority.Lowest;
                grade_midia_zona1.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
            finally
            {
                ExibindoMidiaGradeZona1 = false;
            }
        }

        /// <summary>
        /// Same display rules as ExibirMidiaEmZona1, for zone 2. There is no claim or lock, because
        /// the only shown caller is grade_midia_zona2. It still defers to product row building
        /// through SleepThreadZonaMidia, waiting at most about 1.1 s.
        /// </summary>
        private void ExibirMidiaEmZona2(bool midiaFromGrade, midia midia)
        {
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    string[] tempoSplit = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempoSplit[0]), ConvertValue.ToInt(tempoSplit[1]), ConvertValue.ToInt(tempoSplit[2]));
                    MidiaType tipoArquivo = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        if (tp_tempo_exib.TotalSeconds > 0 || tipoArquivo == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {
                                // Only the product-paging wait applies here; there is no zone
                                // ownership to take.
                                SleepThreadZonaMidia();
                                switch (tipoArquivo)
                                {
                                    case MidiaType.Video:
                                        {
                                            Zona2Imagem.Dispatcher.Invoke(new Action(delegate()
                                            {
                                                Zona2Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                                Zona2Video.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
                                                Zona2Video.Stretch = Stretch.Fill;
                                                Zona2Video.Visibility = Visibility.Collapsed;
                                                Zona2Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                                Zona2Video.Volume = 0;
                                                Zona2Video.Source = new Uri(caminhoMidia);
                                                tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                                Zona2Video.Play();
                                            }));
                                            // The same roughly 1 s of hidden playback as in zone 1
                                            // happens before the video is revealed, so the zone is
                                            // busy for that second plus the video's duration.
                                            for (byte espera = 0; espera < 2; espera++)
                                            {
                                                Thread.Sleep(500);
                                            }
                                            Zona2Video.Dispatcher.Invoke(new Action(delegate()
                                            {
                                                Zona2Video.Visibility = Visibility.Visible;
                                                Zona2Imagem.Visibility = Visibility.Collapsed;
                                                Zona2Noticia.Visibility = Visibility.Collapsed;
                                            }));
                                            break;
                                        }
                                    case MidiaType.Imagem:
                                        {
                                            Zona2Imagem.Dispatcher.Invoke(new Action(delegate()
                                            {
                                                BitmapImage imagem = new BitmapImage();
                                                imagem.BeginInit();
                                                imagem.CacheOption = BitmapCacheOption.OnLoad;
                                                using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                                {
                                                    imagem.StreamSource = fs;
                                                    imagem.EndInit();
                                                }
                                                // Case-sensitive parse: an unknown fill mode throws,
                                                // the exception is logged, and the image is not
                                                // shown.
                                                Zona2Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                                Zona2Imagem.Source = imagem;
                                                Zona2Noticia.Visibility = Visibility.Collapsed;
                                                Zona2Video.Visibility = Visibility.Collapsed;
                                                Zona2Imagem.Visibility = Visibility.Visible;
                                            }));
                                            break;
                                        }
                                }
                                // Holds zone 2 for the item's display time, or for the video's
                                // duration.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News shows only if its id exists in Grade.cad_noticia. Otherwise the
                        // method returns without waiting.
                        SleepThreadZonaMidia();
                        cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            SetarConfiguracaoGradeNoticiaZona2(noticia);
                            Zona2Noticia.Dispatcher.Invoke(new Action(delegate()
                            {
                                Zona2Noticia.Visibility = Visibility.Visible;
                                Zona2Video.Visibility = Visibility.Collapsed;
                                Zona2Imagem.Visibility = Visibility.Collapsed;
                            }));
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Zone 2 playlist, built and looped exactly like zone 1's. Order is set by
        /// zona2_prioridade_exibicao_midia, and exibir_cada is again waited by joining its own
        /// thread.
        /// </summary>
        private void ExibirMidiaGradeZona2()
        {
            try
            {
                grade_midia_zona2 = new Thread(new ThreadStart(delegate()
                {
                    List<midia> midias = new List<midia>();
                    Action adicionarMidias = new Action(delegate()
                    {
                        foreach (cad_grade_midia gradeMidia in Grade.cad_grade_midia.FindAll(g => g.cod_zona == 2))
                        {
                            midias.Add(GetMidiaClass(gradeMidia));
                        }
                    });
                    Action adicionarNoticias = new Action(delegate()
                    {
                        foreach (cad_grade_noticia gradeNoticia in Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 2))
                        {
                            midias.Add(GetMidiaClass(gradeNoticia));
                        }
                    });
                    if (Grade.zona2_prioridade_exibicao_midia)
                    {
                        adicionarMidias();
                        adicionarNoticias();
                    }
                    else
                    {
                        adicionarNoticias();
                        adicionarMidias();
                    }
                    // An empty zone 2 playlist lets the thread end immediately.
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (midia item in midias)
                            {
                                TimeSpan tempoExibicao = new TimeSpan(0, 0, 0);
                                TimeSpan exibirCada = new TimeSpan(0, 0, 0);
                                if (!string.IsNullOrEmpty(item.tempo_exibicao))
                                {
                                    string[] tempoSplit = item.tempo_exibicao.Split(':');
                                    tempoExibicao = new TimeSpan(ConvertValue.ToInt(tempoSplit[0]), ConvertValue.ToInt(tempoSplit[1]), ConvertValue.ToInt(tempoSplit[2]));
                                }
                                if (!string.IsNullOrEmpty(item.exibir_cada))
                                {
                                    string[] cadaSplit = item.exibir_cada.Split(':');
                                    exibirCada = new TimeSpan(ConvertValue.ToInt(cadaSplit[0]), ConvertValue.ToInt(cadaSplit[1]), ConvertValue.ToInt(cadaSplit[2]));
                                }
                                MidiaType tipoArquivo = Global.GetMidiaType(item.nome_midia);
                                if (tempoExibicao.TotalSeconds > 0 || tipoArquivo == MidiaType.Video)
                                {
                                    // Self-join used as a delay of exibir_cada before each
                                    // showing.
                                    grade_midia_zona2.Join(exibirCada);
                                    ExibirMidiaEmZona2(true, item);
                                }
                            }
                        }
                    }
                }));
                grade_midia_zona2.Priority = ThreadPriority.Lowest;
                grade_midia_zona2.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Styles the department title from Grade, then starts the display in order: header, zone 1
        /// playlist, zone 2 playlist, product walk. Everything is in one try, so an invalid
        /// alignment name or font value throws and skips starting all the threads.
        /// </summary>
        private void Load()
        {
            try
            {
                // The alignment names are parsed case-insensitively. They must still name a WPF
                // HorizontalAlignment or VerticalAlignment value.
                lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), Grade.cabecalho_layout_alinhamento_horizontal, true);
                lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), Grade.cabecalho_layout_alinhamento_vertical, true);
                imgBarraEfeitoVidro.Visibility = Grade.cabecalho_layout_usar_efeito_vidro ? Visibility.Visible : Visibility.Hidden;

                // Two-stop background: the top color at offset 0 and the bottom color at 0.87.
                // StartPoint and EndPoint are copied from the brush set in XAML, so the cast
                // requires that Fill be a LinearGradientBrush there.
                Color fundoTopo = GetColor(Grade.cabecalho_bg_top_color);
                Color fundoBase = GetColor(Grade.cabecalho_bg_bottom_color);
                LinearGradientBrush fundo = new LinearGradientBrush();
                fundo.GradientStops.Add(new GradientStop(fundoTopo, 0));
                fundo.GradientStops.Add(new GradientStop(fundoBase, 0.87));
                LinearGradientBrush fundoAtual = (LinearGradientBrush)recFundoBackground.Fill;
                fundo.StartPoint = fundoAtual.StartPoint;
                fundo.EndPoint = fundoAtual.EndPoint;
                recFundoBackground.Fill = fundo;

                // The title text gradient runs its bottom color to offset 1 and keeps the
                // direction of the existing XAML Foreground brush.
                Color textoTopo = GetColor(Grade.cabecalho_texto_top_color);
                Color textoBase = GetColor(Grade.cabecalho_texto_bottom_color);
                LinearGradientBrush texto = new LinearGradientBrush();
                texto.GradientStops.Add(new GradientStop(textoTopo, 0));
                texto.GradientStops.Add(new GradientStop(textoBase, 1));
                LinearGradientBrush textoAtual = (LinearGradientBrush)lblDescricaoDepartamento.Foreground;
                texto.StartPoint = textoAtual.StartPoint;
                texto.EndPoint = textoAtual.EndPoint;
                lblDescricaoDepartamento.Foreground = texto;

                lblDescricaoDepartamento.FontFamily = new FontFamily(Grade.cabecalho_texto_fonte_familia);
                lblDescricaoDepartamento.FontSize = Grade.cabecalho_texto_fonte_tamanho;
                lblDescricaoDepartamento.FontWeight = Grade.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                lblDescricaoDepartamento.FontStyle = Grade.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                // The header is drawn here and again by AdicionarItemsTabelaPreco. The header
                // replaces itself, so it stays a single row.
                AdicionarCabecalhoTabelaPreco();
                ExibirMidiaGradeZona1();
                ExibirMidiaGradeZona2();
                AdicionarItemsTabelaPreco();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Parses "r;g;b" with decimal parts, so "255;128;0" gives RGB (255,128,0). A null or empty
        /// value returns gray. Fewer than three parts, or a part above 255 (Convert.ToByte
        /// overflows), is logged and also returns gray.
        /// </summary>
        private Color GetColor(string rgb)
        {
            Color cor = Colors.Gray;
            try
            {
                if (!string.IsNullOrEmpty(rgb))
                {
                    string[] rgbSplit = rgb.Split(';');
                    cor = Color.FromRgb(Convert.ToByte(ConvertValue.ToInt(rgbSplit[0])), Convert.ToByte(ConvertValue.ToInt(rgbSplit[1])), Convert.ToByte(ConvertValue.ToInt(rgbSplit[2])));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
            return cor;
        }

        /// <summary>
        /// Styles the zone 1 news panel and sets its text. Plain news uses descricao directly. For
        /// RSS, a separate thread reads the feed while the styling runs. In either order the label
        /// ends with the feed text, because both closures share content and the feed thread writes
        /// the label once it has read.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona1(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;
                if (noticia.usa_rss)
                {
                    Thread thRss = new Thread(new ThreadStart(delegate()
                    {
                        // Uses only the feed's first item. Its title is shown, prefixed with the
                        // link host and " - " when a host exists, followed by a new line and the
                        // description.
                        RssItem item = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (item != null)
                        {
                            string origem = string.Empty;
                            if (item.Link != null && item.Link.Host != null)
                            {
                                origem = ConvertValue.ToString(item.Link.Host) + " - ";
                            }
                            content = origem + item.Title + Environment.NewLine + item.Description;
                        }
                        else
                        {
                            // Placeholder text shown when the feed returns no items.
                            content = "ERRO DE LEITURA RSS";
                        }
                        lblZona1Noticia.Dispatcher.Invoke(new Action(delegate()
                        {
                            lblZona1Noticia.Text = content;
                        }));
                    }));
                    thRss.Priority = ThreadPriority.Highest;
                    thRss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }
                // Synchronous, so the panel is styled before the caller makes it visible.
                Zona1Noticia.Dispatcher.Invoke(new Action(delegate()
                {
                    lblZona1Noticia.Text = string.Empty;
                    // Alignments are parsed case-insensitively from the news record; an unknown
                    // name throws and is logged.
                    lblZona1Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona1Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color fundoTopo = GetColor(noticia.bg_top_color);
                    Color fundoBase = GetColor(noticia.bg_bottom_color);
                    // Same gradient scheme as the title: bottom color at 0.87, direction taken
                    // from the XAML brush on the background rectangle.
                    LinearGradientBrush fundo = new LinearGradientBrush();
                    fundo.GradientStops.Add(new GradientStop(fundoTopo, 0));
                    fundo.GradientStops.Add(new GradientStop(fundoBase, 0.87));
                    LinearGradientBrush fundoAtual = (LinearGradientBrush)recZona1FundoBackgroundNoticia.Fill;
                    fundo.StartPoint = fundoAtual.StartPoint;
                    fundo.EndPoint = fundoAtual.EndPoint;
                    recZona1FundoBackgroundNoticia.Fill = fundo;

                    Color textoTopo = GetColor(noticia.texto_top_color);
                    Color textoBase = GetColor(noticia.texto_bottom_color);
                    // The text gradient takes its StartPoint and EndPoint from the background
                    // rectangle's brush, not from the label's own Foreground.
                    LinearGradientBrush texto = new LinearGradientBrush();
                    texto.GradientStops.Add(new GradientStop(textoTopo, 0));
                    texto.GradientStops.Add(new GradientStop(textoBase, 1));
                    if (lblZona1Noticia.Foreground is SolidColorBrush)
                    {
                        texto.StartPoint = fundoAtual.StartPoint;
                        texto.EndPoint = fundoAtual.EndPoint;
                        lblZona1Noticia.Foreground = texto;
                    }
                    else
                    {
                        texto.StartPoint = fundoAtual.StartPoint;
                        texto.EndPoint = fundoAtual.EndPoint;
                        lblZona1Noticia.Foreground = texto;
                    }

                    lblZona1Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona1Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona1Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona1Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;
                    lblZona1Noticia.Text = content;
                }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Zone 2 copy of the news setup: same RSS thread, same placeholder text, same gradients,
        /// aimed at the zone 2 elements.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona2(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;
                if (noticia.usa_rss)
                {
                    Thread thRss = new Thread(new ThreadStart(delegate()
                    {
                        // Only the first feed item is used, with the host prefix when the link has
                        // one.
                        RssItem item = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (item != null)
                        {
                            string origem = string.Empty;
                            if (item.Link != null && item.Link.Host != null)
                            {
                                origem = ConvertValue.ToString(item.Link.Host) + " - ";
                            }
                            content = origem + item.Title + Environment.NewLine + item.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }
                        lblZona2Noticia.Dispatcher.Invoke(new Action(delegate()
                        {
                            lblZona2Noticia.Text = content;
                        }));
                    }));
                    thRss.Priority = ThreadPriority.Highest;
                    thRss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }
                // Synchronous styling on the UI thread. Plain news text is written at the end of
                // this block.
                Zona2Noticia.Dispatcher.Invoke(new Action(delegate()
                {
                    lblZona2Noticia.Text = string.Empty;
                    lblZona2Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona2Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color fundoTopo = GetColor(noticia.bg_top_color);
                    Color fundoBase = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush fundo = new LinearGradientBrush();
                    fundo.GradientStops.Add(new GradientStop(fundoTopo, 0));
                    fundo.GradientStops.Add(new GradientStop(fundoBase, 0.87));
                    LinearGradientBrush fundoAtual = (LinearGradientBrush)recZona2FundoBackgroundNoticia.Fill;
                    fundo.StartPoint = fundoAtual.StartPoint;
                    fundo.EndPoint = fundoAtual.EndPoint;
                    recZona2FundoBackgroundNoticia.Fill = fundo;

                    Color textoTopo = GetColor(noticia.texto_top_color);
                    Color textoBase = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush texto = new LinearGradientBrush();
                    texto.GradientStops.Add(new GradientStop(textoTopo, 0));
                    texto.GradientStops.Add(new GradientStop(textoBase, 1));
                    if (lblZona2Noticia.Foreground is SolidColorBrush)
                    {
                        texto.StartPoint = fundoAtual.StartPoint;
                        texto.EndPoint = fundoAtual.EndPoint;
                        lblZona2Noticia.Foreground = texto;
                    }
                    else
                    {
                        texto.StartPoint = fundoAtual.StartPoint;
                        texto.EndPoint = fundoAtual.EndPoint;
                        lblZona2Noticia.Foreground = texto;
                    }

                    lblZona2Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona2Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona2Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona2Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;
                    lblZona2Noticia.Text = content;
                }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Aborts only the threads held in the four properties. Their catch blocks skip logging
        /// ThreadAbortException, and ExibirMidiaEmZona1's finally still runs and releases zone 1.
        /// </summary>
        public void DisposeThreads()
        {
            if (thExibeItens != null) thExibeItens.Abort();
            if (thgenero_midia != null) thgenero_midia.Abort();
            if (grade_midia_zona1 != null) grade_midia_zona1.Abort();
            if (grade_midia_zona2 != null) grade_midia_zona2.Abort();
        }

        /// <summary>
        /// Metodo que executa outros metodos ao entrar na tela
        /// </summary>
        private void ucMODELO5_Loaded(object sender, RoutedEventArgs e)
        {
            Load();
        }

        /// <summary>
        /// Escape aborts the display threads first, then closes the owner window.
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
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
        }

        #endregion

        #region Metodos extendidos

        /// <summary>
        /// Pages products into stkTabelaPreco, with produto_layout_qtde_linha rows per page and 80
        /// ms between rows. After each full page it holds for tempo_paginacao (or 15 s), and after
        /// the last page it holds once more. Example with 30 products and 12 rows: pages of 12, 12
        /// and 6, three holds in all. It runs on thExibeItens and blocks it throughout.
        /// </summary>
        private void ExibirItensVisuais(List<tabela_cad_produto> listProdutos)
        {
            try
            {
                stkTabelaPreco.Dispatcher.Invoke(new Action(delegate()
                {
                    stkTabelaPreco.Children.Clear();
                }));
                if (listProdutos.Count > 0)
                {
                    Int32 qtdeAdicionadoEmlistaVisual = 0;
                    for (Int32 i = 0; i < listProdutos.Count; i++)
                    {
                        // Raised for every row added, which makes both zones' next media wait in
                        // SleepThreadZonaMidia.
                        sleepThreadZonaMidia = true;
                        if (qtdeAdicionadoEmlistaVisual < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                        {
                            stkTabelaPreco.Dispatcher.Invoke(new Action(delegate()
                            {
                                TabelaPrecoGridItemType tipo = TabelaPrecoGridItemType.ProdutoComum;
                                // Both promo dates are cut to whole days and compared inclusively
                                // with today. A promo from the 10th to the 12th marks the product
                                // as on sale on the 10th, 11th and 12th.
                                DateTime promoDe = new DateTime(listProdutos[i].preco_promo_de.Year, listProdutos[i].preco_promo_de.Month, listProdutos[i].preco_promo_de.Day);
                                DateTime promoAte = new DateTime(listProdutos[i].preco_promo_ate.Year, listProdutos[i].preco_promo_ate.Month, listProdutos[i].preco_promo_ate.Day);
                                DateTime hoje = DateTime.Now.Date;
                                if (promoDe <= hoje && promoAte >= hoje)
                                {
                                    tipo = TabelaPrecoGridItemType.ProdutoEmPromocao;
                                }
                                ucTabelaPrecoGridItem item = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, tipo, listProdutos[i]);
                                // Row heights are fixed for 12 to 16 rows per page; any other
                                // count keeps this default.
                                double alturaIgualParaTodos = 31.333;
                                switch (Grade.cad_tabela_preco.produto_layout_qtde_linha)
                                {
                                    case 12: { alturaIgualParaTodos = 44.47; break; }
                                    case 13: { alturaIgualParaTodos = 41.07 ; break; }
                                    case 14: { alturaIgualParaTodos = 38.1; break; }
                                    case 15: { alturaIgualParaTodos = 35.5; break; }
                                    case 16: { alturaIgualParaTodos = 33.333; break; }
                                }
                                item.StkItemHeight = alturaIgualParaTodos;
                                // Appends when the slot is past the existing rows; otherwise it
                                // replaces the row at that slot. A new page overwrites the
                                // previous one in place rather than clearing it first.
                                if (qtdeAdicionadoEmlistaVisual > stkTabelaPreco.Children.Count - 1) stkTabelaPreco.Children.Add(item);
                                else
                                {
                                    stkTabelaPreco.Children.RemoveAt(qtdeAdicionadoEmlistaVisual);
                                    stkTabelaPreco.Children.Insert(qtdeAdicionadoEmlistaVisual, item);
                                }
                            }));
                            // About 1 s to fill a 12-row page (12 × 80 ms).
                            Thread.Sleep(80);
                            qtdeAdicionadoEmlistaVisual++;
                        }
                        else
                        {
                            //GERENCIA A CRIACAO DAS PAGINAS
                            GC.Collect();
                            GC.WaitForFullGCComplete(3000);

                            // Media may proceed during the page hold.
                            sleepThreadZonaMidia = false;
                            if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                            {
                                string[] tempoSplit = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                                // Parsed as "hh:mm:ss", so "00:00:20" holds the page for 20 s.
                                // When paging time is disabled or empty, the hold is 15000 ms.
                                TimeSpan tempoPaginacao = new TimeSpan(ConvertValue.ToInt(tempoSplit[0]), ConvertValue.ToInt(tempoSplit[1]), ConvertValue.ToInt(tempoSplit[2]));
                                Thread.Sleep(tempoPaginacao);
                            }
                            else
                            {
                                Thread.Sleep(15000);
                            }
                            qtdeAdicionadoEmlistaVisual = 0;
                            // Undoes the loop's increment, so the product that hit the page limit
                            // becomes the first row of the next page.
                            i--;
                            // Products still to show, counting that first one. In the 30-product
                            // example, the second break finds 6 left, which is fewer than 12. The
                            // panel is then cleared so no rows from the previous page remain under
                            // the shorter last page.
                            Int32 resto = listProdutos.Count - (i + 1);
                            if (resto < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                            {
                                stkTabelaPreco.Dispatcher.Invoke(new Action(delegate()
                                {
                                    stkTabelaPreco.Children.Clear();
                                }));
                            }
                        }
                    }
                    // Final hold on the last page, full or partial, before the walk moves to the
                    // next level.
                    sleepThreadZonaMidia = false;
                    if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                    {
                        string[] tempoSplit = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                        TimeSpan tempoPaginacao = new TimeSpan(ConvertValue.ToInt(tempoSplit[0]), ConvertValue.ToInt(tempoSplit[1]), ConvertValue.ToInt(tempoSplit[2]));
                        Thread.Sleep(tempoPaginacao);
                    }
                    else
                    {
                        Thread.Sleep(15000);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException)) Global.logEv.Save(ex);
            }
            finally
            {
                // Runs even when aborted, so media threads are never left waiting on a raised
                // flag.
                sleepThreadZonaMidia = false;
            }
        }

        #endregion
    }
}
