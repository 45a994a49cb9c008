/*
 * Carries one record's settings as private backing fields behind get/set properties that store and
 * return values exactly as given, so any rule about allowed values lives in the callers. Nothing
 * here derives one property from another or needs calls in a set order. A caller fills the object,
 * reads it back, and can call Clone to get a separate copy to edit without touching the original.
 */
using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    public class CDFORMAPGTO : ICloneable
    {
        /// <summary>
        /// CODFORMA is the only non-nullable int here, so a fresh instance reads 0 for it while
        /// every int? property reads null.
        /// </summary>
        private int _CODFORMA;

        public int CODFORMA
        {
            get { return _CODFORMA; }
            set { _CODFORMA = value; }
        }

        private int? _CODOPERACAO;

        public int? CODOPERACAO
        {
            get { return _CODOPERACAO; }
            set { _CODOPERACAO = value; }
        }

        /// <summary>
        /// IDPLANOCONTAS and IDCENTROCUSTO are independent of IDPLANOCONTASPEDVDA and
        /// IDCENTROCUSTOPEDVDA; setting one pair never copies into or clears the other.
        /// </summary>
        private int? _IDPLANOCONTAS;

        public int? IDPLANOCONTAS
        {
            get { return _IDPLANOCONTAS; }
            set { _IDPLANOCONTAS = value; }
        }

        private int? _IDCENTROCUSTO;

        public int? IDCENTROCUSTO
        {
            get { return _IDCENTROCUSTO; }
            set { _IDCENTROCUSTO = value; }
        }

        private string _DESCRICAO;

        public string DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        /// <summary>
        /// String settings such as HABILITADO and those after it are stored verbatim: null, empty,
        /// any case and any length pass through, so any comparison against expected values has to
        /// be made by whoever reads them.
        /// </summary>
        private string _HABILITADO;

        public string HABILITADO
        {
            get { return _HABILITADO; }
            set { _HABILITADO = value; }
        }

        private string _IMPRIMECOMPROVANTE;

        public string IMPRIMECOMPROVANTE
        {
            get { return _IMPRIMECOMPROVANTE; }
            set { _IMPRIMECOMPROVANTE = value; }
        }

        private string _PEDECLI;

        public string PEDECLI
        {
            get { return _PEDECLI; }
            set { _PEDECLI = value; }
        }

        private string _VERIFICASALDO;

        public string VERIFICASALDO
        {
            get { return _VERIFICASALDO; }
            set { _VERIFICASALDO = value; }
        }

        /// <summary>
        /// Null and 0 are different states for VLRTAXA; arithmetic must handle null first, since
        /// with lifted operators 100m + VLRTAXA yields null when VLRTAXA is null, not 100.
        /// </summary>
        private decimal? _VLRTAXA;

        public decimal? VLRTAXA
        {
            get { return _VLRTAXA; }
            set { _VLRTAXA = value; }
        }

        private string _MOVI_CONTA;

        public string MOVI_CONTA
        {
            get { return _MOVI_CONTA; }
            set { _MOVI_CONTA = value; }
        }

        private string _INATIVO;

        public string INATIVO
        {
            get { return _INATIVO; }
            set { _INATIVO = value; }
        }

        private string _MOV_FECHAMENTO;

        public string MOV_FECHAMENTO
        {
            get { return _MOV_FECHAMENTO; }
            set { _MOV_FECHAMENTO = value; }
        }

        private string _PERMITENOPDV;

        public string PERMITENOPDV
        {
            get { return _PERMITENOPDV; }
            set { _PERMITENOPDV = value; }
        }

        private string _PERMITE_TROCO;

        public string PERMITE_TROCO
        {
            get { return _PERMITE_TROCO; }
            set { _PERMITE_TROCO = value; }
        }

        /// <summary>
        /// DTALTER and HRALTER are separate nullable fields, and nothing combines them or keeps
        /// them in step when one is set.
        /// </summary>
        private DateTime? _DTALTER;

        public DateTime? DTALTER
        {
            get { return _DTALTER; }
            set { _DTALTER = value; }
        }

        private TimeSpan? _HRALTER;

        public TimeSpan? HRALTER
        {
            get { return _HRALTER; }
            set { _HRALTER = value; }
        }

        private int? _IDSERVER;

        public int? IDSERVER
        {
            get { return _IDSERVER; }
            set { _IDSERVER = value; }
        }

        private string _ENVIADO;

        public string ENVIADO
        {
            get { return _ENVIADO; }
            set { _ENVIADO = value; }
        }

        private int? _IDPLANOCONTASPEDVDA;

        public int? IDPLANOCONTASPEDVDA
        {
            get { return _IDPLANOCONTASPEDVDA; }
            set { _IDPLANOCONTASPEDVDA = value; }
        }

        private int? _IDCENTROCUSTOPEDVDA;

        public int? IDCENTROCUSTOPEDVDA
        {
            get { return _IDCENTROCUSTOPEDVDA; }
            set { _IDCENTROCUSTOPEDVDA = value; }
        }

        /// <summary>
        /// INDEX_ECF takes any int, including 0 and negatives, or null; no range is checked on set.
        /// </summary>
        private int? _INDEX_ECF;

        public int? INDEX_ECF
        {
            get { return _INDEX_ECF; }
            set { _INDEX_ECF = value; }
        }

        private string _PEDE_SENHACLI;

        public string PEDE_SENHACLI
        {
            get { return _PEDE_SENHACLI; }
            set { _PEDE_SENHACLI = value; }
        }

        private string _GERA_BOLETO;

        public string GERA_BOLETO
        {
            get { return _GERA_BOLETO; }
            set { _GERA_BOLETO = value; }
        }

        private string _IMPRIME_ITENS_COMPROVANTE;

        public string IMPRIME_ITENS_COMPROVANTE
        {
            get { return _IMPRIME_ITENS_COMPROVANTE; }
            set { _IMPRIME_ITENS_COMPROVANTE = value; }
        }

        private string _USA_SANGRIA;

        public string USA_SANGRIA
        {
            get { return _USA_SANGRIA; }
            set { _USA_SANGRIA = value; }
        }

        private string _USA_SUPRIMENTO;

        public string USA_SUPRIMENTO
        {
            get { return _USA_SUPRIMENTO; }
            set { _USA_SUPRIMENTO = value; }
        }

        /// <summary>
        /// Cria um clone do objeto atual.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies each field; all of them are value types, nullable structs or
            // immutable strings, so setting a property on the copy leaves the original unchanged.
            // The result is typed object and must be cast to CDFORMAPGTO.
            return this.MemberwiseClone();
        }
    }
}
