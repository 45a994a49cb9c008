/*
 * Row model for a cheque data list: a description and a total, with StrValorTotal formatting the
 * total through ToDecimalFormat with a fixed two decimals.
 */
using System;

namespace PDV.UI.Forms.ModeloVisual
{
    public class ModeloListaDadosCheque
    {
        private string _descricao;
        public string Descricao {
            get { return _descricao; }
            set { _descricao = value; }
        }
        private decimal _valor;
        public decimal ValorTotal {
            get { return _valor; }
            set { _valor = value; }
        }

        public string StrValorTotal {
            get { return ValorTotal.ToDecimalFormat(2); }            
        }
    }
}
