/*
 * Imports products and their barcodes from the database behind _dbConnExterno into imp_cad_produto
 * and imp_cad_produto_codbarra, keeping only records whose change stamps fall between two given
 * dates. Each step fills the shared _dtExterno table with one query, then walks its rows and
 * inserts, updates or deletes through _dbConnSolus. Per-row failures go to TratarRelatorioErros
 * and do not stop the loop. Products pass through PreencheDataTableProduto and then ValidaProduto,
 * which collects the handled ids and stamps in _listaDatasProduto so AtualizarDatasProdutos can
 * write them back in batches. The public Importar methods reset _errorCount and return false when
 * any error was counted during their run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Framework.IO;


namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv 
    {
        //PRODUTO
        private bool PreencheDataTableProduto(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {           
            // Stays empty unless _integra is set, so by default inactive products are imported
            // too.
            string andNaoPegarProdutoIntegradoPdv = string.Empty;
            if (_integra)
            {
                // Maps INATIVO to 'True' or 'False' and keeps only rows that are not 'True'; a
                // NULL INATIVO falls to the else branch, so that product is kept.
                andNaoPegarProdutoIntegradoPdv = " and (case p.INATIVO when 'S' then 'True' else 'False' end != 'True') ";
            }
            
            // The query selects each product whose own stamp or price stamp, or the stamp of its
            // linked aliquota, tributacao, NCM or CFOP row, lies between the two bounds. Each
            // stamp combines a date column D with a time column H: DATEADD(day, DATEDIFF(day,
            // '19000101', D), CAST(H AS DATETIME2)) adds D's day count since 1900-01-01 to time H.
            // So day D at 14:30 gives D at 14:30, and a NULL result becomes 1900-01-01. The bounds
            // are pasted into the text as dd/MM/yyyy HH:mm:ss, so the server must read them day
            // first.
            try
            {
                // The leading batch works out the company's tax regime. @id_simples_nacional is 1
                // when imp_cad_empresa has a 'Simples Nacional' row, and @id_tributacao_empresa
                // maps EMPRESA.REGIME_TRIBUTACAO onto ids 1 to 4 looked up the same way. The
                // CDTRIBUTACAO join takes CODTRIBSN only when the two match (regime 1 gives 1 = 1)
                // and CODTRIB otherwise. The left join on imp_cad_produto gives id_produto -1 and
                // datahora_alteracao 1900-01-01 for products not yet imported. Flags come back as
                // the strings 'True' or 'False', or NULL when the source holds neither 'S' nor
                // 'N'.
                string strSql = @"declare @id_simples_nacional integer, @id_tributacao_empresa integer;
set @id_simples_nacional = (select 1 from " + BdSolusComplemento + @"imp_cad_empresa where regime_tributacao='Simples Nacional');
set @id_tributacao_empresa = (select top 1 case isnull(REGIME_TRIBUTACAO, 0)
          when 1 then @id_simples_nacional
          when 2 then (select 2 from " + BdSolusComplemento + @"imp_cad_empresa where regime_tributacao='Simples Nacional - excesso sublimite de receita bruta')
	          when 3 then (case REGIME_INCIDENCIA
		          when 'LP' then (select 3 from " + BdSolusComplemento + @"imp_cad_empresa where regime_tributacao='Lucro Presumido')
		          else (select 4 from " + BdSolusComplemento + @"imp_cad_empresa where regime_tributacao='Lucro Real')
	end)
	          else NULL end as reg_trib FROM EMPRESA);

          select distinct 
                isnull(id_produto, -1) as id_produto, 
                CODPROD, 
                CODBARRA,
                isnull(pr.datahora_alteracao, '1900-01-01') as datahora_alteracao,
                isnull(LTRIM(RTRIM(p.UNIDADE)), 'UN') as und,
	            case when isnull(LTRIM(RTRIM(UNDCOMPRA)), '')='' then isnull(LTRIM(RTRIM(p.UNIDADE)), 'UN') else LTRIM(RTRIM(UNDCOMPRA)) end as und_compra, 
                isnull(p.CODGENERO, -1) as gen, 
                isnull(p.CODGRUPO, -1) as gru, 
                p.CODSUBGRUPO as sub,
                isnull(p.CODTIPOPRODUTO, -1) as id_tipo_produto,
	            p.IDTIPOFECHAMENTO as id_tipo_fech_produto,
                p.DESCRNF as descricao, 
	            isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTERPRECO), CAST(p.HRALTERPRECO AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalterpreco,
	            p.CODFABRIC,
	            p.PRECOCUSTO,
	            p.PRECOVEND,
	            case when p.ISS='S' then 'True' when p.ISS='N'then 'False' end as iss,
                p.COMISSAO,
	            case when p.PESAVEL='S' then 'True' when p.PESAVEL='N' then 'False' end as pesavel,
	            case when p.COMPOSICAO='S' then 'True' when p.COMPOSICAO='N' then 'False' end as composicao,
	            case when p.EMBALAGEM='S' then 'True' when p.EMBALAGEM='N' then 'False' end as embalagem,
	            case when p.COMBUSTIVEL='S' then 'True' when p.COMBUSTIVEL='N' then 'False' end as vende_pelo_total,
	            case when p.PRODAUX='S' then 'True' when p.PRODAUX='N' then 'False' end as auxiliar,
            	case when p.PRODGERAAUX='S' then 'True' when p.PRODGERAAUX='N' then 'False' end as gera_auxiliar,
	            case when p.SEPARA_UNIDADES='S' then 'True' when p.SEPARA_UNIDADES='N' then 'False' end as separa_und,
	            case when p.PEGAR_PESO='S' then 'True' when p.PEGAR_PESO='N' then 'False' end as pega_peso,
	            case when p.INFORMA_QTDE_FEC_CEGO='S' then 'True' when p.INFORMA_QTDE_FEC_CEGO='N' then 'False' end as fech_cego,
	            cast(p.PERCTAXA_SERV as numeric(9, 4)) as perc_serv,
	            case when p.PEDE_NRSERIE='S' then 'True' when p.PEDE_NRSERIE='N' then 'False' end as pede_serie,
	            case when p.PEDE_RECEITA='S' then 'True' when p.PEDE_RECEITA='N' then 'False' end as pede_receita,
	            case when p.EXIGE_IDENTIFICACAOCLI='S' then 'True' when p.EXIGE_IDENTIFICACAOCLI='N' then 'False' end as pede_cli,
            	isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter,
                u.permfracionar as permite_fraciona,
                gen.descricao as descricao_genero,
                gru.grupo as descricao_grupo,
                subg.descricao as descricao_subgrupo,
                tfec.descricao as nome_tipo_fech_produto
                from CDPRODUTOS p
                left join CDUNIDADES u on p.unidade = u.unidade
                left join CDGENEROS gen on p.CODGENERO = gen.CODGENERO
                left join CDGRUPOS gru on p.CODGRUPO = gru.CODGRUPO and gru.CODGENERO = gen.CODGENERO
                left join CDSUBGRUPOS subg on p.CODSUBGRUPO = subg.CODSUBGRUPO and subg.CODGRUPO = gru.CODGRUPO and subg.CODGENERO = gen.CODGENERO
                left join CDTIPOFECHAMENTO tfec on tfec.IDTIPOFECHAMENTO = p.IDTIPOFECHAMENTO
                left join CDNCM ncm on p.IDNCM = ncm.IDNCM
                left join CDALIQUOTA a ON P.CODALIQ = a.CODALIQ or P.CODALIQNF = a.CODALIQ or P.CODALIQECF = a.CODALIQ
                left join CDTRIBUTACAO T ON (case isnull(@id_tributacao_empresa, 0) when @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = T.CODTRIB
    	        left join CDCFOP c on isnull(P.CODCFOP, -1) = isnull(c.CODCFOP, -1)
                left join " + BdSolusComplemento + @"imp_cad_produto pr on pr.id_produto = p.CODPROD
                WHERE ((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"')
                or (isnull(dateadd(day, datediff(day,'19000101',p.DTALTERPRECO), cast(p.HRALTERPRECO as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"')
                or (isnull(dateadd(day, datediff(day,'19000101',a.DTALTER), cast(a.hralter as datetime2(7))), cast('01-01-1900' as datetime))  between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"')
                or (isnull(dateadd(day, datediff(day,'19000101',t.DTALTER), cast(t.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"')
                or (isnull(dateadd(day, datediff(day,'19000101',ncm.DTALTER), cast(ncm.HALTER as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"')
	            or (isnull(dateadd(day, datediff(day,'19000101',c.DTALTER), cast(c.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + @"'))" + andNaoPegarProdutoIntegradoPdv;

                // Clears the shared table first, because every import step reuses _dtExterno and
                // must not read the previous step's rows.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSql.AsString());
                // Returns true whenever the query succeeds; a failed query leaves through the
                // throw below instead.
                return true;
            }
            catch(Exception ex)
            {
                // Wraps the error and rethrows it, so a failed query aborts the whole step instead
                // of being counted as a row error.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }            
        }

        /// <summary>
        /// Walks the rows that PreencheDataTableProduto loaded and inserts each product that has no
        /// id in imp_cad_produto. It updates the others only when their source stamps are not older
        /// than the stored one. Every row handled without error, including those that needed no
        /// write, is collected in _listaDatasProduto with its stamps.
        /// </summary>
        private void ValidaProduto(string etapa)
        {
            // A null table means the query step produced nothing to read; that case is only
            // logged.
            if (!_dtExterno.IsNull())
            {
                // Rebuilt on each call, so it holds only this run's rows.
                _listaDatasProduto = new List<DataProdutos>();
                int i = 0;
                int iMaximoRegistros = _dtExterno.Rows.Count;
                bool ok;

                foreach (DataRow dr in _dtExterno.Rows)
                {
                    i += 1;
                    // Passes the 1-based position and the total to EditarMsgEtapa, e.g. 1 and 250
                    // for the first of 250 rows.
                    EditarMsgEtapa(etapa, i, iMaximoRegistros);

                    // -1 is the query's marker for a product not yet present in imp_cad_produto.
                    int id = dr["id_produto"].ToInt32();
                    DateTime alter = dr["dtalter"].ToDateTime();
                    DateTime alterPrecoVenda = dr["dtalterpreco"].ToDateTime();
                    DateTime alterProduto = dr["datahora_alteracao"].ToDateTime();

                    // Formatting to whole seconds and parsing back drops fractional seconds from
                    // the DATETIME2 stamps, so a source stamp and a stored stamp within the same
                    // second compare as equal.
                    alter = alter.ToString("dd/MM/yyyy HH:mm:ss").ToDateTime();
                    alterPrecoVenda = alterPrecoVenda.ToString("dd/MM/yyyy HH:mm:ss").ToDateTime();
                    alterProduto = alterProduto.ToString("dd/MM/yyyy HH:mm:ss").ToDateTime();

                    ok = true;
                    if (id == -1)
                    {
                        // On success InserirProduto sets id to CODPROD; on failure id stays -1 and
                        // the row is left out of the list.
                        ok = InserirProduto(dr, ref id); 
                    }
                    else
                    {
                        // Updates when the product stamp is at least the stored
                        // datahora_alteracao, or when the price stamp is strictly later. With a
                        // stored 10:00, a product stamp of 10:00 updates; a product stamp of 09:00
                        // with a price stamp of 09:30 skips the write, and ok stays true.
                        if (alter >= alterProduto || alterPrecoVenda > alterProduto)
                        {
                            ok = AtualizarProduto(dr);
                        }
                    }

                    if (ok)
                    {
                        // Only alter and alterPrecoVenda are kept per product;
                        // AtualizarDatasProdutos later writes alter back as datahora_alteracao.
                        _listaDatasProduto.Add(new DataProdutos { id = id, alter = alter, alterPrecoVenda = alterPrecoVenda });
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de produtos.");
            }
        }

        /// <summary>
        /// Inserts one source row into imp_cad_produto, filling the parameters from the query's
        /// aliases. Returns true when the command reports an affected row; any exception is
        /// reported through TratarRelatorioErros and gives false.
        /// </summary>
        private bool InserirProduto(DataRow drExt, ref int id)
        {
            try
            {
                string strSql = @"insert into imp_cad_produto (id_empresa,perc_desconto_max,id_produto,und_venda,und_compra,id_genero,id_grupo,id_subgrupo,id_tipo_produto,id_tipo_fech_produto,datahora_alteracao,datahora_insercao,descricao,cod_fabric,vlr_preco_custo,vlr_preco_venda,pega_peso,tributado_iss,perc_comissao,pesavel,composicao,embalagem,vende_pelo_total,auxiliar,gera_auxiliar,separa_unidade,informa_fech_cego, perc_taxa_servico,solicita_num_serie,solicita_num_receita,solicita_cliente,permite_fraciona, descricao_genero, descricao_grupo, descricao_subgrupo, nome_tipo_fech_produto) values (@id_empresa,@perc_desconto_max,@id_produto,@und_venda,@und_compra,@id_genero,@id_grupo,@id_subgrupo,@id_tipo_produto,@id_tipo_fech_produto,@datahora_alteracao,@datahora_insercao,@descricao,@cod_fabric,@vlr_preco_custo,@vlr_preco_venda,@pega_peso,@tributado_iss,@perc_comissao,@pesavel,@composicao,@embalagem,@vende_pelo_total,@auxiliar,@gera_auxiliar,@separa_unidade,@informa_fech_cego,@perc_taxa_servico,@solicita_num_serie,@solicita_num_receita,@solicita_cliente, @permite_fraciona, @descricao_genero, @descricao_grupo, @descricao_subgrupo, @nome_tipo_fech_produto)";

                DatabaseCommand cmdInserir = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };

                cmdInserir.Parameters["@id_empresa"] = ID_Empresa;
                // perc_desconto_max is always written as -1, both on insert and on update.
                cmdInserir.Parameters["@perc_desconto_max"] = -1;                
                // The new key is the source CODPROD, the value the product query joins on, so
                // later runs find this product and take the update path.
                cmdInserir.Parameters["@id_produto"] = drExt["CODPROD"];
                cmdInserir.Parameters["@und_venda"] = drExt["und"];
                cmdInserir.Parameters["@und_compra"] = drExt["und_compra"];
                cmdInserir.Parameters["@id_genero"] = drExt["gen"];
                cmdInserir.Parameters["@id_grupo"] = drExt["gru"];
                cmdInserir.Parameters["@id_subgrupo"] = drExt["sub"];
                cmdInserir.Parameters["@id_tipo_produto"] = drExt["id_tipo_produto"];
                cmdInserir.Parameters["@id_tipo_fech_produto"] = drExt["id_tipo_fech_produto"];
                // A fixed stamp earlier than the 1900-01-01 default the query uses for missing
                // stamps, so until AtualizarDatasProdutos overwrites it, any stamp of the product
                // counts as newer. Day and month are both 01, so it parses to the same date
                // whether read day-first or month-first.
                cmdInserir.Parameters["@datahora_alteracao"] = Convert.ToDateTime("01/01/1899");
                // The source change stamp is stored as the insertion time.
                cmdInserir.Parameters["@datahora_insercao"] = drExt["dtalter"];
                // Text fields are cut to their first 40 characters, and the closing type name
                // below to 20, before writing.
                cmdInserir.Parameters["@descricao"] = drExt["DESCRICAO"].AsString().GetLeft(40); 
                cmdInserir.Parameters["@cod_fabric"] = drExt["CODFABRIC"];                
                cmdInserir.Parameters["@vlr_preco_custo"] = drExt["PRECOCUSTO"];
                cmdInserir.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                cmdInserir.Parameters["@pega_peso"] = drExt["pega_peso"];
                cmdInserir.Parameters["@tributado_iss"] = drExt["iss"];
                cmdInserir.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                cmdInserir.Parameters["@pesavel"] = drExt["pesavel"];
                cmdInserir.Parameters["@composicao"] = drExt["composicao"];
                cmdInserir.Parameters["@embalagem"] = drExt["embalagem"];
                cmdInserir.Parameters["@vende_pelo_total"] = drExt["vende_pelo_total"];
                cmdInserir.Parameters["@auxiliar"] = drExt["auxiliar"];
                cmdInserir.Parameters["@gera_auxiliar"] = drExt["gera_auxiliar"];
                cmdInserir.Parameters["@separa_unidade"] = drExt["separa_und"];
                cmdInserir.Parameters["@informa_fech_cego"] = drExt["fech_cego"];
                cmdInserir.Parameters["@perc_taxa_servico"] = drExt["perc_serv"];
                cmdInserir.Parameters["@solicita_num_serie"] = drExt["pede_serie"];                
                cmdInserir.Parameters["@solicita_num_receita"] = drExt["pede_receita"];
                cmdInserir.Parameters["@solicita_cliente"] = drExt["pede_cli"];
                // Only the exact text "N" gives 0; every other value, including an empty one,
                // gives 1.
                cmdInserir.Parameters["@permite_fraciona"] = drExt["permite_fraciona"].AsString() == "N" ? 0 : 1;
                cmdInserir.Parameters["@descricao_genero"] = drExt["descricao_genero"].AsString().GetLeft(40);
                cmdInserir.Parameters["@descricao_grupo"] = drExt["descricao_grupo"].AsString().GetLeft(40);
                cmdInserir.Parameters["@descricao_subgrupo"] = drExt["descricao_subgrupo"].AsString().GetLeft(40);
                cmdInserir.Parameters["@nome_tipo_fech_produto"] = drExt["nome_tipo_fech_produto"].AsString().GetLeft(20);

                // id is assigned only after the insert runs, so an exception leaves the caller's
                // id at -1.
                bool ok = cmdInserir.ExecuteNonQuery() > 0;
                id = drExt["CODPROD"].ToInt32();
                return ok;
            }
            catch (Exception ex)
            {
                // Row failures are reported, not thrown, so the loop in ValidaProduto goes on with
                // the next row.
                TratarRelatorioErros(strErroProdutos, drExt["CODPROD"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODBARRA"].ToString());
                return false; 
            }                   
        }

        /// <summary>
        /// Rewrites every imported column of an existing imp_cad_produto row from the source row.
        /// In the same batch it deletes all of that product's imp_cad_produto_embalagem rows.
        /// </summary>
        private bool AtualizarProduto(DataRow drExt)
        {
            try
            {
                string strSql = @"update imp_cad_produto set und_venda=@und_venda,und_compra=@und_compra,id_genero=@id_genero,id_grupo=@id_grupo,id_subgrupo=@id_subgrupo,id_tipo_produto=@id_tipo_produto,id_tipo_fech_produto=@id_tipo_fech_produto,datahora_alteracao=@datahora_alteracao,descricao=@descricao,cod_fabric=@cod_fabric,vlr_preco_custo=@vlr_preco_custo,vlr_preco_venda=@vlr_preco_venda,pega_peso=@pega_peso,tributado_iss=@tributado_iss,perc_comissao=@perc_comissao,pesavel=@pesavel,composicao=@composicao,embalagem=@embalagem,vende_pelo_total=@vende_pelo_total,auxiliar=@auxiliar,gera_auxiliar=@gera_auxiliar,separa_unidade=@separa_unidade,informa_fech_cego=@informa_fech_cego,perc_taxa_servico=@perc_taxa_servico,solicita_num_serie=@solicita_num_serie, perc_desconto_max = @perc_desconto_max,solicita_num_receita=@solicita_num_receita,solicita_cliente=@solicita_cliente, permite_fraciona = @permite_fraciona, descricao_genero = @descricao_genero, descricao_grupo = @descricao_grupo, descricao_subgrupo = @descricao_subgrupo, nome_tipo_fech_produto = @nome_tipo_fech_produto  where id_produto=@id_produto; delete from imp_cad_produto_embalagem where id_produto = @id_produto; ";


                DatabaseCommand cmdAtualizar = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                // Keys on the query's id_produto, which its join made equal to CODPROD.
                cmdAtualizar.Parameters["@id_produto"] = drExt["id_produto"];
                cmdAtualizar.Parameters["@und_venda"] = drExt["und"];
                cmdAtualizar.Parameters["@und_compra"] = drExt["und_compra"];
                cmdAtualizar.Parameters["@id_genero"] = drExt["gen"];
                cmdAtualizar.Parameters["@id_grupo"] = drExt["gru"];
                cmdAtualizar.Parameters["@id_subgrupo"] = drExt["sub"];
                cmdAtualizar.Parameters["@id_tipo_produto"] = drExt["id_tipo_produto"];
                cmdAtualizar.Parameters["@id_tipo_fech_produto"] = drExt["id_tipo_fech_produto"];

                DateTime dtalterpreco = drExt["dtalterpreco"].ConvertTo<DateTime>();
                DateTime dtaltercad = drExt["dtalter"].ConvertTo<DateTime>();

                // datahora_alteracao takes the later of the two stamps: product 10:00 with price
                // 11:15 stores 11:15, while product 12:00 with price 11:15 stores 12:00.
                if (dtalterpreco > dtaltercad)
                    dtaltercad = dtalterpreco;

                cmdAtualizar.Parameters["@perc_desconto_max"] = -1;
                cmdAtualizar.Parameters["@datahora_alteracao"] = dtaltercad;              
                cmdAtualizar.Parameters["@descricao"] = drExt["DESCRICAO"].AsString().GetLeft(40);              
                cmdAtualizar.Parameters["@cod_fabric"] = drExt["CODFABRIC"];
                cmdAtualizar.Parameters["@vlr_preco_custo"] = drExt["PRECOCUSTO"];
                cmdAtualizar.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                cmdAtualizar.Parameters["@pega_peso"] = drExt["pega_peso"];
                cmdAtualizar.Parameters["@tributado_iss"] = drExt["iss"];
                cmdAtualizar.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                cmdAtualizar.Parameters["@pesavel"] = drExt["pesavel"];
                cmdAtualizar.Parameters["@composicao"] = drExt["composicao"];
                cmdAtualizar.Parameters["@embalagem"] = drExt["embalagem"];
                cmdAtualizar.Parameters["@vende_pelo_total"] = drExt["vende_pelo_total"];
                cmdAtualizar.Parameters["@auxiliar"] = drExt["auxiliar"];
                cmdAtualizar.Parameters["@gera_auxiliar"] = drExt["gera_auxiliar"];
                cmdAtualizar.Parameters["@separa_unidade"] = drExt["separa_und"];
                cmdAtualizar.Parameters["@informa_fech_cego"] = drExt["fech_cego"];
                cmdAtualizar.Parameters["@perc_taxa_servico"] = drExt["perc_serv"];
                cmdAtualizar.Parameters["@solicita_num_serie"] = drExt["pede_serie"];
                cmdAtualizar.Parameters["@solicita_num_receita"] = drExt["pede_receita"];
                cmdAtualizar.Parameters["@solicita_cliente"] = drExt["pede_cli"];                
                cmdAtualizar.Parameters["@permite_fraciona"] = drExt["permite_fraciona"].AsString() == "N" ? 0 : 1;
                cmdAtualizar.Parameters["@descricao_genero"] = drExt["descricao_genero"].AsString().GetLeft(40);
                cmdAtualizar.Parameters["@descricao_grupo"] = drExt["descricao_grupo"].AsString().GetLeft(40);
                cmdAtualizar.Parameters["@descricao_subgrupo"] = drExt["descricao_subgrupo"].AsString().GetLeft(40);
                cmdAtualizar.Parameters["@nome_tipo_fech_produto"] = drExt["nome_tipo_fech_produto"].AsString().GetLeft(20);

                // When the command reports no affected rows, ok is false and ValidaProduto leaves
                // the product out of _listaDatasProduto.
                bool ok = cmdAtualizar.ExecuteNonQuery() > 0;
                return ok;
            }
            catch(Exception ex)
            {
                TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODBARRA"].AsString());
                return false;
            }
        }

        /// <summary>
        /// Writes each listed alter stamp back to imp_cad_produto.datahora_alteracao, packing the
        /// updates into commands of up to 500 statements each.
        /// </summary>
        private void AtualizarDatasProdutos(List<DataProdutos> lista)
        {
            try
            {
                string strSql = "";
                int i = 0;
                DatabaseCommand cmdAtualizarDataProdutos;

                foreach (DataProdutos itens in lista)
                {
                    // Each id gets its own statement, with its stamp embedded in the SQL text in
                    // day-first form.
                    strSql += "update imp_cad_produto set datahora_alteracao = " + itens.alter.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " where id_produto = " + itens.id.ToString() + ";" + "\n";
                    i++;
                    // With 1,200 entries, two full batches of 500 run here and a final batch of
                    // 200 runs after the loop.
                    if (i == 500)
                    {
                        cmdAtualizarDataProdutos = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                        cmdAtualizarDataProdutos.ExecuteNonQuery();
                        strSql = "";
                        i = 0;
                    }                    
                }

                // Sends the leftover statements; an empty list builds no command at all.
                if (!string.IsNullOrEmpty(strSql))
                {
                    cmdAtualizarDataProdutos = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                    cmdAtualizarDataProdutos.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Batches already executed stay applied; the remaining ones are skipped, and the
                // error goes to TrataExcecao.
                TrataExcecao(ex);               
            }
        }

        //CODBARRASPRODUTO
        public bool ImportarCodBarrasProduto(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // _errorCount is shared, so it is reset here to count only this run's errors.
            _errorCount = 0;
            // The fill method either returns true or throws, so validation runs whenever the query
            // succeeds, and a query failure escapes this method.
            if(PreencheDataTableCodBarrasProduto(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaCodBarrasProduto(etapa);
            }

            // Returns false when anything during the run raised _errorCount.
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads _dtExterno with one row per barcode pairing for products changed inside the
        /// window. Each row holds the source barcode (cod_barra) and the matching stored barcode
        /// (cod_barra_novo), with -1 on whichever side is missing.
        /// </summary>
        private bool PreencheDataTableCodBarrasProduto(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            if (_integra)
            {
                // inativo is a field that is set only here, when _integra holds; it is spliced in
                // front of each of the three WHERE conditions.
                inativo = " isnull(pr.INATIVO, '') != 's' and ";
            }

            try
            {
                // The first part takes the main CODBARRA of already imported products with
                // principal 1, paired with the same stored code or -1. The second part takes
                // stored codes other than the main one, paired with a matching CDALTERNATIVO code,
                // or -1 when the source no longer has it. The third part takes the CDALTERNATIVO
                // codes linked by the product's main code with principal 0, paired with the stored
                // code or -1. UNION also drops rows repeated across the parts.
                string strSql = @"select distinct 
                       isnull(p.id_produto, -1) as id_produto, 
	                   isnull(pr.CODBARRA, -1) as cod_barra,  
                       isnull(pc.cod_barra, -1) as cod_barra_novo, 
                       1 as principal,
                       isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter 
                       from CDPRODUTOS pr 
                       inner join " + BdSolusComplemento + @"imp_cad_produto p on p.id_produto = pr.CODPROD 
                       left join " + BdSolusComplemento + @"imp_cad_produto_codbarra pc on pc.id_produto = p.id_produto and isnull(pc.cod_barra, -1) = isnull(pr.CODBARRA, -1) 
                       WHERE " + inativo + @" isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) between " + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " and " + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + @"
                       union
                       select distinct 
                       isnull(pc.id_produto, -1) as id_produto, 
	                   isnull(al.BARRA, -1) as cod_barra,    
                       isnull(pc.cod_barra, -1) as cod_barra_novo, 
                       0 as principal, 
                       isnull(DATEADD(day, DATEDIFF(day,'19000101',al.DTALTER), CAST(al.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter from CDPRODUTOS pr 
                       full outer join " + BdSolusComplemento + @"imp_cad_produto_codbarra pc on pc.id_produto = pr.codprod 
                       full outer join CDALTERNATIVO al on pr.CODBARRA=al.CODBARRA and isnull(pc.cod_barra, -1) = isnull(al.BARRA, -1) 
                       WHERE " + inativo + @" (isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) between " + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " and " + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + @") and pc.cod_barra != pr.CODBARRA and isnull(pc.cod_barra, -1) != '-1'
                       union 
                       select distinct 
                       isnull(pr.CODPROD, -1) as id_produto, 
	                   isnull(al.BARRA, -1) as cod_barra,  
                       isnull(pc.cod_barra, -1) as cod_barra_novo, 
                       0 as principal, 
                       isnull(DATEADD(day, DATEDIFF(day,'19000101',al.DTALTER), CAST(al.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter 
                       from CDPRODUTOS pr 
                       left join CDALTERNATIVO al on pr.CODBARRA=al.CODBARRA 
                       left join " + BdSolusComplemento + @"imp_cad_produto_codbarra pc on pc.id_produto=pr.codprod and pc.cod_barra=al.BARRA 
                       WHERE " + inativo + @" (isnull(DATEADD(day, DATEDIFF(day,'19000101',pr.DTALTER), CAST(pr.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) between " + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " and " + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + @") and isnull(al.barra, -1) != '-1' ";

                // Cleared before the query for the same reason as in PreencheDataTableProduto.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSql);
                return true;
            }
            catch (Exception ex)
            {
                // As with products, query failures are rethrown rather than counted.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Applies at most one action per row, chosen by which side holds -1; the three tests below
        /// exclude each other.
        /// </summary>
        private void ValidaCodBarrasProduto(string etapa)
        {

            if (!_dtExterno.IsNull())
            {
                int i = 0;
                int iMaximoRegistros = _dtExterno.Rows.Count;             

                foreach (DataRow dr in _dtExterno.Rows)
                {
                    i += 1;
                    EditarMsgEtapa(etapa, i, iMaximoRegistros);

                    int id = dr["id_produto"].ToInt32();
                    string cod_barra = dr["cod_barra"].AsString();
                    string cod_barra_novo = dr["cod_barra_novo"].AsString();

                    // Rows without a product id are skipped, and so are rows for which
                    // validarErroProduto does not return true.
                    if (id != -1 && validarErroProduto(id))
                    { 
                       // The source has the code and the store does not, so it is inserted.
                       if (cod_barra_novo.Equals("-1") && !cod_barra.Equals("-1"))
                       {
                            InserirCodBarrasProduto(dr);
                       }

                       // Both sides are equal, so the stored row is refreshed; when both are "-1"
                       // this branch runs too, with -1 as the code.
                       if(cod_barra_novo.Equals(cod_barra))
                       {
                            AtualizarCodBarrasProduto(dr);
                       }
                           
                       // The store holds a code the source no longer lists, as the second query
                       // part reports, so the stored code is deleted.
                       if (cod_barra.Equals("-1") && !cod_barra_novo.Equals("-1"))
                       {
                            RemoverCodBarras(dr);
                       }
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de codigos de barras.");
            }
        }

        /// <summary>
        /// Deletes the stored barcode named by cod_barra_novo for this company and product. The
        /// affected count is not used, so deleting nothing goes unreported.
        /// </summary>
        private void RemoverCodBarras(DataRow drExt)
        {
            try
            {
                string sqlExecutar = "delete from imp_cad_produto_codbarra where id_empresa = @id_empresa and id_produto = @id_produto and cod_barra = @cod_barra";
                DatabaseCommand cmdInserir = new DatabaseCommand(_dbConnSolus) { CommandText = sqlExecutar };
                cmdInserir.Parameters["@id_empresa"] = ID_Empresa;
                cmdInserir.Parameters["@id_produto"] = drExt["id_produto"];
                cmdInserir.Parameters["@cod_barra"] = drExt["cod_barra_novo"].AsString();
                bool ok = cmdInserir.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), "Cod. Barra", ex, drExt["cod_barra"].AsString());
            }
        }

        /// <summary>
        /// Inserts the source code cod_barra and takes both stamps from the database server clock
        /// via sysdatetime(). principal is copied from the query: 1 for the main code and 0 for
        /// alternates.
        /// </summary>
        private void InserirCodBarrasProduto(DataRow drExt)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("insert into imp_cad_produto_codbarra ");
                strSql.Append("(id_empresa,id_produto,cod_barra,datahora_alteracao,datahora_insercao,principal) values (");
                strSql.Append(@"@id_empresa, @id_produto, @cod_barra, ");
                strSql.Append(@"sysdatetime(), sysdatetime(),");
                strSql.Append("@principal)");

                DatabaseCommand cmdInserir = new DatabaseCommand(_dbConnSolus) { CommandText = strSql.AsString() };
                cmdInserir.Parameters["@id_empresa"] = ID_Empresa;
                cmdInserir.Parameters["@id_produto"] = drExt["id_produto"];
                cmdInserir.Parameters["@cod_barra"] = drExt["cod_barra"].AsString();
                cmdInserir.Parameters["@principal"] = drExt["principal"];

                cmdInserir.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), "Cod. Barra", ex, drExt["cod_barra"].AsString());
            }            
        }

        /// <summary>
        /// Matches on the old code and writes cod_barra_novo back. This runs only when the two are
        /// equal, so the code itself does not change; only id_empresa, principal and the change
        /// stamp are refreshed.
        /// </summary>
        private void AtualizarCodBarrasProduto(DataRow drExt)
        {            
            try
            {
                string strSql = "update imp_cad_produto_codbarra set id_empresa = @id_empresa, cod_barra = @cod_barra_novo, principal = @principal, datahora_alteracao = sysdatetime() where id_produto = @id_produto and cod_barra = @cod_barra";
                DatabaseCommand cmdAtualizar = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };
                cmdAtualizar.Parameters["@id_empresa"] = ID_Empresa;
                cmdAtualizar.Parameters["@cod_barra_novo"] = drExt["cod_barra_novo"].AsString();
                cmdAtualizar.Parameters["@principal"] = drExt["principal"];
                cmdAtualizar.Parameters["@id_produto"] = drExt["id_produto"];
                cmdAtualizar.Parameters["@cod_barra"] = drExt["cod_barra"].AsString();
                cmdAtualizar.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                // Errors in any barcode write are reported among the product errors with the label
                // "Cod. Barra" and do not stop the loop.
                TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), "Cod. Barra", ex, drExt["cod_barra"].AsString());
            }
        }

        //PRODUTOEMBALAGEM
        public bool ImportarProdutoEmbalagem(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // Follows the same pattern as ImportarCodBarrasProduto: reset the shared counter, fill
            // and validate, then return false if any error was counted.
            _errorCount = 0;
            if (PreencheDataTableProdutoEmbalagem(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaProdutoEmbalagem(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }
    }
}
