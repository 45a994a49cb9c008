/*
 * Carries one registration lookup: the Cons properties hold what is asked and the Resp properties
 * hold what came back. It is a plain data holder with no behaviour.
 */
using System;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Marks the type for runtime serialization, which covers every auto-property backing field
    /// below.
    /// </summary>
    [Serializable]
    public class DadosCadastro
    {
        public string RespCodstatus { get; set; }
        public string RespMotivo { get; set; }

        public string ConsUf { get; set; }
        public string ConsIe { get; set; }
        public string ConsCnpj { get; set; }
        public string ConsCpf { get; set; }

        /// <summary>
        /// This is the only non-string value. When it is never set it stays DateTime.MinValue,
        /// while the unset strings stay null.
        /// </summary>
        public DateTime RespDhProcesso { get; set; }
        public string RespUfAtendeu { get; set; }
        public string RespInfoCred { get; set; }
        public string RespIe { get; set; }
        public string RespCnpj { get; set; }
        public string RespCpf { get; set; }
        public string RespUf { get; set; }
        public string RespSituacao { get; set; }
        public string RespNome { get; set; }
        public string RespFantasia { get; set; }

        public string RespRegimeApuracao { get; set; }
        public string RespCnae { get; set; }
        public string RespInicioAtividade { get; set; }
        public string RespUltimaModificao { get; set; }

        public string RespLogradouro { get; set; }
        public string RespNumero { get; set; }
        public string RespComplemento { get; set; }
        public string RespBairro { get; set; }
        public string RespCodIbgeMun { get; set; }
        public string RespMunicipio { get; set; }
        public string RespCep { get; set; }

    }
}
