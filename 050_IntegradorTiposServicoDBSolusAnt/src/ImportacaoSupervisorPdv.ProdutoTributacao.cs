/*
 * Imports product tax data into the local tables, with helpers used during that import.
 * InserirProdutoTributacao replaces one product's tax row through _dbConnSolus and reports
 * problems through GravaLog or TratarRelatorioErros instead of throwing. validarErroProduto and
 * validarErroPromocao check ids against the shared lstProdutosComErro and lstPromocoesComErro
 * lists. ExecutaComandoSqlGrande runs a caller's statement over an id list in batches of 1500.
 * TratamentoMemoriaSQL passes the same connection to an optional memory-reduction routine and
 * ignores any error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using System.Data;
using Draberix.Framework.Handling;
using ClsSerializar;
using System.ServiceModel;
using Draberix.Framework.Core;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv 
    {
        /// <summary>
        /// Pairs a product id with two DateTime values, alter and alterPrecoVenda.
        /// </summary>
        private class DataProdutos
        {
            public int id { get; set; }
            public DateTime alter { get; set; }            
            public DateTime alterPrecoVenda { get; set; }
        }

        /// <summary>
        /// Sends a delete followed by an insert in one command, so a product that is already
        /// present is replaced rather than duplicated. Each value is read from the DataRow column
        /// mapped to it, and the company id comes from ID_Empresa instead of the row.
        /// </summary>
        private void InserirProdutoTributacao(DataRow dr)
        {
            try
            {                
                string Sql = "delete from imp_cad_produto_tributacao where id_produto = @id_produto; \n";
                Sql += "insert into imp_cad_produto_tributacao \n";
                Sql += "(id_empresa,id_produto,cod_cfop,cod_ncm,excecao_tipi,cod_origem_icms ," +
                                    "cod_tributacao ,perc_aliquota_icms,cod_tot_parcial,cod_cst_pis," +
                                    "perc_aliquota_pis,cod_natureza_receita_pis,cod_cst_cofins," +
                                    "perc_aliquota_cofins,cod_natureza_receita_cofins,perc_aliquota_nacional," +
                                    "perc_aliquota_importado,perc_aliquota_estadual,perc_aliquota_municipal," +
                                    "datahora_insercao,datahora_alteracao, mod_bc_icms, mod_bc_icms_st, motivo_deson_icms," +
                                    " perc_aliquota_icms_st, perc_aliquota_mva, perc_aliquota_reducao_bc_icms, perc_aliquota_icms_deson, vlr_icms_deson, vlr_icms_st, perc_aliquota_icms_nfce) values \n";
                // @datahora_alteracao appears twice in the values list, so datahora_insercao and
                // datahora_alteracao both receive the row's dtalter value.
                Sql += "(@id_empresa, @id_produto, @cod_cfop, @cod_ncm, @excecao_tipi, @cod_origem_icms ," +
                                    " @cod_tributacao , @perc_aliquota_icms, @cod_tot_parcial, @cod_cst_pis," +
                                    " @perc_aliquota_pis, @cod_natureza_receita_pis, @cod_cst_cofins," +
                                    " @perc_aliquota_cofins, @cod_natureza_receita_cofins, @perc_aliquota_nacional," +
                                    " @perc_aliquota_importado, @perc_aliquota_estadual, @perc_aliquota_municipal," +
                                    " @datahora_alteracao, @datahora_alteracao, @mod_bc_icms, @mod_bc_icms_st, @motivo_deson_icms," +
                                    " @perc_aliquota_icms_st, @perc_aliquota_mva, @perc_aliquota_reducao_bc_icms, @perc_aliquota_icms_deson," +
                                    " @vlr_icms_deson, @vlr_icms_st, @perc_aliquota_icms_nfce)  \n";

                DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus) { CommandText = Sql };
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_produto"] = dr["id_produto"];
                cmd.Parameters["@cod_cfop"] = dr["cfop"];
                cmd.Parameters["@cod_ncm"] = dr["ncm"];
                cmd.Parameters["@excecao_tipi"] = dr["ex_tipi"];
                cmd.Parameters["@cod_origem_icms"] = dr["cod_origem_icms"];
                cmd.Parameters["@cod_tributacao"] = dr["cod_tributacao_icms"];
                cmd.Parameters["@perc_aliquota_icms"] = dr["perc_aliquota_icms"];
                cmd.Parameters["@cod_tot_parcial"] = dr["cod_tot_parcial"];
                cmd.Parameters["@cod_cst_pis"] = dr["cst_pis"];
                cmd.Parameters["@perc_aliquota_pis"] = dr["perc_aliquota_pis"];
                cmd.Parameters["@cod_natureza_receita_pis"] = dr["cod_natureza_receita_pis"];
                cmd.Parameters["@cod_cst_cofins"] = dr["cst_cofins"];
                cmd.Parameters["@perc_aliquota_cofins"] = dr["perc_aliquota_cofins"];
                cmd.Parameters["@cod_natureza_receita_cofins"] = dr["cod_natureza_receita_cofins"];
                cmd.Parameters["@perc_aliquota_nacional"] = dr["perc_aliquota_nacional"];
                cmd.Parameters["@perc_aliquota_importado"] = dr["perc_aliquota_importado"];
                cmd.Parameters["@perc_aliquota_estadual"] = dr["perc_aliquota_estadual"];
                cmd.Parameters["@perc_aliquota_municipal"] = dr["perc_aliquota_municipal"];
                cmd.Parameters["@datahora_alteracao"] = dr["dtalter"];
                cmd.Parameters["@mod_bc_icms"] = dr["mod_bc_icms"];
                cmd.Parameters["@mod_bc_icms_st"] = dr["mod_bc_icms_st"];
                cmd.Parameters["@motivo_deson_icms"] = dr["motivo_deson_icms"];
                cmd.Parameters["@perc_aliquota_icms_st"] = dr["perc_aliquota_icms_st"];
                cmd.Parameters["@perc_aliquota_mva"] = dr["perc_aliquota_mva"];
                cmd.Parameters["@perc_aliquota_reducao_bc_icms"] = dr["perc_aliquota_reducao_bc_icms"];
                cmd.Parameters["@perc_aliquota_icms_deson"] = dr["perc_aliquota_icms_deson"];
                // These three columns are not read from the row and are always written as zero.
                cmd.Parameters["@perc_aliquota_icms_nfce"] = 0;
                cmd.Parameters["@vlr_icms_deson"] = "0";
                cmd.Parameters["@vlr_icms_st"] = "0";

                bool success;
                // The command carries both the delete and the insert, so the count is only tested
                // for being above zero. A zero result is logged and does not throw.
                success = cmd.ExecuteNonQuery() > 0;
                if (!success) GravaLog("A tabela tributação do produto id = " + dr["id_produto"] + " não foi inserida corretamente.");
            }
            catch (System.Exception ex)
            {
                // Any exception is caught here and recorded under strErroProdutos with the product
                // id, so it never reaches the caller.
                TratarRelatorioErros(strErroProdutos, dr["id_produto"].AsString(), "Erro ao importar dados fiscais do produto.", ex, dr["id_produto"].AsString());
            }
        }

        /// <summary>
        /// Returns true when the id is absent from lstProdutosComErro. Returns false when the id is
        /// listed or the list is null, and returns true if the lookup itself throws.
        /// </summary>
        private bool validarErroProduto(int id_produto)
        {
            bool retEnvio;
            int find;
            try
            {
                retEnvio = false;
                if (lstProdutosComErro != null)
                {
                    find = lstProdutosComErro.FindIndex(p => p.Equals(id_produto));
                    retEnvio = find == -1 ? true : false;
                }
                return retEnvio;
            }
            catch
            {
                return true;
            }
        }


        /// <summary>
        ///valida se a promoção que deseja importar nao tem erro.
        ///id_externo = codigo externo         
        ///</summary>
        private bool validarErroPromocao(int id_externo)
        {
            bool retEnvio;
            int find;
            try
            {
                // Starts as false, so a null lstPromocoesComErro makes the promotion count as
                // having an error.
                retEnvio = false;
                if (lstPromocoesComErro != null)
                {
                    // FindIndex gives -1 only when no entry equals id_externo. That case is the
                    // one that yields true.
                    find = lstPromocoesComErro.FindIndex(p => p.Equals(id_externo));
                    retEnvio = find == -1 ? true : false;
                }
                return retEnvio;
            }
            catch
            {
                // A failed lookup lets the promotion through instead of blocking it.
                return true;
            }
        }

        /// <summary>
        /// Appends up to 1500 ids per command to sqlExterna as a comma-separated list, then closes
        /// it with ')'. The caller's text must therefore end with an open parenthesis, such as the
        /// start of an IN list. For example, 3200 ids run as three commands of 1500, 1500 and 200.
        /// </summary>
        private void ExecutaComandoSqlGrande(List<int> result, string sqlExterna)
        {
            DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
            List<int> lstProdutos = new List<int>();
            // Works on a copy, so removing sent batches leaves the caller's list unchanged.
            lstProdutos.AddRange(result);
            // A do-while runs at least once, so an empty list still executes sqlExterna followed
            // only by ')'.
            do
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(sqlExterna);
                // With exactly 1500 ids this branch sends them all. The list then becomes empty
                // and the loop ends without another pass.
                if (lstProdutos.Count() >= 1500)
                {
                    for (int i = 0; i < 1500; i++)
                    {
                        // The last id of a batch gets no trailing comma, so the list stays valid
                        // SQL.
                        if (i + 1 == 1500)
                        {
                            sql.Append(lstProdutos[i]);

                        }
                        else
                        {
                            sql.Append(lstProdutos[i] + ", ");
                        }
                    }
                    sql.Append(@")");                    
                    command = new DatabaseCommand(_dbConnSolus) { CommandText = sql.ToString() };
                    command.ExecuteNonQuery();
                    // Drops the ids just sent, so the next pass starts at the following batch.
                    lstProdutos.RemoveRange(0, 1500);
                }
                else
                {
                    // Handles the final batch of fewer than 1500 ids using the same comma rule.
                    for (int i = 0; i < lstProdutos.Count(); i++)
                    {
                        if (i + 1 == lstProdutos.Count())
                        {
                            sql.Append(lstProdutos[i]);

                        }
                        else
                        {
                            sql.Append(lstProdutos[i] + ", ");
                        }
                    }
                    sql.Append(@")");                    
                    command = new DatabaseCommand(_dbConnSolus) { CommandText = sql.ToString() };
                    command.ExecuteNonQuery();
                    // Empties the list, which ends the loop after this pass.
                    lstProdutos.RemoveRange(0, lstProdutos.Count());
                }
            }
            while (lstProdutos.Count() > 0);
        }

        /// <summary>
        /// Calls TratamentoReducaoMemoriaUtilizadaSQL with _dbConnSolus only when both are set. Any
        /// exception it raises is swallowed and never reaches the caller.
        /// </summary>
        private void TratamentoMemoriaSQL()
        {
            try
            {
                if (!TratamentoReducaoMemoriaUtilizadaSQL.IsNull())
                {
                    if (!_dbConnSolus.IsNull())
                    {

                        TratamentoReducaoMemoriaUtilizadaSQL(_dbConnSolus);

                    }

                }
            }
            catch
            {

            }
        }




    }
}
