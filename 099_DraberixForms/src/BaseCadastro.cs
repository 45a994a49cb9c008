using System;
using System.Windows.Forms;
using Draberix.Params;
using Draberix.Database;
using Draberix.Models;
using Draberix.Dialog;
using Draberix.Log_Events;

namespace Draberix.Forms
{
    /// <summary>
    /// Classe estática que representa o formulário mais utilizado na maioria dos
    /// cadastros do sistema, o formulário de Pesquisa e Manutenção.
    /// </summary>
    public static class BaseCadastro
    {
        /// <summary>
        /// Instrução SQL compartilhada pelas pesquisas do formulário de cadastro.
        /// </summary>
        public static string Sql
        {
            get { return _sql; }
            set { _sql = value; }
        }

        private static Draberix.Log_Events.LogEvents log = new Draberix.Log_Events.LogEvents();
        private static bool exibePainelAuxiliar = false;        

        /// <summary>
        /// Método principal de chamada do frmBaseCadastro do DRABERIX
        /// </summary>
        /// <param name="oFormulario">Formulário selecionado pelo usuário para realizar a inclusão, alteração ou exclusão dos dados</param>
        /// <param name="db">Classe de conexão com a BD utilizada por todo o sistema</param>
        /// <param name="oTexto">Texto exibido no formulário</param>
        /// <param name="exibePainelAux">Indica se o painel auxiliar é exibido</param>
        /// <param name="exibeEstatisticas">Indica se as estatísticas são exibidas</param>
        /// <param name="oPathApp">Guarda o caminho físico da aplicação rodando no disco local do usuário</param>
        public static void Run(mdlBaseRegister oFormulario, DatabaseConnection db, String oTexto, bool exibePainelAux, bool exibeEstatisticas, String oPathApp)
        {
            // Any startup failure, including one thrown while the dialog is open, is only logged
            // here, so the caller gets no exception or result to show that the window never
            // appeared.
            try
            {
                // These values go into static fields shared by every caller, so each call replaces
                // the previous form, connection and caption. They stay set after the dialog
                // closes.
                exibePainelAuxiliar = exibePainelAux;
           
                _objForm = oFormulario;
                _db = db;
                _textoForm = oTexto;
                
                // The settings are rebuilt on every call from the current connection, form and
                // application path. Nothing from an earlier call is reused.
                objConfig = new ConfigBaseCadastro(_db, _objForm, oPathApp);

                if (objConfig != null)
                {
                    frmBaseCadastro frmBase = new frmBaseCadastro(_db, _textoForm, objConfig, exibePainelAuxiliar, exibeEstatisticas);
                    // This blocks until the user closes the window, so Run returns only after the
                    // whole search-and-maintenance session ends.
                    frmBase.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                log.Save("Ocorreu um erro ao tentar iniciar o método principal de BaseCadastro!\nSrc:" + ex.Source, ex);
            }
        }
        private static DatabaseConnection _db;
        private static mdlBaseRegister _objForm;
        private static string _sql;
        private static string _nomeTabela;
        private static string _textoForm;
        private static ConfigBaseCadastro objConfig;
    }
}
