/*
 * Holds one cash-register operator: company and operator ids, name, password, and a set of
 * Permite* switches covering actions such as closing the PDV or the day, cancelling items,
 * receipts or comandas, applying or releasing discounts, opening the drawer, and table-map use.
 */
namespace PDV.BL
{
    public class CadOperadorCaixa
    {
        #region Atributos Públicos

        public int IdEmpresa { get; set; }
        public int IdOperador { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// Every permission is a short rather than a bool. There is no constructor, so each one
        /// stays at 0 until assigned, and the class does not interpret the value itself.
        /// </summary>
        public short PermiteFechPdv { get; set; }
        public short PermiteFechDia { get; set; }
        public short PermiteCancItem { get; set; }
        public short PermiteCancCupomFiscal { get; set; }
        public short PermiteCancEspecial { get; set; }
        public short PermiteAplicaDesconto { get; set; }
        public short PermiteLiberaDesconto { get; set; }
        public short PermiteLiberaCliente { get; set; }
        public short PermiteAcessoGerencia { get; set; }
        public short PermiteOutrosServicos { get; set; }
        public short PermiteAcessoMapaMesa { get; set; }
        public short PermiteAberturaGaveta { get; set; }
        public short PermiteDescontoItem { get; set; }
        public short PermiteCancComanda { get; set; }
        public short PermiteTransferirComanda { get; set; }
        public short PermiteCancItemComanda { get; set; }
        public short PermiteBloquearComanda { get; set; }
        public short PermiteSairMesa { get; set; }
        public short PermiteAbrirMapaMesa { get; set; }
        public short PermiteAlterPDV { get; set; }
        public short PermiteRenegociarPedido { get; set; }
        public short PermiteAcessoMenuOperacao { get; set; }


        #endregion
    }
}
