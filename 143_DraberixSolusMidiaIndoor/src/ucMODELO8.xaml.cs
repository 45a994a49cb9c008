/*
 * Drives a screen layout made of a styled header and four zones, all configured from the cad_grade
 * passed to the constructor. When the control loads, Load styles the header and starts one
 * lowest-priority thread per zone. Each thread turns the grade's media and news records for its
 * zone into midia items, ordered by the zone's priority flag, and, if there are any, cycles
 * through them forever, pausing for each item's interval before showing it. Zones 1 to 3 switch
 * between a video player, an image and a news panel, while zone 4 only refreshes its news label.
 * Worker threads reach the controls through Dispatcher.Invoke, and feed news is fetched on a
 * further short-lived thread. The loops end only when DisposeThreads aborts them, which the Escape
 * key does before closing the owner window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Dialog;
using Draberix.Controls;
using System.Data.SqlClient;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System.Windows.Threading;
using System.IO;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using Draberix.Class;
using Argotic.Syndication;
using Argotic.Common;
using WPFMediaKit.DirectShow.MediaPlayers;
using WPFControls = System.Windows.Controls;
using Argotic.Syndication.Specialized;
using Telerik.Windows.Controls;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Interaction logic for ucMODELO8.xaml
    /// </summary>
    public partial class ucMODELO8 : WPFControls.UserControl
    {
        #region [ Atributos/Propriedades ]

        DatabaseConnection db;

        public Boolean EndShow { get; set; }
        public Window Owner { get; set; }
        /// <summary>
        /// The grade whose zone lists, header styling and news records drive every loop; the
        /// constructor sets it, and the worker threads read it while they run.
        /// </summary>
        public cad_grade Grade { get; set; }

        public Thread thExibeItens { get; set; }
        /// <summary>
        /// Held so that DisposeThreads can abort it; zone 1 also waits on it for up to 500 ms after
        /// showing an item that did not come from the grade.
        /// </summary>
        public Thread thgenero_midia { get; set; }

        /// <summary>
        /// Worker thread for each zone, created and started by the matching ExibirMidiaGradeZona
        /// method. Each loop also calls Join on its own thread with a timeout to pause between
        /// items, and DisposeThreads aborts all four.
        /// </summary>
        public Thread grade_midia_zona1 { get; set; }
        public Thread grade_midia_zona2 { get; set; }
        public Thread grade_midia_zona3 { get; set; }
        public Thread grade_midia_zona4 { get; set; }

        private Boolean sleepThreadZonaMidia = false;
        private Int32 waitSleepProcessForMidia = 700;
        /// <summary>
        /// True while ExibirMidiaEmZona1 is handling an item; its finally block lowers it again on
        /// every exit path.
        /// </summary>
        private Boolean ExibindoMidiaGradeZona1 = false;

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Only prepares state: the zone threads start later from the Loaded handler, not here.
        /// Zones 1 to 3 get transparent backgrounds, and zone 4 keeps whatever background its
        /// markup gives it.
        /// </summary>
        public ucMODELO8(Window owner, cad_grade grade, DatabaseConnection database)
        {
            InitializeComponent();

            Zona1.Background = System.Windows.Media.Brushes.Transparent;
            Zona2.Background = System.Windows.Media.Brushes.Transparent;
            Zona3.Background = System.Windows.Media.Brushes.Transparent;

            // Load runs from this event, which WPF raises each time the control becomes part of a
            // loaded element tree.
            this.Loaded += new RoutedEventHandler(ucMODELO8_Loaded);
            this.Owner = owner;
            this.Grade = grade;
        }

        /// <summary>
        /// Wraps a cad_genero_midia record as a video/image item that belongs to no zone: cod_zona
        /// is -1, the interval is zero, there is no news id, and the grade id comes from Grade.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia newMidia = new midia();
            newMidia.cod_zona = -1;
            newMidia.exibir_cada = "00:00:00";
            newMidia.id_cad_grade = Grade.id_cad_grade;
            newMidia.id_cad_noticia = -1;
            newMidia.nome_midia = m.nome_midia;
            newMidia.tempo_exibicao = m.tempo_exibicao;
            newMidia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            newMidia.TipoMidia = TipoMidia.VideoImagem;
            return newMidia;
        }

        /// <summary>
        /// Same mapping for a cad_grupo_midia record; this overload and the previous one differ
        /// only in the type of their source.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia newMidia = new midia();
            newMidia.cod_zona = -1;
            newMidia.exibir_cada = "00:00:00";
            newMidia.id_cad_grade = Grade.id_cad_grade;
            newMidia.id_cad_noticia = -1;
            newMidia.nome_midia = m.nome_midia;
            newMidia.tempo_exibicao = m.tempo_exibicao;
            newMidia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            newMidia.TipoMidia = TipoMidia.VideoImagem;
            return newMidia;
        }

        /// <summary>
        /// Grade media keep their own zone and exibir_cada interval, which the zone loops use to
        /// filter items and to pause before each one. TipoMidia is always VideoImagem here, so
        /// Global.GetMidiaType on the name later decides between video and image.
        /// </summary>
        private midia GetMidiaClass(cad_grade_midia m)
        {
            midia newMidia = new midia();
            newMidia.cod_zona = m.cod_zona;
            newMidia.exibir_cada = m.exibir_cada;
            newMidia.id_cad_grade = m.id_cad_grade;
            newMidia.id_cad_noticia = -1;
            newMidia.nome_midia = m.nome_midia;
            newMidia.tempo_exibicao = m.tempo_exibicao;
            newMidia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            newMidia.TipoMidia = TipoMidia.VideoImagem;
            return newMidia;
        }

        /// <summary>
        /// News entries have no file: nome_midia and tipo_preenchimento_midia are null, and only
        /// id_cad_noticia links back to a cad_noticia in Grade. The display methods look that
        /// record up when the item is shown.
        /// </summary>
        private midia GetMidiaClass(cad_grade_noticia m)
        {
            midia newMidia = new midia();
            newMidia.cod_zona = m.cod_zona;
            newMidia.exibir_cada = m.exibir_cada;
            newMidia.id_cad_grade = m.id_cad_grade;
            newMidia.id_cad_noticia = m.id_cad_noticia;
            newMidia.nome_midia = null;
            newMidia.tempo_exibicao = m.tempo_exibicao;
            newMidia.tipo_preenchimento_midia = null;
            newMidia.TipoMidia = TipoMidia.Noticia;
            return newMidia;
        }

        /// <summary>
        /// Shows one item in zone 1 and blocks the calling thread for its display time, so it runs
        /// on the zone 1 worker and not on the UI thread. tempo_exibicao is read as
        /// hours:minutes:seconds, so "00:00:15" splits into 0, 0 and 15 and gives a 15 second
        /// TimeSpan. An image with a zero time is skipped, and a missing file ends the call at once
        /// without any wait.
        /// </summary>
        private void ExibirMidiaEmZona1(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                // A null or empty time skips the item completely. A string with fewer than three
                // colon-separated parts makes the index access throw, and the catch below logs it.
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    String[] tempo_no_formato_14_12_00 = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));

                    // For news items nome_midia is null; the result is only used in the
                    // VideoImagem branch.
                    MidiaType midiaType = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // A video passes even with a zero configured time, because its own length
                        // replaces that time further down.
                        if (tp_tempo_exib.TotalSeconds > 0 || midiaType == MidiaType.Video)
                        {
                            // Media files are found by name inside the tpd_files folder of the
                            // application directory.
                            String caminhoMidia = Global.ApplicationDirectory + @"\tpd_files\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {
                                switch (midiaType)
                                {
                                    case MidiaType.Video:
                                        {
                                            // The flag goes up before any UI work, so it covers
                                            // the whole display, including the wait at the end.
                                            this.ExibindoMidiaGradeZona1 = true;

                                            // Invoke runs synchronously on the UI thread, and all
                                            // zone controls share one dispatcher, so the
                                            // dispatcher of Zona1Imagem can drive Zona1Video. The
                                            // player starts hidden, muted and under manual
                                            // control, so the Play call here is what starts it.
                                            // tp_tempo_exib is captured by the lambda, so the
                                            // Sleep below uses the value assigned inside it.
                                            Zona1Imagem.Dispatcher.Invoke(() =>
                                            {
                                                Zona1Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                                Zona1Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                                Zona1Video.Stretch = Stretch.Fill;

                                                Zona1Video.Visibility = Visibility.Hidden;
                                                Zona1Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                                Zona1Video.Volume = 0;
                                                Zona1Video.Source = new Uri(caminhoMidia);
                                                // Replaces the configured time with the video's
                                                // measured length, so a video stays up for its full
                                                // duration whatever tempo_exibicao says.
                                                tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                                Zona1Video.Play();
                                            });

                                            // Waits two rounds of 500 ms, one second in all, with
                                            // the video already playing but hidden, and only then
                                            // reveals it. This second comes on top of the duration
                                            // sleep below, so a 30 second video holds the zone for
                                            // about 31 seconds.
                                            Byte aux = 0;
                                            while (aux < 2)
                                            {
                                                aux++;
                                                Thread.Sleep(500);
                                            }

                                            // Swaps visibility so only the video shows; the image
                                            // and news panels are hidden but keep their content.
                                            Zona1Imagem.Dispatcher.Invoke(() =>
                                            {
                                                Zona1Video.Visibility = Visibility.Visible;
                                                Zona1Imagem.Visibility = Visibility.Hidden;
                                                Zona1Noticia.Visibility = Visibility.Hidden;
                                            });
                                        }
                                        break;
                                    case MidiaType.Imagem:
                                        {
                                            this.ExibindoMidiaGradeZona1 = true;

                                            // The BitmapImage is built inside the Invoke so it is
                                            // created on the UI thread, which also assigns it to
                                            // Zona1Imagem.
                                            Zona1Imagem.Dispatcher.Invoke(() =>
                                            {
                                                BitmapImage src = new BitmapImage();
                                                src.BeginInit();
                                                // OnLoad makes EndInit read the whole image into
                                                // memory, so the using block can close the
                                                // FileStream right away and the file is not kept
                                                // open while the image is on screen.
                                                src.CacheOption = BitmapCacheOption.OnLoad;
                                                using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                                {
                                                    src.StreamSource = fs;
                                                    src.EndInit();
                                                }

                                                // tipo_preenchimento_midia must name a Stretch
                                                // member exactly, such as Fill or UniformToFill,
                                                // because this Enum.Parse call is case-sensitive. A
                                                // null or unknown name throws before the new image
                                                // is assigned, so the zone keeps showing what it
                                                // showed before.
                                                Zona1Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                                Zona1Imagem.Source = src;

                                                Zona1Noticia.Visibility = Visibility.Hidden;
                                                Zona1Video.Visibility = Visibility.Hidden;
                                                Zona1Imagem.Visibility = Visibility.Visible;
                                            });
                                        }
                                        break;
                                }

                                // Blocks this worker for the display time: the configured time for
                                // an image, or the measured length for a video. The loop picks the
                                // next item only after this returns.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // News also raises the flag, even when the id later turns out to have no
                        // match and nothing is shown.
                        this.ExibindoMidiaGradeZona1 = true;

                        // Finds the item's cad_noticia by id; when no record matches, nothing is
                        // shown and there is no wait.
                        cad_noticia noticia_grade = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia_grade != null)
                        {
                            // Styles and fills the news label before the panel is made visible.
                            SetarConfiguracaoGradeNoticiaZona1(noticia_grade);

                            Zona1Noticia.Dispatcher.Invoke(() =>
                            {
                                Zona1Noticia.Visibility = Visibility.Visible;
                                Zona1Video.Visibility = Visibility.Hidden;
                                Zona1Imagem.Visibility = Visibility.Hidden;
                            });

                            // News uses only the configured time, since it has no length of its
                            // own.
                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Aborting a thread raises ThreadAbortException here, and it is kept out of the
                // log. The runtime raises it again at the end of the catch block, so an aborted
                // thread still ends.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // Runs on every exit path, including an abort, so the flag does not stay raised
                // after a display.
                this.ExibindoMidiaGradeZona1 = false;

                // For an item that did not come from the grade, waits up to 500 ms for
                // thgenero_midia to finish when that thread is set. Join with a timeout returns
                // after that time even if the thread is still running.
                if (!midiaFromGrade)
                {
                    if (this.thgenero_midia != null) this.thgenero_midia.Join(500);
                }
            }
        }

        /// <summary>
        /// Builds zone 1's playlist and plays it on a new lowest-priority thread, and returns as
        /// soon as that thread has started. The list is built on the new thread itself, from the
        /// contents of Grade at that moment.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                this.grade_midia_zona1 = new Thread(() =>
                {
                    // Each thread owns its list. The list is filled once and not changed while it
                    // plays, so records added to Grade later are not picked up.
                    List<midia> midias = new List<midia>();

                    // Collects every cad_grade_midia whose cod_zona is 1, keeping the order of
                    // Grade's list.
                    Action AdicionarMidias = () =>
                    {
                        List<cad_grade_midia> grades_midia = Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1);
                        foreach (cad_grade_midia grade in grades_midia)
                        {
                            midia md = new midia();
                            md = this.GetMidiaClass(grade);
                            midias.Add(md);
                        }
                    };
                    // Collects every cad_grade_noticia whose cod_zona is 1, as news items with no
                    // file name.
                    Action AdicionarNoticias = () =>
                    {
                        List<cad_grade_noticia> grades_noticia = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1);
                        foreach (cad_grade_noticia grade in grades_noticia)
                        {
                            midia md = new midia();
                            md = this.GetMidiaClass(grade);
                            midias.Add(md);
                        }
                    };

                    // The zone's priority flag only decides which group comes first in each round.
                    // For example, two media and one news entry play as M1, M2, N1 when the flag
                    // is set, and as N1, M1, M2 when it is not.
                    if (Grade.zona1_prioridade_exibicao_midia)
                    {
                        AdicionarMidias();
                        AdicionarNoticias();
                    }
                    else
                    {
                        AdicionarNoticias();
                        AdicionarMidias();
                    }

                    // When the zone has no entries the thread ends here, and the zone keeps what
                    // its markup shows.
                    if (midias.Count > 0)
                    {
                        //Aqui transmite-se a mídia na zona1, conforme a configuração dela. Desde tipo da mídia (video e imagem) e tempo de exibição
                        while (true) //Transmissão infinita
                        {
                            // Each round walks the whole list in order. The surrounding loop has
                            // no exit, so only an abort stops it.
                            foreach (midia md in midias)
                            {
                                // Both times default to zero. A string that is empty or has fewer
                                // than three colon-separated parts keeps the default instead of
                                // throwing.
                                TimeSpan tempoMidiaImagem = new TimeSpan(0, 0, 0);
                                TimeSpan tempoEntreMidias = new TimeSpan(0, 0, 0);
                                if (!String.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.tempo_exibicao.Split(':');
                                    tempoMidiaImagem = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                // exibir_cada is the pause before each showing of this item and is
                                // also read as hours:minutes:seconds, so "00:01:00" gives a 60
                                // second wait.
                                if (!String.IsNullOrEmpty(md.exibir_cada) && md.exibir_cada.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.exibir_cada.Split(':');
                                    tempoEntreMidias = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                MidiaType midiaType = Global.GetMidiaType(md.nome_midia);

                                // Same filter as in ExibirMidiaEmZona1, so a skipped item costs no
                                // wait at all. An item that passes first waits exibir_cada through
                                // Join on this very thread. A thread waiting on itself cannot see
                                // itself end, so the call just returns after the timeout, and a
                                // zero interval returns at once. Then the item is shown:
                                // exibir_cada "00:01:00" with tempo "00:00:10" gives 60 s of pause
                                // and then 10 s of image.
                                if (tempoMidiaImagem.TotalSeconds > 0 || midiaType == MidiaType.Video)
                                {
                                    //Método que aguarda o tempo entre as mídias (exibir_cada da cad_grade_midia ou cad_grade_noticia)
                                    this.grade_midia_zona1.Join(tempoEntreMidias);

                                    //Invoca método que exibe a mídia grade na zona 1.
                                    this.ExibirMidiaEmZona1(true, md);
                                }
                            }
                        }
                    }
                });

                // Runs at the lowest scheduling priority. A new Thread is a foreground thread
                // unless IsBackground is set, so this loop can keep the process running until it
                // is aborted.
                this.grade_midia_zona1.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona1.Start();
            }
            catch (Exception ex)
            {
                // This try only covers creating and starting the thread; the loop body runs later
                // on that thread, outside this handler.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            finally
            {
                // Runs on the calling thread right after Start, not when the zone 1 loop ends.
                this.ExibindoMidiaGradeZona1 = false;
            }
        }

        /// <summary>
        /// Zone 2 version of ExibirMidiaEmZona1, with the same parsing, filter and timing rules. It
        /// keeps no display flag and does no wait on another thread when it finishes.
        /// </summary>
        private void ExibirMidiaEmZona2(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    String[] tempo_no_formato_14_12_00 = midia.tempo_exibicao.Split(':');
                    // "00:00:20" gives 20 seconds; a string with fewer than three parts throws
                    // here and goes to the catch below.
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));

                    MidiaType midiaType = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // Videos pass with a zero time, because their length is measured below.
                        if (tp_tempo_exib.TotalSeconds > 0 || midiaType == MidiaType.Video)
                        {
                            String caminhoMidia = Global.ApplicationDirectory + @"\tpd_files\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {
                                switch (midiaType)
                                {
                                    case MidiaType.Video:
                                        {
                                            // Prepares Zona2Video hidden, muted and under manual
                                            // control, then measures the file's length into
                                            // tp_tempo_exib before Play. The lambda writes the
                                            // captured local, and the Sleep below reads it after
                                            // Invoke returns.
                                            Zona2Imagem.Dispatcher.Invoke(() =>
                                            {
                                                Zona2Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                                Zona2Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                                Zona2Video.Stretch = Stretch.Fill;

                                                Zona2Video.Visibility = Visibility.Hidden;
                                                Zona2Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                                Zona2Video.Volume = 0;
                                                Zona2Video.Source = new Uri(caminhoMidia);
                                                tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                                Zona2Video.Play();
                                            });

                                            // One second of hidden playback, then the reveal; the
                                            // full measured length is slept afterwards, so zone 2
                                            // is held about one second longer than the video runs.
                                            Byte aux = 0;
                                            while (aux < 2)
                                            {
                                                aux++;
                                                Thread.Sleep(500);
                                            }

                                            // Shows the video and hides the other two panels of
                                            // zone 2.
                                            Zona2Video.Dispatcher.Invoke(() =>
                                            {
                                                Zona2Video.Visibility = Visibility.Visible;
                                                Zona2Imagem.Visibility = Visibility.Hidden;
                                                Zona2Noticia.Visibility = Visibility.Hidden;
                                            });
                                        }
                                        break;
                                    case MidiaType.Imagem:
                                        {
                                            Zona2Imagem.Dispatcher.Invoke(() =>
                                            {
                                                BitmapImage src = new BitmapImage();
                                                src.BeginInit();
                                                // OnLoad caching reads all the pixels during
                                                // EndInit, which is why the stream can be closed at
                                                // the end of the using block.
                                                src.CacheOption = BitmapCacheOption.OnLoad;
                                                using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                                {
                                                    src.StreamSource = fs;
                                                    src.EndInit();
                                                }

                                                // Parses the fill mode case-sensitively. This runs
                                                // after the bitmap is decoded, so a bad name throws
                                                // while the previous image is still visible.
                                                Zona2Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                                Zona2Imagem.Source = src;

                                                Zona2Noticia.Visibility = Visibility.Hidden;
                                                Zona2Video.Visibility = Visibility.Hidden;
                                                Zona2Imagem.Visibility = Visibility.Visible;
                                            });
                                        }
                                        break;
                                }

                                // Holds zone 2 for the image time or the measured video length; a
                                // missing file skips this wait completely.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // Looks the news up by id in Grade.cad_noticia; when nothing matches, the
                        // call returns without waiting.
                        cad_noticia noticia_grade = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia_grade != null)
                        {
                            // Styling runs before the panel is shown; for a feed, the text can
                            // arrive later from the feed thread.
                            SetarConfiguracaoGradeNoticiaZona2(noticia_grade);

                            Zona2Noticia.Dispatcher.Invoke(() =>
                            {
                                Zona2Noticia.Visibility = Visibility.Visible;
                                Zona2Video.Visibility = Visibility.Hidden;
                                Zona2Imagem.Visibility = Visibility.Hidden;
                            });

                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Aborts are kept out of the log, and the runtime raises them again after this
                // block.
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
        /// Zone 2 playlist thread, built and played like zone 1's but filtered on cod_zona 2 and
        /// ordered by zona2_prioridade_exibicao_midia.
        /// </summary>
        private void ExibirMidiaGradeZona2()
        {
            try
            {
                this.grade_midia_zona2 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action AdicionarMidias = () =>
                    {
                        List<cad_grade_midia> grades_midia = Grade.cad_grade_midia.FindAll(g => g.cod_zona == 2);
                        foreach (cad_grade_midia grade in grades_midia)
                        {
                            midia md = new midia();
                            md = this.GetMidiaClass(grade);
                            midias.Add(md);
                        }
                    };
                    Action AdicionarNoticias = () =>
                    {
                        List<cad_grade_noticia> grades_noticia = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 2);
                        foreach (cad_grade_noticia grade in grades_noticia)
                        {
                            midia md = new midia();
                            md = this.GetMidiaClass(grade);
                            midias.Add(md);
                        }
                    };

                    // When true, zone 2's grade media play before its news in every round; when
                    // false, the two groups swap places.
                    if (Grade.zona2_prioridade_exibicao_midia)
                    {
                        AdicionarMidias();
                        AdicionarNoticias();
                    }
                    else
                    {
                        AdicionarNoticias();
                        AdicionarMidias();
                    }

                    // With no zone 2 entries the thread ends at once.
                    if (midias.Count > 0)
                    {
                        //Aqui transmite-se a mídia na zona2, conforme a configuração dela. Desde tipo da mídia (video e imagem) e tempo de exibição
                        while (true) //Transmissão infinita
                        {
                            // For each item the loop parses the display time and the interval,
                            // skips the item unless it has a time or is a video, waits the
                            // interval through a Join on its own thread, and then shows it with
                            // ExibirMidiaEmZona2.
                            foreach (midia md in midias)
                            {
                                TimeSpan tempoMidiaImagem = new TimeSpan(0, 0, 0);
                                TimeSpan tempoEntreMidias = new TimeSpan(0, 0, 0);
                                if (!String.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.tempo_exibicao.Split(':');
                                    tempoMidiaImagem = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                if (!String.IsNullOrEmpty(md.exibir_cada) && md.exibir_cada.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.exibir_cada.Split(':');
                                    tempoEntreMidias = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                MidiaType midiaType = Global.GetMidiaType(md.nome_midia);

                                // An item passes when its display time is above zero or it is a
                                // video; a skipped item costs no interval wait.
                                if (tempoMidiaImagem.TotalSeconds > 0 || midiaType == MidiaType.Video)
                                {
                                    //Método que aguarda o tempo entre as mídias (exibir_cada da cad_grade_midia ou cad_grade_noticia)
                                    this.grade_midia_zona2.Join(tempoEntreMidias);

                                    //Invoca método que exibe a mídia grade na zona 2.
                                    this.ExibirMidiaEmZona2(true, md);
                                }
                            }
                        }
                    }
                });

                // Started at the lowest priority; the method returns while the loop keeps running
                // on its own.
                this.grade_midia_zona2.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona2.Start();
            }
            catch (Exception ex)
            {
                // Only the creation and start of the thread are covered by this handler.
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
        /// Zone 3 version of the display method: same time parsing, the same filter that lets
        /// videos through with a zero time, and the same blocking wait at the end.
        /// </summary>
        private void ExibirMidiaEmZona3(Boolean midiaFromGrade, midia midia)
        {
            try
            {
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    String[] tempo_no_formato_14_12_00 = midia.tempo_exibicao.Split(':');
                    // "00:00:30" becomes a 30 second TimeSpan; a string with fewer than three
                    // parts throws into the catch below.
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));

                    MidiaType midiaType = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        if (tp_tempo_exib.TotalSeconds > 0 || midiaType == MidiaType.Video)
                        {
                            // Zone 3 reads files from the same tpd_files folder as the other
                            // zones.
                            String caminhoMidia = Global.ApplicationDirectory + @"\tpd_files\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {
                                switch (midiaType)
                                {
                                    case MidiaType.Video:
                                        {
                                            // Sets up Zona3Video on the UI thread: hidden, muted,
                                            // manual mode, source set, length measured into the
                                            // captured tp_tempo_exib, then Play.
                                            Zona3Imagem.Dispatcher.Invoke(() =>
                                            {
                                                Zona3Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                                Zona3Video.VideoRenderer = VideoRendererType.VideoMixingRenderer9;
                                                Zona3Video.Stretch = Stretch.Fill;

                                                Zona3Video.Visibility = Visibility.Hidden;
                                                Zona3Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                                Zona3Video.Volume = 0;
                                                Zona3Video.Source = new Uri(caminhoMidia);
                                                tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                                Zona3Video.Play();
                                            });

                                            // About one second of hidden playback, made of two 500
                                            // ms sleeps, comes before the reveal and is added to
                                            // the full-length sleep below.
                                            Byte aux = 0;
                                            while (aux < 2)
                                            {
                                                aux++;
                                                Thread.Sleep(500);
                                            }

                                            // Makes the video the only visible panel in zone 3.
                                            Zona3Video.Dispatcher.Invoke(() =>
                                            {
                                                Zona3Video.Visibility = Visibility.Visible;
                                                Zona3Imagem.Visibility = Visibility.Hidden;
                                                Zona3Noticia.Visibility = Visibility.Hidden;
                                            });
                                        }
                                        break;
                                    case MidiaType.Imagem:
                                        {
                                            Zona3Imagem.Dispatcher.Invoke(() =>
                                            {
                                                BitmapImage src = new BitmapImage();
                                                src.BeginInit();
                                                src.CacheOption = BitmapCacheOption.OnLoad;
                                                // OnLoad lets the stream close right after EndInit,
                                                // since the image is already in memory.
                                                using (FileStream fs = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                                {
                                                    src.StreamSource = fs;
                                                    src.EndInit();
                                                }

                                                // The fill name must match a Stretch member's exact
                                                // spelling, because this parse is case-sensitive.
                                                Zona3Imagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                                Zona3Imagem.Source = src;

                                                Zona3Noticia.Visibility = Visibility.Hidden;
                                                Zona3Video.Visibility = Visibility.Hidden;
                                                Zona3Imagem.Visibility = Visibility.Visible;
                                            });
                                        }
                                        break;
                                }

                                // Zone 3 stays on this item for the image time or the video length
                                // before the loop moves on.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // A news id with no match in Grade.cad_noticia ends the call without
                        // showing anything or waiting.
                        cad_noticia noticia_grade = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia_grade != null)
                        {
                            // Applies zone 3's news style and text before the panel becomes
                            // visible.
                            SetarConfiguracaoGradeNoticiaZona3(noticia_grade);

                            Zona3Noticia.Dispatcher.Invoke(() =>
                            {
                                Zona3Noticia.Visibility = Visibility.Visible;
                                Zona3Video.Visibility = Visibility.Hidden;
                                Zona3Imagem.Visibility = Visibility.Hidden;
                            });

                            Thread.Sleep(tp_tempo_exib);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Aborts are kept out of the log, and the runtime raises them again after the
                // catch.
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
        /// Zone 3 playlist thread: entries with cod_zona 3, ordered by
        /// zona3_prioridade_exibicao_midia, played in an endless loop at the lowest priority.
        /// </summary>
        private void ExibirMidiaGradeZona3()
        {
            try
            {
                this.grade_midia_zona3 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action AdicionarMidias = () =>
                    {
                        List<cad_grade_midia> grades_midia = Grade.cad_grade_midia.FindAll(g => g.cod_zona == 3);
                        foreach (cad_grade_midia grade in grades_midia)
                        {
                            midia md = new midia();
                            md = this.GetMidiaClass(grade);
                            midias.Add(md);
                        }
                    };
                    Action AdicionarNoticias = () =>
                    {
                        List<cad_grade_noticia> grades_noticia = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 3);
                        foreach (cad_grade_noticia grade in grades_noticia)
                        {
                            midia md = new midia();
                            md = this.GetMidiaClass(grade);
                            midias.Add(md);
                        }
                    };

                    // When true, zone 3's grade media come before its news in each round; when
                    // false, the news come first.
                    if (Grade.zona3_prioridade_exibicao_midia)
                    {
                        AdicionarMidias();
                        AdicionarNoticias();
                    }
                    else
                    {
                        AdicionarNoticias();
                        AdicionarMidias();
                    }

                    if (midias.Count > 0)
                    {
                        //Aqui transmite-se a mídia na zona3, conforme a configuração dela. Desde tipo da mídia (video e imagem) e tempo de exibição
                        while (true) //Transmissão infinita
                        {
                            // Walks zone 3's items in list order, round after round, with no exit
                            // other than an abort.
                            foreach (midia md in midias)
                            {
                                TimeSpan tempoMidiaImagem = new TimeSpan(0, 0, 0);
                                TimeSpan tempoEntreMidias = new TimeSpan(0, 0, 0);
                                if (!String.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.tempo_exibicao.Split(':');
                                    tempoMidiaImagem = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                if (!String.IsNullOrEmpty(md.exibir_cada) && md.exibir_cada.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.exibir_cada.Split(':');
                                    tempoEntreMidias = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                MidiaType midiaType = Global.GetMidiaType(md.nome_midia);

                                // Items with a display time above zero, or videos, wait
                                // exibir_cada through a Join on this thread and are then shown in
                                // zone 3.
                                if (tempoMidiaImagem.TotalSeconds > 0 || midiaType == MidiaType.Video)
                                {
                                    //Método que aguarda o tempo entre as mídias (exibir_cada da cad_grade_midia ou cad_grade_noticia)
                                    this.grade_midia_zona3.Join(tempoEntreMidias);

                                    //Invoca método que exibe a mídia grade na zona 3.
                                    this.ExibirMidiaEmZona3(true, md);
                                }
                            }
                        }
                    }
                });

                // The method returns once the thread has started; the playlist then runs by
                // itself.
                this.grade_midia_zona3.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona3.Start();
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
        /// Zone 4 shows news only. For a Noticia item it restyles and refills the zone 4 label and
        /// then blocks for the item's time, and items of any other type return at once. It changes
        /// no panel visibility, so the zone 4 news panel stays as its markup and Load left it.
        /// </summary>
        private void ExibirMidiaEmZona4(midia midia)
        {
            try
            {
                if (!String.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    String[] tempo_no_formato_14_12_00 = midia.tempo_exibicao.Split(':');
                    // A display time of "00:00:12" gives 12 seconds; fewer than three parts throws
                    // and is logged below.
                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));

                    MidiaType midiaType = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // Finds the news record by id; when nothing matches, there is no update
                        // and no wait.
                        cad_noticia noticia_grade = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);
                        if (noticia_grade != null)
                        {
                            SetarConfiguracaoGradeNoticiaZONA4(noticia_grade);
                            // Keeps the zone 4 text on screen for the configured time before the
                            // loop moves on.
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
        }

        /// <summary>
        /// Zone 4 loop: it collects only cad_grade_noticia entries with cod_zona 4, so there is no
        /// media group and no priority ordering.
        /// </summary>
        private void ExibirMidiaGradeZona4()
        {
            try
            {
                this.grade_midia_zona4 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action AdicionarNoticias = () =>
                    {
                        List<cad_grade_noticia> grades_noticia = Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 4);
                        foreach (cad_grade_noticia grade in grades_noticia)
                        {
                            midia md = new midia();
                            md = this.GetMidiaClass(grade);
                            midias.Add(md);
                        }
                    };

                    // The list holds only zone 4 news, in the order of Grade's list.
                    AdicionarNoticias();

                    // With no zone 4 news the thread ends at once, and the label stays as Load
                    // cleared it.
                    if (midias.Count > 0)
                    {
                        //Aqui transmite-se a notícia na zona4, conforme a configuração dela e tempo de exibição
                        while (true) //Transmissão infinita
                        {
                            foreach (midia md in midias)
                            {
                                TimeSpan tempoMidiaImagem = new TimeSpan(0, 0, 0);
                                TimeSpan tempoEntreMidias = new TimeSpan(0, 0, 0);
                                if (!String.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.tempo_exibicao.Split(':');
                                    tempoMidiaImagem = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                if (!String.IsNullOrEmpty(md.exibir_cada) && md.exibir_cada.Split(':').Length >= 3)
                                {
                                    String[] tempo_no_formato_14_12_00 = md.exibir_cada.Split(':');
                                    tempoEntreMidias = new TimeSpan(ConvertValue.ToInt(tempo_no_formato_14_12_00[0]), ConvertValue.ToInt(tempo_no_formato_14_12_00[1]), ConvertValue.ToInt(tempo_no_formato_14_12_00[2]));
                                }
                                MidiaType midiaType = Global.GetMidiaType(md.nome_midia);

                                // A news item passes only when its display time is above zero,
                                // unless GetMidiaType reports Video for its null name. A passing
                                // item waits exibir_cada through a Join on this thread and is then
                                // shown.
                                if (tempoMidiaImagem.TotalSeconds > 0 || midiaType == MidiaType.Video)
                                {
                                    //Método que aguarda o tempo entre as mídias (exibir_cada da cad_grade_midia ou cad_grade_noticia)
                                    this.grade_midia_zona4.Join(tempoEntreMidias);

                                    //Invoca método que exibe a mídia grade na zona 4.
                                    this.ExibirMidiaEmZona4(md);
                                }
                            }
                        }
                    }
                });

                // Started last by Load, at the lowest priority like the other zones.
                this.grade_midia_zona4.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona4.Start();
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
        /// Runs on the UI thread from the Loaded handler: it styles the header from Grade and then
        /// starts the four zone threads. Everything sits in one try block, so a failure while
        /// styling the header, such as an unknown alignment name or a Fill that is not a
        /// LinearGradientBrush, is logged and no zone starts.
        /// </summary>
        private void Load()
        {
            try
            {
                // Clears zone 4's news text before its loop first fills it.
                this.lblZona4Noticia.Text = string.Empty;

                #region [ Cabecalho ]
                // Alignment names are parsed ignoring case, so "center" and "Center" both work; a
                // null or unknown name throws into the catch.
                lblDescricaoDepartamento.HorizontalContentAlignment = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), this.Grade.cabecalho_layout_alinhamento_horizontal, true);
                lblDescricaoDepartamento.VerticalContentAlignment = (System.Windows.VerticalAlignment)Enum.Parse(typeof(System.Windows.VerticalAlignment), this.Grade.cabecalho_layout_alinhamento_vertical, true);
                // Shows or hides the glass bar; Hidden keeps the bar's layout space, unlike
                // Collapsed.
                imgBarraEfeitoVidro.Visibility = (this.Grade.cabecalho_layout_usar_efeito_vidro ? Visibility.Visible : Visibility.Hidden);

                //Background
                Color top_color_bg = this.GetColor(this.Grade.cabecalho_bg_top_color);
                // Header colours come as "R;G;B" strings, and GetColor returns gray for any string
                // it cannot read.
                Color bottom_color_bg = this.GetColor(this.Grade.cabecalho_bg_bottom_color);

                LinearGradientBrush gradientFundo = new LinearGradientBrush();
                gradientFundo.GradientStops.Add(new GradientStop(top_color_bg, 0.0));
                // The bottom colour's stop sits at 0.87, so the last 13% of the rectangle is plain
                // bottom colour.
                gradientFundo.GradientStops.Add(new GradientStop(bottom_color_bg, 0.87));

                // The direction comes from the brush defined in markup. The cast needs
                // recFundoBackground.Fill to be a LinearGradientBrush, and the new brush then
                // replaces it.
                LinearGradientBrush brushFundo = (LinearGradientBrush)this.recFundoBackground.Fill;
                gradientFundo.StartPoint = brushFundo.StartPoint;
                gradientFundo.EndPoint = brushFundo.EndPoint;

                this.recFundoBackground.Fill = gradientFundo;

                //Foreground
                Color top_color_texto = this.GetColor(this.Grade.cabecalho_texto_top_color);
                // The text gradient uses its own pair of colours, separate from the background's.
                Color bottom_color_texto = this.GetColor(this.Grade.cabecalho_texto_bottom_color);

                LinearGradientBrush gradientTxtDepartamento = new LinearGradientBrush();
                gradientTxtDepartamento.GradientStops.Add(new GradientStop(top_color_texto, 0.0));
                // The text gradient runs its full length, with stops at 0 and 1, unlike the
                // background's stop at 0.87.
                gradientTxtDepartamento.GradientStops.Add(new GradientStop(bottom_color_texto, 1));

                // Reuses the direction of the label's existing gradient; the cast needs that
                // foreground to be a LinearGradientBrush.
                LinearGradientBrush brushTxtDepartamento = (LinearGradientBrush)this.lblDescricaoDepartamento.Foreground;
                gradientTxtDepartamento.StartPoint = brushTxtDepartamento.StartPoint;
                gradientTxtDepartamento.EndPoint = brushTxtDepartamento.EndPoint;

                this.lblDescricaoDepartamento.Foreground = gradientTxtDepartamento;
                // Font family, size, weight and style all come from Grade. Bold and italic are
                // plain flags, so the only choices are Bold or Normal and Italic or Normal.
                this.lblDescricaoDepartamento.FontFamily = new FontFamily(this.Grade.cabecalho_texto_fonte_familia);
                this.lblDescricaoDepartamento.FontSize = this.Grade.cabecalho_texto_fonte_tamanho;
                this.lblDescricaoDepartamento.FontWeight = this.Grade.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                this.lblDescricaoDepartamento.FontStyle = this.Grade.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;
                #endregion

                #region [ Zonas ]

                // Each call starts its thread and returns, so all four zones run side by side; the
                // order only decides which thread starts first.
                ExibirMidiaGradeZona1();
                ExibirMidiaGradeZona2();
                ExibirMidiaGradeZona3();
                ExibirMidiaGradeZona4();

                #endregion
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
        /// Turns an "R;G;B" string into an opaque Color: "255;128;0" gives R 255, G 128 and B 0
        /// with alpha 255, and parts after the third are ignored. Null or empty input returns gray
        /// without logging. Fewer than three parts, or a value above 255 or below 0 that makes
        /// Convert.ToByte overflow, also returns gray, and that failure is logged.
        /// </summary>
        private Color GetColor(String rgb)
        {
            Color cr = System.Windows.Media.Colors.Gray;
            try
            {
                String[] rgbColor = new String[] { };
                if (!String.IsNullOrEmpty(rgb))
                {
                    rgbColor = rgb.Split(';');
                    cr = Color.FromRgb(Convert.ToByte(ConvertValue.ToInt(rgbColor[0])), Convert.ToByte(ConvertValue.ToInt(rgbColor[1])), Convert.ToByte(ConvertValue.ToInt(rgbColor[2])));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
            return cr;
        }

        /// <summary>
        /// Fills and styles zone 1's news label for one cad_noticia. It is called from the zone 1
        /// worker, so all control access goes through Dispatcher.Invoke. Plain news uses descricao,
        /// while feed news is fetched on a separate thread that writes the label itself when it is
        /// done, so this call does not wait for the network.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona1(cad_noticia noticia)
        {
            try
            {
                // content is captured by both the feed thread and the styling lambda, so whichever
                // of them writes the label last decides the text shown.
                String content = String.Empty;
                if (noticia.usa_rss)
                {
                    // Reads the feed and keeps only its first item. The thread is held only in a
                    // local variable, runs at the highest priority, and this method does not wait
                    // for it.
                    Thread thgetRss = new Thread(() =>
                    {
                        RssItem rss_noticia = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rss_noticia != null)
                        {
                            String rss_site = String.Empty;
                            if (rss_noticia.Link != null)
                            {
                                if (rss_noticia.Link.Host != null)
                                {
                                    // Prefixes the link's host and a dash, so an item from host H
                                    // reads "H - Title", followed by a line break and the
                                    // description.
                                    rss_site = ConvertValue.ToString(rss_noticia.Link.Host) + " - ";
                                }
                            }
                            content = rss_site + rss_noticia.Title + Environment.NewLine + rss_noticia.Description;
                        }
                        else
                        {
                            // This text is shown when the feed gives no item.
                            content = "ERRO DE LEITURA RSS";
                        }
                        // Writes the final feed text on the UI thread, separately from the styling
                        // pass below.
                        lblZona1Noticia.Dispatcher.Invoke((Action)(() => lblZona1Noticia.Text = content));
                    });
                    thgetRss.Priority = ThreadPriority.Highest;
                    thgetRss.Start();
                }
                else
                {
                    // The plain news text is known now, so the styling pass below sets it
                    // directly.
                    content = noticia.descricao;
                }

                // Styling pass, run synchronously on the UI thread: it clears the text, applies
                // alignment, the background and text gradients and the font, and then writes
                // content. For a feed, content is whatever the feed thread has stored by that
                // moment.
                Zona1Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona1Noticia.Text = string.Empty;

                    // These set the label's position inside its container and are parsed ignoring
                    // case.
                    lblZona1Noticia.HorizontalAlignment = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona1Noticia.VerticalAlignment = (System.Windows.VerticalAlignment)Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //Background
                    Color bg_top_color = this.GetColor(noticia.bg_top_color);
                    Color bg_bottom_color = this.GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush grad_bg_noticia_zona1 = new LinearGradientBrush();
                    grad_bg_noticia_zona1.GradientStops.Add(new GradientStop(bg_top_color, 0.0));
                    // Same layout as the header background: the bottom colour fills everything
                    // from 0.87 onward.
                    grad_bg_noticia_zona1.GradientStops.Add(new GradientStop(bg_bottom_color, 0.87));

                    // Keeps the direction of the panel's current gradient. The new brush copies
                    // those points, so later calls read the same direction back from it.
                    LinearGradientBrush brushbg_grad = (LinearGradientBrush)this.recZona1FundoBackgroundNoticia.Fill;
                    grad_bg_noticia_zona1.StartPoint = brushbg_grad.StartPoint;
                    grad_bg_noticia_zona1.EndPoint = brushbg_grad.EndPoint;

                    this.recZona1FundoBackgroundNoticia.Fill = grad_bg_noticia_zona1;

                    //Foreground
                    Color top_color_texto_noticia = this.GetColor(noticia.texto_top_color);
                    Color bottom_color_texto_noticia = this.GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush grad_lblZona1Noticia = new LinearGradientBrush();
                    grad_lblZona1Noticia.GradientStops.Add(new GradientStop(top_color_texto_noticia, 0.0));
                    // The text gradient spans from 0 to 1.
                    grad_lblZona1Noticia.GradientStops.Add(new GradientStop(bottom_color_texto_noticia, 1));

                    // Both branches give the text gradient the background brush's start and end
                    // points and then replace the label's foreground. After the first call the
                    // foreground is a LinearGradientBrush, so from then on the else branch runs,
                    // and its cast needs exactly that type.
                    if (this.lblZona1Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush brushColorZONA1NOTICIA = (SolidColorBrush)this.lblZona1Noticia.Foreground;

                        grad_lblZona1Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona1Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona1Noticia.Foreground = grad_lblZona1Noticia;
                    }
                    else
                    {
                        LinearGradientBrush brushTxtZONA1NOTICIA = (LinearGradientBrush)this.lblZona1Noticia.Foreground;

                        grad_lblZona1Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona1Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona1Noticia.Foreground = grad_lblZona1Noticia;
                    }
                    // Font settings come from the news record, with bold and italic as plain
                    // flags.
                    this.lblZona1Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    this.lblZona1Noticia.FontSize = noticia.texto_fonte_tamanho;
                    this.lblZona1Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    this.lblZona1Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;
                    // The text is written last, after all the styling.
                    lblZona1Noticia.Text = content;
                });
            }
            catch (Exception ex)
            {
                // An abort of the calling worker is kept out of the log; every other failure is
                // recorded.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }
        }

        /// <summary>
        /// Zone 2 version of the news setup: plain text comes from descricao, and feed text from a
        /// separate thread that writes lblZona2Noticia when it is done.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona2(cad_noticia noticia)
        {
            try
            {
                // Shared by the feed thread and the styling pass; the last one to write decides
                // what the label shows.
                String content = String.Empty;
                if (noticia.usa_rss)
                {
                    // Reads only the first feed item, on a local highest-priority thread that this
                    // method does not wait for.
                    Thread thgetRss = new Thread(() =>
                    {
                        RssItem rss_noticia = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rss_noticia != null)
                        {
                            String rss_site = String.Empty;
                            if (rss_noticia.Link != null)
                            {
                                if (rss_noticia.Link.Host != null)
                                {
                                    // Host prefix: an item from host H shows as "H - Title"
                                    // followed by the description on the next line.
                                    rss_site = ConvertValue.ToString(rss_noticia.Link.Host) + " - ";
                                }
                            }
                            content = rss_site + rss_noticia.Title + Environment.NewLine + rss_noticia.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }
                        // The feed thread sets zone 2's final text through the dispatcher.
                        lblZona2Noticia.Dispatcher.Invoke((Action)(() => lblZona2Noticia.Text = content));
                    });
                    thgetRss.Priority = ThreadPriority.Highest;
                    thgetRss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                // Synchronous styling on the UI thread; it ends by writing content, which for a
                // feed may still be empty at this point.
                Zona2Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona2Noticia.Text = string.Empty;

                    // Positions the label inside its container, with case-insensitive names.
                    lblZona2Noticia.HorizontalAlignment = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona2Noticia.VerticalAlignment = (System.Windows.VerticalAlignment)Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //Background
                    Color bg_top_color = this.GetColor(noticia.bg_top_color);
                    Color bg_bottom_color = this.GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush grad_bg_noticia_zona2 = new LinearGradientBrush();
                    grad_bg_noticia_zona2.GradientStops.Add(new GradientStop(bg_top_color, 0.0));
                    // The bottom colour stops at 0.87, as on the header.
                    grad_bg_noticia_zona2.GradientStops.Add(new GradientStop(bg_bottom_color, 0.87));

                    // Takes the direction from the current panel brush, which needs to be a
                    // LinearGradientBrush.
                    LinearGradientBrush brushbg_grad = (LinearGradientBrush)this.recZona2FundoBackgroundNoticia.Fill;
                    grad_bg_noticia_zona2.StartPoint = brushbg_grad.StartPoint;
                    grad_bg_noticia_zona2.EndPoint = brushbg_grad.EndPoint;

                    this.recZona2FundoBackgroundNoticia.Fill = grad_bg_noticia_zona2;

                    //Foreground
                    Color top_color_texto_noticia = this.GetColor(noticia.texto_top_color);
                    Color bottom_color_texto_noticia = this.GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush grad_lblZona2Noticia = new LinearGradientBrush();
                    grad_lblZona2Noticia.GradientStops.Add(new GradientStop(top_color_texto_noticia, 0.0));
                    grad_lblZona2Noticia.GradientStops.Add(new GradientStop(bottom_color_texto_noticia, 1));

                    // Either branch ends with the text gradient using the background's points;
                    // after the first call the foreground is a LinearGradientBrush, so the else
                    // branch runs.
                    if (this.lblZona2Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush brushColorZONA2NOTICIA = (SolidColorBrush)this.lblZona2Noticia.Foreground;

                        grad_lblZona2Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona2Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona2Noticia.Foreground = grad_lblZona2Noticia;
                    }
                    else
                    {
                        LinearGradientBrush brushTxtZONA2NOTICIA = (LinearGradientBrush)this.lblZona2Noticia.Foreground;

                        grad_lblZona2Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona2Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona2Noticia.Foreground = grad_lblZona2Noticia;
                    }
                    this.lblZona2Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    this.lblZona2Noticia.FontSize = noticia.texto_fonte_tamanho;
                    this.lblZona2Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    this.lblZona2Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;
                    // Writing the text last means it appears with the new style already applied.
                    lblZona2Noticia.Text = content;
                });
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
        /// Zone 3 version of the news setup, with the same split between plain text and a feed
        /// thread.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona3(cad_noticia noticia)
        {
            try
            {
                String content = String.Empty;
                if (noticia.usa_rss)
                {
                    Thread thgetRss = new Thread(() =>
                    {
                        // Only the feed's first item is used; the thread runs on its own and this
                        // method does not wait for it.
                        RssItem rss_noticia = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rss_noticia != null)
                        {
                            String rss_site = String.Empty;
                            if (rss_noticia.Link != null)
                            {
                                if (rss_noticia.Link.Host != null)
                                {
                                    rss_site = ConvertValue.ToString(rss_noticia.Link.Host) + " - ";
                                }
                            }
                            content = rss_site + rss_noticia.Title + Environment.NewLine + rss_noticia.Description;
                        }
                        else
                        {
                            // This text is shown when the feed yields no item.
                            content = "ERRO DE LEITURA RSS";
                        }
                        lblZona3Noticia.Dispatcher.Invoke((Action)(() => lblZona3Noticia.Text = content));
                    });
                    thgetRss.Priority = ThreadPriority.Highest;
                    thgetRss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                // Styles zone 3's label synchronously on the UI thread and writes content last.
                Zona3Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona3Noticia.Text = string.Empty;

                    lblZona3Noticia.HorizontalAlignment = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona3Noticia.VerticalAlignment = (System.Windows.VerticalAlignment)Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //Background
                    Color bg_top_color = this.GetColor(noticia.bg_top_color);
                    Color bg_bottom_color = this.GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush grad_bg_noticia_zona3 = new LinearGradientBrush();
                    grad_bg_noticia_zona3.GradientStops.Add(new GradientStop(bg_top_color, 0.0));
                    // The background gradient's second stop is at 0.87, as for the other zones.
                    grad_bg_noticia_zona3.GradientStops.Add(new GradientStop(bg_bottom_color, 0.87));

                    // Needs recZona3FundoBackgroundNoticia.Fill to be a LinearGradientBrush; its
                    // points carry over to the new brush.
                    LinearGradientBrush brushbg_grad = (LinearGradientBrush)this.recZona3FundoBackgroundNoticia.Fill;
                    grad_bg_noticia_zona3.StartPoint = brushbg_grad.StartPoint;
                    grad_bg_noticia_zona3.EndPoint = brushbg_grad.EndPoint;

                    this.recZona3FundoBackgroundNoticia.Fill = grad_bg_noticia_zona3;

                    //Foreground
                    Color top_color_texto_noticia = this.GetColor(noticia.texto_top_color);
                    Color bottom_color_texto_noticia = this.GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush grad_lblZona3Noticia = new LinearGradientBrush();
                    grad_lblZona3Noticia.GradientStops.Add(new GradientStop(top_color_texto_noticia, 0.0));
                    grad_lblZona3Noticia.GradientStops.Add(new GradientStop(bottom_color_texto_noticia, 1));

                    // From the second call on, the foreground is the gradient set here, so the
                    // else branch runs.
                    if (this.lblZona3Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush brushColorZONA3NOTICIA = (SolidColorBrush)this.lblZona3Noticia.Foreground;

                        grad_lblZona3Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona3Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona3Noticia.Foreground = grad_lblZona3Noticia;
                    }
                    else
                    {
                        LinearGradientBrush brushTxtZONA3NOTICIA = (LinearGradientBrush)this.lblZona3Noticia.Foreground;

                        grad_lblZona3Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona3Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona3Noticia.Foreground = grad_lblZona3Noticia;
                    }
                    this.lblZona3Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    this.lblZona3Noticia.FontSize = noticia.texto_fonte_tamanho;
                    this.lblZona3Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    this.lblZona3Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;
                    lblZona3Noticia.Text = content;
                });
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
        /// Zone 4 version of the news setup. Its lambdas touch only zone 4 controls, and
        /// ExibirMidiaEmZona4 calls it before sleeping for the news time.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZONA4(cad_noticia noticia)
        {
            try
            {
                String content = String.Empty;
                if (noticia.usa_rss)
                {
                    Thread thgetRss = new Thread(() =>
                    {
                        // The first feed item only, read on a separate highest-priority thread.
                        RssItem rss_noticia = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (rss_noticia != null)
                        {
                            String rss_site = String.Empty;
                            if (rss_noticia.Link != null)
                            {
                                if (rss_noticia.Link.Host != null)
                                {
                                    rss_site = ConvertValue.ToString(rss_noticia.Link.Host) + " - ";
                                }
                            }
                            content = rss_site + rss_noticia.Title + Environment.NewLine + rss_noticia.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }
                        // The feed thread writes zone 4's text itself when it finishes.
                        lblZona4Noticia.Dispatcher.Invoke((Action)(() => lblZona4Noticia.Text = content));
                    });
                    thgetRss.Priority = ThreadPriority.Highest;
                    thgetRss.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                // Zone 4 styling on the UI thread; the label text is cleared first and set to
                // content at the end.
                Zona4Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona4Noticia.Text = string.Empty;

                    lblZona4Noticia.HorizontalAlignment = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona4Noticia.VerticalAlignment = (System.Windows.VerticalAlignment)Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //Background
                    Color bg_top_color = this.GetColor(noticia.bg_top_color);
                    Color bg_bottom_color = this.GetColor(noticia.bg_bottom_color);

                    LinearGradientBrush grad_bg_noticia_zona4 = new LinearGradientBrush();
                    grad_bg_noticia_zona4.GradientStops.Add(new GradientStop(bg_top_color, 0.0));
                    // The second stop at 0.87 leaves the bottom 13% of the panel in plain bottom
                    // colour.
                    grad_bg_noticia_zona4.GradientStops.Add(new GradientStop(bg_bottom_color, 0.87));

                    // Takes the direction from zone 4's current panel brush, which needs to be a
                    // LinearGradientBrush.
                    LinearGradientBrush brushbg_grad = (LinearGradientBrush)this.recZona4FundoBackgroundNoticia.Fill;
                    grad_bg_noticia_zona4.StartPoint = brushbg_grad.StartPoint;
                    grad_bg_noticia_zona4.EndPoint = brushbg_grad.EndPoint;

                    this.recZona4FundoBackgroundNoticia.Fill = grad_bg_noticia_zona4;

                    //Foreground
                    Color top_color_texto_noticia = this.GetColor(noticia.texto_top_color);
                    Color bottom_color_texto_noticia = this.GetColor(noticia.texto_bottom_color);

                    LinearGradientBrush grad_lblZona4Noticia = new LinearGradientBrush();
                    grad_lblZona4Noticia.GradientStops.Add(new GradientStop(top_color_texto_noticia, 0.0));
                    grad_lblZona4Noticia.GradientStops.Add(new GradientStop(bottom_color_texto_noticia, 1));

                    // After the first call the label already holds a LinearGradientBrush, so the
                    // else branch handles later updates.
                    if (this.lblZona4Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush brushColorZONA4NOTICIA = (SolidColorBrush)this.lblZona4Noticia.Foreground;

                        grad_lblZona4Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona4Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona4Noticia.Foreground = grad_lblZona4Noticia;
                    }
                    else
                    {
                        LinearGradientBrush brushTxtZONA4NOTICIA = (LinearGradientBrush)this.lblZona4Noticia.Foreground;

                        grad_lblZona4Noticia.StartPoint = brushbg_grad.StartPoint;
                        grad_lblZona4Noticia.EndPoint = brushbg_grad.EndPoint;

                        this.lblZona4Noticia.Foreground = grad_lblZona4Noticia;
                    }
                    this.lblZona4Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    this.lblZona4Noticia.FontSize = noticia.texto_fonte_tamanho;
                    this.lblZona4Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    this.lblZona4Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;
                    lblZona4Noticia.Text = content;
                });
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
        /// Aborts each stored thread that is set, in the order listed, and each aborted thread gets
        /// a ThreadAbortException that the zone methods keep out of their logs. One try block
        /// covers all six aborts and swallows every exception, so a failure on one thread leaves
        /// the threads after it running.
        /// </summary>
        public void DisposeThreads()
        {
            try
            {
                if (this.thExibeItens != null) this.thExibeItens.Abort();
                if (this.thgenero_midia != null) this.thgenero_midia.Abort();
                if (this.grade_midia_zona1 != null) this.grade_midia_zona1.Abort();
                if (this.grade_midia_zona2 != null) this.grade_midia_zona2.Abort();
                if (this.grade_midia_zona3 != null) this.grade_midia_zona3.Abort();
                if (this.grade_midia_zona4 != null) this.grade_midia_zona4.Abort();
            }
            catch (Exception) { }
        }

        #endregion

        #region [ Eventos ]

        /// <summary>
        /// Starts the header styling and the zone threads once WPF reports the control as loaded.
        /// </summary>
        void ucMODELO8_Loaded(object sender, RoutedEventArgs e)
        {
            this.Load();
        }

        /// <summary>
        /// Escape stops all stored threads first and then closes the owner window. The zone loops
        /// never end by themselves, so this is how playback is stopped from the keyboard.
        /// </summary>
        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.DisposeThreads();
                    this.Owner.Close();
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
