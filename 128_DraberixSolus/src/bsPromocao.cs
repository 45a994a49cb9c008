/*
 * Manages promotions, each a header row in CDPROMOCAO with item rows in CDPROMOCAOITEM, and keeps
 * the PROMOCAO and CODPROMO columns of CDPRODUTOS in line with them. A product's promotion is
 * classed as current, expired or future by comparing item dates with the database server's clock.
 * atualizarPromocao chains those lookups and then either extends or closes an expired promotion.
 * Both of those write the header first, then the items, then the product rows through
 * UpdateProdutosPromocao. Open fills Tab and promocaoItem, and Save writes them back, replacing
 * all stored items. Each method catches its own exceptions, logs them, warns the user and returns
 * false, -1 or an empty object.
 */
using Draberix.Sql_Assistant;
using System;
using System.Collections.Generic;
using Draberix.Database;
using System.Data;
using Draberix.Class;
using Draberix.Dialog;
using Draberix.Solus.Enums;

namespace Draberix.Solus
{
    /// <summary>
    /// Every writing method shares the single SqlAssistant sa, and nested calls reuse it too
    /// (encerrarPromocao calls UpdateProdutosPromocao, which reconfigures sa). For that reason each
    /// write step calls sa.Clear() and sets sa.Table before adding fields.
    /// </summary>
    public class bsPromocao : mdlCrud
    {
        /// <summary>
        /// Connection given to the constructor; several methods instead query through
        /// Global.Dados.db.
        /// </summary>
        DatabaseConnection db;
        /// <summary>
        /// Builder for UPDATE and INSERT statements, shared with the bsCDPROMOCAOITEM objects
        /// created in Open and Save.
        /// </summary>
        SqlAssistant sa;
        /// <summary>
        /// Header edited through Open and Save; podeProrrogarPromocao also reads
        /// Tab.CARTAO_PROMOCAO from it to choose which class of promotions to test for conflicts.
        /// </summary>
        public CDPROMOCAO Tab = new CDPROMOCAO();
        /// <summary>
        /// Items of the promotion in Tab. Open adds to this list without clearing it first, and
        /// Save reinserts exactly these entries, so this list decides which items exist after Save.
        /// </summary>
        public List<CDPROMOCAOITEM> promocaoItem = new List<CDPROMOCAOITEM>();

        public bsPromocao(DatabaseConnection aDatabase)
        {
            db = aDatabase;
            // The builder runs against the same connection passed in, so its writes and db's reads
            // go to the same database.
            sa = new SqlAssistant(db);
        }

        /// <summary>
        /// Verifica se um produto está em alguma promoção
        /// </summary>
        /// <param name="codbarra">Código de barra do produto</param>
        /// <returns>True se o produto estiver em promoção</returns>
        public bool produtoEmPromocao(string codbarra)
        {
            // The promotion found is thrown away here; only the yes/no answer reaches the caller.
            CDPROMOCAO promocao = new CDPROMOCAO();
            return produtoEmPromocao(codbarra, ref promocao);
        }

        public bool produtoEmPromocao(string codbarra, ref CDPROMOCAO promocao)
        {
            // Without a category, only promotions in force right now count.
            return produtoEmPromocao(codbarra, ref promocao, enmTipoPromocao.VIGENTE);
        }


        /// <summary>
        /// Verifica se um produto está em alguma promoção
        /// </summary>
        /// <param name="codbarra">Código de barra do produto</param>
        /// <param name="tipoPromo">Tipo de promoção a ser verificada, Ex.:Vigente, vencida, em andamento, Todas</param>
        /// <returns>True se o produto estiver em promoção</returns>
        public bool produtoEmPromocao(string codbarra, ref CDPROMOCAO promocao, enmTipoPromocao tipoPromo)
        {
            try
            {
                // Server date-time formatted by the database layer and quoted, so every filter
                // below compares against the database server's clock and not the local machine's.
                String datasql = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime,
                    Global.Dados.db.DateTimeServer()));
                String whereCondicao = "";

                // Each category builds its own filter on the item's date window. Every filter also
                // requires the header STATUS to be 'AB'.
                switch (tipoPromo)
                {
                    case enmTipoPromocao.VIGENTE:
                        // Current: the item window contains now and the item status is 'AB' or
                        // null, or the item has no expiry and has already started. For example, an
                        // item running from day 1 to day 10 matches on day 5, and a no-expiry item
                        // that started on day 1 matches on any later day.
                        whereCondicao = @" WHERE P.STATUS = 'AB' AND ((I.DATADE <= " + datasql + @" AND I.DATAATE >=  " + datasql + @" AND (I.STATUS = 'AB' OR I.STATUS IS NULL)) OR
                                            (I.PROMO_SEM_VENC = 'S' AND I.DATADE <= " + datasql + ")) ";
                        break;

                    case enmTipoPromocao.VENCIDA:
                        // Expired: the item is explicitly 'AB', has an expiry ('N'), and its end
                        // is before now. An item with a null status is not picked up here,
                        // although the current filter accepts it.
                        whereCondicao = @" WHERE P.STATUS = 'AB' AND  I.STATUS = 'AB' AND I.PROMO_SEM_VENC = 'N' AND I.DATAATE <" + datasql;
                        break;

                    case enmTipoPromocao.FUTURA:
                        // Future: the item has not started yet, either with a window entirely
                        // after now or with no expiry and a later start.
                        whereCondicao = @" WHERE P.STATUS = 'AB' AND ((I.DATADE > " + datasql + @" AND I.DATAATE >  " + datasql + @" AND (I.STATUS = 'AB' OR I.STATUS IS NULL)) OR
                                            (I.PROMO_SEM_VENC = 'S' AND I.DATADE > " + datasql + ")) ";
                        break;

                    default: break;
                }

                // Ordered by item start date, so when several promotions match, the first row is
                // the one that starts earliest.
                String comandoSql = @" SELECT I.ID, P.CODPROMO, I.DATAATE, I.DATADE, I.CODBARRA, I.DESCRICAO, I.PRECOPROMO, I.PROMO_SEM_VENC, P.OBS 
                    FROM CDPROMOCAOITEM I
                    INNER JOIN CDPROMOCAO P ON I.CODPROMO = P.CODPROMO "
                        + whereCondicao + " AND I.CODBARRA = " + Global.Dados.dbu.QuotedStr(codbarra) + " " +
                        " ORDER BY I.DATADE";

                DataSet queryProduto = new DataSet();
                queryProduto = db.AsDataset(comandoSql);

                // Only the first row's CODPROMO is used. getPromocao then reloads that promotion
                // with all its items, replacing whatever object the caller passed by ref.
                if ((queryProduto.Tables.Count > 0) && (queryProduto.Tables[0].Rows.Count > 0))
                {
                    int codPromo = ConvertValue.ToInt("CODPROMO", queryProduto);
                    promocao = getPromocao(codPromo);
                    // getPromocao leaves TIPOPROMO unset, so the category that matched is recorded
                    // here.
                    promocao.TIPOPROMO = tipoPromo;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            catch (Exception ex)
            {
                // On error the result is false, the same as "not found", so callers cannot tell
                // the two apart.
                Global.logEv.Save("Erro ao determinar se o produto está em promoção! Src: " + ex.Source);
                Msg.Warning("Erro ao determinar se o produto está em promoção!");
                return false;
            }
        }

        /// <summary>
        /// Atualiza a promoção de um produto
        /// </summary>
        /// <param name="codBarra">Código de barra do produto</param>
        /// <param name="promo">Promoção atualizada</param>
        /// <param name="atualizouPromo">Atualização de promoção ocorreu</param>
        public bool atualizarPromocao(string codBarra, ref CDPROMOCAO promo, ref bool atualizouPromo)
        {
            // promo is reset first. If none of the lookups below finds anything, the caller gets
            // this empty object back, because produtoEmPromocao assigns promo only on a match.
            promo = new CDPROMOCAO();
            List<ralmefenConflito> lstConflitos = new List<ralmefenConflito>();
            // Becomes true only when the database was actually changed, meaning the promotion was
            // either extended or closed.
            atualizouPromo = false;
            // Set when the user declines the extension or when conflicts block it. It leads to the
            // promotion being closed.
            bool encerrar = false;

            try
            {
                //1- Verificar se o produto está em alguma promoção vigente
                if (!produtoEmPromocao(codBarra, ref promo, enmTipoPromocao.VIGENTE))
                {
                    //2- Se não estiver verificar se está em alguma promoção vencida
                    if (produtoEmPromocao(codBarra, ref promo, enmTipoPromocao.VENCIDA))
                    {
                        //Promoção vencida
                        //2.1- Se sim perguntar se o usuário deseja prorrogar
                        String strMsg = "Este produto pertence a promoção " + promo.CODPROMO.ToString() +
                            " que venceu em " + promo.DATAATE.ToShortDateString() + ".\n";

                        strMsg += "Deseja prorrogar a promoção até o dia de hoje?\n";

                        // The user's answer decides between extending and closing the expired
                        // promotion.
                        if (Msg.Question(strMsg))
                        {
                            //2.2- Se sim verificar se pode prorrogar até a data atual
                            DateTime dtHoje = Global.Dados.db.DateTimeServer();
                            // podeProrrogarPromocao overwrites promo.DATAATE with dtHoje before
                            // checking. If conflicts exist it shows them to the user and returns
                            // false.
                            if (podeProrrogarPromocao(promo, dtHoje, true))
                            {
                                //2.3- Se pode prorrogar, prorroga, e informa a promoção atual
                                if (prorrogarPromocao(promo.CODPROMO, dtHoje))
                                {
                                    // The local object is brought up to date by hand instead of
                                    // being reloaded, so the caller sees it as current and ending
                                    // today.
                                    promo.TIPOPROMO = enmTipoPromocao.VIGENTE;
                                    promo.DATAATE = dtHoje;
                                    atualizouPromo = true;
                                    return true;
                                }
                                else
                                {
                                    // encerrar stays false on this path, so the closing block
                                    // below is skipped. Control reaches the final return true with
                                    // atualizouPromo still false.
                                    Msg.Warning("Não foi possível prorrogar a promoção!");
                                }
                            }
                            else
                            {
                                //2.4- Se não pode prorrogar encerrar a promoção atual e informa que nenhuma promoção está vigente
                                encerrar = true;
                            }
                        }
                        else
                        {
                            //2.5- Se não quer prorrogar encerrar a promoção atual e informa que nenhuma promoção está vigente
                            encerrar = true;
                        }

                        //2.6- Se promoção vencida,encerrar promoção                       
                        if (encerrar)
                        {
                            // Closing marks the header and items with status 'BT'. After that,
                            // none of the lookups in this class matches them, since each requires
                            // 'AB'.
                            if (encerrarPromocao(promo.CODPROMO))
                            {
                                atualizouPromo = true;
                                return true;
                            }
                            else
                            {
                                Msg.Warning("Não foi possível encerrar a promoção!");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        //3- Situação: Nenhuma promoção está vigente e Não foi encontrada uma promoção vencida
                        //último teste informa se há alguma promoção futura para o produto
                        produtoEmPromocao(codBarra, ref promo, enmTipoPromocao.FUTURA);
                    }
                }
                // Reached when a current promotion was found, when only a future one or none
                // exists, or after a failed extension. promo then holds the current or future
                // promotion, or an empty object.
                return true;
            }
            catch (Exception ex)
            {
                // Only the exception's Source is logged, not its message.
                Global.logEv.Save("Erro ao atualizar a promoção do produto! Src: " + ex.Source);
                Msg.Warning("Erro ao atualizar a promoção do produto!"); // p/o user
                return false;
            }
        }

        /// <summary>
        /// Encerra uma promoção
        /// </summary>
        /// <param name="codPromo">código da promoção</param>
        /// <returns>True se encerrar normalmente</returns>
        public bool encerrarPromocao(int codPromo)
        {
            try
            {
                //fecha a promoção
                sa.Clear();
                // The three steps run in order: header, then items, then products. Each one runs
                // only if every earlier step returned true.
                sa.Table = "CDPROMOCAO";
                // 'BT' is some status other than 'AB', so the closed rows drop out of every lookup
                // that filters on STATUS = 'AB'.
                sa.AddField("STATUS", "BT");
                bool atualiza = sa.Update(" WHERE CODPROMO = " + codPromo.ToString());

                if (atualiza)
                {
                    //fecha os itens da promoção
                    sa.Clear();
                    sa.Table = "CDPROMOCAOITEM";
                    sa.AddField("STATUS", "BT");
                    // atualiza is already true at this point, so &= just takes the item update's
                    // result.
                    atualiza &= sa.Update(" WHERE CODPROMO = " + codPromo.ToString());

                    if (atualiza)
                    {
                        //atualiza os produtos da promoção
                        atualiza &= UpdateProdutosPromocao(codPromo);
                    }
                }
                return atualiza;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao encerrar a promoção do produto! Src: " + ex.Source);
                Msg.Warning("Erro ao encerrar a promoção do produto!"); // p/o user
                return false;
            }
        }

        /// <summary>
        /// Prorroga uma promoção
        /// </summary>
        public bool prorrogarPromocao(int codPromo, DateTime dtFimProrrogacao)
        {
            try
            {
                sa.Clear();
                // The header and every item of the promotion receive the same new end date,
                // formatted by the database layer.
                sa.Table = "CDPROMOCAO";
                sa.AddField("DATAATE", Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, dtFimProrrogacao));
                bool atualiza = sa.Update(" WHERE CODPROMO = " + codPromo.ToString());

                if (atualiza)
                {
                    sa.Clear();
                    sa.Table = "CDPROMOCAOITEM";
                    sa.AddField("DATAATE", Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, dtFimProrrogacao));
                    // The items are updated only if the header update succeeded, keeping them on
                    // the header's date.
                    atualiza &= sa.Update(" WHERE CODPROMO = " + codPromo.ToString());

                    if (atualiza)
                    {
                        //atualiza os produtos da promoção
                        atualiza &= UpdateProdutosPromocao(codPromo);
                    }
                }
                return atualiza;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao prorrogar a promoção do produto! Src: " + ex.Source);

                Msg.Warning("Erro ao prorrogar a promoção do produto!"); // p/o user

                return false;
            }
        }

        /// <summary>
        /// Checks whether moving promocao's end date to DtFim would overlap another open promotion
        /// of the same card class for any of its items.
        /// </summary>
        public bool podeProrrogarPromocao(CDPROMOCAO promocao, DateTime DtFim, bool exibirMsgConflito)
        {
            List<ralmefenConflito> lstConflitos = new List<ralmefenConflito>();

            try
            {
                bool pode = false;

                // Done before the checks so that existeConflitoPromocao compares against the
                // proposed end. The caller's object keeps this date even when the result is false.
                promocao.DATAATE = DtFim;

                // Conflicts from every item's barcode collect in one list. The bool returned by
                // existeConflitoPromocao is ignored, and the list's size decides.
                for (Int32 i = 0; (i < promocao.ITENS.Count); i++)
                {
                    // The card or non-card class comes from this instance's Tab, not from the
                    // promotion being tested.
                    existeConflitoPromocao(promocao, promocao.ITENS[i].CODBARRA, ref lstConflitos, Tab.CARTAO_PROMOCAO);
                }

                // For example, a promotion with two items where one barcode overlaps one other
                // promotion gives one entry, so pode stays false and the message is shown if
                // requested.
                if (lstConflitos.Count > 0)
                {
                    if (exibirMsgConflito)
                        mostraErroConflito(lstConflitos, "prorrogar a promoção");
                }
                else
                    pode = true;

                return pode;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao verificar se a promoção pode ser prorrogada! Src: " + ex.Source);
                Msg.Warning("Erro ao verificar se a promoção pode ser prorrogada!");

                return false;
            }
        }

        /// <summary>
        /// Determina se uma promoção em andamento conflita com uma promoção existente no Banco de dados
        /// </summary>
        /// <param name="promocao">Objeto da promoção</param>
        /// <param name="codBarra">Código de barra do produto</param>
        /// <param name="lstConflitos">Lista dos conflitos</param>
        /// <returns>Se existe, true, se não false</returns>
        public bool existeConflitoPromocao(CDPROMOCAO promocao, string codBarra, ref List<ralmefenConflito> lstConflitos, bool cartaoPromocao)
        {
            bool promo_sem_venc = false;
            // Same check as below; the no-expiry flag of the last row read is discarded.
            return existeConflitoPromocao(promocao, codBarra, ref lstConflitos, ref promo_sem_venc, cartaoPromocao);
        }

        /// <summary>
        /// Determina se uma promoção em andamento conflita com uma promoção existente no Banco de dados
        /// </summary>
        /// <param name="promocao">Objeto da promoção</param>
        /// <param name="codBarra">Código de barra do produto</param>
        /// <param name="lstConflitos">Lista dos conflitos</param>
        /// <returns>Se existe, true, se não false</returns>
        public bool existeConflitoPromocao(CDPROMOCAO promocao, string codBarra, ref List<ralmefenConflito> lstConflitos, ref bool promo_sem_venc, bool cartaoPromocao)
        {
            String sql = "";

            try
            {
                // Finds every other promotion containing the same barcode whose item is 'AB' or
                // null and whose header card flag matches the class asked for. The header STATUS
                // is not part of this filter.
                sql =
                    @" SELECT * 
                        FROM CDPROMOCAO AS P 
                        INNER JOIN CDPROMOCAOITEM AS I ON I.CODPROMO = P.CODPROMO
                        WHERE I.CODBARRA = " + Global.Dados.dbu.QuotedStr(codBarra) + " AND " +
                        @"I.CODPROMO !=  " + promocao.CODPROMO.ToString() + @" AND (I.STATUS = 'AB' OR I.STATUS IS NULL) AND P.CARTAO_PROMOCAO" + (cartaoPromocao ? @" = 'S' " : @" <> 'S' ");

                DataSet dbQryExistePromo = Global.Dados.db.AsDataset(sql);

                // Each row found is tested for date overlap with promocao's DATADE to DATAATE.
                // Rows that do not overlap are not reported.
                if ((dbQryExistePromo.Tables.Count != 0) && (dbQryExistePromo.Tables[0].Rows.Count != 0))
                {
                    bool existe = false;
                    for (int i = 0; i < dbQryExistePromo.Tables[0].Rows.Count; i++)
                    {
                        decimal preco;
                        DateTime DtInicio;
                        DateTime DtFim;
                        Int32 codpromo;
                        string descricao;

                        //converte valor
                        preco = ConvertValue.ToDecimal("PRECOPROMO", i, dbQryExistePromo);

                        //obter datas
                        DtInicio = ConvertValue.ToDateTime("DATADE", i, dbQryExistePromo);
                        DtFim = ConvertValue.ToDateTime("DATAATE", i, dbQryExistePromo);
                        // The ref argument is overwritten on each row, so after the loop it holds
                        // the value from the last row read.
                        promo_sem_venc = ConvertValue.ToBool("PROMO_SEM_VENC", i, dbQryExistePromo);

                        codpromo = ConvertValue.ToInt("CODPROMO", i, dbQryExistePromo);
                        descricao = ConvertValue.ToString("DESCRICAO", i, dbQryExistePromo);

                        //transforma todas as datas que não tem data final em maxvalue
                        if (transformaDatasDias(DtInicio, DtFim, promo_sem_venc, promocao.DATADE, promocao.DATAATE))
                        {
                            // Reached when transformaDatasDias reports that the row's range and
                            // the new range share at least one day.
                            ralmefenConflito aConflito = new ralmefenConflito();

                            aConflito.CODBARRA = codBarra;
                            aConflito.CODPROMO = codpromo;
                            aConflito.DESCRICAO = descricao;
                            aConflito.DTATE = DtFim;
                            aConflito.DTDE = DtInicio;
                            aConflito.PRECOPROMO = preco;

                            // Entries are appended to the caller's list, so conflicts found
                            // earlier for other barcodes stay in it.
                            lstConflitos.Add(aConflito);
                            existe = true;
                        }
                    }

                    // The whole list is re-sorted by conflict start date, including entries from
                    // earlier calls.
                    lstConflitos.Sort((a, b) => (a.DTDE.CompareTo(b.DTDE)));

                    // Reflects only the rows of this call, even if the list already held
                    // conflicts.
                    return (existe);
                }
                return false;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao determinar se o produto está em promoção! Src: " + ex.Source);
                Msg.Warning("Erro ao determinar se o produto está em promoção!");
                return false;
            }
        }

        /// <summary>
        /// Despite its name, this returns whether two date ranges overlap. Each date becomes a
        /// score of Year*365.242199 + Month*30.4368499 + Day, which ignores time of day.
        /// </summary>
        public bool transformaDatasDias(DateTime dtInicioExistente, DateTime dtFimExistente, bool SemDataFinal, DateTime dtInicioNova, DateTime dtFimNova)
        {
            DateTime datainicio = dtInicioNova;
            DateTime datafim = dtFimNova;

            // An existing promotion without expiry is treated as open-ended. The new range's own
            // end date is used as given.
            if (SemDataFinal)
                dtFimExistente = DateTime.MaxValue;

            // The scores only need to keep calendar order. For example, the last day of a month
            // scores about 0.437 below the first day of the next month, and the same holds across
            // a year boundary.
            double aaIniEx = (dtInicioExistente.Year * 365.242199) + (dtInicioExistente.Month * 30.4368499) + dtInicioExistente.Day;
            double aaFimEx = (dtFimExistente.Year * 365.242199) + (dtFimExistente.Month * 30.4368499) + dtFimExistente.Day;

            double aaIniNv = (datainicio.Year * 365.242199) + (datainicio.Month * 30.4368499) + datainicio.Day;
            double aaFimNv = (datafim.Year * 365.242199) + (datafim.Month * 30.4368499) + datafim.Day;

            // The four cases are: the existing range starts inside the new one and ends at or
            // after its end; the existing range covers the whole new one; it starts before and
            // ends inside; or it lies fully inside. Comparisons are inclusive, so sharing a single
            // day counts. For example, existing days 5 to 20 against new days 10 to 15 hits the
            // second case. An existing range ending on day 4 fails all four, because each requires
            // its end to be at least the new start.
            if (aaIniEx >= aaIniNv && aaIniEx <= aaFimNv && aaFimEx >= aaIniNv && aaFimEx >= aaFimNv)
                return true;
            else if (aaIniEx <= aaIniNv && aaIniEx <= aaFimNv && aaFimEx >= aaIniNv && aaFimEx >= aaFimNv)
                return true;
            else if (aaIniEx <= aaIniNv && aaIniEx <= aaFimNv && aaFimEx >= aaIniNv && aaFimEx <= aaFimNv)
                return true;
            else if (aaIniEx >= aaIniNv && aaIniEx <= aaFimNv && aaFimEx >= aaIniNv && aaFimEx <= aaFimNv)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Atualiza os produtos da tabela de produtos que pertencem a uma promoção
        /// </summary>
        /// <param name="CodPromo">Código da promoção</param>
        public bool UpdateProdutosPromocao(int CodPromo)
        {
            try
            {
                //obtem data e hora atual do sistema
                String data = Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, Global.Dados.db.DateTimeServer());
                String hora = Global.Dados.db.getDbDateValue(enmTypeDateField.Time, Global.Dados.db.DateTimeServer());

                string sqlItens = "";
                // All barcodes of the promotion are read, whatever each item's status.
                sqlItens = "SELECT CODBARRA FROM CDPROMOCAOITEM WHERE CODPROMO = " + CodPromo.ToString();

                DataSet dbCdPromoItem = Global.Dados.db.AsDataset(sqlItens);

                // A failed product update makes the result false, but the loop still goes on to
                // the remaining barcodes.
                bool atualiza = true;
                // After one barcode's current promotion turns out to be CodPromo itself, no more
                // lookups are made. Every later row is then written with PROMOCAO 'S' and CODPROMO
                // set to CodPromo. For example, with barcodes A, B and C, if A's current promotion
                // is CodPromo, then B and C are linked to it without being queried.
                bool updateProduto = true;
                bool promocao = false;

                if (dbCdPromoItem.Tables.Count != 0)
                {
                    for (int i = 0; i < dbCdPromoItem.Tables[0].Rows.Count; i++)
                    {
                        string CodBarra = ConvertValue.ToString("CODBARRA", i, dbCdPromoItem);

                        // CodigoPromocao is reset to CodPromo on each row, which is the value the
                        // unqueried rows keep.
                        int CodigoPromocao = CodPromo;

                        if (updateProduto)
                        {
                            // Returns the code of a current promotion for the barcode, or -1 when
                            // there is none or the lookup failed.
                            CodigoPromocao = getCodPromocaoVigente(CodBarra);

                            if (CodigoPromocao > -1)
                            {
                                promocao = true;

                                if (CodigoPromocao == CodPromo)
                                    updateProduto = false;
                            }
                            else
                            {
                                promocao = false;
                            }
                        }

                        // Every row is touched whether or not its flag changes. QTDEETIQ is set to
                        // 1 and the change date and time stamps are set to the server time read
                        // above.
                        sa.Clear();
                        sa.Table = "CDPRODUTOS";
                        sa.AddField("QTDEETIQ", 1);
                        sa.AddField("DTALTER", data);
                        sa.AddField("DTALTERPRECO", data);
                        sa.AddField("HRALTER", hora);
                        sa.AddField("HRALTERPRECO", hora);

                        // When no current promotion exists, the product's link is cleared.
                        if ((promocao) && (CodigoPromocao > -1))
                        {
                            sa.AddField("PROMOCAO", "S");
                            sa.AddField("CODPROMO", CodigoPromocao);
                        }

                        else
                        {
                            sa.AddField("PROMOCAO", "N");
                            sa.AddField("CODPROMO", null);
                        }
                        // The update matches the product by barcode, so every CDPRODUTOS row with
                        // that barcode is affected.
                        atualiza &= sa.Update(" WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(CodBarra));
                    }
                }
                return (atualiza);
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao atualizar os produtos da promoção " + CodPromo.ToString() + "! Src: " + ex.Source);
                Msg.Warning("Erro ao atualizar os produtos da promoção " + CodPromo.ToString()); // p/o user
                return false;
            }
        }

        /// <summary>
        /// Atualiza os produtos da tabela de produtos que foram removidos de uma promoção
        /// </summary>
        /// <param name="lstProdsRemovidos">Itens removidos da promoção</param>
        public bool UpdateProdutosRemovidos(List<CDPROMOCAOITEM> lstProdsRemovidos)
        {
            // Declared outside the try block so the catch block can name the promotion in its
            // message.
            int promocao = 0;

            try
            {
                // An empty list needs no work and counts as success.
                if (lstProdsRemovidos.Count > 0)
                {
                    // Only the first item's CODPROMO is used. Products are matched against that
                    // code even if later items carry a different one.
                    promocao = lstProdsRemovidos[0].CODPROMO;
                    //obtem data e hora atual do sistema
                    String data = Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, Global.Dados.db.DateTimeServer());
                    String hora = Global.Dados.db.getDbDateValue(enmTypeDateField.Time, Global.Dados.db.DateTimeServer());

                    bool pertenceAPromocao = false;

                    // Builds the IN list from every removed barcode, each passed through
                    // QuotedStr. For two barcodes the text becomes " AND CODBARRA IN (x,y," before
                    // the trim below.
                    string codBarrasProd = " AND CODBARRA IN (";
                    for (int i = 0; i < lstProdsRemovidos.Count; i++)
                    {
                        codBarrasProd = codBarrasProd + Global.Dados.dbu.QuotedStr(lstProdsRemovidos[i].CODBARRA) + ",";
                    }

                    // Drops the trailing comma and closes the list.
                    codBarrasProd = codBarrasProd.Substring(0, codBarrasProd.Length - 1) + ")";
                    // Only products still linked to this promotion are revisited. Products already
                    // pointing elsewhere are left alone.
                    string sqlItens = "SELECT CODBARRA FROM CDPRODUTOS WHERE CODPROMO = " + promocao.ToString() + codBarrasProd;

                    DataSet dbCdPromoItem = Global.Dados.db.AsDataset(sqlItens);

                    bool atualiza = true;

                    if (dbCdPromoItem.Tables.Count != 0)
                    {
                        for (int i = 0; i < dbCdPromoItem.Tables[0].Rows.Count; i++)
                        {
                            int CodigoPromocao = promocao;
                            string CodBarra = ConvertValue.ToString("CODBARRA", i, dbCdPromoItem);

                            // Each product's current promotion is looked up fresh, so a product
                            // also in another current promotion stays flagged with that one.
                            CodigoPromocao = getCodPromocaoVigente(CodBarra);

                            if (CodigoPromocao > -1)
                            {
                                pertenceAPromocao = true;
                            }
                            else
                            {
                                pertenceAPromocao = false;
                            }

                            // Same product update as in UpdateProdutosPromocao: label count set to
                            // 1, change stamps set, and the promotion flag set or cleared.
                            sa.Clear();
                            sa.Table = "CDPRODUTOS";
                            sa.AddField("QTDEETIQ", 1);
                            sa.AddField("DTALTER", data);
                            sa.AddField("DTALTERPRECO", data);
                            sa.AddField("HRALTER", hora);
                            sa.AddField("HRALTERPRECO", hora);

                            if (pertenceAPromocao)
                            {
                                sa.AddField("PROMOCAO", "S");
                                sa.AddField("CODPROMO", CodigoPromocao);
                            }

                            else
                            {
                                sa.AddField("PROMOCAO", "N");
                                sa.AddField("CODPROMO", null);
                            }
                            atualiza &= sa.Update(" WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(CodBarra));
                        }
                    }
                    return (atualiza);
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao atualizar os produtos removidos da promoção " + promocao.ToString() + "! Src: " + ex.Source);
                Msg.Warning("Erro ao atualizar os produtos removidos da promoção " + promocao.ToString()); // p/o user
                return false;
            }
        }

        /// <summary>
        /// Carrega uma promoção de acordo com o código passado como parâmetro
        /// </summary>
        /// <param name="codPromo">Código da promoção a ser carregada</param>
        /// <returns>A promoção carregada</returns>
        public CDPROMOCAO getPromocao(int codPromo)
        {
            string strModificado;
            try
            {
                // The filter is by code only, with no date or status condition, so every item of
                // the promotion is loaded.
                strModificado = " WHERE I.CODPROMO = " + codPromo.ToString();

                String datasql = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime,
                    Global.Dados.db.DateTimeServer()));

                // Besides the basic item fields, this reads the percentage, type, pay and take
                // quantities, and the take-2 and take-3 prices for each item.
                String comandoSql = @" SELECT I.ID, P.CODPROMO, I.DATAATE, I.DATADE, I.CODBARRA, I.DESCRICAO, I.PRECOPROMO, I.PROMO_SEM_VENC, P.OBS, 
                    I.TipoPromocao, I.PERCENTUAL, i.TipoPromocao, i.QuantidadePagar, i.QuantidadeLevar, i.PRECO_SE_LEVAR_2, i.PRECO_SE_LEVAR_3
                    FROM CDPROMOCAOITEM I
                    INNER JOIN CDPROMOCAO P ON I.CODPROMO = P.CODPROMO " + strModificado;

                DataSet qryPromocao = db.AsDataset(comandoSql);
                CDPROMOCAO promo = new CDPROMOCAO();

                // With no rows, the object is returned as constructed; CODPROMO and ITENS are not
                // set by this method.
                if ((qryPromocao.Tables.Count > 0) && (qryPromocao.Tables[0].Rows.Count > 0))
                {
                    // The header's dates and no-expiry flag come from the first item row, since
                    // the query reads the item columns rather than the header's.
                    DateTime dtDe = ConvertValue.ToDateTime("DATADE", qryPromocao);
                    DateTime dtAte = ConvertValue.ToDateTime("DATAATE", qryPromocao);
                    bool bSemVenc = ConvertValue.ToBool("PROMO_SEM_VENC", qryPromocao);

                    promo.DATAATE = dtAte;
                    promo.DATADE = dtDe;
                    promo.PROMO_SEM_VENC = bSemVenc;
                    promo.CODPROMO = codPromo;
                    promo.OBS = ConvertValue.ToString("OBS", qryPromocao);
                    promo.ITENS = new List<CDPROMOCAOITEM>();

                    for (int i = 0; i < qryPromocao.Tables[0].Rows.Count; i++)
                    {
                        CDPROMOCAOITEM aItem = new CDPROMOCAOITEM();

                        aItem.CODBARRA = ConvertValue.ToString("CODBARRA", i, qryPromocao);
                        aItem.DESCRICAO = ConvertValue.ToString("DESCRICAO", i, qryPromocao);
                        aItem.IDITEM = ConvertValue.ToInt("ID", i, qryPromocao);
                        aItem.PRECOPROMOCIONAL = ConvertValue.ToDecimal("PRECOPROMO", i, qryPromocao);
                        aItem.PERCENTUAL = ConvertValue.ToDecimal("PERCENTUAL", i, qryPromocao);
                        // The stored integer is cast straight to the enum.
                        aItem.TipoPromocao = (Enums.enmTipoPromocao)ConvertValue.ToInt("TipoPromocao", i, qryPromocao);
                        aItem.QuantidadePagar = ConvertValue.ToDecimal("QuantidadePagar", i, qryPromocao);
                        aItem.QuantidadeLevar = ConvertValue.ToDecimal("QuantidadeLevar", i, qryPromocao);
                        aItem.PRECO_SE_LEVAR_2 = ConvertValue.ToDecimal("PRECO_SE_LEVAR_2", i, qryPromocao);
                        aItem.PRECO_SE_LEVAR_3 = ConvertValue.ToDecimal("PRECO_SE_LEVAR_3", i, qryPromocao);

                        promo.ITENS.Add(aItem);
                    }
                }
                return promo;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao carregar a promoção! Src: " + ex.Source);
                Msg.Warning("Erro ao carregar a promoção!");
                return new CDPROMOCAO();
            }
        }

        /// <summary>
        /// Lista todas as promoções de acordo com o código de tipo passado, e caso seja selecionado "ENUMTODOS" o métodovai retornar, todas as promoções vencidas,futuras e em vigência
        /// </summary>
        /// <param name="tipoPromo">Código do tipo de promoção</param>
        /// <returns>A promoção carregada</returns>
        public List<CDPROMOCAO> getPromocoes(enmTipoPromocao tipoPromo)
        {
            // Groups item rows into one CDPROMOCAO per promotion, using the same category filters
            // as produtoEmPromocao.
            List<CDPROMOCAO> listaPromocao = new List<CDPROMOCAO>();

            try
            {
                String whereCondicao = "";
                string dataAtualSql = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, Global.Dados.db.DateTimeServer()));

                switch (tipoPromo)
                {
                    case enmTipoPromocao.VIGENTE:
                        whereCondicao = @" WHERE P.STATUS = 'AB' AND ((I.DATADE <= " + dataAtualSql + @" AND I.DATAATE >=  " + dataAtualSql + @" AND (I.STATUS = 'AB' OR I.STATUS IS NULL)) OR
                                            (I.PROMO_SEM_VENC = 'S' AND I.DATADE <= " + dataAtualSql + ")) ";
                        break;

                    case enmTipoPromocao.VENCIDA:
                        whereCondicao = @" WHERE P.STATUS = 'AB' AND I.STATUS = 'AB' AND I.PROMO_SEM_VENC = 'N' AND I.DATAATE <" + dataAtualSql;
                        break;

                    case enmTipoPromocao.FUTURA:
                        whereCondicao = @" WHERE P.STATUS = 'AB' AND ((I.DATADE > " + dataAtualSql + @" AND I.DATAATE >  " + dataAtualSql + @" AND (I.STATUS = 'AB' OR I.STATUS IS NULL)) OR
                                            (I.PROMO_SEM_VENC = 'S' AND I.DATADE > " + dataAtualSql + ")) ";
                        break;

                    default: break;
                }

                // Ordering by CODPROMO keeps each promotion's items adjacent, which the grouping
                // loop below depends on.
                String comandoSql = @" SELECT I.ID, P.CODPROMO, I.DATAATE, I.DATADE, I.CODBARRA, I.DESCRICAO, I.PRECOPROMO, I.PROMO_SEM_VENC, P.OBS 
                    FROM CDPROMOCAOITEM I
                    INNER JOIN CDPROMOCAO P ON I.CODPROMO = P.CODPROMO "
                + whereCondicao + " ORDER BY I.CODPROMO";

                DataSet qryPromocao = new DataSet();
                qryPromocao = db.AsDataset(comandoSql);
                // Holds the previous row's code. Starting at -1 makes the first row open a new
                // group.
                int codPromo = -1;

                if ((qryPromocao.Tables.Count > 0) && (qryPromocao.Tables[0].Rows.Count > 0))
                {
                    Int32 codigoPromo = -1;

                    CDPROMOCAO promocao = null;

                    for (int i = 0; i < qryPromocao.Tables[0].Rows.Count; i++)
                    {
                        codigoPromo = ConvertValue.ToInt("CODPROMO", i, qryPromocao);

                        // A change of code closes the group being built and starts a new one.
                        if (codPromo != codigoPromo)
                        {
                            if (promocao != null)
                                listaPromocao.Add(promocao);

                            promocao = new CDPROMOCAO();

                            // The new group's dates and flag are taken from its first item row.
                            DateTime dtDe = ConvertValue.ToDateTime("DATADE", i, qryPromocao);
                            DateTime dtAte = ConvertValue.ToDateTime("DATAATE", i, qryPromocao);
                            bool bSemVenc = ConvertValue.ToBool("PROMO_SEM_VENC", i, qryPromocao);

                            promocao.DATAATE = dtAte;
                            promocao.DATADE = dtDe;
                            promocao.PROMO_SEM_VENC = bSemVenc;
                            // Every promotion returned is tagged with the category that was asked
                            // for.
                            promocao.TIPOPROMO = tipoPromo;
                            promocao.CODPROMO = codigoPromo;
                            promocao.OBS = ConvertValue.ToString("OBS", i, qryPromocao);
                            promocao.ITENS = new List<CDPROMOCAOITEM>();
                        }

                        CDPROMOCAOITEM aItem = new CDPROMOCAOITEM();
                        aItem.CODBARRA = ConvertValue.ToString("CODBARRA", i, qryPromocao);
                        aItem.DESCRICAO = ConvertValue.ToString("DESCRICAO", i, qryPromocao);
                        aItem.IDITEM = ConvertValue.ToInt("ID", i, qryPromocao);
                        // Only the basic item fields are filled here, unlike in getPromocao.
                        aItem.PRECOPROMOCIONAL = ConvertValue.ToDecimal("PRECOPROMO", i, qryPromocao);

                        // For example, rows with codes 3, 3 and 5 produce two promotions, holding
                        // two items and one item.
                        promocao.ITENS.Add(aItem);

                        //guarda aqui o código anterior da promoção
                        codPromo = codigoPromo;

                        // The loop adds a group only when the code changes, so the final group is
                        // added on the last row.
                        if (i == (qryPromocao.Tables[0].Rows.Count - 1))
                            listaPromocao.Add(promocao);
                    }
                }
                return listaPromocao;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao determinar se o produto está em promoção! Src: " + ex.Source);
                Msg.Warning("Erro ao determinar se o produto está em promoção!");

                return new List<CDPROMOCAO>();
            }
        }

        /// <summary>
        /// Uses the same current-promotion filter as produtoEmPromocao, but without ORDER BY. If
        /// several promotions match, whichever row comes first is used.
        /// </summary>
        private int getCodPromocaoVigente(string codBarra)
        {
            try
            {
                int codPromocao = -1;
                String datasql =
                    Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, Global.Dados.db.DateTimeServer()));

                // The barcode condition is appended after the date filter, so the filter's outer
                // parentheses keep the OR from swallowing it.
                String whereCondicao = @" WHERE P.STATUS = 'AB' AND ((I.DATADE <= " + datasql + @" AND I.DATAATE >=  " + datasql +
                    @" AND (I.STATUS = 'AB' OR I.STATUS IS NULL)) OR (I.PROMO_SEM_VENC = 'S' AND I.DATADE <= " + datasql + ")) " +
                    @"AND I.CODBARRA = " + Global.Dados.dbu.QuotedStr(codBarra);

                String comandoSql = @" SELECT P.CODPROMO FROM CDPROMOCAOITEM I
                    INNER JOIN CDPROMOCAO P ON I.CODPROMO = P.CODPROMO "
                + whereCondicao;

                DataSet queryProduto = new DataSet();
                queryProduto = db.AsDataset(comandoSql);

                if ((queryProduto.Tables.Count > 0) && (queryProduto.Tables[0].Rows.Count > 0))
                {
                    codPromocao = ConvertValue.ToInt("CODPROMO", queryProduto);
                }

                // -1 means no current promotion.
                return codPromocao;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao carregar o código da promoção vigente do produto " +
                    codBarra + "! Src: " + ex.Source);
                Msg.Warning("Erro ao carregar o código da promoção vigente do produto " + codBarra + "!");
                return -1;
            }
        }

        /// <summary>
        /// Retira os conflitos repetidos e coloca-os em uma lista simples
        /// </summary>
        /// <param name="lstConflitos">Lista de conflitos</param>
        /// <returns>Lista resultante</returns>
        private List<int> normatizaConflitos(List<ralmefenConflito> lstConflitos)
        {
            // Removes repeated promotion codes while keeping their first-seen order. Since the
            // conflict list is sorted by start date, codes come out in order of their earliest
            // conflicting start.
            try
            {
                List<int> lstConflitosInt = new List<int>();

                for (int i = 0; i < lstConflitos.Count; i++)
                {
                    if (lstConflitosInt.IndexOf(lstConflitos[i].CODPROMO) == -1)
                        lstConflitosInt.Add(lstConflitos[i].CODPROMO);
                }

                return lstConflitosInt;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao normatizar a lista de conflitos! Src: " + ex.Source);
                Msg.Warning("Erro ao normatizar a lista de conflitos!");
                return new List<int>();
            }
        }

        /// <summary>
        /// Mostra erro de conflito de promoção
        /// </summary>
        /// <param name="lstConflitos">Lista de Conflitos</param>
        public void mostraErroConflito(List<ralmefenConflito> lstConflitos, string operacao)
        {
            try
            {
                String strConflitos = "";

                // The message lists each conflicting promotion once, no matter how many barcodes
                // clash with it.
                List<int> listaInt = normatizaConflitos(lstConflitos);

                // A single code gets the singular wording. With an empty list, the else branch
                // reads listaInt[-1], which throws, and the catch shows the generic error instead.
                if (listaInt.Count == 1)
                    strConflitos = "Não é possível " + operacao + " devido a conflito com a promoção " + listaInt[0].ToString() + ".";
                else
                {
                    strConflitos = "Não é possível " + operacao + " devido a conflitos com as promoções :\n";
                    // Every code except the last is followed by a comma. A line break is added
                    // after each nonzero index that is a multiple of 10, so with 12 codes the
                    // break follows the eleventh.
                    for (int i = 0; i < listaInt.Count - 1; i++)
                    {
                        strConflitos = strConflitos + listaInt[i].ToString() + ",";
                        if ((i != 0))
                            if (i % 10 == 0)
                                strConflitos += "\n";
                    }
                    // The last code ends the sentence with a period instead of a comma.
                    strConflitos = strConflitos + listaInt[listaInt.Count - 1] + ".";
                }
                Msg.Warning(strConflitos);
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao exibir mensagem de conflito de promoções! Src: " + ex.Source);
                Msg.Warning("Erro ao exibir mensagem de conflito de promoções!");
            }
        }

        /// <summary>
        /// Verifica se um item existe na promoção
        /// </summary>
        /// <param name="CodBarra">Código de barra do produto em verificação</param>
        /// <returns>True se já existir</returns>
        public bool ItemExiste(string CodBarra)
        {
            try
            {
                // Checks only the in-memory promocaoItem list, not the database, using an exact,
                // case-sensitive string comparison.
                for (int i = 0; i < promocaoItem.Count; i++)
                {
                    if (CodBarra == promocaoItem[i].CODBARRA)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao verificar a existência do produto " + CodBarra + " na promoção! Src: " + ex.Source);
                Msg.Warning("Erro ao verificar a existência do produto " + CodBarra + " na promoção!");
                return false;
            }
        }

        public override void Open(int id)
        {
            try
            {
                // If no header row exists, Tab and promocaoItem are left as they were.
                DataSet qryPromocao = db.AsDataset(" Select * from CDPROMOCAO where CODPROMO = " + id.ToString());

                if ((qryPromocao.Tables.Count != 0) && (qryPromocao.Tables[0].Rows.Count != 0))
                {
                    Tab.CODPROMO = ConvertValue.ToInt("CODPROMO", qryPromocao);
                    Tab.DATADE = ConvertValue.ToDateTime("DATADE", qryPromocao);
                    Tab.DATAATE = ConvertValue.ToDateTime("DATAATE", qryPromocao);
                    Tab.OBS = ConvertValue.ToString("OBS", qryPromocao);
                    Tab.STATUS = ConvertValue.ToString("STATUS", qryPromocao);
                    Tab.PROMO_SEM_VENC = ConvertValue.ToBool("PROMO_SEM_VENC", qryPromocao);
                    Tab.CARTAO_PROMOCAO = ConvertValue.ToBool("CARTAO_PROMOCAO", qryPromocao);

                    // Each item is then loaded again by ID through bsCDPROMOCAOITEM, which shares
                    // this object's connection and builder. That is one query per item.
                    DataSet qryPromocaoItem = db.AsDataset(@"SELECT * FROM CDPROMOCAOITEM WHERE CODPROMO = " + id.ToString());

                    if (qryPromocaoItem.Tables.Count != 0)
                    {
                        for (int i = 0; i < qryPromocaoItem.Tables[0].Rows.Count; i++)
                        {
                            bsCDPROMOCAOITEM b = new bsCDPROMOCAOITEM(db, sa);
                            b.Open(ConvertValue.ToInt("ID", i, qryPromocaoItem));
                            // The loaded item is appended to whatever promocaoItem already holds.
                            promocaoItem.Add(b.Tab);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao abrir a promoção " + id.ToString() + "! Src: " + ex.Source);
                Msg.Warning("Erro ao abrir a promoção " + id.ToString() + "!"); // p/o user
            }
        }

        public override bool Save(enmCrud tp)
        {
            try
            {
                sa.Clear();
                sa.Table = "CDPROMOCAO";
                // Header fields come from Tab; dates are written with the DateTime field type.
                sa.AddField("DATADE",enmTypeDateField.DateTime, Tab.DATADE);

                // A no-expiry promotion stores a null end date in the header. Its items still
                // receive Tab.DATAATE below.
                if (Tab.PROMO_SEM_VENC)
                    sa.AddField("DATAATE", null);
                else
                    sa.AddField("DATAATE",enmTypeDateField.DateTime, Tab.DATAATE);

                sa.AddField("OBS", Tab.OBS);
                sa.AddField("STATUS", Tab.STATUS);
                sa.AddField("PROMO_SEM_VENC", Tab.PROMO_SEM_VENC);
                sa.AddField("CARTAO_PROMOCAO", Tab.CARTAO_PROMOCAO);

                int codigoNovaPromo = 0;

                bool atualiza;

                // An insert returns the generated CODPROMO through the out parameter. It is copied
                // into Tab so the items below link to the new header.
                if (tp == enmCrud.Insert)
                {
                    atualiza = sa.Insert(out codigoNovaPromo, "CODPROMO");
                    Tab.CODPROMO = codigoNovaPromo;
                }
                else
                {
                    // An update relies on Tab.CODPROMO already identifying an existing header, as
                    // Open or an earlier insert leaves it.
                    atualiza = sa.Update(" where CODPROMO = " + Tab.CODPROMO.ToString());
                }

                if (atualiza)
                {
                    // Every stored item of the promotion is deleted and promocaoItem is inserted
                    // again, so an item missing from the list is gone after Save. Save itself does
                    // not touch CDPRODUTOS.
                    atualiza &= db.ToModify("DELETE FROM CDPROMOCAOITEM WHERE CODPROMO = " + Tab.CODPROMO.ToString());

                    if (atualiza)
                    {
                        for (int i = 0; i < promocaoItem.Count; i++)
                        {
                            // Each item is given the header's code, dates, no-expiry flag and
                            // status, because the lookups filter on these item columns.
                            promocaoItem[i].CODPROMO = Tab.CODPROMO;
                            promocaoItem[i].DATAATE = Tab.DATAATE;
                            promocaoItem[i].DATADE = Tab.DATADE;
                            promocaoItem[i].PROMO_SEM_VENC = Tab.PROMO_SEM_VENC;
                            promocaoItem[i].STATUS = Tab.STATUS;
                            // A fresh item object is created per row, sharing this object's
                            // connection and builder, and filled from the list entry through
                            // Assign.
                            bsCDPROMOCAOITEM b = new bsCDPROMOCAOITEM(db, sa);
                            b.Tab.Assign(promocaoItem[i]);
                            // A failed item insert makes the result false, but the remaining items
                            // are still inserted.
                            atualiza &= b.Save(enmCrud.Insert);
                        }
                    }
                }
                return atualiza;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao salvar a promoção! Src: " + ex.Source);
                Msg.Warning("Erro ao salvar a promoção!"); // p/o user
                return false;
            }
        }
    }
}
