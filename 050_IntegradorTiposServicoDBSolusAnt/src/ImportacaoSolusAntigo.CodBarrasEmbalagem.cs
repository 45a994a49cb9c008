/*
 * Imports product records from an external legacy database into the Solus tables over a time
 * window, covering the product row, its barcodes, its package links and its compositions. Each
 * public step resets _errorCount, runs a PreencheDataTable method that queries _dbConnExterno for
 * the window and stores the result in the shared _dtExterno field, then runs a Valida method that
 * walks those rows and inserts, updates or deletes rows through _dbConnSolus. The fill must run
 * before the matching Valida call, because Valida reads whatever table _dtExterno holds at that
 * moment. The inativo field is shared state too: a fill method sets it, and its text is pasted
 * into that method's WHERE clause. Write failures on single rows go to TratarRelatorioErros and
 * the loop continues, while query failures are rethrown to the caller.
 */
using Draberix.Class;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region Importar Produtos

        /// <summary>
        /// Refreshes one cad_produto row from an external row keyed by id_produto, then clears that
        /// product's package, composition and print rows in the same command. Returns true only
        /// when ExecuteNonQuery reports more than zero affected rows for the whole batch. On any
        /// exception it reports the product id, description and barcode through
        /// TratarRelatorioErros and returns false, so callers get false both for "no row matched"
        /// and for "failed".
        /// </summary>
        private bool AtualizarProduto(DataRow drExt)
        {
            try
            {
                // A single command text holds the UPDATE and three DELETE statements, all keyed by
                // @id_produto. If the package step runs after this, it finds no
                // cad_produto_embalagem row for the product, so every package row coming from the
                // source goes down its insert path.
                string atualizar = "" +
                    "update cad_produto set " +
                        "und_venda=@und_venda," +
                        "und_compra=@und_compra," +
                        "id_genero=@id_genero," +
                        "id_grupo=@id_grupo," +
                        "id_subgrupo=@id_subgrupo," +
                        "id_familia_produto=@id_familia_produto," +
                        "id_tipo_produto=@id_tipo_produto," +
                        "id_tipo_fech_produto=@id_tipo_fech_produto," +
                        "id_setor_balanca=@id_setor_balanca," +
                        "datahora_alteracao_preco_venda=@datahora_alteracao_preco_venda," +
                        "corredor_loja=@corredor_loja," +
                        "datahora_alteracao=@datahora_alteracao," +
                        "descricao=@descricao," +
                        "descricao_pdv=@descricao_pdv," +
                        "qtd_embal_compra=@qtd_embal_compra," +
                        "cod_fabric=@cod_fabric," +
                        "vlr_preco_entrada=@vlr_preco_entrada," +
                        "imprime_etiqueta=@imprime_etiqueta," +
                        "vlr_preco_custo=@vlr_preco_custo," +
                        "vlr_preco_medio=@vlr_preco_medio," +
                        "info_balanca=@info_balanca," +
                        "vlr_preco_venda=@vlr_preco_venda," +
                        "vlr_peso_liquido=@vlr_peso_liquido," +
                        "obs=@obs," +
                        "vlr_peso_bruto=@vlr_peso_bruto," +
                        "vlr_dimensao_largura=@vlr_dimensao_largura," +
                        "vlr_dimensao_altura=@vlr_dimensao_altura," +
                        "pega_peso=@pega_peso," +
                        "tributado_iss=@tributado_iss," +
                        "vlr_dimensao_profundidade=@vlr_dimensao_profundidade," +
                        "vlr_preco_venda_web=@vlr_preco_venda_web," +
                        "perc_margem_bruta=@perc_margem_bruta," +
                        "perc_margem_param=@perc_margem_param," +
                        "celular=@celular," +
                        "perc_margem_bruta_web=@perc_margem_bruta_web," +
                        "qtd_dia_val_balanca=@qtd_dia_val_balanca," +
                        "descricao_balanca=@descricao_balanca," +
                        "perc_comissao=@perc_comissao," +
                        "pesavel=@pesavel," +
                        "composicao=@composicao," +
                        "embalagem=@embalagem," +
                        "vende_pelo_total=@vende_pelo_total," +
                        "auxiliar=@auxiliar," +
                        "gera_auxiliar=@gera_auxiliar," +
                        "gerador_grade=@gerador_grade," +
                        "separa_unidade=@separa_unidade," +
                        "participa_promocao=@participa_promocao," +
                        "informa_fech_cego=@informa_fech_cego," +
                        "inativo=@inativo," +
                        "qtd_etiqueta_fila_impressao=@qtd_etiqueta_fila_impressao," +
                        "num_periodo_garantia=@num_periodo_garantia," +
                        "garantia_periodo=@garantia_periodo," +
                        "tipo_dimensao_medida=@tipo_dimensao_medida," +
                        "descricao_tecnica=@descricao_tecnica," +
                        "perc_taxa_servico=@perc_taxa_servico," +
                        "visivel_pda=@visivel_pda," +
                        "visivel_web=@visivel_web," +
                        "visivel_vitrine_web=@visivel_vitrine_web," +
                        "visivel_midia=@visivel_midia," +
                        "solicita_num_serie=@solicita_num_serie," +
                        "solicita_num_receita=@solicita_num_receita," +
                        "solicita_cliente=@solicita_cliente," +
                        "referencia=@referencia," +
                        "id_produto_similar=@id_produto_similar " +
                    "where id_produto=@id_produto; " +
                    
                    "delete from cad_produto_embalagem where id_produto = @id_produto; " +
                    "delete from cad_produto_composicao where id_produto = @id_produto; " +
                    "delete from cad_produto_impressao where id_produto = @id_produto; " ;


                // Each call builds a new command on the Solus connection, and parameters are bound
                // by name. Every @ placeholder in the text above needs a matching entry below.
                DatabaseCommand dbCommand = new DatabaseCommand(_dbConnSolus);
                dbCommand.CommandText = atualizar;

                // The external column names differ from the target ones (for example und maps to
                // und_venda, gen to id_genero, CODSIMILAR to id_produto_similar). Every column
                // except the two dates and the two truncated texts is passed through as the raw
                // field value, with no conversion.
                dbCommand.Parameters["@id_produto"] = drExt["id_produto"];
                dbCommand.Parameters["@und_venda"] = drExt["und"];
                dbCommand.Parameters["@und_compra"] = drExt["und_compra"];
                dbCommand.Parameters["@id_genero"] = drExt["gen"];
                dbCommand.Parameters["@id_grupo"] = drExt["gru"];
                dbCommand.Parameters["@id_subgrupo"] = drExt["sub"];
                dbCommand.Parameters["@id_familia_produto"] = drExt["fam"];
                dbCommand.Parameters["@id_tipo_produto"] = drExt["id_tipo_produto"];
                dbCommand.Parameters["@id_tipo_fech_produto"] = drExt["id_tipo_fech_produto"];
                dbCommand.Parameters["@id_setor_balanca"] = drExt["id_setor_balanca"];

                // Both source timestamps are converted. The record change time is then raised to
                // the price change time whenever the price change is later, so datahora_alteracao
                // is never earlier than datahora_alteracao_preco_venda. For example, a price
                // change at 10:30 and a record change at 09:00 on the same day both store 10:30 as
                // the alteration time.
                DateTime dtalterPreco = drExt["dtalterpreco"].ConvertTo<DateTime>();
                DateTime dtalter = drExt["dtalter"].ConvertTo<DateTime>();

                if (dtalterPreco > dtalter)
                    dtalter = dtalterPreco;

                dbCommand.Parameters["@datahora_alteracao_preco_venda"] = dtalterPreco;
                dbCommand.Parameters["@datahora_alteracao"] = dtalter;
                dbCommand.Parameters["@descricao"] = drExt["DESCRICAO"];
                dbCommand.Parameters["@descricao_pdv"] = drExt["desc_pdv"];
                dbCommand.Parameters["@qtd_embal_compra"] = drExt["qtde_embal_comp"];
                dbCommand.Parameters["@cod_fabric"] = drExt["CODFABRIC"];
                dbCommand.Parameters["@vlr_preco_entrada"] = drExt["PRECOENTR"];
                dbCommand.Parameters["@vlr_preco_custo"] = drExt["PRECOCUSTO"];
                dbCommand.Parameters["@vlr_preco_medio"] = drExt["PRECOMED"];
                dbCommand.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                dbCommand.Parameters["@vlr_peso_liquido"] = drExt["peso_liq"];
                dbCommand.Parameters["@vlr_peso_bruto"] = drExt["peso_brt"];
                dbCommand.Parameters["@vlr_dimensao_largura"] = drExt["larg"];
                dbCommand.Parameters["@vlr_dimensao_altura"] = drExt["alt"];
                dbCommand.Parameters["@pega_peso"] = drExt["pega_peso"];
                dbCommand.Parameters["@vlr_dimensao_profundidade"] = drExt["prof"];
                dbCommand.Parameters["@vlr_preco_venda_web"] = drExt["VALORWEB"];
                dbCommand.Parameters["@tributado_iss"] = drExt["iss"];
                dbCommand.Parameters["@obs"] = drExt["OBS"];
                dbCommand.Parameters["@perc_margem_bruta"] = drExt["marg_brt"];
                dbCommand.Parameters["@perc_margem_param"] = drExt["marg_param"];
                dbCommand.Parameters["@perc_margem_bruta_web"] = drExt["MARGBRUTWEB"];
                dbCommand.Parameters["@imprime_etiqueta"] = drExt["imp_etiqueta"];
                // Only these two text fields go through AsString and Truncate, with 5 and 150 as
                // the limits for the aisle and the scale info. All other text fields are bound
                // unchanged.
                dbCommand.Parameters["@corredor_loja"] = drExt["CORREDOR"].AsString().Truncate(5);
                dbCommand.Parameters["@info_balanca"] = drExt["INFOBAL"].AsString().Truncate(150);
                dbCommand.Parameters["@descricao_balanca"] = drExt["DESCRBAL"];
                dbCommand.Parameters["@qtd_dia_val_balanca"] = drExt["VALBALANCA"];
                dbCommand.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                dbCommand.Parameters["@pesavel"] = drExt["pesavel"];
                dbCommand.Parameters["@composicao"] = drExt["composicao"];
                dbCommand.Parameters["@embalagem"] = drExt["embalagem"];
                dbCommand.Parameters["@vende_pelo_total"] = drExt["vende_pelo_total"];
                dbCommand.Parameters["@auxiliar"] = drExt["auxiliar"];
                dbCommand.Parameters["@gera_auxiliar"] = drExt["gera_auxiliar"];
                dbCommand.Parameters["@gerador_grade"] = drExt["gera_grade"];
                dbCommand.Parameters["@celular"] = drExt["celular"];
                dbCommand.Parameters["@separa_unidade"] = drExt["separa_und"];
                dbCommand.Parameters["@participa_promocao"] = drExt["promo"];
                dbCommand.Parameters["@informa_fech_cego"] = drExt["fech_cego"];
                dbCommand.Parameters["@inativo"] = drExt["inativo"];
                dbCommand.Parameters["@qtd_etiqueta_fila_impressao"] = drExt["QTDEETIQ"];
                dbCommand.Parameters["@num_periodo_garantia"] = drExt["GARANTIA_QTDE"];
                dbCommand.Parameters["@garantia_periodo"] = drExt["GARANTIA_PERIODO"];
                dbCommand.Parameters["@tipo_dimensao_medida"] = drExt["DIMENSAO_TIPOMEDIDA"];
                dbCommand.Parameters["@descricao_tecnica"] = drExt["DESCRICAO_TECNICA"];
                dbCommand.Parameters["@perc_taxa_servico"] = drExt["perc_serv"];
                dbCommand.Parameters["@visivel_pda"] = drExt["usa_pda"];
                dbCommand.Parameters["@visivel_web"] = drExt["usa_web"];
                dbCommand.Parameters["@visivel_vitrine_web"] = drExt["usa_vitrine"];
                dbCommand.Parameters["@visivel_midia"] = drExt["usa_midia"];
                dbCommand.Parameters["@solicita_num_serie"] = drExt["pede_serie"];
                dbCommand.Parameters["@solicita_num_receita"] = drExt["pede_receita"];
                dbCommand.Parameters["@solicita_cliente"] = drExt["pede_cli"];
                dbCommand.Parameters["@referencia"] = drExt["REFERENCIA"];
                dbCommand.Parameters["@id_produto_similar"] = drExt["CODSIMILAR"];

                // The reported count covers the whole multi-statement batch, not just the UPDATE.
                bool rowsAffected = dbCommand.ExecuteNonQuery() > 0;

                return rowsAffected;
            }
            catch (Exception ex)
            {
                // strErroProdutos groups this failure with the other product errors. The product
                // id, DESCRICAO and CODBARRA identify the failing row in the report.
                this.TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODBARRA"].AsString());
                return false;
            }
        }

        /// <summary>
        /// Writes the alteration and price-change timestamps for many products. It builds literal
        /// UPDATE statements and sends them in batches of at most 500 statements per command. An
        /// empty list builds no text and runs nothing.
        /// </summary>
        private void AtualizarDatasProdutos(List<DataProdutos> lista)
        {
            try
            {
                string atualizar = "";
                // contador counts the statements in the current batch. The command variable is
                // reused for every batch and for the final remainder.
                var contador = 0;
                DatabaseCommand dbCommand;
                foreach (var i in lista)
                {
                    // The dates are embedded as text in the day/month/year hour:minute:second
                    // format and wrapped by ToQuoted. The id is the integer's ToString. The
                    // database must read that text as day-first for the stored value to be
                    // correct.
                    atualizar += "update cad_produto set datahora_alteracao = " + i.alter.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " , datahora_alteracao_preco_venda = " + i.alterPrecoVenda.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " where id_produto = " + i.id.ToString() + ";\n";
                    contador++;
                    // At 500 statements the batch is executed and both the text and the counter
                    // are reset. With 1203 items, this produces commands of 500 and 500 statements
                    // inside the loop, and the remaining 203 are sent after it.
                    if (contador == 500)
                    {
                        dbCommand = new DatabaseCommand(_dbConnSolus);
                        dbCommand.CommandText = atualizar;

                        dbCommand.ExecuteNonQuery();
                        atualizar = "";
                        contador = 0;
                    }
                }
                // Sends the last partial batch. When the count was an exact multiple of 500, the
                // text was just reset and nothing more is sent.
                if (!string.IsNullOrEmpty(atualizar))
                {
                    dbCommand = new DatabaseCommand(_dbConnSolus);
                    dbCommand.CommandText = atualizar;

                    dbCommand.ExecuteNonQuery();
                }
            }
            catch(Exception ex)
            {
                // Any failure ends the whole method at the batch that failed. This method does not
                // roll back batches that were already executed, and items not yet sent are not
                // written.
                this.TrataExcecao(ex);
            }
        }

        /// <summary>
        /// Etapa que importa os códigos de barras do produto.
        /// </summary>
        public bool ImportarCodBarrasProduto(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // The counter is reset at the start of the step, so the result reflects only errors
            // counted during this run.
            _errorCount = 0;

            // The fill method either returns true or throws, so the validation always runs when no
            // exception is raised. A query failure propagates out of this step.
            if (PreencheDataTableCodBarrasProduto(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaCodBarrasProduto(etapa);
            }

            // The step reports success only if _errorCount is still zero after the pass over all
            // rows.
            if (_errorCount > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Inclui no datatable os códigos de barras que foram criados (ou atualizados), também os relacionados com algum produto que foi atualizado.
        /// </summary>
        private bool PreencheDataTableCodBarrasProduto(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // With _integra set, the shared inativo field receives a filter that drops source
            // products whose INATIVO is 's'. The text ends in "and" so that it can be placed
            // directly before each WHERE condition below.
            if(this._integra)
            {
                this.inativo = " isnull(pr.INATIVO, '') != 's' and ";
            }
            
            try
            {
                // The union has three parts, each limited to CDPRODUTOS rows whose DTALTER plus
                // HRALTER falls between the two bounds, inclusive. Part one yields each changed
                // product's main CODBARRA with principal 1, and cod_barra_novo is the matching
                // stored barcode or -1 when none is stored. Part two yields stored non-main
                // barcodes of changed products, with cod_barra set to -1 when no CDALTERNATIVO
                // entry still matches. Part three yields the alternative barcodes from
                // CDALTERNATIVO with principal 0. UNION also removes rows that are identical
                // across the parts.
                var query = "select " +
                            "distinct isnull(p.id_produto, -1) as id_produto, " +
                            "isnull(pr.CODBARRA, -1) as cod_barra, isnull(pc.cod_barra, -1) as cod_barra_novo, 1 as principal," +
                            "isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter " +
                            "from CDPRODUTOS pr " +
                            "inner join " + this.BdSolusComplemento + "cad_produto p on p.id_produto = pr.CODPROD " +
                            "left join " + this.BdSolusComplemento + "cad_produto_codbarra pc on pc.id_produto = p.id_produto and isnull(pc.cod_barra, -1) = isnull(pr.CODBARRA, -1) " +
                            "WHERE " + this.inativo +
                            "isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) between " +
                            dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " and " + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() +
                            " union " +
                            "select " +
                            "distinct isnull(pc.id_produto, -1) as id_produto, isnull(al.BARRA, -1) as cod_barra, isnull(pc.cod_barra, -1) as cod_barra_novo, 0 as principal," +
                            "isnull(DATEADD(day, DATEDIFF(day,'19000101',al.DTALTER), CAST(al.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter " +
                            "from CDPRODUTOS pr " +
                            "full outer join " + this.BdSolusComplemento + "cad_produto_codbarra pc on pc.id_produto = pr.codprod " +
                            "full outer join CDALTERNATIVO al on pr.CODBARRA=al.CODBARRA and isnull(pc.cod_barra, -1) = isnull(al.BARRA, -1) " +
                            "WHERE " + this.inativo +
                            "(isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) between " +
                            dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " and " + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + ") " +
                            "and pc.cod_barra != pr.CODBARRA and isnull(pc.cod_barra, -1) != '-1' " +
                            "union " +
                            "select " +
                            "distinct isnull(pr.CODPROD, -1) as id_produto, isnull(al.BARRA, -1) as cod_barra, isnull(pc.cod_barra, -1) as cod_barra_novo, 0 as principal," +
                            "isnull(DATEADD(day, DATEDIFF(day,'19000101',al.DTALTER), CAST(al.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter " +
                            "from CDPRODUTOS pr " +
                            "left join CDALTERNATIVO al on pr.CODBARRA=al.CODBARRA " +
                            "left join " + this.BdSolusComplemento + "cad_produto_codbarra pc on pc.id_produto=pr.codprod and pc.cod_barra=al.BARRA " +
                            "WHERE " + this.inativo +
                            "(isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) between " +
                            dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " and " + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + ") " +
                            "and isnull(al.barra, -1) != '-1' ";

                // Replaces the shared table, so any rows left from an earlier step are discarded
                // before the new result is loaded.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(query);

                return true;
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException under a generic message, and
                // the caller receives it.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the barcode rows and decides the action from the two barcode columns, where -1
        /// means absent. Source present but not stored leads to an insert. Equal values lead to an
        /// update. Stored but gone from the source leads to a removal. These three conditions
        /// exclude one another, so each row triggers at most one action. A row whose two values are
        /// both set but differ triggers none.
        /// </summary>
        private void ValidaCodBarrasProduto(string etapa)
        {
            // When the fill left no table, nothing is written and only a log line is recorded.
            if (!this._dtExterno.IsNull())
            {
                var i = 0;
                int qtd =  _dtExterno.Rows.Count;
                foreach (DataRow drExterno in _dtExterno.Rows)
                {
                    i++;
                    // Progress for the step is reported with the current row position, starting at
                    // 1, and the total row count.
                    EditarMsgEtapa(etapa, i, qtd);
                    int idProduto = drExterno["id_produto"].ToInt32();
                    string codbarraItem = drExterno["cod_barra"].AsString();
                    string codbarraItemNovo = drExterno["cod_barra_novo"].AsString();

                    // A row is skipped when no product id was found (-1) or when
                    // validarErroProduto returns false for that id.
                    if (idProduto != -1 && this.validarErroProduto(idProduto))
                    {
                        //Inserir o código de barras caso um produto novo seja inserido.
                        if (codbarraItemNovo.Equals("-1") && !codbarraItem.Equals("-1"))
                        {
                            this.InserirCodBarrasProduto(drExterno);
                        }
                        //Atualizar um código de barras já existente;
                        if (codbarraItemNovo.Equals(codbarraItem))
                        {
                            // This branch runs only when the two values are equal, so the row is
                            // matched and rewritten with the same barcode. The update refreshes
                            // id_empresa, principal and the alteration time.
                            this.AtualizarCodBarrasProduto(drExterno);
                        }
                        //Remover o código de barras caso o produto seja inativado.
                        //E excluir o que foi relacionado ao atualizar(quando não possuia).
                        if (codbarraItem.Equals("-1") && !codbarraItemNovo.Equals("-1"))
                        {
                            // In this branch cod_barra is -1, so the removal below has to use
                            // cod_barra_novo, which is the code actually stored.
                            this.RemoverCodBarras(drExterno);
                        }
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar o cadastro de codigos de barras.");
            }
        }

        /// <summary>
        /// Deletes one stored barcode for this company and product. A failure is reported and the
        /// loop in the caller continues.
        /// </summary>
        private void RemoverCodBarras(DataRow drExt)
        {
            try
            {
                var removerCodBarras = "delete from cad_produto_codbarra where "+
                                       "id_empresa = @id_empresa and "+
                                       "id_produto = @id_produto and "+
                                       "cod_barra = @cod_barra";
                DatabaseCommand dbCommand = new DatabaseCommand(_dbConnSolus);
                dbCommand.CommandText = removerCodBarras;
                dbCommand.Parameters["@id_empresa"] = this.ID_Empresa;
                dbCommand.Parameters["@id_produto"] = drExt["id_produto"];
                // The key is cod_barra_novo, the value found in cad_produto_codbarra, because the
                // source column is -1 for removed codes.
                dbCommand.Parameters["@cod_barra"] = drExt["cod_barra_novo"].AsString();
                bool rowsAffected = dbCommand.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // The reported barcode is the source column, which is -1 on the removal path, so
                // the report may not show the code that was targeted.
                this.TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), "Cod. Barra", ex, drExt["cod_barra"].AsString());
            }
        }

        /// <summary>
        /// Adds a barcode row for the product. The principal flag comes from the query: 1 for the
        /// main code and 0 for alternatives.
        /// </summary>
        private void InserirCodBarrasProduto(DataRow drExt)
        {
            try
            {
                StringBuilder insert = new StringBuilder();
                insert.Append("insert into cad_produto_codbarra ");
                insert.Append("(id_empresa,id_produto,cod_barra,datahora_alteracao,datahora_insercao,principal) values (");
                insert.Append("@id_empresa, @id_produto, @cod_barra, ");
                // Insertion and alteration times are both taken from the server clock at insert
                // time, not from the source's dtalter.
                insert.Append("sysdatetime(), sysdatetime(),");
                insert.Append("@principal)");

                DatabaseCommand dbCommand = new DatabaseCommand(_dbConnSolus);
                dbCommand.CommandText = insert.AsString();
                dbCommand.Parameters["@id_empresa"] = this.ID_Empresa;
                dbCommand.Parameters["@id_produto"] = drExt["id_produto"];
                dbCommand.Parameters["@cod_barra"] = drExt["cod_barra"].AsString();
                // principal is bound as the raw field value from the union, which is 1 or 0.
                dbCommand.Parameters["@principal"] = drExt["principal"];

                dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                this.TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), "Cod. Barra", ex, drExt["cod_barra"].AsString());
            }
        }

        /// <summary>
        /// Updates the stored barcode row that matches the product and the source code. Because the
        /// WHERE clause does not filter on id_empresa, a matching row takes this company's id.
        /// </summary>
        private void AtualizarCodBarrasProduto(DataRow drExt)
        {
            try
            {
                string atualizar = "update cad_produto_codbarra set " +
                                    "id_empresa = @id_empresa, " +
                                    "cod_barra = @cod_barra_novo, " +
                                    "principal = @principal, " +
                                    "datahora_alteracao = sysdatetime() " +
                                    "where id_produto = @id_produto" +
                                    " and cod_barra = @cod_barra";

                DatabaseCommand dbCommand = new DatabaseCommand(_dbConnSolus);
                dbCommand.CommandText = atualizar;
                dbCommand.Parameters["@id_empresa"] = this.ID_Empresa;
                // cod_barra_novo becomes the new value and cod_barra selects the row. On the only
                // path that calls this method, both values are the same.
                dbCommand.Parameters["@cod_barra_novo"] = drExt["cod_barra_novo"].AsString();
                dbCommand.Parameters["@principal"] = drExt["principal"];
                dbCommand.Parameters["@id_produto"] = drExt["id_produto"];
                dbCommand.Parameters["@cod_barra"] = drExt["cod_barra"].AsString();

                dbCommand.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                this.TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), "Cod. Barra", ex, drExt["cod_barra"].AsString());
            }
        }

        /// <summary>
        /// Etapa que importa os códigos de barras das embalagens de produtos internos.
        /// </summary>
        public bool ImportarProdutoEmbalagem(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // The same reset-fill-validate pattern as the barcode step, applied to package links.
            _errorCount = 0;

            // As with barcodes, the fill throws on failure instead of returning false.
            if (PreencheDataTableProdutoEmbalagem(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaProdutoEmbalagem(etapa);
            }

            if (_errorCount > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Inclui no datatable as embalagens que foram criadas (ou atualizadas), também as relacionadas com algum produto que foi atualizado.
        /// </summary>
        private bool PreencheDataTableProdutoEmbalagem(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // Unlike the barcode filter, this one checks the target cad_produto through alias ca.
            // Rows with no existing package link have ca null and pass the test. When _integra is
            // off, the field is cleared here, so no status filter is applied.
            inativo = (_integra ? " ( ca.inativo is null or ca.inativo = 0) and " : string.Empty);

            try
            {
                StringBuilder query = new StringBuilder("");

                // Both barcodes of each CDEMBALAGEM row are resolved to product ids through
                // cad_produto_codbarra: pb for the package code and pb2 for the item code. pe is
                // the existing link between those two ids. Any of these ids is -1 when not found.
                query.Append("select isnull(pb.id_produto, -1) as id_embal, isnull(pb2.id_produto, -1) as id_embal_item, ");
                query.Append("isnull(pe.id_produto, -1) as id_prod, isnull(pe.id_produto_item, -1) as id_item, ");
                query.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // dtalter is the date of the source product that owns the package barcode, with
                // its HRALTER time added. When that product is missing, dtalter falls back to the
                // stored link's alteration time, or to the year-1900 sentinel.
                query.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101', p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast(isnull(pe.datahora_alteracao, '1900-01-01') as datetime)) as dtalter, ");
                query.Append("c.QTDE, c.CODBARRA_EMBAL, c.CODBARRA_PROD from CDEMBALAGEM c ");
                query.Append("left join CDPRODUTOS p on p.CODBARRA = c.CODBARRA_EMBAL ");
                query.Append("left join ").Append(this.BdSolusComplemento);
                query.Append("cad_produto_codbarra pb on pb.cod_barra = c.CODBARRA_EMBAL ");
                query.Append("left join ").Append(this.BdSolusComplemento);
                query.Append("cad_produto_codbarra pb2 on pb2.cod_barra = c.CODBARRA_PROD ");
                query.Append("left join ").Append(this.BdSolusComplemento);
                query.Append("cad_produto_embalagem pe on pe.id_produto = pb.id_produto ");
                query.Append("and pe.id_produto_item = pb2.id_produto ");
                query.Append("left join ").Append(this.BdSolusComplemento);
                query.Append("cad_produto ca on ca.id_produto = pe.id_produto where ");
                // The status filter ends in "and" and applies to the whole parenthesized OR that
                // follows, so it restricts both time conditions.
                query.Append(this.inativo);
                // A row is selected when either the package entry itself or its owning product
                // changed inside the window. Both checks include their bounds, using >= and <= or
                // BETWEEN.
                query.Append("((isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= ");
                query.Append("'").Append(dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                query.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= ");
                query.Append("'").Append(dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("')");
                //Verifica se o antigo produto da embalagem foi atualizado
                query.Append("or ((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime))");
                query.Append("between ").Append("'").Append(dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                query.Append("and '").Append(dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("' )))");

                // The previous step's rows in the shared table are replaced here.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(query.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Decides the action for each package row. When both barcodes resolve to products, the
        /// method updates an existing link or inserts a missing one. When either barcode is
        /// unresolved, it removes the stored link identified by id_prod and id_item.
        /// </summary>
        private void ValidaProdutoEmbalagem(string etapa)
        {
            if (!this._dtExterno.IsNull())
            {
                var i = 0;
                int qtd = _dtExterno.Rows.Count;

                foreach (DataRow drExterno in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, qtd);

                    int idProd = drExterno["id_prod"].ToInt32();
                    int idItem = drExterno["id_item"].ToInt32();
                    int idEmbal = drExterno["id_embal"].ToInt32();
                    int idEmbalItem = drExterno["id_embal_item"].ToInt32();
                    DateTime dtalter = drExterno["dtalter"].ToDateTime();
                    DateTime datahoraAlter = drExterno["datahora_alteracao"].ToDateTime();

                    // Unlike the barcode step, rows with idProd of -1 are not excluded before this
                    // check. They reach validarErroProduto, and if it accepts them they lead to an
                    // insert or a removal.
                    if (this.validarErroProduto(idProd))
                    {
                        if (idEmbal != -1 && idEmbalItem != -1)
                        {
                            // idProd is set only when cad_produto_embalagem already has a link for
                            // this package and item pair, so this case updates instead of
                            // inserting.
                            if (idProd != -1)
                            {
                                if (idItem == idEmbalItem)
                                {
                                    // The update happens only when the source time is not older
                                    // than the stored one. A source at 14:05 against a stored
                                    // 13:00 is written, and against a stored 15:00 it is skipped.
                                    // When the source product has no date, dtalter equals the
                                    // stored time and the update still runs.
                                    if (dtalter >= datahoraAlter)
                                        this.InserirAtualizarProdutoEmbalagem(drExterno, false);
                                }
                            }
                            else
                            {
                                // No link exists yet, so one is inserted, and dtalter becomes both
                                // its insertion and its alteration time.
                                this.InserirAtualizarProdutoEmbalagem(drExterno, true);
                            }
                        }
                        else
                        {
                            // If a barcode no longer resolves, the stored link is deleted. When no
                            // link existed, id_prod and id_item are both -1.
                            this.RemoverProdutoEmbalagem(drExterno);
                        }
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar o cadastro de produtos embalagem.");
            }
        }

        /// <summary>
        /// Deletes the link by company, package product and item product. The two ids are forced
        /// through ToInt32 before being written into the SQL text, so only integer text is
        /// concatenated.
        /// </summary>
        private void RemoverProdutoEmbalagem(DataRow drExt)
        {
            try
            {
                var removerCodBarras = "delete from cad_produto_embalagem where " +
                                       "id_empresa = " + ID_Empresa.ToString() + " and " +
                                       "id_produto = " + drExt["id_prod"].ToInt32().ToString() + " and " +
                                       "id_produto_item = " + drExt["id_item"].ToInt32().ToString();

                DatabaseCommand dbCommand = new DatabaseCommand(_dbConnSolus);
                dbCommand.CommandText = removerCodBarras;
                bool rowsAffected = dbCommand.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                this.TratarRelatorioErros(strErroProdutos, drExt["id_prod"].AsString(), "Produtos Embalagem", ex, drExt["CODBARRA_EMBAL"].AsString());
            }
        }

        /// <summary>
        /// One method serves both paths. The insert flag chooses the statement and which extra
        /// parameters are bound. The package product comes from id_embal and the item from
        /// id_embal_item, which are the ids resolved from the source barcodes.
        /// </summary>
        private void InserirAtualizarProdutoEmbalagem(DataRow drExt, bool insert)
        {
            try
            {
                string atualizar;
                // The UPDATE filters on the same @id_produto_item it sets, so it never moves a
                // link to another item. It also leaves id_empresa and datahora_insercao untouched.
                if (insert)
                {
                    atualizar = "insert into cad_produto_embalagem (id_empresa,id_produto, id_produto_item, cod_barra_item, qtde,datahora_alteracao, datahora_insercao) values (@id_empresa, @id_produto, @id_produto_item, @cod_barra_item, @qtde, @datahora_alteracao, @datahora_insercao)";
                }
                else
                {
                    atualizar = "update cad_produto_embalagem set id_produto_item  = @id_produto_item, cod_barra_item = @cod_barra_item, qtde = @qtde, datahora_alteracao = @datahora_alteracao where id_produto = @id_produto and id_produto_item = @id_produto_item ";
                }

                DatabaseCommand dbCommand = new DatabaseCommand(_dbConnSolus);
                dbCommand.CommandText = atualizar;

                // @id_empresa and @datahora_insercao appear only in the INSERT text, so they are
                // bound only on that path.
                if (insert)
                {
                    dbCommand.Parameters["@id_empresa"] = ID_Empresa;
                    dbCommand.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // The item id is bound as a string from AsString, while the package id is passed
                // as the raw field value.
                dbCommand.Parameters["@id_produto"] = drExt["id_embal"];
                dbCommand.Parameters["@id_produto_item"] = drExt["id_embal_item"].AsString();
                dbCommand.Parameters["@cod_barra_item"] = drExt["CODBARRA_PROD"].AsString();
                dbCommand.Parameters["@qtde"] = drExt["QTDE"];
                dbCommand.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                this.TratarRelatorioErros(strErroProdutos, drExt["id_embal"].AsString(), "Produtos Embalagem", ex, drExt["CODBARRA_EMBAL"].AsString());
            }
        }
        
        /// <summary>
        /// Etapa que importa as composições de produtos.
        /// </summary>
        public bool ImportarProdutoComposicao(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // The same reset-fill-validate sequence, applied to product compositions.
            _errorCount = 0;

            // ValidaProdutoComposicao runs against the rows that this fill leaves in _dtExterno.
            if (PreencheDataTableProdutoComposicao(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaProdutoComposicao(etapa);
            }

            if (_errorCount > 0)
                return false;

            return true;
        }
        
        /// <summary>
        /// Inclui no datatable as composições que foram criadas (ou atualizadas), também as relacionadas com algum produto que foi atualizado.
        /// </summary>
        private bool PreencheDataTableProdutoComposicao(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // This mirrors the package query using CDCOMPOSICAO and cad_produto_composicao, but
            // applies no inactive-status filter. The source cost, quantity, subtotal and discount
            // are returned for the validation step.
            try
            {
                StringBuilder query = new StringBuilder("");

                // CODBARRA_COMP resolves the composed product (pb) and CODBARRA_PROD resolves the
                // component (pb2). An id is -1 when its barcode is not stored in
                // cad_produto_codbarra.
                query.Append("select isnull(pb.id_produto, -1) as id_comp, isnull(pb2.id_produto, -1) as id_comp_item, ");
                query.Append("isnull(pe.id_produto, -1) as id_prod, isnull(pe.id_produto_item, -1) as id_item, ");
                query.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                query.Append("c.PRECOCUSTO, c.QTDE, c.SUBTOTAL, c.PERC_DESC, c.CODBARRA_COMP, ");
                // As in the package query, dtalter uses the composed product's date and time,
                // falls back to the stored row's time, and finally falls back to the 1900
                // sentinel.
                query.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast(isnull(pe.datahora_alteracao, '1900-01-01') as datetime)) as dtalter ");
                query.Append("from CDCOMPOSICAO c ");
                query.Append("left join CDPRODUTOS p on p.CODBARRA = c.CODBARRA_COMP ");
                query.Append("left join ").Append(this.BdSolusComplemento);
                query.Append("cad_produto_codbarra pb on pb.cod_barra = c.CODBARRA_COMP ");
                query.Append("left join ").Append(this.BdSolusComplemento);
                query.Append("cad_produto_codbarra pb2 on pb2.cod_barra = c.CODBARRA_PROD ");
                query.Append("left join ").Append(this.BdSolusComplemento);
                query.Append("cad_produto_composicao pe on pe.id_produto = pb.id_produto ");
                query.Append("and pe.id_produto_item = pb2.id_produto where ");
                // A row is selected when the composition entry changed in the window, or when the
                // composed product did. The bounds are written as day-first text, just like the
                // other queries.
                query.Append("((isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= ");
                query.Append("'").Append(dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                query.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= ");
                query.Append("'").Append(dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("')");
                query.Append("or ((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime))");
                query.Append("between ").Append("'").Append(dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                query.Append("and '").Append(dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("' )))");

                // Replaces the shared table, which the composition validation reads next.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(query.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        #endregion
    }
}
