    /*
     * Produces the batch envelope for a correction-letter event and reads the authority's answer.
     * AddCartaCorrecao registers a CartaCorrecao for infEvento and detEvento; formaXml renders the
     * base document and signs infEvento. geraTagEvento then moves the signature out of infEvento
     * and wraps the result in evento, and geraTagEnvEvento wraps that in envEvento with the batch
     * id. Retorno parses a response document through XmlRetorno using the evento table name set in
     * the constructor.
     */
    using System;
using System.Xml;
using DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe40.LayoutsXml
{
    public class XmlCartaCorrecao : XmlBase
    {
        #region Declaracao de objetos

        private System.Security.Cryptography.X509Certificates.X509Certificate2 X509Cert;

        #endregion

        #region Construtores

        public XmlCartaCorrecao(ConfigXml cfg, System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert)
            : base(cfg, Classes.Enumerados.TipoArquivo.RecepcaoEventoCCe)
        {            
            // Retorno passes this name to XmlRetorno when reading cStat and xMotivo.
            ReturnTable = "evento";
            X509Cert = x509Cert;
        }

        #endregion
        public void AddCartaCorrecao(Classes.CartaCorrecao carta)
        {            
            Add("infEvento",carta);
            Add("detEvento", carta);
        }

        public string formaXml(string idLote)
        {
            string strXml = base.getXml(true).OuterXml;
            clsAssinaturaDigital.Assinatura.AssinaXml(strXml, EnmNomesTabelas.infEvento.ToString(), X509Cert);
            // The signed document is read from Assinatura right after AssinaXml, so the two calls
            // must stay in this order.
            string strXmlEvento = geraTagEvento("1.00", idLote, clsAssinaturaDigital.Assinatura.XMLDocAssinado);
            return strXmlEvento;
        }

        public virtual SitRetorno Retorno(XmlDocument xml, DRABERIX.NFe40.Classes.Enumerados.TipoArquivo tipoTransacao, int idnota)
        {
            int cStat = 0;
            string xMotivo;
            bool bSituacao;
            try
            {
                XmlDocument xmlRetorno = new XmlDocument();
                // A document with children is unwrapped one level: the inner markup of its first
                // child is parsed as a new document.
                xmlRetorno.LoadXml(xml.ChildNodes.Count > 0 ? xml.FirstChild.InnerXml : xml.InnerText);
                XmlRetorno ret = new XmlRetorno(xmlRetorno, ReturnTable);
                cStat = ret.getValue("cStat").ToInt32();
                // Only statuses 135 and 136 count as success; for example 135 gives true and 573
                // gives false.
                bSituacao = (cStat >= 135 && cStat <= 136);
                xMotivo = ret.getValue("xMotivo").ToString();
            }
            catch
            {
                // Any parse or conversion failure is reported with status 0 and a false first
                // argument.
                Erros.Add("Erro na função de retorno de status");
                return new SitRetorno(false, 0, "Erro na função de retorno de status", tipoTransacao, idnota);
            }
            return new SitRetorno(bSituacao, cStat, xMotivo, tipoTransacao, idnota);
        }
        /**
     * Gerar a tag <envEvento> que deverá envolver o <evento>
     * @param versao Versão do Pedido
     * @param idLote Id do Lote
     */
        private string geraTagEnvEvento(string versao, string idLote, string conteudoEnvEvento)
        {
            // versao, idLote and the content are inserted verbatim, so they must already be valid
            // text for an attribute, an element and markup.
            var envEvento = $"<envEvento versao=\"{versao}\"" +
                        " xmlns=\"http://www.portalfiscal.inf.br/nfe\">" +
                        $"<idLote>{idLote}</idLote>" +
                        conteudoEnvEvento +
                        "</envEvento>";
            return envEvento;
        }
  /// <summary> 
        /// Gerar a tag evento a partir do XML assinado, com a assinatura posterior ao infEvento
        /// </summary> 
        /// <param name="versao">Versão do XML</param>
        /// <param name="idLote">id do Lote</param>
        /// <param name="xml">XML assinado</param>
        private string geraTagEvento(string versao, string idLote, XmlDocument xml)
        { 
            int posIni = xml.InnerXml.IndexOf("<Signature xmlns");
            int posFin = xml.InnerXml.IndexOf("</infEvento>");                        
            // Both markers must be present, with the signature first: a missing marker gives -1
            // and a reversed order gives a negative length, and either makes Substring throw
            // ArgumentOutOfRangeException.
            string conteudo = xml.InnerXml.Substring(posIni, (posFin - posIni));
            // Trace for "<infEvento>X<Signature xmlns...>S</Signature></infEvento>": conteudo is
            // the Signature element, primeiraparte is "<infEvento>X</infEvento>", and final places
            // the Signature after it; any text after the first </infEvento> is not carried over.
            string primeiraparte = xml.InnerXml.Substring(0, posIni) + "</infEvento>";
            //
            //Move Signature posterior a infEvento
            //
            string final = primeiraparte + conteudo;
            var evento = "<evento versao=\"" + versao + "\" " +
                         "xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + final +
                         "</evento>";
            evento = geraTagEnvEvento(versao, idLote, evento);
            return evento;
        }        
          
    }
}
