/*
 * Drives a three-zone signage screen: a header styled from the Grade configuration, plus three
 * zones that each cycle through their own list of videos, images and news panels. After the
 * control's Loaded event, Load styles the header and then starts one low-priority background
 * thread per zone. Each zone thread builds its playlist once, then loops forever: it waits each
 * item's interval, shows the item through the matching ExibirMidiaEmZona method, and blocks for
 * the item's display time. All control changes are marshalled to the UI thread with
 * Dispatcher.Invoke. The threads stop only when DisposeThreads aborts them, which happens when
 * Escape is pressed before the owner window closes.
 */
using Draberix.Class;
using Draberix.Database;
using Draberix.Forms.Administrator.Software.Solus.Midia_Indoor.View.midia_indoor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SysMedia = System.Windows.Media;
using System.Threading;
using Argotic.Syndication;
using WPFMediaKit;
using WPFMediaKit.DirectShow;
using WPFMediaKit.DirectShow.Controls;
using WPFMediaKit.DirectShow.MediaPlayers;
using MediaState = WPFMediaKit.DirectShow.MediaPlayers.MediaState;
using System.Windows.Threading;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Draberix.LogEvents;
using Argotic.Common;
using System.Windows.Media.Effects;


namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Lógica interna para ucMODELO9.xaml
    /// </summary>
    public partial class ucMODELO9 : UserControl
    {
        #region Values

        public Boolean EndShow { get; set; }
        /// <summary>
        /// Window that is closed when Escape is pressed; set from the constructor argument.
        /// </summary>
        public Window Owner { get; set; }
        /// <summary>
        /// Schedule configuration that supplies the header layout, the per-zone media and news
        /// lists, the news records and the per-zone ordering flags; it is read by both the UI
        /// thread and the zone threads.
        /// </summary>
        public cad_grade Grade { get; set; }
        Boolean sleepThreadZonaMidia = false;
        Int32 waitSleepProcessForMidia = 700;
        DatabaseConnection db;
        /// <summary>
        /// Thread references are kept as properties so DisposeThreads can abort them; a null
        /// reference is skipped there.
        /// </summary>
        public Thread thExibeItens { get; set; }
        public Thread thgenero_midia { get; set; }
        public Thread grade_midia_zona1 { get; set; }
        public Thread grade_midia_zona2 { get; set; }
        public Thread grade_midia_zona3 { get; set; }
        /// <summary>
        /// Set to true by ExibirMidiaEmZona1 while zone 1 is showing an item and cleared in its
        /// finally block; zones 2 and 3 have no such flag.
        /// </summary>
        Boolean ExibindoMidiaGradeZona1 = false;
        #endregion
        #region Constructor

        /// <summary>
        /// The zone panels get transparent backgrounds so whatever lies behind them shows until the
        /// first item appears. All loading work is deferred to the Loaded handler; the database
        /// argument is not stored.
        /// </summary>
        public ucMODELO9(Window owner, cad_grade grade, DatabaseConnection database)
        {
            InitializeComponent();
            Zona1.Background = SysMedia.Brushes.Transparent;
            Zona2.Background = SysMedia.Brushes.Transparent;
            Zona3.Background = SysMedia.Brushes.Transparent;
            // Load starts the zone threads, so they run only once the control is in the visual
            // tree. WPF can raise Loaded more than once, and each time a fresh set of threads is
            // started and overwrites the thread properties.
            Loaded += ucMODELO9_Loaded;

            Owner = owner;
            Grade = grade;            
        }


        #endregion
        #region Methods (Private)

        /// <summary>
        /// Wraps a genre media record as a playable item. A zone of -1, an interval of "00:00:00"
        /// and a news id of -1 mark it as belonging to no zone and to no news entry, with no wait
        /// before display.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia midia = new midia();
            midia.cod_zona = -1;
            midia.exibir_cada = "00:00:00";
            midia.id_cad_grade = Grade.id_cad_grade;
            midia.id_cad_noticia = -1;
            midia.nome_midia = m.nome_midia;
            midia.tempo_exibicao = m.tempo_exibicao;
            midia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midia.TipoMidia = TipoMidia.VideoImagem;
            return midia;
        }
        /// <summary>
        /// Same mapping as the genre overload, for a group media record: no zone (-1), zero
        /// interval, no news id, and the grade id taken from the current Grade.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia midia = new midia();
            midia.cod_zona = -1;
            midia.exibir_cada = "00:00:00";
            midia.id_cad_grade = Grade.id_cad_grade;
            midia.id_cad_noticia = -1;
            midia.nome_midia = m.nome_midia;
            midia.tempo_exibicao = m.tempo_exibicao;
            midia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midia.TipoMidia = TipoMidia.VideoImagem;
            return midia;
        }
        /// <summary>
        /// Used by the zone playlists: keeps the record's own zone, interval and grade id, and
        /// marks the item as video or image, so the file type is decided later from nome_midia.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia midia = new midia();
            midia.cod_zona = m.cod_zona;
            midia.exibir_cada = m.exibir_cada;
            midia.id_cad_grade = m.id_cad_grade;
            midia.id_cad_noticia = -1;
            midia.nome_midia = m.nome_midia;
            midia.tempo_exibicao = m.tempo_exibicao;
            midia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midia.TipoMidia = TipoMidia.VideoImagem;
            return midia;
        }
        /// <summary>
        /// News items carry no file name and no fill mode. The display methods use id_cad_noticia
        /// to find the news record in Grade.cad_noticia.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia midia = new midia();
            midia.cod_zona = m.cod_zona;
            midia.exibir_cada = m.exibir_cada;
            midia.id_cad_grade = m.id_cad_grade;
            midia.id_cad_noticia = m.id_cad_noticia;
            midia.nome_midia = null;
            midia.tempo_exibicao = m.tempo_exibicao;
            midia.tipo_preenchimento_midia = null;
            midia.TipoMidia = TipoMidia.Noticia;
            return midia;
        }
        /// <summary>
        /// Shows one item in zone 1 and blocks the calling thread for the item's display time, so
        /// it must run on a worker thread and never on the UI thread. Control changes go through
        /// Dispatcher.Invoke, which is synchronous. An item with a missing file, zero time on a
        /// non-video, or an unknown news id returns at once without sleeping.
        /// </summary>
        private void ExibirMidiaEmZona1(Boolean midiaFromGrade, midia midia)
        {
            #region Midia Grade
            try
            {
                // An item with no display time is skipped entirely. Unlike the playlist loop, this
                // method does not check for three parts; "00:15" throws IndexOutOfRangeException
                // here, and that exception is caught and logged.
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {

                    String[] time = midia.tempo_exibicao.Split(':');
                    // Fields are hours, minutes and seconds. For example, "00:01:30" gives a
                    // TimeSpan of 90 seconds.
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));


                    MidiaType mtpo = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // A video is played even with a zero display time, because its own length
                        // replaces that time below. Images with a zero display time are skipped.
                        if (tp_tempo_exib.TotalSeconds > 0 || mtpo == MidiaType.Video)
                        {
                            // Media files are resolved by plain concatenation under the tpd_files
                            // folder of the application directory. If the file does not exist,
                            // nothing is shown and no time is spent.
                            var midiaPath = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(midiaPath))
                            {
                                switch (mtpo)
                                {
                                    case MidiaType.Video:
                                        ExibindoMidiaGradeZona1 = true;
                                        // Invoke runs the lambda on the UI thread and waits for
                                        // it. The assignment to tp_tempo_exib inside the lambda
                                        // changes the captured local, so the new duration is
                                        // already in place when the Sleep below runs.
                                        Zona1Imagem.Dispatcher.Invoke(new Action(() =>
                                        {

                                            // The player is fully reconfigured for every video: it
                                            // is muted, set to manual start, and kept hidden until
                                            // the later visibility switch.
                                            Zona1Video.UnloadedBehavior = MediaState.Close;
                                            Zona1Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            Zona1Video.Stretch = Stretch.Fill;
                                            Zona1Video.Visibility = Visibility.Hidden;

                                            Zona1Video.LoadedBehavior = MediaState.Manual;
                                            Zona1Video.Volume = 0;
                                            Zona1Video.Source = new Uri(midiaPath);
                                            // The configured display time is replaced by the
                                            // file's actual length. A 45-second clip with
                                            // tempo_exibicao "00:00:10" therefore stays on screen
                                            // for about 45 seconds.
                                            tp_tempo_exib = Global.GetVideoDuration(midiaPath);

                                            Zona1Video.Play();

                                        }));

                                        // Two 500 ms sleeps make a wait of about one second
                                        // between Play and showing the video. A video item
                                        // therefore occupies the zone for roughly one second plus
                                        // its length.
                                        byte tentativa = 0;
                                        while (tentativa < 2)
                                        {
                                            tentativa++;
                                            Thread.Sleep(500);
                                        }

                                        // The video only becomes visible now, and the image and
                                        // news layers are hidden in the same UI call so the zone
                                        // switches in one step.
                                        Zona1Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Zona1Video.Visibility = Visibility.Visible;
                                            Zona1Imagem.Visibility = Visibility.Hidden;
                                            Zona1Noticia.Visibility = Visibility.Hidden;
                                        }));

                                        break;
                                    case MidiaType.Imagem:
                                        ExibindoMidiaGradeZona1 = true;
                                        Zona1Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            BitmapImage bi3 = new BitmapImage();
                                            bi3.BeginInit();
                                            // With OnLoad, the image is decoded completely during
                                            // EndInit. This lets the using block close the file
                                            // stream right afterwards without losing the picture.
                                            bi3.CacheOption = BitmapCacheOption.OnLoad;
                                            using (FileStream fs = new FileStream(midiaPath, FileMode.Open, FileAccess.Read))
                                            {
                                                bi3.StreamSource = fs;
                                                bi3.EndInit();
                                            }
                                            // The fill mode string must name a Stretch value with
                                            // exact casing, such as "Fill" or "Uniform", because
                                            // no ignoreCase flag is passed. A null or unknown
                                            // value throws, and the exception is logged by the
                                            // catch below.
                                            Zona1Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                            Zona1Imagem.Source = bi3;
                                            Zona1Noticia.Visibility = Visibility.Hidden;
                                            Zona1Video.Visibility = Visibility.Hidden;
                                            Zona1Imagem.Visibility = Visibility.Visible;
                                        }));
                                        break;
                                }

                                // Blocks this worker thread for the display time: the configured
                                // time for images, and the clip length for videos.
                                Thread.Sleep(tp_tempo_exib);

                            }
                        }

                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        ExibindoMidiaGradeZona1 = true;
                        // The news record is looked up by id each time the item plays. If the id
                        // is not in the list, the zone keeps its current content and the method
                        // returns without waiting.
                        var noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            // Styles the news panel and fills its text before the panel is made
                            // visible in the next call. For RSS news, the text may arrive later
                            // from a separate thread.
                            SetarConfiguracaoGradeNoticiaZona1(noticia);
                            Zona1Noticia.Dispatcher.Invoke(new Action(() =>
                            {
                                Zona1Noticia.Visibility = Visibility.Visible;
                                Zona1Video.Visibility = Visibility.Hidden;
                                Zona1Imagem.Visibility = Visibility.Hidden;
                            }));

                            // Unlike the video branch, news uses the configured time as parsed
                            // above, so a news item with "00:00:00" shows for no time at all.
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // DisposeThreads aborts these worker threads, and the abort is not logged as an
                // error. In the .NET Framework the abort exception is re-raised after the catch,
                // so the thread still ends.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // Runs on every exit path, so the flag is false again after normal completion,
                // after an error and after an abort.
                ExibindoMidiaGradeZona1 = false;
                if (!midiaFromGrade)
                {
                    // Only for items that do not come from the grade. When a genre thread exists,
                    // this waits up to 500 ms for it to finish before returning.
                    if (thgenero_midia != null) thgenero_midia.Join(500);
                }
            }

            #endregion
        }
        /// <summary>
        /// Creates and starts zone 1's playlist thread and returns immediately. The playlist is
        /// built inside the thread, from the Grade lists as they stand when the thread starts.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                // The lambda refers to grade_midia_zona1 itself. This works because the field is
                // assigned before Start, so the thread can read its own reference.
                grade_midia_zona1 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action acMidia = new Action(() =>
                    {
                        // Only media whose cod_zona equals zone one are taken. Both actions append
                        // to the same list, so the order they run in becomes the playback order.
                        var gr_m = Grade.cad_grade_midia.FindAll(g => g.cod_zona == (int)eZona.Um);
                        foreach (var gr_midia in gr_m)
                        {
                            midia midia = new midia();
                            midia = GetMidiaClass(gr_midia);
                            midias.Add(midia);
                        }
                    });

                    Action acNoticia = new Action(() =>
                    {
                        var gr_n = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == (int)eZona.Um);
                        foreach (var gr_noticia in gr_n)
                        {
                            midia midia = new midia();
                            midia = GetMidiaClass(gr_noticia);
                            midias.Add(midia);
                        }
                    });

                    // When the zone's priority flag is true, media come before news in each cycle;
                    // otherwise news come first. For example, with media A, B and news N, true
                    // gives A, B, N and false gives N, A, B.
                    if (Grade.zona1_prioridade_exibicao_midia)
                    {
                        acMidia();
                        acNoticia();
                    }
                    else
                    {
                        acNoticia();
                        acMidia();
                    }

                    // With an empty playlist the thread body ends at once, and the zone stays
                    // blank.
                    if (midias.Count > 0)
                    {
                        // Endless cycle over the same list. It ends only through Thread.Abort in
                        // DisposeThreads or when the process exits.
                        while (true)
                        {
                            foreach (var midia in midias)
                            {
                                TimeSpan tp_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0);


                                // Times are parsed only when there are at least three
                                // colon-separated parts; any other value leaves the time at zero.
                                // A zero display time makes the item be skipped below, unless it
                                // is a video.
                                if (!String.IsNullOrEmpty(midia.tempo_exibicao) && midia.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    String[] time = midia.tempo_exibicao.Split(':');
                                    tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));
                                }
                                if (!String.IsNullOrEmpty(midia.exibir_cada) && midia.exibir_cada.Split(':').Length >= 3)
                                {
                                    String[] time = midia.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));
                                }

                                MidiaType mtpo = Global.GetMidiaType(midia.nome_midia);
                                // This is the same skip rule ExibirMidiaEmZona1 applies, checked
                                // here first so that a skipped item does not also wait out its
                                // interval.
                                if (tp_tempo_exib.TotalSeconds > 0 || mtpo == MidiaType.Video)
                                {
                                    // Joining the thread from inside itself can never succeed
                                    // before the timeout, so this call works as a pause of
                                    // exibir_cada. For example, exibir_cada "00:02:00" waits 120
                                    // seconds before the item is shown; a zero interval means no
                                    // wait.
                                    grade_midia_zona1.Join(tp_exibir_cada);
                                    ExibirMidiaEmZona1(true, midia);
                                }
                            }
                        }
                    }
                });
                // Lowest priority keeps the playback loop from competing with UI work. Note that
                // its Dispatcher.Invoke calls still run at the dispatcher's normal priority.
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
                // This runs as soon as Start returns, not when the playlist stops.
                ExibindoMidiaGradeZona1 = false;
            }
        }

        /// <summary>
        /// Same flow as ExibirMidiaEmZona1, but for zone 2's controls. It has no busy flag, and its
        /// empty finally does not wait on thgenero_midia, so midiaFromGrade has no effect here.
        /// </summary>
        private void ExibirMidiaEmZona2(Boolean midiaFromGrade, midia midia)
        {
            #region Midia Grade
            try
            {
                // Requires hours:minutes:seconds. A value with fewer than three parts throws here,
                // and the exception is caught and logged below.
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {

                    String[] time = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));


                    MidiaType mtpo = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // Videos play even with a zero time because their real length replaces it.
                        // Non-videos with zero time and missing files are skipped without any
                        // wait.
                        if (tp_tempo_exib.TotalSeconds > 0 || mtpo == MidiaType.Video)
                        {
                            var midiaPath = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(midiaPath))
                            {
                                switch (mtpo)
                                {
                                    case MidiaType.Video:

                                        // Synchronous UI call. The captured tp_tempo_exib is
                                        // overwritten with the clip length before the Sleep
                                        // further down runs.
                                        Zona2Imagem.Dispatcher.Invoke(new Action(() =>
                                        {

                                            Zona2Video.UnloadedBehavior = MediaState.Close;
                                            Zona2Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            Zona2Video.Stretch = Stretch.Fill;
                                            Zona2Video.Visibility = Visibility.Hidden;

                                            Zona2Video.LoadedBehavior = MediaState.Manual;
                                            Zona2Video.Volume = 0;
                                            Zona2Video.Source = new Uri(midiaPath);
                                            tp_tempo_exib = Global.GetVideoDuration(midiaPath);

                                            Zona2Video.Play();

                                        }));

                                        // Keeps the newly started video hidden for about one
                                        // second (2 × 500 ms) before the visibility swap.
                                        byte tentativa = 0;
                                        while (tentativa < 2)
                                        {
                                            tentativa++;
                                            Thread.Sleep(500);
                                        }

                                        Zona2Video.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Zona2Video.Visibility = Visibility.Visible;
                                            Zona2Imagem.Visibility = Visibility.Hidden;
                                            Zona2Noticia.Visibility = Visibility.Hidden;
                                        }));

                                        break;
                                    case MidiaType.Imagem:
                                        Zona2Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            BitmapImage bi3 = new BitmapImage();
                                            bi3.BeginInit();
                                            bi3.CacheOption = BitmapCacheOption.OnLoad;
                                            using (FileStream fs = new FileStream(midiaPath, FileMode.Open, FileAccess.Read))
                                            {
                                                bi3.StreamSource = fs;
                                                bi3.EndInit();
                                            }
                                            // The Stretch name is matched case-sensitively, and a
                                            // null fill mode throws. The resulting exception is
                                            // logged, and the zone shows nothing new for this
                                            // item.
                                            Zona2Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                            Zona2Imagem.Source = bi3;
                                            Zona2Noticia.Visibility = Visibility.Hidden;
                                            Zona2Video.Visibility = Visibility.Hidden;
                                            Zona2Imagem.Visibility = Visibility.Visible;
                                        }));
                                        break;
                                }

                                // Holds zone 2 on this item for its display time, or for the clip
                                // length in the case of a video.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }

                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // A news id missing from Grade.cad_noticia means nothing is shown and no
                        // time is waited.
                        var noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            SetarConfiguracaoGradeNoticiaZona2(noticia);
                            Zona2Noticia.Dispatcher.Invoke(new Action(() =>
                            {
                                Zona2Noticia.Visibility = Visibility.Visible;
                                Zona2Video.Visibility = Visibility.Hidden;
                                Zona2Imagem.Visibility = Visibility.Hidden;
                            }));

                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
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

            #endregion
        }
        /// <summary>
        /// Zone 2's counterpart of ExibirMidiaGradeZona1: it builds the list from records whose
        /// cod_zona is zone two and loops over it on a lowest-priority thread.
        /// </summary>
        private void ExibirMidiaGradeZona2()
        {
            try
            {
                grade_midia_zona2 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action acMidia = new Action(() =>
                    {
                        var gr_m = Grade.cad_grade_midia.FindAll(g => g.cod_zona == (int)eZona.Dois);
                        foreach (var gr_midia in gr_m)
                        {

                            midia midia = new midia();
                            midia = GetMidiaClass(gr_midia);
                            midias.Add(midia);
                        }
                    });

                    Action acNoticia = new Action(() =>
                    {
                        var gr_n = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == (int)eZona.Dois);
                        foreach (var gr_noticia in gr_n)
                        {
                            midia midia = new midia();
                            midia = GetMidiaClass(gr_noticia);
                            midias.Add(midia);
                        }
                    });

                    // zona2_prioridade_exibicao_midia decides whether media or news come first in
                    // each cycle.
                    if (Grade.zona2_prioridade_exibicao_midia)
                    {
                        acMidia();
                        acNoticia();
                    }
                    else
                    {
                        acNoticia();
                        acMidia();
                    }

                    // No items means the thread exits immediately and zone 2 stays empty.
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (var midia in midias)
                            {
                                TimeSpan tp_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0);


                                if (!String.IsNullOrEmpty(midia.tempo_exibicao) && midia.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    String[] time = midia.tempo_exibicao.Split(':');
                                    tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));
                                }
                                if (!String.IsNullOrEmpty(midia.exibir_cada) && midia.exibir_cada.Split(':').Length >= 3)
                                {
                                    String[] time = midia.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));
                                }

                                MidiaType mtpo = Global.GetMidiaType(midia.nome_midia);
                                // Skips non-video items whose display time is zero or is missing
                                // the three-part format.
                                if (tp_tempo_exib.TotalSeconds > 0 || mtpo == MidiaType.Video)
                                {
                                    // A self-join with a timeout acts as a wait of exibir_cada
                                    // before the item is shown.
                                    grade_midia_zona2.Join(tp_exibir_cada);
                                    ExibirMidiaEmZona2(true, midia);
                                }
                            }
                        }
                    }
                });
                grade_midia_zona2.Priority = ThreadPriority.Lowest;
                grade_midia_zona2.Start();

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

        /// <summary>
        /// Zone 3 version of the item display, with the same rules as zone 2: there is no busy
        /// flag, and the finally block is empty.
        /// </summary>
        private void ExibirMidiaEmZona3(Boolean midiaFromGrade, midia midia)
        {
            #region Midia Grade
            try
            {
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {

                    String[] time = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));


                    MidiaType mtpo = Global.GetMidiaType(midia.nome_midia);
                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        if (tp_tempo_exib.TotalSeconds > 0 || mtpo == MidiaType.Video)
                        {
                            var midiaPath = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(midiaPath))
                            {
                                switch (mtpo)
                                {
                                    case MidiaType.Video:
                                        // Configures and starts the zone 3 player on the UI
                                        // thread. The clip length replaces the configured display
                                        // time through the captured local variable.
                                        Zona3Imagem.Dispatcher.Invoke(new Action(() =>
                                        {

                                            Zona3Video.UnloadedBehavior = MediaState.Close;
                                            Zona3Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                            Zona3Video.Stretch = Stretch.Fill;
                                            Zona3Video.Visibility = Visibility.Hidden;

                                            Zona3Video.LoadedBehavior = MediaState.Manual;
                                            Zona3Video.Volume = 0;
                                            Zona3Video.Source = new Uri(midiaPath);
                                            tp_tempo_exib = Global.GetVideoDuration(midiaPath);
                                            Zona3Video.Play();

                                        }));
                                        // About one second of hidden playback (two sleeps of 500
                                        // ms) passes before the video is made visible.
                                        byte tentativa = 0;
                                        while (tentativa < 2)
                                        {
                                            tentativa++;
                                            Thread.Sleep(500);
                                        }
                                        Zona3Video.Dispatcher.Invoke(new Action(() =>
                                        {
                                            Zona3Video.Visibility = Visibility.Visible;
                                            Zona3Imagem.Visibility = Visibility.Hidden;
                                            Zona3Noticia.Visibility = Visibility.Hidden;
                                        }));

                                        break;
                                    case MidiaType.Imagem:
                                        Zona3Imagem.Dispatcher.Invoke(new Action(() =>
                                        {
                                            BitmapImage bi3 = new BitmapImage();
                                            bi3.BeginInit();
                                            bi3.CacheOption = BitmapCacheOption.OnLoad;
                                            using (FileStream fs = new FileStream(midiaPath, FileMode.Open, FileAccess.Read))
                                            {
                                                bi3.StreamSource = fs;
                                                bi3.EndInit();
                                            }
                                            Zona3Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                            Zona3Imagem.Source = bi3;
                                            Zona3Noticia.Visibility = Visibility.Hidden;
                                            Zona3Video.Visibility = Visibility.Hidden;
                                            Zona3Imagem.Visibility = Visibility.Visible;
                                        }));
                                        break;
                                }

                                // Blocks the zone 3 thread for the item's time, then returns to
                                // the playlist loop.
                                Thread.Sleep(tp_tempo_exib);

                            }
                        }

                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News entries are looked up by id in the whole Grade.cad_noticia list. If
                        // no entry matches, the item is skipped without waiting.
                        var noticia = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia != null)
                        {
                            SetarConfiguracaoGradeNoticiaZona3(noticia);
                            Zona3Noticia.Dispatcher.Invoke(new Action(() =>
                            {
                                Zona3Noticia.Visibility = Visibility.Visible;
                                Zona3Video.Visibility = Visibility.Hidden;
                                Zona3Imagem.Visibility = Visibility.Hidden;
                            }));
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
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

            #endregion
        }
        /// <summary>
        /// Starts zone 3's playlist thread. Its list is filtered by cod_zona equal to zone three
        /// and ordered by zona3_prioridade_exibicao_midia.
        /// </summary>
        private void ExibirMidiaGradeZona3()
        {
            try
            {
                grade_midia_zona3 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action acMidia = new Action(() =>
                    {
                        var gr_m = Grade.cad_grade_midia.FindAll(g => g.cod_zona == (int)eZona.Tres);
                        foreach (var gr_midia in gr_m)
                        {

                            midia midia = new midia();
                            midia = GetMidiaClass(gr_midia);
                            midias.Add(midia);
                        }
                    });

                    Action acNoticia = new Action(() =>
                    {
                        var gr_n = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == (int)eZona.Tres);
                        foreach (var gr_noticia in gr_n)
                        {
                            midia midia = new midia();
                            midia = GetMidiaClass(gr_noticia);
                            midias.Add(midia);
                        }
                    });

                    // True puts zone 3's media ahead of its news in each cycle.
                    if (Grade.zona3_prioridade_exibicao_midia)
                    {
                        acMidia();
                        acNoticia();
                    }
                    else
                    {
                        acNoticia();
                        acMidia();
                    }

                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (var midia in midias)
                            {
                                TimeSpan tp_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0);

                                if (!String.IsNullOrEmpty(midia.tempo_exibicao) && midia.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    String[] time = midia.tempo_exibicao.Split(':');
                                    tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));
                                }
                                if (!String.IsNullOrEmpty(midia.exibir_cada) && midia.exibir_cada.Split(':').Length >= 3)
                                {
                                    String[] time = midia.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(ConvertValue.ToInt(time[0]), ConvertValue.ToInt(time[1]), ConvertValue.ToInt(time[2]));
                                }

                                MidiaType mtpo = Global.GetMidiaType(midia.nome_midia);
                                // Items without a positive display time are ignored unless they
                                // are videos.
                                if (tp_tempo_exib.TotalSeconds > 0 || mtpo == MidiaType.Video)
                                {
                                    // Self-join used as a timed wait: an interval of "00:00:30"
                                    // pauses this thread for 30 seconds before the item is shown.
                                    grade_midia_zona3.Join(tp_exibir_cada);
                                    ExibirMidiaEmZona3(true, midia);
                                }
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

        /// <summary>
        /// Runs on the UI thread from the Loaded handler. It first applies the header settings,
        /// then starts the three zone threads. Any exception in the header part is logged and skips
        /// the rest of the try block, so no zone thread is started.
        /// </summary>
        private void Load()
        {
            try
            {
                //Setar alinhamento do texto do cabeçalho
                lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), Grade.cabecalho_layout_alinhamento_horizontal, true);
                // Alignment names are parsed case-insensitively (ignoreCase true), so "center" and
                // "Center" both work. A null or unknown name throws and stops Load.
                lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), Grade.cabecalho_layout_alinhamento_vertical, true);
                imgBarraEfeitoVidro.Visibility = Grade.cabecalho_layout_usar_efeito_vidro ? Visibility.Visible : Visibility.Hidden;

                //Fundo cabeçalho
                Color cbhc_bg_top_color = GetColor(Grade.cabecalho_bg_top_color);
                // Colors are "R;G;B" strings converted by GetColor. An unreadable value falls back
                // to gray instead of failing.
                Color cbhc_bg_bottom_color = GetColor(Grade.cabecalho_bg_bottom_color);
                LinearGradientBrush cbhb_bg = new LinearGradientBrush();
                cbhb_bg.GradientStops.Add(new GradientStop(cbhc_bg_top_color, 0));
                cbhb_bg.GradientStops.Add(new GradientStop(cbhc_bg_bottom_color, 0.87));

                // The brush defined on the rectangle must be a LinearGradientBrush, or this cast
                // throws. Its start and end points are copied so the new gradient keeps the
                // direction set for the rectangle.
                LinearGradientBrush cbhb_bg_up = (LinearGradientBrush)recFundoBackground.Fill;

                // The bottom stop sits at 0.87, so the last 13% of the header is filled with the
                // solid bottom color.
                cbhb_bg.StartPoint = cbhb_bg_up.StartPoint;
                cbhb_bg.EndPoint = cbhb_bg_up.EndPoint;
                // The fill is replaced with a new brush rather than modified in place, so the
                // original brush's direction is only read and never changed.
                recFundoBackground.Fill = cbhb_bg;


                //Cor fonte cabeçalho
                Color cbh_top_color = GetColor(Grade.cabecalho_texto_top_color);
                // The text gradient runs across the label's full height, with stops at 0 and 1,
                // unlike the background, which stops at 0.87.
                Color cbh_bottom_color = GetColor(Grade.cabecalho_texto_bottom_color);
                LinearGradientBrush cbh_text_color_brush = new LinearGradientBrush();
                cbh_text_color_brush.GradientStops.Add(new GradientStop(cbh_top_color, 0));
                cbh_text_color_brush.GradientStops.Add(new GradientStop(cbh_bottom_color, 1));

                // The label's foreground must already be a LinearGradientBrush for this cast to
                // succeed. Only its direction is reused for the new brush.
                LinearGradientBrush cbh_brush = (LinearGradientBrush)lblDescricaoDepartamento.Foreground;

                cbh_text_color_brush.StartPoint = cbh_brush.StartPoint;
                cbh_text_color_brush.EndPoint = cbh_brush.EndPoint;
                lblDescricaoDepartamento.Foreground = cbh_text_color_brush;


                //Parametros cabeçalho
                lblDescricaoDepartamento.FontFamily = new FontFamily(Grade.cabecalho_texto_fonte_familia);
                // The font size is applied directly from the configuration; WPF rejects zero or
                // negative sizes, which would send control to the catch block.
                lblDescricaoDepartamento.FontSize = Grade.cabecalho_texto_fonte_tamanho;
                lblDescricaoDepartamento.FontWeight = Grade.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                lblDescricaoDepartamento.FontStyle = Grade.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                // Each call returns right after starting its zone's thread, so the three zones
                // play at the same time and independently.
                ExibirMidiaGradeZona1();
                ExibirMidiaGradeZona2();
                ExibirMidiaGradeZona3();
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }
        /// <summary>
        /// Turns an "R;G;B" string into a Color. For example, "255;128;0" gives Color.FromRgb(255,
        /// 128, 0). A null or empty string returns gray without logging. Fewer than three parts, or
        /// a component above 255 (for which Convert.ToByte throws), is logged and also returns
        /// gray.
        /// </summary>
        private Color GetColor(String rgb)
        {
            // Gray is the default result, returned whenever parsing does not finish.
            Color c = Colors.Gray;
            try
            {
                String[] cargb = new String[0];
                if (!String.IsNullOrEmpty(rgb))
                {
                    cargb = rgb.Split(';');
                    // Any parts after the third are ignored, so "10;20;30;40" gives the color with
                    // components 10, 20 and 30.
                    c = Color.FromRgb(Convert.ToByte(ConvertValue.ToInt(cargb[0])), Convert.ToByte(ConvertValue.ToInt(cargb[1])), Convert.ToByte(ConvertValue.ToInt(cargb[2])));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            // Always returns a color. Callers never receive an exception from this method, except
            // for a thread abort.
            return c;
        }

        /// <summary>
        /// Prepares zone 1's news panel for one news record. It is called from the zone 1 worker
        /// thread before the panel is made visible. All styling happens in one synchronous UI call,
        /// while RSS text is fetched on a separate thread that writes the label on its own.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona1(cad_noticia noticia)
        {
            try
            {
                String content = String.Empty;

                // RSS news takes its text from the first item of the feed. Plain news uses the
                // stored description directly.
                if (noticia.usa_rss)
                {
                    // This thread is not kept in any field, so DisposeThreads does not abort it.
                    // It ends on its own after one feed read and one label update.
                    Thread thread_noticia_twitter = new Thread(() =>
                    {
                        // Only the newest entry, the first one returned by the feed, is used. An
                        // empty feed leads to the error text below.
                        RssItem rssItem = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rssItem != null)
                        {
                            String host = String.Empty;

                            // The link's host is put in front as a source prefix. For example,
                            // host "example.org" and title "T" give "example.org - T", followed by
                            // a newline and the description.
                            if (rssItem.Link != null)
                            {
                                if (rssItem.Link.Host != null)
                                {
                                    host = "" + ConvertValue.ToString(rssItem.Link.Host) + " - ";
                                }
                            }

                            content = (host) + rssItem.Title + Environment.NewLine + rssItem.Description;
                        }
                        else
                        {
                            // This fixed message is shown when the feed has no items. An exception
                            // thrown while reading the feed is not caught inside this thread.
                            content = "ERRO DE LEITURA RSS";
                        }
                        // The label is written from the RSS thread through the dispatcher. This
                        // can happen before or after the styling block below, whichever finishes
                        // first.
                        lblZona1Noticia.Dispatcher.Invoke(new Action(() => lblZona1Noticia.Text = content));
                    });
                    thread_noticia_twitter.Priority = ThreadPriority.Highest;
                    thread_noticia_twitter.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                
                // For RSS news, content is usually still empty when this block runs, because the
                // feed thread has not finished yet. The text then appears when that thread sets
                // it; if the feed thread finished first, this block writes the text itself.
                Zona1Noticia.Dispatcher.Invoke(new Action(() =>
                {
                    // Clears the text shown by the previous news item before the new style is
                    // applied.
                    lblZona1Noticia.Text = String.Empty;
                    lblZona1Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona1Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color bg_top_color = GetColor(noticia.bg_top_color);
                    Color bg_bottom_color = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush bg = new LinearGradientBrush();
                    bg.GradientStops.Add(new GradientStop(bg_top_color, 0));
                    // Same gradient layout as the header background: the top color at 0 and the
                    // bottom color at 0.87.
                    bg.GradientStops.Add(new GradientStop(bg_bottom_color, 0.87));

                    // The panel rectangle's fill must be a LinearGradientBrush. Its direction is
                    // reused for both the new background and the new text brush.
                    LinearGradientBrush bg_own = (LinearGradientBrush)recZona1FundoBackgroundNoticia.Fill;
                    bg.StartPoint = bg_own.StartPoint;
                    bg.EndPoint = bg_own.EndPoint;
                    recZona1FundoBackgroundNoticia.Fill = bg;

                    Color top_color = GetColor(noticia.texto_top_color);
                    Color bottom_color = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush _text_color_brush = new LinearGradientBrush();
                    _text_color_brush.GradientStops.Add(new GradientStop(top_color, 0));
                    _text_color_brush.GradientStops.Add(new GradientStop(bottom_color, 1));

                    // Both branches give the same result: the text brush takes its direction from
                    // the background rectangle's brush, whatever kind of brush the label had
                    // before.
                    if (lblZona1Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush _brush = (SolidColorBrush)lblZona1Noticia.Foreground;
                        _text_color_brush.StartPoint = bg_own.StartPoint;
                        _text_color_brush.EndPoint = bg_own.EndPoint;
                        lblZona1Noticia.Foreground = _text_color_brush;
                    }
                    else
                    {
                        LinearGradientBrush _brush = (LinearGradientBrush)lblZona1Noticia.Foreground;
                        _text_color_brush.StartPoint = bg_own.StartPoint;
                        _text_color_brush.EndPoint = bg_own.EndPoint;
                        lblZona1Noticia.Foreground = _text_color_brush;
                    }

                    lblZona1Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona1Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona1Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona1Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                    // Writes the description for plain news, or whatever text the RSS thread had
                    // produced by this point.
                    lblZona1Noticia.Text = content;

                }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }
        /// <summary>
        /// Zone 2 version of the news styling. It works the same way but targets lblZona2Noticia
        /// and recZona2FundoBackgroundNoticia.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona2(cad_noticia noticia)
        {
            try
            {
                String content = String.Empty;
                // RSS news are fetched on a separate thread that later updates lblZona2Noticia;
                // other news use descricao.
                if (noticia.usa_rss)
                {
                    Thread thread_noticia_twitter = new Thread(() =>
                    {
                        RssItem rssItem = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rssItem != null)
                        {
                            String host = String.Empty;

                            if (rssItem.Link != null)
                            {
                                if (rssItem.Link.Host != null)
                                {
                                    host = "" + ConvertValue.ToString(rssItem.Link.Host) + " - ";
                                }
                            }

                            content = (host) + rssItem.Title + Environment.NewLine + rssItem.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }
                        lblZona2Noticia.Dispatcher.Invoke(new Action(() => lblZona2Noticia.Text = content));
                    });
                    thread_noticia_twitter.Priority = ThreadPriority.Highest;
                    thread_noticia_twitter.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                // Runs synchronously on the UI thread. For RSS news, the text written at the end
                // may still be empty until the feed thread finishes.
                Zona2Noticia.Dispatcher.Invoke(new Action(() =>
                {
                    lblZona2Noticia.Text = String.Empty;
                    lblZona2Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona2Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color bg_top_color = GetColor(noticia.bg_top_color);
                    Color bg_bottom_color = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush bg = new LinearGradientBrush();
                    bg.GradientStops.Add(new GradientStop(bg_top_color, 0));
                    bg.GradientStops.Add(new GradientStop(bg_bottom_color, 0.87));

                    LinearGradientBrush bg_own = (LinearGradientBrush)recZona2FundoBackgroundNoticia.Fill;
                    bg.StartPoint = bg_own.StartPoint;
                    bg.EndPoint = bg_own.EndPoint;
                    recZona2FundoBackgroundNoticia.Fill = bg;

                    Color top_color = GetColor(noticia.texto_top_color);
                    Color bottom_color = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush _text_color_brush = new LinearGradientBrush();
                    _text_color_brush.GradientStops.Add(new GradientStop(top_color, 0));
                    _text_color_brush.GradientStops.Add(new GradientStop(bottom_color, 1));

                    if (lblZona2Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush _brush = (SolidColorBrush)lblZona2Noticia.Foreground;
                        _text_color_brush.StartPoint = bg_own.StartPoint;
                        _text_color_brush.EndPoint = bg_own.EndPoint;
                        lblZona2Noticia.Foreground = _text_color_brush;
                    }
                    else
                    {
                        LinearGradientBrush _brush = (LinearGradientBrush)lblZona2Noticia.Foreground;
                        _text_color_brush.StartPoint = bg_own.StartPoint;
                        _text_color_brush.EndPoint = bg_own.EndPoint;
                        lblZona2Noticia.Foreground = _text_color_brush;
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
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        /// <summary>
        /// Zone 3 version of the news styling. Its alignment parsing is case-insensitive, and
        /// GetColor falls back to gray for unreadable color values.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona3(cad_noticia noticia)
        {
            try
            {
                String content = String.Empty;

                if (noticia.usa_rss)
                {
                    Thread thread_noticia_twitter = new Thread(() =>
                    {
                        RssItem rssItem = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rssItem != null)
                        {
                            String host = String.Empty;

                            if (rssItem.Link != null)
                            {
                                if (rssItem.Link.Host != null)
                                {
                                    host = "" + ConvertValue.ToString(rssItem.Link.Host) + " - ";
                                }
                            }

                            content = (host) + rssItem.Title + Environment.NewLine + rssItem.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }
                        lblZona3Noticia.Dispatcher.Invoke(new Action(() => lblZona3Noticia.Text = content));
                    });
                    thread_noticia_twitter.Priority = ThreadPriority.Highest;
                    thread_noticia_twitter.Start();
                }
                else
                {
                    content = noticia.descricao;
                }


                // Applies the alignment, the background and text gradients and the font to zone
                // 3's news label in a single UI call.
                Zona3Noticia.Dispatcher.Invoke(new Action(() =>
                {
                    lblZona3Noticia.Text = String.Empty;
                    lblZona3Noticia.HorizontalAlignment = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona3Noticia.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color bg_top_color = GetColor(noticia.bg_top_color);
                    Color bg_bottom_color = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush bg = new LinearGradientBrush();
                    bg.GradientStops.Add(new GradientStop(bg_top_color, 0));
                    bg.GradientStops.Add(new GradientStop(bg_bottom_color, 0.87));

                    LinearGradientBrush bg_own = (LinearGradientBrush)recZona3FundoBackgroundNoticia.Fill;
                    bg.StartPoint = bg_own.StartPoint;
                    bg.EndPoint = bg_own.EndPoint;
                    recZona3FundoBackgroundNoticia.Fill = bg;

                    Color top_color = GetColor(noticia.texto_top_color);
                    Color bottom_color = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush _text_color_brush = new LinearGradientBrush();
                    _text_color_brush.GradientStops.Add(new GradientStop(top_color, 0));
                    _text_color_brush.GradientStops.Add(new GradientStop(bottom_color, 1));

                    if (lblZona3Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush _brush = (SolidColorBrush)lblZona3Noticia.Foreground;
                        _text_color_brush.StartPoint = bg_own.StartPoint;
                        _text_color_brush.EndPoint = bg_own.EndPoint;
                        lblZona3Noticia.Foreground = _text_color_brush;
                    }
                    else
                    {
                        LinearGradientBrush _brush = (LinearGradientBrush)lblZona3Noticia.Foreground;
                        _text_color_brush.StartPoint = bg_own.StartPoint;
                        _text_color_brush.EndPoint = bg_own.EndPoint;
                        lblZona3Noticia.Foreground = _text_color_brush;
                    }

                    lblZona3Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona3Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona3Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona3Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                    lblZona3Noticia.Text = content;
                }));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        /// <summary>
        /// Stops the worker threads by aborting each one that is not null. Each one being aborted
        /// gets a ThreadAbortException, which the zone methods do not log. The per-item RSS threads
        /// are not tracked here, and any exception during the aborts is swallowed.
        /// </summary>
        public void DisposeThreads()
        {
            try
            {
                // thExibeItens and thgenero_midia are not started anywhere in this control, so
                // they are only aborted if they were assigned through their public setters.
                if (thExibeItens != null)  thExibeItens.Abort();
                if (thgenero_midia != null) thgenero_midia.Abort();
                if (grade_midia_zona1 != null) grade_midia_zona1.Abort();
                if (grade_midia_zona2 != null) grade_midia_zona2.Abort();
                if (grade_midia_zona3 != null) grade_midia_zona3.Abort();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region Methods (Event)

        /// <summary>
        /// Starts everything once the control is loaded; see Load for the order of the steps.
        /// </summary>
        void ucMODELO9_Loaded(object sender, RoutedEventArgs e)
        {
            Load();
        }
        /// <summary>
        /// Escape is the control's only exit path. KeyDown only reaches this control when it or one
        /// of its children has keyboard focus.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // The threads are aborted before the owner window closes, so no zone loop is
                    // left invoking into controls of a window that is going away.
                    DisposeThreads();
                    Owner.Close();
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }
        #endregion
    }
}
