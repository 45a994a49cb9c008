using Draberix.Forms;
using System;
using Global = Draberix.Solus.Global;

namespace Draberix.Solus
{
    /// <summary>
    /// Static entry points that open quick-view and lookup forms against the shared Global.Dados
    /// connections.
    /// </summary>
    public class Consultar
    {
        /// <summary>
        /// Exibe dados do cliente em forma de formulário;
        /// </summary>
        /// <param name="aCodCliente">Código do cliente</param>
        public static void ConsultaRapidaDeCliente(int aCodCliente)
        {
            // The form reads the customer through Global.Dados.db, so that connection must be set
            // up before this is called.
            frmConsultaRapidaCliente.Run(aCodCliente, Global.Dados.db);

        }

        /// <summary>
        /// Exibe dados de colaborador em formulário;
        /// </summary>
        /// <param name="aCodColaborador">Código do colaborador</param>
        public static void ConsultaRapidaDeColaborador(int aCodColaborador)
        {
            frmConsultaRapidaColaborador.Run(aCodColaborador, Global.Dados.db);

        }

        /// <summary>
        /// Exibe o formulário de consulta de produto
        /// </summary>
        /// <param name="aTipoEstoque"><c>aTipoEstoque</c> serve para configurar se o Agrupamento (requisição de transferência) e a Troca (requisição interna) devem aparecer na consulta.</param>
        /// <param name="idOrigem">Id Origem do produto</param>
        public static void Produto(int aTipoEstoque, int idOrigem)
        {
            // The form is disposed as soon as Confirmed returns, so nothing on it can be read
            // afterwards. idOrigem is accepted but never passed to the form.
            using(frmConsultarProduto frm = new frmConsultarProduto(Draberix.Solus.Global.Dados.db, Draberix.Solus.Global.Dados.dbu, aTipoEstoque))
                frm.Confirmed();
        }

        /// <summary>
        /// Exibe o formulário de consulta de produto pelo código de barra
        /// </summary>
        /// <param name="aCodBarra">Código de barra do produto</param>
        /// <param name="aTipoEstoque"><c>aTipoEstoque</c> serve para configurar se o Agrupamento (requisição de transferência) e a Troca (requisição interna) devem aparecer na consulta.</param>
        /// <param name="idOrigem">Id Origem do produto</param>
        public static void Produto(string aCodBarra, int aTipoEstoque, int idOrigem)
        {
            // A null or empty barcode falls back to the plain lookup filtered only by stock type.
            if (!String.IsNullOrEmpty(aCodBarra))
            {
                using (frmConsultarProduto frm = new frmConsultarProduto(Draberix.Solus.Global.Dados.db, Draberix.Solus.Global.Dados.dbu, aCodBarra, aTipoEstoque))
                    frm.Confirmed();
            }
            else
                Produto(aTipoEstoque, idOrigem);
        }
    }
}
