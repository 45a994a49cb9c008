/*
 * Holds three plain string properties, CpfCnpj, RazaoSocial and Endereco, each null until set and
 * not validated. The attributes attach sample values used by the TestTools namespace.
 */
using System;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Automacao.ECF
{
    [Serializable()]
    public class ConsumidorIF
    {
        [DraberixTestPropertyAttribute(TestValue = "11222333000181")]
        public string CpfCnpj { get; set; }
        [DraberixTestPropertyAttribute(TestValue = "EMPRESA EXEMPLO LTDA")]
        public string RazaoSocial { get; set; }
        [DraberixTestPropertyAttribute(TestValue = "Rua Exemplo, 100, 1º andar. Cidade Exemplo - UF - Brasil")]
        public string Endereco { get; set; }




    }
}
