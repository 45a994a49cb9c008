/*
 * Fills block 0 of a record-per-line file. Each nested DAO's Retrieve clears one static list and
 * rebuilds it from EMPRESA, CDCONTABILISTAS, product, participant and financial data. Each record
 * struct then renders itself as one line through its LINHA property. The lists and the two lazily
 * filtered query properties are static, so all DAOs share them and they persist between calls.
 * Some DAOs depend on others: R0205DAO walks _R0200, R0990DAO sums the other lists' counts, and
 * R0200DAO nulls the product query that R0190DAO also reads.
 */
using System;
using Draberix.Models;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using System.Diagnostics;
using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;
using PLANO_CONTAS = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.PLANO_CONTAS;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Class;

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>
    /// Holds only static members: the record lists, the query properties, the DAO classes that fill
    /// them and the structs that render them. Two generations running at once in one process would
    /// therefore read and clear the same lists.
    /// </summary>
    internal sealed class BLOCO_0
    {

        /// <summary>
        /// Backing field for EMPRESA. It stays null until the first get, and assigning null through
        /// the setter makes the next get build the filter again.
        /// </summary>
        static IQueryable<EMPRESA> _EMPRESA;
        /// <summary>
        /// Backing field for CDCONTABILISTAS, with the same lazy rule as _EMPRESA: it is null until
        /// first read and rebuilt after being set to null.
        /// </summary>
        static IQueryable<CDCONTABILISTAS> _CDCONTABILISTAS;
        /// <summary>
        /// EMPRESA rows whose CODLOJA equals "1". R0000DAO, R0110DAO and R0140DAO take
        /// FirstOrDefault of this, so only the first matching row is used. With no match they get
        /// null and throw on the first member access, which their catch blocks log and rethrow.
        /// </summary>
        public static IQueryable<EMPRESA> EMPRESA
        {
            get
            {
                if (_EMPRESA == null)
                {
                    // The filter is created once and the same query object is returned on later
                    // gets until the setter replaces it.
                    _EMPRESA = Globals.DBSOLUS.Tables
                        .EMPRESA.FindAll(empresa => empresa.CODLOJA.Equals("1"));
                }
                return _EMPRESA;
            }
            // Lets callers replace the query or reset it; assigning null makes the next get filter
            // Tables.EMPRESA again.
            set { _EMPRESA = value; }
        }
        /// <summary>
        /// CDCONTABILISTAS rows whose INATIVO equals "N". R0100DAO writes one 0100 record per row
        /// here, in the order this query yields them.
        /// </summary>
        public static IQueryable<CDCONTABILISTAS> CDCONTABILISTAS
        {
            get
            {
                if (_CDCONTABILISTAS == null)
                {
                    // Built on first access only, like EMPRESA; rows with any INATIVO value other
                    // than "N", including null, are left out.
                    _CDCONTABILISTAS = Globals.DBSOLUS.Tables
                        .CDCONTABILISTAS.FindAll(contador => contador.INATIVO.Equals("N"));
                }
                return _CDCONTABILISTAS;
            }
            set { _CDCONTABILISTAS = value; }
        }
        #region "Registros"
         /// <summary>
         /// Output lists, one per record type, shared by every DAO and by whatever writes the file.
         /// Each DAO clears its own list before filling it. R0205DAO reads _R0200 and R0990DAO
         /// reads the others' counts, so both must run after those lists are filled. Elements are
         /// structs, so reading one yields a copy; to change a record, write it back into the list.
         /// </summary>
         public static List<R0120> _R0120 = new List<R0120>();
        public static List<R0000> _R0000 = new List<R0000>();
        public static List<R0001> _R0001 = new List<R0001>();
        public static List<R0100> _R0100 = new List<R0100>();
        public static List<R0110> _R0110 = new List<R0110>();
        public static List<R0111> _R0111 = new List<R0111>();
        public static List<R0140> _R0140 = new List<R0140>();
        public static List<R0150> _R0150 = new List<R0150>();
        public static List<R0190> _R0190 = new List<R0190>();
        public static List<R0200> _R0200 = new List<R0200>();
        public static List<R0205> _R0205 = new List<R0205>();
        public static List<R0206> _R0206 = new List<R0206>();
        public static List<R0208> _R0208 = new List<R0208>();
        public static List<R0400> _R0400 = new List<R0400>();
        public static List<R0450> _R0450 = new List<R0450>();
        public static List<R0500> _R0500 = new List<R0500>();
        public static List<R0600> _R0600 = new List<R0600>();
        public static List<R0990> _R0990 = new List<R0990>();
        #endregion
        #region "DAO's"

        /// <summary>
        /// Builds one 0120 record per entry of Globals.MesesDispensados, each carrying the same
        /// Globals.InformacaoComplementar text. An empty month list leaves _R0120 empty.
        /// </summary>
        public class R0120DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    // Clearing first keeps a second Retrieve in the same process from duplicating
                    // the months already added.
                    _R0120.Clear();
                    
                    foreach (String mes in Globals.MesesDispensados)
                    {
                        R0120 R = new R0120();
                        R.MES_DISPENSA = mes;
                        R.INF_COMP = Globals.InformacaoComplementar;

                        _R0120.Add(R);
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged through Globals.gravaLog and then thrown again to the
                    // caller of Retrieve.
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
        
        /// <summary>
        /// Builds the single opening 0000 record, with PK 1, from the first EMPRESA row and the
        /// period and option values held in Globals.
        /// </summary>
        public class R0000DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0000.Clear();

                    // If no row matches the EMPRESA filter, empresa is null and the first field
                    // read below throws; the catch logs and rethrows it.
                    EMPRESA empresa = BLOCO_0.EMPRESA.FirstOrDefault();

                    R0000 r0000 = new R0000();
                    r0000.PK = 1;
                    r0000.TIPO_ESCRIT = Globals.TipoEscrituracao;
                    // A null or empty receipt number is stored as it is; any other value is
                    // upper-cased, so "abc12" becomes "ABC12".
                    r0000.NUM_REC_ANTERIOR = string.IsNullOrEmpty(Globals.NumeroRecibo) ? 
                                            Globals.NumeroRecibo : 
                                            Globals.NumeroRecibo.ToUpper();
                    r0000.DT_INI = Globals.DtInicial;
                    r0000.DT_FIN = Globals.DtFinal;
                    // RAZAOSOCIAL passes through CaracteresValidos, which drops every character
                    // outside its allowed set. The stored name can therefore be shorter than the
                    // database value, and is empty if that call fails.
                    r0000.NOME = BLOCO_0.R0000DAO.CaracteresValidos(empresa.RAZAOSOCIAL);
                    r0000.CNPJ = empresa.CNPJ;
                    r0000.UF = empresa.ESTADO;
                    // Convert.ToInt32 turns a null municipality code into 0 and throws on a
                    // non-numeric one, which ends Retrieve through the catch.
                    r0000.COD_MUN = Convert.ToInt32(empresa.CODIBGE_MUNICIPIO);
                    r0000.SUFRAMA = empresa.INSCRICAO_SUFRAMA;
                    // IND_NAT_PJ is always written as 0, while IND_SIT_ESP is never assigned and
                    // keeps its default of null.
                    r0000.IND_NAT_PJ = 0; 
                    r0000.IND_ATIV = Globals.IndicadorTipoAtividade;

                    _R0000.Add(r0000);
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
            /// <summary>
            /// Returns texto with every character outside the allowed set removed. First it deletes
            /// all allowed characters to find the leftovers. If any remain, it deletes them from
            /// the original by using them as a regex character class. For "Café &amp; Cia" the
            /// leftover is "é", so the result is "Caf &amp; Cia". Null or empty input returns an
            /// empty string.
            /// </summary>
            public static string CaracteresValidos(string texto)
            {
                string caracteres = "";
                try
                {
                    if (!String.IsNullOrEmpty(texto))
                    {
                        // Allowed set: ASCII letters and digits plus the listed symbols. The "\ -"
                        // part is a range from space to '/', so it admits space and everything
                        // between, such as '#', '"', '(' and '-'.
                        string padrao = @"[a-zA-Z0-9\ -/,.@:&*+_<>()!?'$%]";
                        // Whatever survives this replacement is exactly the set of disallowed
                        // characters, repeats included, in their original order.
                        string invalidos = System.Text.RegularExpressions.Regex.Replace(texto, padrao, "");
                        // With no leftovers the text is returned unchanged. Otherwise the
                        // leftovers become a bracketed class, and repeats in it still match each
                        // character once.
                        caracteres = invalidos.Equals("") ? texto : System.Text.RegularExpressions.Regex.Replace(texto, "[" + invalidos + "]", "");
                    }
                }
                catch (Exception erro)
                {
                    // The error is logged and not rethrown, so the caller receives the empty
                    // initial value instead of an exception.
                    Globals.gravaLog(erro);
                }
                return caracteres;
            }
        }
        /// <summary>
        /// Produces the single 0001 record with PK 1; IND_MOV is set to 0 on every run.
        /// </summary>
        public class R0001DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0001.Clear();

                    int n = 0;
                    EMPRESA empresa = BLOCO_C.EMPRESA.FirstOrDefault();

                    //Verifica se existem registros no arquivo
                    if (empresa.REGIME_TRIBUTACAO.Equals(3) && empresa.REGIME_INCIDENCIA.Equals("LRNC")) {
                        n += BLOCO_A.NFENTRADA.Count();
                        n += BLOCO_C.NFENTRADA_CREDITO.Count();
                        n += BLOCO_C.NFFAT_CREDITO.Count();
                        n += BLOCO_D.NFENTRADA.Count();
                    }
                    n += BLOCO_C.VDAPDV_MOD2D.Count();
                    n += BLOCO_C.VDAPDV_MOD59.Count();
                    n += BLOCO_C.CDMAPARESUMO.Count();
                    n += BLOCO_C.NFFAT_DEBITO.Count();

                    R0001 r0001 = new R0001();
                    r0001.PK = 1;
                    r0001.IND_MOV = 0;

                    _R0001.Add(r0001);
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Writes one 0100 record per active CDCONTABILISTAS row, numbered 1, 2, 3 in the order the
        /// query yields them. Document and postal fields are reduced to their bare characters, so a
        /// CEP of "01310-100" becomes "01310100".
        /// </summary>
        public class R0100DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0100.Clear();

                    // pk is captured by the lambda and incremented once per row, so the keys stay
                    // consecutive across the ForEach.
                    int pk = 1;
                    BLOCO_0.CDCONTABILISTAS.ForEach(con =>
                    {
                        R0100 r0100 = new R0100();
                        r0100.PK = pk++;
                        r0100.NOME = con.DESCRICAO;
                        // CPF, CRC, CNPJ and CEP each lose '/', '.' and '-'; spaces and other
                        // separators stay, and null or empty values become null.
                        r0100.CPF = String.IsNullOrEmpty(con.CPF) ? null : con.CPF.Replace("/", "").Replace(".", "").Replace("-", "");
                        r0100.CRC = String.IsNullOrEmpty(con.CRC) ? null : con.CRC.Replace("/", "").Replace(".", "").Replace("-", "");
                        r0100.CNPJ = String.IsNullOrEmpty(con.CNPJ) ? null : con.CNPJ.Replace("/", "").Replace(".", "").Replace("-", "");
                        r0100.CEP = String.IsNullOrEmpty(con.CEP) ? null : con.CEP.Replace("/", "").Replace(".", "").Replace("-", "");
                        r0100.END = con.ENDERECO;
                        r0100.NUM = con.NUMERO;
                        r0100.COMPL = con.COMPLEMENTO;
                        r0100.BAIRRO = con.BAIRRO;
                        // Phone and fax also lose '(', ')' and spaces. Empty values become null.
                        r0100.FONE = String.IsNullOrEmpty(con.FONE) ? null : con.FONE.Replace("/", "").Replace(".", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace(" ", "");
                        r0100.FAX = String.IsNullOrEmpty(con.FAX) ? null : con.FAX.Replace("/", "").Replace(".", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace(" ", "");
                        r0100.EMAIL = con.EMAIL;
                        r0100.COD_MUN = con.CODIBGE_MUNICIPIO.ToInt();

                        _R0100.Add(r0100);
                    });
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds the single 0110 record with PK 1. IND_APRO_CRED is fixed at 1 and COD_TIPO_CONT
        /// comes from Globals.IndicadorTipoContribuicaoPeriodo.
        /// </summary>
        public class R0110DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0110.Clear();

                    R0110 r0110 = new R0110();
                    r0110.PK = 1;
                    // Empresa.GetCodRegimeIncidencia maps the first EMPRESA row's
                    // REGIME_INCIDENCIA text to the integer written as COD_INC_TRIB.
                    r0110.COD_INC_TRIB = Empresa.GetCodRegimeIncidencia(
                                            BLOCO_0.EMPRESA.FirstOrDefault().REGIME_INCIDENCIA);
                    r0110.IND_APRO_CRED = 1;
                    r0110.COD_TIPO_CONT = Globals.IndicadorTipoContribuicaoPeriodo;

                    // IND_REG_CUM becomes "9" only when REGIME_TRIBUTACAO is 3 and
                    // REGIME_INCIDENCIA is exactly "LP". Regime 3 with "LRNC", or regime 2 with
                    // "LP", gives an empty string. R0110.LINHA decides whether the field is
                    // written at all.
                    r0110.IND_REG_CUM = (BLOCO_0.EMPRESA.FirstOrDefault().REGIME_TRIBUTACAO == 3
                            && BLOCO_0.EMPRESA.FirstOrDefault().REGIME_INCIDENCIA == "LP")
                                ? "9"
                                : "";

                    _R0110.Add(r0110);
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        public class R0111DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (Exception erro)
                {
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds the single 0140 record, with PK 1, from the first EMPRESA row.
        /// </summary>
        public class R0140DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0140.Clear();

                    EMPRESA empresa = BLOCO_0.EMPRESA.FirstOrDefault();

                    R0140 r0140 = new R0140();
                    r0140.PK = 1;
                    // Under the default EMPRESA filter CODLOJA is "1", so COD_EST is 1 unless the
                    // EMPRESA property was replaced.
                    r0140.COD_EST = empresa.CODLOJA.ToInt32();
                    r0140.NOME = empresa.RAZAOSOCIAL;
                    // CNPJ and IE lose '/', '.', '-' and '('. A null CNPJ or IE throws here, and
                    // the catch logs and rethrows it.
                    r0140.CNPJ = empresa.CNPJ.Replace("/", "").Replace(".", "").Replace("-", "").Replace("(", "");
                    r0140.UF = empresa.ESTADO;
                    r0140.IE = empresa.IE.Replace("/", "").Replace(".", "").Replace("-", "").Replace("(", "");
                    r0140.COD_MUN = empresa.CODIBGE_MUNICIPIO.ToInt();
                    r0140.SUFRAMA = empresa.INSCRICAO_SUFRAMA;

                    _R0140.Add(r0140);
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds 0150 participant records in two passes. The first covers CDFORNECEDOR rows
        /// referenced by notes in BLOCO_A.NFENTRADA, BLOCO_C.NFENTRADA_CREDITO and
        /// BLOCO_D.NFENTRADA. The second covers CDCLIENTES rows referenced by BLOCO_C credit and
        /// debit NFFAT notes. One counter numbers both passes, so with three CDFORNECEDOR
        /// participants the first CDCLIENTES one gets 4.
        /// </summary>
        public class R0150DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0150.Clear();
                    // Shared by both passes and never reset between them, which keeps PK and
                    // COD_PART unique across the whole 0150 list.
                    int pk = 1;

                    // Exists is checked before Add, so each CODFORN is kept once however many
                    // notes carry it.
                    List<int> listaFornecedores = new List<int>();
                    BLOCO_A.NFENTRADA.ForEach(nf =>
                    {
                        if (!listaFornecedores.Exists(f => f == nf.CODFORN)) {
                            listaFornecedores.Add(nf.CODFORN);
                        }
                    });
                    BLOCO_C.NFENTRADA_CREDITO.ForEach(nf =>
                    {
                        if (!listaFornecedores.Exists(f => f == nf.CODFORN)) {
                            listaFornecedores.Add(nf.CODFORN);
                        }
                    });
                    BLOCO_D.NFENTRADA.ForEach(nf =>
                    {
                        if (!listaFornecedores.Exists(f => f == nf.CODFORN)) {
                            listaFornecedores.Add(nf.CODFORN);
                        }
                    });

                    if (listaFornecedores != null)
                    {
                        // Walks the whole CDFORNECEDOR table and emits a record only for listed
                        // codes. Output therefore follows the table's order, and a listed code
                        // with no table row produces nothing.
                        Globals.DBSOLUS.Tables.CDFORNECEDOR.ForEach(forn =>
                        {
                            if (listaFornecedores.Exists(f => f == forn.CODFORN))
                            {
                                R0150 r0150 = new R0150();
                                r0150.PK = pk;
                                r0150.FK = 1;
                                // COD_PART takes the same value as PK before pk advances, e.g.
                                // both 5. FK is 1 for every participant.
                                r0150.COD_PART = pk++;
                                r0150.CODCLI_FORN = forn.CODFORN;
                                // Marks the row as TipoParticipante.Fornecedor and keeps the
                                // database code in CODCLI_FORN; neither field is part of the
                                // rendered line.
                                r0150.TIPO_PARTICIPANTE = TipoParticipante.Fornecedor; 
                                r0150.NOME = forn.RAZAOSOCIAL;
                                r0150.COD_PAIS = forn.CODBACEN.ToInt();
                                // CNPJ, CPF, IE, COD_MUN and SUFRAMA are filled only when COD_PAIS
                                // equals 1058. For any other code those fields stay null and only
                                // name, country and address data are set.
                                if (r0150.COD_PAIS == 1058)
                                {
                                    // TIPOJURFIS "J" fills CNPJ and "F" fills CPF, each without
                                    // '/', '.' and '-'. Any other TIPOJURFIS, or a null document,
                                    // leaves both null.
                                    if (forn.TIPOJURFIS == "J" && forn.CNPJ != null)
                                    {
                                        // '/', '.' and '-' are removed from the CNPJ here.
                                        r0150.CNPJ = forn.CNPJ.Replace("/", "").Replace(".", "").Replace("-", "");
                                    }
                                    else if (forn.TIPOJURFIS == "F" && forn.CPF != null)
                                    {
                                        r0150.CPF = forn.CPF.Replace("/", "").Replace(".", "").Replace("-", "");
                                    }
                                    // An IE that is null or exactly "ISENTO" stays null; any other
                                    // value loses '/', '.' and '-'.
                                    if (forn.IE != null && forn.IE != "ISENTO")
                                    {
                                        r0150.IE = forn.IE.Replace("/", "").Replace(".", "").Replace("-", "");
                                    }
                                    r0150.COD_MUN = forn.CODIBGE_MUNICIPIO;
                                    r0150.SUFRAMA = forn.INSCRICAO_SUFRAMA;
                                }
                                r0150.END = forn.ENDERECO;
                                r0150.NUM = forn.NRCASA.ToInt();
                                r0150.BAIRRO = forn.BAIRRO;

                                _R0150.Add(r0150);
                            }
                        });
                    }

                    // Client codes from credit and debit NFFAT notes. Each is compared against
                    // nf.CODCLI, stored through ToInt and kept once.
                    List<int> listaClientes = new List<int>();
                    BLOCO_C.NFFAT_CREDITO.ForEach(nf =>
                    {
                        if (!listaClientes.Exists(c => c == nf.CODCLI)) {
                            listaClientes.Add(nf.CODCLI.ToInt());
                        }
                    });
                    BLOCO_C.NFFAT_DEBITO.ForEach(nf =>
                    {
                        if (!listaClientes.Exists(c => c == nf.CODCLI)) {
                            listaClientes.Add(nf.CODCLI.ToInt());
                        }
                    });

                    if (listaClientes != null)
                    {
                        Globals.DBSOLUS.Tables.CDCLIENTES.ForEach(cli =>
                        {
                            // A CDCLIENTES row needs a listed code and CODCLI greater than 0, so a
                            // code of 0 never becomes a participant even if notes carry it. Client
                            // records also copy COMPL, which the CDFORNECEDOR pass does not set.
                            if (listaClientes.Exists(c => c == cli.CODCLI) && cli.CODCLI > 0)
                            {
                                R0150 r0150 = new R0150();
                                r0150.PK = pk;
                                r0150.FK = 1;
                                r0150.COD_PART = pk++;
                                r0150.CODCLI_FORN = cli.CODCLI;
                                r0150.TIPO_PARTICIPANTE = TipoParticipante.Cliente;
                                r0150.NOME = cli.RAZAOSOCIAL;
                                r0150.COD_PAIS = cli.CODBACEN.ToInt();
                                if (r0150.COD_PAIS == 1058)
                                {
                                    if (cli.TIPOJURFIS == "J" && cli.CNPJ != null)
                                    {
                                        r0150.CNPJ = cli.CNPJ.Replace("/", "").Replace(".", "").Replace("-", "");
                                    }
                                    else if (cli.TIPOJURFIS == "F" && cli.CPF != null)
                                    {
                                        r0150.CPF = cli.CPF.Replace("/", "").Replace(".", "").Replace("-", "");
                                    }
                                    if (cli.IE != null && cli.IE != "ISENTO")
                                    {
                                        r0150.IE = cli.IE.Replace("/", "").Replace(".", "").Replace("-", "");
                                    }
                                    r0150.COD_MUN = cli.CODIBGE_MUNICIPIO;
                                    r0150.SUFRAMA = cli.INSCRICAO_SUFRAMA;
                                }
                                r0150.END = cli.ENDERECO;
                                r0150.NUM = cli.NRCASA.ToInt();
                                r0150.COMPL = cli.COMPLEMENTO;
                                r0150.BAIRRO = cli.BAIRRO;

                                _R0150.Add(r0150);
                            }
                        });
                    }
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds one 0190 record per CDUNIDADES row whose UNIDADE appears on at least one product
        /// of the moved-products query, numbering them in the table's order with FK 1.
        /// </summary>
        public class R0190DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0190.Clear();
                    int pk = 1;

                    List<String> listUnidadesMovimentada = new List<string>();

                    // Collects the distinct UNIDADE values of the shared moved-products query, the
                    // same query R0200DAO sets to null when it finishes.
                    Globals.DBSOLUSQueries.CDPRODUTOSMOVIMENTADOSQuery.ForEach((P) =>
                    {
                        if (!listUnidadesMovimentada.Exists(u => u == P.UNIDADE))
                        {
                            listUnidadesMovimentada.Add(P.UNIDADE);
                        }
                    });

                    // A unit used by products but missing from CDUNIDADES produces no record, and
                    // a table unit that no moved product uses is skipped too.
                    Globals.DBSOLUS.Tables.CDUNIDADES.ForEach(uni =>
                        {
                            if (listUnidadesMovimentada.Exists(u => u == uni.UNIDADE))
                            {
                                R0190 r0190 = new R0190();
                                r0190.PK = pk++;
                                r0190.FK = 1;
                                r0190.UNID = uni.UNIDADE;
                                r0190.DESCR = uni.DESCRICAO;

                                _R0190.Add(r0190);
                            }
                        });
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds one 0200 record per product of the moved-products query, in query order, with PK
        /// 1, 2, 3 and FK 1. R0205DAO later links its records to these PKs through COD_ITEM.
        /// </summary>
        public class R0200DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0200.Clear();
                    int pk = 1;

                    Globals.DBSOLUSQueries.CDPRODUTOSMOVIMENTADOSQuery.ForEach((item) =>
                        {
                            R0200 r0200 = new R0200();
                            r0200.PK = pk++;
                            r0200.FK = 1;
                            r0200.COD_ITEM = item.CODPROD.ToInt();
                            r0200.COD_BARRA = item.CODBARRA;
                            r0200.DESCR_ITEM = item.DESCRICAO;
                            r0200.UNID_INV = item.UNIDADE;
                            // Only CODTIPOPRODUTO values from 1 to 10 are looked up in
                            // CDTIPOPRODUTO. A null type, a type such as 12, a missing table row
                            // or a null TIPO_ITEM all give 99. A type-3 row whose TIPO_ITEM
                            // converts to 4 gives 4.
                            if (item.CODTIPOPRODUTO != null && (item.CODTIPOPRODUTO >= 1 && item.CODTIPOPRODUTO <= 10))
                            {
                                var tipoNf = Globals.DBSOLUS.Tables
                                    .CDTIPOPRODUTO.FirstOrDefault(c => c.CODTIPOPRODUTO == item.CODTIPOPRODUTO);
                                if (tipoNf != null)
                                {
                                    r0200.TIPO_ITEM = tipoNf.TIPO_ITEM == null 
                                                        ? 99
                                                        : Convert.ToInt32(tipoNf.TIPO_ITEM);                                    
                                }
                                else 
                                {
                                    r0200.TIPO_ITEM = 99;                                  
                                }
                            }
                            else
                            {
                                r0200.TIPO_ITEM = 99;                                
                            }
                            // NCM data is filled only when the IDNCM row exists and its CODNCM has
                            // exactly 8 characters; otherwise COD_NCM, EX_IPI and COD_GEN stay
                            // null. For "22021000", COD_GEN is the first two characters as a
                            // number, 22.
                            var cdncm = Globals.DBSOLUS.Tables.CDNCM.FirstOrDefault(c => c.IDNCM.Equals(item.IDNCM));
                            if (cdncm != null && cdncm.CODNCM.Length == 8)
                            {
                                r0200.COD_NCM = cdncm.CODNCM;
                                r0200.EX_IPI = item.EX_IPI;
                                if (r0200.COD_NCM.Length > 2) {
                                    r0200.COD_GEN = r0200.COD_NCM.Substring(0, 2).ToInt32();
                                } else {
                                    r0200.COD_GEN = null;
                                }
                            }
                            // ALIQ_ICMS copies PERCICMS whether or not the NCM branch ran.
                            r0200.ALIQ_ICMS = item.PERCICMS;
                            _R0200.Add(r0200);

                        });
                    // After this line any later reader of CDPRODUTOSMOVIMENTADOSQuery, such as
                    // R0190DAO, gets whatever the property yields once set to null. Its result
                    // therefore depends on running before this reset.
                    Globals.DBSOLUSQueries.CDPRODUTOSMOVIMENTADOSQuery = null;
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Emits a 0205 record for each 0200 record whose CDALTERPRODUTOS row ends inside the
        /// period. Each one links back to its parent through FK, so _R0200 must already be filled.
        /// </summary>
        public class R0205DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0205.Clear();
                    int pk = 1;

                    _R0200.ForEach((r0200) =>
                    {
                        // Only the first CDALTERPRODUTOS row for the product is examined, matched
                        // on COD_ITEM, the integer code written in 0200.
                        CDALTERPRODUTOS TCDALTERPRODUTOS = Globals.DBSOLUS
                            .Tables.CDALTERPRODUTOS.FirstOrDefault(a => a.CODPROD == r0200.COD_ITEM);
                        if (TCDALTERPRODUTOS != null)
                        {
                            // Both bounds are inclusive: a DTFINAL equal to Globals.DtInicial or
                            // Globals.DtFinal counts, while one before the period start yields no
                            // record.
                            if (TCDALTERPRODUTOS.DTFINAL >= Globals.DtInicial &&
                                TCDALTERPRODUTOS.DTFINAL <= Globals.DtFinal)
                            {
                                R0205 r0205 = new R0205();
                                r0205.PK = pk++;
                                // FK holds the parent 0200 PK, so a change on the third item gets
                                // FK 3. PK runs on its own 0205 sequence.
                                r0205.FK = r0200.PK;
                                r0205.DESCR_ANT_ITEM = TCDALTERPRODUTOS.DESCRICAOANT;
                                r0205.DT_INI = TCDALTERPRODUTOS.DTINICIAL.ToDateTime();
                                r0205.DT_FIM = TCDALTERPRODUTOS.DTFINAL.ToDateTime();
                                _R0205.Add(r0205);
                            }
                        }
                    });
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        public class R0206DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                
                }
                catch (Exception erro)
                {
                    throw erro;
                }
            }
        }
        public class R0208DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {

                }
                catch (Exception erro)
                {
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Writes one 0400 record per CDTIPONF row with PK 1, 2, 3 and FK 1. Every row is included,
        /// whether or not any note uses it, with CODTIPO as COD_NAT.
        /// </summary>
        public class R0400DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0400.Clear();
                    int pk = 1;
                    Globals.DBSOLUS.Tables.CDTIPONF.ForEach(tipo =>
                        {
                            R0400 r0400 = new R0400();
                            r0400.PK = pk++;
                            r0400.FK = 1;
                            r0400.COD_NAT = tipo.CODTIPO;
                            r0400.DESCR_NAT = tipo.DESCRICAO;
                            _R0400.Add(r0400);
                        });
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds one 0450 record per distinct CDINFOCOMPLEMENTAR row referenced by any note in the
        /// BLOCO_A, BLOCO_C and BLOCO_D note sets.
        /// </summary>
        public class R0450DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0450.Clear();
                    int j = 1;

                    // Only notes with a non-null IDINFOCOMPLEMENTAR are gathered. NFENTRADA and
                    // NFFAT notes go into separate lists because they are different entity types.
                    var nfentrada = new List<NFENTRADA>();
                    nfentrada.AddRange(BLOCO_A.NFENTRADA.FindAll(nf => nf.IDINFOCOMPLEMENTAR.HasValue));
                    nfentrada.AddRange(BLOCO_C.NFENTRADA_CREDITO.FindAll(nf => nf.IDINFOCOMPLEMENTAR.HasValue));
                    nfentrada.AddRange(BLOCO_D.NFENTRADA.FindAll(nf => nf.IDINFOCOMPLEMENTAR.HasValue));

                    var nffat = new List<NFFAT>();
                    nffat.AddRange(BLOCO_C.NFFAT_CREDITO.FindAll(nf => nf.IDINFOCOMPLEMENTAR.HasValue));
                    nffat.AddRange(BLOCO_C.NFFAT_DEBITO.FindAll(nf => nf.IDINFOCOMPLEMENTAR.HasValue));

                    // Rows referenced by NFENTRADA and rows referenced by NFFAT are found
                    // separately and concatenated, so a text used by both kinds appears twice at
                    // this point.
                    var infcmp = Globals.DBSOLUS
                        .Tables
                        .CDINFOCOMPLEMENTAR.FindAll(I => nfentrada.Exists(N => N.IDINFOCOMPLEMENTAR == I.IDINFOCOMPLEMENTAR))
                        .Concat(
                        Globals.DBSOLUS
                        .Tables
                        .CDINFOCOMPLEMENTAR.FindAll(I => nffat.Exists(E => E.IDINFOCOMPLEMENTAR == I.IDINFOCOMPLEMENTAR)));

                    // Generic.Distinct with an ID comparison collapses those duplicates, so ID 7
                    // on one NFENTRADA and one NFFAT gives one record.
                    var InformacaoComplementar = Generic.Distinct(infcmp, (x, y) => x.IDINFOCOMPLEMENTAR == y.IDINFOCOMPLEMENTAR);

                    foreach (CDINFOCOMPLEMENTAR infCmp in InformacaoComplementar)
                    {
                        if (infCmp != null)
                        {
                            R0450 r0450 = new R0450();
                            // j numbers records 1, 2, 3, while COD_INF reuses the database ID, so
                            // the written code and the PK usually differ.
                            r0450.PK = j++;
                            r0450.FK = 1;
                            r0450.COD_INF = infCmp.IDINFOCOMPLEMENTAR;
                            r0450.TXT = infCmp.INFO;

                            _R0450.Add(r0450);
                        }
                    }
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds 0500 records from the PLANO_CONTAS entries FinanceiroBO links to the block's
        /// NFENTRADA notes (type E), NFFAT notes (type F) and VDAPDV records (type C). The entries
        /// are merged and de-duplicated, rendered, then de-duplicated again on the rendered line.
        /// </summary>
        public class R0500DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0500.Clear();
                    int pk = 1;

                    List<PLANO_CONTAS> listPlanos = new List<PLANO_CONTAS>();

                    // Each FinanceiroBO.PlanoContasTipo property is set to null just before the
                    // lookups of that type, here E, then F and C below.
                    FinanceiroBO.PlanoContasTipoE = null;
                    List<NFENTRADA> notas = new List<NFENTRADA>();
                    notas.AddRange(BLOCO_A.NFENTRADA);
                    notas.AddRange(BLOCO_C.NFENTRADA_CREDITO);
                    notas.AddRange(BLOCO_D.NFENTRADA);
                    notas.ForEach(nf =>
                    {
                        // A null result for a note is skipped; otherwise the returned entries are
                        // materialised with ToList and appended.
                        var plano = FinanceiroBO.ObtemPlanoDeContasTipoE(nf.IDENF);
                        if(plano != null)
                            listPlanos.AddRange(plano.ToList());
                    });

                    FinanceiroBO.PlanoContasTipoF = null;
                    var faturamento = new List<NFFAT>();
                    faturamento.AddRange(BLOCO_C.NFFAT_CREDITO);
                    faturamento.AddRange(BLOCO_C.NFFAT_DEBITO);
                    faturamento.ForEach(nf =>
                    {
                        var plano = FinanceiroBO.ObtemPlanoDeContasTipoF(nf.IDNFFAT);
                        if(plano != null)
                            listPlanos.AddRange(plano.ToList());
                    });

                    FinanceiroBO.PlanoContasTipoC = null;
                    var vendas = new List<VDAPDV>();
                    vendas.AddRange(BLOCO_C.VDAPDV_MOD2D);
                    vendas.AddRange(BLOCO_C.VDAPDV_MOD59);
                    vendas.ForEach(vda =>
                    {
                        var plano = FinanceiroBO.ObtemPlanoDeContasTipoC(vda.IDVDAPDV);
                        if (plano != null)
                            listPlanos.AddRange(plano.ToList());
                    });

                    // Entries count as equal only when both DTALTER and CODPLANOCONTAS match, so
                    // one account with two change dates stays as two records.
                    listPlanos = Generic.Distinct(listPlanos, (contas, planoContas) => contas.DTALTER == planoContas.DTALTER && 
                                                                                       contas.CODPLANOCONTAS == planoContas.CODPLANOCONTAS).ToList();

                    listPlanos.ForEach(planoContas =>
                    {
                        R0500 r0500 = new R0500();
                        r0500.PK = pk++;
                        r0500.FK = 1;
                        r0500.DT_ALT = planoContas.DTALTER.ToDateTime();
                        r0500.COD_NAT_CC = planoContas.COD_NATUREZA.ToInt();
                        r0500.IND_CTA = ConvertValue.ToString(planoContas.IND_CTA);
                        r0500.NIVEL = planoContas.NIVEL.ToInt();
                        r0500.COD_CTA = ConvertValue.ToString(planoContas.CODPLANOCONTAS);
                        r0500.NOME_CTA = ConvertValue.ToString(planoContas.DESCRICAO);
                        _R0500.Add(r0500);
                    });

                    // Records with identical LINHA text collapse to one. PKs were assigned before
                    // this step, so survivors can show gaps such as 1, 2, 4.
                    _R0500 = Generic.Distinct(_R0500, (a, b) => a.LINHA == b.LINHA).ToList();
                }
                catch (Exception erro)
                {
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds 0600 records for the CDCENTROCUSTO rows FinanceiroBO links to NFENTRADA ("E"),
        /// NFFAT ("F") and VDAPDV ("C") documents, using the same gather, de-duplicate and render
        /// steps as R0500DAO.
        /// </summary>
        public class R0600DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0600.Clear();
                    int pk = 1;

                    List<CDCENTROCUSTO> listCentroCusto = new List<CDCENTROCUSTO>();

                    List<NFENTRADA> notas = new List<NFENTRADA>();
                    notas.AddRange(BLOCO_A.NFENTRADA);
                    notas.AddRange(BLOCO_C.NFENTRADA_CREDITO);
                    notas.AddRange(BLOCO_D.NFENTRADA);
                    notas.ForEach(nf =>
                    {
                        // The first argument selects the document kind and the second is that
                        // document's ID; a null result is skipped.
                        var lanca = FinanceiroBO.GetCDCENTROCUSTOByLANC_FINRef("E", nf.IDENF);
                        if (lanca != null) {
                            listCentroCusto.AddRange(lanca.ToList());
                        }
                    });

                    var faturamento = new List<NFFAT>();
                    faturamento.AddRange(BLOCO_C.NFFAT_CREDITO);
                    faturamento.AddRange(BLOCO_C.NFFAT_DEBITO);
                    faturamento.ForEach(nf =>
                    {
                        var lanca = FinanceiroBO.GetCDCENTROCUSTOByLANC_FINRef("F", nf.IDNFFAT);
                        if(lanca != null) {
                             listCentroCusto.AddRange(lanca.ToList());
                        }
                    });

                    var vendas = new List<VDAPDV>();
                    vendas.AddRange(BLOCO_C.VDAPDV_MOD2D);
                    vendas.AddRange(BLOCO_C.VDAPDV_MOD59);
                    vendas.ForEach(vda =>
                    {
                        var lanca = FinanceiroBO.GetCDCENTROCUSTOByLANC_FINRef("C", vda.IDVDAPDV);
                        if(lanca != null) {
                            listCentroCusto.AddRange(lanca.ToList());
                        }
                    });

                    // Distinct() here relies on the CDCENTROCUSTO type's own Equals and
                    // GetHashCode. The LINHA comparison at the end is what merges rows that render
                    // identically.
                    listCentroCusto = listCentroCusto.Distinct().ToList();

                    listCentroCusto.ForEach(centroCusto =>
                    {
                        R0600 r0600 = new R0600();
                        r0600.PK = pk++;
                        r0600.FK = 1;
                        r0600.DT_ALT = centroCusto.DTALTER.ToDateTime();
                        r0600.COD_CCUS = ConvertValue.ToString(centroCusto.IDCENTROCUSTO);
                        r0600.CCUS = ConvertValue.ToString(centroCusto.DESCRICAO);
                        _R0600.Add(r0600);
                    });

                    // Two rows with the same DTALTER, IDCENTROCUSTO and DESCRICAO reached through
                    // different documents end as one record; PK gaps can remain.
                    _R0600 = Generic.Distinct(_R0600, (a, b) => a.LINHA == b.LINHA).ToList();
                }
                catch (Exception erro)
                {
                    throw erro;
                }
            }
        }
        /// <summary>
        /// Builds the closing 0990 record. It reads the counts of the other lists, so it must run
        /// after every DAO whose list it sums.
        /// </summary>
        public class R0990DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    _R0990.Clear();

                    R0990 r0990 = new R0990();
                    r0990.PK = 1;
                    // The sum of the listed counts plus 1 for this 0990 line itself. With one
                    // 0000, one 0001, two 0100, one 0110, one 0140 and five 0150 records, the
                    // count is 1+1+2+1+1+5+1 = 12.
                    r0990.QTD_LIN_0 = BLOCO_0._R0000.Count +
                                        BLOCO_0._R0001.Count +
                                        BLOCO_0._R0100.Count +
                                        BLOCO_0._R0110.Count +
                                        BLOCO_0._R0111.Count +
                                        BLOCO_0._R0120.Count +
                                        BLOCO_0._R0140.Count +
                                        BLOCO_0._R0150.Count + 
                                        BLOCO_0._R0190.Count +  
                                        BLOCO_0._R0200.Count + 
                                        BLOCO_0._R0205.Count +
                                        BLOCO_0._R0400.Count + 
                                        BLOCO_0._R0450.Count + 
                                        BLOCO_0._R0500.Count +
                                        BLOCO_0._R0600.Count +
                                        1;
                    _R0990.Add(r0990);
                }
                catch (Exception erro)
                {
                    Globals.gravaLog(erro);
                    throw erro;
                }
            }
        }
        #endregion
        #region "Registro"

         /// <summary>
         /// Record with REG fixed at "0120" and no PK or FK, unlike the other structs. Each
         /// property's RAttribute gives its field type and length.
         /// </summary>
         public struct R0120
        {
            String _MES_DISPENSA;
            String _INF_COMP;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG
            {
                get { return "0120"; }
            }
            [RAttribute(FieldType.Alphanumeric, 6, true)]
            public String MES_DISPENSA
            {
                get { return _MES_DISPENSA; }
                set { _MES_DISPENSA = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 90, true)]
            public String INF_COMP
            {
                get { return _INF_COMP; }
                set { _INF_COMP = value; }
            }

            #region "Rodape"
            /// <summary>
            /// Renders REG, MES_DISPENSA and INF_COMP in that order; the sequence of Add calls is
            /// the field order of the output line.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("MES_DISPENSA");
                    linha.Add("INF_COMP");
                    return linha.ToString();
                }
            }            
            #endregion
        }
        /// <summary>
        /// Opening record of the block. LINHA renders only the properties it names, so PK and FK
        /// never reach the output.
        /// </summary>
        public struct R0000
        {
            # region "parentChild"
            /// <summary>
            /// fkey and pkey back FK and PK, which link records inside this program and are hidden
            /// from the debugger's variable view.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            # endregion
            int _COD_VER;
            int _TIPO_ESCRIT;
            int? _IND_SIT_ESP;
            String _NUM_REC_ANTERIOR;
            DateTime _DT_INI;
            DateTime _DT_FIN;
            String _NOME;
            String _CNPJ;
            String _UF;
            int _COD_MUN; 
            String _SUFRAMA;
            int? _IND_NAT_PJ;
            int _IND_ATIV;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "0000"; }
            }
            /// <summary>
            /// COD_VER has no setter and reads Globals.Versao on every access, so it reflects that
            /// global at render time.
            /// </summary>
            [RAttribute(FieldType.Numeric,3,true)]
            public int COD_VER
            {
                get { return Globals.Versao; }
            }
            [RAttribute(FieldType.Numeric, 1, true)]
            public int TIPO_ESCRIT
            {
                get { return _TIPO_ESCRIT; }
                set { _TIPO_ESCRIT = value; }
            }
            [RAttribute(FieldType.Numeric, 1, true)]
            public int? IND_SIT_ESP
            {
                get { return _IND_SIT_ESP; }
                set { _IND_SIT_ESP = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 41, true)]
            public String NUM_REC_ANTERIOR
            {
                get { return _NUM_REC_ANTERIOR; }
                set { _NUM_REC_ANTERIOR = value; }
            }
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_INI
            {
                get { return _DT_INI; }
                set { _DT_INI = value; }
            }
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_FIN
            {
                get { return _DT_FIN; }
                set { _DT_FIN = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 100, false)]
            public String NOME
            {
                get { return _NOME; }
                set { _NOME = value; }
            }
            [RAttribute(FieldType.Numeric, 14, true)]
            public String CNPJ
            {
                get { return _CNPJ; }
                set { _CNPJ = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public String UF
            {
                get { return _UF; }
                set { _UF = value; }
            }
            [RAttribute(FieldType.Numeric, 7, true)]
            public int COD_MUN
            {
                get { return _COD_MUN; }
                set { _COD_MUN = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 9, true)]
            public String SUFRAMA
            {
                get { return _SUFRAMA; }
                set { _SUFRAMA = value; }
            }
            [RAttribute(FieldType.Numeric, 2, true)]
            public int? IND_NAT_PJ
            {
                get { return _IND_NAT_PJ; }
                set { _IND_NAT_PJ = value; }
            }
            [RAttribute(FieldType.Numeric, 1, false)]
            public int IND_ATIV
            {
                get { return _IND_ATIV; }
                set { _IND_ATIV = value; }
            }

            #region "Rodape"
            /// <summary>
            /// Fourteen fields in fixed order; inserting or moving an Add call shifts the position
            /// of every later field in the line.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_VER");
                    linha.Add("TIPO_ESCRIT");
                    linha.Add("IND_SIT_ESP");
                    linha.Add("NUM_REC_ANTERIOR");
                    linha.Add("DT_INI");
                    linha.Add("DT_FIN");
                    linha.Add("NOME");
                    linha.Add("CNPJ");
                    linha.Add("UF");
                    linha.Add("COD_MUN");
                    linha.Add("SUFRAMA");
                    linha.Add("IND_NAT_PJ");
                    linha.Add("IND_ATIV");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0001" and the single IND_MOV field, rendered in that order.
        /// </summary>
        public struct R0001
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _IND_MOV;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get { return "0001"; }
            }
            [RAttribute(FieldType.Numeric, 1, false)]
            public int IND_MOV
            {
                get { return _IND_MOV; }
                set { _IND_MOV = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("IND_MOV");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record filled by R0100DAO from CDCONTABILISTAS. Its string fields arrive already
        /// stripped of separators or set to null there; NUM and EMAIL have length -1 in their
        /// attributes.
        /// </summary>
        public struct R0100
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            String _NOME;
            String _CPF;
            String _CRC;
            String _CNPJ;
            String _CEP;
            String _END;
            String _NUM;
            String _COMPL;
            String _BAIRRO;
            String _FONE;
            String _FAX;
            String _EMAIL;
            int _COD_MUN;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0100";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 100, false)]
            public String NOME
            {
                get { return _NOME; }
                set { _NOME = value; }
            }
            [RAttribute(FieldType.Numeric, 11, true)]
            public String CPF
            {
                get { return _CPF; }
                set { _CPF = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 15, false)]
            public String CRC
            {
                get { return _CRC; }
                set { _CRC = value; }
            }
            [RAttribute(FieldType.Numeric, 14, true)]
            public String CNPJ
            {
                get { return _CNPJ; }
                set { _CNPJ = value; }
            }
            [RAttribute(FieldType.Numeric, 8, true)]
            public String CEP
            {
                get { return _CEP; }
                set { _CEP = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String END
            {
                get { return _END; }
                set { _END = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String NUM
            {
                get { return _NUM; }
                set { _NUM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String COMPL
            {
                get { return _COMPL; }
                set { _COMPL = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String BAIRRO
            {
                get { return _BAIRRO; }
                set { _BAIRRO = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 10, true)]
            public String FONE
            {
                get { return _FONE; }
                set { _FONE = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 10, true)]
            public String FAX
            {
                get { return _FAX; }
                set { _FAX = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String EMAIL
            {
                get { return _EMAIL; }
                set { _EMAIL = value; }
            }
            [RAttribute(FieldType.Numeric, 7, true)]
            public int COD_MUN
            {
                get { return _COD_MUN; }
                set { _COD_MUN = value; }
            }

            #region "Rodape"
            /// <summary>
            /// Renders REG and then the thirteen data fields from NOME to COD_MUN, in the order
            /// they are added.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("NOME");
                    linha.Add("CPF");
                    linha.Add("CRC");
                    linha.Add("CNPJ");
                    linha.Add("CEP");
                    linha.Add("END");
                    linha.Add("NUM");
                    linha.Add("COMPL");
                    linha.Add("BAIRRO");
                    linha.Add("FONE");
                    linha.Add("FAX");
                    linha.Add("EMAIL");
                    linha.Add("COD_MUN");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0110". IND_REG_CUM is a string so that R0110DAO can store either "9" or
        /// an empty string.
        /// </summary>
        public struct R0110
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _COD_INC_TRIB;
            int? _IND_APRO_CRED;
            int? _COD_TIPO_CONT;
            String _IND_REG_CUM;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0110";
                }
            }
            [RAttribute(FieldType.Numeric, 1, true)]
            public int COD_INC_TRIB
            {
                get { return _COD_INC_TRIB; }
                set { _COD_INC_TRIB = value; }
            }
            [RAttribute(FieldType.Numeric, 1, true)]
            public int? IND_APRO_CRED
            {
                get { return _IND_APRO_CRED; }
                set { _IND_APRO_CRED = value; }
            }
            [RAttribute(FieldType.Numeric, 1, true)]
            public int? COD_TIPO_CONT
            {
                get { return _COD_TIPO_CONT; }
                set { _COD_TIPO_CONT = value; }
            }
            [RAttribute(FieldType.Numeric, 1, true)]
            public String IND_REG_CUM
            {
                get { return _IND_REG_CUM; }
                set { _IND_REG_CUM = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_INC_TRIB");
                    linha.Add("IND_APRO_CRED");
                    linha.Add("COD_TIPO_CONT");
                    // IND_REG_CUM is added only when Globals.DtInicial is on or after the date in
                    // this condition; for earlier periods the line ends at COD_TIPO_CONT.
                    if (Globals.DtInicial >= new DateTime(2012, 7, 1))
                    {
                        linha.Add("IND_REG_CUM");
                    }
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0111". Its first revenue field is a string and the other four are
        /// decimals, each attributed Numeric with length -1 and a further argument of 2.
        /// </summary>
        public struct R0111
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            String _REC_BRU_NCUM_TRIB_MI;
            Decimal _REC_BRU_NCUM_NT_MI;
            Decimal _REC_BRU_NCUM_EXP;
            Decimal _REC_BRU_CUM;
            Decimal _REC_BRU_TOTAL;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0111";
                }
            }
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public String REC_BRU_NCUM_TRIB_MI
            {
                get { return _REC_BRU_NCUM_TRIB_MI; }
                set { _REC_BRU_NCUM_TRIB_MI = value; }
            }
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public Decimal REC_BRU_NCUM_NT_MI
            {
                get { return _REC_BRU_NCUM_NT_MI; }
                set { _REC_BRU_NCUM_NT_MI = value; }
            }
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public Decimal REC_BRU_NCUM_EXP
            {
                get { return _REC_BRU_NCUM_EXP; }
                set { _REC_BRU_NCUM_EXP = value; }
            }
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public Decimal REC_BRU_CUM
            {
                get { return _REC_BRU_CUM; }
                set { _REC_BRU_CUM = value; }
            }
            [RAttribute(FieldType.Numeric, -1, false, 2)]
            public Decimal REC_BRU_TOTAL
            {
                get { return _REC_BRU_TOTAL; }
                set { _REC_BRU_TOTAL = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("REC_BRU_NCUM_TRIB_MI");
                    linha.Add("REC_BRU_NCUM_NT_MI");
                    linha.Add("REC_BRU_NCUM_EXP");
                    linha.Add("REC_BRU_CUM");
                    linha.Add("REC_BRU_TOTAL");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0140". COD_EST holds an int under an alphanumeric attribute, and IM is
        /// part of LINHA but never assigned by R0140DAO.
        /// </summary>
        public struct R0140
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _COD_EST;
            String _NOME;
            String _CNPJ;
            String _UF;
            String _IE;
            int _COD_MUN;
            String _IM;
            String _SUFRAMA;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0140";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public int COD_EST
            {
                get { return _COD_EST; }
                set { _COD_EST = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 100, false)]
            public String NOME
            {
                get { return _NOME; }
                set { _NOME = value; }
            }
            [RAttribute(FieldType.Numeric, 14, true)]
            public String CNPJ
            {
                get { return _CNPJ; }
                set { _CNPJ = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public String UF
            {
                get { return _UF; }
                set { _UF = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 14, false)]
            public String IE
            {
                get { return _IE; }
                set { _IE = value; }
            }
            [RAttribute(FieldType.Numeric, 7, true)]
            public int COD_MUN
            {
                get { return _COD_MUN; }
                set { _COD_MUN = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String IM
            {
                get { return _IM; }
                set { _IM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 9, true)]
            public String SUFRAMA
            {
                get { return _SUFRAMA; }
                set { _SUFRAMA = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_EST");
                    linha.Add("NOME");
                    linha.Add("CNPJ");
                    linha.Add("UF");
                    linha.Add("IE");
                    linha.Add("COD_MUN");
                    linha.Add("IM");
                    linha.Add("SUFRAMA");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Participant record. CODCLI_FORN and TIPO_PARTICIPANTE, declared after LINHA, are never
        /// added to the line. They keep the database code and which pass produced the record for
        /// use inside the program.
        /// </summary>
        public struct R0150
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _COD_PART;
            String _NOME;
            int _COD_PAIS;
            String _CNPJ;
            String _CPF;
            String _IE;
            String _COD_MUN;
            String _SUFRAMA;
            String _END;
            int _NUM;
            String _COMPL;
            String _BAIRRO;
            int _CODCLI_FORN;
            TipoParticipante _TIPO_PARTICIPANTE;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0150";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public int COD_PART
            {
                get { return _COD_PART; }
                set { _COD_PART = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 100, false)]
            public String NOME
            {
                get { return _NOME; }
                set { _NOME = value; }
            }
            [RAttribute(FieldType.Numeric, 5, false)]
            public int COD_PAIS
            {
                get { return _COD_PAIS; }
                set { _COD_PAIS = value; }
            }
            [RAttribute(FieldType.Numeric, 14, true)]
            public String CNPJ
            {
                get { return _CNPJ; }
                set { _CNPJ = value; }
            }
            [RAttribute(FieldType.Numeric, 11, true)]
            public String CPF
            {
                get { return _CPF; }
                set { _CPF = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 14, false)]
            public String IE
            {
                get { return _IE; }
                set { _IE = value; }
            }
            [RAttribute(FieldType.Numeric, 7, true)]
            public String COD_MUN
            {
                get { return _COD_MUN; }
                set { _COD_MUN = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 9, true)]
            public String SUFRAMA
            {
                get { return _SUFRAMA; }
                set { _SUFRAMA = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String END
            {
                get { return _END; }
                set { _END = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public int NUM
            {
                get { return _NUM; }
                set { _NUM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String COMPL
            {
                get { return _COMPL; }
                set { _COMPL = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String BAIRRO
            {
                get { return _BAIRRO; }
                set { _BAIRRO = value; }
            }

            #region "Rodape"
            /// <summary>
            /// Renders REG and then the twelve fields from COD_PART to BAIRRO, in the order they
            /// are added.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_PART");
                    linha.Add("NOME");
                    linha.Add("COD_PAIS");
                    linha.Add("CNPJ");
                    linha.Add("CPF");
                    linha.Add("IE");
                    linha.Add("COD_MUN");
                    linha.Add("SUFRAMA");
                    linha.Add("END");
                    linha.Add("NUM");
                    linha.Add("COMPL");
                    linha.Add("BAIRRO");
                    return linha.ToString();
                }
            }
            #endregion

            /// <summary>
            /// Database code of the CDFORNECEDOR or CDCLIENTES row, unlike COD_PART, which is the
            /// per-file sequence number.
            /// </summary>
            [RAttribute(FieldType.Numeric, 7, true)]
            public int CODCLI_FORN
            {
                get { return _CODCLI_FORN; }
                set { _CODCLI_FORN = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 1, false)]
            public TipoParticipante TIPO_PARTICIPANTE
            {
                get { return _TIPO_PARTICIPANTE; }
                set { _TIPO_PARTICIPANTE = value; }
            }
        }
        /// <summary>
        /// Record with REG "0190": UNID has length 6 in its attribute and DESCR has length -1.
        /// </summary>
        public struct R0190
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            String _UNID;
            String _DESCR;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0190";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 6, false)]
            public String UNID
            {
                get { return _UNID; }
                set { _UNID = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String DESCR
            {
                get { return _DESCR; }
                set { _DESCR = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("UNID");
                    linha.Add("DESCR");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Item record. TIPO_ITEM, COD_GEN, COD_LST and ALIQ_ICMS are nullable and stay null unless
        /// R0200DAO sets them; COD_ANT_ITEM and COD_LST are never assigned there.
        /// </summary>
        public struct R0200
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _COD_ITEM;
            String _DESCR_ITEM;
            String _COD_BARRA;
            String _COD_ANT_ITEM;
            String _UNID_INV;
            int? _TIPO_ITEM;
            String _COD_NCM;
            String _EX_IPI;
            int? _COD_GEN;
            int? _COD_LST;
            Decimal? _ALIQ_ICMS;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0200";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public int COD_ITEM
            {
                get { return _COD_ITEM; }
                set { _COD_ITEM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String DESCR_ITEM
            {
                get { return _DESCR_ITEM; }
                set { _DESCR_ITEM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String COD_BARRA
            {
                get { return _COD_BARRA; }
                set { _COD_BARRA = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String COD_ANT_ITEM
            {
                get { return _COD_ANT_ITEM; }
                set { _COD_ANT_ITEM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 6, false)]
            public String UNID_INV
            {
                get { return _UNID_INV; }
                set { _UNID_INV = value; }
            }
            [RAttribute(FieldType.Numeric, 2, true)]
            public int? TIPO_ITEM
            {
                get { return _TIPO_ITEM; }
                set { _TIPO_ITEM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 8, false)]
            public String COD_NCM
            {
                get { return _COD_NCM; }
                set { _COD_NCM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 3, false)]
            public String EX_IPI
            {
                get { return _EX_IPI; }
                set { _EX_IPI = value; }
            }
            [RAttribute(FieldType.Numeric, 2, true)]
            public int? COD_GEN
            {
                get { return _COD_GEN; }
                set { _COD_GEN = value; }
            }
            [RAttribute(FieldType.Numeric, 4, false)]
            public int? COD_LST
            {
                get { return _COD_LST; }
                set { _COD_LST = value; }
            }
            [RAttribute(FieldType.Numeric, 6, false, 2)]
            public Decimal? ALIQ_ICMS
            {
                get { return _ALIQ_ICMS; }
                set { _ALIQ_ICMS = value; }
            }

            #region "Rodape"
            /// <summary>
            /// Renders REG and then eleven fields from COD_ITEM to ALIQ_ICMS; COD_ITEM is the
            /// product code as an integer.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_ITEM");
                    linha.Add("DESCR_ITEM");
                    linha.Add("COD_BARRA");
                    linha.Add("COD_ANT_ITEM");
                    linha.Add("UNID_INV");
                    linha.Add("TIPO_ITEM");
                    linha.Add("COD_NCM");
                    linha.Add("EX_IPI");
                    linha.Add("COD_GEN");
                    linha.Add("COD_LST");
                    linha.Add("ALIQ_ICMS");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Child of a 0200 record through FK. COD_ANT_ITEM is rendered, but R0205DAO never assigns
        /// it.
        /// </summary>
        public struct R0205
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            /// <summary>
            /// Set by R0205DAO to the parent R0200 record's PK, which is how a 0205 line is tied to
            /// its item.
            /// </summary>
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            String _DESCR_ANT_ITEM;
            DateTime _DT_INI;
            DateTime _DT_FIM;
            String _COD_ANT_ITEM;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0205";
                }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String DESCR_ANT_ITEM
            {
                get { return _DESCR_ANT_ITEM; }
                set { _DESCR_ANT_ITEM = value; }
            }
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_INI
            {
                get { return _DT_INI; }
                set { _DT_INI = value; }
            }
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_FIM
            {
                get { return _DT_FIM; }
                set { _DT_FIM = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String COD_ANT_ITEM
            {
                get { return _COD_ANT_ITEM; }
                set { _COD_ANT_ITEM = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("DESCR_ANT_ITEM");
                    linha.Add("DT_INI");
                    linha.Add("DT_FIM");
                    linha.Add("COD_ANT_ITEM");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0206" and a single COD_COMB text field.
        /// </summary>
        public struct R0206
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            String _COD_COMB;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0206";
                }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String COD_COMB
            {
                get { return _COD_COMB; }
                set { _COD_COMB = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_COMB");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0208" holding COD_TAB, COD_GRU and MARCA_COM, rendered in that order.
        /// </summary>
        public struct R0208
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _COD_TAB;
            int _COD_GRU;
            String _MARCA_COM;


            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0208";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 2, false)]
            public int COD_TAB
            {
                get { return _COD_TAB; }
                set { _COD_TAB = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 2, false)]
            public int COD_GRU
            {
                get { return _COD_GRU; }
                set { _COD_GRU = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String MARCA_COM
            {
                get { return _MARCA_COM; }
                set { _MARCA_COM = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_TAB");
                    linha.Add("COD_GRU");
                    linha.Add("MARCA_COM");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0400": COD_NAT is the CDTIPONF CODTIPO and DESCR_NAT its description.
        /// </summary>
        public struct R0400
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _COD_NAT;
            String _DESCR_NAT;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0400";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 10, false)]
            public int COD_NAT
            {
                get { return _COD_NAT; }
                set { _COD_NAT = value; }
            }
            [RAttribute(FieldType.Alphanumeric, -1, false)]
            public String DESCR_NAT
            {
                get { return _DESCR_NAT; }
                set { _DESCR_NAT = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_NAT");
                    linha.Add("DESCR_NAT");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0450": COD_INF is the CDINFOCOMPLEMENTAR ID and TXT has length 255 in
        /// its attribute.
        /// </summary>
        public struct R0450
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _COD_INF;
            String _TXT;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0450";
                }
            }
            [RAttribute(FieldType.Alphanumeric, 6, false)]
            public int COD_INF
            {
                get { return _COD_INF; }
                set { _COD_INF = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 255, false)]
            public String TXT
            {
                get { return _TXT; }
                set { _TXT = value; }
            }

            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("COD_INF");
                    linha.Add("TXT");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0500". COD_CTA_REF and CNPJ_EST are part of LINHA but never assigned by
        /// R0500DAO.
        /// </summary>
        public struct R0500
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            DateTime _DT_ALT;
            int _COD_NAT_CC;
            String _IND_CTA;
            int _NIVEL;
            String _COD_CTA; 
            String _NOME_CTA;
            String _COD_CTA_REF;
            String _CNPJ_EST;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0500";
                }
            }
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_ALT
            {
                get { return _DT_ALT; }
                set { _DT_ALT = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 2, true)]
            public int COD_NAT_CC
            {
                get { return _COD_NAT_CC; }
                set { _COD_NAT_CC = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 1, true)]
            public string IND_CTA
            {
                get { return _IND_CTA; }
                set { _IND_CTA = value; }
            }
            [RAttribute(FieldType.Numeric, 5, false)]
            public int NIVEL
            {
                get { return _NIVEL; }
                set { _NIVEL = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String COD_CTA
            {
                get { return _COD_CTA; }
                set { _COD_CTA = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String NOME_CTA
            {
                get { return _NOME_CTA; }
                set { _NOME_CTA = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String COD_CTA_REF
            {
                get { return _COD_CTA_REF; }
                set { _COD_CTA_REF = value; }
            }
            [RAttribute(FieldType.Numeric, 14, true)]
            public String CNPJ_EST
            {
                get { return _CNPJ_EST; }
                set { _CNPJ_EST = value; }
            }
            #region "Rodape"
            /// <summary>
            /// R0500DAO's final de-duplication compares this string, so two records merge only when
            /// every rendered field, DT_ALT included, is equal.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG"); 
                    linha.Add("DT_ALT");
                    linha.Add("COD_NAT_CC");
                    linha.Add("IND_CTA");
                    linha.Add("NIVEL");
                    linha.Add("COD_CTA");
                    linha.Add("NOME_CTA");
                    linha.Add("COD_CTA_REF");
                    linha.Add("CNPJ_EST");
                    return linha.ToString();
                }
            }
            #endregion
        }
        /// <summary>
        /// Record with REG "0600" holding the change date, IDCENTROCUSTO as text in COD_CCUS, and
        /// the description in CCUS.
        /// </summary>
        public struct R0600
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion

            DateTime _DT_ALT;
            String _COD_CCUS;
            String _CCUS;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0600";
                }
            }
            [RAttribute(FieldType.Numeric, 8, true)]
            public DateTime DT_ALT
            {
                get { return _DT_ALT; }
                set { _DT_ALT = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String COD_CCUS
            {
                get { return _COD_CCUS; }
                set { _COD_CCUS = value; }
            }
            [RAttribute(FieldType.Alphanumeric, 60, false)]
            public String CCUS
            {
                get { return _CCUS; }
                set { _CCUS = value; }
            }

            #region "Rodape"
            /// <summary>
            /// Like R0500, this rendered text is the key R0600DAO uses to drop duplicate records.
            /// </summary>
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("DT_ALT");
                    linha.Add("COD_CCUS");
                    linha.Add("CCUS");
                    return linha.ToString();
                }
            }
            #endregion      
        }
        /// <summary>
        /// Closing record whose only data field, QTD_LIN_0, is the line count computed by R0990DAO.
        /// </summary>
        public struct R0990
        {
            #region "parentChild"
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int fkey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            int pkey;
            public int FK
            {
                get { return this.fkey; }
                set { this.fkey = value; }
            }
            public int PK
            {
                get { return this.pkey; }
                set { this.pkey = value; }
            }
            #endregion
            int _QTD_LIN_0;

            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public String REG
            {
                get
                {
                    return "0990";
                }
            }
            [RAttribute(FieldType.Numeric,-1,false)]
            public int QTD_LIN_0
            {
                get { return _QTD_LIN_0; }
                set { _QTD_LIN_0 = value; }
            }
            #region "Rodape"
            public String LINHA
            {
                get
                {
                    ArquivoDigital linha = new ArquivoDigital(this);
                    linha.Add("REG");
                    linha.Add("QTD_LIN_0");
                    return linha.ToString();
                }
            }
            #endregion
        }

        #endregion
    }
}
