/*
 * Connection indicator that switches between a connected and a disconnected ellipse. Atualizar()
 * checks the remote service and the server database on a background thread and passes the combined
 * result to Atualizar(bool), which sets OnLine. The OnLine setter marshals the visibility change
 * onto the UI thread through the dispatcher, so it can be set from any thread.
 */
using PDV.BL;
using System;
using System.CodeDom;
using System.Threading;
using System.Windows.Controls;

namespace PDV.UI.Information
{
    /// <summary>
    /// Interaction logic for ucStatusConexao.xaml
    /// </summary>
    public partial class UcStatusConexao : UserControl
    {
        private bool _onLine = false;

        /// <summary>
        /// Informa se o sistema está conectado.
        /// </summary>
        public bool OnLine
        {
            get
            {
                return _onLine;
            }
            set
            {
                _onLine = value;

                // Wrapped in a delegate so it runs on the dispatcher thread; afterward exactly one
                // of the two ellipses is visible.
                var method = new Action(() =>
                {
                    if (_onLine)
                    {
                        this.elpConectado.Visibility = System.Windows.Visibility.Visible;
                        this.elpDesconectado.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        this.elpConectado.Visibility = System.Windows.Visibility.Hidden;
                        this.elpDesconectado.Visibility = System.Windows.Visibility.Visible;
                    }
                    // Resets the floating-point control and status words after the visual update.
                    FloatingPointReset._fpreset();
                });

                // Invoke is synchronous, so the background checker waits until the UI thread has
                // applied the change.
                this.elpConectado.Dispatcher.Invoke(method);
            }
        }

        public UcStatusConexao()
        {
            InitializeComponent();
            this.OnLine = false;
        }

        /// <summary>
        /// Verifica se tem conexão com os servidores do cliente.
        /// </summary>
        public void Atualizar()
        {
            Thread thrd = new Thread(new ThreadStart(delegate
            {
                try
                {
                    IServiceSynoza srvSynoza;
                    Exception ex;
                    var valid = FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out srvSynoza, out ex);

                    var isConnectedDb = FNC.VerificaStatusConexaoDbServidor();

                    // Online only when both the service connection and the database check succeed;
                    // if either call throws, the empty catch leaves the status as it was.
                    Atualizar(valid && isConnectedDb);
                }
                catch (Exception)
                { }

            }));

            thrd.Start();
        }

        /// <summary>
        /// Atualiza o status se esta conectado ou nao ao banco de dados do servidor.
        /// </summary>
        /// <param name="conectado"></param>
        public void Atualizar(bool conectado)
        {
            this.OnLine = conectado;
        }
    }
}
