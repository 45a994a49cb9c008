using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    /// <summary>
    /// PIS or COFINS figures of one invoice item, normal and ST groups side by side.
    /// </summary>
    public class PisCofins
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int IdNotaFiscalEmissaoItem { get; set; }
        public int IdPerfilFiscal { get; set; }
        /// <summary>
        /// CST cadastrado no perfil fiscal de PIS e COFINS
        /// </summary>
        public string CodCst { get; set; }
        /// <summary>
        /// Value by rate on a base, or by quantity times amount per unit, e.g. 10 x 0.50 = 5.00.
        /// </summary>
        public decimal VlrBase { get; set; }
        public int IdAliquota { get; set; }
        public decimal PercAliquota { get; set; }
        /// <summary>
        /// Quantidade total na unidade padrão
        /// </summary>
        public decimal QtdeUnidPadrao { get; set; }
        /// <summary>
        /// Valor alíquota em reais
        /// </summary>
        public decimal VlrUnidPadrao { get; set; }
        public decimal Vlr { get; set; }

        /// <summary>
        /// ST group repeats the normal group with its own base, rate and value.
        /// </summary>
        public decimal VlrBaseSt { get; set; }
        public int IdAliquotaSt { get; set; }
        public decimal PercAliquotaSt { get; set; }
        /// <summary>
        /// Quantidade total na unidade padrão
        /// </summary>
        public decimal QtdeUnidPadraoSt { get; set; }
        /// <summary>
        /// Valor alíquota em reais
        /// </summary>
        public decimal VlrUnidPadraoSt { get; set; }
        public decimal VlrSt { get; set; }

        /// <summary>
        /// Data e hora de inserção
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }
        /// <summary>
        /// Data e hora de alteração
        /// </summary>
        public DateTime DataHoraAlteracao { get; set; }
    }
}
