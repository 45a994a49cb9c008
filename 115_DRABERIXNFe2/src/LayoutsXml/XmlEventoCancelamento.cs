/*
 * Builds, signs and wraps a cancellation event message, then reads the reply to it. Callers pass
 * envEvento data through AddCancelamento, which fills both the infEvento and the detEvento
 * sections of the base builder. formaXml renders that XML and signs the infEvento element with the
 * named certificate. It then moves the signature after infEvento and wraps the result in evento
 * and envEvento tags with the lot id. Retorno parses the reply's evento table and turns cStat and
 * xMotivo into a SitRetorno.
 */
using System;
using System.Xml;
using DRABERIX.NFe2.Assinatura;

// ReSharper disable CheckNamespace

namespace DRABERIX.NFe2.LayoutsXml
{
    public class XmlEventoCancelamento : XmlBase
    {
        #region Classe aninhada
        public class envEvento
        {
            public envEvento()
            {
            }

            public envEvento(ConfigXml cfg)
            {
                // A production environment maps to "1"; every other setting maps to "2".
                Ambiente = cfg.Ambiente == EnmTipoAmbiente.PRODUCAO ? "1" : "2";
                Versao = "1.00";
            }

            public string Id { get; set; }

            public string Orgao { get; set; }

            public string Ambiente { get; set; }

            public string CNPJ { get; set; }

            public string CPF { get; set; }

            public string ChaveAcesso { get; set; }

            public string DataHora { get; set; }

            public string Tipo { get; set; }

            public string NumSeq { get; set; }

            public string VersaoEvento { get; set; }

            public string Versao { get; set; }

            public string Descricao { get; set; }

            public string Protocolo { get; set; }

            public string Justificativa { get; set; }

            public string IdLote { get; set; }
        }
        #endregion

        /// <summary>
        /// Certificate name, looked up only when formaXml signs.
        /// </summary>
        private string nomeCertificado;
        public XmlEventoCancelamento(ConfigXml cfg, string nomeCertificado)
            : base(cfg, EnmTipoArquivo.RecepcaoEventoCancelamento)
        {
            ReturnTable = "evento";
            this.nomeCertificado = nomeCertificado;
        }

        /// <summary>
        /// The same object feeds both sections, so one envEvento carries header and detail fields.
        /// </summary>
        public void AddCancelamento(envEvento evento)
        {
            Add("infEvento", evento);
            Add("detEvento", evento);
        }

        public string formaXml(string idLote)
        {
            var xml = getXml(true).OuterXml;

            clsAssinaturaDigital.Assinatura.Assinar(xml, EnmNomesTabelas.infEvento.ToString(), Certificado.BuscaCertificado(nomeCertificado));

            // Reads the signed result from the signing helper's shared XMLDocAssinado, so this
            // must follow the Assinar call.
            var xmlLote = geraTagEvento("1.00", idLote, clsAssinaturaDigital.Assinatura.XMLDocAssinado);

            return xmlLote;
        }

        public override SitRetorno Retorno(XmlDocument xml, EnmTipoArquivo tipoTransacao, int idnota)
        {
            try
            {
                var xmlRetorno = new XmlDocument();

                // Accepts a reply either as element content (uses the first child's inner XML) or
                // as text with no child nodes, which is parsed as XML.
                xmlRetorno.LoadXml(xml.ChildNodes.Count > 0 ? xml.FirstChild.InnerXml : xml.InnerText);

                var retorno = new XmlRetorno(xmlRetorno, ReturnTable);

                var codrot = retorno.getValue("cStat").ToInt();

                // Only cStat 135 or 136 counts as success; any other code, such as 573, gives
                // envioOk false but still passes the code and message on.
                var envioOk = codrot >= 135 && codrot <= 136;

                var retMotivo = retorno.getValue("xMotivo").ToString();

                return new SitRetorno(envioOk, codrot, retMotivo, tipoTransacao, idnota);
            }
            catch (Exception ex)
            {
                // Any parse or lookup failure is logged in Erros and returned as a failed result
                // with code 0 instead of being thrown.
                Erros.Add("Erro na função de retorno de status do cancelamento. " + ex.Message);

                return new SitRetorno(false, 0, "Erro na função de retorno de status do cancelamento. " + ex.Message, tipoTransacao, idnota);
            }
        }

        private string geraTagEnvEvento(string versao, string idLote, string conteudoEnvEvento)
        {
            var xml = "<envEvento versao=\"" + versao + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" +
                         "<idLote>" + idLote + "</idLote>" + conteudoEnvEvento +
                         "</envEvento>";

            return xml;
        }

        private string geraTagEvento(string versao, string idLote, XmlDocument xml)
        {
            // Requires both markers, with Signature first. The signature text is cut out and
            // placed after a closing infEvento tag. For example,
            // <infEvento>A<Signature>S</Signature></infEvento> becomes
            // <infEvento>A</infEvento><Signature>S</Signature>.
            var int1 = xml.InnerXml.IndexOf("<Signature xmlns");
            var int2 = xml.InnerXml.IndexOf("</infEvento>");
            var signature = xml.InnerXml.Substring(int1, int2 - int1);
            var str1 = xml.InnerXml.Substring(0, int1) + "</infEvento>";
            var str2 = str1 + signature;
            var str3 = "<evento versao=\"" + versao + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + str2 + "</evento>";

            str3 = geraTagEnvEvento(versao, idLote, str3);

            return str3;
        }
    }
}
