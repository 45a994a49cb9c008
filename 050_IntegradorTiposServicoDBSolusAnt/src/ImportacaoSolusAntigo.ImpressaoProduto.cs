/*
 * Copies three kinds of records from the legacy database into the Solus tables: remote printers,
 * print origins and products. Each import first runs a query whose left join to the Solus table
 * yields -1 as the Solus id when no match exists, and stores the rows in _dtExterno. A validation
 * loop then reports progress through EditarMsgEtapa and picks insert or update per row. The write
 * methods run parameterized commands on _dbConnSolus and pass any failure to TratarRelatorioErros
 * instead of stopping the loop. The public entry points reset _errorCount first and report success
 * only when it is still zero afterwards.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Loads every legacy remote printer into _dtExterno, with legacy 'S'/other flags turned
        /// into bits and the Solus id attached when one exists. It returns true or throws; it never
        /// returns false.
        /// </summary>
        private bool PreencheDataTableImpressoraRemota()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select d.CODIMP_REMOTA as id_externo, d.DESCRICAO, ");
                // Only an exact 'S' becomes 1. Any other value, NULL included, becomes 0.
                sb.Append("cast(case d.INATIVO when 'S' then 1 else 0 end as bit) as inativo, ");
                sb.Append("cast(case d.PERM_FECHAR when 'S' then 1 else 0 end as bit) as perm_fec, ");
                // id_dual is the matching cad_dual_remota id, or -1 when the left join finds no
                // row. ValidaImpressoraRemota reads -1 as a new record.
                sb.Append("d.PORTA, isnull(dr.id_dual_remota, -1) as id_dual, ");
                // Both IT_DR7NF and IT_DRNF become DRGEN, IT_EPNF becomes EPGEN, and any other
                // value becomes an empty string. A NULL INTERPRETADOR fails every comparison under
                // SQL null rules, so it_dual comes out NULL, not empty.
                sb.Append("case when d.INTERPRETADOR <>'IT_DR7NF' and d.INTERPRETADOR<>'IT_DRNF' and d.INTERPRETADOR<>'IT_EPNF' then '' ");
                sb.Append("when d.INTERPRETADOR='IT_DR7NF' then 'DRGEN' ");
                sb.Append("when d.INTERPRETADOR='IT_DRNF' then 'DRGEN' ");
                sb.Append("when d.INTERPRETADOR='IT_EPNF' then 'EPGEN' end as it_dual ");
                sb.Append("from CDIMP_REMOTA d ");
                // BdSolusComplemento is put straight in front of the table name with no separator,
                // so it must already end with whatever separator the Solus database prefix needs.
                sb.Append("left join ").Append(this.BdSolusComplemento);
                sb.Append("cad_dual_remota dr on dr.id_dual_remota = d.CODIMP_REMOTA;");
                // Cleared before the query so that a table left by an earlier import step cannot
                // stay in place.
                this._dtExterno = null;
                this._dtExterno = this._dbConnExterno.GetDataTable(sb.AsString());

                return true;
            }
            catch (Exception exception)
            {
                // Wraps the database error in a generic message and rethrows it. The caller's
                // boolean check is therefore never reached with false.
                throw new Exception("Erro na consulta no banco de dados.", exception);
            }
        }

        /// <summary>
        /// Loads the current Solus remote printers into _dtSolus through the Solus connection. The
        /// column id_dual uses the same name as in the legacy query.
        /// </summary>
        private bool PreencheDataTableImpressoraRemotaSolus()
        {
            try
            {
                // id_dual_remota is aliased a second time as id_dual, with -1 when it is NULL, so
                // both tables carry a column with the same name.
                var sSql = "select id_dual_remota, descricao, inativo, permite_emissao_lista, porta, isnull(id_dual_remota, -1) as id_dual, it_dual from cad_dual_remota";

                this._dtSolus = null;
                this._dtSolus = this._dbConnSolus.GetDataTable(sSql.AsString());

                return true;
            }
            catch (Exception exception)
            {
                throw new Exception("Erro na consulta no banco de dados.", exception);
            }
        }
        /// <summary>
        /// Goes through the legacy remote printer rows and inserts those with no Solus match. A
        /// matched row is updated only when ProcurarAtualizacao, given the row, its id and the
        /// column name id_dual, returns true. Otherwise the matched row is skipped.
        /// </summary>
        private void ValidaImpressoraRemota(string etapa)
        {
            if(!this._dtExterno.IsNull())
            {
                int i = 0, count = this._dtExterno.Rows.Count;

                foreach(DataRow drExt in this._dtExterno.Rows)
                {
                    i++;
                    // i counts from 1, so the progress message goes from 1 of count up to count of
                    // count.
                    EditarMsgEtapa(etapa, i, count);
                    var id = ConvertType.ToInt32(drExt["id_dual"]);

                    // -1 means the left join found no cad_dual_remota row for this legacy code.
                    if(id != -1)
                    {
                        // Consultar no Dados as informações deste cadastro
                        if(ProcurarAtualizacao(drExt, id.AsString(), "id_dual"))
                        {
                            //Alterar cadastro
                            InserirAtualizarImpressoraRemota(drExt, false);
                        }

                    }
                    else // Novo
                    {
                        // A failure inside the insert is logged by the called method, and the loop
                        // goes on with the next row.
                        InserirAtualizarImpressoraRemota(drExt, true);
                    }
                }
            }
            else
            {
                // Reached only when the legacy query gave no table. Nothing is imported and no
                // exception is raised.
                this.GravaLog("Não foi possível importar o cadastro de impressora remota.");
            }
        }

        /// <summary>
        /// Writes one remote printer into cad_dual_remota. The insert keeps the legacy
        /// CODIMP_REMOTA as id_dual_remota, so later runs can match the record through the join.
        /// </summary>
        private void InserirAtualizarImpressoraRemota(DataRow drExt, bool insert)
        {
            try
            {
                string sSql;

                if(insert)
                {
                    // Both the insertion and change timestamps come from the database server clock
                    // (sysdatetime()), not from the legacy row.
                    sSql = "insert into cad_dual_remota (id_empresa, id_dual_remota, descricao, it_dual, porta, permite_emissao_lista, inativo, datahora_insercao, datahora_alteracao ) values (@id_empresa, @id_dual_remota, @descricao, @it_dual, @porta, @permite_emissao_lista, @inativo, sysdatetime() , sysdatetime() )";
                }
                else
                {
                    // The update leaves id_empresa and datahora_insercao as they are. It finds the
                    // row by the legacy code, which the insert stored as the key.
                    sSql = "update cad_dual_remota set descricao = @descricao, it_dual = @it_dual, porta = @porta, permite_emissao_lista = @permite_emissao_lista, inativo = @inativo, datahora_alteracao = sysdatetime() where id_dual_remota = @id_dual_remota ";
                }

                DatabaseCommand dbCmd = new DatabaseCommand(this._dbConnSolus) { CommandText = sSql };

                if(insert)
                {
                    // Set only for the insert, because the update text has no @id_empresa
                    // placeholder.
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                }

                // Passed as the raw column value, unlike the text fields, which go through
                // AsString.
                dbCmd.Parameters["@id_dual_remota"] = drExt["id_externo"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmd.Parameters["@it_dual"] = drExt["it_dual"].AsString();
                dbCmd.Parameters["@porta"] = drExt["PORTA"].AsString();
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);
                // The legacy PERM_FECHAR flag, carried as perm_fec, fills the Solus column
                // permite_emissao_lista.
                dbCmd.Parameters["@permite_emissao_lista"] = ConvertType.ToBool(drExt["perm_fec"]);

                dbCmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                // The error is recorded with the label, the legacy code and the description, and
                // the method returns normally. One bad row therefore does not stop the import.
                this.TratarRelatorioErros("Impressora Remota", drExt["id_externo"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["id_externo"].AsString());
            }
        }

        /// <summary>
        /// Runs the print origin import. Both queries must succeed before validation; if either
        /// throws, the exception reaches the caller. The result is false whenever _errorCount is
        /// above zero after the run.
        /// </summary>
        public bool ImportarOrigemImpressao(string etapa)
        {
            this._errorCount = 0;
            // Each fill method returns true or throws. In practice this condition only guards
            // against an exception.
            if (this.PreencheDataTableOrigemImpressao() &&
                this.PreencheDataTableOrigemImpressaoSolus())
            {
                this.ValidaOrigemImpressao(etapa);
            }

            // _errorCount was set to 0 at entry, so only errors from this run can make the result
            // false.
            if (this._errorCount > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Loads the legacy print origins (CDORIGEM) into _dtExterno. id_origem is the matching
        /// cad_origem_impressao id, or -1 when none exists.
        /// </summary>
        private bool PreencheDataTableOrigemImpressao()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The join is on IDCDORIGEM = id_origem_impressao, so the legacy code and the
                // Solus id must be the same number.
                sb.Append("select isnull(og.id_origem_impressao,-1) as id_origem, o.IDCDORIGEM as id_externo, ");
                sb.Append("o.DESCRICAO, cast(case o.INATIVO when 'S' then 1 else 0 end as bit) as inativo ");
                sb.Append("from CDORIGEM o ");
                sb.Append("left join ").Append(this.BdSolusComplemento);
                sb.Append("cad_origem_impressao og on o.IDCDORIGEM = og.id_origem_impressao;");
                this._dtExterno = null;
                this._dtExterno = this._dbConnExterno.GetDataTable(sb.AsString());

                return true;
            }
            catch (Exception exception)
            {
                throw new Exception("Erro na consulta no banco de dados.", exception);
            }
        }

        /// <summary>
        /// Reads cad_origem_impressao into _dtSolus through the legacy connection and reaches the
        /// Solus table by the BdSolusComplemento prefix. The remote printer version uses the Solus
        /// connection instead.
        /// </summary>
        private bool PreencheDataTableOrigemImpressaoSolus()
        {
            try
            {
                string sSql = "select isnull(id_origem_impressao,-1) as id_origem, id_origem_impressao, descricao, inativo from " + this.BdSolusComplemento + "cad_origem_impressao";
                this._dtSolus = null;
                this._dtSolus = this._dbConnExterno.GetDataTable(sSql.AsString());

                return true;
            }
            catch (Exception exception)
            {
                throw new Exception("Erro na consulta no banco de dados.", exception);
            }
        }

        /// <summary>
        /// Same flow as ValidaImpressoraRemota for print origins. New rows, with id_origem -1, are
        /// inserted. Matched rows are updated only when ProcurarAtualizacao, checking the id_origem
        /// column, returns true.
        /// </summary>
        private void ValidaOrigemImpressao(string etapa)
        {
            if(!this._dtExterno.IsNull())
            {
                int i = 0, count = this._dtExterno.Rows.Count;

                foreach(DataRow drExt in this._dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, count);
                    var id = ConvertType.ToInt32(drExt["id_origem"]);

                    // -1 here comes from the isnull in the legacy query, which marks a legacy
                    // origin with no Solus row yet.
                    if(id != -1)
                    {
                        // Consultar no Dados as informações deste cadastro
                        if(ProcurarAtualizacao(drExt, id.AsString(), "id_origem"))
                        {
                            //Alterar cadastro
                            AtualizarOrigemImpressao(drExt, false);
                        }

                    }
                    else // Novo
                    {
                        AtualizarOrigemImpressao(drExt, true);
                    }
                }
            }
            else
            {
                this.GravaLog("Não foi possível importar o cadastro de origem de impressão.");
            }
        }

        /// <summary>
        /// Inserts or updates one print origin in cad_origem_impressao. It uses the legacy
        /// IDCDORIGEM as id_origem_impressao, so the two tables stay keyed by the same number.
        /// </summary>
        private void AtualizarOrigemImpressao(DataRow drExt, bool insert)
        {
            try
            {
                string sSql;

                if(insert)
                {
                    sSql = "insert into cad_origem_impressao (id_empresa, id_origem_impressao, descricao, inativo, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_origem_impressao, @descricao, @inativo, sysdatetime(), sysdatetime())";
                }
                else
                {
                    sSql = "update cad_origem_impressao set descricao = @descricao, inativo = @inativo, datahora_alteracao = sysdatetime() where id_origem_impressao= @id_origem_impressao ";
                }

                DatabaseCommand dbCmd = new DatabaseCommand(this._dbConnSolus) { CommandText = sSql };

                if(insert)
                {
                    dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                }

                // This value is both the new row's key on insert and the WHERE key on update.
                dbCmd.Parameters["@id_origem_impressao"] = drExt["id_externo"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmd.Parameters["@inativo"] = ConvertType.ToBool(drExt["inativo"]);

                dbCmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                // Failures are handed to TratarRelatorioErros under the label "Origem Impressão",
                // and the loop goes on.
                this.TratarRelatorioErros("Origem Impressão", drExt["id_externo"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["id_externo"].AsString());
            }
        }

        /// <summary>
        /// Imports the products changed inside the window between the two given timestamps. No
        /// Solus-side table is loaded; the decision to update uses the Solus change stamp returned
        /// by the legacy query. Returns false if any row error was counted.
        /// </summary>
        public bool ImportarProduto(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            this._errorCount = 0;
            // The fill either returns true or throws, so validation runs unless the query raises
            // an exception.
            if(this.PreencheDataTableProduto(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                this.ValidaProduto(etapa);
            }

            if(this._errorCount > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Loads the legacy products whose product, price, aliquota, tributação, NCM or CFOP change
        /// stamp falls between the two bounds, both ends included. Each stamp is built by adding
        /// the day count of a date column to the time column as datetime2. For example, a date part
        /// D and a time of 14:30 give D at 14:30. A missing stamp falls back to the fixed 1900
        /// date.
        /// </summary>
        private bool PreencheDataTableProduto(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // An empty condition means inactive products are not filtered out.
            var condIntegra = string.Empty;
            if(this._integra)
            {
                // With _integra set, an inactive legacy product (INATIVO 'S') is kept only when
                // its Solus copy has inativo = 0. If no Solus copy exists, pr.inativo is NULL, the
                // comparison is unknown, and the product is left out.
                condIntegra = " and (case p.INATIVO when 'S' then 'True' else 'False' end != 'True' or pr.inativo = 0) ";
            }
            
            // The window bounds are written into the SQL as dd/MM/yyyy HH:mm:ss text, so the
            // server must read day-first dates for BETWEEN to get the intended range.
            try
            {
                // The batch first works out the company's tax regime from the first EMPRESA row.
                // Code 1 maps to Simples Nacional, 2 to its excess-sublimit variant, and 3 to
                // Lucro Presumido when REGIME_INCIDENCIA is 'LP' and to Lucro Real otherwise. Any
                // other code gives NULL. The tributação join then uses CODTRIBSN only when that
                // regime equals the Simples Nacional id, and CODTRIB otherwise. The select returns
                // -1 for a missing product, genero, grupo or tipo. It maps S/N flags to
                // 'True'/'False', with NULL for any other value. DISTINCT merges the repeated rows
                // produced by the three-way aliquota join, because no aliquota column is selected.
                var sSql = "declare @id_simples_nacional integer, @id_tributacao_empresa integer;\n" + 
                           "set @id_simples_nacional = (select id_regime_tributacao from " + this.BdSolusComplemento + "fis_regime_tributacao where descricao='Simples Nacional');\n" +
                           "set @id_tributacao_empresa = (select top 1 case isnull(REGIME_TRIBUTACAO, 0)" + 
                           "when 1 then @id_simples_nacional\n" +
                           " when 2 then (select id_regime_tributacao from " + this.BdSolusComplemento + "fis_regime_tributacao where descricao='Simples Nacional - excesso sublimite de receita bruta')\n" + 
                           "when 3 then (case REGIME_INCIDENCIA\n" + 
                           "when 'LP' then (select id_regime_tributacao from " + this.BdSolusComplemento + "fis_regime_tributacao where descricao='Lucro Presumido')\n" +
                           "else (select id_regime_tributacao from " + this.BdSolusComplemento + "fis_regime_tributacao where descricao='Lucro Real')\n" +
                           "end)\n" +
                           "else NULL end as reg_trib FROM EMPRESA);\n" +
                           "select distinct isnull(id_produto, -1) as id_produto, CODPROD, CODBARRA, isnull(pr.datahora_alteracao, '1900-01-01') as datahora_alteracao, isnull(LTRIM(RTRIM(UNIDADE)), 'UN') as und, case when isnull(LTRIM(RTRIM(UNDCOMPRA)), '')='' then isnull(LTRIM(RTRIM(UNIDADE)), 'UN') else LTRIM(RTRIM(UNDCOMPRA)) end as und_compra, isnull(e.id_genero, -1) as gen, isnull(g.id_grupo, -1) as gru, s.id_subgrupo as sub, f.id_familia_produto as fam, isnull(tp.id_tipo_produto, -1) as id_tipo_produto, tf.id_tipo_fech_produto,sb.id_setor_balanca, p.DESCRICAO, cast(p.DESCRNF as varchar(40)) as desc_pdv, isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTERPRECO), CAST(p.HRALTERPRECO AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalterpreco, cast(isnull(p.QTDEMBALCPR, 0) as decimal(15,4)) as qtde_embal_comp, p.CODFABRIC, p.PRECOENTR, p.PRECOCUSTO, p.PRECOMED, p.PRECOVEND, cast(PESO_LIQUIDO as numeric(15,4)) as peso_liq, cast(PESO_BRUTO as numeric(15,4)) as peso_brt, cast(DIMENSAO_LARGURA as numeric(15,4)) as larg, cast(DIMENSAO_ALTURA as numeric(15,4)) as alt, cast(DIMENSAO_PROFUND as numeric(15,4)) as prof, p.VALORWEB, p.OBS, case when p.ISS='S' then 'True' when p.ISS='N'then 'False' end as iss, cast(MARGBRUT as decimal(15,4)) as marg_brt, cast(p.MARGPARAM as decimal(15,4)) as marg_param, p.MARGBRUTWEB, p.CORREDOR, p.INFOBAL, p.DESCRBAL, p.VALBALANCA, p.COMISSAO, case when p.PESAVEL='S' then 'True' when p.PESAVEL='N' then 'False' end as pesavel, case when p.COMPOSICAO='S' then 'True' when p.COMPOSICAO='N' then 'False' end as composicao, case when p.EMBALAGEM='S' then 'True' when p.EMBALAGEM='N' then 'False' end as embalagem, case when p.COMBUSTIVEL='S' then 'True' when p.COMBUSTIVEL='N' then 'False' end as vende_pelo_total, case when p.PRODAUX='S' then 'True' when p.PRODAUX='N' then 'False' end as auxiliar, case when p.PRODGERAAUX='S' then 'True' when p.PRODGERAAUX='N' then 'False' end as gera_auxiliar, case when p.GRADE='S' then 'True' when p.GRADE='N' then 'False' end as gera_grade, case when p.CELULAR='S' then 'True' when p.CELULAR='N' then 'False' end as celular, case when p.SEPARA_UNIDADES='S' then 'True' when p.SEPARA_UNIDADES='N' then 'False' end as separa_und, case when p.PROMOCAO='S' then 'True' when p.PROMOCAO='N' then 'False' end as promo, case when p.PEGAR_PESO='S' then 'True' when p.PEGAR_PESO='N' then 'False' end as pega_peso, case when p.IMPRIME='S' then 'True' when p.IMPRIME='N' then 'False' end as imp_etiqueta, case when p.INFORMA_QTDE_FEC_CEGO='S' then 'True' when p.INFORMA_QTDE_FEC_CEGO='N' then 'False' end as fech_cego, case when p.INATIVO='S' then 'True' when p.INATIVO='N' then 'False' end as inativo, p.QTDEETIQ, p.GARANTIA_QTDE, p.GARANTIA_PERIODO, p.DIMENSAO_TIPOMEDIDA, p.DESCRICAO_TECNICA, cast(p.PERCTAXA_SERV as decimal(15,4)) as perc_serv, p.REFERENCIA, p.CODSIMILAR,case when p.USAPDA='S' then 'True' when p.USAPDA='N' then 'False' end as usa_pda, case when p.PUBLICAWEB='S' then 'True' when p.PUBLICAWEB='N' then 'False' end as usa_web, case when p.DESTAQUEVITRINE='S' then 'True' when p.DESTAQUEVITRINE='N' then 'False' end as usa_vitrine, case when p.USAMIDIA='S' then 'True' when p.USAMIDIA='N' then 'False' end as usa_midia, case when p.PEDE_NRSERIE='S' then 'True' when p.PEDE_NRSERIE='N' then 'False' end as pede_serie, case when p.PEDE_RECEITA='S' then 'True' when p.PEDE_RECEITA='N' then 'False' end as pede_receita, case when p.EXIGE_IDENTIFICACAOCLI='S' then 'True' when p.EXIGE_IDENTIFICACAOCLI='N' then 'False' end as pede_cli, isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter from CDPRODUTOS p left join " + this.BdSolusComplemento + "cad_genero e on e.id_genero = p.CODGENERO left join " + this.BdSolusComplemento + "cad_grupo g on g.cod_grupo = p.CODGRUPO and g.id_genero = e.id_genero left join " + this.BdSolusComplemento + "cad_subgrupo s on s.id_grupo = g.id_grupo and s.id_genero = e.id_genero and s.cod_subgrupo = p.CODSUBGRUPO left join " + this.BdSolusComplemento + "cad_familia_produto f on f.id_familia_produto=p.CODFAMILIA left join " + this.BdSolusComplemento + "cad_tipo_produto tp on tp.id_tipo_produto=p.CODTIPOPRODUTO left join " + this.BdSolusComplemento + "cad_tipo_fech_produto tf on tf.id_tipo_fech_produto=p.IDTIPOFECHAMENTO left join " + this.BdSolusComplemento + "cad_setor_balanca sb on sb.id_setor_balanca=p.CODSETOR left join CDNCM ncm on p.IDNCM = ncm.IDNCM left join CDALIQUOTA a ON P.CODALIQ = a.CODALIQ or P.CODALIQNF = a.CODALIQ or P.CODALIQECF = a.CODALIQ left join CDTRIBUTACAO T ON (case isnull(@id_tributacao_empresa, 0) when @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = T.CODTRIB left join CDCFOP c on isnull(P.CODCFOP, -1) = isnull(c.CODCFOP, -1) left join " + this.BdSolusComplemento + "cad_produto pr on pr.id_produto = p.CODPROD WHERE ((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') or (isnull(dateadd(day, datediff(day,'19000101',p.DTALTERPRECO), cast(p.HRALTERPRECO as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') or (isnull(dateadd(day, datediff(day,'19000101',a.DTALTER), cast(a.hralter as datetime2(7))), cast('01-01-1900' as datetime))  between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') or (isnull(dateadd(day, datediff(day,'19000101',t.DTALTER), cast(t.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') or (isnull(dateadd(day, datediff(day,'19000101',ncm.DTALTER), cast(ncm.HALTER as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') or (isnull(dateadd(day, datediff(day,'19000101',c.DTALTER), cast(c.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between '" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "'))" + 
                    condIntegra;
                    

                // Cleared first so a previous step's table cannot be validated as products.
                this._dtExterno = null;
                this._dtExterno = this._dbConnExterno.GetDataTable(sSql.AsString());

                return true;
            }
            catch(Exception exception)
            {
                throw new Exception("Erro na consulta no banco de dados.", exception);
            }
        }

        /// <summary>
        /// Inserts new products and updates existing ones whose legacy product or price stamp is
        /// newer than the Solus stamp. Each product that ends up current is recorded in
        /// _listaDatasProduto with its id and its two legacy stamps.
        /// </summary>
        private void ValidaProduto(string etapa)
        {
            if(!this._dtExterno.IsNull())
            {
                // The list is recreated on every run, so it holds only the rows from this import.
                this._listaDatasProduto = new List<DataProdutos>();
                int i = 0, count = this._dtExterno.Rows.Count;

                foreach(DataRow drExt in this._dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, count);
                    var id = ConvertType.ToInt32(drExt["id_produto"]);
                    var alterProduto = ConvertType.ToDateTime(drExt["dtalter"]);
                    var alterPrecoVenda = ConvertType.ToDateTime(drExt["dtalterpreco"]);
                    // datahora_alteracao is the Solus change stamp, with 1900-01-01 from the
                    // query's isnull when the product is new.
                    var alterConsulta = ConvertType.ToDateTime(drExt["datahora_alteracao"]);
                    // Formatting with whole seconds and parsing back drops fractional seconds from
                    // all three stamps. Sub-second digits from datetime2 then cannot upset the
                    // comparisons below.
                    alterProduto = ConvertType.ToDateTime(alterProduto.ToString("dd/MM/yyyy HH:mm:ss"));
                    alterPrecoVenda = ConvertType.ToDateTime(alterPrecoVenda.ToString("dd/MM/yyyy HH:mm:ss"));
                    alterConsulta = ConvertType.ToDateTime(alterConsulta.ToString("dd/MM/yyyy HH:mm:ss"));
                    // Starts as true, so an existing product that needs no update is still added
                    // to the list below.
                    bool update = true;
                    if(id != -1)
                    {
                        // The product stamp wins on a tie, but the price stamp must be strictly
                        // later. With a Solus stamp of 10:00:00, a product stamp of 10:00:00
                        // triggers the update, while a price stamp of 10:00:00 alone does not.
                        if(alterProduto >= alterConsulta ||
                           alterPrecoVenda > alterConsulta)
                        {
                            //Alterar cadastro do Produto
                            update = AtualizarProduto(drExt);
                        }
                    }
                    else // Novo
                    {
                        // InserirProduto sets id to CODPROD after the insert, so the list entry
                        // carries the new product's id and not -1.
                        update = this.InserirProduto(drExt, ref id);
                    }

                    // A failed insert or update gives false, and that product is left out of the
                    // list.
                    if(update)
                    {
                        this._listaDatasProduto.Add(new DataProdutos { id = id, alter = alterProduto, alterPrecoVenda = alterPrecoVenda });
                    }
                }
            }
            else
            {
                // Logged without an exception; _listaDatasProduto is then left as it was before
                // this call.
                this.GravaLog("Não foi possível importar o cadastro de produtos.");
            }
        }
        
        /// <summary>
        /// Inserts one legacy product into cad_produto with CODPROD as id_produto. It returns true
        /// when a row was written, and false after a failure has been reported.
        /// </summary>
        private bool InserirProduto(DataRow drExt, ref int id)
        {
            try
            {
                string sSql = "insert into cad_produto (id_empresa,perc_desconto_max,id_produto,und_venda,und_compra,id_genero,id_grupo,id_subgrupo,id_familia_produto,id_tipo_produto,id_tipo_fech_produto,id_setor_balanca,datahora_alteracao_preco_venda,datahora_alteracao,datahora_insercao,descricao,descricao_pdv,qtd_embal_compra,cod_fabric,vlr_preco_entrada,vlr_preco_custo,vlr_preco_medio,vlr_preco_venda,vlr_peso_liquido,vlr_peso_bruto,vlr_dimensao_largura,vlr_dimensao_altura,pega_peso,vlr_dimensao_profundidade,vlr_preco_venda_web,obs,tributado_iss,perc_margem_bruta,perc_margem_param,perc_margem_bruta_web,imprime_etiqueta,corredor_loja,info_balanca,descricao_balanca,qtd_dia_val_balanca,perc_comissao,pesavel,composicao,embalagem,vende_pelo_total,auxiliar,gera_auxiliar,gerador_grade,celular,separa_unidade,participa_promocao,informa_fech_cego,inativo,qtd_etiqueta_fila_impressao,num_periodo_garantia,garantia_periodo,tipo_dimensao_medida,descricao_tecnica,perc_taxa_servico,visivel_pda,visivel_web,visivel_vitrine_web,visivel_midia,solicita_num_serie,solicita_num_receita,solicita_cliente,referencia,id_produto_similar) values (@id_empresa,@perc_desconto_max,@id_produto,@und_venda,@und_compra,@id_genero,@id_grupo,@id_subgrupo,@id_familia_produto,@id_tipo_produto,@id_tipo_fech_produto,@id_setor_balanca,@datahora_alteracao_preco_venda,@datahora_alteracao,@datahora_insercao,@descricao,@descricao_pdv,@qtd_embal_compra,@cod_fabric,@vlr_preco_entrada,@vlr_preco_custo,@vlr_preco_medio,@vlr_preco_venda,@vlr_peso_liquido,@vlr_peso_bruto,@vlr_dimensao_largura,@vlr_dimensao_altura,@pega_peso,@vlr_dimensao_profundidade,@vlr_preco_venda_web,@obs,@tributado_iss,@perc_margem_bruta,@perc_margem_param,@perc_margem_bruta_web,@imprime_etiqueta,@corredor_loja,@info_balanca,@descricao_balanca,@qtd_dia_val_balanca,@perc_comissao,@pesavel,@composicao,@embalagem,@vende_pelo_total,@auxiliar,@gera_auxiliar,@gerador_grade,@celular,@separa_unidade,@participa_promocao,@informa_fech_cego,@inativo,@qtd_etiqueta_fila_impressao,@num_periodo_garantia,@garantia_periodo,@tipo_dimensao_medida,@descricao_tecnica,@perc_taxa_servico,@visivel_pda,@visivel_web,@visivel_vitrine_web,@visivel_midia,@solicita_num_serie,@solicita_num_receita,@solicita_cliente,@referencia,@id_produto_similar)";

                DatabaseCommand dbCmd = new DatabaseCommand(this._dbConnSolus) { CommandText = sSql };

                dbCmd.Parameters["@id_empresa"] = this.ID_Empresa;
                // perc_desconto_max is always inserted as -1 rather than taken from the legacy
                // row.
                dbCmd.Parameters["@perc_desconto_max"] = -1;
                dbCmd.Parameters["@id_produto"] = drExt["CODPROD"];
                dbCmd.Parameters["@und_venda"] = drExt["und"];
                dbCmd.Parameters["@und_compra"] = drExt["und_compra"];
                dbCmd.Parameters["@id_genero"] = drExt["gen"];
                dbCmd.Parameters["@id_grupo"] = drExt["gru"];
                dbCmd.Parameters["@id_subgrupo"] = drExt["sub"];
                dbCmd.Parameters["@id_familia_produto"] = drExt["fam"];
                dbCmd.Parameters["@id_tipo_produto"] = drExt["id_tipo_produto"];
                dbCmd.Parameters["@id_tipo_fech_produto"] = drExt["id_tipo_fech_produto"];
                dbCmd.Parameters["@id_setor_balanca"] = drExt["id_setor_balanca"];
                // Both change stamps are set to 1899, earlier than the 1900 fallback. A later run
                // that selects this product will then always find the legacy stamp greater than or
                // equal to the Solus one and update it.
                dbCmd.Parameters["@datahora_alteracao_preco_venda"] = Convert.ToDateTime("01/01/1899");
                dbCmd.Parameters["@datahora_alteracao"] = Convert.ToDateTime("01/01/1899");
                // The insertion time is the legacy product's combined DTALTER/HRALTER stamp, not
                // the current time.
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                dbCmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                dbCmd.Parameters["@descricao_pdv"] = drExt["desc_pdv"];
                dbCmd.Parameters["@qtd_embal_compra"] = drExt["qtde_embal_comp"];
                dbCmd.Parameters["@cod_fabric"] = drExt["CODFABRIC"];
                dbCmd.Parameters["@vlr_preco_entrada"] = drExt["PRECOENTR"];
                dbCmd.Parameters["@vlr_preco_custo"] = drExt["PRECOCUSTO"];
                dbCmd.Parameters["@vlr_preco_medio"] = drExt["PRECOMED"];
                dbCmd.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                dbCmd.Parameters["@vlr_peso_liquido"] = drExt["peso_liq"];
                dbCmd.Parameters["@vlr_peso_bruto"] = drExt["peso_brt"];
                dbCmd.Parameters["@vlr_dimensao_largura"] = drExt["larg"];
                dbCmd.Parameters["@vlr_dimensao_altura"] = drExt["alt"];
                dbCmd.Parameters["@pega_peso"] = drExt["pega_peso"];
                dbCmd.Parameters["@vlr_dimensao_profundidade"] = drExt["prof"];
                dbCmd.Parameters["@vlr_preco_venda_web"] = drExt["VALORWEB"];
                dbCmd.Parameters["@tributado_iss"] = drExt["iss"];
                dbCmd.Parameters["@obs"] = drExt["OBS"];
                dbCmd.Parameters["@perc_margem_bruta"] = drExt["marg_brt"];
                dbCmd.Parameters["@perc_margem_param"] = drExt["marg_param"];
                dbCmd.Parameters["@perc_margem_bruta_web"] = drExt["MARGBRUTWEB"];
                dbCmd.Parameters["@imprime_etiqueta"] = drExt["imp_etiqueta"];
                // The corridor is passed through Truncate with 5 and the scale info with 150. The
                // other text fields are passed unchanged.
                dbCmd.Parameters["@corredor_loja"] = drExt["CORREDOR"].AsString().Truncate(5);
                dbCmd.Parameters["@info_balanca"] = drExt["INFOBAL"].AsString().Truncate(150);
                dbCmd.Parameters["@descricao_balanca"] = drExt["DESCRBAL"];
                dbCmd.Parameters["@qtd_dia_val_balanca"] = drExt["VALBALANCA"];
                dbCmd.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                dbCmd.Parameters["@pesavel"] = drExt["pesavel"];
                dbCmd.Parameters["@composicao"] = drExt["composicao"];
                dbCmd.Parameters["@embalagem"] = drExt["embalagem"];
                dbCmd.Parameters["@vende_pelo_total"] = drExt["vende_pelo_total"];
                dbCmd.Parameters["@auxiliar"] = drExt["auxiliar"];
                dbCmd.Parameters["@gera_auxiliar"] = drExt["gera_auxiliar"];
                dbCmd.Parameters["@gerador_grade"] = drExt["gera_grade"];
                dbCmd.Parameters["@celular"] = drExt["celular"];
                dbCmd.Parameters["@separa_unidade"] = drExt["separa_und"];
                dbCmd.Parameters["@participa_promocao"] = drExt["promo"];
                dbCmd.Parameters["@informa_fech_cego"] = drExt["fech_cego"];
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                dbCmd.Parameters["@qtd_etiqueta_fila_impressao"] = drExt["QTDEETIQ"];
                dbCmd.Parameters["@num_periodo_garantia"] = drExt["GARANTIA_QTDE"];
                dbCmd.Parameters["@garantia_periodo"] = drExt["GARANTIA_PERIODO"];
                dbCmd.Parameters["@tipo_dimensao_medida"] = drExt["DIMENSAO_TIPOMEDIDA"];
                dbCmd.Parameters["@descricao_tecnica"] = drExt["DESCRICAO_TECNICA"];
                dbCmd.Parameters["@perc_taxa_servico"] = drExt["perc_serv"];
                dbCmd.Parameters["@visivel_pda"] = drExt["usa_pda"];
                dbCmd.Parameters["@visivel_web"] = drExt["usa_web"];
                dbCmd.Parameters["@visivel_vitrine_web"] = drExt["usa_vitrine"];
                dbCmd.Parameters["@visivel_midia"] = drExt["usa_midia"];
                dbCmd.Parameters["@solicita_num_serie"] = drExt["pede_serie"];
                dbCmd.Parameters["@solicita_num_receita"] = drExt["pede_receita"];
                dbCmd.Parameters["@solicita_cliente"] = drExt["pede_cli"];
                dbCmd.Parameters["@referencia"] = drExt["REFERENCIA"];
                dbCmd.Parameters["@id_produto_similar"] = drExt["CODSIMILAR"];


                // True only when the insert reports at least one affected row.
                bool ret = dbCmd.ExecuteNonQuery() > 0;

                // Set after the insert whether or not a row was affected. On an exception this
                // line is skipped and id keeps its incoming value.
                id = ConvertType.ToInt32(drExt["CODPROD"]);

                return ret;
                
            }
            catch(Exception exception)
            {
                // Unlike the other imports, the last argument passed here is the barcode
                // (CODBARRA), not the legacy id.
                this.TratarRelatorioErros(strErroProdutos, drExt["CODPROD"].AsString(), drExt["DESCRICAO"].AsString(), exception, drExt["CODBARRA"].ToString());
                return false;
            }

        }
    }
}
