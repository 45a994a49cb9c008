/*
 * Plain address record; indIEDest here is the IndicadorIEDestinatario enum while
 * DadosDestinatarioNota keeps its own indIEDest as int, so moving the value between them needs a
 * cast.
 */
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe40.Classes.Estrutura
{
    public class DadosEnderecoDestinatario
    {
        public string logradouro;
        public string numero;
        public string complemento;
        public string bairro;
        public string codigoMunicipio;
        public string municipio;
        public string uf;
        public string cep;
        public string codigoPais; 
        public string pais;
        public string fone;
        public IndicadorIEDestinatario indIEDest;
        public int destId;
    }
}
