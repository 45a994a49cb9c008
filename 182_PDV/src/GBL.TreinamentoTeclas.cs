/*
 * Rebuilds a training-mode sale from a DataSet, fills the shared bsPdv.VendaPdv state and writes
 * totals and customer data back to the local database. The DataSet is read by position: table 0
 * holds the sale header, table 1 the products and table 2 the payments. A companion method stamps
 * the stored sale row with the training flag, COO, CCF and emission time. Payment keys are
 * dispatched to FNC.Pagamento, and helpers convert between WPF keys and virtual-key codes and
 * chain ExibirDigito overloads down to their defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;
using PDV.BL;
using WinFormsKey = Draberix.Framework.Windows.Enumerates.WinFormsKey;
using PDV.DL.Tabelas;
using PDV.UI.Forms;
using Draberix.Framework.Windows;

namespace PDV
{
    public static partial class GBL
    {
        /// <summary>
        /// Returns false and logs the message if any step throws, so a partly filled VendaPdv can
        /// remain after a failure.
        /// </summary>
        public static bool ModoTreinamentoPreencheClasseVenda(DataSet ds)
        {
            var ret = true;
            var msgErro = "";
            try
            {
                var dataHoraBD = bsPdv.PDVDAO.RetornaDataHoraBd();
                // Replaces the sale header object; modelo_doc is chosen by the first enabled
                // device in the order ECF "2D", SAT "59", NFC-e "65", otherwise empty.
                bsPdv.VendaPdv.vendaCf = new pdv_venda_cf()
                {
                    cod_pdv = bsPdv.Pdv.CodPdv,
                    modelo_doc = bsPdv.Pdv.UsaEcf ? "2D" : bsPdv.Pdv.UsaSat ? "59" : bsPdv.Pdv.UsaNFCE ? "65" : "",
                    data_movto = bsPdv.AberturaCx.DataMovto,
                    datahora_alteracao = dataHoraBD,
                    datahora_insercao = dataHoraBD,
                    coo = bsPdv.VendaPdv.coo,
                    ccf = bsPdv.VendaPdv.ccf,
                    id_empresa = bsPdv.Empresa.IdEmpresa,
                    id_operador_caixa = bsPdv.AberturaCx.IdOperadorCaixa,
                    id_pdv_venda_cf = bsPdv.VendaPdv.IdPdvVendaCf,
                    id_dbpdv = bsPdv.VendaPdv.IdPdvVendaCf
                };
                // A document already on the consumer is kept; only a blank one is taken, with the
                // name, from the header table.
                if (String.IsNullOrWhiteSpace(bsPdv.VendaPdv.Consumidor.CpfCnpj))
                {
                    bsPdv.VendaPdv.Consumidor.CpfCnpj = ds.Tables[0].GetCell<string>("doc_cliente");
                    bsPdv.VendaPdv.cadClienteVenda.Nome = ds.Tables[0].GetCell<string>("nome_cliente");
                }

                // Each product row is added by index, so row order in table 1 becomes item order.
                for (int index = 0; index < ds.Tables[1].Rows.Count; index++)
                {
                    ModoTreinamentoPreencheProduto(index, ds, out msgErro);
                }

                for (int index = 0; index < ds.Tables[2].Rows.Count; index++)
                {
                    ModoTreinamentoPreenchePgto(index, ds);
                }

                // Inactive items are left out, so cancelled products do not count in any total
                // below.
                var listaProd = bsPdv.VendaPdv.listaProd.FindAll(p => p.Inativo == false);
                var valorBruto = listaProd != null ? listaProd.Sum(p => p.produto.VlrBruto) : 0;
                var valorDesconto = listaProd != null ? listaProd.Sum(p => p.VlrDesconto) : 0;
                var valorAcrescimo = listaProd != null ? listaProd.Sum(p => p.VlrAcrescimo) : 0;
                // For example, gross 100, discount 10 and surcharge 5 give a subtotal of 95.
                var vlrSubtotal = valorBruto - valorDesconto + valorAcrescimo;

                // NFC-e reads the *_total columns and other devices the plain ones, always from
                // header row 0.
                bsPdv.VendaPdv.Valores.Desconto = bsPdv.Pdv.UsaNFCE ? ds.Tables[0].GetRowCell<decimal>(0, "vlr_desconto_total") : ds.Tables[0].GetRowCell<decimal>(0, "vlr_desconto");
                bsPdv.VendaPdv.Valores.Acrescimo = bsPdv.Pdv.UsaNFCE ? ds.Tables[0].GetRowCell<decimal>(0, "vlr_acrescimo_total") : ds.Tables[0].GetRowCell<decimal>(0, "vlr_acrescimo");
                // Only NFC-e sets the paid amount from the loaded payment lines and stores the
                // computed subtotal.
                if (bsPdv.Pdv.UsaNFCE)
                {
                    bsPdv.VendaPdv.Valores.Pago = bsPdv.VendaPdv.FormasList.Sum(p => p.ValorPago);
                    bsPdv.VendaPdv.vlr_subtotal = vlrSubtotal;
                }

                // NFC-e recalculates from the gross value, while other devices start from the
                // subtotal that already includes discount and surcharge.
                bsPdv.VendaPdv.Valores.Executar(bsPdv.Pdv.UsaNFCE ? valorBruto : vlrSubtotal, true);
                // A null document also enters this branch, and the ?? "" below then writes it as
                // an empty value.
                if (bsPdv.VendaPdv.Consumidor.CpfCnpj != "")
                {
                    // Single quotes are doubled so names with apostrophes stay inside the SQL
                    // string literal.
                    var sqlCmdClientevenda = string.Format("update pdv_venda_cf set doc_cliente = '{0}', nome_cliente = '{1}' where id_pdv_venda_cf = {2}", (bsPdv.VendaPdv.Consumidor.CpfCnpj ?? "").Replace("'", "''"), (bsPdv.VendaPdv.cadClienteVenda.Nome ?? "").Replace("'", "''"), bsPdv.VendaPdv.IdPdvVendaCf);
                    bsPdv.dbLocal.ExecuteNonQuery(sqlCmdClientevenda);
                }
            }
            catch (Exception ex)
            {
                ret = false;
                FNC.GravaLogInfo("ModoTreinamentoPreencheClasseVenda: " + ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Returns true only when the update changes at least one row; an unknown idVenda or an
        /// exception gives false.
        /// </summary>
        public static bool ModoTreinamentoAtualizaVendaTreinamento(int idVenda, int coo, int ccf, bool treinamento)
        {
            var ret = true;
            int codPDV = bsPdv.Pdv.CodPdv.ToInt32();
            // PDV codes above 100 are shifted down by 100, so 105 is stored as 5 while 100 stays
            // 100.
            codPDV = codPDV > 100 ? codPDV - 100 : codPDV;
            try
            {
                // The same month-first timestamp from the current sale is written as both emission
                // and alteration time.
                var datahoraEmissaoQ = bsPdv.VendaPdv.datahora_emissao_cupom.ToString("MM/dd/yyyy HH:mm:ss").ToQuoted();
                var sqlcmd = "update pdv_venda_cf set treinamento = " + treinamento.ToInt16().ToString() + ", coo = " + coo.ToString() + ", ccf = " + ccf.ToString() + ", datahora_emissao = " + datahoraEmissaoQ + ", datahora_alteracao = " + datahoraEmissaoQ + ", cod_pdv = " + codPDV.ToString() + " where id_pdv_venda_cf = " + idVenda.ToString();
                ret = bsPdv.dbLocal.ExecuteNonQuery(sqlcmd) > 0;
            }
            catch (Exception ex)
            {
                ret = false;
                FNC.GravaLogInfo("ModoTreinamentoAtualizaVendaTreinamento: " + ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Returns true in exibiu only when the open-receipt branch is taken; otherwise the
        /// caller's value comes back unchanged.
        /// </summary>
        public static bool ExecutarPagamento(long tecla, bool exibiu)
        {
            // Partial table payment skips the subtotal and open-receipt checks and accepts only
            // payment keys 1 to 4 and Outros.
            if (Status.EmPagamentoParcialMesa)
            {
                // The flag stays set while FNC.Pagamento runs; any other key leaves the sale
                // untouched and only toggles it.
                Status.RealizandoPagamento = true;

                if (tecla == bsPdv.Teclado.CodFormaPgto1)
                {
                    FNC.Pagamento(bsPdv.Parametros.IdFormaPgto1);
                }
                else if (tecla == bsPdv.Teclado.CodFormaPgto2)
                {
                    FNC.Pagamento(bsPdv.Parametros.IdFormaPgto2);
                }
                else if (tecla == bsPdv.Teclado.CodFormaPgto3)
                {
                    FNC.Pagamento(bsPdv.Parametros.IdFormaPgto3);
                }
                else if (tecla == bsPdv.Teclado.CodFormaPgto4)
                {
                    FNC.Pagamento(bsPdv.Parametros.IdFormaPgto4);
                }
                else if (tecla == bsPdv.Teclado.CodOutros)
                {
                    // Zero is passed as the payment id for the Outros key.
                    FNC.Pagamento(0);
                }

                Status.RealizandoPagamento = false;
            }
            else if (bsPdv.VendaPdv.vlr_subtotal > 0 && !Status.RealizandoPagamento && bsPdv.CupomAberto())
            {
                // While RealizandoPagamento is true, a second key press falls through here and
                // starts no new payment.
                if (bsPdv.VendaPdv.vlr_subtotal > 0 && !Status.RealizandoPagamento)
                {
                    exibiu = true;
                    if (bsPdv.CupomAberto())
                    {
                        Status.RealizandoPagamento = true;

                        if (tecla == bsPdv.Teclado.CodFormaPgto1)
                        {
                            FNC.Pagamento(bsPdv.Parametros.IdFormaPgto1);
                        }
                        else if (tecla == bsPdv.Teclado.CodFormaPgto2)
                        {
                            FNC.Pagamento(bsPdv.Parametros.IdFormaPgto2);
                        }
                        else if (tecla == bsPdv.Teclado.CodFormaPgto3)
                        {
                            FNC.Pagamento(bsPdv.Parametros.IdFormaPgto3);
                        }
                        else if (tecla == bsPdv.Teclado.CodFormaPgto4)
                        {
                            FNC.Pagamento(bsPdv.Parametros.IdFormaPgto4);
                        }
                        else if (tecla == bsPdv.Teclado.CodFormaPgto5)
                        {
                            FNC.Pagamento(bsPdv.Parametros.IdFormaPgto5);
                        }
                        else if (tecla == bsPdv.Teclado.CodFormaPgto6)
                        {
                            FNC.Pagamento(bsPdv.Parametros.IdFormaPgto6);
                        }
                        else if (tecla == bsPdv.Teclado.CodOutros)
                        {
                            FNC.Pagamento(0);
                        }
                        else if (tecla == bsPdv.Teclado.CodDesconto)
                        {
                            // Discount goes through FNC.Pagamento with -99 only when the operator
                            // may apply discounts; otherwise a message is shown.
                            if (PermiteEditarVenda(TipoAcaoOperador.Aplicacao_desconto))
                            {
                                FNC.Pagamento(-99);
                            }
                            else
                            {
                                ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                            }
                        }

                        // Cleared before the receipt check so later key presses can start a
                        // payment again.
                        Status.RealizandoPagamento = false;
                        // A receipt closed by the payment means the sale ended, and ECF devices
                        // then check the Z reduction.
                        if (!bsPdv.CupomAberto())
                        {
                            if (bsPdv.Pdv.UsaEcf)
                                FNC.VerificarReducaoZ();
                        }
                    }
                }
            }

            return exibiu;
        }
        /// <summary>
        /// Restarts the sale on the terminal keyboard display for this PDV, then shows the operator
        /// display's input text.
        /// </summary>
        public static void RetonarVendaDisplay()
        {
            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
            bsPdv.TECBLO.ExibirTexto(FrmVendaREF.ucDisplayOperador.DisplayInput);
        }
        /// <summary>
        /// Converts a WPF key event into a Windows Forms virtual-key number so it can be compared
        /// with the configured key codes.
        /// </summary>
        public static long ConvertKeyShort(KeyEventArgs e)
        {
            WinFormsKey wfk = (WinFormsKey)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key);
            if (e.Key == Key.DeadCharProcessed)//Dois pontos somente retorna esse key, ao traduzir encontramos a key correta
            {
                wfk = (WinFormsKey)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.DeadCharProcessedKey);
            }
            // Key.System is reported while Alt is held, so it is mapped to the Windows Forms Alt
            // value.
            if (e.Key == Key.System)
            {
                wfk = (WinFormsKey)System.Windows.Forms.Keys.Alt;
            }

            // The cast widens the int key value to long without changing it.
            long k = (int)wfk;

            return (k);
        }
        /// <summary>
        /// Maps a virtual-key number back to a WPF Key, the reverse of ConvertKeyShort.
        /// </summary>
        public static Key ConverteTeclas(int tecla)
        {
            Key k = System.Windows.Input.KeyInterop.KeyFromVirtualKey(tecla);
            return (k);
        }
        /// <summary>
        /// Echo defaults to true when the caller does not choose.
        /// </summary>
        public static void ExibirDigito(UcDisplay dsp, KeyEventArgs e)
        {
            ExibirDigito(dsp, e, true);
        }

        public static void ExibirDigito(UcDisplay dsp, KeyEventArgs e, bool ecoaBarra)
        {
            // Code and option displays take no decimal places.
            ExibirDigito(dsp, e, ecoaBarra, 0);
        }

        /// <summary>
        /// Adds false as the fifth argument and otherwise passes the values through.
        /// </summary>
        public static void ExibirDigito(UcDisplay dsp, KeyEventArgs e, bool ecoaBarra, int digitos)
        {
            ExibirDigito(dsp, e, ecoaBarra, digitos, false);
        }
    }
}
