/*
 * Loads a note's records from the company database into a PACOTEENVIO, computes the note's access
 * key and its mod-11 check digit, updates single fields of a NOTA row, and maps returned status
 * codes to internal statuses. Every database path starts at the central Draberix connection, whose
 * CDEMPRESAS row, matched by the authentication string, supplies the company database name, CNPJ,
 * environment, certificate path and mail settings. funcaoRecursiva re-emits an XML tree through
 * the shared gravador writer, dropping or moving some tax elements and carrying infAdProd text
 * between calls in the tagInfAdicProd field. The e-mail methods gather XML and PDF attachments,
 * fill an HTML template and close both connections on every exit.
 */
using Draberix.Class;
using Draberix.Framework.Data;
using Draberix.Framework.Net;
using Draberix.Sql_Assistant;
using DRABERIX.NFe2;
using DRABERIX.NFe2.CLASSES;
using DRABERIX.NFe40.Classes.CRUD;
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.LayoutsXml;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using DbNFe = DRABERIX.NFe40.Classes.CRUD.DbNFe;
using GlobalNfe = DRABERIX.NFe40.Classes.CRUD.GlobalNfe;
using DbNFekcms = DRABERIX.NFe40.Classes.CRUD.DbNFekcms;

namespace DRABERIX.NFe40.Classes
{
    public partial class EnviaNFe
    {
        /// <summary>
        /// Fills a PACOTEENVIO for the note whose number is nrNota. The central connection is used
        /// only to open the company database and is disconnected straight away, and every later
        /// read goes through dbNF, which is closed before returning. Emitter, recipient, invoice,
        /// note, totals and carrier are each opened by the note id. Duplicates and items are first
        /// listed by id and then opened one by one.
        /// </summary>
        public PACOTEENVIO preenchePacoteEnvio(string autenticacao, string nrNota)
        {
            DbNFekcms dbNFkcms = new DbNFekcms(GlobalNfe.GetDbDraberix());
            DbNFe dbNF = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbNFkcms));
            dbNFkcms.Disconnect();
            PACOTEENVIO pacoteEnvio = new PACOTEENVIO();
            // Every later lookup is keyed by this internal id, not by the note number the caller
            // passed.
            int idNota = encontraIDporCodNota(autenticacao, nrNota, dbNF);
            bsEMITENTE bsEmitente = new bsEMITENTE(dbNF.Adb, dbNF.Sa);
            bsEmitente.Open(idNota);
            pacoteEnvio.Emitente = bsEmitente.Tab;
            bsDESTINATARIO bsDestinatario = new bsDESTINATARIO(dbNF.Adb, dbNF.Sa);
            bsDestinatario.Open(idNota);
            pacoteEnvio.Destinatario = bsDestinatario.Tab;
            // Each duplicate is loaded by its own IDDUPLICATA. When the query returns no table or
            // no rows, the Duplicata list is left untouched.
            DataSet dsIdDuplicata = dbNF.Db.GetDataSet("SELECT IDDUPLICATA FROM DUPLICATA WHERE IDNOTA = " + idNota);
            if (dsIdDuplicata.Tables.Count > 0 && dsIdDuplicata.Tables[0].Rows.Count > 0)
            {
                for (int iduplicata = 0; iduplicata < dsIdDuplicata.Tables[0].Rows.Count; iduplicata++)
                {
                    bsDUPLICATA bsDuplicata = new bsDUPLICATA(dbNF.Adb, dbNF.Sa);
                    bsDuplicata.Open(dsIdDuplicata.GetRowCell<int>(iduplicata, "IDDUPLICATA"));
                    pacoteEnvio.Duplicata.Add(bsDuplicata.Tab);
                }
            }
            bsFATURA bsfatura = new bsFATURA(dbNF.Adb, dbNF.Sa);
            bsfatura.Open(idNota);
            pacoteEnvio.Fatura = bsfatura.Tab;
            bsNOTA bsnota = new bsNOTA(dbNF.Adb, dbNF.Sa);
            bsnota.Open(idNota);
            pacoteEnvio.Nota = bsnota.Tab;
            // The access key is recomputed for every status code except 3. With 3, the CHAVEACESSO
            // loaded from the database is kept. The emission date goes in as a two-digit year
            // followed by a two-digit month.
            if (pacoteEnvio.Nota.CODSTATUSNFE != 3)
            {
                // The note number is passed as nNF and the 8-digit code field comes from
                // geraCodigoNF, so the code never repeats the note number.
                pacoteEnvio.Nota.CHAVEACESSO = getChaveAcesso(pacoteEnvio.Emitente.UF, pacoteEnvio.Nota.DTEMISSAO.ToString("yyMM"),
                    pacoteEnvio.Emitente.CNPJ, pacoteEnvio.Nota.MODELO, pacoteEnvio.Nota.NRSERIE.ToString(), pacoteEnvio.Nota.NRNOTA.ToString(),
                    pacoteEnvio.Nota.TIPOEMISSAO, geraCodigoNF(Convert.ToInt32(pacoteEnvio.Nota.NRNOTA)));
            }
            // The same IDITEM opens both the ITEM row and its TRIBUTACAO row, so each DADOSPRODUTO
            // pairs an item with its own taxation.
            DataSet dsIdItem = dbNF.Db.GetDataSet("SELECT IDITEM FROM ITEM WHERE IDNOTA = " + idNota);
            if (dsIdItem.Tables.Count > 0 && dsIdItem.Tables[0].Rows.Count > 0)
            {
                for (int iItem = 0; iItem < dsIdItem.Tables[0].Rows.Count; iItem++)
                {
                    DADOSPRODUTO dadosProduto = new DADOSPRODUTO();
                    bsITEM bsItem = new bsITEM(dbNF.Adb, dbNF.Sa);
                    bsItem.Open(dsIdItem.GetRowCell<int>(iItem, "IDITEM"));
                    dadosProduto.Item = bsItem.Tab;
                    bsTRIBUTACAO bsTributacao = new bsTRIBUTACAO(dbNF.Adb, dbNF.Sa);
                    bsTributacao.Open(dsIdItem.GetRowCell<int>(iItem, "IDITEM"));
                    dadosProduto.Tributacao = bsTributacao.Tab;
                    pacoteEnvio.DadosProduto.Add(dadosProduto);
                }
            }

            bsTOTAL bsTotal = new bsTOTAL(dbNF.Adb, dbNF.Sa);
            bsTotal.Open(idNota);
            pacoteEnvio.Total = bsTotal.Tab;
            bsTRANSPORTADORA bsTransportadora = new bsTRANSPORTADORA(dbNF.Adb, dbNF.Sa);
            bsTransportadora.Open(idNota);
            pacoteEnvio.Transportadora = bsTransportadora.Tab;

            // Only the company connection is closed here, because the central one was already
            // disconnected right after use.
            dbNF.Db.Close();
            return pacoteEnvio;
        }

        /// <summary>
        /// Writes one field group of the NOTA row chosen by codnota and reports whether any row
        /// changed. Text values pass through escapaTextoSql and numeric ones through somenteNumero.
        /// A non-numeric codnota therefore targets IDNOTA = 0, and a status such as "abc" is
        /// written as 0.
        /// </summary>
        private bool modificaNotaWeb(String autenticacao, String codnota, String valor, TipoModificacaoNota tipoRetorno, DbNFe DbNfe)
        {
            string sql = "update nota set ";
            switch (tipoRetorno)
            {
                case TipoModificacaoNota.protocolo:
                    sql += "NRPROTOCOL = '" + escapaTextoSql(valor) + "'";
                    break;
                case TipoModificacaoNota.status:
                    sql += "CODSTATUSNFE = " + somenteNumero(valor);
                    break;
                // Storing a receipt also sets the status code to 4 in the same statement, so both
                // change together or neither does.
                case TipoModificacaoNota.recibo:
                    sql += "CODSTATUSNFE = 4, ";
                    sql += "RECIBO = '" + escapaTextoSql(valor) + "'";
                    break;
                case TipoModificacaoNota.chaveDeAcesso:
                    sql += "CHAVEACESSO = '" + escapaTextoSql(valor) + "'";
                    break;
            }
            sql += " WHERE IDNOTA = " + somenteNumero(codnota);
            // The affected-row count decides the result: zero rows, for example for an unknown id,
            // gives false.
            int retorno = DbNfe.Db.ExecuteNonQuery(sql);
            if (retorno > 0) return true;
            return false;
        }

        /// <summary>
        /// Prepares a value for a numeric SQL slot. Text that long.TryParse accepts is re-rendered
        /// from the parsed number, and anything else, including null, becomes "0". For example, "
        /// 0042" returns "42" and "12a" returns "0".
        /// </summary>
        private static string somenteNumero(string valor)
        {
            long numero;
            return long.TryParse(valor, out numero) ? numero.ToString() : "0";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and treats
        /// null as empty. For example, d'agua becomes d''agua.
        /// </summary>
        private static string escapaTextoSql(string valor)
        {
            return (valor ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Opens its own central connection, reads through the DbNFekcms overload and disconnects
        /// afterwards, so no connection is left open for the caller.
        /// </summary>
        public ConfigXml getConfigXml(string autenticacao)
        {
            ConfigXml config = new ConfigXml();
            DbNFekcms DbNfekcms = new DbNFekcms(GlobalNfe.GetDbDraberix());
            config = getConfigXml(autenticacao, DbNfekcms);
            if (DbNfekcms.Db.IsConnected())
            {
                DbNfekcms.Disconnect();
                if (DbNfekcms != null)
                    DbNfekcms = null;
            }

            return config;
        }

        /// <summary>
        /// Closes both the wrapper and the passed connection after reading, so a caller cannot
        /// reuse dbDraberixConn once this returns.
        /// </summary>
        public ConfigXml getConfigXml(string autenticacao, DatabaseConnection dbDraberixConn)
        {
            ConfigXml config = new ConfigXml();
            DbNFekcms DbNfekcms = new DbNFekcms(dbDraberixConn);
            config = getConfigXml(autenticacao, DbNfekcms);
            if (DbNfekcms.Db.IsConnected())
            {
                DbNfekcms.Disconnect();
                if (DbNfekcms != null)
                    DbNfekcms = null;
            }
            if (dbDraberixConn.IsConnected())
            {
                dbDraberixConn.Close();
                if (dbDraberixConn != null)
                    dbDraberixConn = null;
            }
            return config;
        }

        /// <summary>
        /// Does the actual reading and leaves dbDraberix open, which lets the e-mail methods keep
        /// using the same connection afterwards. Environment and certificate come from the
        /// company's CDEMPRESAS row, and every path comes from appSettings.
        /// AppSettingsReader.GetValue throws when a key is absent, so each of these keys must be
        /// configured.
        /// </summary>
        public ConfigXml getConfigXml(string autenticacao, DbNFekcms dbDraberix)
        {

            ConfigXml config = new ConfigXml();

            DataSet dsAmbiente = dbDraberix.Db.GetDataSet("SELECT AMBIENTE FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            string ambiente = dsAmbiente.Tables[0].Rows.Count > 0 ? dsAmbiente.GetCell<string>() : "";
            AppSettingsReader ar = new AppSettingsReader();
            // Only an AMBIENTE of "P", in either case, selects production. Anything else,
            // including a missing company row, selects homologação.
            config.Ambiente = (Enumerados.TipoAmbiente)(ambiente.ToUpper() == "P" ? (int)Enumerados.TipoAmbiente.producao : (int)Enumerados.TipoAmbiente.homologacao);
            config.DirectoryTemplates = ar.GetValue("pathTemplates", typeof(string)).ToString();
            config.DirectoryXsd = ar.GetValue("pathXSD", typeof(string)).ToString();
            config.PathCfgArquivosNFE = ar.GetValue("pathConfigArquivosNFe", typeof(string)).ToString();
            config.PathConfigWS = ar.GetValue("pathConfigWS", typeof(string)).ToString();
            config.ArquivosNFe = ar.GetValue("arquivosNFe", typeof(string)).ToString();
            // The XML writers join the CNPJ folder straight onto this path, so it ends with "\".
            if (config.ArquivosNFe != "" && config.ArquivosNFe[config.ArquivosNFe.Length - 1] != '\\')
                config.ArquivosNFe += "\\";
            config.PathReports = ar.GetValue("pathReports", typeof(string)).ToString();

            DataSet dsCertificado = dbDraberix.Db.GetDataSet("SELECT CAMINHO_CERTIFICADO FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            // An unknown authentication gives an empty certificate name rather than an error.
            config.NomeCertificado = dsCertificado.Tables[0].Rows.Count > 0 ? dsCertificado.GetCell<string>() : "";

            return config;
        }

        /// <summary>
        /// Maps a status code string returned by SEFAZ to an internal StatusNFE value. Codes not
        /// listed here fall through to getStatusNFE, so an unlisted code such as "999" ends up as
        /// Denegado, while "108" keeps statusAtual.
        /// </summary>
        private int retornoStatusNFE(String codStatusRetornado, int statusAtual)
        {
            switch (codStatusRetornado)
            {
                case "100":
                    return (int)Enumerados.StatusNFE.Autorizado;
                case "101":
                    return (int)Enumerados.StatusNFE.FalhaCancelamento;
                case "102":
                    return (int)Enumerados.StatusNFE.CanceladoPelaSEFAZ;
                case "103":
                case "104":
                case "105":
                    return (int)Enumerados.StatusNFE.AguardandoRetorno;
                case "106":
                    return (int)Enumerados.StatusNFE.Denegado;
                case "110":
                    return (int)Enumerados.StatusNFE.NFeRejeitada;
                case "150":
                    return (int)Enumerados.StatusNFE.Autorizado;
                case "151":
                case "155":
                    return (int)Enumerados.StatusNFE.FalhaCancelamento;
                case "204":
                    return (int)Enumerados.StatusNFE.Denegado;
                case "206":
                    return (int)Enumerados.StatusNFE.CanceladoPelaSEFAZ;
                case "218":
                    return (int)Enumerados.StatusNFE.FalhaCancelamento;
                case "301":
                case "302":
                    return (int)Enumerados.StatusNFE.NFeRejeitada;
                default:
                    return getStatusNFE(codStatusRetornado, statusAtual);
            }
        }

        /// <summary>
        /// Fallback for codes outside the explicit list: 107, 108 and 109 leave the current status
        /// unchanged. Every other code, including null or empty, is treated as Denegado.
        /// </summary>
        int getStatusNFE(String codcodStatus, int statusAtual)
        {
            if (codcodStatus == "107" || codcodStatus == "108" || codcodStatus == "109")
            {
                return statusAtual;
            }
            else
            {
                return (int)Enumerados.StatusNFE.Denegado;
            }
        }

        /// <summary>
        /// Overload for callers that need only the connection; it discards the DBNAME and CNPJ it
        /// looks up.
        /// </summary>
        public DatabaseConnection conectaBancoPorEmpresa(String autenticacao, DbNFekcms dbDraberix)
        {
            string dBase = null;
            string cnpj = null;
            return conectaBancoPorEmpresa(autenticacao, dbDraberix, out dBase, out cnpj);
        }

        /// <summary>
        /// Finds the company's CDEMPRESAS row by autenticacao and opens its database through
        /// GlobalNfe.GetDbNFe. When no row matches, both out values are null and that null name is
        /// still passed to GetDbNFe.
        /// </summary>
        public DatabaseConnection conectaBancoPorEmpresa(String autenticacao, DbNFekcms dbDraberix, out string dBase, out string cnpj)
        {
            DataSet dsBase = dbDraberix.Db.GetDataSet("SELECT DBNAME, CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            if (dsBase.Tables.Count > 0 && dsBase.Tables[0].Rows.Count > 0)
            {
                dBase = dsBase.GetCell<string>("DBNAME");
                cnpj = dsBase.GetCell<string>("CNPJ");
            }
            else
            {
                dBase = null;
                cnpj = null;
            }

            return GlobalNfe.GetDbNFe(dBase);
        }

        /// <summary>
        /// Finds the company's state abbreviation by joining CDEMPRESAS to its municipality and
        /// that municipality's state, then passes it to Open. An unknown company passes an empty
        /// UF. On success msg is set to null, so only a failed opening leaves Open's message in
        /// msg.
        /// </summary>
        private bool RealizaAberturaWsSecretaria(string autenticacao, DbNFekcms dbDraberix, out String msg)
        {
            String sqlUF = " SELECT T.SIGLA FROM CDEMPRESAS E " +
            " INNER JOIN CDMUNICIPIOS M ON E.IDMUNICIPIO = M.IDMUNICIPIO " +
            " INNER JOIN CDESTADOS T ON M.IDESTADO = T.IDESTADO " +
            " WHERE E.AUTENTICACAO = " + autenticacao.ToQuoted();
            DataSet dsUF = dbDraberix.Db.GetDataSet(sqlUF);
            string UF = dsUF.Tables[0].Rows.Count > 0 ? dsUF.GetCell<string>() : "";
            bool aberto = Open(UF, autenticacao, dbDraberix, out msg);
            if (aberto)
            {
                msg = null;
            }
            return aberto;
        }

        /// <summary>
        /// Wraps already serialised NFe content in the enviNFe envelope, using the layout version
        /// from XmlEnviNFe and the given lot id. conteudoNFe is inserted verbatim, without
        /// escaping. indSinc is fixed at 1, asking for synchronous processing.
        /// </summary>
        private string geraTagEnviNfe(DRABERIX.NFe40.ConfigXml config, Int32 idLote, String conteudoNFe)
        {
            XmlEnviNFe envioxml = new XmlEnviNFe(config);
            string Versao = envioxml.getVersao();
            String pacoteEnvio = "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + Versao + "\"><idLote>"
                                        + idLote.ToString() + "</idLote><indSinc>1</indSinc>" + conteudoNFe + "</enviNFe>";
            return pacoteEnvio;
        }

        /// <summary>
        /// Builds the access key by left-padding each part to its fixed width and appending a
        /// mod-11 check digit. When every part fits, the widths 2+4+14+2+3+9+1+8 give 43 digits,
        /// plus the check digit for 44 in all. PadLeft never truncates, so an oversized part makes
        /// the key longer instead.
        /// </summary>
        public String getChaveAcesso(String uf, String aammEmissao, String cnpj, String modelo, String serieNf, String nrNfe, String formaEmissao, String codNF)
        {
            String chaveAcesso = "";
            String UF = uf.PadLeft(2, '0');
            String AAMM_Emissao = aammEmissao.PadLeft(4, '0');
            // The CNPJ loses its spaces, dots, commas, hyphens and slashes before padding, so a
            // masked value such as NN.NNN.NNN/NNNN-NN is reduced to its 14 digits.
            String CNPJ = cnpj.Replace(" ", "").Replace(".", "").Replace(",", "").Replace(",", "").
                                Replace("-", "").Replace("/", "").PadLeft(14, '0');
            String Modelo = modelo.PadLeft(2, '0');
            String Serie = serieNf.PadLeft(3, '0');
            String nrNF = nrNfe.PadLeft(9, '0');
            String formaEm = formaEmissao.PadLeft(1, '0');
            String cdNF = codNF.PadLeft(8, '0');

            chaveAcesso += UF + AAMM_Emissao + CNPJ + Modelo + Serie + nrNF + formaEm + cdNF;
            // The check digit is computed over the padded body alone and then appended to it.
            string digitoVerificador = getDigitoVerificChaveAcesso(chaveAcesso);
            chaveAcesso += digitoVerificador;
            return chaveAcesso;
        }

        /// <summary>
        /// Produces the 8-digit code field by counting up from codNota until it reaches a value
        /// outside forbiddenValues, then left-padding to 8 digits. For example, 41 gives
        /// "00000042", and 11111110 first reaches 11111111, which is excluded, so it returns
        /// "11111112". The loop increments before testing, so the result always differs from
        /// codNota. Results of 100000000 or more keep nine or more digits.
        /// </summary>
        private string geraCodigoNF(int codNota)
        {
            HashSet<int> forbiddenValues = new HashSet<int>()
            {
                000000000,
                11111111,
                22222222,
                33333333,
                44444444,
                55555555,
                66666666,
                77777777,
                88888888,
                99999999,
                12345678,
                23456789,
                34567890,
                45678901,
                56789012,
                67890123,
                78901234,
                89012345,
                90123456,
                1234567,
                codNota
            };
            int codigoNF = codNota;
            do
            {
                codigoNF = codigoNF + 1;
            } while (forbiddenValues.Contains(codigoNF));
            string codJaString = codigoNF.ToString().PadLeft(8, '0');
            return codJaString;
        }

        /// <summary>
        /// Computes the mod-11 check digit. Digits are weighted 2 to 9 from the rightmost one
        /// leftward, restarting at 2 after 9, and the digit is 11 minus the remainder. For example,
        /// "12" gives 2×2 + 1×3 = 7, remainder 7, check digit 4. The input is expected to contain
        /// only digits.
        /// </summary>
        public string getDigitoVerificChaveAcesso(string chaveacesso)
        {

            int total = 0, peso = 2;
            int resto = 0, resultado = 0;
            for (int i = chaveacesso.Length - 1; i >= 0; i--)
            {
                int valor = chaveacesso[i].ToString().ToInt32();
                total += (valor * peso);
                peso++;
                if (peso == 10)
                {
                    peso = 2;
                }
            }
            // A total of 22 leaves remainder 0 and a total of 23 leaves remainder 1. Both give
            // check digit 0, because 11 and 10 would not fit in one digit.
            resto = total % 11;
            if (resto > 1)
            {
                resultado = 11 - resto;
            }
            else
            {
                resultado = 0;
            }
            return resultado.ToString();
        }

        /// <summary>
        /// Strips punctuation, spaces, parentheses, asterisks, straight and curly double quotes and
        /// the en dash, and turns line breaks into spaces. Spaces are removed before line breaks
        /// are converted, so the result can still contain spaces where the input had line breaks.
        /// Null or empty input returns null, not an empty string.
        /// </summary>
        private string removeCaracteres(string variavel)
        {
            if (variavel != null && variavel != "")
            {
                variavel = variavel.Replace(".", "").Replace(",", "").Replace("-", "").Replace("/", "").Replace("\\", "");
                variavel = variavel.Replace("+", "").Replace(" ", "").Replace(";", "").Replace(":", "").Replace("?", "");
                variavel = variavel.Replace("(", "").Replace(")", "").Replace("*", "");
                variavel = variavel.Replace("”", "").Replace("“", "").Replace("\"", "");
                variavel = variavel.Replace("–", "").Replace("\n", " ").Replace("\r", " ");
                return variavel;
            }
            else
                return null;
        }

        /// <summary>
        /// Replaces every character above code 127 with a decimal numeric character reference and
        /// keeps ASCII unchanged; for example, é (233) becomes &amp;#233;. Null or empty input
        /// returns an empty string.
        /// </summary>
        private string formataCaracteresEspeciais(String text)
        {
            if (!String.IsNullOrEmpty(text))
            {
                StringBuilder retorno = new StringBuilder();
                foreach (char car in text)
                {
                    if (car > 127)
                        retorno.Append(string.Format("&#{0};", (int)car));
                    else
                        retorno.Append(car);
                }
                return retorno.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// Copies listaNos depth first onto the shared gravador writer, changing the output along
        /// the way. Nodes whose names start with # are never written as nodes, and a parent writes
        /// its own text afterwards from LastChild.Value. Some tax groups are dropped when their
        /// rate or base is zero, and infAdProd is held back and written after the item's imposto or
        /// impostoDevol. impostoDevolucao supplies one IPI value per returned-tax child, consumed
        /// in order across calls through the ref list.
        /// </summary>
        void funcaoRecursiva(XmlNodeList listaNos, DatabaseConnection dbNfe, ref List<DadosImpostoIpiDevolucao> impostoDevolucao, bool temImpostoDevolucao)
        {
            try
            {
                List<XmlNode> nohs = new List<XmlNode>();
                bool fechaTag = false;

                int tam = listaNos.Count;
                for (int h = 0; h < tam; h++)
                {
                    // Registration fields are buffered in nohs instead of being written at once:
                    // xPed counts only outside compra, and nItemPed and nFCI count anywhere.
                    // Fields under infRespTec are excluded and take the normal path.
                    if (listaNos[h].ParentNode?.Name != "infRespTec" &&
                        (listaNos[h].Name == "IE" || listaNos[h].Name == "IEST" || listaNos[h].Name == "ISUF" ||
                        listaNos[h].Name == "CRT" || listaNos[h].Name == "indIEDest" || listaNos[h].Name == "IM" ||
                        listaNos[h].Name == "email" || listaNos[h].Name == "CNAE" || (listaNos[h].Name == "xPed" && listaNos[h].ParentNode.Name != "compra") ||
                        listaNos[h].Name == "nItemPed" || listaNos[h].Name == "nFCI"))
                    {
                        nohs.Add(listaNos[h]);
                        // A buffered node that is not the last sibling waits in nohs. When the
                        // last sibling is itself buffered, all buffered nodes are flushed here in
                        // their original order. Each is written as a plain element holding only
                        // its last child's text, so attributes and nested children are not copied.
                        if (h + 1 < tam)
                            continue;
                        for (int k = 0; k < nohs.Count; k++)
                        {
                            gravador.WriteElementString(nohs[k].Name, (nohs[k].LastChild == null ? "" : nohs[k].LastChild.Value));
                            fechaTag = false;
                        }
                        nohs.Clear();
                        continue;
                    }
                    else if (listaNos[h].Name == "infAdProd")
                    {
                        // infAdProd is not written here. Its text is kept in tagInfAdicProd until
                        // the item's imposto or impostoDevol element has been closed.
                        tagInfAdicProd = listaNos[h].FirstChild.Value;
                        continue;
                    }

                    // Skips #text, #whitespace and similar nodes; their content reaches the output
                    // through the parent's LastChild.Value.
                    if (listaNos[h].Name.StartsWith("#"))
                    {
                        continue;
                    }
                    // NFe and Signature are the only elements here given an explicit namespace
                    // URI.
                    if (listaNos[h].Name == "NFe")
                    {
                        gravador.WriteStartElement("NFe", "http://www.portalfiscal.inf.br/nfe");
                    }
                    else if (listaNos[h].Name == "Signature")
                    {
                        gravador.WriteStartElement("Signature", "http://www.w3.org/2000/09/xmldsig#");
                    }
                    else if ((listaNos[h].ParentNode.Name == "ICMS00" || listaNos[h].ParentNode.Name == "ICMS10" ||
                             listaNos[h].ParentNode.Name == "ICMS20" || listaNos[h].ParentNode.Name == "ICMS51" ||
                             listaNos[h].ParentNode.Name == "ICMS70" || listaNos[h].ParentNode.Name == "ICMS90" ||
                             listaNos[h].ParentNode.Name == "ICMSSN900") && (listaNos[h].Name == "vBCFCP" || listaNos[h].Name == "pFCP" || listaNos[h].Name == "vFCP")
                    )
                    {
                        // For the FCP fields of these ICMS groups, the sibling pFCP decides the
                        // whole trio. When pFCP converts to zero, the current field is skipped
                        // entirely, with its children and text. For example, pFCP 0.00 drops
                        // vBCFCP, pFCP and vFCP alike, while pFCP 2.00 keeps all three.
                        string pFCP = "";
                        foreach (XmlNode item in listaNos)
                        {
                            if (item.Name == "pFCP")
                            {
                                pFCP = item.InnerText;
                                break;
                            }
                        }

                        if (ConvertValue.ToDecimal(pFCP) == 0)
                        {
                            continue;
                        }

                        gravador.WriteStartElement(listaNos[h].Name);
                    }
                    else if ((listaNos[h].ParentNode.Name == "ICMS10" || listaNos[h].ParentNode.Name == "ICMS30" ||
                             listaNos[h].ParentNode.Name == "ICMS70" || listaNos[h].ParentNode.Name == "ICMS90" ||
                             listaNos[h].ParentNode.Name == "ICMSSN201" || listaNos[h].ParentNode.Name == "ICMSSN202" ||
                             listaNos[h].ParentNode.Name == "ICMSSN203" || listaNos[h].ParentNode.Name == "ICMSSN900") &&
                             (listaNos[h].Name == "vBCFCPST" || listaNos[h].Name == "pFCPST" || listaNos[h].Name == "vFCPST")
                    )
                    {
                        // The ST portion follows the same rule: pFCPST decides whether vBCFCPST,
                        // pFCPST and vFCPST are written for the listed ICMS and ICMSSN groups.
                        string pFCPST = "";
                        foreach (XmlNode item in listaNos)
                        {
                            if (item.Name == "pFCPST")
                            {
                                pFCPST = item.InnerText;
                                break;
                            }
                        }

                        if (ConvertValue.ToDecimal(pFCPST) == 0)
                        {
                            continue;
                        }

                        gravador.WriteStartElement(listaNos[h].Name);
                    }
                    else if ((listaNos[h].ParentNode.Name == "ICMS60" || listaNos[h].ParentNode.Name == "ICMS90" ||
                             listaNos[h].ParentNode.Name == "ICMSSN500" || listaNos[h].ParentNode.Name == "ICMSSN900") &&
                             (listaNos[h].Name == "vBCFCPSTRet" || listaNos[h].Name == "pFCPSTRet" || listaNos[h].Name == "vFCPSTRet")
                    )
                    {
                        // The retained ST portion follows the same rule, decided by pFCPSTRet for
                        // the listed groups.
                        string pFCPSTRet = "";
                        foreach (XmlNode item in listaNos)
                        {
                            if (item.Name == "pFCPSTRet")
                            {
                                pFCPSTRet = item.InnerText;
                                break;
                            }
                        }

                        if (ConvertValue.ToDecimal(pFCPSTRet) == 0)
                        {
                            continue;
                        }

                        gravador.WriteStartElement(listaNos[h].Name);
                    }
                    else if ((listaNos[h].Name == "PISST" || listaNos[h].Name == "COFINSST") && listaNos[h].ParentNode.Name == "imposto")
                    {
                        // PISST and COFINSST directly under imposto are decided by their own vBC
                        // child rather than by a sibling, and a zero base drops the whole group.
                        string vBC = "";
                        foreach (XmlNode item in listaNos[h].ChildNodes)
                        {
                            if (item.Name == "vBC")
                            {
                                vBC = item.InnerText;
                                break;
                            }
                        }

                        if (ConvertValue.ToDecimal(vBC) == 0)
                        {
                            continue;
                        }

                        gravador.WriteStartElement(listaNos[h].Name);
                    }
                    else
                    {
                        gravador.WriteStartElement(listaNos[h].Name);
                    }

                    // Attributes are copied right after the start tag, because the writer accepts
                    // them only before any child content is written.
                    if (listaNos[h].Attributes.Count > 0)
                    {
                        funcaoAtributos(listaNos[h].Attributes);
                    }

                    if (listaNos[h].HasChildNodes)
                    {
                        funcaoRecursiva(listaNos[h].ChildNodes, dbNfe, ref impostoDevolucao, temImpostoDevolucao);
                    }

                    // These container names mark the points after which buffered registration
                    // fields are flushed. fechaTag is cleared only inside a flush loop that has
                    // something to write.
                    if (listaNos[h].Name == "enderEmit" || listaNos[h].Name == "retirada" || listaNos[h].Name == "entrega" ||
                         listaNos[h].Name == "det" || listaNos[h].Name == "enderDest" || listaNos[h].Name == "DI")
                    {
                        fechaTag = true;
                    }
                    // Element text is written after the recursive call, from the last child's
                    // value. The recursion skips a #text child, so this is where its content
                    // reaches the output.
                    if (listaNos[h].LastChild != null && listaNos[h].LastChild.Value != null)
                    {
                        gravador.WriteValue(listaNos[h].LastChild.Value);
                    }

                    gravador.WriteEndElement();

                    // When fechaTag is set, buffered fields are written after the closing tag, as
                    // siblings following the container just closed. The infAdProd and IPI branches
                    // below are then not checked for this node.
                    if (fechaTag)
                    {
                        if (nohs.Count > 0)
                        {
                            for (int k = 0; k < nohs.Count; k++)
                            {
                                gravador.WriteElementString(nohs[k].Name, (nohs[k].LastChild == null ? "" : nohs[k].LastChild.Value));
                                fechaTag = false;
                            }
                            nohs.Clear();
                        }
                    }
                    else
                    {
                        // infAdProd goes after imposto when there is no returned tax, or after
                        // impostoDevol when there is. The field is then cleared so the next item
                        // cannot reuse the text.
                        if (!string.IsNullOrEmpty(tagInfAdicProd) && ((listaNos[h].Name == "imposto" && !temImpostoDevolucao) || (listaNos[h].Name == "impostoDevol" && temImpostoDevolucao)))
                        {
                            gravador.WriteStartElement("infAdProd");
                            gravador.WriteString(tagInfAdicProd);
                            gravador.WriteEndElement();
                            tagInfAdicProd = null;
                        }
                        else if (listaNos[h]?.ParentNode?.Name == "impostoDevol")
                        {
                            string vIPIDevol = ConvertValue.ToString(impostoDevolucao.FirstOrDefault()?.vIPIDevol ?? 0.00m)?.Replace(",", ".");
                            if (impostoDevolucao.Count > 0)
                                impostoDevolucao.RemoveAt(0);

                            gravador.WriteStartElement("IPI");
                            gravador.WriteStartElement("vIPIDevol");
                            gravador.WriteString(vIPIDevol);
                            gravador.WriteEndElement(); //vIPIDevol - Fim
                            gravador.WriteEndElement(); //IPI - Fim
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged to the company database and not rethrown, so only this
                // level's walk stops and the outer levels carry on with their next nodes.
                var msgExcptFuncaoRecursiva = "Função funcaoRecursiva - Exceção: " + ex.Message;
                GlobalNfe.GravaLogDb(dbNfe, msgExcptFuncaoRecursiva);
            }
        }

        /// <summary>
        /// Writes each attribute onto the element currently open in gravador. Any exception is
        /// swallowed, which silently ends the copying of the remaining attributes.
        /// </summary>
        void funcaoAtributos(XmlAttributeCollection atributos)
        {
            try
            {
                int tam2 = atributos.Count;
                for (int l = 0; l < tam2; l++)
                {
                    gravador.WriteAttributeString(atributos[l].Name, atributos[l].Value);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Sends the note e-mail. It checks the sender and recipient addresses, attaches the
        /// returned XML and a generated PDF when each file exists, fills an HTML template and sends
        /// through the company's SMTP settings. Both connections are closed in finally, whether the
        /// method returns early, sends or throws.
        /// </summary>
        public bool EnviaEmailNFe(string autenticacao, string idNota, out string erro)
        {
            DbNFekcms dbDraberix = null;
            DbNFe dbNFe = null;
            try
            {
                dbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
                dbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));
                // This overload leaves dbDraberix open, which the CNPJ, sender, template and
                // message lookups below still need.
                ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                String emailDest = "";
                DataSet dsCNPJ = dbDraberix.Db.GetDataSet(" SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                // The CNPJ is reduced to digits because it names the company folder under
                // ArquivosNFe.
                String cnpjEmpresa = removeCaracteres(dsCNPJ.Tables[0].Rows.Count > 0 ? dsCNPJ.GetCell<string>() : "");
                List<string> anexos = new List<string>();
                if (config.ArquivosNFe != "" && config.ArquivosNFe[config.ArquivosNFe.Length - 1] != '\\')
                {
                    config.ArquivosNFe += "\\";
                }
                String assunto = "Nota Fiscal Eletrônica";

                String emailEmit = CapturaEmailEmitente(autenticacao, dbDraberix);
                // The sender address is the company's SMTP_USER; without it nothing is attached or
                // sent.
                if (String.IsNullOrEmpty(emailEmit))
                {
                    erro = "Email do remetente não está configurado.";
                    return false;
                }

                emailDest = CapturaEmailDestinatario(autenticacao, idNota, dbNFe);
                if (String.IsNullOrEmpty(emailDest))
                {
                    erro = "Email do destinatário não está preenchido no cadastro.";
                    return false;
                }

                String nomeArquivoXML = CapturaNomeXMLNFe(autenticacao, idNota, dbNFe);

                // The returned XML is expected at ArquivosNFe, then the CNPJ folder, then RETORNO,
                // then the stored ARQUIVO_XML name. A missing file is simply left out of the
                // attachments.
                string arquivoXMLNFe = config.ArquivosNFe + cnpjEmpresa + "\\" + @"RETORNO\" + nomeArquivoXML;
                if (File.Exists(arquivoXMLNFe))
                {
                    anexos.Add(arquivoXMLNFe);
                }

                DataSet dsrNfe = dbNFe.Db.GetDataSet("SELECT NRNOTA FROM NOTA WHERE IDNOTA = " + somenteNumero(idNota));
                string rNfe = dsrNfe.Tables[0].Rows.Count > 0 ? dsrNfe.GetCell<string>() : "";

                WebConfigDb wConfig = new WebConfigDb();
                // The report step receives the company connection string with the password from
                // WebConfigDb appended.
                string connectionString = dbNFe.Db.ConnectionString + ";password=" + wConfig.PasswordCfg;
                // The PDF takes the XML file name with .xml replaced by .pdf, and it is attached
                // only when CriaPDFNFe returns a path that exists.
                string arquivoDanfe = CriaPDFNFe(config.ArquivosNFe + cnpjEmpresa, config.PathReports,
                                        nomeArquivoXML.Replace(".xml", ".pdf"), rNfe, connectionString, out erro, dbNFe);
                if (!string.IsNullOrEmpty(arquivoDanfe) && File.Exists(arquivoDanfe))
                {
                    anexos.Add(arquivoDanfe);
                }

                DataSet dsHtml = dbDraberix.Db.GetDataSet("SELECT ARQUIVO_HTML FROM PARAM");
                string htmlFileName = dsHtml.Tables[0].Rows.Count > 0 ? dsHtml.GetCell<string>() : "";
                String corpoEmail = CapturaModeloEmail(htmlFileName);
                String msg = CapturaMensagemEmailNFe(corpoEmail, autenticacao, idNota, dbDraberix, dbNFe);
                MailCredential credencial = configuraCredencialEmail(autenticacao);
                MailHelper mail = new MailHelper(credencial);
                // SendMessage sets erro again, so the returned text is the mail helper's, even if
                // the PDF step set one earlier.
                bool enviado = mail.SendMessage(emailEmit, emailDest, assunto, msg, anexos, out erro);
                return enviado;
            }
            catch (Exception ex)
            {
                erro = "Erro: " + ex.Message;
                return false;
            }
            finally
            {
                // This cleanup runs on every exit path, including the early returns for missing
                // addresses and the catch branch.
                if (dbNFe != null && dbNFe.Db.IsConnected())
                    dbNFe.Db.Close();
                if (dbDraberix != null && dbDraberix.Db.IsConnected())
                    dbDraberix.Disconnect();
            }
        }

        /// <summary>
        /// Follows the same flow as EnviaEmailNFe for a cancellation. Only the stored XML is
        /// attached and no PDF is generated. The template comes from ARQUIVO_HTML_CANC, and
        /// eventoCancelamento feeds the message text.
        /// </summary>
        public bool EnviaEmailCancelamentoNFe(string autenticacao, string idNota, out string erro, EventoCancelamento eventoCancelamento)
        {
            DbNFekcms dbDraberix = null;
            DbNFe dbNFe = null;
            try
            {
                dbDraberix = new DbNFekcms(GlobalNfe.GetDbDraberix());
                dbNFe = new DbNFe(conectaBancoPorEmpresa(autenticacao, dbDraberix));
                ConfigXml config = getConfigXml(autenticacao, dbDraberix);
                String emailDest = "";
                DataSet dsCNPJ = dbDraberix.Db.GetDataSet(" SELECT CNPJ FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
                String cnpjEmpresa = removeCaracteres(dsCNPJ.Tables[0].Rows.Count > 0 ? dsCNPJ.GetCell<string>() : "");

                List<string> anexos = new List<string>();
                if (config.ArquivosNFe != "" && config.ArquivosNFe[config.ArquivosNFe.Length - 1] != '\\')
                {
                    config.ArquivosNFe += "\\";
                }
                String assunto = "Cancelamento de Nota Fiscal Eletrônica";

                String emailEmit = CapturaEmailEmitente(autenticacao, dbDraberix);
                if (String.IsNullOrEmpty(emailEmit))
                {
                    erro = "Email do remetente não está configurado.";
                    return false;
                }

                emailDest = CapturaEmailDestinatario(autenticacao, idNota, dbNFe);
                if (String.IsNullOrEmpty(emailDest))
                {
                    erro = "Email do destinatário não está preenchido no cadastro.";
                    return false;
                }

                String nomeArquivoXML = CapturaNomeXMLNFe(autenticacao, idNota, dbNFe);

                string arquivoXMLNFe = config.ArquivosNFe + cnpjEmpresa + "\\" + @"RETORNO\" + nomeArquivoXML;
                if (File.Exists(arquivoXMLNFe))
                {
                    anexos.Add(arquivoXMLNFe);
                }

                DataSet dsHtml = dbDraberix.Db.GetDataSet("SELECT ARQUIVO_HTML_CANC FROM PARAM");
                string htmlFileName = dsHtml.Tables[0].Rows.Count > 0 ? dsHtml.GetCell<string>() : "";
                String corpoEmail = CapturaModeloEmail(htmlFileName);
                String msg = CapturaMensagemEmailCancNFe(corpoEmail, autenticacao, idNota, eventoCancelamento, dbDraberix, dbNFe);
                MailCredential credencial = configuraCredencialEmail(autenticacao);
                MailHelper mail = new MailHelper(credencial);
                bool enviado = mail.SendMessage(emailEmit, emailDest, assunto, msg, anexos, out erro);
                return enviado;
            }
            catch (Exception ex)
            {
                erro = "Erro: " + ex.Message;
                return false;
            }
            finally
            {
                if (dbNFe != null && dbNFe.Db.IsConnected())
                    dbNFe.Db.Close();
                if (dbDraberix != null && dbDraberix.Db.IsConnected())
                    dbDraberix.Disconnect();
            }
        }

        /// <summary>
        /// Returns the stored ARQUIVO_XML file name for the note, or an empty string when no row
        /// matches. A non-numeric idNota is looked up as id 0.
        /// </summary>
        private String CapturaNomeXMLNFe(String autenticacao, String idNota, DbNFe dbNfe)
        {
            DataSet dsXMLNFE = dbNfe.Db.GetDataSet("SELECT ARQUIVO_XML FROM NOTA WHERE IDNOTA = " + somenteNumero(idNota));
            string xmlNfe = dsXMLNFE.Tables[0].Rows.Count > 0 ? dsXMLNFE.GetCell<string>() : "";
            return xmlNfe;
        }

        /// <summary>
        /// Reads the recipient e-mail by note id. An empty result is logged together with the query
        /// text before returning empty, and the calling e-mail methods then stop.
        /// </summary>
        private String CapturaEmailDestinatario(String autenticacao, String idNota, DbNFe DbNfe)
        {
            string sql = "select email from DESTINATARIO where IDNOTA = " + somenteNumero(idNota);
            DataSet dsEmailDest = DbNfe.Db.GetDataSet(sql);
            string emailDest = dsEmailDest.Tables[0].Rows.Count > 0 ? dsEmailDest.GetCell<string>() : "";
            if (String.IsNullOrEmpty(emailDest))
            {
                GlobalNfe.GravaLogDb(DbNfe.Db, "Email do destinatário vazio. SQL = " + sql);
            }
            return emailDest;
        }

        /// <summary>
        /// SMTP_USER serves as the sender address, and configuraCredencialEmail also uses it as the
        /// SMTP login, so both are the same value.
        /// </summary>
        private String CapturaEmailEmitente(String autenticacao, DbNFekcms DbDraberix)
        {
            DataSet dsEmailEmit = DbDraberix.Db.GetDataSet(" SELECT SMTP_USER FROM CDEMPRESAS WHERE AUTENTICACAO = " + autenticacao.ToQuoted());
            string emailEmit = dsEmailEmit.Tables[0].Rows.Count > 0 ? dsEmailEmit.GetCell<string>() : "";
            return emailEmit;
        }

        /// <summary>
        /// Copies the company's mail settings, read through bsCDEMPRESAS.getConfiguracaoEmail,
        /// field by field into the MailCredential used by MailHelper.
        /// </summary>
        MailCredential configuraCredencialEmail(string autenticacao)
        {
            bsCDEMPRESAS bs = new bsCDEMPRESAS();
            configuracaoEmail configEmail = bs.getConfiguracaoEmail(autenticacao);
            MailCredential credencial = new MailCredential()
            {
                SmtpServer = configEmail.SMTP_CLIENT,
                UserName = configEmail.SMTP_USER,
                Password = configEmail.SMTP_PASSWD,
                RequireAuthentication = configEmail.SMTP_AUTHENTICATION,
                EnableSSL = configEmail.SMTP_ENABLE_SSL,
                Port = configEmail.SMTP_PORT
            };
            return credencial;
        }
    }
}
