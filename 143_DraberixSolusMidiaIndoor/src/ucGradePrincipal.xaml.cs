/*
 * Runs a media and price-list playback loop inside a WPF user control. A worker thread repeatedly
 * reloads display schedules ("grades") from the database, together with their media, news, lookup
 * lists and price-table configuration, and shows each schedule whose start and end window covers
 * the database server's current time. For each schedule it puts one of ten layout controls into
 * ZonaGrade, starts a low-priority thread that cycles full-screen images and videos over that
 * layout, and then blocks, polling until the schedule's display time runs out. Worker threads
 * change the UI only through Dispatcher.Invoke, and the modeloN fields and
 * thImageBackgroundProcess are the shared state that StopThreads and StopBackgroundThread tear
 * down. When a pass loads no schedule, or after a single pass in demo mode, the loop ends and the
 * configured default background image is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Data;
using System.IO;
using System.Collections.Generic;
using Draberix.Database;
using WPFMediaKit.DirectShow.MediaPlayers;
using Draberix.Class;
using System.Text;
using Draberix.Functions;
using System.Reflection;
using System.Linq;

using Draberix.Beldelin.MidiaIndoor;
namespace Draberix.Solus.MidiaIndoor
{
    public partial class ucGradePrincipal : UserControl
    {
        /// <summary>
        /// Owner window, handed to every layout control this class creates; the constructor also
        /// stores it in Global.mainInstance.
        /// </summary>
        private Window Owner = null;
        /// <summary>
        /// Loop condition of ExecutarCiclos. The constructor sets it to true, and after each normal
        /// pass it becomes "at least one schedule was loaded", so a pass that finds no schedule
        /// ends the cycle.
        /// </summary>
        public bool KeepShowing { get; set; }
        /// <summary>
        /// Poll interval in milliseconds used by the ChegaExibicaoTerminoModelo methods. At 5000 a
        /// schedule's end is noticed up to five seconds after its time has run out.
        /// </summary>
        private int timeToProcessNextRequest = 5000;

        /// <summary>
        /// Schedules loaded by CarregarGrades for the current pass, in numero_ordem_exibicao order.
        /// The list is cleared and rebuilt at the start of every pass, so its contents only hold
        /// until the next load.
        /// </summary>
        private List<cad_grade> gradesEmExecucao = new List<cad_grade>();
        /// <summary>
        /// Worker thread that runs ExecutarCiclos; the public StopThreads aborts it and waits until
        /// it has died.
        /// </summary>
        public Thread thGerenciamentoExecucaoGrade = null;

        /// <summary>
        /// Thread that cycles the current schedule's full-screen images and videos. A new one is
        /// created for each schedule, after StopBackgroundThread has stopped the previous one.
        /// </summary>
        public Thread thImageBackgroundProcess = null;
        DateTime dh_inicio_execucao_grade = DateTime.MinValue;
        /// <summary>
        /// Created once in the constructor and shared by every loader in this class and by each
        /// layout control constructed here.
        /// </summary>
        private DatabaseConnection dbConnection = null;
        /// <summary>
        /// When true, ExecutarCiclos leaves after a single pass over the schedules instead of
        /// looping.
        /// </summary>
        public bool Demo { get; set; }
        /// <summary>
        /// Latest instance of each layout control, set by the matching ExibirModeloNOfGrade. The
        /// watcher for that layout polls its EndShow, and StopThreads disposes the threads of every
        /// field that is not null, including instances left from earlier schedules.
        /// </summary>
        public ucMODELO10 modelo10 = null;
        public ucMODELO9 modelo9 = null;
        public ucMODELO8 modelo8 = null;
        public ucMODELO7 modelo7 = null;
        public ucMODELO6 modelo6 = null;
        public ucMODELO5 modelo5 = null;
        public ucMODELO4 modelo4 = null;
        public ucMODELO3 modelo3 = null;
        public ucMODELO2 modelo2 = null;
        public ucMODELO1 modelo1 = null;
        /// <summary>
        /// Lookup lists rebuilt by CarregarListaDepartamentos on every load. Each schedule receives
        /// its own property-by-property copies through Clone, not these lists themselves.
        /// </summary>
        private List<tabela_cad_genero> generos = new List<tabela_cad_genero>();
        private List<tabela_cad_grupo> grupos = new List<tabela_cad_grupo>();
        private List<tabela_cad_subgrupo> subgrupos = new List<tabela_cad_subgrupo>();
        private List<cad_genero_midia> genero_midias = new List<cad_genero_midia>();
        private List<cad_grupo_midia> grupo_midias = new List<cad_grupo_midia>();
        /// <summary>
        /// Replaced as a whole by CarregarNoticias. Each schedule gets a new list that holds the
        /// same news objects.
        /// </summary>
        private List<cad_noticia> noticias = new List<cad_noticia>();
        /// <summary>
        /// The getter hands out the ZonaImagem control itself, so callers can change it directly.
        /// The setter copies only the Source of the Image it is given and needs a value that is not
        /// null.
        /// </summary>
        public Image ImgBackground
        {
            get { return ZonaImagem; }
            set { ZonaImagem.Source = value.Source; }
        }

        /// <summary>
        /// The shared database connection is created here, so the loaders and the layout controls
        /// built later all use the same one.
        /// </summary>
        public ucGradePrincipal(Window owner)
        {
            InitializeComponent();
            this.Owner = owner;
            this.KeepShowing = true;
            Global.mainInstance = this.Owner;
            dbConnection = Global.CriaDatabaseConnection();
        }

        #region Public Methods

        /// <summary>
        /// Starts the cycle in normal, looping mode.
        /// </summary>
        public void InitializeCicles()
        {
            InitializeCicles(false);
        }

        /// <summary>
        /// The demo flag is stored before the thread starts, because ExecutarCiclos reads it at the
        /// end of each pass. The field keeps only the thread from the latest call, and that is the
        /// one StopThreads aborts. The thread is a foreground thread, so it keeps the process alive
        /// until it ends.
        /// </summary>
        public void InitializeCicles(bool demo)
        {
            Demo = demo;
            thGerenciamentoExecucaoGrade = new Thread(() =>
            {
                this.ExecutarCiclos();
            });
            thGerenciamentoExecucaoGrade.Start();
        }


        #endregion

        #region Private Methods

        private bool WaitThreadTime(long ticks)
        {
            try
            {
                DateTime currentDateTime = DateTime.Now;
                DateTime limitDateTime = currentDateTime.AddTicks(ticks);
                return currentDateTime <= limitDateTime;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Exibir as mídias existentes no background da grade
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirMidiaBackgroundOfGrade(cad_grade grade)
        {
            try
            {
                // Only media rows whose cod_zona equals 999999 are cycled here; rows with other
                // zone codes stay with the layout control, which receives the whole schedule.
                // FindAll builds a new list, so the thread below works on a snapshot of the
                // matching rows.
                List<cad_grade_midia> midiasBackground = grade.cad_grade_midia.FindAll(m => m.cod_zona == 999999);

                #region MIDIAS BACKGROUND
                // The thread from the previous schedule is interrupted and aborted, and its video
                // is closed, before the new thread is created. StopBackgroundThread waits at most
                // about two seconds for the old thread to finish.
                this.StopBackgroundThread();
                this.thImageBackgroundProcess = new Thread(() =>
                {
                    try
                    {
                        // Cycles through the media list with no end condition. Only an exception
                        // stops it, such as the interrupt or abort sent by StopBackgroundThread,
                        // and the outer catch swallows that exception silently.
                        while (true)
                        {
                            foreach (cad_grade_midia midia in midiasBackground)
                            {
                                // A media row is handled only when both its interval and its
                                // display time are filled in; otherwise it is skipped at once.
                                if (!string.IsNullOrEmpty(midia.exibir_cada) && !string.IsNullOrEmpty(midia.tempo_exibicao))
                                {
                                    #region TempoExibicaoCada
                                    // Both times are "hours:minutes:seconds" strings, so
                                    // "00:00:10" becomes a TimeSpan of 10 seconds. A value with
                                    // fewer than three parts throws IndexOutOfRangeException,
                                    // which ends the whole thread through the outer catch.
                                    string[] exibirCada = midia.exibir_cada.Split(':');
                                    TimeSpan tp_exibir_cada = new TimeSpan(ConvertValue.ToInt(exibirCada[0]), ConvertValue.ToInt(exibirCada[1]), ConvertValue.ToInt(exibirCada[2]));
                                    #endregion

                                    #region TempoExibicao
                                    string[] tempoExibicao = midia.tempo_exibicao.Split(':');
                                    TimeSpan tp_tempo_exib = new TimeSpan(ConvertValue.ToInt(tempoExibicao[0]), ConvertValue.ToInt(tempoExibicao[1]), ConvertValue.ToInt(tempoExibicao[2]));
                                    #endregion

                                    // GetMidiaType classifies the file by its name. Only video and
                                    // image types have a case in the switch below; any other type
                                    // costs only the interval wait and shows nothing.
                                    MidiaType tipoMidia = Global.GetMidiaType(midia.nome_midia);
                                    // An image needs a positive display time. A video is accepted
                                    // even with zero, because its time is replaced below by the
                                    // file's duration.
                                    if (tp_tempo_exib.TotalSeconds > 0 || tipoMidia == MidiaType.Video)
                                    {
                                        //Aguardando o tempo de exibir cada

                                        #region Exibir Mídia
                                        string caminhoMidia = Global.ApplicationDirectory + "\\tpd_files\\" + midia.nome_midia;
                                        // Files are looked up under tpd_files in the application
                                        // directory. A missing file is skipped without any wait,
                                        // so the loop moves straight to the next item.
                                        if (File.Exists(caminhoMidia))
                                        {
                                            // The thread reads its own state here. During normal
                                            // running that state is Running, so the waits and the
                                            // display below go ahead.
                                            if (thImageBackgroundProcess != null &&
                                                 thImageBackgroundProcess.ThreadState == ThreadState.Running)
                                            {
                                                // A thread joining itself with a timeout can never
                                                // see itself finish, so this call simply blocks for
                                                // exibir_cada, and Interrupt can break the pause.
                                                // For example, "00:05:00" keeps the layout visible
                                                // for five minutes before this item covers it.
                                                this.thImageBackgroundProcess.Join(tp_exibir_cada);

                                                #region ExibirMidia
                                                switch (tipoMidia)
                                                {
                                                    case MidiaType.Video:
                                                        #region ExibirVIDEO
                                                        try
                                                        {
                                                            // All ZonaVideo work runs on the UI thread through a
                                                            // synchronous Invoke. The video is muted and
                                                            // stretched to fill, and tp_tempo_exib is
                                                            // overwritten with the clip's length before Invoke
                                                            // returns, so the wait below lasts as long as the
                                                            // clip.
                                                            ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                this.ZonaVideo.BeginInit();
                                                                this.ZonaVideo.Volume = 0;
                                                                this.ZonaVideo.Source = new Uri(caminhoMidia);
                                                                this.ZonaVideo.Stretch = System.Windows.Media.Stretch.Fill;
                                                                this.ZonaVideo.EndInit();
                                                                this.ZonaVideo.Play();
                                                                tp_tempo_exib = Global.GetVideoDuration(caminhoMidia);
                                                            }));

                                                            #region Aguardar Término da Exibição
                                                            // Hides the layout grid and the image so that only
                                                            // the video is visible.
                                                            ZonaGrade.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                this.ZonaGrade.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaImagem.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaVideo.Visibility = System.Windows.Visibility.Visible;
                                                            }));

                                                            // Blocks for the clip's length using the same
                                                            // self-join pause, which StopBackgroundThread can
                                                            // cut short.
                                                            if (thImageBackgroundProcess != null && thImageBackgroundProcess.ThreadState == ThreadState.Running)
                                                                this.thImageBackgroundProcess.Join(tp_tempo_exib);

                                                            // Brings the layout back, then stops the video and
                                                            // clears its Source so it no longer holds the file.
                                                            ZonaGrade.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                this.ZonaGrade.Visibility = System.Windows.Visibility.Visible;
                                                                this.ZonaImagem.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaVideo.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaVideo.Stop();
                                                                this.ZonaVideo.Source = null;
                                                            }));
                                                            #endregion
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // Any failure in the video path restores the layout,
                                                            // so the screen is not left with the grid hidden,
                                                            // and the loop continues with the next item.
                                                            ZonaGrade.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                this.ZonaGrade.Visibility = System.Windows.Visibility.Visible;
                                                                this.ZonaImagem.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaVideo.Visibility = System.Windows.Visibility.Hidden;
                                                            }));
                                                        }

                                                        #endregion
                                                        break;
                                                    case MidiaType.Imagem:
                                                        #region ExibirIMAGEM
                                                        try
                                                        {
                                                            // The FileStream stays open as the bitmap's
                                                            // StreamSource; ExibirImagemPadrao later disposes
                                                            // the stream of whatever BitmapImage ZonaImagem
                                                            // holds. Enum.Parse needs tipo_preenchimento_midia
                                                            // to be an exact Stretch name such as "Fill" or
                                                            // "Uniform"; any other text throws, and the catch
                                                            // below handles it.
                                                            ZonaImagem.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                BitmapImage bi = new BitmapImage();
                                                                bi.BeginInit();
                                                                bi.StreamSource = new FileStream(caminhoMidia, FileMode.Open, FileAccess.Read);
                                                                bi.EndInit();
                                                                ZonaImagem.Stretch = (Stretch)Enum.Parse(typeof(Stretch), midia.tipo_preenchimento_midia);
                                                                ZonaImagem.Source = bi;
                                                            }));

                                                            #region Aguardar Término da Exibição
                                                            // Shows the image over a hidden layout, waits
                                                            // tp_tempo_exib through the interruptible self-join,
                                                            // then shows the layout again.
                                                            ZonaGrade.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                this.ZonaGrade.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaVideo.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaImagem.Visibility = System.Windows.Visibility.Visible;
                                                            }));

                                                            if (thImageBackgroundProcess != null && thImageBackgroundProcess.ThreadState == ThreadState.Running)
                                                                this.thImageBackgroundProcess.Join(tp_tempo_exib);

                                                            ZonaGrade.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                this.ZonaGrade.Visibility = System.Windows.Visibility.Visible;
                                                                this.ZonaVideo.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaImagem.Visibility = System.Windows.Visibility.Hidden;
                                                            }));
                                                            #endregion
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // If the image fails to load or parse, the layout is
                                                            // shown again and the loop goes on to the next item.
                                                            ZonaGrade.Dispatcher.Invoke(new Action(() =>
                                                            {
                                                                this.ZonaGrade.Visibility = System.Windows.Visibility.Visible;
                                                                this.ZonaVideo.Visibility = System.Windows.Visibility.Hidden;
                                                                this.ZonaImagem.Visibility = System.Windows.Visibility.Hidden;
                                                            }));
                                                        }

                                                        #endregion
                                                        break;
                                                }
                                                #endregion
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
                // Lowest priority means the media thread gets processor time only after the UI and
                // the other threads.
                this.thImageBackgroundProcess.Priority = ThreadPriority.Lowest;
                this.thImageBackgroundProcess.Start();

                #endregion
            }
            catch (Exception ex)
            {
                // Only errors raised while building or starting the thread reach this log. Errors
                // inside the thread are swallowed by its own catch.
                Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Blocks the cycle thread until modelo1.EndShow is true. Every five seconds, when the
        /// schedule has a display limit, it compares the elapsed time with tp_bg. Once the limit is
        /// reached it sets EndShow and disposes the layout's threads, and the continue re-tests the
        /// loop condition, which now exits. With tp_bg 00:02:00 and a start at 10:00:00, the first
        /// poll at or after 10:02:00 ends it. Without a limit, only EndShow turning true by other
        /// means ends the wait. Exceptions go back to VerificarTempoExibOfGrade.
        /// </summary>
        private void ChegaExibicaoTerminoModelo1(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo1.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo1.EndShow = true;
                                this.modelo1.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo2: it ends when
        /// EndShow is true or when the schedule's limit has elapsed.
        /// </summary>
        private void ChegaExibicaoTerminoModelo2(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo2.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo2.EndShow = true;
                                this.modelo2.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo3, with checks five
        /// seconds apart.
        /// </summary>
        private void ChegaExibicaoTerminoModelo3(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo3.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo3.EndShow = true;
                                this.modelo3.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo4; reaching the limit
        /// sets EndShow and disposes modelo4's threads.
        /// </summary>
        private void ChegaExibicaoTerminoModelo4(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo4.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo4.EndShow = true;
                                this.modelo4.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo5.
        /// </summary>
        private void ChegaExibicaoTerminoModelo5(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo5.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo5.EndShow = true;
                                this.modelo5.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo6.
        /// </summary>
        private void ChegaExibicaoTerminoModelo6(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo6.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo6.EndShow = true;
                                this.modelo6.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo7.
        /// </summary>
        private void ChegaExibicaoTerminoModelo7(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo7.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo7.EndShow = true;
                                this.modelo7.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo8.
        /// </summary>
        private void ChegaExibicaoTerminoModelo8(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo8.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo8.EndShow = true;
                                this.modelo8.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo9.
        /// </summary>
        private void ChegaExibicaoTerminoModelo9(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo9.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo9.EndShow = true;
                                this.modelo9.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same polling wait as ChegaExibicaoTerminoModelo1, applied to modelo10.
        /// </summary>
        private void ChegaExibicaoTerminoModelo10(cad_grade grade, DateTime inicioExibicao, TimeSpan tp_bg)
        {
            try
            {
                while (!modelo10.EndShow)
                {
                    if (grade.possui_tempo_exibicao)
                    {
                        if (!string.IsNullOrEmpty(grade.tempo_exibicao))
                        {
                            if (DateTime.Now.Subtract(inicioExibicao).TotalSeconds >= tp_bg.TotalSeconds)
                            {
                                modelo10.EndShow = true;
                                this.modelo10.DisposeThreads();
                                continue;
                            }
                        }
                    }
                    Thread.Sleep(timeToProcessNextRequest);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pauses half a second, turns the schedule's tempo_exibicao into tp_bg, and hands off to
        /// the watcher for the layout numbered id_cad_grade_modelo, which blocks until the schedule
        /// ends. The start time is taken after the pause, so the limit is counted from about half a
        /// second after the layout and media thread were started. For example, "00:30:00" gives
        /// 1800 seconds, and an empty value has already been replaced by "03:00:00" in
        /// CarregarGrades.
        /// </summary>
        private void VerificarTempoExibOfGrade(cad_grade grade)
        {
            try
            {
                Thread.Sleep(500);
                //Verificando o tempo de exibição da grade
                DateTime inicioExibicao = DateTime.Now;
                // The text must have three ':'-separated parts. Fewer parts throw, and the
                // exception reaches the catch in ExecutarCiclos, which sits outside its loop, so
                // the whole cycle ends.
                string[] tempoExibicao = grade.tempo_exibicao.Split(':');
                TimeSpan tp_bg = new TimeSpan(ConvertValue.ToInt(tempoExibicao[0]), ConvertValue.ToInt(tempoExibicao[1]), ConvertValue.ToInt(tempoExibicao[2]));
                // The layout is chosen by numeric id here but by cad_grade_modelo.nome in
                // ExecutarCiclos, so the id and the name must match for the watched control to be
                // the one on screen. An id outside 1 to 10 returns at once, and the next schedule
                // follows without any wait.
                if (grade.id_cad_grade_modelo == 1)
                {
                    this.ChegaExibicaoTerminoModelo1(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 2)
                {
                    this.ChegaExibicaoTerminoModelo2(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 3)
                {
                    this.ChegaExibicaoTerminoModelo3(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 4)
                {
                    this.ChegaExibicaoTerminoModelo4(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 5)
                {
                    this.ChegaExibicaoTerminoModelo5(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 6)
                {
                    this.ChegaExibicaoTerminoModelo6(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 7)
                {
                    this.ChegaExibicaoTerminoModelo7(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 8)
                {
                    this.ChegaExibicaoTerminoModelo8(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 9)
                {
                    this.ChegaExibicaoTerminoModelo9(grade, inicioExibicao, tp_bg);
                }
                else if (grade.id_cad_grade_modelo == 10)
                {
                    this.ChegaExibicaoTerminoModelo10(grade, inicioExibicao, tp_bg);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Exibir modelo 10 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo10OfGrade(cad_grade grade)
        {
            // The layout is built and inserted on the UI thread through a synchronous Invoke,
            // because WPF controls belong to the dispatcher thread. The grid is cleared first so
            // only this layout is shown. The field is set before Invoke returns, so the watcher
            // started afterwards sees the new instance.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo10 = new ucMODELO10(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo10);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 9 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo9OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade for modelo9: the control is built on the UI
            // thread, replaces the grid's content, and the image zone is hidden.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo9 = new ucMODELO9(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo9);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 8 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo8OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo8.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo8 = new ucMODELO8(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo8);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 7 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo7OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo7.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo7 = new ucMODELO7(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo7);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 6 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo6OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo6.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.modelo6 = new ucMODELO6(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo6);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 5 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo5OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo5.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo5 = new ucMODELO5(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo5);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 4 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo4OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo4.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo4 = new ucMODELO4(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo4);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 3 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo3OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo3.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo3 = new ucMODELO3(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo3);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 2 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo2OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo2.
            this.Dispatcher.Invoke(new Action(() => 
            {
                this.modelo2 = new ucMODELO2(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo2);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Exibir modelo 1 da grade selecionada
        /// </summary>
        /// <param name="grade"></param>
        private void ExibirModelo1OfGrade(cad_grade grade)
        {
            // Same steps as ExibirModelo10OfGrade, for modelo1.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.modelo1 = new ucMODELO1(this.Owner, grade, this.dbConnection);
                ZonaGrade.Children.Clear();
                ZonaGrade.Children.Add(this.modelo1);
                ZonaGrade.Visibility = Visibility.Visible;
                ZonaImagem.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Novo metodo de execução de grades
        /// </summary>
        private void ExecutarCiclos()
        {
            try
            {
                // Every pass reloads all schedules and their data from the database, so edits made
                // there take effect on the next pass and not in the middle of one.
                while (KeepShowing)
                {
                    CarregarGrades();
                    // Comparisons use the database server's clock, not the local one. It is read
                    // again before each check because an earlier schedule may have blocked for
                    // hours.
                    DateTime dh_atual = dbConnection.DateTimeServer();
                    foreach (cad_grade grade in gradesEmExecucao)
                    {
                        // A schedule whose start is at or after the server time is skipped for
                        // this pass. With a start of 14:00:00 and a server time of 14:00:00 it is
                        // still skipped and can only play in a later pass. CarregarGrades filters
                        // on the end date only, so start dates are checked only here.
                        if (grade.possui_data_inicio)
                        {
                            dh_atual = dbConnection.DateTimeServer();
                            if (grade.dh_inicio >= dh_atual)
                            {
                                continue;
                            }
                        }

                        // The SQL already drops schedules that have ended, but a schedule can
                        // expire while earlier ones in the same pass are playing, so the end is
                        // checked again here.
                        if (grade.possui_data_termino)
                        {
                            dh_atual = dbConnection.DateTimeServer();
                            if (dh_atual >= grade.dh_termino)
                            {
                                continue;
                            }
                        }

                        // Every case runs the same three steps in this order: put the layout on
                        // screen, start the media thread over it, then block in
                        // VerificarTempoExibOfGrade until the schedule's time is up. A name that
                        // matches no case, including the null name of a model that was not found,
                        // falls to default and the schedule is skipped with no wait.
                        cad_grade_modelo modelo = grade.cad_grade_modelo;
                        switch (modelo.nome)
                        {
                            case "MODELO1":
                                this.ExibirModelo1OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO2":
                                this.ExibirModelo2OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO3":
                                this.ExibirModelo3OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO4":
                                this.ExibirModelo4OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO5":
                                this.ExibirModelo5OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO6":
                                this.ExibirModelo6OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO7":
                                this.ExibirModelo7OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO8":
                                this.ExibirModelo8OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO9":
                                this.ExibirModelo9OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            case "MODELO10":
                                this.ExibirModelo10OfGrade(grade);
                                this.ExibirMidiaBackgroundOfGrade(grade);
                                this.VerificarTempoExibOfGrade(grade);
                                break;
                            default:
                                break;
                        }
                    }
                    
                    // Disposes the threads of every layout and stops the media thread, but leaves
                    // the cycle thread running so the next pass can start.
                    this.StopThreads(false);
                    // Demo mode leaves after one pass. Otherwise KeepShowing is recomputed, and a
                    // pass that loaded no schedule ends the loop.
                    if (Demo)
                        break;
                    
                    //Atualizando restante do ciclo
                    this.KeepShowing = gradesEmExecucao.Count > 0;
                }
                // Once the loop ends, ExibirImagemPadrao runs on the UI thread to replace the
                // layouts with the default background.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.ExibirImagemPadrao();
                }));
            }
            catch (Exception geral)
            {
                // A ThreadAbortException comes from StopThreads aborting this thread and is not
                // logged; the runtime re-raises it at the end of the catch anyway. Any other error
                // is logged and ends the cycle without showing the default image.
                if(geral.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(geral);
            }
        }

        /// <summary>
        /// Encerrar processamento atual e não restarta as grades
        /// </summary>
        public void StopThreads()
        {
            // Public entry point: it also ends the cycle thread, so no further schedule plays
            // until InitializeCicles is called again.
            this.StopThreads(true);
        }

        /// <summary>
        /// Encerrar processamento atual
        /// </summary>
        /// <param name="stopCycle">True para encerrar ciclo de execução das grades, false para continuar com os ciclos</param>
        private void StopThreads(bool stopCycle)
        {
            // The media thread is stopped first. Then each layout control still held in a field is
            // disposed, whether or not it is currently on screen.
            this.StopBackgroundThread();
            if (this.modelo1 != null)
            {
                this.modelo1.DisposeThreads();
            }
            if (this.modelo2 != null)
            {
                this.modelo2.DisposeThreads();
            }
            if (this.modelo3 != null)
            {
                this.modelo3.DisposeThreads();
            }
            if (this.modelo4 != null)
            {
                this.modelo4.DisposeThreads();
            }
            if (this.modelo5 != null)
            {
                this.modelo5.DisposeThreads();
            }
            if (this.modelo6 != null)
            {
                this.modelo6.DisposeThreads();
            }
            if (this.modelo7 != null)
            {
                this.modelo7.DisposeThreads();
            }
            if (this.modelo8 != null)
            {
                this.modelo8.DisposeThreads();
            }
            if (this.modelo9 != null)
            {
                this.modelo9.DisposeThreads();
            }
            if (this.modelo10 != null)
            {
                this.modelo10.DisposeThreads();
            }

            // Only the public overload aborts the cycle thread. The wait that follows has no time
            // limit and checks every 200 ms, so the method returns only after that thread has
            // died.
            if (stopCycle)
            {
                if (this.thGerenciamentoExecucaoGrade != null)
                {
                    this.thGerenciamentoExecucaoGrade.Abort();
                    while (this.thGerenciamentoExecucaoGrade.IsAlive)
                    {
                        Thread.Sleep(200);
                    }
                }
            }
        }

        /// <summary>
        /// Interromper threads de exibição e processamento de mídia 
        /// </summary>
        private void StopBackgroundThread()
        {
            try
            {
                if (thImageBackgroundProcess != null)
                {
                    // ZonaVideo is closed on the UI thread, releasing the playing file before the
                    // thread that drove it is stopped.
                    ZonaGrade.Dispatcher.Invoke(new Action(() =>
                    {
                        this.ZonaVideo.Close();
                    }));
                    // Interrupt breaks the self-join pauses with a ThreadInterruptedException, and
                    // Abort also reaches a thread that is not waiting. Either exception ends the
                    // thread through its own catch.
                    thImageBackgroundProcess.Interrupt();
                    thImageBackgroundProcess.Abort();
                    // Waits at most 10 × 200 ms = 2 seconds for the thread to die; if it is still
                    // alive after that, the method returns anyway. Any exception here, including
                    // one from the Invoke, is swallowed.
                    int tentativasRemoverThread = 10;
                    while (thImageBackgroundProcess.IsAlive && tentativasRemoverThread > 0)
                    {
                        tentativasRemoverThread--;
                        Thread.Sleep(200);
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Enviar para exibição a imagem de plano de fundo
        /// </summary>
        public void ExibirImagemPadrao()
        {
            try
            {
                // All playback stops before the switch, including the cycle thread, so no schedule
                // is shown again until InitializeCicles is called.
                this.StopThreads();
                // Clears the layout grid on the UI thread and shows the image zone in its place.
                ZonaGrade.Dispatcher.Invoke(new Action(() =>
                {
                    ZonaGrade.Children.Clear();
                    ZonaGrade.Visibility = Visibility.Hidden;
                    ZonaImagem.Visibility = Visibility.Visible;
                }));
                // The image name and its fill mode come from cfg_modulo. If the query returns no
                // rows, nothing more changes and ZonaImagem keeps its current picture, now
                // visible.
                DataSet configuracao = this.dbConnection.AsDataset("select * from cfg_modulo");
                if (configuracao.Tables.Count > 0 &&
                    configuracao.Tables[0].Rows.Count > 0)
                {
                    // The path is the folder of the application's main assembly plus tpd_files and
                    // the configured name. If that file does not exist, the current picture stays
                    // in place.
                    string caminhoImagemPadrao = Path.GetDirectoryName(Application.ResourceAssembly.Location) + @"\tpd_files\" + ConvertValue.ToString("caminho_imagem_background", configuracao);
                    Image bkg = new Image();
                    if (File.Exists(caminhoImagemPadrao))
                    {
                        BitmapImage bi = new BitmapImage();
                        bi.BeginInit();
                        // The FileStream stays open as the bitmap's source. A later call to this
                        // method disposes it when the picture is replaced.
                        bi.StreamSource = new System.IO.FileStream(caminhoImagemPadrao, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        bi.EndInit();
                        bkg.Source = bi;
                        string tipoPreenchimentoImagemStr = ConvertValue.ToString("imagem_background_tipo_preenchimento", configuracao);
                        // An empty fill mode means Stretch.None. Any other value must be an exact
                        // Stretch name, or Enum.Parse throws and the error is logged with no
                        // change to the image.
                        Stretch tipoPreenchimentoImagem = string.IsNullOrEmpty(tipoPreenchimentoImagemStr) ? 
                            Stretch.None : 
                            (Stretch)Enum.Parse(typeof(Stretch), tipoPreenchimentoImagemStr);
                        this.gridPrincipal.Dispatcher.Invoke(new Action(() =>
                        {
                            this.ZonaImagem.Stretch = tipoPreenchimentoImagem;
                            this.ZonaImagem.HorizontalAlignment = HorizontalAlignment.Center;
                            this.ZonaImagem.VerticalAlignment = VerticalAlignment.Top;
                            // The previous picture's FileStream is closed before the new source is
                            // set, which releases its file. The cast needs the current source to
                            // be a BitmapImage, which is what both this method and the media
                            // thread create.
                            if (this.ZonaImagem.Source != null)
                                ((BitmapImage)this.ZonaImagem.Source).StreamSource.Dispose();
                            this.ZonaImagem.Source = bkg.Source;
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                // An abort from StopThreads is expected here and is not logged; any other error
                // is.
                if (ex.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Consultar banco de dados para recuperar as notícias
        /// </summary>
        private void CarregarNoticias()
        {
            try
            {
                // Only rows with inativo = 'N' are read, and each row is turned field by field
                // into a cad_noticia.
                DataSet t1 = dbConnection.AsDataset("select * from cad_noticia where inativo = 'N'");
                List<cad_noticia> lstNoticiasAux = new List<cad_noticia>();
                if (t1.Tables.Count > 0 && t1.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < t1.Tables[0].Rows.Count; i++)
                    {
                        cad_noticia noticia = new cad_noticia();
                        noticia.bg_bottom_color = ConvertValue.ToString("bg_bottom_color", i, t1);
                        noticia.bg_top_color = ConvertValue.ToString("bg_top_color", i, t1);
                        noticia.descricao = ConvertValue.ToString("descricao", i, t1);
                        noticia.dh_alteracao = ConvertValue.ToDateTime("dh_alteracao", i, t1);
                        noticia.dh_cadastro = ConvertValue.ToDateTime("dh_cadastro", i, t1);
                        noticia.id_cad_noticia = ConvertValue.ToInt("id_cad_noticia", i, t1);
                        noticia.inativo = ConvertValue.ToBool("inativo", i, t1);
                        noticia.layout_alinhamento_horizontal = ConvertValue.ToString("layout_alinhamento_horizontal", i, t1);
                        noticia.layout_alinhamento_vertical = ConvertValue.ToString("layout_alinhamento_vertical", i, t1);
                        noticia.texto_bottom_color = ConvertValue.ToString("texto_bottom_color", i, t1);
                        noticia.texto_fonte_familia = ConvertValue.ToString("texto_fonte_familia", i, t1);
                        noticia.texto_fonte_italico = ConvertValue.ToBool("texto_fonte_italico", i, t1);
                        noticia.texto_fonte_negrito = ConvertValue.ToBool("texto_fonte_negrito", i, t1);
                        noticia.texto_fonte_sublinhado = ConvertValue.ToBool("texto_fonte_sublinhado", i, t1);
                        noticia.texto_fonte_tamanho = ConvertValue.ToInt("texto_fonte_tamanho", i, t1);
                        noticia.texto_top_color = ConvertValue.ToString("texto_top_color", i, t1);
                        noticia.url_rss = ConvertValue.ToString("url_rss", i, t1);
                        noticia.usa_rss = ConvertValue.ToBool("usa_rss", i, t1);
                        lstNoticiasAux.Add(noticia);
                    }
                }
                // The field is replaced only after the whole list is built. A failed query
                // therefore leaves the previous news in place, while an empty result gives an
                // empty list.
                noticias = lstNoticiasAux;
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
        /// Clona a lista de objetos
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        private List<T> Clone<T>(List<T> source) where T : new()
        {
            // Makes a new T for each source item and copies every public property value through
            // reflection. Values that are references, such as lists, stay shared with the source
            // item, and fields are not copied. If a property cannot be read or written, the
            // exception is swallowed and the items copied so far are returned; a null source gives
            // an empty list the same way.
            List<T> lstRetorno = new List<T>();
            try
            {
                foreach (var item in source)
                {
                    T objTemp = new T();
                    Type type = objTemp.GetType();
                    PropertyInfo[] propertyInfos = type.GetProperties();
                    for (int i = 0; i < propertyInfos.Length; i++)
                    {
                        object obj = propertyInfos[i].GetValue(item, null);
                        propertyInfos[i].SetValue(objTemp, obj, null);
                    }
                    lstRetorno.Add(objTemp);
                }
            }
            catch (Exception)
            {
            }
            return lstRetorno;
        }
        
        /// <summary>
        /// Consultar banco de dados para recuperar as grades
        /// </summary>
        private void CarregarGrades()
        {
            try
            {
                // The list is cleared first. If an error stops the method later, the list keeps
                // only the schedules added before it, and ExecutarCiclos plays those.
                gradesEmExecucao.Clear();
                // News is loaded before the schedules, so every schedule built below gets the
                // current news list.
                this.CarregarNoticias();
                DateTime dh_atual = dbConnection.DateTimeServer();
                // Selects active schedules whose price table is also active and that either lack
                // an end date flagged 'S' or end after the server's current time, ordered by
                // numero_ordem_exibicao. The time is written with the invariant culture as
                // "yyyy-MM-dd HH:mm:ss" between # signs, as a date literal. Start dates are not
                // filtered here.
                string strSqlGradeFiltrada = "select grade.* from cad_grade grade " +
                    "inner join cad_tabela_preco preco on preco.id_cad_tabela_preco = grade.id_cad_tabela_preco " +
                    "where grade.inativo = 'N' and preco.inativo = 'N' and ((dh_termino > #" + dh_atual.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) +
                    "# and possui_data_termino = 'S') or possui_data_termino <> 'S') order by numero_ordem_exibicao";
                DataSet t1 = dbConnection.AsDataset(strSqlGradeFiltrada);
                // The lookup lists are refreshed before the loop, so every schedule clones the
                // same current data.
                CarregarListaDepartamentos();
                if (t1.Tables.Count > 0 && t1.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < t1.Tables[0].Rows.Count; i++)
                    {
                        cad_grade grade = new cad_grade();
                        grade.generos = new List<tabela_cad_genero>();
                        grade.grupos = new List<tabela_cad_grupo>();
                        grade.subgrupos = new List<tabela_cad_subgrupo>();
                        grade.genero_midias = new List<cad_genero_midia>();
                        grade.grupo_midias = new List<cad_grupo_midia>();
                        // Each schedule gets its own copies of the lookup objects, replacing the
                        // empty lists assigned just above. A change to one schedule's copies does
                        // not reach another schedule's copies or the shared lists.
                        grade.generos = this.Clone<tabela_cad_genero>(this.generos);
                        grade.grupos = this.Clone<tabela_cad_grupo>(this.grupos);
                        grade.subgrupos = this.Clone<tabela_cad_subgrupo>(this.subgrupos);
                        grade.genero_midias = this.Clone<cad_genero_midia>(this.genero_midias);
                        grade.grupo_midias = this.Clone<cad_grupo_midia>(this.grupo_midias);
                        // A new list per schedule, but the news objects inside it are the same
                        // instances shared by all schedules.
                        grade.cad_noticia = this.noticias.ToList();
                        grade.id_cad_grade = ConvertValue.ToInt("id_cad_grade", i, t1);
                        grade.tempo_exibicao = ConvertValue.ToString("tempo_exibicao", i, t1);
                        // An empty display time becomes "03:00:00", three hours, which
                        // VerificarTempoExibOfGrade later parses.
                        grade.tempo_exibicao = grade.tempo_exibicao == "" ? "03:00:00" : grade.tempo_exibicao;
                        grade.nome = ConvertValue.ToString("nome", i, t1);
                        grade.possui_tempo_exibicao = ConvertValue.ToBool("possui_tempo_exibicao", i, t1);
                        grade.dh_termino = ConvertValue.ToDateTime("dh_termino", i, t1);
                        grade.possui_data_termino = ConvertValue.ToBool("possui_data_termino", i, t1);
                        grade.dh_inicio = ConvertValue.ToDateTime("dh_inicio", i, t1);
                        grade.possui_data_inicio = ConvertValue.ToBool("possui_data_inicio", i, t1);
                        grade.id_cad_tabela_preco = ConvertValue.ToInt("id_cad_tabela_preco", i, t1);
                        grade.exibir_midia_tabela_cada = ConvertValue.ToString("exibir_midia_tabela_cada", i, t1);
                        grade.tempo_exibicao_midia_tabela = ConvertValue.ToString("tempo_exibicao_midia_tabela", i, t1);
                        grade.ativo_exibir_midia_tabela_cada = ConvertValue.ToBool("ativo_exibir_midia_tabela_cada", i, t1);
                        grade.ativo_tempo_exibicao_midia_tabela = ConvertValue.ToBool("ativo_tempo_exibicao_midia_tabela", i, t1);
                        grade.zona1_prioridade_exibicao_midia = ConvertValue.ToBool("zona1_prioridade_exibicao_midia", i, t1);
                        grade.zona2_prioridade_exibicao_midia = ConvertValue.ToBool("zona2_prioridade_exibicao_midia", i, t1);
                        grade.zona3_prioridade_exibicao_midia = ConvertValue.ToBool("zona3_prioridade_exibicao_midia", i, t1);
                        grade.zona4_prioridade_exibicao_midia = ConvertValue.ToBool("zona4_prioridade_exibicao_midia", i, t1);
                        grade.cabecalho_layout_usar_efeito_vidro = ConvertValue.ToBool("cabecalho_layout_usar_efeito_vidro", i, t1);
                        grade.cabecalho_texto_top_color = ConvertValue.ToString("cabecalho_texto_top_color", i, t1);
                        grade.cabecalho_texto_bottom_color = ConvertValue.ToString("cabecalho_texto_bottom_color", i, t1);
                        grade.cabecalho_bg_top_color = ConvertValue.ToString("cabecalho_bg_top_color", i, t1);
                        grade.cabecalho_bg_bottom_color = ConvertValue.ToString("cabecalho_bg_bottom_color", i, t1);
                        grade.cabecalho_texto_fonte_familia = ConvertValue.ToString("cabecalho_texto_fonte_familia", i, t1);
                        grade.cabecalho_texto_fonte_tamanho = ConvertValue.ToInt("cabecalho_texto_fonte_tamanho", i, t1);
                        grade.cabecalho_texto_fonte_negrito = ConvertValue.ToBool("cabecalho_texto_fonte_negrito", i, t1);
                        grade.cabecalho_texto_fonte_italico = ConvertValue.ToBool("cabecalho_texto_fonte_italico", i, t1);
                        grade.cabecalho_texto_fonte_sublinhado = ConvertValue.ToBool("cabecalho_texto_fonte_sublinhado", i, t1);
                        grade.cabecalho_layout_alinhamento_horizontal = ConvertValue.ToString("cabecalho_layout_alinhamento_horizontal", i, t1);
                        grade.cabecalho_layout_alinhamento_vertical = ConvertValue.ToString("cabecalho_layout_alinhamento_vertical", i, t1);
                        grade.id_cad_grade_modelo = ConvertValue.ToInt("id_cad_grade_modelo", i, t1);
                        // Only schedules with a positive model id are loaded further and added.
                        // Any other schedule is dropped from this pass.
                        if (grade.id_cad_grade_modelo > 0)
                        {
                            //Recuperar o modelo da grade
                            grade.cad_grade_modelo = new cad_grade_modelo();
                            // If no model row matches, cad_grade_modelo stays the empty instance
                            // created just above. Its null nome sends ExecutarCiclos to its
                            // default case, so the schedule is skipped.
                            DataSet t2 = dbConnection.AsDataset("select * from cad_grade_modelo where id_cad_grade_modelo = " + grade.id_cad_grade_modelo);
                            if (t2.Tables.Count > 0 && t2.Tables[0].Rows.Count > 0)
                            {
                                cad_grade_modelo modelo = new cad_grade_modelo();
                                modelo.id_cad_grade_modelo = grade.id_cad_grade_modelo;
                                modelo.nome = ConvertValue.ToString("nome", t2);
                                modelo.zona1 = ConvertValue.ToString("zona1", t2);
                                modelo.zona2 = ConvertValue.ToString("zona2", t2);
                                modelo.zona3 = ConvertValue.ToString("zona3", t2);
                                modelo.zona4 = ConvertValue.ToString("zona4", t2);
                                grade.cad_grade_modelo = modelo;
                            }

                            //Recuperando midias da grade
                            DataSet t3 = dbConnection.AsDataset("select * from cad_grade_midia where id_cad_grade = " + grade.id_cad_grade);
                            // All media rows of the schedule, including those with cod_zona 999999
                            // that the background media thread cycles.
                            grade.cad_grade_midia = new List<cad_grade_midia>();
                            if (t3.Tables.Count > 0 && t3.Tables[0].Rows.Count > 0)
                            {
                                for (int k = 0; k < t3.Tables[0].Rows.Count; k++)
                                {
                                    cad_grade_midia midia = new cad_grade_midia();
                                    midia.id_cad_grade = grade.id_cad_grade;
                                    midia.cod_zona = ConvertValue.ToInt("cod_zona", k, t3);
                                    midia.exibir_cada = ConvertValue.ToString("exibir_cada", k, t3);
                                    midia.nome_midia = ConvertValue.ToString("nome_midia", k, t3);
                                    midia.tempo_exibicao = ConvertValue.ToString("tempo_exibicao", k, t3);
                                    midia.tipo_preenchimento_midia = ConvertValue.ToString("tipo_preenchimento_midia", k, t3);
                                    grade.cad_grade_midia.Add(midia);
                                }
                            }

                            // News assignments per zone for this schedule, each with its own
                            // interval and display time text.
                            DataSet t4 = dbConnection.AsDataset("select * from cad_grade_noticia where id_cad_grade = " + grade.id_cad_grade);
                            grade.cad_grade_noticia = new List<cad_grade_noticia>();
                            if (t4.Tables.Count > 0 && t4.Tables[0].Rows.Count > 0)
                            {
                                for (int k = 0; k < t4.Tables[0].Rows.Count; k++)
                                {
                                    cad_grade_noticia gradeNoticia = new cad_grade_noticia();
                                    gradeNoticia.id_cad_grade = grade.id_cad_grade;
                                    gradeNoticia.cod_zona = ConvertValue.ToInt("cod_zona", k, t4);
                                    gradeNoticia.id_cad_noticia = ConvertValue.ToInt("id_cad_noticia", k, t4);
                                    gradeNoticia.exibir_cada = ConvertValue.ToString("exibir_cada", k, t4);
                                    gradeNoticia.tempo_exibicao = ConvertValue.ToString("tempo_exibicao", k, t4);
                                    grade.cad_grade_noticia.Add(gradeNoticia);
                                }
                            }

                            // The price table must be loaded first, because the product query
                            // reads its column list to build its ORDER BY clause.
                            this.CarregarConfiguracaoTabelaPreco(ref grade);
                            this.CarregarListaProdutosGrade(ref grade);
                            gradesEmExecucao.Add(grade);
                        }
                    }
                }
            }
            catch (Exception geral)
            {
                if(geral.GetType() != typeof(ThreadAbortException))
                    Global.logEv.Save(geral);
            }
        }

        /// <summary>
        /// Queries the active products and stores them in tabela_cad_produtos, sorted by the price
        /// table's sortable columns. Nothing is set when the schedule has no active price table or
        /// no column list. lock(this) keeps two calls on the same instance from running at once.
        /// </summary>
        private void CarregarListaProdutosGrade(ref cad_grade grade)
        {
            try
            {
                lock (this)
                {
                    if (grade != null)
                    {
                        if (grade.cad_tabela_preco != null && grade.cad_tabela_preco.cad_tabela_preco_coluna != null)
                        {
                            // Every active product is selected; the query itself does not filter
                            // by department or price table.
                            StringBuilder sb = new StringBuilder(" select * from cad_produto where inativo = 'N'");
                            int contadorOrdenacao = 0;
                            // Only columns that are both shown and sortable add a sort key, in
                            // list order (coluna_posicao). For example, descricao Asc then preco
                            // Desc gives " select * from cad_produto where inativo = 'N' order by
                            // descricao asc, preco_venda desc". With no sortable column, no ORDER
                            // BY is added.
                            for (int i = 0; i < grade.cad_tabela_preco.cad_tabela_preco_coluna.Count; i++)
                            {
                                if (grade.cad_tabela_preco.cad_tabela_preco_coluna[i].coluna_exibe)
                                {
                                    if (grade.cad_tabela_preco.cad_tabela_preco_coluna[i].coluna_ordena)
                                    {
                                        if (contadorOrdenacao > 0)
                                        {
                                            sb.Append(",");
                                        }
                                        else
                                        {
                                            sb.Append(" order by ");
                                        }
                                        sb.Append(" ");

                                        // Unknown column ids, as well as "codbarra" itself, sort
                                        // by codbarra.
                                        string colunaOrder = "codbarra";
                                        switch (grade.cad_tabela_preco.cad_tabela_preco_coluna[i].id_coluna)
                                        {
                                            case "descricao":
                                                colunaOrder = "descricao";
                                                break;
                                            case "preco":
                                                colunaOrder = "preco_venda";
                                                break;
                                            case "unidade":
                                                colunaOrder = "unidade";
                                                break;
                                            case "precopromo":
                                                colunaOrder = "preco_promo";
                                                break;
                                            default:
                                                break;
                                        }

                                        sb.Append(colunaOrder);
                                        sb.Append(" ");
                                        // Only exactly "Desc" sorts descending.
                                        // CarregarConfiguracaoTabelaPreco has already turned every
                                        // value into either "Asc" or "Desc".
                                        sb.Append((grade.cad_tabela_preco.cad_tabela_preco_coluna[i].coluna_ordenacao == "Desc") ? "desc" : "asc");
                                        contadorOrdenacao++;
                                    }
                                }
                            }
                            // Rows are mapped field by field. An empty result still assigns an
                            // empty list.
                            List<tabela_cad_produto> lstProdutoGrade = new List<tabela_cad_produto>();
                            DataSet t1 = dbConnection.AsDataset(sb.ToString());
                            if (t1.Tables.Count > 0 && t1.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < t1.Tables[0].Rows.Count; i++)
                                {
                                    tabela_cad_produto produto = new tabela_cad_produto();
                                    produto.cod_genero = ConvertValue.ToInt("cod_genero", i, t1);
                                    produto.cod_grupo = ConvertValue.ToInt("cod_grupo", i, t1);
                                    produto.cod_subgrupo = ConvertValue.ToInt("cod_subgrupo", i, t1);
                                    produto.codbarra = ConvertValue.ToString("codbarra", i, t1);
                                    produto.descricao = ConvertValue.ToString("descricao", i, t1);
                                    produto.inativo = ConvertValue.ToBool("inativo", i, t1);
                                    produto.preco_promo = ConvertValue.ToDecimal("preco_promo", i, t1);
                                    produto.preco_promo_ate = ConvertValue.ToDateTime("preco_promo_ate", i, t1);
                                    produto.preco_promo_de = ConvertValue.ToDateTime("preco_promo_de", i, t1);
                                    produto.preco_venda = ConvertValue.ToDecimal("preco_venda", i, t1);
                                    produto.unidade = ConvertValue.ToString("unidade", i, t1);
                                    lstProdutoGrade.Add(produto);
                                }
                            }
                            grade.tabela_cad_produtos = lstProdutoGrade;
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
        }

        /// <summary>
        /// Preencher dados para a tabela de preços
        /// </summary>
        /// <param name="grade"></param>
        private void CarregarConfiguracaoTabelaPreco(ref cad_grade grade)
        {
            try
            {
                // Reset first, so a missing or inactive table leaves null, which
                // CarregarListaProdutosGrade treats as no product list.
                grade.cad_tabela_preco = null;
                DataSet t1 = dbConnection.AsDataset("select * from cad_tabela_preco where id_cad_tabela_preco = " +
                    grade.id_cad_tabela_preco + " and inativo = 'N' ");
                if (t1.Tables.Count > 0 && t1.Tables[0].Rows.Count > 0)
                {
                    cad_tabela_preco tabelaAux = new cad_tabela_preco();
                    tabelaAux.id_cad_tabela_preco = grade.id_cad_tabela_preco;
                    tabelaAux.nome = ConvertValue.ToString("nome", t1);
                    tabelaAux.inativo = ConvertValue.ToBool("inativo", t1);
                    tabelaAux.tempo_paginacao_ativado = ConvertValue.ToBool("tempo_paginacao_ativado", t1);
                    // An empty paging time becomes "00:00:00".
                    tabelaAux.tempo_paginacao = ConvertValue.ToString("tempo_paginacao", t1) == "" ? "00:00:00" : ConvertValue.ToString("tempo_paginacao", t1);
                    tabelaAux.produto_layout_qtde_linha = ConvertValue.ToInt("produto_layout_qtde_linha", t1);
                    tabelaAux.produto_layout_qtde_coluna = ConvertValue.ToInt("produto_layout_qtde_coluna", t1);
                    tabelaAux.cabecalho_texto_top_color = ConvertValue.ToString("cabecalho_texto_top_color", t1);
                    tabelaAux.cabecalho_texto_bottom_color = ConvertValue.ToString("cabecalho_texto_bottom_color", t1);
                    tabelaAux.cabecalho_bg_top_color = ConvertValue.ToString("cabecalho_bg_top_color", t1);
                    tabelaAux.cabecalho_bg_bottom_color = ConvertValue.ToString("cabecalho_bg_bottom_color", t1);
                    tabelaAux.cabecalho_separador_top_color = ConvertValue.ToString("cabecalho_separador_top_color", t1);
                    tabelaAux.cabecalho_separador_bottom_color = ConvertValue.ToString("cabecalho_separador_bottom_color", t1);
                    tabelaAux.produto_comum_texto_top_color = ConvertValue.ToString("produto_comum_texto_top_color", t1);
                    tabelaAux.produto_comum_texto_bottom_color = ConvertValue.ToString("produto_comum_texto_bottom_color", t1);
                    tabelaAux.produto_promo_texto_top_color = ConvertValue.ToString("produto_promo_texto_top_color", t1);
                    tabelaAux.produto_promo_texto_bottom_color = ConvertValue.ToString("produto_promo_texto_bottom_color", t1);
                    tabelaAux.produto_bg_top_color = ConvertValue.ToString("produto_bg_top_color", t1);
                    tabelaAux.produto_bg_bottom_color = ConvertValue.ToString("produto_bg_bottom_color", t1);
                    tabelaAux.produto_separador_top_color = ConvertValue.ToString("produto_separador_top_color", t1);
                    tabelaAux.produto_separador_bottom_color = ConvertValue.ToString("produto_separador_bottom_color", t1);
                    tabelaAux.cabecalho_texto_fonte_familia = ConvertValue.ToString("cabecalho_texto_fonte_familia", t1);
                    tabelaAux.cabecalho_texto_fonte_tamanho = ConvertValue.ToInt("cabecalho_texto_fonte_tamanho", t1);
                    tabelaAux.cabecalho_texto_fonte_negrito = ConvertValue.ToBool("cabecalho_texto_fonte_negrito", t1);
                    tabelaAux.cabecalho_texto_fonte_italico = ConvertValue.ToBool("cabecalho_texto_fonte_italico", t1);
                    tabelaAux.cabecalho_texto_fonte_sublinhado = ConvertValue.ToBool("cabecalho_texto_fonte_sublinhado", t1);
                    tabelaAux.cabecalho_mostrar_separador_coluna = ConvertValue.ToBool("cabecalho_mostrar_separador_coluna", t1);
                    tabelaAux.produto_texto_fonte_familia = ConvertValue.ToString("produto_texto_fonte_familia", t1);
                    tabelaAux.produto_texto_fonte_tamanho = ConvertValue.ToInt("produto_texto_fonte_tamanho", t1);
                    tabelaAux.produto_texto_fonte_negrito = ConvertValue.ToBool("produto_texto_fonte_negrito", t1);
                    tabelaAux.produto_texto_fonte_italico = ConvertValue.ToBool("produto_texto_fonte_italico", t1);
                    tabelaAux.produto_texto_fonte_sublinhado = ConvertValue.ToBool("produto_texto_fonte_sublinhado", t1);
                    tabelaAux.produto_mostrar_separador_coluna = ConvertValue.ToBool("produto_mostrar_separador_coluna", t1);
                    tabelaAux.cabecalho_layout_alinhamento_horizontal = ConvertValue.ToString("cabecalho_layout_alinhamento_horizontal", t1);
                    tabelaAux.cabecalho_layout_alinhamento_vertical = ConvertValue.ToString("cabecalho_layout_alinhamento_vertical", t1);
                    tabelaAux.produto_layout_alinhamento_horizontal = ConvertValue.ToString("produto_layout_alinhamento_horizontal", t1);
                    tabelaAux.produto_layout_alinhamento_vertical = ConvertValue.ToString("produto_layout_alinhamento_vertical", t1);

                    // Columns are read in coluna_posicao order, and the list is created only when
                    // rows exist, so a table without columns leaves it unset.
                    DataSet t2 = dbConnection.AsDataset("select * from cad_tabela_preco_coluna where id_cad_tabela_preco = " +
                        grade.id_cad_tabela_preco + " order by coluna_posicao");
                    if (t2.Tables.Count > 0 && t2.Tables[0].Rows.Count > 0)
                    {
                        tabelaAux.cad_tabela_preco_coluna = new List<cad_tabela_preco_coluna>();
                        for (int i = 0; i < t2.Tables[0].Rows.Count; i++)
                        {
                            // Configura as Colunas que serão utilizadas e em que ordem elas serão utilizadas.
                            cad_tabela_preco_coluna coluna = new cad_tabela_preco_coluna();
                            coluna.id_cad_tabela_preco = grade.id_cad_tabela_preco;
                            coluna.id_coluna = ConvertValue.ToString("id_coluna", i, t2);
                            coluna.coluna_exibe = ConvertValue.ToBool("coluna_exibe", i, t2);
                            coluna.coluna_nome = ConvertValue.ToString("coluna_nome", i, t2);
                            coluna.coluna_ordena = ConvertValue.ToBool("coluna_ordena", i, t2);
                            // Any value other than exactly "Asc", including an empty one, becomes
                            // "Desc".
                            coluna.coluna_ordenacao = ConvertValue.ToString("coluna_ordenacao", i, t2) == "Asc" ? "Asc" : "Desc";
                            int coluna_posicao = ConvertValue.ToInt("coluna_posicao", i, t2);
                            // Positions above 4 are lowered to 4, so 6 becomes 4. Lower values are
                            // kept as they are, which lets several columns share position 4.
                            coluna.coluna_posicao = (coluna_posicao > 4) ? 4 : coluna_posicao;
                            string cp = ConvertValue.ToString("coluna_comprimento", i, t2);
                            // An empty width becomes 110. Otherwise the stored text is converted
                            // to a number.
                            coluna.coluna_comprimento = ConvertValue.ToInt((cp == "") ? "110" : cp);
                            tabelaAux.cad_tabela_preco_coluna.Add(coluna);
                        }
                    }
                    grade.cad_tabela_preco = tabelaAux;
                    // Departments are loaded only for a positive table id. The list is assigned
                    // even when empty, replacing anything the schedule held before.
                    if (grade.cad_tabela_preco.id_cad_tabela_preco > 0)
                    {
                        List<cad_tabela_preco_departamento> lstDepartamentosTabelaPreco = new List<cad_tabela_preco_departamento>();
                        DataSet t3 = dbConnection.AsDataset("select * from cad_tabela_preco_departamento where id_cad_tabela_preco = " +
                            grade.cad_tabela_preco.id_cad_tabela_preco);
                        if (t3.Tables.Count > 0 && t3.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < t3.Tables[0].Rows.Count; i++)
                            {
                                cad_tabela_preco_departamento departamento = new cad_tabela_preco_departamento();
                                departamento.cod_genero = ConvertValue.ToInt("cod_genero", i, t3);
                                departamento.cod_grupo = ConvertValue.ToInt("cod_grupo", i, t3);
                                departamento.cod_subgrupo = ConvertValue.ToInt("cod_subgrupo", i, t3);
                                departamento.tempo_exibicao = ConvertValue.ToString("tempo_exibicao", i, t3);
                                departamento.tempo_exibicao_fixo = ConvertValue.ToBool("tempo_exibicao_fixo", i, t3);
                                departamento.inativo = ConvertValue.ToBool("inativo", i, t3);
                                lstDepartamentosTabelaPreco.Add(departamento);
                            }
                        }
                        grade.cad_tabela_preco_departamento = lstDepartamentosTabelaPreco;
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
        }

        private void CarregarListaDepartamentos()
        {
            // The five lists are replaced before the try, so an error leaves them empty or partly
            // filled instead of holding the previous load.
            generos = new List<tabela_cad_genero>();
            grupos = new List<tabela_cad_grupo>();
            subgrupos = new List<tabela_cad_subgrupo>();
            genero_midias = new List<cad_genero_midia>();
            grupo_midias = new List<cad_grupo_midia>();
            try
            {
                // Fixed display times given to every row: genres get 1 min 30 s, groups 1 min,
                // subgroups 30 s. None of these three times is read from the database.
                string tempoExibComum = "00:01:30";
                string tempoExibGrupo = "00:01:00";
                string tempoExibSubGrupo = "00:00:30";
                // Active genres, groups and subgroups are each ordered by descricao. The media
                // tables for genres and groups are read in full.
                DataSet t1 = dbConnection.AsDataset("select * from cad_genero where inativo = 'N' order by descricao asc");
                DataSet t2 = dbConnection.AsDataset("select * from cad_grupo where inativo = 'N' order by descricao asc");
                DataSet t3 = dbConnection.AsDataset("select * from cad_subgrupo where inativo = 'N' order by descricao asc");
                DataSet t4 = dbConnection.AsDataset("select * from cad_genero_midia");
                DataSet t5 = dbConnection.AsDataset("select * from cad_grupo_midia");

                // Only the genre and group results are checked for a table before rows are read.
                // All five sets are then read row by row by index.
                if (t1.Tables.Count > 0 && t2.Tables.Count > 0)
                {
                    for (int i = 0; i < t1.Tables[0].Rows.Count; i++)
                    {
                        tabela_cad_genero genero = new tabela_cad_genero();
                        genero.id_cad_genero = ConvertValue.ToInt("id_cad_genero", i, t1);
                        genero.cod_genero = ConvertValue.ToInt("cod_genero", i, t1);
                        genero.descricao = ConvertValue.ToString("descricao", i, t1);
                        genero.tempo_exibicao = tempoExibComum;
                        generos.Add(genero);
                    }

                    for (int i = 0; i < t2.Tables[0].Rows.Count; i++)
                    {
                        tabela_cad_grupo grupo = new tabela_cad_grupo();
                        grupo.id_cad_grupo = ConvertValue.ToInt("id_cad_grupo", i, t2);
                        grupo.cod_genero = ConvertValue.ToInt("cod_genero", i, t2);
                        grupo.descricao = ConvertValue.ToString("descricao", i, t2);
                        grupo.cod_grupo = ConvertValue.ToInt("cod_grupo", i, t2);
                        grupo.tempo_exibicao = tempoExibGrupo;
                        grupos.Add(grupo);
                    }

                    for (int i = 0; i < t3.Tables[0].Rows.Count; i++)
                    {
                        tabela_cad_subgrupo subGrupo = new tabela_cad_subgrupo();
                        subGrupo.id_cad_subgrupo = ConvertValue.ToInt("id_cad_subgrupo", i, t3);
                        subGrupo.cod_genero = ConvertValue.ToInt("cod_genero", i, t3);
                        subGrupo.descricao = ConvertValue.ToString("descricao", i, t3);
                        subGrupo.cod_grupo = ConvertValue.ToInt("cod_grupo", i, t3);
                        subGrupo.cod_subgrupo = ConvertValue.ToInt("cod_subgrupo", i, t3);
                        subGrupo.tempo_exibicao = tempoExibSubGrupo;
                        subgrupos.Add(subGrupo);
                    }

                    // Genre and group media rows keep their own display time and fill mode, and no
                    // default time is applied to them.
                    for (int i = 0; i < t4.Tables[0].Rows.Count; i++)
                    {
                        cad_genero_midia genero_midia = new cad_genero_midia();
                        genero_midia.id_cad_genero = ConvertValue.ToInt("id_cad_genero", i, t4);
                        genero_midia.nome_midia = ConvertValue.ToString("nome_midia", i, t4);
                        genero_midia.tempo_exibicao = ConvertValue.ToString("tempo_exibicao", i, t4);
                        genero_midia.tipo_preenchimento_midia = ConvertValue.ToString("tipo_preenchimento_midia", i, t4);
                        genero_midias.Add(genero_midia);
                    }

                    for (int i = 0; i < t5.Tables[0].Rows.Count; i++)
                    {
                        cad_grupo_midia grupo_midia = new cad_grupo_midia();
                        grupo_midia.id_cad_grupo = ConvertValue.ToInt("id_cad_grupo", i, t5);
                        grupo_midia.nome_midia = ConvertValue.ToString("nome_midia", i, t5);
                        grupo_midia.tempo_exibicao = ConvertValue.ToString("tempo_exibicao", i, t5);
                        grupo_midia.tipo_preenchimento_midia = ConvertValue.ToString("tipo_preenchimento_midia", i, t5);
                        grupo_midias.Add(grupo_midia);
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
        }
        #endregion
    }
}
