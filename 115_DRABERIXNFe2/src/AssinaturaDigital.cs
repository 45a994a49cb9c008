/*
 * Signs an XML document with an enveloped XML digital signature, using a certificate read from a
 * file with its password. Assinar first checks that the element named RefUri occurs exactly once.
 * It then points the signature reference at that element's Id attribute, computes the signature
 * and appends the Signature element to the document root. The outcome is an integer code with
 * matching text in msgResultado, which is also written to the log through GlobalNfe.GravaLogDb
 * when not empty. XMLDocAssinado and mensagemResultado expose the results of the last call.
 */
using System;

using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace DRABERIX.NFe2
{
    internal class AssinaturaDigital
    {
        /// <summary>
        /// Cleared at the start of each Assinar call; it stays null when signing succeeds, which is
        /// what keeps a successful call out of the log.
        /// </summary>
        private string msgResultado = null;
        /// <summary>
        /// Set only on a successful signature and never cleared, so after a failed call it still
        /// holds the result of an earlier success.
        /// </summary>
        private XmlDocument XMLDoc = null;

        /// <summary>
        /// Maps a result code to fixed text; any code outside 1 to 7, including 0, gives the
        /// undefined-error text.
        /// </summary>
        public string getErro(int CodErro)
        {
            switch (CodErro)
            {
                case 1: return "Erro: Problema ao acessar o certificado digital";
                case 2: return "Problemas no certificado digital";
                case 3: return "XML mal formado";
                case 4: return "A tag de assinatura não existe";
                case 5: return "A tag de assinatura não é unica";
                case 6: return "Erro Ao assinar o documento - ID deve ser Atributo";
                case 7: return "Erro: Ao assinar o documento";
                default: return "Erro não definido";
            }
        }

        /// <summary>
        /// Returns 0 on success, 1 for certificate load errors, 3 for errors while locating the
        /// tag, 4 or 5 when the tag is missing or repeated, and 7 for signing errors. doc itself is
        /// modified in place.
        /// </summary>
        public int Assinar(XmlDocument doc, string RefUri, string caminhoCertificado, string passwdCertificado)
        {
            int resultado = 0;
            msgResultado = null;
            X509Certificate2 x509 = null;
            try
            {
                // MachineKeySet keeps the private key in the machine key store rather than the
                // user profile, and Exportable allows the key to be read back out.
                x509 = new X509Certificate2(caminhoCertificado, passwdCertificado, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);

                string x = x509.GetKeyAlgorithm().ToString();
                doc.PreserveWhitespace = false;
                try
                {
                    // Matches by element name, not by Id, so two elements with the same name but
                    // different Ids still count as duplicates.
                    int link_count = doc.GetElementsByTagName(RefUri).Count;
                    if (link_count == 0)
                    {
                        resultado = 4;
                        msgResultado = "A tag de assinatura " +
                                        RefUri.Trim() + " inexiste";
                    }
                    else
                    {
                        if (link_count > 1)
                        {
                            resultado = 5;
                            msgResultado = "A tag de assinatura " +
                                            RefUri.Trim() + " não é unica";
                        }
                        else
                        {
                            try
                            {
                                #region REALIZANDO ASSINATURA
                                SignedXml signedXml = new SignedXml(doc);

                                //adicionando a chave privada no XML de configuração de assinatura digital
                                signedXml.SigningKey = x509.PrivateKey;

                                //========================================== OBTENDO E INDICANDO A REFERÊNCIA ================================================================
                                Reference reference = new Reference();

                                // Only an attribute named exactly "Id" is used; if there is none,
                                // reference.Uri is left unset.
                                XmlAttributeCollection Uri = doc.GetElementsByTagName(RefUri).Item(0).Attributes;
                                foreach (XmlAttribute atributo in Uri)
                                {
                                    if (atributo.Name == "Id")
                                    {
                                        reference.Uri = "#" + atributo.InnerText;
                                    }
                                }
                                //====================== LENDO A REFERÊNCIA E ADICIONANDO NA CLASSE SignedXml DE ASSINATURA DIGITAL

                                XmlDsigEnvelopedSignatureTransform env =
                                    new XmlDsigEnvelopedSignatureTransform();
                                // The enveloped transform drops the Signature element from what is
                                // digested, so appending it afterwards does not change the digest;
                                // canonicalization then runs on the remainder.
                                reference.AddTransform(env);

                                XmlDsigC14NTransform c14 = new XmlDsigC14NTransform();
                                reference.AddTransform(c14);

                                signedXml.AddReference(reference);
                                KeyInfo keyInfo = new KeyInfo();
                                // Embeds the certificate in KeyInfo so a verifier can read the
                                // public key from the signed document itself.
                                keyInfo.AddClause(new KeyInfoX509Data(x509));
                                signedXml.KeyInfo = keyInfo;
                                signedXml.ComputeSignature();
                                XmlElement xmlDigitalSignature = signedXml.GetXml();

                                // GetXml returns an element owned by another document, so it must
                                // be imported before it can be appended to doc.
                                doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));

                                XMLDoc = new XmlDataDocument();
                                XMLDoc.PreserveWhitespace = false;
                                // After this assignment XMLDoc refers to doc itself, so
                                // XMLDocAssinado returns the same object the caller passed in.
                                XMLDoc = doc;
                                #endregion
                            }
                            catch (Exception caught)
                            {
                                resultado = 7;
                                msgResultado = "Erro: Ao assinar o documento - " + caught.Message;
                            }
                        }
                    }
                }
                catch (Exception caught)
                {
                    // Catches failures from the tag lookup; failures during signing are already
                    // turned into code 7 by the inner catch.
                    resultado = 3;
                    msgResultado = "Erro: XML mal formado - " + caught.Message;
                }

            }
            catch (Exception caught)
            {
                resultado = 1;
                msgResultado = "Erro: Problema ao acessar o certificado digital" + caught.Message;
            }
            finally
            {
                if (x509 != null)
                {
                    // Runs on every path and releases the certificate's resources once signing is
                    // done or has failed.
                    x509.Reset();
                }
            }
            if (msgResultado != null && msgResultado != "")
            {
                GlobalNfe.GravaLogDb(GlobalNfe.dbNfeAss, msgResultado);
            }
            return (resultado);
        }
        public XmlDocument XMLDocAssinado
        {
            get { return this.XMLDoc; }
        }  
        public String mensagemResultado
        {
            get { return this.msgResultado; }
        }
    }
}
