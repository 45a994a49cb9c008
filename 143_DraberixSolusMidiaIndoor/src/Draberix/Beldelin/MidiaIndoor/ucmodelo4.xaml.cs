/*
 * Drives a WPF display screen from the cad_grade passed in. A price table pages through products
 * by department while zone 1 cycles images, videos and news and zone 3 cycles news. Load styles
 * the header, then starts the zone 3 loop, the zone 1 loop and a table thread. For each group it
 * shows, the table thread starts a media thread that plays that group's and genero's files in zone
 * 1. ExibindoMidiaGradeZona1 lets one zone 1 item show at a time; it is guarded by
 * lockExibindoMidiaZona1, with donoZona1 as owner. Background threads reach controls through
 * Dispatcher.Invoke, and DisposeThreads aborts the four tracked threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using WPFMediaKit.DirectShow.Controls;
using WPFMediaKit.DirectShow.MediaPlayers;

using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Threading;
using Draberix.Functions;
using Draberix.Database;
using Draberix.Models;
using Draberix.Class;
using Draberix.Controls.Custom;
using Draberix.LogEvents;
using System.Windows.Media.Effects;
using Argotic.Common;
using Argotic.Core;
using Argotic.Syndication;
using Microsoft.WindowsAPICodePack.Shell;
using Draberix.Beldelin.MidiaIndoor.db;
using Draberix.Solus.MidiaIndoor;
namespace Draberix.Beldelin.MidiaIndoor
{
    public partial class ucMODELO4 : UserControl
    {
        private DatabaseConnection db;

        /// <summary>
        /// Set to true by the table thread when its pass over the departments ends. This also
        /// happens at once when the grade has no department settings and nothing is shown.
        /// </summary>
        public bool EndShow { set; get; }
        public Window Owner { set; get; }
        public cad_grade Grade { set; get; }

        /// <summary>
        /// Runs one pass of the price table. AdicionarItemsTabelaPreco aborts the previous pass
        /// before assigning a new one, and DisposeThreads aborts it on exit.
        /// </summary>
        public Thread thExibeItens { set; get; }
        /// <summary>
        /// Plays the current group's and genero's media in zone 1. ExibeImagem replaces it for each
        /// group shown, and the zone 1 waits time themselves by joining it with a timeout.
        /// </summary>
        public Thread thgenero_midia { set; get; }
        /// <summary>
        /// Loops over zone 1 grade media and news until aborted; Load starts it once.
        /// </summary>
        public Thread grade_midia_zona1 { set; get; }
        /// <summary>
        /// Loops over zone 3 news until aborted; Load starts it once.
        /// </summary>
        public Thread grade_midia_zona3 { set; get; }

        /// <summary>
        /// True while ExibirItensVisuais is adding rows to the current page. SleepThreadZonaMidia
        /// reads it to hold back the next zone 1 item for a few short waits.
        /// </summary>
        bool sleepThreadZonaMidia = false;
        int waitSleepProcessForMidia = 700;
        /// <summary>
        /// True while a zone 1 item holds the display. WaitToDisplayNextMid claims it, and the
        /// finally block of ExibirMidiaEmZona1 releases it for the owning thread only.
        /// </summary>
        bool ExibindoMidiaGradeZona1 = false;
        private readonly object lockExibindoMidiaZona1 = new object();
        /// <summary>
        /// The thread that last claimed zone 1. Because it is recorded, a thread that never claimed
        /// the zone cannot clear a flag another thread set.
        /// </summary>
        private Thread donoZona1;

        /// <summary>
        /// Stores the host window, which Escape closes, and the grade that drives every zone. No
        /// work starts here; the Loaded event calls Load.
        /// </summary>
        public ucMODELO4(Window owner, cad_grade grade, DatabaseConnection database)
        {
            this.InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(this.ucMODELO4_Loaded);
            this.Owner = owner;
            this.Grade = grade;
        }

        #region CLASSES EM COMUM
        /// <summary>
        /// Genero and grupo media have no zone or interval of their own. They get cod_zona -1, a
        /// zero exibir_cada and the grade's id, and are always treated as an image or video file.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia midiaClass = new midia();
            midiaClass.cod_zona = -1;
            midiaClass.exibir_cada = "00:00:00";
            midiaClass.id_cad_grade = this.Grade.id_cad_grade;
            midiaClass.id_cad_noticia = -1;
            midiaClass.nome_midia = m.nome_midia;
            midiaClass.tempo_exibicao = m.tempo_exibicao;
            midiaClass.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midiaClass.TipoMidia = TipoMidia.VideoImagem;
            return midiaClass;
        }
        /// <summary>
        /// Same mapping as the genero overload, for the group media that ExibeImagem plays before
        /// the genero media.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia midiaClass = new midia();
            midiaClass.cod_zona = -1;
            midiaClass.exibir_cada = "00:00:00";
            midiaClass.id_cad_grade = this.Grade.id_cad_grade;
            midiaClass.id_cad_noticia = -1;
            midiaClass.nome_midia = m.nome_midia;
            midiaClass.tempo_exibicao = m.tempo_exibicao;
            midiaClass.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midiaClass.TipoMidia = TipoMidia.VideoImagem;
            return midiaClass;
        }
        /// <summary>
        /// Grade media keep their own cod_zona and exibir_cada. ExibirMidiaGradeZona1 uses these to
        /// pick zone 1 items and to wait before each one.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia midiaClass = new midia();
            midiaClass.cod_zona = m.cod_zona;
            midiaClass.exibir_cada = m.exibir_cada;
            midiaClass.id_cad_grade = m.id_cad_grade;
            midiaClass.id_cad_noticia = -1;
            midiaClass.nome_midia = m.nome_midia;
            midiaClass.tempo_exibicao = m.tempo_exibicao;
            midiaClass.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midiaClass.TipoMidia = TipoMidia.VideoImagem;
            return midiaClass;
        }
        /// <summary>
        /// News rows carry no file name or fill mode. TipoMidia.Noticia makes the display code look
        /// up id_cad_noticia in Grade.cad_noticia instead of reading a file.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia midiaClass = new midia();
            midiaClass.cod_zona = m.cod_zona;
            midiaClass.exibir_cada = m.exibir_cada;
            midiaClass.id_cad_grade = m.id_cad_grade;
            midiaClass.id_cad_noticia = m.id_cad_noticia;
            midiaClass.nome_midia = null;
            midiaClass.tempo_exibicao = m.tempo_exibicao;
            midiaClass.tipo_preenchimento_midia = null;
            midiaClass.TipoMidia = TipoMidia.Noticia;
            return midiaClass;
        }
        #endregion

        #region TABELA DE PREÇO
        /// <summary>
        /// Builds a header row from Grade.cad_tabela_preco and replaces whatever the header stack
        /// held. It touches the controls directly, so it must run on the UI thread, as it does when
        /// reached from Load.
        /// </summary>
        public void AdicionarCabecalhoTabelaPreco()
        {
            try
            {
                lock (this)
                {
                    ucTabelaPrecoGridItem cteCabecalho = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, TabelaPrecoGridItemType.Cabecalho, null);
                    stkTabelaPrecoCabecalho.Children.Clear();
                    stkTabelaPrecoCabecalho.Children.Add(cteCabecalho);
                }
            }
            catch (Exception ex)
            {
                // Aborting a thread raises ThreadAbortException inside it. This check keeps such
                // aborts out of the event log while other errors are saved.
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        /// <summary>
        /// Restarts the price table. Rows and header are reset on the calling thread, the previous
        /// table and media threads are aborted, and a new thread walks the departments and pages
        /// their products. The method returns as soon as that thread starts.
        /// </summary>
        public void AdicionarItemsTabelaPreco()
        {
            try
            {
                stkTabelaPreco.Children.Clear();
                AdicionarCabecalhoTabelaPreco();
                // Errors raised while aborting the old threads are swallowed, so the new pass
                // still starts.
                try
                {
                    // The media thread is also set to null after the abort; ExibeImagem assigns a
                    // new one when the next group with products is shown.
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


                thExibeItens = new Thread(() =>
                {
                    // With no department settings, or an empty list, nothing is displayed and the
                    // thread goes straight to setting EndShow.
                    if (Grade.cad_tabela_preco_departamento != null)
                    {
                        if (Grade.cad_tabela_preco_departamento.Count > 0)
                        {
                            // Applies the per-department settings first, so the inativo checks
                            // below already reflect the management screen's choices.
                            ListaDepartamentoConfigurado();
                            // A copy of Grade.tabela_cad_produtos, so the RemoveAll calls below
                            // leave the grade's own product list whole for a later run.
                            List<tabela_cad_produto> listaProdutosTemp = new List<tabela_cad_produto>(Grade.tabela_cad_produtos);
                            // Generos are walked in list order. Within each, products with no
                            // group come first, then each active group's products without a
                            // subgroup, then each active subgroup's products. An inactive genero,
                            // group or subgroup hides every product under it, and products whose
                            // genero is not in Grade.generos are never shown.
                            for (int g = 0; g < Grade.generos.Count; g++)
                            {
                                var genero = Grade.generos[g];

                                if (!genero.inativo)
                                {
                                    #region exibir produtos sem grupo e sem sub grupo

                                    // Genero-level products change only the header label. No group
                                    // media thread is started for them.
                                    List<tabela_cad_produto> produtoGenero = listaProdutosTemp.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                                    // Each bucket is removed from the copy once taken, so a
                                    // product is shown at most once per pass even if a later
                                    // filter would match it again.
                                    listaProdutosTemp.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                                    if (produtoGenero.Count > 0)
                                    {
                                        lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() => { lblDescricaoDepartamento.Content = genero.descricao; }));
                                        this.ExibirItensVisuais(produtoGenero);
                                    }
                                    #endregion

                                    List<tabela_cad_grupo> listaGrupos = Grade.grupos.FindAll(grp => grp.cod_genero == genero.cod_genero);
                                    if (listaGrupos.Count > 0)
                                    {
                                        for (int i = 0; i < listaGrupos.Count; i++)
                                        {
                                            tabela_cad_grupo grupo = listaGrupos[i];

                                            if (!grupo.inativo)
                                            {
                                                #region exibir produtos sem subgrupo
                                                List<tabela_cad_produto> produtos = listaProdutosTemp.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);
                                                listaProdutosTemp.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == 0);
                                                if (produtos.Count > 0)
                                                {
                                                    // ExibeImagem runs before the rows are added, so the
                                                    // group's media start while the table pages.
                                                    // ExibirItensVisuais then blocks this thread through
                                                    // the rows and page pauses.
                                                    lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() => { lblDescricaoDepartamento.Content = grupo.descricao; }));
                                                    ExibeImagem(grupo, genero);
                                                    this.ExibirItensVisuais(produtos);
                                                }
                                                #endregion

                                                List<tabela_cad_subgrupo> listaSubGrupos = Grade.subgrupos.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo);
                                                if (listaSubGrupos.Count > 0)
                                                {
                                                    for (int s = 0; s < listaSubGrupos.Count; s++)
                                                    {
                                                        tabela_cad_subgrupo subgrupo = listaSubGrupos[s];

                                                        if (!subgrupo.inativo)
                                                        {
                                                            #region exibir produtos que pertence ao subgrupo
                                                            List<tabela_cad_produto> produtosComSubGrupo = listaProdutosTemp.FindAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);
                                                            listaProdutosTemp.RemoveAll(p => p.cod_genero == genero.cod_genero && p.cod_grupo == grupo.cod_grupo && p.cod_subgrupo == subgrupo.cod_subgrupo);
                                                            if (produtosComSubGrupo.Count > 0)
                                                            {
                                                                // Each subgroup with products restarts its parent
                                                                // group's media from the first item. A subgroup
                                                                // without products is skipped and leaves the label
                                                                // and media as they were.
                                                                lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() => { lblDescricaoDepartamento.Content = subgrupo.descricao; }));
                                                                ExibeImagem(grupo, genero);
                                                                this.ExibirItensVisuais(produtosComSubGrupo);
                                                            }
                                                            else
                                                                continue;
                                                            #endregion
                                                        }
                                                    }
                                                }
                                                // After a group and its subgroups are done, its
                                                // media thread is aborted, so the next group or
                                                // genero-level block starts without it.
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
                        }
                    }
                    EndShow = true;
                });
                thExibeItens.Start();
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
        /// Método responsável por alterar as propriedades da lista de departamentos(genero, grupo, subgrupo), conforme a configuração da tela de gerenciamento
        /// </summary>
        private void ListaDepartamentoConfigurado()
        {
            int codgen = 0, codgrp = 0, codsgrp = 0;
            string tempo;
            bool fixo, inativo;

            // Each entry targets one level according to which codes are set: only cod_genero for a
            // genero, genero and group for a group, all three for a subgroup. Entries with
            // cod_genero 0, or a subgroup code without a group, match no branch and are ignored.
            // Example: (5, 2, 0) updates the group with cod_genero 5 and cod_grupo 2.
            for (int i = 0; i < Grade.cad_tabela_preco_departamento.Count; i++)
            {
                codgen = Grade.cad_tabela_preco_departamento[i].cod_genero;
                codgrp = Grade.cad_tabela_preco_departamento[i].cod_grupo;
                codsgrp = Grade.cad_tabela_preco_departamento[i].cod_subgrupo;
                tempo = Grade.cad_tabela_preco_departamento[i].tempo_exibicao;
                fixo = Grade.cad_tabela_preco_departamento[i].tempo_exibicao_fixo;
                inativo = Grade.cad_tabela_preco_departamento[i].inativo;

                //genero
                if (codgen != 0 && codgrp == 0 && codsgrp == 0)
                {
                    // Only the first matching genero is changed. An entry whose codes match
                    // nothing leaves the lists as they are.
                    tabela_cad_genero genero = Grade.generos.FirstOrDefault(g => g.cod_genero == codgen);
                    if (genero != null)
                    {
                        genero.tempo_exibicao = tempo;
                        genero.inativo = inativo;
                        genero.tempo_exibicao_fixo = fixo;
                        int index = Grade.generos.IndexOf(genero);
                        Grade.generos[index] = genero;
                    }
                }
                //grupo
                else if (codgen != 0 && codgrp != 0 && codsgrp == 0)
                {
                    tabela_cad_grupo grupo = Grade.grupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp);
                    if (grupo != null)
                    {
                        grupo.tempo_exibicao = tempo;
                        grupo.inativo = inativo;
                        grupo.tempo_exibicao_fixo = fixo;
                        int index = Grade.grupos.IndexOf(grupo);
                        Grade.grupos[index] = grupo;
                    }
                }
                //subgrupo
                else if (codgen != 0 && codgrp != 0 && codsgrp != 0)
                {
                    tabela_cad_subgrupo subgrupo = Grade.subgrupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp && g.cod_subgrupo == codsgrp);
                    if (subgrupo != null)
                    {
                        subgrupo.tempo_exibicao = tempo;
                        subgrupo.inativo = inativo;
                        subgrupo.tempo_exibicao_fixo = fixo;
                        int index = Grade.subgrupos.IndexOf(subgrupo);
                        Grade.subgrupos[index] = subgrupo;
                    }
                }
            }
        }

        /// <summary>
        /// método responsável por exibir imagens de acordo com o departamento exibido na tabela de preço(Grid na Zona2
        /// </summary>
        private void ExibeImagem(tabela_cad_grupo grupo, tabela_cad_genero genero)
        {
            // A new group's media replaces the previous group's. The old thread is aborted while
            // it is still alive, including while it is sleeping out a display time.
            if (thgenero_midia != null)
            {
                if (thgenero_midia.IsAlive)
                {
                    thgenero_midia.Interrupt();
                    thgenero_midia.Abort();
                }
            }
            // as midias nao virão mais junto com os produtos do genero, elas passarao a ser junto com o grupo e vinculadas a ele
            // sendo assim a classe deve trazer o grpmidia e nao mais o genmidia
            thgenero_midia = new Thread(() =>
            {
                //midias do grupo
                var listmidiaGrupo = Grade.grupo_midias.FindAll(m => m.id_cad_grupo == grupo.id_cad_grupo);
                // Group media play before genero media. Each goes through ExibirMidiaEmZona1,
                // which waits its turn for zone 1 and then sleeps out the display time. The thread
                // ends after the last item unless it is aborted first.
                foreach (var m in listmidiaGrupo)
                {
                    midia mdClass = GetMidiaClass(m);
                    this.ExibirMidiaEmZona1(false, mdClass);
                }

                //midias do genero
                var listmidiaGenero = Grade.genero_midias.FindAll(m => m.id_cad_genero == genero.id_cad_genero);
                foreach (var m in listmidiaGenero)
                {
                    midia mdClass = GetMidiaClass(m);
                    this.ExibirMidiaEmZona1(false, mdClass);
                }
            });
            thgenero_midia.Priority = ThreadPriority.Lowest;
            thgenero_midia.Start();
        }
        #endregion

        #region EXIBIR MIDIA
        /// <summary>
        /// This blocks until the current zone 1 media has finished and then marks zone 1 as taken.
        /// It then waits a little longer while the table is still filling.
        /// </summary>
        private void WaitToDisplayNextMid()
        {
            while (true)
            {
                // While another item holds zone 1, each pass joins the group media thread for up
                // to 325 ms if it is running or sleeping. If that thread is missing or in any
                // other state, the flag is checked again at once.
                while (ExibindoMidiaGradeZona1)
                {
                    if (thgenero_midia != null)
                        if (thgenero_midia.ThreadState == ThreadState.Running || thgenero_midia.ThreadState == ThreadState.WaitSleepJoin)
                            thgenero_midia.Join(325);
                }
                // The flag is tested again under the lock because another thread may have claimed
                // zone 1 since the unlocked check. Only the thread that sets the flag leaves the
                // loop, and it records itself as owner.
                lock (lockExibindoMidiaZona1)
                {
                    if (!ExibindoMidiaGradeZona1)
                    {
                        ExibindoMidiaGradeZona1 = true;
                        donoZona1 = Thread.CurrentThread;
                        break;
                    }
                }
            }
            SleepThreadZonaMidia();
        }
        private void SleepThreadZonaMidia()
        {
            //aguardar um pouco para exibir a próxima midia caso existir outra no processo, tempo suficiente para exibir vários itens na tabela
            int count = 0;
            // At most four passes. With a running media thread, each pass joins it for up to 275
            // ms, about 1.1 s in total; otherwise the passes finish without waiting. The loop also
            // stops as soon as the table clears the flag.
            while (sleepThreadZonaMidia && count < 4)
            {
                if (thgenero_midia != null)
                    if (thgenero_midia.ThreadState == ThreadState.Running || thgenero_midia.ThreadState == ThreadState.WaitSleepJoin)
                        thgenero_midia.Join(275);
                count++;
            }
        }
        #region MIDIAS EM EXIBIÇÃO - ZONA 1
        //método responsável por exibir a(s) midia(s) das tabelas grade_midia ou genero_midia na zona 1
        //midiaFromGrade : indica se a midia é originado da tabela grade_midia, se for false, a midia é originado da tabela genero_midia
        private void ExibirMidiaEmZona1(bool midiaFromGrade, midia midia)
        {
            try
            {
                #region EXIBIR MIDIA NA ZONA 1
                // tempo_exibicao is read as hours:minutes:seconds, so "00:01:30" gives 90 seconds.
                // An empty value skips the item without claiming zone 1.
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    string[] tempoSleep = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(tempoSleep[0].ToInt(), tempoSleep[1].ToInt(), tempoSleep[2].ToInt());
                    MidiaType midType = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // An image needs a display time over zero. A video plays even with a zero
                        // time, because its length is read from the file below.
                        if (tp_tempo_exib.TotalSeconds > 0 || midType == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            // A missing file skips the item before zone 1 is claimed, so it never
                            // holds up other items.
                            if (File.Exists(caminhoMidia))
                            {
                                this.WaitToDisplayNextMid();
                                switch (midType)
                                {
                                    case MidiaType.Video:
                                        this.ExibindoMidiaGradeZona1 = true;
                                        ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            ZonaVideo.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            ZonaVideo.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            ZonaVideo.Stretch = Stretch.Fill;
                                            ZonaVideo.Visibility = Visibility.Collapsed;
                                            ZonaVideo.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            ZonaVideo.Volume = 0;
                                            ZonaVideo.Source = new Uri(caminhoMidia);
                                            // Dispatcher.Invoke waits for this block, so the
                                            // video's own duration replaces tp_tempo_exib before
                                            // the Thread.Sleep below uses it.
                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                            ZonaVideo.Play();
                                        }));
                                        // The video starts hidden and is made visible about one
                                        // second after Play, after two 500 ms sleeps. At that
                                        // point the image and news areas are collapsed.
                                        byte count = 0;
                                        while (count < 2)
                                        {
                                            count++;
                                            Thread.Sleep(500);
                                        }
                                        ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            ZonaVideo.Visibility = Visibility.Visible;
                                            ZonaImagem.Visibility = Visibility.Collapsed;
                                            ZonaNoticia.Visibility = Visibility.Collapsed;
                                        }));
                                        break;

                                    case MidiaType.Imagem:
                                        this.ExibindoMidiaGradeZona1 = true;
                                        ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            BitmapImage imgTeste = new BitmapImage();
                                            imgTeste.BeginInit();
                                            // The bitmap is read fully on load, so the file stream
                                            // is closed straight after.
                                            imgTeste.CacheOption = BitmapCacheOption.OnLoad;
                                            using (System.IO.FileStream fs = new System.IO.FileStream(caminhoMidia, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                            {
                                                imgTeste.StreamSource = fs;
                                                imgTeste.EndInit();
                                            }
                                            // tipo_preenchimento_midia must name a Stretch member
                                            // with matching case, since this parse is case
                                            // sensitive. Otherwise the exception returns through
                                            // Invoke, is logged, and this item ends without
                                            // showing.
                                            ZonaImagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                            ZonaImagem.Source = imgTeste;
                                            ZonaNoticia.Visibility = Visibility.Collapsed;
                                            ZonaVideo.Visibility = Visibility.Collapsed;
                                            ZonaImagem.Visibility = Visibility.Visible;
                                        }));
                                        break;
                                }
                                // The thread keeps zone 1 for the whole display time. Other items
                                // wait in WaitToDisplayNextMid until the finally block below
                                // releases it.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News claim zone 1 before the lookup. A news id missing from
                        // Grade.cad_noticia releases the zone at once, with no sleep.
                        this.WaitToDisplayNextMid();
                        this.ExibindoMidiaGradeZona1 = true;
                        cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            this.SetarConfiguracaoGradeNoticiaZona2(noticia);
                            this.ZonaNoticia.Dispatcher.Invoke(new Action(() =>
                            {
                                this.ZonaNoticia.Visibility = Visibility.Visible;
                                this.ZonaVideo.Visibility = Visibility.Collapsed;
                                this.ZonaImagem.Visibility = Visibility.Collapsed;
                            }));
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
                #endregion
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
                // Only the thread that claimed the zone releases it. An item that returned early
                // or failed before claiming cannot free zone 1 while another thread is showing.
                // This block also runs when the thread is aborted during its sleep.
                lock (lockExibindoMidiaZona1)
                {
                    if (donoZona1 == Thread.CurrentThread)
                    {
                        ExibindoMidiaGradeZona1 = false;
                        donoZona1 = null;
                    }
                }
                // Genero and group items then join the media thread for up to 500 ms if it is
                // running. Grade items skip this step.
                if (!midiaFromGrade)
                {
                    if (thgenero_midia != null)
                        if (thgenero_midia.ThreadState == ThreadState.Running)
                            thgenero_midia.Join(500);
                }
            }
        }
        //método responsável por exibir as midias da tabela grade_midia em Zona 1
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                // The item list is built once when the thread starts; later rounds reuse it as it
                // was built.
                grade_midia_zona1 = new Thread(() =>
                {
                    //Pegar todas as midias da tabela grade_midia que pertence a zona 1 e as midias da tabela grade_noticia que tambem pertence a zona 1
                    List<midia> midias = new List<midia>();
                    Action actGradeMidia = new Action(() =>
                    {
                        List<cad_grade_midia> listaGradeMidiaZonaUm = Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1);
                        foreach (cad_grade_midia gmedia in listaGradeMidiaZonaUm)
                        {
                            midia md = new midia();
                            md = GetMidiaClass(gmedia);
                            midias.Add(md);
                        }
                    });
                    Action actGradeNoticia = new Action(() =>
                    {
                        List<cad_grade_noticia> listaGradeNoticiasZonaUm = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1);
                        foreach (cad_grade_noticia gnoticia in listaGradeNoticiasZonaUm)
                        {
                            midia md = new midia();
                            md = GetMidiaClass(gnoticia);
                            midias.Add(md);
                        }
                    });

                    // With zona1_prioridade_exibicao_midia set, all grade media come before all
                    // news in each round; otherwise news come first.
                    if (Grade.zona1_prioridade_exibicao_midia)
                    {
                        actGradeMidia();
                        actGradeNoticia();
                    }
                    else
                    {
                        actGradeNoticia();
                        actGradeMidia();
                    }

                    //se existir midia (imagem ou vídeo), notícia para a zona 1, então exibirei
                    if (midias.Count > 0)
                    {
                        //fazer exibição
                        while (true)
                        {
                            // The list repeats until the thread is aborted. Each item first waits
                            // its exibir_cada, then competes for zone 1 with the group media
                            // thread. Example: exibir_cada "00:05:00" and tempo_exibicao
                            // "00:00:20" wait five minutes, then show for 20 seconds once zone 1
                            // is free.
                            foreach (var midia in midias)
                            {
                                #region exibir midia ou notícia
                                TimeSpan ts = new TimeSpan(0, 0, 0);
                                TimeSpan ts2 = new TimeSpan(0, 0, 0);
                                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                                {
                                    string[] tempoSleep = midia.tempo_exibicao.Split(':');
                                    ts = new TimeSpan(tempoSleep[0].ToInt(), tempoSleep[1].ToInt(), tempoSleep[2].ToInt());
                                }
                                if (!string.IsNullOrEmpty(midia.exibir_cada))
                                {
                                    string[] tempoSleep = midia.exibir_cada.Split(':');
                                    ts2 = new TimeSpan(tempoSleep[0].ToInt(), tempoSleep[1].ToInt(), tempoSleep[2].ToInt());
                                }
                                MidiaType midType = Global.GetMidiaType(midia.nome_midia);
                                // Items with a zero display time are skipped unless GetMidiaType
                                // reports a video.
                                if (ts.TotalSeconds > 0 || midType == MidiaType.Video)
                                {
                                    // A thread cannot finish while it waits on itself, so joining
                                    // its own thread with a timeout waits the full exibir_cada
                                    // interval.
                                    this.grade_midia_zona1.Join(ts2);
                                    ExibirMidiaEmZona1(true, midia);
                                }
                                #endregion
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
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // This finally runs on the calling thread right after Start, not when the loop
                // ends, and clears the zone 1 flag at that moment.
                ExibindoMidiaGradeZona1 = false;
            }
        }
        #endregion

        #region MIDIAS EM EXIBIÇÃO - ZONA 3
        //método responsável por exibir a(s) notícia(s) da tabela grade_noticia na zona 3

        private void ExibirMidiaEmZona3(midia midia)
        {
            try
            {
                #region EXIBIR MIDIA NA ZONA 3
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    string[] tempoSleep = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(tempoSleep[0].ToInt(), tempoSleep[1].ToInt(), tempoSleep[2].ToInt());
                    MidiaType midType = Global.GetMidiaType(midia.nome_midia);
                    // Zone 3 uses no zone lock. Each news item fills the zone 3 label and sleeps
                    // its display time, so items follow one another on the zone 3 thread alone.
                    if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            this.SetarConfiguracaoGradeNoticiaZONA3(noticia);
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
                #endregion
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
        //método responsável por exibir as notícias da tabela grade_noticia em Zona 3
        private void ExibirMidiaGradeZona3()
        {
            try
            {
                // Same loop as zone 1, limited to news rows with cod_zona 3. It repeats until
                // aborted; when there are none, the thread ends at once.
                grade_midia_zona3 = new Thread(() =>
                {
                    //Pegar todas as midias da tabela grade_noticia que pertence a zona 3 (zona 3 exibe apenas notícia)
                    List<midia> midias = new List<midia>();
                    Action actGradeMidia = new Action(() =>
                    {
                        List<cad_grade_noticia> listaGradeNoticiasZonaUm = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 3);
                        foreach (cad_grade_noticia gnoticia in listaGradeNoticiasZonaUm)
                        {
                            midia md = new midia();
                            md = GetMidiaClass(gnoticia);
                            midias.Add(md);
                        }
                    });
                    actGradeMidia();

                    //se existir midia (noticia), então exibirei
                    if (midias.Count > 0)
                    {
                        //fazer exibição
                        while (true)
                        {
                            foreach (var midia in midias)
                            {
                                #region exibir midia ou notícia
                                TimeSpan ts = new TimeSpan(0, 0, 0);
                                TimeSpan ts2 = new TimeSpan(0, 0, 0);
                                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                                {
                                    string[] tempoSleep = midia.tempo_exibicao.Split(':');
                                    ts = new TimeSpan(tempoSleep[0].ToInt(), tempoSleep[1].ToInt(), tempoSleep[2].ToInt());
                                }
                                if (!string.IsNullOrEmpty(midia.exibir_cada))
                                {
                                    string[] tempoSleep = midia.exibir_cada.Split(':');
                                    ts2 = new TimeSpan(tempoSleep[0].ToInt(), tempoSleep[1].ToInt(), tempoSleep[2].ToInt());
                                }
                                MidiaType midType = Global.GetMidiaType(midia.nome_midia);
                                if (ts.TotalSeconds > 0 || midType == MidiaType.Video)
                                {
                                    this.grade_midia_zona3.Join(ts2);
                                    ExibirMidiaEmZona3(midia);
                                }
                                #endregion
                            }
                        }
                    }
                });
                grade_midia_zona3.Priority = ThreadPriority.Lowest;
                grade_midia_zona3.Start();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
            }
        }
        #endregion

        //método que percorre os produtos e os exibe na tabela de preço, paginando conforme a quantidade de linhas configurada
        //e aguardando o tempo de paginação entre as páginas
        private void ExibirItensVisuais(List<tabela_cad_produto> listProdutos)
        {
            try
            {
                #region exibir todos os produtos
                // The page is cleared before the first row, so rows from the previous bucket
                // disappear even when this list is empty.
                stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                {
                    stkTabelaPreco.Children.Clear();
                }));
                if (listProdutos.Count > 0)
                {
                    int qtdeAdicionadoEmlistaVisual = 0;
                    for (int i = 0; i < listProdutos.Count; i++)
                    {
                        // Set before each row, so a zone 1 item waiting for its turn is held back
                        // while the page fills.
                        this.sleepThreadZonaMidia = true;
                        #region qtde de produtos por página atingido
                        // When the page is full, this branch pauses and starts a new page; i is
                        // stepped back so the loop's increment returns to the same product. With
                        // 30 products and 12 lines, items 0–11 fill page one. At i = 12 the pause
                        // runs, restoItens is 18, and items 12–23 overwrite rows 0–11. At i = 24
                        // restoItens is 6, below 12, so the stack is cleared and items 24–29 fill
                        // a shorter page.
                        if (qtdeAdicionadoEmlistaVisual >= Grade.cad_tabela_preco.produto_layout_qtde_linha)
                        {
                            // A full collection is requested and the media hold is lifted before
                            // the page pause.
                            GC.Collect();
                            GC.WaitForFullGCComplete(3000);
                            this.sleepThreadZonaMidia = false;
                            // The pause uses tempo_paginacao, read as hours:minutes:seconds, when
                            // it is enabled and not empty; otherwise it lasts 15 seconds.
                            if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                            {
                                string[] arrTime = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                                TimeSpan tpTempoPaginacao = new TimeSpan(arrTime[0].ToInt(), arrTime[1].ToInt(), arrTime[2].ToInt());
                                Thread.Sleep(tpTempoPaginacao);
                            }
                            else
                                Thread.Sleep(15000);
                            qtdeAdicionadoEmlistaVisual = 0;
                            i = i - 1;
                            int restoItens = (listProdutos.Count - (i + 1));
                            if (restoItens < Grade.cad_tabela_preco.produto_layout_qtde_linha)
                            {
                                stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                                {
                                    stkTabelaPreco.Children.Clear();
                                }));
                            }
                            continue;
                        }
                        #endregion
                        
                        stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                        {
                            // A product is on promotion when today, with the time dropped, lies
                            // between preco_promo_de and preco_promo_ate inclusive. A promotion
                            // ending on the 12th still shows at 18:00 on the 12th.
                            TabelaPrecoGridItemType tipoItemProduto = TabelaPrecoGridItemType.ProdutoComum;
                            DateTime tp_preco_promo_de = new DateTime(listProdutos[i].preco_promo_de.Year, listProdutos[i].preco_promo_de.Month, listProdutos[i].preco_promo_de.Day);
                            DateTime tp_preco_promo_ate = new DateTime(listProdutos[i].preco_promo_ate.Year, listProdutos[i].preco_promo_ate.Month, listProdutos[i].preco_promo_ate.Day);
                            DateTime tpDateNow = DateTime.Now;
                            DateTime tpDateNow2 = new DateTime(tpDateNow.Year, tpDateNow.Month, tpDateNow.Day);
                            if (tp_preco_promo_de <= tpDateNow2 && tp_preco_promo_ate >= tpDateNow2)
                            {
                                tipoItemProduto = TabelaPrecoGridItemType.ProdutoEmPromocao;
                            }
                            ucTabelaPrecoGridItem cteItensTabela = new ucTabelaPrecoGridItem(Grade.cad_tabela_preco, tipoItemProduto, listProdutos[i]);

                            // Row height depends on produto_layout_qtde_linha. Counts 12 to 16
                            // each get a height that keeps rows × height near 476–478, for example
                            // 12 × 39.8 = 477.6 and 16 × 29.78 = 476.48. Any other count uses
                            // 27.990.
                            double itemListHeight = 27.990;
                            switch (Grade.cad_tabela_preco.produto_layout_qtde_linha)
                            {
                                case 12:
                                    {
                                        itemListHeight = 39.800;
                                        break;
                                    }
                                case 13:
                                    {
                                        itemListHeight = 36.72;
                                        break;
                                    }
                                case 14:
                                    {
                                        itemListHeight = 33.97;
                                        break;
                                    }
                                case 15:
                                    {
                                        itemListHeight = 31.75;
                                        break;
                                    }
                                case 16:
                                    {
                                        itemListHeight = 29.78;
                                        break;
                                    }
                            }

                            cteItensTabela.StkItemHeight = itemListHeight;
                            // A row past the current count is appended; otherwise the row at that
                            // position is replaced in place. A page never grows past its line
                            // count, and later pages reuse earlier rows.
                            if (qtdeAdicionadoEmlistaVisual > (stkTabelaPreco.Children.Count - 1))
                                stkTabelaPreco.Children.Add(cteItensTabela);
                            else
                            {
                                stkTabelaPreco.Children.RemoveAt(qtdeAdicionadoEmlistaVisual);
                                stkTabelaPreco.Children.Insert(qtdeAdicionadoEmlistaVisual, cteItensTabela);
                            }
                        }));
                        // Each row appears about 80 ms after the previous one, and the hold on
                        // zone 1 stays in force the whole time.
                        Thread.Sleep(80);
                        qtdeAdicionadoEmlistaVisual++;
                    }
                    // After the last row the hold is lifted, and the final page stays up for the
                    // same pause, so the table thread moves on only after it.
                    this.sleepThreadZonaMidia = false;
                    if (Grade.cad_tabela_preco.tempo_paginacao_ativado && !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                    {
                        string[] arrTime = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                        TimeSpan tpTempoPaginacao = new TimeSpan(arrTime[0].ToInt(), arrTime[1].ToInt(), arrTime[2].ToInt());
                        Thread.Sleep(tpTempoPaginacao);
                    }
                    else
                        Thread.Sleep(15000);
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
            finally
            {
                // Cleared on every exit, including an abort, so a stopped table pass does not
                // leave zone 1 items held.
                this.sleepThreadZonaMidia = false; 
            }
        }
        #endregion

        #region CONFIGURAÇÕES GERAIS DA GRADE - CABEÇALHO E ZONAS
        private void Load()
        {
            try
            {
                this.lblZona3Noticia.Text = string.Empty;
                #region CABEÇALHO
                // Alignment strings are parsed ignoring case but must name an enum member. An
                // unknown name is logged and skips the rest of Load, including starting the zone
                // and table threads.
                lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), Grade.cabecalho_layout_alinhamento_horizontal, true);
                lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), Grade.cabecalho_layout_alinhamento_vertical, true);
                imgBarraEfeitoVidro.Visibility = (Grade.cabecalho_layout_usar_efeito_vidro) ? Visibility.Visible : Visibility.Hidden;

                Color corBgTop = GetColor(Grade.cabecalho_bg_top_color);
                Color corTextTop = GetColor(Grade.cabecalho_texto_top_color);
                Color corBgBottom = GetColor(Grade.cabecalho_bg_bottom_color);
                Color corTextBottom = GetColor(Grade.cabecalho_texto_bottom_color);

                // The gradient copies start and end points from the brush set in XAML, which the
                // cast requires to be a LinearGradientBrush. The background's bottom colour stops
                // at 0.87, while the text gradient runs to 1.0.
                LinearGradientBrush linearBrush = new LinearGradientBrush();
                linearBrush.GradientStops.Add(new GradientStop(corBgTop, 0.0));
                linearBrush.GradientStops.Add(new GradientStop(corBgBottom, .87));

                LinearGradientBrush rtpBackground = (LinearGradientBrush)recFundoBackground.Fill;
                linearBrush.StartPoint = rtpBackground.StartPoint;
                linearBrush.EndPoint = rtpBackground.EndPoint;
                recFundoBackground.Fill = linearBrush;

                LinearGradientBrush linearBrushForeground = new LinearGradientBrush();
                linearBrushForeground.GradientStops.Add(new GradientStop(corTextTop, 0.0));
                linearBrushForeground.GradientStops.Add(new GradientStop(corTextBottom, 1.0));

                LinearGradientBrush lblDescription = (LinearGradientBrush)lblDescricaoDepartamento.Foreground;
                linearBrushForeground.StartPoint = lblDescription.StartPoint;
                linearBrushForeground.EndPoint = lblDescription.EndPoint;
                lblDescricaoDepartamento.Foreground = linearBrushForeground;

                lblDescricaoDepartamento.FontFamily = new FontFamily(Grade.cabecalho_texto_fonte_familia);
                lblDescricaoDepartamento.FontSize = Grade.cabecalho_texto_fonte_tamanho;
                lblDescricaoDepartamento.FontWeight = (Grade.cabecalho_texto_fonte_negrito) ? FontWeights.Bold : FontWeights.Normal;
                lblDescricaoDepartamento.FontStyle = (Grade.cabecalho_texto_fonte_italico) ? FontStyles.Italic : FontStyles.Normal;
                #endregion

                // Order: header, then the zone 3, zone 1 and table threads, which after starting
                // run side by side.
                AdicionarCabecalhoTabelaPreco();

                ExibirMidiaGradeZona3();
                ExibirMidiaGradeZona1();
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

        //método para converter a cor string para Media.Color
        private Color GetColor(string rgb)
        {
            // Expects "R;G;B" with ';' between the parts, so "255;128;0" gives Color.FromRgb(255,
            // 128, 0). Null or empty input gives gray. Fewer than three parts, or a part
            // Convert.ToByte rejects as outside 0–255, is logged and also gives gray.
            Color corFinal = Colors.Gray;
            try
            {
                string[] arrayColor = new string[0];
                if (!string.IsNullOrEmpty(rgb))
                {
                    arrayColor = rgb.Split(';');
                    corFinal = Color.FromRgb(Convert.ToByte((arrayColor[0].ToInt())), Convert.ToByte((arrayColor[1].ToInt())), Convert.ToByte((arrayColor[2].ToInt())));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            return corFinal;
        }
        #endregion

        #region NOTÍCIAS
        //método responsável por setar as configurações da grade escolhida para o label da Zona 2
        private void SetarConfiguracaoGradeNoticiaZona2(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;
                // For RSS, the first feed item is read on a separate thread and shown as host, " -
                // ", title, a line break and description; an empty feed shows the fixed error
                // text. This method does not wait for that thread.
                if (noticia.usa_rss)
                {
                    Thread thRSS = new Thread(() =>
                    {
                        RssItem rsiItem = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rsiItem != null)
                        {
                            string hostRSS = string.Empty;
                            if (rsiItem.Link != null)
                            {
                                if (rsiItem.Link.Host != null)
                                {
                                    hostRSS = rsiItem.Link.Host.ToString() + " - ";
                                }
                            }
                            content = hostRSS + rsiItem.Title + Environment.NewLine + rsiItem.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }

                        lblNoticia.Dispatcher.Invoke(new Action(() => lblNoticia.Text = content));
                    });
                    thRSS.Priority = ThreadPriority.Highest;
                    thRSS.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                // content is shared with the feed thread through the closure. For RSS it is
                // normally still empty when this block writes the label, and the feed thread
                // writes the text itself when done. Invoke waits for this block, so the caller's
                // display time starts after styling.
                this.ZonaNoticia.Dispatcher.Invoke(new Action(() =>
                {
                    this.lblNoticia.Text = string.Empty;
                    // Parsed ignoring case. An unknown name throws out of Invoke and is logged,
                    // leaving the label empty because the text was cleared just above.
                    this.lblNoticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    this.lblNoticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color corBgTop = GetColor(noticia.bg_top_color);
                    Color corTextTop = GetColor(noticia.texto_top_color);
                    Color corBgBottom = GetColor(noticia.bg_bottom_color);
                    Color corTextBottom = GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush linearBrush = new LinearGradientBrush();
                    linearBrush.GradientStops.Add(new GradientStop(corBgTop, 0.0));
                    linearBrush.GradientStops.Add(new GradientStop(corBgBottom, .87));

                    LinearGradientBrush rtpBackground = (LinearGradientBrush)this.recFundoBackgroundNoticia.Fill;
                    linearBrush.StartPoint = rtpBackground.StartPoint;
                    linearBrush.EndPoint = rtpBackground.EndPoint;
                    this.recFundoBackgroundNoticia.Fill = linearBrush;

                    LinearGradientBrush linearBrushForeground = new LinearGradientBrush();
                    linearBrushForeground.GradientStops.Add(new GradientStop(corTextTop, 0.0));
                    linearBrushForeground.GradientStops.Add(new GradientStop(corTextBottom, 1.0));

                    // Both branches end with the same new gradient, placed using the background
                    // rectangle's start and end points rather than the label's own.
                    if (lblNoticia.Foreground is SolidColorBrush)
                    {
                        var solid = lblNoticia.Foreground as SolidColorBrush;
                        linearBrushForeground.StartPoint = rtpBackground.StartPoint;
                        linearBrushForeground.EndPoint = rtpBackground.EndPoint;
                        lblNoticia.Foreground = linearBrushForeground;
                    }
                    else
                    {
                        LinearGradientBrush lblDescription3 = (LinearGradientBrush)lblNoticia.Foreground;
                        linearBrushForeground.StartPoint = rtpBackground.StartPoint;
                        linearBrushForeground.EndPoint = rtpBackground.EndPoint;
                        lblNoticia.Foreground = linearBrushForeground;
                    }
                    lblNoticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblNoticia.FontSize = noticia.texto_fonte_tamanho;
                    lblNoticia.FontWeight = (noticia.texto_fonte_negrito) ? FontWeights.Bold : FontWeights.Normal;
                    lblNoticia.FontStyle = (noticia.texto_fonte_italico) ? FontStyles.Italic : FontStyles.Normal;
                    this.lblNoticia.Text = content;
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

        //método responsável por setar as configurações da grade escolhida para o label da Zona 3
        private void SetarConfiguracaoGradeNoticiaZONA3(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;
                // Mirrors the zone 2 setup for lblZona3Noticia, with the same RSS thread, styling
                // and error handling, against the zone 3 background rectangle.
                if (noticia.usa_rss)
                {
                    Thread thRSS = new Thread(() =>
                    {
                        RssItem rsiItem = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rsiItem != null)
                        {
                            string hostRSS = string.Empty;
                            if (rsiItem.Link != null)
                            {
                                if (rsiItem.Link.Host != null)
                                {
                                    hostRSS = rsiItem.Link.Host.ToString() + " - ";
                                }
                            }
                            content = hostRSS + rsiItem.Title + Environment.NewLine + rsiItem.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }

                        lblZona3Noticia.Dispatcher.Invoke(new Action(() => lblZona3Noticia.Text = content));
                    });
                    thRSS.Priority = ThreadPriority.Highest;
                    thRSS.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                this.Zona3Noticia.Dispatcher.Invoke(new Action(() =>
                {
                    this.lblZona3Noticia.Text = string.Empty;
                    this.lblZona3Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    this.lblZona3Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color corBgTop = GetColor(noticia.bg_top_color);
                    Color corTextTop = GetColor(noticia.texto_top_color);
                    Color corBgBottom = GetColor(noticia.bg_bottom_color);
                    Color corTextBottom = GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush linearBrush = new LinearGradientBrush();
                    linearBrush.GradientStops.Add(new GradientStop(corBgTop, 0.0));
                    linearBrush.GradientStops.Add(new GradientStop(corBgBottom, .87));

                    LinearGradientBrush rtpBackground = (LinearGradientBrush)this.recZona3FundoBackgroundNoticia.Fill;
                    linearBrush.StartPoint = rtpBackground.StartPoint;
                    linearBrush.EndPoint = rtpBackground.EndPoint;
                    this.recZona3FundoBackgroundNoticia.Fill = linearBrush;

                    LinearGradientBrush linearBrushForeground = new LinearGradientBrush();
                    linearBrushForeground.GradientStops.Add(new GradientStop(corTextTop, 0.0));
                    linearBrushForeground.GradientStops.Add(new GradientStop(corTextBottom, 1.0));

                    if (lblZona3Noticia.Foreground is SolidColorBrush)
                    {
                        var solid = lblZona3Noticia.Foreground as SolidColorBrush;
                        linearBrushForeground.StartPoint = rtpBackground.StartPoint;
                        linearBrushForeground.EndPoint = rtpBackground.EndPoint;
                        lblZona3Noticia.Foreground = linearBrushForeground;
                    }
                    else
                    {
                        LinearGradientBrush lblDescription3 = (LinearGradientBrush)lblZona3Noticia.Foreground;
                        linearBrushForeground.StartPoint = rtpBackground.StartPoint;
                        linearBrushForeground.EndPoint = rtpBackground.EndPoint;
                        lblZona3Noticia.Foreground = linearBrushForeground;
                    }
                    lblZona3Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona3Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona3Noticia.FontWeight = (noticia.texto_fonte_negrito) ? FontWeights.Bold : FontWeights.Normal;
                    lblZona3Noticia.FontStyle = (noticia.texto_fonte_italico) ? FontStyles.Italic : FontStyles.Normal;
                    this.lblZona3Noticia.Text = content;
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
        #endregion
        public void DisposeThreads()
        {
            try
            {
                // Aborts the table, group media, zone 1 and zone 3 threads in that order. An
                // exception from any abort ends the method without logging, and the threads after
                // it are not reached.
                if (thExibeItens != null)
                    thExibeItens.Abort();
                if (thgenero_midia != null)
                    thgenero_midia.Abort();
                if (grade_midia_zona1 != null)
                    grade_midia_zona1.Abort();
                if (grade_midia_zona3 != null)
                    grade_midia_zona3.Abort();
            }
            catch (Exception)
            {
            }
        }

        private void ucMODELO4_Loaded(object sender, RoutedEventArgs e)
        {
            this.Load();
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // Threads are stopped before the host window closes, so none of them keeps
                    // invoking on controls of a closed window.
                    this.DisposeThreads();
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

    }
}
