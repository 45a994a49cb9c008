/*
 * Builds and signs an inutilization request and interprets its answer. AddInutilizacao registers
 * one InutilizacaoNFe for the inutNFe and infInut tables. getXml renders the base document, signs
 * infInut with the stored certificate and returns the signed document. Retorno parses a response
 * through XmlRetorno on the infInut table and turns cStat and xMotivo into a SitRetorno.
 */
using System;
using DRABERIX.NFe40.Classes;
using System.Xml;
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe40.LayoutsXml
{
    public class XmlInutilizacao : XmlBase
    {
        #region Declaracao de objetos

        private System.Security.Cryptography.X509Certificates.X509Certificate2 X509Cert;

        #endregion

        #region Construtores

        public XmlInutilizacao(ConfigXml cfg, System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert)
            : base(cfg, Classes.Enumerados.TipoArquivo.Inutilizacao)
        {
            ReturnTable = "infInut";
            X509Cert = x509Cert;
        }

        #endregion

        public void AddInutilizacao(InutilizacaoNFe inut)
        {
            
            Add("inutNFe", inut);
            // The same object feeds both tables.
            Add("infInut",inut);
        }

        public override XmlDocument getXml()
        {
            string strXml = base.getXml(true).OuterXml;
            clsAssinaturaDigital.Assinatura.AssinaXml(strXml, EnmNomesTabelas.infInut.ToString(), X509Cert);
            // The signed result is read back from Assinatura, so this line must stay after
            // AssinaXml.
            return clsAssinaturaDigital.Assinatura.XMLDocAssinado;
        }

        public virtual SitRetorno Retorno(XmlDocument xml, DRABERIX.NFe40.Classes.Enumerados.TipoArquivo tipoTransacao, int idnota)
        {
            int cStat = 0;
            string xMotivo;
            bool bSituacao;
            try
            {
                XmlDocument xmlRetorno = new XmlDocument();
                // A document with children is unwrapped one level: its first child's inner markup
                // is parsed.
                xmlRetorno.LoadXml(xml.ChildNodes.Count > 0 ? xml.FirstChild.InnerXml : xml.InnerText);
                XmlRetorno ret = new XmlRetorno(xmlRetorno, ReturnTable);
                cStat = ret.getValue("cStat").ToInt32();
                // && binds tighter than ||, so this is a 100 to 112 range check or an exact 563;
                // for example 102 and 563 give true, while 113 gives false.
                bSituacao = (cStat >= 100 && cStat <= 112 || cStat == 563);
                xMotivo = ret.getValue("xMotivo").ToString();
            }
            catch
            {
                // On failure the result carries status 0 and a false first argument.
                DRABERIX.NFe40.Classes.Erros.Add("Erro na função de retorno de status");
                return new SitRetorno(false, 0, "Erro na função de retorno de status", tipoTransacao, idnota);
            }
            return new SitRetorno(bSituacao, cStat, xMotivo, tipoTransacao, idnota);
        }
    }
}
