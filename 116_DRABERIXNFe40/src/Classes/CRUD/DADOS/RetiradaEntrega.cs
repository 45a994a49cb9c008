/*
 * Holds the pickup or delivery location for a note. It repeats address fields rather than
 * inheriting Endereco, and it has no Cep or Pais. Cnpj and Cpf are both present, and nothing here
 * chooses between them.
 */
using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class RetiradaEntrega
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Rua { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string CodIbge { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CodBacen { get; set; }
        public DateTime DataHoraInsercao { get; set; }
        public DateTime DataHoraAlteracao { get; set; }


    }
}
