/*
 * Signs XML with an X.509 certificate and finds certificates in the LocalMachine TrustedPeople
 * store or in a certificate file. Assinatura keeps its outcome in two static fields shared by
 * every caller. A signing call stores the signed document and a message, and the three read-only
 * properties return them afterwards. A read must therefore follow a signing call, and concurrent
 * signings overwrite each other's result. Both signing methods append an enveloped signature
 * carrying the certificate in KeyInfo and report most failures as a numeric code instead of
 * throwing. Certificado's lookups mostly return an empty certificate or a message text on failure,
 * and some of them log through CRUD.GlobalNfe.GravaLogDb.
 */
using System;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Serves only as a container for the two static nested classes and has no members of its own.
    /// </summary>
    public class clsAssinaturaDigital
    {
        public static class Assinatura
        {
            /// <summary>
            /// AssinarXML sets this on every path, but AssinaXml sets it only on failure. After a
            /// successful AssinaXml it still holds whatever an earlier call left, or null if there
            /// was none.
            /// </summary>
            private static string msgResultado;
            /// <summary>
            /// Replaced only after a successful signing. After a failure it still holds the
            /// previously signed document, and it is null until the first success.
            /// </summary>
            private static System.Xml.XmlDocument XMLDoc;
            /// <summary>
            /// Signs the first element named RefUri inside xmlString with X509Cert's private key
            /// and returns 0 on success. It returns 7 when anything inside the try fails. LoadXml
            /// runs before the try, so malformed xmlString throws to the caller instead of
            /// producing a code.
            /// </summary>
            public static int AssinaXml(string xmlString, string RefUri, System.Security.Cryptography.X509Certificates.X509Certificate2 X509Cert)
            {

                int ret = Convert.ToInt32(0);

                // Create a SignedXml object.
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // Whitespace-only text nodes are discarded at load, and the signed result is this
                // stripped form of the input.
                xmlDoc.PreserveWhitespace = false;
                xmlDoc.LoadXml(xmlString);

                try
                {

                    // Bound to xmlDoc so that a reference of the form "#Id" resolves against this
                    // same document.
                    System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml(xmlDoc);
                    // Add the key to the SignedXml document
                    signedXml.SigningKey = X509Cert.PrivateKey;

                    // Get the signature object from the SignedXml object.
                    System.Security.Cryptography.Xml.Signature XMLSignature = signedXml.Signature;

                    // Sets RSA with SHA-1 explicitly, and the reference digest below is SHA-1 as
                    // well.
                    signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";

                    // Create a reference to be signed.  
                    System.Security.Cryptography.Xml.Reference reference = new System.Security.Cryptography.Xml.Reference();

                    // pega o uri que deve ser assinada
                    System.Xml.XmlNodeList nodes = xmlDoc.GetElementsByTagName(RefUri);

                    // O Signed XML assinará apenas os elementos com Id
                    System.Xml.XmlAttributeCollection _Uri = nodes.Item(0).Attributes;
                    // When no element is named RefUri, reading Attributes on the line above fails
                    // and the catch returns 7. When several elements match, only the first is
                    // considered.
                    foreach (System.Xml.XmlAttribute _atributo in _Uri)
                    {
                        if (_atributo.Name == "Id")
                        {
                            // For example, an element with Id="ABC" gives the reference Uri
                            // "#ABC". If the element has no Id attribute, the Uri is left unset.
                            reference.Uri = "#" + _atributo.InnerText;
                        }
                    }

                    // Add an enveloped transformation to the reference.
                    System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform env = new System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform();
                    // Removes any Signature element from the referenced content before digesting.
                    // The signature is appended to the root afterwards, so if the referenced
                    // element is the root, the new signature would otherwise change the digest.
                    reference.AddTransform(env);

                    // add canonicalization transform
                    System.Security.Cryptography.Xml.XmlDsigC14NTransform c14 = new System.Security.Cryptography.Xml.XmlDsigC14NTransform();
                    // Runs after the enveloped transform and canonicalizes the content, so
                    // serialization details such as attribute order do not change the digest.
                    reference.AddTransform(c14);

                    // Reference digest methoods
                    reference.DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";

                    // The Uri, transforms and digest method must all be set before this point,
                    // because ComputeSignature uses the references as they stand when it runs.
                    signedXml.AddReference(reference);

                    // Create a new KeyInfo object.  
                    System.Security.Cryptography.Xml.KeyInfo keyInfo = new System.Security.Cryptography.Xml.KeyInfo();


                    // obtain the certificate and create data structures
                    // that it needs to fit in the signature -----
                    System.Security.Cryptography.Xml.KeyInfoX509Data myData = new System.Security.Cryptography.Xml.KeyInfoX509Data(X509Cert);

                    // add dat ato the key info
                    keyInfo.AddClause(myData);

                    // assign the key to the signature
                    signedXml.KeyInfo = keyInfo;

                    // Calculate the signature.
                    signedXml.ComputeSignature();

                    // Get the XML representation of the signature and save  
                    // it to an XmlElement object
                    System.Xml.XmlElement xmlDigitalSignature = signedXml.GetXml();

                    // Insert the signature node to the XML document
                    xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(xmlDigitalSignature, true));

                    // Publishes the signed xmlDoc, with the signature as the last child of its
                    // root element, for XMLDocAssinado and XMLStringAssinado. It is reached only
                    // when every step above succeeded.
                    XMLDoc = new System.Xml.XmlDocument();
                    XMLDoc.PreserveWhitespace = false;
                    XMLDoc = xmlDoc;
                }
                catch (Exception ex)
                {
                    // Uses the same code AssinarXML uses for failures in the signing step itself.
                    ret = Convert.ToInt32(7);
                    msgResultado = "Erro: Ao assinar o documento - " + ex.Message;
                }

                // Returns 0 unless the catch ran.
                return ret;
            }

            /// <summary>
            /// Signs with a certificate looked up again in the LocalMachine TrustedPeople store by
            /// X509Cert's subject, not with X509Cert itself, and checks how many RefUri elements
            /// exist first. It returns 0 on success and 1 when the store cannot be accessed. It
            /// returns 2 when no certificate has that subject and 3 when loading or the element
            /// lookup fails. It returns 4 when no RefUri element exists, 5 when there is more than
            /// one, and 7 when signing fails. msgResultado is set on each path.
            /// </summary>
            [Obsolete]
            public static int AssinarXML(string XMLString, string RefUri, System.Security.Cryptography.X509Certificates.X509Certificate2 X509Cert)
            {
                int ret = Convert.ToInt32(0);
                // Set first as the success message, and overwritten on every failure path below.
                msgResultado = "Assinatura realizada com sucesso";

                try
                {
                    string xNome = "";

                    // Only the subject text of X509Cert is used; its key is not.
                    if (X509Cert != null)
                        xNome = X509Cert.Subject.ToString();

                    //Carregar o certificado
                    System.Security.Cryptography.X509Certificates.X509Certificate2 certSelecionado = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                    // OpenExistingOnly makes opening fail instead of creating a missing store,
                    // which ends in code 1.
                    System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.TrustedPeople, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
                    store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);
                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection certCollection = store.Certificates;
                    // With validOnly false, expired or unverified certificates can match as well.
                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection certCollection1 = certCollection.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName, xNome, false);

                    if (certCollection1.Count == 0)
                    {
                        ret = Convert.ToInt32(2);
                        msgResultado = "Problemas no certificado digital";
                    }
                    else
                    {
                        // When several certificates share the subject, the first one found is
                        // used.
                        certSelecionado = certCollection1[0];
                        string TipoChave = certSelecionado.GetKeyAlgorithm().ToString();
                        System.Xml.XmlDocument XMLAssinar = new System.Xml.XmlDocument();
                        XMLAssinar.PreserveWhitespace = false;
                        try
                        {
                            XMLAssinar.LoadXml(XMLString);
                            // This count drives codes 4 and 5. It guarantees that Item(0) below
                            // finds exactly one element.
                            int qtdeRefUri = XMLAssinar.GetElementsByTagName(RefUri).Count;

                            if (qtdeRefUri == 0)
                            {
                                ret = Convert.ToInt32(4);
                                msgResultado = "A tag de assinatura " + RefUri.Trim() + " inexiste";
                            }
                            else
                            {
                                if (qtdeRefUri > 1)
                                {
                                    ret = Convert.ToInt32(5);
                                    msgResultado = "A tag de assinatura " + RefUri.Trim() + " não é unica";
                                }
                                else
                                {
                                    // Builds the signature the same way as AssinaXml, except that
                                    // SignatureMethod and DigestMethod keep SignedXml's defaults.
                                    // Any failure here returns 7 without reaching the outer
                                    // catches.
                                    try
                                    {
                                        // Create a SignedXml object.
                                        System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml(XMLAssinar);
                                        // Add the key to the SignedXml document
                                        signedXml.SigningKey = certSelecionado.PrivateKey;
                                        // Create a reference to be signed.

                                        System.Security.Cryptography.Xml.Reference reference = new System.Security.Cryptography.Xml.Reference();
                                        //pega o uri que deve ser assinada
                                        System.Xml.XmlNodeList nodes = XMLAssinar.GetElementsByTagName(RefUri);

                                        //O Signed XML assinará apenas os elementos com Id
                                        System.Xml.XmlAttributeCollection _Uri = nodes.Item(0).Attributes;
                                        foreach (System.Xml.XmlAttribute _atributo in _Uri)
                                        {
                                            if (_atributo.Name == "Id")
                                            {
                                                // Follows the same Id rule as AssinaXml: "Id=ABC"
                                                // gives "#ABC".
                                                reference.Uri = "#" + _atributo.InnerText;
                                            }
                                        }

                                        // Add an enveloped transformation to the reference.
                                        System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform env = new System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform();
                                        // The enveloped transform comes before canonicalization,
                                        // in the same order as in AssinaXml.
                                        reference.AddTransform(env);

                                        System.Security.Cryptography.Xml.XmlDsigC14NTransform c14 = new System.Security.Cryptography.Xml.XmlDsigC14NTransform();
                                        reference.AddTransform(c14);

                                        // Add the reference to the SignedXml object.
                                        signedXml.AddReference(reference);

                                        // Create a new KeyInfo object.  
                                        System.Security.Cryptography.Xml.KeyInfo keyInfo = new System.Security.Cryptography.Xml.KeyInfo();

                                        // Get our X509 certificate and create data structures
                                        // that it needs to fit in the signature -----
                                        System.Security.Cryptography.Xml.KeyInfoX509Data kdata = new System.Security.Cryptography.Xml.KeyInfoX509Data(certSelecionado);

                                        // add that information to the key info.
                                        keyInfo.AddClause(kdata);

                                        // assign our key to the SignedXml object.
                                        signedXml.KeyInfo = keyInfo;

                                        // Calculate the signature.
                                        signedXml.ComputeSignature();

                                        // Get the XML representation of the signature and save  
                                        // it to an XmlElement object
                                        System.Xml.XmlElement _xmldigit = signedXml.GetXml();

                                        // Insert the signature node to the XML document
                                        XMLAssinar.DocumentElement.AppendChild(XMLAssinar.ImportNode(_xmldigit, true));

                                        // Publishes the signed document exactly as AssinaXml does,
                                        // and only on success.
                                        XMLDoc = new System.Xml.XmlDocument();
                                        XMLDoc.PreserveWhitespace = false;
                                        XMLDoc = XMLAssinar;
                                    }
                                    catch (Exception ex)
                                    {
                                        ret = Convert.ToInt32(7);
                                        msgResultado = "Erro: Ao assinar o documento - " + ex.Message;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Covers LoadXml and the element count, so malformed XML gives 3
                            // rather than an exception.
                            ret = Convert.ToInt32(3);
                            msgResultado = "Erro: XML mal formado - " + ex.Message;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Covers opening the store and searching it. The exception message is appended
                    // directly after the text.
                    ret = Convert.ToInt32(1);
                    msgResultado = "Erro: Problema ao acessar o certificado digital" + ex.Message;
                }

                // Returns the code of the last failure branch taken, or 0.
                return ret;
            }

            /// <summary>
            /// Returns the stored object itself, so a caller's changes to it are seen by later
            /// reads.
            /// </summary>
            public static System.Xml.XmlDocument XMLDocAssinado { get { return XMLDoc; } }
            /// <summary>
            /// Throws NullReferenceException when no signing has succeeded yet, because XMLDoc is
            /// still null.
            /// </summary>
            public static string XMLStringAssinado { get { return XMLDoc.OuterXml; } }
            /// <summary>
            /// Returns the message from the most recent call that set it.
            /// </summary>
            public static string mensagemResultado { get { return msgResultado; } }
        }

        /// <summary>
        /// Finds certificates either in the LocalMachine TrustedPeople store or in a
        /// password-protected certificate file.
        /// </summary>
        public static class Certificado
        {

            /// <summary>
            /// Chooses from the store's certificates that allow digital signatures. An empty Nome
            /// opens a selection dialog; otherwise the first certificate whose subject
            /// distinguished name equals Nome is taken. When nothing matches, it returns a reset,
            /// empty certificate instead of null. On an exception it logs to the database, writes
            /// the message to the console and returns the certificate as it was at that moment.
            /// </summary>
            [Obsolete]
            public static System.Security.Cryptography.X509Certificates.X509Certificate2 BuscaNome(string Nome)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2();

                try
                {
                    System.Security.Cryptography.X509Certificates.X509Store x509Store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.TrustedPeople, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
                    // Opened read-only, because the lookup only reads.
                    x509Store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);

                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection = x509Store.Certificates;
                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection1 = x509certificate2Collection.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByTimeValid, DateTime.Now, false);

                    // This key-usage filter runs over the whole store with validOnly false, so
                    // expired certificates remain candidates here.
                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection2 = x509certificate2Collection.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByKeyUsage, System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.DigitalSignature, false);
                    if (Nome == "")
                    {
                        // Opens a modal Windows selection dialog that blocks until the user closes
                        // it. SingleSelection returns at most one certificate, and cancelling
                        // returns an empty collection.
                        System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection3 = System.Security.Cryptography.X509Certificates.X509Certificate2UI.SelectFromCollection(x509certificate2Collection2, "Certificado(s) Digital(is) disponível(is)", "Selecione o Certificado Digital para uso no aplicativo", System.Security.Cryptography.X509Certificates.X509SelectionFlag.SingleSelection);
                        if (x509certificate2Collection3.Count == 0)
                        {
                            // Clears the certificate, so the caller receives an empty object
                            // rather than null.
                            x509Certificate2.Reset();
                            Console.WriteLine("Nenhum certificado escolhido", "Atenção");
                        }
                        else
                        {
                            x509Certificate2 = x509certificate2Collection3[0];
                        }
                    }
                    else
                    {
                        System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection4 = x509certificate2Collection2.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectDistinguishedName, Nome, false);
                        if (x509certificate2Collection4.Count == 0)
                        {
                            Console.WriteLine("Nenhum certificado válido foi encontrado com o nome informado: " + Nome, "Atenção");
                            x509Certificate2.Reset();
                        }
                        else
                        {
                            x509Certificate2 = x509certificate2Collection4[0];
                        }
                    }

                    x509Store.Close();
                    return x509Certificate2;
                }
                catch (Exception ex)
                {
                    String vMsgErro = "Função BuscaNome - Exceção: " + ex.Message;
                    // Logs through the static EnviaNFe.dbGlobal before writing to the console.
                    CRUD.GlobalNfe.GravaLogDb(EnviaNFe.dbGlobal, vMsgErro);

                    Console.WriteLine(ex.Message);
                    return x509Certificate2;
                }
            }

            /// <summary>
            /// Picks a store certificate by serial number, or through the selection dialog when
            /// NroSerie is empty. It follows the same empty-certificate convention as BuscaNome,
            /// but it does not log to the database.
            /// </summary>
            public static System.Security.Cryptography.X509Certificates.X509Certificate2 BuscaNroSerie(string NroSerie)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2();

                try
                {
                    System.Security.Cryptography.X509Certificates.X509Store x509Store = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.TrustedPeople, System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine);
                    x509Store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);

                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection = x509Store.Certificates;
                    // Here each filter is applied to the previous result with validOnly true. Only
                    // certificates that pass chain validation, are within their validity period
                    // now and allow digital signatures remain.
                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection1 = x509certificate2Collection.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByTimeValid, DateTime.Now, true);
                    System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection2 = x509certificate2Collection1.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByKeyUsage, System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.DigitalSignature, true);

                    if (NroSerie == "")
                    {
                        System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection3 = System.Security.Cryptography.X509Certificates.X509Certificate2UI.SelectFromCollection(x509certificate2Collection2, "Certificados Digitais", "Selecione o Certificado Digital para uso no aplicativo", System.Security.Cryptography.X509Certificates.X509SelectionFlag.SingleSelection);
                        if (x509certificate2Collection3.Count == 0)
                        {
                            x509Certificate2.Reset();
                            Console.WriteLine("Nenhum certificado válido foi encontrado com o número de série informado: " + NroSerie, "Atenção");
                        }
                        else
                        {
                            x509Certificate2 = x509certificate2Collection3[0];
                        }
                    }
                    else
                    {
                        // validOnly is again true, so a matching serial number on a certificate
                        // that fails validation is not returned.
                        System.Security.Cryptography.X509Certificates.X509Certificate2Collection x509certificate2Collection4 = x509certificate2Collection2.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindBySerialNumber, NroSerie, true);
                        if (x509certificate2Collection4.Count == 0)
                        {
                            x509Certificate2.Reset();
                            Console.WriteLine("Nenhum certificado válido foi encontrado com o número de série informado: " + NroSerie, "Atenção");
                        }
                        else
                        {
                            x509Certificate2 = x509certificate2Collection4[0];
                        }
                    }

                    x509Store.Close();
                    return x509Certificate2;
                }
                catch (Exception ex)
                {
                    // On failure it only writes to the console and returns the certificate as it
                    // was.
                    Console.WriteLine(ex.Message);
                    return x509Certificate2;
                }
            }

            /// <summary>
            /// Loads the certificate file with the password and returns its subject distinguished
            /// name.
            /// </summary>
            public static string BuscaNome(string caminhoCertificado, string passwdCertificado)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                try
                {
                    x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(caminhoCertificado, passwdCertificado);
                    return x509Certificate2.Subject;
                }
                catch (Exception ex)
                {
                    String vMsgErro = "Função BuscaNome2 - Exceção: " + ex.Message;
                    CRUD.GlobalNfe.GravaLogDb(EnviaNFe.dbGlobal, vMsgErro);

                    Console.WriteLine(ex.Message);
                    // Falls back to the Subject of the certificate created at the start, because
                    // the assignment inside the try did not complete.
                    return x509Certificate2.Subject;
                }
            }

            /// <summary>
            /// Unlike the other lookups, this method lets failures reach the caller. A missing file
            /// gives FileNotFoundException with this message, and errors from loading the
            /// certificate, such as a wrong password, propagate unchanged.
            /// </summary>
            public static System.Security.Cryptography.X509Certificates.X509Certificate2 BuscaX509(string caminhoCertificado, string passwdCertificado)
            {
                if (!System.IO.File.Exists(caminhoCertificado))
                {
                    throw new System.IO.FileNotFoundException("Não é possível encontrar o Certificado especificado.");
                }

                System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(caminhoCertificado, passwdCertificado);
                return x509Certificate2;
            }

            /// <summary>
            /// Returns the expiry date as text in the local time format. On failure it logs and
            /// returns an error text that includes the path and the exception, in the same string,
            /// so a caller must tell the two apart by content.
            /// </summary>
            public static string BuscaDataValidade(string caminhoCertificado, string passwdCertificado)
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                try
                {
                    x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(caminhoCertificado, passwdCertificado);
                    return x509Certificate2.GetExpirationDateString();
                }
                catch (Exception ex)
                {
                    String vMsgErro = "Função BuscaDataValidade - Exceção: " + ex.Message;
                    CRUD.GlobalNfe.GravaLogDb(EnviaNFe.dbGlobal, vMsgErro);

                    return "CAMINHO: " + caminhoCertificado + "Ocorreu uma falha ao tentar verificar a data de validade do certificado!" + ex.Source + "--" + ex.ToString();
                }
            }

            /// <summary>
            /// Reads the certificate's extensions one by one and looks for a formatted line that
            /// starts with the given OID prefix. It decodes fourteen hex bytes from that line into
            /// text and returns the first eight characters. When no extension holds such a line, it
            /// returns an empty string. The method has no catch, so any parsing error propagates.
            /// </summary>
            public static string GetCnpjBase(System.Security.Cryptography.X509Certificates.X509Certificate2 certificado)
            {
                string _output = string.Empty;

                System.Security.Cryptography.X509Certificates.X509ExtensionEnumerator extensions = certificado.Extensions.GetEnumerator();

                while (extensions.MoveNext())
                {
                    System.Security.Cryptography.X509Certificates.X509Extension extension = extensions.Current;

                    // Format(true) gives the readable multi-line form of the extension, which is
                    // what the line search below works on.
                    string extensionData = extension.Format(true);

                    string[] linhas = extensionData.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < linhas.Length; i++)
                    {
                        // The line is trimmed first, so indented lines still match.
                        if (linhas[i].Trim().StartsWith("2.16.76.1.3.3"))
                        {
                            // Keeps the text after the first '='. When there is no '=', IndexOf
                            // gives -1 and Substring(0) keeps the whole line.
                            string cnpjTexto = linhas[i].Substring(linhas[i].IndexOf('=') + 1);
                            string[] caracteres = cnpjTexto.Split(' ');
                            byte[] asciiChars = new byte[14];

                            // Skips the first two space-separated tokens and parses tokens three
                            // through sixteen as hex bytes. A line with fewer tokens throws
                            // IndexOutOfRangeException, and a non-hex token throws
                            // FormatException.
                            for (int j = 0; j < asciiChars.Length; j++) asciiChars[j] = Convert.ToByte(caracteres[j + 2], 16);

                            // Decodes the fourteen bytes as UTF-8 text.
                            _output = System.Text.Encoding.UTF8.GetString(asciiChars);

                            break;
                        }
                    }

                    // Stops at the first extension that produced text.
                    if (!string.IsNullOrEmpty(_output)) break;
                }

                // se foi informado o CPF o processo acima retorna o CPF + 6 zeros
                if (!string.IsNullOrEmpty(_output) && _output.Length > 7) return _output.Substring(0, 8);

                // Reached only when _output has at most seven characters, including the empty
                // case, so it is returned as is. A fourteen-character result such as
                // "12345678000199" returns "12345678" on the line above.
                return _output;
            }
        }
    }
}
