/*
 * Builds the search setup for a form by reading database configuration keyed by the runtime class
 * name of the form object. The constructor runs setDados and then geraCamposPesquisa, and that
 * order is required: setDados sets the table name, the base SQL and the private id, and the second
 * step uses that id to load one Campos entry per configured column. The base SQL comes from a .sql
 * file under the application path when such a file exists, and from the STRINGSQL column
 * otherwise. Callers read the results through the public properties.
 */
using System;
using System.Collections.Generic;
using Draberix.Database;
using System.IO;
using Draberix.Log_Events;
using Draberix.Models;

namespace Draberix.Forms
{
    public class ConfigBaseCadastro
    {
        #region Propiedades

        public mdlBaseRegister ObjForm
        {
            get { return _objForm; }
            set {  _objForm = value; }
        }

        public string Sql
        {
            get { return _sql; }
            set { _sql = value; }
        }

        public string TextoForm
        {
            get { return _textoForm; }
            set { _textoForm = value; }
        }

        internal List<Campos> ListaCampos
        {
            get { return _listaCampos; }
            set { _listaCampos = value; }
        }

        public string NomeTabela
        {
            get { return _nomeTabela; }
            set { _nomeTabela = value; }
        }

        public string UltimaSql
        {
            get { return _ultimaSql; }
            set { _ultimaSql = value; }
        }

        public bool IsCentralObject
        {
            get { return _isCentralObject; }
            set { _isCentralObject = value; }
        }

        public object CentraObject
        {
            get { return _centraObject; }
            set { _centraObject = value; }
        }

        #endregion

        #region Variaveis Locais

        LogEvents logEvents = new LogEvents();
        DatabaseConnection _db;
        mdlBaseRegister _objForm;
        String _sql = "";
        private string _ultimaSql = "";
        String _textoForm ="";
        /// <summary>
        /// Starts as an empty list, so ListaCampos is never null even when no item rows are found.
        /// </summary>
        List<Campos> _listaCampos = new List<Campos>();
        /// <summary>
        /// Stays 0 when no configuration row matches, so geraCamposPesquisa then queries with
        /// IDBASECADASTRO = 0.
        /// </summary>
        int idBaseCadastro = 0;
        string _nomeTabela = "";
        object _centraObject = null;
        bool _isCentralObject = false;
        string _pathApp = "";
        #endregion

        public ConfigBaseCadastro(DatabaseConnection db, mdlBaseRegister oFormulario, string oPathApp)
        {
            // With a null form nothing is loaded: _db and _pathApp stay unset, Sql and NomeTabela
            // stay empty and the field list stays empty.
            if (oFormulario != null)
            { 
                _db = db; 
                _objForm = oFormulario; 
                _pathApp = oPathApp;
                setDados(); 
                geraCamposPesquisa(); 
            }
        }

        public void setDados()
        {
            // Any failure here, including a null _db, is swallowed without logging, which leaves
            // the id at 0 and Sql empty.
            try
            {
                Type tipo = _objForm.GetType();
                string nomeClasse = tipo.Name;

                // The key is the runtime type name of the form object, not its declared type.
                // Single quotes are doubled, so a name O'X becomes the literal 'O''X'.
                System.Data.DataSet ds = _db.AsDataset("SELECT * FROM CFG_BASECADASTRO WHERE NOMEFORMULARIO = '" + nomeClasse.Replace("'", "''") + "'");

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        idBaseCadastro = Draberix.Class.ConvertValue.ToInt("IDBASECADASTRO", ds);
                        NomeTabela = Draberix.Class.ConvertValue.ToString("NOMETABELA", ds);

                        // For example, _pathApp "App" and NomeTabela "CLIENTE" give
                        // App\BaseCadastro\CLIENTE.sql. A file at that path overrides the
                        // STRINGSQL column.
                        string pathSql = _pathApp + "\\BaseCadastro\\" + NomeTabela + ".sql";
                         
                        if (File.Exists(pathSql))
                        {
                            Sql = File.ReadAllText(pathSql);
                        }
                        else
                        {
                            Sql = Draberix.Class.ConvertValue.ToString("STRINGSQL", ds);
                        }
                    }
                }
            }
            catch { }
        }

        public void geraCamposPesquisa()
        {
            // Unlike setDados, failures here are written to the event log.
            try
            {
                System.Data.DataSet ds = _db.AsDataset("SELECT * FROM CFG_BASECADASTROITENS WHERE IDBASECADASTRO = " + idBaseCadastro.ToString());

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The list is replaced only when item rows exist; with none, the earlier
                        // list is kept.
                        this.ListaCampos = new List<Campos>();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            Campos camp = new Campos();
                            camp.IdBaseCadastroItens = Draberix.Class.ConvertValue.ToInt("IDBASECADASTROITENS", i, ds);
                            camp.DescricaoTela = Draberix.Class.ConvertValue.ToString("DESCRICAOCAMPOTELA", i, ds);
                            camp.DescricaoBanco = Draberix.Class.ConvertValue.ToString("DESCRICAOCAMPOBANCO", i, ds);
                            camp.Tipo = Draberix.Class.ConvertValue.ToString("TIPOCAMPO", i, ds);
                            camp.Tamanho = Draberix.Class.ConvertValue.ToInt("TAMANHOCAMPO", i, ds);
                            camp.Alinhamento = Draberix.Class.ConvertValue.ToString("ALINHAMENTO", i, ds);
                            camp.IsCentralObject = Draberix.Class.ConvertValue.ToBool("CENTRALOBJECT", i, ds);
                            this.ListaCampos.Add(camp);
                        }
                    }
                }
            }
            catch (Exception ex) { logEvents.Save("Ocorreu um erro ao gerar os campos de pesquisa na classe ConfigBaseCadastro\nSrc:" + ex.Source, ex); }
        }
    }
}
