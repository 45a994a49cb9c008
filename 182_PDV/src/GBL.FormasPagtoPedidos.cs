/*
 * Loads the payment forms of ERP orders from the legacy database into the shared
 * bsPdv.listaDadosFormaImp list. Missing payment conditions are filled with the local condition
 * whose description ends in " VISTA", entries with the same form, condition and administrator are
 * merged, and the method records whether the amounts paid cover the order totals.
 * ExibirFormasPagtoPedidos opens its modal form only when that shared list has entries, so
 * SetFormasPagtoPedidos has to fill it first. AdministradorasPedidos takes a list of the same
 * import entries and looks up their non-TEF administrators in the local database. Each method
 * catches exceptions and logs the message instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Framework.Core;
using PDV.BL;
using PDV.DL.Tabelas;
using PDV.UI.Forms;

namespace PDV
{

    public static partial class GBL
    {
        #region IMPORTAR PEDIDOS DO ERP

        /// <summary>
        /// Rebuilds admin with one administrator record per matching row for each import entry
        /// whose CodPedido is positive. Entries that share a CodAdm produce repeated records, and a
        /// placeholder record stands in when the lookup finds no row.
        /// </summary>
        public static void AdministradorasPedidos(List<_ralmefenDadosFormaImportacao> Listapedidos, ref List<cad_administradora> admin)
        {
            try
            {
                // The caller's list is replaced on every call, so earlier contents are discarded
                // even if the loop later fails.
                admin = new List<cad_administradora>();
                foreach (var item in Listapedidos)
                {
                    // Entries without a positive order code contribute nothing, not even a
                    // placeholder.
                    if (item.CodPedido > 0)
                    {
                        // The filter USA_TEF = 0 means an administrator that uses TEF returns no
                        // row and is replaced by the placeholder below.
                        string sql = "SELECT " +
                            "	* " +
                            "FROM " +
                            "	CAD_ADMINISTRADORA " +
                            "WHERE " +
                            "	ID_ADMINISTRADORA = " + (item.CodAdm).ToString() + " AND " +
                            "	USA_TEF = 0";

                        DataTable dtResult = bsPdv.dbLocal.GetDataTable(sql);

                        // When the query returns null, nothing is added for this entry.
                        if (dtResult != null)
                        {
                            foreach (DataRow row in dtResult.Rows)
                            {
                                admin.Add(new cad_administradora
                                {
                                    id_administradora = ConvertType.ToInt32(row["ID_ADMINISTRADORA"]),
                                    descricao = ConvertType.ToString(row["DESCRICAO"]),
                                    id_tef = ConvertType.ToInt32(row["ID_TEF"]),
                                    perc_taxa_adm = ConvertType.ToDecimal(row["PERC_TAXA_ADM"]),
                                    id_empresa = ConvertType.ToInt32(row["ID_EMPRESA"]),
                                    id_forma_pgto = ConvertType.ToInt32(row["ID_FORMA_PGTO"]),
                                    id_fornecedor = ConvertType.ToInt32(row["ID_FORNECEDOR"]),
                                    cnpj_fornecedor = ConvertType.ToString(row["CNPJ_FORNECEDOR"]),
                                    verifica_dados_cliente = ConvertType.ToInt16(row["VERIFICA_DADOS_CLIENTE"]),
                                    imprime_contra_vale = ConvertType.ToInt16(row["IMPRIME_CONTRA_VALE"]),
                                    usa_tef = ConvertType.ToBool(row["USA_TEF"]),
                                    codigo_bandeira = ConvertType.ToString(row["CODIGO_BANDEIRA"]),
                                    tipo_cartao = ConvertType.ToString(row["TIPO_CARTAO"]),
                                    pega_venc_cli = ConvertType.ToBool(row["PEGA_VENC_CLI"])
                                });
                            }
                            // The placeholder keeps one record per entry, with id_empresa set to 1
                            // and every other field zero, empty or false.
                            if (dtResult.Rows.Count < 1)
                            {
                                admin.Add(new cad_administradora
                                {
                                    id_administradora = 0,
                                    descricao = "",
                                    id_tef = 0,
                                    id_empresa = 1,
                                    id_forma_pgto = 0,
                                    id_fornecedor = 0,
                                    cnpj_fornecedor = "",
                                    imprime_contra_vale = 0,
                                    usa_tef = false,
                                    perc_taxa_adm = 0,
                                    codigo_bandeira = "",
                                    tipo_cartao = "",
                                    pega_venc_cli = false,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On failure, admin keeps the records added before the exception.
                FNC.GravaLogAviso(e.Message);
            }
        }

        /// <summary>
        /// Sums the order totals and the paid amounts, collects one import entry per payment row,
        /// and then merges the entries. bsPdv.listaDadosFormaImp and bsPdv.VlrFormasPedidosOk are
        /// written only when at least one order has a positive CodPedido. Otherwise both keep their
        /// previous values.
        /// </summary>
        public static void SetFormasPagtoPedidos(List<Pedido> pedidos)
        {
            try
            {
                string idvista = "";
                string descrvista = "";
                // Looks up the local cash-sale condition, which serves as the default for payment
                // rows that have no condition of their own.
                string sqlvista = "SELECT " +
                            "	ID_COND_PGTO AS CODVISTA, " +
                            "	DESCRICAO AS DESCRICAO " +
                            "FROM " +
                            "	CAD_COND_PGTO " +
                            "WHERE DESCRICAO LIKE '% VISTA'";
                decimal VlrPedidos = 0;
                decimal VlrPago = 0;
                DataTable dtvista = bsPdv.dbLocal.GetDataTable(sqlvista);
                // When several conditions match, only the first row returned is used. When none
                // match, idvista and descrvista stay empty.
                if (!dtvista.IsNull() && dtvista.Rows.Count > 0)
                {
                    idvista = dtvista.Rows[0]["CODVISTA"].ToString();
                    descrvista = dtvista.Rows[0]["DESCRICAO"].ToString();
                }
                if (pedidos != null && pedidos.FindIndex(p => p.CodPedido > 0) >= 0)
                {
                    // The shared list is replaced before loading. If an exception occurs later, it
                    // is left holding the raw, unmerged entries read so far.
                    bsPdv.listaDadosFormaImp = new List<_ralmefenDadosFormaImportacao>();
                    foreach (var item in pedidos)
                    {
                        if (item.CodPedido > 0)
                        {
                            // Every qualifying order adds to the total, even when it has no
                            // payment rows. In that case VlrPago can fall short and the check
                            // below fails.
                            VlrPedidos += item.VlrTotal;
                            // The order code is concatenated into the SQL. The LEFT OUTER JOINs
                            // keep payment rows whose form or condition has no matching record,
                            // leaving those descriptions empty.
                            string sql = "SELECT " +
                                    "	F.CODFORMA AS CODFORMA, " +
                                    "	P.CODADMINISTRADORA AS CODADM, " +
                                    "	F.DESCRICAO AS DESCRFORMA, " +
                                    "	C.DESCRICAO AS DESCRCOND, " +
                                    "	P.* " +
                                    "FROM " +
                                    "	PEDIDOFORMAPGTO P " +
                                    "LEFT OUTER JOIN CDFORMAPGTO F ON " +
                                    "	P.CODFORMA = F.CODFORMA " +
                                    "LEFT OUTER JOIN CDCONDPGTO C ON " +
                                    "	P.CODCOND = C.CODCOND " +
                                    "WHERE " +
                                    "	P.CODPEDIDO = " + item.CodPedido.ToString();

                            DataTable dt = bsPdv.dbLegacy.GetDataTable(sql);
                            if (dt != null)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    bsPdv.listaDadosFormaImp.Add(new _ralmefenDadosFormaImportacao
                                    {
                                        CodPedido = ConvertType.ToInt32(row["CODPEDIDO"]),
                                        Cond = (ConvertType.ToString(row["DESCRCOND"]).IsNullOrEmpty()) ? descrvista : ConvertType.ToString(row["DESCRCOND"]),
                                        Forma = ConvertType.ToString(row["DESCRFORMA"]),
                                        VlrForma = ConvertType.ToDecimal(row["VLRFORMAPGTO"]),
                                        CodForma = ConvertType.ToInt32(row["CODFORMA"]),
                                        CodCond = ConvertType.ToInt32(row["CODCOND"]) == 0 ? 
                                                  (!idvista.IsNullOrEmpty() ? idvista.ToInt32() : 0) : 
                                                  ConvertType.ToInt32(row["CODCOND"]),
                                        CodAdm = ConvertType.ToInt32(row["CODADM"]),
                                    });
                                    VlrPago += ConvertType.ToDecimal(row["VLRFORMAPGTO"]);
                                }
                            }
                        }
                    }
                    // Walks the raw list from last to first, so the merged list comes out in
                    // reverse order. The merged amounts are added onto entry objects taken from
                    // the raw list. Example: two adjacent rows A and B with the same form,
                    // condition and administrator, worth 50 and 30. At i=1, B is added to the
                    // empty newLista. At i=0, A merges into B, giving a single entry of 80.
                    var newLista = new List<_ralmefenDadosFormaImportacao>();
                    for (int i = bsPdv.listaDadosFormaImp.Count - 1; i >= 0; i--)
                    {
                        bool inseriu = false;
                        // This branch runs when the current row matches the row before it on form
                        // and condition. Index 0 always goes to the other branch.
                        if (i != 0 &&
                            bsPdv.listaDadosFormaImp[i].CodForma.Equals(bsPdv.listaDadosFormaImp[i - 1].CodForma) &&
                            bsPdv.listaDadosFormaImp[i].CodCond.Equals(bsPdv.listaDadosFormaImp[i - 1].CodCond))
                        {
                            if (newLista.Count > 0)
                            {
                                for (int k = 0; k < newLista.Count; k++)
                                {
                                    // For such adjacent rows, a merge happens only when the
                                    // existing entry is a form described as DINHEIRO in any letter
                                    // case. Otherwise the row is kept as a separate entry.
                                    if (newLista[k].CodForma.Equals(bsPdv.listaDadosFormaImp[i].CodForma) && newLista[k].CodCond.Equals(bsPdv.listaDadosFormaImp[i].CodCond) && newLista[k].CodAdm.Equals(bsPdv.listaDadosFormaImp[i].CodAdm) && newLista[k].Forma.ToUpper() == "DINHEIRO")
                                    {
                                        inseriu = true;
                                        newLista[k].VlrForma += bsPdv.listaDadosFormaImp[i].VlrForma;
                                        break;
                                    }
                                }
                                if (!inseriu)
                                    newLista.Add(bsPdv.listaDadosFormaImp[i]);
                            }
                            else
                            {
                                newLista.Add(bsPdv.listaDadosFormaImp[i]);
                            }
                        }
                        else
                        {
                            if (newLista.Count > 0)
                            {
                                for (int k = 0; k < newLista.Count; k++)
                                {
                                    // For non-adjacent rows, the amount merges into the first
                                    // entry with the same form, condition and administrator,
                                    // whatever the description.
                                    if (newLista[k].CodForma.Equals(bsPdv.listaDadosFormaImp[i].CodForma) && 
                                        newLista[k].CodCond.Equals(bsPdv.listaDadosFormaImp[i].CodCond) &&
                                        newLista[k].CodAdm.Equals(bsPdv.listaDadosFormaImp[i].CodAdm))
                                    {
                                        inseriu = true;
                                        newLista[k].VlrForma += bsPdv.listaDadosFormaImp[i].VlrForma;
                                        break;
                                    }
                                }
                                if (!inseriu)
                                    newLista.Add(bsPdv.listaDadosFormaImp[i]);
                            }
                            else
                            {
                                newLista.Add(bsPdv.listaDadosFormaImp[i]);
                            }
                        }
                    }
                    // Compares the sum of all payment rows with the sum of all order totals read
                    // before the merge.
                    bsPdv.VlrFormasPedidosOk = VlrPago >= VlrPedidos;
                    bsPdv.listaDadosFormaImp = newLista;
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogAviso(e.Message);
            }
        }

        /// <summary>
        /// Shows the consolidated payment list in FrmFormasPgtoPedido, owned by the window that
        /// GetOwnerWindow returns. It returns the dialog's result, and returns false when the list
        /// is empty or any exception occurs.
        /// </summary>
        public static Boolean ExibirFormasPagtoPedidos(Boolean pagamento)
        {
            try
            {
                if (bsPdv.listaDadosFormaImp.Count > 0)
                {
                    var form = new FrmFormasPgtoPedido(pagamento);
                    var windows = GetOwnerWindow();
                    form.Owner = windows;
                    form.ShowDialog();
                    // If DialogResult is null, .Value throws. The catch below then turns that into
                    // false.
                    return form.DialogResult.Value;
                }
                return false;
            }
            catch (Exception e)
            {
                FNC.GravaLogAviso(e.Message);
                return false;
            }
        }

        #endregion

        #region CONTAS RECEBER PEDIDOS

        /// <summary>
        /// A convenience overload that forwards to the four-argument version with an empty int
        /// array and an empty string. Errors are reported through msgErro by that overload.
        /// </summary>
        public static Boolean ImportarPedidosCliente(Int32 codCliente, ref String msgErro)
        {
            return ImportarPedidosCliente(codCliente, new int[0], "", ref msgErro);
        }
        #endregion
    }

}
