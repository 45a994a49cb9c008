/*
 * Holds an integrator's settings: the connection to the main database, read from an XML file or
 * passed in, and the row of param_integrador matching CodigoIntegrador, which fills the timing,
 * status, service type and external database fields. The expected order is CarregarConfiguracao or
 * SetaConfiguracao first, since both set SolusConfig, which GetConexao needs, and create
 * ExternoConfig; then CarregarDados; then the Salvar methods to record import and export
 * timestamps. Logging and error handling go through Globals. Script and ArqScript are plain
 * serializable holders for numbered SQL scripts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Solus.GB;
using System.Reflection;
using System.Xml.Serialization;
using Draberix.Framework.Log;

namespace Integrador
{
    public class ParamIntegrador
    {
        #region Campos de Instancia Privados

        private TipoIntegrador _tipoServico;
        private int _idEmpresa;
        private int _tempo_espera;
        private int _tempo_maximo;
        private string _codIntegrador;
        private string _url_srv_integrador;
        private bool _ativo;
        private DateTime _dtUltimaImportacao;
        private DateTime _dtUltimaExportacao;

        #endregion

        #region Campos de Instancia Publicos

        public int IdEmpresa { get { return _idEmpresa; } set { _idEmpresa = value; } }

        public TipoIntegrador TipoServico { get { return _tipoServico; } set { _tipoServico = value; } }

        public int TempoEspera { get { return _tempo_espera; } set { _tempo_espera = value; } }

        public int TempoMaximo { get { return _tempo_maximo; } set { _tempo_maximo = value; } }

        public string CodigoIntegrador { get { return _codIntegrador; } set { _codIntegrador = value; } }

        public string UrlSrvIntegrador { get { return _url_srv_integrador; } set { _url_srv_integrador = value; } }

        public bool Ativo { get { return _ativo; } set { _ativo = value; } }

        public DateTime DataUltimaImportacao
        {
            get
            {

                // A value that IsNull reports as null falls back to 1 January 1900; the string
                // "01/01/1900" reads the same whether the culture puts day or month first.
                if (_dtUltimaImportacao.IsNull()) return Convert.ToDateTime("01/01/1900");

                return _dtUltimaImportacao;
            }

            set
            {
                _dtUltimaImportacao = value;
            }
        }

        public DateTime DataUltimaExportacao
        {
            get
            {
                if (_dtUltimaExportacao.IsNull()) return Convert.ToDateTime("01/01/1900");

                return _dtUltimaExportacao;
            }
            set
            {
                _dtUltimaExportacao = value;
            }
        }

        public ParamConexao SolusConfig { get; set; }

        public ParamConexao ExternoConfig { get; set; }

        #endregion

        #region Construtores

        public ParamIntegrador()
            : base()
        {
        }
        /// <summary>
        /// A non-null assembly reconfigures the shared log and exception handler in Globals for all
        /// callers, not just this instance.
        /// </summary>
        public ParamIntegrador(Assembly ass)
        {
            if (ass != null)
            {
                Globals.DefinirTratamentoExcecao(ass);
            }
        }
        #endregion

        public void SalvarDataExportacao(ParamConexao _dbSolusConfig, DateTime _dtInicioExportacao)
        {
            // Connects through GetConexao, so SolusConfig must already be set; failures go to
            // Globals.Handle and are not rethrown.
            DatabaseConnection db = GetConexao();
            string sql = @"update param_integrador set datahora_exportacao = @datahora_exportacao where cod_integrador = @cod_integrador";
            DatabaseCommand cmd = new DatabaseCommand(db);
            cmd.CommandText = sql;
            cmd.Parameters["@datahora_exportacao"] = _dtInicioExportacao;
            cmd.Parameters["@cod_integrador"] = CodigoIntegrador;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        /// <summary>
        /// Builds a new connection on each call from SolusConfig, which stays null until
        /// SetaConfiguracao or CarregarConfiguracao runs.
        /// </summary>
        public DatabaseConnection GetConexao()
        {
            DatabaseConnection db = new DatabaseConnection(SolusConfig.Tipo, SolusConfig.Servidor, SolusConfig.Nome, SolusConfig.Usuario, SolusConfig.Senha, SolusConfig.Porta);
            return db;
        }

        public void SalvarDataImportacao(ParamConexao _dbSolusConfig, DateTime _dtInicioImportacao)
        {
            // Unlike the export method, this connects with the settings passed in rather than
            // SolusConfig; failures are likewise handed to Globals.Handle.
            DatabaseConnection db = new DatabaseConnection(_dbSolusConfig.Tipo, _dbSolusConfig.Servidor, _dbSolusConfig.Nome, _dbSolusConfig.Usuario, _dbSolusConfig.Senha, _dbSolusConfig.Porta);
            string sql = @"update param_integrador set datahora_importacao = @datahora_importacao where cod_integrador = @cod_integrador";
            DatabaseCommand cmd = new DatabaseCommand(db);
            cmd.CommandText = sql;
            cmd.Parameters["@datahora_importacao"] = _dtInicioImportacao;
            cmd.Parameters["@cod_integrador"] = CodigoIntegrador;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Globals.Handle(ex);
            }
        }

        public void CarregarDados()
        {
            DatabaseConnection db = GetConexao();
            // Single quotes in the code are doubled, so O'B becomes 'O''B', and a null code
            // matches an empty string. With no matching row the loop does nothing and earlier
            // values stay.
            string sql = "select top 1 * from param_integrador where cod_integrador = '" + (CodigoIntegrador ?? string.Empty).Replace("'", "''") + "'";
            DataTable tb = db.GetDataTable(sql);
            foreach (DataRow row in tb.Rows)
            {
                this.IdEmpresa = ConvertType.ToInt32(row["id_empresa"]);
                this.TempoEspera = ConvertType.ToInt32(row["tempo_espera_processo"]);
                this.TempoMaximo = ConvertType.ToInt32(row["tempo_maximo_processo"]);
                this.Ativo = ConvertType.ToBool(row["ativo"]);
                // A missing or unconvertible date becomes 1 January 1900, matching the getters'
                // fallback.
                this.DataUltimaImportacao = ConvertType.ToDateTimeOrDefault(row["datahora_importacao"], new System.DateTime(1900, 1, 1));
                this.DataUltimaExportacao = ConvertType.ToDateTimeOrDefault(row["datahora_exportacao"], new System.DateTime(1900, 1, 1));
                // If the text is not a TipoIntegrador name or number, TryParse leaves the field at
                // the enum's default value.
                Enum.TryParse(row["tipo_servico"].ToString(), out _tipoServico);

                // ExternoConfig must exist, so a configuration method has to run before this one.
                this.ExternoConfig.Tipo = ConvertType.ToString(row["tipo_bd_externo"]);
                this.ExternoConfig.Servidor = ConvertType.ToString(row["servidor_bd_externo"]);
                this.ExternoConfig.Nome = ConvertType.ToString(row["nome_bd_externo"]);
                this.ExternoConfig.Usuario = ConvertType.ToString(row["usuario_bd_externo"]);
                this.ExternoConfig.Senha = bsSeguranca.Decriptar(ConvertType.ToString(row["senha_bd_externo"]));
                this.ExternoConfig.Porta = ConvertType.ToString(row["porta_bd_externo"]);
            }
        }

        public void SetaConfiguracao(ParamConexao pc)
        {
            SolusConfig = pc;
            // A fresh, empty ExternoConfig discards any values loaded earlier by CarregarDados.
            ExternoConfig = new ParamConexao();
        }

        public bool CarregarConfiguracao(string caminhoXml)
        {
            try
            {
                SolusConfig = Draberix.Framework.IO.XmlFileHelper.TryDeserialize<ParamConexao>(caminhoXml);
                ExternoConfig = new ParamConexao();
                if (SolusConfig != null)
                {
                    // An empty or missing password is replaced with a fixed default before any
                    // connection is made.
                    if (string.IsNullOrEmpty(SolusConfig.Senha))
                    {
                        SolusConfig.Senha = "<DEFAULT_DB_PASSWORD>";
                    }
                }
                else
                {
                    // The catch below rethrows, so this method either returns true or throws.
                    throw new ArgumentException("Não foi possível carregar as configurações do serviço.");
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Escreve a mensagem no log usando a classe Globals.
        /// </summary>
        /// <param name="msg"></param>
        public void Log(string msg)
        {
            Globals.Log(msg);
        }
    }

    [Serializable]
    public class Script
    {
        /// <summary>
        /// Numero identifies the script and SQL holds its text.
        /// </summary>
        public int Numero { get; set; }

        public string SQL { get; set; }

        public Script() : base() { }
    }

    /// <summary>
    /// Arquivo com os Scripts
    /// </summary>
    [Serializable]
    public class ArqScript
    {
        /// <summary>
        /// Null unless set or filled by deserialization; the constructor creates no list.
        /// </summary>
        public List<Script> Scripts { get; set; }

        public ArqScript() : base() { }
    }
}
