using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class AliquotaIF
    {
        // Construtor
        public AliquotaIF()
        {
            // Atribui o valor 0,00 na inicialização da propriedade
            Aliquota = 0.00m;
        }


        /// <summary>
        /// The constructor gives this scale 2, so an untouched rate prints as 0.00, not 0.
        /// </summary>
        public decimal Aliquota { get; set; }


    }
}
