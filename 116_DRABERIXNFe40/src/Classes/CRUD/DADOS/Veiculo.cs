/*
 * Describes the vehicle attached to one invoice item, keyed by company, invoice, item and a
 * per-vehicle id, with chassis, colour, engine, weight, model year and restriction data, plus
 * insert and update timestamps.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    using System;

    public class Veiculo
    {
        public int IdEmpresa { get; set; }

        public int IdNotaFiscalEmissao { get; set; }

        public int IdNotaFiscalEmissaoItem { get; set; }

        public int IdNotFiscalEmissaoItemVeiculo { get; set; }

        /// <summary>
        /// TipoOperacao, EspecieVeiculo, CondicaoVeiculo, CodMarcaModelo and TipoRestricao are
        /// plain int codes; nothing here limits them to a range, so whoever fills them supplies
        /// valid codes.
        /// </summary>
        public int TipoOperacao { get; set; }

        public string Chassi { get; set; }

        public string CodCor { get; set; }

        public string Cor { get; set; }

        public string Potencia { get; set; }

        public string Cilindrada { get; set; }

        /// <summary>
        /// Weights and Cmt are decimal, while Potencia, Cilindrada and DistanciaEixos are kept as
        /// text, so their formatting is left to whoever fills them.
        /// </summary>
        public decimal PesoLiquido { get; set; }

        public decimal PesoBruto { get; set; }

        public string NumSerie { get; set; }

        public string TipoCombustivel { get; set; }

        public string NumMotor { get; set; }

        public decimal Cmt { get; set; }

        public string DistanciaEixos { get; set; }

        public int AnoModelo { get; set; }

        public int AnoFabricacao { get; set; }

        public string TipoPintura { get; set; }

        public string TipoVeiculo { get; set; }

        public int EspecieVeiculo { get; set; }

        public string Vin { get; set; }

        public int CondicaoVeiculo { get; set; }

        public int CodMarcaModelo { get; set; }

        public string CodCorDenatran { get; set; }

        public int Lotacao { get; set; }

        public int TipoRestricao { get; set; }

        public DateTime DataHoraInsercao { get; set; }

        public DateTime DataHoraAlteracao { get; set; }
    }
}
