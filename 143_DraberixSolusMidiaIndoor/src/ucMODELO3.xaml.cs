using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Draberix.Database;
using Draberix.Controls;
using Draberix.ExtensionMethods;
using System.Threading;
using Draberix.Functions;
using System.IO;
using WPFMediaKit.DirectShow.Controls;
using WPFMediaKit.DirectShow.MediaPlayers;
using Draberix.Class;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Interaction logic for ucMODELO3.xaml
    /// </summary>
    public partial class ucMODELO3 : UserControl
    {
        #region variables

        /// <summary>
        /// Only assigned in the constructor paths shown here. The constructor's database argument
        /// is never stored into this field, so it stays null.
        /// </summary>
        DatabaseConnection db = null;
        /// <summary>
        /// Set to true by the item-display thread after it has walked every department. That
        /// includes the case where no departments are configured.
        /// </summary>
        public Boolean EndShow { get; set; } = false;
        public Window Owner { get; set; }
        public cad_grade Grade { get; set; } = null;
        /// <summary>
        /// Worker that walks genres, groups and subgroups and pages their products. It is aborted
        /// and replaced each time AdicionarItemsTabelaPreco runs.
        /// </summary>
        public Thread thExibeItens { get; set; } = null;
        /// <summary>
        /// Worker that plays group and genre media for the department on screen. Each call to
        /// ExibeImagem replaces it. The display and grade-media loops poll it via Join.
        /// </summary>
        public Thread thgenero_midia { get; set; } = null;
        /// <summary>
        /// Endless loop over the grade's zone 1 media and news. It is only stopped by
        /// DisposeThreads.
        /// </summary>
        public Thread grade_midia_zona1 { get; set; } = null;
        /// <summary>
        /// True while a page of the price table is being filled. SleepThreadZonaMidia waits on it,
        /// at most 4 times about 275 ms, before the next media is shown.
        /// </summary>
        private bool sleepThreadZonaMidia = false;
        /// <summary>
        /// Not read by any of the code here.
        /// </summary>
        private int waitSleepProcessForMidia = 700;
        /// <summary>
        /// True while a media item or news item occupies zone 1. WaitToDisplayNextMid spins until
        /// it clears, so it must be reset in every exit path, which the finally blocks do.
        /// </summary>
        private bool ExibindoMidiaGradeZona1 = false;
        private readonly object zonaMidiaLock = new object();
        private Thread donoZona1;
        #endregion

        /// <summary>
        /// The database argument is ignored. Loading waits for the Loaded event, so Grade must be
        /// set before the control enters the visual tree.
        /// </summary>
        public ucMODELO3(Window owner, cad_grade grade, DatabaseConnection database)
        {
            this.InitializeComponent();
            this.Loaded += ucMODELO3_Loaded;
            this.Owner = owner;
            this.Grade = grade;
        }

        #region private

        /// <summary>
        /// Genre media has no zone, no repeat interval and no news link. -1 and "00:00:00" mark
        /// those as absent, so ExibirMidiaGradeZona1's delay parses to zero.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {

            midia model = new midia();

            model.cod_zona = -1;
            model.exibir_cada = "00:00:00";
            model.id_cad_grade = Grade.id_cad_grade;
            model.id_cad_noticia = -1;
            model.nome_midia = m.nome_midia;
            model.tempo_exibicao = m.tempo_exibicao;
            model.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            model.TipoMidia = TipoMidia.VideoImagem;

            return model;
        }

        /// <summary>
        /// Same shape as the genre overload: group media carries no zone or repeat interval of its
        /// own.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia model = new midia();

            model.cod_zona = -1;
            model.exibir_cada = "00:00:00";
            model.id_cad_grade = Grade.id_cad_grade;
            model.id_cad_noticia = -1;
            model.nome_midia = m.nome_midia;
            model.tempo_exibicao = m.tempo_exibicao;
            model.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            model.TipoMidia = TipoMidia.VideoImagem;

            return model;
        }

        /// <summary>
        /// Grade media keeps its zone and repeat interval, which drive the zone 1 loop.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia model = new midia();

            model.cod_zona = m.cod_zona;
            model.exibir_cada = m.exibir_cada;
            model.id_cad_grade = m.id_cad_grade;
            model.id_cad_noticia = -1;
            model.nome_midia = m.nome_midia;
            model.tempo_exibicao = m.tempo_exibicao;
            model.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            model.TipoMidia = TipoMidia.VideoImagem;

            return model;
        }

        /// <summary>
        /// News has no file name or fill mode. ExibirMidiaEmZona1 only reaches the news branch via
        /// TipoMidia.Noticia and looks the text up by id_cad_noticia.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia model = new midia();

            model.cod_zona = m.cod_zona;
            model.exibir_cada = m.exibir_cada;
            model.id_cad_grade = m.id_cad_grade;
            model.id_cad_noticia = m.id_cad_noticia;
            model.nome_midia = null;
            model.tempo_exibicao = m.tempo_exibicao;
            model.tipo_preenchimento_midia = null;
            model.TipoMidia = TipoMidia.Noticia;

            return model;
        }

        /// <summary>
        /// Rebuilds the single header row of the price table. It touches UI elements directly, so
        /// it must run on the dispatcher thread.
        /// </summary>
        public void AdicionarCabecalhoTabelaPreco()
        {
            try
            {
                lock (this)
                {
                    ucTabelaPrecoGridItem item = new ucTabelaPrecoGridItem(this.Grade.cad_tabela_preco, TabelaPrecoGridItemType.Cabecalho, null);
                    this.stkTabelaPrecoCabecalho.Children.Clear();
                    this.stkTabelaPrecoCabecalho.Children.Add(item);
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

        /// <summary>
        /// Clears the table, rebuilds the header and starts a fresh walk of the departments. Any
        /// running walk or group/genre media thread is aborted first, so two walks never fill the
        /// table at once.
        /// </summary>
        public void AdicionarItemsTabelaPreco()
        {
            try
            {
                this.stkTabelaPreco.Children.Clear();

                AdicionarCabecalhoTabelaPreco();

                #region Threads Midia

                // Abort on a thread that has already finished is harmless, but the catch also
                // swallows any failure here so that the restart still happens.
                try
                {
                    //aborto as threads caso ela tiver rodando
                    if (thgenero_midia != null)
                    {
                        thgenero_midia.Abort();
                        thgenero_midia = null;
                    }

                    if (thExibeItens != null)
                    {
                        thExibeItens.Abort();
                        thExibeItens = null;
                    }
                }
                catch { }

                #endregion

                // Runs off the UI thread. Every UI change inside it must go through
                // Dispatcher.Invoke.
                thExibeItens = new Thread(() =>
                {
                    if (this.Grade.cad_tabela_preco_departamento != null)
                    {
                        if (this.Grade.cad_tabela_preco_departamento.Count > 0)
                        {
                            //verifica se os departamentos da tabela de preco estão configurados
                            this.ListaDepartamentoConfigurado();

                            // A copy of the grade's own list, so the RemoveAll calls below leave it
                            // whole for a second walk over the same Grade.
                            List<tabela_cad_produto> outherGeneros = new List<tabela_cad_produto>(this.Grade.tabela_cad_produtos);

                            //Monta lista de generos
                            //new list generos
                            List<tabela_cad_genero> generos = this.Grade.generos;
                            //loop em cada genero
                            for (int i = 0; i < generos.Count; i++)
                            {
                                // Genres are visited in list order. ListaDepartamentoConfigurado
                                // has already applied the inactive flags the loop checks here.
                                tabela_cad_genero g = generos[i];

                                if (!g.inativo)
                                {
                                    //lista os produtos relacionados com o genero
                                    List<tabela_cad_produto> prodGen = outherGeneros.FindAll(p => p.cod_genero == g.cod_genero
                                        && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                                    //removo dos tramites posteriores
                                    outherGeneros.RemoveAll(p => p.cod_genero == g.cod_genero
                                        && p.cod_grupo == 0 && p.cod_subgrupo == 0);
                                    //se tiver adiciona da lista de produtoas relacionados com o grupo
                                    if (prodGen.Count > 0)
                                    {
                                        lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                        {
                                            //seta o genero corrent que esta exibindo
                                            this.lblDescricaoDepartamento.Content = g.descricao;
                                        }));
                                        //adiciona cada item por vez na lista
                                        this.ExibirItensVisuais(prodGen);
                                    }
                                    //lista os grupos relacionados com o genero
                                    List<tabela_cad_grupo> grupos =
                                        this.Grade.grupos.FindAll(grp => grp.cod_genero == g.cod_genero);

                                    // Products directly under the genre are shown first, then each
                                    // group's own products, then its subgroups' products. The
                                    // header label follows that order.
                                    if (grupos.Count > 0)
                                    {
                                        //loop em cada grupo relacionado com o genero
                                        for (int y = 0; y < grupos.Count; y++)
                                        {
                                            //somente se o grupo estiver ativo
                                            tabela_cad_grupo grp = grupos[y];

                                            // An inactive group hides its own products and all of
                                            // its subgroups, because the subgroup loop sits inside
                                            // this branch.
                                            if (!grp.inativo)
                                            {
                                                //lista os produtos relacionados com o grupo
                                                List<tabela_cad_produto> prodGrp
                                                    = outherGeneros.FindAll(p => p.cod_genero == g.cod_genero
                                                        && p.cod_grupo == grp.cod_grupo && p.cod_subgrupo == 0);
                                                //removo dos tramites posteriores
                                                outherGeneros.RemoveAll(p => p.cod_genero == g.cod_genero
                                                    && p.cod_grupo == grp.cod_grupo && p.cod_subgrupo == 0);
                                                //se tiver adiciona da lista de produtoas relacionados com o grupo
                                                if (prodGrp.Count > 0)
                                                {
                                                    lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                                    {
                                                        //seta o genero corrent que esta exibindo
                                                        this.lblDescricaoDepartamento.Content = grp.descricao;
                                                    }));
                                                    //seta a imagem de fundo de acordo com o que 
                                                    //esta configurado no grupo e genero
                                                    this.ExibeImagem(grp, g);
                                                    //adiciona cada item por vez na lista
                                                    this.ExibirItensVisuais(prodGrp);
                                                }
                                                //lista os subgrupos relacionados com o genero e grupo
                                                List<tabela_cad_subgrupo> subgrupos = this.Grade.subgrupos
                                                    .FindAll(p => p.cod_genero == g.cod_genero && p.cod_grupo == grp.cod_grupo);

                                                // Subgroups are visited in list order.
                                                if (subgrupos.Count > 0)
                                                {
                                                    //loop em cada grupo relacionado com o genero
                                                    for (int z = 0; z < subgrupos.Count; z++)
                                                    {
                                                        //somente se o subgrupo estiver ativo
                                                        tabela_cad_subgrupo sgrp = subgrupos[z];

                                                        // An inactive subgroup, or an active one with no
                                                        // products, is skipped without stopping the loop.
                                                        if (!sgrp.inativo)
                                                        {
                                                            //lista os produtos relacionados com o subgrupo
                                                            List<tabela_cad_produto> prodSgrp
                                                                = outherGeneros.FindAll(p => p.cod_genero == g.cod_genero
                                                                    && p.cod_grupo == grp.cod_grupo && p.cod_subgrupo == sgrp.cod_subgrupo);
                                                            //removo dos tramites posteriores
                                                            outherGeneros.RemoveAll(p => p.cod_genero == g.cod_genero
                                                                && p.cod_grupo == grp.cod_grupo && p.cod_subgrupo == sgrp.cod_subgrupo);

                                                            //se tiver adiciona da lista de produtoas relacionados com o grupo
                                                            if (prodSgrp.Count > 0)
                                                            {
                                                                lblDescricaoDepartamento.Dispatcher.Invoke(new Action(() =>
                                                                {
                                                                    //seta o genero corrent que esta exibindo
                                                                    this.lblDescricaoDepartamento.Content = sgrp.descricao;
                                                                }));
                                                                //seta a imagem de fundo de acordo com o que 
                                                                //esta configurado no grupo e genero
                                                                this.ExibeImagem(grp, g);
                                                                //adiciona cada item por vez na lista
                                                                this.ExibirItensVisuais(prodSgrp);
                                                            }
                                                            else //para dar um break e se caso for producto com subgroup
                                                            {
                                                                // Moves on to the next subgroup of this group.
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                }
                                                //se aquela thread que controla a midia estiver no ar aborta ela para 
                                                //prosseguir o trabalho de exibir o que vem depois
                                                if (this.thgenero_midia != null)
                                                {
                                                    // Stops the group/genre media once the group and its
                                                    // subgroups are done, so the zone does not keep
                                                    // showing another department's media.
                                                    if (thgenero_midia.IsAlive)
                                                        this.thgenero_midia.Abort();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //todos itens foram exibidos
                    this.EndShow = true;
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
        /// Starts a low-priority thread that plays this group's media, then this genre's media. It
        /// replaces any previous such thread. The header label and table are not touched here.
        /// </summary>
        private void ExibeImagem(tabela_cad_grupo grupo, tabela_cad_genero genero)
        {

            // A previous thread that is still alive, running or blocked in Sleep or Join, is
            // interrupted and aborted before its reference is overwritten below.
            if (thgenero_midia != null)
            {
                if (thgenero_midia.IsAlive)
                {
                    thgenero_midia.Interrupt();
                    thgenero_midia.Abort();
                }
            }

            // Each item blocks for its display time inside ExibirMidiaEmZona1, so the whole list
            // plays in sequence on this thread.
            thgenero_midia = new Thread(() =>
            {
                //verifica se existe midia de grupo para aquele grupo
                foreach (cad_grupo_midia m in Grade.grupo_midias.FindAll(m => m.id_cad_grupo == grupo.id_cad_grupo))
                {
                    midia model = GetMidiaClass(m);
                    this.ExibirMidiaEmZona1(false, model);
                }

                //verifica se existe midia de genero para aquele grupo
                foreach (cad_genero_midia m in Grade.genero_midias.FindAll(m => m.id_cad_genero == genero.id_cad_genero))
                {
                    midia model = GetMidiaClass(m);
                    this.ExibirMidiaEmZona1(false, model);
                }
            });

            thgenero_midia.Priority = ThreadPriority.Lowest;
            thgenero_midia.Start();
        }

        /// <summary>
        /// Copies the display time, fixed-time flag and inactive flag from each price-table
        /// department entry onto the matching genre, group or subgroup. The codes filled in pick
        /// the level: genre only; genre plus group; genre, group and subgroup. An entry with genre
        /// 0, or with group 0 and subgroup not 0, changes nothing.
        /// </summary>
        private void ListaDepartamentoConfigurado()
        {
            int codgen = 0;
            int codgrp = 0;
            int codsgrp = 0;
            string tmpexibicao;
            bool tmpexibinitvo;
            bool inativo;
            // Later entries for the same department overwrite earlier ones.
            for (int i = 0; i < Grade.cad_tabela_preco_departamento.Count; i++)
            {
                // recupero valores a serem comparados na listagem
                codgen = Grade.cad_tabela_preco_departamento[i].cod_genero;
                codgrp = Grade.cad_tabela_preco_departamento[i].cod_grupo;
                codsgrp = Grade.cad_tabela_preco_departamento[i].cod_subgrupo;

                // recupero valores a serão sobrescritos
                tmpexibicao = Grade.cad_tabela_preco_departamento[i].tempo_exibicao;
                tmpexibinitvo = Grade.cad_tabela_preco_departamento[i].tempo_exibicao_fixo;
                inativo = Grade.cad_tabela_preco_departamento[i].inativo;

                if (codgen != 0 && codgrp == 0 && codsgrp == 0)
                {
                    //apenas genero foi informado	
                    tabela_cad_genero g = Grade.generos.FirstOrDefault(g2 => g2.cod_genero == codgen);
                    if (g != null)
                    {
                        g.tempo_exibicao = tmpexibicao;
                        g.inativo = inativo;
                        g.tempo_exibicao_fixo = tmpexibinitvo;
                        int index = Grade.generos.IndexOf(g);
                        // The objects are changed in place already. Writing them back by index
                        // does not change the list's contents.
                        Grade.generos[index] = g;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp == 0)
                {
                    //genero e grupo foram informados
                    tabela_cad_grupo g = Grade.grupos.FirstOrDefault(g2 => g2.cod_genero == codgen && g2.cod_grupo == codgrp);
                    if (g != null)
                    {
                        g.tempo_exibicao = tmpexibicao;
                        g.inativo = inativo;
                        g.tempo_exibicao_fixo = tmpexibinitvo;
                        int index = Grade.grupos.IndexOf(g);
                        Grade.grupos[index] = g;
                    }
                }
                else if (codgen != 0 && codgrp != 0 && codsgrp != 0)
                {
                    //genero grupo e sub grupo foram informados
                    tabela_cad_subgrupo g = Grade.subgrupos.FirstOrDefault(
                        g2 => g2.cod_genero == codgen && g2.cod_grupo == codgrp && g2.cod_subgrupo == codsgrp);
                    if (g != null)
                    {
                        g.tempo_exibicao = tmpexibicao;
                        g.inativo = inativo;
                        g.tempo_exibicao_fixo = tmpexibinitvo;
                        int index = Grade.subgrupos.IndexOf(g);
                        Grade.subgrupos[index] = g;
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread until no zone 1 media is showing, claims zone 1, then gives
        /// the table page a short head start. The wait loop has no Sleep and no limit. It only
        /// yields while thgenero_midia is alive, so otherwise it spins.
        /// </summary>
        private void WaitToDisplayNextMid()
        {
            while (true)
            {
                lock (zonaMidiaLock)
                {
                    if (!ExibindoMidiaGradeZona1)
                    {
                        ExibindoMidiaGradeZona1 = true;
                        donoZona1 = Thread.CurrentThread;
                        break;
                    }
                }

                if (thgenero_midia != null)
                    if (thgenero_midia.ThreadState == ThreadState.Running || thgenero_midia.ThreadState == ThreadState.WaitSleepJoin)
                        thgenero_midia.Join(325);
            }

            SleepThreadZonaMidia();
        }

        private void SleepThreadZonaMidia()
        {
            int s = 0;
            // At most 4 rounds. When thgenero_midia is alive each round joins up to 275 ms, about
            // 1.1 s in total. When it is not, the rounds pass at once.
            while (this.sleepThreadZonaMidia && s < 4)
            {
                if (thgenero_midia != null)
                    if (thgenero_midia.ThreadState == ThreadState.Running || thgenero_midia.ThreadState == ThreadState.WaitSleepJoin)
                        thgenero_midia.Join(275);
                s++;
            }
        }

        /// <summary>
        /// Shows one media item or one news item in zone 1 and blocks the calling thread for its
        /// display time. midiaFromGrade is true for the grade's own zone 1 loop and false for
        /// group/genre media.
        /// </summary>
        private void ExibirMidiaEmZona1(bool midiaFromGrade, midia midia)
        {
            try
            {
                try
                {
                    // An empty display time skips the item entirely, even a video.
                    if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                    {
                        // recupera tempo de exibição
                        string[] tmpExi = midia.tempo_exibicao.Split(':');
                        // Expects "hh:mm:ss". "00:01:30" gives 90 seconds. A value with fewer than
                        // three parts throws IndexOutOfRange, which is logged and skipped.
                        TimeSpan tp_tempo_exib = new TimeSpan(
                           ConvertValue.ToInt(tmpExi[0]),
                           ConvertValue.ToInt(tmpExi[1]),
                           ConvertValue.ToInt(tmpExi[2]));
                        //verifica o tipo de midia
                        MidiaType mt = Global.GetMidiaType(midia.nome_midia);



                        /*
                            ----------------------- - VideoImagem - -----------------------
                        */
                        // recupero o tipo de midia que esta no model, para decidir
                        // o caminho que ira percorrer para exibir a propaganda
                        if (midia.TipoMidia == TipoMidia.VideoImagem)
                        {

                            // verifico se é um video ou uma imagem
                            if (tp_tempo_exib.TotalSeconds > 0 || mt == MidiaType.Video)
                            {

                                // caminho do arquivo a ser exibido
                                string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;

                                // A missing file is skipped without waiting, so the caller moves
                                // straight to the next item.
                                if (File.Exists(caminhoMidia))
                                {
                                    // Waits for any other zone 1 media before taking the zone.
                                    WaitToDisplayNextMid();

                                    // Media types other than Video and Imagem still sleep the
                                    // display time below without showing anything.
                                    switch (mt)
                                    {
                                        case MidiaType.Video:
                                            // Already claimed in WaitToDisplayNextMid, and kept
                                            // claimed through the UI work.
                                            ExibindoMidiaGradeZona1 = true;
                                            ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                            {
                                                // Unloading closes the player, and Manual loading
                                                // lets Play be called right after Source is set.
                                                this.ZonaVideo.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                                this.ZonaVideo.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                                this.ZonaVideo.Stretch = System.Windows.Media.Stretch.Fill;

                                                // Kept hidden while loading, and shown after the
                                                // delay below.
                                                this.ZonaVideo.Visibility = Visibility.Collapsed;
                                                this.ZonaVideo.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                                this.ZonaVideo.Volume = 0;
                                                this.ZonaVideo.Source = new Uri(caminhoMidia);
                                                // A video's display time is its own length, which
                                                // replaces the configured one.
                                                tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                                this.ZonaVideo.Play();
                                            }));

                                            // aguardo 1 segundo para que a primeira imagem não fique preta
                                            byte x = 0;
                                            // 2 × 500 ms, about 1 s for the first frame to render
                                            // before the video is shown.
                                            while (x < 2)
                                            {
                                                x++;
                                                Thread.Sleep(500);
                                            }

                                            //exibe video
                                            ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                            {
                                                this.ZonaVideo.Visibility = Visibility.Visible;
                                                this.ZonaImagem.Visibility = Visibility.Collapsed;
                                                this.ZonaNoticia.Visibility = Visibility.Collapsed;
                                            }));
                                            break;



                                        // The FileStream handed to StreamSource is not disposed
                                        // here. The default cache option decodes the image on
                                        // first use.
                                        case MidiaType.Imagem:
                                            ExibindoMidiaGradeZona1 = true;
                                            ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                            {
                                                // recupero o objeto que contem a imagem
                                                var image = new System.Windows.Media.Imaging.BitmapImage();
                                                image.BeginInit();
                                                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                                                using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                                {
                                                    image.StreamSource = fs;
                                                    image.EndInit();
                                                }
                                                // setto o tipo de preencehimento
                                                ZonaImagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                                // exibo a imagem
                                                ZonaImagem.Source = image;
                                                // escondo a zona de noticia
                                                ZonaNoticia.Visibility = Visibility.Collapsed;
                                                // escondo o vídeo
                                                ZonaVideo.Visibility = Visibility.Collapsed;
                                                // exibo a zona de imagen
                                                ZonaImagem.Visibility = Visibility.Visible;
                                            }));
                                            break;
                                    }
                                    // Holds the zone for the display time, or for the video length
                                    // in the video case.
                                    Thread.Sleep(tp_tempo_exib);
                                }
                            }
                        }
                        /*
                            ----------------------- - NOTÍCIA - -----------------------
                        */
                        // verifico se a midia atual é noticia
                        else if (midia.TipoMidia == TipoMidia.Noticia)
                        {
                            // The news branch is reached whether or not the display time is
                            // positive.
                            WaitToDisplayNextMid();

                            // Claimed even if the news id is not found below. The finally releases
                            // it at once in that case.
                            ExibindoMidiaGradeZona1 = true;

                            // recupera informações da noticia
                            cad_noticia noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                            if (noticia != null)
                            {
                                // For RSS news the text arrives later from a separate thread. The
                                // zone may be shown before it is filled.
                                SetarConfiguracaoGradeNoticia(noticia);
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
                    // A ThreadAbortException is rethrown by the runtime after the catch anyway.
                    // Filtering it only keeps aborts out of the log.
                    if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                    {
                        Global.logEv.Save(ex);
                    }
                }
            }
            finally
            {
                // Released by the call that holds it, including on abort, so waiters in
                // WaitToDisplayNextMid are not left spinning.
                lock (zonaMidiaLock)
                {
                    if (donoZona1 == Thread.CurrentThread)
                    {
                        ExibindoMidiaGradeZona1 = false;
                        donoZona1 = null;
                    }
                }

                // Only group/genre media pauses here. The wait is up to 500 ms, and only while
                // thgenero_midia is Running.
                if (!midiaFromGrade)
                {
                    if (thgenero_midia != null)
                        if (thgenero_midia.ThreadState == ThreadState.Running)
                            thgenero_midia.Join(500);
                }
            }
        }

        /// <summary>
        /// Builds the grade's zone 1 playlist once and starts a low-priority thread that cycles
        /// through it forever. Items from other zones are ignored.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {

            try
            {
                try
                {
                    ///*CONFIGURA THREAD COM AS PROPAGANDAS E NOTICIAS DA GRADE E
                    //INICIATE A THREAD QUE CONTROLA A BUSCA DETODAS PROPAGANDAS E NOTICIAS
                    //QUE SE RELAIONAM COM O GRUPO OU GENERO QUE É EXIBIDO EM TELA
                    //CASO EXISTA UMA, MÉTODO RESPONSÁVEL POR EXIBIR AS PROPAGANDAS MUDA A THREAD
                    //ABORTANDO AQUELA QUE ESTA CONTROLANDO AS PROPAGANDAS DE GRUPO E GENERO*/
                    this.grade_midia_zona1 = new Thread(() =>
                    {
                        // instancia uma nova lista de midias
                        List<midia> midias = new List<midia>();

                        // Takes only the grade media and news assigned to zone 1.
                        Action adicionarMidias = new Action(() =>
                        {
                            // Zona 1				
                            // atribui para a lista de midias a lista de propagandas da grade
                            List<cad_grade_midia> lgm = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1);

                            // adiciona as propagdandas da grade a lista de midias
                            foreach (cad_grade_midia m in lgm)
                            {
                                midia model = new midia();
                                model = GetMidiaClass(m);
                                midias.Add(model);
                            }
                        });

                        Action adicionarNoticias = new Action(() =>
                        {
                            // atribui para a lista de midias a lista de noticias da grade
                            List<cad_grade_noticia> lgn = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1);

                            // adiciona as propagdandas da grade a lista de midias
                            foreach (cad_grade_noticia n in lgn)
                            {
                                midia model = new midia();
                                model = GetMidiaClass(n);
                                midias.Add(model);
                            }
                        });

                        // verifica qual será o primeiro a ser adicionado na lista de midias
                        if (this.Grade.zona1_prioridade_exibicao_midia)
                        {
                            // zona1_prioridade_exibicao_midia decides whether media or news comes
                            // first in each round.
                            adicionarMidias.Invoke();
                            adicionarNoticias.Invoke();
                        }
                        else
                        {
                            adicionarNoticias.Invoke();
                            adicionarMidias.Invoke();
                        }

                        // verifico de possui alguma propaganda na grade
                        if (midias.Count > 0)
                        {
                            // loop infinito 
                            while (true)
                            {

                                // loop em cada propaganada compativel com aquele item
                                foreach (midia m in midias)
                                {
                                    // recuperar tempo de exibiçao do item se possuir algum
                                    TimeSpan time = new TimeSpan();
                                    TimeSpan timeexib = new TimeSpan();

                                    // Same "hh:mm:ss" format as in ExibirMidiaEmZona1. A missing
                                    // time stays zero.
                                    if (!string.IsNullOrEmpty(m.tempo_exibicao))
                                    {
                                        string[] t = m.tempo_exibicao.Split(':');
                                        // recupero tempo de exibição do item atual
                                        time = new TimeSpan(
                                           ConvertValue.ToInt(t[0]),
                                           ConvertValue.ToInt(t[1]),
                                           ConvertValue.ToInt(t[2]));
                                    }

                                    // exibir_cada is the wait before this item. "00:00:30" holds
                                    // the loop 30 s before the item is shown.
                                    if (!string.IsNullOrEmpty(m.exibir_cada))
                                    {
                                        string[] t = m.exibir_cada.Split(':');
                                        // recupero tempo de exibição do item atual
                                        timeexib = new TimeSpan(
                                           ConvertValue.ToInt(t[0]),
                                           ConvertValue.ToInt(t[1]),
                                           ConvertValue.ToInt(t[2]));
                                    }

                                    // verifica o tipo da propaganda
                                    MidiaType mt = Global.GetMidiaType(m.nome_midia);

                                    // verifica se a propaganda possui tempo de exibiçao configurada
                                    if (time.TotalSeconds > 0 || mt == MidiaType.Video)
                                    {

                                        // A thread joining itself never completes, so this is a
                                        // timed sleep of timeexib that can be interrupted.
                                        grade_midia_zona1.Join(timeexib);

                                        // chamo metodo que ira exibir uma midia na primeira zona
                                        // esta midia esta vindo da grade
                                        this.ExibirMidiaEmZona1(true, m);
                                    }
                                }
                            }
                        }
                    });
                    // Lowest priority keeps the table thread ahead when both compete for the CPU.
                    grade_midia_zona1.Priority = ThreadPriority.Lowest;
                    grade_midia_zona1.Start();
                }
                catch (Exception ex)
                {
                    if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                    {
                        Global.logEv.Save(ex);
                    }
                }

            }
            finally
            {
                // Runs as soon as the thread has started, not when it ends.
                ExibindoMidiaGradeZona1 = false;

            }
        }

        /// <summary>
        /// Shows a list of products in pages of produto_layout_qtde_linha rows. Each page stays on
        /// screen for tempo_paginacao, or 15 s when that is off or empty. This call blocks the
        /// calling thread for the whole time.
        /// </summary>
        private void ExibirItensVisuais(List<tabela_cad_produto> listProdutos)
        {
            //zera o processo da thread responsavel por exibir as 
            //midias da grade ateh nova ordem
            try
            {
                try
                {
                    stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                    {
                        this.stkTabelaPreco.Children.Clear();
                    }));

                    //somente se possuir produtos para exibir
                    if (listProdutos.Count > 0)
                    {
                        //variavel responsavel por controlar a qtd de objetos
                        //exibida em lista na tela
                        int qtdeAdicionadoEmlistaVisual = 0;
                        //for principal de controle da lista de produto
                        for (int i = 0; i < listProdutos.Count; i++)
                        {
                            //apenas durante o tempo de exibição 
                            this.sleepThreadZonaMidia = true;

                            //somente se não for excedido a qtd de linha a ser exibida
                            //no layout de tabela de preco
                            if (qtdeAdicionadoEmlistaVisual < this.Grade.cad_tabela_preco.produto_layout_qtde_linha)
                            {
                                //adiciona cada objeto programado da lista
                                stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                                {
                                    // seta tipo de produto produto normal
                                    TabelaPrecoGridItemType ipt = TabelaPrecoGridItemType.ProdutoComum;
									
									// Only the date parts are compared, so a promotion ending
									// today still counts for the whole day.
									var dtII   = new DateTime(listProdutos[i].preco_promo_de.Year,
									              listProdutos[i].preco_promo_de.Month,
									              listProdutos[i].preco_promo_de.Day);
												  
									var dtFF   = new DateTime(listProdutos[i].preco_promo_ate.Year,
									              listProdutos[i].preco_promo_ate.Month,
									              listProdutos[i].preco_promo_ate.Day);
												  
									var dtAtual = DateTime.Now;
									var dtHoje = new DateTime(dtAtual.Year, dtAtual.Month, dtAtual.Day);
                                    // verifica se é uma promocao
                                    if (dtII <= dtHoje
										&& dtFF >= dtHoje)
                                    {
                                        ipt = TabelaPrecoGridItemType.ProdutoEmPromocao;
                                    }

                                    //cria uma instancia para o item do objeto atual
                                    ucTabelaPrecoGridItem item = new ucTabelaPrecoGridItem(
                                        this.Grade.cad_tabela_preco, ipt, listProdutos[i]);
                                        // Row height for layouts outside 12–16 rows. The cases
                                        // keep the table close to the same height, for example 12
                                        // × 44.47 ≈ 16 × 33.333 ≈ 533.
                                        double heightItem = 31.333;
                                    switch (this.Grade.cad_tabela_preco.produto_layout_qtde_linha)
                                {
                                    case 12:
                                            heightItem = 44.47;
                                        break;
                                    case 13:
                                            heightItem = 41.07;
                                        break;
                                    case 14:
                                            heightItem = 38.1;
                                        break;
                                    case 15:
                                            heightItem = 35.5;
                                        break;
                                    case 16:
                                            heightItem = 33.333;
                                        break;
                                }

                                    item.StkItemHeight = heightItem;

                                    //adiciona o item para exibição em tela
                                    if(qtdeAdicionadoEmlistaVisual > stkTabelaPreco.Children.Count - 1)
                                        stkTabelaPreco.Children.Add(item);
                                    else
                                    {
                                        stkTabelaPreco.Children.RemoveAt(qtdeAdicionadoEmlistaVisual);
                                        stkTabelaPreco.Children.Insert(qtdeAdicionadoEmlistaVisual, item);
                                    }
                                }));
                                // Staggers row appearance by 80 ms each.
                                Thread.Sleep(80);
                                //adiciona mais um na variavel de controle da qtd do que
                                //foi adicinado na lista
                                qtdeAdicionadoEmlistaVisual += 1;
                            }
                            else //quando todo layout de tabela de preco estiver preenchinho fica nele por no minimo 15 segundos 
                            {
                                //descarta lixo
                                GC.Collect();
                                // Does not wait for a collection itself. It returns only when a
                                // registered full-GC notification arrives, or after the 3000 ms
                                // timeout.
                                GC.WaitForFullGCComplete(3000);

                                //antes de sair ainda nesse laco o metodo zera novamente o processo de grupo de midia
                                //para o proximo grupo de midia ser exibido no seu possível tempo de exibição
                                this.sleepThreadZonaMidia = false;

                                if (Grade.cad_tabela_preco.tempo_paginacao_ativado 
										&& !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                                {
                                    // recupera tempo de exibição configura no layout da tabela de preco
                                    string[] tmpExib = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                                    // "hh:mm:ss", as elsewhere. "00:00:20" holds a full page for
                                    // 20 s.
                                    TimeSpan tp_layout = new TimeSpan(
                                               ConvertValue.ToInt(tmpExib[0]),
                                               ConvertValue.ToInt(tmpExib[1]),
                                               ConvertValue.ToInt(tmpExib[2]));

                                        //exibe os itens
                                        //ciclo de exibicao toda tela de produtos exibida eh dado a ela um certo tempo
                                        //para que o cliente tenha visibilidade desses produtos
                                        Thread.Sleep(tp_layout);

                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(15000);
                                }

                                //zera qtde atual e passa a ser a inicial novamente
                                qtdeAdicionadoEmlistaVisual = 0;
                                //back contador de produtos
                                i -= 1;

                                //recupero a qtd ainda nao exibida e comparare com a qtd de linhas a serem exibidas
                                //se for menor que a qtd da linha a ser exibida entao reicaia o forcontinua faltando
                                //preencher a midia
                                int abc = (listProdutos.Count - (i+1));

                                if (abc < this.Grade.cad_tabela_preco.produto_layout_qtde_linha)
                                {
                                    stkTabelaPreco.Dispatcher.Invoke(new Action(() =>
                                    {
                                        this.stkTabelaPreco.Children.Clear();
                                    }));
                                }
                            }
                        }

                        // The last, possibly partial, page gets the same pause as a full one.
                        this.sleepThreadZonaMidia = false;

                        if (Grade.cad_tabela_preco.tempo_paginacao_ativado 
								&& !string.IsNullOrEmpty(Grade.cad_tabela_preco.tempo_paginacao))
                        {
                            // recupera tempo de exibição configura no layout da tabela de preco
                            string[] tmpExib = Grade.cad_tabela_preco.tempo_paginacao.Split(':');
                            TimeSpan tp_layout = new TimeSpan(
                                       ConvertValue.ToInt(tmpExib[0]),
                                       ConvertValue.ToInt(tmpExib[1]),
                                       ConvertValue.ToInt(tmpExib[2]));

                                //exibe os itens
                                //ciclo de exibicao toda tela de produtos exibida eh dado a ela um certo tempo
                                //para que o cliente tenha visibilidade desses produtos
                                Thread.Sleep(tp_layout);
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
            }
            finally
            {
                this.sleepThreadZonaMidia = false;
            }
        }

        /// <summary>
        /// Applies the grade's header styling and starts the three display parts in order: header,
        /// zone 1 grade media, then the price table walk.
        /// </summary>
        private void Load()
        {
            try
            {
                //alinhamento horizontal
                this.lblDescricaoDepartamento.HorizontalContentAlignment =
                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), Grade.cabecalho_layout_alinhamento_horizontal, true);
                //alinhamento vertical
                this.lblDescricaoDepartamento.VerticalContentAlignment =
                    (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), Grade.cabecalho_layout_alinhamento_vertical, true);
                //efeito espelho
                this.imgBarraEfeitoVidro.Visibility =
                    Grade.cabecalho_layout_usar_efeito_vidro == true ? Visibility.Visible : Visibility.Hidden;

                //Cor de fundo do cabelho
                Color cFundoCabecalho1 = this.GetColor(this.Grade.cabecalho_bg_top_color);
                Color cFundoCabecalho2 = this.GetColor(this.Grade.cabecalho_bg_bottom_color);
                LinearGradientBrush linearGradientBrushFundoCabecalho = new LinearGradientBrush();
                linearGradientBrushFundoCabecalho.GradientStops.Add(new GradientStop(cFundoCabecalho1, 0));
                linearGradientBrushFundoCabecalho.GradientStops.Add(new GradientStop(cFundoCabecalho2, 0.87));
                // Keeps the direction set in XAML and swaps only the colours.
                var lgbFundoCab = (LinearGradientBrush)this.recFundoBackground.Fill;
                linearGradientBrushFundoCabecalho.StartPoint = lgbFundoCab.StartPoint;
                linearGradientBrushFundoCabecalho.EndPoint = lgbFundoCab.EndPoint;
                //fundo
                this.recFundoBackground.Fill = linearGradientBrushFundoCabecalho;

                //Cor do texto do cabelho
                Color cTextoCabecalho1 = this.GetColor(this.Grade.cabecalho_texto_top_color);
                Color cTextoCabecalho2 = this.GetColor(this.Grade.cabecalho_texto_bottom_color);
                LinearGradientBrush linearGradientBrushTextoCabecalho = new LinearGradientBrush();
                linearGradientBrushTextoCabecalho.GradientStops.Add(new GradientStop(cTextoCabecalho1, 0));
                linearGradientBrushTextoCabecalho.GradientStops.Add(new GradientStop(cTextoCabecalho2, 1));
                //recupero gradiente na construção dos objetos
                var lgbfg = (LinearGradientBrush)this.lblDescricaoDepartamento.Foreground;
                linearGradientBrushTextoCabecalho.StartPoint = lgbfg.StartPoint;
                linearGradientBrushTextoCabecalho.EndPoint = lgbfg.EndPoint;

                this.lblDescricaoDepartamento.Foreground = linearGradientBrushTextoCabecalho;
                this.lblDescricaoDepartamento.FontFamily = new FontFamily(this.Grade.cabecalho_texto_fonte_familia);
                this.lblDescricaoDepartamento.FontSize = this.Grade.cabecalho_texto_fonte_tamanho;
                this.lblDescricaoDepartamento.FontWeight = this.Grade.cabecalho_texto_fonte_negrito == true ? FontWeights.Bold : FontWeights.Normal;
                this.lblDescricaoDepartamento.FontStyle = this.Grade.cabecalho_texto_fonte_italico == true ? FontStyles.Italic : FontStyles.Normal;

                //Layout
                //acrescenta as configurações da tabela de preco no layout da tabela aki
                //um dos layouts do software
                AdicionarCabecalhoTabelaPreco();

                //Exibe prpogandas de zona 1
                this.ExibirMidiaGradeZona1();

                //Adícina produtos na lista de produtos da tabela de preco
                this.AdicionarItemsTabelaPreco();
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
        /// Parses "r;g;b" into a colour. Empty input or any parse failure gives gray.
        /// </summary>
        private Color GetColor(string rgb)
        {
            Color cFundoCabecalho = System.Windows.Media.Colors.Gray;
            try
            {
                string[] rgbValues = new string[] { };

                if (!string.IsNullOrEmpty(rgb))
                {
                    rgbValues = rgb.Split(';');
                    cFundoCabecalho =
                        System.Windows.Media.Color.FromRgb(
                        Convert.ToByte(ConvertValue.ToInt(rgbValues[0])),
                        Convert.ToByte(ConvertValue.ToInt(rgbValues[1])),
                        Convert.ToByte(ConvertValue.ToInt(rgbValues[2])));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }

            return cFundoCabecalho;
        }

        /// <summary>
        /// Styles the news zone from the news record and fills its text. For RSS news the text is
        /// set by a separate thread once the feed is read.
        /// </summary>
        private void SetarConfiguracaoGradeNoticia(cad_noticia noticia)
        {
            try
            {

                #region RSS STAGING

                // conteúdo a ser setado no textblock
                string content = string.Empty;
                // verifica se a grade é rss
                if (noticia.usa_rss)
                {
                    // The feed is read off the calling thread. The dispatcher block below may
                    // finish first and show an empty text until this thread writes content.
                    Thread th_get_rss = new Thread(() =>
                    {
                        // chama o metodo statico do rss manage que faz traz a primeira 
                        // noticia da url
                        var rssItem = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();

                        // verifica se recuperou o RssItem com sucesso
                        if (rssItem != null)
                        {
                            // Despite the name, this holds the link's host, shown as a prefix
                            // before the title.
                            string horaRss = string.Empty;
                            if (rssItem.Link != null)
                            {
                                if (rssItem.Link.Host != null)
                                    horaRss = ConvertValue.ToString(rssItem.Link.Host) + " - ";
                            }
                            // monta string que será exibida na tela
                            content = horaRss + rssItem.Title + Environment.NewLine + rssItem.Description;
                        }
                        else
                        {
                            // Shown on screen when the feed gives no item.
                            content = "ERRO DE LEITURA RSS";
                        }

                        // adiciono a noticia na tela
                        lblNoticia.Dispatcher.Invoke(new Action(() => lblNoticia.Text = content));
                    });

                    th_get_rss.Priority = ThreadPriority.Highest;
                    th_get_rss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                #endregion

                ZonaNoticia.Dispatcher.Invoke(new Action(() =>
                {
                    // Clears old text first, so a failure in the styling below leaves the zone
                    // blank rather than showing stale news.
                    lblNoticia.Text = string.Empty;

                    //alinhamento horizontal
                    this.lblNoticia.HorizontalAlignment =
                        (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);

                    this.lblNoticia.VerticalAlignment =
                        (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //fundo
                    Color bgTop = this.GetColor(noticia.bg_top_color);
                    Color bgBottom = this.GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush recFundoBackgroundNoticia = new LinearGradientBrush();
                    recFundoBackgroundNoticia.GradientStops.Add(new GradientStop(bgTop, 0));
                    recFundoBackgroundNoticia.GradientStops.Add(new GradientStop(bgBottom, 0.87));
                    //recupero gradiente na construção dos objetos
                    var recFundoBackgroundBack = (LinearGradientBrush)this.recFundoBackgroundNoticia.Fill;
                    recFundoBackgroundNoticia.StartPoint = recFundoBackgroundBack.StartPoint;
                    recFundoBackgroundNoticia.EndPoint = recFundoBackgroundBack.EndPoint;

                    this.recFundoBackgroundNoticia.Fill = recFundoBackgroundNoticia;

                    //texto
                    /*Cor da fonte*/

                    Color txtTop = this.GetColor(noticia.texto_top_color);
                    Color txtBottom = this.GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush lblTextoNoticia = new LinearGradientBrush();
                    lblTextoNoticia.GradientStops.Add(new GradientStop(txtTop, 0));
                    lblTextoNoticia.GradientStops.Add(new GradientStop(txtBottom, 1));

                    // Both branches build the text gradient with the background rectangle's
                    // direction, whatever brush the label had before.
                    if (this.lblNoticia.Foreground is SolidColorBrush)
                    {
                        var lbl = (SolidColorBrush)this.lblNoticia.Foreground;
                        //recupero gradiente na construção dos objetos
                        lblTextoNoticia.StartPoint = recFundoBackgroundBack.StartPoint;
                        lblTextoNoticia.EndPoint = recFundoBackgroundBack.EndPoint;

                        this.lblNoticia.Foreground = lblTextoNoticia;
                    }
                    else
                    {
                        var lbl = (LinearGradientBrush)this.lblNoticia.Foreground;
                        //recupero gradiente na construção dos objetos
                        lblTextoNoticia.StartPoint = recFundoBackgroundBack.StartPoint;
                        lblTextoNoticia.EndPoint = recFundoBackgroundBack.EndPoint;

                        this.lblNoticia.Foreground = lblTextoNoticia;
                    }

                    //propriedades da fonte
                    this.lblNoticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    this.lblNoticia.FontSize = noticia.texto_fonte_tamanho;
                    this.lblNoticia.FontWeight = noticia.texto_fonte_negrito == true ? FontWeights.Bold : FontWeights.Normal;
                    this.lblNoticia.FontStyle = noticia.texto_fonte_italico == true ? FontStyles.Italic : FontStyles.Normal;

                    //exibe o conteúdo da noticia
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

        /// <summary>
        /// dispose all threads off this form
        /// </summary>
        public void DisposeThreads()
        {
            // Abort on each worker. Group/genre media threads that were replaced earlier are not
            // reached through these fields.
            try
            {
                if (thExibeItens != null)
                    this.thExibeItens.Abort();

                if (thgenero_midia != null)
                    this.thgenero_midia.Abort();

                if (grade_midia_zona1 != null)
                    this.grade_midia_zona1.Abort();
            }
            catch (Exception) { }
        }

        #endregion

        private void ucMODELO3_Loaded(object sender, RoutedEventArgs e)
        {
            // Chama load do mesmo
            Load();
        }

        /// <summary>
        /// Escape stops all workers and then closes the owning window.
        /// </summary>
        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == System.Windows.Input.Key.Escape)
                {
                    DisposeThreads();

                    this.Owner.Close();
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
