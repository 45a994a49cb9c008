using System;
using System.Collections.Generic;
namespace Draberix.Solus.Financeiro.ML
{
    public class Parcelas
    {
        #region Construtor
        /// <summary>
        /// -1 in IdParc, CodCond and IdxForma marks them as not yet set, distinct from a valid
        /// index or code of 0.
        /// </summary>
        public Parcelas()
        {
            IdParc = -1;
            NumParcelas = 0;
            CodCond = -1;
            VlrVariacao = decimal.Zero;
            VlrParcelaFin = decimal.Zero;
            VlrTotalParcela = decimal.Zero;
            // default(DateTime) is 01/01/0001 00:00, not today, so an unset due date sorts before
            // any real one.
            DtVencimento = default(DateTime);
            // ObjCheque and ObjRateios start as new objects, so callers can fill cheque data or
            // add rateios without a null check. They stay non-null only until null is assigned
            // through a setter.
            ObjCheque = new Cheque();
            // NumTitulo starts null, not as an empty string.
            NumTitulo = null;
            IdxForma = -1;
            ObjRateios = new List<Rateios>();
            NrSequenciaParcela = 0;
            // A new parcel starts as ABERTO until its status is changed.
            EnmStatusFinanceiro = Solus.Financeiro.DO.enmStatusFin.ABERTO;
        }
        #endregion

        #region Propriedades
        private Int32 _idParc;
        /// <summary>
        /// ID da linha da coleção, não define o ID da parcela
        /// </summary>
        public Int32 IdParc
        {
            get { return _idParc; }
            set { _idParc = value; }
        }

        private Int32 _idxForma;
        /// <summary>
        /// Individualização da forma de pagamento, suas parcelas e informações adicionais como rateios, etc.
        /// </summary>
        public Int32 IdxForma
        {
            get { return _idxForma; }
            set { _idxForma = value; }
        }
        

        private Int32 _numParcelas;
        /// <summary>
        /// Número de parcelas, 1 = á vista, 2, 3, ,4, .... Apenas copiado da tela para a coleção de pagamentos
        /// </summary>
        public Int32 NumParcelas
        {
            get { return _numParcelas; }
            set { _numParcelas = value; }
        }

        private Int32 _codCond;
        /// <summary>
        /// C.Cond do tipo de pagamento escolhido na tela, obtido pelo F1
        /// </summary>
        public Int32 CodCond
        {
            get { return _codCond; }
            set { _codCond = value; }
        }

        private decimal _vlrTotalParcela;
        /// <summary>
        /// Valor total da parcela, que é pago pelo cliente -  e inclui as taxas e todos os encargos que o tipo de pagamento pode ter
        /// </summary>
        public decimal VlrTotalParcela
        {
            get { return _vlrTotalParcela; }
            set { _vlrTotalParcela = value; }
        }

        private decimal _vlrParcelaFin;
        /// <summary>
        /// Valor da parcela, essa variável guarda o valor da parcela do ponto de vista financeiro. É usada para gerar o financeiro (contas recebidas/pagas) excluindo os encargos 
        /// </summary>
        public decimal VlrParcelaFin
        {
            get { return _vlrParcelaFin; }
            set { _vlrParcelaFin = value; }
        }

        private decimal _vlrVariacao;
        /// <summary>
        /// Parte da taxa empregada pelo tipo de pagamento para incluir no justo valor, que é a variação, não o restante dividido, e pertencente ao tipo de pagamento que suporta o justo valor, e não o cliente
        /// </summary>
        public decimal VlrVariacao
        {
            get { return _vlrVariacao; }
            set { _vlrVariacao = value; }
        }

        private DateTime _dtVencimento;
        /// <summary>
        /// DtVencimento da parcela
        /// </summary>
        public DateTime DtVencimento
        {
            get { return _dtVencimento; }
            set { _dtVencimento = value; }
        }

        private Cheque _objCheque;
        /// <summary>
        /// OBjeto referente a forma de pagamaneto cheque, caso o tipo de pagamento for cheque gera referencia a este obj para recuperar informações para depois incluir no financeiro e no banco de dados relativo a pagamento por cheque, informações complementares a um pagamento por cheque 
        /// </summary>
        internal Cheque ObjCheque
        {
            get { return _objCheque; }
            set { _objCheque = value; }
        }

        private string _numTitulo;
        /// <summary>
        /// C.Titulo da parcela, procedente da venda, PEDIDO.CODVENDA
        /// </summary>
        public string NumTitulo
        {
            get { return _numTitulo; }
            set { _numTitulo = value; }
        }

        /// <summary>
        /// The list is handed out by reference through both getter and setter. Changes made through
        /// one holder are seen by every object sharing the same list.
        /// </summary>
        private List<Rateios> _objRateios;
        /// <summary>
        /// Coleção de Rateios para os Centros De Custo e Planos de Contas
        /// </summary>
        public List<Rateios> ObjRateios
        {
            get { return _objRateios; }
            set { _objRateios = value; }
        }

        private Int32 _nrSequenciaParcela;
        /// <summary>
        /// Número da Parcela no contas a receber.
        /// </summary>
        public Int32 NrSequenciaParcela
        {
            get { return _nrSequenciaParcela; }
            set { _nrSequenciaParcela = value; }
        }

        private Solus.Financeiro.DO.enmStatusFin _enmStatusFinanceiro;
        /// <summary>
        /// Enumerado que indica o status do título no contas a pagar ou receber
        /// </summary>
        public Solus.Financeiro.DO.enmStatusFin EnmStatusFinanceiro
        {
            get { return _enmStatusFinanceiro; }
            set { _enmStatusFinanceiro = value; }
        }
        #endregion
    }
}
