/*
 * Holds one order's header data as plain settable properties backed by private fields, with no
 * validation or calculation, so callers fill and read it as a simple record.
 */
namespace PDV.BL.Classes
{
    public class Pedido
    {
        public int CodPedido
        {
            set
            {
                codPedido = value;
            }
            get
            {
                return codPedido;
            }
        }

        public string Status
        {
            set
            {
                status = value;
            }
            get
            {
                return status;
            }
        }

        /// <summary>
        /// The emission date and time is kept as text, so whatever format the caller assigns is
        /// stored unchanged and nothing here parses it.
        /// </summary>
        public string DHEmissao
        {
            set
            {
                dhemissao = value;
            }
            get
            {
                return dhemissao;
            }
        }


        public decimal VlrBruto
        {
            set
            {
                vlrBruto = value;
            }
            get
            {
                return vlrBruto;
            }
        }


        public decimal VlrDesconto
        {
            set
            {
                vlrDesconto = value;
            }
            get
            {
                return vlrDesconto;
            }
        }


        public decimal VlrAcrescimo
        {
            set
            {
                vlrAcrescimo = value;
            }
            get
            {
                return vlrAcrescimo;
            }
        }


        /// <summary>
        /// The total is stored exactly as assigned; nothing here derives it from the gross,
        /// discount and surcharge values or checks that they agree.
        /// </summary>
        public decimal VlrTotal
        {
            set
            {
                vlrTotal = value;
            }
            get
            {
                return vlrTotal;
            }
        }

        public bool Importa
        {
            set
            {
                importa = value;
            }
            get
            {
                return importa;
            }
        }

        //********
        //VARIAVEIS
        //********
        int codPedido = 0;
        /// <summary>
        /// The text fields start as empty strings rather than null, so reading them before any set
        /// returns a string.
        /// </summary>
        string status = "";
        string dhemissao = "";
        /// <summary>
        /// The amounts start at zero until a caller sets them.
        /// </summary>
        decimal vlrBruto = 0;
        decimal vlrDesconto = 0;
        decimal vlrAcrescimo = 0;
        decimal vlrTotal = 0;
        bool importa = false;
    }

}
