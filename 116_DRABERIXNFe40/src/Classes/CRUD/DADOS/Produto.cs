/*
 * Aggregates everything known about one product line: item, import, export list, vehicle,
 * taxation, additional info and return tax. All of these start null.
 */
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class Produto
    {
        public Produto()
        {
        }
        public Item Item { get; set; }
        public Importacao Importacao { get; set; }
        public List<ItemExportacao> Exportacao { get; set; }
        public Veiculo Veiculo { get; set; }
        public Tributacao Tributacao { get; set; }
        public InfoAdicItem InfoAdic { get; set; }
        public ImpostoDevolucao ImpostoDevolucao { get; set; }
    }
}
