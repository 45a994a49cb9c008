/*
 * Plain address record; unlike DadosEnderecoDestinatario, codPais is an int and the municipality
 * code field is named codMunicipio.
 */
namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosEnderecoEmitente
    {
        public string logradouro;
        public string numero;
        public string complemento;
        public string bairro;
        public string codMunicipio;
        public string municipio;
        public string uf;
        public string cep; 
        public int codPais; 
        public string pais;
        public string fone; 
        public int emitId;
    }
}
