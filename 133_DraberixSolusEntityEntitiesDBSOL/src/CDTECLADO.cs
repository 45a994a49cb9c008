/*
 * Holds one record as private fields, each behind a get/set property that reads or writes its
 * field directly with no checks, conversion or change tracking. The key is a non-nullable int. The
 * name and ENVIADO are strings. Most of the other values are nullable ints. The change stamp is
 * split into a nullable date and a nullable time. Callers may fill the properties in any order,
 * and Clone then gives a shallow copy of every field.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
	/// <summary>
	/// Classe de Entidade CDTECLADO
	/// </summary>
	public class CDTECLADO : ICloneable
	{
		#region Campos
		/// <summary>
		/// Non-nullable, so a new instance reads 0 here until a caller sets it; 0 therefore cannot
		/// tell an unset key from a stored key of 0.
		/// </summary>
		private int _CODTECLADO;
		/// <summary>
		/// Starts as null, not as an empty string, so callers comparing or trimming it must handle
		/// null.
		/// </summary>
		private string _NOMETECLADO;
		/// <summary>
		/// Every Nullable&lt;int&gt; field below starts as null, meaning no value. Reading .Value
		/// on one that is null throws InvalidOperationException, so callers should test HasValue or
		/// use GetValueOrDefault, which gives 0.
		/// </summary>
		private Nullable<int> _CANCELACUPOM;
		private Nullable<int> _CANCELAESPECIAL;
		private Nullable<int> _EXCLUIITEM;
		private Nullable<int> _ADPROD;
		private Nullable<int> _ADCLI;
		private Nullable<int> _BACKSPACE;
		private Nullable<int> _ESC;
		private Nullable<int> _ENTER;
		private Nullable<int> _VEZES;
		private Nullable<int> _ALT;
		private Nullable<int> _CTRL;
		private Nullable<int> _VIRGULA;
		private Nullable<int> _SETABAIXO;
		private Nullable<int> _SETACIMA;
		private Nullable<int> _GERENCIA;
		private Nullable<int> _CONSPRECO;
		private Nullable<int> _SUBTOTAL;
		private Nullable<int> _GAVETA;
		private Nullable<int> _FECHAPDV;
		private Nullable<int> _DESCONTO;
		/// <summary>
		/// _ZERO through _NOVE are ordinary nullable ints like the rest; nothing ties their stored
		/// values to 0 through 9 or forces them to differ from each other.
		/// </summary>
		private Nullable<int> _ZERO;
		private Nullable<int> _UM;
		private Nullable<int> _DOIS;
		private Nullable<int> _TRES;
		private Nullable<int> _QUATRO;
		private Nullable<int> _CINCO;
		private Nullable<int> _SEIS;
		private Nullable<int> _SETE;
		private Nullable<int> _OITO;
		private Nullable<int> _NOVE;
		private Nullable<int> _DINHEIRO;
		private Nullable<int> _CHEQUE;
		private Nullable<int> _CARTAO;
		private Nullable<int> _TICKET;
		private Nullable<int> _OUTROS;
		private Nullable<int> _VENDEDOR;
		private Nullable<int> _CARNEFACIL;
		private Nullable<int> _IMPORTARPEDIDO;
		private Nullable<int> _COMANDA;
		private Nullable<int> _ALTERPDV;
		/// <summary>
		/// The date and the time of day sit in two separate nullable fields; either can be set
		/// without the other, and the class never merges them.
		/// </summary>
		private Nullable<DateTime> _DTALTER;
		/// <summary>
		/// A caller that needs one instant must check HasValue on both and add the TimeSpan to the
		/// date part; for example, a date at midnight plus 14:30:00 gives 14:30 on that day.
		/// </summary>
		private Nullable<TimeSpan> _HRALTER;
		private Nullable<int> _IDSERVER;
		/// <summary>
		/// Stored as a string rather than a bool, so any text, empty or null is accepted as is; no
		/// set of allowed values is checked here.
		/// </summary>
		private string  _ENVIADO;
		private Nullable<int> _ADOBS;
		private Nullable<int> _MONTAITEM;
		private Nullable<int> _ADDOBSPROD;
		private Nullable<int> _BAIXA_TITULOS;
		private Nullable<int> _INFO_CONSUMIDOR;
		private Nullable<int> _COMBUSTIVEL;
		private Nullable<int> _LIBERA_BOMBA;
		private Nullable<int> _OUTROS_SERVICOS;
		private Nullable<int> _DOISPONTOS;
		private Nullable<int> _RECONECTABANCO;
		private Nullable<int> _AUTENTICARDOCUMENTO;
		#endregion
		#region Construtores e Inicializadores
		#endregion
		#region Propriedades
		/// <summary>
		/// CODTECLADO
		/// </summary>
		public int CODTECLADO{
			// The getter and setter pass the value straight through, and every property in this
			// class follows the same pattern, so reading a property back always returns what was
			// last assigned.
			get { return _CODTECLADO; }
			// No range or uniqueness check is made, so negative numbers are stored unchanged.
			set { _CODTECLADO = value; }
		}
		/// <summary>
		/// NOMETECLADO
		/// </summary>
		public string NOMETECLADO{
			get { return _NOMETECLADO; }
			// Stores the reference as given; a null or empty name is not rejected.
			set { _NOMETECLADO = value; }
		}
		/// <summary>
		/// CANCELACUPOM
		/// </summary>
		public Nullable<int> CANCELACUPOM{
			// Assigning null clears the value; assigning an int stores it wrapped, so 27 reads
			// back with HasValue true and Value 27.
			get { return _CANCELACUPOM; }
			set { _CANCELACUPOM = value; }
		}
		/// <summary>
		/// CANCELAESPECIAL
		/// </summary>
		public Nullable<int> CANCELAESPECIAL{
			get { return _CANCELAESPECIAL; }
			set { _CANCELAESPECIAL = value; }
		}
		/// <summary>
		/// EXCLUIITEM
		/// </summary>
		public Nullable<int> EXCLUIITEM{
			get { return _EXCLUIITEM; }
			set { _EXCLUIITEM = value; }
		}
		/// <summary>
		/// ADPROD
		/// </summary>
		public Nullable<int> ADPROD{
			get { return _ADPROD; }
			set { _ADPROD = value; }
		}
		/// <summary>
		/// ADCLI
		/// </summary>
		public Nullable<int> ADCLI{
			get { return _ADCLI; }
			set { _ADCLI = value; }
		}
		/// <summary>
		/// BACKSPACE
		/// </summary>
		public Nullable<int> BACKSPACE{
			get { return _BACKSPACE; }
			set { _BACKSPACE = value; }
		}
		/// <summary>
		/// ESC
		/// </summary>
		public Nullable<int> ESC{
			get { return _ESC; }
			set { _ESC = value; }
		}
		/// <summary>
		/// ENTER
		/// </summary>
		public Nullable<int> ENTER{
			get { return _ENTER; }
			// Nothing stops two of these nullable ints, such as this one and ESC, from holding the
			// same number; any such conflict has to be checked by callers.
			set { _ENTER = value; }
		}
		/// <summary>
		/// VEZES
		/// </summary>
		public Nullable<int> VEZES{
			get { return _VEZES; }
			set { _VEZES = value; }
		}
		/// <summary>
		/// ALT
		/// </summary>
		public Nullable<int> ALT{
			get { return _ALT; }
			set { _ALT = value; }
		}
		/// <summary>
		/// CTRL
		/// </summary>
		public Nullable<int> CTRL{
			get { return _CTRL; }
			set { _CTRL = value; }
		}
		/// <summary>
		/// VIRGULA
		/// </summary>
		public Nullable<int> VIRGULA{
			get { return _VIRGULA; }
			set { _VIRGULA = value; }
		}
		/// <summary>
		/// SETABAIXO
		/// </summary>
		public Nullable<int> SETABAIXO{
			get { return _SETABAIXO; }
			set { _SETABAIXO = value; }
		}
		/// <summary>
		/// SETACIMA
		/// </summary>
		public Nullable<int> SETACIMA{
			get { return _SETACIMA; }
			set { _SETACIMA = value; }
		}
		/// <summary>
		/// GERENCIA
		/// </summary>
		public Nullable<int> GERENCIA{
			get { return _GERENCIA; }
			set { _GERENCIA = value; }
		}
		/// <summary>
		/// CONSPRECO
		/// </summary>
		public Nullable<int> CONSPRECO{
			get { return _CONSPRECO; }
			set { _CONSPRECO = value; }
		}
		/// <summary>
		/// SUBTOTAL
		/// </summary>
		public Nullable<int> SUBTOTAL{
			get { return _SUBTOTAL; }
			set { _SUBTOTAL = value; }
		}
		/// <summary>
		/// GAVETA
		/// </summary>
		public Nullable<int> GAVETA{
			get { return _GAVETA; }
			set { _GAVETA = value; }
		}
		/// <summary>
		/// FECHAPDV
		/// </summary>
		public Nullable<int> FECHAPDV{
			get { return _FECHAPDV; }
			set { _FECHAPDV = value; }
		}
		/// <summary>
		/// DESCONTO
		/// </summary>
		public Nullable<int> DESCONTO{
			get { return _DESCONTO; }
			set { _DESCONTO = value; }
		}
		/// <summary>
		/// ZERO
		/// </summary>
		public Nullable<int> ZERO{
			get { return _ZERO; }
			set { _ZERO = value; }
		}
		/// <summary>
		/// UM
		/// </summary>
		public Nullable<int> UM{
			get { return _UM; }
			set { _UM = value; }
		}
		/// <summary>
		/// DOIS
		/// </summary>
		public Nullable<int> DOIS{
			get { return _DOIS; }
			set { _DOIS = value; }
		}
		/// <summary>
		/// TRES
		/// </summary>
		public Nullable<int> TRES{
			get { return _TRES; }
			set { _TRES = value; }
		}
		/// <summary>
		/// QUATRO
		/// </summary>
		public Nullable<int> QUATRO{
			get { return _QUATRO; }
			set { _QUATRO = value; }
		}
		/// <summary>
		/// CINCO
		/// </summary>
		public Nullable<int> CINCO{
			get { return _CINCO; }
			set { _CINCO = value; }
		}
		/// <summary>
		/// SEIS
		/// </summary>
		public Nullable<int> SEIS{
			get { return _SEIS; }
			set { _SEIS = value; }
		}
		/// <summary>
		/// SETE
		/// </summary>
		public Nullable<int> SETE{
			get { return _SETE; }
			set { _SETE = value; }
		}
		/// <summary>
		/// OITO
		/// </summary>
		public Nullable<int> OITO{
			get { return _OITO; }
			set { _OITO = value; }
		}
		/// <summary>
		/// NOVE
		/// </summary>
		public Nullable<int> NOVE{
			get { return _NOVE; }
			set { _NOVE = value; }
		}
		/// <summary>
		/// DINHEIRO
		/// </summary>
		public Nullable<int> DINHEIRO{
			get { return _DINHEIRO; }
			set { _DINHEIRO = value; }
		}
		/// <summary>
		/// CHEQUE
		/// </summary>
		public Nullable<int> CHEQUE{
			get { return _CHEQUE; }
			set { _CHEQUE = value; }
		}
		/// <summary>
		/// CARTAO
		/// </summary>
		public Nullable<int> CARTAO{
			get { return _CARTAO; }
			set { _CARTAO = value; }
		}
		/// <summary>
		/// TICKET
		/// </summary>
		public Nullable<int> TICKET{
			get { return _TICKET; }
			set { _TICKET = value; }
		}
		/// <summary>
		/// OUTROS
		/// </summary>
		public Nullable<int> OUTROS{
			get { return _OUTROS; }
			set { _OUTROS = value; }
		}
		/// <summary>
		/// VENDEDOR
		/// </summary>
		public Nullable<int> VENDEDOR{
			get { return _VENDEDOR; }
			set { _VENDEDOR = value; }
		}
		/// <summary>
		/// CARNEFACIL
		/// </summary>
		public Nullable<int> CARNEFACIL{
			get { return _CARNEFACIL; }
			set { _CARNEFACIL = value; }
		}
		/// <summary>
		/// IMPORTARPEDIDO
		/// </summary>
		public Nullable<int> IMPORTARPEDIDO{
			get { return _IMPORTARPEDIDO; }
			set { _IMPORTARPEDIDO = value; }
		}
		/// <summary>
		/// COMANDA
		/// </summary>
		public Nullable<int> COMANDA{
			get { return _COMANDA; }
			set { _COMANDA = value; }
		}
		/// <summary>
		/// ALTERPDV
		/// </summary>
		public Nullable<int> ALTERPDV{
			get { return _ALTERPDV; }
			set { _ALTERPDV = value; }
		}
		/// <summary>
		/// DTALTER
		/// </summary>
		public Nullable<DateTime> DTALTER{
			// The whole DateTime is stored, including any time part and its Kind; nothing
			// truncates it to a date, so a time set here is kept alongside HRALTER rather than
			// replacing it.
			get { return _DTALTER; }
			set { _DTALTER = value; }
		}
		/// <summary>
		/// HRALTER
		/// </summary>
		public Nullable<TimeSpan>HRALTER{
			// TimeSpan accepts negative values and values over 24 hours, and the setter stores
			// them unchanged.
			get { return _HRALTER; }
			set { _HRALTER = value; }
		}
		/// <summary>
		/// IDSERVER
		/// </summary>
		public Nullable<int> IDSERVER{
			// Follows the nullable pattern, so null and 0 are distinct states here.
			get { return _IDSERVER; }
			set { _IDSERVER = value; }
		}
		/// <summary>
		/// ENVIADO
		/// </summary>
		public string  ENVIADO{
			// Hands back the same string reference that was set, with no trimming or case change.
			get { return _ENVIADO; }
			set { _ENVIADO = value; }
		}
		/// <summary>
		/// ADOBS
		/// </summary>
		public Nullable<int> ADOBS{
			get { return _ADOBS; }
			set { _ADOBS = value; }
		}
		/// <summary>
		/// MONTAITEM
		/// </summary>
		public Nullable<int> MONTAITEM{
			get { return _MONTAITEM; }
			set { _MONTAITEM = value; }
		}
		/// <summary>
		/// ADDOBSPROD
		/// </summary>
		public Nullable<int> ADDOBSPROD{
			get { return _ADDOBSPROD; }
			set { _ADDOBSPROD = value; }
		}
		/// <summary>
		/// BAIXA_TITULOS
		/// </summary>
		public Nullable<int> BAIXA_TITULOS{
			get { return _BAIXA_TITULOS; }
			set { _BAIXA_TITULOS = value; }
		}
		/// <summary>
		/// INFO_CONSUMIDOR
		/// </summary>
		public Nullable<int> INFO_CONSUMIDOR{
			get { return _INFO_CONSUMIDOR; }
			set { _INFO_CONSUMIDOR = value; }
		}
		/// <summary>
		/// COMBUSTIVEL
		/// </summary>
		public Nullable<int> COMBUSTIVEL{
			get { return _COMBUSTIVEL; }
			set { _COMBUSTIVEL = value; }
		}
		/// <summary>
		/// LIBERA_BOMBA
		/// </summary>
		public Nullable<int> LIBERA_BOMBA{
			get { return _LIBERA_BOMBA; }
			set { _LIBERA_BOMBA = value; }
		}
		/// <summary>
		/// OUTROS_SERVICOS
		/// </summary>
		public Nullable<int> OUTROS_SERVICOS{
			get { return _OUTROS_SERVICOS; }
			set { _OUTROS_SERVICOS = value; }
		}
		/// <summary>
		/// DOISPONTOS
		/// </summary>
		public Nullable<int> DOISPONTOS{
			get { return _DOISPONTOS; }
			set { _DOISPONTOS = value; }
		}
		/// <summary>
		/// RECONECTABANCO
		/// </summary>
		public Nullable<int> RECONECTABANCO{
			get { return _RECONECTABANCO; }
			set { _RECONECTABANCO = value; }
		}
		/// <summary>
		/// AUTENTICARDOCUMENTO
		/// </summary>
		public Nullable<int> AUTENTICARDOCUMENTO{
			// New members follow this shape of private field plus pass-through property; Clone
			// needs no change for them because MemberwiseClone copies every instance field.
			get { return _AUTENTICARDOCUMENTO; }
			set { _AUTENTICARDOCUMENTO = value; }
		}
		#endregion
		#region Métodos
		/// <summary>
		/// Clona objeto da classe atual
		/// </summary>
		public object Clone()
		{
			// MemberwiseClone makes a shallow copy of every field. Every field here is an int, a
			// nullable value type or an immutable string, so the copy shares nothing that can be
			// changed through it, and setting a property on the clone leaves the original as it
			// was. The result is typed object and must be cast back to CDTECLADO.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
