/*
 * Consumes the XML packages that arrive in a watched folder and turns each one into print work:
 * order prints, delivery prints, cancellation slips and bill-closing slips for remote printers and
 * terminals. For each file, CarregaPacoteExterno waits while the file is in use and skips it if it
 * was already handled. It then picks a handler from the first three letters of the file name,
 * deserializes the package and routes it. Finally it records a hash of the file and deletes it on
 * success. Failures go into the lstNaoExecutados list view and the ArqNaoProcessados list, which
 * are kept in step, and a panel shows while any list entry is red. Processed-file hashes live in
 * ArqProcessados, trimmed to a bounded size.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Draberix.Class;
using Draberix.Controls;
using XmlConvert = System.Xml.XmlConvert;
using System.IO;
using System.Drawing;
using Draberix.Framework.Data;
using Draberix.Solus.Comanda;
using System.Xml;
using System.Xml.Serialization;
using Draberix.Dialog;
using Balancas;

using LayoutImpressao;
using Draberix.Srv.Imp;
using Draberix.Serialization;
using MobComDataTransfer;
using System.Linq;
using Draberix.Framework.IO;
using Draberix.Solus.Param;
using Draberix.Cmt;


namespace Draberix.Solus.Cmt
{
    public partial class frmPrincipal : Form
    {
        /// <summary>
        /// Splits a cancellation package into one PctCancelamentoRemota per distinct printer port
        /// and queues each one, returning true when all were queued. Ports that convert to a
        /// nonzero number go to the cancellation list of the terminal with that number; other ports
        /// go to PctCancelRemoto. Returns false after logging and adding the file to the
        /// not-processed list when the lookup leaves a null printer list or an exception occurs.
        /// The caller then moves the file aside instead of deleting it.
        /// </summary>
        private bool EnviaCancelamentoImpressora(String nomeArquivo, PctCancelamento aCncCmd)
        {
            try
            {
                // When the package asks for it, each item's printers are looked up again from the
                // database, replacing any ImpRemota that came in the XML. How the lookup is done
                // depends on the configured remote-printer mode.
                if (aCncCmd.pesquisarImp_Remota)
                {
                    bsImpRemota bsImpRemota = new bsImpRemota(Gbl.Dados.Db);
                    enmTipoImpRemota tipoImpressora = bsImpRemota.getParamTipoImpRemota();
                    if (tipoImpressora == enmTipoImpRemota.SIMPLES)
                    {
                        for (int i = 0; i < aCncCmd.Items.Count; i++)
                        {
                            // SIMPLES mode resolves printers from the product code alone.
                            aCncCmd.Items[i].ImpRemota = bsImpRemota.getImpRemota(aCncCmd.Items[i].CodProd);
                        }
                    }
                    else if (tipoImpressora == enmTipoImpRemota.MULTIPLA)
                    {
                        // MULTIPLA mode also passes the origin id and the comanda number. A
                        // positive origin id is trusted as is; otherwise the result is checked
                        // below.
                        if (aCncCmd.Origem.IdCdOrigem > 0)
                        {
                            for (int i = 0; i < aCncCmd.Items.Count; i++)
                            {
                                aCncCmd.Items[i].ImpRemota = bsImpRemota.getImpRemota(aCncCmd.Items[i].CodProd, aCncCmd.Origem.IdCdOrigem, aCncCmd.Comanda);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < aCncCmd.Items.Count; i++)
                            {
                                aCncCmd.Items[i].ImpRemota = bsImpRemota.getImpRemota(aCncCmd.Items[i].CodProd, aCncCmd.Origem.IdCdOrigem, aCncCmd.Comanda);
                            }
                            // A null printer list for any item rejects the whole package. Nothing
                            // has been queued yet, and the later loops would fail on the null
                            // list.
                            if (aCncCmd.Items.Any(x => x.ImpRemota == null))
                            {
                                Gbl.Log.Save(nomeArquivo + strErrosPacotes.PctImpCancelSemIdOrigem);
                                AdicionaItemListaNaoProcessados(nomeArquivo, strErrosPacotes.PctImpCancelSemIdOrigem);
                                return false;
                            }
                        }
                    }
                }

                //verifica quais são as impressoras remotas que precisam da impressão (foi feito dessa maneira para que se a mesma impressora
                //for atribuída mais de uma vez no mesmo pacote, apenas uma de um pacote seja enviada)
                List<String> impressoras = new List<String>();
                List<String> interpretadores = new List<string>();

                // Each port is kept once, and the interpreter stored with it is the one from the
                // first item entry that names that port. Example: item A on ports "3" and "COM1"
                // and item B on "3" give ports ["3","COM1"] with the matching interpreters.
                for (int i = 0; i < aCncCmd.Items.Count; i++)
                {
                    for (int imp = 0; imp < aCncCmd.Items[i].ImpRemota.Count; imp++)
                    {
                        if (impressoras.IndexOf(aCncCmd.Items[i].ImpRemota[imp].Porta) == -1)
                        {
                            impressoras.Add(aCncCmd.Items[i].ImpRemota[imp].Porta);
                            interpretadores.Add(aCncCmd.Items[i].ImpRemota[imp].Interpretador);
                        }
                    }
                }

                //cria um pacote de impressao para cada impressora remota
                for (int imp = 0; imp < impressoras.Count; imp++)
                {
                    // Collects the items bound for the current port. An item is added once for
                    // each of its printer entries that carries this port. With the example above,
                    // port "3" gets A and B, and "COM1" gets A.
                    List<Prod> itensImp = new List<Prod>();
                    for (int i = 0; i < aCncCmd.Items.Count; i++)
                    {
                        for (int imprem = 0; imprem < aCncCmd.Items[i].ImpRemota.Count; imprem++)
                        {
                            if (impressoras[imp] == aCncCmd.Items[i].ImpRemota[imprem].Porta)
                            {
                                itensImp.Add(aCncCmd.Items[i]);
                            }
                        }
                    }
                    PctCancelamentoRemota pctImpressao = new PctCancelamentoRemota();
                    pctImpressao.Comanda = aCncCmd.Comanda;
                    pctImpressao.CodVendedor = aCncCmd.CodVendedor;
                    pctImpressao.NomeVendedor = aCncCmd.NomeVendedor;
                    pctImpressao.Interpretador = interpretadores[imp];
                    pctImpressao.PortaImpressao = impressoras[imp];
                    pctImpressao.Origem = aCncCmd.Origem;
                    pctImpressao.Items = itensImp;
                    pctImpressao.Titulo = aCncCmd.Titulo;

                    // ConvertValue.ToInt decides the route: a nonzero result is read as a terminal
                    // number.
                    if (ConvertValue.ToInt(impressoras[imp]) != 0)
                    {
                        // Terminais and CfgTerminais are indexed in parallel, so the index of the
                        // matching terminal selects its configuration. No match means the package
                        // is not queued anywhere.
                        for (int i = 0; i < Terminais.Count; i++)
                            if (Terminais[i].Clt.NrTerminal == ConvertValue.ToInt(impressoras[imp]))
                            {
                                CfgTerminais[i].Cancelamento.Add(pctImpressao);
                            }
                    }
                    else
                    {
                        PctCancelRemoto.Add(pctImpressao);
                    }
                }


                // The optional log builds a fixed-width table of the package. The header widths
                // are 13, 10, 40 and 10, and the separator is 13+10+40+10+3 = 76 dashes, which
                // covers the three '|' characters.
                if (ParamCmt.GravaLogImpRemota)
                {
                    string log = "Pacote de CANCELAMENTO recebido às " + Gbl.Dados.Db.DateTimeServer().ToString() +
                        " - Origem = " + aCncCmd.Origem.Descricao + "\n" +
                        "              " + TituloComanda(0) + " " + aCncCmd.Comanda.ToString() + " - Vendedor = " + aCncCmd.NomeVendedor;
                    if (aCncCmd.Items.Count > 0)
                    {
                        log += "\nItens:" + "\n";
                        string codprod = ConvertValue.ToString("CODPROD", 13, ' ', HorizontalAlignment.Right);
                        string codbarra = ConvertValue.ToString("CODBARRA", 10, ' ', HorizontalAlignment.Left);
                        string descr = ConvertValue.ToString("DESCRICAO", 40, ' ', HorizontalAlignment.Left);
                        string qtde = ConvertValue.ToString("QTDE", 10, ' ', HorizontalAlignment.Right);
                        log += codprod + "|" + codbarra + "|" + descr + "|" + qtde;
                        for (int x = 0; x < aCncCmd.Items.Count; x++)
                        {
                            log += "\n" + ConvertValue.ToString(null, 13 + 10 + 40 + 10 + 3, '-');
                            codprod = ConvertValue.ToString(aCncCmd.Items[x].CodProd.ToString(), 10, ' ', HorizontalAlignment.Right);
                            codbarra = ConvertValue.ToString(aCncCmd.Items[x].CodBarra, 10, ' ', HorizontalAlignment.Left);
                            descr = ConvertValue.ToString(aCncCmd.Items[x].DescricaoPDV, 40, ' ', HorizontalAlignment.Left);
                            qtde = ConvertValue.ToString(aCncCmd.Items[x].Qtde.ToString(), 10, ' ', HorizontalAlignment.Right);
                            // An item with no printers gets a "no printer assigned" note.
                            // Otherwise the text starts null and collects one line per printer
                            // with its description, port and interpreter.
                            string impRemotaText = aCncCmd.Items[x].ImpRemota.Count > 0 ? null : ("\nSem impressora atribuída");
                            foreach (mdImpRemota imp in aCncCmd.Items[x].ImpRemota)
                                impRemotaText += "\n   " + imp.Descricao + " " + imp.Porta + " " + imp.Interpretador + " ";
                            log += "\n=> " + codprod + "|" + codbarra + "|" + descr + "|" + qtde + "|" + impRemotaText;
                        }
                        log += "\n" + ConvertValue.ToString(null, 13 + 10 + 40 + 10 + 3, '-');
                    }
                    else
                    {
                        // An empty package is still logged and still returns true, even though no
                        // print packages were created.
                        log += "Pacote sem itens.\n";
                    }
                    Gbl.Log.Save(log);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged together with its source, and the file is listed as not
                // processed.
                Gbl.Log.Save(strErrosPacotes.ErroPctImpCancel + " " + "\nSrc: " + ex.Source, ex);
                AdicionaItemListaNaoProcessados(nomeArquivo, strErrosPacotes.ErroPctImpCancel);
                return false;
            }
        }

        /// <summary>
        /// Tells whether a file's hash is already in ArqProcessados. Before searching, the list is
        /// trimmed: once it passes 600 entries, the oldest ones at index 0 are removed until 500
        /// remain. Any exception counts as "not processed".
        /// </summary>
        private bool ArquivoJaProcessado(string Arq)
        {
            try
            {
                if (ArqProcessados.Count > 600)
                {
                    while (ArqProcessados.Count > 500)
                    {
                        ArqProcessados.RemoveAt(0);
                    }
                }

                // The hash is recomputed on every pass of this loop, so for hashed files the
                // content is read once per stored entry.
                for (int i = 0; i < ArqProcessados.Count; i++)
                {
                    if (GeraCodigoHash(Arq) == ArqProcessados[i])
                        return true;
                }
                return false;
            }
            catch
            {
                // Returning false on error means the caller goes on to process the file.
                return false;
            }

        }

        /// <summary>
        /// Builds the identity used for duplicate detection. Paths containing "fec" or "fhm"
        /// anywhere, in any case, are identified by file name alone. All other files use a Base64
        /// SHA-256 of their contents, so a file whose content matches an already-handled file is
        /// treated as a duplicate even under a new name.
        /// </summary>
        private static string GeraCodigoHash(string arquivo)
        {
            string hash;
            try
            {
                // The test runs on the lowered full path, not just on the file-name prefix.
                if (arquivo.ToLower().Contains("fec") || arquivo.ToLower().Contains("fhm"))
                {
                    hash = Path.GetFileName(arquivo);
                }
                else
                {
                    using (var algorithm = System.Security.Cryptography.SHA256.Create())
                    {
                        using (var stream = File.OpenRead(arquivo))
                        {
                            hash = Convert.ToBase64String(algorithm.ComputeHash(stream));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the file can't be read, the file name is used instead and the error is
                // logged. The caller always gets a non-null value unless the path itself is null.
                hash = Path.GetFileName(arquivo);
                Gbl.Log.Save("Método GeraCodigoHash: " + ex.Message);
            }
            return hash;
        }

        /// <summary>
        /// Shows the not-found panel only while some entry in lstNaoExecutados is red. The check
        /// stops at the first red entry.
        /// </summary>
        private void VerificarArquivosNaoEncontradoLista()
        {
            bool encontrado = false;
            foreach (ListViewItem lvi in lstNaoExecutados.Items)
            {
                if (lvi.ForeColor == Color.Red)
                {
                    encontrado = true;
                    break;
                }
            }
            if (encontrado)
            {
                pnlNaoEncontrados.Visible = true;
            }
            else
            {
                pnlNaoEncontrados.Visible = false;
            }
        }

        /// <summary>
        /// Clears a file's error entry after it has been handled. The name is removed from
        /// ArqNaoProcessados and from the list view only when it is found in both. The panel
        /// visibility is refreshed afterwards either way.
        /// </summary>
        private void VerificarArquivoComErro(string nomeArquivo)
        {
            try
            {
                // Both collections must be non-empty before the lookups run.
                if(lstNaoExecutados.Items.Count > 0)
                {
                    if (ArqNaoProcessados.Count > 0)
                    {
                        int index = ArqNaoProcessados.IndexOf(nomeArquivo);
                        int indexErroLista = GetIndexOfNaoProcessado(nomeArquivo);
                        if (index >= 0 && indexErroLista >= 0)
                        {
                            ArqNaoProcessados.RemoveAt(index);
                            lstNaoExecutados.Items.RemoveAt(indexErroLista);
                        }
                    }
                }
                VerificarArquivosNaoEncontradoLista();
            }
            catch (Exception ex)
            {
                Gbl.Log.Save(ex);

            }
        }

        /// <summary>
        /// Records a failed file. A new name is added to the list view (name and message) and to
        /// ArqNaoProcessados. A name already present is not added again: its entries turn black,
        /// and if the message changed, the old row is replaced by a new one at the end of the list.
        /// </summary>
        private void AdicionaItemListaNaoProcessados(string fileName, string errorMessage)
        {
            try
            {
                // ArqNaoProcessados is the source of truth for "already listed". The list view is
                // searched only to update the existing row.
                if (!ArqNaoProcessados.Exists(nome => nome.ToString() == fileName))
                {
                    lstNaoExecutados.Items.Add(new ListViewItem(new string[] { fileName, errorMessage }));
                    ArqNaoProcessados.Add(fileName);
                }
                else
                {
                    ListViewItem search = new ListViewItem(new string[] { fileName, errorMessage });
                    foreach (ListViewItem item in lstNaoExecutados.Items)
                    {
                        if (search.SubItems[0].Text == item.SubItems[0].Text)
                        {
                            item.ForeColor = Color.Black;
                            // The replacement goes through GetIndexOfNaoProcessado, and the loop
                            // stops right after removing a row, because the collection being
                            // looped over has changed.
                            if (search.SubItems[1].Text != item.SubItems[1].Text)
                            {
                                int index = GetIndexOfNaoProcessado(fileName);
                                lstNaoExecutados.Items.RemoveAt(index);
                                lstNaoExecutados.Items.Add(search);
                                break;
                            }
                        }
                    }
                }
                VerificarArquivosNaoEncontradoLista();
            }
            catch (Exception ex)
            {
                Gbl.Log.Save(ex);
            }
        }

        /// <summary>
        /// Scans DirArquivos for *.xml files and processes each in turn. An empty directory setting
        /// skips the scan. After a handler succeeds (exec true), the file is deleted. After a
        /// handler fails, it is passed to EnviaNaoProcessados and the loop moves on without
        /// recording its hash, so it stays eligible for later attempts.
        /// </summary>
        private void CarregaPacoteExterno()
        {
            if (DirArquivos != "")
            {
                string[] lstArq = Directory.GetFiles(DirArquivos, "*.xml");
                for (int i = 0; i < lstArq.Length; i++)
                {
                    int count = 0;
                    // Waits up to about 1.5 seconds for another process to release the file.
                    // Processing goes on afterwards even if the file is still in use; the error is
                    // only reported.
                    VerificaArquivoEmUso(lstArq, i, count);
                    try
                    {
                        // A file already seen is deleted and its error entry cleared, so a resent
                        // package is not printed twice.
                        if (ArquivoJaProcessado(lstArq[i]))
                        {
                            if (File.Exists(lstArq[i]))
                                File.Delete(lstArq[i]);

                            VerificarArquivoComErro(Path.GetFileName(lstArq[i]));
                            continue;
                        }


                        bool exec = false;
                        // verificar qual tipo de objeto é o pacote
                        if (!exec)
                        {
                            string fileName = Path.GetFileName(lstArq[i]);
                            string pacoteClasse = Path.GetFileNameWithoutExtension(lstArq[i]);
                            string pacoteAbrev = pacoteClasse;


                            // The package type is the first three letters of the file name in
                            // upper case. Names shorter than three characters are kept unchanged,
                            // so they fall into the generic order branch.
                            if (pacoteAbrev.Length >= 3)
                                pacoteAbrev = pacoteAbrev.Substring(0, 3).ToUpper();

                            // A "received" line is written before any handler runs. A "processed"
                            // line follows only after a successful delete.
                            GravaLogPacoteRecebido(fileName, false);

                            try
                            {
                                // Every prefix other than CNC, FHM and FEC, including DEL, is read
                                // as a PctImpressao order package.
                                if (!exec && pacoteAbrev != "CNC" && pacoteAbrev != "FHM" && pacoteAbrev != "FEC")
                                {
                                    PctImpressao novoPacote = (PctImpressao)Srl.Deserialize(lstArq[i], typeof(PctImpressao));

                                    // An order whose point of sale contains "goomer" and that has
                                    // any item with the note "fechar conta" is turned into a
                                    // bill-closing request instead of an order print.
                                    if (novoPacote.Origem != null && novoPacote.Origem.PontoVenda != null && novoPacote.Origem.PontoVenda.Trim().ToLower().Contains("goomer") && novoPacote.Items.Any(p => p.Obs.Trim().ToLower() == "fechar conta"))
                                    {
                                        ValidaCodigoComanda(novoPacote);

                                        // If the comanda already has a CMTCOMANDAVDA row with
                                        // STATUS 3, exec becomes true without printing. The file
                                        // is then deleted as handled.
                                        exec = Gbl.Dados.Db.SQL(String.Format("select top 1 1 from CMTCOMANDAVDA where CODCOMANDA = {0} and STATUS = 3", novoPacote.Comanda)).ToBool();

                                        if (!exec)
                                        {
                                            // The closing slip goes to the first printer found for
                                            // the first item's product, so Items must not be empty
                                            // here.
                                            var impRemota = GetImpressoraRemota(novoPacote.Items.First().CodProd, novoPacote.Origem.IdCdOrigem, novoPacote.Comanda);

                                            PctOrigem origem = new PctOrigem()
                                            {
                                                Codigo = novoPacote.Origem.Codigo,
                                                Descricao = novoPacote.Origem.Descricao,
                                                IdCdOrigem = novoPacote.Origem.IdCdOrigem,
                                                IdentificadorPV = novoPacote.Origem.IdentificadorPV,
                                                PontoVenda = novoPacote.Origem.PontoVenda
                                            };

                                            PctFechamento pedidoFechado = new PctFechamento()
                                            {
                                                NrMesa = novoPacote.Comanda,
                                                NrPessoas = novoPacote.NrPessoas,
                                                NmVendedor = novoPacote.NomeVendedor,
                                                TipoImpressao = Gbl.tipoImpListaMobcom,
                                                Origem = origem,
                                                ImpRemota = impRemota
                                            };

                                            // The origin is copied into a new PctOrigem rather
                                            // than reusing the deserialized object.
                                            if (!(exec = EnviaFechamentoImpressora(pedidoFechado)))
                                            {
                                                EnviaNaoProcessados(lstArq[i]);
                                                continue;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        bool processa = true;

                                        // Integration packages are passed to processarIntegracao
                                        // by reference, which may replace the package. A false
                                        // result skips the file without recording its hash or
                                        // deleting it.
                                        if(novoPacote.Integracao)
                                        {
                                            processa = processarIntegracao(ref novoPacote);
                                        }

                                        if (processa)
                                        {
                                            // DEL packages print through DeliveryPrinter using
                                            // only the comanda, the external code and the
                                            // integration type. A false result here does not move
                                            // the file aside.
                                            if (pacoteAbrev == "DEL")
                                            {
                                                DeliveryPrinter deliveryMsg = new DeliveryPrinter();
                                                exec = deliveryMsg.ImprimePedidoDefault(novoPacote.Comanda, novoPacote.IfoodCodigo, novoPacote.TipoIntegracao);
                                            }
                                            else
                                            {
                                                // All other orders go to EnviaVendaImpressora with
                                                // every field of the package. On failure the file is
                                                // moved aside and the loop continues.
                                                if (!(exec = EnviaVendaImpressora(fileName, novoPacote.Origem, novoPacote.Titulo, novoPacote.Observacao, novoPacote.Comanda, novoPacote.CodVendedor, novoPacote.NomeVendedor, novoPacote.Items, novoPacote.pesquisarImp_Remota, novoPacote.senha, novoPacote.dtEntrega, novoPacote.hrEntrega, novoPacote.tipoEntrega, novoPacote.dtMovto, novoPacote.IfoodCodigo, novoPacote.TipoIntegracao, novoPacote.ResumoPedido, novoPacote.EnderecoDelivery, novoPacote.NomeCliente)))
                                                {
                                                    EnviaNaoProcessados(lstArq[i]);
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }

                                    // After a successful order, any list-view row whose text
                                    // contains the file name is dropped, and the name is removed
                                    // from ArqNaoProcessados.
                                    if (exec)
                                    {
                                        foreach (ListViewItem itemLista in lstNaoExecutados.Items)
                                        {
                                            if(itemLista.Text.Contains(fileName))
                                            {
                                                lstNaoExecutados.Items.Remove(itemLista);
                                                ArqNaoProcessados.Remove(fileName);
                                            }
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // A deserialization or handler exception in the order branch is
                                // logged, listed with the order error message, and the file is
                                // moved aside.
                                Gbl.Log.Save("Erro ao processar arquivo " + Path.GetFileName(lstArq[i]) + " \nSrc: " + ex.Source, ex);
                                AdicionaItemListaNaoProcessados(fileName, strErrosPacotes.ErroPctImpPed);
                                EnviaNaoProcessados(lstArq[i]);
                                continue;
                            }

                            if (!exec)
                            {
                                try
                                {
                                    // The CNC, FHM and FEC blocks each run only while exec is
                                    // still false, so at most one handler succeeds per file. Each
                                    // block has its own error message for the list view.
                                    if (!exec && pacoteAbrev == "CNC")
                                    {
                                        PctCancelamento novoPacote = (PctCancelamento)Srl.Deserialize(lstArq[i], typeof(PctCancelamento));

                                        if (!(exec = EnviaCancelamentoImpressora(fileName, novoPacote)))
                                        {
                                            EnviaNaoProcessados(lstArq[i]);
                                            continue;
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    Gbl.Log.Save("Erro ao processar arquivo " + Path.GetFileName(lstArq[i]) + " \nSrc: " + ex.Source, ex);
                                    AdicionaItemListaNaoProcessados(fileName, strErrosPacotes.ErroPctImpCancel);
                                    EnviaNaoProcessados(lstArq[i]);
                                    continue;
                                }


                            }

                            if (!exec)
                            {
                                try
                                {
                                    // FHM files already hold a PctFechamento and are sent as they
                                    // are.
                                    if (!exec && pacoteAbrev == "FHM")
                                    {
                                        PctFechamento novoPacote = (PctFechamento)Srl.Deserialize(lstArq[i], typeof(PctFechamento));

                                        if (!(exec = EnviaFechamentoImpressora(novoPacote)))
                                        {
                                            EnviaNaoProcessados(lstArq[i]);
                                            continue;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Gbl.Log.Save("Erro ao processar arquivo " + Path.GetFileName(lstArq[i]) + " \nSrc: " + ex.Source, ex);
                                    AdicionaItemListaNaoProcessados(fileName, strErrosPacotes.ErroPctImpFech);
                                    EnviaNaoProcessados(lstArq[i]);
                                    continue;
                                }
                            }

                            if (!exec)
                            {
                                try
                                {
                                    // FEC files hold a FechaMesa that is mapped field by field
                                    // into a PctFechamento, including discount values and the
                                    // printer carried in the package.
                                    if (!exec && pacoteAbrev.ToUpper() == "FEC")
                                    {
                                        FechaMesa novoPacote = (FechaMesa)Srl.Deserialize(lstArq[i], typeof(FechaMesa));
                                        PctFechamento pedidoFechado = new PctFechamento();
                                        pedidoFechado.NrMesa = novoPacote.NrMesa;
                                        pedidoFechado.NrPessoas = novoPacote.NrPessoas;
                                        pedidoFechado.NmVendedor = novoPacote.NmVendedor;
                                        pedidoFechado.TipoImpressao = Gbl.tipoImpListaMobcom;
                                        pedidoFechado.PercDesconto = novoPacote.PercDesconto;
                                        pedidoFechado.VlrDesconto = novoPacote.VlrDesconto;
                                        // These assignments write into the Origem and ImpRemota
                                        // objects of the new PctFechamento, so they rely on that
                                        // type creating both.
                                        pedidoFechado.Origem.Codigo = novoPacote.PacoteOrigem.Codigo;
                                        pedidoFechado.Origem.Descricao = novoPacote.PacoteOrigem.Descricao;
                                        pedidoFechado.Origem.IdCdOrigem = novoPacote.PacoteOrigem.IdCdOrigem;
                                        pedidoFechado.Origem.IdentificadorPV = novoPacote.PacoteOrigem.IdentificadorPV;
                                        pedidoFechado.Origem.PontoVenda = novoPacote.PacoteOrigem.PontoVenda;
                                        pedidoFechado.ImpRemota.CodImpRemota = novoPacote.ImpressoraRemota.IdImpressoraRemota;
                                        pedidoFechado.ImpRemota.Interpretador = novoPacote.ImpressoraRemota.Interpretador;
                                        pedidoFechado.ImpRemota.Descricao = novoPacote.ImpressoraRemota.nomeImpressora;
                                        pedidoFechado.ImpRemota.Porta = novoPacote.ImpressoraRemota.endImpressora;

                                        if (!(exec = EnviaFechamentoImpressora(pedidoFechado)))
                                        {
                                            EnviaNaoProcessados(lstArq[i]);
                                            continue;
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    Gbl.Log.Save("Erro ao processar arquivo " + Path.GetFileName(lstArq[i]) + " \nSrc: " + ex.Source, ex);
                                    AdicionaItemListaNaoProcessados(fileName, strErrosPacotes.ErroPctImpFech);
                                    EnviaNaoProcessados(lstArq[i]);
                                    continue;
                                }
                            }
                        }

                        // The hash is recorded whenever the flow gets here, whether or not exec is
                        // true. The file is then also cleared from the error list.
                        if (!ArquivoJaProcessado(lstArq[i]))
                        {
                            ArqProcessados.Add(GeraCodigoHash(lstArq[i]));
                            VerificarArquivoComErro(Path.GetFileName(lstArq[i]));
                        }

                        // Only files with a successful handler are deleted here. A file that
                        // reached this point with exec false stays in the folder, and its recorded
                        // hash makes the next scan delete it as already processed.
                        if (exec)
                        {
                            if (File.Exists(lstArq[i]))
                            {
                                GravaLogPacoteRecebido(Path.GetFileName(lstArq[i]), true);
                                File.Delete(lstArq[i]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gbl.Log.Save("Exceção gerada ao carregar pacote. \nSrc: " + ex.Source, ex);
                        AdicionaItemListaNaoProcessados(Path.GetFileName(lstArq[i]), "Exceção gerada ao carregar pacote.");
                        EnviaNaoProcessados(lstArq[i]);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first remote printer found for a product, or null when none is found. It
        /// uses the product code alone in SIMPLES mode, and adds the origin and comanda in any
        /// other mode.
        /// </summary>
        private mdImpRemota GetImpressoraRemota(int codProd, int idOrigem, int comanda)
        {
            bsImpRemota ImpRemota = new bsImpRemota(Gbl.Dados.Db);

            enmTipoImpRemota tipoImpressora = ImpRemota.getParamTipoImpRemota();

            mdImpRemota impressora;

            if (tipoImpressora == enmTipoImpRemota.SIMPLES)
                impressora = ImpRemota.getImpRemota(codProd).FirstOrDefault();
            else
                impressora = ImpRemota.getImpRemota(codProd, idOrigem, comanda).FirstOrDefault();

            return impressora;
        }
        /// <summary>
        /// Polls up to three times at 500 ms intervals while the file is reported in use, and
        /// leaves as soon as it is free. count is a by-value parameter that callers pass as 0.
        /// </summary>
        private void VerificaArquivoEmUso(string[] lstArq, int i, int count)
        {
            if (Draberix.Functions.Files.InUse(lstArq[i]))
            {
                do
                {
                    if (Draberix.Functions.Files.InUse(lstArq[i]))
                        System.Threading.Thread.Sleep(500);
                    else
                        break;
                    count++;
                    // After the third failed check (about 1.5 seconds), the file is logged and
                    // listed as in use. The method does not stop the caller from going on.
                    if (count == 3)
                    {
                        Gbl.Log.Save(strErrosPacotes.ArquivoEmUso + lstArq[i]);
                        AdicionaItemListaNaoProcessados(Path.GetFileName(lstArq[i]), strErrosPacotes.ArquivoEmUso);

                        VerificarArquivosNaoEncontradoLista();
                    }
                } while (count < 3);
            }
        }

        /// <summary>
        /// Writes a line to a per-day log file under ARQUIVOS_LOG_IMP_REMOTA, in the current
        /// working directory, marking a package as received or processed. The folder is created on
        /// first use.
        /// </summary>
        private void GravaLogPacoteRecebido(string fileName, bool processado)
        {
            string currentDirectory = Directory.GetCurrentDirectory() + "\\ARQUIVOS_LOG_IMP_REMOTA";
            // The date comes from the local short date format with '/' swapped for '_', so the
            // name has no path separators. Formats using other separators pass through unchanged.
            string file = currentDirectory + "\\" + "LOG_IMP_REMOTA" + DateTime.Now.ToShortDateString().Replace('/', '_') + ".xml";

            if (!Directory.Exists(currentDirectory))
            {
                Directory.CreateDirectory(currentDirectory);
            }

            if (processado)
            {
                FileHelper.TryWrite(file, "\n Pacote : ' " + fileName + "' PROCESSADO com sucesso", true);
            }
            else
            {
                FileHelper.TryWrite(file, "\n Pacote : ' " + fileName + "' RECEBIDO com sucesso", true);
            }
        }

        #region PASSOS DOS TERMINAIS
        /// <summary>
        /// Sets a terminal's step both in its configuration and on its client. Term is the shared
        /// index into CfgTerminais and Terminais.
        /// </summary>
        private void setPasso(int Term, enmPassoTerminal Passo)
        {
            CfgTerminais[Term].Passo = Passo;
            Terminais[Term].Clt.setPasso(Term, Passo);
            // Entering AguardandoImpressao also triggers GravaUltimoItem for that terminal.
            if (Passo == enmPassoTerminal.AguardandoImpressao)
            {
                GravaUltimoItem(Term);
            }
        }
        #endregion
    }
}
