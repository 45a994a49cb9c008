/*
 * Row model for a payment simulation list: a description and a total, whose StrValorTotal formats
 * the total with the decimal count in bsPdv.SYS_NUM_DEC_VLR.
 */
using System;

namespace PDV.UI.Forms.ModeloVisual
{
    public class ModeloSimulaPgto
    {
        private string _descricao;
        public string Descricao {
            get { return _descricao; }
            set { _descricao = value; }
        }
        private decimal _vlrTotal;
        public decimal ValorTotal {
            get { return _vlrTotal; }
            set { _vlrTotal = value; }
        }

        public string StrValorTotal {
            get { return ValorTotal.ToDecimalFormat(PDV.BL.bsPdv.SYS_NUM_DEC_VLR); }
        }
    }
}
