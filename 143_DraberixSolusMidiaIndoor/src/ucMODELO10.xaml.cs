/*
 * Drives a four-zone signage screen: zones 1 to 3 cycle through videos, images and news text, and
 * zone 4 cycles news text only, under a header styled from the same layout record. When the
 * control is loaded, Load styles the header from Grade and then starts one lowest-priority worker
 * thread per zone. Each worker builds its playlist once from Grade's records for its zone and then
 * repeats that playlist endlessly, calling ExibirMidiaEmZonaN for each item. ExibirMidiaEmZonaN
 * changes controls only through a synchronous Dispatcher.Invoke and then blocks the worker for the
 * item's display time. News items are restyled by SetarConfiguracaoGradeNoticiaZonaN, which can
 * fetch RSS text on a further thread. The thread references are kept in public properties so that
 * DisposeThreads can abort them, which happens when Escape is pressed, just before the owner
 * window is closed.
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
using System.Threading;
using System.IO;
using System.Windows.Interop;

using Draberix.Database;
using Draberix.Functions;
using Draberix.Controls;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using Draberix.Class;
using Draberix.Controls.Models;
using Draberix.Solus.MidiaIndoor;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Interaction logic for ucMODELO10.xaml
    /// </summary>
    public partial class ucMODELO10 : UserControl
    {
        DatabaseConnection db;

        public bool EndShow { get; set; }

        /// <summary>
        /// Window that UserControl_KeyDown closes on Escape. It comes from the constructor
        /// argument. If it is null when Escape is pressed, the resulting NullReferenceException is
        /// logged and nothing is closed.
        /// </summary>
        public System.Windows.Window Owner { get; set; }

        /// <summary>
        /// Layout record that Load and all four zone threads read. Its cad_grade_midia and
        /// cad_grade_noticia lists supply each zone's playlist, cad_noticia supplies news text and
        /// styling, and its header fields style lblDescricaoDepartamento. Several threads read it
        /// at the same time while playback runs.
        /// </summary>
        public cad_grade Grade { get; set; }

        /// <summary>
        /// Only DisposeThreads touches it here; it is aborted when non-null.
        /// </summary>
        public Thread thExibeItens { get; set; }

        /// <summary>
        /// DisposeThreads aborts this thread. ExibirMidiaEmZona1 also waits up to 500 ms for it
        /// when called with midiaFromGrade false.
        /// </summary>
        public Thread thgenero_midia { get; set; }

        /// <summary>
        /// Holds the zone 1 playlist thread created by ExibirMidiaGradeZona1. That thread joins
        /// this same reference to pause between items, so the property must be assigned before
        /// Start, as it is.
        /// </summary>
        public Thread grade_midia_zona1 { get; set; }

        /// <summary>
        /// Zone 2 playlist thread, set and used the same way as the zone 1 reference.
        /// </summary>
        public Thread grade_midia_zona2 { get; set; }

        /// <summary>
        /// Zone 3 playlist thread, set and used the same way as the zone 1 reference.
        /// </summary>
        public Thread grade_midia_zona3 { get; set; }

        /// <summary>
        /// Zone 4 news thread. After it starts, the thread never joins itself between items, so
        /// DisposeThreads is the only further user of this reference.
        /// </summary>
        public Thread grade_midia_zona4 { get; set; }

        /// <summary>
        /// Stores the owner and layout only; playback starts from the Loaded handler rather than
        /// here, because Load reads brushes from named XAML elements and starts threads that invoke
        /// on them.
        /// </summary>
        public ucMODELO10(Window owner, cad_grade grade, DatabaseConnection database)
        {
            InitializeComponent();
            // Zones 1 to 3 are cleared to transparent so that the area behind shows through
            // wherever no video, image or news panel is visible.
            this.Zona1.Background = Brushes.Transparent;
            this.Zona2.Background = Brushes.Transparent;
            this.Zona3.Background = Brushes.Transparent;

            this.Loaded += new RoutedEventHandler(ucMODELO10_Loaded);
            this.Owner = owner;
            this.Grade = grade;
        }

        /// <summary>
        /// Turns a genre media record into a playable video/image item. The record has no zone or
        /// interval, so cod_zona is -1, exibir_cada is the zero interval "00:00:00" and the grade
        /// id is taken from the current Grade. id_cad_noticia -1 marks it as not tied to a news
        /// record.
        /// </summary>
        private midia GetMidiaClass(cad_genero_midia m)
        {
            midia midia = new midia();
            midia.cod_zona = -1;
            midia.exibir_cada = "00:00:00";
            midia.id_cad_grade = this.Grade.id_cad_grade;
            midia.id_cad_noticia = -1;
            midia.nome_midia = m.nome_midia;
            midia.tempo_exibicao = m.tempo_exibicao;
            midia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midia.TipoMidia = TipoMidia.VideoImagem;
            return midia;
        }

        /// <summary>
        /// Same mapping as the genre overload, but from a group media record: only the name,
        /// display time and fill mode come from the source.
        /// </summary>
        private midia GetMidiaClass(cad_grupo_midia m)
        {
            midia midia = new midia();
            midia.cod_zona = -1;
            midia.exibir_cada = "00:00:00";
            midia.id_cad_grade = this.Grade.id_cad_grade;
            midia.id_cad_noticia = -1;
            midia.nome_midia = m.nome_midia;
            midia.tempo_exibicao = m.tempo_exibicao;
            midia.tipo_preenchimento_midia = m.tipo_preenchimento_midia;
            midia.TipoMidia = TipoMidia.VideoImagem;
            return midia;
        }

        /// <summary>
        /// Unlike the two overloads above, this keeps the record's own zone, interval and grade id.
        /// The zone threads read exibir_cada from the result to decide how long to pause before
        /// showing it.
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
        /// Builds a news item. nome_midia and the fill mode stay null because the content is text,
        /// and TipoMidia.Noticia sends ExibirMidiaEmZonaN into its news branch, where
        /// id_cad_noticia is looked up in Grade.cad_noticia.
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

        bool sleepThreadZonaMidia = false;
        int waitSleepProcessForMidia = 700;

        /// <summary>
        /// True while zone 1 is part way through showing an item. Every branch of
        /// ExibirMidiaEmZona1 that shows something sets it, and its finally clears it;
        /// ExibirMidiaGradeZona1 also clears it right after starting its thread. Zones 2 and 3 keep
        /// no such flag.
        /// </summary>
        bool ExibindoMidiaGradeZona1 = false;

        /// <summary>
        /// Shows one item in zone 1 and blocks the calling thread for as long as the item should
        /// stay on screen, so it has to be called from a worker, not from the UI thread. Example:
        /// tempo_exibicao "00:00:15" holds an image for 15 seconds. Any exception, such as a bad
        /// time text or fill-mode name, is logged and the item is given up. ThreadAbortException
        /// raised by DisposeThreads is not logged.
        /// </summary>
        private void ExibirMidiaEmZona1(bool midiaFromGrade, midia midia)
        {
            try
            {
                // A null or empty display time shows nothing, even for a video, and goes straight
                // to the finally block.
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    // "00:01:30" splits into hours 0, minutes 1 and seconds 30, which gives a
                    // 90-second TimeSpan. A text with fewer than three colon parts throws
                    // IndexOutOfRangeException, and the catch below logs it.
                    string[] tempo = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(
                        ConvertValue.ToInt(tempo[0]),
                        ConvertValue.ToInt(tempo[1]),
                        ConvertValue.ToInt(tempo[2]));

                    // The media type from the file name chooses the Video or Imagem case of the
                    // switch below. Any other type changes nothing on screen but still sleeps for
                    // the display time, as long as the file exists.
                    MidiaType tipo = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // An image needs a positive display time. A video gets through even with
                        // zero, because its hold time is later replaced by the length of the file.
                        if (tp_tempo_exib.TotalSeconds > 0 || tipo == MidiaType.Video)
                        {
                            // Media files are looked up by name under tpd_files in the application
                            // directory. If the file is missing, the item is skipped with no wait.
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {
                                switch (tipo)
                                {
                                    case MidiaType.Video:

                                        ExibindoMidiaGradeZona1 = true;

                                        // Dispatcher.Invoke runs this block on the UI thread and
                                        // returns only when it is done, so the clip is loaded and
                                        // started before the worker goes on. The player is muted,
                                        // set to fill the zone, kept hidden and put in manual
                                        // mode, so that only this Play call starts it. It closes
                                        // when unloaded.
                                        Zona1Imagem.Dispatcher.Invoke(() =>
                                        {
                                            Zona1Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            Zona1Video.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
                                            Zona1Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            Zona1Video.Visibility = System.Windows.Visibility.Hidden;
                                            Zona1Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            Zona1Video.Volume = 0;

                                            Zona1Video.Source = new Uri(caminhoMidia);
                                            // The lambda runs before Invoke returns, so the
                                            // captured tp_tempo_exib now holds the clip's length
                                            // instead of the configured time. Example: a 42-second
                                            // clip with tempo_exibicao "00:00:10" keeps zone 1
                                            // busy for about 43 seconds: 1 second of reveal delay
                                            // plus the 42-second sleep.
                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);

                                            Zona1Video.Play();
                                        });

                                        // Two 500 ms sleeps put one second between Play and making
                                        // the player visible. Until then the zone's previous image
                                        // or news stays on screen.
                                        for (byte i = 0; i < 2; i++)
                                        {
                                            Thread.Sleep(500);
                                        }

                                        // Makes the video the only visible element in zone 1.
                                        Zona1Imagem.Dispatcher.Invoke(() =>
                                        {
                                            Zona1Video.Visibility = System.Windows.Visibility.Visible;
                                            Zona1Imagem.Visibility = System.Windows.Visibility.Hidden;
                                            Zona1Noticia.Visibility = System.Windows.Visibility.Hidden;
                                        });
                                        break;
                                    case MidiaType.Imagem:

                                        ExibindoMidiaGradeZona1 = true;

                                        Zona1Imagem.Dispatcher.Invoke(() =>
                                        {
                                            // With CacheOption OnLoad the image is fully decoded
                                            // during EndInit. That lets the using block close the
                                            // stream at once without keeping the file open while
                                            // the image is displayed.
                                            BitmapImage _bitmapImage = new BitmapImage();
                                            using (FileStream _stream = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                            {
                                                _bitmapImage.BeginInit();
                                                _bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                                _bitmapImage.StreamSource = _stream;
                                                _bitmapImage.EndInit();
                                            }
                                            // tipo_preenchimento_midia must be the exact name of a
                                            // Stretch member, such as Uniform or Fill, because
                                            // this Parse call is case sensitive. A null or unknown
                                            // name throws; Invoke passes the exception back to the
                                            // worker, the catch logs it, and the previous content
                                            // stays visible.
                                            Zona1Imagem.Stretch =
                                                (Stretch)System.Enum.Parse(typeof(System.Windows.Media.Stretch),
                                                    midia.tipo_preenchimento_midia);
                                            Zona1Imagem.Source = _bitmapImage;

                                            Zona1Noticia.Visibility = System.Windows.Visibility.Hidden;
                                            Zona1Video.Visibility = System.Windows.Visibility.Hidden;
                                            Zona1Imagem.Visibility = System.Windows.Visibility.Visible;
                                        });
                                        break;
                                }

                                // Blocks the worker for the hold time: the configured time for an
                                // image, or the clip length for a video.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // A news item takes its text and styling from the cad_noticia record whose
                        // id matches. If no record matches, nothing changes and there is no wait.
                        ExibindoMidiaGradeZona1 = true;

                        // pegar o id noticia 
                        cad_noticia not = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        // setar confiugurações para noticia
                        if (not != null)
                        {
                            // The label is styled and filled before the news panel is made
                            // visible, so the panel never appears with the previous item's text or
                            // style.
                            SetarConfiguracaoGradeNoticiaZona1(not);

                            Zona1Noticia.Dispatcher.Invoke(() =>
                            {
                                Zona1Noticia.Visibility = System.Windows.Visibility.Visible;
                                Zona1Video.Visibility = System.Windows.Visibility.Hidden;
                                Zona1Imagem.Visibility = System.Windows.Visibility.Hidden;
                            });

                            // Holds the news for the display time parsed at the top of the method.
                            Thread.Sleep(tp_tempo_exib);

                        }
                    }

                }

            }
            catch (Exception e)
            {
                // ThreadAbortException is expected when DisposeThreads aborts the zone thread in
                // the middle of an item, so it alone is left out of the log. The runtime raises it
                // again at the end of the catch, which still ends the thread.
                if (e.GetType() != typeof(ThreadAbortException))
                {

                    Global.logEv.Save(e);
                }
            }
            finally
            {
                // Runs after success, failure or abort alike, so the busy flag cannot stay true
                // once an item ends.
                ExibindoMidiaGradeZona1 = false;

                if (!midiaFromGrade)
                {
                    // Only when the call did not come from the grade loop: waits up to 500 ms for
                    // thgenero_midia to end, if that thread is set.
                    if (thgenero_midia != null) thgenero_midia.Join(500);
                }
            }
        }

        /// <summary>
        /// Starts the zone 1 playlist thread and returns at once. The thread builds its item list
        /// one time from Grade and then repeats it in a loop that has no break, so it runs until
        /// DisposeThreads aborts it. The try here covers only creating and starting the thread; the
        /// lambda's code runs later on the new thread.
        /// </summary>
        private void ExibirMidiaGradeZona1()
        {
            try
            {
                this.grade_midia_zona1 = new Thread(() =>
                {
                    // This playlist belongs to the thread alone. The two actions below fill it in
                    // an order chosen by the grade.
                    List<midia> midias = new List<midia>();

                    // Adds every grade media record with cod_zona 1, in list order, after
                    // conversion by GetMidiaClass.
                    Action ExibeMidiaNormal = () =>
                    {
                        // exibe midias normal
                        List<cad_grade_midia>
                            cad_grade_midia = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == 1);

                        foreach (var g in cad_grade_midia)
                        {
                            midia m = new midia();

                            m = GetMidiaClass(g);

                            midias.Add(m);
                        }
                    };

                    // Adds every news record assigned to zone 1, also in list order.
                    Action ExibeMidiaNoticia = () =>
                    {
                        // exibe midias do tipo noticias
                        var cad_grade_noticia = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 1);

                        foreach (var g in cad_grade_noticia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    };

                    // When zona1_prioridade_exibicao_midia is true, regular media come before
                    // news. Example: media A and B plus news N give A, B, N when it is true and N,
                    // A, B when it is false.
                    if (this.Grade.zona1_prioridade_exibicao_midia)
                    {
                        ExibeMidiaNormal();
                        ExibeMidiaNoticia();
                    }
                    else
                    {
                        ExibeMidiaNoticia();
                        ExibeMidiaNormal();
                    }

                    // A zone with no records lets the thread end here without showing anything.
                    // Records added to Grade later are not seen, because the list is built only
                    // when the thread starts.
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (midia md in midias)
                            {
                                // Both times start at zero. A time text that is empty or has fewer
                                // than three colon parts keeps that zero instead of throwing.
                                TimeSpan tp_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0);

                                if (!string.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    string[] tempo = md.tempo_exibicao.Split(':');
                                    tp_tempo_exib = new TimeSpan(
                                        ConvertValue.ToInt(tempo[0]),
                                        ConvertValue.ToInt(tempo[1]),
                                        ConvertValue.ToInt(tempo[2]));
                                }

                                // exibir_cada is the pause taken before the item is shown;
                                // "00:00:05" gives five seconds.
                                if (!string.IsNullOrEmpty(md.exibir_cada) && md.exibir_cada.Split(':').Length >= 3)
                                {
                                    string[] tempo = md.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(
                                        ConvertValue.ToInt(tempo[0]),
                                        ConvertValue.ToInt(tempo[1]),
                                        ConvertValue.ToInt(tempo[2]));
                                }

                                // verificar o tipo de midia
                                MidiaType tipo = Global.GetMidiaType(md.nome_midia);

                                // Same test as inside ExibirMidiaEmZona1: an item with no display
                                // time is skipped unless it is a video, and a skipped item also
                                // skips its pause.
                                if (tp_tempo_exib.TotalSeconds > 0 || tipo == MidiaType.Video)
                                {
                                    // A thread joining itself can never see itself end, so this
                                    // call just blocks for tp_exibir_cada and then returns false.
                                    // A zero interval returns at once. During the pause the
                                    // previous item stays on screen.
                                    grade_midia_zona1.Join(tp_exibir_cada);
                                    // Passing true as midiaFromGrade stops the finally in
                                    // ExibirMidiaEmZona1 from waiting on thgenero_midia.
                                    this.ExibirMidiaEmZona1(true, md);
                                }
                            }
                        }
                    }
                });


                // Lowest priority applies only to this worker. The UI changes it asks for run on
                // the dispatcher thread at that thread's own priority.
                this.grade_midia_zona1.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona1.Start();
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
                // Clears the zone 1 flag right after Start. The new thread may already be showing
                // an item, and it sets the flag again itself.
                ExibindoMidiaGradeZona1 = false;
            }
        }

        /// <summary>
        /// Zone 2 counterpart of ExibirMidiaEmZona1, with the same time parsing, file lookup,
        /// one-second video reveal and hold rules. It keeps no busy flag and its finally is empty,
        /// so midiaFromGrade changes nothing here.
        /// </summary>
        private void ExibirMidiaEmZona2(bool midiaFromGrade, midia midia)
        {
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    // Same "HH:MM:SS" parse: "00:00:20" holds the item for 20 seconds. A text with
                    // fewer than three parts throws, and the catch below logs it.
                    string[] tempo = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(
                        ConvertValue.ToInt(tempo[0]),
                        ConvertValue.ToInt(tempo[1]),
                        ConvertValue.ToInt(tempo[2]));


                    MidiaType tipo = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // Images need a positive time; videos pass anyway and use the clip length.
                        if (tp_tempo_exib.TotalSeconds > 0 || tipo == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            if (File.Exists(caminhoMidia))
                            {


                                switch (tipo)
                                {
                                    case MidiaType.Video:
                                        // Loads, mutes and starts the clip while it is hidden. The
                                        // captured tp_tempo_exib is replaced with the clip length
                                        // before Invoke returns.
                                        Zona2Imagem.Dispatcher.Invoke(() =>
                                        {
                                            Zona2Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            Zona2Video.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
                                            Zona2Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            Zona2Video.Visibility = System.Windows.Visibility.Hidden;
                                            Zona2Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            Zona2Video.Volume = 0;
                                            Zona2Video.Source = new Uri(caminhoMidia);
                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);

                                            Zona2Video.Play();
                                        });

                                        // One second passes before the clip is shown. During that
                                        // time zone 2 keeps its previous content.
                                        for (byte i = 0; i < 2; i++)
                                        {
                                            Thread.Sleep(500);
                                        }

                                        Zona2Video.Dispatcher.Invoke(() =>
                                        {
                                            Zona2Video.Visibility = System.Windows.Visibility.Visible;
                                            Zona2Imagem.Visibility = System.Windows.Visibility.Hidden;
                                            Zona2Noticia.Visibility = System.Windows.Visibility.Hidden;
                                        });

                                        break;
                                    case MidiaType.Imagem:
                                        // Decoding with OnLoad caching lets the stream close
                                        // inside the block. The Stretch name is parsed case
                                        // sensitively, and a bad name is logged by the catch
                                        // below.
                                        Zona2Imagem.Dispatcher.Invoke(() =>
                                        {
                                            BitmapImage _bitmapImage = new BitmapImage();
                                            using (FileStream _stream = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                            {
                                                _bitmapImage.BeginInit();
                                                _bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                                _bitmapImage.StreamSource = _stream;
                                                _bitmapImage.EndInit();
                                            }
                                            Zona2Imagem.Stretch =
                                                (Stretch)System.Enum.Parse(typeof(System.Windows.Media.Stretch),
                                                    midia.tipo_preenchimento_midia);
                                            Zona2Imagem.Source = _bitmapImage;

                                            Zona2Noticia.Visibility = System.Windows.Visibility.Hidden;
                                            Zona2Video.Visibility = System.Windows.Visibility.Hidden;
                                            Zona2Imagem.Visibility = System.Windows.Visibility.Visible;
                                        });
                                        break;
                                }

                                // Holds zone 2 for the configured image time or for the clip
                                // length.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // pegar o id noticia 
                        cad_noticia not = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        // setar confiugurações para noticia
                        if (not != null)
                        {
                            // The news record was found by id above. If no record matches, zone 2
                            // keeps its previous content and the loop moves on at once.
                            SetarConfiguracaoGradeNoticiaZona2(not);

                            Zona2Noticia.Dispatcher.Invoke(() =>
                            {
                                Zona2Noticia.Visibility = System.Windows.Visibility.Visible;
                                Zona2Video.Visibility = System.Windows.Visibility.Hidden;
                                Zona2Imagem.Visibility = System.Windows.Visibility.Hidden;
                            });

                            // Waits the news display time before the zone thread goes on to its
                            // next item.
                            Thread.Sleep(tp_tempo_exib);

                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Aborts from DisposeThreads are not logged. Any other exception is logged, and
                // the zone loop goes on to the next item.
                if (e.GetType() != typeof(ThreadAbortException))
                {

                    Global.logEv.Save(e);
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Zone 2 playlist thread. It is built and looped exactly as in ExibirMidiaGradeZona1, but
        /// it filters on cod_zona 2 and is ordered by zona2_prioridade_exibicao_midia. It has no
        /// busy flag to reset.
        /// </summary>
        private void ExibirMidiaGradeZona2()
        {
            try
            {
                this.grade_midia_zona2 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action ExibeMidiaNormal = () =>
                    {
                        // exibe midias normal
                        List<cad_grade_midia>
                            cad_grade_midia = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == 2);

                        foreach (var g in cad_grade_midia)
                        {
                            midia m = new midia();

                            m = GetMidiaClass(g);

                            midias.Add(m);
                        }
                    };


                    Action ExibeMidiaNoticia = () =>
                    {
                        // exibe midias do tipo noticias
                        var cad_grade_noticia = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 2);

                        foreach (var g in cad_grade_noticia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    };

                    // True puts media before news; false puts news first.
                    if (this.Grade.zona2_prioridade_exibicao_midia)
                    {
                        ExibeMidiaNormal();
                        ExibeMidiaNoticia();
                    }
                    else
                    {
                        ExibeMidiaNoticia();
                        ExibeMidiaNormal();
                    }

                    // If zone 2 has no records, its thread ends here.
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (midia md in midias)
                            {
                                TimeSpan tp_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0); ;

                                // A missing or malformed display time leaves zero, and the test
                                // below then skips the item unless it is a video.
                                if (!string.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    string[] tempo = md.tempo_exibicao.Split(':');
                                    tp_tempo_exib = new TimeSpan(
                                        ConvertValue.ToInt(tempo[0]),
                                        ConvertValue.ToInt(tempo[1]),
                                        ConvertValue.ToInt(tempo[2]));
                                }

                                // The pause before the item; a missing or malformed value means no
                                // pause.
                                if (!string.IsNullOrEmpty(md.exibir_cada) && md.exibir_cada.Split(':').Length >= 3)
                                {
                                    string[] tempo = md.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(
                                        ConvertValue.ToInt(tempo[0]),
                                        ConvertValue.ToInt(tempo[1]),
                                        ConvertValue.ToInt(tempo[2]));
                                }

                                // verificar o tipo de midia
                                MidiaType tipo = Global.GetMidiaType(md.nome_midia);


                                if (tp_tempo_exib.TotalSeconds > 0 || tipo == MidiaType.Video)
                                {
                                    // Joining itself acts as a timed wait of exibir_cada before
                                    // the item is shown; zero means no wait.
                                    grade_midia_zona2.Join(tp_exibir_cada);

                                    ExibirMidiaEmZona2(true, md);
                                }
                            }
                        }
                    }
                });

                // Started at the lowest priority, like the other zone threads.
                this.grade_midia_zona2.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona2.Start();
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

        /// <summary>
        /// Zone 3 copy of the item display routine. Apart from the controls it changes, it behaves
        /// like ExibirMidiaEmZona2.
        /// </summary>
        private void ExibirMidiaEmZona3(bool midiaFromGrade, midia midia)
        {
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    string[] tempo = midia.tempo_exibicao.Split(':');
                    // Parsed as hours, minutes and seconds; fewer than three parts throws and is
                    // logged.
                    TimeSpan tp_tempo_exib = new TimeSpan(
                        ConvertValue.ToInt(tempo[0]),
                        ConvertValue.ToInt(tempo[1]),
                        ConvertValue.ToInt(tempo[2]));

                    MidiaType tipo = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.VideoImagem)
                    {
                        // A video with zero configured time still plays, for its full length.
                        if (tp_tempo_exib.TotalSeconds > 0 || tipo == MidiaType.Video)
                        {
                            string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                            // A missing file gives no display and no wait.
                            if (File.Exists(caminhoMidia))
                            {
                                switch (tipo)
                                {
                                    case MidiaType.Video:

                                        Zona3Imagem.Dispatcher.Invoke(() =>
                                        {
                                            Zona3Video.UnloadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Close;
                                            Zona3Video.VideoRenderer = WPFMediaKit.DirectShow.MediaPlayers.VideoRendererType.VideoMixingRenderer9;
                                            Zona3Video.Stretch = System.Windows.Media.Stretch.Fill;
                                            Zona3Video.Visibility = System.Windows.Visibility.Hidden;
                                            Zona3Video.LoadedBehavior = WPFMediaKit.DirectShow.MediaPlayers.MediaState.Manual;
                                            Zona3Video.Volume = 0;

                                            Zona3Video.Source = new Uri(caminhoMidia);
                                            // After this synchronous Invoke, the hold time is the
                                            // clip length reported by Global.GetVideoDuration.
                                            tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);

                                            Zona3Video.Play();
                                        });

                                        // The one-second gap before the video is revealed.
                                        for (byte i = 0; i < 2; i++)
                                        {
                                            Thread.Sleep(500);
                                        }

                                        Zona3Video.Dispatcher.Invoke(() =>
                                        {
                                            Zona3Video.Visibility = System.Windows.Visibility.Visible;
                                            Zona3Imagem.Visibility = System.Windows.Visibility.Hidden;
                                            Zona3Noticia.Visibility = System.Windows.Visibility.Hidden;
                                        });

                                        break;
                                    case MidiaType.Imagem:
                                        Zona3Imagem.Dispatcher.Invoke(() =>
                                        {
                                            BitmapImage _bitmapImage = new BitmapImage();
                                            // OnLoad caching decodes the file during EndInit, so
                                            // the stream can be closed right away.
                                            using (FileStream _stream = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read))
                                            {
                                                _bitmapImage.BeginInit();
                                                _bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                                                _bitmapImage.StreamSource = _stream;
                                                _bitmapImage.EndInit();
                                            }
                                            // A case-sensitive Stretch name such as Uniform;
                                            // anything else throws and is logged.
                                            Zona3Imagem.Stretch =
                                                (Stretch)System.Enum.Parse(typeof(System.Windows.Media.Stretch),
                                                    midia.tipo_preenchimento_midia);
                                            Zona3Imagem.Source = _bitmapImage;

                                            Zona3Noticia.Visibility = System.Windows.Visibility.Hidden;
                                            Zona3Video.Visibility = System.Windows.Visibility.Hidden;
                                            Zona3Imagem.Visibility = System.Windows.Visibility.Visible;
                                        });
                                        break;
                                }

                                // Holds zone 3 for the hold time chosen above.
                                Thread.Sleep(tp_tempo_exib);
                            }
                        }
                    }
                    else if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // pegar o id noticia 
                        cad_noticia not = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        // setar confiugurações para noticia
                        if (not != null)
                        {
                            // Restyles zone 3's label before the news panel becomes visible.
                            SetarConfiguracaoGradeNoticiaZona3(not);

                            Zona3Noticia.Dispatcher.Invoke(() =>
                            {
                                Zona3Noticia.Visibility = System.Windows.Visibility.Visible;
                                Zona3Video.Visibility = System.Windows.Visibility.Hidden;
                                Zona3Imagem.Visibility = System.Windows.Visibility.Hidden;
                            });

                            // Waits the news display time before the next item.
                            Thread.Sleep(tp_tempo_exib);

                        }
                    }
                }

            }
            catch (Exception e)
            {
                // An abort from DisposeThreads is not logged; any other failure is.
                if (e.GetType() != typeof(ThreadAbortException))
                {

                    Global.logEv.Save(e);
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Zone 3 playlist thread, the same as the zone 2 one, but it filters on cod_zona 3 and is
        /// ordered by zona3_prioridade_exibicao_midia.
        /// </summary>
        private void ExibirMidiaGradeZona3()
        {
            try
            {
                this.grade_midia_zona3 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action ExibeMidiaNormal = () =>
                    {
                        // exibe midias normal
                        List<cad_grade_midia>
                            cad_grade_midia = this.Grade.cad_grade_midia.FindAll(g => g.cod_zona == 3);

                        foreach (var g in cad_grade_midia)
                        {
                            midia m = new midia();

                            m = GetMidiaClass(g);

                            midias.Add(m);
                        }
                    };


                    Action ExibeMidiaNoticia = () =>
                    {
                        // exibe midias do tipo noticias
                        var cad_grade_noticia = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 3);

                        foreach (var g in cad_grade_noticia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    };

                    // True shows zone 3 media before zone 3 news.
                    if (this.Grade.zona3_prioridade_exibicao_midia)
                    {
                        ExibeMidiaNormal();
                        ExibeMidiaNoticia();
                    }
                    else
                    {
                        ExibeMidiaNoticia();
                        ExibeMidiaNormal();
                    }

                    // If zone 3 has no records, its thread ends here.
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (midia md in midias)
                            {
                                TimeSpan tp_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0); ;

                                if (!string.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    string[] tempo = md.tempo_exibicao.Split(':');
                                    tp_tempo_exib = new TimeSpan(
                                        ConvertValue.ToInt(tempo[0]),
                                        ConvertValue.ToInt(tempo[1]),
                                        ConvertValue.ToInt(tempo[2]));
                                }

                                if (!string.IsNullOrEmpty(md.exibir_cada) && md.exibir_cada.Split(':').Length >= 3)
                                {
                                    string[] tempo = md.exibir_cada.Split(':');
                                    tp_exibir_cada = new TimeSpan(
                                        ConvertValue.ToInt(tempo[0]),
                                        ConvertValue.ToInt(tempo[1]),
                                        ConvertValue.ToInt(tempo[2]));
                                }

                                // verificar o tipo de midia
                                MidiaType tipo = Global.GetMidiaType(md.nome_midia);

                                if (tp_tempo_exib.TotalSeconds > 0 || tipo == MidiaType.Video)
                                {
                                    // exibir_cada pause before the item, made by the thread
                                    // joining itself.
                                    grade_midia_zona3.Join(tp_exibir_cada);

                                    ExibirMidiaEmZona3(true, md);
                                }
                            }
                        }
                    }
                });

                // Lowest priority, like the other zone threads.
                this.grade_midia_zona3.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona3.Start();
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

        /// <summary>
        /// Zone 4 shows only news. This version has no video or image branch and changes no
        /// visibility: it restyles and refills lblZona4Noticia, then holds for the display time. An
        /// item that is not TipoMidia.Noticia has its time parsed and then returns without waiting.
        /// </summary>
        private void ExibirMidiaEmZona4(midia midia)
        {
            try
            {
                if (!string.IsNullOrEmpty(midia.tempo_exibicao))
                {
                    // Parsed as hours, minutes and seconds; fewer than three parts throws and is
                    // logged.
                    string[] tempo = midia.tempo_exibicao.Split(':');
                    TimeSpan tp_tempo_exib = new TimeSpan(
                        ConvertValue.ToInt(tempo[0]),
                        ConvertValue.ToInt(tempo[1]),
                        ConvertValue.ToInt(tempo[2]));

                    MidiaType tipo = Global.GetMidiaType(midia.nome_midia);

                    if (midia.TipoMidia == TipoMidia.Noticia)
                    {
                        // pegar o id noticia 
                        cad_noticia not = Grade.cad_noticia.FirstOrDefault(n => n.id_cad_noticia == midia.id_cad_noticia);

                        // setar confiugurações para noticia
                        if (not != null)
                        {
                            // The text and style are put in place before the hold, so each news
                            // item stays for its full time.
                            SetarConfiguracaoGradeNoticiaZONA4(not);

                            Thread.Sleep(tp_tempo_exib);

                        }
                    }
                }

            }
            catch (Exception e)
            {
                // An abort from DisposeThreads is not logged; any other failure is.
                if (e.GetType() != typeof(ThreadAbortException))
                {

                    Global.logEv.Save(e);
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Zone 4 thread. It collects only news records with cod_zona 4, so no priority setting
        /// applies, and it takes no exibir_cada pause, so items follow one another with only their
        /// display time between them.
        /// </summary>
        private void ExibirMidiaGradeZona4()
        {
            try
            {
                this.grade_midia_zona4 = new Thread(() =>
                {
                    List<midia> midias = new List<midia>();

                    Action ExibeMidiaNoticia = () =>
                    {
                        // exibe midias do tipo noticias
                        var cad_grade_noticia = this.Grade.cad_grade_noticia.FindAll(g => g.cod_zona == 4);

                        foreach (var g in cad_grade_noticia)
                        {
                            midia m = new midia();
                            m = GetMidiaClass(g);
                            midias.Add(m);
                        }
                    };


                    // Zone 4 has only the news action.
                    ExibeMidiaNoticia();


                    // If there is no zone 4 news, the thread ends here.
                    if (midias.Count > 0)
                    {
                        while (true)
                        {
                            foreach (midia md in midias)
                            {
                                TimeSpan tp_tempo_exib = new TimeSpan(0, 0, 0);
                                TimeSpan tp_exibir_cada = new TimeSpan(0, 0, 0); ;

                                // Only the display time is parsed. A missing or malformed time
                                // leaves zero, and the test below skips the item unless
                                // GetMidiaType reports Video.
                                if (!string.IsNullOrEmpty(md.tempo_exibicao) && md.tempo_exibicao.Split(':').Length >= 3)
                                {
                                    string[] tempo = md.tempo_exibicao.Split(':');

                                    tp_tempo_exib = new TimeSpan(
                                        ConvertValue.ToInt(tempo[0]),
                                        ConvertValue.ToInt(tempo[1]),
                                        ConvertValue.ToInt(tempo[2]));
                                }

                                // verificar o tipo de midia
                                MidiaType tipo = Global.GetMidiaType(md.nome_midia);


                                if (tp_tempo_exib.TotalSeconds > 0 || tipo == MidiaType.Video)
                                {
                                    // Blocks for the news display time before the next item.
                                    ExibirMidiaEmZona4(md);

                                }
                            }
                        }
                    }
                });

                // Lowest priority, like the other zone threads.
                this.grade_midia_zona4.Priority = ThreadPriority.Lowest;
                this.grade_midia_zona4.Start();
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

        /// <summary>
        /// Styles the header from Grade and then starts the four zone threads. Everything is inside
        /// one try, so an exception while styling the header, such as an unknown alignment name or
        /// a brush of an unexpected type, is logged and none of the zone threads start.
        /// </summary>
        private void Load()
        {
            try
            {
                // Zone 4's label starts empty. It gets text only when the first zone 4 news item
                // is shown.
                this.lblZona4Noticia.Text = string.Empty;


                // Alignment names are parsed ignoring case, so "center" and "Center" both work. A
                // null or unknown name throws.
                lblDescricaoDepartamento.HorizontalContentAlignment = (HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), Grade.cabecalho_layout_alinhamento_horizontal, true);
                lblDescricaoDepartamento.VerticalContentAlignment = (VerticalAlignment)System.Enum.Parse(typeof(System.Windows.VerticalAlignment), Grade.cabecalho_layout_alinhamento_vertical, true);

                // When the grade turns the glass effect off, the image is hidden rather than
                // collapsed, so it still takes up its layout space.
                imgBarraEfeitoVidro.Visibility = Grade.cabecalho_layout_usar_efeito_vidro ? Visibility.Visible : Visibility.Hidden;

                // Header background gradient: the top colour is at offset 0 and the bottom colour
                // at 0.87, so the last 13% of the span is solid bottom colour. The direction is
                // copied from the brush already on recFundoBackground, which must be a
                // LinearGradientBrush or the cast throws.
                Color CabecalhoColorTop = GetColor(Grade.cabecalho_bg_top_color);
                Color CabecalhoColorBottom = GetColor(Grade.cabecalho_bg_bottom_color);
                LinearGradientBrush CabecalhoColorBrushFundoCabecalho = new LinearGradientBrush();
                CabecalhoColorBrushFundoCabecalho.GradientStops.Add(new GradientStop(CabecalhoColorTop, 0));
                CabecalhoColorBrushFundoCabecalho.GradientStops.Add(new GradientStop(CabecalhoColorBottom, 0.87));
                LinearGradientBrush CabecalhoBruchFillFundoCabecalho = (LinearGradientBrush)recFundoBackground.Fill;
                CabecalhoColorBrushFundoCabecalho.StartPoint = CabecalhoBruchFillFundoCabecalho.StartPoint;
                CabecalhoColorBrushFundoCabecalho.EndPoint = CabecalhoBruchFillFundoCabecalho.EndPoint;
                recFundoBackground.Fill = CabecalhoColorBrushFundoCabecalho;

                // The header text gradient runs over the full 0 to 1 range and takes its direction
                // from the label's current foreground, which must also be a LinearGradientBrush.
                Color CabecalhoFundoColorTopTexto = GetColor(Grade.cabecalho_texto_top_color);
                Color CabecalhoFundoColorBottomTexto = GetColor(Grade.cabecalho_texto_bottom_color);
                LinearGradientBrush CabecalhoFundoColorBrushFundoTextoCabecalho = new LinearGradientBrush();
                CabecalhoFundoColorBrushFundoTextoCabecalho.GradientStops.Add(new GradientStop(CabecalhoFundoColorTopTexto, 0));
                CabecalhoFundoColorBrushFundoTextoCabecalho.GradientStops.Add(new GradientStop(CabecalhoFundoColorBottomTexto, 1));
                LinearGradientBrush CabecalhoFundoBruchFillFundoTextoCabecalho = (LinearGradientBrush)lblDescricaoDepartamento.Foreground;
                CabecalhoFundoColorBrushFundoTextoCabecalho.StartPoint = CabecalhoFundoBruchFillFundoTextoCabecalho.StartPoint;
                CabecalhoFundoColorBrushFundoTextoCabecalho.EndPoint = CabecalhoFundoBruchFillFundoTextoCabecalho.EndPoint;
                lblDescricaoDepartamento.Foreground = CabecalhoFundoColorBrushFundoTextoCabecalho;


                lblDescricaoDepartamento.FontFamily = new FontFamily(Grade.cabecalho_texto_fonte_familia);
                lblDescricaoDepartamento.FontSize = Grade.cabecalho_texto_fonte_tamanho;
                // The bold and italic flags choose between Bold and Normal weight and between
                // Italic and Normal style.
                lblDescricaoDepartamento.FontWeight = Grade.cabecalho_texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                lblDescricaoDepartamento.FontStyle = Grade.cabecalho_texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;

                // Each call starts its zone's thread and returns at once, so the four zones run
                // side by side. The order here only decides which thread starts first.
                ExibirMidiaGradeZona1();



                ExibirMidiaGradeZona2();

                ExibirMidiaGradeZona3();

                ExibirMidiaGradeZona4();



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
        /// Reads a colour written as "R;G;B". Example: "255;128;0" gives Color.FromRgb(255, 128,
        /// 0). Null or empty text gives Colors.Gray. Any failure also leaves Gray: fewer than three
        /// parts raises IndexOutOfRangeException, and a value outside 0 to 255 makes Convert.ToByte
        /// throw OverflowException; both are logged. Parts after the third are ignored.
        /// </summary>
        private Color GetColor(string rgb)
        {
            Color c = Colors.Gray;
            try
            {
                string[] c_rgb = new string[0];
                if (!string.IsNullOrEmpty(rgb))
                {
                    c_rgb = rgb.Split(';');

                    c = Color.FromRgb(
                        Convert.ToByte(ConvertValue.ToInt(c_rgb[0])),
                        Convert.ToByte(ConvertValue.ToInt(c_rgb[1])),
                        Convert.ToByte(ConvertValue.ToInt(c_rgb[2])));
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    Global.logEv.Save(ex);
                }
            }

            return c;

        }

        /// <summary>
        /// Fills and styles zone 1's news label from a cad_noticia record. It is called from the
        /// zone 1 worker. All control changes happen in one synchronous Dispatcher.Invoke, so the
        /// style is in place when the method returns. For RSS news the text comes from a separate
        /// thread, which may finish after this method returns.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona1(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;

                // When usa_rss is set, the feed is read on a new highest-priority thread, and only
                // the feed's first item is kept.
                if (noticia.usa_rss)
                {
                    Thread t = new Thread(() =>
                    {
                        var item = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (item != null)
                        {
                            string url = string.Empty;
                            // If the first item has a link, the link's host followed by " - " is
                            // put in front of the title, and the description follows on a new
                            // line.
                            if (item.Link != null)
                            {
                                if (item.Link.Host != null)
                                {
                                    url = ConvertValue.ToString(item.Link.Host) + " - ";
                                }
                            }
                            content = url + item.Title + Environment.NewLine + item.Description;
                        }
                        else
                        {
                            // A feed with no items shows this fixed text instead.
                            content = "ERRO DE LEITURA RSS";
                        }

                        // This write happens whenever the feed read finishes. The Invoke below
                        // reads the shared content variable without waiting for this thread, so it
                        // may first show an empty text. In either order, the label ends with the
                        // feed text.
                        lblZona1Noticia.Dispatcher.Invoke((Action)(() => lblZona1Noticia.Text = content));
                    });
                    t.Priority = ThreadPriority.Highest;
                    t.Start();
                }
                else
                {
                    // Non-RSS news shows the stored description directly.
                    content = noticia.descricao;
                }

                // Clears the label, sets alignment, brushes and font, and puts the text in last.
                this.Zona1Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona1Noticia.Text = string.Empty;

                    // Alignment names are parsed ignoring case; an unknown name throws, and the
                    // catch below logs it.
                    lblZona1Noticia.HorizontalAlignment = (HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona1Noticia.VerticalAlignment = (VerticalAlignment)System.Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    // Background gradient for the news panel, built like the header's: stops at 0
                    // and 0.87, with the direction copied from the rectangle's current fill, which
                    // must be a LinearGradientBrush. After the first call that fill is the brush
                    // created here, so the direction carries over unchanged from call to call.
                    Color NoticiaColorTopZona2 = GetColor(noticia.bg_top_color);
                    Color NoticiaColorBottomZona2 = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushFundoNoticiaZona2 = new LinearGradientBrush();
                    NoticiaGradientBrushFundoNoticiaZona2.GradientStops.Add(new GradientStop(NoticiaColorTopZona2, 0));
                    NoticiaGradientBrushFundoNoticiaZona2.GradientStops.Add(new GradientStop(NoticiaColorBottomZona2, 0.87));
                    LinearGradientBrush NoticiaBrushFillFundoCorZona2 = (LinearGradientBrush)recZona1FundoBackgroundNoticia.Fill;
                    NoticiaGradientBrushFundoNoticiaZona2.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                    NoticiaGradientBrushFundoNoticiaZona2.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                    recZona1FundoBackgroundNoticia.Fill = NoticiaGradientBrushFundoNoticiaZona2;

                    // The text gradient runs from 0 to 1 between the two text colours.
                    Color NoticiaColorTopZona3 = GetColor(noticia.texto_top_color);
                    Color NoticiaColorBottomZona3 = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushTextoNoticiaZona3 = new LinearGradientBrush();
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorTopZona3, 0));
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorBottomZona3, 1));

                    // Both branches copy the direction from the background's previous fill, not
                    // from the label. The label's current foreground only decides which cast runs.
                    // A foreground that is neither a solid nor a linear gradient brush throws
                    // InvalidCastException, and the catch logs it.
                    if (lblZona1Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush NoticiaBrushFillTextoCorZona3 = (SolidColorBrush)lblZona1Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                        lblZona1Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }
                    else
                    {
                        LinearGradientBrush NoticiaBrushFillTextoCorZona3 = (LinearGradientBrush)lblZona1Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                        lblZona1Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }

                    // The font family, size, weight and style come from the news record.
                    lblZona1Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona1Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona1Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona1Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;


                    // For plain news this is the description. For RSS news it is whatever the feed
                    // thread has written so far, which may be empty.
                    lblZona1Noticia.Text = content;
                });
            }
            catch (Exception e)
            {
                // An abort is not logged; any other failure is logged, and the label keeps
                // whatever was set before the failure.
                if (e.GetType() != typeof(ThreadAbortException))
                {

                    Global.logEv.Save(e);
                }
            }
        }

        /// <summary>
        /// Zone 2 copy of the news styling routine. It changes lblZona2Noticia and
        /// recZona2FundoBackgroundNoticia and follows the same RSS, gradient and font rules.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona2(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;

                if (noticia.usa_rss)
                {
                    // The feed is read on its own highest-priority thread, and the result reaches
                    // lblZona2Noticia through the dispatcher.
                    Thread t = new Thread(() =>
                    {
                        var item = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (item != null)
                        {
                            string url = string.Empty;
                            if (item.Link != null)
                            {
                                if (item.Link.Host != null)
                                {
                                    url = ConvertValue.ToString(item.Link.Host) + " - ";
                                }
                            }
                            content = url + item.Title + Environment.NewLine + item.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }

                        // May run before or after the Invoke below; in either order, once the feed
                        // has been read, the label ends with its text.
                        lblZona2Noticia.Dispatcher.Invoke((Action)(() => lblZona2Noticia.Text = content));
                    });
                    t.Priority = ThreadPriority.Highest;
                    t.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                // One synchronous Invoke applies every style change and then the text.
                this.Zona2Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona2Noticia.Text = string.Empty;

                    // Zona2
                    lblZona2Noticia.HorizontalAlignment = (HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona2Noticia.VerticalAlignment = (VerticalAlignment)System.Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    // Panel gradient stops at 0 and 0.87. The direction comes from
                    // recZona2FundoBackgroundNoticia's current fill, which must be a
                    // LinearGradientBrush.
                    Color NoticiaColorTopZona2 = GetColor(noticia.bg_top_color);
                    Color NoticiaColorBottomZona2 = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushFundoNoticiaZona2 = new LinearGradientBrush();
                    NoticiaGradientBrushFundoNoticiaZona2.GradientStops.Add(new GradientStop(NoticiaColorTopZona2, 0));
                    NoticiaGradientBrushFundoNoticiaZona2.GradientStops.Add(new GradientStop(NoticiaColorBottomZona2, 0.87));
                    LinearGradientBrush NoticiaBrushFillFundoCorZona2 = (LinearGradientBrush)recZona2FundoBackgroundNoticia.Fill;
                    NoticiaGradientBrushFundoNoticiaZona2.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                    NoticiaGradientBrushFundoNoticiaZona2.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                    recZona2FundoBackgroundNoticia.Fill = NoticiaGradientBrushFundoNoticiaZona2;

                    Color NoticiaColorTopZona3 = GetColor(noticia.texto_top_color);
                    Color NoticiaColorBottomZona3 = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushTextoNoticiaZona3 = new LinearGradientBrush();
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorTopZona3, 0));
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorBottomZona3, 1));

                    // The text brush takes its direction from the background's previous fill in
                    // both branches; only the type of the label's foreground chooses the cast.
                    if (lblZona2Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush NoticiaBrushFillTextoCorZona3 = (SolidColorBrush)lblZona2Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                        lblZona2Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }
                    else
                    {
                        LinearGradientBrush NoticiaBrushFillTextoCorZona3 = (LinearGradientBrush)lblZona2Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                        lblZona2Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }

                    lblZona2Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona2Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona2Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona2Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;


                    // The text is empty or the description at this point, or the feed text if the
                    // feed thread has already finished.
                    lblZona2Noticia.Text = content;
                });
            }
            catch (Exception e)
            {
                // An abort is not logged; any other failure is.
                if (e.GetType() != typeof(ThreadAbortException))
                {

                    Global.logEv.Save(e);
                }
            }
        }

        /// <summary>
        /// Zone 3 copy of the news styling routine. It changes lblZona3Noticia and
        /// recZona3FundoBackgroundNoticia, with the same rules as zone 1.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZona3(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;

                if (noticia.usa_rss)
                {
                    // The feed read runs on its own highest-priority thread and writes
                    // lblZona3Noticia when it is done.
                    Thread t = new Thread(() =>
                    {
                        var item = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (item != null)
                        {
                            string url = string.Empty;
                            if (item.Link != null)
                            {
                                if (item.Link.Host != null)
                                {
                                    url = ConvertValue.ToString(item.Link.Host) + " - ";
                                }
                            }
                            content = url + item.Title + Environment.NewLine + item.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }

                        lblZona3Noticia.Dispatcher.Invoke((Action)(() => lblZona3Noticia.Text = content));
                    });
                    t.Priority = ThreadPriority.Highest;
                    t.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                // Style first, text last, all in one synchronous Invoke.
                this.Zona3Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona3Noticia.Text = string.Empty;

                    // Zona3
                    lblZona3Noticia.HorizontalAlignment = (HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona3Noticia.VerticalAlignment = (VerticalAlignment)System.Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    Color NoticiaColorTopZona2 = GetColor(noticia.bg_top_color);
                    Color NoticiaColorBottomZona2 = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushFundoNoticiaZona2 = new LinearGradientBrush();
                    NoticiaGradientBrushFundoNoticiaZona2.GradientStops.Add(new GradientStop(NoticiaColorTopZona2, 0));
                    NoticiaGradientBrushFundoNoticiaZona2.GradientStops.Add(new GradientStop(NoticiaColorBottomZona2, 0.87));
                    // The panel gradient's direction is copied from the rectangle's current fill;
                    // any fill that is not a LinearGradientBrush makes this cast throw.
                    LinearGradientBrush NoticiaBrushFillFundoCorZona2 = (LinearGradientBrush)recZona3FundoBackgroundNoticia.Fill;
                    NoticiaGradientBrushFundoNoticiaZona2.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                    NoticiaGradientBrushFundoNoticiaZona2.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                    recZona3FundoBackgroundNoticia.Fill = NoticiaGradientBrushFundoNoticiaZona2;

                    //// Zona3
                    Color NoticiaColorTopZona3 = GetColor(noticia.texto_top_color);
                    Color NoticiaColorBottomZona3 = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushTextoNoticiaZona3 = new LinearGradientBrush();
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorTopZona3, 0));
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorBottomZona3, 1));

                    // The text gradient reuses the background's previous direction; the foreground
                    // type only picks the cast.
                    if (lblZona3Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush NoticiaBrushFillTextoCorZona3 = (SolidColorBrush)lblZona3Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                        lblZona3Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }
                    else
                    {
                        LinearGradientBrush NoticiaBrushFillTextoCorZona3 = (LinearGradientBrush)lblZona3Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona2.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona2.EndPoint;
                        lblZona3Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }

                    // Zona3
                    lblZona3Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona3Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona3Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona3Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;


                    // Final text for this pass; RSS text may replace it later from the feed
                    // thread.
                    lblZona3Noticia.Text = content;
                });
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
        /// Zone 4 version of the news styling routine. Nothing else changes zone 4's visibility, so
        /// this label update is all that changes on screen for a zone 4 item.
        /// </summary>
        private void SetarConfiguracaoGradeNoticiaZONA4(cad_noticia noticia)
        {
            try
            {
                string content = string.Empty;

                if (noticia.usa_rss)
                {
                    // The feed is read on its own highest-priority thread, and lblZona4Noticia is
                    // updated once the read is done.
                    Thread t = new Thread(() =>
                    {
                        var item = RssManager.ReadFeed(noticia.url_rss).FirstOrDefault();
                        if (item != null)
                        {
                            string url = string.Empty;
                            if (item.Link != null)
                            {
                                if (item.Link.Host != null)
                                {
                                    url = ConvertValue.ToString(item.Link.Host) + " - ";
                                }
                            }
                            content = url + item.Title + Environment.NewLine + item.Description;
                        }
                        else
                        {
                            content = "ERRO DE LEITURA RSS";
                        }

                        lblZona4Noticia.Dispatcher.Invoke((Action)(() => lblZona4Noticia.Text = content));
                    });
                    t.Priority = ThreadPriority.Highest;
                    t.Start();
                }
                else
                {
                    content = noticia.descricao;
                }

                this.Zona4Noticia.Dispatcher.Invoke(() =>
                {
                    lblZona4Noticia.Text = string.Empty;

                    // Zona4
                    lblZona4Noticia.HorizontalAlignment = (HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), noticia.layout_alinhamento_horizontal, true);
                    lblZona4Noticia.VerticalAlignment = (VerticalAlignment)System.Enum.Parse(typeof(System.Windows.VerticalAlignment), noticia.layout_alinhamento_vertical, true);

                    //// Zona4
                    Color NoticiaColorTopZona4 = GetColor(noticia.bg_top_color);
                    Color NoticiaColorBottomZona4 = GetColor(noticia.bg_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushFundoNoticiaZona4 = new LinearGradientBrush();
                    NoticiaGradientBrushFundoNoticiaZona4.GradientStops.Add(new GradientStop(NoticiaColorTopZona4, 0));
                    NoticiaGradientBrushFundoNoticiaZona4.GradientStops.Add(new GradientStop(NoticiaColorBottomZona4, 0.87));
                    LinearGradientBrush NoticiaBrushFillFundoCorZona4 = (LinearGradientBrush)recZona4FundoBackgroundNoticia.Fill;
                    NoticiaGradientBrushFundoNoticiaZona4.StartPoint = NoticiaBrushFillFundoCorZona4.StartPoint;
                    NoticiaGradientBrushFundoNoticiaZona4.EndPoint = NoticiaBrushFillFundoCorZona4.EndPoint;
                    recZona4FundoBackgroundNoticia.Fill = NoticiaGradientBrushFundoNoticiaZona4;

                    //// Zona4
                    Color NoticiaColorTopZona3 = GetColor(noticia.texto_top_color);
                    Color NoticiaColorBottomZona3 = GetColor(noticia.texto_bottom_color);
                    LinearGradientBrush NoticiaGradientBrushTextoNoticiaZona3 = new LinearGradientBrush();
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorTopZona3, 0));
                    NoticiaGradientBrushTextoNoticiaZona3.GradientStops.Add(new GradientStop(NoticiaColorBottomZona3, 1));

                    if (lblZona4Noticia.Foreground is SolidColorBrush)
                    {
                        SolidColorBrush NoticiaBrushFillTextoCorZona3 = (SolidColorBrush)lblZona4Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona4.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona4.EndPoint;
                        lblZona4Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }
                    else
                    {
                        LinearGradientBrush NoticiaBrushFillTextoCorZona3 = (LinearGradientBrush)lblZona4Noticia.Foreground;
                        NoticiaGradientBrushTextoNoticiaZona3.StartPoint = NoticiaBrushFillFundoCorZona4.StartPoint;
                        NoticiaGradientBrushTextoNoticiaZona3.EndPoint = NoticiaBrushFillFundoCorZona4.EndPoint;
                        lblZona4Noticia.Foreground = NoticiaGradientBrushTextoNoticiaZona3;
                    }

                    // Zona4
                    lblZona4Noticia.FontFamily = new FontFamily(noticia.texto_fonte_familia);
                    lblZona4Noticia.FontSize = noticia.texto_fonte_tamanho;
                    lblZona4Noticia.FontWeight = noticia.texto_fonte_negrito ? FontWeights.Bold : FontWeights.Normal;
                    lblZona4Noticia.FontStyle = noticia.texto_fonte_italico ? FontStyles.Italic : FontStyles.Normal;


                    // Plain news gets its description here; RSS news may still be replaced by the
                    // feed thread.
                    lblZona4Noticia.Text = content;
                });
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
        /// Aborts every thread reference that is set: the item thread, the genre thread and the
        /// four zone threads. Abort raises ThreadAbortException inside each of them, which the
        /// catch blocks in this class leave out of the log.
        /// </summary>
        public void DisposeThreads()
        {
            try
            {
                if (this.thExibeItens != null)
                    this.thExibeItens.Abort();

                if (this.thgenero_midia != null)
                    this.thgenero_midia.Abort();

                if (this.grade_midia_zona1 != null)
                    this.grade_midia_zona1.Abort();

                if (this.grade_midia_zona2 != null)
                    this.grade_midia_zona2.Abort();

                if (this.grade_midia_zona3 != null)
                    this.grade_midia_zona3.Abort();

                if (this.grade_midia_zona4 != null)
                    this.grade_midia_zona4.Abort();
            }
            catch (Exception)
            {

                // Any failure from Abort reaches the caller unchanged; UserControl_KeyDown logs
                // it.
                throw;
            }
        }

        /// <summary>
        /// WPF can raise Loaded again if the control is taken out of the visual tree and put back.
        /// Each time, Load restyles the header and starts four new zone threads, replacing the
        /// references held in the properties.
        /// </summary>
        void ucMODELO10_Loaded(object sender, RoutedEventArgs e)
        {
            Load();
        }

        /// <summary>
        /// Only Escape is handled. The zone threads are aborted before Owner.Close so that they
        /// stop cycling media and invoking on these controls as the window goes away. A failure in
        /// either step is logged here.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.DisposeThreads();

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
    }
}
