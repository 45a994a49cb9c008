/*
 * Runs an export or import cycle for one integration code over a shared ParamIntegrador that
 * SetaConfiguracao must create first. Exportar and Importar set the code, read config.xml from the
 * current directory when no server is set yet, load that integration's data, and take the database
 * server's time as the cycle start. For the DbSolusAntigo type they lazily build one
 * IntegradorSolusAntigo, hand it this object's callbacks and parameters, and run the transfer.
 * Only when the transfer reports success is the start time saved as the last export or import
 * date.
 */
using System;
using System.Data;

using Draberix.Framework.Core;
using Draberix.Framework.Log;


using System.Reflection;
using Draberix.Framework.IO;
using Draberix.Framework.Data;

namespace Integrador.Service
{
    public class IntegradorService : IIntegradorService
    {

        /// <summary>
        /// Built on the first Exportar or Importar and reused by both afterwards, so the callbacks
        /// copied into it at creation stay fixed even if this object's properties are reassigned
        /// later.
        /// </summary>
        private IIntegrador _spv;
        private static AssemblyLogEntry _logEntry;
        private static LogWriter _log;

        private ParamIntegrador _param;

        /// <summary>
        /// Taken from the database server, not the local clock, before the transfer starts; it is
        /// saved only if the import succeeds.
        /// </summary>
        private DateTime _dtInicioImportacao;
        private DateTime _dtInicioExportacao;

        /// <summary>
        /// Callbacks forwarded to the integrator; any of them may be left null, and the private
        /// helpers below then skip the call.
        /// </summary>
        public Action<string, bool> EnviarMsg { get; set; }
        public Action<int, string> EditarMsg { get; set; }
        public Action<DataSet> EnviarDataSet { get; set; }
        public Action<double, double, string> AtualizarBarraProgresso { get; set; }
        public Action AcPararServico { get; set; }
        public Action<string, bool> AcExibirMsgIntegrador { get; set; }

        public bool SetaMemoriaSql { get; set; }

        public Action<DatabaseConnection> TratamentoReducaoMemoriaUtilizadaSQL { get; set; }




        #region IIntegradorService Members

        public void Exportar(string codigoIntegracao)
        {

            // SetaConfiguracao must have run, otherwise only the else branch executes.
            if (_param != null)
            {
                //Seta o código do integrador
                _param.CodigoIntegrador = codigoIntegracao;

                // Carrega o arquivo de configurações
                if (string.IsNullOrEmpty(_param.SolusConfig.Servidor))
                {
                    // An empty server name means the configuration file has not been read yet, so
                    // it is loaded once and skipped on later runs.
                    CarregarArqConfig();
                }

                //Carrega os dados de configuração do Integrador Passado
                _param.CarregarDados();


                DatabaseConnection conexao = _param.GetConexao();
                // Start time is captured before the transfer so the saved export date covers the
                // moment the run began.
                _dtInicioExportacao = conexao.GetDateTimeServer();

                // Only DbSolusAntigo is handled; any other service type leaves this call without
                // exporting or saving a date.
                switch (_param.TipoServico)
                {
                    case TipoIntegrador.DbSolusAntigo:

                        //Cria o Spv de acordo com tipo de Intgração
                        if (_spv.IsNull())
                        {
                            // The integrator receives its own configuration objects plus the
                            // shared _param through a direct field assignment, so both classes
                            // work on the same parameter instance.
                            _spv = new TiposServico.DBSolusAntigo.IntegradorSolusAntigo(_param.SolusConfig, _param.ExternoConfig);
                            _spv.EnviarMsg = this.EnviarMsg;
                            _spv.EditarMsg = this.EditarMsg;
                            _spv.EnviarDataSet = this.EnviarDataSet;
                            _spv.AtualizarBarraProgresso = this.AtualizarBarraProgresso;
                            ((TiposServico.DBSolusAntigo.IntegradorSolusAntigo)_spv)._param = this._param;
                            _spv.AcPararServico = this.AcPararServico;
                            _spv.AcExibirMsgIntegrador = this.AcExibirMsgIntegrador;
                            _spv.SetaMemoriaSql = this.SetaMemoriaSql;
                            _spv.TratamentoReducaoMemoriaUtilizadaSQL = this.TratamentoReducaoMemoriaUtilizadaSQL;
                        }

                        // Passes the last export date and company id; a false result leaves the
                        // stored date unchanged so the next run starts from the same point.
                        if (_spv.TentarExportarDados(_param.DataUltimaExportacao, _param.IdEmpresa))
                        {
                            _param.SalvarDataExportacao(_param.SolusConfig, _dtInicioExportacao);
                        }

                        break;
                }

            }
            else
            {
                this.GravaLog("Serviço de Integração não configurado");
            }

        }


        private void CarregarArqConfig()
        {

            // The path starts null, so the check below always falls back to the current directory.
            string arqCaminho = null;

            if (string.IsNullOrEmpty(arqCaminho))
            {
                arqCaminho = DirectoryHelper.GetCurrentDirectoryPath();
            }

            // config.xml is appended directly to the directory path; a failed load is only logged
            // and the caller continues.
            if (!_param.CarregarConfiguracao(arqCaminho + "config.xml"))
            {
                GravaLog("Não foi possível carregar as configurações para execução do serviço.");
            }

        }

        #endregion

        #region IIntegradorService Members

        public void SetaConfiguracao(ParamConexao pc)
        {
            // Each call replaces the previous parameter object with a new one built from this
            // assembly.
            _param = new ParamIntegrador(typeof(IntegradorService).Assembly);
            _param.SetaConfiguracao(pc);
        }

        /// <summary>
        /// Same sequence as Exportar, except the transfer takes only the company id and a success
        /// saves the import date.
        /// </summary>
        public void Importar(string codigoIntegracao)
        {

            if (_param != null)
            {
                //Seta o código do integrador
                _param.CodigoIntegrador = codigoIntegracao;
                // Carrega o arquivo de configurações
                if (string.IsNullOrEmpty(_param.SolusConfig.Servidor))
                {
                    CarregarArqConfig();
                }

                //Carrega os dados de configuração do Integrador Passado
                _param.CarregarDados();

                DatabaseConnection conexao = _param.GetConexao();
                _dtInicioImportacao = conexao.GetDateTimeServer();

                switch (_param.TipoServico)
                {
                    case TipoIntegrador.DbSolusAntigo:

                        //Cria o Spv de acordo com tipo de Intgração
                        if (_spv.IsNull())
                        {
                            _spv = new TiposServico.DBSolusAntigo.IntegradorSolusAntigo(_param.SolusConfig, _param.ExternoConfig);
                            _spv.EnviarMsg = this.EnviarMsg;
                            _spv.EditarMsg = this.EditarMsg;

                            _spv.EnviarDataSet = this.EnviarDataSet;

                            _spv.AtualizarBarraProgresso = this.AtualizarBarraProgresso;


                            ((TiposServico.DBSolusAntigo.IntegradorSolusAntigo)_spv)._param = this._param;

                            _spv.AcPararServico = this.AcPararServico;
                            _spv.AcExibirMsgIntegrador = this.AcExibirMsgIntegrador;
                            _spv.SetaMemoriaSql = this.SetaMemoriaSql;
                            _spv.TratamentoReducaoMemoriaUtilizadaSQL = this.TratamentoReducaoMemoriaUtilizadaSQL;
                        }

                        // On success the server time read before the import is stored as the last
                        // import date.
                        if (_spv.TentarImportarDados(_param.IdEmpresa))
                        {
                            _param.SalvarDataImportacao(_param.SolusConfig, _dtInicioImportacao);
                        }

                        break;
                }

            }
            else
            {
                this.GravaLog("Serviço de Integração não configurado");
            }

        }

        #endregion



        #region Métodos Privados

        /// <summary>
        /// A null exception is ignored; otherwise its message goes to the UI callback before the
        /// global handler runs.
        /// </summary>
        private void TrataExcecao(Exception ex)
        {
            if (ex != null)
            {
                if (!string.IsNullOrEmpty(ex.Message)) { this.EnviarMensagem(ex.Message); }
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Writes nothing when the text is empty or before SetaConfiguracao has created _param.
        /// </summary>
        private void GravaLog(string log)
        {
            if (!string.IsNullOrEmpty(log) && _param != null)
            {
                _param.Log(log);
            }
        }


        private void EnviarMensagem(string msg)
        {
            this.EnviarMensagem(msg, false);
        }

        /// <summary>
        /// Does nothing when no EnviarMsg callback is assigned.
        /// </summary>
        private void EnviarMensagem(string msg, bool exibeBotao)
        {
            if (this.EnviarMsg != null) this.EnviarMsg(msg, exibeBotao);
        }

        /// <summary>
        /// Forwards to the progress callback only if one is assigned.
        /// </summary>
        private void AtualizarProgresso(double total, double etapa, string descricao)
        {
            if (this.AtualizarBarraProgresso != null)
            {
                this.AtualizarBarraProgresso(total, etapa, descricao);
            }
        }
        #endregion

    }
}
