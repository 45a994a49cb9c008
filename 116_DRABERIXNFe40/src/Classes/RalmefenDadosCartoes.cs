/*
 * Card payment details, as text, tied to one payment entry by formaPGTO_Id.
 */
namespace DRABERIX.NFe40.Classes
{
    public struct ralmefenDadosCartoes
    {
        public string cnpjCredenciadora;
        public string bandeiraCartao;
        public string numeroAutorizacao;
        public int formaPGTO_Id;

    }
}
