/*
 * Two text fields plus the infNfeId integer key, with no behaviour.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosIntermediador
    {
        public int infNfeId;
        public string cnpjIntermed;
        public string idCadIntTran;
    }
}
