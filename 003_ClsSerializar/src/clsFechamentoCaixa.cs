/*
 * _FechamentoCaixa holds per-closing totals and three lists: one _FormasFechamento per payment
 * form, _ItemFechamentoCaixa entries and _ItemVendidosFechamentoCaixa product lines. Two totals
 * are computed on each read, not stored. TotalVendas sums the forms' sale values, and TotalCaixa
 * combines it with the stored totals. The three enums give positional numbers to the closing, form
 * and item fields.
 */
using System;
using System.Collections.Generic;

namespace ClsSerializar
{
    [Serializable()]
    public class _FormasFechamento
    {
        public Int32 CodForma = 0;
        public String Descricao = "";
        public Decimal VlrForma = 0; //Baixada
        public Decimal VlrPago = 0;
        public Decimal VlrInformado = 0;
        public Decimal VlrSangria = 0;
        public Decimal VlrSuprimento = 0;
        public decimal VlrTotalVendaForma = 0;
        public decimal VlrTotalRecargaForma = 0;
    }

    [Serializable()]
    public class _FechamentoCaixa
    {
        public Int32 idPDV = 0;
        /// <summary>
        /// dtFechamento defaults to creation time. dtMovto has no initializer and stays
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime dtFechamento = DateTime.Now;
        public DateTime dtMovto;
        /// <summary>
        /// Sums VlrTotalVendaForma over Formas on every read. An empty list gives 0, and a null
        /// Formas throws.
        /// </summary>
        public Decimal TotalVendas
        {
            get
            {
                Decimal Total = 0;
                for (Int32 i = 0; i < Formas.Count; i++)
                {
                    Total += Formas[i].VlrTotalVendaForma;
                }
                return Total;
            }
        }
        /// <summary>
        /// Example: with 500 in sales, 50 suprimento, 0 contra-vale, 100 abertura, 20 recarga, 30
        /// baixa and 200 sangria, the result is 500 + 50 + 0 + 100 + 20 + 30 − 200 = 500.
        /// TotalTroco, TotalDesconto, TotalAcrescimo and the cancellation totals take no part.
        /// </summary>
        public Decimal TotalCaixa
        {
            get
            {
                return this.TotalVendas + this.TotalSuprimento + this.TotalContraVale + this.TotalAbertura + this.TotalRecargaCelular + this.TotalBaixaTitulos - this.TotalSangria;
            }
        }
        public Decimal TotalSuprimento = 0;
        public Decimal TotalAbertura = 0;
        public Decimal TotalTroco = 0;
        public Decimal TotalSangria = 0;
        public Decimal TotalContraVale = 0;
        public Decimal TotalRecargaCelular = 0;
        public Decimal TotalDesconto = 0;
        public Decimal TotalAcrescimo = 0;
        public Decimal TotalCancelados = 0;
        /// <summary>
        /// NrCancelamentos is a count stored as Decimal.
        /// </summary>
        public Decimal NrCancelamentos = 0;
        public Decimal VlrInfoOperador = 0;
        public Int32 CodOperador = 0;
        public Decimal TotalCancelamentoItem = 0;
        public decimal TotalBaixaTitulos = 0;
        public decimal TotalTrocoRecarga = 0;

        /// <summary>
        /// The lists start empty, not null, so TotalVendas works on a new instance; setting Formas
        /// to null makes it throw.
        /// </summary>
        public List<_FormasFechamento> Formas = new List<_FormasFechamento>();
        public List<_ItemFechamentoCaixa> ItensFechamento = new List<_ItemFechamentoCaixa>();
        public List<_ItemVendidosFechamentoCaixa>  ItemVendidosFechamento = new List<_ItemVendidosFechamentoCaixa>();
    }

    /// <summary>
    /// One entry with a type code and description, a reference id, a code, and quantities sold and
    /// informed; all values default to empty or 0.
    /// </summary>
    [Serializable()]
    public class _ItemFechamentoCaixa
    {
        private String tipo = "";
        public String Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }
        private String descricaoTipo = "";
        public String DescricaoTipo
        {
            get { return descricaoTipo; }
            set { descricaoTipo = value; }
        }
        private Int32 idRef = 0;
        public Int32 IDRef
        {
            get { return idRef; }
            set { idRef = value; }
        }
        private String descricao = "";
        public String Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
        private String codigo = "";

        public String Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        private Decimal qtdVendido = 0;

        public Decimal QtdVendido
        {
            get { return qtdVendido; }
            set { qtdVendido = value; }
        }
        private Decimal qtdInformado = 0;

        public Decimal QtdInformado
        {
            get { return qtdInformado; }
            set { qtdInformado = value; }
        }

    }

    /// <summary>
    /// A product line tying IDFECHAMENTO and CODPROD to a quantity and a stock figure. The backing
    /// fields have no initializer and start at 0.
    /// </summary>
    [Serializable()]
    public class _ItemVendidosFechamentoCaixa
    {
        private int _idfechamento;
        public int IDFECHAMENTO
        {
            get { return _idfechamento; }
            set { _idfechamento = value; }
        }

        private int _codProd;
        public int CODPROD
        {
            get { return _codProd; }
            set { _codProd = value; }
        }

        private decimal _quantidade;
        public decimal QUANTIDADE
        {
            get { return _quantidade; }
            set { _quantidade = value; }
        }

        private decimal _estoqueAtualFechamento;
        public decimal ESTOQUEATUALFECHAMENTO
        {
            get { return _estoqueAtualFechamento; }
            set { _estoqueAtualFechamento = value; }
        }

    }

    /// <summary>
    /// Values are implicit, 0 to 17 by position, so inserting a member renumbers every member after
    /// it.
    /// </summary>
    public enum enmFECHAMENTO
    {
        PDV,
        DTFECHAMENTO,
        DTMOVTO,
        TOT_SUPRIMENTO,
        TOT_ABERTURA,
        TOT_TROCO,
        TOT_SANGRIA,
        TOT_CONTRAVALE,
        TOT_DESCONTO,
        TOT_ACRESCIMO,
        TOT_CANCELADOS,
        NR_CANCELAMENTOS,
        VLRINFORMADO,
        CODOPERADOR,
        TOTALCANCELAMENTOITEM,
        CODMOVIMENTO,
        TOT_RECARGA,
        TOT_BAIXATITULO
        //NOTA: Quando for acrescrentado algum item nesta lista
        //modificar a listagem de XML no _SrlArquivos
    }

    /// <summary>
    /// Member order differs from field order in _FormasFechamento: the sangria and suprimento
    /// members come last here.
    /// </summary>
    public enum enmFECHAMENTOFORMA
    {
        CODFORMA,
        DESCRICAO,
        VLRFORMA,
        VLRPAGO,
        VLRINFORMADO,
        VLRTOTALVENDAFORMA,
        VLRTOTALRECARGAFORMA,
        VLRSANGRIAFORMA,
        VLRSUPRIMENTOFORMA
    }

    public enum enmFECHAMENTOITEM
    {
        TIPOFECHAMENTO,
        IDREF,
        QTDEVENDIDO,
        QTDEINFORMADO
    }
}
