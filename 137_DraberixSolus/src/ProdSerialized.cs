/*
 * Holds the values of a product record and a set of product flags as mutable, serializable
 * objects. Each public property reads or writes its private field directly, with no validation.
 * Each class has an Assign method that overwrites the receiving instance's fields from another
 * instance in place, so every holder of a reference to the target sees the new values. Under
 * field-based serialization the private fields are what gets stored, so renaming or removing one
 * changes the stored shape.
 */
using System;
using Draberix.Database;
using Draberix.Solus.Param;
using Draberix.Class;

namespace Draberix.Solus
{
    /// <summary>
    /// Mutable value holder. A new instance starts with empty strings, zero numbers, Ativo true,
    /// idRef -1 and the creation time, so it is usable before any property is set.
    /// </summary>
    [Serializable()]
    public class ProdSerialized
    {
        /// <summary>
        /// Copies the listed values from aSeri into this instance and returns nothing. Passing null
        /// throws NullReferenceException on the first read of aSeri. Adding a field here and to the
        /// field list is needed for Assign to carry it across.
        /// </summary>
        public void Assign(ProdSerialized aSeri)
        {
            // Plain assignment is enough for the DateTime, int, decimal and bool fields because
            // they are value types. The string fields can share their references because strings
            // are immutable.
            _DtHrAtual = aSeri._DtHrAtual;
            _TAG = aSeri._TAG;
            _CodBarra = aSeri._CodBarra;
            _CodBarraEmbalagem = aSeri._CodBarraEmbalagem;
            _idEmbalagem = aSeri._idEmbalagem;
            _idCombo = aSeri._idCombo;
            _nomeCombo = aSeri._nomeCombo;
            _obsCombo = aSeri._obsCombo;
            _qtdeCombo = aSeri._qtdeCombo;
            _Qtde = aSeri._Qtde;
            _VlrVenda = aSeri._VlrVenda;
            _VlrCompra = aSeri._VlrCompra;
            _VlrTotal = aSeri._VlrTotal;
            // Comissao, Desconto and Acrescimo are reference types. The target calls Assign on its
            // own DecimalType instance instead of taking aSeri's reference, so the two products do
            // not end up sharing one object through these fields.
            _Comissao.Assign(aSeri._Comissao);
            _CodVendedor = aSeri._CodVendedor;
            _Ativo = aSeri._Ativo;
            _NrSerie = aSeri._NrSerie;
            _Receita = aSeri._Receita;
            _Desconto.Assign(aSeri._Desconto);
            _Acrescimo.Assign(aSeri._Acrescimo);
            _idRef = aSeri._idRef;
            _LugarNaMesa = aSeri._LugarNaMesa;
        }
        /// <summary>
        /// Pass-through properties over the private fields below. Setters accept any value,
        /// including null for the strings and negative numbers for the quantities and prices.
        /// </summary>
        public DateTime DtHrAtual { get { return _DtHrAtual; } set { _DtHrAtual = value; } }
        public int TAG { get { return _TAG; } set { _TAG = value; } }
        public string CodBarra { get { return _CodBarra; } set { _CodBarra = value; } }
        public string CodBarraEmbalagem { get { return _CodBarraEmbalagem; } set { _CodBarraEmbalagem = value; } }
        public int IdEmbalagem { get { return _idEmbalagem; } set { _idEmbalagem = value; } }
        public int IdCombo { get { return _idCombo; } set { _idCombo = value; } }
        public string NomeCombo { get { return _nomeCombo; } set { _nomeCombo = value; } }
        public string ObsCombo { get { return _obsCombo; } set { _obsCombo = value; } }
        public decimal QtdeCombo { get { return _qtdeCombo; } set { _qtdeCombo = value; } }
        public string IdPedemais { get { return _idPedemais; } set { _idPedemais = value; } }
        public decimal Qtde { get { return _Qtde; } set { _Qtde = value; } }
        public int QtdeEmbalagem { get { return _QtdeEmbalagem; } set { _QtdeEmbalagem = value; } }
        public decimal VlrVenda { get { return _VlrVenda; } set { _VlrVenda = value; } }
        public decimal VlrCompra { get { return _VlrCompra; } set { _VlrCompra = value; } }
        public decimal VlrTotal { get { return _VlrTotal; } set { _VlrTotal = value; } }
        /// <summary>
        /// Unlike Assign, this setter replaces the field's reference. After setting Comissao, the
        /// product holds the very object the caller passed, and it can hold null.
        /// </summary>
        public DecimalType Comissao { get { return _Comissao; } set { _Comissao = value; } }
        public int CodVendedor { get { return _CodVendedor; } set { _CodVendedor = value; } }
        public bool Ativo { get { return _Ativo; } set { _Ativo = value; } }
        public string NrSerie { get { return _NrSerie; } set { _NrSerie = value; } }
        public string Receita { get { return _Receita; } set { _Receita = value; } }
        public bool Importado { get { return _Importado; } set { _Importado = value; } }
        public int LugarNaMesa { get { return _LugarNaMesa; } set { _LugarNaMesa = value; } }
        /// <summary>
        /// Same as Comissao: setting Desconto or Acrescimo stores the caller's object itself rather
        /// than copying into the existing one.
        /// </summary>
        public DecimalType Desconto { get { return _Desconto; } set { _Desconto = value; } }
        public DecimalType Acrescimo { get { return _Acrescimo; } set { _Acrescimo = value; } }
        public int idRef { get { return _idRef; } set { _idRef = value; } }

        /// <summary>
        /// Taken from the local clock when the object is constructed, not when it is used. An
        /// instance created at 10:00 and filled at 10:05 still reads 10:00 until DtHrAtual is set
        /// or Assign copies another value.
        /// </summary>
        private DateTime _DtHrAtual = DateTime.Now;
        private int _TAG = 0;
        /// <summary>
        /// String fields start as empty strings rather than null, so reading them on a fresh
        /// instance needs no null check unless a setter stored null.
        /// </summary>
        private string _CodBarra = "";
        private string _CodBarraEmbalagem = "";
        private int _idEmbalagem = 0;
        private int _idCombo = 0;
        private string _nomeCombo = "";
        private string _obsCombo = "";
        private decimal _qtdeCombo = 0;
        private string _idPedemais = "";
        private decimal _Qtde = 0;
        private int _QtdeEmbalagem = 0;
        private decimal _VlrVenda = 0;
        private decimal _VlrCompra = 0;
        private decimal _VlrTotal = 0;
        /// <summary>
        /// Each instance gets its own DecimalType objects here. Assign depends on these existing,
        /// since it calls Assign on them rather than replacing them.
        /// </summary>
        private DecimalType _Comissao = new DecimalType();
        private int _CodVendedor = 0;
        /// <summary>
        /// Ativo is the only bool in this class that starts true. Importado starts false.
        /// </summary>
        private bool _Ativo = true;
        private string _NrSerie = "";
        private string _Receita = "";
        private bool _Importado = false;
        private int _LugarNaMesa = 0;
        private DecimalType _Desconto = new DecimalType();
        private DecimalType _Acrescimo = new DecimalType();
        /// <summary>
        /// idRef starts at -1 rather than 0, so a fresh instance can be told apart from one that
        /// was given an idRef of 0.
        /// </summary>
        private int _idRef = -1;
    }

    /// <summary>
    /// Serializable container of product switches: twenty-eight bools plus one int,
    /// QtdItensMontagem. Every bool starts false and the int starts at 0, because no initializers
    /// are given.
    /// </summary>
    [Serializable()]
    public class ProdFlags
    {
        private bool _RedDentro;
        private bool _RedFora;
        private bool _IcmsDentro;
        private bool _IcmsFora;
        private bool _SubSaida;
        private bool _SubTrib;
        private bool _Servico;
        private bool _PermiteFracionar;
        private bool _Combustivel;
        private bool _Pesavel;
        private bool _PegarPeso;
        private bool _Composicao;
        private bool _Embalagem;
        private bool _Montado;
        private bool _ProdGeraAuxiliar;
        private bool _ProdAuxiliar;
        private bool _PedeNrSerie;
        private bool _PedeReceita;
        private bool _Importado;
        private bool _ExigeIdentificacaoCliente;
        private bool _EmPromocao;
        private bool _SeparaUnidades;
        private bool _PromocaoSemVencimento;
        private bool _PontosdaEmbalagem;
        private bool _DifereICMS;
        private bool _PublicaWeb;
        private bool _CartaoPromocao;
        /// <summary>
        /// The only non-bool field in the class. It is copied by Assign like the others.
        /// </summary>
        private int _QtdItensMontagem;
        private bool _PermiteVender;

        /// <summary>
        /// Overwrites every field of this instance with aFlags' value, all twenty-nine of them.
        /// Since all fields are value types, the two objects share no state afterwards. A null
        /// aFlags throws NullReferenceException.
        /// </summary>
        public void Assign(ProdFlags aFlags)
        {
            _RedDentro = aFlags._RedDentro;
            _RedFora = aFlags._RedFora;
            _IcmsDentro = aFlags._IcmsDentro;
            _IcmsFora = aFlags._IcmsFora;
            _SubSaida = aFlags._SubSaida;
            _SubTrib = aFlags._SubTrib;
            _Servico = aFlags._Servico;
            _PermiteFracionar = aFlags._PermiteFracionar;
            _Combustivel = aFlags._Combustivel;
            _Pesavel = aFlags._Pesavel;
            _PegarPeso = aFlags._PegarPeso;
            _Composicao = aFlags._Composicao;
            _Embalagem = aFlags._Embalagem;
            _Montado = aFlags._Montado;
            // ProdAuxiliar is copied before ProdGeraAuxiliar, the reverse of their declaration
            // order. The fields are independent, so the order has no effect.
            _ProdAuxiliar = aFlags._ProdAuxiliar;
            _ProdGeraAuxiliar = aFlags._ProdGeraAuxiliar;
            _PedeNrSerie = aFlags._PedeNrSerie;
            _PedeReceita = aFlags._PedeReceita;
            _Importado = aFlags._Importado;
            _ExigeIdentificacaoCliente = aFlags._ExigeIdentificacaoCliente;
            _EmPromocao = aFlags._EmPromocao;
            _SeparaUnidades = aFlags._SeparaUnidades;
            _PromocaoSemVencimento = aFlags._PromocaoSemVencimento;
            _PontosdaEmbalagem = aFlags._PontosdaEmbalagem;
            _DifereICMS = aFlags._DifereICMS;
            _PublicaWeb = aFlags._PublicaWeb;
            _CartaoPromocao = aFlags._CartaoPromocao;
            _QtdItensMontagem = aFlags._QtdItensMontagem;
            _PermiteVender = aFlags._PermiteVender;
        }

        /// <summary>
        /// Direct accessors over the fields above. None of them checks combinations, so setting one
        /// flag never changes another.
        /// </summary>
        public bool RedDentro { get { return _RedDentro; } set { _RedDentro = value; } }
        public bool RedFora { get { return _RedFora; } set { _RedFora = value; } }
        public bool IcmsDentro { get { return _IcmsDentro; } set { _IcmsDentro = value; } }
        public bool IcmsFora { get { return _IcmsFora; } set { _IcmsFora = value; } }
        public bool SubSaida { get { return _SubSaida; } set { _SubSaida = value; } }
        public bool SubTrib { get { return _SubTrib; } set { _SubTrib = value; } }
        public bool Servico { get { return _Servico; } set { _Servico = value; } }
        public bool PermiteFracionar { get { return _PermiteFracionar; } set { _PermiteFracionar = value; } }
        public bool Combustivel { get { return _Combustivel; } set { _Combustivel = value; } }
        public bool Pesavel { get { return _Pesavel; } set { _Pesavel = value; } }
        public bool PegarPeso { get { return _PegarPeso; } set { _PegarPeso = value; } }
        public bool Composicao { get { return _Composicao; } set { _Composicao = value; } }
        public bool Embalagem { get { return _Embalagem; } set { _Embalagem = value; } }
        public bool Montado { get { return _Montado; } set { _Montado = value; } }
        public bool ProdAuxiliar { get { return _ProdAuxiliar; } set { _ProdAuxiliar = value; } }
        public bool ProdGeraAuxiliar { get { return _ProdGeraAuxiliar; } set { _ProdGeraAuxiliar = value; } }
        public bool PedeNrSerie { get { return _PedeNrSerie; } set { _PedeNrSerie = value; } }
        public bool PedeReceita { get { return _PedeReceita; } set { _PedeReceita = value; } }
        public bool Importado { get { return _Importado; } set { _Importado = value; } }
        public bool ExigeIdentificacaoCliente { get { return _ExigeIdentificacaoCliente; } set { _ExigeIdentificacaoCliente = value; } }
        public bool EmPromocao { get { return _EmPromocao; } set { _EmPromocao = value; } }
        public bool PromocaoSemVencimento { get { return _PromocaoSemVencimento; } set { _PromocaoSemVencimento = value; } }
        public bool SeparaUnidades { get { return _SeparaUnidades; } set { _SeparaUnidades = value; } }
        public bool PontosdaEmbalagem { get { return _PontosdaEmbalagem; } set { _PontosdaEmbalagem = value; } }
        public bool DifereICMS { get { return _DifereICMS; } set { _DifereICMS = value; } }
        public bool PublicaWeb { get { return _PublicaWeb; } set { _PublicaWeb = value; } }
        public bool CartaoPromocao { get { return _CartaoPromocao; } set { _CartaoPromocao = value; } }
        /// <summary>
        /// The one int property, stored and returned unchanged. It accepts negative values.
        /// </summary>
        public int QtdItensMontagem { get { return _QtdItensMontagem; } set { _QtdItensMontagem = value; } }
        public bool PermiteVender { get { return _PermiteVender; } set { _PermiteVender = value; } }
    }
}
