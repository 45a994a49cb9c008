/*
 * Window that reads a document or card number on the display control and, on Enter, asks GBL to
 * put the matching customer on the current sale. Card mode accepts only a customer that
 * GBL.PedeCliBanco finds. Document mode falls back to an unregistered consumer unless ConsultaCli
 * is set. Cabecalho, ExibeCpfCnpj, PermiteEsc and TelaTransparente are read when the window loads
 * or when SetTransparentBackground runs, so set them before showing it. The caller reads
 * DialogResult: true when a customer was set, false when Esc is allowed and pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PDV.BL;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Asks the sale's customer: by CPF/CNPJ (the walk-in consumer's document when no registered
    /// customer has it) or by card number (a registered customer only). The customer found is put
    /// on the sale by GBL.PedeCliBanco / GBL.PreencheConsumidorVenda.
    /// </summary>
    public partial class FrmPedeCliente : Window
    {
        public enum TipoBuscaCli { Codigo, CPF, CNPJ, CARTAO }

        private readonly bool pedeDocumento;
        private readonly bool pedeCartao;

        public bool PermiteEsc { get; set; }
        public string Cabecalho { get; set; }
        public bool ExibeCpfCnpj { get; set; }
        public bool EscRemoveCpf { get; set; }
        public bool TelaTransparente { get; set; }
        public bool ConsultaCli { get; set; }

        public FrmPedeCliente(bool pedeDocumento, bool pedeCartao = false)
        {
            // Registers this instance globally as soon as it is constructed, even before its
            // controls exist.
            GBL.FrmPedeClienteREF = this;
            this.pedeDocumento = pedeDocumento;
            this.pedeCartao = pedeCartao;
            InitializeComponent();
        }

        /// <summary>As FrmVendedor: a transparent window needs WindowStyle.None before it is shown.</summary>
        public void SetTransparentBackground()
        {
            // Transparency is reset first, so calling this with TelaTransparente false leaves an
            // opaque window.
            AllowsTransparency = false;
            if (TelaTransparente)
            {
                WindowStyle = WindowStyle.None;
                ucLogoDraberix.Visibility = Visibility.Hidden;
                AllowsTransparency = true;
                System.Windows.Media.Brush b = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                b.Opacity = 0;
                Background = b;
            }
        }

        private void frmPedeCliente_Loaded(object sender, RoutedEventArgs e)
        {
            ucDisplayCliente.txtDisplayTop.Text = Cabecalho;
            if (ExibeCpfCnpj)
                ucDisplayCliente.DisplayInput = bsPdv.VendaPdv.cadClienteVenda.Cpf.IsNotNullOrEmpty() ? bsPdv.VendaPdv.cadClienteVenda.Cpf : bsPdv.VendaPdv.cadClienteVenda.Cnpj;
            ucDisplayCliente.Focus();
        }

        private void ucDisplayCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                e.Handled = true;
                // Keeps only letters and digits, so a typed 123.456.789-00 becomes an 11-character
                // value; an empty result leaves the window open.
                string valor = new string((ucDisplayCliente.DisplayInput ?? "").Where(char.IsLetterOrDigit).ToArray());
                if (valor == "")
                    return;
                // Card mode applies when pedeCartao is set or pedeDocumento is not, so the
                // constructor flags decide the branch.
                if (pedeCartao || !pedeDocumento)
                {
                    // By card: only a registered customer is accepted.
                    if (GBL.PedeCliBanco(TipoBuscaCli.CARTAO, valor) != "")
                        DialogResult = true;
                    else if (!bsPdv.VendaPdv.cadClienteVenda.Cadastrado)
                        GBL.ExibirTelaMsg(new List<string> { "Cliente não encontrado." });
                    return;
                }
                // Length decides the search kind: 11 characters search as CPF, 14 as CNPJ, and
                // anything over 11 counts as CNPJ.
                TipoBuscaCli tipo = valor.Length > 11 ? TipoBuscaCli.CNPJ : TipoBuscaCli.CPF;
                if (GBL.PedeCliBanco(tipo, valor) == "" && !bsPdv.VendaPdv.cadClienteVenda.Cadastrado)
                {
                    if (ConsultaCli)
                    {
                        GBL.ExibirTelaMsg(new List<string> { "Cliente não encontrado." });
                        return;
                    }
                    // When nothing is found and this is not a lookup, the typed document goes on
                    // the sale as an unregistered consumer, tagged with the enum name CPF or CNPJ.
                    GBL.PreencheConsumidorVenda(null, valor, tipo.ToString(), false);
                }
                DialogResult = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value) && PermiteEsc)
            {
                e.Handled = true;
                if (EscRemoveCpf)
                    GBL.PreencheClienterVazioVenda();
                DialogResult = false;
            }
        }
    }
}
