/*
 * IntegradorSolusAntigo implements IIntegrador over two ParamConexao settings, bdConfigSolus and
 * bdConfigExterno. Each import builds a fresh ImportacaoSupervisorPdv, copies the host's callbacks
 * onto it and runs it, and each export builds an ExportacaoSolusAntigo the same way. The Tentar
 * methods wrap these runs so that exceptions are reported through TrataExcecao instead of reaching
 * the host, with ThreadAbortException left unreported. Messages reach the host only when EnviarMsg
 * has been set.
 */
using System;
using Draberix.Framework.Data;
using Draberix.Framework.Core;


namespace Integrador.TiposServico.DBSolusAntigo
{
    public enum tipoCarga
    {
        Dados,
        Produtos
    }

    public class IntegradorSolusAntigo : IIntegrador
    {
        public Action<string, bool> EnviarMsg { get; set; }
        public Action<int, string> EditarMsg { get; set; }
        public Action<System.Data.DataSet> EnviarDataSet { get; set; }
        public Action<double, double, string> AtualizarBarraProgresso { get; set; }
        public Action AcPararServico { get; set; }
        public Action<string, bool> AcExibirMsgIntegrador { get; set; }
        public bool SetaMemoriaSql { get; set; }
        public Action<DatabaseConnection> TratamentoReducaoMemoriaUtilizadaSQL { get; set; }
        private int _idEmpresa;

        private ParamConexao bdConfigSolus;
        private ParamConexao bdConfigExterno;
        private ImportacaoSupervisorPdv import;        
        private ExportacaoSolusAntigo export;

        /// <summary>
        /// _param must be assigned before ImportarDados runs, because that method reads
        /// CodigoIntegrador from it.
        /// </summary>
        public ParamIntegrador _param;

        public IntegradorSolusAntigo(ParamConexao dbSolusConfig, ParamConexao dbExternoConfig) 
        {
            bdConfigSolus = dbSolusConfig;
            bdConfigExterno = dbExternoConfig;
        }

        /// <summary>
        /// Null and ThreadAbortException are ignored; for any other exception a non-empty message
        /// goes to the host through EnviarMensagem, and the exception itself is passed to
        /// Globals.Handle.
        /// </summary>
        private void TrataExcecao(Exception ex)
        {
            if (ex != null)
            {
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    if (!string.IsNullOrEmpty(ex.Message))
                    {
                        EnviarMensagem(ex.Message);
                    }

                    Integrador.Globals.Handle(ex);
                }
            }
        }

        /// <summary>
        /// Null or empty text is dropped; any other text goes both to the host and to Globals.Log.
        /// </summary>
        private void GravaLog(string log)
        {
            if (!string.IsNullOrEmpty(log))
            {
                EnviarMensagem(log);
                Integrador.Globals.Log(log);
            }
        }

        /// <summary>
        /// The import object is kept in the import field, which ExportarDados later uses for its
        /// error messages. Importar may set pararSistema through its ref argument; if it does,
        /// AcPararServico is invoked after the import returns, and the import's own result is still
        /// returned.
        /// </summary>
        public bool ImportarDados(DateTime dtUltimoProcesso, int id_empresa)
        {
            
            import = new ImportacaoSupervisorPdv(bdConfigSolus, bdConfigExterno);
            import.ID_Empresa = id_empresa;
            import.CodigoIntegrador = _param.CodigoIntegrador;
            import.EnviarMsg = this.EnviarMsg;
            import.EditarMsg = this.EditarMsg;
            import.EnviarDataSet = this.EnviarDataSet;
            import.AtualizarBarraProgresso = this.AtualizarBarraProgresso;
            import.AcPararServico = this.AcPararServico;
            import.AcExibirMsgIntegrador = this.AcExibirMsgIntegrador;
            import.TratamentoReducaoMemoriaUtilizadaSQL = this.TratamentoReducaoMemoriaUtilizadaSQL;

            bool pararSistema = false;
            bool retorno = import.Importar(dtUltimoProcesso, ref pararSistema);
        
            if (pararSistema)
                this.AcPararServico();
            
            return retorno;
        }

        public bool TentarImportarDados(int id_empresa)
        {
            // Passes the fixed date 1899-01-01 as the last-process date in place of one supplied
            // by the caller.
            return this.TentarImportarDados(new DateTime(1899, 1, 1), id_empresa);
        }

        /// <summary>
        /// Returns the result of ImportarDados, or false when it throws.
        /// </summary>
        public bool TentarImportarDados(DateTime dtUltimoProcesso, int id_empresa)
        {
            bool retorno = false;

            try
            {
                retorno = this.ImportarDados(dtUltimoProcesso, id_empresa);
            }
            catch (Exception ex)
            {
                // On .NET Framework a ThreadAbortException is raised again when the catch ends, so
                // skipping it here does not stop it from propagating.
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    this.TrataExcecao(ex);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Returns true whenever ExportarDados returns without throwing; an export stopped by
        /// ErroExportacao still returns true, because that path reports the error and returns
        /// normally.
        /// </summary>
        public bool TentarExportarDados(DateTime dtUltimoProcesso, int id_empresa)
        {
            bool retorno = false;

            try
            {
                this.ExportarDados(dtUltimoProcesso, id_empresa);

                return true;
            }
            catch (Exception ex)
            {
                if (!(ex is System.Threading.ThreadAbortException))
                {
                    this.TrataExcecao(ex);
                }
            }

            return retorno;
        }

        /// <summary>
        /// The error branch reports through the import object when ImportarDados has run first;
        /// otherwise it reports through EnviarMsg.
        /// </summary>
        public void ExportarDados(DateTime dtUltimoProcesso, int id_empresa)
        {
            // A new local instance is created for each call; ErroExportacao is read right after
            // construction, so a problem the constructor recorded stops the export before any
            // settings are copied.
            ExportacaoSolusAntigo export = new ExportacaoSolusAntigo(bdConfigSolus,bdConfigExterno);
            export.EnviarDataSet = this.EnviarDataSet;

            if (!string.IsNullOrEmpty(export.ErroExportacao))
            {
                if (import != null)
                {
                    import.EnviarMsgEtapa(export.ErroExportacao);
                    import.EnviarMsg(import.MontaMsgErroEtapa(1), false);
                }
                else
                    this.EnviarMensagem(export.ErroExportacao);
                // Resets the progress bar to zero with empty text; this runs after either message
                // branch.
                this.AtualizarBarraProgresso(0, 0, "");
            }
            else
            {
                // Settings are copied only on this path, and Exportar then runs with the same
                // last-process date.
                export.ID_Empresa = id_empresa;
                export.EnviarMsg = this.EnviarMsg;
                export.AtualizarBarraProgresso = this.AtualizarBarraProgresso;
                export.Exportar(dtUltimoProcesso);
            }
        }

        private void EnviarMensagem(string msg)
        {
            this.EnviarMensagem(msg, false);
        }

        /// <summary>
        /// The host may leave EnviarMsg unset, in which case the message is dropped.
        /// </summary>
        private void EnviarMensagem(string msg, bool exibeBotao)
        {
            if (this.EnviarMsg != null)
                this.EnviarMsg(msg, exibeBotao);
        }
    }
}
