/*
 * Keyboard layout for a company: it maps each POS action, digit and payment-method slot to a key
 * code. Every code is nullable, so an action can have no key assigned (null), which is kept
 * distinct from a real code of 0.
 */
namespace PDV.BL
{


    public class CadTeclado
    {
        public int IdEmpresa { get; set; }

        public int IdTeclado { get; set; }

        public string Descricao { get; set; }

        public int? CodCancCupomFiscal { get; set; }

        public int? CodCancEspecial { get; set; }

        public int? CodCancProduto { get; set; }

        public int? CodAdicionaProduto { get; set; }

        public int? CodAdicionaCliente { get; set; }

        public int? CodBackspace { get; set; }

        public int? CodEsc { get; set; }

        public int? CodEnter { get; set; }

        public int? CodVezes { get; set; }

        public int? CodAlt { get; set; }

        public int? CodCtrl { get; set; }

        public int? CodVirgula { get; set; }

        public int? CodSetaBaixo { get; set; }

        public int? CodSetaCima { get; set; }

        public int? CodGerencia { get; set; }

        public int? CodConsultaPreco { get; set; }

        public int? CodGaveta { get; set; }

        public int? CodFechPdv { get; set; }

        public int? CodDesconto { get; set; }

        /// <summary>
        /// CodZero through CodNove hold the codes for the digit keys 0 to 9, in order.
        /// </summary>
        public int? CodZero { get; set; }

        public int? CodUm { get; set; }

        public int? CodDois { get; set; }

        public int? CodTres { get; set; }

        public int? CodQuatro { get; set; }

        public int? CodCinco { get; set; }

        public int? CodSeis { get; set; }

        public int? CodSete { get; set; }

        public int? CodOito { get; set; }

        public int? CodNove { get; set; }

        /// <summary>
        /// Six fixed shortcut slots for payment methods, numbered 1 to 6.
        /// </summary>
        public int? CodFormaPgto1 { get; set; }

        public int? CodFormaPgto2 { get; set; }

        public int? CodFormaPgto3 { get; set; }

        public int? CodFormaPgto4 { get; set; }

        public int? CodFormaPgto5 { get; set; }

        public int? CodFormaPgto6 { get; set; }

        public int? CodOutros { get; set; }

        public int? CodSolicitaVendedor { get; set; }

        public int? CodCarneFacil { get; set; }

        public int? CodImportaPedido { get; set; }

        public int? CodComanda { get; set; }

        public int? CodAdicionaObs { get; set; }

        public int? CodMontagem { get; set; }

        public int? CodAdicionaObsProduto { get; set; }

        public int? CodIdentificaConsumidor { get; set; }

        public int? CodOutrosServicos { get; set; }

        public int? CodDoisPontos { get; set; }

        public int? CodReconectaBancoServidor { get; set; }

        public int? CodMenuFiscal { get; set; }

        /// <summary>
        /// Starts with a lower-case letter, unlike its neighbours, so refer to it by this exact
        /// name.
        /// </summary>
        public int? codDel { get; set; }

        /// <summary>
        /// A short? rather than int?, so callers comparing it with int key codes must convert it.
        /// </summary>
        public short? CodDescontoItem { get; set; }

        public int? CodAlterPDV { get; set; }
    }
}
