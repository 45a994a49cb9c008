/*
 * Validates registered clients, suppliers, products, CFOP codes and the current company against
 * the Globals database tables and collects every problem found into a one-table DataSet.
 * ValidaCadastro dispatches on enmCadastro to one validator; each validator walks its records,
 * builds a comma-joined list of failed checks for each record, and adds a row only when that list
 * is not empty. Progress is shown through an optional ProgressBar and Labels, or through the
 * ExternAction callback given to the constructor. When that callback is absent, ValidaCadastro
 * refreshes the Globals tables and queries before validating. CriaDataSet defines the row shape
 * that all validators fill.
 */
using Draberix.Forms.Service;
using Draberix.Functions.ExtensaoString;
using Draberix.Functions;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using CDCFOP = Draberix.Solus.Entity.Entities.DBSOLUS.CDCFOP;
using CDCLIENTES = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDCLIENTES;
using CDFORNECEDOR = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDFORNECEDOR;
using CDPRODUTOS = Draberix.Solus.Entity.Entities.DBSOLUS.CDPRODUTOS;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Draberix.Solus.EFD.PisCofins.Services
{
    using Utils = Draberix.Functions.Utils;
    /// <summary>
    /// Classe com Métodos para validar cadastros na base
    /// </summary>
    public sealed class Validacao
    {
        /// <summary>
        /// Optional progress callback. When set, validators report through it instead of relying
        /// only on the controls, and ValidaCadastro skips refreshing Globals. The int is a message
        /// code: 3 is sent first with null, 0 carries the caption text, 1 the total record count,
        /// and 2 an increment of 1 after each processed record.
        /// </summary>
        private Action<int, object> ExternAction = null;

        /// <summary>
        /// A null argument leaves ExternAction null, which makes ValidaCadastro refresh the Globals
        /// data before each validation.
        /// </summary>
        public Validacao(Action<int, object> Extern = null)
        {
            if (Extern != null)
                ExternAction = Extern;
        }
        /// <summary>
        /// Default has no case in ValidaCadastro, so selecting it returns a DataSet with no tables.
        /// </summary>
        public enum enmCadastro { Cliente, Fornecedor, Produto, CFOP, Empresa, Default };

        /// <summary>
        /// Método para validar Cadastro na base.
        /// </summary>
        /// <param name="prg">Barra de progresso.</param>
        /// <param name="descricao">Label para mostrar o item em validação.</param>
        /// <param name="qnt">Label para mostrar a quantidade de itens em validação.</param>
        /// <param name="inativos">Parâmetro onde define se a validação incluirá inativos ou não.</param>
        public DataSet ValidaCadastro(enmCadastro enm, ProgressBar prg = null, Label descricao = null, Label qnt = null, bool inativos = true, bool somenteMovimentados = true)
        {
            // Stays a DataSet with no tables when enm matches no case, so callers cannot assume
            // Tables[0] exists on every path.
            DataSet ds = new DataSet();
            // The refresh runs only without an external callback; with one set, the caller is
            // expected to keep Globals.DBSOLUS and its queries current itself.
            if (ExternAction == null)
            {
                Globals.DBSOLUS.Refresh();
                Globals.DBSOLUSQueries.Refresh();
            }
            switch (enm)
            {
                case enmCadastro.Cliente: ds = ValidaCadastroBaseCliente(prg, descricao, qnt, inativos, somenteMovimentados); break;
                case enmCadastro.Fornecedor: ds = ValidaCadastroBaseFornecedor(prg, descricao, qnt, inativos, somenteMovimentados); break;
                case enmCadastro.Produto: ds = ValidaCadastroBaseProduto(prg, descricao, qnt, inativos, somenteMovimentados); break;
                // CFOP and Empresa validation ignore the inativos and somenteMovimentados options;
                // the CFOP check always walks the whole CDCFOP table.
                case enmCadastro.CFOP: ds = ValidaCadastroBaseCfop(prg, descricao, qnt); break;
                case enmCadastro.Empresa: ds = ValidaCadastroEmpresa(); break;
            }

            return ds;
        }

        //*Método para validar Cadastro de Clientes
        public DataSet ValidaCadastroBaseCliente(ProgressBar prg = null, Label descricao = null, Label qnt = null, bool validaInativo = true, bool somenteMovimentados = true)
        {
            try
            {
                // Every record that fails a check becomes one row in Tables[0] of this DataSet.
                DataSet campos = CriaDataSet();
                if (prg != null)
                {
                    prg.Minimum = 0;
                    // The maximum counts the whole source list, including inactive clients even
                    // when they are filtered out below, so the bar can finish short of full.
                    prg.Maximum = somenteMovimentados ? Globals.DBSOLUSQueries.CDCLIENTESMOVIMENTADOSQuery.Count() : Globals.DBSOLUS.Tables.CDCLIENTES.Count();
                    prg.Step = 1;
                }

                if (ExternAction != null)
                {
                    ExternAction(3, null);
                    ExternAction(0, "Validando Cadastro de Clientes");
                    // The total sent with code 1 is counted the same way as the bar maximum,
                    // before any inactive filter.
                    ExternAction(1, somenteMovimentados ? Globals.DBSOLUSQueries.CDCLIENTESMOVIMENTADOSQuery.Count() : Globals.DBSOLUS.Tables.CDCLIENTES.Count());
                }

                // somenteMovimentados picks the query of clients with movements; otherwise the
                // full client table is walked.
                IQueryable<CDCLIENTES> lista = somenteMovimentados ? Globals.DBSOLUSQueries.CDCLIENTESMOVIMENTADOSQuery : Globals.DBSOLUS.Tables.CDCLIENTES;
                // Only clients whose INATIVO is exactly "N" are kept when inactive ones are
                // excluded.
                if (!validaInativo)
                    lista = lista.FindAll(cliente => cliente.INATIVO.Equals("N"));

                foreach (CDCLIENTES c in lista)
                {
                    // Client code 0 is skipped before any progress update or code 2 callback, so
                    // each such record leaves the bar and the callback total one step short.
                    if (c.CODCLI == 0)
                        continue;

                    // Each label is repainted right away because the loop runs on the UI thread
                    // and would otherwise not show intermediate values.
                    if (descricao != null) { descricao.Text = c.CODCLI + " - " + c.RAZAOSOCIAL; descricao.Refresh(); }
                    // The counter reads prg, so qnt is passed only together with prg. It shows
                    // Value + 1 before PerformStep, so the first record displays "1 / N".
                    if (qnt != null) { qnt.Text = (prg.Value + 1) + " / " + prg.Maximum; qnt.Refresh(); }
                    if (prg != null) { prg.PerformStep(); prg.Refresh(); }

                    // Pumps pending window messages so the form stays responsive and the repaints
                    // show during a long loop.
                    Application.DoEvents();
                    string str = "";
                    // Each flag is tri-state: null means the check does not apply to this client,
                    // and only an explicit false produces a message. isMun is a plain bool, so the
                    // municipality is always judged.
                    bool? isTipoPessoa = null, isCpf = null, isRg = null, isCNPJ = null, isIe = null;
                    var isMun = false;

                    // Domestic clients (state other than "EX") get real document checks.
                    // TIPOJURFIS "F" validates the CPF; any other non-empty value validates the
                    // CNPJ and the IE against the client's state.
                    if (c.ESTADO != "EX")
                    {
                        if (string.IsNullOrEmpty(c.TIPOJURFIS))
                            isTipoPessoa = false;
                        else
                        {
                            isTipoPessoa = true;
                            if (c.TIPOJURFIS.Equals("F"))
                                isCpf = Utils.ValidCPF(c.CPF);
                            else
                            {
                                isCNPJ = Utils.ValidCNPJ(c.CNPJ);
                                // An IE of "ISENTO" in any letter case is accepted without
                                // validation, and a blank IE counts as invalid.
                                if (!string.IsNullOrWhiteSpace(c.IE))
                                    isIe = c.IE.ToUpper() != "ISENTO" ? Utils.ValidIE(c.IE, c.ESTADO) : true;
                                else
                                    isIe = false;
                            }
                        }

                        // The municipality passes only if its IBGE code exists in CDMUNICIPIOS.
                        isMun = Globals.DBSOLUS.Tables.CDMUNICIPIOS.Exists(m => m.CODIBGE.Equals(c.CODIBGE_MUNICIPIO));
                    }
                    else
                    {
                        // Foreign clients ("EX") must carry fixed literal values rather than real
                        // documents: the exact CPF or CNPJ placeholder strings below, a null RG or
                        // IE, and municipality code "9999999".
                        if (string.IsNullOrEmpty(c.TIPOJURFIS))
                            isTipoPessoa = false;
                        else
                        {
                            isTipoPessoa = true;
                            if (c.TIPOJURFIS.Equals("F"))
                            {
                                isCpf = c.CPF == "999.999.999-99";
                                isRg = c.RG == null;
                            }
                            else
                            {
                                isCNPJ = c.CNPJ == "99.999.999/9999-99";
                                isIe = c.IE == null;
                            }
                        }

                        // A null municipality code fails; otherwise only the exact string
                        // "9999999" passes.
                        isMun = c.CODIBGE_MUNICIPIO == null ? false : c.CODIBGE_MUNICIPIO.Equals("9999999");
                    }

                    // Messages are appended in a fixed order, each with a leading space and a
                    // trailing comma.
                    str += isTipoPessoa == false ? " Tipo de Pessoa Inválido," : "";
                    str += isCpf == false ? " CPF Inválido," : "";
                    str += isRg == false ? " RG Inválido," : "";
                    str += isCNPJ == false ? " CNPJ Inválido," : "";
                    str += isIe == false ? " IE Inválido," : "";
                    str += isMun == false ? " Município Inválido," : "";

                    if (!string.IsNullOrEmpty(str))
                    {
                        // Drops only the final comma. For example, " CPF Inválido, Município
                        // Inválido," becomes " CPF Inválido, Município Inválido"; the leading
                        // space stays.
                        str = str.Remove(str.Length - 1);
                        // The five values follow the CriaDataSet columns. The code text goes into
                        // the int ID column, which is converted when the row is added, and
                        // NOMECOLUNAS is left empty.
                        campos.Tables[0].Rows.Add(new[] { "CLIENTE", c.CODCLI.ToString(), c.RAZAOSOCIAL, str, "" });
                    }

                    // Code 2 with 1 advances the external progress once per validated client.
                    if (ExternAction != null) ExternAction(2, 1);
                }
                // The query of moved clients is cleared after one pass, so any later pass that
                // uses it needs it assigned again first.
                Globals.DBSOLUSQueries.CDCLIENTESMOVIMENTADOSQuery = null;
                lista = null;
                return campos;
            }
            catch (Exception ex)
            {
                // Callers receive an ArgumentException whose message is the full text of the
                // original exception, including its stack trace.
                throw new ArgumentException(ex.ToString());
            }
        }

        //*Método para validar Cadastro de Fornecedores
        public DataSet ValidaCadastroBaseFornecedor(ProgressBar prg = null, Label descricao = null, Label qnt = null, bool validaInativo = true, bool somenteMovimentados = true)
        {
            // Follows the same flow and rules as the client validation, adding agrupamento and
            // ICMS document-model checks. Supplier code 0 is not skipped here.
            try
            {
                DataSet campos = CriaDataSet();
                if (prg != null)
                {
                    prg.Minimum = 0;
                    // As with clients, the maximum counts all suppliers of the chosen source,
                    // before any inactive filter.
                    prg.Maximum = somenteMovimentados ? Globals.DBSOLUSQueries.CDFORNECEDORESMOVIMENTADOSQuery.Count() : Globals.DBSOLUS.Tables.CDFORNECEDOR.Count();
                    prg.Step = 1;
                }

                if (ExternAction != null)
                {
                    ExternAction(3, null);
                    ExternAction(0, "Validando Cadastro de Fornecedores");
                    ExternAction(1, somenteMovimentados ? Globals.DBSOLUSQueries.CDFORNECEDORESMOVIMENTADOSQuery.Count() : Globals.DBSOLUS.Tables.CDFORNECEDOR.Count());
                }

                // Picks either the query of suppliers with movements or the full supplier table,
                // as in the client validation.
                IQueryable<CDFORNECEDOR> lista = somenteMovimentados ? Globals.DBSOLUSQueries.CDFORNECEDORESMOVIMENTADOSQuery : Globals.DBSOLUS.Tables.CDFORNECEDOR;
                if (!validaInativo)
                    lista = lista.FindAll(fornecedor => fornecedor.INATIVO.Equals("N"));

                foreach (CDFORNECEDOR c in lista)
                {
                    if (descricao != null) { descricao.Text = c.CODFORN + " - " + c.RAZAOSOCIAL; descricao.Refresh(); }
                    if (qnt != null) { qnt.Text = (prg.Value + 1) + " / " + prg.Maximum; qnt.Refresh(); }
                    if (prg != null) { prg.PerformStep(); prg.Refresh(); }

                    Application.DoEvents();
                    string str = "";
                    // As for clients, null means the check does not apply and only false produces
                    // a message. The two extra flags are always computed below.
                    bool? isTipoPessoa = null, isCpf = null, isRg = null, isCNPJ = null, isIe = null, isAgrupamento = null, isModeloFiscalIcms = null;
                    var isMun = false;

                    // Domestic suppliers get the same CPF/CNPJ/IE and municipality checks as
                    // domestic clients.
                    if (c.ESTADO != "EX")
                    {
                        if (string.IsNullOrEmpty(c.TIPOJURFIS))
                            isTipoPessoa = false;
                        else
                        {
                            isTipoPessoa = true;
                            if (c.TIPOJURFIS.Equals("F"))
                                isCpf = Utils.ValidCPF(c.CPF);
                            else
                            {
                                isCNPJ = Utils.ValidCNPJ(c.CNPJ);
                                // "ISENTO" in any case passes, and a blank IE fails.
                                if (!string.IsNullOrWhiteSpace(c.IE))
                                    isIe = c.IE.ToUpper() != "ISENTO" ? Utils.ValidIE(c.IE, c.ESTADO) : true;
                                else
                                    isIe = false;
                            }
                        }

                        isMun = Globals.DBSOLUS.Tables.CDMUNICIPIOS.Exists(m => m.CODIBGE.Equals(c.CODIBGE_MUNICIPIO));
                    }
                    else
                    {
                        // Foreign suppliers must carry the same fixed literal values that foreign
                        // clients need.
                        if (string.IsNullOrEmpty(c.TIPOJURFIS))
                            isTipoPessoa = false;
                        else
                        {
                            isTipoPessoa = true;
                            if (c.TIPOJURFIS.Equals("F"))
                            {
                                isCpf = c.CPF == "999.999.999-99";
                                isRg = c.RG == null;
                            }
                            else
                            {
                                isCNPJ = c.CNPJ == "99.999.999/9999-99";
                                isIe = c.IE == null;
                            }
                        }

                        isMun = c.CODIBGE_MUNICIPIO == null ? false : c.CODIBGE_MUNICIPIO.Equals("9999999");
                    }

                    // These two lookups run for every supplier, domestic or foreign. Each id must
                    // exist in its table.
                    isAgrupamento = Globals.DBSOLUS.Tables.FIS_NF_AGRUPAMENTO.Exists(a => a.id_nf_agrupamento.Equals(c.id_nf_agrupamento));
                    isModeloFiscalIcms = Globals.DBSOLUS.Tables.fis_doc_icms.Exists(i => i.id_fis_doc_icms.Equals(c.id_fis_doc_icms));

                    str += isTipoPessoa == false ? " Tipo de Pessoa Inválido," : "";
                    str += isCpf == false ? " CPF Inválido," : "";
                    str += isRg == false ? " RG Inválido," : "";
                    str += isCNPJ == false ? " CNPJ Inválido," : "";
                    str += isIe == false ? " IE Inválido," : "";
                    str += isMun == false ? " Município Inválido," : "";
                    str += isAgrupamento == false ? " Agrupamento Inválido," : "";
                    str += isModeloFiscalIcms == false ? " Modelo de Documento Fiscal ICMS Inválido," : "";

                    if (!string.IsNullOrEmpty(str))
                    {
                        // Drops only the final comma before the row is stored.
                        str = str.Remove(str.Length - 1);
                        campos.Tables[0].Rows.Add(new[] { "FORNECEDOR", c.CODFORN.ToString(), c.RAZAOSOCIAL, str, "" });
                    }

                    if (ExternAction != null) ExternAction(2, 1);
                }
                // Like the client query, the query of moved suppliers is cleared once the pass
                // ends.
                Globals.DBSOLUSQueries.CDFORNECEDORESMOVIMENTADOSQuery = null;
                lista = null;
                return campos;
            }
            catch (Exception ex)
            {
                // The exception is rethrown as an ArgumentException carrying the original
                // exception's full text.
                throw new ArgumentException(ex.ToString());
            }
        }

        /// <summary>
        /// Método para validar Cadastro de Produtos.
        /// </summary>
        /// <param name="prg">Barra de progresso.</param>
        /// <param name="descricao">Label para mostrar o item em validação.</param>
        /// <param name="qnt">Label para mostrar a quantidade de itens em validação.</param>
        /// <param name="validaInativo">Parâmetro onde define se a validação incluirá inativos ou não.</param>
        public DataSet ValidaCadastroBaseProduto(ProgressBar prg = null, Label descricao = null, Label qnt = null, bool validaInativo = true, bool somenteMovimentados = true)
        {
            try
            {
                // Product checks only report a label for each failed field, without the word
                // "Inválido".
                DataSet campos = CriaDataSet();
                // The current company row is read once. It is needed only by the LRNC credit block
                // inside the loop.
                var empresa = Globals.DBSOLUS.Tables.EMPRESA.FirstOrDefault(e => e.CODLOJA == Globals.CodLoJa.ToString());

                if (prg != null)
                {
                    prg.Minimum = 0;
                    // The maximum counts all products of the chosen source, before any inactive
                    // filter.
                    prg.Maximum = somenteMovimentados ? Globals.DBSOLUSQueries.CDPRODUTOSMOVIMENTADOSQuery.Count() : Globals.DBSOLUS.Tables.CDPRODUTOS.Count();
                    prg.Step = 1;
                }

                if (ExternAction != null)
                {
                    ExternAction(3, null);
                    ExternAction(0, "Validando Cadastro de Produtos");
                    ExternAction(1, somenteMovimentados ? Globals.DBSOLUSQueries.CDPRODUTOSMOVIMENTADOSQuery.Count() : Globals.DBSOLUS.Tables.CDPRODUTOS.Count());
                }

                // Picks either the query of products with movements or the full product table.
                IQueryable<CDPRODUTOS> lista = somenteMovimentados ? Globals.DBSOLUSQueries.CDPRODUTOSMOVIMENTADOSQuery : Globals.DBSOLUS.Tables.CDPRODUTOS;
                if (!validaInativo)
                    lista = lista.FindAll(produto => produto.INATIVO.Equals("N"));

                // Unlike the client and supplier validators, this method leaves the products query
                // assigned after the loop.
                foreach (CDPRODUTOS p in lista)
                {
                    if (descricao != null) { descricao.Text = p.CODPROD + " - " + p.DESCRICAO; descricao.Refresh(); }
                    if (qnt != null) { qnt.Text = (prg.Value + 1) + " / " + prg.Maximum; qnt.Refresh(); }
                    if (prg != null) { prg.PerformStep(); prg.Refresh(); }

                    Application.DoEvents();
                    string str = "";

                    // The duplicate search runs over the whole product table, not only the
                    // filtered list. The product matches itself, so more than one hit means
                    // another product shares its barcode.
                    if (Globals.DBSOLUS.Tables.CDPRODUTOS.FindAll(prod => prod.CODBARRA == p.CODBARRA).Count() > 1)
                    {
                        str += " Código de barras duplicado,";
                    }

                    // A missing percentage or one below zero fails, while zero is accepted. The
                    // same rule applies to the three percentages below.
                    if (!p.PERCPIS.HasValue || p.PERCPIS < 0.0m)
                    {
                        str += " Percentual de PIS,";
                    }

                    if (!p.PERCCOFINS.HasValue || p.PERCCOFINS < 0.0m)
                    {
                        str += " Percentual de COFINS,";
                    }

                    if (!p.PERCPIS_ENTRADA.HasValue || p.PERCPIS_ENTRADA < 0.0m)
                    {
                        str += " Percentual de PIS (Compra),";
                    }

                    if (!p.PERCCOFINS_ENTRADA.HasValue || p.PERCCOFINS_ENTRADA < 0.0m)
                    {
                        str += " Percentual de COFINS (Compra),";
                    }

                    //* Valida se o CST de PIS e COFINS são válidos
                    bool invalido = true;
                    // Output CSTs: both ids must resolve in their tables, and only then are the
                    // two codes compared. The flag stays true only when both lookups succeed.
                    string valPisS = null, valCofinsS = null;
                    // The matched row's id is checked again below, so only an exact id match
                    // counts as found.
                    var selCSTPISS = Globals.DBSOLUS.Tables.FIS_CST_PIS.FirstOrDefault(fp => fp.id_fis_cst_pis.Equals(p.CODCSTPIS));
                    var selCSTCOFINSS = Globals.DBSOLUS.Tables.FIS_CST_COFINS.FirstOrDefault(fp => fp.id_fis_cst_cofins.Equals(p.CODCSTCOFINS));

                    if (selCSTPISS == null || selCSTPISS.id_fis_cst_pis != p.CODCSTPIS)
                    {
                        str += " CST de PIS (Saída),";
                        invalido = false;
                    }
                    else
                        valPisS = selCSTPISS.cod_cst_pis;

                    if (selCSTCOFINSS == null || selCSTCOFINSS.id_fis_cst_cofins != p.CODCSTCOFINS)
                    {
                        str += " CST de COFINS (Saída),";
                        invalido = false;
                    }
                    else
                        valCofinsS = selCSTCOFINSS.cod_cst_cofins;

                    // Runs only when both code strings were found. They are compared as integers
                    // through ToInt32, not as text, and differing values add the mismatch message.
                    if(invalido)
                        if (valPisS.ToInt32() != valCofinsS.ToInt32())
                            str += " CST de PIS e COFINS (Saída) devem ser iguais,";

                    //* Valida se o CST de PIS e COFINS são válidos
                    if (!Globals.DBSOLUS.Tables.FIS_CST_PIS.Exists(fp => fp.id_fis_cst_pis.Equals(p.CODCSTPIS_ENTRADA)))
                    {
                        str += " CST de PIS (Compra),";
                    }

                    if (!Globals.DBSOLUS.Tables.FIS_CST_COFINS.Exists(fp => fp.id_fis_cst_cofins.Equals(p.CODCSTCOFINS_ENTRADA)))
                    {
                        str += " CST de COFINS (Compra),";
                    }

                    // Repeats the output CST logic for the input fields: a comparison only when
                    // both lookups succeed, then equal integer codes are required.
                    bool invalido2 = true;
                    string valPis = null, valCofins = null;
                    var selCSTPIS = Globals.DBSOLUS.Tables.FIS_CST_PIS.FirstOrDefault(fp => fp.id_fis_cst_pis.Equals(p.CODCSTPIS_ENTRADA));
                    var selCSTCOFINS = Globals.DBSOLUS.Tables.FIS_CST_COFINS.FirstOrDefault(fp => fp.id_fis_cst_cofins.Equals(p.CODCSTCOFINS_ENTRADA));

                    if (selCSTPIS == null || selCSTPIS.id_fis_cst_pis != p.CODCSTPIS_ENTRADA)
                    {
                        str += " CST de PIS (Compra),";
                        invalido2 = false;
                    }
                    else
                        valPis = selCSTPIS.cod_cst_pis;

                    if (selCSTCOFINS == null || selCSTCOFINS.id_fis_cst_cofins != p.CODCSTCOFINS_ENTRADA)
                    {
                        str += " CST de COFINS (Compra),";
                        invalido2 = false;
                    }
                    else
                        valCofins = selCSTCOFINS.cod_cst_cofins;

                    // A mismatch between the input PIS and COFINS codes adds its own message.
                    if(invalido2)
                        if (valPis.ToInt32() != valCofins.ToInt32())
                            str += " CST de PIS e COFINS (Compra) devem ser iguais,";

                    //* Valida se o cfop de saida é válido
                    if (!Globals.DBSOLUS.Tables.CDCFOP.Exists(cfop => cfop.CODCFOP.Equals(p.CODCFOP.ToString())))
                    {
                        str += " CFOP: Operação de Venda,";
                    }
                    else
                    {
                        var cfopSaida = Globals.DBSOLUS.Tables.CDCFOP.FirstOrDefault(cfop => cfop.CODCFOP.Equals(p.CODCFOP.ToString()));
                        if (!string.IsNullOrEmpty(cfopSaida.TIPOES))
                        {
                            if (!cfopSaida.TIPOES.Equals("S"))
                            {
                                str += " CFOP: Operação de Venda, não corresponde a uma CFOP de venda,";
                            }
                        }
                        else
                        {
                            str += " CFOP: Operação de Venda, não corresponde a uma CFOP de venda,";
                        }
                    }

                    //* Valida se o cfop de entrada é válido
                    if (!Globals.DBSOLUS.Tables.CDCFOP.Exists(cfop => cfop.CODCFOP.Equals(p.CODCFOP_ENTRADA.ToString())))
                    {
                        str += " CFOP: Operação de Compra,";
                    }
                    else
                    {
                        var cfopEntrada = Globals.DBSOLUS.Tables.CDCFOP.FirstOrDefault(cfop => cfop.CODCFOP.Equals(p.CODCFOP_ENTRADA.ToString()));
                        if (!string.IsNullOrEmpty(cfopEntrada.TIPOES))
                        {
                            if (!cfopEntrada.TIPOES.Equals("E"))
                            {
                                str += " CFOP: Operação de Compra, não corresponde a uma CFOP de compra,";
                            }
                        }
                        else
                        {
                            str += " CFOP: Operação de Compra, não corresponde a uma CFOP de compra,";
                        }
                    }

                    //* Valida se o Tipo de Produto é válido
                    if (!Globals.DBSOLUS.Tables.CDTIPOPRODUTO.Exists(tp => tp.CODTIPOPRODUTO == p.CODTIPOPRODUTO))
                    {
                        str += " Tipo de Produto,";
                    }

                    //* Valida se a Unidade de Produto é válido
                    if (!Globals.DBSOLUS.Tables.CDUNIDADES.Exists(un => un.UNIDADE == p.UNIDADE))
                    {
                        str += " Unidade,";
                    }

                    // Revenue-nature checks apply only when the sale CFOP exists and has
                    // TIPOOPERACAO "D". Each CST from 4 to 9 inclusive then needs a nature of
                    // revenue for the same tax.
                    if(Globals.DBSOLUS.Tables.CDCFOP.Exists(cfop => cfop.CODCFOP.Equals(p.CODCFOP.ToString())))
                    {
                        var CFOP = Globals.DBSOLUS.Tables.CDCFOP.FirstOrDefault(cfop => cfop.CODCFOP.Equals(p.CODCFOP.ToString()));
                        if(!string.IsNullOrEmpty(CFOP.TIPOOPERACAO))
                        {
                            if(CFOP.TIPOOPERACAO.Equals("D"))
                            {
                                //Natureza de Receita de PIS/COFINS obrigatórias
                                if(p.CODCSTPIS >= 4 && p.CODCSTPIS <= 9)
                                {
                                    // The nature is looked up by the numeric id stored on the
                                    // product. Its CST must equal the product's CST number; for
                                    // example, CST 6 with a nature whose CST is "6" passes, and
                                    // one whose CST is "4" adds the mismatch message.
                                    var Natureza = Globals.DBSOLUS.Tables.FIS_NATUREZA_RECEITA_PIS_COFINS.FirstOrDefault(n => n.id_fis_natureza_receita_pis_cofins == Convert.ToInt32(p.NAT_RECEITA_PIS));
                                    if (Natureza == null)
                                        str += " Natureza de Receita de PIS,";
                                    else
                                    {
                                        if (p.CODCSTPIS != Convert.ToInt32(Natureza.cst_fis_natureza_receita_pis_cofins))
                                            str += " Natureza de Receita de PIS não pertence ao CST de PIS selecionado,";
                                    }
                                }
                                if (p.CODCSTCOFINS >= 4 && p.CODCSTCOFINS <= 9)
                                {
                                    // Same lookup for COFINS, using the product's COFINS nature
                                    // and COFINS CST.
                                    var Natureza = Globals.DBSOLUS.Tables.FIS_NATUREZA_RECEITA_PIS_COFINS.FirstOrDefault(n => n.id_fis_natureza_receita_pis_cofins == Convert.ToInt32(p.NAT_RECEITA_COFINS));
                                    if (Natureza == null)
                                        str += " Natureza de Receita de COFINS,";
                                    else
                                    {
                                        if (p.CODCSTCOFINS != Convert.ToInt32(Natureza.cst_fis_natureza_receita_pis_cofins))
                                            str += " Natureza de Receita de COFINS não pertence ao CST de COFINS selecionado,";
                                    }
                                }
                            }
                        }
                    }

                    #region  Valida Crédito de LRNC
                    // Credit fields are required only when REGIME_TRIBUTACAO equals 3 and
                    // REGIME_INCIDENCIA is "LRNC", and the purchase CFOP exists with TIPOOPERACAO
                    // "C".
                    if(empresa.REGIME_TRIBUTACAO.Equals(3) && empresa.REGIME_INCIDENCIA.GetValueOrDefault().Equals("LRNC"))
                    {
                        if (Globals.DBSOLUS.Tables.CDCFOP.Exists(cfop => cfop.CODCFOP.Equals(p.CODCFOP_ENTRADA.ToString())))
                        {
                            var operacaoCredito = Globals.DBSOLUS.Tables.CDCFOP.FirstOrDefault(cf => cf.CODCFOP.Equals(p.CODCFOP_ENTRADA.ToString()));
                            if (operacaoCredito.TIPOOPERACAO == "C")
                            {
                                // Each credit base and credit type code is converted with ToInt32
                                // and must exist as an id in its table, separately for PIS and
                                // COFINS.
                                if (!Globals.DBSOLUS.Tables.FIS_BASE_CALCULO_CREDITO_PIS_COFINS.Exists(b => b.id_base_calculo_credito_pis_cofins.Equals(p.COD_NAT_BC_CRED_PIS.ToInt32())))
                                {
                                    str += " Base de Cálculo de Crédito de PIS,";
                                }
                                if (!Globals.DBSOLUS.Tables.FIS_BASE_CALCULO_CREDITO_PIS_COFINS.Exists(b => b.id_base_calculo_credito_pis_cofins.Equals(p.COD_NAT_BC_CRED_COFINS.ToInt32())))
                                {
                                    str += " Base de Cálculo de Crédito de COFINS,";
                                }

                                if (!Globals.DBSOLUS.Tables.FIS_TIPO_CREDITO_PIS_COFINS.Exists(b => b.id_tipo_credito_pis_cofins.Equals(p.COD_TIPO_CREDITO_PIS.ToInt32())))
                                {
                                    str += " Tipo de Crédito de PIS,";
                                }
                                if (!Globals.DBSOLUS.Tables.FIS_TIPO_CREDITO_PIS_COFINS.Exists(b => b.id_tipo_credito_pis_cofins.Equals(p.COD_TIPO_CREDITO_COFINS.ToInt32())))
                                {
                                    str += " Tipo de Crédito de COFINS,";
                                }
                            }
                        }
                    }
                    #endregion

                    // NCM is required only when Globals.IndicadorTipoAtividade is 0. A null IDNCM
                    // or an id missing from CDNCM adds " NCM,", and a code whose length is not 8
                    // characters adds the length message.
                    if (Globals.IndicadorTipoAtividade == 0)
                    {
                        if(p.IDNCM == null)
                            str += " NCM,";
                        else
                        {
                            CDNCM ncm = Globals.DBSOLUS.Tables.CDNCM.FirstOrDefault(c => c.IDNCM.Equals(p.IDNCM));
                            if (ncm == null)
                                str += " NCM,";
                            else
                                if (ncm.CODNCM.Length != 8)
                                str += " NCM deve ter 8 dígitos,";
                        }
                    }

                    if (!string.IsNullOrEmpty(str))
                    {
                        // Drops the last comma before the product row is added.
                        str = str.Remove(str.Length - 1);
                        campos.Tables[0].Rows.Add(new[] { "PRODUTO", p.CODPROD.ToString(), p.DESCRICAO, str, "" });
                    }

                    if (ExternAction != null) ExternAction(2, 1);
                }

                lista = null;
                return campos;
            }
            catch (Exception ex)
            {
                // Unlike the other validators, the exception is rethrown as it is, not wrapped in
                // an ArgumentException.
                throw ex;
            }
        }

        /// <summary>
        /// Walks the whole CFOP table and flags codes whose entry/exit type or operation type is
        /// missing or not one of the accepted letters.
        /// </summary>
        public DataSet ValidaCadastroBaseCfop(ProgressBar prg = null, Label descricao = null, Label qnt = null)
        {
            try
            {
                DataSet campos = CriaDataSet();
                if (prg != null)
                {
                    prg.Minimum = 0;
                    // The whole table is counted because the loop below has no filter, so the bar
                    // reaches its maximum.
                    prg.Maximum = Globals.DBSOLUS.Tables.CDCFOP.Count();
                    prg.Step = 1;
                }

                if (ExternAction != null)
                {
                    ExternAction(3, null);
                    ExternAction(0, "Validando Cadastro de CFOP");
                    ExternAction(1, Globals.DBSOLUS.Tables.CDCFOP.Count());
                }

                foreach (CDCFOP c in Globals.DBSOLUS.Tables.CDCFOP)
                {
                    if (descricao != null) { descricao.Text = c.CODCFOP + " - " + c.NATUREZA; descricao.Refresh(); }
                    if (qnt != null) { qnt.Text = (prg.Value + 1).ToString() + " / " + prg.Maximum.ToString(); qnt.Refresh(); }
                    if (prg != null) { prg.PerformStep(); prg.Refresh(); }

                    Application.DoEvents();
                    string str = "";
                    // Both flags are always set to true or false below; the nullable type only
                    // mirrors the other validators.
                    bool? estado = null, operacao = null;

                    //* Valida Estado
                    if (!string.IsNullOrEmpty(c.TIPOES))
                    {
                        // Only "S" or "E" is accepted, compared case-sensitively. Empty or any
                        // other value gives the same "não especificado" message.
                        if (c.TIPOES.Equals("S") || c.TIPOES.Equals("E"))
                        {
                            estado = true;
                        }
                        else
                        {
                            estado = false;
                        }
                    }
                    else
                    {
                        estado = false;
                    }

                    //* Valida Operação
                    if (!string.IsNullOrEmpty(c.TIPOOPERACAO))
                    {
                        // Accepts only "D", "C" or "N", the same operation letters the product
                        // checks read.
                        if (c.TIPOOPERACAO.Equals("D") || c.TIPOOPERACAO.Equals("C") || c.TIPOOPERACAO.Equals("N"))
                        {
                            operacao = true;
                        }
                        else
                        {
                            operacao = false;
                        }
                    }
                    else
                    {
                        operacao = false;
                    }

                    str += estado == false ? " Tipo de Entrada / Saída não especificado," : "";
                    str += operacao == false ? " Tipo de Operação não especificado," : "";

                    if (!string.IsNullOrEmpty(str))
                    {
                        // Drops the last comma before the CFOP row is added.
                        str = str.Remove(str.Length - 1);
                        campos.Tables[0].Rows.Add(new[] { "CFOP", c.CODCFOP.ToString(), c.NATUREZA, str, "" });
                    }
                    if (ExternAction != null) ExternAction(2, 1);
                }
                return campos;
            }
            catch (Exception ex)
            {
                // Failures are wrapped in an ArgumentException carrying the original exception's
                // full text.
                throw new ArgumentException(ex.ToString());
            }
        }

        /// <summary>
        /// Checks that the current company has both a tax regime and an incidence regime. It reads
        /// no controls and sends no callbacks.
        /// </summary>
        public DataSet ValidaCadastroEmpresa()
        {
            DataSet campos = CriaDataSet();
            string str = "";

            var empresa = Globals.DBSOLUS.Tables.EMPRESA.FirstOrDefault(e => e.CODLOJA == Globals.CodLoJa.ToString());
            // When both are set, this returns a DataSet with no tables, not an empty CriaDataSet
            // result, so Tables[0] does not exist on this path.
            if (empresa.REGIME_TRIBUTACAO.HasValue && empresa.REGIME_INCIDENCIA != null)
                return new DataSet();
            else
            {
                // These messages have no leading space. For example, with both missing, the text
                // joins the two messages with a comma and the last comma is removed below.
                str += empresa.REGIME_INCIDENCIA == null ? "Regime de Incidência da empresa não selecionado," : "";
                str += empresa.REGIME_TRIBUTACAO == null ? "Regime Tributáio da empresa não selecionado," : "";

                if (!string.IsNullOrEmpty(str))
                {
                    str = str.Remove(str.Length - 1);
                    // The row uses the store code as the ID and the company name, in the same
                    // five-column shape as the other validators.
                    campos.Tables[0].Rows.Add(new[] { "EMRESA", empresa.CODLOJA.ToString(), empresa.RAZAOSOCIAL, str, "" });
                }

                return campos;
            }
        }


        //* Método para criar DataSet com as colunas das tabelas que serão utilizadas
        public DataSet CriaDataSet()
        {
            // Every validator fills this shape. TIPO names the kind of record, ID its code, NOME
            // its name and CAMPOSINVALIDO the joined messages, while NOMECOLUNAS is always set to
            // an empty string.
            DataSet DS = new DataSet("DBSolus");

            DS.Tables.Add("Tabela");
            DS.Tables[0].Columns.Add(new DataColumn("TIPO", typeof(string)));
            // ID is typed int, so any code text stored here must parse as an integer when a row is
            // added.
            DS.Tables[0].Columns.Add(new DataColumn("ID", typeof(int)));
            DS.Tables[0].Columns.Add(new DataColumn("NOME", typeof(string)));
            DS.Tables[0].Columns.Add(new DataColumn("CAMPOSINVALIDO", typeof(string)));
            DS.Tables[0].Columns.Add(new DataColumn("NOMECOLUNAS", typeof(string)));
            return DS;
        }
    }
}
