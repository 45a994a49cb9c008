/*
 * Holds one order line item in memory: product codes, quantity, prices, discount and surcharge,
 * seller, combo and assembly data, plus a list of add-on records of type bsPEDIDOITEMCOMPLEMENTO.
 * Each stored property is a plain wrapper over a backing field with a non-null default. Two
 * read-only properties are computed from the add-on list instead of stored. Assign copies scalar
 * values from another instance but leaves the add-on list alone, so a caller that needs the
 * add-ons copied must handle that list itself.
 */
namespace Draberix.Solus.Data
{
    using Draberix.Serialization;
    using System.Collections.Generic;
    using System.Linq;

    public class PEDIDOITEM
    {
        #region Variables
        /// <summary>
        /// Backing fields start at 0, an empty string or false, so a new item never returns null
        /// from its string properties unless a caller assigns null.
        /// </summary>
        private int _CODPEDIDOITEM = 0;
        private int _CODPEDIDO = 0;
        private string _CODBARRA = "";
        private int _CODPROD = 0;
        private int _CODGENERO = 0;
        private int _CODGRUPO = 0;
        private int _CODSUBGRUPO = 0;
        private string _DESCRICAO = "";
        private decimal _QTDE = 0;
        private decimal _PRECOCUST = 0;
        private decimal _PRECOVEND = 0;
        /// <summary>
        /// Kept apart from PRECOVEND and PRECOVENDORIG; Assign copies it straight from the source's
        /// field.
        /// </summary>
        private bool _PRECOVENDMODIFICADO = false;
        private decimal _TOTALITEM = 0;
        private string _OBS = "";
        private decimal _PERDESC = 0;
        private decimal _VLRDESC = 0;
        private decimal _PERACRES = 0;
        private decimal _VLRACRES = 0;
        private string _UNIDADE = "";
        private int _CODVENDEDOR = 0;
        private decimal _PRECOVENDORIG = 0;
        private decimal _COMISSAO = 0;
        private string _STATUS = "";
        private bool _MONTAGEM = false;
        private decimal _QTD_DEVOLVIDA = 0;
        private string _RECEITA = "";
        private string _NRSERIE = "";
        private int _IDMONTAGEM = 0;
        private int _CODTABPRECO = 0;
        private int _PONTOS = 0;
        private bool _DIFEREICMS = false;
        private bool _SETATRIBDIFERIMENTO = false;
        private int _IDCOMBO = 0;
        private string _NOMECOMBO = "";
        private string _OBSCOMBO = "";
        private decimal _QTDECOMBO = 0;
        private decimal _DESCONTOLIBERADO = 0;
        private string _NOMEVENDEDOR = "";
        /// <summary>
        /// Starts as an empty list, so PRECOCOMCOMPLEMENTO is false and TOTALCOMPLEMENTOS is 0 on a
        /// new item. The setter accepts null, and both computed properties treat null as having no
        /// add-ons.
        /// </summary>
        private List<bsPEDIDOITEMCOMPLEMENTO> _PEDIDOITEMCOMPLEMENTOS = new List<bsPEDIDOITEMCOMPLEMENTO>();

        #endregion

        #region Properties

        public int CODPEDIDOITEM { get { return _CODPEDIDOITEM; } set { _CODPEDIDOITEM = value; } }
        public int CODPEDIDO { get { return _CODPEDIDO; } set { _CODPEDIDO = value; } }
        public string CODBARRA { get { return _CODBARRA; } set { _CODBARRA = value; } }
        public int CODPROD { get { return _CODPROD; } set { _CODPROD = value; } }
        public int CODGENERO { get { return _CODGENERO; } set { _CODGENERO = value; } }
        public int CODGRUPO { get { return _CODGRUPO; } set { _CODGRUPO = value; } }
        public int CODSUBGRUPO { get { return _CODSUBGRUPO; } set { _CODSUBGRUPO = value; } }
        public string DESCRICAO { get { return _DESCRICAO; } set { _DESCRICAO = value; } }
        public decimal QTDE { get { return _QTDE; } set { _QTDE = value; } }
        public decimal PRECOCUST { get { return _PRECOCUST; } set { _PRECOCUST = value; } }
        public decimal PRECOVEND { get { return _PRECOVEND; } set { _PRECOVEND = value; } }
        public bool PRECOVENDMODIFICADO { get { return _PRECOVENDMODIFICADO; } set { _PRECOVENDMODIFICADO = value; } }
        /// <summary>
        /// True only when the add-on list is non-null and has at least one entry. It reads through
        /// the PEDIDOITEMCOMPLEMENTOS property, so a list swapped in by the setter is seen at once.
        /// </summary>
        public bool PRECOCOMCOMPLEMENTO { get { return (PEDIDOITEMCOMPLEMENTOS?.Any() ?? false); } }
        public decimal TOTALITEM { get { return _TOTALITEM; } set { _TOTALITEM = value; } }
        public string OBS { get { return _OBS; } set { _OBS = value; } }
        public decimal PERDESC { get { return _PERDESC; } set { _PERDESC = value; } }
        public decimal VLRDESC { get { return _VLRDESC; } set { _VLRDESC = value; } }
        public decimal PERACRES { get { return _PERACRES; } set { _PERACRES = value; } }
        public decimal VLRACRES { get { return _VLRACRES; } set { _VLRACRES = value; } }
        public string UNIDADE { get { return _UNIDADE; } set { _UNIDADE = value; } }
        public int CODVENDEDOR { get { return _CODVENDEDOR; } set { _CODVENDEDOR = value; } }
        public decimal PRECOVENDORIG { get { return _PRECOVENDORIG; } set { _PRECOVENDORIG = value; } }
        public decimal COMISSAO { get { return _COMISSAO; } set { _COMISSAO = value; } }
        public string STATUS { get { return _STATUS; } set { _STATUS = value; } }
        public bool MONTAGEM { get { return _MONTAGEM; } set { _MONTAGEM = value; } }
        public decimal QTD_DEVOLVIDA { get { return _QTD_DEVOLVIDA; } set { _QTD_DEVOLVIDA = value; } }
        public string RECEITA { get { return _RECEITA; } set { _RECEITA = value; } }
        public string NRSERIE { get { return _NRSERIE; } set { _NRSERIE = value; } }
        public int IDMONTAGEM { get { return _IDMONTAGEM; } set { _IDMONTAGEM = value; } }
        public int CODTABPRECO { get { return _CODTABPRECO; } set { _CODTABPRECO = value; } }
        public int PONTOS { get { return _PONTOS; } set { _PONTOS = value; } }
        public bool DIFEREICMS { get { return _DIFEREICMS; } set { _DIFEREICMS = value; } }
        public bool SETATRIBDIFERIMENTO { get { return _SETATRIBDIFERIMENTO; } set { _SETATRIBDIFERIMENTO = value; } }
        public int IDCOMBO { get { return _IDCOMBO; } set { _IDCOMBO = value; } }
        public string NOMECOMBO { get { return _NOMECOMBO; } set { _NOMECOMBO = value; } }
        public string OBSCOMBO { get { return _OBSCOMBO; } set { _OBSCOMBO = value; } }
        public decimal QTDECOMBO { get { return _QTDECOMBO; } set { _QTDECOMBO = value; } }
        public decimal DESCONTOLIBERADO { get { return _DESCONTOLIBERADO; } set { _DESCONTOLIBERADO = value; } }
        public string NOMEVENDEDOR { get { return _NOMEVENDEDOR; } set { _NOMEVENDEDOR = value; } }
        /// <summary>
        /// Sums each add-on's PRECOTOTAL, so each add-on's QUANTIDADE is counted. A null list
        /// gives 0. Any entry whose Tab is null throws.
        /// </summary>
        public decimal TOTALCOMPLEMENTOS { get { return PEDIDOITEMCOMPLEMENTOS?.Sum(x => x.Tab.PRECOTOTAL) ?? 0; } }
        /// <summary>
        /// Setting this stores the caller's list reference itself. Later additions or removals made
        /// through that reference therefore show up in PRECOCOMCOMPLEMENTO and TOTALCOMPLEMENTOS.
        /// </summary>
        public List<bsPEDIDOITEMCOMPLEMENTO> PEDIDOITEMCOMPLEMENTOS { get { return _PEDIDOITEMCOMPLEMENTOS; } set { _PEDIDOITEMCOMPLEMENTOS = value; } }
                
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Copies the scalar values from tb into this instance, including CODPEDIDOITEM and
        /// CODPEDIDO, so the result carries the source's identity. QTD_DEVOLVIDA and
        /// PEDIDOITEMCOMPLEMENTOS are not assigned and keep this instance's values. As a result,
        /// the two computed properties still reflect this instance's own add-ons. tb must not be
        /// null, since every line dereferences it.
        /// </summary>
        public void Assign(PEDIDOITEM tb)
        {
            CODPEDIDOITEM = tb.CODPEDIDOITEM;
            CODPEDIDO = tb.CODPEDIDO;
            CODBARRA = tb.CODBARRA;
            CODPROD = tb.CODPROD;
            CODGENERO = tb.CODGENERO;
            CODGRUPO = tb.CODGRUPO;
            CODSUBGRUPO = tb.CODSUBGRUPO;
            DESCRICAO = tb.DESCRICAO;
            QTDE = tb.QTDE;
            PRECOCUST = tb.PRECOCUST;
            PRECOVEND = tb.PRECOVEND;
            TOTALITEM = tb.TOTALITEM;
            OBS = tb.OBS;
            PERDESC = tb.PERDESC;
            VLRDESC = tb.VLRDESC;
            PERACRES = tb.PERACRES;
            VLRACRES = tb.VLRACRES;
            UNIDADE = tb.UNIDADE;
            CODVENDEDOR = tb.CODVENDEDOR;
            PRECOVENDORIG = tb.PRECOVENDORIG;
            COMISSAO = tb.COMISSAO;
            STATUS = tb.STATUS;
            MONTAGEM = tb.MONTAGEM;
            RECEITA = tb.RECEITA;
            NRSERIE = tb.NRSERIE;
            IDMONTAGEM = tb.IDMONTAGEM;
            CODTABPRECO = tb.CODTABPRECO;
            PONTOS = tb.PONTOS;
            DIFEREICMS = tb.DIFEREICMS;
            SETATRIBDIFERIMENTO = tb.SETATRIBDIFERIMENTO;
            IDCOMBO = tb.IDCOMBO;
            NOMECOMBO = tb.NOMECOMBO;
            OBSCOMBO = tb.OBSCOMBO;
            QTDECOMBO = tb.QTDECOMBO;
            DESCONTOLIBERADO = tb.DESCONTOLIBERADO;
            NOMEVENDEDOR = tb.NOMEVENDEDOR;
            // Written through the backing field rather than the property; with the plain setter
            // above the effect is the same.
            _PRECOVENDMODIFICADO = tb._PRECOVENDMODIFICADO;
        }
                
        #endregion
    }
}
