/*
 * Holds the NotaEmpenho, Pedido and Contrato text for one issued invoice of one company, with
 * insert and update timestamps; the three strings stay null until set.
 */
namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    using System;

    public class Compra
    {
        public int IdEmpresa { get; set; }

        public int IdNotaFiscalEmissao { get; set; }

        public string NotaEmpenho { get; set; }

        public string Pedido { get; set; }

        public string Contrato { get; set; }

        public DateTime DataHoraInsercao { get; set; }

        public DateTime DataHoraAlteracao { get; set; }
    }
}
