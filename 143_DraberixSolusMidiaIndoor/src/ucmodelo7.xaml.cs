/*
 * Plays a three-zone signage screen from one cad_grade. The header is styled from the grade's
 * settings, and each zone gets its own low-priority background thread that loops without end over
 * that zone's media files and news items. Load runs when the control raises Loaded: it applies the
 * header look and then starts the three zone threads. Each zone loop calls its ExibirMidiaEmZonaN
 * to show one item and block for that item's display time, passing every UI change to the
 * control's Dispatcher. News items are formatted by SetarConfiguracaoGradeNoticiaZonaN, which may
 * start a further thread to read an RSS feed. DisposeThreads aborts the worker threads, which is
 * why the catch blocks skip logging ThreadAbortException; pressing Escape calls it and then closes
 * the owner window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Draberix.Database;
using Draberix.Class;
using System.Threading;
using System.IO;
using System.Windows.Threading;
using WPFMediaKit.DirectShow.Controls;
using WPFMediaKit.DirectShow.MediaPlayers;
using Argotic.Syndication;

namespace Draberix.Solus.MidiaIndoor
{
    public partial class ucMODELO7 : UserControl
    {
        #region PROPRIEDADES
        public Boolean EndShow { get; set; }
        Draberix.Database.DatabaseConnection db;
        /// <summary>
        /// Window that the Escape handler closes after the worker threads are aborted; it is stored
        /// here and not otherwise used by the display code.
        /// </summary>
        public Window Owner { get; set; }
        /// <summary>
        /// Source of everything displayed: header styling, per-zone media and news lists, the
        /// priority flags, and the cad_noticia records that news items point to by id. It must be
        /// set before Loaded fires, because Load and the zone threads read it with no null check.
        /// </summary>
        public cad_grade Grade { get; set; }

        /// <summary>
        /// DisposeThreads aborts any of these thread references that are set. thgenero_midia is
        /// also joined for up to 500 ms at the end of a zone 1 item that was shown outside the
        /// grade loop.
        /// </summary>
        public Thread thExibeItens { get; set; }
        public Thread thgenero_midia { get; set; }
        /// <summary>
        /// Set by ExibirMidiaGradeZonaN to the worker it starts. The worker also calls Join on its
        /// own reference, which serves as its pause between items.
        /// </summary>
        public Thread grade_midia_zona1 { get; set; }
        public Thread grade_midia_zona2 { get; set; }
        public Thread grade_midia_zona3 { get; set; }

        Boolean sleepThreadZonaMidia = false;

        Int32 waitSleepProcessForMidia = 700;

        /// <summary>
        /// Flag indicando que a zona1 esta sendo exibida por uma midia 
        /// e que a proxima midia dessa zona deve aguardar
        /// </summary>
        Boolean ExibindoMidiaGradeZona1 = false;

        #endregion
        #region CONSTRUTOR
        /// <summary>
        /// Builds the XAML tree, clears the three zone backgrounds and leaves all playback to the
        /// Loaded event, so nothing starts until the control is in a visual tree.
        /// </summary>
        public ucMODELO7(Window owner, cad_grade grade, DatabaseConnection database)
        {
            InitializeComponent();
            // With transparent zone backgrounds, whatever lies behind a zone stays visible while
            // none of its video, image or news layers is shown.
            this.Zona1.Background = Brushes.Transparent;
            this.Zona2.Background = Brushes.Transparent;
            this.Zona3.Background = Brushes.Transparent;

            // It is fine to subscribe before Owner and Grade are assigned, because Loaded can only
            // fire after this constructor has returned.
            this.Loaded += new RoutedEventHandler(ucMODELO7_Loaded);
            
            this.Owner = owner;
            this.Grade = grade;

        }
        #endregion

        #region FUNCOES E PROCEDURES DE STATUS
        /// <summary>
        /// Wraps a cad_genero_midia as a playable item. It is marked for no zone (-1) and no news
        /// (-1), and it gets a zero exibir_cada, so a loop would not pause before it. The grade id
        /// comes from the current Grade rather than from the record.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia mobj = new midia();
            mobj.cod_zona = -1;
            mobj.exibir_cada = "00:00:00";
            mobj.id_cad_grade = this.Grade.id_cad_grade;
            mobj.id_cad_noticia = -1;
            mobj.nome_midia = m.nome_midia;
            mobj.tempo_exibicao = m.tempo_exibicao;
            mobj.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            mobj.TipoMidia = TipoMidia.VideoImagem;
            return mobj;
        }

        /// <summary>
        /// Same mapping as the cad_genero_midia overload, applied to a cad_grupo_midia record; it
        /// produces a VideoImagem item whose zone is -1 and whose pause interval is zero.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia mobj = new midia();
            mobj.cod_zona = -1;
            mobj.exibir_cada = "00:00:00";
            mobj.id_cad_grade = this.Grade.id_cad_grade;
            mobj.id_cad_noticia = -1;
            mobj.nome_midia = m.nome_midia;
            mobj.tempo_exibicao = m.tempo_exibicao;
            mobj.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            mobj.TipoMidia = TipoMidia.VideoImagem;
            return mobj;
        }


        /// <summary>
        /// Maps a scheduled media entry and keeps its own zone, interval and grade id; the three
        /// ExibirMidiaGradeZonaN loops build their playlists with this overload.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia mobj = new midia();
            mobj.cod_zona = m.cod_zona;
            mobj.exibir_cada = m.exibir_cada;
            mobj.id_cad_grade = m.id_cad_grade;
            mobj.id_cad_noticia = -1;
            mobj.nome_midia = m.nome_midia;
            mobj.tempo_exibicao = m.tempo_exibicao;
            mobj.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            mobj.TipoMidia = TipoMidia.VideoImagem;
            return mobj;
        }

        /// <summary>
        /// Maps a scheduled news entry. It has no file, so nome_midia and tipo_preenchimento_midia
        /// are null, and the display code later fetches the actual cad_noticia by id_cad_noticia.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia mobj = new midia();
            mobj.cod_zona = m.cod_zona;
            mobj.exibir_cada = m.exibir_cada;
            mobj.id_cad_grade = m.id_cad_grade;
            mobj.id_cad_noticia = m.id_cad_noticia;
            mobj.nome_midia = null;
            mobj.tempo_exibicao = m.tempo_exibicao;
            mobj.tipo_preenchimento_midia = null;
            // TipoMidia.Noticia sends this item to the news branch of ExibirMidiaEmZonaN instead
            // of the file playback branch.
            mobj.TipoMidia = TipoMidia.Noticia;
            return mobj;
        }
        #endregion


        #region ZONA1
        /// <summary>
        /// Shows one item in zone 1 and blocks the calling thread until its display time has
        /// passed, so the caller's loop moves on only afterwards. It has to run off the UI thread:
        /// controls are touched only through Dispatcher.Invoke, and the waits are Thread.Sleep
        /// calls. Any failure is logged and the item is skipped.
        /// </summary>
        private void ExibirMidiaEmZona1(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                // An item with no tempo_exibicao is skipped outright, including a video whose
                // length could have been read from the file.
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    // tempo_exibicao is read as H:M:S; for example "00:01:30" gives one minute
                    // thirty seconds. A value with fewer than three parts makes the indexing
                    // throw, which lands in the catch and skips the item.
                    string[] tempo_exibicao = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exibicao = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]),
                                                              ConvertValue.ToInt(tempo_exibicao[1]),
                                                              ConvertValue.ToInt(tempo_exibicao[2]));

                    // The media type is worked out from the file name. For news items nome_midia
                    // is null, and the news branch does not use this result.
                    MidiaType mediaType = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // A zero time drops images and unrecognised types, but a video still
                        // plays, because its time is replaced below by the file's own duration.
                        if (tp_tempo_exibicao.TotalSeconds > 0 || mediaType == MidiaType.Video)
                        {
                            // Files are looked up under tpd_files in the application directory. A
                            // missing file skips the item with no wait, so the loop goes straight
                            // on to the next one.
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {
                                switch (mediaType)
                                {
                                    case MidiaType.Video:
                                        // Marks zone 1 as busy; the finally block clears the flag
                                        // whatever happens.
                                        this.ExibindoMidiaGradeZona1 = true;
                                        // Dispatcher.Invoke is synchronous, so this block has
                                        // finished, and tp_tempo_exibicao already holds the video
                                        // length, before the code after it runs.
                                        this.Zona1Imagem.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            // With Manual LoadedBehavior, playback starts only on
                                            // the Play call below; Close on unload releases the
                                            // media when the element leaves the tree. Volume 0
                                            // plays the video muted.
                                            this.Zona1Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            this.Zona1Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            this.Zona1Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            // The player stays hidden while it starts, so the
                                            // previous image or news stays on screen during that
                                            // time.
                                            this.Zona1Video.Visibility = Visibility.Hidden;
                                            this.Zona1Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            this.Zona1Video.Volume = 0;
                                            this.Zona1Video.Source = new Uri(caminhoMidia);
                                            // The sleep after the switch uses this value, so a
                                            // video stays in the zone for its own duration, not
                                            // for the configured tempo_exibicao.
                                            tp_tempo_exibicao = Global.GetVideoDuration(caminhoMidia);
                                            this.Zona1Video.Play();
                                        }));
                                        // Two passes of 500 ms give the player about one second to
                                        // start before it is shown. That second comes on top of
                                        // the video duration waited later.
                                        byte tentativa = 0;
                                        while (tentativa < 2)
                                        {
                                            tentativa++;
                                            Thread.Sleep(500);
                                        }
                                        // Switches the zone to the video and hides the image and
                                        // news layers, so only one of the three layers stays
                                        // visible.
                                        this.Zona1Imagem.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            this.Zona1Video.Visibility = Visibility.Visible;
                                            this.Zona1Imagem.Visibility = Visibility.Hidden;
                                            this.Zona1Noticia.Visibility = Visibility.Hidden;
                                        }));

                                        break;
                                    case MidiaType.Imagem:
                                        this.ExibindoMidiaGradeZona1 = true;
                                        this.Zona1Imagem.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            // With OnLoad, EndInit reads the whole image into
                                            // memory. That is why the stream can be closed right
                                            // after, and why the file is not held open while it is
                                            // displayed.
                                            System.Windows.Media.Imaging.BitmapImage Img = new System.Windows.Media.Imaging.BitmapImage();
                                            Img.BeginInit();
                                            Img.CacheOption = BitmapCacheOption.OnLoad;
                                            using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                            {
                                                Img.StreamSource = fs;
                                                Img.EndInit();
                                            }

                                            // The fill mode is tipo_preenchimento_midia parsed
                                            // case-sensitively as a Stretch name such as "Uniform"
                                            // or "Fill". An unknown or null value throws before
                                            // Source is set, so the image is not shown.
                                            this.Zona1Imagem.Stretch = (System.Windows.Media.Stretch)Enum.Parse(typeof(System.Windows.Media.Stretch), midia.tipo_preenchimento_midia);
                                            this.Zona1Imagem.Source = Img;
                                            this.Zona1Noticia.Visibility = Visibility.Hidden;
                                            this.Zona1Video.Visibility = Visibility.Hidden;
                                            this.Zona1Imagem.Visibility = Visibility.Visible;
                                        }));
                                        break;
                                }
                                // Holds the zone on this item: for the configured time for an
                                // image, and for the file length for a video. A media type that is
                                // neither video nor image also reaches this sleep, with nothing
                                // changed on screen.
                                Thread.Sleep(tp_tempo_exibicao);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News items mark zone 1 as busy in the same way as files.
                        this.ExibindoMidiaGradeZona1 = true;
                        // The news text and style live in Grade.cad_noticia, and the item only
                        // carries the id. If no record matches, nothing is shown and there is no
                        // wait.
                        cad_noticia noticia = this.Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            // Called on this worker thread. It passes its own UI changes to the
                            // Dispatcher and may start an RSS thread, so the feed text can arrive
                            // after the panel is already visible.
                            SetarConfiguracaoGradeNoticiaZona1(noticia);
                            this.Zona1Noticia.Dispatcher.Invoke(new System.Action(delegate
                            {
                                this.Zona1Noticia.Visibility = Visibility.Visible;
                                this.Zona1Video.Visibility = Visibility.Hidden;
                                this.Zona1Imagem.Visibility = Visibility.Hidden;
                            }));
                            // News uses the configured tempo_exibicao unchanged; a zero time shows
                            // the news and returns at once.
                            Thread.Sleep(tp_tempo_exibicao);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Aborts come from DisposeThreads and are expected, so only other exceptions are
                // logged; the runtime raises the abort again after this block in any case.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // Cleared on every exit, including failure and abort.
                this.ExibindoMidiaGradeZona1 = false;
                // When the item did not come from a grade loop, waits up to 500 ms on
                // thgenero_midia if that thread is set. The grade loop passes true and skips this
                // wait.
                if (!midiaFromGrade)
                {
                    if (thgenero_midia != null)
                        thgenero_midia.Join(500); //Espera o exibidor cadastrar o tempo para exibir a midia
                }
            }
        }

        /// <summary>
        /// Starts zone 1's playlist thread and returns at once. The thread builds a list of this
        /// zone's media and news entries, ordered by zona1_prioridade_exibicao_midia, and then
        /// cycles through it until it is aborted. With an empty list the thread ends straight away
        /// and the zone shows nothing.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                this.grade_midia_zona1 = new Thread(new ThreadStart(delegate
                {
                    // Filled once when the thread starts, so later changes to the grade's lists do
                    // not reach a running loop.
                    List<midia> midias = new List<midia>();

                    System.Action wAgrupamentoMidia = new System.Action(() =>
                    {
                        // Picks the grade's media entries whose cod_zona equals Zona.Zona1 and
                        // converts each one with the cad_grade_midia overload.
                        List<cad_grade_midia> gmidia = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == (Int32)Zona.Zona1);
                        foreach (cad_grade_midia g in gmidia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    });

                    System.Action wAgrupamentoNoticia = new System.Action(() =>
                    {
                        // News entries for zone 1 are converted with the cad_grade_noticia
                        // overload, so they carry TipoMidia.Noticia and the news id.
                        List<cad_grade_noticia> gnoticia = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == (Int32)Zona.Zona1);
                        foreach (cad_grade_noticia g in gnoticia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    });

                    // With the priority flag set, each cycle shows all media first and then all
                    // news; otherwise news comes first. Within each group the order of the grade's
                    // list is kept.
                    if (this.Grade.zona1_prioridade_exibicao_midia)
                    {
                        wAgrupamentoMidia.Invoke();
                        wAgrupamentoNoticia.Invoke();
                    }
                    else
                    {
                        wAgrupamentoNoticia.Invoke();
                        wAgrupamentoMidia.Invoke();
                    }

                    if (midias.Count > 0)
                    {
                        // Runs until DisposeThreads aborts the thread; there is no other exit.
                        while (true)
                        {
                            foreach (midia m in midias)
                            {
                                // Both times default to zero, so a missing or malformed value with
                                // fewer than three parts counts as zero here instead of throwing.
                                TimeSpan tp_tempo_exibicao = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0);

                                if (!string.IsNullOrEmpty(m.tempo_exibicao) && m.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    string[] tempo_exibicao = m.tempo_exibicao.Split(':');
                                    tp_tempo_exibicao = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]),
                                                                     ConvertValue.ToInt(tempo_exibicao[1]),
                                                                     ConvertValue.ToInt(tempo_exibicao[2]));
                                }

                                // exibir_cada is the pause before this item, in the same H:M:S
                                // form; for example "00:00:10" waits ten seconds each time the
                                // item comes round.
                                if (!string.IsNullOrEmpty(m.exibir_cada) && m.exibir_cada.Split(':').Length >= 3)
                                {
                                    string[] exibir_cada = m.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(ConvertValue.ToInt(exibir_cada[0]),
                                                                     ConvertValue.ToInt(exibir_cada[1]),
                                                                     ConvertValue.ToInt(exibir_cada[2]));
                                }

                                MidiaType mediaType = Global.GetMidiaType(m.nome_midia);
                                // Same rule as in ExibirMidiaEmZona1: items with a zero time that
                                // are not videos are passed over with no pause.
                                if (tp_tempo_exibicao.TotalSeconds > 0 || mediaType == MidiaType.Video)
                                {
                                    // A Join with a timeout on the thread that is itself running
                                    // can never see that thread end, so it simply waits out
                                    // tp_exibir_cada; with zero it returns at once.
                                    this.grade_midia_zona1.Join(tp_exibir_cada);
                                    // Passing true marks the call as coming from the grade loop,
                                    // which skips the thgenero_midia wait in the finally block.
                                    this.ExibirMidiaEmZona1(true, m);
                                }
                            }
                        }
                    }
                }));
                // Lowest priority keeps the playlist thread from competing with the UI thread,
                // which does the actual rendering.
                this.grade_midia_zona1.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona1.Start();

            }
            catch (System.Exception ex)
            {
                // This catch covers only creating and starting the thread. Exceptions inside the
                // running loop are either caught by ExibirMidiaEmZona1 or end the thread.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // Runs as soon as the thread has been started, not when playback ends.
                this.ExibindoMidiaGradeZona1 = false;
            }
        }
        #endregion

        #region ZONA2
        /// <summary>
        /// Zone 2 counterpart of ExibirMidiaEmZona1, with the same parsing, timing and skipping
        /// rules. It does not set ExibindoMidiaGradeZona1 or wait on thgenero_midia, and it does
        /// not read midiaFromGrade.
        /// </summary>
        private void ExibirMidiaEmZona2(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    // Same H:M:S parse; for example "00:00:20" shows an image for twenty seconds,
                    // and fewer than three parts throws and skips the item.
                    string[] tempo_exibicao = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exibicao = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]),
                                                              ConvertValue.ToInt(tempo_exibicao[1]),
                                                              ConvertValue.ToInt(tempo_exibicao[2]));

                    MidiaType mediaType = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // A zero configured time still lets a video through, because its length is
                        // read from the file below.
                        if (tp_tempo_exibicao.TotalSeconds > 0 || mediaType == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            // A missing file means no change on screen and no wait, so the zone 2
                            // loop moves straight on.
                            if (File.Exists(caminhoMidia))
                            {
                                switch (mediaType)
                                {
                                    case MidiaType.Video:
                                        // Zona2Imagem and Zona2Video use this control's
                                        // Dispatcher, so either one reaches the UI thread; the
                                        // call returns only after the block has run.
                                        this.Zona2Imagem.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            this.Zona2Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            this.Zona2Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            this.Zona2Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            this.Zona2Video.Visibility = Visibility.Hidden;
                                            this.Zona2Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            this.Zona2Video.Volume = 0;
                                            this.Zona2Video.Source = new Uri(caminhoMidia);
                                            // Replaces the configured time with the video's length
                                            // before the synchronous Invoke returns, so the sleep
                                            // below waits for the whole video.
                                            tp_tempo_exibicao = Global.GetVideoDuration(caminhoMidia);
                                            this.Zona2Video.Play();
                                        }));
                                        // About one second of hidden start-up before the video is
                                        // shown, added to the video's duration.
                                        byte tentativa2 = 0;
                                        while (tentativa2 < 2)
                                        {
                                            tentativa2++;
                                            Thread.Sleep(500);
                                        }
                                        // Shows the video and hides the image and news layers of
                                        // zone 2.
                                        this.Zona2Video.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            this.Zona2Video.Visibility = Visibility.Visible;
                                            this.Zona2Imagem.Visibility = Visibility.Hidden;
                                            this.Zona2Noticia.Visibility = Visibility.Hidden;
                                        }));

                                        break;
                                    case MidiaType.Imagem:
                                        // The image is read fully into memory (OnLoad), so the
                                        // stream can be closed before the image is displayed.
                                        this.Zona2Imagem.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            System.Windows.Media.Imaging.BitmapImage Img = new System.Windows.Media.Imaging.BitmapImage();
                                            Img.BeginInit();
                                            Img.CacheOption = BitmapCacheOption.OnLoad;
                                            using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                            {
                                                Img.StreamSource = fs;
                                                Img.EndInit();
                                            }

                                            // Case-sensitive Stretch name taken from the record;
                                            // an unknown or null value throws, the catch logs it,
                                            // and the item is skipped.
                                            this.Zona2Imagem.Stretch = (System.Windows.Media.Stretch)Enum.Parse(typeof(System.Windows.Media.Stretch), midia.tipo_preenchimento_midia);
                                            this.Zona2Imagem.Source = Img;
                                            this.Zona2Noticia.Visibility = Visibility.Hidden;
                                            this.Zona2Video.Visibility = Visibility.Hidden;
                                            this.Zona2Imagem.Visibility = Visibility.Visible;
                                        }));
                                        break;
                                }
                                // Blocks zone 2's thread for the item's time: the configured time
                                // for an image, the file length for a video.
                                Thread.Sleep(tp_tempo_exibicao);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // Looks up the full news record by id; if nothing matches, nothing is
                        // displayed and there is no wait.
                        cad_noticia noticia = this.Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            // Applies zone 2's news style and text, possibly finishing later
                            // through an RSS thread.
                            SetarConfiguracaoGradeNoticiaZona2(noticia);
                            this.Zona2Noticia.Dispatcher.Invoke(new System.Action(delegate
                            {
                                this.Zona2Noticia.Visibility = Visibility.Visible;
                                this.Zona2Video.Visibility = Visibility.Hidden;
                                this.Zona2Imagem.Visibility = Visibility.Hidden;
                            }));
                            // News uses the configured time unchanged.
                            Thread.Sleep(tp_tempo_exibicao);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Aborts from DisposeThreads are not logged; any other exception is.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Starts zone 2's playlist thread, ordered by zona2_prioridade_exibicao_midia, and returns
        /// at once. The loop follows the same rules as zone 1's.
        /// </summary>
        private void ExibirMidiaGradeZona2()
        {
            try
            {
                this.grade_midia_zona2 = new Thread(new ThreadStart(delegate
                {
                    List<midia> midias = new List<midia>();
                    System.Action wAgrupamentoMidia = new System.Action(() =>
                    {
                        // Media entries whose cod_zona equals Zona.Zona2.
                        List<cad_grade_midia> gmidia = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == (Int32)Zona.Zona2);
                        foreach (cad_grade_midia g in gmidia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    });

                    System.Action wAgrupamentoNoticia = new System.Action(() =>
                    {
                        // News entries for zone 2, marked TipoMidia.Noticia by the conversion.
                        List<cad_grade_noticia> gnoticia = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == (Int32)Zona.Zona2);
                        foreach (cad_grade_noticia g in gnoticia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    });

                    // Media-first or news-first order within each cycle, chosen by the zone 2
                    // flag.
                    if (this.Grade.zona2_prioridade_exibicao_midia)
                    {
                        wAgrupamentoMidia.Invoke();
                        wAgrupamentoNoticia.Invoke();
                    }
                    else
                    {
                        wAgrupamentoNoticia.Invoke();
                        wAgrupamentoMidia.Invoke();
                    }

                    // An empty playlist ends the thread at once.
                    if (midias.Count > 0)
                    {
                        // Endless cycle that ends only when the thread is aborted.
                        while (true)
                        {
                            foreach (midia m in midias)
                            {
                                // Zero defaults make missing or malformed times count as zero.
                                TimeSpan tp_tempo_exibicao = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0);

                                if (!string.IsNullOrEmpty(m.tempo_exibicao) && m.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    string[] tempo_exibicao = m.tempo_exibicao.Split(':');
                                    tp_tempo_exibicao = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]),
                                                                     ConvertValue.ToInt(tempo_exibicao[1]),
                                                                     ConvertValue.ToInt(tempo_exibicao[2]));
                                }

                                // exibir_cada gives the wait before the item in every cycle.
                                if (!string.IsNullOrEmpty(m.exibir_cada) && m.exibir_cada.Split(':').Length >= 3)
                                {
                                    string[] exibir_cada = m.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(ConvertValue.ToInt(exibir_cada[0]),
                                                                     ConvertValue.ToInt(exibir_cada[1]),
                                                                     ConvertValue.ToInt(exibir_cada[2]));
                                }

                                MidiaType mediaType = Global.GetMidiaType(m.nome_midia);
                                // Non-video items with a zero time are skipped without waiting.
                                if (tp_tempo_exibicao.TotalSeconds > 0 || mediaType == MidiaType.Video)
                                {
                                    // Waits tp_exibir_cada by joining its own thread, a join that
                                    // can only time out.
                                    this.grade_midia_zona2.Join(tp_exibir_cada);
                                    this.ExibirMidiaEmZona2(true, m);
                                }
                            }
                        }
                    }
                }));
                // Low priority for the playlist thread, leaving the UI thread free to render.
                this.grade_midia_zona2.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona2.Start();

            }
            catch (System.Exception ex)
            {
                // Covers only thread creation and start; the running loop is not inside this try.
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

        #region ZONA3
        /// <summary>
        /// Zone 3 counterpart of ExibirMidiaEmZona2, with the same rules; it also leaves
        /// midiaFromGrade unread.
        /// </summary>
        private void ExibirMidiaEmZona3(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    // H:M:S; for example "00:00:05" is five seconds. Missing parts throw and skip
                    // the item.
                    string[] tempo_exibicao = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exibicao = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]),
                                                              ConvertValue.ToInt(tempo_exibicao[1]),
                                                              ConvertValue.ToInt(tempo_exibicao[2]));

                    MidiaType mediaType = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // A video passes even with a zero configured time.
                        if (tp_tempo_exibicao.TotalSeconds > 0 || mediaType == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            // A missing file skips the item with no wait.
                            if (File.Exists(caminhoMidia))
                            {
                                switch (mediaType)
                                {
                                    case MidiaType.Video:
                                        // Prepares the muted, hidden player with manual start and
                                        // starts it on the UI thread; the file length replaces the
                                        // configured time.
                                        this.Zona3Imagem.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            this.Zona3Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            this.Zona3Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            this.Zona3Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            this.Zona3Video.Visibility = Visibility.Hidden;
                                            this.Zona3Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            this.Zona3Video.Volume = 0;
                                            this.Zona3Video.Source = new Uri(caminhoMidia);
                                            // The video length replaces the configured time before
                                            // Invoke returns.
                                            tp_tempo_exibicao = Global.GetVideoDuration(caminhoMidia);
                                            this.Zona3Video.Play();
                                        }));
                                        // About one second for the player to start before it is
                                        // shown.
                                        byte tentativa3 = 0;
                                        while (tentativa3 < 2)
                                        {
                                            tentativa3++;
                                            Thread.Sleep(500);
                                        }
                                        // Shows the video and hides zone 3's other two layers.
                                        this.Zona3Video.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            this.Zona3Video.Visibility = Visibility.Visible;
                                            this.Zona3Imagem.Visibility = Visibility.Hidden;
                                            this.Zona3Noticia.Visibility = Visibility.Hidden;
                                        }));

                                        break;
                                    case MidiaType.Imagem:
                                        // Loads the image into memory and shows it with the
                                        // configured Stretch.
                                        this.Zona3Imagem.Dispatcher.Invoke(new System.Action(delegate
                                        {
                                            System.Windows.Media.Imaging.BitmapImage Img = new System.Windows.Media.Imaging.BitmapImage();
                                            Img.BeginInit();
                                            Img.CacheOption = BitmapCacheOption.OnLoad;
                                            using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                            {
                                                Img.StreamSource = fs;
                                                Img.EndInit();
                                            }

                                            // Case-sensitive parse of the fill mode; an unknown
                                            // value throws and the image is not shown.
                                            this.Zona3Imagem.Stretch = (System.Windows.Media.Stretch)Enum.Parse(typeof(System.Windows.Media.Stretch), midia.tipo_preenchimento_midia);
                                            this.Zona3Imagem.Source = Img;
                                            this.Zona3Noticia.Visibility = Visibility.Hidden;
                                            this.Zona3Video.Visibility = Visibility.Hidden;
                                            this.Zona3Imagem.Visibility = Visibility.Visible;
                                        }));
                                        break;
                                }
                                // Holds zone 3 on this item for the time worked out above.
                                Thread.Sleep(tp_tempo_exibicao);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // Finds the news record by id; nothing happens if none matches.
                        cad_noticia noticia = this.Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            // Formats zone 3's news panel; RSS text may arrive afterwards from its
                            // own thread.
                            SetarConfiguracaoGradeNoticiaZona3(noticia);
                            this.Zona3Noticia.Dispatcher.Invoke(new System.Action(delegate
                            {
                                this.Zona3Noticia.Visibility = Visibility.Visible;
                                this.Zona3Video.Visibility = Visibility.Hidden;
                                this.Zona3Imagem.Visibility = Visibility.Hidden;
                            }));
                            // News uses the configured time unchanged.
                            Thread.Sleep(tp_tempo_exibicao);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The abort is expected and is not logged.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Starts zone 3's playlist thread, ordered by zona3_prioridade_exibicao_midia, and returns
        /// at once; the loop is the same as for zones 1 and 2.
        /// </summary>
        private void ExibirMidiaGradeZona3()
        {
            try
            {
                this.grade_midia_zona3 = new Thread(new ThreadStart(delegate
                {
                    List<midia> midias = new List<midia>();

                    System.Action wAgrupamentoMidia = new System.Action(() =>
                    {
                        // Media entries whose cod_zona equals Zona.Zona3.
                        List<cad_grade_midia> gmidia = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == (Int32)Zona.Zona3);
                        foreach (cad_grade_midia g in gmidia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    });

                    System.Action wAgrupamentoNoticia = new System.Action(() =>
                    {
                        // News entries for zone 3.
                        List<cad_grade_noticia> gnoticia = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == (Int32)Zona.Zona3);
                        foreach (cad_grade_noticia g in gnoticia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    });

                    // Media-first or news-first order, chosen by the zone 3 flag.
                    if (this.Grade.zona3_prioridade_exibicao_midia)
                    {
                        wAgrupamentoMidia.Invoke();
                        wAgrupamentoNoticia.Invoke();
                    }
                    else
                    {
                        wAgrupamentoNoticia.Invoke();
                        wAgrupamentoMidia.Invoke();
                    }

                    // An empty playlist ends the thread at once.
                    if (midias.Count > 0)
                    {
                        // Ends only when the thread is aborted.
                        while (true)
                        {
                            foreach (midia m in midias)
                            {
                                // Zero defaults for missing or malformed times.
                                TimeSpan tp_tempo_exibicao = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0);

                                if (!string.IsNullOrEmpty(m.tempo_exibicao) && m.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    string[] tempo_exibicao = m.tempo_exibicao.Split(':');
                                    tp_tempo_exibicao = new TimeSpan(ConvertValue.ToInt(tempo_exibicao[0]),
                                                                     ConvertValue.ToInt(tempo_exibicao[1]),
                                                                     ConvertValue.ToInt(tempo_exibicao[2]));
                                }

                                // The pause before the item, in H:M:S.
                                if (!string.IsNullOrEmpty(m.exibir_cada) && m.exibir_cada.Split(':').Length >= 3)
                                {
                                    string[] exibir_cada = m.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(ConvertValue.ToInt(exibir_cada[0]),
                                                                     ConvertValue.ToInt(exibir_cada[1]),
                                                                     ConvertValue.ToInt(exibir_cada[2]));
                                }

                                MidiaType mediaType = Global.GetMidiaType(m.nome_midia);
                                // Non-video items with a zero time are skipped with no pause.
                                if (tp_tempo_exibicao.TotalSeconds > 0 || mediaType == MidiaType.Video)
                                {
                                    // A self-join used as a timed wait.
                                    this.grade_midia_zona3.Join(tp_exibir_cada);
                                    this.ExibirMidiaEmZona3(true, m);
                                }
                            }
                        }
                    }
                }));
                // Lowest priority, as for the other zones.
                this.grade_midia_zona3.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona3.Start();

            }
            catch (System.Exception ex)
            {
                // Covers only creating and starting the thread.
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

        #region CONFIGURACOES GRADE
        /// <summary>
        /// Runs on the UI thread from the Loaded handler. It styles the header label and background
        /// from the grade and then starts the three zone threads. The order matters: an exception
        /// in any styling step jumps to the catch, and then no zone thread is started.
        /// </summary>
        private void Load()
        {
            try
            {
                // Header alignment names are parsed ignoring case, so "center" and "Center" both
                // work. What is set is the label's content alignment, not the label's own
                // position.
                this.lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), this.Grade.cabecalho_layout_alinhamento_horizontal, true);
                this.lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), this.Grade.cabecalho_layout_alinhamento_vertical, true);

                // The glass overlay image is shown or hidden by the grade flag.
                this.imgBarraEfeitoVidro.Visibility = Grade.cabecalho_layout_usar_efeito_vidro ? Visibility.Visible : Visibility.Hidden;

                // Colors are "R;G;B" strings; GetColor falls back to grey when a string cannot be
                // parsed.
                System.Windows.Media.Color TopColor = GetColor(this.Grade.cabecalho_bg_top_color);
                System.Windows.Media.Color BottomColor = GetColor(this.Grade.cabecalho_bg_bottom_color);
                System.Windows.Media.LinearGradientBrush backGradient = new System.Windows.Media.LinearGradientBrush();
                // The top color sits at offset 0 and the bottom color at 0.87, so the last 13% of
                // the gradient is solid bottom color.
                backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopColor, 00));
                backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomColor, 0.87));
                // Reuses the direction of the brush defined in XAML. The cast requires
                // recFundoBackground.Fill to be a LinearGradientBrush; otherwise it throws, and
                // the zones never start.
                System.Windows.Media.LinearGradientBrush backColor = (System.Windows.Media.LinearGradientBrush)this.recFundoBackground.Fill;
                backGradient.StartPoint = backColor.StartPoint;
                backGradient.EndPoint = backColor.EndPoint;
                this.recFundoBackground.Fill = backGradient;


                System.Windows.Media.Color TopFontColor = GetColor(this.Grade.cabecalho_texto_top_color);
                System.Windows.Media.Color BottomFontColor = GetColor(this.Grade.cabecalho_texto_bottom_color);
                System.Windows.Media.LinearGradientBrush fontGradient = new System.Windows.Media.LinearGradientBrush();
                // The text gradient runs fully from 0 to 1, unlike the background's 0.87.
                fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopFontColor, 0));
                fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomFontColor, 1));
                // Same requirement for the label's Foreground from XAML: it must be a
                // LinearGradientBrush, or the cast throws.
                System.Windows.Media.LinearGradientBrush fontColor = (System.Windows.Media.LinearGradientBrush)this.lblDescricaoDepartamento.Foreground;
                fontGradient.StartPoint = fontColor.StartPoint;
                fontGradient.EndPoint = fontColor.EndPoint;
                this.lblDescricaoDepartamento.Foreground = fontGradient;
                this.lblDescricaoDepartamento.FontFamily = new System.Windows.Media.FontFamily(this.Grade.cabecalho_texto_fonte_familia);
                this.lblDescricaoDepartamento.FontSize = Convert.ToDouble(this.Grade.cabecalho_texto_fonte_tamanho);
                this.lblDescricaoDepartamento.FontWeight = this.Grade.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                this.lblDescricaoDepartamento.FontStyle = this.Grade.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                //Zona1
                this.ExibirMidiaGradeZona1();
                //Zona2
                this.ExibirMidiaGradeZona2();
                //Zona3
                this.ExibirMidiaGradeZona3();
            }
            catch (System.Exception ex)
            {
                // Logs everything except aborts.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        /// <summary>
        /// Turns an "R;G;B" string into a Color; for example "255;128;0" gives red 255, green 128,
        /// blue 0. Null or empty returns Gray. A component outside 0 to 255 makes Convert.ToByte
        /// overflow, and fewer than three parts makes the indexing throw; both are logged and also
        /// return Gray. Parts after the third are ignored.
        /// </summary>
        private System.Windows.Media.Color GetColor(String rgb)
        {
            // Gray is returned unless parsing gets all the way through.
            System.Windows.Media.Color cor = System.Windows.Media.Colors.Gray;
            try
            {
                string[] corRGB = new string[] { };
                if (!string.IsNullOrEmpty(rgb))
                {
                    corRGB = rgb.Split(';');
                    cor = System.Windows.Media.Color.FromRgb(Convert.ToByte(ConvertValue.ToInt(corRGB[0])), Convert.ToByte(ConvertValue.ToInt(corRGB[1])), Convert.ToByte(ConvertValue.ToInt(corRGB[2])));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            return cor;
        }




        /// <summary>
        /// -------------------- SETAR FORMATACAO PARA A ZONA1
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona1(cad_noticia noticia)
        {
            // Called on zone 1's worker thread. It picks the text source (RSS feed or stored
            // descricao), then applies alignment, background gradient, text gradient and font on
            // the UI thread, and finally sets the text.
            try
            {
                // content is captured by both the RSS thread and the formatting block below, so
                // both see the same variable.
                string content = string.Empty;

                if (noticia.usa_rss)
                {
                    // The feed is read on its own thread, so the zone worker goes on to show the
                    // panel without waiting for it.
                    Thread tRss = new Thread(new ThreadStart(() =>
                    {
                        // Only the first feed item is used; a feed with no items leads to the
                        // error text.
                        RssItem rssNoticia = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rssNoticia != null)
                        {
                            String siteName = String.Empty;
                            // When the link has a host, it prefixes the title, giving "host -
                            // Title", followed by a line break and the description.
                            if (rssNoticia.Link != null)
                            {
                                if (rssNoticia.Link.Host != null)
                                    siteName = ConvertValue.ToString(rssNoticia.Link.Host) + " - ";
                            }
                            content = siteName + rssNoticia.Title + Environment.NewLine + rssNoticia.Description;
                        }
                        else
                            content = "ERRO DE LEITURA RSS";
                        // Writes the feed text once it has been read, separately from the
                        // formatting block; whichever of the two writes last decides what is
                        // shown.
                        this.lblZona1Noticia.Dispatcher.Invoke(new System.Action(() => lblZona1Noticia.Text = content));
                    }));
                    // The short-lived RSS thread gets Highest priority, in contrast with the
                    // lowest-priority zone loops.
                    tRss.Priority = ThreadPriority.Highest;
                    tRss.Start();
                }
                else
                {
                    // Without RSS, the stored description is the text, and it is ready before the
                    // formatting block runs.
                    content = noticia.descricao;
                }

                // Synchronous: the zone worker waits here until the UI thread has applied the
                // style, and only then makes the panel visible.
                this.Zona1Noticia.Dispatcher.Invoke(new System.Action(delegate
                {
                    //Aplica Alinhamento do texto de acordo com a configuracao da grade
                    this.lblZona1Noticia.Text = string.Empty;
                    // Alignment names are parsed ignoring case, as for the header; here the
                    // label's own position inside the panel is set.
                    this.lblZona1Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    this.lblZona1Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //Aplica cor de fundo setado na noticia
                    System.Windows.Media.Color TopColor = GetColor(noticia.bg_top_color);
                    System.Windows.Media.Color BottomColor = GetColor(noticia.bg_bottom_color);
                    System.Windows.Media.LinearGradientBrush backGradient = new System.Windows.Media.LinearGradientBrush();
                    backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopColor, 00));
                    // Same 0 and 0.87 offsets as the header background.
                    backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomColor, 0.87));
                    // The cast requires the panel's Fill to be a LinearGradientBrush. Otherwise it
                    // throws, the error is logged, and the text cleared just above stays empty
                    // unless the RSS thread writes it later.
                    System.Windows.Media.LinearGradientBrush backColor = (System.Windows.Media.LinearGradientBrush)this.recZona1FundoBackgroundNoticia.Fill;
                    backGradient.StartPoint = backColor.StartPoint;
                    backGradient.EndPoint = backColor.EndPoint;
                    this.recZona1FundoBackgroundNoticia.Fill = backGradient;

                    //Aplica formatacao do texto da noticia
                    System.Windows.Media.Color TopFontColor = GetColor(noticia.texto_top_color);
                    System.Windows.Media.Color BottomFontColor = GetColor(noticia.texto_bottom_color);
                    System.Windows.Media.LinearGradientBrush fontGradient = new System.Windows.Media.LinearGradientBrush();
                    fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopFontColor, 0));
                    fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomFontColor, 1));
                    // Both branches give the text gradient the direction of the news background
                    // brush. The else branch also requires the current Foreground to be a
                    // LinearGradientBrush, since its cast throws for any other brush type.
                    if (this.lblZona1Noticia.Foreground is System.Windows.Media.SolidColorBrush)
                    {
                        fontGradient.StartPoint = backColor.StartPoint;
                        fontGradient.EndPoint = backColor.EndPoint;
                        this.lblZona1Noticia.Foreground = fontGradient;
                    }
                    else
                    {
                        System.Windows.Media.LinearGradientBrush fontColor = (System.Windows.Media.LinearGradientBrush)this.lblZona1Noticia.Foreground;
                        fontGradient.StartPoint = backColor.StartPoint;
                        fontGradient.EndPoint = backColor.EndPoint;
                        this.lblZona1Noticia.Foreground = fontGradient;
                    }
                    this.lblZona1Noticia.FontFamily = new System.Windows.Media.FontFamily(noticia.texto_fonte_familia);
                    // Font size, weight and style come from the news record; a size that cannot be
                    // converted throws and is logged.
                    this.lblZona1Noticia.FontSize = Convert.ToDouble(noticia.texto_fonte_tamanho);
                    this.lblZona1Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    this.lblZona1Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                    //Insere texto
                    this.lblZona1Noticia.Text = content;
                }));
            }
            catch (System.Exception ex)
            {
                // Logs everything except aborts.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }





        /// <summary>
        /// -------------------- SETAR FORMATACAO PARA A ZONA2
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona2(cad_noticia noticia)
        {
            // Same steps as the zone 1 version, applied to lblZona2Noticia and
            // recZona2FundoBackgroundNoticia.
            try
            {
                // Shared between the RSS thread and the UI block, as in zone 1.
                string content = string.Empty;
                if (noticia.usa_rss)
                {
                    Thread tRss = new Thread(new ThreadStart(() =>
                    {
                        // Only the first feed item is used; a feed with no items leads to the
                        // error text.
                        RssItem rssNoticia = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rssNoticia != null)
                        {
                            String siteName = String.Empty;
                            if (rssNoticia.Link != null)
                            {
                                if (rssNoticia.Link.Host != null)
                                    siteName = ConvertValue.ToString(rssNoticia.Link.Host) + " - ";
                            }
                            // Builds "host - title", a line break and the description.
                            content = siteName + rssNoticia.Title + Environment.NewLine + rssNoticia.Description;
                        }
                        else
                            content = "ERRO DE LEITURA RSS";
                        // Feed text is written when it is ready; the last writer wins.
                        this.lblZona2Noticia.Dispatcher.Invoke(new System.Action(() => lblZona2Noticia.Text = content));
                    }));
                    tRss.Priority = ThreadPriority.Highest;
                    tRss.Start();
                }
                else
                {
                    // Stored description when RSS is off.
                    content = noticia.descricao;
                }
                // Synchronous style update on the UI thread before the panel is shown.
                this.Zona2Noticia.Dispatcher.Invoke(new System.Action(delegate
                {
                    //Aplica Alinhamento do texto de acordo com a configuracao da grade
                    this.lblZona2Noticia.Text = string.Empty;
                    this.lblZona2Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    this.lblZona2Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //Aplica cor de fundo setado na noticia
                    System.Windows.Media.Color TopColor = GetColor(noticia.bg_top_color);
                    System.Windows.Media.Color BottomColor = GetColor(noticia.bg_bottom_color);
                    System.Windows.Media.LinearGradientBrush backGradient = new System.Windows.Media.LinearGradientBrush();
                    backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopColor, 00));
                    backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomColor, 0.87));
                    // Requires a LinearGradientBrush Fill; otherwise it throws and is logged.
                    System.Windows.Media.LinearGradientBrush backColor = (System.Windows.Media.LinearGradientBrush)this.recZona2FundoBackgroundNoticia.Fill;
                    backGradient.StartPoint = backColor.StartPoint;
                    backGradient.EndPoint = backColor.EndPoint;
                    this.recZona2FundoBackgroundNoticia.Fill = backGradient;

                    //Aplica formatacao do texto da noticia
                    System.Windows.Media.Color TopFontColor = GetColor(noticia.texto_top_color);
                    System.Windows.Media.Color BottomFontColor = GetColor(noticia.texto_bottom_color);
                    System.Windows.Media.LinearGradientBrush fontGradient = new System.Windows.Media.LinearGradientBrush();
                    fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopFontColor, 0));
                    fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomFontColor, 1));
                    // The text gradient takes the background's direction in both branches; the
                    // else cast throws for brushes that are not linear gradients.
                    if (this.lblZona2Noticia.Foreground is System.Windows.Media.SolidColorBrush)
                    {
                        fontGradient.StartPoint = backColor.StartPoint;
                        fontGradient.EndPoint = backColor.EndPoint;
                        this.lblZona2Noticia.Foreground = fontGradient;
                    }
                    else
                    {
                        System.Windows.Media.LinearGradientBrush fontColor = (System.Windows.Media.LinearGradientBrush)this.lblZona2Noticia.Foreground;
                        fontGradient.StartPoint = backColor.StartPoint;
                        fontGradient.EndPoint = backColor.EndPoint;
                        this.lblZona2Noticia.Foreground = fontGradient;
                    }
                    this.lblZona2Noticia.FontFamily = new System.Windows.Media.FontFamily(noticia.texto_fonte_familia);
                    this.lblZona2Noticia.FontSize = Convert.ToDouble(noticia.texto_fonte_tamanho);
                    this.lblZona2Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    this.lblZona2Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                    //Insere texto
                    this.lblZona2Noticia.Text = content;
                }));
            }
            catch (System.Exception ex)
            {
                // Aborts are not logged.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }



        /// <summary>
        /// -------------------- SETAR FORMATACAO PARA A ZONA3
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona3(cad_noticia noticia)
        {
            // Same steps as the zone 1 version, applied to lblZona3Noticia and
            // recZona3FundoBackgroundNoticia.
            try
            {
                // Shared between the RSS thread and the UI block below.
                string content = string.Empty;

                if (noticia.usa_rss)
                {
                    Thread tRss = new Thread(new ThreadStart(() =>
                    {
                        // Only the first feed item is used.
                        RssItem rssNoticia = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rssNoticia != null)
                        {
                            String siteName = String.Empty;
                            if (rssNoticia.Link != null)
                            {
                                if (rssNoticia.Link.Host != null)
                                    siteName = ConvertValue.ToString(rssNoticia.Link.Host) + " - ";
                            }
                            // "host - title", a line break, then the description.
                            content = siteName + rssNoticia.Title + Environment.NewLine + rssNoticia.Description;
                        }
                        else
                            content = "ERRO DE LEITURA RSS";
                        // Feed text is written once it has been read; whichever write comes last
                        // stays.
                        this.lblZona3Noticia.Dispatcher.Invoke(new System.Action(() => lblZona3Noticia.Text = content));
                    }));
                    tRss.Priority = ThreadPriority.Highest;
                    tRss.Start();
                }
                else
                {
                    // Stored description when RSS is off.
                    content = noticia.descricao;
                }

                // Synchronous style update on the UI thread.
                this.Zona3Noticia.Dispatcher.Invoke(new System.Action(delegate
                {
                    //Aplica Alinhamento do texto de acordo com a configuracao da grade
                    this.lblZona3Noticia.Text = string.Empty;
                    this.lblZona3Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    this.lblZona3Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //Aplica cor de fundo setado na noticia
                    System.Windows.Media.Color TopColor = GetColor(noticia.bg_top_color);
                    System.Windows.Media.Color BottomColor = GetColor(noticia.bg_bottom_color);
                    System.Windows.Media.LinearGradientBrush backGradient = new System.Windows.Media.LinearGradientBrush();
                    backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopColor, 00));
                    backGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomColor, 0.87));
                    // Requires a LinearGradientBrush Fill, or the cast throws.
                    System.Windows.Media.LinearGradientBrush backColor = (System.Windows.Media.LinearGradientBrush)this.recZona3FundoBackgroundNoticia.Fill;
                    backGradient.StartPoint = backColor.StartPoint;
                    backGradient.EndPoint = backColor.EndPoint;
                    this.recZona3FundoBackgroundNoticia.Fill = backGradient;

                    //Aplica formatacao do texto da noticia
                    System.Windows.Media.Color TopFontColor = GetColor(noticia.texto_top_color);
                    System.Windows.Media.Color BottomFontColor = GetColor(noticia.texto_bottom_color);
                    System.Windows.Media.LinearGradientBrush fontGradient = new System.Windows.Media.LinearGradientBrush();
                    fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(TopFontColor, 0));
                    fontGradient.GradientStops.Add(new System.Windows.Media.GradientStop(BottomFontColor, 1));
                    // Same direction rule and cast requirement as in zones 1 and 2.
                    if (this.lblZona3Noticia.Foreground is System.Windows.Media.SolidColorBrush)
                    {
                        fontGradient.StartPoint = backColor.StartPoint;
                        fontGradient.EndPoint = backColor.EndPoint;
                        this.lblZona3Noticia.Foreground = fontGradient;
                    }
                    else
                    {
                        System.Windows.Media.LinearGradientBrush fontColor = (System.Windows.Media.LinearGradientBrush)this.lblZona3Noticia.Foreground;
                        fontGradient.StartPoint = backColor.StartPoint;
                        fontGradient.EndPoint = backColor.EndPoint;
                        this.lblZona3Noticia.Foreground = fontGradient;
                    }
                    this.lblZona3Noticia.FontFamily = new System.Windows.Media.FontFamily(noticia.texto_fonte_familia);
                    this.lblZona3Noticia.FontSize = Convert.ToDouble(noticia.texto_fonte_tamanho);
                    this.lblZona3Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    this.lblZona3Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                    //Insere texto
                    this.lblZona3Noticia.Text = content;
                }));
            }
            catch (System.Exception ex)
            {
                // Aborts are not logged.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }
        #endregion


        /// <summary>
        /// Stops playback by aborting each stored thread that is not null: first thExibeItens and
        /// thgenero_midia, then the three zone loops. Each abort appears in the target thread as
        /// ThreadAbortException, which the catch blocks skip logging. Any exception thrown while
        /// aborting is swallowed, so if an earlier Abort throws, the threads after it in the list
        /// are left running.
        /// </summary>
        public void DisposeThreads()
        {
            try
            {
                //Fecha Threads Grade
                if (this.thExibeItens != null)
                    this.thExibeItens.Abort();

                //Fecha Threads de Generos de Midia
                if (this.thgenero_midia != null)
                    this.thgenero_midia.Abort();

                // Aborting a zone loop interrupts its current Thread.Sleep or self-Join, and any
                // finally block in the display method still runs.
                if (this.grade_midia_zona1 != null)
                    this.grade_midia_zona1.Abort();

                if (this.grade_midia_zona2 != null)
                    this.grade_midia_zona2.Abort();

                if (this.grade_midia_zona3 != null)
                    this.grade_midia_zona3.Abort();

            }
            catch (System.Exception)
            { }
        }

        #region EVENTOS
        /// <summary>
        /// Fires once the control is in the tree; Load then styles the header and starts the zone
        /// threads.
        /// </summary>
        private void ucMODELO7_Loaded(object sender, RoutedEventArgs e)
        {
            this.Load();
        }

        /// <summary>
        /// Escape aborts all worker threads and then closes the owner window. If Owner is null, the
        /// exception is caught and logged.
        /// </summary>
        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // Threads are stopped first, before the window goes away.
                    DisposeThreads();
                    this.Owner.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Logs everything except aborts.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }
        #endregion
    }
}
