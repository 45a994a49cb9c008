/*
 * Holds the data for one item of a promotion: the product, its regular and promotional prices, the
 * validity window, the promotion type and the buy/pay quantities. Each private field is exposed
 * through a plain get/set property with no validation, so nothing here keeps DATADE before DATAATE
 * or keeps prices and quantities non-negative. Assign copies the values from another instance into
 * this one through those same properties.
 */
using System;
using Draberix.Solus.Enums;

namespace Draberix.Solus
{
    public class CDPROMOCAOITEM
    {
        private int idItem;
        private decimal precoPromocional;
        private string codBarra;
        private string descricao;
        private int codpromo;
        /// <summary>
        /// Both dates default to the moment the object is built, so an unset window starts and ends
        /// at construction time. Each initializer reads Now separately, so the two values can
        /// differ by a few ticks.
        /// </summary>
        private DateTime datade = System.DateTime.Now;
        private DateTime dataate = System.DateTime.Now;
        /// <summary>
        /// Numeric fields start at zero. codBarra and descricao start as null, but status starts as
        /// an empty string, so STATUS never returns null unless a caller assigns it.
        /// </summary>
        private Decimal precovend = 0;
        private Decimal percentual = 0;
        private string status = "";
        private bool promo_sem_venc = false;
        /// <summary>
        /// A new item is of the DescontoSimples type until TipoPromocao is set.
        /// </summary>
        private Enums.enmTipoPromocao tipo_promocao = Enums.enmTipoPromocao.DescontoSimples;
        /// <summary>
        /// Both quantities stay zero until set, and no code here relates them to each other or to
        /// the prices.
        /// </summary>
        private decimal quantidade_levar = 0;
        private decimal quantidade_pagar = 0;
        private decimal preco_se_levar_2 = 0;
        private decimal preco_se_levar_3 = 0;

        public CDPROMOCAOITEM()
        {
        }

        //IT_ID
        public int IDITEM
        {
            get { return idItem; }
            set { idItem = value; }
        }

        //IT_NOVOPRECO
        public decimal PRECOPROMOCIONAL
        {
            get { return precoPromocional; }
            set { precoPromocional = value; }
        }

        //PROD_CODBARRA
        public string CODBARRA
        {
            get { return codBarra; }
            set { codBarra = value; }
        }

        //PROD_NOME
        public string DESCRICAO
        {
            get { return descricao; }
            set { descricao = value; }
        }

        //PROM_ID
        public int CODPROMO
        {
            get { return codpromo; }
            set { codpromo = value; }
        }

        //PROM_INICIO
        public DateTime DATADE
        {
            get { return datade; }
            set { datade = value; }
        }

        //PROM_FIM
        public DateTime DATAATE
        {
            get { return dataate; }
            set { dataate = value; }
        }

        //PROD_PRECO
        public decimal PRECOVEND
        {
            get { return precovend; }
            set { precovend = value; }
        }

        //PROD_PROMOCAO_PERMISSAO
        public decimal PERCENTUAL
        {
            get { return percentual; }
            set { percentual = value; }
        }

        //Status da promoção se esta em promoção ou não
        public string STATUS
        {
            get { return status; }
            set { status = value; }
        }

        //Se é promoção sem Vencimento
        public bool PROMO_SEM_VENC
        {
            get { return promo_sem_venc; }
            set { promo_sem_venc = value; }
        }

        //Tipo de Promoção ou Desconto
        public Enums.enmTipoPromocao TipoPromocao
        {
            get { return tipo_promocao; }
            set { tipo_promocao = value; }
        }

        //Quantidade a pagar
        public decimal QuantidadePagar
        {
            get { return quantidade_pagar; }
            set { quantidade_pagar = value; }
        }

        //Quantidade a Levar
        public decimal QuantidadeLevar
        {
            get { return quantidade_levar; }
            set { quantidade_levar = value; }
        }
        
        /// <summary>
        /// A plain stored value, zero by default. This class reads and writes it only here and in
        /// Assign.
        /// </summary>
        public decimal PRECO_SE_LEVAR_2
        {
            get { return preco_se_levar_2; }
            set { preco_se_levar_2 = value; }
        }

        public decimal PRECO_SE_LEVAR_3
        {
            get { return preco_se_levar_3; }
            set { preco_se_levar_3 = value; }
        }

        /// <summary>
        /// Copies all sixteen properties from tb, one by one through the setters. Strings are
        /// copied by reference. A null tb throws a NullReferenceException on the first read, before
        /// any field changes.
        /// </summary>
        public void Assign(CDPROMOCAOITEM tb)
        {
            this.IDITEM = tb.IDITEM;
            this.PRECOPROMOCIONAL = tb.PRECOPROMOCIONAL;
            this.CODBARRA = tb.CODBARRA;
            this.DESCRICAO = tb.DESCRICAO;
            this.CODPROMO = tb.CODPROMO;
            this.DATADE = tb.DATADE;
            this.DATAATE = tb.DATAATE;
            this.PRECOVEND = tb.PRECOVEND;
            this.PERCENTUAL = tb.PERCENTUAL;
            this.STATUS = tb.STATUS;
            this.PROMO_SEM_VENC = tb.PROMO_SEM_VENC;
            this.TipoPromocao = tb.TipoPromocao;
            this.QuantidadeLevar = tb.QuantidadeLevar;
            this.QuantidadePagar = tb.QuantidadePagar;
            this.PRECO_SE_LEVAR_2 = tb.PRECO_SE_LEVAR_2;
            this.PRECO_SE_LEVAR_3 = tb.PRECO_SE_LEVAR_3;
            
        }
        
    }
}
