/*
 * Holds one running amount grouped under a serial number, issue date, CST, CFOP and rate; the
 * constructor seeds the amount and adicionar adds later values onto it.
 */
using System;

namespace Draberix.Solus.GT.SatCFe
{
    public class MdTotalizador
    {
        private string _numSerie = null;
        private string _data = null;
        private string _cst = null;
        private int? _cfop = null;
        private decimal? _aliquota = null;
        private decimal? _valor = null;

        public MdTotalizador(string numSerie, DateTime dhemissao, string cst, int? cfop, decimal? aliquota, decimal? vlrBase)
        {
            _numSerie = numSerie;
            // Only the day is kept as dd/MM/yyyy text, so different times on the same day give
            // equal text.
            _data = dhemissao.ToString("dd/MM/yyyy");
            _aliquota = aliquota;
            _cfop = cfop;
            _cst = cst;
            _valor = vlrBase;
        }

        public string numSerie { get { return _numSerie; } }
        public string data { get { return _data; } }
        public string cst { get { return _cst; } }
        public int? cfop { get { return _cfop; } }
        public decimal? aliquota { get { return _aliquota; } }
        public decimal? valor { get { return _valor; } }

        public void adicionar(decimal? vlrBase)
        {
            // A null running amount starts at zero and a null addend counts as zero, e.g. null
            // plus 5 gives 5, and 10 plus null stays 10.
            if (!_valor.HasValue) _valor = 0;

            _valor = _valor + (vlrBase.HasValue ? vlrBase.Value : 0);
        }
    } 
}
