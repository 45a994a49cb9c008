/*
 * Shows the stock quantities of one product, looked up by barcode, in an owner-drawn list view,
 * then raises OnFill with the loaded list. PesquisaMultiplosEstoques has to be called first: it
 * stores the connection and helpers, builds the parameters once, and for a non-empty barcode calls
 * CarregaEstoqueAtual. That method rebuilds _EstoqueAtual and _decEstoqueTotal, then
 * AtualizaListEstoqueAtual redraws the list. When neither the sales nor the purchase parameters
 * name a stock type, one "ESTOQUE ATUAL" row read from CDPRODUTOS is shown instead of rows per
 * stock type.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Draberix.Solus.Param;
using Draberix.Database;
using Draberix.Class;
using Draberix.Log_Events;

namespace Draberix.Solus.dbControls
{
    /// <summary>
    /// Draberix Estoque Pesquisa Multíplos Estoques
    /// </summary>
    public partial class talsatorPesquisaMultiplosEstoques : UserControl
    {
        //Variáveis privadas
        private System.ComponentModel.IContainer components = null;
        private DatabaseConnection _db = null;
        private dbUtils _dbu = null;
        /// <summary>
        /// Built from the first connection passed in and reused on later calls, even when another
        /// connection is given.
        /// </summary>
        private Parametros _par = null;
        private LogEvents _le = new LogEvents();
        /// <summary>
        /// OnFill handlers get this same list instance, so a later search changes what they hold.
        /// </summary>
        private List<cls_Estoque> _EstoqueAtual = new List<cls_Estoque>();
        private string _CodBarra = String.Empty;
        /// <summary>
        /// Sum of Qtde over the loaded rows, exposed by EstoqueTotal.
        /// </summary>
        private decimal _decEstoqueTotal = 0;

        public talsatorPesquisaMultiplosEstoques()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            // Only the view is emptied; _EstoqueAtual and the total keep their last values.
            lstEstoquesAtuais.Clear();
            DoClear();
        }

        private void DoClear()
        {
            if (OnClear != null) this.OnClear();
        }

        //Eventos
        public event FillEventHandler OnFill = null;
        public event ClearEventHandler OnClear = null;

        private void DoFill()
        {
            if (OnFill != null) this.OnFill(_EstoqueAtual);
        }

        /// <summary>
        /// Builds a format mask with value decimal places, e.g. 3 gives "#,##0.000" and 0 leaves
        /// "#,##0." with no digits after the point.
        /// </summary>
        private string RetMascara(int value)
        {
            string str = "#,##0.";
            for (int c = 0; c <= value - 1; c++)
            {
                str += "0";
            }
            return str;
        }

        private void AtualizaListEstoqueAtual()
        {
            lstEstoquesAtuais.Clear();

            lstEstoquesAtuais.AddColumn("Tipo de Estoque", 300, HorizontalAlignment.Left);
            // Needs _par, which is set only in PesquisaMultiplosEstoques before any load reaches
            // here.
            lstEstoquesAtuais.AddColumn("Qtde", 100, RetMascara(_par.Geral.DigitsQtde), HorizontalAlignment.Right);

            for (int i = 0; i <= _EstoqueAtual.Count - 1; i++)
            {
                string[] columnsValue = new string[2];
                columnsValue[0] = _EstoqueAtual[i].Descricao;
                columnsValue[1] = _EstoqueAtual[i].Qtde.ToString();

                lstEstoquesAtuais.AddItems(columnsValue);
            }

            // Raised after the rows are added, even when the list is empty.
            this.DoFill();
        }

        private void CarregaEstoqueAtual()
        {
            // Resetting here keeps repeated searches from adding to earlier results.
            _decEstoqueTotal = 0;
            _EstoqueAtual.Clear();

            DataSet ds;
            int iRow;
            cls_Estoque oEstoque;

            if (_par.Vendas.IdCdTipoEstoque > 0 || _par.Compras.IdCdTipoEstoque > 0)
            {
                ds = _db.AsDataset("SELECT E.IDCDTIPOESTOQUE, E.QTDE, T.DESCRICAO " +
                                    " FROM CDESTOQUE E " +
                                    " INNER JOIN CDTIPOESTOQUE T ON (T.IDCDTIPOESTOQUE = E.IDCDTIPOESTOQUE) " +
                                    " WHERE E.CODBARRA = " + _dbu.QuotedStr(_CodBarra), "CDESTOQUE");

                // With no rows, the list ends up with headers only and the total stays 0.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (iRow = 0; iRow <= ds.Tables[0].Rows.Count - 1; iRow++)
                    {
                        oEstoque = new cls_Estoque();
                        oEstoque.IdCdTipoEstoque = ConvertValue.ToInt("IDCDTIPOESTOQUE", iRow, ds);
                        oEstoque.Qtde = ConvertValue.ToDecimal("QTDE", iRow, ds);
                        oEstoque.Descricao = ConvertValue.ToString("DESCRICAO", iRow, ds);
                        // e.g. rows of 5 and 2.5 give a total of 7.5.
                        _decEstoqueTotal += oEstoque.Qtde;

                        _EstoqueAtual.Add(oEstoque);
                    }
                }
            }
            else
            {
                oEstoque = new cls_Estoque();
                oEstoque.IdCdTipoEstoque = 0;

                // If the query fails, the error is logged, Qtde stays 0, and the row is still
                // added.
                try
                {
                    oEstoque.Qtde = _db.SQL("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = " + _dbu.QuotedStr(_CodBarra)).ToDecimal();
                }
                catch (Exception f)
                {
                    _le.Save("Erro em Draberix.Solus.dbControls, talsatorPesquisaMultiplosEstoques.cs, Method: CarregaEstoqueAtual,  linha 160, original_msg: " + f.Message);
                }

                oEstoque.Descricao = "ESTOQUE ATUAL";
                _decEstoqueTotal += oEstoque.Qtde;

                _EstoqueAtual.Add(oEstoque);
            }

            this.AtualizaListEstoqueAtual();
        }

        // Propriedades
        public decimal EstoqueTotal
        {
            get { return _decEstoqueTotal; }
        }

        public void PesquisaMultiplosEstoques(string aCodBarra, DatabaseConnection aDatabase, dbUtils aDbUtils)
        {
            _db = aDatabase;
            _dbu = aDbUtils;
            _CodBarra = aCodBarra;

            // The fields are already overwritten when this returns, so a call with a null
            // connection replaces the earlier one without loading anything.
            if (_db == null || _dbu == null) return;

            if (_par == null)
            {
                _par = new Parametros(aDatabase);
                _par.Geral.Open();
                _par.Compras.Open();
                _par.Vendas.Open();
            }

            // An empty barcode leaves the current list and total unchanged.
            if (!String.IsNullOrEmpty(_CodBarra)) this.CarregaEstoqueAtual();
        }
    }

    /// <summary>
    /// Receives the list just loaded by CarregaEstoqueAtual.
    /// </summary>
    public delegate void FillEventHandler(List<cls_Estoque> TiposEstoques);
    public delegate void ClearEventHandler();
}
