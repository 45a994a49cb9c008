/*
 * Saves an NFC-e sale into the venda_nfce_* tables with one writer per section: issuer, recipient,
 * items with their per-item taxes, payments with optional card data, and totals. Every row is
 * linked by the id_venda_nfce passed in. Items and payments each take a new key from conn.NewID
 * and pass it to their child writer, so a tax or card row is only written after its parent insert
 * succeeded. Other methods insert a status 'I' header row for a given series and number, and
 * update the status of existing rows by id, by series and number, or by access key. Every method
 * returns a bool: true when its SQL affected at least one row (or nothing needed writing), and
 * false after passing any exception to TrataExcecao.
 */
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes.CRUD.DADOS;
using PDV.BL;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization.Json;
using Draberix.Framework.Data;
using System.Windows;
using System.Windows.Forms;
using System.Deployment.Application;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.IO.Ports;
using Prilalin.IntegracaoXml;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {

        #region N F C e

        /// <summary>
        /// Writes the issuer block of the sale as one venda_nfce_emitente row. Every field is
        /// copied from pct.Emitente as-is except the two name fields. Returns true when the insert
        /// affects a row, and false when it affects none or throws.
        /// </summary>
        private bool GravaNFCeEmitente(PacoteEnvio pct, long id)
        {
            try
            {
                DatabaseConnection conn = Conexao();
                string sql = "insert into venda_nfce_emitente (id_venda_nfce, cnpj, razao_social, nome_fantasia, ie, ie_substituto_tributario, im, cnae_fiscal, regime_tributario, logradouro, numero, complemento, bairro, cod_municipio, municipio, uf, cep, cod_pais, pais, fone) values (@id_venda_nfce, @cnpj, @razao_social, @nome_fantasia, @ie, @ie_substituto_tributario, @im, @cnae_fiscal, @regime_tributario, @logradouro, @numero, @complemento, @bairro, @cod_municipio, @municipio, @uf, @cep, @cod_pais, @pais, @fone) ";

                DatabaseCommand cmd = new DatabaseCommand(conn)
                {
                    CommandText = sql
                };
                // id links this row to its venda_nfce header. The insert gives the row no separate
                // key of its own.
                cmd.Parameters["@id_venda_nfce"] = id;
                cmd.Parameters["@cnpj"] = pct.Emitente.Cnpj;
                // The company and trade names pass through NormalizeAccentedCharacters before
                // storage. The address and registration fields are stored unchanged.
                cmd.Parameters["@razao_social"] = pct.Emitente.RazaoSocial.NormalizeAccentedCharacters();
                cmd.Parameters["@nome_fantasia"] = pct.Emitente.Fantasia.NormalizeAccentedCharacters();
                cmd.Parameters["@ie"] = pct.Emitente.IE;
                cmd.Parameters["@ie_substituto_tributario"] = pct.Emitente.IESt;
                cmd.Parameters["@im"] = pct.Emitente.IM;
                cmd.Parameters["@cnae_fiscal"] = pct.Emitente.NumCnaeFiscal;
                cmd.Parameters["@regime_tributario"] = pct.Emitente.Crt;
                cmd.Parameters["@logradouro"] = pct.Emitente.Rua;
                cmd.Parameters["@numero"] = pct.Emitente.Numero;
                cmd.Parameters["@complemento"] = pct.Emitente.Complemento;
                cmd.Parameters["@bairro"] = pct.Emitente.Bairro;
                cmd.Parameters["@cod_municipio"] = pct.Emitente.CodIbge;
                cmd.Parameters["@municipio"] = pct.Emitente.Cidade;
                cmd.Parameters["@uf"] = pct.Emitente.UF;
                cmd.Parameters["@cep"] = pct.Emitente.Cep;
                cmd.Parameters["@cod_pais"] = pct.Emitente.CodBacen;
                cmd.Parameters["@pais"] = pct.Emitente.Pais;
                cmd.Parameters["@fone"] = pct.Emitente.Telefone;

                // CompileCommandText builds the final command from CommandText and the parameters
                // set above. A count above zero means the row was inserted.
                return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
            }
            catch (Exception ex)
            {
                // Any failure, including a null pct.Emitente, is passed to TrataExcecao and
                // reported as false instead of being rethrown. Callers must therefore check the
                // return value.
                TrataExcecao(ex);
                return false;
            }

        }

        /// <summary>
        /// Writes the optional recipient row for the sale. Unlike the other writers, it treats an
        /// absent or incomplete recipient as success, so a sale without an identified customer does
        /// not fail the save.
        /// </summary>
        private bool GravaNFCeDestinatario(PacoteEnvio pct, long id)
        {
            try
            {
                DatabaseConnection conn = Conexao();
                // A row is written only when a recipient exists, has a non-empty name, and has at
                // least one of CNPJ or CPF. For example, a recipient with a name and a CPF but no
                // CNPJ qualifies, while one with only a CPF and no name does not.
                if (!(pct.Destinatario.IsNull()) &&
                     pct.Destinatario.NomeCliente.IsNotNullOrEmpty() &&
                     (pct.Destinatario.Cnpj.IsNotNullOrEmpty() || pct.Destinatario.Cpf.IsNotNullOrEmpty()))
                {
                    string sql = "insert into venda_nfce_destinatario (id_venda_nfce, cnpj, cpf, razao_social, id_estrangeiro, ie, ind_ie_dest, im, inscricao_suframa, email, logradouro, numero, complemento, bairro, cod_municipio, municipio, uf, cep, cod_pais, pais, fone) values (@id_venda_nfce, @cnpj, @cpf, @razao_social, @id_estrangeiro, @ie, @ind_ie_dest, @im, @inscricao_suframa, @email, @logradouro, @numero, @complemento, @bairro, @cod_municipio, @municipio, @uf, @cep, @cod_pais, @pais, @fone) ";

                    DatabaseCommand cmd = new DatabaseCommand(conn)
                    {
                        CommandText = sql
                    };
                    cmd.Parameters["@id_venda_nfce"] = id;
                    cmd.Parameters["@cnpj"] = pct.Destinatario.Cnpj;
                    cmd.Parameters["@cpf"] = pct.Destinatario.Cpf;
                    // The recipient name is stored in razao_social after
                    // NormalizeAccentedCharacters, the same column name and treatment the issuer's
                    // company name gets.
                    cmd.Parameters["@razao_social"] = pct.Destinatario.NomeCliente.NormalizeAccentedCharacters();
                    cmd.Parameters["@id_estrangeiro"] = pct.Destinatario.DocEstrangeiro;
                    cmd.Parameters["@ie"] = pct.Destinatario.IE;
                    cmd.Parameters["@ind_ie_dest"] = pct.Destinatario.IndicadorIE;
                    cmd.Parameters["@im"] = pct.Destinatario.IM;
                    cmd.Parameters["@inscricao_suframa"] = pct.Destinatario.Suframa;
                    cmd.Parameters["@email"] = pct.Destinatario.Email;
                    cmd.Parameters["@logradouro"] = pct.Destinatario.Rua;
                    cmd.Parameters["@numero"] = pct.Destinatario.Numero;
                    cmd.Parameters["@complemento"] = pct.Destinatario.Complemento;
                    cmd.Parameters["@bairro"] = pct.Destinatario.Bairro;
                    cmd.Parameters["@cod_municipio"] = pct.Destinatario.CodIbge;
                    cmd.Parameters["@municipio"] = pct.Destinatario.Cidade;
                    cmd.Parameters["@uf"] = pct.Destinatario.UF;
                    cmd.Parameters["@cep"] = pct.Destinatario.Cep;
                    cmd.Parameters["@cod_pais"] = pct.Destinatario.CodBacen;
                    cmd.Parameters["@pais"] = pct.Destinatario.Pais;
                    cmd.Parameters["@fone"] = pct.Destinatario.Telefone;

                    return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
                }
                else
                {
                    // Skipping the insert returns true so the caller's save continues.
                    return true;
                }

            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes one venda_nfce_item row per product in pct.Produto and, after each one, its tax
        /// row through GravaNFCeItemTributacao. An empty product list writes nothing and returns
        /// true. A null list throws inside the foreach and ends as false.
        /// </summary>
        private bool GravaNFCeItem(PacoteEnvio pct, long id)
        {
            String sql = "";
            // Starts true and is never set back to true once cleared, so a single failed insert
            // makes the whole method return false.
            bool retorno = true;
            try
            {
                DatabaseConnection conn = Conexao();
                foreach (DRABERIX.NFe40.Classes.CRUD.DADOS.Produto prod in pct.Produto)
                {
                    sql = "insert into venda_nfce_item (id_venda_nfce, id_venda_nfce_item, cod_prod, cod_ean, descricao_prod, ncm, nve, extipi, cfop, und, quantidade, vlr_unitario, vlr_prod, cod_ean_trib, und_trib, qtd_trib, vlr_unit_trib, vlr_frete, vlr_seguro, vlr_desconto, vlr_outro, ind_total, cest) values (@id_venda_nfce, @id_venda_nfce_item, @cod_prod, @cod_ean, @descricao_prod, @ncm, @nve, @extipi, @cfop, @und, @quantidade, @vlr_unitario, @vlr_prod, @cod_ean_trib, @und_trib, @qtd_trib, @vlr_unit_trib, @vlr_frete, @vlr_seguro, @vlr_desconto, @vlr_outro, @ind_total, @cest) ";

                    // Each item gets its own key from NewID before its insert. The same key is
                    // handed to GravaNFCeItemTributacao so the tax row points at this item.
                    long nextId = conn.NewID("venda_nfce_item", "id_venda_nfce_item");

                    DatabaseCommand cmd = new DatabaseCommand(conn)
                    {
                        CommandText = sql
                    };

                    cmd.Parameters["@id_venda_nfce"] = id;
                    cmd.Parameters["@id_venda_nfce_item"] = nextId;
                    cmd.Parameters["@cod_prod"] = prod.Item.CodigoProduto;
                    cmd.Parameters["@cod_ean"] = prod.Item.CodBarra;
                    cmd.Parameters["@descricao_prod"] = prod.Item.Descricao;
                    cmd.Parameters["@ncm"] = prod.Tributacao.CodNcm;
                    cmd.Parameters["@nve"] = prod.Tributacao.CodNVE;
                    cmd.Parameters["@extipi"] = prod.Tributacao.ExcecaoTipi;
                    cmd.Parameters["@cfop"] = prod.Tributacao.CodCfop;
                    cmd.Parameters["@und"] = prod.Item.Und;
                    cmd.Parameters["@quantidade"] = prod.Item.Qtde;
                    cmd.Parameters["@vlr_unitario"] = prod.Item.VlrUnit;
                    cmd.Parameters["@vlr_prod"] = prod.Item.VlrLiquido;
                    cmd.Parameters["@cod_ean_trib"] = prod.Item.CodigoGtinTrib;
                    cmd.Parameters["@und_trib"] = prod.Item.UndTrib;
                    cmd.Parameters["@qtd_trib"] = prod.Item.QtdeTrib;
                    cmd.Parameters["@vlr_unit_trib"] = prod.Item.VlrUnit;
                    cmd.Parameters["@vlr_frete"] = prod.Item.VlrFrete;
                    cmd.Parameters["@vlr_seguro"] = prod.Item.VlrSeguro;
                    cmd.Parameters["@vlr_desconto"] = prod.Item.VlrDescontoTotal;
                    cmd.Parameters["@vlr_outro"] = prod.Item.VlrAcrescimoTotal;
                    // ind_total is written as the fixed string "1" for every item, whatever the
                    // product data holds.
                    cmd.Parameters["@ind_total"] = "1";
                    cmd.Parameters["@cest"] = prod.Tributacao.CodCEST;

                    // The & operator does not short-circuit, so once retorno is false later items
                    // are still inserted. The check below, however, stops their tax rows from
                    // being written.
                    retorno &= (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);

                    // The tax row is written only after its item row succeeded, because it
                    // references nextId.
                    if (retorno)
                    {
                        // The tax result replaces retorno, so a failed tax insert also makes the
                        // method return false.
                        retorno = GravaNFCeItemTributacao(prod, id, nextId);
                    }


                }

                return retorno;
            }
            catch (Exception ex)
            {
                // An exception partway through the loop returns false. Rows already inserted for
                // earlier products are not removed here.
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the per-item tax row with the ICMS, PIS and COFINS figures for one product. The
        /// row is linked to both the sale (id) and the item (idItem) and keyed by its own NewID
        /// value.
        /// </summary>
        private bool GravaNFCeItemTributacao(DRABERIX.NFe40.Classes.CRUD.DADOS.Produto prod, long id, long idItem)
        {
            String sql = "";
            try
            {
                DatabaseConnection conn = Conexao();
                sql = "insert into venda_nfce_item_tributacao (id_venda_nfce, id_venda_nfce_item, id_venda_nfce_item_tributacao, icms_origem, icms_cst_csosn, icms_mod_bc, icms_aliquota, icms_vlr_bc, icms_vlr, icms_mod_bc_st, icms_pct_mvast, icms_pct_red_bc_st, icms_vlr_bc_st, icms_aliq_st, icms_vlr_st, icms_vlr_deson, icms_mot_deson, icms_pct_red_bc, icms_vlr_bc_st_ret, icms_vlr_st_ret, icms_aliq_FCP, icms_vlr_fcp, icms_bc_fcp, icms_vlr_bc_uf_dest, icms_pct_fcp_uf_dest, icms_pct_uf_dest, icms_pct_inter, icms_pct_inter_part, icms_vlrfcp_uf_dest, icms_vlr_uf_dest, icms_vlr_uf_remet, pis_cst, pis_vlr_bc, pis_aliq, pis_vlr, pis_qtd, pis_vlr_aliq, cofins_cst, cofins_vlr_bc, cofins_aliq, cofins_vlr, cofins_qtd, cofins_vlr_aliq) values (@id_venda_nfce, @id_venda_nfce_item, @id_venda_nfce_item_tributacao, @icms_origem, @icms_cst_csosn, @icms_mod_bc, @icms_aliquota, @icms_vlr_bc, @icms_vlr, @icms_mod_bc_st, @icms_pct_mvast, @icms_pct_red_bc_st, @icms_vlr_bc_st, @icms_aliq_st, @icms_vlr_st, @icms_vlr_deson, @icms_mot_deson, @icms_pct_red_bc, @icms_vlr_bc_st_ret, @icms_vlr_st_ret, @icms_aliq_FCP, @icms_vlr_fcp, @icms_bc_fcp, @icms_vlr_bc_uf_dest, @icms_pct_fcp_uf_dest, @icms_pct_uf_dest, @icms_pct_inter, @icms_pct_inter_part, @icms_vlrfcp_uf_dest, @icms_vlr_uf_dest, @icms_vlr_uf_remet, @pis_cst, @pis_vlr_bc, @pis_aliq, @pis_vlr, @pis_qtd, @pis_vlr_aliq, @cofins_cst, @cofins_vlr_bc, @cofins_aliq, @cofins_vlr, @cofins_qtd, @cofins_vlr_aliq) ";

                // The tax row gets a key separate from the item key received in idItem.
                long nextId = conn.NewID("venda_nfce_item_tributacao", "id_venda_nfce_item_tributacao");

                DatabaseCommand cmd = new DatabaseCommand(conn)
                {
                    CommandText = sql
                };

                cmd.Parameters["@id_venda_nfce"] = id;
                cmd.Parameters["@id_venda_nfce_item"] = idItem;
                cmd.Parameters["@id_venda_nfce_item_tributacao"] = nextId;
                // All ICMS values come from prod.Tributacao.Icms. A null Tributacao or Icms throws
                // here, and the catch turns that into false.
                cmd.Parameters["@icms_origem"] = prod.Tributacao.Icms.CodOrigemIcms;
                cmd.Parameters["@icms_cst_csosn"] = prod.Tributacao.Icms.CodTributacao;
                cmd.Parameters["@icms_mod_bc"] = prod.Tributacao.Icms.ModalidadeBcIcms;
                cmd.Parameters["@icms_aliquota"] = prod.Tributacao.Icms.PercAliquotaIcms;
                cmd.Parameters["@icms_vlr_bc"] = prod.Tributacao.Icms.VlrBaseIcms;
                cmd.Parameters["@icms_vlr"] = prod.Tributacao.Icms.VlrIcms;
                cmd.Parameters["@icms_mod_bc_st"] = prod.Tributacao.Icms.ModalidadeBcIcmsSt;
                cmd.Parameters["@icms_pct_mvast"] = prod.Tributacao.Icms.PercMvaSt;
                cmd.Parameters["@icms_pct_red_bc_st"] = prod.Tributacao.Icms.PercAliquotaReducaoBcIcmsSt;
                cmd.Parameters["@icms_vlr_bc_st"] = prod.Tributacao.Icms.VlrBaseIcmsSt;
                cmd.Parameters["@icms_aliq_st"] = prod.Tributacao.Icms.PercAliquotaIcmsSt;
                cmd.Parameters["@icms_vlr_st"] = prod.Tributacao.Icms.VlrIcmsSt;
                cmd.Parameters["@icms_vlr_deson"] = prod.Tributacao.Icms.VlrIcmsDesonerado;
                cmd.Parameters["@icms_mot_deson"] = prod.Tributacao.Icms.MotivoDesoneracao;
                cmd.Parameters["@icms_pct_red_bc"] = prod.Tributacao.Icms.PercAliquotaReducaoBcIcms;
                cmd.Parameters["@icms_vlr_bc_st_ret"] = prod.Tributacao.Icms.VlrBaseIcmsStRetido;
                cmd.Parameters["@icms_vlr_st_ret"] = prod.Tributacao.Icms.VlrIcmsStRetido;
                cmd.Parameters["@icms_aliq_FCP"] = prod.Tributacao.Icms.PercFCP;
                cmd.Parameters["@icms_vlr_fcp"] = prod.Tributacao.Icms.ValorFCP;
                cmd.Parameters["@icms_bc_fcp"] = prod.Tributacao.Icms.ValorBaseCalculoFCP;
                // The eight ICMS destination-state and interstate-share columns are always stored
                // as zero, whatever the product carries.
                cmd.Parameters["@icms_vlr_bc_uf_dest"] = 0m;
                cmd.Parameters["@icms_pct_fcp_uf_dest"] = 0m;
                cmd.Parameters["@icms_pct_uf_dest"] = 0m;
                cmd.Parameters["@icms_pct_inter"] = 0m;
                cmd.Parameters["@icms_pct_inter_part"] = 0m;
                cmd.Parameters["@icms_vlrfcp_uf_dest"] = 0m;
                cmd.Parameters["@icms_vlr_uf_dest"] = 0m;
                cmd.Parameters["@icms_vlr_uf_remet"] = 0m;
                // The PIS and COFINS columns are filled from prod.Tributacao.Pis and
                // prod.Tributacao.Cofins, in matching field order.
                cmd.Parameters["@pis_cst"] = prod.Tributacao.Pis.CodCst;
                cmd.Parameters["@pis_vlr_bc"] = prod.Tributacao.Pis.VlrBase;
                cmd.Parameters["@pis_aliq"] = prod.Tributacao.Pis.PercAliquota;
                cmd.Parameters["@pis_vlr"] = prod.Tributacao.Pis.Vlr;
                cmd.Parameters["@pis_qtd"] = prod.Tributacao.Pis.QtdeUnidPadrao;
                cmd.Parameters["@pis_vlr_aliq"] = prod.Tributacao.Pis.VlrBase;
                cmd.Parameters["@cofins_cst"] = prod.Tributacao.Cofins.CodCst;
                cmd.Parameters["@cofins_vlr_bc"] = prod.Tributacao.Cofins.VlrBase;
                cmd.Parameters["@cofins_aliq"] = prod.Tributacao.Cofins.PercAliquota;
                cmd.Parameters["@cofins_vlr"] = prod.Tributacao.Cofins.Vlr;
                cmd.Parameters["@cofins_qtd"] = prod.Tributacao.Cofins.QtdeUnidPadrao;
                cmd.Parameters["@cofins_vlr_aliq"] = prod.Tributacao.Cofins.VlrBase;

                // Returns true only when the single tax row was inserted. GravaNFCeItem feeds this
                // result straight into its own return value.
                return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes one venda_nfce_pgto row per entry in pct.FormasPagto.FormaPgto and passes each
        /// payment to GravaNFCePgtoCartao for optional card data. It follows the item writer's
        /// pattern: each row gets its own key, and the child row is written only after its parent
        /// succeeded.
        /// </summary>
        private bool GravaNFCePgto(PacoteEnvio pct, long id)
        {
            bool retorno = true;
            try
            {
                DatabaseConnection conn = Conexao();
                string sql = "";
                // A null FormasPagto or FormaPgto list throws here and is reported as false
                // through the catch. An empty list writes nothing and returns true.
                foreach (FormaPgto pgto in pct.FormasPagto.FormaPgto)
                {
                    sql = "insert into venda_nfce_pgto (id_venda_nfce, id_venda_nfce_pgto, fpgto, vlr_pgto, vlr_recebido) values (@id_venda_nfce, @id_venda_nfce_pgto, @fpgto, @vlr_pgto, @vlr_recebido)";

                    // The payment key from NewID is passed to the card writer so the card row
                    // links to this payment.
                    long nextId = conn.NewID("venda_nfce_pgto", "id_venda_nfce_pgto");

                    DatabaseCommand cmd = new DatabaseCommand(conn)
                    {
                        CommandText = sql
                    };

                    cmd.Parameters["@id_venda_nfce"] = id;
                    cmd.Parameters["@id_venda_nfce_pgto"] = nextId;
                    cmd.Parameters["@fpgto"] = pgto.CodFormapgto;
                    cmd.Parameters["@vlr_pgto"] = pgto.VlrFormapgto;
                    cmd.Parameters["@vlr_recebido"] = pgto.VlrRecebidoCliente;

                    // As with items, & still runs the insert after an earlier failure, while the
                    // check below skips the card row.
                    retorno &= (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);

                    if (retorno)
                    {
                        // The card writer returns true when a payment has no authorization number,
                        // so non-card payments leave retorno true.
                        retorno = GravaNFCePgtoCartao(pgto, id, nextId);
                    }
                }

                return retorno;
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes card details for one payment into venda_nfce_pgto_dados_cartoes, keyed by the
        /// sale id and the payment id idFpgto. No NewID key is taken for this table.
        /// </summary>
        private bool GravaNFCePgtoCartao(FormaPgto pgto, long id, long idFpgto)
        {
            bool retorno = true;
            try
            {
                DatabaseConnection conn = Conexao();
                string sql = "";
                // Card data is stored only when an authorization number is present. Otherwise
                // nothing is written and the method returns its initial true.
                if (pgto.NumeroAutorizacao.IsNotNullOrEmpty())
                {
                    sql = "insert into venda_nfce_pgto_dados_cartoes (id_venda_nfce, id_venda_nfce_pgto, cnpj_credenciadora, bandeira_cartao, numero_autorizacao) values (@id_venda_nfce, @id_venda_nfce_pgto, @cnpj_credenciadora, @bandeira_cartao, @numero_autorizacao)";

                    DatabaseCommand cmd = new DatabaseCommand(conn)
                    {
                        CommandText = sql
                    };

                    cmd.Parameters["@id_venda_nfce"] = id;
                    cmd.Parameters["@id_venda_nfce_pgto"] = idFpgto;
                    cmd.Parameters["@cnpj_credenciadora"] = pgto.CnpjCredenciadora;
                    cmd.Parameters["@bandeira_cartao"] = pgto.CodBandeira;
                    cmd.Parameters["@numero_autorizacao"] = pgto.NumeroAutorizacao;

                    // The insert result replaces the initial true, so a card insert that affects
                    // no row makes the caller's payment save return false.
                    retorno = (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
                }

                return retorno;
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the single totals row for the sale. Most values come from pct.Total, plus an FCP
        /// base summed over the products and the change amount from the payment block.
        /// </summary>
        private bool GravaNFCeTotal(PacoteEnvio pct, long id)
        {
            try
            {
                DatabaseConnection conn = Conexao();

                string sql = "";

                sql = "insert into venda_nfce_total (id_venda_nfce, vlr_bc_icms, vlr_icms, vlr_icms_deson, vlr_bc_icms_st, vlr_icms_st, vlr_prod, vlr_frete, vlr_seguro, vlr_desconto, vlr_ii, vlr_ipi, vlr_pis, vlr_cofins, vlr_outro, vlr_total_nf, vlr_tot_tributos, vlr_fcp_uf_dest, vlr_icms_uf_dest, vlr_icms_uf_remet, vlr_bc_fcp, vlr_fcp, vlr_troco) values (@id_venda_nfce, @vlr_bc_icms, @vlr_icms, @vlr_icms_deson, @vlr_bc_icms_st, @vlr_icms_st, @vlr_prod, @vlr_frete, @vlr_seguro, @vlr_desconto, @vlr_ii, @vlr_ipi, @vlr_pis, @vlr_cofins, @vlr_outro, @vlr_total_nf, @vlr_tot_tributos, @vlr_fcp_uf_dest, @vlr_icms_uf_dest, @vlr_icms_uf_remet, @vlr_bc_fcp, @vlr_fcp, @vlr_troco)";

                DatabaseCommand cmd = new DatabaseCommand(conn)
                {
                    CommandText = sql
                };
                cmd.Parameters["@id_venda_nfce"] = id;
                cmd.Parameters["@vlr_bc_icms"] = pct.Total.VlrBaseIcms;
                cmd.Parameters["@vlr_icms"] = pct.Total.VlrIcms;
                cmd.Parameters["@vlr_icms_deson"] = pct.Total.VlrIcmsDesonerado;
                cmd.Parameters["@vlr_bc_icms_st"] = pct.Total.VlrBaseIcmsSt;
                cmd.Parameters["@vlr_icms_st"] = pct.Total.VlrIcmsSt;
                cmd.Parameters["@vlr_prod"] = pct.Total.VlrProdutosServicos;
                cmd.Parameters["@vlr_frete"] = pct.Total.VlrFrete;
                cmd.Parameters["@vlr_seguro"] = pct.Total.VlrSeguro;
                cmd.Parameters["@vlr_desconto"] = pct.Total.VlrDescontoTotal;
                // Import tax is always stored as zero rather than read from pct.Total.
                cmd.Parameters["@vlr_ii"] = 0m;
                cmd.Parameters["@vlr_ipi"] = pct.Total.VlrIpi;
                cmd.Parameters["@vlr_pis"] = pct.Total.VlrPis;
                cmd.Parameters["@vlr_cofins"] = pct.Total.VlrCofins;
                cmd.Parameters["@vlr_outro"] = pct.Total.VlrAcrescimoTotal;
                cmd.Parameters["@vlr_total_nf"] = pct.Total.VlrTotal;
                cmd.Parameters["@vlr_tot_tributos"] = pct.Total.VlrTotalTributos;
                // The three destination-state totals are stored as zero, just as the item tax rows
                // store zero in their destination-state columns.
                cmd.Parameters["@vlr_fcp_uf_dest"] = 0m;
                cmd.Parameters["@vlr_icms_uf_dest"] = 0m;
                cmd.Parameters["@vlr_icms_uf_remet"] = 0m;
                // The FCP base total is summed from each product's tax data instead of being read
                // from pct.Total. For example, products with FCP bases 10.00 and 5.50 give 15.50.
                // A null product list leaves this parameter null.
                cmd.Parameters["@vlr_bc_fcp"] = pct.Produto?.Sum(p => p.Tributacao.Icms.ValorBaseCalculoFCP);
                cmd.Parameters["@vlr_fcp"] = pct.Total?.VlrFCP;
                // When pct.FormasPagto is null the change parameter is null instead of zero.
                cmd.Parameters["@vlr_troco"] = pct.FormasPagto?.vlrTroco;

                return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        #endregion

       
        #region G R A V A R   N F C E   C O N T I N G E N C I A
        /// <summary>
        /// Inserts a new venda_nfce header row with status 'I' for the series and number in pct. It
        /// uses model "65" and the current local time, and the SQL text itself writes null for most
        /// other columns. No emitter, item or payment rows are written for it.
        /// </summary>
        private bool GravaNFCeInutilizada(DadosInutilizacao pct)
        {
            try
            {
                DatabaseConnection conn = Conexao();
                long newId = conn.NewID("venda_nfce", "id_venda_nfce");

                string sql = "insert into venda_nfce (id_venda_nfce, status_nfce, versao, obs_nota, cod_uf, codigo_numerico_nf, natureza_operacao, indice_condicao_pagamento, modelo_nota_fiscal, serie_nota_fiscal, numero_nota_fiscal, datahora_emissao, datahora_saida, tipo_documento_fiscal, ident_dest_operacao, cod_municipio_fato_gerador, formato_impressao_danfe, forma_emissao_nfe, digito_verificador_chave_acesso, tipo_ambiente_emissao, finalidade_emissao, ind_consumidor_final, ind_press_consumidor, processo_emissao_nfe, versao_processo_emissao_nfe, contingencia, datahora_entrada_contingencia, justificativa_contingencia, chave_acesso, qrcode) values (@id_venda_nfce, @status_nfce, @versao, null, @cod_uf, null, null, null, @modelo_nota_fiscal, @serie_nota_fiscal, @numero_nota_fiscal, @datahora_emissao, null, @tipo_documento_fiscal, null, null, @formato_impressao_danfe, null, null, null, null, null, null, null, null, @contingencia, null, null, null, null)";

                newId = conn.NewID("venda_nfce", "id_venda_nfce");

                DatabaseCommand cmd = new DatabaseCommand(conn)
                {
                    CommandText = sql
                };
                cmd.Parameters["@id_venda_nfce"] = newId;
                cmd.Parameters["@status_nfce"] = "I";
                cmd.Parameters["@versao"] = NFCE_VERSAO;
                cmd.Parameters["@cod_uf"] = "";
                cmd.Parameters["@codigo_numerico_nf"] = pct.numero.ToString().PadLeft(8, '0');
                cmd.Parameters["@modelo_nota_fiscal"] = "65";
                cmd.Parameters["@serie_nota_fiscal"] = pct.serie;
                cmd.Parameters["@numero_nota_fiscal"] = pct.numero;
                // The emission time is the local clock formatted as day-month-year with
                // milliseconds and passed as a string, not as a DateTime.
                cmd.Parameters["@datahora_emissao"] = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff");
                cmd.Parameters["@tipo_documento_fiscal"] = "1";
                cmd.Parameters["@formato_impressao_danfe"] = "4";
                // contingencia is stored as "0", the same value the update methods below set.
                cmd.Parameters["@contingencia"] = "0";

                // Returns true when the header row was inserted. Failures, including a NewID
                // error, end in the catch as false.
                return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Marks an existing sale as status 'I' and sets contingencia to 0, locating the row by its
        /// id_venda_nfce.
        /// </summary>
        private bool AtualizaNFCeInutilizada(int idVendaNfce)
        {
            try
            {
                DatabaseConnection conn = Conexao();

                // The numeric id is placed into the SQL text. An id with no matching row updates
                // nothing and returns false.
                string sql = "update venda_nfce set status_nfce = 'I', contingencia = 0  where id_venda_nfce = " + idVendaNfce; 

                DatabaseCommand cmd = new DatabaseCommand(conn)
                {
                    CommandText = sql
                };
 

                return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Sets status 'C' on the rows matching both the series and the number. Several matching
        /// rows are all updated, and no match returns false.
        /// </summary>
        private bool AtualizaNFCeCancelada(long numero, int serie)
        {
            try
            {
                DatabaseConnection conn = Conexao();

                // serie and numero are numeric, so interpolation writes them as plain integer
                // literals in the WHERE clause.
                string sql = $"update venda_nfce set status_nfce = 'C' where serie_nota_fiscal = {serie} and numero_nota_fiscal = {numero}"; 

                DatabaseCommand cmd = new DatabaseCommand(conn)
                {
                    CommandText = sql
                };

                return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Marks the sale with the given access key as status 'A' and sets its contingencia column
        /// to 0.
        /// </summary>
        private bool AtualizaNFCeContingencia(string chaveAcesso, string aplicSefaz, string protocoloAut)
        {
            try
            {
                DatabaseConnection conn = Conexao();

                // The access key is bound as a parameter. A key that matches no row updates
                // nothing and returns false.
                string sql = "update venda_nfce set status_nfce = 'A', CONTINGENCIA = 0  where chave_acesso = @chave_acesso";

                DatabaseCommand cmd = new DatabaseCommand(conn)
                {
                    CommandText = sql
                };
                cmd.Parameters["@chave_acesso"] = chaveAcesso;

                return (cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        #endregion


    }
}
