/*
 * Plain data holder for one recarga, with no behaviour of its own. Every member is an
 * auto-property that callers fill and read, covering transaction codes, product and price fields,
 * phone number, terminal details, return values and a cancellation flag.
 */
using System;
using Draberix.Framework.Core;
using Draberix.ElsaVo.Data;

namespace Draberix.ElsaVo.Business
{
    public class Recarga
    {
        #region Propriedades

        public string versao { get; set; }

        public int codigoTransacao { get; set; }
        public int reenvio { get; set; }
        public string codigo { get; set; }
        public string cod_online { get; set; }

        public string produto { get; set; }
        public string produtoRetorno { get; set; }
        /// <summary>
        /// preco is a string while face below is a decimal, so any code comparing the two must
        /// parse preco first.
        /// </summary>
        public string preco { get; set; }
        public decimal face { get; set; }
        public string vencimento { get; set; }
        public int pago { get; set; }

        public string ddd { get; set; }
        public string fone { get; set; }

        public int id_terminal { get; set; }
        public string uf_terminal { get; set; }
        public string pin { get; set; }
        public string lote { get; set; }
        public string serie { get; set; }
        public string mensagem { get; set; }
        public string nsu { get; set; }
        public string cod_retorno { get; set; }

        public DateTime dataRV { get; set; }

        public bool cancelado { set; get; }

        public string NomeLoja { set; get; }

        #endregion
    }
}
