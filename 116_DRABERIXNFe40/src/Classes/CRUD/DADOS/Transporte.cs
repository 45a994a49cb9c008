using System;
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// Holds carrier data for one note, together with its VeiculoTrans, RetencaoIcms, trailer list,
    /// Volume and Lacre.
    /// </summary>
    public class Transporte
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdTransportadora { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string IE { get; set; }
        /// <summary>
        /// A single string here, not the Endereco class that Emitente and Destinatario inherit.
        /// </summary>
        public string Endereco { get; set; }
        public string CodIbge { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CodBacen { get; set; }
        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }


        /// <summary>
        /// None of these references is initialized, so each is null until assigned. Reboque is a
        /// list, while Lacre is a single object.
        /// </summary>
        public VeiculoTransporte VeiculoTrans { get; set; }
        public RetencaoIcms RetencaoIcms { get; set; }
        public List<Reboque> Reboque { get; set; }
        public Volume Volume { get; set; }
        public Lacre Lacre { get; set; }

        public string Vagao { get; set; }
        public string Balsa { get; set; }
    }
}
