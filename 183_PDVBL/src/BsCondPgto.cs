/*
 * Groups a payment condition's table rows with its MdCondicaoPgto model. _CondPgto is a separate
 * plain holder for installment count, due-day array, surcharge and discount percentages, and a
 * description.
 */
using Draberix.Solus.GF;
using PDV.DL.Tabelas;

namespace PDV.BL {
    public class BsCondPgto {
        public cad_cond_pgto CondPgto { get; set; }
        public cad_cond_pgto_parcela CondPgtoParcelas { get; set; }
        public MdCondicaoPgto CondicaoPagto { get; set; }

        public BsCondPgto() {
            CondicaoPagto = new MdCondicaoPgto(decimal.Zero);
        }
    }

    public class _CondPgto {
        public int QtdeParc;
        public int[] Vnc;
        public decimal PercAcrescimo, PercDesconto;
        public string Descricao;
    }
}
