/*
 * Holds one linked record of an event and a category, with their descriptions, three decimal
 * amounts, separate inactive flags, and client and comanda fields; it has only auto-properties and
 * no behaviour.
 */
namespace Draberix.Solus
{
    public class vinculo
    {
        public tipoRegistro tipoRegistro { get; set; }
        public int id { get; set; }
        public int idEvento { get; set; }
        public int idCategoria { get; set; }
        public string descricaoCategoria { get; set; }
        public string descricaoEvento { get; set; }
        public decimal vlrConsumacao { get; set; }
        public decimal vlrCouvert { get; set; }
        public decimal vlrLimite { get; set; }
        public bool inativo_evento { get; set; }
        public bool inativo_categoria { get; set; }
        public int codCli { get; set; }
        public string cliente { get; set; }
        public int codComanda { get; set; }
        public string statusComanda { get; set; }

    }
}
