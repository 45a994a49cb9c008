/*
 * Two plain data holders made only of auto-properties, with no behaviour; whatever is assigned
 * through the setters is stored as given, with no validation or conversion.
 */
using System;

namespace Draberix.ElsaVo.Business
{
    public class RetornoRecarga
    {
        public string versao { get; set; }
        public int codigoTransacao { get; set; }
        public int codigo { get; set; }
        public int cod_online { get; set; }
        public int cod_retorno { get; set; }

    }

    /// <summary>
    /// Unlike RetornoRecarga, this class also holds a DateTime and two decimal amounts, while ddd,
    /// fone and loja are kept as strings.
    /// </summary>
    public class listaPendencias
    {
        public string versao { get; set; }
        public int cod_online { get; set; }
        public int compra { get; set; }
        public DateTime data { get; set; }
        public decimal face { get; set; }
        public decimal valor { get; set; }
        public int nsu { get; set; }
        public string ddd { get; set; }
        public string fone { get; set; }
        public string loja { get; set; }
        public string operadora { get; set; }
    }

}
