/*
 * Response shape made of a Dados payload and a ReturnStatus that in turn holds a Detalhe; all four
 * classes are plain data.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class NonStopConfirmPaymentResponseModel
    {
        public Dados Dados { get; set; }
        public ReturnStatus Status { get; set; }
    }

    public class Dados
    {
        public int CodigoRetorno { get; set; }
        public int ResultadoAnalise { get; set; }
        public string DescricaoAnalise { get; set; }
        /// <summary>
        /// DataProcessamento is a non-nullable DateTime, so if never set it keeps
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataProcessamento { get; set; }
        public string TransactionID { get; set; }
        public string CpfCnpj { get; set; }
        public string Sticker { get; set; }
    }

    public class ReturnStatus
    {
        /// <summary>
        /// This CodigoRetorno is separate from the one in Dados; nothing here ties the two values
        /// together.
        /// </summary>
        public int CodigoRetorno { get; set; }
        public string Mensagem { get; set; }
        public Detalhe Detalhe { get; set; }
    }

    public class Detalhe
    {
        public string Mensagem { get; set; }
        public string Identificador { get; set; }
    }
}
