/*
 * Stores three kinds of parsed cash-register files in the exp_pdv_* tables: cash openings with an
 * optional supply (suprimento), cash closings with their payment, product, type and sold-item
 * rows, and Z reductions with their CON, counter, CRG and totalizer rows. Each top-level method
 * first asks whether the same data is already stored; if so it calls ExibeExcecao with the file
 * name, sets processadoAnteriormente and reports success. Otherwise it inserts a header row under
 * an id from GenerateID, then writes the child rows. In the closing and Z-reduction paths, a
 * failed child write removes what was written and returns false. All inserts go through the shared
 * connection dbcon and the class-level command field dbcmd, which each write method replaces, and
 * successful headers raise the matching counter in idsArquivosProcessados to the highest id seen.
 */
using PDV.BL;
using PDV.BL.Classes;
using PDV.BL.Classes.TabelasArquivo;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Windows.Handling;
using System;
using System.Data;
using System.Linq;

namespace PDV.SYNOZA
{
    /// <summary>
    /// Serviço de StVirtual
    /// </summary>
    public partial class ServiceSynoza : IServiceSynoza
    {
        #region Métodos Privados | Gravação no Banco de dados

        #region Métodos Privados | Gravação no Banco de dados | ArqPDV_101 - Abertura de Caixa
        /// <summary>
        /// Grava o arquivo de abertura de caixa
        /// </summary>
        /// <param name="arquivo"></param>
        /// <param name="processadoAnteriormente"></param>
        /// <returns></returns>
        private bool Grava_Pdv_Abertura_Caixa(Arquivo101 arquivo, out bool processadoAnteriormente)
        {
            // The out value must be assigned on every path; it can be changed by
            // Grava_Pdv_Suprimento's own out argument or by the duplicate-opening branch below.
            processadoAnteriormente = false;
            // continuar both gates the opening insert and is the return value; it stays false when
            // the suprimento write fails, so the opening row is then not inserted.
            bool continuar = false;
            try
            {
                // -1 means no supply row was written by this call; only a positive id returned by
                // Grava_Pdv_Suprimento is later linked to the opening row.
                long idSuprimento = -1;
                // The supply parts of the opening file are copied into an Arquivo103 because
                // Grava_Pdv_Suprimento takes that type; the opening's own data is not part of it.
                Arquivo103 arq_103 = new Arquivo103()
                {
                    Suprimento = arquivo.Suprimento,
                    SuprimentoPgto = arquivo.SuprimentoPgto,
                };
                //Processar suprimento se existir
                if (arq_103.Suprimento != null)
                {
                    //Verifica se teve o processamento do suprimento anterior
                    if (!SuprimentoProcessado(arquivo.Suprimento))
                        continuar = Grava_Pdv_Suprimento(arq_103, out idSuprimento, out processadoAnteriormente);
                    else
                        continuar = true;
                }
                else
                {
                    // With no supply in the file nothing blocks the opening insert.
                    continuar = true;
                }

                //Verifica se a abertura já foi processada
                ArqPdvAberturaCaixa abert = arquivo.AberturaCaixa;
                // This check runs after the supply step, so a supply not yet stored is written
                // even when the opening itself turns out to be a repeat; the early return then
                // reports success without inserting a second opening row.
                if (AberturaProcessada(abert))
                {
                    // Only the file name is passed; the repeated opening is otherwise ignored.
                    ExibeExcecao(arquivo.nomeArquivo);
                    processadoAnteriormente = true;
                    // Returning true together with processadoAnteriormente lets the caller tell a
                    // repeated file apart from a newly stored one while still treating both as
                    // handled.
                    return true;
                }

                //Gravar Abertura Caixa
                if (continuar)
                {
                    // When dbcon is null the insert is skipped and the method returns continuar as
                    // the supply step left it.
                    if (dbcon != null)
                    {
                        // dbcmd is a class-level field that every write method in this class
                        // replaces, so each command is built, filled and executed inside one call
                        // before another write method reuses the field.
                        dbcmd = new DatabaseCommand(dbcon)
                        {
                            CommandText = "insert into exp_pdv_abertura_caixa" +
                                                        "(id_empresa, " +
                                                        "id_pdv_abertura_caixa, " +
                                                        "cod_pdv, " +
                                                        "id_operador_caixa, " +
                                                        "datahora_emissao, " +
                                                        "data_movto, " +
                                                        "datahora_insercao, " +
                                                        "datahora_alteracao," +
                                                        "id_pdv_suprimento) " +
                                                        "values" +
                                                        "(@id_empresa, " +
                                                        "@id_pdv_abertura_caixa, " +
                                                        "@cod_pdv, " +
                                                        "@id_operador_caixa, " +
                                                        "@datahora_emissao, " +
                                                        "@data_movto, " +
                                                        "@datahora_insercao, " +
                                                        "@datahora_alteracao," +
                                                        "@id_pdv_suprimento)"
                        };

                        // Insertion and alteration times both come from the database server clock,
                        // not from the file, so they record when the row was stored; one read
                        // keeps the two columns equal.
                        DateTime hoje = dbcon.GetDateTimeServer();
                        // The primary key is produced by GenerateID for this table and column
                        // rather than read from the file; the same value feeds the
                        // idsArquivosProcessados counter below.
                        long id = dbcon.GenerateID("exp_pdv_abertura_caixa", "id_pdv_abertura_caixa");
                        dbcmd.Parameters["id_empresa"] = _idEmpresa;
                        dbcmd.Parameters["id_pdv_abertura_caixa"] = id;
                        dbcmd.Parameters["cod_pdv"] = abert.CodPdv;
                        dbcmd.Parameters["id_operador_caixa"] = abert.IdOperadorCaixa;
                        // The file's emission date-time is passed to TrataData together with the
                        // movement date, and its result is what gets stored.
                        dbcmd.Parameters["datahora_emissao"] = TrataData(abert.DatahoraEmissao.ToDateTime(), abert.DataMovto.ToDateTime());
                        // Formatting to the short date string and parsing back drops the time
                        // part, so a movement value with time 10:42:07 is stored with time
                        // 00:00:00 and data_movto holds only the day.
                        dbcmd.Parameters["data_movto"] = abert.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                        dbcmd.Parameters["datahora_insercao"] = hoje;
                        dbcmd.Parameters["datahora_alteracao"] = hoje;
                        // A nullable long lets the link column be stored as null instead of -1;
                        // for example, when SuprimentoProcessado already found the supply,
                        // idSuprimento stays -1 and id_pdv_suprimento is written as null.
                        long? val = null;
                        if (idSuprimento > 0)
                            val = idSuprimento;
                        dbcmd.Parameters["id_pdv_suprimento"] = val;
                        // Any non-negative result of ExecuteNonQuery counts as success; only a
                        // negative value makes continuar false.
                        continuar = dbcmd.ExecuteNonQuery() > -1;

                        //Guardando o ultimo id processado.
                        idsArquivosProcessados.IdPdvAberturaCaixa = (id > idsArquivosProcessados.IdPdvAberturaCaixa) ? id : idsArquivosProcessados.IdPdvAberturaCaixa;

                        // A failed insert is logged with the file name, and the method then
                        // returns false.
                        if (!continuar)
                        {
                            GravaLogAviso($"Erro ao gravar o arquivo de abertura de caixa {arquivo.nomeArquivo}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, the method returns continuar as it stood when the exception was
                // thrown.
                string aviso = $"Exceção ao gravar o arquivo de abertura de caixa {arquivo.nomeArquivo}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            return continuar;
        }
        #endregion

        #region Métodos Privados | Gravação no Banco de dados | ArqPDV_104 - Fechamento de Caixa
        /// <summary>
        /// Grava o arquivo de fechamento de caixa
        /// </summary>
        /// <param name="arquivo"></param>
        /// <returns></returns>
        private bool Grava_Pdv_Fech_Caixa(Arquivo104 arquivo, out bool processadoAnteriormente)
        {
            // Stays false unless the closing is found already stored.
            processadoAnteriormente = false;
            // Starts false, so a null dbcon or an exception before the header insert makes the
            // method return false.
            bool continuar = false;
            // The header supplies every column of the closing row and is also passed to each
            // payment write, which uses its movement date.
            ArqPdvFecCaixa fech = arquivo.Fechamento;

            // This duplicate check runs before the try block, so an exception from it reaches the
            // caller instead of being logged here.
            if (FechamentoProcessado(arquivo))
            {
                ExibeExcecao(arquivo.nomeArquivo);
                processadoAnteriormente = true;
                return true;
            }

            // From here on, exceptions are logged and the method returns continuar as it stood at
            // that moment.
            try
            {
                if (dbcon != null)
                {
                    // One insert for the closing header; the child tables below all reference it
                    // through id_pdv_fech_caixa.
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_fech_caixa " +
                                                    "(id_empresa," +
                                                    "id_pdv_fech_caixa, " +
                                                    "cod_pdv, " +
                                                    "id_operador_caixa," +
                                                    "datahora_emissao," +
                                                    "data_movto," +
                                                    "vlr_abertura," +
                                                    "vlr_total_venda," +
                                                    "vlr_total_suprimento," +
                                                    "vlr_total_sangria," +
                                                    "vlr_total_contra_vale," +
                                                    "vlr_total_desconto_venda," +
                                                    "vlr_total_acrescimo_venda," +
                                                    "vlr_total_canc_venda, " +
                                                    "vlr_total_recarga_celular, " +
                                                    "num_total_canc_venda," +
                                                    "vlr_total_canc_item," +
                                                    "vlr_informado_caixa, " +
                                                    "datahora_insercao, " +
                                                    "datahora_alteracao, " +
                                                    "vlr_troco, " +
                                                    "vlr_troco_recarga)" +
                                     "values" +
                                                    "(@id_empresa, " +
                                                    "@id_pdv_fech_caixa, " +
                                                    "@cod_pdv, " +
                                                    "@id_operador_caixa, " +
                                                    "@datahora_emissao, " +
                                                    "@data_movto, " +
                                                    "@vlr_abertura, " +
                                                    "@vlr_total_venda, " +
                                                    "@vlr_total_suprimento, " +
                                                    "@vlr_total_sangria, " +
                                                    "@vlr_total_contra_vale, " +
                                                    "@vlr_total_desconto_venda, " +
                                                    "@vlr_total_acrescimo_venda, " +
                                                    "@vlr_total_canc_venda, " +
                                                    "@vlr_total_recarga_celular, " +
                                                    "@num_total_canc_venda, " +
                                                    "@vlr_total_canc_item," +
                                                    "@vlr_informado_caixa, " +
                                                    "@datahora_insercao, " +
                                                    "@datahora_alteracao, " +
                                                    "@vlr_troco, " +
                                                    "@vlr_troco_recarga)"
                    };

                    // Server time is read once so insertion and alteration timestamps of the
                    // header are equal.
                    DateTime dataHoje = dbcon.GetDateTimeServer();
                    // The header id comes from GenerateID and is the key every child row of this
                    // closing is written under.
                    long idPdvFechCaixa = dbcon.GenerateID("exp_pdv_fech_caixa", "id_pdv_fech_caixa");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_fech_caixa"] = idPdvFechCaixa;
                    dbcmd.Parameters["cod_pdv"] = fech.CodPdv;
                    dbcmd.Parameters["id_operador_caixa"] = fech.IdOperadorCaixa;
                    // Emission date-time goes through TrataData with the movement date, as in the
                    // opening insert.
                    dbcmd.Parameters["datahora_emissao"] = TrataData(fech.DatahoraEmissao.ToDateTime(), fech.DataMovto.ToDateTime());
                    // The short-date round trip keeps only the day of the movement date.
                    dbcmd.Parameters["data_movto"] = fech.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                    dbcmd.Parameters["vlr_abertura"] = fech.VlrAbertura;
                    dbcmd.Parameters["vlr_total_venda"] = fech.VlrTotalVenda;
                    dbcmd.Parameters["vlr_total_suprimento"] = fech.VlrTotalSuprimento;
                    dbcmd.Parameters["vlr_total_sangria"] = fech.VlrTotalSangria;
                    dbcmd.Parameters["vlr_total_contra_vale"] = fech.VlrTotalContraVale;
                    dbcmd.Parameters["vlr_total_desconto_venda"] = fech.VlrTotalDescontoVenda;
                    dbcmd.Parameters["vlr_total_acrescimo_venda"] = fech.VlrTotalAcrescimoVenda;
                    dbcmd.Parameters["vlr_total_canc_venda"] = fech.VlrTotalCancVenda;
                    dbcmd.Parameters["vlr_total_canc_item"] = fech.VlrTotalCancItem;
                    dbcmd.Parameters["vlr_total_recarga_celular"] = fech.VlrTotalRecargaCelular;
                    dbcmd.Parameters["num_total_canc_venda"] = fech.NumTotalCancVenda;
                    dbcmd.Parameters["vlr_informado_caixa"] = fech.VlrInformadoCaixa;
                    dbcmd.Parameters["datahora_insercao"] = dataHoje;
                    dbcmd.Parameters["datahora_alteracao"] = dataHoje;
                    dbcmd.Parameters["vlr_troco"] = fech.VlrTroco;
                    dbcmd.Parameters["vlr_troco_recarga"] = fech.VlrTrocoRecarga;

                    // The generated id is copied so the child writes and the undo calls all use
                    // the same key.
                    long idFech = idPdvFechCaixa;
                    // A non-negative result of ExecuteNonQuery counts as a stored header.
                    continuar = dbcmd.ExecuteNonQuery() > -1;

                    //Processar as formas de pagamento
                    if (continuar)
                    {
                        // Child rows are written only under a positive id; if GenerateID yields
                        // zero or less, no child rows are written and the counter below is not
                        // updated, yet the method still returns true.
                        if (idFech > 0)
                        {
                            #region Grava - Formas de Pagamento
                            // Payment rows come first, then products, then product types, then
                            // sold items; every loop stops at its first failure.
                            foreach (ArqPdvFecCaixaForma objForma in arquivo.FechaCxPgto)
                            {
                                //Processa as formas de pagamento na tabela exp_pdv_fech_caixa_pgto
                                continuar = GravaPdvFechCaixaPgto(idFech, fech, objForma, arquivo.nomeArquivo);
                                // A failed payment row means the closing is incomplete, so
                                // everything already written under idFech is removed before
                                // returning.
                                if (!continuar)
                                {
                                    //Desfazer inserção
                                    DesfazerProcessamentoFechamento(idFech);
                                    // Returns false; processadoAnteriormente stays false, so the
                                    // caller sees a failed, not a repeated, file.
                                    return continuar;
                                }
                            }
                            #endregion

                            #region Grava - Produtos
                            // continuar can only be true here, because any failure above already
                            // returned.
                            if (continuar)
                            {
                                // Receives the id from each product write; it starts at 0, so an
                                // empty product list leaves 0 for every type row written next.
                                long idPdvFechCaixaProduto = 0;
                                // Each product row is written under the same closing id.
                                foreach (ArqPdvFecCaixaProd objProd in arquivo.FechaCxProduto)
                                {
                                    // The out value is overwritten on every call, so after three
                                    // products it holds the value from the third call only.
                                    continuar = GravaPdvFechCaixaProduto(idFech, objProd, arquivo.nomeArquivo, out idPdvFechCaixaProduto);
                                    if (!continuar)
                                    {
                                        //Desfazer inserção
                                        DesfazerProcessamentoFechamento(idFech);
                                        // A failed product row undoes the whole closing, including
                                        // the payment rows already stored.
                                        return continuar;
                                    }
                                }

                                // Type rows are written only after every product row succeeded.
                                if (continuar)
                                {
                                    // Every type row receives the same idPdvFechCaixaProduto, the
                                    // one left by the last product write.
                                    foreach (ArqPdvFecCaixaTipo item in arquivo.FechaCxTipo)
                                    {
                                        // The type row links to the closing id and to that last
                                        // product value; obj itself supplies only the quantities.
                                        continuar = GravaPdvFechCaixaTipo(idFech, item, arquivo.nomeArquivo, idPdvFechCaixaProduto);
                                        if (!continuar)
                                        {
                                            //Desfazer inserção
                                            DesfazerProcessamentoFechamento(idFech);
                                            // A failed type row undoes the closing with all
                                            // payment and product rows.
                                            return continuar;
                                        }
                                    }
                                }

                                // Sold-item rows are the last child set; they are reached only
                                // when all earlier loops finished.
                                if (continuar)
                                {
                                    // One stock lookup and one insert happen per sold item, so a
                                    // list of N items costs N queries on the other database plus N
                                    // inserts.
                                    foreach (ArqPdvFecCaixaProdutoEstoque item in arquivo.FecCaixaProdutosVendidos)
                                    {
                                        // Stock is read from the conDbSolus connection at the
                                        // moment of writing; a missing product or a failed lookup
                                        // yields 0, which is then stored as the stock at closing.
                                        decimal estoque = ObtemEstoqueAtual(item.IdProduto);
                                        // The stock value is stored next to the sold quantity in
                                        // the same row.
                                        continuar = GravaPdvFechCaixaItensVendidos(idFech, item, arquivo.nomeArquivo, estoque);
                                        if (!continuar)
                                        {
                                            //Desfazer inserção
                                            DesfazerProcessamentoFechamento(idFech);
                                            return continuar;
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Reached only when no child write failed, so the counter keeps the
                            // highest id of fully stored closings; with 480 stored and idFech 500
                            // it becomes 500.
                            idsArquivosProcessados.IdPdvFechCaixa = (idFech > idsArquivosProcessados.IdPdvFechCaixa) ? idFech : idsArquivosProcessados.IdPdvFechCaixa;
                        }
                    }
                    else
                    {
                        // Reached only when the header insert itself failed; no child rows were
                        // written.
                        GravaLogAviso($"Erro ao gravar o arquivo de fechamento de caixa {arquivo.nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception at any stage is logged with the file name; rows already inserted
                // are not removed on this path.
                string aviso = $"Exceção ao gravar o arquivo de fechamento de caixa {arquivo.nomeArquivo}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            // True only when the header and all child rows were stored, or when the id was not
            // positive and child rows were skipped.
            return continuar;
        }

        /// <summary>
        /// Obtem o estoque atual do produto
        /// </summary>
        /// <param name="idProduto"></param>
        /// <returns></returns>
        private decimal ObtemEstoqueAtual(int idProduto)
        {
            // 0 is the value returned when the product has no row or the query fails.
            decimal result = 0;
            try
            {
                // The product id, an int, is formatted straight into the SQL text and compared to
                // codprod.
                string sql = $"select estoatu from cdprodutos where codprod = {idProduto}";
                // The query runs on conDbSolus, not on dbcon, so the stock comes from a different
                // database than the one the closing rows are written to.
                DataTable dtt = conDbSolus.GetDataTable(sql);
                // A null table or no rows leaves the result at 0.
                if (dtt != null && dtt.Rows.Count > 0)
                {
                    // Only the first column of the first row is read; if several rows match
                    // codprod, the others are ignored.
                    result = dtt.GetRowCell<decimal>(0, 0);
                }
            }
            catch (Exception ex)
            {
                string aviso = $"Exceção ao obter o estoque atual do produto {idProduto.ToString()}";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            // The caller cannot tell a real stock of 0 from a failed or empty lookup.
            return result;
        }

        /// <summary>
        /// Grava as formas de pagamento do Arqdivo de fechamento de caixa
        /// </summary>
        /// <param name="idFech"></param>
        /// <param name="objArqPdvFecCaixa"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool GravaPdvFechCaixaPgto(long idFech, ArqPdvFecCaixa objArqPdvFecCaixa, ArqPdvFecCaixaForma obj, string nomeArquivo)
        {
            // Stays false when dbcon is null or the insert throws.
            bool result = false;
            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_fech_caixa_pgto" +
                                                "(id_empresa, " +
                                                "id_pdv_fech_caixa_pgto, " +
                                                "id_pdv_fech_caixa, " +
                                                "id_forma_pgto, " +
                                                "vlr_calculado, " +
                                                "vlr_informado, " +
                                                "vlr_sangria, " +
                                                "vlr_suprimento, " +
                                                "vlr_recarga," +
                                                "vlr_total_venda_forma, " +
                                                "datahora_emissao, " +
                                                "datahora_insercao, " +
                                                "datahora_alteracao,descricao,id_administradora) " +
                                      "values" +
                                                "(@id_empresa, " +
                                                "@id_pdv_fech_caixa_pgto, " +
                                                "@id_pdv_fech_caixa, " +
                                                "@id_forma_pgto, " +
                                                "@vlr_calculado, " +
                                                "@vlr_informado, " +
                                                "@vlr_sangria, " +
                                                "@vlr_suprimento, " +
                                                "@vlr_recarga,  " +
                                                "@vlr_total_venda_forma,  " +
                                                "@datahora_emissao, " +
                                                "@datahora_insercao, " +
                                                "@datahora_alteracao,@descricao,@id_administradora)"
                    };

                    // Server time is read once so both audit timestamps match.
                    DateTime dataHoje = dbcon.GetDateTimeServer();
                    // Each payment row gets its own id from GenerateID, separate from the closing
                    // id it references.
                    long idPdvFechCaixaPgto = dbcon.GenerateID("exp_pdv_fech_caixa_pgto", "id_pdv_fech_caixa_pgto");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_fech_caixa_pgto"] = idPdvFechCaixaPgto;
                    // The foreign key to the closing header written just before by
                    // Grava_Pdv_Fech_Caixa.
                    dbcmd.Parameters["id_pdv_fech_caixa"] = idFech;
                    dbcmd.Parameters["id_forma_pgto"] = obj.IdFormaPgto;
                    dbcmd.Parameters["vlr_calculado"] = obj.VlrCalculado;
                    dbcmd.Parameters["vlr_total_venda_forma"] = obj.VlrTotalVendaForma;
                    dbcmd.Parameters["vlr_informado"] = obj.VlrInformado;
                    dbcmd.Parameters["vlr_sangria"] = obj.VlrSangria;
                    dbcmd.Parameters["vlr_suprimento"] = obj.VlrSuprimento;
                    dbcmd.Parameters["vlr_recarga"] = obj.VlrRecarga;
                    // The payment's emission date is resolved with the header's movement date,
                    // which is why the header object is passed in alongside the payment.
                    dbcmd.Parameters["datahora_emissao"] = TrataData(obj.DatahoraEmissao.ToDateTime(), objArqPdvFecCaixa.DataMovto.ToDateTime());
                    dbcmd.Parameters["datahora_insercao"] = dataHoje;
                    dbcmd.Parameters["datahora_alteracao"] = dataHoje;
                    // The description and the administradora id are copied from the payment record
                    // without change.
                    dbcmd.Parameters["descricao"] = obj.DescricaoForma;
                    dbcmd.Parameters["id_administradora"] = obj.IdAdministradora;

                    // A non-negative result counts as success; the caller undoes the closing when
                    // this is false.
                    result = dbcmd.ExecuteNonQuery() > -1;

                    if (!result)
                    {
                        GravaLogAviso($"Erro ao gravar as formas de pagamento do arquivo de fechamento de caixa {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string aviso = $"Exceção ao gravar as formas de pagamento do arquivo de fechamento de caixa {nomeArquivo}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            // False makes Grava_Pdv_Fech_Caixa call DesfazerProcessamentoFechamento and stop.
            return result;
        }

        /// <summary>
        /// Grava os Produtos do arquivo de fechamento de caixa
        /// </summary>
        /// <param name="idFech"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool GravaPdvFechCaixaProduto(long idFech, ArqPdvFecCaixaProd obj, string nomeArquivo, out long idPdvFechCaixaProduto)
        {
            bool result = false;
            // -1 is what the caller receives when dbcon is null or an exception is thrown before
            // the value is read below.
            idPdvFechCaixaProduto = -1;
            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_fech_caixa_produto" +
                                                                  "(id_empresa," +
                                                                  "id_pdv_fech_caixa_produto, " +
                                                                  "id_pdv_fech_caixa, " +
                                                                  "id_produto, " +
                                                                  "qtde_calculado, " +
                                                                  "qtde_informado, " +
                                                                  "datahora_insercao, " +
                                                                  "datahora_alteracao)" +
                                                      "values" +
                                                                  "(@id_empresa," +
                                                                  "@id_pdv_fech_caixa_produto, " +
                                                                  "@id_pdv_fech_caixa, " +
                                                                  "@id_produto, " +
                                                                  "@qtde_calculado, " +
                                                                  "@qtde_informado, " +
                                                                  "@datahora_insercao, " +
                                                                  "@datahora_alteracao)"
                    };

                    DateTime dataHoje = dbcon.GetDateTimeServer();
                    // The row's own key comes from GenerateID.
                    long idFechCaixaProduto = dbcon.GenerateID("exp_pdv_fech_caixa_produto", "id_pdv_fech_caixa_produto");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_fech_caixa_produto"] = idFechCaixaProduto;
                    dbcmd.Parameters["id_pdv_fech_caixa"] = idFech;
                    dbcmd.Parameters["id_produto"] = obj.IdProduto;
                    dbcmd.Parameters["qtde_calculado"] = obj.QtdeCalculado;
                    dbcmd.Parameters["qtde_informado"] = obj.QtdeInformado;
                    dbcmd.Parameters["datahora_insercao"] = dataHoje;
                    dbcmd.Parameters["datahora_alteracao"] = dataHoje;
                    // The out value comes from a separate GetNextIdentID call on the same table,
                    // read before the insert runs; it is this value, not idFechCaixaProduto, that
                    // the caller passes on to the type rows.
                    idPdvFechCaixaProduto = dbcon.GetNextIdentID("exp_pdv_fech_caixa_produto");

                    // Success is judged only by the insert; the out value is returned whatever the
                    // outcome.
                    result = dbcmd.ExecuteNonQuery() > -1;

                    if (!result)
                    {
                        GravaLogAviso($"Erro ao gravar os produtos do arquivo de fechamento de caixa {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string aviso = $"Exceção ao gravar os produtos do arquivo de fechamento de caixa {nomeArquivo}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            return result;
        }

        /// <summary>
        /// Grava os tipos de produtos do arquivo de fechamento de caixa
        /// </summary>
        /// <param name="idFech"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool GravaPdvFechCaixaTipo(long idFech, ArqPdvFecCaixaTipo obj, string nomeArquivo, long idPdvFechCaixaProduto)
        {
            // Stays false when dbcon is null or the insert throws.
            bool result = false;
            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_fech_caixa_tipo" +
                                                                "(id_empresa," +
                                                                "id_pdv_fech_caixa_tipo," +
                                                                "id_pdv_fech_caixa, " +
                                                                "id_tipo_fech_produto, " +
                                                                "qtde_calculado," +
                                                                "qtde_informado," +
                                                                "datahora_insercao," +
                                                                "datahora_alteracao)" +
                                                    " values" +
                                                                "(@id_empresa," +
                                                                "@id_pdv_fech_caixa_tipo," +
                                                                "@id_pdv_fech_caixa, " +
                                                                "@id_tipo_fech_produto, " +
                                                                "@qtde_calculado," +
                                                                "@qtde_informado" +
                                                                ",@datahora_insercao" +
                                                                ",@datahora_alteracao)"
                    };

                    DateTime dataHoje = dbcon.GetDateTimeServer();
                    // Each type row gets its own id from GenerateID.
                    long idpdvFechCaixaTipoProduto = dbcon.GenerateID("exp_pdv_fech_caixa_tipo", "id_pdv_fech_caixa_tipo");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_fech_caixa_tipo"] = idpdvFechCaixaTipoProduto;
                    dbcmd.Parameters["id_pdv_fech_caixa"] = idFech;
                    // The type column is filled from the idPdvFechCaixaProduto argument supplied
                    // by the caller, not from any field of obj.
                    dbcmd.Parameters["id_tipo_fech_produto"] = idPdvFechCaixaProduto;
                    dbcmd.Parameters["qtde_calculado"] = obj.QtdeCalculado;
                    dbcmd.Parameters["qtde_informado"] = obj.QtdeInformado;
                    dbcmd.Parameters["datahora_insercao"] = dataHoje;
                    dbcmd.Parameters["datahora_alteracao"] = dataHoje;

                    // A non-negative result counts as success.
                    result = dbcmd.ExecuteNonQuery() > -1;

                    if (!result)
                    {
                        GravaLogAviso($"Erro ao gravar as quantidades dos produtos do arquivo de fechamento de caixa {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string aviso = $"Exceção ao gravar as quantidades dos produtos do arquivo de fechamento de caixa {nomeArquivo}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            return result;
        }

        /// <summary>
        /// Grava os itens vendidos do arquivo de fechamento de caixa
        /// </summary>
        /// <param name="idFech"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool GravaPdvFechCaixaItensVendidos(long idFech, ArqPdvFecCaixaProdutoEstoque obj, string nomeArquivo, decimal estoqueAtual)
        {
            // Stays false when dbcon is null or the insert throws.
            bool result = false;
            try
            {
                if (dbcon != null)
                {
                    // Unlike the other child writes, this command is built without an object
                    // initializer and the row carries no generated id of its own.
                    dbcmd = new DatabaseCommand(dbcon);
                    // Rows are keyed only by company, closing id and product; no server timestamps
                    // are written here.
                    dbcmd.CommandText = "insert into exp_pdv_fech_caixa_itens_vendidos" +
                                                                "(id_empresa,id_pdv_fech_caixa, id_produto, quantidade, estoque_atual_fech) " +
                                                    "values (@id_empresa, @id_pdv_fech_caixa, @id_produto, @quantidade, @estoque_atual_fech);";
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_fech_caixa"] = idFech;
                    dbcmd.Parameters["id_produto"] = obj.IdProduto;
                    dbcmd.Parameters["quantidade"] = obj.Quantidade;
                    // Stock as read by ObtemEstoqueAtual just before this call.
                    dbcmd.Parameters["estoque_atual_fech"] = estoqueAtual;

                    result = dbcmd.ExecuteNonQuery() > -1;

                    if (!result)
                    {
                        // The log message names the file but not the product.
                        GravaLogAviso($"Erro ao gravar o estoque atual dos produtos. {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string aviso = $"Exceção ao gravar as quantidades dos produtos do arquivo de fechamento de caixa {nomeArquivo}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            return result;
        }
        #endregion

        #region Métodos Privados | Gravação no Banco de dados | ArqPDV_105 - Redução Z

        #region Métodos Privados | Gravação no Banco de dados | ArqPDV_105 - Redução Z | Processado anteriormente?
        /// <summary>
        /// Verifica se a Redução Z já foi processada anteriormente
        /// </summary>
        /// <param name="arquivo"></param>
        /// <returns></returns>
        private bool ReducaoZProcessada(Arquivo105 arquivo)
        {
            // False means either no stored reduction was found, the stored one was incomplete and
            // has been deleted, or the check failed.
            bool result = false;

            /*Regras para considerar que o Arquivo já foi processado anteriormente : 
             1. Verificar se na tabela exp_pdv_rz possui id, para : idempresa, cod_pdv, idoperadorcaixa, datahoraemissao, datamovto
             2. Verificar se na tabela exp_pdv_rz_totalizador possui a mesma quantidade de linhas do arquivo (REG 105.TOT - metodo RzTotalizadores)
             3. Verificar se na tabela exp_pdv_rz_con possui a mesma quantidade de linhas do arquivo (REG 105.CON - metodo RzCons)
             4. Verificar se na tabela exp_pdv_rz_contador possui linhas
            */

            try
            {
                // One T-SQL batch finds the header by PDV code (single quotes doubled), company,
                // operator, emission day compared with convert style 103, emission time to the
                // second with style 8, and movement date; it then counts the child rows under that
                // id. With no matching header @id is null and every count is 0; if more than one
                // header matches, SQL Server raises an error for the scalar subquery and the catch
                // below returns false.
                string query = "declare @id as int; "
                    + "set @id = (select id_pdv_rz from exp_pdv_rz where cod_pdv = '" + arquivo.RZ.CodPDV?.Replace("'", "''") + "' and id_empresa = " + _idEmpresa + " and id_operador_caixa = " + arquivo.RZ.IdOperadorCaixa + " and convert(nvarchar(max), datahora_emissao, 103) = " + arquivo.RZ.DataHoraEmissao.ToDateTime().ToString("dd/MM/yyyy").ToQuoted() + " and convert(nvarchar(max), datahora_emissao, 8) = " + arquivo.RZ.DataHoraEmissao.ToDateTime().ToString("HH:mm:ss").ToQuoted() + " and data_movto = " + arquivo.RZ.DataMovto.ToDateTime().ToString("dd/MM/yyyy").ToQuoted() + "); "
                    //processado = true / false
                    + "select @id as processado, "
                    //qtde linhas tabela exp_pdv_rz_totalizador
                    + "(select count(id_pdv_rz_totalizador) from exp_pdv_rz_totalizador where id_pdv_rz = @id) as qtde_tot, "
                    //qtde linhas tabela exp_pdv_rz_contador
                    + "(select count(id_pdv_rz) from exp_pdv_rz_contador where id_pdv_rz = @id) as qtde_cont, "
                    //qtde linhas tabela exp_pdv_rz_crg
                    + "(select count(id_pdv_rz_crg) from exp_pdv_rz_crg where id_pdv_rz = @id) as qtde_crg, "
                    //qtde linhas tabela exp_pdv_rz_con
                    + "(select count(id_pdv_rz_con) from exp_pdv_rz_con where id_pdv_rz = @id) as qtde_con; ";
                // Default 0 for every value, so an empty result is treated as not processed.
                int rz = 0, tot = 0, crg = 0, con = 0, contT = 0;
                // The query runs on dbcon directly; dbcmd is not touched here.
                DataTable dtt = dbcon.GetDataTable(query);
                // The batch yields one row; the guard keeps the defaults when nothing is returned.
                if (dtt.Rows.Count > 0)
                {
                    // Only the values of the last row survive the loop.
                    foreach (DataRow row in dtt.Rows)
                    {
                        // The processado column is the header id itself, so rz holds the id used
                        // for cleanup below.
                        rz = ConvertType.ToInt32(row["processado"]);
                        tot = ConvertType.ToInt32(row["qtde_tot"]);
                        crg = ConvertType.ToInt32(row["qtde_crg"]);
                        con = ConvertType.ToInt32(row["qtde_con"]);
                        contT = ConvertType.ToInt32(row["qtde_cont"]);
                    }
                }
                // A positive id means a header exists; completeness is then judged by comparing
                // child counts with the parsed file.
                if (rz > 0)
                {
                    /*significa que tem o registo na tabela exp_pdv_rz, agora verifica se as linhas existem
                     * comparando com a quantidade de linhas lidas no arquivo de texto
                     */
                    if (tot == arquivo.RzTotalizadores.Count && con == arquivo.RzCons.Count && crg == arquivo.RzCrgs.Count && contT > 0)
                        result = true;//processado anteriormente
                    else
                    {
                        //excluir as informações
                        DesfazerProcessamentoReducaoZ(rz);
                        // After deleting the partial data the file is reported as not processed,
                        // so Grava_Pdv_Rz writes it again from scratch.
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the check is logged and the reduction is treated as not
                // processed.
                string aviso = $"Exceção ao verificar o arquivo de mapa resumo.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Desfaz o processamento inicial do arquivo de Redução Z caso aconteça algun problema depois que o arquivo já foi processado.
        /// </summary>
        /// <param name="id"></param>
        private void DesfazerProcessamentoReducaoZ(long id)
        {
            // Runs all five deletes as one batch on dbcon, independent of dbcmd.
            try
            {
                //excluir das tabelas [exp_pdv_rz_totalizador, exp_pdv_rz_crg, exp_pdv_rz_contador, exp_pdv_rz_con, exp_pdv_rz]
                string query = "delete from exp_pdv_rz_totalizador where id_pdv_rz = " + id + "; "
                   + "delete from exp_pdv_rz_crg where id_pdv_rz = " + id + "; "
                   + "delete from exp_pdv_rz_contador where id_pdv_rz = " + id + "; "
                   + "delete from exp_pdv_rz_con where id_pdv_rz = " + id + "; "
                   + "delete from exp_pdv_rz where id_pdv_rz = " + id + "; ";
                // The id is a long formatted into the text; deleting rows that do not exist simply
                // affects nothing.
                dbcon.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                // Errors are logged but not rethrown, so callers continue as if the cleanup had
                // run.
                string aviso = $"Erro ao desfazer processamento do redução Z {id}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
        }

        /// <summary>
        /// Writes one Z-reduction file: after the duplicate check it inserts the exp_pdv_rz header,
        /// then CON rows, the counter set, CRG rows and totalizer rows under the header id,
        /// removing everything through DesfazerProcessamentoReducaoZ at the first failed child
        /// write.
        /// </summary>
        private bool Grava_Pdv_Rz(Arquivo105 arquivo, out bool processadoAnteriormente)
        {
            // Stays false unless ReducaoZProcessada confirms a complete stored copy.
            processadoAnteriormente = false;
            bool continuar = false;
            // The header record supplies every column of the exp_pdv_rz row.
            ArqPdvRz rz = arquivo.RZ;

            // This check may itself delete a partially stored copy before returning false, so the
            // writes below always start from an empty set for this reduction.
            if (ReducaoZProcessada(arquivo))
            {
                ExibeExcecao(arquivo.nomeArquivo);
                processadoAnteriormente = true;
                // A complete earlier copy makes the method report success without writing
                // anything.
                return true;
            }

            try
            {
                // With no connection nothing is written and the method returns false.
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_rz" +
                                                            "(id_empresa, " +
                                                            "id_pdv_rz, " +
                                                            "cod_pdv," +
                                                            "id_operador_caixa," +
                                                            "datahora_emissao," +
                                                            "data_movto," +
                                                            "vlr_gt_inicio," +
                                                            "vlr_gt_final," +
                                                            "vlr_venda_bruto," +
                                                            "vlr_venda_liquido," +
                                                            "vlr_icms_canc," +
                                                            "vlr_icms_desconto," +
                                                            "vlr_icms_acrescimo," +
                                                            "vlr_icms_total, " +
                                                            "vlr_issqn_canc, " +
                                                            "vlr_issqn_desconto, " +
                                                            "vlr_issqn_acrescimo, " +
                                                            "vlr_issqn_total, " +
                                                            "vlr_opnf_total, " +
                                                            "vlr_opnf_desconto, " +
                                                            "vlr_opnf_acrescimo, " +
                                                            "vlr_opnf_canc, " +
                                                            "vlr_iof_total," +
                                                            "datahora_insercao, " +
                                                            "datahora_alteracao" +
                                                            ",vlr_icms_total_tributado, " +
                                                            "vlr_issqn_total_tributado, " +
                                                            "num_serie_ecf)" +
                                                "values" +
                                                            "(@id_empresa, " +
                                                            "@id_pdv_rz, " +
                                                            "@cod_pdv, " +
                                                            "@id_operador_caixa, " +
                                                            "@datahora_emissao, " +
                                                            "@data_movto, " +
                                                            "@vlr_gt_inicio, " +
                                                            "@vlr_gt_final, " +
                                                            "@vlr_venda_bruto, " +
                                                            "@vlr_venda_liquido, " +
                                                            "@vlr_icms_canc, " +
                                                            "@vlr_icms_desconto, " +
                                                            "@vlr_icms_acrescimo, " +
                                                            "@vlr_icms_total, " +
                                                            "@vlr_issqn_canc, " +
                                                            "@vlr_issqn_desconto, " +
                                                            "@vlr_issqn_acrescimo, " +
                                                            "@vlr_issqn_total, " +
                                                            "@vlr_opnf_total, " +
                                                            "@vlr_opnf_desconto, " +
                                                            "@vlr_opnf_acrescimo, " +
                                                            "@vlr_opnf_canc, " +
                                                            "@vlr_iof_total, " +
                                                            "@datahora_insercao, " +
                                                            "@datahora_alteracao" +
                                                            ",@vlr_icms_total_tributado, " +
                                                            "@vlr_issqn_total_tributado,@num_serie_ecf)"
                    };

                    // Server time is read once so insertion and alteration timestamps match.
                    DateTime dataHoje = dbcon.GetDateTimeServer();
                    // The header id comes from GenerateID and keys every child row of this
                    // reduction.
                    long idPdvRz = dbcon.GenerateID("exp_pdv_rz", "id_pdv_rz");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_rz"] = idPdvRz;
                    dbcmd.Parameters["cod_pdv"] = rz.CodPDV;
                    dbcmd.Parameters["num_serie_ecf"] = rz.NumSerieEcf;
                    dbcmd.Parameters["id_operador_caixa"] = rz.IdOperadorCaixa;
                    // Emission date-time goes through TrataData with the movement date, as in the
                    // opening and closing inserts.
                    dbcmd.Parameters["datahora_emissao"] = TrataData(rz.DataHoraEmissao.ToDateTime(), rz.DataMovto.ToDateTime());
                    // The short-date round trip keeps only the day of the movement date.
                    dbcmd.Parameters["data_movto"] = rz.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                    dbcmd.Parameters["vlr_gt_inicio"] = rz.VlrGTi;
                    dbcmd.Parameters["vlr_gt_final"] = rz.VlrGTf;
                    dbcmd.Parameters["vlr_venda_bruto"] = rz.VlrVendaBruto;
                    dbcmd.Parameters["vlr_venda_liquido"] = rz.VlrVendaLiquido;
                    dbcmd.Parameters["vlr_icms_canc"] = rz.VlrIcmsCanc;
                    dbcmd.Parameters["vlr_icms_desconto"] = rz.VlrIcmsDesconto;
                    dbcmd.Parameters["vlr_icms_acrescimo"] = rz.VlrIcmsAcrescimo;
                    dbcmd.Parameters["vlr_icms_total"] = rz.VlrIcmsTotal;
                    dbcmd.Parameters["vlr_issqn_canc"] = rz.VlrIssqnCanc;
                    dbcmd.Parameters["vlr_issqn_desconto"] = rz.VlrIssqnDesconto;
                    dbcmd.Parameters["vlr_issqn_acrescimo"] = rz.VlrIssqnAcrescimo;
                    dbcmd.Parameters["vlr_issqn_total"] = rz.VlrIssqnTotal;
                    dbcmd.Parameters["vlr_opnf_total"] = rz.VlrOpnfTotal;
                    dbcmd.Parameters["vlr_opnf_desconto"] = rz.VlrOpnfDesconto;
                    dbcmd.Parameters["vlr_opnf_acrescimo"] = rz.VlrOpnfAcrescimo;
                    // These two parameter names are written in upper case while the SQL text uses
                    // lower case.
                    dbcmd.Parameters["VLR_OPNF_CANC"] = rz.VlrOpnfCanc;
                    dbcmd.Parameters["VLR_IOF_TOTAL"] = rz.VlrIofTotal;
                    dbcmd.Parameters["datahora_insercao"] = dataHoje;
                    dbcmd.Parameters["datahora_alteracao"] = dataHoje;
                    dbcmd.Parameters["vlr_icms_total_tributado"] = rz.VlrIcmsTotalTributado;
                    dbcmd.Parameters["vlr_issqn_total_tributado"] = rz.VlrIssqnTotalTributado;

                    // The generated id is copied so child writes and undo calls share one key.
                    long idRz = idPdvRz;

                    continuar = dbcmd.ExecuteNonQuery() > -1;

                    // Child rows are written only under a positive id after a successful header
                    // insert; otherwise the failure is logged below.
                    if (continuar && idRz > 0)
                    {
                        // CON rows go first; their count is one of the values ReducaoZProcessada
                        // later compares.
                        foreach (ArqPdvRzCon objCon in arquivo.RzCons)
                        {
                            continuar = GravaPdvRzCon(idRz, objCon, arquivo.nomeArquivo);
                            if (!continuar)
                            {
                                //Desfazer inserção
                                DesfazerProcessamentoReducaoZ(idRz);
                                // Returns false after the cleanup; processadoAnteriormente stays
                                // false.
                                return continuar;
                            }
                        }

                        if (continuar)
                        {
                            // The counter collection is passed whole in a single call instead of
                            // row by row.
                            continuar = GravaPdvRzContador(idRz, arquivo.RzContadores, arquivo.nomeArquivo);
                            if (!continuar)
                            {
                                //Desfazer inserção
                                DesfazerProcessamentoReducaoZ(idRz);
                                return continuar;
                            }

                            if (continuar)
                            {
                                // CRG rows follow the counters; their count is also checked by
                                // ReducaoZProcessada.
                                foreach (ArqPdvRzCrg objCRG in arquivo.RzCrgs)
                                {
                                    continuar = GravaPdvRzCrg(idRz, objCRG, arquivo.nomeArquivo);
                                    if (!continuar)
                                    {
                                        //Desfazer inserção
                                        DesfazerProcessamentoReducaoZ(idRz);
                                        return continuar;
                                    }
                                }

                                if (continuar)
                                {
                                    // Totalizer rows are written last.
                                    foreach (ArqPdvRzTotalizador objT in arquivo.RzTotalizadores)
                                    {
                                        continuar = GravaPdvRzTotalizador(idRz, objT, arquivo.nomeArquivo);
                                        if (!continuar)
                                        {
                                            //Desfazer inserção
                                            DesfazerProcessamentoReducaoZ(idRz);
                                            return continuar;
                                        }
                                    }
                                }
                            }
                        }
                        // Reached when every child write succeeded or when the lists were empty;
                        // keeps the highest reduction id, so 500 replaces a stored 480 but 470
                        // does not.
                        idsArquivosProcessados.IdPdvRz = (idRz > idsArquivosProcessados.IdPdvRz) ? idRz : idsArquivosProcessados.IdPdvRz;
                    }
                    else
                    {
                        // Reached when the header insert failed or its id was not positive.
                        GravaLogAviso($"Erro ao gravar o arquivo de Redução Z {arquivo.nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception at any stage is logged; rows already inserted are not removed on
                // this path.
                string aviso = $"Exceção ao gravar o arquivo de redução Z {arquivo.nomeArquivo}.";
                TrataExcecao(ex, aviso, true);
                GravaLogAviso(aviso);
            }
            // True only when the header and all child rows were stored.
            return continuar;
        }
        #endregion
        #endregion
    }
}
