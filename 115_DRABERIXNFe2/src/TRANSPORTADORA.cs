/*
 * Holds in memory one TRANSPORTADORA row keyed by IDNOTA. It has text fields such as names,
 * documents and address, integer municipality and CFOP codes, and decimal amounts, volumes and
 * weights.
 */
namespace DRABERIX.NFe2
{
    public class TRANSPORTADORA
    {
		/// <summary>
		/// No defaults are set, so string properties start as null and numbers at zero, unlike
		/// TOTAL, which sets each of its fields explicitly.
		/// </summary>
		public TRANSPORTADORA()
        {
        }

		public int IDNOTA { get; set; }

		public string RAZAOSOCIAL { get; set; }

		public string FANTASIA { get; set; }

		public string CNPJ { get; set; }

		public string IE { get; set; }

		public string IM { get; set; }

		public string ENDERECO { get; set; }

		public string NUMEND { get; set; }

		public string COMPLEMENTO { get; set; }

		public string BAIRRO { get; set; }

		public string CEP { get; set; }

		public string MUNICIPIO { get; set; }

		public int IDMUNICIPIO { get; set; }

		public string MODAL_FRETE { get; set; }

		public decimal VLRSERVICO { get; set; }

		public decimal BASEICMS_RETIDO { get; set; }

		public decimal ALIQICMS_RETIDO { get; set; }

		public decimal VLRICMS_RETIDO { get; set; }

		public int	CFOP_RETENCAO { get; set; }

		public int IDMUNICIPIO_GERADOR { get; set; }

		public string PLACA_VEICULO { get; set; }

		public string UF_VEICULO { get; set; }

		public string RNTC_VEICULO { get; set; }

		public decimal QTDE_VOLUMES { get; set; }

		public string ESPECIE_VOLUMES { get; set; }

		public string MARCA_VOLUMES { get; set; }

		public decimal PESOLIQUIDO { get; set; }

		public decimal PESOBRUTO { get; set; }

		public string CPF { get; set; }

		public string UF { get; set; }

		public string NUM_VOLUMES { get; set; }

		public string VAGAO { get; set; }

		public string BALSA { get; set; }

        /// <summary>
        /// Strings are immutable, so copying their references still leaves the two instances
        /// independent, and ints and decimals are copied by value. The order follows the column
        /// order used by Open and Save.
        /// </summary>
        public void Assign(TRANSPORTADORA tb)
        {
			IDNOTA = tb.IDNOTA;
RAZAOSOCIAL = tb.RAZAOSOCIAL;
FANTASIA = tb.FANTASIA;
CNPJ = tb.CNPJ;
IE = tb.IE;
ENDERECO = tb.ENDERECO;
NUMEND = tb.NUMEND;
COMPLEMENTO = tb.COMPLEMENTO;
BAIRRO = tb.BAIRRO;
CEP = tb.CEP;
IDMUNICIPIO = tb.IDMUNICIPIO;
MUNICIPIO = tb.MUNICIPIO;
MODAL_FRETE = tb.MODAL_FRETE;
VLRSERVICO = tb.VLRSERVICO;
BASEICMS_RETIDO = tb.BASEICMS_RETIDO;
ALIQICMS_RETIDO = tb.ALIQICMS_RETIDO;
VLRICMS_RETIDO = tb.VLRICMS_RETIDO;
CFOP_RETENCAO = tb.CFOP_RETENCAO;
IDMUNICIPIO_GERADOR = tb.IDMUNICIPIO_GERADOR;
PLACA_VEICULO = tb.PLACA_VEICULO;
UF_VEICULO = tb.UF_VEICULO;
RNTC_VEICULO = tb.RNTC_VEICULO;
QTDE_VOLUMES = tb.QTDE_VOLUMES;
ESPECIE_VOLUMES = tb.ESPECIE_VOLUMES;
MARCA_VOLUMES = tb.MARCA_VOLUMES;
PESOLIQUIDO = tb.PESOLIQUIDO;
PESOBRUTO = tb.PESOBRUTO;
CPF = tb.CPF;
UF = tb.UF;
NUM_VOLUMES = tb.NUM_VOLUMES;
VAGAO = tb.VAGAO;
BALSA = tb.BALSA;
        }
    }
}
