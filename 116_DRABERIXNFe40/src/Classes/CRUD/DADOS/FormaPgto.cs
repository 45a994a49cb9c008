/*
 * Carries one payment entry: its title number, id, code, description, amount due and amount
 * received, an integration type, and a processor CNPJ, brand code and authorization number. No
 * defaults are set, so the strings start null.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class FormaPgto
    {
        public FormaPgto()
        {
        }        
        public string NrTitulo { get; set; }        
        public int IdFormapgto { get; set; }
        public string CodFormapgto { get; set; }
        public decimal VlrFormapgto { get; set; }
        public decimal VlrRecebidoCliente { get; set; }
        public string DescrFormapgto { get; set; }
        public int TipoIntegracao { get; set; }
        public string CnpjCredenciadora { get; set; }
        public string CodBandeira { get; set; }
        public string NumeroAutorizacao { get; set; }
    }
}
