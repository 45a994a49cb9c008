/*
 * Company record whose string fields are set to empty by the constructor, so none is null on a new
 * instance; NumLoja stays 0.
 */
using System;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class EmpresaIF
    {
        public int NumLoja { get; set; }

        public string RazaoSocial { get; set; }

        public string Fantasia { get; set; }

        public string Endereco { get; set; }

        public string Cnpj { get; set; }

        public string IM { get; set; }

        public string IE { get; set; }


        // Construtor da Base
        public EmpresaIF()
        {
            RazaoSocial = string.Empty;
            Fantasia = string.Empty;
            Endereco = string.Empty;
            Cnpj = string.Empty;
            IM = string.Empty;
            IE = string.Empty;
        }
    }
}
