/*
 * Plain data holder for an operadora row: identifiers, name, last-update time and counts of
 * products and states, all settable properties.
 */
using System;

namespace Draberix.ElsaVo.Business
{
    public class clsOperadoras
    {
        public int id_operadora_pdv { get; set; }
        public string codigoOperadora { get; set; }
        public string nomeOperadora { get; set; }
        public DateTime ultimaAtualizacaoOperadora { get; set; }
        public int qtdProdutos { get; set; }
        public int qtdEstadosAtuantes { get; set; }
        public string codigoNumerico { get; set; }
    }
}
