/*
 * Salesperson record: company, id, sex, name, an optional commission percentage (null when not
 * set) and a password string.
 */
using Draberix.Solus.GT.SatCFe;

namespace PDV.BL
{


    public class CadVendedor
    {
        public int IdEmpresa { get; set; }

        public int IdVendedor { get; set; }

        public string Sexo { get; set; }

        public string Nome { get; set; }

        public decimal? PercComissao { get; set; }

        public string Senha { get; set; }
    }
}
