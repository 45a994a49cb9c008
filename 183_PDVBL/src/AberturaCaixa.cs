/*
 * Plain record for one cash-register opening: the company, terminal, operator and supply entry it
 * ties together, plus its issue timestamp and movement date.
 */
using System;

namespace PDV.BL
{


    public class AberturaCaixa
    {
        public int IdEmpresa { get; set; }

        public int IdPdvAberturaCaixa { get; set; }

        public string Codpdv { get; set; }

        public int IdOperadorCaixa { get; set; }

        public int IdPdvSuprimento { get; set; }

        public DateTime DatahoraEmissao { get; set; }

        public DateTime DataMovto { get; set; }
    }
}
