/*
 * Builds an NF-e XML document from a DadosNFe object. GeraNotaFiscal loads XSD schemas into the
 * dsSchema DataSet and adds one row per XML group through preencheNFE.AddRow. It then turns the
 * DataSet into XML, strips the wrapper root and writes the tree through the shared gravador writer
 * using funcaoRecursiva and funcaoAtributos. The docXml field gets the same XML text and is signed
 * in place by AssinarXML, whose result becomes GeraNotaFiscal's return value. The set* helpers,
 * dispatched by setTabelas, fill single DataRows with caller data, fixed values and *_Id link
 * columns; they read dsSchema and objDadosNfe, so both must be prepared before any helper runs.
 */
using DRABERIX.NFe40.Classes.Estrutura;
using DRABERIX.NFe40.Classes;
using Draberix.Functions;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Classe que manipula o arquivo ...-nfe.XML
    /// - A idéia desta classe é validar e criar o arquivo um tipo DataSet
    ///   preenchido e depois transformá-lo em XML.
    /// 
    /// </summary>
    public class Arquivo
    {
        private DataSet dsNfe { get; set; }
        /// <summary>
        /// DataSet whose tables and relations are inferred from the XSD files; getSchemas replaces
        /// the instance, so any setting made on the old one before that call is lost.
        /// </summary>
        private DataSet dsSchema { get; set; }
        /// <summary>
        /// Input of the current GeraNotaFiscal call; the set* helpers read their values from its
        /// ralmefenDados* members, so it must be assigned before any of them run.
        /// </summary>
        private DadosNFe objDadosNfe { get; set; }
        private XmlSchema objSchema { get; set; }

        /// <summary>
        /// Document that AssinarXML signs in place; GeraNotaFiscal loads it from the same text that
        /// funcaoRecursiva writes out, so the two are separate copies.
        /// </summary>
        private XmlDocument docXml { get; set; }

        /// <summary>
        /// Row builder created anew on each GeraNotaFiscal call; every AddRow call targets dsSchema
        /// by table name.
        /// </summary>
        private preencheNFE addDadosNfe;

        // Propriedades
        public string PathRepositorios { get; set; }
        public string PathGerarNFe { get; set; }
        public string PathGravarRetorno { get; set; }
        public string WebServiceComunicacao { get; set; }

        /// <summary>
        /// GeraNotaFiscal does not read this field; it reads the tree under
        /// objDadosNfe.ObjArq.enviaNFe instead.
        /// </summary>
        public ralmefenDadosEnviaNFe enviaNFe = new ralmefenDadosEnviaNFe();

        // Construtor
        public Arquivo()
        {
            // Paths start empty; setDataSet prefixes its schema file names with PathRepositorios,
            // so that property must be set before it runs.
            this.PathRepositorios = "";
            this.PathGerarNFe = "";
            this.PathGravarRetorno = "";
            this.WebServiceComunicacao = "";

            // These instances are only starting values; getSchemas replaces dsSchema and
            // GeraNotaFiscal reloads docXml with the generated text.
            this.dsNfe = new DataSet();
            this.dsSchema = new DataSet();
            this.objSchema = new XmlSchema();
            this.docXml = new XmlDocument();
        }

        /// <summary>
        /// Função: AssinarXML
        /// OBJETIVO: ASSINAR O ARQUIVO XML [docXml]
        /// RETORNO: BOOLEANO
        /// PARAMETROS: CAMINHO COMPLETO DO CERTIFICADO E SUA SENHA
        /// </summary>
        private Boolean AssinarXML(String caminhoCertificado, String passwdCertificado)
        {
            // docXml is a property and C# cannot pass a property by ref, so the document goes
            // through a local that Assina may replace, and the result is copied back into the
            // property.
            XmlDocument documento = docXml;
            Boolean assinado = AssinarNFE.Assina(ref documento, EnmNomesTabelas.infNFe, caminhoCertificado, passwdCertificado);
            docXml = documento;
            return assinado;
        }

        /// <summary>
        /// FUNÇÃO: GERA NOTA FISCAL
        /// OBJETIVO: PREENCHER O OBJETO DO DATASET [DSNFE] COM TODOS OS DADOS QUE SÃO NECESSÁRIOS
        ///           PARA GERAR UM XML
        /// RETORNO: BOOLEANO
        /// PARAMETROS: OBJETO CONTENDO TODOS OS DADOS NECESSÁRIOS
        /// </summary>

        public Boolean GeraNotaFiscal(DadosNFe objDadosNFe)
        {
            // Stored in the field so that the set* helpers, which take no data argument, can reach
            // the input.
            objDadosNfe = objDadosNFe;
            // tem que carregar os dados do XSD primeiro
            dsSchema.EnforceConstraints = false;

            // getSchemas assigns a brand-new DataSet to dsSchema, so the EnforceConstraints
            // setting made just before applies to the discarded instance; the next statement
            // repeats it on the new one. The boolean result of getSchemas is not checked here.
            getSchemas(EnmEsquemas.ENVIO);

            // With constraints off, unique and foreign-key checks are suspended, so rows can be
            // added table by table without the parent row needing to exist first.
            dsSchema.EnforceConstraints = false;

            // A fresh builder per call, constructed from a fixed template path.
            addDadosNfe = new preencheNFE(@"C:\INETPUB\wwwroot\NFE\TEMPLATE\v2.0\Template_Recepcao.xml");
             
            // Each call passes a table name and the matching object from the tree under
            // ObjArq.enviaNFe. There is no try block in this section, so a null parent object
            // (emit, dest and so on) throws from the member access and the exception leaves
            // GeraNotaFiscal.
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.infNFe), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.ide), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_ide);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.emit), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_emit);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.enderEmit), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_emit.ralmefen_enderemit);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.dest), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_dest);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.enderDest), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_dest.ralmefen_enderdest);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.retirada), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_retirada);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.entrega), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_entrega);

            // Items are optional: a null or empty det list skips the loop, so no det, prod or tax
            // rows are added at all.
            if (objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_det != null && objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_det.Count > 0)
            {
                foreach( var Det in objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_det)
                {
                    var item = Det;

                    // Each item adds eight rows in nesting order: det, prod, imposto, ICMS, PIS,
                    // PISAliq, COFINS, COFINSAliq. For two items that is sixteen rows. A null
                    // imposto, pis or cofins on an item throws out of GeraNotaFiscal.
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.det), item);
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.prod), item.ralmefen_prod);
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.imposto), item.ralmefen_imposto);
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.ICMS), item.ralmefen_imposto.ralmefen_icms);
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.PIS), item.ralmefen_imposto.ralmefen_pis);
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.PISAliq), item.ralmefen_imposto.ralmefen_pis.ralmefen_pisaliq);
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.COFINS), item.ralmefen_imposto.ralmefen_cofins);
                    addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.COFINSAliq), item.ralmefen_imposto.ralmefen_cofins.ralmefen_cofinsaliq);
                }
            }
            // Totals and transport come after the items; each call dereferences its parent (total,
            // transp, vol), so a null parent throws, as above.
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.total), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_total);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.ICMSTot), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_total.ralmefen_icmstotal);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.transp), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.transporta), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_transportadora);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.veicTransp), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_veictransp);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.reboque), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_reboque);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.vol), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_vol);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.lacres), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_transp.ralmefen_vol.ralmefen_lacre);
            addDadosNfe.AddRow(dsSchema, nameof(EnmNomesTabelas.infAdic), objDadosNfe.ObjArq.enviaNFe.ralmefen_NFe.ralmefen_infNfe.ralmefen_infAdic);
            

            // XmlDataDocument exposes the DataSet as XML whose root element is the DataSet itself,
            // with nested table rows beneath it. Its text is reloaded into a plain XmlDocument so
            // nodes can be moved without touching the synchronized DataSet.
            XmlDataDocument xmlDataDoc = new XmlDataDocument(dsSchema);
            XmlDocument docxml = new XmlDocument();
            docxml.LoadXml(xmlDataDoc.OuterXml);
            // ChildNodes is a live list: it keeps referring to the old root's children after that
            // root leaves the document, and it shrinks as each child is moved away.
            XmlNodeList nodeList = docxml.FirstChild.ChildNodes;

            try
            {
                // REMOVE O NODE [NEWDATASET] PARA QUE AO GRAVAR O ARQUIVO XML AS TAGS FIQUEM CORRETAS
                docxml.RemoveChild(docxml.FirstChild);

                // Each AppendChild moves nodeList[0] out of the old root, so the loop ends when
                // the list is empty. An XmlDocument holds only one document element, so a second
                // element child makes AppendChild throw and the method returns false.
                while (nodeList.Count > 0)
                {
                    docxml.AppendChild(nodeList[0]);
                }
            }
            catch
            {
                return false;
            }
            XmlTextWriter writer = new XmlTextWriter("C:\\TESTE.xml", System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            writer.Close();

            string nomeCertificado = AssinarNFE.getNomeCertificado(@"C:\inetpub\wwwroot\nfe\certificado\associacao.pfx", "CERTIFICATE_PASSWORD");

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(docxml.OuterXml);
            // gerando a tag da NFe [p/assinar]
            docXml.LoadXml(docxml.OuterXml);

            // gravador is a field because funcaoRecursiva and funcaoAtributos write through it; it
            // must be open and have its document started before the first recursive call.
            gravador = new XmlTextWriter("C:\\TESTEGRAVADOR.xml", System.Text.Encoding.UTF8);
            gravador.Formatting = Formatting.Indented;
            gravador.Indentation = 4;
            gravador.WriteStartDocument();

            try
            {
                // Writes the whole tree from the top-level nodes down. An exception from the
                // recursion closes the writer with whatever was written so far and returns false
                // without signing.
                funcaoRecursiva(docxml.ChildNodes);
            }
            catch
            {
                gravador.Close();
                return false;
            }

            // ASSEGURANDO QUE A NOTA FOI ASSINADA ANTES DE GRAVAR O ARQUIVO XML
            Boolean resposta = AssinarXML(@"C:\inetpub\wwwroot\nfe\certificado\associacao.pfx", "CERTIFICATE_PASSWORD");

            // The document is ended only after signing, and the signing result, not the write,
            // decides the return value. The written output comes from docxml, while signing acts
            // on the docXml field.
            gravador.WriteEndDocument();
            gravador.Flush();
            gravador.Close();

            return resposta;
        }

        /// <summary>
        /// Writer shared by GeraNotaFiscal, funcaoRecursiva and funcaoAtributos; the two helpers
        /// assume GeraNotaFiscal has already opened it and started the document.
        /// </summary>
        XmlTextWriter gravador;

        /// <summary>
        /// Writes nodes depth first through gravador. IE, IEST and CRT siblings are held back and
        /// written after the next enderEmit or enderDest sibling closes. If no such sibling follows
        /// at the same level, the held nodes are written at the end of that level.
        /// </summary>
        private void funcaoRecursiva(XmlNodeList listaNos)
        {
            try
            {
                // Held IE, IEST and CRT nodes of this level, in document order; each recursion
                // level has its own list, so a held node is only ever released among its own
                // siblings.
                List<XmlNode> listaNosErrados = new List<XmlNode>();
                // Set once an enderEmit or enderDest element has been written and cleared only
                // when held nodes are flushed. If nothing is held yet, the held nodes go out after
                // the next element written, not right after the address: [enderEmit, IE, fone] is
                // written as enderEmit, fone, IE.
                Boolean temNodeIE = false;

                // The count is read once; the source list is not changed while writing, so it
                // stays valid for the whole loop.
                int numeroNos = listaNos.Count;

                for (int i = 0; i < numeroNos; i++)
                {
                    // A held node is skipped here together with its children and attributes; only
                    // its InnerText is written later, so any inner structure is flattened to text.
                    if (listaNos[i].Name == "IE" || listaNos[i].Name == "IEST" || listaNos[i].Name == "CRT")
                    {
                        listaNosErrados.Add(listaNos[i]);
                        continue;
                    }
                    else if (listaNos[i].Name.StartsWith("#"))
                    {
                        // Names starting with '#' are text, CDATA, whitespace, comment and similar
                        // nodes; none is written as an element here, and an element's own text is
                        // written further down from its LastChild.
                        continue;
                    }

                    // NFe and Signature are opened with their namespace URIs, which writes a
                    // default xmlns on them. Every other element is written by name only, so in
                    // the text it falls under the default namespace declared by its nearest such
                    // ancestor.
                    if (listaNos[i].Name == "NFe")
                        gravador.WriteStartElement("NFe", "http://www.portalfiscal.inf.br/nfe");
                    else if (listaNos[i].Name == "Signature")
                        gravador.WriteStartElement("Signature", "http://www.w3.org/2000/09/xmldsig#");
                    else
                        gravador.WriteStartElement(listaNos[i].Name);

                    // Attributes must be written right after the start tag and before any content,
                    // which is why this comes before the recursion and the text value.
                    if (listaNos[i].Attributes.Count > 0)
                    {
                        funcaoAtributos(listaNos[i].Attributes);
                    }
                    // Child elements are written first, then this element's own text, then the end
                    // tag.
                    if (listaNos[i].HasChildNodes)
                    {
                        funcaoRecursiva(listaNos[i].ChildNodes);
                    }
                    if (listaNos[i].Name == "enderEmit" || listaNos[i].Name == "enderDest")
                    {
                        temNodeIE = true;
                    }
                    // Leaf text comes from the last child: for <nNF>15</nNF> the last child is the
                    // text node '15', which WriteValue writes. An element whose last child is an
                    // element has a null Value, so nothing extra is written; with mixed content
                    // only the final text node is kept.
                    if (listaNos[i].LastChild != null && listaNos[i].LastChild.Value != null)
                    {
                        gravador.WriteValue(listaNos[i].LastChild.Value);
                    }

                    gravador.WriteEndElement();

                    // After the element closes, held nodes are flushed if an address element has
                    // been seen at this level. For children [CNPJ, xNome, IE, enderEmit, CRT] the
                    // output is CNPJ, xNome, enderEmit, IE, CRT, with CRT written by the loop
                    // after this one.
                    if (temNodeIE)
                    {
                        if (listaNosErrados.Count > 0)
                        {
                            for (int j = 0; j < listaNosErrados.Count; j++)
                            {
                                // This uses the held node's text, so a held node with no
                                // children is written empty.
                                gravador.WriteElementString(listaNosErrados[j].Name, listaNosErrados[j].InnerText);
                                temNodeIE = false;
                            }
                            listaNosErrados.Clear();                            
                        }
                    }
                }
                // Held nodes with no address sibling after them are written at the end of this level.
                for (int j = 0; j < listaNosErrados.Count; j++)
                {
                    // Used when no address element follows the held nodes at this level; for
                    // example, children [xNome, IE, CRT] are written as xNome, IE, CRT with IE and
                    // CRT coming after every other sibling.
                    gravador.WriteElementString(listaNosErrados[j].Name, listaNosErrados[j].InnerText);
                }
            }
            catch
            {
                // Rethrows so that GeraNotaFiscal's catch closes the writer and returns false.
                throw;
            }
            return;
        }

        /// <summary>
        /// Copies each attribute by its qualified name and value onto the element just opened by
        /// gravador. Any writer exception is swallowed, and the attributes after the failing one
        /// are then not written.
        /// </summary>
        private void funcaoAtributos(XmlAttributeCollection atributos)
        {
            try
            {
                int tamanho = atributos.Count;

                for (int i = 0; i < tamanho; i++)
                {
                    gravador.WriteAttributeString(atributos[i].Name, atributos[i].Value);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        //  FUNÇÃO: GET SCHEMAS
        //  OBJETIVO: RECUPERAR OS SCHEMAS [XSD]
        //  RETORNO: BOOLEANO
        //  PARAMETROS: TIPO DE ESQUEMA 
        /// </summary>
        private Boolean getSchemas(EnmEsquemas oEsquema)
        {
            try
            {
                String caminho = @"C:\INETPUB\WWWROOT\NFE\XSD";

                // A new DataSet replaces the old one, so schemas and rows from an earlier call are
                // dropped, along with anything configured on the previous instance.
                this.dsSchema = new DataSet();

                // A missing folder leaves dsSchema with no tables; later validaTabela checks then
                // fail for every name.
                if (Directory.Exists(caminho))
                {
                    // GetFiles returns full paths that begin with caminho exactly as passed, which
                    // is what lets the StartsWith test below compare against caminho plus a
                    // backslash plus a file-name prefix.
                    String[] arquivosXsd = Directory.GetFiles(caminho, "*.xsd");

                    if (arquivosXsd.Length > 0)
                    {
                        for (int i = 0; i < arquivosXsd.Length; i++)
                        {
                            if (oEsquema == EnmEsquemas.ENVIO)
                            {
                                // For ENVIO a file qualifies when its name begins with enviNFe or
                                // nfe. The match is case-sensitive, so a file beginning with NFe
                                // is skipped. Each matching schema is merged into the same
                                // DataSet.
                                if (arquivosXsd[i].StartsWith(caminho + "\\" + EnmNomesTabelas.enviNFe.ToString()) ||
                                    arquivosXsd[i].StartsWith(caminho + "\\" + EnmNomesTabelas.nfe.ToString()))
                                {
                                    this.dsSchema.ReadXmlSchema(arquivosXsd[i]);
                                }
                            }
                            else if (oEsquema == EnmEsquemas.CANCELAMENTO)
                            {
                                if (arquivosXsd[i] == "cancNFe")
                                {
                                    this.dsSchema.ReadXmlSchema(arquivosXsd[i]);
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch
            {
                // An error while reading a schema ends the method; schemas merged before the error
                // stay in dsSchema.
                return false;
            }
        }

        /// <summary>
        /// FUNÇÃO: SET DATASET
        /// OBJETIVO: PREENCHER O OBJETO DO DATASET COM BASE NO XSD [CONTENDO O XML SCHEMA]
        /// RETORNO: BOOLEANO
        /// PARAMETROS: NOME [SCHEMA DA NOTA FISCAL]
        /// </summary>

        private Boolean setDataSet(String nomeTabela)
        {
            try
            {
                // Merges two schemas into dsSchema: first the file named by nomeTabela, which must
                // include its extension, then enviNFe with '.xsd' appended. Both are read from
                // PathRepositorios, and a failure after the first read leaves that schema merged.
                if (this.dsSchema != null)
                {// LEITURA DA TABELA [NOTAS] E [CORPO DA NOTA]
                    this.dsSchema.ReadXmlSchema(XmlReader.Create(PathRepositorios + "\\" + nomeTabela));
                    // LEITURA DA TABELA [CABEÇALHO], QUE NORTEARÁ A CRIAÇÃO DO XML FINAL
                    this.dsSchema.ReadXmlSchema(XmlReader.Create(PathRepositorios + "\\" + EnmNomesTabelas.enviNFe.ToString() + ".xsd"));

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Métodos ---------------------
        /// </summary>

        #region Métodos__
        private Boolean setTabelas(EnmNomesTabelas nomeTabela)
        {
            // Single-row tables use index 0, so the helpers that store idx + 1 give them 1.
            return setTabelas(nomeTabela, 0);
        }

        /// <summary>
        /// Creates one row for the named table, fills it through the matching set* helper and adds
        /// it to dsSchema. idx is the zero-based item position; the helpers store idx + 1 in link
        /// columns, so idx 2 gives det_Id 3. Any exception is caught and the row is not added.
        /// </summary>
        private Boolean setTabelas(EnmNomesTabelas nomeTabela, int idx)
        {
            try
            {
                // A table missing from the loaded schemas ends the call before criaLinha, which
                // would otherwise look up a null table.
                if (!validaTabela(nomeTabela.ToString()))
                    return false;

                Boolean success = false;
                // The row is created before the switch, so the cancNFe and nfe cases return
                // without adding it; a row that is never added stays detached and is discarded.
                DataRow linha = criaLinha(nomeTabela.ToString());

                switch (nomeTabela)
                {
                    case EnmNomesTabelas.cancNFe:
                        return true;
                    case EnmNomesTabelas.COFINS:
                        success = setCofins(linha, idx);
                        break;
                    case EnmNomesTabelas.COFINSAliq:
                        success = setCofinsAliq(linha, idx);
                        break;
                    case EnmNomesTabelas.dest:
                        success = setDestinatarioNota(linha);
                        break;
                    case EnmNomesTabelas.det:
                        success = setDetalhes(linha, idx);
                        break;
                    case EnmNomesTabelas.enderDest:
                        success = setEnderDestinatario(linha);
                        break;
                    case EnmNomesTabelas.enderEmit:
                        success = setEnderEmitente(linha);
                        break;
                    // setEnviNFe works on a row of its own, so the linha created here is added
                    // with no values set by a helper.
                    case EnmNomesTabelas.enviNFe:
                        success = setEnviNFe();
                        break;
                    case EnmNomesTabelas.entrega:
                        success = setEntrega(linha);
                        break;
                    case EnmNomesTabelas.emit:
                        success = setEmitenteNota(linha);
                        break;
                    case EnmNomesTabelas.ICMS:
                        success = setICMS(linha, idx);
                        break;
                    case EnmNomesTabelas.ICMS00:
                        success = setICMS00(linha, idx);
                        break;
                    case EnmNomesTabelas.ICMSTot:
                        success = setICMSTot(linha);
                        break;
                    case EnmNomesTabelas.ide:
                        success = setIdentificacaoNota(linha);
                        break;
                    case EnmNomesTabelas.imposto:
                        success = setImpostos(linha, idx);
                        break;
                    case EnmNomesTabelas.infAdic:
                        success = setInfoAdicionais(linha);
                        break;
                    case EnmNomesTabelas.infNFe:
                        success = setinfNFe(linha);
                        break;
                    case EnmNomesTabelas.lacres:
                        success = setLacres(linha);
                        break;
                    case EnmNomesTabelas.nfe:
                        // FUNÇÃO QUE NÃO REPRESENTA NENHUMA TABELA AINDA
                        return true;
                    case EnmNomesTabelas.PIS:
                        success = setPis(linha, idx);
                        break;
                    case EnmNomesTabelas.PISAliq:
                        success = setPisAliq(linha, idx);
                        break;
                    case EnmNomesTabelas.prod:
                        success = setProduto(linha, idx);
                        break;
                    case EnmNomesTabelas.reboque:
                        success = setReboque(linha);
                        break;
                    case EnmNomesTabelas.retirada:
                        success = setRetirada(linha);
                        break;
                    case EnmNomesTabelas.total:
                        success = setTotal(linha);
                        break;
                    case EnmNomesTabelas.transp:
                        success = setTransportadora(linha);
                        break;
                    case EnmNomesTabelas.transporta:
                        success = setTransporta(linha);
                        break;
                    case EnmNomesTabelas.veicTransp:
                        success = setVeicTransp(linha);
                        break;
                    case EnmNomesTabelas.vol:
                        success = setVolume(linha);
                        break;
                    // Table names without a case still get a row added, with only default values.
                    default:
                        break;
                }

                // correcao para todas as colunas serem NULAS
                for (int i = 0; i < linha.Table.Columns.Count; i++)
                {
                    // Relaxes every column to accept DBNull, so columns the helper left unset are
                    // accepted as null when the row is added.
                    linha.Table.Columns[i].AllowDBNull = true;
                }
                // The row is added whatever the helper returned, because success is not checked
                // before this point.
                dsSchema.Tables[nomeTabela.ToString()].Rows.Add(linha);
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// TABELAS DO DATASET NFE
        /// </summary>
        private Boolean setICMSTot(DataRow linha)
        {
            // Sets nothing, so the row keeps its default values.
            return true;
        }

        private Boolean setICMS00(DataRow linha, int idx)
        {
            return true;
        }

        private Boolean setICMS(DataRow linha, int idx)
        {
            // preencher dados da tabela
            linha[EnmTabelaICMS.imposto_id.ToString()] = 1;
            // imposto_id is fixed at 1 while ICMS_Id follows the item: idx 1 gives ICMS_Id 2,
            // linked to imposto 1.
            linha[EnmTabelaICMS.ICMS_Id.ToString()] = idx + 1;

            return true;
        }

        private Boolean setCabecalho(ref String msgOperacao)
        {
            try
            {
                // Adds a header row only when a cabecMsg table exists; a missing table is not
                // treated as an error and still returns true.
                if (dsSchema.Tables.Count > 0 && dsSchema.Tables[EnmNomesTabelas.cabecMsg.ToString()] != null)
                {
                    DataRow linha = dsSchema.Tables[EnmNomesTabelas.cabecMsg.ToString()].NewRow();

                    linha[EnmTabelaCabecalho.versao.ToString()] = "1.10";
                    linha[EnmTabelaCabecalho.versaoDados.ToString()] = "1.10";

                    dsSchema.Tables[EnmNomesTabelas.cabecMsg.ToString()].Rows.Add(linha);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setDestinatarioNota(DataRow linha)
        {
            // preencher dados da tabela
            try
            {
                // Each assignment reads objDadosNfe.ralmefenDadosDestinatarioNota; if it is null,
                // or a column name is not in the table, the exception is caught and false is
                // returned with the row partly filled.
                linha[EnmTabelaDest.CNPJ.ToString()] = objDadosNfe.ralmefenDadosDestinatarioNota.CNPJ;
                linha[EnmTabelaDest.xNome.ToString()] = objDadosNfe.ralmefenDadosDestinatarioNota.RazaoSocial;
                linha[EnmTabelaDest.IE.ToString()] = objDadosNfe.ralmefenDadosDestinatarioNota.InscricaoEstadual;
                // There is a single destination, so dest_Id and its parent link infNFe_Id are both
                // 1.
                linha[EnmTabelaDest.dest_Id.ToString()] = 1;
                linha[EnmTabelaDest.infNFe_Id.ToString()] = 1;

                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setDetalhes(DataRow linha, int idx)
        {
            // preencher dados da tabela 
            try
            {
                // nItem and det_Id both hold the 1-based item number (idx 0 gives 1), and
                // infNFe_Id ties each item to infNFe row 1.
                linha["nItem"] = idx + 1;
                linha[EnmTabelainfNFe.det_Id.ToString()] = idx + 1;
                linha[EnmTabelainfNFe.infNFe_Id.ToString()] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void defineSituacaoTributariaICMS(EnmICMS_CodigosTributacaoICMS enmICMS_CodigosTributacaoICMS, int idx)
        {
        }

        private Boolean setEmitenteNota(DataRow linha)
        {
            try
            {
                linha[EnmTabelaemit.CNPJ.ToString()] = objDadosNfe.ralmefenDadosEmitente.CNPJ;

                // A stored DBNull and an empty string both read back as an empty string here, so
                // CPF is filled only when no CNPJ value was stored.
                if (linha[EnmTabelaemit.CNPJ.ToString()].ToString() == "")
                {
                    linha[EnmTabelaemit.CPF.ToString()] = objDadosNfe.ralmefenDadosEmitente.CPF;
                }
                linha[EnmTabelaemit.xNome.ToString()] = objDadosNfe.ralmefenDadosEmitente.RazaoSocial;
                linha[EnmTabelaemit.xFant.ToString()] = objDadosNfe.ralmefenDadosEmitente.NomeFantasia;
                linha[EnmTabelaemit.emit_Id.ToString()] = 1;
                linha[EnmTabelaemit.infNFe_Id.ToString()] = 1;
                linha[EnmTabelaemit.IE.ToString()] = 123456789012L;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Fills the destination address row using column names from EnmTabelaenderEmit, so the
        /// enderDest table must have columns with those names. There is no try block, so a null
        /// address object throws to setTabelas, whose catch then skips adding the row.
        /// </summary>
        private Boolean setEnderDestinatario(DataRow linha)
        {
            // preencher dados da tabela

            linha[EnmTabelaenderEmit.xLgr.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.Logradouro;
            linha[EnmTabelaenderEmit.nro.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.Numero;
            linha[EnmTabelaenderEmit.xCpl.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.Complemento;
            linha[EnmTabelaenderEmit.xBairro.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.Bairro;
            linha[EnmTabelaenderEmit.cMun.ToString()] = 5030801;
            linha[EnmTabelaenderEmit.xMun.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.Municipio;
            linha[EnmTabelaenderEmit.UF.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.UF;
            linha[EnmTabelaenderEmit.CEP.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.CEP;
            linha[EnmTabelaenderEmit.cPais.ToString()] = 1058;
            linha[EnmTabelaenderEmit.xPais.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.Pais;
            linha[EnmTabelaenderEmit.fone.ToString()] = objDadosNfe.ralmefenDadosEnderecoDestinatario.Fone;
            // Only dest_Id is set, linking this address to the single dest row.
            linha[EnmTabelaenderEmit.dest_Id.ToString()] = 1;

            return true;
        }

        /// <summary>
        /// Uses the same column layout as the destination address, reading from
        /// ralmefenDadosEnderecoEmitente and linking through emit_Id = 1. Like that method, it
        /// throws instead of returning false.
        /// </summary>
        private Boolean setEnderEmitente(DataRow linha)
        {
            // preencher dados da tabela
            linha[EnmTabelaenderEmit.xLgr.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.Logradouro;
            linha[EnmTabelaenderEmit.nro.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.Numero;
            linha[EnmTabelaenderEmit.xCpl.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.Complemento;
            linha[EnmTabelaenderEmit.xBairro.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.Bairro;
            linha[EnmTabelaenderEmit.cMun.ToString()] = 3502200;
            linha[EnmTabelaenderEmit.xMun.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.Municipio;
            linha[EnmTabelaenderEmit.UF.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.UF;
            linha[EnmTabelaenderEmit.CEP.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.CEP;
            linha[EnmTabelaenderEmit.cPais.ToString()] = 1058;
            linha[EnmTabelaenderEmit.xPais.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.Pais;
            linha[EnmTabelaenderEmit.fone.ToString()] = objDadosNfe.ralmefenDadosEnderecoEmitente.Fone;
            linha[EnmTabelaenderEmit.emit_Id.ToString()] = 1;

            return true;
        }

        private Boolean setEntrega(DataRow linha)
        {
            // preencher dados da tabela
            try
            {
                linha[EnmTabelaentrega.CNPJ.ToString()] = objDadosNfe.ralmefenDadosLocalEntrega.CNPJ;
                linha[EnmTabelaentrega.xLgr.ToString()] = objDadosNfe.ralmefenDadosLocalEntrega.Logradouro;
                linha[EnmTabelaentrega.nro.ToString()] = objDadosNfe.ralmefenDadosLocalEntrega.Numero;
                linha[EnmTabelaentrega.xCpl.ToString()] = objDadosNfe.ralmefenDadosLocalEntrega.Complemento;
                linha[EnmTabelaentrega.xBairro.ToString()] = objDadosNfe.ralmefenDadosLocalEntrega.Bairro;
                linha[EnmTabelaentrega.cMun.ToString()] = 3550308;
                linha[EnmTabelaentrega.xMun.ToString()] = objDadosNfe.ralmefenDadosLocalEntrega.Municipio;
                linha[EnmTabelaentrega.UF.ToString()] = objDadosNfe.ralmefenDadosLocalEntrega.UF;
                // infNFe_Id is the only link column, so the delivery row sits directly under
                // infNFe row 1.
                linha[EnmTabelaentrega.infNFe_Id.ToString()] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setEnviNFe()
        {
            try
            {
                // Tables[name] returns null for an unknown name, so this check keeps NewRow from
                // being called on null.
                if (dsSchema.Tables.Count > 0 && dsSchema.Tables[nameof(EnmNomesTabelas.enviNFe)] != null)
                {
                    DataRow linha = dsSchema.Tables[nameof(EnmNomesTabelas.enviNFe)].NewRow();
                }
                return true;

            }
            catch
            {
                // Both paths return true, so this helper never reports failure.
                return true;
            }
        }

        private Boolean setIdentificacaoNota(DataRow linha)
        {
            // preencher dados da tabela
            try 
            {
                linha[EnmTabelaide.cUF.ToString()] = 35; // São Paulo
                // cNF is stored as text, while the enum-typed fields below are cast to int, so
                // their columns get the numeric code rather than the enum name.
                linha[EnmTabelaide.cNF.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.codigoNumericoNf.ToString();
                linha[EnmTabelaide.natOP.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.naturezaOperacao;
                linha[EnmTabelaide.indPag.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.indiceCondicaoPagamento;
                linha[EnmTabelaide.mod.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.modeloNotaFiscal;
                linha[EnmTabelaide.serie.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.serieNotaFiscal;
                linha[EnmTabelaide.nNF.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.numeroNotaFiscal;
                linha[EnmTabelaide.tpNF.ToString()] = (int)objDadosNfe.ralmefenDadosIdentificacao.tipoDocumentoFiscal;
                linha[EnmTabelaide.cMunFG.ToString()] = 3550308;
                linha[EnmTabelaide.tpImp.ToString()] = (int)objDadosNfe.ralmefenDadosIdentificacao.formatoImpressaoDANFE;
                linha[EnmTabelaide.tpEmis.ToString()] = (int)objDadosNfe.ralmefenDadosIdentificacao.formaEmissaoNFe;
                linha[EnmTabelaide.cDV.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.DigitoVerificadorChaveDeAcesso;
                linha[EnmTabelaide.tpAmb.ToString()] = (int)objDadosNfe.ralmefenDadosIdentificacao.tipoDoAmbienteDeEmissao;
                linha[EnmTabelaide.finNFe.ToString()] = (int)objDadosNfe.ralmefenDadosIdentificacao.finalidadeDaEmissao;
                linha[EnmTabelaide.procEmi.ToString()] = (int)objDadosNfe.ralmefenDadosIdentificacao.processoEmissaoNFe;
                linha[EnmTabelaide.verProc.ToString()] = objDadosNfe.ralmefenDadosIdentificacao.versaoProcessoEmissaoNFe;
                linha[EnmTabelaide.ide_Id.ToString()] = 1;
                linha[EnmTabelaide.infNFe_Id.ToString()] = 1;

                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setImpostos(DataRow linha, int idx)
        {
            // preencher dados da tabela
            linha[EnmTableImposto.det_id.ToString()] = idx + 1;
            // det_id and imposto_Id both equal idx + 1, so the imposto row of item n links to det
            // row n.
            linha[EnmTableImposto.imposto_Id.ToString()] = idx + 1;

            return true;
        }

        private Boolean setPis(DataRow linha, int idx)
        {
            // preencher dados da tabela
            linha[EnmTabelaPIS.imposto_id.ToString()] = 1;
            // As with ICMS, imposto_id stays at 1 while PIS_Id follows the item.
            linha[EnmTabelaPIS.PIS_Id.ToString()] = idx + 1;

            return true;
        }

        private Boolean setPisAliq(DataRow linha, int idx)
        {
            return true;
        }

        private Boolean setCofins(DataRow linha, int idx)
        {
            // preencher dados da tabela
            linha[EnmTabelaCOFINS.imposto_id.ToString()] = 1;
            linha[EnmTabelaCOFINS.COFINS_Id.ToString()] = idx + 1;

            return true;
        }

        private Boolean setCofinsAliq(DataRow linha, int idx)
        {
            // preencher dados da tabela
            linha[EnmTabelaCOFINSAliq.CST.ToString()] = "01";
            // CST is the fixed text '01', and the link column is named from EnmTabelaCOFINS, so
            // the COFINSAliq table must have a column with that name.
            linha[EnmTabelaCOFINS.COFINS_Id.ToString()] = idx + 1;

            return true;
        }

        private Boolean setinfNFe(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelainfNFe.Id.ToString()] = "NFe35080599999090910270550010000000015180051273";
                // Id and versao are literals rather than values read from objDadosNfe; infNFe_Id 1
                // is the key that the other helpers' infNFe_Id = 1 values refer to.
                linha[EnmTabelainfNFe.versao.ToString()] = "1.10";
                linha[EnmTabelainfNFe.infNFe_Id.ToString()] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private DataRow criaLinha(String nomeTabela)
        {
            // NewRow builds a detached row with the table's columns, and the row belongs to no
            // table until Rows.Add. A missing table makes Tables[...] null and this throws, which
            // is why setTabelas calls validaTabela first.
            return dsSchema.Tables[nomeTabela].NewRow();
        }

        private Boolean setInfoAdicionais(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelainfAdic.infAdic_Id.ToString()] = 1;
                // Links the single infAdic row to infNFe row 1.
                linha[EnmTabelainfAdic.infNFe_Id.ToString()] = 1;

                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setLacres(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelalacres.vol_Id.ToString()] = 1;
                // Lacres are linked to vol row 1, the key setVolume gives the volume row.
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setProduto(DataRow linha, int idx)
        {
            return true;
        }

        private Boolean setReboque(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelareboque.transp_Id.ToString()] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setRetirada(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelaretirada.CNPJ.ToString()] = objDadosNfe.ralmefenDadosLocalRetirada.CNPJ;

                linha[EnmTabelaretirada.xLgr.ToString()] = objDadosNfe.ralmefenDadosLocalRetirada.Logradouro;
                linha[EnmTabelaretirada.nro.ToString()] = objDadosNfe.ralmefenDadosLocalRetirada.Numero;
                linha[EnmTabelaretirada.xCpl.ToString()] = objDadosNfe.ralmefenDadosLocalRetirada.Complemento;
                linha[EnmTabelaretirada.xBairro.ToString()] = objDadosNfe.ralmefenDadosLocalRetirada.Bairro;
                linha[EnmTabelaretirada.cMun.ToString()] = 3550308;
                linha[EnmTabelaretirada.xMun.ToString()] = objDadosNfe.ralmefenDadosLocalRetirada.Municipio;
                linha[EnmTabelaretirada.UF.ToString()] = objDadosNfe.ralmefenDadosLocalRetirada.UF;
                // The pickup row, like the delivery row, hangs directly under infNFe row 1; a null
                // ralmefenDadosLocalRetirada ends in the catch with false.
                linha[EnmTabelaretirada.infNFe_Id.ToString()] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setTotal(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelaICMSTot.total_Id.ToString()] = 1;
                // The total row is keyed 1 under infNFe 1; ICMSTot rows need that total_Id to
                // attach to it.
                linha[EnmTabelaICMSTot.infNFe_Id.ToString()] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setTransporta(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelatransporta.CNPJ.ToString()] = objDadosNfe.ralmefenDadosTransportadora.CNPJ;
                linha[EnmTabelatransporta.xNome.ToString()] = objDadosNfe.ralmefenDadosTransportadora.Nome;
                linha[EnmTabelatransporta.IE.ToString()] = objDadosNfe.ralmefenDadosTransportadora.InscricaoEstadual;
                linha[EnmTabelatransporta.xEnder.ToString()] = objDadosNfe.ralmefenDadosTransportadora.EnderecoCompleto;
                linha[EnmTabelatransporta.xMun.ToString()] = objDadosNfe.ralmefenDadosTransportadora.Municipio;
                linha[EnmTabelatransporta.UF.ToString()] = objDadosNfe.ralmefenDadosTransportadora.UF;
                // The carrier row links to transp row 1; a null ralmefenDadosTransportadora ends
                // in the catch with false.
                linha[EnmTabelatransporta.transp_Id.ToString()] = 1;

                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setTransportadora(DataRow linha)
        {
            // preencher dados da tabela

            linha[EnmTabeltransp.modFrete.ToString()] = "0";
            // modalidade do frete ---> 0=Por conta do emitente; 1=Por conta do destinatário; 2=Por conta de terceiros; 
            //							3=Próprio por conta do remetente; 4=Próprio por conta do destinatário; 9=Sem frete 
            linha[EnmTabeltransp.transp_Id.ToString()] = 1;
            linha[EnmTabeltransp.infNFe_Id.ToString()] = 1;

            return true;
        }

        private Boolean setVeicTransp(DataRow linha)
        {
            try
            {
                // The vehicle row links to transp row 1.
                linha[EnmTabelaveicTransp.transp_Id.ToString()] = 1;
                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean setVolume(DataRow linha)
        {
            try
            {
                // preencher dados da tabela
                linha[EnmTabelavol.vol_Id.ToString()] = 1;
                // Both the volume key and its transp link are 1, and lacres rows point at this
                // vol_Id.
                linha[EnmTabelavol.transp_Id.ToString()] = 1;

                return true;
            }
            catch
            {
                return false;
            }
        }

        private Boolean validaTabela(String nomeTabela)
        {
            try
            {
                // Returns true only when dsSchema exists, has tables and finds one under this
                // name; DataTableCollection returns null for an unknown name instead of throwing,
                // and any other exception also yields false.
                if (dsSchema != null)
                {
                    if (dsSchema.Tables.Count > 0 && dsSchema.Tables[nomeTabela] != null)
                        return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
