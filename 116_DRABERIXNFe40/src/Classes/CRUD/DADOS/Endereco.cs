/*
 * Address fields inherited by Emitente and Destinatario. Every field is an unvalidated string, so
 * codes such as CodIbge, Cep and CodBacen keep any leading zeros.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class Endereco
    {
        public string Rua { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string CodIbge { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string Cep { get; set; }
        public string CodBacen { get; set; }
        public string Pais { get; set; }
    }
}
