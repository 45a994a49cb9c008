/*
 * Keeps the item list of each terminal's comanda and sends sale and closing packages to remote
 * printers or to other terminals. State for each terminal sits in CfgTerminais, indexed alongside
 * Terminais, which supplies the labels and terminal numbers; methods change Items, idxProdConsulta
 * and MsgInfo and then move the terminal on with setPasso. For lookups, GetItensDB loads the
 * active rows, ExibeConsulta and getItemConsulta build the display text, and cancelItem
 * deactivates the selected row. For printing, EnviaVendaImpressora works out each item's printers,
 * adjusts combo grouping and builds one package per distinct port; packages and closings are
 * queued on the terminal whose number equals the port, or else in the remote lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Draberix.Log_Events;
using Draberix.Serialization;
using Draberix.Sql_Assistant;
using Draberix.Security;
using Draberix.Dialog;
using Draberix.Cmt;
using Draberix.Functions;
using Draberix.Class;
using Draberix.Srv.Imp;
using LayoutImpressao;
using Balancas;
using MobComDataTransfer;
using Draberix.KDS;

namespace Draberix.Solus.Cmt
{
    public partial class frmPrincipal : Form
    {
        /// <summary>
        /// Builds the summary line for a terminal and switches it to the Consulta step; the line
        /// holds the comanda, the selected item as a 1-based position and, when nonzero, the total
        /// right-aligned so the line reaches about 40 characters.
        /// </summary>
        private void ExibeConsulta(int IdTerm)
        {
            // Any exception is swallowed, so a failure part way through leaves MsgInfo half built
            // and the step unchanged.
            try
            {
                // -1 means no item is selected; the last item is picked by default, so with 3
                // items the index becomes 2 and is shown as "Item 3/3". An empty list keeps -1,
                // and the item part is then left out.
                if (CfgTerminais[IdTerm].idxProdConsulta == -1)
                {
                    if (CfgTerminais[IdTerm].Items.Count > 0)
                        CfgTerminais[IdTerm].idxProdConsulta = CfgTerminais[IdTerm].Items.Count - 1;
                }
                // Recalculated here because VlrTotal is read a few lines below to decide whether
                // the total is shown.
                CfgTerminais[IdTerm].CalcVlrTotal();
                CfgTerminais[IdTerm].MsgInfo = TituloComanda(IdTerm) + ":" + CfgTerminais[IdTerm].Comanda.ToString();
                if (CfgTerminais[IdTerm].idxProdConsulta != -1)
                {
                    CfgTerminais[IdTerm].MsgInfo += " Item " + (CfgTerminais[IdTerm].idxProdConsulta + 1).ToString() + "/" + CfgTerminais[IdTerm].Items.Count.ToString();
                }
                if (CfgTerminais[IdTerm].VlrTotal != 0m)
                {
                    string txt = "  " + Terminais[IdTerm].Clt.Lbl.Total + " : " + CfgTerminais[IdTerm].VlrTotal.ToString("0.00");
                    // Width left for the total text, e.g. a MsgInfo of "Comanda:12 Item 2/5" (19
                    // characters) leaves 21 for the right-aligned total.
                    int tamanho = 40 - CfgTerminais[IdTerm].MsgInfo.Length;
                    txt = ConvertValue.ToString(txt, tamanho, ' ', HorizontalAlignment.Right);
                    CfgTerminais[IdTerm].MsgInfo += txt;
                }
                setPasso(IdTerm, enmPassoTerminal.Consulta);
            }
            catch { }
        }

        #region *** Funções Privadas ***

        /// <summary>
        /// Drops the item just entered after an invalid amount, sets the error message that fits
        /// the current step and returns the terminal to ConfirmaPreco; InformaQtde calls it when
        /// the quantity is zero.
        /// </summary>
        private void RemoveUltimoProduto(int IdTerm)
        {
            try
            {
                // A separate try, so an empty list (RemoveAt(-1) throws) is only logged and the
                // message and step are still set.
                try
                {
                    CfgTerminais[IdTerm].Items.RemoveAt(CfgTerminais[IdTerm].Items.Count - 1);
                }
                catch (Exception Erro)
                {
                    Log.Save(Erro.Message);
                }
                // The step is read before setPasso below replaces it; EntraValorVenda means a
                // value was being typed, and any other step means a quantity was.
                if (CfgTerminais[IdTerm].Passo == enmPassoTerminal.EntraValorVenda)
                    CfgTerminais[IdTerm].MsgInfo = Terminais[IdTerm].Clt.Lbl.ValorInvalido;
                else
                    CfgTerminais[IdTerm].MsgInfo = Terminais[IdTerm].Clt.Lbl.QtdeInvalida;

                setPasso(IdTerm, enmPassoTerminal.ConfirmaPreco);
            }
            catch { }
        }

        /// <summary>
        /// Idx is the terminal index; the quantity applies to the last item in its list, and a zero
        /// quantity removes that item.
        /// </summary>
        private void InformaQtde(int Idx, decimal Qtde)
        {
            if (Qtde != 0m)
            {
                // Items whose flags forbid fractions accept only whole quantities.
                if (!CfgTerminais[Idx].Items[CfgTerminais[Idx].Items.Count - 1].Flags.PermiteFracionar)
                {
                    // Whole-number test: 3.0 gives 3.0 - 3 = 0 and passes; 2.5 rounds to 2 (the
                    // default midpoint rounding is to even), leaving 0.5, so it is rejected.
                    if ((Qtde - Math.Round(Qtde, 0)) != 0)
                    {
                        CfgTerminais[Idx].MsgInfo = Terminais[Idx].Clt.Lbl.ProdNaoPermFracionamento;
                        // Only the message changes on rejection; the item stays in the list and
                        // the step is unchanged, so the user can enter the quantity again.
                        return;
                    }
                }
                // The unit sale value of the last item is passed with the accepted quantity.
                Totaliza(Idx, Qtde, CfgTerminais[Idx].Items[CfgTerminais[Idx].Items.Count - 1].VlrVenda);
                return;
            }

            RemoveUltimoProduto(Idx);
        }

        /// <summary>
        /// Returns true when the comanda's consumption would go past the VLRLIMITE stored for it in
        /// CMTCOMANDAS, and false when it stays within it or has no limit.
        /// </summary>
        private bool ultrapassouLimiteComanda(int Idx, decimal Qtde, bool buscaTotalBanco)
        {
            try
            {
                int ultimaPosicao = CfgTerminais[Idx].Items.Count - 1; // posição do último item adicionado

                // Pega valor Limite da Comanda
                string sql = " SELECT VLRLIMITE FROM CMTCOMANDAS" + 
                             " WHERE CODCOMANDA = '" + CfgTerminais[Idx].Comanda.ToString() + "'";
                // The SQL result is converted to decimal; a value of zero or less is treated as no
                // limit, and the check ends early.
                decimal VlrLimiteComanda = Gbl.Dados.Db.SQL(sql).ToDecimal();
                if (VlrLimiteComanda <= 0)
                    return false;    // Comanda não tem valor limite

                decimal Items_ValorTotalProdutos; // acumula valor todos dos produtos que irá entrar na comanda
                decimal Comanda_ValorAtualParaConsumo; // Acumula todos os itens que ira para o consumo pós lançamento valor dos itens
                Items_ValorTotalProdutos = 0;
                Comanda_ValorAtualParaConsumo = 0;

                // Pega valor total da Comanda
                if (!Programas[0].PegaQtde)
                {
                    // When Programas[0].PegaQtde is false, the VlrVenda of every item in the list
                    // is added to the current total. Example: VlrTotal 80 plus items of 15 and 10
                    // gives 105.
                    for (int x = 0; x < CfgTerminais[Idx].Items.Count; x++)
                    {
                        Items_ValorTotalProdutos += CfgTerminais[Idx].Items[x].VlrVenda;
                    }
                    Comanda_ValorAtualParaConsumo = CfgTerminais[Idx].VlrTotal + Items_ValorTotalProdutos;
                }
                else
                {
                    // When PegaQtde is true, only the current VlrTotal is compared.
                    Comanda_ValorAtualParaConsumo = CfgTerminais[Idx].VlrTotal;
                }

                // Strictly greater: with a limit of 100, a total of 105 returns true and exactly
                // 100 returns false.
                if (Comanda_ValorAtualParaConsumo > VlrLimiteComanda)
                    return true; // Valores limites estourados
                else
                    return false;

            }
            catch(Exception err)
            {
                Gbl.Log.Save("Houve uma falha ao verificar o valor limite da comanda!\nSrc:" + err.Source,err);
                // A failed check is logged and reported as not over the limit, so the sale is not
                // blocked by the error.
                return false;
            }
        }

        /// <summary>
        /// Loads the active rows (STATUS = 1) of the terminal's comanda from CMTCOMANDAVDA and
        /// CMTCOMANDAVDAAUX and appends them to Items in date and time order. PRODAUXILIAR records
        /// which table each row came from, and TAG keeps the row ID that cancelItem needs.
        /// </summary>
        private void GetItensDB(int Term)
        {
            try
            {
                string sql = " SELECT V.ID, V.CODBARRA, P.DESCRNF, V.QTDE, V.VLRTOTAL, " +
                             " 'N' AS PRODAUXILIAR,  V.DATA, V.HORA " +
                             " FROM CMTCOMANDAVDA V INNER JOIN CDPRODUTOS P " +
                             " ON V.CODBARRA = P.CODBARRA " +
                             " WHERE STATUS = 1 " +
                             " AND CODCOMANDA = " + CfgTerminais[Term].Comanda.ToString() +
                             " UNION ALL " +
                             " SELECT V.ID, V.CODBARRA, P.DESCRNF, V.QTDE, V.VLRTOTAL, " +
                             " 'S' AS PRODAUXILIAR,  V.DATA, V.HORA "+
                             " FROM CMTCOMANDAVDAAUX V INNER JOIN CDPRODUTOS P " +
                             " ON V.CODBARRA = P.CODBARRA " +
                             " WHERE STATUS = 1 " +
                             " AND CODCOMANDA = " + CfgTerminais[Term].Comanda.ToString() +
                             " ORDER BY DATA, HORA";
                // Rows are appended without clearing Items first; the list is replaced by an empty
                // one only when no table comes back or the load throws.
                DataSet ds = Gbl.Dados.Db.AsDataset(sql);
                if (ds.Tables.Count > 0)
                {
                    for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                    {
                        Prod item = new Prod();
                        item.Ativo = true;
                        // TAG keeps the database ID; cancelItem uses a nonzero TAG to find the row
                        // to deactivate.
                        item.TAG = ConvertValue.ToInt("ID", x, ds);
                        // Rows from the auxiliary table carry 'S'; this flag later chooses which
                        // table cancelItem updates.
                        item.Flags.ProdAuxiliar = ConvertValue.ToBool("PRODAUXILIAR", x, ds);
                        item.CodBarra = ConvertValue.ToString("CODBARRA", x, ds);
                        item.DescricaoPDV = ConvertValue.ToString("DESCRNF", x, ds);
                        item.Qtde = ConvertValue.ToDecimal("QTDE", x, ds);
                        item.VlrTotal = ConvertValue.ToDecimal("VLRTOTAL", x, ds);
                        CfgTerminais[Term].Items.Add(item);
                    }
                }
                else
                {
                    CfgTerminais[Term].Items = new List<Prod>();
                }
            }
            catch
            {
                // Any error throws away the items already added by this call, leaving an empty
                // list.
                CfgTerminais[Term].Items = new List<Prod>();
            }
        }

        /// <summary>
        /// Returns the display line for the selected item: the description is cut to fit, padded,
        /// and followed by the quantity with three decimals. Returns null when nothing valid is
        /// selected or an error occurs.
        /// </summary>
        private string getItemConsulta(int Term)
        {
            try
            {
                if (CfgTerminais[Term].idxProdConsulta >= 0 && CfgTerminais[Term].idxProdConsulta < CfgTerminais[Term].Items.Count)
                {
                    string txt1, txt2, txt3;
                    txt1 = "Qtde: " + CfgTerminais[Term].Items[CfgTerminais[Term].idxProdConsulta].Qtde.ToString("0.000");
                    // The description gets 37 minus the quantity text length, e.g. "Qtde: 2.000"
                    // is 11 characters and leaves 26 for the description.
                    int espacos = 37 - txt1.Length;
                    // The shorter of the description length and the available width, so Substring
                    // never reads past the end.
                    int length = CfgTerminais[Term].Items[CfgTerminais[Term].idxProdConsulta].DescricaoPDV.Length < espacos ? CfgTerminais[Term].Items[CfgTerminais[Term].idxProdConsulta].DescricaoPDV.Length : espacos;
                    txt2 = CfgTerminais[Term].Items[CfgTerminais[Term].idxProdConsulta].DescricaoPDV.Substring(0, length);

                    // Pads the cut description to the full width so the quantity always starts in
                    // the same column.
                    txt2 = ConvertValue.ToString(txt2, espacos, ' ');
                    txt3 = txt2 + " " + txt1 + " ";
                    return txt3;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Cancels the selected item. If it has a database row (nonzero TAG), STATUS is first set
        /// to 0 in the table chosen by ProdAuxiliar, which keeps GetItensDB from loading it again;
        /// then the item is taken out of the list.
        /// </summary>
        private void cancelItem(int Term)
        {
            try
            {
                if (CfgTerminais[Term].Items.Count > 0)
                {
                    if (CfgTerminais[Term].idxProdConsulta >= 0 && CfgTerminais[Term].idxProdConsulta < CfgTerminais[Term].Items.Count)
                    {
                        int _tag = CfgTerminais[Term].Items[CfgTerminais[Term].idxProdConsulta].TAG;
                        // TAG 0 means the item was never stored, so it is only removed from
                        // memory.
                        if (_tag != 0)
                        {
                            // SqlAst is a shared builder; it is cleared so that no table or fields
                            // from an earlier statement carry over.
                            Gbl.Dados.SqlAst.Clear();
                            if (!CfgTerminais[Term].Items[CfgTerminais[Term].idxProdConsulta].Flags.ProdAuxiliar)
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDA";
                            else
                                Gbl.Dados.SqlAst.Table = "CMTCOMANDAVDAAUX";

                            Gbl.Dados.SqlAst.AddField("STATUS", 0);
                            Gbl.Dados.SqlAst.Update("WHERE ID = " + _tag.ToString());
                        }
                        // Removal happens after the update, so if the update throws, the item
                        // stays in the list and the error is logged.
                        CfgTerminais[Term].Items.RemoveAt(CfgTerminais[Term].idxProdConsulta);
                        // The selection goes back to the first item, or to -1 when the list is now
                        // empty, so the index is never left past the end.
                        if (CfgTerminais[Term].Items.Count > 0)
                            CfgTerminais[Term].idxProdConsulta = 0;
                        else
                            CfgTerminais[Term].idxProdConsulta = -1;
                    }
                }
            }
            catch (Exception err)
            {
                Log.Save("Erro ao cancelar item", err);
            }

        }

        /// <summary>
        /// For each distinct IdMontagem greater than zero, counts the items that share it and
        /// stores the count in Flags.QtdItensMontagem of the first such item, because Find returns
        /// the first match. Example: ids 0,5,5,7,5 give the first 5 a count of 3 and the 7 a count
        /// of 1; other items keep their value.
        /// </summary>
        public void SetQuantidadeItensMontagens(ref List<Prod> Items)
        {
            List<int> arrIdMontagem = new List<int>();
            int idmontagem = 1;
            int qtdeItensMontagem = 0;
            // Only item flags are changed, not the list itself, so this enumeration stays valid.
            foreach (Prod item in Items)
            {
                if (item.IdMontagem > 0)
                {
                    if (arrIdMontagem.Count > 0)
                    {
                        // arrIdMontagem records the ids already counted, so each group is counted
                        // once, at its first member.
                        if (arrIdMontagem.Contains(item.IdMontagem) == false)
                        {
                            idmontagem = item.IdMontagem;
                            arrIdMontagem.Add(idmontagem);
                            qtdeItensMontagem = Items.Where(n => n.IdMontagem == idmontagem).Count();
                            Items.Find(n => n.IdMontagem == idmontagem).Flags.QtdItensMontagem = qtdeItensMontagem;
                        }
                    }
                    else
                    {
                        idmontagem = item.IdMontagem;
                        arrIdMontagem.Add(idmontagem);
                        qtdeItensMontagem = Items.Where(n => n.IdMontagem == idmontagem).Count();
                        Items.Find(n => n.IdMontagem == idmontagem).Flags.QtdItensMontagem = qtdeItensMontagem;
                    }
                }
            }
        }
        #endregion

        #region *** Funções Impressão ***

        /// <summary>
        /// Builds remote print packages for a sale and queues them. It returns false when the
        /// package is recorded as unprocessed through nomeArquivo, and true otherwise.
        /// </summary>
        private bool EnviaVendaImpressora(string nomeArquivo, PctOrigem Origem, string Titulo, string Observacao, int Comanda, int CodVendedor, string NomeVendedor, List<Prod> Items, bool pesquisarImp_Remota, string senha, DateTime? dtEntrega, DateTime? hrEntrega, string tipoEntrega, DateTime? dtMovto, string ifoodCod = "", string tipoIntegracao = "IFOOD", string resumoPedido = "", string enderecoDelivery = "", string nomeCliente = "")
        {
            try
            {
                // When asked to, fills each item's ImpRemota list: SIMPLES looks up by product
                // only, and MULTIPLA also uses the origin id and the comanda.
                if (pesquisarImp_Remota)
                {
                    bsImpRemota impRemota = new bsImpRemota(Gbl.Dados.Db);
                    Solus.Param.enmTipoImpRemota tipoImpRemota = impRemota.getParamTipoImpRemota();
                    if (tipoImpRemota == Solus.Param.enmTipoImpRemota.SIMPLES)
                    {
                        for (int idx = 0; idx < Items.Count; idx++)
                        {
                            Items[idx].ImpRemota = impRemota.getImpRemota(Items[idx].CodProd);
                        }
                    }
                    else if (tipoImpRemota == Solus.Param.enmTipoImpRemota.MULTIPLA)
                    {
                        if (Origem.IdCdOrigem > 0)
                        {
                            for (int idx = 0; idx < Items.Count; idx++)
                            {
                                Items[idx].ImpRemota = impRemota.getImpRemota(Items[idx].CodProd, Origem.IdCdOrigem, Comanda);
                            }
                        }
                        else // id origem 0 - indica que é retaguarda e a impressão deverá ser jogada na transmissão
                        {
                            // Origin id 0 runs the same lookup, but here every item must get a
                            // printer; if any item is left with null, the whole package is logged,
                            // marked unprocessed and nothing is printed.
                            for (int idx = 0; idx < Items.Count; idx++)
                            {
                                Items[idx].ImpRemota = impRemota.getImpRemota(Items[idx].CodProd, Origem.IdCdOrigem, Comanda);
                            }
                            if (Items.Any(x => x.ImpRemota == null))
                            {
                                Gbl.Log.Save(nomeArquivo + strErrosPacotes.PctImpPedSemIdOrigem);
                                AdicionaItemListaNaoProcessados(nomeArquivo, strErrosPacotes.PctImpPedSemIdOrigem);
                                return false;
                            }
                           
                        }
                    }
                }


                // Runs after printer assignment and before the combo checks below, which read the
                // ImpRemota, IdCombo and NomeCombo values the items hold at this point.
                tratarItens(ref Items, Comanda, Origem);

                // atribuindo a impressora de Combo pai para os itens combo
                // facilita o controle das impressoras
                var itemCombo = from x in Items
                                where x.NomeCombo == x.Descricao
                                   && x.IdCombo > 0
                                   && x.ImpRemota != null 
                                   && x.ImpRemota.Any()
                                select x;

                if (itemCombo != null && itemCombo.Any())
                {
                    foreach (var itemPrincipal in itemCombo)
                    {
                        var itemComp = from x in Items
                                       where x.IdCombo == itemPrincipal.IdCombo
                                       && x.NomeCombo != x.Descricao
                                       && x.ImpRemota != null
                                       && x.ImpRemota.Any()
                                       select x;
                        foreach (var item in itemComp)
                        {
                            //se item combo nao for igual para as respectivas impressoras, habilitar para impressao individual
                            if(item.ImpRemota.Any(i => itemPrincipal.ImpRemota.Any(n => n.CodImpRemota == i.CodImpRemota)) == false)
                            {
                                item.IdCombo = 0;
                                item.NomeCombo = null;
                                item.ObsCombo = null;
                            }

                        }
                    }
                    
                }

                // caso os itens tenha 2 níveis de combo principal e combo filho e o pai nao entra na marcação de cima por nao ter impressora remota informada para o item em questão, 
                // essa query faz a verificação, tira o filho da marcação, para que a impressão individual seja ativada.
                var itemCombo2 = from x in Items
                                where x.IdCombo > 0
                                && !Items.Any(n => n.Descricao == x.NomeCombo)  // Se item nao tem o pai na tabela provaveolmente nao tem impressora remota
                                select x;

                if (itemCombo2 != null && itemCombo2.Any())
                    foreach (var nomeCombo in itemCombo2.Select(x => x.NomeCombo).Distinct())
                    {
                        // The name is uppercased and its quotes are doubled before being put in
                        // the query; 0 means no product was found and the name is skipped.
                        int codProdCombo = Gbl.Dados.Db.SQL("select top 1 CODPROD from CDPRODUTOS where DESCRICAO = '" + nomeCombo.ToUpper().Replace("'", "''") + "'").ToInt();

                        if (codProdCombo > 0)
                        {
                            mdImpRemota impCombo = GetImpressoraRemota(codProdCombo, Origem.IdCdOrigem, Comanda);

                            if (impCombo != null)
                            {
                                // Grouped items with printers that do not include the parent
                                // product's printer are unlinked from the combo, as in the first
                                // pass.
                                foreach (var itemImpCombo in Items.Where(x => x.NomeCombo == nomeCombo
                                                            && x.ImpRemota != null
                                                            && !x.ImpRemota.Any(i => i.CodImpRemota == impCombo.CodImpRemota)))
                                {
                                    itemImpCombo.IdCombo = 0;
                                    itemImpCombo.NomeCombo = null;
                                    itemImpCombo.ObsCombo = null;
                                    }
                            }
                        }
                    }

                // Distinct ports in the order they first appear; arrInterpImp is kept in step by
                // index and holds the interpreter of the first entry seen for each port.
                List<string> arrPortaImp = new List<string>();
                List<string> arrInterpImp = new List<string>();
                arrPortaImp.Clear();

                for (int i = 0; i < Items.Count; i++)
                {
                    // filtrar Items com impressao ativa para set nas respectivas impressoras 
                    if (Items[i] != null)
                    {
                        for (int j = 0; j < Items[i].ImpRemota.Count; j++)
                        {
                            if (arrPortaImp.IndexOf(Items[i].ImpRemota[j].Porta) == -1)
                            {
                                arrPortaImp.Add(Items[i].ImpRemota[j].Porta);
                                arrInterpImp.Add(Items[i].ImpRemota[j].Interpretador);
                            }
                        }
                    }
                }

                // arrPortaImp é preenchido pois na classe Prod foi criado o objeto List<mdImpRemota> que retorna todas as impressoras atibuidas para aquele item

                for (int x = 0; x < arrPortaImp.Count; x++)
                {
                    // Pacote de Impressão
                    LayoutImpressao.PctImpressaoRemota _itemPedido = new LayoutImpressao.PctImpressaoRemota();
                    _itemPedido.Origem = Origem;
                    _itemPedido.IfoodCodigo = ifoodCod;
                    _itemPedido.TipoIntegracao = tipoIntegracao;
                    _itemPedido.Titulo = Titulo;
                    _itemPedido.Observacao = Observacao;
                    _itemPedido.Comanda = Comanda;
                    _itemPedido.CodVendedor = CodVendedor;
                    _itemPedido.NomeVendedor = NomeVendedor;
                    _itemPedido.PortaImpressao = arrPortaImp[x];  // atribui para classe itemPedido a porta 
                    _itemPedido.Interpretador = arrInterpImp[x];
                    _itemPedido.senha = senha;
                    _itemPedido.dtEntrega = dtEntrega;
                    _itemPedido.hrEntrega = hrEntrega;
                    _itemPedido.tipoEntrega = tipoEntrega;
                    _itemPedido.dtMovto = dtMovto;
                    _itemPedido.ResumoPedido = resumoPedido;
                    _itemPedido.EnderecoDelivery = enderecoDelivery;
                    _itemPedido.NomeCliente = nomeCliente;
                    // Starts the package's item list empty before items are added.
                    _itemPedido.Items.Clear();

                    for (int i = 0; i < Items.Count; i++)
                    {
                        // Reset for each item, so on the KDS port each item goes into the package
                        // at most once, even if several of its printer entries use that port.
                        bool flgComplemento = false;

                        for (int j = 0; j < Items[i].ImpRemota.Count; j++)
                        {
                            // lançar item no pct para a porta que o item tem a impressao ativa e corresponde igual a porta do produto
                            if (Items[i].Ativo && Items[i].ImpRemota[j].Porta == arrPortaImp[x])
                            {
                                bool flgAdd = true;

                                // Se for impressão do KDS e ele já passou por feed nao add o item no arquivo
                                if (arrPortaImp[x].ToUpper() == businessKDS.str_KDS.ToUpper())
                                {
                                    flgAdd = !flgComplemento;
                                    if (!flgComplemento)
                                        flgComplemento = true;
                                }

                                if (flgAdd)
                                {
                                    // Each package gets its own new Prod instance, filled through
                                    // Assign, rather than the item object from Items.
                                    Prod item = new Prod();
                                    item.Assign(Items[i]);
                                    _itemPedido.Items.Add(item);
                                }
                            }
                        }
                    }

                    // Empty packages are dropped.
                    if (_itemPedido.Items.Count > 0)
                    {
                        // A port that converts to a nonzero integer is taken as a terminal number,
                        // and the package is queued on every terminal with that NrTerminal; other
                        // ports go to PctImpRemoto.
                        if (ConvertValue.ToInt(arrPortaImp[x]) != 0)
                        {
                            for (int i = 0; i < Terminais.Count; i++)
                            {
                                if (Terminais[i].Clt.NrTerminal == ConvertValue.ToInt(arrPortaImp[x]))
                                {
                                    CfgTerminais[i].Impressao.Add(_itemPedido);
                                }
                            }
                        }
                        else
                        {
                            PctImpRemoto.Add(_itemPedido);
                        }

                    }
                }

                // Gravar log arquivos
                if (ParamCmt.GravaLogImpRemota)
                {
                    string logTxt = "Pacote de VENDA recebido às " + Gbl.Dados.Db.DateTimeServer().ToString() + " - Origem = " + Origem.Descricao + "\n              " + TituloComanda(0) + " " + Comanda.ToString() + " - Vendedor = " + NomeVendedor;
                    if (Items.Count > 0)
                    {
                        logTxt += "\nItens:\n";

                        string codProd = ConvertValue.ToString("CODPROD", 13, ' ', HorizontalAlignment.Right);
                        string codBarras = ConvertValue.ToString("CODBARRA", 10, ' ', HorizontalAlignment.Left);
                        string descricaoItem = ConvertValue.ToString("DESCRICAO", 40, ' ', HorizontalAlignment.Left);
                        string qtde = ConvertValue.ToString("QTDE", 10, ' ', HorizontalAlignment.Right);
                        logTxt += codProd + "|" + codBarras + "|" + descricaoItem + "|" + qtde;

                        for (int x = 0; x < Items.Count; x++)
                        {
                            // A line of 76 dashes separates the rows.
                            logTxt += "\n" + ConvertValue.ToString(null, 76, '-');
                            codProd = ConvertValue.ToString(Items[x].CodProd.ToString(), 10, ' ', HorizontalAlignment.Right);
                            codBarras = ConvertValue.ToString(Items[x].CodBarra, 10, ' ', HorizontalAlignment.Left);
                            descricaoItem = ConvertValue.ToString(Items[x].DescricaoPDV, 40, ' ', HorizontalAlignment.Left);
                            qtde = ConvertValue.ToString(Items[x].Qtde.ToString(), 10, ' ', HorizontalAlignment.Right);
                            // Starts as null when the item has printers, so the loop below adds
                            // one line per printer; otherwise it holds the no-printer note.
                            string impressoras = Items[x].ImpRemota.Count > 0 ? null : "\nSem impressora atribuída";
                            foreach (var item in Items[x].ImpRemota)
                                impressoras += "\n   " + item.Descricao + " " + item.Porta + " " + item.Interpretador + " ";
                            logTxt += "\n=> " + codProd + "|" + codBarras + "|" + descricaoItem + "|" + qtde + "|" + impressoras;
                        }
                        logTxt += "\n" + ConvertValue.ToString(null, 76, '-');
                    }
                    else
                    {
                        logTxt += "Pacote sem itens.\n";
                    }

                    Gbl.Log.Save(logTxt);
                }

                return true;
            }
            catch (Exception Erro)
            {
                Gbl.Log.Save(strErrosPacotes.ErroPctImpPed + " \nSrc: " + Erro.Source, Erro);
                AdicionaItemListaNaoProcessados(nomeArquivo, strErrosPacotes.ErroPctImpPed);
                return false;
            }
        }

        /// <summary>
        /// Queues a closing package using the same port rule as sale packages: a nonzero numeric
        /// port goes to the Fechamento list of each matching terminal, and anything else goes to
        /// PctFechaRemoto.
        /// </summary>
        private bool EnviaFechamentoImpressora(PctFechamento aFchMesa)
        {
            try
            {
                if (ConvertValue.ToInt(aFchMesa.ImpRemota.Porta) != 0)
                {
                    for (int i = 0; i < Terminais.Count; i++)
                    {
                        if (Terminais[i].Clt.NrTerminal == ConvertValue.ToInt(aFchMesa.ImpRemota.Porta))
                        {
                            CfgTerminais[i].Fechamento.Add(aFchMesa);
                        }
                    }
                }
                else
                {
                    PctFechaRemoto.Add(aFchMesa);
                }

                // Returns true even when no terminal number matches the port, in which case the
                // package is queued nowhere.
                return true;
            }
            catch (Exception Erro)
            {
                // Errors are logged and false is returned; unlike sale packages, nothing is
                // recorded as unprocessed.
                Gbl.Log.Save(strErrosPacotes.ErroPctImpFech + " \nSrc: " + Erro.Source, Erro);
                return false;
            }
        }
        #endregion
    }
}
