using System;
using System.Collections.Generic;
using Draberix.Solus.GB;

namespace PDV.BL.Classes
{
    /// <summary>
    /// A return voucher (CDDEVOLUCAO) being used as payment in a sale, with its returned items.
    /// </summary>
    public class DadosDevolucao
    {
        public int Codigo { get; set; }
        public string Status { get; set; }
        public string Obs { get; set; }
        public decimal ValorTransacoes { get; set; }
        public decimal ValorRestanteOperacao { get; set; }
        public decimal ValorNecessarioOperacao { get; set; }
        public int CodFormaOperacao { get; set; }
        public int CodCondOperacao { get; set; }
        public List<DadosItemDevolucao> Itens { get; set; }

        public DadosDevolucao()
        {
            Itens = new List<DadosItemDevolucao>();
        }
    }

    /// <summary>
    /// One returned item of a voucher.
    /// </summary>
    public class DadosItemDevolucao
    {
        public string CodBarra { get; set; }
        public string Descricao { get; set; }
        public string Unidade { get; set; }
        public decimal Qtde { get; set; }
        public decimal VlrVenda { get; set; }
        public decimal VlrTotal { get; set; }
        public string Observacao { get; set; }
        public MdBuscaProd BuscaProd { get; set; }
    }
}
