/*
 * A read-only dialog that lists the error messages for products with invalid barcodes. The
 * constructor stores the helper and the product list, and adds the messages to listBox1 in the
 * order given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Draberix.Database;

/*
 * Este Form será aberto quando houver produtos com códigos de barras inválidos.
 */

namespace Draberix.Solus.EnviaProdPDV {
    public partial class frmProdCodBarrasInvalidos : Form
    {
        private List<FuncoesSynoza.ParamProd> p;
        private FuncoesSynoza fnc;
        private Boolean validacaoVendaEletronica;
        public bool todosProdutos = false;

        public frmProdCodBarrasInvalidos(FuncoesSynoza fnc, List<FuncoesSynoza.ParamProd> p, List<string> msgsErro) {
            InitializeComponent();
            lblTitulo.Text = "Produtos com Código de Barras inválidos";
            this.fnc = fnc;
            this.p = p;
            foreach (string s in msgsErro)
                listBox1.Items.Add(s);
        }
    }
}
