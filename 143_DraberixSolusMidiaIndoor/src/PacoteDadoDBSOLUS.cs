/*
 * Moves a product and category package between databases as an XML file. SalvarPacoteXml reads
 * data from the connection given to the constructor and serializes it to a path. That data is the
 * active media products, their current promotions, and the genres, groups and subgroups those
 * products use. CarregarPacoteXml deserializes such a file on a worker thread and writes it into
 * Global.db one table at a time: products, then genres, then groups, then subgroups. Each table is
 * either wiped and refilled or merged by code, and the import date is then stamped in cfg_modulo.
 * The load reports progress, results and completion through the UI dispatcher and the
 * finishedProcess field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Database;
using System.Data;
using Draberix.Sql_Assistant;
using System.Windows.Forms;
using System.Windows;
using Draberix.Serialization;
using System.IO;
using System.Threading;
using Draberix.Class;
using System.Windows.Controls;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Holds the source connection for the export and a completion flag for the background import;
    /// the two public methods share no other state.
    /// </summary>
    public class PacoteDadoDBSOLUS
    {
        /// <summary>
        /// Read-side connection used only by SalvarPacoteXml; CarregarPacoteXml writes through
        /// Global.db and never touches it.
        /// </summary>
        DatabaseConnection conn;
        /// <summary>
        /// Set to false when CarregarPacoteXml starts and to true in the worker's finally block. It
        /// therefore turns true once the import ends, whether it succeeded, threw or was declined
        /// at the prompt. Callers can poll it because the method itself returns before the work is
        /// done.
        /// </summary>
        public Boolean finishedProcess = false;

        /// <summary>
        /// Only stores the connection.
        /// </summary>
        public PacoteDadoDBSOLUS(DatabaseConnection db)
        {
            conn = db;
        }

        /// <summary>
        /// Builds a db_tabela_preco from conn and writes it as XML to path. chamadaNoSolus chooses
        /// how the final result is shown. When false, a Windows Forms message box is marshalled
        /// through the main window's dispatcher; when true, a WPF message box is shown on the
        /// calling thread. An empty path or a missing parent directory produces a warning and no
        /// file.
        /// </summary>
        public void SalvarPacoteXml(string path, bool chamadaNoSolus = false)
        {
            try
            {
                if (path.IsNotNullOrEmpty())
                {
                    // Only the parent directory has to exist; the file itself need not exist
                    // before serializing.
                    if (Directory.Exists(Path.GetDirectoryName(path)))
                    {
                        db_tabela_preco pacoteDados = new db_tabela_preco();

                        List<tabela_cad_produto> listTabelaCadProduto = new List<tabela_cad_produto>();
                        // The server's current date and time, formatted by the connection for SQL,
                        // is the reference moment spliced into the promotion query as a quoted
                        // literal.
                        string dtCarga = conn.getDbDateValue(enmTypeDateField.DateTime, conn.DateTimeServer());
                        DataSet dsProdutos = conn.AsDataset("select * from cdprodutos where inativo = 'N' and usamidia = 'S'");

                        // Selects items of promotions with status 'AB' that match in one of two
                        // ways. Either the header and the item are both dated and both ranges
                        // cover dtCarga, or both are flagged with promo_sem_venc = 'S'. A mixed
                        // pair, with the header flagged and the item not or the reverse, matches
                        // neither branch.
                        DataSet dsProdPromo = conn.AsDataset(" select p.*, i.codbarra, i.descricao, i.precovend, i.precopromo from cdpromocao p " +
                                                             " inner join cdpromocaoitem i on " +
                                                             " p.codpromo = i.codpromo " +
                                                             " where p.status = 'AB' and " +
                                                             " ((p.datade <= '" + dtCarga + "' and p.dataate >= '" + dtCarga + "' and p.promo_sem_venc = 'N' and " +
                                                             " i.datade <= '" + dtCarga + "' and i.dataate >= '" + dtCarga + "' and i.promo_sem_venc = 'N') or " +
                                                             " (p.promo_sem_venc = 'S' and i.promo_sem_venc = 'S'))");

                        List<tabela_cad_produto> listTabelaCadProdPromo = new List<tabela_cad_produto>();
                        // Each promotion row becomes a lookup entry keyed by barcode. Rows with an
                        // empty barcode are skipped, since they could never match a product in the
                        // loop below.
                        if (dsProdPromo.Tables.Count > 0 && dsProdPromo.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsProdPromo.Tables[0].Rows.Count; i++)
                            {
                                tabela_cad_produto prod = new tabela_cad_produto();
                                prod.codbarra = ConvertValue.ToString("codbarra", i, dsProdPromo);
                                if (!String.IsNullOrEmpty(prod.codbarra))
                                {
                                    bool semVencimento = ConvertValue.ToBool("promo_sem_venc", i, dsProdPromo);
                                    // A promotion with no expiry gets DateTime.MaxValue as its end
                                    // date so it reads as open-ended; its start date still comes
                                    // from the row.
                                    prod.preco_promo_ate = semVencimento ? DateTime.MaxValue : ConvertValue.ToDateTime("dataate", i, dsProdPromo);
                                    prod.preco_promo_de = ConvertValue.ToDateTime("datade", i, dsProdPromo);
                                    prod.preco_promo = ConvertValue.ToDecimal("precopromo", i, dsProdPromo);
                                    listTabelaCadProdPromo.Add(prod);
                                }
                            }
                        }

                        // Each active product flagged for media becomes one entry. cod_loja is
                        // fixed at 1, and the promotion fields default to 0 and DateTime.MinValue,
                        // which is how a product with no promotion appears in the package.
                        if (dsProdutos.Tables.Count > 0 && dsProdutos.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsProdutos.Tables[0].Rows.Count; i++)
                            {
                                tabela_cad_produto prod = new tabela_cad_produto();
                                prod.cod_genero = ConvertValue.ToInt("codgenero", i, dsProdutos);
                                prod.cod_grupo = ConvertValue.ToInt("codgrupo", i, dsProdutos);
                                prod.cod_subgrupo = ConvertValue.ToInt("codsubgrupo", i, dsProdutos);
                                prod.codbarra = ConvertValue.ToString("codbarra", i, dsProdutos);
                                prod.cod_loja = 1;
                                prod.descricao = ConvertValue.ToString("descrnf", i, dsProdutos);
                                prod.inativo = ConvertValue.ToBool("inativo", i, dsProdutos);
                                prod.preco_venda = ConvertValue.ToDecimal("precovend", i, dsProdutos);
                                prod.unidade = ConvertValue.ToString("unidade", i, dsProdutos);
                                prod.preco_promo = 0;
                                prod.preco_promo_ate = DateTime.MinValue;
                                prod.preco_promo_de = DateTime.MinValue;
                                // When several promotion items share a barcode, the first one in
                                // query order wins. For example, rows priced 4.99 then 3.99 for
                                // the same barcode give the product 4.99.
                                tabela_cad_produto prodPromo = listTabelaCadProdPromo.FirstOrDefault(p => p.codbarra == prod.codbarra);
                                if (prodPromo != null)
                                {
                                    prod.preco_promo = prodPromo.preco_promo;
                                    prod.preco_promo_ate = prodPromo.preco_promo_ate;
                                    prod.preco_promo_de = prodPromo.preco_promo_de;
                                }
                                listTabelaCadProduto.Add(prod);
                            }
                            // The list is assigned only when rows came back, so an empty query
                            // leaves whatever default db_tabela_preco has for this table. The same
                            // holds for the genre, group and subgroup lists below.
                            pacoteDados.tb_cad_produto = listTabelaCadProduto;
                        }

                        // Only active genres that have at least one active media product are
                        // selected. The group by collapses the join's one-row-per-product result
                        // into one row per genre.
                        string sqlSubGenero = "select genero.codgenero, genero.descricao, genero.inativo from cdgeneros as genero \t" +
                                              " inner join cdprodutos as produto on produto.codgenero = genero.codgenero where genero.inativo = 'N' and produto.inativo = 'N' and produto.usamidia = 'S' "+
                                              "group by genero.codgenero, genero.descricao, genero.inativo";
                        DataSet dsGenero = conn.AsDataset(sqlSubGenero);
                        List<tabela_cad_genero> listTabelaCadGenero = new List<tabela_cad_genero>();
                        if (dsGenero.Tables.Count > 0 && dsGenero.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsGenero.Tables[0].Rows.Count; i++)
                            {
                                tabela_cad_genero genero = new tabela_cad_genero();
                                genero.cod_genero = ConvertValue.ToInt("codgenero", i, dsGenero);
                                genero.descricao = ConvertValue.ToString("descricao", i, dsGenero);
                                genero.inativo = ConvertValue.ToBool("inativo", i, dsGenero);
                                listTabelaCadGenero.Add(genero);
                            }
                            pacoteDados.tb_cad_genero = listTabelaCadGenero;
                        }

                        // Groups are joined to products on both group and genre code. A group is
                        // exported only when some active media product uses that exact genre and
                        // group pair.
                        string sqlGrupo = "select grupo.codgenero, grupo.codgrupo, grupo.grupo, grupo.inativo from cdgrupos grupo " +
                                          "inner join cdprodutos produto on produto.codgrupo = grupo.codgrupo " +
                                          "where grupo.inativo = 'N' and (produto.inativo = 'N' and produto.usamidia = 'S') and produto.codgenero = grupo.codgenero " +
                                          "group by grupo.codgenero, grupo.codgrupo, grupo.grupo,grupo.inativo " ;

                        DataSet dsGrupo = conn.AsDataset(sqlGrupo);
                        List<tabela_cad_grupo> listTabelaCadGrupo = new List<tabela_cad_grupo>();
                        if (dsGrupo.Tables.Count > 0 && dsGrupo.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsGrupo.Tables[0].Rows.Count; i++)
                            {
                                tabela_cad_grupo grupo = new tabela_cad_grupo();
                                grupo.cod_genero = ConvertValue.ToInt("codgenero", i, dsGrupo);
                                grupo.cod_grupo = ConvertValue.ToInt("codgrupo", i, dsGrupo);
                                grupo.descricao = ConvertValue.ToString("grupo", i, dsGrupo);
                                grupo.inativo = ConvertValue.ToBool("inativo", i, dsGrupo);
                                listTabelaCadGrupo.Add(grupo);
                            }
                            pacoteDados.tb_cad_grupo = listTabelaCadGrupo;
                        }

                        // distinct removes the per-product duplicates of the join. Subgroups must
                        // match a product on genre, group and subgroup code together.
                        string sqlSubgrupo = "select distinct subGrupo.* from cdsubgrupos subGrupo " +
                                             " inner join cdprodutos produto on produto.codsubgrupo = subGrupo.codsubgrupo " +
                                             " where subGrupo.inativo = 'N' and (produto.inativo = 'N' and produto.usamidia = 'S') and subGrupo.codgenero = produto.codgenero and subGrupo.codgrupo = produto.codgrupo ";
                        DataSet dsSubGrupo = conn.AsDataset(sqlSubgrupo);
                        List<tabela_cad_subgrupo> listTabelaCadSubgrupo = new List<tabela_cad_subgrupo>();
                        if (dsSubGrupo.Tables.Count > 0 && dsSubGrupo.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsSubGrupo.Tables[0].Rows.Count; i++)
                            {
                                tabela_cad_subgrupo subGrupo = new tabela_cad_subgrupo();
                                subGrupo.cod_genero = ConvertValue.ToInt("codgenero", i, dsSubGrupo);
                                subGrupo.cod_grupo = ConvertValue.ToInt("codgrupo", i, dsSubGrupo);
                                subGrupo.cod_subgrupo = ConvertValue.ToInt("codsubgrupo", i, dsSubGrupo);
                                subGrupo.descricao = ConvertValue.ToString("descricao", i, dsSubGrupo);
                                subGrupo.inativo = ConvertValue.ToBool("inativo", i, dsSubGrupo);
                                listTabelaCadSubgrupo.Add(subGrupo);
                            }
                            pacoteDados.tb_cad_subgrupo = listTabelaCadSubgrupo;
                        }
                        // Only the serializer's result decides which message follows; a query that
                        // returned no rows still counts as success.
                        Boolean serializou = Srl.Serialize(path, typeof(db_tabela_preco), pacoteDados, SerializeFormats.Xml);
                        if (!chamadaNoSolus)
                        {
                            // Invoke is synchronous, so this method does not return until the user
                            // closes the box on the UI thread.
                            Global.mainInstance.Dispatcher.Invoke(
                        () =>
                        {

                            if (serializou)
                            {
                                System.Windows.Forms.MessageBox.Show("Pacote de dados gerado com sucesso.", "Atenção", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Houve uma ou mais falhas ao gerar os dados.", "Atenção", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                        });
                        }
                        else
                        {
                            // Here the WPF message box is shown on the current thread without
                            // going through a dispatcher.
                            if (serializou)
                            {
                                System.Windows.MessageBox.Show("Pacote de dados gerado com sucesso.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            }
                            else
                            {
                                System.Windows.MessageBox.Show("Houve uma ou mais falhas ao gerar os dados.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                    }
                    else
                    {
                        // The path warnings use the WPF message box directly in both modes,
                        // without the dispatcher.
                        System.Windows.MessageBox.Show("Caminho para geração de pacote do Midia configurado no Módulo CFG não encontrado.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Caminho para geração de pacote do Midia não configurado no Módulo CFG.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Only this branch logs the exception through Global.logEv; the other branch just
                // shows the message.
                if (!chamadaNoSolus)
                {
                    Global.mainInstance.Dispatcher.Invoke(
                () =>
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Atenção", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    Global.logEv.Save(ex);
                });
                }
                else
                {
                    System.Windows.MessageBox.Show(ex.Message, "Atenção", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Shorthand for the overload with no progress bar; a null bar makes the progress actions
        /// do nothing.
        /// </summary>
        public void CarregarPacoteXml(string path, bool apagarRegistrosAntigos, bool carregaSemCaixaDialog)
        {
            CarregarPacoteXml(path, apagarRegistrosAntigos, carregaSemCaixaDialog, null);
        }

        /// <summary>
        /// Runs the import on a new thread and returns at once. apagarRegistrosAntigos = true
        /// empties each target table, together with its IDCONTROL entry and media links, and
        /// inserts everything. When false, rows are merged by code: absent ones are deleted, known
        /// ones are updated and new ones are inserted. carregaSemCaixaDialog skips the confirmation
        /// and the success and not-found messages, but failures are still reported.
        /// </summary>
        public void CarregarPacoteXml(string path, bool apagarRegistrosAntigos, bool carregaSemCaixaDialog, System.Windows.Controls.ProgressBar pbar)
        {
            Boolean gravouUpdateDt = false;
            // step counts records inserted or updated across all four tables. maxstep starts at
            // 100 and is replaced by the package's total record count once the file has been read.
            var step = 0;
            var maxstep = 100;
            this.finishedProcess = false;
            Thread thread = new Thread(() =>
            {
                // Turns a record count into a 0–100 percentage with integer division, on the bar's
                // own dispatcher. With maxstep 200, step 50 gives 25 and step 1 gives 0. A maxstep
                // of 0, meaning an empty package, sets 0 instead of dividing by zero.
                Action<int> moveProgress = (value) =>
                {
                    if (pbar != null)
                    {

                        pbar.Dispatcher.Invoke(() =>
                        {
                            if (maxstep > 0)
                            {
                                pbar.Value = (value * 100) / maxstep;
                            }
                            else
                            {
                                pbar.Value = 0;
                            }
                        });
                    }
                };
                // Ignores its argument and fixes Maximum at 100, the scale that moveProgress
                // writes in.
                Action<int> setMaximum = (value) =>
                {
                    if (pbar != null)
                    {
                        pbar.Dispatcher.Invoke(() =>
                        {
                            pbar.Maximum = 100;
                        });
                    }
                };
                try
                {
                    moveProgress(0);
                    string msgComplementarSubtrDados = string.Empty;
                    // In wipe mode the confirmation text gains a warning that media linked to
                    // products and categories will be unlinked.
                    if (apagarRegistrosAntigos)
                    {
                        msgComplementarSubtrDados = "Serão apagados todos os produtos, generos, grupos e subgrupos da base de dados inclusive será desvinculada qualquer midia que já esteja relacionada com alguma destas entidades.";
                    }

                    // Defaults to Yes so that silent mode proceeds without asking. When the dialog
                    // is shown, Invoke blocks, so result holds the user's answer before the check
                    // below.
                    System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.Yes;
                    if (!carregaSemCaixaDialog)
                    {
                        string message = String.Format("Tem certeza que deseja baixar o pacote e atualizar a base de dados?\r\n(Se sim, será necessário aguardar o processo de atualização por completo)\r\n{0}", msgComplementarSubtrDados);
                        Global.mainInstance.Dispatcher.Invoke(
                        () =>
                        {
                            result = System.Windows.MessageBox.Show(message, "Baixar pacote de dados", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                        });
                    }
                    if (result == MessageBoxResult.Yes)
                    {
                        if (!String.IsNullOrEmpty(path))
                        {
                            if (File.Exists(path))
                            {
                                // The file is read into a single object; the whole import works on
                                // this in-memory package.
                                db_tabela_preco pacoteDados = (db_tabela_preco)Srl.Deserialize(path, typeof(db_tabela_preco));

                                // Count is read on all four lists, so each must be non-null in the
                                // file at this point. For example, 20 genres, 30 groups, 100
                                // products and 50 subgroups give maxstep 200.
                                maxstep = pacoteDados.tb_cad_genero.Count + pacoteDados.tb_cad_grupo.Count + pacoteDados.tb_cad_produto.Count + pacoteDados.tb_cad_subgrupo.Count;

                                //PRODUTOS
                                List<tabela_cad_produto> pacoteTabelaProduto = pacoteDados.tb_cad_produto;

                                // cad_produto is emptied when wiping is requested or when the
                                // package holds no products. An empty product list therefore
                                // clears the table in either mode.
                                if (apagarRegistrosAntigos || pacoteTabelaProduto == null || pacoteTabelaProduto.Count == 0)
                                {
                                    Global.db.ToModify("delete from cad_produto");
                                }

                                if (pacoteTabelaProduto != null && pacoteTabelaProduto.Count > 0)
                                {
                                    if (apagarRegistrosAntigos)
                                    {
                                        // Wipe mode also removes the IDCONTROL entry for
                                        // cad_produto, along with the rows deleted above.
                                        Global.db.ToModify("delete from IDCONTROL where NOMETABELA = 'cad_produto'");
                                    }


                                    if (apagarRegistrosAntigos)
                                    { 
                                        // Wipe mode inserts every package product as a new row and
                                        // advances the progress bar once per row. The generated
                                        // key and the success flag are not inspected.
                                        foreach (tabela_cad_produto linha in pacoteTabelaProduto)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_produto";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("cod_grupo", linha.cod_grupo);
                                            sa.AddField("cod_subgrupo", linha.cod_subgrupo);
                                            sa.AddField("codbarra", linha.codbarra);
                                            sa.AddField("cod_loja", linha.cod_loja);
                                            sa.AddField("descricao", linha.descricao);
                                            sa.AddField("inativo", linha.inativo);
                                            sa.AddField("preco_promo", linha.preco_promo);
                                            sa.AddField("preco_promo_ate", enmTypeDateField.Date, linha.preco_promo_ate);
                                            sa.AddField("preco_promo_de", enmTypeDateField.Date, linha.preco_promo_de);
                                            sa.AddField("preco_venda", linha.preco_venda);
                                            sa.AddField("unidade", linha.unidade);
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadProduto = sa.Insert(out pkInserido, "id_cad_produto");
                                        } 
                                    }
                                    else 
                                    {
                                        // Merge mode is keyed by barcode. Each existing barcode
                                        // missing from the package is deleted immediately. Each
                                        // one still present puts its first package match into
                                        // listaParaDelete, and those entries are updated in place
                                        // further down rather than deleted.
                                        DataSet dsProdutos = Global.db.AsDataset("select codbarra from cad_produto");
                                        string cod = "";
                                        List<string> arrCodProd = new List<string>();
                                        List<tabela_cad_produto> listaParaUpdate = new List<tabela_cad_produto>();
                                        List<tabela_cad_produto> listaParaDelete = new List<tabela_cad_produto>();
                                        if (dsProdutos.Tables.Count > 0 && dsProdutos.Tables[0].Rows.Count > 0)
                                        {
                                            for (int i = 0; i < dsProdutos.Tables[0].Rows.Count; i++)
                                            {
                                                cod = ConvertValue.ToString("codbarra", i, dsProdutos);
                                                arrCodProd.Add(ConvertValue.ToString("codbarra", i, dsProdutos));
                                                List<tabela_cad_produto> list = new List<tabela_cad_produto>();
                                                if (pacoteTabelaProduto.FindAll(p => p.codbarra == cod).IsNullOrEmpty())
                                                {
                                                    SqlAssistant sa = new SqlAssistant(Global.db);
                                                    sa.Table = "cad_produto";
                                                    // Single quotes are doubled so the barcode stays
                                                    // inside the SQL literal; a null barcode becomes an
                                                    // empty string.
                                                    bool del = sa.Delete(" where codbarra = '" + (cod ?? "").Replace("'", "''") + "'");
                                                }
                                                else
                                                {
                                                    list = pacoteTabelaProduto.FindAll(p => p.codbarra == cod);
                                                    listaParaDelete.Add(list[0]);
                                                }
                                            }
                                        }

                                        // Package products minus those already in the table are
                                        // the new ones, and they are inserted. For example, a
                                        // package {A, B, C} with A and B stored inserts only C.
                                        // With no matches the whole package list is inserted.
                                        listaParaUpdate = listaParaDelete.Count > 0 ? pacoteTabelaProduto.Except(listaParaDelete).ToList() : pacoteTabelaProduto;
                                        foreach (tabela_cad_produto linha in listaParaUpdate)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_produto";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("cod_grupo", linha.cod_grupo);
                                            sa.AddField("cod_subgrupo", linha.cod_subgrupo);
                                            sa.AddField("codbarra", ConvertValue.ToString(linha.codbarra));
                                            sa.AddField("cod_loja", linha.cod_loja);
                                            sa.AddField("descricao", linha.descricao.ToString());
                                            sa.AddField("inativo", linha.inativo);
                                            sa.AddField("preco_promo", linha.preco_promo);
                                            sa.AddField("preco_promo_ate", enmTypeDateField.Date, linha.preco_promo_ate);
                                            sa.AddField("preco_promo_de", enmTypeDateField.Date, linha.preco_promo_de);
                                            sa.AddField("preco_venda", linha.preco_venda);
                                            sa.AddField("unidade", linha.unidade.ToString());
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadProduto = sa.Insert(out pkInserido, "id_cad_produto");
                                        }

                                        // Products already stored are rewritten field by field and
                                        // matched on their barcode. This loop also advances the
                                        // progress bar, so every package product counts once
                                        // toward maxstep.
                                        foreach (tabela_cad_produto prod in listaParaDelete)
                                        {
                                            SqlAssistant sa = new SqlAssistant(Global.db);
                                            sa.Table = "cad_produto";
                                            sa.AddField("cod_genero", prod.cod_genero);
                                            sa.AddField("cod_grupo", prod.cod_grupo);
                                            sa.AddField("cod_subgrupo", prod.cod_subgrupo);
                                            sa.AddField("codbarra", ConvertValue.ToString(prod.codbarra));
                                            sa.AddField("cod_loja", prod.cod_loja);
                                            sa.AddField("descricao", prod.descricao.ToString());
                                            sa.AddField("preco_promo", prod.preco_promo);
                                            sa.AddField("preco_promo_ate", enmTypeDateField.Date, prod.preco_promo_ate);
                                            sa.AddField("preco_promo_de", enmTypeDateField.Date, prod.preco_promo_de);
                                            sa.AddField("preco_venda", prod.preco_venda);
                                            sa.AddField("unidade", prod.unidade.ToString());
                                            moveProgress(++step);
                                            bool up = sa.Update(" where codbarra = " + prod.codbarra.AsQuoted());
                                        }
                                    } 
                                }



                                //GENERO
                                List<tabela_cad_genero> pacoteTabelaGenero = pacoteDados.tb_cad_genero;

                                // Genres are processed only when the package has some; otherwise
                                // the else branch at the end clears the genre tables.
                                if (pacoteTabelaGenero != null && pacoteTabelaGenero.Count > 0)
                                {
                                    if (apagarRegistrosAntigos)
                                    {
                                        // Wipe mode also empties cad_genero_midia, which drops
                                        // every media link to a genre before the genres are
                                        // reinserted.
                                        Global.db.ToModify("delete from IDCONTROL where NOMETABELA = 'cad_genero'");
                                        Global.db.ToModify("delete from cad_genero");
                                        Global.db.ToModify("delete from cad_genero_midia");
                                    }

                                    if (apagarRegistrosAntigos)
                                    {
                                        foreach (tabela_cad_genero linha in pacoteTabelaGenero)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_genero";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("descricao", linha.descricao);
                                            sa.AddField("inativo", linha.inativo);
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadGenero = sa.Insert(out pkInserido, "id_cad_genero");
                                        }
                                    }
                                    else 
                                    {
                                        List<string> arrCodGen = new List<string>();

                                        foreach (tabela_cad_genero genero in pacoteTabelaGenero)
                                        {
                                            arrCodGen.Add(genero.cod_genero.ToString());
                                        }

                                        // The first merge pass keeps only rows whose code appears
                                        // in the package, deleting the rest by surrogate id. Take
                                        // package codes 1 and 2, with stored rows code 1 (id 10)
                                        // and code 3 (id 11). The select returns 10, so 'not in
                                        // (10)' removes code 3. If no package code is stored yet,
                                        // the select is empty and this delete is skipped.
                                        string sqlWhere = "where cod_genero in (" + string.Join(",", arrCodGen) + ")";

                                        DataSet dsGenero = Global.db.AsDataset("select id_cad_genero from cad_genero " + sqlWhere);

                                        List<string> listaIdGeneros = new List<string>();
                                        if (dsGenero.Tables.Count > 0 && dsGenero.Tables[0].Rows.Count > 0)
                                        {
                                            for (int i = 0; i < dsGenero.Tables[0].Rows.Count; i++)
                                            {
                                                listaIdGeneros.Add(ConvertValue.ToString("id_cad_genero", i, dsGenero));
                                            }
                                            string wherePreDelete = " where id_cad_genero not in (" + string.Join(",", listaIdGeneros) + ")";
                                            Global.db.ToModify("delete from cad_genero" + wherePreDelete);
                                        }

                                        // The second pass re-reads the remaining codes and deletes
                                        // any code not in the package, which covers the case where
                                        // the first pass was skipped. It also collects the package
                                        // entries that already exist so they can be updated.
                                        DataSet dsGenero2 = Global.db.AsDataset("select cod_genero from cad_genero");
                                        List<string> listaCodigoGeneros = new List<string>();
                                        int codGenero = 0;
                                        List<tabela_cad_genero> listaParaUpdate = new List<tabela_cad_genero>();
                                        List<tabela_cad_genero> listaParaDelete = new List<tabela_cad_genero>();
                                        if (dsGenero2.Tables.Count > 0 && dsGenero2.Tables[0].Rows.Count > 0)
                                        {
                                            for (int i = 0; i < dsGenero2.Tables[0].Rows.Count; i++)
                                            {
                                                codGenero = ConvertValue.ToInt("cod_genero", i, dsGenero2);
                                                listaCodigoGeneros.Add(ConvertValue.ToString("cod_genero", i, dsGenero2));
                                                List<tabela_cad_genero> list = new List<tabela_cad_genero>();
                                                if (pacoteTabelaGenero.FindAll(g => g.cod_genero == codGenero).IsNullOrEmpty())
                                                {
                                                    SqlAssistant sa = new SqlAssistant(Global.db);
                                                    sa.Table = "cad_genero";
                                                    bool del = sa.Delete(" where cod_genero = "+ codGenero);
                                                }
                                                else
                                                {
                                                    list = pacoteTabelaGenero.FindAll(p => p.cod_genero == codGenero);
                                                    listaParaDelete.Add(list[0]);
                                                }
                                            }
                                        }

                                        // Genres whose code is not yet stored are inserted with
                                        // code, description and the inactive flag.
                                        listaParaUpdate = listaParaDelete.Count > 0 ? pacoteTabelaGenero.Except(listaParaDelete).ToList() : pacoteTabelaGenero;
                                        foreach (tabela_cad_genero linha in listaParaUpdate)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_genero";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("descricao", linha.descricao);
                                            sa.AddField("inativo", linha.inativo);
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadGenero = sa.Insert(out pkInserido, "id_cad_genero");
                                        }

                                        // Genres already stored get only their description
                                        // written, matched on cod_genero.
                                        foreach (tabela_cad_genero gen in listaParaDelete)
                                        {
                                            SqlAssistant sa = new SqlAssistant(Global.db);
                                            sa.Table = "cad_genero";
                                            sa.AddField("descricao", gen.descricao);
                                            moveProgress(++step);
                                            bool up = sa.Update(" where cod_genero = " + gen.cod_genero);
                                        }
                                    }
                                }
                                else
                                {
                                    // A missing or empty genre list clears cad_genero,
                                    // cad_genero_midia and the IDCONTROL entry, whatever
                                    // apagarRegistrosAntigos says.
                                    Global.db.ToModify("delete from IDCONTROL where NOMETABELA = 'cad_genero'");
                                    Global.db.ToModify("delete from cad_genero");
                                    Global.db.ToModify("delete from cad_genero_midia");
                                }



                                //GRUPO
                                List<tabela_cad_grupo> pacoteTabelaGrupo = pacoteDados.tb_cad_grupo;

                                if (pacoteTabelaGrupo != null && pacoteTabelaGrupo.Count > 0)
                                {
                                    if (apagarRegistrosAntigos)
                                    {
                                        // Wipe mode removes the group rows, their media links and
                                        // the IDCONTROL entry before the groups are reinserted.
                                        Global.db.ToModify("delete from IDCONTROL where NOMETABELA = 'cad_grupo'");
                                        Global.db.ToModify("delete from cad_grupo");
                                        Global.db.ToModify("delete from cad_grupo_midia");
                                    }
                                    if (apagarRegistrosAntigos)
                                    {
                                        foreach (tabela_cad_grupo linha in pacoteTabelaGrupo)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_grupo";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("cod_grupo", linha.cod_grupo);
                                            sa.AddField("descricao", linha.descricao);
                                            sa.AddField("inativo", linha.inativo);
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadGrupo = sa.Insert(out pkInserido, "id_cad_grupo");
                                        }
                                    }
                                    else 
                                    {
                                        List<string> arrWhere = new List<string>();

                                        foreach (tabela_cad_grupo grupo in pacoteTabelaGrupo)
                                        {
                                            // Groups are identified by the genre and group pair,
                                            // so each package group becomes one parenthesised
                                            // condition.
                                            arrWhere.Add("(cod_genero = " + grupo.cod_genero + " and cod_grupo = " + grupo.cod_grupo + ")");
                                        }

                                        // The conditions are joined with "or" and no spaces. This
                                        // stays valid SQL because each pair is parenthesised. For
                                        // example, two groups give '(cod_genero = 1 and cod_grupo
                                        // = 2)or(cod_genero = 1 and cod_grupo = 3)'.
                                        string sqlWhere = "where  " + string.Join("or", arrWhere) + " ";

                                        DataSet dsGrupo = Global.db.AsDataset("select id_cad_grupo from cad_grupo " + sqlWhere);

                                        List<string> listaIdGrupos = new List<string>();
                                        if (dsGrupo.Tables.Count > 0 && dsGrupo.Tables[0].Rows.Count > 0)
                                        {
                                            for (int i = 0; i < dsGrupo.Tables[0].Rows.Count; i++)
                                            {
                                                listaIdGrupos.Add(ConvertValue.ToString("id_cad_grupo", i, dsGrupo));
                                            }
                                            // As with genres, stored groups whose pair is not in
                                            // the package are deleted by id. The delete is skipped
                                            // when none of the pairs is stored yet.
                                            string wherePreDelete = " where id_cad_grupo not in (" + string.Join(",", listaIdGrupos) + ")";
                                            Global.db.ToModify("delete from cad_grupo" + wherePreDelete);
                                        }

                                        DataSet dsGrupo2 = Global.db.AsDataset("select cod_grupo, cod_genero from cad_grupo");
                                        List<string> listaCodigoGrupos = new List<string>();
                                        int cod = 0;
                                        int gen = 0;
                                        List<tabela_cad_grupo> listaParaUpdate = new List<tabela_cad_grupo>();
                                        List<tabela_cad_grupo> listaParaDelete = new List<tabela_cad_grupo>();
                                        if (dsGrupo2.Tables.Count > 0 && dsGrupo2.Tables[0].Rows.Count > 0)
                                        {
                                            for (int i = 0; i < dsGrupo2.Tables[0].Rows.Count; i++)
                                            {
                                                listaCodigoGrupos.Add(ConvertValue.ToString("cod_grupo", i, dsGrupo2));
                                                cod = ConvertValue.ToInt("cod_grupo", i, dsGrupo2);
                                                gen = ConvertValue.ToInt("cod_genero", i, dsGrupo2);
                                                List<tabela_cad_grupo> list = new List<tabela_cad_grupo>();
                                                // The match needs both codes, so a stored group code
                                                // under a different genre counts as absent and is
                                                // deleted.
                                                if (pacoteTabelaGrupo.FindAll(p => p.cod_grupo == cod && p.cod_genero == gen).IsNullOrEmpty())
                                                {
                                                    SqlAssistant sa = new SqlAssistant(Global.db);
                                                    sa.Table = "cad_grupo";
                                                    bool del = sa.Delete(" where cod_grupo = " + cod + " and cod_genero = " + gen);
                                                }
                                                else
                                                {
                                                    list = pacoteTabelaGrupo.FindAll(p => p.cod_grupo == cod && p.cod_genero == gen);
                                                    listaParaDelete.Add(list[0]);
                                                }
                                            }
                                        }

                                        // Package groups not already stored are inserted.
                                        listaParaUpdate = listaParaDelete.Count > 0 ? pacoteTabelaGrupo.Except(listaParaDelete).ToList() : pacoteTabelaGrupo;
                                        foreach (tabela_cad_grupo linha in listaParaUpdate)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_grupo";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("cod_grupo", linha.cod_grupo);
                                            sa.AddField("descricao", linha.descricao);
                                            sa.AddField("inativo", linha.inativo);
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadGrupo = sa.Insert(out pkInserido, "id_cad_grupo");
                                        }

                                        // Stored groups get only their description refreshed,
                                        // matched on the same genre and group pair.
                                        foreach (tabela_cad_grupo grupo in listaParaDelete)
                                        {
                                            SqlAssistant sa = new SqlAssistant(Global.db);
                                            sa.Table = "cad_grupo";
                                            sa.AddField("descricao", grupo.descricao);
                                            moveProgress(++step);
                                            bool up = sa.Update(" where cod_grupo = " + grupo.cod_grupo + " and cod_genero = " + grupo.cod_genero);
                                        }

                                    }
                                }
                                else
                                {
                                    // A missing or empty group list clears cad_grupo,
                                    // cad_grupo_midia and the IDCONTROL entry, whatever
                                    // apagarRegistrosAntigos says.
                                    Global.db.ToModify("delete from IDCONTROL where NOMETABELA = 'cad_grupo'");
                                    Global.db.ToModify("delete from cad_grupo");
                                    Global.db.ToModify("delete from cad_grupo_midia");
                                }



                                //SubGrupo
                                List<tabela_cad_subgrupo> pacoteTabelaSubgrupo = pacoteDados.tb_cad_subgrupo;

                                // Every cad_subgrupo row is deleted before either branch runs, so
                                // both modes rebuild the table from the package unless this delete
                                // fails. An empty package leaves the table empty without touching
                                // IDCONTROL.
                                Global.db.ToModify("delete from cad_subgrupo");

                                if (pacoteTabelaSubgrupo != null && pacoteTabelaSubgrupo.Count > 0)
                                {
                                    if (apagarRegistrosAntigos)
                                    {
                                        Global.db.ToModify("delete from IDCONTROL where NOMETABELA = 'cad_subgrupo'");
                                    }
                                    if (apagarRegistrosAntigos)
                                    {
                                        foreach (tabela_cad_subgrupo linha in pacoteTabelaSubgrupo)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_subgrupo";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("cod_grupo", linha.cod_grupo);
                                            sa.AddField("cod_subgrupo", linha.cod_subgrupo);
                                            sa.AddField("descricao", linha.descricao);
                                            sa.AddField("inativo", linha.inativo);
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadGrupo = sa.Insert(out pkInserido, "id_cad_subgrupo");
                                        }
                                    }
                                    else 
                                    {
                                        // Stored rows read back here are matched on the full
                                        // genre, group and subgroup triple. Rows without a match
                                        // are deleted by subgroup code alone.
                                        DataSet dsSubGrupo = Global.db.AsDataset("select cod_subgrupo, cod_grupo, cod_genero from cad_subgrupo");
                                        List<string> listaCodigoSubGrupos = new List<string>();
                                        int codSub = 0;
                                        int codGrupo = 0;
                                        int codGenero = 0;
                                        List<tabela_cad_subgrupo> listaParaUpdate = new List<tabela_cad_subgrupo>();
                                        List<tabela_cad_subgrupo> listaParaDelete = new List<tabela_cad_subgrupo>();
                                        if (dsSubGrupo.Tables.Count > 0 && dsSubGrupo.Tables[0].Rows.Count > 0)
                                        {
                                            for (int i = 0; i < dsSubGrupo.Tables[0].Rows.Count; i++)
                                            {
                                                codGenero = ConvertValue.ToInt("cod_genero", i, dsSubGrupo);
                                                codGrupo = ConvertValue.ToInt("cod_grupo", i, dsSubGrupo);
                                                codSub = ConvertValue.ToInt("cod_subgrupo", i, dsSubGrupo);
                                                listaCodigoSubGrupos.Add(ConvertValue.ToString("cod_subgrupo", i, dsSubGrupo));
                                                List<tabela_cad_subgrupo> list = new List<tabela_cad_subgrupo>();
                                                if (pacoteTabelaSubgrupo.FindAll(p => p.cod_subgrupo == codSub && p.cod_grupo == codGrupo && p.cod_genero == codGenero).IsNullOrEmpty())
                                                {
                                                    SqlAssistant sa = new SqlAssistant(Global.db);
                                                    sa.Table = "cad_subgrupo";
                                                    bool del = sa.Delete(" where cod_subgrupo = " + codSub);
                                                }
                                                else
                                                {
                                                    list = pacoteTabelaSubgrupo.FindAll(p => p.cod_subgrupo == codSub && p.cod_grupo == codGrupo && p.cod_genero == codGenero);
                                                    listaParaDelete.Add(list[0]);
                                                }
                                            }
                                        }

                                        // Package subgroups not found in the read-back are
                                        // inserted with all their codes, description and inactive
                                        // flag.
                                        listaParaUpdate = listaParaDelete.Count > 0 ? pacoteTabelaSubgrupo.Except(listaParaDelete).ToList() : pacoteTabelaSubgrupo;
                                        foreach (tabela_cad_subgrupo linha in listaParaUpdate)
                                        {
                                            SqlAssistant sa =
                                                new SqlAssistant(Global.db);
                                            sa.Table = "cad_subgrupo";
                                            sa.AddField("cod_genero", linha.cod_genero);
                                            sa.AddField("cod_grupo", linha.cod_grupo);
                                            sa.AddField("cod_subgrupo", linha.cod_subgrupo);
                                            sa.AddField("descricao", linha.descricao);
                                            sa.AddField("inativo", linha.inativo);
                                            int pkInserido = 0;
                                            moveProgress(++step);
                                            bool cadGrupo = sa.Insert(out pkInserido, "id_cad_subgrupo");
                                        }

                                        // Subgroups found in the read-back get only their
                                        // description written.
                                        foreach (tabela_cad_subgrupo subGrupo in listaParaDelete)
                                        {
                                            SqlAssistant sa = new SqlAssistant(Global.db);
                                            sa.Table = "cad_subgrupo";
                                            sa.AddField("descricao", subGrupo.descricao);
                                            moveProgress(++step);
                                            bool up = sa.Update(" where cod_subgrupo = " + subGrupo.cod_subgrupo + " and cod_grupo = " + codGrupo + " and cod_genero = " + codGenero);
                                        }
                                    } 
                                }

                                // The server's time is recorded as the date of the last package
                                // import. The result of this write alone decides the final
                                // message; the table imports above do not affect it.
                                DateTime dataProcesso = Global.db.DateTimeServer();
                                SqlAssistant updateData = new SqlAssistant(Global.db);
                                updateData.Table = "cfg_modulo";
                                updateData.AddField("dt_ultima_importacao_pacote", enmTypeDateField.Date, dataProcesso);
                                String sqlAtualizacaoDatas = updateData.BuildUpdate();
                                gravouUpdateDt = Global.db.ToModify(sqlAtualizacaoDatas);
                                // Sets Maximum to 100, the percentage scale that moveProgress
                                // writes in.
                                setMaximum(100);
                                // The success message is shown only when dialogs are enabled. The
                                // failure message appears in both modes.
                                Global.mainInstance.Dispatcher.Invoke(
                                            () =>
                                            {
                                                if (gravouUpdateDt)
                                                {
                                                    if (!carregaSemCaixaDialog)
                                                    {
                                                        System.Windows.MessageBox.Show("Pacote de dados importado com sucesso.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                                    }
                                                }
                                                else
                                                {
                                                    System.Windows.MessageBox.Show("Houve uma ou mais falhas ao importar os dados.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                                }
                                            });
                            }
                            else
                            {
                                // The path was given but no file exists there; the message is
                                // shown only when dialogs are enabled.
                                Global.mainInstance.Dispatcher.Invoke(
                                () =>
                                {
                                    if (!carregaSemCaixaDialog)
                                    {
                                        System.Windows.MessageBox.Show("Arquivo de carga não encontrado.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    }
                                });
                            }
                        }
                        else
                        {
                            // The path was empty; the message is shown only when dialogs are
                            // enabled.
                            Global.mainInstance.Dispatcher.Invoke(
                            () =>
                            {
                                if (!carregaSemCaixaDialog)
                                {
                                    System.Windows.MessageBox.Show("Arquivo de pacote de dados não encontrado.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception stops the import at the step it reached. Changes already made
                    // to earlier tables are not rolled back by this code. The error is shown and
                    // logged whatever the dialog mode.
                    Global.mainInstance.Dispatcher.Invoke(
                () =>
                {
                    System.Windows.MessageBox.Show("Erro ao importar pacote de dados.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Hand);
                    Global.logEv.Save(ex);
                });
                }
                finally
                {
                    // Runs on every exit path, including declining the confirmation, so pollers of
                    // finishedProcess are never left waiting.
                    finishedProcess = true;
                }
            });
            // A thread created this way is a foreground thread, so the process stays alive until
            // the import ends even if the window closes.
            thread.Start();
        }
    }
}
