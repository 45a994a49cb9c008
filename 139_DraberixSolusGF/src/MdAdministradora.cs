/*
 * Loads one administrator row from cad_administradora, left-joined to cad_forma_pgto, into
 * settable properties. The constructor stores the connection, picks one of two query variants from
 * the connection's provider and immediately calls Open, so a new instance arrives already filled.
 * Open concatenates the ids into the SQL, runs it through the shared DatabaseConnection and copies
 * named columns into properties with GetCell. When no row comes back, nothing is copied and the
 * properties keep their previous values.
 */
using System;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Core;

namespace Draberix.Solus.GF
{
    /// <summary>
    /// Administradora do Sistema
    /// </summary>
    public class MdAdministradora
    {
        /// <summary>
        /// Set once in the constructor and read by Open to choose between the Pdv and Servidor SQL.
        /// </summary>
        private EnmTipoPesquisaFinanceiro tipoPesquisaBanco;
        /// <summary>
        /// Connection given to the constructor; every Open call queries through it.
        /// </summary>
        DatabaseConnection db = null;
        /// <summary>
        /// Construtor da Classe MdAdministradora
        /// </summary>
        /// <param name="IdEmpresa">Id da empresa.</param>
        /// <param name="oCodAdm">Código da Administradora.</param>
        /// <param name="Db">Database Connection.</param>
        public MdAdministradora(int idEmpresa, int oCodAdm, DatabaseConnection Db)
        {
            db = Db;
            // A Firebird (PDV) connection selects the Pdv query; any other provider selects Servidor.
            tipoPesquisaBanco = db.Provider == DbConnectionProvider.Firebird ? EnmTipoPesquisaFinanceiro.Pdv : EnmTipoPesquisaFinanceiro.Servidor;
            // Must run after db and tipoPesquisaBanco are assigned, because Open reads both.
            this.Open(idEmpresa, oCodAdm);
        }

        #region Properties
		/// <summary>
		/// IdEmpresa, Tef, ForaQtdeDias and DiasReembolso are never assigned by the constructor or
		/// Open; they hold only what a caller sets.
		/// </summary>
		public Int32 IdEmpresa { get; set; }
        public Int32 CodAdministradora { get; set; }
        public String Nome { get; set; }
        public Int32 CodForn { get; set; }
        public Int32 CodPlanoContaPagar { get; set; }
        public Int32 CodCentroCustoPagar { get; set; }
        public Int32 CodPlanoContaReceber { get; set; }
        public Int32 CodCentroCustoReceber { get; set; }

        public Int32 CodFormaPgto { get; set; }

        public Decimal PercTaxaAdm { get; set; }

        public String Tef { get; set; }

        public Boolean PegaVencCli { get; set; }

        public Int32 ForaQtdeDias { get; set; }

        public int DiasReembolso { get; set; }

        public Boolean ChecaDadosCli { get; set; }

        public Boolean LancBTFinancReceber { get; set; }

        public DateTime DHAlteracao { get; set; }

        public DateTime DHInsercao { get; set; }

        public Boolean Inativo { get; set; }

        public Boolean LancBTFinancPagar { get; set; }

        public Boolean ImpContraVale { get; set; }

        public Boolean UsaTef { get; set; }

        public int IdTef { get; set; }

        public String cnpj_fornecedor { get; set; }

        #endregion
        /// <summary>
        /// Can be called again to reload another administrator; a missing id leaves the earlier
        /// values in place rather than clearing them.
        /// </summary>
        public void Open(int idEmpresa, int IdAdm)
        {
            string strSql = "";
            if (tipoPesquisaBanco == EnmTipoPesquisaFinanceiro.Pdv)
            {
                strSql = "select ca.id_administradora, ca.id_forma_pgto, cf.id_forma_pgto, ca.descricao,  "
                + " ca.perc_taxa_adm, ca.cnpj_fornecedor,  lanca_titulo_pagar_baixado, lanca_titulo_receber_baixado, " +
                " cf.datahora_alteracao, cf.datahora_insercao,  id_fornecedor, pega_venc_cli,  ca.verifica_dados_cliente, ca.imprime_contra_vale, id_tef,ca.usa_tef, "
                + "0 as id_plano_conta_debito, 0 as id_centro_custo_debito, 0 as id_plano_conta_credito, 0 as id_centro_custo_credito, 0 as inativo " +
                " FROM cad_administradora as ca " +
                " left join cad_forma_pgto cf on cf.id_forma_pgto = ca.id_forma_pgto " +
                " WHERE ca.id_empresa = " + idEmpresa.ToString() + " AND ca.id_administradora = " + IdAdm.ToString();
            }
            else
            {
                // Takes every column of both tables and filters by IdAdm alone, so idEmpresa plays
                // no part in this variant.
                strSql = "SELECT * FROM cad_administradora as ca left join cad_forma_pgto cf on cf.id_forma_pgto = ca.id_forma_pgto " +
                " WHERE  id_administradora = " + IdAdm.ToString();
            }
            System.Data.DataSet ds = db.GetDataSet(strSql);
            // A null DataSet, no table or an empty first table skips the copy entirely.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                this.CodAdministradora = ds.GetCell<Int32>("id_administradora");
                this.Nome = ds.GetCell<String>("descricao");
                this.CodForn = ds.GetCell<Int32>("id_fornecedor");
                this.CodPlanoContaPagar = ds.GetCell<Int32>("id_plano_conta_debito");
                this.CodCentroCustoPagar = ds.GetCell<Int32>("id_centro_custo_debito");
                this.CodPlanoContaReceber = ds.GetCell<Int32>("id_plano_conta_credito");
                this.CodCentroCustoReceber = ds.GetCell<Int32>("id_centro_custo_credito");
                this.CodFormaPgto = ds.GetCell<Int32>("id_forma_pgto");
                this.PercTaxaAdm = ds.GetCell<decimal>("perc_taxa_adm");
                this.PegaVencCli = ds.GetCell<Boolean>("pega_venc_cli");
                this.ChecaDadosCli = ds.GetCell<Boolean>("verifica_dados_cliente");
                this.LancBTFinancReceber = ds.GetCell<Boolean>("lanca_titulo_receber_baixado");
                // In the Pdv query both timestamps are selected from cad_forma_pgto (cf.), not
                // from the administrator row.
                this.DHAlteracao = ds.GetCell<DateTime>("datahora_alteracao");
                this.DHInsercao = ds.GetCell<DateTime>("datahora_insercao");
                this.Inativo = ds.GetCell<Boolean>("inativo");
                this.LancBTFinancPagar = ds.GetCell<Boolean>("lanca_titulo_pagar_baixado");
                this.ImpContraVale = ds.GetCell<Boolean>("imprime_contra_vale");
                this.UsaTef = ds.GetCell<Boolean>("usa_tef");
                this.IdTef = ds.GetCell<Int32>("id_tef");
                this.cnpj_fornecedor = ds.GetCell<String>("cnpj_fornecedor");
            }
        }
    }
}
