/*
 * Carries the fields of a correction-letter event; XmlCartaCorrecao.AddCartaCorrecao registers one
 * instance under both infEvento and detEvento, and formaXml then signs and wraps it.
 */
namespace DRABERIX.NFe40.Classes
{
    public class CartaCorrecao
    {
        public CartaCorrecao(ConfigXml cfg)
        {            
            // Only Ambiente and Versao are set here; every other property stays null until the
            // caller fills it.
            Ambiente = cfg.Ambiente == Enumerados.TipoAmbiente.producao ? "1" : "2";
            // Fixed at "1.00" whatever the config says, the same version formaXml passes when
            // wrapping the signed event.
            Versao = "1.00";
        }

        #region Propriedades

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
        #endregion
    }
}
