/*
 * Talks to a remote recharge service over HTTP form posts and keeps a local database in step with
 * what the service returns. Each transaction method builds a list of name/value pairs and passes
 * it to transacoesRV, which posts it, parses the XML reply and runs TrataRetorno to turn an erro
 * element into a message. The preenche methods read a reply into instance fields: the operator,
 * state and product lists, objRecarga, objRetornoRecarga and listaPendencias. The persist methods
 * then write those fields to tables through clsData, so on the same instance a fill call must come
 * before the matching persist call. The lista and busca methods read the stored tables back as
 * lists for the calling screens.
 */
namespace Draberix.ElsaVo.Business
{
    using System;
    using System.IO;
    using System.Net;
    using System.Xml;
    using Draberix.Framework.Data;
    using System.Data;
    using Draberix.Framework.Core;
    using System.Collections.Generic;
    using System.Linq;
    using Draberix.ElsaVo.Data;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// One instance carries the settings loaded in its constructor plus the results of the last
    /// parsed replies. Most public methods rely on state left by earlier calls on the same
    /// instance, so the class is used as a sequence of steps rather than as a set of independent
    /// calls. Its fields are shared by all methods without locking.
    /// </summary>
    public class clsRetornoCargaTabelas
    {
        /// <summary>
        /// Database gateway used for every select, insert, update and delete below. It is built in
        /// the constructor from the same connection object that is kept in dbServer.
        /// </summary>
        clsData clsData;

        /// <summary>
        /// Format for dates written to the database and for the reformatted vencimento text:
        /// two-digit day, two-digit month and four-digit year separated by slashes, then 24-hour
        /// time with seconds. Values written with a plain ToString, such as the insertion and
        /// change stamps, follow the current culture instead of this pattern.
        /// </summary>
        private string tipoData = "dd/MM/yyyy HH:mm:ss";

        /// <summary>
        /// Form body of the request being built. It is a field, rebuilt from scratch at the start
        /// of each transacoesRV call, so two calls running on the same instance at the same time
        /// would write into the same string.
        /// </summary>
        private string post_data;

        /// <summary>
        /// Products read from the table-load reply by preencheObjetosCargaDeTabelas.
        /// persisteProdutos writes them to elsavo_produto, and persisteEstadosProdutosPin looks
        /// stored products up in this list by code.
        /// </summary>
        private List<clsProdutos> listaClasseProdutos;

        /// <summary>
        /// Operators from the table-load reply, with code, name, update date and counts.
        /// preencheObjetoListaPendencias replaces this list with the rows read back from the
        /// database, which carry only code and name, so persist methods called after it see that
        /// reduced list.
        /// </summary>
        private List<clsOperadoras> listaClasseOperadoras;

        /// <summary>
        /// Operator code and state pairs from the table-load reply, appended by
        /// preencheObjetosCargaDeTabelas and written by persisteEstadosAtuantes.
        /// </summary>
        private List<clsEstadosAtuantes> listaEstadosAtuantes;

        /// <summary>
        /// States of PIN products, written by persisteEstadosProdutosPin. That method throws when
        /// this list is empty, in both of its branches.
        /// </summary>
        private List<clsEstadosProdutoPin> listaEstadosProdutosPin;

        /// <summary>
        /// Pending sales from the last preencheObjetoListaPendencias call. persistirConfirmacao
        /// searches it by nsu, so that parse must run before the confirmation is stored.
        /// </summary>
        private List<listaPendencias> listaPendencias;

        /// <summary>
        /// Reply of the last confirmation read by preencheObjetoConfirmacao. persistirConfirmacao
        /// reads its cod_retorno, both when inserting a new sale row and when updating an existing
        /// one.
        /// </summary>
        private RetornoRecarga objRetornoRecarga;

        /// <summary>
        /// Pending entry being filled while a pendentes element is parsed; a new object is created
        /// for each pendente child and then added to listaPendencias.
        /// </summary>
        private listaPendencias objPendente;

        /// <summary>
        /// Connection kept so GetNextID can supply the next id_operadora_pdv and id_produto_pdv
        /// values when operator and product parameter lists are built.
        /// </summary>
        private DatabaseConnection dbServer;

        /// <summary>
        /// Connection settings loaded in the constructor: url, store, user, password, protocol
        /// version and uf. A missing settings object or an empty url makes every transaction fail
        /// before any request is built.
        /// </summary>
        private clsVariaveis_Globais parametrosGerais;

        /// <summary>
        /// List filled and returned by buscaEstadosAtuantes from the stored table. It is separate
        /// from listaEstadosAtuantes, which holds the states read from the XML reply.
        /// </summary>
        private List<clsEstadosAtuantes> lstEstadosAtuantes;
        private Prilalin.IntegracaoXml.Properties.Settings set = new Prilalin.IntegracaoXml.Properties.Settings();
        #region Propriedades

        /// <summary>
        /// Point-of-sale code written, trimmed and in quotes, to the cod_pdv column of sale rows; a
        /// null value is stored as an empty quoted string.
        /// </summary>
        public string codPdv { get; set; }
        /// <summary>
        /// Cashier id written without quotes as id_operador_caixa, so its text goes into the column
        /// list exactly as given; when it is null the bare word Null is used.
        /// </summary>
        public string codOperadorCaixa { get; set; }
        /// <summary>
        /// Copied into clsData only once, in the constructor, at a moment when it can only hold its
        /// default value.
        /// </summary>
        public string ufPdv { get; set; }
        /// <summary>
        /// Last recharge reply read by preencheObjetoRecarga and written as a sale row by
        /// persistirRecargas. It is public so callers can read the parsed fields directly.
        /// </summary>
        public Recarga objRecarga { get; set; }

        #endregion

        /// <summary>
        /// Windows user32 function that blocks keyboard and mouse input when passed true and
        /// releases it when passed false. It returns false when the system refuses the request.
        /// </summary>
        [DllImport("USER32.DLL")]
        public static extern bool BlockInput(
                            bool ABlockInput);                // true/false

        /// Construtor da classe
        public clsRetornoCargaTabelas(DatabaseConnection db, out string msg)
        {
            // The same connection object feeds both the raw id generator in dbServer and the
            // clsData gateway, so both work against the same database.
            dbServer = db;
            clsData = new clsData(db);
            // ufPdv can only hold its default here: object initializers and later property sets
            // run after the constructor body, so a value assigned by the caller never reaches
            // clsData through this line.
            clsData.ufPdv = ufPdv;
            msg = "";

            // The settings load reports problems through msg. When msg comes back non-empty the
            // lists below are not created and stay null, so later fill or persist calls on this
            // instance throw and end in their own catch blocks with false.
            parametrosGerais = new clsVariaveis_Globais(db, out msg);
            if (msg.Length == 0)
            {
                listaClasseProdutos = new List<clsProdutos>();
                listaClasseOperadoras = new List<clsOperadoras>();
                listaEstadosAtuantes = new List<clsEstadosAtuantes>();
                lstEstadosAtuantes = new List<clsEstadosAtuantes>();
                listaEstadosProdutosPin = new List<clsEstadosProdutoPin>();
            }
        }

        /// Faz o tratamento do XML de retorno para todas as transações, verificando se houve algum erro.
        public bool TrataRetorno(XmlDocument xmlRet, out string msg)
        {
            // msg starts empty so the success path returns true with an empty message.
            msg = "";
            string mensagemErro = "";

            string mensagemErroOperadora = "";
            //Verifica se o XML é nulo
            if (xmlRet.DocumentElement.IsNull())
            {
                msg = "XML recebido é nulo";
                return false;
            }

            //Lê o XML
            XmlNodeList lstElemento = xmlRet.SelectNodes("cellcard");
            // SelectNodes on the document returns the root element only when it is named cellcard,
            // and the loop then scans that root's children. With any other root name the list is
            // empty, the indexer yields null and this line throws; TrataRetorno has no catch of
            // its own, but every caller in this class wraps the call in try.
            lstElemento = lstElemento[0].ChildNodes;

            // Only an erro element makes the reply fail. An erroOperadora element without erro is
            // ignored and the method still returns true.
            bool existeErro = false;

            for (int i = 0; i < lstElemento.Count; i++)
            {
                switch (lstElemento[i].Name)
                {
                    case "erro":
                        {
                            XmlNodeList lst = lstElemento[i].ChildNodes;
                            existeErro = true;
                            // Only the mensagem child of erro is kept. When erro holds several
                            // mensagem children, the last one wins; other children of erro are
                            // ignored.
                            for (int j = 0; j < lst.Count; j++)
                            {
                                switch (lst[j].Name)
                                {
                                    case "mensagem":
                                        mensagemErro = lst[j].InnerText;
                                        break;
                                }
                            }
                            break;
                        }

                    case "erroOperadora":
                        {
                            // Whole text of erroOperadora, including any nested text. It is
                            // appended to the message below only when an erro element is also
                            // present; if several appear, the last one wins.
                            mensagemErroOperadora = lstElemento[i].InnerText;
                            break;
                        }
                }
            }

            // Example: erro with mensagem Saldo and erroOperadora Recusada gives Saldo, a line
            // break, then Mensagem operadora: Recusada. Without erroOperadora msg is just Saldo,
            // and an erro element with no mensagem child gives false with an empty msg.
            if (existeErro)
            {
                if (string.IsNullOrEmpty(mensagemErroOperadora))
                {
                    msg = mensagemErro;
                }
                else
                {
                    msg = mensagemErro + Environment.NewLine + "Mensagem operadora: " + mensagemErroOperadora;
                }

                return false;
            }

            // No erro element was found, so msg stays empty and the reply is accepted.
            return true;
        }

        /// Transação para tabela de recargaOnline
        public bool transacoesRV(List<parametros> parametrosTransacao, out XmlDocument xml_RetornoRV, out string msg)
        {
            // Every exception in this method, including the ones thrown on purpose below, ends in
            // the catch at the bottom, which returns false with a null document and the exception
            // text in msg. Callers therefore never see an exception from here.
            try
            {
                // The IsNullOrEmpty guard refuses a missing or empty parameter list before the
                // settings are touched.
                if (parametrosTransacao.IsNullOrEmpty()) throw new Exception("Ausência de parâmetros de transação.");

                // Without a usable url nothing is posted; the message names the connection
                // settings rather than the network.
                if (parametrosGerais == null || String.IsNullOrEmpty(parametrosGerais.url))
                {
                    throw new Exception("Não foi possível o preenchimento das configurações de conexão.");
                }



                // Credentials and protocol version always lead the body, followed by the caller's
                // pairs. For a table load the finished body is the four settings fields followed
                // by &codigo_transacao= and the numeric transaction code.
                post_data = ("loja_primaria=" + parametrosGerais.loja_primaria) +
                    ("&nome_primario=" + parametrosGerais.nome_primario) +
                    ("&senha_primaria=" + parametrosGerais.senha_primaria) +
                    ("&versao=" + parametrosGerais.versao); ;

                // clsData.IsConnected decides between posting the request and returning the
                // no-connection message; the request is built only when it reports true.
                bool r = clsData.IsConnected();
                if (r)
                {
                    String url = parametrosGerais.url;

                    // Each pair is appended as &Nome=Valor in list order, with both parts used
                    // exactly as given. Every transaction method in this class puts
                    // codigo_transacao first.
                    for (int i = 0; i < parametrosTransacao.Count; i++)
                    {
                        post_data += "&" + parametrosTransacao[i].Nome.ToString() + "=" + parametrosTransacao[i].Valor.ToString();
                    }

                    // A new request object per call. Keep-alive is turned off and HTTP/1.0 is
                    // used, so each transaction opens and closes its own connection.
                    HttpWebRequest objRequest = (HttpWebRequest)WebRequest.Create(url);
                    objRequest.KeepAlive = false;
                    objRequest.ProtocolVersion = HttpVersion.Version10;
                    objRequest.Method = "POST";

                    // The body is encoded as ASCII, so any character outside ASCII is sent as a
                    // question mark. ContentLength is set from this same byte array, so the two
                    // always agree.
                    byte[] bytes = Encoding.ASCII.GetBytes(post_data);
                    objRequest.ContentType = "application/x-www-form-urlencoded";
                    objRequest.ContentLength = bytes.Length;

                    // Any failure while opening or writing the request stream is replaced by a
                    // generic connection message, so the original exception text does not reach
                    // msg.
                    try
                    {
                        Stream newStream;
                        newStream = objRequest.GetRequestStream();
                        newStream.Write(bytes, 0, bytes.Length);
                        newStream.Close();
                    }
                    catch
                    {
                        throw new Exception("Falha na conexão com a url.");
                    }

                    // The reply is decoded with the Windows ANSI code page of the pt-BR culture,
                    // whatever charset the response headers may name.
                    Encoding encode = System.Text.Encoding.GetEncoding(System.Globalization.CultureInfo.GetCultureInfo("pt-BR").TextInfo.ANSICodePage);

                    // GetResponse throws a WebException for HTTP error statuses; that exception
                    // reaches the outer catch and its message becomes msg.
                    HttpWebResponse objResponse = (HttpWebResponse)objRequest.GetResponse();
                    string retorno_xml = new StreamReader(objResponse.GetResponseStream(), encode).ReadToEnd();
                    objResponse.Close();

                    string status = objResponse.StatusCode.ToString();

                    XmlDocument xmlRet = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the reply are not
                    // fetched while it is parsed.
                    xmlRet.XmlResolver = null;

                    try
                    {
                        // Text that is not well-formed XML is returned unchanged as msg with a
                        // null document, so a plain-text or HTML page from the server reaches the
                        // caller as the error message.
                        xmlRet.InnerXml = retorno_xml;
                    }
                    catch
                    {
                        msg = retorno_xml;
                        xml_RetornoRV = null;
                        return false;
                    }

                    // TrataRetorno fills msg when the reply carries an erro element. On success
                    // msg is reset and the parsed document is handed back.
                    if (this.TrataRetorno(xmlRet, out msg))
                    {
                        xml_RetornoRV = xmlRet;
                        msg = "";
                        return true;
                    }
                    
                    // Service-side error: msg keeps the text built by TrataRetorno and the
                    // document is not returned.
                    xml_RetornoRV = null;
                    return false;
                }
                else
                {
                    XmlDocument xmlRetorno = new XmlDocument();
                    xml_RetornoRV = null;
                    // Reached when IsConnected reports no connection; no request is made.
                    msg = "Conexão com a internet não detectada.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                xml_RetornoRV = null;
                return false;
            }
        }

        /// Transação de carga de tabelas
        public bool recebeXml_TransacaoCargadeTabelas(out XmlDocument xml, out string msg)
        {
            // Outputs start empty so every exit, including the catch, leaves them assigned.
            msg = "";
            xml = null;

            try
            {
                List<parametros> parametrosTransacao = new List<parametros>();

                // Only the transaction code is sent. The reply is the operator, state and product
                // catalogue that preencheObjetosCargaDeTabelas reads.
                parametros param1 = new parametros();
                param1.Nome = "codigo_transacao";
                // The enum value is sent as its integer text, not its name.
                param1.Valor = ((int)Transacao.Carga_de_Tabela).ToString();
                parametrosTransacao.Add(param1);

                bool retorno;
                XmlDocument xmlRetorno;
                string msgTransacao;
                // transacoesRV never throws, so the catch below only covers building the parameter
                // list.
                retorno = transacoesRV(parametrosTransacao, out xmlRetorno, out msgTransacao);

                if (!retorno)
                {
                    // On failure msg carries the text from transacoesRV, which may be a connection
                    // message, a service error or raw non-XML reply text.
                    msg = msgTransacao;
                    return false;
                }

                xml = xmlRetorno;
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                xml = null;
                return false;
            }
        }

        /// <summary>
        /// Same as the full overload below, discarding the settings object it returns.
        /// </summary>
        public bool recebeXml_TransacaoRecargaOnline(clsProdutoTransacao produto, out XmlDocument xml, out string msg)
        {
            clsVariaveis_Globais p;
            return this.recebeXml_TransacaoRecargaOnline(produto, out xml, out msg, out p);
        }
        /// Faz a transação OnLine
        public bool recebeXml_TransacaoRecargaOnline(clsProdutoTransacao produto, out XmlDocument xml, out string msg, out clsVariaveis_Globais paramGerais)
        {
            

            // Outputs start empty; paramGerais stays null if building the parameters throws.
            msg = "";
            xml = null;
            paramGerais = null;
            try
            {
                #region Parametros da transação

                List<parametros> parametrosTransacao = new List<parametros>();

                parametros param1 = new parametros();
                param1.Nome = "codigo_transacao";
                // codigo_transacao comes first, as transacoesRV appends pairs in list order.
                param1.Valor = ((int)Transacao.Recarga_OnLine).ToString();
                parametrosTransacao.Add(param1);

                parametros param2 = new parametros();
                param2.Nome = "produto";
                // Product code, DDD and phone are strings from the product object, sent without
                // any change.
                param2.Valor = produto.codigoProduto;
                parametrosTransacao.Add(param2);

                parametros param3 = new parametros();
                param3.Nome = "compra";
                // The purchase code is sent as text; it is what later confirmation calls send back
                // as compra.
                param3.Valor = produto.codCompra.ToString();
                parametrosTransacao.Add(param3);

                parametros param4 = new parametros();
                param4.Nome = "valor";
                // The decimal is formatted with the current culture and any comma turned into a
                // dot, so 10,50 under pt-BR is sent as 10.50. The default format has no group
                // separator, so only the decimal comma is affected.
                param4.Valor = produto.valorProduto.ToString().Replace(",",".");
                parametrosTransacao.Add(param4);

                parametros param5 = new parametros();
                param5.Nome = "ddd";
                param5.Valor = produto.DDD;
                parametrosTransacao.Add(param5);

                parametros param6 = new parametros();
                param6.Nome = "fone";
                param6.Valor = produto.fone;
                parametrosTransacao.Add(param6);

                parametros param7 = new parametros();
                param7.Nome = "dataHoraOperacao";
                // Sent as the plain ToString text of the operation time, with no fixed pattern.
                param7.Valor = produto.dataHoraOperacao.ToString();
                parametrosTransacao.Add(param7);

                #endregion

                bool retorno;
                XmlDocument xmlRetorno;
                string msgTransacao;

                // The body starts with the settings fields, then these seven pairs in the order
                // they were added.
                retorno = transacoesRV(parametrosTransacao, out xmlRetorno, out msgTransacao);

                // The settings object is handed back whether or not the transaction succeeded, so
                // the caller can read it even on failure.
                paramGerais = parametrosGerais;

                if (!retorno)
                {
                    msg = msgTransacao;
                    return false;
                }

                xml = xmlRetorno;
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                xml = null;
                return false;
            }
        }

        /// <summary>
        /// Same as the full overload below, discarding the settings object it returns.
        /// </summary>
        public bool recebeXml_TransacaoRecargaPIN(int codCompra, string codigoProduto, int id_terminal, string dataHoraOperacao, out XmlDocument xml, out string msg)
        {
            clsVariaveis_Globais p;
            return this.recebeXml_TransacaoRecargaPIN(codCompra, codigoProduto, id_terminal, dataHoraOperacao, out xml, out msg, out p);
        }
        /// Faz a transacao RecargaPIN
        public bool recebeXml_TransacaoRecargaPIN(int codCompra, string codigoProduto, int id_terminal, string dataHoraOperacao, out XmlDocument xml, out string msg, out clsVariaveis_Globais paramGerais)
        {

            // Outputs start empty; paramGerais stays null if building the parameters throws.
            xml = null;
            msg = "";
            paramGerais = null;

            try
            {
                #region Parâmetros de Transação

                List<parametros> parametrosTransacao = new List<parametros>();

                parametros param1 = new parametros();
                param1.Nome = "codigo_transacao";
                // PIN sales send compra before produto, the reverse of the online transaction;
                // transacoesRV keeps this list order in the body.
                param1.Valor = ((int)Transacao.Recarga_PIN).ToString();
                parametrosTransacao.Add(param1);

                parametros param2 = new parametros();
                param2.Nome = "compra";
                param2.Valor = codCompra.ToString();
                parametrosTransacao.Add(param2);

                parametros param3 = new parametros();
                param3.Nome = "produto";
                param3.Valor = codigoProduto;
                parametrosTransacao.Add(param3);

                parametros param4 = new parametros();
                param4.Nome = "id_terminal";
                // Terminal id sent as integer text.
                param4.Valor = id_terminal.ToString();
                parametrosTransacao.Add(param4);

                parametros param5 = new parametros();
                param5.Nome = "uf_terminal";
                // uf comes from the loaded settings, not from ufPdv. A null settings object makes
                // this line throw, which ends in the catch with xml still null.
                param5.Valor = parametrosGerais.uf;
                parametrosTransacao.Add(param5);

                parametros param6 = new parametros();
                param6.Nome = "dataHoraOperacao";
                param6.Valor = dataHoraOperacao.ToString();
                parametrosTransacao.Add(param6);
                #endregion

                bool retorno;
                XmlDocument xmlRetorno;
                string msgTransacao;
                retorno = transacoesRV(parametrosTransacao, out xmlRetorno, out msgTransacao);

                // As in the online transaction, the settings go back to the caller even when the
                // transaction failed.
                paramGerais = parametrosGerais;


                if (!retorno)
                {
                    msg = msgTransacao;
                    return false;
                }

                xml = xmlRetorno;
                return true;
            }
            catch (Exception ex)
            {
                // xml was set to null at the top, so it needs no reset here.
                msg = ex.Message;
                return false;
            }
        }

        /// Faz a transação de confirmação de Recarga
        public bool recebeXml_ConfirmacaoRecarga(int codCompra, int cod_retorno, out XmlDocument xml, out string msg)
        {
            // xml is assigned on each path below instead of at the top.
            msg = "";

            try
            {
                #region Parâmetros de Transação

                List<parametros> parametrosTransacao = new List<parametros>();

                parametros param1 = new parametros();
                param1.Nome = "codigo_transacao";
                // Confirmation transaction: the purchase code plus a return code.
                param1.Valor = ((int)Transacao.Confirmacao_de_recarga).ToString();
                parametrosTransacao.Add(param1);

                parametros param2 = new parametros();
                param2.Nome = "compra";
                param2.Valor = codCompra.ToString();
                parametrosTransacao.Add(param2);

                parametros param3 = new parametros();
                param3.Nome = "cod_retorno";
                // The caller's return code for the purchase, sent as integer text.
                param3.Valor = cod_retorno.ToString();
                parametrosTransacao.Add(param3);
                #endregion


                bool retorno;
                XmlDocument xmlRetorno;
                string msgTransacao;
                retorno = transacoesRV(parametrosTransacao, out xmlRetorno, out msgTransacao);

                // On failure the document is cleared and msg carries the text from transacoesRV.
                if (!retorno)
                {
                    xml = null;
                    msg = msgTransacao;
                    return false;
                }

                xml = xmlRetorno;
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                xml = null;
                return false;
            }
        }

        /// <summary>
        /// Requests the pending sales for one day; the reply is read by
        /// preencheObjetoListaPendencias.
        /// </summary>
        public bool ReceberXml_ListaPendencias(DateTime data, out XmlDocument xml, out string msg)
        {
            msg = "";
            xml = null;

            try
            {
                #region Parâmetros de Transação

                List<parametros> parametrosTransacao = new List<parametros>();

                parametros param1 = new parametros();
                param1.Nome = "codigo_transacao";
                param1.Valor = ((int)Transacao.Captura_Pendencias).ToString();
                parametrosTransacao.Add(param1);

                parametros param2 = new parametros();
                param2.Nome = "dataConsulta";
                // Only the date part is sent, as four-digit year, two-digit month and two-digit
                // day with no separators; the time of day in data is ignored.
                param2.Valor = data.ToString("yyyyMMdd");
                parametrosTransacao.Add(param2);

                #endregion

                bool retorno;
                XmlDocument xmlRetorno;
                string msgTransacao;

                retorno = transacoesRV(parametrosTransacao, out xmlRetorno, out msgTransacao);

                if (!retorno)
                {
                    msg = msgTransacao;
                    return false;
                }

                xml = xmlRetorno;
                return true;
            }
            catch (Exception ex)
            {
                // xml was set to null at the top, so the catch only records the message.
                msg = ex.Message;
                return false;
            }
        }

        /// Faz o bloqueio de teclado do PDV
        public static bool blockInput(bool comando)
        {
            // Thin wrapper so callers need no platform-invoke declaration; the result is the
            // success flag of the native call.
            return BlockInput(comando);
        }

        /// <summary>
        /// Reads a table-load reply into listaClasseOperadoras, listaEstadosAtuantes and
        /// listaClasseProdutos, appending to what they already hold. Returns the TrataRetorno
        /// result, or false with the exception text if a field fails to convert; entries added
        /// before the failure stay in the lists.
        /// </summary>
        public bool preencheObjetosCargaDeTabelas(XmlDocument xmlRet, out string msg)
        {
            msg = "";

            bool sucesso = false;

            try
            {
                // A service error returns false here with its message, and nothing is read.
                sucesso = this.TrataRetorno(xmlRet, out msg);

                if (sucesso)
                {
                    XmlNodeList lstElemento = xmlRet.SelectNodes("cellcard");
                    lstElemento = lstElemento[0].ChildNodes;

                    for (int i = 0; i < lstElemento.Count; i++)
                    {

                        // Only the operadoras element is read; every other child of the root is
                        // skipped.
                        if (lstElemento[i].Name == "operadoras")
                        {

                            XmlNodeList lstOperadora = lstElemento[i].ChildNodes;

                            // The index starts at 1, so the first child of operadoras is never
                            // read as an operator. Each later child named operadora becomes one
                            // clsOperadoras.
                            for (int j = 1; j < lstOperadora.Count; j++)
                            {

                                if (lstOperadora[j].Name == "operadora")
                                {
                                    clsOperadoras objOperadoras = new clsOperadoras();

                                    XmlNodeList lstoperadoraCampos = lstOperadora[j].ChildNodes;

                                    // Both indexes stay 0: the count elements are looked for only
                                    // as the first child of estadosAtuantes and of produtos.
                                    int i_estados = 0;

                                    int i_produtos = 0;

                                    for (int k = 0; k < lstoperadoraCampos.Count; k++)
                                    {

                                        // Operator work is triggered by a produtos child. An
                                        // operadora with no produtos child adds nothing; one with
                                        // several produtos children is added once per child.
                                        if (lstoperadoraCampos[k].Name == "produtos")
                                        {

                                            // Same node list as lstoperadoraCampos: the children
                                            // of the current operadora, scanned again for its
                                            // plain fields.
                                            XmlNodeList lstOperadoraParam = lstOperadora[j].ChildNodes;

                                            //Texto dos campos das Operadoras
                                            for (int k2 = 0; k2 < lstOperadoraParam.Count; k2++)
                                            {
                                                switch (lstOperadoraParam[k2].Name.ToString())
                                                {
                                                    case "codigoOperadora":
                                                        objOperadoras.codigoOperadora = lstOperadoraParam[k2].InnerXml.ToString();
                                                        break;
                                                    case "nomeOperadora":
                                                        objOperadoras.nomeOperadora = lstOperadoraParam[k2].InnerXml.ToString();
                                                        break;
                                                    case "ultimaAtualizacaoOperadora":
                                                        // Parsed with Convert.ToDateTime and the current
                                                        // culture's rules; an unparsable date throws and the
                                                        // whole method returns false.
                                                        objOperadoras.ultimaAtualizacaoOperadora = Convert.ToDateTime(lstOperadoraParam[k2].InnerXml);
                                                        break;
                                                    case "estadosAtuantes":
                                                        // The count is read only when the first child of
                                                        // estadosAtuantes is named qtdEstadosOperadora;
                                                        // otherwise it is left unset here. A count outside
                                                        // the 16-bit range throws.
                                                        if (lstOperadoraParam[k2].ChildNodes[i_estados].Name == "qtdEstadosOperadora") objOperadoras.qtdEstadosAtuantes = Convert.ToInt16(lstOperadoraParam[k2].ChildNodes[i_estados].InnerText);
                                                        break;
                                                    case "produtos":
                                                        if (lstOperadoraParam[k2].ChildNodes[i_produtos].Name == "qtdProdutos") objOperadoras.qtdProdutos = Convert.ToInt16(lstOperadoraParam[k2].ChildNodes[i_produtos].InnerText);
                                                        break;
                                                }
                                            }
                                            // The operator is listed before its states and
                                            // products are read, so a failure further down still
                                            // leaves it in the list.
                                            listaClasseOperadoras.Add(objOperadoras);

                                            // Lista de estados de uma Operadora
                                            for (int k2 = 0; k2 < lstOperadoraParam.Count; k2++)
                                            {

                                                if (lstOperadoraParam[k2].Name == "estadosAtuantes")
                                                {
                                                    XmlNodeList lstOperadoraEstados = lstOperadoraParam[k2].ChildNodes;

                                                    // The count child sits at index 0 with the states
                                                    // after it, so indexes 0 through qtd inclusive cover
                                                    // the count plus every state. Example:
                                                    // qtdEstadosOperadora 3 followed by three
                                                    // estadoOperadora children gives k3 = 0..3 and adds
                                                    // three rows; fewer children than the count makes
                                                    // the indexer return null and the loop throw.
                                                    for (int k3 = 0; k3 <= objOperadoras.qtdEstadosAtuantes; k3++)
                                                    {
                                                        switch (lstOperadoraEstados[k3].Name)
                                                        {
                                                            case "estadoOperadora":
                                                                clsEstadosAtuantes estados = new clsEstadosAtuantes();
                                                                // Each state is tied to the operator code so
                                                                // persisteEstadosAtuantes can write the pair as one
                                                                // row.
                                                                estados.codigoOperadora = objOperadoras.codigoOperadora;
                                                                estados.estadoAtuante = lstOperadoraEstados[k3].InnerText;
                                                                listaEstadosAtuantes.Add(estados);
                                                                break;
                                                        }

                                                    }
                                                }
                                            }

                                            // Lista de produtos de uma Operadora
                                            XmlNodeList lstProduto = lstoperadoraCampos[k].ChildNodes;

                                            // Same layout as the states: qtdProdutos at index 0
                                            // and the produto children after it, so 0 through
                                            // qtdProdutos inclusive visits every product. Example:
                                            // qtdProdutos 2 visits indexes 0, 1 and 2 and builds
                                            // two products.
                                            for (int k2 = 0; k2 <= objOperadoras.qtdProdutos; k2++)
                                            {
                                                if (lstProduto[k2].Name == "produto")
                                                {
                                                    XmlNodeList lstprodutoCampos = lstProduto[k2].ChildNodes;

                                                    clsProdutos objProdutos = new clsProdutos();

                                                    for (int k3 = 0; k3 < lstprodutoCampos.Count; k3++)
                                                    {
                                                        switch (lstprodutoCampos[k3].Name)
                                                        {
                                                            case "codigoProduto":
                                                                objProdutos.codigoProduto = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "nomeProduto":
                                                                objProdutos.nomeProduto = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "precocompraProduto":
                                                                // Prices and limits are kept as the reply's text
                                                                // without numeric conversion; persisteProdutos
                                                                // writes them back as quoted text.
                                                                objProdutos.vlrPrecoCompra = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "precovendaProduto":
                                                                objProdutos.vlrPrecoVenda = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "validadeProduto":
                                                                // Validity must fit a 16-bit integer; a larger or
                                                                // non-numeric value throws and ends the method with
                                                                // false.
                                                                objProdutos.validade = Convert.ToInt16(lstprodutoCampos[k3].InnerText);
                                                                break;
                                                            case "modeloRecarga":
                                                                objProdutos.modeloRecarga = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "valorMinimoProduto":
                                                                objProdutos.vlrMinimo = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "valorMaximoProduto":
                                                                objProdutos.vlrMaximo = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "valorIncrementoProduto":
                                                                objProdutos.vlrIncremento = lstprodutoCampos[k3].InnerText;
                                                                break;
                                                            case "ultima_atualizacaoProduto":
                                                                // Parsed with the current culture; persisteProdutos
                                                                // compares this value with the stored date to decide
                                                                // on updates.
                                                                objProdutos.datahoraAtualizacaoProduto = Convert.ToDateTime(lstprodutoCampos[k3].InnerText);
                                                                break;
                                                            case "precoVariavelProduto":
                                                                // The text is passed through ToInt32 and then
                                                                // Convert.ToBoolean, so 1 gives true and 0 gives
                                                                // false.
                                                                objProdutos.vlrPrecoVariavel = Convert.ToBoolean(lstprodutoCampos[k3].InnerText.ToInt32());
                                                                break;
                                                            case "estadosProdutoPin":
                                                                break;
                                                        }
                                                    }
                                                    // Each product takes the code of the operator it
                                                    // sits under, which links the product and operator
                                                    // tables.
                                                    objProdutos.codigoOperadora = objOperadoras.codigoOperadora;
                                                    listaClasseProdutos.Add(objProdutos);

                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any conversion or structure failure lands here; the lists keep whatever was
                // added before it.
                msg = ex.Message;
                sucesso = false;
            }

            return sucesso;
        }

        public bool preencheObjetoRecarga(XmlDocument xmlRet, out string msg, out string nsu)
        {
            // Same as the full overload below, discarding the value list it returns.
            List<object> p;
            return this.preencheObjetoRecarga(xmlRet, out msg, out nsu, out p);
        }
        //Retorna se conseguiu preencher o objeto
        public bool preencheObjetoRecarga(XmlDocument xmlRet, out string msg, out string nsu, out List<object> obj)
        {
            // The value list is created before parsing, so the caller always receives a list
            // object.
            bool sucesso = false;
            obj = new List<object>();

            try
            {
                // A service error returns false with its message; objRecarga is then not replaced.
                sucesso = this.TrataRetorno(xmlRet, out msg);

                if (sucesso)
                {
                    XmlNodeList lstElemento = xmlRet.SelectNodes("cellcard");
                    lstElemento = lstElemento[0].ChildNodes;
                    msg = "";

                    // A fresh Recarga with placeholder values. Fields absent from the reply keep
                    // these, and the text Null marks fields with no value.
                    objRecarga = new Recarga();
                    objRecarga.versao = "";
                    objRecarga.codigoTransacao = 0;
                    objRecarga.reenvio = 0;
                    objRecarga.codigo = "Null";
                    objRecarga.cod_online = "";
                    // produto stays at 0 because the reply's produto element is stored in
                    // produtoRetorno instead.
                    objRecarga.produto = "0";
                    objRecarga.produtoRetorno = "0";
                    objRecarga.preco = "";
                    objRecarga.face = 0;
                    objRecarga.vencimento = "Null";
                    objRecarga.pago = 0;
                    objRecarga.ddd = "Null";
                    objRecarga.fone = "Null";
                    objRecarga.pin = "Null";
                    objRecarga.lote = "Null";
                    objRecarga.serie = "Null";
                    objRecarga.mensagem = "Null";
                    objRecarga.nsu = "Null";
                    // new DateTime() is the minimum date, kept when the reply has no dataRV
                    // element.
                    objRecarga.dataRV = new DateTime();
                    objRecarga.cod_retorno = "Null";
                    // cancelado starts true and is not read from the reply, so every newly parsed
                    // sale is stored as cancelled until AtualizaConfirmacaoRecarga sets it to
                    // False.
                    objRecarga.cancelado = true;

                    for (int i = 0; i < lstElemento.Count; i++)
                    {
                        switch (lstElemento[i].Name)
                        {
                            case "versao":
                                objRecarga.versao = lstElemento[i].InnerText;
                                break;
                            case "codigoTransacao":
                                // Decides later which column set persistirRecargas writes;
                                // non-numeric text throws.
                                objRecarga.codigoTransacao = Convert.ToInt32(lstElemento[i].InnerText);
                                break;
                            case "reenvio":
                                objRecarga.reenvio = Convert.ToInt32(lstElemento[i].InnerText);
                                break;
                            case "codigo":
                                // Empty text is stored as Null for codigo, ddd, fone, pin, lote,
                                // serie and nsu, so later code sees that word instead of an empty
                                // string.
                                if (string.IsNullOrEmpty(lstElemento[i].InnerText))
                                {
                                    objRecarga.codigo = "Null";
                                    break;
                                }

                                objRecarga.codigo = lstElemento[i].InnerText;

                                break;
                            case "cod_online":
                                objRecarga.cod_online = lstElemento[i].InnerText;
                                break;
                            case "produto":
                                objRecarga.produtoRetorno = lstElemento[i].InnerText;
                                break;
                            case "preco":
                                objRecarga.preco = lstElemento[i].InnerText;
                                break;
                            case "face":
                                // Face value arrives in hundredths: 1500 becomes 15 and 1050
                                // becomes 10.5.
                                objRecarga.face = Convert.ToDecimal(lstElemento[i].InnerText) / 100;
                                break;
                            case "vencimento":
                                // Parsed with the ToDateTime extension and rewritten in the
                                // tipoData pattern, so vencimento already holds the text written
                                // to the database.
                                objRecarga.vencimento = String.Format("{0:" + tipoData + "}", lstElemento[i].InnerText.ToDateTime());
                                break;
                            case "pago":
                                // Paid flag or amount as an integer; non-numeric text throws.
                                objRecarga.pago = Convert.ToInt32(lstElemento[i].InnerText);
                                break;
                            case "ddd":
                                if (string.IsNullOrEmpty(lstElemento[i].InnerText))
                                {
                                    objRecarga.ddd = "Null";
                                    break;
                                }
                                objRecarga.ddd = lstElemento[i].InnerText;
                                break;
                            case "fone":
                                if (string.IsNullOrEmpty(lstElemento[i].InnerText))
                                {
                                    objRecarga.fone = "Null";
                                    break;
                                }
                                objRecarga.fone = lstElemento[i].InnerText;
                                break;
                            case "pin":
                                if (string.IsNullOrEmpty(lstElemento[i].InnerText))
                                {
                                    objRecarga.pin = "Null";
                                    break;
                                }
                                objRecarga.pin = lstElemento[i].InnerText;
                                break;
                            case "lote":
                                if (string.IsNullOrEmpty(lstElemento[i].InnerText))
                                {
                                    objRecarga.lote = "Null";
                                    break;
                                }
                                objRecarga.lote = lstElemento[i].InnerText;
                                break;
                            case "serie":
                                if (string.IsNullOrEmpty(lstElemento[i].InnerText))
                                {
                                    objRecarga.serie = "Null";
                                    break;
                                }
                                objRecarga.serie = lstElemento[i].InnerText;
                                break;
                            case "mensagem":
                                // Free text from the service, kept even when empty.
                                objRecarga.mensagem = lstElemento[i].InnerText;
                                break;
                            case "nsu":
                                if (string.IsNullOrEmpty(lstElemento[i].InnerText))
                                {
                                    objRecarga.nsu = "Null";
                                    break;
                                }
                                objRecarga.nsu = lstElemento[i].InnerText;
                                break;
                            case "dataRV":
                                // Parsed with the current culture; it becomes datahora_compra when
                                // the sale is stored.
                                objRecarga.dataRV = Convert.ToDateTime(lstElemento[i].InnerText);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                sucesso = false;
            }
            // After the try, nsu and the value list are filled from objRecarga even when parsing
            // failed. objRecarga is a field that is replaced only after TrataRetorno succeeds, so
            // a failed call returns the values of the last successful one, or an empty nsu and
            // list if there was none.
            nsu = "";
            if (objRecarga != null)
            {
                nsu = objRecarga.nsu;
                // The value list has no names, so its fixed order is the only way to tell the
                // values apart: cod_online, mensagem, pin, serie.
                obj.Add(objRecarga.cod_online);
                obj.Add(objRecarga.mensagem);
                obj.Add(objRecarga.pin);
                obj.Add(objRecarga.serie);

              
            }
            return sucesso;

        }

        //Retorna se conseguiu preencher o objeto confirmação
        public bool preencheObjetoConfirmacao(XmlDocument xmlRet, out string msg)
        {
            // Stays false unless TrataRetorno accepts the reply and every number converts.
            bool sucesso = false;

            try
            {
                sucesso = TrataRetorno(xmlRet, out msg);

                if (sucesso)
                {
                    XmlNodeList lstElemento = xmlRet.SelectNodes("cellcard");
                    lstElemento = lstElemento[0].ChildNodes;
                    msg = "";

                    // Stored in objRetornoRecarga for persistirConfirmacao; elements absent from
                    // the reply leave zeroes.
                    objRetornoRecarga = new RetornoRecarga();
                    objRetornoRecarga.versao = "";
                    objRetornoRecarga.codigoTransacao = 0;
                    objRetornoRecarga.codigo = 0;
                    objRetornoRecarga.cod_online = 0;
                    objRetornoRecarga.cod_retorno = 0;

                    for (int i = 0; i < lstElemento.Count; i++)
                    {
                        switch (lstElemento[i].Name)
                        {
                            case "versao":
                                objRetornoRecarga.versao = lstElemento[i].InnerText;
                                break;
                            case "codigoTransacao":
                                objRetornoRecarga.codigoTransacao = Convert.ToInt32(lstElemento[i].InnerText);
                                break;
                            case "codigo":
                                // Numeric fields use Convert.ToInt32, so empty or non-numeric text
                                // throws and the method returns false with that message.
                                objRetornoRecarga.codigo = Convert.ToInt32(lstElemento[i].InnerText);
                                break;
                            case "cod_online":
                                objRetornoRecarga.cod_online = Convert.ToInt32(lstElemento[i].InnerText);
                                break;
                            case "cod_retorno":
                                objRetornoRecarga.cod_retorno = Convert.ToInt32(lstElemento[i].InnerText);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                sucesso = false;
            }

            return sucesso;
        }

        //Retorna se conseguiu preencher o objeto ListaPendencias
        public List<listaPendencias> preencheObjetoListaPendencias(XmlDocument xmlRet, out string msg)
        {
            // Returns the parsed list, or null with the error text in msg on any failure,
            // including an erro element in the reply.
            try
            {
                msg = "";

                objPendente = new listaPendencias();

                // A new list each call, so pendencies from earlier calls are dropped;
                // persistirConfirmacao searches this list.
                listaPendencias = new List<listaPendencias>();

                //Preenchimento de todas os códigos de Operadoras no momento.
                listaClasseOperadoras = listaOperadoras();

                // versao and codigoTransacao are read in a first pass so every pendente gets the
                // version wherever the versao element sits among the children.
                string versao = "";
                string transacao = "";

                // Unlike the other parsers this one does not call TrataRetorno; an erro child is
                // handled in the loop below instead.
                if (xmlRet.DocumentElement.IsNull()) throw new Exception("XML recebido é nulo");

                XmlNodeList lstElemento = xmlRet.SelectNodes("cellcard");

                lstElemento = lstElemento[0].ChildNodes;

                for (int i = 0; i < lstElemento.Count; i++)
                {
                    switch (lstElemento[i].Name)
                    {
                        case "versao":
                            versao = lstElemento[i].InnerText;
                            break;
                        case "codigoTransacao":
                            transacao = lstElemento[i].InnerText;
                            break;
                    }
                }

                for (int i = 0; i < lstElemento.Count; i++)
                {
                    switch (lstElemento[i].Name)
                    {
                        // Any erro child aborts with a fixed insufficient-parameters message,
                        // whatever its own content, and the method returns null.
                        case "erro":
                            throw new Exception("Parametros insuficientes");

                        case "pendentes":
                            XmlNodeList lstPendentes = lstElemento[i].ChildNodes;
                            // An empty pendentes element yields an empty list and the
                            // no-pendencies message. A reply with no pendentes element at all
                            // yields an empty list and an empty msg.
                            if (lstPendentes.Count == 0)
                            {
                                msg = "Não existem pendências";
                                break;
                            }
                            // msg signals that a list was found even if none of its children turn
                            // out to be pendente elements.
                            msg = "Lista de pendências";
                            for (int j = 0; j < lstPendentes.Count; j++)
                            {
                                switch (lstPendentes[j].Name)
                                {
                                    case "pendente":
                                        XmlNodeList lstvaloresPendentes = lstPendentes[j].ChildNodes;
                                        objPendente = new listaPendencias();
                                        for (int i2 = 0; i2 < lstvaloresPendentes.Count; i2++)
                                        {
                                            switch (lstvaloresPendentes[i2].Name)
                                            {
                                                case "cod_online":
                                                    // Integer fields go through the ToInt32 extension,
                                                    // date fields through ToDateTime.
                                                    objPendente.cod_online = lstvaloresPendentes[i2].InnerText.ToInt32();
                                                    break;
                                                case "compra":
                                                    objPendente.compra = lstvaloresPendentes[i2].InnerText.ToInt32();
                                                    break;
                                                case "data":
                                                    objPendente.data = lstvaloresPendentes[i2].InnerText.ToDateTime();
                                                    break;
                                                case "face":
                                                    // face and valor arrive in ten-thousandths: 150000
                                                    // becomes 15 and 105000 becomes 10.5.
                                                    objPendente.face = lstvaloresPendentes[i2].InnerText.ToDecimal() / 10000;
                                                    break;
                                                case "valor":
                                                    objPendente.valor = lstvaloresPendentes[i2].InnerText.ToDecimal() / 10000;
                                                    break;
                                                case "nsu":
                                                    objPendente.nsu = lstvaloresPendentes[i2].InnerText.ToInt32();
                                                    break;
                                                case "ddd":
                                                    objPendente.ddd = lstvaloresPendentes[i2].InnerText;
                                                    break;
                                                case "fone":
                                                    objPendente.fone = lstvaloresPendentes[i2].InnerText;
                                                    break;
                                                case "operadora":
                                                    // The operator code is replaced by the stored name
                                                    // when the database list has that code; otherwise
                                                    // the code itself is kept.
                                                    clsOperadoras operadoraCodigo = listaClasseOperadoras.FirstOrDefault(p => p.codigoOperadora.Equals(lstvaloresPendentes[i2].InnerText));

                                                    if (operadoraCodigo.IsNull())
                                                    {
                                                        objPendente.operadora = lstvaloresPendentes[i2].InnerText;
                                                    }
                                                    else
                                                    {
                                                        objPendente.operadora = operadoraCodigo.nomeOperadora;
                                                    }
                                                    break;
                                                case "loja":
                                                    objPendente.loja = lstvaloresPendentes[i2].InnerText;
                                                    break;
                                            }
                                        }
                                        // Every entry gets the version from the first pass.
                                        objPendente.versao = versao;
                                        listaPendencias.Add(objPendente);
                                        break;
                                }
                            }
                            break;
                    }
                }

                return listaPendencias;

            }
            catch (Exception ex)
            {
                msg = ex.Message;
                // Callers get null, not a partially filled list.
                return null;
            }
        }

        //Valor textual entre aspas para os comandos do banco de dados
        private static string ValorSql(string valor)
        {
            // Wraps text in single quotes and doubles any quote inside, so d'agua becomes
            // 'd''agua' and null becomes two quotes with nothing between. Every text value written
            // to the database by this class goes through this or the same inline pattern.
            return "'" + (valor ?? "").Replace("'", "''") + "'";
        }

        #region Métodos para Lista de Operadoras

        //Preenche uma lista para o database de operadoras
        List<parametros> preencheListaOperadoras(clsOperadoras operadora, bool atualizacao)
        {
            #region Parâmetros comuns de produto

            // Values are built as SQL literal text: strings quoted by ValorSql, dates wrapped in
            // quotes by hand.
            List<parametros> param = new List<parametros>();

            String dt_op = operadora.ultimaAtualizacaoOperadora.ToString(tipoData);

            parametros param2 = new parametros();
            param2.Nome = "id_operadora_pdv";
            // A new id is taken from the table on every call, for updates as well as inserts.
            param2.Valor = dbServer.GetNextID("elsavo_operadora", "id_operadora_pdv").ToString();
            param.Add(param2);

            parametros param3 = new parametros();
            param3.Nome = "cod_operadora";
            param3.Valor = ValorSql(operadora.codigoOperadora);
            param.Add(param3);

            parametros param4 = new parametros();
            param4.Nome = "nome_operadora";
            param4.Valor = ValorSql(operadora.nomeOperadora);
            param.Add(param4);

            parametros param5 = new parametros();
            param5.Nome = "datahora_atualizacao_operadora";
            // The operator's update date written in the tipoData pattern; persisteOperadoras and
            // persisteEstadosAtuantes compare against this column.
            param5.Valor = "'" + dt_op + "'";
            param.Add(param5);

            // Updates leave datahora_insercao out so the original insertion time is kept;
            // datahora_alteracao below is stamped on every call with the current time in the
            // current culture's format.
            if (!atualizacao)
            {
                parametros param6 = new parametros();
                param6.Nome = "datahora_insercao";
                param6.Valor = "'" + DateTime.Now.ToString() + "'";
                param.Add(param6);
            }

            parametros param67 = new parametros();
            param67.Nome = "datahora_alteracao";
            param67.Valor = "'" + DateTime.Now.ToString() + "'";
            param.Add(param67);

            #endregion

            return param;
        }

        //Persiste somente caso houver suma atualização da data, caso contrário nada acontece
        public bool persisteOperadoras(out string msg)
        {
            // With an empty table every XML operator is inserted. Otherwise XML operators missing
            // from the table are inserted, table rows whose code is not in the XML are deleted,
            // and rows whose XML date is strictly newer are rewritten; equal or older dates leave
            // the row as it is.
            try
            {
                ///Busca o recordset das operadoras

                string tabela = "elsavo_operadora";

                DataSet rst = new DataSet();

                try
                {
                    // Reads the whole table; a failure is rethrown with a prefix and ends in the
                    // outer catch.
                    rst = clsData.select(tabela);
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha no recebimento dos dados do banco de dados: " + ex.Message);
                }

                // Empty table: a plain bulk insert, with no comparison to do.
                if (rst.Tables[0].Rows.Count == 0)
                {
                   // An empty XML list is refused in both branches, so a skipped or failed parse
                   // never leads to rows being deleted.
                   if (listaClasseOperadoras.Count == 0) throw new Exception("Não houve o preenchimento da lista de operadoras.");

                    //Insere toda a lista
                   foreach (clsOperadoras operadora in listaClasseOperadoras)
                    {
                        //Preenche uma lista de parametros para ser inserido no banco de dados
                        List<parametros> param = preencheListaOperadoras(operadora, false);

                        //Comando de inserção
                        bool inserir = clsData.insert(tabela, param);
                    }
                    //Dá um select novamente
                    rst = clsData.select(tabela);
                }

                else
                {
                    foreach (DataRow row in rst.Tables[0].Rows)
                    {
                        if (listaClasseOperadoras.Count == 0) throw new Exception("Não houve o preenchimento da lista de operadoras.");

                        foreach (clsOperadoras operadora in listaClasseOperadoras)
                        {
                            string data_op = operadora.ultimaAtualizacaoOperadora.ToString(tipoData);

                            //Funciona para achar operadora únicas.
                            DataRow[] linhaAchada = rst.Tables[0].Select("cod_operadora = " + operadora.codigoOperadora.ToQuoted());

                            // No row with this code in the loaded table: insert it and reload rst
                            // so later lookups and the delete pass see it.
                            if (linhaAchada.IsNullOrEmpty())
                            {
                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = preencheListaOperadoras(operadora, false);

                                //Comando de inserção
                                bool inserir = clsData.insert(tabela, param);

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);

                            }
                        }

                        //Checar todas as operadoras que estão no banco de dados para ver se não existem no xml.
                        foreach (DataRow R in rst.Tables[0].Rows)
                        {
                            // XML list matched by exact, case-sensitive code against the stored
                            // code text.
                            clsOperadoras operadora = listaClasseOperadoras.FirstOrDefault(p => p.codigoOperadora.Equals(R["cod_operadora"].AsString()));

                            //Caso eu não ache uma operadora, delete no banco de dados.
                            if (operadora.IsNull())
                            {
                                tabela = "elsavo_operadora";

                                // The stored code, quoted by ToQuoted, forms the delete condition;
                                // rst is reloaded afterwards.
                                bool deletar = clsData.deleteCondicional(tabela, "cod_operadora = ", R["cod_operadora"].AsString().ToQuoted());

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);

                                continue;
                            }

                            string dt_lista = operadora.ultimaAtualizacaoOperadora.ToString(tipoData);

                            // The stored date is parsed with Convert.ToDateTime; only a strictly
                            // newer XML date leads to an update.
                            DateTime date_database = Convert.ToDateTime(R["datahora_atualizacao_operadora"]);
                            DateTime date_xml = operadora.ultimaAtualizacaoOperadora;

                            if (date_xml > date_database)
                            {
                                //Atualiza a data da operadora.
                                tabela = "elsavo_operadora";

                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = preencheListaOperadoras(operadora, true);

                                // The condition is column plus operator, and the quoted value is
                                // passed separately to clsData.update.
                                String condicao = "cod_operadora = ";
                                String valorCondicao = R["cod_operadora"].AsString().ToQuoted();

                                bool atualizar = clsData.update(tabela, condicao, valorCondicao, param);

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);
                            }
                        }
                    }
                }
                msg = "";
                return true;
            }
            catch (Exception ex)
            {
                msg = "Falha no processo de persistência dos dados. " + ex.Message;
                return false;
            }
        }
        #endregion

        #region Métodos para Lista de Estados Atuantes

        /// <summary>
        /// A state row holds only operator code, state and timestamps; there is no id column here.
        /// </summary>
        private List<parametros> preencheListaEstadosAtuantes(clsEstadosAtuantes estado, bool atualizacao)
        {
            List<parametros> param = new List<parametros>();

            parametros param2 = new parametros();
            param2.Nome = "codigo_operadora";
            param2.Valor = ValorSql(estado.codigoOperadora);
            param.Add(param2);

            parametros param3 = new parametros();
            param3.Nome = "estado_atuante";
            param3.Valor = ValorSql(estado.estadoAtuante);
            param.Add(param3);


            // Reinserts after a rebuild use true here, so they carry datahora_alteracao but no
            // datahora_insercao.
            if (!atualizacao)
            {
                parametros param4 = new parametros();
                param4.Nome = "datahora_insercao";
                param4.Valor = "'" + DateTime.Now.ToString() + "'";
                param.Add(param4);
            }

            parametros param5 = new parametros();
            param5.Nome = "datahora_alteracao";
            param5.Valor = "'" + DateTime.Now.ToString() + "'";
            param.Add(param5);

            return param;

        }

        //Atualiza Estados Atuantes caso haja alguma atualização na operadora
        //dtLocal = Data da Operadora na base de elsavo
        public bool persisteEstadosAtuantes(out string msg)
        {
            // With an empty table every XML state is inserted. Otherwise the states are rebuilt
            // from scratch only when some operator's XML date is newer than its stored date; the
            // rebuild deletes all state rows, reinserts the whole XML list and rewrites every
            // stored operator.
            try
            {
                ///Busca o recordset dos estados Atuantes

                string tabela = "elsavo_operadora_estado";

                DataSet rst = new DataSet();
                try
                {
                    // Reads the whole state table; a failure is rethrown with a prefix and ends in
                    // the outer catch.
                    rst = clsData.select(tabela);
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha no recebimento dos dados do banco de dados: " + ex.Message);
                }

                if (rst.Tables[0].Rows.Count == 0)
                {
                    // An empty XML list is refused, as in the other branch, so the table is never
                    // emptied by a skipped parse.
                    if (listaEstadosAtuantes.Count == 0) throw new Exception("Não houve o preenchimento da lista de estados atuantes.");

                    //Insere toda a lista
                    foreach (clsEstadosAtuantes estados in listaEstadosAtuantes)
                    {
                        //Preenche uma lista de parametros para ser inserido no banco de dados
                        List<parametros> param = preencheListaEstadosAtuantes(estados, false);

                        //Comando de inserção
                        bool inserir = clsData.insert(tabela, param);
                    }
                }
                else
                {
                    // Checked before any delete, so an empty list cannot wipe the stored states.
                    if (listaEstadosAtuantes.Count == 0) throw new Exception("Não houve o preenchimento da lista de estados atuantes.");

                    tabela = "elsavo_operadora ";

                    DataSet operadoras = clsData.select(tabela);

                    // persisteOperadoras writes the XML date into the same stored column, so once
                    // it has run with a newer date the two dates match here and the states are not
                    // rebuilt; the order of these two calls therefore decides whether states are
                    // refreshed.
                    foreach (DataRow row in operadoras.Tables[0].Rows)
                    {
                        //Checa se a operadora tem data de atualização errorada
                        clsOperadoras objOperadora = listaClasseOperadoras.FirstOrDefault(p => p.codigoOperadora.Equals(row["cod_operadora"]));

                        var dt_operadora = objOperadora.ultimaAtualizacaoOperadora;

                        List<clsOperadoras> lstOperadoras = ConverteOperadoras(operadoras);

                        // The stored copy is found by code ignoring case, and the first match is
                        // used.
                        List<clsOperadoras> objOperadoraBase = lstOperadoras.Where(p => p.codigoOperadora.Equals(objOperadora.codigoOperadora, StringComparison.OrdinalIgnoreCase)).ToList();

                        clsOperadoras objOperadoras = objOperadoraBase[0];

                        DateTime dt_local = objOperadoras.ultimaAtualizacaoOperadora;

                        // Only a strictly newer XML date triggers the rebuild below.
                        if (dt_operadora > dt_local)
                        {
                            //Apaga todas as tabelas e reinsere
                            tabela = "elsavo_operadora_estado";

                            // All state rows are deleted, not just those of this operator, and the
                            // whole XML list is reinserted.
                            bool deletar = clsData.delete(tabela);

                            //Dá um select na base de dados novamente
                            DataSet rst2 = clsData.select(tabela);


                            //Reinsere todas as tabelas
                            foreach (clsEstadosAtuantes estados in listaEstadosAtuantes)
                            {
                                // Each XML state becomes one new row, reloading the table after
                                // every insert.
                                tabela = "elsavo_operadora_estado";

                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = preencheListaEstadosAtuantes(estados, true);

                                //Comando de inserção
                                bool inserir = clsData.insert(tabela, param);

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);
                            }

                            // Every stored operator is rewritten from the XML list, so its stored
                            // date catches up and later comparisons in this call find equal dates.
                            // Each stored operator must exist in the XML list, or the lookup below
                            // is null and throws.
                            foreach (DataRow R in operadoras.Tables[0].Rows)
                            {
                                clsOperadoras operadora = listaClasseOperadoras.FirstOrDefault(p => p.codigoOperadora.Equals(R["cod_operadora"].AsString()));

                                string dt_op = operadora.ultimaAtualizacaoOperadora.ToString(tipoData);

                                tabela = "elsavo_operadora";

                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = preencheListaOperadoras(operadora, true);

                                String condicao = "cod_operadora = ";
                                String valorCondicao = ValorSql(R["cod_operadora"].ToString());

                                bool atualizar = clsData.update(tabela, condicao, valorCondicao, param);

                                //Dá um select na base de dados novamente
                                operadoras = clsData.select(tabela);
                            }

                        }
                    }
                }

                msg = "";
                return true;
            }
            catch (Exception ex)
            {
                msg = "Falha no processo de persistência dos dados. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds one clsOperadoras per stored row with code, name and update date, read through
        /// the GetRowCell extension; the list keeps the table's row order.
        /// </summary>
        private List<clsOperadoras> ConverteOperadoras(DataSet dsOperadoras)
        {
            List<clsOperadoras> lstOperadoras = new List<clsOperadoras>();

            for (int i = 0; i < dsOperadoras.Tables[0].Rows.Count; i++)
            {
                lstOperadoras.Add(new clsOperadoras());
                lstOperadoras[i].codigoOperadora = dsOperadoras.GetRowCell<string>(i, "cod_operadora");
                lstOperadoras[i].nomeOperadora = dsOperadoras.GetRowCell<string>(i, "nome_operadora");
                lstOperadoras[i].ultimaAtualizacaoOperadora = dsOperadoras.GetRowCell<DateTime>(i, "datahora_atualizacao_operadora");
            }
            return lstOperadoras;
        }
        #endregion

        #region Métodos de Lista de Produtos

        //Preenche uma lista para o database de produtos
        List<parametros> preencheListaProdutos(clsProdutos produto, bool atualizacao)
        {
            #region Parâmetros comuns de produto

            // Values are built as SQL literal text, mostly through ValorSql.
            List<parametros> param = new List<parametros>();

            String dt_prod = produto.datahoraAtualizacaoProduto.ToString(tipoData);

            parametros param2 = new parametros();
            param2.Nome = "codigo_operadora";
            param2.Valor = ValorSql(produto.codigoOperadora);
            param.Add(param2);

            parametros param3 = new parametros();
            param3.Nome = "codigo_produto";
            param3.Valor = ValorSql(produto.codigoProduto);
            param.Add(param3);

                        
            parametros param10 = new parametros();
            param10.Nome = "id_produto_pdv";
            // A new id is taken from the table on every call, for updates as well as inserts.
            param10.Valor = dbServer.GetNextID("elsavo_produto", "id_produto_pdv").AsString();
            param.Add(param10);
            
            parametros param4 = new parametros();
            param4.Nome = "nome_produto";
            param4.Valor = ValorSql(produto.nomeProduto);
            param.Add(param4);


            parametros param5 = new parametros();
            param5.Nome = "vlr_preco_compra";
            param5.Valor = ValorSql(produto.vlrPrecoCompra);
            param.Add(param5);

            parametros param6 = new parametros();
            param6.Nome = "vlr_preco_venda";
            param6.Valor = ValorSql(produto.vlrPrecoVenda);
            param.Add(param6);

            parametros param7 = new parametros();
            param7.Nome = "vlr_preco_variavel";
            // The boolean is written as its text, True or False, in quotes.
            param7.Valor = "'" + produto.vlrPrecoVariavel.ToString() + "'";
            param.Add(param7);

            parametros param8 = new parametros();
            param8.Nome = "vlr_minimo";
            param8.Valor = ValorSql(produto.vlrMinimo);
            param.Add(param8);

            parametros param9 = new parametros();
            param9.Nome = "vlr_maximo";
            param9.Valor = ValorSql(produto.vlrMaximo);
            param.Add(param9);

            parametros param11 = new parametros();
            param11.Nome = "vlr_incremento";
            param11.Valor = ValorSql(produto.vlrIncremento);
            param.Add(param11);

            parametros param12 = new parametros();
            param12.Nome = "validade";
            // Validity written as quoted integer text.
            param12.Valor = "'" + produto.validade.ToString() + "'";
            param.Add(param12);

            parametros param13 = new parametros();
            param13.Nome = "modelo_recarga";
            param13.Valor = ValorSql(produto.modeloRecarga.ToString());
            param.Add(param13);

            parametros param14 = new parametros();
            param14.Nome = "datahora_atualizacao_produto";
            // Update date in the tipoData pattern; persisteProdutos compares against this column.
            param14.Valor = "'" + dt_prod + "'";
            param.Add(param14);

            #endregion

            // As for operators, updates keep the original insertion time and only stamp
            // datahora_alteracao.
            if (!atualizacao)
            {
                parametros param15 = new parametros();
                param15.Nome = "datahora_insercao";
                param15.Valor = "'" + DateTime.Now.ToString() + "'";
                param.Add(param15);
            }
            
            parametros param16 = new parametros();
            param16.Nome = "datahora_alteracao";
            param16.Valor = "'" + DateTime.Now.ToString() + "'";
            param.Add(param16);

            return param;
        }

        //Persiste somente caso houver suma atualização da data, caso contrário nada acontece
        public bool persisteProdutos(out string msg)
        {
            // Same rules as persisteOperadoras, keyed on product code: empty table means a bulk
            // insert; otherwise missing products are inserted, stored products absent from the XML
            // are deleted and strictly newer XML dates trigger a full row rewrite.
            try
            {
                ///Busca o recordset dos produtos

                string tabela = "elsavo_produto";

                DataSet rst = new DataSet();

                try
                {
                    // Reads the whole product table; a failure is rethrown with a prefix.
                    rst = clsData.select(tabela);
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha no recebimento dos dados do banco de dados: " + ex.Message);
                }

                if (rst.Tables[0].Rows.Count == 0)
                {
                    // An empty XML list is refused in both branches, so the table is never emptied
                    // by a skipped parse.
                    if (listaClasseProdutos.Count == 0) throw new Exception("Não houve o preenchimento da lista de produtos.");

                    //Insere toda a lista
                    foreach (clsProdutos produto in listaClasseProdutos)
                    {
                        //Preenche uma lista de parametros para ser inserido no banco de dados
                        List<parametros> param = preencheListaProdutos(produto, false);

                        //Comando de inserção
                        bool inserir = clsData.insert(tabela, param);
                    }
                }
                else
                {
                    foreach (DataRow row in rst.Tables[0].Rows)
                    {
                        if (listaClasseProdutos.Count == 0) throw new Exception("Não houve o preenchimento da lista de produtos.");

                        foreach (clsProdutos produtos in listaClasseProdutos)
                        {
                            //Pega a data do produto no xml
                            String dt_prod = produtos.datahoraAtualizacaoProduto.ToString(tipoData);

                            // No stored row with this product code: insert it and reload rst so
                            // the delete pass below sees it.
                            DataRow[] linhaAchada = rst.Tables[0].Select("CODIGO_PRODUTO = " + produtos.codigoProduto.ToQuoted());

                            //Produto ainda não existe no banco de dados
                            if (linhaAchada.IsNullOrEmpty())
                            {
                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = preencheListaProdutos(produtos, false);

                                //Comando de inserção
                                bool inserir = clsData.insert(tabela, param);

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);

                            }
                        }

                        //Checar todos os produtos que estão no banco de dados para ver se não existem no xml.
                        foreach (DataRow R in rst.Tables[0].Rows)
                        {
                            // XML list matched by exact, case-sensitive product code.
                            clsProdutos produto = listaClasseProdutos.FirstOrDefault(P => P.codigoProduto.Equals(R["Codigo_Produto"].AsString()));

                            //Caso eu não ache um produto, delete no banco de dados.
                            if (produto.IsNull())
                            {
                                tabela = "elsavo_produto";

                                // The stored code, quoted by ValorSql, forms the delete condition;
                                // rst is reloaded afterwards.
                                bool deletar = clsData.deleteCondicional(tabela, "Codigo_Produto = ", ValorSql(R["Codigo_Produto"].ToString()));

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);

                                continue;
                            }

                            string dt_lista = produto.datahoraAtualizacaoProduto.ToString(tipoData);

                            // Only a strictly newer XML date leads to an update.
                            DateTime date_database = Convert.ToDateTime(R["datahora_atualizacao_produto"]);
                            DateTime date_xml = produto.datahoraAtualizacaoProduto;

                            if (date_xml > date_database)
                            {
                                tabela = "elsavo_produto";

                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = preencheListaProdutos(produto, true);

                                // The quoted stored code is passed separately as the condition
                                // value.
                                String condicao = "Codigo_Produto=";
                                String valorCondicao = ValorSql(R["Codigo_Produto"].ToString());

                                bool atualizar = clsData.update(tabela, condicao, valorCondicao, param);

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);
                            }
                        }
                    }
                }
                msg = "";
                return true;
            }
            catch (Exception ex)
            {
                msg = "Falha na persistência no banco de dados. " + ex.Message;
                return false;
            }
        }
        #endregion

        #region Métodos para estados dos produtos Pin

        //Atualiza os estados dos produtos PIN caso haja alguma atualização no produto
        public bool persisteEstadosProdutosPin(out string msg)
        {
            // With an empty table every PIN state in the XML list is inserted. Otherwise the
            // states are rebuilt from scratch only when some stored product's XML date is newer
            // than its stored date.
            try
            {
                ///Busca o recordset dos estados dos produtos PIN

                string tabela = "elsavo_produtopin_estado";

                DataSet rst = new DataSet();

                try
                {
                    // Reads the whole PIN state table; a failure is rethrown with a prefix.
                    rst = clsData.select(tabela);
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha no recebimento dos dados do banco de dados: " + ex.Message);
                }

                if (rst.Tables[0].Rows.Count == 0)
                {
                    // An empty XML list is refused here and in the other branch, before anything
                    // is written.
                    if (listaEstadosProdutosPin.Count == 0) throw new Exception("Não houve o preenchimento da lista de estados dos produtos PIN.");


                    // Each state row holds the product code and state plus both timestamps.
                    foreach (clsEstadosProdutoPin estado in listaEstadosProdutosPin)
                    {
                        //Preenche uma lista de parametros para ser inserido no banco de dados
                        List<parametros> param = new List<parametros>();

                        parametros param2 = new parametros();
                        param2.Nome = "Codigo_Produto";
                        param2.Valor = ValorSql(estado.codigoProduto);
                        param.Add(param2);

                        parametros param3 = new parametros();
                        param3.Nome = "Estado_Produto";
                        param3.Valor = ValorSql(estado.estadoProduto);
                        param.Add(param3);

                        parametros param15 = new parametros();
                        param15.Nome = "datahora_insercao";
                        param15.Valor = "'" + DateTime.Now.ToString() + "'";
                        param.Add(param15);

                        parametros param16 = new parametros();
                        param16.Nome = "datahora_alteracao";
                        param16.Valor = "'" + DateTime.Now.ToString() + "'";
                        param.Add(param16);

                        //Comando de inserção
                        bool inserir = clsData.insert(tabela, param);
                    }

                }

                // Caso já tenham dados na tabela de estados
                else
                {
                    // Checked before any delete, so an empty list cannot wipe the stored states.
                    if (listaEstadosProdutosPin.Count == 0) throw new Exception("Não houve o preenchimento da lista de estados produtos Pin");

                    tabela = "elsavo_produto";

                    DataSet produtos = clsData.select(tabela);

                    // Each stored product is compared with its XML copy, in the same way
                    // persisteEstadosAtuantes compares operators.
                    foreach (DataRow row in produtos.Tables[0].Rows)
                    {
                        //Checa se o produto tem data de atualização errorada
                        clsProdutos objProduto = listaClasseProdutos.FirstOrDefault(p => p.codigoProduto.Equals(row["Codigo_Produto"]));

                        // A stored product missing from the XML list leaves objProduto null and
                        // this line throws, so the method returns false.
                        var dt_Produto = objProduto.datahoraAtualizacaoProduto;

                        // The whole product table is converted through the ConvertTo extension
                        // again for every row.
                        List<clsProdutos> lstProdutos = produtos.Tables[0].ConvertTo<List<clsProdutos>>();

                        List<clsProdutos> objProdutoBase = lstProdutos.Where(p => p.codigoProduto.Equals(objProduto.codigoProduto, StringComparison.OrdinalIgnoreCase)).ToList();

                        clsProdutos objProdutos = objProdutoBase[0];

                        DateTime dt_local = objProdutos.datahoraAtualizacaoProduto;

                        // Same order rule as for operator states: once persisteProdutos has
                        // written the newer date, this comparison finds no change and the states
                        // are not rebuilt.
                        if (dt_Produto > dt_local)
                        {
                            //Apaga tabelas de produtos pin para então atualizar.
                            tabela = "elsavo_produtopin_estado";

                            // All PIN state rows are deleted before the whole XML list is
                            // reinserted.
                            bool deletar = clsData.delete(tabela);

                            //Dá um select na base de dados novamente
                            rst = clsData.select(tabela);


                            //Insere toda a lista
                            foreach (clsEstadosProdutoPin estado in listaEstadosProdutosPin)
                            {
                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = new List<parametros>();

                                parametros param2 = new parametros();
                                param2.Nome = "Codigo_Produto";
                                param2.Valor = ValorSql(estado.codigoProduto);
                                param.Add(param2);

                                parametros param3 = new parametros();
                                param3.Nome = "Estado_Produto";
                                param3.Valor = ValorSql(estado.estadoProduto);
                                param.Add(param3);

                                // Reinserted rows carry only product code and state, without the
                                // timestamp columns used on first load.
                                bool inserir = clsData.insert(tabela, param);

                                tabela = "elsavo_produtopin_estado";

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);
                            }



                            // Every stored product is then rewritten from the XML list so its
                            // stored date matches, which stops the rebuild from running again for
                            // later rows in this call.
                            foreach (DataRow R in produtos.Tables[0].Rows)
                            {
                                clsProdutos produto = listaClasseProdutos.FirstOrDefault(P => P.codigoProduto.Equals(R["Codigo_Produto"].AsString()));

                                string dt_prod = produto.datahoraAtualizacaoProduto.ToString(tipoData);

                                tabela = "elsavo_produto";

                                //Preenche uma lista de parametros para ser inserido no banco de dados
                                List<parametros> param = new List<parametros>();
                                parametros param2 = new parametros();
                                param2.Nome = "Codigo_Operadora";
                                param2.Valor = ValorSql(produto.codigoOperadora);
                                param.Add(param2);

                                parametros param3 = new parametros();
                                param3.Nome = "Codigo_Produto";
                                param3.Valor = ValorSql(produto.codigoProduto);
                                param.Add(param3);

                                parametros param4 = new parametros();
                                param4.Nome = "Nome_Produto";
                                param4.Valor = ValorSql(produto.nomeProduto);
                                param.Add(param4);

                                parametros param5 = new parametros();
                                param5.Nome = "preco_Compra_Produto";
                                param5.Valor = ValorSql(produto.vlrPrecoCompra);
                                param.Add(param5);

                                parametros param6 = new parametros();
                                param6.Nome = "preco_Venda_Produto";
                                param6.Valor = ValorSql(produto.vlrPrecoVenda);
                                param.Add(param6);

                                parametros param7 = new parametros();
                                param7.Nome = "preco_Variavel_Produto";
                                param7.Valor = "'" + produto.vlrPrecoVariavel.ToString() + "'";
                                param.Add(param7);

                                parametros param8 = new parametros();
                                param8.Nome = "valor_Minimo_Produto";
                                param8.Valor = ValorSql(produto.vlrMinimo);
                                param.Add(param8);

                                parametros param9 = new parametros();
                                param9.Nome = "valor_Maximo_Produto";
                                param9.Valor = ValorSql(produto.vlrMaximo);
                                param.Add(param9);

                                parametros param10 = new parametros();
                                param10.Nome = "valor_Incremento_Produto";
                                param10.Valor = ValorSql(produto.vlrIncremento);
                                param.Add(param10);

                                parametros param11 = new parametros();
                                param11.Nome = "validade_Produto";
                                param11.Valor = "'" + produto.validade.ToString() + "'";
                                param.Add(param11);

                                parametros param12 = new parametros();
                                param12.Nome = "modelo_Recarga";
                                param12.Valor = ValorSql(produto.modeloRecarga.ToString());
                                param.Add(param12);

                                parametros param13 = new parametros();
                                param13.Nome = "ultima_Atualizacao_Produto";
                                param13.Valor = "'" + dt_prod + "'";
                                param.Add(param13);

                                String condicao = "Codigo_Produto=";
                                String valorCondicao = ValorSql(R["Codigo_Produto"].ToString());

                                bool atualizar = clsData.update(tabela, condicao, valorCondicao, param);

                                //Dá um select na base de dados novamente
                                rst = clsData.select(tabela);
                            }

                        }
                    }
                }

                msg = "";
                return true;
            }
            catch (Exception ex)
            {
                msg = "Falha no processo de persistência dos dados. " + ex.Message;
                return false;
            }
        }

        #endregion

        //Gravação na tabela de compra
        List<parametros> preencheListaRecargaOnLine(Recarga objRecarga, bool atualizacao)
        {

            #region Parâmetros comuns de recarga
            // Columns for an online sale: phone fields come from the reply, while the PIN columns
            // and uf_terminal are fixed to the bare word Null.
            List<parametros> parametrosTransacao = new List<parametros>();

            // datahora_compra comes from the reply's dataRV in the tipoData pattern; with no
            // dataRV it is the minimum date.
            String dataHora = objRecarga.dataRV.ToString(tipoData);

            parametros param1 = new parametros();
            param1.Nome = "id_operador_caixa";
            // The cashier id is used as given, without quotes.
            param1.Valor = codOperadorCaixa ?? "Null";
            parametrosTransacao.Add(param1);

            parametros param2 = new parametros();
            param2.Nome = "versao";
            param2.Valor = ValorSql(objRecarga.versao);
            parametrosTransacao.Add(param2);

            parametros param3 = new parametros();
            param3.Nome = "num_transacao";
            param3.Valor = "'" + objRecarga.codigoTransacao.ToString() + "'";
            parametrosTransacao.Add(param3);

            parametros param4 = new parametros();
            param4.Nome = "reenvio";
            param4.Valor = "'" + objRecarga.reenvio.ToString() + "'";
            parametrosTransacao.Add(param4);

            parametros param5 = new parametros();
            param5.Nome = "num_recarga";
            // num_recarga is the reply's codigo; persistirRecargas uses this column to spot a sale
            // already stored.
            param5.Valor = ValorSql(objRecarga.codigo);
            parametrosTransacao.Add(param5);

            parametros param6 = new parametros();
            param6.Nome = "num_compra_online";
            param6.Valor = ValorSql(objRecarga.cod_online);
            parametrosTransacao.Add(param6);

            parametros param7 = new parametros();
            param7.Nome = "cod_produto";
            // cod_produto keeps the placeholder 0, as preencheObjetoRecarga fills only
            // produtoRetorno from the reply.
            param7.Valor = ValorSql(objRecarga.produto);
            parametrosTransacao.Add(param7);

            parametros param21 = new parametros();
            param21.Nome = "cod_produto_retorno";
            param21.Valor = ValorSql(objRecarga.produtoRetorno);
            parametrosTransacao.Add(param21);

            parametros param8 = new parametros();
            param8.Nome = "preco";
            param8.Valor = ValorSql(objRecarga.preco.ToString());
            parametrosTransacao.Add(param8);

            parametros param9 = new parametros();
            param9.Nome = "face";
            // face is a decimal formatted with the current culture, so 10.5 is written as 10,5
            // under pt-BR.
            param9.Valor = "'" + objRecarga.face.ToString() + "'";
            parametrosTransacao.Add(param9);

            parametros param10 = new parametros();
            param10.Nome = "vencimento";
            // vencimento already holds tipoData text, or the word Null when the reply had none,
            // and is wrapped in quotes here.
            param10.Valor = "'" +
                            objRecarga.vencimento.ToString() +
                            "'";
            parametrosTransacao.Add(param10);

            parametros param11 = new parametros();
            param11.Nome = "pago";
            param11.Valor = "'" + objRecarga.pago.ToString() + "'";
            parametrosTransacao.Add(param11);

            parametros param12 = new parametros();
            param12.Nome = "ddd";
            param12.Valor = ValorSql(objRecarga.ddd);
            parametrosTransacao.Add(param12);

            parametros param13 = new parametros();
            param13.Nome = "fone";
            param13.Valor = ValorSql(objRecarga.fone);
            parametrosTransacao.Add(param13);

            parametros param14 = new parametros();
            param14.Nome = "id_terminal";
            param14.Valor = "'" + objRecarga.id_terminal.ToString() + "'";
            parametrosTransacao.Add(param14);

            parametros param15 = new parametros();
            param15.Nome = "uf_terminal";
            // uf_terminal and the PIN columns get the bare word Null, not a quoted string.
            param15.Valor = "Null";
            parametrosTransacao.Add(param15);

            parametros param16 = new parametros();
            param16.Nome = "pin";
            param16.Valor = "Null";
            parametrosTransacao.Add(param16);

            parametros param17 = new parametros();
            param17.Nome = "lote_pin";
            param17.Valor = "Null";
            parametrosTransacao.Add(param17);

            parametros param18 = new parametros();
            param18.Nome = "serie_pin";
            param18.Valor = "Null";
            parametrosTransacao.Add(param18);

            parametros param22 = new parametros();
            param22.Nome = "mensagem";
            param22.Valor = ValorSql(objRecarga.mensagem);
            parametrosTransacao.Add(param22);

            parametros param24 = new parametros();
            param24.Nome = "nsu";
            param24.Valor = ValorSql(objRecarga.nsu);
            parametrosTransacao.Add(param24);

            parametros param26 = new parametros();
            param26.Nome = "cod_retorno";
            // cod_retorno is passed without quotes, so the Null placeholder from
            // preencheObjetoRecarga arrives as the bare word.
            param26.Valor = objRecarga.cod_retorno;
            parametrosTransacao.Add(param26);

            parametros param29 = new parametros();
            param29.Nome = "datahora_compra";
            param29.Valor = "'" + dataHora + "'";
            parametrosTransacao.Add(param29);

            parametros param30 = new parametros();
            param30.Nome = "cod_pdv";
            // The point-of-sale code is trimmed; null becomes an empty quoted string.
            param30.Valor = "'" + (codPdv == null ? "" : codPdv.Trim()) + "'";
            parametrosTransacao.Add(param30);


            // Updates keep the original insertion time; datahora_alteracao below is always
            // stamped.
            if (!atualizacao)
            {
                parametros param631 = new parametros();
                param631.Nome = "datahora_insercao";
                param631.Valor = "'" + DateTime.Now.ToString() + "'";
                parametrosTransacao.Add(param631);
            }

            parametros param632 = new parametros();
            param632.Nome = "datahora_alteracao";
            param632.Valor = "'" + DateTime.Now.ToString() + "'";
            parametrosTransacao.Add(param632);

            parametros param633 = new parametros();
            param633.Nome = "cancelado";
            // cancelado is converted with ConvertType.ToString; it is true for every freshly
            // parsed reply.
            param633.Valor = "'" + ConvertType.ToString(objRecarga.cancelado) + "'";
            parametrosTransacao.Add(param633);

            #endregion

            return parametrosTransacao;
        }

        //Gravação na tabela de compra
        List<parametros> preencheListaRecargaPin(Recarga objRecarga, bool atualizacao)
        {

            #region Parâmetros comuns de recarga
            // Columns for a PIN sale: pin, lote and serie come from the reply, while ddd, fone,
            // uf_terminal, nsu and cod_retorno are fixed to the bare word Null.
            List<parametros> parametrosTransacao = new List<parametros>();

            String dataHora = objRecarga.dataRV.ToString(tipoData);

            parametros param2 = new parametros();
            param2.Nome = "versao";
            param2.Valor = ValorSql(objRecarga.versao);
            parametrosTransacao.Add(param2);

            parametros param3 = new parametros();
            param3.Nome = "num_transacao";
            param3.Valor = "'" + objRecarga.codigoTransacao.ToString() + "'";
            parametrosTransacao.Add(param3);

            parametros param4 = new parametros();
            param4.Nome = "reenvio";
            param4.Valor = "'" + objRecarga.reenvio.ToString() + "'";
            parametrosTransacao.Add(param4);

            parametros param5 = new parametros();
            param5.Nome = "num_recarga";
            param5.Valor = ValorSql(objRecarga.codigo);
            parametrosTransacao.Add(param5);

            parametros param6 = new parametros();
            param6.Nome = "num_compra_online";
            param6.Valor = ValorSql(objRecarga.cod_online);
            parametrosTransacao.Add(param6);

            parametros param7 = new parametros();
            param7.Nome = "cod_produto";
            param7.Valor = ValorSql(objRecarga.produto);
            parametrosTransacao.Add(param7);

            parametros param8 = new parametros();
            param8.Nome = "preco";
            // The price text from the reply, quoted.
            param8.Valor = ValorSql(objRecarga.preco);
            parametrosTransacao.Add(param8);

            parametros param9 = new parametros();
            param9.Nome = "face";
            param9.Valor = "'" + objRecarga.face.ToString() + "'";
            parametrosTransacao.Add(param9);

            parametros param10 = new parametros();
            param10.Nome = "vencimento";
            // vencimento already holds tipoData text or the word Null, wrapped in quotes here.
            param10.Valor = "'" +
                            objRecarga.vencimento +
                            "'";
            parametrosTransacao.Add(param10);

            parametros param11 = new parametros();
            param11.Nome = "pago";
            param11.Valor = "'" + objRecarga.pago.ToString() + "'";
            parametrosTransacao.Add(param11);

            parametros param12 = new parametros();
            param12.Nome = "ddd";
            param12.Valor = "Null";
            parametrosTransacao.Add(param12);

            parametros param13 = new parametros();
            param13.Nome = "fone";
            param13.Valor = "Null";
            parametrosTransacao.Add(param13);

            parametros param14 = new parametros();
            param14.Nome = "id_terminal";
            param14.Valor = "'" + objRecarga.id_terminal.ToString() + "'";
            parametrosTransacao.Add(param14);

            parametros param15 = new parametros();
            param15.Nome = "uf_terminal";
            param15.Valor = "Null";
            parametrosTransacao.Add(param15);

            parametros param16 = new parametros();
            param16.Nome = "pin";
            // PIN, batch and serial come from the reply; an empty one holds the text Null, which
            // ValorSql quotes like any other text.
            param16.Valor = ValorSql(objRecarga.pin);
            parametrosTransacao.Add(param16);

            parametros param17 = new parametros();
            param17.Nome = "lote_pin";
            param17.Valor = ValorSql(objRecarga.lote);
            parametrosTransacao.Add(param17);

            parametros param18 = new parametros();
            param18.Nome = "serie_pin";
            param18.Valor = ValorSql(objRecarga.serie);
            parametrosTransacao.Add(param18);

            parametros param22 = new parametros();
            param22.Nome = "mensagem";
            param22.Valor = ValorSql(objRecarga.mensagem);
            parametrosTransacao.Add(param22);

            parametros param24 = new parametros();
            param24.Nome = "nsu";
            param24.Valor = "Null";
            parametrosTransacao.Add(param24);

            parametros param26 = new parametros();
            param26.Nome = "cod_retorno";
            param26.Valor = "Null";
            parametrosTransacao.Add(param26);

            parametros param28 = new parametros();
            param28.Nome = "datahora_compra";
            param28.Valor = "'" + dataHora + "'";
            parametrosTransacao.Add(param28);

            parametros param29 = new parametros();
            param29.Nome = "cod_pdv";
            param29.Valor = ("'") + (codPdv == null ? "" : codPdv.Trim()) + ("'");
            parametrosTransacao.Add(param29);

            parametros param31 = new parametros();
            param31.Nome = "id_operador_caixa";
            // The cashier id is used as given, without quotes.
            param31.Valor = codOperadorCaixa ?? "Null";
            parametrosTransacao.Add(param31);


            parametros param32 = new parametros();
            param32.Nome = "cod_produto_retorno";
            param32.Valor = ValorSql(objRecarga.produtoRetorno);
            parametrosTransacao.Add(param32);

            // Updates keep the original insertion time.
            if (!atualizacao)
            {
                parametros param631 = new parametros();
                param631.Nome = "datahora_insercao";
                param631.Valor = "'" + DateTime.Now.ToString() + "'";
                parametrosTransacao.Add(param631);
            }

            parametros param632 = new parametros();
            param632.Nome = "datahora_alteracao";
            param632.Valor = "'" + DateTime.Now.ToString() + "'";
            parametrosTransacao.Add(param632);

            parametros param633 = new parametros();
            param633.Nome = "cancelado";
            param633.Valor = "'" + ConvertType.ToString(objRecarga.cancelado) + "'";
            parametrosTransacao.Add(param633);
            #endregion

            return parametrosTransacao;
        }

        /// <summary>
        /// Stores the objRecarga left by preencheObjetoRecarga as a sale row, unless a row with the
        /// same num_recarga already exists.
        /// </summary>
        public bool persistirRecargas(out string msg)
        {
            try
            {
                ///Busca o recordset das vendas

                string tabela = "elsavo_venda";
                DataSet rst = new DataSet();

                try
                {
                    // Reads the whole sale table to check for an existing row.
                    rst = clsData.select(tabela);
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha no recebimento dos dados do banco de dados: " + ex.Message);
                }


                if (rst.Tables[0].Rows.Count == 0)
                {
                    // The null check exists only in this branch; in the other branch a null
                    // objRecarga throws on codigo and ends in the catch.
                    if (objRecarga.IsNull()) throw new Exception("Não houve o preenchimento do objeto de recarga.");

                    String dataHora = objRecarga.dataRV.ToString(tipoData);

                    //Checagem se a inserção é online ou pin

                    List<parametros> param = new List<parametros>();

                    // codigoTransacao picks the column set; online and PIN are the two codes
                    // handled.
                    switch (objRecarga.codigoTransacao)
                    {
                        //Insere a Recarga Online
                        case (int)Transacao.Recarga_OnLine:
                            param = preencheListaRecargaOnLine(objRecarga, false);
                            break;
                        //Insere a Recarga pin                    
                        case (int)Transacao.Recarga_PIN:
                            param = preencheListaRecargaPin(objRecarga, false);
                            break;
                    }
                    //Comando de inserção
                    bool inserir = clsData.insert(tabela, param);
                }
                else
                {
                    // DataTable.Select over the loaded rows, with codigo placed into the filter
                    // without quotes.
                    DataRow[] row = rst.Tables[0].Select("Num_recarga = " + objRecarga.codigo.ToString());

                    // An existing row is left as it is; only sales not yet stored are inserted.
                    if (row.IsNullOrEmpty())
                    {

                        String dataHora = objRecarga.dataRV.ToString(tipoData);
                        List<parametros> param = new List<parametros>();
                        switch (objRecarga.codigoTransacao)
                        {
                            //Insere a Recarga Online
                            case (int)Transacao.Recarga_OnLine:
                                param = preencheListaRecargaOnLine(objRecarga, false);
                                break;
                            //Insere a Recarga pin                    
                            case (int)Transacao.Recarga_PIN:
                                param = preencheListaRecargaPin(objRecarga, false);
                                break;
                        }
                        //Comando de inserção
                        bool inserir = clsData.insert(tabela, param);
                    }
                }
                msg = "";
                return true;
            }

            catch (Exception ex)
            {
                msg = "Falha no processo de persistência dos dados. " + ex.Message;
                return false;
            }
        }


        //Carrega o a ultima confirmação de recarga feita para persistir na base de dados.
        public bool persistirConfirmacao(out string msg, string nsu)
        {
            // Needs listaPendencias from preencheObjetoListaPendencias and objRetornoRecarga from
            // preencheObjetoConfirmacao. With no stored sale for the nsu a row is built from the
            // pending entry; otherwise only its cod_retorno is updated.
            try
            {
                DataSet rst = new DataSet();

                //Tabela de venda
                string tabela = "elsavo_venda";
                string condicao = "nsu";
                string compare = nsu;
                try
                {
                    // Reads only the sale rows whose nsu column matches the given text.
                    rst = clsData.selectCondicional(tabela, condicao, compare);
                }
                catch (Exception ex)
                {
                    throw new Exception("Falha no recebimento dos dados do banco de dados: " + ex.Message);
                }

                // The nsu text is converted with ToInt32 and matched against the pending entries;
                // with no match objPendencia is null.
                listaPendencias objPendencia = this.listaPendencias.FirstOrDefault(P => P.nsu.Equals(nsu.ToInt32()));

                if (rst.Tables[0].Rows.Count == 0)
                {
                    // No stored sale: a null objPendencia throws here and the method returns
                    // false.
                    String dataHora = objPendencia.data.ToString(tipoData);

                    List<parametros> param = new List<parametros>();

                    parametros param2 = new parametros();
                    param2.Nome = "versao";
                    param2.Valor = ValorSql(objPendencia.versao);
                    param.Add(param2);

                    parametros param3 = new parametros();
                    param3.Nome = "num_transacao";
                    param3.Valor = "Null";
                    param.Add(param3);

                    parametros param4 = new parametros();
                    param4.Nome = "reenvio";
                    param4.Valor = "Null";
                    param.Add(param4);

                    parametros param5 = new parametros();
                    param5.Nome = "num_recarga";
                    // num_recarga takes the pending compra and num_compra_online its cod_online,
                    // the same columns a regular sale fills.
                    param5.Valor = "'" + objPendencia.compra.ToString() + "'";
                    param.Add(param5);

                    parametros param6 = new parametros();
                    param6.Nome = "num_compra_online";
                    param6.Valor = "'" + objPendencia.cod_online.ToString() + "'";
                    param.Add(param6);

                    parametros param7 = new parametros();
                    param7.Nome = "cod_produto";
                    param7.Valor = "Null";
                    param.Add(param7);

                    parametros param8 = new parametros();
                    param8.Nome = "preco";
                    // Price and face are decimals formatted with the current culture, as already
                    // scaled by preencheObjetoListaPendencias.
                    param8.Valor = "'" + objPendencia.valor.ToString() + "'";
                    param.Add(param8);

                    parametros param9 = new parametros();
                    param9.Nome = "Face";
                    param9.Valor = "'" + objPendencia.face.ToString() + "'";
                    param.Add(param9);

                    parametros param10 = new parametros();
                    param10.Nome = "Vencimento";
                    param10.Valor = "Null";
                    param.Add(param10);

                    parametros param11 = new parametros();
                    param11.Nome = "Pago";
                    param11.Valor = "Null";
                    param.Add(param11);

                    parametros param12 = new parametros();
                    param12.Nome = "DDD";
                    param12.Valor = ValorSql(objPendencia.ddd);
                    param.Add(param12);

                    parametros param13 = new parametros();
                    param13.Nome = "Fone";
                    param13.Valor = ValorSql(objPendencia.fone);
                    param.Add(param13);

                    parametros param14 = new parametros();
                    param14.Nome = "Id_Terminal";
                    param14.Valor = "Null";
                    param.Add(param14);

                    parametros param15 = new parametros();
                    param15.Nome = "Uf_Terminal";
                    param15.Valor = "Null";
                    param.Add(param15);

                    parametros param16 = new parametros();
                    param16.Nome = "Pin";
                    param16.Valor = "Null";
                    param.Add(param16);

                    parametros param17 = new parametros();
                    param17.Nome = "lote_pin";
                    param17.Valor = "Null";
                    param.Add(param17);

                    parametros param18 = new parametros();
                    param18.Nome = "serie_pin";
                    param18.Valor = "Null";
                    param.Add(param18);

                    parametros param22 = new parametros();
                    param22.Nome = "Mensagem";
                    // An empty quoted string rather than Null.
                    param22.Valor = "''";
                    param.Add(param22);

                    parametros param24 = new parametros();
                    param24.Nome = "Nsu";
                    param24.Valor = "'" + objPendencia.nsu.ToString() + "'";
                    param.Add(param24);

                    parametros param26 = new parametros();
                    param26.Nome = "Cod_retorno";
                    // The return code comes from the last confirmation parsed, quoted here but
                    // unquoted in the update branch below.
                    param26.Valor = "'" + objRetornoRecarga.cod_retorno.ToString() + "'";
                    param.Add(param26);

                    parametros param28 = new parametros();
                    param28.Nome = "datahora_compra";
                    param28.Valor = "'" + dataHora.ToString() + "'";
                    param.Add(param28);

                    parametros param29 = new parametros();
                    param29.Nome = "cod_pdv";
                    param29.Valor = "'" + (codPdv ?? "") + "'";
                    param.Add(param29);

                    parametros param31 = new parametros();
                    param31.Nome = "id_operador_caixa";
                    param31.Valor = codOperadorCaixa ?? "Null";
                    param.Add(param31);

                    parametros param32 = new parametros();
                    param32.Nome = "cod_produto_retorno";
                    param32.Valor = "Null";
                    param.Add(param32);

                    //Comando de inserção
                    bool inserir = clsData.insert(tabela, param);

                }
                else
                {
                    //A venda já existe na base, somente o código de retorno é atualizado
                    condicao = "nsu = ";

                    // Same quoting as ValorSql, so a null nsu becomes an empty quoted string.
                    compare = "'" + (nsu ?? "").Replace("'", "''") + "'";

                    List<parametros> param = new List<parametros>();
                    parametros param2 = new parametros();
                    param2.Nome = "cod_retorno";
                    // Only cod_retorno changes; cancelado and the rest of the row stay as stored.
                    param2.Valor = objRetornoRecarga.cod_retorno.ToString();
                    param.Add(param2);

                    clsData.update(tabela, condicao, compare, param);

                }

                msg = "";
                return true;
            }

            catch (Exception ex)
            {
                msg = "Falha no processo de persistência dos dados. " + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Marks the sale with this num_recarga as accepted: cod_retorno 0 and cancelado False.
        /// There is no try here, so database errors reach the caller.
        /// </summary>
        public bool AtualizaConfirmacaoRecarga(int codCompra)
        {
            //Atualizar o codRetorno, caso o switch não consiga capturar a resposta do server(RV)
            bool retorno = false;

            //Atualizar o cancelado para falso.
            List<parametros> param = new List<parametros>();
            parametros param2 = new parametros();
            param2.Nome = "cod_retorno";
            param2.Valor = "0";
            param.Add(param2);

            parametros param3 = new parametros();
            param3.Nome = "cancelado";
            param3.Valor = "'False'";
            param.Add(param3);

            // codCompra is an int, so it goes into the condition without quotes.
            retorno = clsData.update("elsavo_venda", "num_recarga = ", codCompra.ToString(), param);
            return retorno;
        }

        /// <summary>
        /// Same update as AtualizaConfirmacaoRecarga except that cancelado becomes True;
        /// cod_retorno is set to 0 here as well. Database errors reach the caller.
        /// </summary>
        public bool CancelarRecarga(int codCompra)
        {
            //Atualizar o codRetorno, caso o switch não consiga capturar a resposta do server(RV)
            bool retorno = false;

            //Atualizar o cancelado para verdadeiro.
            List<parametros> param = new List<parametros>();
            parametros param2 = new parametros();
            param2.Nome = "cod_retorno";
            param2.Valor = "0";
            param.Add(param2);

            parametros param3 = new parametros();
            param3.Nome = "cancelado";
            param3.Valor = "'True'";
            param.Add(param3);

            // Targets every sale row whose num_recarga equals codCompra.
            retorno = clsData.update("elsavo_venda", "num_recarga = ", codCompra.ToString(), param);
            return retorno;

        }

        #region Métodos para as telas da aplicação principal.

        //Retorna uma lista de Operadoras para a aplicação principal.
        public List<clsOperadoras> listaOperadoras()
        {
            // Only code and name are filled; no update date is read, so this list suits name
            // lookups rather than the date comparisons in the persist methods.
            List<clsOperadoras> listaObjOperadoras = new List<clsOperadoras>();

            string tabela = "elsavo_operadora";

            // Reads the whole operator table, in the order the database returns it.
            DataSet rst = clsData.select(tabela);

            foreach (DataRow row in rst.Tables[0].Rows)
            {
                clsOperadoras objOperadoras = new clsOperadoras();

                objOperadoras.codigoOperadora = row["cod_operadora"].AsString();
                objOperadoras.nomeOperadora = row["Nome_Operadora"].AsString();
                listaObjOperadoras.Add(objOperadoras);
            }
            return listaObjOperadoras;
        }
        
        //Retorna uma lista de Operadoras para a aplicação principal.
        public List<clsOperadoras> listaOperadorasAtuantesUF(String uf)
        {
            List<clsOperadoras> listaObjOperadoras = new List<clsOperadoras>();

            // Returns each operator once when it has at least one stored product and a state row
            // for uf, ordered by name. The uf text has its quotes doubled, and null is treated as
            // an empty state.
            String sql = "select distinct op.cod_operadora, op.nome_operadora from elsavo_operadora op join elsavo_produto pr on pr.codigo_operadora = op.cod_operadora join elsavo_operadora_estado ope on ope.codigo_operadora = op.cod_operadora where ope.estado_atuante='" + (uf ?? "").Replace("'", "''") + "' order by nome_operadora ";

            DataSet rst = clsData.selectGenerico(sql);

            foreach (DataRow row in rst.Tables[0].Rows)
            {
                clsOperadoras objOperadoras = new clsOperadoras();

                objOperadoras.codigoOperadora = row["cod_operadora"].AsString();
                objOperadoras.nomeOperadora = row["Nome_Operadora"].AsString();
                listaObjOperadoras.Add(objOperadoras);
            }
            return listaObjOperadoras;
        }

        //Retorna uma lista de Operadoras para a aplicação principal.
        public List<clsOperadoras> listaOperadorasOnlineAtuantesUF(String uf)
        {
            List<clsOperadoras> listaObjOperadoras = new List<clsOperadoras>();

            // Like the UF query, but counting only products whose modelo_recarga is not PIN,
            // ordered by id_operadora_pdv, which is also returned.
            String sql = "select distinct op.id_operadora_pdv, op.cod_operadora, op.nome_operadora from elsavo_operadora op join elsavo_produto pr on pr.codigo_operadora = op.cod_operadora join elsavo_operadora_estado ope on ope.codigo_operadora = op.cod_operadora where pr.modelo_recarga <> 'PIN' and ope.estado_atuante='" + (uf ?? "").Replace("'", "''") + "' order by id_operadora_pdv ";


            DataSet rst = clsData.selectGenerico(sql);

            foreach (DataRow row in rst.Tables[0].Rows)
            {
                clsOperadoras objOperadoras = new clsOperadoras();
                // The stored id is read through ConvertType.ToInt32.
                objOperadoras.id_operadora_pdv = ConvertType.ToInt32(row["id_operadora_pdv"]);
                objOperadoras.codigoOperadora = row["cod_operadora"].AsString();
                objOperadoras.nomeOperadora = row["Nome_Operadora"].AsString();
                listaObjOperadoras.Add(objOperadoras);
            }
            return listaObjOperadoras;
        }

        public List<clsEstadosAtuantes> buscaEstadosAtuantes()
        {
            // Rows are appended to the lstEstadosAtuantes field, which is created in the
            // constructor and not cleared here, and that same list object is returned.
            string tabela = "elsavo_operadora_estado";

            DataSet rst = clsData.select(tabela);

            foreach (DataRow row in rst.Tables[0].Rows)
            {
                clsEstadosAtuantes objEstados = new clsEstadosAtuantes();

                objEstados.codigoOperadora = row["codigo_Operadora"].AsString();
                objEstados.estadoAtuante = row["estado_Atuante"].AsString();
                lstEstadosAtuantes.Add(objEstados);
            }
            return lstEstadosAtuantes;
        }

        //Preenche a classe para preenchimento da lista
        private void preencheClasseProdutos(DataRow row, ref clsProdutos produtos)
        {
            // Maps one elsavo_produto row: vlr_preco_variavel goes through Convert.ToBoolean,
            // validity through ToInt32, and the update date is parsed from text with the current
            // culture.
            produtos.id_produto_pdv = ConvertType.ToInt32(row["id_produto_pdv"]);
            produtos.codigoOperadora = row["codigo_Operadora"].AsString();
            produtos.codigoProduto = row["codigo_Produto"].AsString();
            produtos.nomeProduto = row["Nome_Produto"].AsString();
            produtos.vlrPrecoVariavel = Convert.ToBoolean(row["vlr_preco_variavel"]);
            produtos.vlrMinimo = row["vlr_minimo"].AsString();
            produtos.vlrMaximo = row["vlr_maximo"].AsString();
            produtos.vlrIncremento = row["vlr_incremento"].AsString();
            produtos.modeloRecarga = row["modelo_Recarga"].AsString();
            produtos.validade = row["validade"].ToString().ToInt32();
            produtos.datahoraAtualizacaoProduto = Convert.ToDateTime(row["datahora_atualizacao_produto"].AsString());
            produtos.vlrPrecoVenda = row["vlr_preco_venda"].ToString();
        }

        //Retorna uma lista de Produtos para a aplicação principal.
        public List<clsProdutos> listaTodosProdutos()
        {
            // Every stored product, in the order the database returns them.
            List<clsProdutos> listaObjProdutos = new List<clsProdutos>();

            string tabela = "elsavo_produto";

            DataSet rst = clsData.select(tabela);

            foreach (DataRow row in rst.Tables[0].Rows)
            {
                clsProdutos objProdutos = new clsProdutos();
                preencheClasseProdutos(row, ref objProdutos);
                listaObjProdutos.Add(objProdutos);
            }
            return listaObjProdutos;
        }

        //Retorna uma lista de Produtos para a aplicação principal.
        public List<clsProdutos> listaProdutos(string tipoRecarga)
        {
            List<clsProdutos> listaObjProdutos = new List<clsProdutos>();

            // Rows whose model equals tipoRecarga, quoted with ValorSql, plus every AMBOS row;
            // passing AMBOS returns only those rows.
            DataSet rst = clsData.selectGenerico("select * from elsavo_produto where modelo_Recarga = " + ValorSql(tipoRecarga) + " OR modelo_Recarga = 'AMBOS'");

            foreach (DataRow row in rst.Tables[0].Rows)
            {
                clsProdutos objProdutos = new clsProdutos();
                preencheClasseProdutos(row, ref objProdutos);
                listaObjProdutos.Add(objProdutos);
            }
            return listaObjProdutos;
        }

        public List<clsProdutos> listaProdutosOnLineOperadora(string codOperadora)
        {
            List<clsProdutos> listaObjProdutos = new List<clsProdutos>();

            // ONLINE or AMBOS products of one operator, ordered by vlr_preco_venda; the operator
            // code has its quotes doubled.
            string sql = "select * from elsavo_produto where (modelo_Recarga = 'ONLINE' OR modelo_Recarga = 'AMBOS') AND codigo_operadora = '" + (codOperadora ?? "").Replace("'", "''") + "' order by vlr_preco_venda ";

            DataSet rst = clsData.selectGenerico(sql);

            foreach (DataRow row in rst.Tables[0].Rows)
            {
                clsProdutos objProdutos = new clsProdutos();
                preencheClasseProdutos(row, ref objProdutos);
                listaObjProdutos.Add(objProdutos);
            }
            return listaObjProdutos;
        }

        public String receberUf()
        {
            // The uf of the loaded settings, the same value recebeXml_TransacaoRecargaPIN sends as
            // uf_terminal.
            return parametrosGerais.uf;

        }

        public bool capturaUltimaVenda(out int venda)
        {
            // venda is 0 on every false return.
            venda = 0;

            DataSet rst = new DataSet();

            string sql = "select max(codigo) from elsavo_venda";
            try
            {
                // Any database failure returns false with venda still 0.
                rst = clsData.selectGenerico(sql);
            }
            catch
            {
                return false;
            }

            if (rst.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            else
            {
                // GetCell reads the first cell of the result; only a positive value counts as a
                // last sale.
                venda = rst.GetCell<int>(0);

                if (venda > 0) return true;
                else return false;
            }
        }

        #endregion

    }
}
