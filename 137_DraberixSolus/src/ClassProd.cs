/*
 * Holds a serializable product record (Prod) and the small value classes it carries: tax details,
 * return-tax data, order-item complements, supplier links and tax totals. Prod extends
 * ProdSerialized and exposes each piece of data through a get/set property over a private field
 * that starts with a default value. Its Assign method calls the base Assign first and then copies
 * a source product into this one. Nested DecimalType and ProdFlags values are updated in place
 * through their own Assign, while the lists and the ProdTributacao object are taken by reference,
 * so both products then share them. Each helper class has its own Assign that copies its public
 * members from another instance.
 */
using System;
using System.Collections.Generic;
using Draberix.Class;

namespace Draberix.Solus
{
    #region ---------------------------------[ PRODUTO ]---------------------------------

    /// <summary>
    /// Plain property wrappers over the private fields in the Privates region; no setter validates
    /// or converts, so any value, including null for reference types, is stored as given.
    /// </summary>
    [Serializable]
    public class Prod : ProdSerialized
    {
        /// <summary>
        /// Backed by _CodProd, which is separate from _CODPROD behind CODPROD; setting one leaves
        /// the other unchanged, and Assign copies the two independently.
        /// </summary>
        public int CodProd
        {
            get { return _CodProd; }
            set { _CodProd = value; }
        }
        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }
        public string DescricaoPDV
        {
            get { return _DescricaoPDV; }
            set { _DescricaoPDV = value; }
        }
        public string Aliquota
        {
            get { return _Aliquota; }
            set { _Aliquota = value; }
        }
        public string SitTrib
        {
            get { return _SitTrib; }
            set { _SitTrib = value; }
        }
        public string Unidade
        {
            get { return _Unidade; }
            set { _Unidade = value; }
        }
        public string Obs
        {
            get { return _Obs; }
            set { _Obs = value; }
        }
        /// <summary>
        /// Starts as an empty list, not null. The setter stores whatever list it is given, so after
        /// it runs the product may share that list with the caller.
        /// </summary>
        public List<mdImpRemota> ImpRemota
        {
            get { return _ImpRemota; }
            set { _ImpRemota = value; }
        }
        /// <summary>
        /// Estoque, Custo and MargemBruta are plain decimals with no rounding; only the DecimalType
        /// members carry a rounding setup.
        /// </summary>
        public decimal Estoque
        {
            get { return _Estoque; }
            set { _Estoque = value; }
        }
        public decimal Custo
        {
            get { return _Custo; }
            set { _Custo = value; }
        }
        public decimal MargemBruta
        {
            get { return _MargemBruta; }
            set { _MargemBruta = value; }
        }
        public decimal PercReduc
        {
            get { return _PercReduc; }
            set { _PercReduc = value; }
        }
        public decimal PercReducST
        {
            get { return _PercReducST; }
            set { _PercReducST = value; }
        }
        public decimal PercAliqSubtrib
        {
            get { return _PercAliqSubtrib; }
            set { _PercAliqSubtrib = value; }
        }
        public decimal PercAliqSubtribNF
        {
            get { return _PercAliqSubtribNF; }
            set { _PercAliqSubtribNF = value; }
        }
        public decimal PesoLiquido
        {
            get { return _PesoLiquido; }
            set { _PesoLiquido = value; }
        }
        public decimal PesoBruto
        {
            get { return _PesoBruto; }
            set { _PesoBruto = value; }
        }
        public int CodGenero
        {
            get { return _CodGenero; }
            set { _CodGenero = value; }
        }
        public int CodGrupo
        {
            get { return _CodGrupo; }
            set { _CodGrupo = value; }
        }
        public int CodSubGrupo
        {
            get { return _CodSubGrupo; }
            set { _CodSubGrupo = value; }
        }
        public int CodTrib
        {
            get { return _CodTrib; }
            set { _CodTrib = value; }
        }
        public int CodClasIPI
        {
            get { return _CodClasIPI; }
            set { _CodClasIPI = value; }
        }
        public int CodCFOP
        {
            get { return _CodCFOP; }
            set { _CodCFOP = value; }
        }
        public int IdVdaComb
        {
            get { return _IdVdaComb; }
            set { _IdVdaComb = value; }
        }
        public int CodCorredor
        {
            get { return _CodCorredor; }
            set { _CodCorredor = value; }
        }
        public int CodFabric
        {
            get { return _CodFabric; }
            set { _CodFabric = value; }
        }
        /// <summary>
        /// The setter replaces the whole DecimalType instance. A value set here keeps its own
        /// rounding setup, not the 2-decimal Round one built in the field initializer, and the
        /// product then shares that object with the caller.
        /// </summary>
        public DecimalType IPI
        {
            get { return _IPI; }
            set { _IPI = value; }
        }
        public DecimalType ICMS
        {
            get { return _ICMS; }
            set { _ICMS = value;}
        }
        /// <summary>
        /// Frete, Seguro and TaxaServ start from the parameterless DecimalType constructor, so
        /// their rounding follows that constructor's defaults rather than the static settings used
        /// for IPI and ICMS.
        /// </summary>
        public DecimalType Frete
        {
            get { return _Frete; }
            set { _Frete = value; }
        }
        public DecimalType Seguro
        {
            get { return _Seguro; }
            set { _Seguro = value; }
        }
        public DecimalType TaxaServ
        {
            get { return _TaxaServ; }
            set { _TaxaServ = value; }
        }
        public int GarantiaQtde
        {
            get { return _GarantiaQtde; }
            set { _GarantiaQtde = value; }
        }
        public string GarantiaPeriodo
        {
            get { return _GarantiaPeriodo; }
            set { _GarantiaPeriodo = value; }
        }
        public decimal DimensaoLargura
        {
            get { return _DimensaoLargura; }
            set { _DimensaoLargura = value; }
        }
        public decimal DimensaoAltura
        {
            get { return _DimensaoAltura; }
            set { _DimensaoAltura = value; }
        }
        public decimal DimensaoProfundidade
        {
            get { return _DimensaoProfundidade; }
            set { _DimensaoProfundidade = value; }
        }
        public string DimensaoTipoMedida
        {
            get { return _DimensaoTipoMedida; }
            set { _DimensaoTipoMedida = value; }
        }
        public string DescricaoTecnica
        {
            get { return _DescricaoTecnica; }
            set { _DescricaoTecnica = value; }
        }
        public int IdMontagem
        {
            get { return _IdMontagem; }
            set { _IdMontagem = value; }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue when never set, so code that reads it sees that value
        /// rather than a null.
        /// </summary>
        public DateTime PromoDataAte
        {
            get { return _PromoDataAte; }
            set { _PromoDataAte = value; }
        }
        /// <summary>
        /// Starts as a new ProdFlags. Assign copies into it through ProdFlags.Assign instead of
        /// replacing the reference.
        /// </summary>
        public ProdFlags Flags
        {
            get { return _Flags; }
            set { _Flags = value; }
        }
        public decimal VlrWeb
        {
            get { return _VlrWeb; }
            set { _VlrWeb = value; }
        }
        public decimal VlrEntrada
        {
            get { return _VlrEntrada; }
            set { _VlrEntrada = value; }
        }
        /// <summary>
        /// The backing field defaults to 1, not 0, so a new Prod reports 1 until a caller sets it.
        /// </summary>
        public int TipoProduto
        {
            get { return _TipoProduto; }
            set { _TipoProduto = value; }
        }

        /// <summary>
        /// Holds a fresh empty list by default; the setter and Assign both store the list reference
        /// itself, with no copy of its items.
        /// </summary>
        public List<ProdutoFornecedor> ProdForns
        {
            get { return _ProdForns; }
            set { _ProdForns = value; }
        }

        public List<ProdComplemento> ProdComplementos
        {
            get { return _prodComplementos; }
            set { _prodComplementos = value; }
        }
        public int Pontos
		{
			get
			{
				return _Pontos;
			}
			set
			{
				_Pontos = value;
			}
		}
        /// <summary>
        /// ModalidadeBC, ModalidadeBCST and Origem default to -1. A product that never had them set
        /// reads -1, which is different from a value of 0 set by a caller.
        /// </summary>
        public int ModalidadeBC
		{
			get
			{
				return _ModalidadeBC;
			}
			set
			{
				_ModalidadeBC = value;
			}
		}
        public int ModalidadeBCST
        {
            get
            {
                return _ModalidadeBCST;
            }
            set
            {
                _ModalidadeBCST = value;
            }
        }
        public int Origem
        {
            get
            {
                return _Origem;
            }
            set
            {
                _Origem = value;
            }
        }
        public string CSOSN
		{
			get
			{
				return _CSOSN;
			}
			set
			{
				_CSOSN = value;
			}
		}
        /// <summary>
        /// Defaults to a new ProdTributacao. Assign takes the source product's object itself, so
        /// after Assign both products point to the same instance and a change through either shows
        /// in both.
        /// </summary>
        public ProdTributacao Tributacao
        {
            get { return _tributacao; }
            set { _tributacao = value; }
        }
        /// <summary>
        /// Starts as a new ProdImpostoDevolucao with a 2-decimal Round IpiDevolucao.
        /// </summary>
        public ProdImpostoDevolucao ImpostoDevolucao
        {
            get { return _impostoDevolucao; }
            set { _impostoDevolucao = value; }
        }

        /// <summary>
        /// A second product code backed by its own field _CODPROD, apart from CodProd above.
        /// </summary>
        public int CODPROD
		{
			get
			{
				return _CODPROD;
			}
			set
			{
				_CODPROD = value;
			}
		}

        public int CODTIPOPRODUTO
		{
			get
			{
				return _CODTIPOPRODUTO;
			}
			set
			{
				_CODTIPOPRODUTO = value;
			}
		}
        /// <summary>
        /// CST and percentage values for COFINS and PIS are held separately for output (CSTCOFINS,
        /// CSTPIS, PERCCOFINS, PERCPIS) and for entrada (the _ENTRADA and ENTRADA variants); each
        /// is a plain int or decimal with a default of 0.
        /// </summary>
        public int CSTCOFINS
		{
			get
			{
				return _CSTCOFINS;
			}
			set
			{
				_CSTCOFINS = value;
			}
        }
        public int CSTPIS
		{
			get
			{
				return _CSTPIS;
			}
			set
			{
				_CSTPIS = value;
			}
		}
        public int CSTCOFINS_ENTRADA
        {
            get
            {
                return _CSTCOFINS_ENTRADA;
            }
            set
            {
                _CSTCOFINS_ENTRADA = value;
            }
        }
        public int CSTPIS_ENTRADA
        {
            get
            {
                return _CSTPIS_ENTRADA;
            }
            set
            {
                _CSTPIS_ENTRADA = value;
            }
        }
        /// <summary>
        /// Stored as a string defaulting to "", so leading zeros or other non-numeric text given by
        /// a caller are kept as given.
        /// </summary>
        public string EX_IPI
		{
			get
			{
				return _EX_IPI;
			}
			set
			{
				_EX_IPI = value;
			}
		}
        public decimal PERCCOFINS
		{
			get
			{
				return _PERCCOFINS;
			}
			set
			{
				_PERCCOFINS = value;
			}
		}

        public decimal PERCPIS
		{
			get
			{
				return _PERCPIS;
			}
			set
			{
				_PERCPIS = value;
			}
		}
        public decimal PERCCOFINSENTRADA
        {
            get
            {
                return _PERCCOFINSENTRADA;
            }
            set
            {
                _PERCCOFINSENTRADA = value;
            }
        }
        public decimal PERCPISENTRADA
        {
            get
            {
                return _PERCPISENTRADA;
            }
            set
            {
                _PERCPISENTRADA = value;
            }
        }
        public int IdBaseCalcCredCOFINS
		{
			get
			{return _IdBaseCalcCredCOFINS;}
			set
			{_IdBaseCalcCredCOFINS = value;}
		}
        public int IdTipoCredCOFINS
		{
			get
			{return _IdTipoCredCOFINS;}
			set
			{_IdTipoCredCOFINS = value;}
		}
        public int IdNaturezaReceitaCOFINS
		{
			get
			{return _IdNaturezaReceitaCOFINS;}
			set
			{_IdNaturezaReceitaCOFINS = value;}
		}
        /// <summary>
        /// The backing fields of this property and IdTipoCredPIS are declared public, so other code
        /// can also write them directly, bypassing these accessors.
        /// </summary>
        public int IdBaseCalcCredPIS
		{
			get
			{return _IdBaseCalcCredPIS;}
			set
			{_IdBaseCalcCredPIS = value;}
		}
        public int IdTipoCredPIS
		{
			get
			{return _IdTipoCredPIS;}
			set
			{_IdTipoCredPIS = value;}
		}
        public int IdNaturezaReceitaPIS
		{
			get
			{return _IdNaturezaReceitaPIS;}
			set
			{_IdNaturezaReceitaPIS = value;}
		}
        public int CodCFOPEntrada
		{
			get
			{
				return _CodCFOPEntrada;
			}
			set
			{
				_CodCFOPEntrada = value;
			}
        }
        public string Corredor
        {
            get
            {
                return _Corredor;
            }
            set
            {
                _Corredor = value;
            }
        }
        /// <summary>
        /// Ncm and Cest default to null, while most other strings here default to "". Code reading
        /// them must handle null on a product where they were never set.
        /// </summary>
        public string Ncm
        {
            get
            {
                return _Ncm;
            }
            set
            {
                _Ncm = value;
            }
        }
        public string Cest { get { return _Cest; } set { _Cest = value; } }
        public decimal PercFCP { get { return _PercFCP; } set { _PercFCP = value; } }
        public decimal PercFCPST { get { return _PercFCPST; } set { _PercFCPST = value; } }
        /// <summary>
        /// ValorFCPST and ValorFCP are backed by _VlrFCPST and _VlrFCP; the property names and the
        /// field names differ.
        /// </summary>
        public decimal ValorFCPST { get { return _VlrFCPST; } set { _VlrFCPST = value; } }
        public decimal ValorFCP { get { return _VlrFCP; } set { _VlrFCP = value; } }
        public decimal PercIBPTNacional { get { return _PercIBPTNacional; } set { _PercIBPTNacional = value; } }
        public decimal PercIBPTImportado { get { return _PercIBPTImportado; } set { _PercIBPTImportado = value; } }
        public decimal PercIBPTEstadual { get { return _PercIBPTEstadual; } set { _PercIBPTEstadual = value; } }
        public decimal PercIBPTMunicipal { get { return _PercIBPTMunicipal; } set { _PercIBPTMunicipal = value; } }
        /// <summary>
        /// Defaults to a new TotalImposto with every amount and percentage at 0.
        /// </summary>
        public TotalImposto TotalImposto { get { return _TotalImposto; } set { _TotalImposto = value; } }
        public int CodPedido { get { return _CodPedido; } set { _CodPedido = value; } }
        public int CodComanda { get { return _CodComanda; } set { _CodComanda = value; } }
        /// <summary>
        /// Held as an int rather than a bool, so any integer set here is stored as is; the default
        /// is 0.
        /// </summary>
        public int ImprimeItensComposicao { get { return _ImprimeItensComposicao; } set { _ImprimeItensComposicao = value; } }
        public string JustificativaCancelamento { get { return _JustificativaCancelamento; } set { _JustificativaCancelamento = value; } }


        #region [Privates]

        /// <summary>
        /// Default values set here apply to every new Prod before any constructor body runs. Assign
        /// later overwrites the fields it copies and leaves the rest at these values.
        /// </summary>
        private int _CodProd                 = 0;
        private string _Descricao                = "";
        private string _DescricaoPDV             = "";
        private string _Aliquota                 = "";
        private string _SitTrib                  = "";
        private string _Unidade                  = "";
        private string _Obs                      = "";
        private List<mdImpRemota> _ImpRemota     = new List<mdImpRemota>();
        private decimal _Estoque                 = 0;
        private decimal _Custo                   = 0;
        private decimal _MargemBruta             = 0;
        private decimal _PercReduc               = 0;
        private decimal _PercReducST             = 0;
        private decimal _PercAliqSubtrib         = 0;
        private decimal _PercAliqSubtribNF       = 0;
        private decimal _PesoLiquido             = 0;
        private decimal _PesoBruto               = 0;
        private int _CodGenero                   = 0;
        private int _CodGrupo                    = 0;
        private int _CodSubGrupo                 = 0;
        private int _CodTrib                     = 0;
        private int _CodClasIPI                  = 0;
        private int _CodCFOP                     = 0;
        private int _IdVdaComb                   = 0;
        private int _CodCorredor                 = 0;
        private int _CodFabric                   = 0;
        private int _GarantiaQtde                = 0;
        private string _GarantiaPeriodo          = "";
        private decimal _DimensaoLargura         = 0;
        private decimal _DimensaoAltura          = 0;
        private decimal _DimensaoProfundidade    = 0;
        private string _DimensaoTipoMedida       = "";
        private string _DescricaoTecnica         = "";
        private int _IdMontagem                  = 0;
        /// <summary>
        /// MinValue is the DateTime default, used here in place of a nullable date.
        /// </summary>
        private DateTime _PromoDataAte           = DateTime.MinValue;
        private decimal _VlrWeb                  = 0;
        private decimal _VlrEntrada              = 0;
        /// <summary>
        /// Matches the default that TipoProduto reports on a new product.
        /// </summary>
        private int _TipoProduto                 = 1;
        private int _Pontos                      = 0;
        /// <summary>
        /// The -1 defaults here and in ProdTributacao differ from the 0 used for most other int
        /// fields.
        /// </summary>
        private int _ModalidadeBC                = -1;
        private int _ModalidadeBCST              = -1;
        private int _Origem                      = -1;
        private string _CSOSN                    = "";
        /// <summary>
        /// Both objects are created per product, so two new Prod instances never share these tax
        /// objects until Assign or a setter links them.
        /// </summary>
        private ProdTributacao _tributacao       = new ProdTributacao();
        private ProdImpostoDevolucao _impostoDevolucao = new ProdImpostoDevolucao();
        /// <summary>
        /// The static rounding settings are shared by every Prod. Static initializers run before
        /// any instance field, so _IPI and _ICMS always see 2 and Round.
        /// </summary>
        private static int qtdeDecimais          = 2;
        private static Draberix.Class.enmCalcType tipoTratamento   = Draberix.Class.enmCalcType.Round;
        /// <summary>
        /// IPI and ICMS are built with 2 decimals and Round. TaxaServ, Frete and Seguro use the
        /// parameterless DecimalType constructor instead.
        /// </summary>
        private DecimalType _IPI                 = new DecimalType(tipoTratamento, qtdeDecimais);
        private DecimalType _ICMS                = new DecimalType(tipoTratamento, qtdeDecimais);
        private DecimalType _TaxaServ            = new DecimalType();
        private DecimalType _Frete               = new DecimalType();
        private DecimalType _Seguro              = new DecimalType();
        /// <summary>
        /// Created per product so that Assign can copy flag values into it in place.
        /// </summary>
        private ProdFlags _Flags                 = new ProdFlags();

        /// <summary>
        /// Two new empty lists per product. Assign and the setters replace these references rather
        /// than filling the existing lists.
        /// </summary>
        private List<ProdutoFornecedor> _ProdForns = new List<ProdutoFornecedor>();
        private List<ProdComplemento> _prodComplementos = new List<ProdComplemento>();

        private int _CODPROD                     = 0;
        private int _CODTIPOPRODUTO              = 0;
        private int _CSTCOFINS                   = 0;
        private int _CSTPIS                      = 0;
        private int _CSTCOFINS_ENTRADA           = 0;
        private int _CSTPIS_ENTRADA              = 0;
        private string _EX_IPI                   = "";
        private decimal _PERCCOFINS              = 0;
        private decimal _PERCPIS                 = 0;
        private decimal _PERCCOFINSENTRADA       = 0;
        private decimal _PERCPISENTRADA          = 0;
        private int _IdBaseCalcCredCOFINS        = 0;
        private int _IdTipoCredCOFINS            = 0;
        private int _IdNaturezaReceitaCOFINS     = 0;
        /// <summary>
        /// This field and _IdTipoCredPIS are public; their properties read and write these same
        /// fields.
        /// </summary>
        public int _IdBaseCalcCredPIS            = 0;
        public int _IdTipoCredPIS                = 0;
        private int _IdNaturezaReceitaPIS        = 0;
        private int _CodCFOPEntrada              = 0;
        private string _Corredor                 = "";
        /// <summary>
        /// Left null rather than "", unlike _Corredor and most other strings.
        /// </summary>
        private string _Ncm                      = null;
        private string _Cest                     = null;
        private decimal _PercFCP                 = 0;
        private decimal _PercFCPST               = 0;
        private decimal _VlrFCPST                = 0;
        private decimal _VlrFCP                  = 0;
        private decimal _PercIBPTNacional        = 0;
        private decimal _PercIBPTImportado       = 0;
        private decimal _PercIBPTEstadual        = 0;
        private decimal _PercIBPTMunicipal       = 0;
        /// <summary>
        /// A new TotalImposto per product, with its constructor zeroing all eight values.
        /// </summary>
        private TotalImposto _TotalImposto       = new TotalImposto();

        private int _CodComanda = 0;
        private int _CodPedido = 0;
        private int _ImprimeItensComposicao = 0;
        private string _JustificativaCancelamento = "";
		
		#endregion


        /// <summary>
        /// Copies the source product's state into this one. aProd must not be null, since its
        /// fields are read directly. The base Assign runs first, then this method's own copy.
        /// </summary>
        public void Assign(Prod aProd)
        {
            // Runs before the field copies below, so the base type's state is set first and Prod's
            // own values are written after it.
            base.Assign(aProd);
            _Descricao = aProd._Descricao;
            _DescricaoPDV = aProd._DescricaoPDV;
            _Aliquota = aProd._Aliquota;
            _SitTrib = aProd._SitTrib;
            _Unidade = aProd._Unidade;
            _Obs = aProd._Obs;
            // Takes the list reference, not a copy of the list. Adding or removing items through
            // either product then changes both.
            _ImpRemota = aProd._ImpRemota;
            _Estoque = aProd._Estoque;
            _Custo = aProd._Custo;
            _PercReduc = aProd._PercReduc;
            _PercReducST = aProd._PercReducST;
            _CodGenero = aProd._CodGenero;
            _CodGrupo = aProd._CodGrupo;
            _CodSubGrupo = aProd._CodSubGrupo;
            _CodTrib = aProd._CodTrib;
            _CodClasIPI = aProd._CodClasIPI;
            _PercAliqSubtrib = aProd._PercAliqSubtrib;
            _PercAliqSubtribNF = aProd._PercAliqSubtribNF;
            _CodCorredor = aProd._CodCorredor;
            _CodFabric = aProd._CodFabric;
            // Assign writes into this instance's own DecimalType, so _IPI keeps its 2-decimal,
            // Round setup. Replacing it with the source object would share the instance
            // between products.
            _IPI.Assign(aProd._IPI);
            // ICMS, Flags, Frete, Seguro and TaxaServ are also copied through their own Assign, so
            // each keeps its own object and rounding setup.
            _ICMS.Assign(aProd._ICMS);
            _Flags.Assign(aProd._Flags);

            // Only CodProd is copied here; CODPROD is copied separately further down.
            _CodProd = aProd._CodProd;


            _Frete.Assign(aProd._Frete);
            _Seguro.Assign(aProd._Seguro);
            _TaxaServ.Assign(aProd._TaxaServ);

            _GarantiaQtde = aProd._GarantiaQtde;
            _GarantiaPeriodo = aProd._GarantiaPeriodo;
            _DimensaoAltura = aProd._DimensaoAltura;
            _DimensaoLargura = aProd._DimensaoLargura;
            _DimensaoProfundidade = aProd._DimensaoProfundidade;
            _DimensaoTipoMedida = aProd._DimensaoTipoMedida;
            _DescricaoTecnica = aProd._DescricaoTecnica;
            _IdMontagem = aProd._IdMontagem;

            _VlrWeb = aProd._VlrWeb;
            _VlrEntrada = aProd._VlrEntrada;
            _TipoProduto = aProd._TipoProduto;

            _Pontos = aProd._Pontos;
            _Origem = aProd._Origem;
            _ModalidadeBC = aProd._ModalidadeBC;
            _ModalidadeBCST = aProd._ModalidadeBCST;
            _PercReducST = aProd._PercReducST;
            _CSOSN = aProd._CSOSN;
            // A reference copy: from here on, both products share one ProdTributacao object.
            _tributacao = aProd._tributacao;
            

            _PesoBruto = aProd._PesoBruto;
            _PesoLiquido = aProd._PesoLiquido;


            _CODPROD = aProd._CODPROD;
            _CODTIPOPRODUTO = aProd._CODTIPOPRODUTO;
            _CSTCOFINS = aProd._CSTCOFINS;
            _CSTPIS = aProd._CSTPIS;
            _CSTCOFINS_ENTRADA = aProd._CSTCOFINS_ENTRADA;
            _CSTPIS_ENTRADA = aProd._CSTPIS_ENTRADA;
            _EX_IPI = aProd._EX_IPI;
            // QtdeEmbalagem is not declared in Prod, so this goes through a property on the base
            // type chain.
            this.QtdeEmbalagem = aProd.QtdeEmbalagem;
            _PERCPIS = aProd._PERCPIS;
            _PERCPISENTRADA = aProd._PERCPISENTRADA;
            _IdBaseCalcCredPIS = aProd._IdBaseCalcCredPIS;
            _IdTipoCredPIS = aProd._IdTipoCredPIS;
            _IdNaturezaReceitaPIS = aProd._IdNaturezaReceitaPIS;
            _PERCCOFINS = aProd._PERCCOFINS;
            _PERCCOFINSENTRADA = aProd._PERCCOFINSENTRADA;
            _IdBaseCalcCredCOFINS = aProd._IdBaseCalcCredCOFINS;
            _IdTipoCredCOFINS = aProd._IdTipoCredCOFINS;
            _IdNaturezaReceitaCOFINS = aProd._IdNaturezaReceitaCOFINS;
            _CodCFOPEntrada = aProd._CodCFOPEntrada;
            _CodCFOP = aProd._CodCFOP;
            _Corredor = aProd._Corredor;
            // Both supplier links and complements are shared by reference with the source product,
            // like _ImpRemota.
            _ProdForns = aProd._ProdForns;
            _prodComplementos = aProd._prodComplementos;
            _Ncm = aProd._Ncm;
            _Cest = aProd._Cest;
            _PercFCP = aProd._PercFCP;
            // Reads through the PercFCPST property, whose getter returns the same backing field,
            // so the result matches a direct field copy.
            _PercFCPST = aProd.PercFCPST;
            _VlrFCPST = aProd._VlrFCPST;
            _VlrFCP = aProd._VlrFCP;
            _PercIBPTImportado = aProd._PercIBPTImportado;
            _PercIBPTNacional = aProd._PercIBPTNacional;
            _PercIBPTMunicipal = aProd._PercIBPTMunicipal;
            _PercIBPTEstadual = aProd._PercIBPTEstadual;

            _CodPedido = aProd._CodPedido;
            _CodComanda = aProd._CodComanda;
            // ImprimeItensComposicao and JustificativaCancelamento are also read through their
            // properties, which return the backing fields unchanged.
            _ImprimeItensComposicao = aProd.ImprimeItensComposicao;
            _JustificativaCancelamento = aProd.JustificativaCancelamento;
            // LugarNaMesa is also not declared in Prod, so it is set through a property on the
            // base type chain.
            LugarNaMesa = aProd.LugarNaMesa;
        }
    }

    /// <summary>
    /// Extra ICMS and related tax values for one product, kept as public fields with defaults. Prod
    /// holds one instance, and Prod.Assign shares it between products by reference instead of
    /// copying it.
    /// </summary>
    [Serializable]
    public class ProdTributacao
    {
        public string UF_DEVIDO_ICMS_RETIDO_ST = "";
        public decimal PERC_BC_OPERACAO_PROPRIA = 0;
        public decimal VLR_BC_ICMSST_RETIDO_UF_REMETENTE = 0;
        public decimal VLR_ICMSST_RETIDO_UF_REMETENTE = 0;
        /// <summary>
        /// Starts at -1 like CSTPARTILHA and CSTREPASSE below, unlike the 0 used for the decimals
        /// in this class.
        /// </summary>
        public int MOTIVO_DESONERACAO_ICMS = -1;
        public decimal VLR_BC_ICMSST_UF_DESTINO = 0;
        public decimal VLR_ICMSST_UF_DESTINO = 0;
        public decimal ALIQUOTA_CREDITO_ICMS_SN = 0;
        public decimal VLR_CREDITO_ICMS_SN = 0;
        public decimal vICMSOp = 0;
        public decimal pDif = 0;
        public decimal VLRICMSDIF = 0;
        public decimal VLRICMSDESON = 0;

        /// <summary>
        /// CSTPARTILHA and CSTREPASSE default to -1, so an untouched instance is distinct from one
        /// where they were set to 0.
        /// </summary>
        public int CSTPARTILHA = -1;
        public int CSTREPASSE = -1;
    }

    /// <summary>
    /// Return-related tax data: a percentage and an IPI value held as a DecimalType.
    /// </summary>
    [Serializable]
    public class ProdImpostoDevolucao
    {
        public decimal PercentualProdutoDevolucao = 0;
        public DecimalType IpiDevolucao
        {
            get { return _IpiDevolucao; }
            set { _IpiDevolucao = value; }
        }

        /// <summary>
        /// Private statics with the same values as in Prod. They are separate fields, so changing
        /// one class's settings would not affect the other.
        /// </summary>
        private static int qtdeDecimais = 2;
        private static Draberix.Class.enmCalcType tipoTratamento = Draberix.Class.enmCalcType.Round;
        /// <summary>
        /// IpiDevolucao starts with 2 decimals and the Round mode, the same as IPI and ICMS on
        /// Prod.
        /// </summary>
        private DecimalType _IpiDevolucao = new DecimalType(tipoTratamento, qtdeDecimais);

        /// <summary>
        /// Copies the percentage by value but stores the source's IpiDevolucao object itself, not a
        /// copy. After this, both instances hold the same DecimalType, and this one's own 2-decimal
        /// Round instance is replaced. The argument must not be null.
        /// </summary>
        public void Assign(ProdImpostoDevolucao impostoDevolucao)
        {
            this.PercentualProdutoDevolucao = impostoDevolucao.PercentualProdutoDevolucao;
            // Goes through the property setter, which stores the reference unchanged.
            this.IpiDevolucao = impostoDevolucao.IpiDevolucao;
        }

    }

    /// <summary>
    /// One complement line tied to an order item, with code, quantity, prices and description held
    /// as public fields.
    /// </summary>
    [Serializable]
    public class ProdComplemento
    {
        public int CODPEDIDOITEMCOMPLEMENTO = 0;
        public int CODPEDIDOITEM = 0;
        public string CODBARRA = "";
        public decimal QUANTIDADE = 0;
        public decimal PRECO = 0;
        public decimal PRECOTOTAL = 0;
        public string DESCRICAO = "";

        /// <summary>
        /// Copies all seven fields from the given complement. Ints and decimals are value copies
        /// and strings are immutable, so this instance does not change if the source is edited
        /// later.
        /// </summary>
        public void Assign(ProdComplemento prodComplemento)
        {
            CODPEDIDOITEMCOMPLEMENTO = prodComplemento.CODPEDIDOITEMCOMPLEMENTO;
            CODPEDIDOITEM = prodComplemento.CODPEDIDOITEM;
            CODBARRA = prodComplemento.CODBARRA;
            QUANTIDADE = prodComplemento.QUANTIDADE;
            PRECO = prodComplemento.PRECO;
            PRECOTOTAL = prodComplemento.PRECOTOTAL;
            DESCRICAO = prodComplemento.DESCRICAO;
        }
    }

    /// <summary>
    /// Tax total percentages and amounts split into federal, state and municipal parts plus a
    /// total, all public decimals.
    /// </summary>
    [Serializable]
    public class TotalImposto
    {
        public decimal percTotal;
        public decimal percFederal;
        public decimal percEstadual;
        public decimal percMunicipal;
        public decimal vlrTotal;
        public decimal vlrFederal;
        public decimal vlrEstadual;
        public decimal vlrMunicipal;

        /// <summary>
        /// Sets all eight fields to 0. A new decimal field is already 0, so an instance made with
        /// new always starts zeroed.
        /// </summary>
        public TotalImposto()
        {
            this.percEstadual = 0;
            this.percFederal = 0;
            this.percMunicipal = 0;
            this.percTotal = 0;
            this.vlrEstadual = 0;
            this.vlrFederal = 0;
            this.vlrMunicipal = 0;
            this.vlrTotal = 0;
        }

        /// <summary>
        /// Copies all eight values. The source must not be null, and because decimals are value
        /// types the two instances stay independent afterwards.
        /// </summary>
        public void Assign(TotalImposto totalimposto)
        {
            this.percEstadual = totalimposto.percEstadual;
            this.percFederal = totalimposto.percFederal;
            this.percMunicipal = totalimposto.percMunicipal;
            this.percTotal = totalimposto.percTotal;
            this.vlrEstadual = totalimposto.vlrEstadual;
            this.vlrFederal = totalimposto.vlrFederal;
            this.vlrMunicipal = totalimposto.vlrMunicipal;
            this.vlrTotal = totalimposto.vlrTotal;
        }
    }

    /// <summary>
    /// Classe Campos de Impostos.
    /// Campos Impostos: Base, Aliquota e Valor.
    /// </summary>
    [Serializable]
    public class Imposto
    {
        public decimal Base = 0;
        public decimal Aliquota = 0;
        public decimal Valor = 0;

        /// <summary>
        /// Copies Base, Aliquota and Valor. The three are stored as given, and Valor is not
        /// computed from Base and Aliquota here.
        /// </summary>
        public void Assign(Imposto imposto)
        {
            this.Base = imposto.Base;
            this.Aliquota = imposto.Aliquota;
            this.Valor = imposto.Valor;
        }
    }

    /// <summary>
    /// Classe Campos de Impostos com campos de alimentar o crédito e débito.
    /// Campos: BaseCredito, ValorCredito, BaseDebito, ValorDebito e Valor.
    /// </summary>
    [Serializable]
    public class ImpostoCredito
    {
        public decimal BaseCredito = 0;
        public decimal ValorCredito = 0;
        public decimal BaseDebito = 0;
        public decimal ValorDebito = 0;
        public decimal Valor = 0;

        /// <summary>
        /// Copies all five fields. Credit and debit bases and values are stored as given and none
        /// is derived from another in this class.
        /// </summary>
        public void Assign(ImpostoCredito imposto)
        {
            this.BaseCredito = imposto.BaseCredito;
            this.ValorCredito = imposto.ValorCredito;
            this.BaseDebito = imposto.BaseDebito;
            this.ValorDebito = imposto.ValorDebito;
            this.Valor = imposto.Valor;
        }
    }

    /// <summary>
    /// Links a product code, held as a string, to a supplier code, held as an int, using
    /// auto-properties with no validation.
    /// </summary>
    [Serializable]
    public class ProdutoFornecedor
    {
        public string CodProduto
        {
            set;
            get;
        }
        
        public int CodFornecedor { set; get; }

        /// <summary>
        /// Copies both codes from the given link; the argument must not be null.
        /// </summary>
        public void Assign(ProdutoFornecedor produtoFornecedor)
        {
            this.CodProduto = produtoFornecedor.CodProduto;
            this.CodFornecedor = produtoFornecedor.CodFornecedor;
        }
    }
	#endregion
}
