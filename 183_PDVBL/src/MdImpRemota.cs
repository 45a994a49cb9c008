/*
 * Describes one remote printer by code, description, port, a Perm_Fechar setting and an
 * interpreter name.
 */
namespace PDV.BL
{
    public class MdImpRemota
    {
        #region Atributos Públicos

        public int CodImpRemota { get; set; }
        public string Descricao { get; set; }
        public string Porta { get; set; }
        public string Perm_Fechar { get; set; }
        public string Interpretador { get; set; }
        #endregion
    }
}
