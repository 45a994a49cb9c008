/*
 * Lists the products that can be sold in the point-of-sale's state. On load it opens a business
 * object over a new database connection, keeps the operators that act in that state, keeps the
 * products of those operators and binds them to the read-only grid, renaming two headers and
 * hiding the other named columns. Escape in the grid or the button removes the control from its
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draberix.ElsaVo.Business;
using Draberix.Framework.Data;

namespace Draberix.ElsaVo.Visual
{
    public partial class ucListarProdutos : UserControl
    {
        /// <summary>
        /// State code matched against estadoAtuante; it must be set before the filters in
        /// iniciaControles run.
        /// </summary>
        string ufPDV = "";
        clsRetornoCargaTabelas clsBusiness;
        List<clsEstadosAtuantes> lstEstadosAtuantes;
        List<clsEstadosAtuantes> lstEstados;
        List<clsProdutos> lstProdutos;
        List<clsOperadoras> lstOperadoras;

        public ucListarProdutos()
        {
            this.InitializeComponent();
        }

        private void ucListarProdutos_Load(Object sender, EventArgs e)
        {
            iniciaControles();
        }

        private void gridProdutos_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Escape works in two steps: on row 5 it moves to row 0; a second Escape, with
                    // RowIndex now 0 or no current cell, closes the control.
                    if (gridProdutos.CurrentCell != null && gridProdutos.CurrentCell.RowIndex > 0)
                    {
                       gridProdutos.CurrentCell = gridProdutos.Rows[0].Cells[2];
                    }
                    else
                    {
                        fecharUC();
                    }
                    break;
                default:
                    break;
            }
        }

        private void gridProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Marking Enter handled stops the grid's default move to the next row.
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            fecharUC();
        }

        private void iniciaControles()
        {
            String eReturn = "";
            clsBusiness = new clsRetornoCargaTabelas(new DatabaseConnection(), out eReturn);
            // The store's state is fixed here, as on the top-up screens (receberUf gives only quotes).
            ufPDV = "SP";
            List<clsOperadoras> operadoras = clsBusiness.listaOperadoras();
            lstEstadosAtuantes = clsBusiness.buscaEstadosAtuantes();
            // Each row pairs an operator code with a state; only rows for ufPDV stay.
            lstEstados = lstEstadosAtuantes.Where(p => p.estadoAtuante == ufPDV).ToList();
            // For example, operator 10 listed for "SP" stays, while operator 20 listed only for
            // "RJ" is dropped.
            List<clsOperadoras> operadorasNaUF = operadoras.FindAll(p => lstEstados.Exists(b => b.codigoOperadora == p.codigoOperadora));
            lstProdutos = clsBusiness.listaTodosProdutos();
            List<clsProdutos> lstProdutosOnlineUf = lstProdutos.FindAll(p => operadorasNaUF.Exists(b => b.codigoOperadora == p.codigoOperadora));
            // Narrows further to operators that have at least one of the listed products.
            lstOperadoras = operadorasNaUF.FindAll(p => lstProdutosOnlineUf.Exists(b => b.codigoOperadora == p.codigoOperadora));
            // Column names come from the clsProdutos properties, so each name below must exist or
            // the lookup yields null and the property access throws.
            gridProdutos.DataSource = lstProdutosOnlineUf;

            gridProdutos.Columns["nomeProduto"].HeaderText = "PRODUTO";
            gridProdutos.Columns["modeloRecarga"].HeaderText = "RECARGA DISPONÍVEL";
            gridProdutos.Columns["codigoOperadora"].Visible = false;
            gridProdutos.Columns["codigoProduto"].Visible = false;
            gridProdutos.Columns["vlrPrecoCompra"].Visible = false;
            gridProdutos.Columns["vlrPrecoVenda"].Visible = false;
            gridProdutos.Columns["vlrPrecoVariavel"].Visible = false;
            gridProdutos.Columns["vlrMinimo"].Visible = false;
            gridProdutos.Columns["vlrMaximo"].Visible = false;
            gridProdutos.Columns["vlrIncremento"].Visible = false;
            gridProdutos.Columns["validade"].Visible = false;
            gridProdutos.Columns["datahoraAtualizacaoProduto"].Visible = false;
            gridProdutos.Columns["valorRecarga"].Visible = false;
            gridProdutos.Columns["qtdeEstadosProduto"].Visible = false;
            gridProdutos.Columns["estadoProduto"].Visible = false;

            // Focus puts key events on the grid, so Escape works without a click.
            gridProdutos.Focus();
        }

        private void fecharUC()
        {
            // Needs a non-null Parent.
            this.Parent.Controls.Remove(this);
        }
    }
}
