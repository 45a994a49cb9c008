/*
 * Plain set of text fields for one pdv_venda_cf, matched by id_pdv_venda_cf alone. Every field is
 * a string, so none are format-checked.
 */
namespace PDV.DL.Tabelas
{
    public class pdv_venda_cf_nfce_emitente
    {
        public int id_pdv_venda_cf { get; set; }

        public string razao_social { get; set; }

        public string cnpj { get; set; }

        public string ie { get; set; }

        public string endereco_completo { get; set; }
    }
}
