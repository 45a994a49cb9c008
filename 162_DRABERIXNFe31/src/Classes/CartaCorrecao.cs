/*
 * Holds the fields of a correction event. The constructor sets only Ambiente ("1" for producao,
 * "2" otherwise) and Versao "1.00", and the caller fills Id, the access key, the sequence, the
 * texts and the rest. Every value, the sequence number included, is a string.
 */
namespace DRABERIX.NFe31.Classes
{
    public class CartaCorrecao
    {
        public CartaCorrecao(ConfigXml cfg)
        {
            Ambiente = cfg.Ambiente == Enumerados.TipoAmbiente.producao ? "1" : "2";
            Versao = "1.00";
        }
        public string Id { get; set; }
        public string Orgao { get; set; }
        public string Ambiente { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string ChaveAcesso { get; set; }
        public string DataHora { get; set; }
        public string Tipo { get; set; }
        public string NumSeq { get; set; }
        public string VersaoEvento { get; set; }        
        public string Versao { get; set; }
        public string Descricao { get; set; }
        public string Correcao { get; set; }
        public string Condicao { get; set; }
        public string IdLote { get; set; }
    }
}
