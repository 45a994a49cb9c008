/*
 * Plain data holders for a cash-register closing, with no logic of their own. FechamentoCaixa
 * extends _FechamentoCaixa with the closing id, PDV, operator, dates and totals, an embedded
 * _VendaPDV written as a separate VDA file, and lists typed with _FormasFechamento and
 * _ItemFechamentoCaixa. FormasFechamento and ItemFechamentoCaixa declare similar fields under
 * names without the underscore.
 */
using ClsSerializar;
using Draberix.Framework.Core;
using System;
using System.Collections.Generic;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public class FormasFechamento
    {
        public int CodForma { get; set; }
        public string Descricao { get; set; }
        public decimal VlrForma { get; set; }
        public decimal VlrSangria { get; set; }
        public decimal VlrSuprimento { get; set; }
        public decimal VlrInformado { get; set; }
        public decimal VlrSupriemnto { get; set; }
        public decimal VlrTotalRecargaForma { get; set; }
        public decimal VlrTotalVendaForma { get; set; }
    }

    public class ItemFechamentoCaixa
    {
        public int IDRef { get; set; }
        public string Tipo { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public decimal QtdVendido { get; set; }
        public decimal QtdInformado { get; set; }
    }

    public class FechamentoCaixa : _FechamentoCaixa
    {
        public int ID { get; set; }
        /// <summary>
        /// Created with the object, but RecuperarFechamentosCaixa replaces it with a new _VendaPDV
        /// for each closing.
        /// </summary>
        public _VendaPDV VDA = new _VendaPDV();
        public int idPDV { get; set; }
        public int CodOperador { get; set; }
        public decimal TotalAbertura { get; set; }
        public decimal TotalSangria { get; set; }
        public decimal TotalSuprimento { get; set; }
        public decimal TotalAcrescimo { get; set; }
        public decimal TotalDesconto { get; set; }
        public decimal VlrInfoOperador { get; set; }
        public decimal TotalContraVale { get; set; }
        public decimal TotalCancelados { get; set; }
        public decimal NrCancelamentos { get; set; }
        public decimal TotalCancelamentoItem { get; set; }
        public DateTime dtMovto { get; set; }
        public DateTime dtFechamento { get; set; }
        /// <summary>
        /// Total de Operações Realizadas com a venda
        /// </summary>
        public decimal TotalRecargaCelular { get; set; }
        /// <summary>
        /// No initializer: Formas and ItensFechamento stay null until the loader creates them.
        /// </summary>
        public List<_FormasFechamento> Formas { get; set; }
        public List<_ItemFechamentoCaixa> ItensFechamento { get; set; }
    }
}
