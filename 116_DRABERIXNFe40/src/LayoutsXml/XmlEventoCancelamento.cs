#region MyRegion
using System;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using DRABERIX.NFe40;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.LayoutsXml;
using DRABERIX.NFe40.LayoutsXml;
using DRABERIX.NFe40.LayoutsXml;

#endregion
namespace DRABERIX.NFe40.LayoutsXml
{
    /// <summary>
    /// Classe que forma o XML de Cancelamento de NFE
    /// </summary>
    public class XmlEventoCancelamento:XmlBase
    {
        private readonly X509Certificate2 X509Cert;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="cfg">Configurações utilizadas na classe.</param>
        /// <param name="x509Cert">Certificado usado na assinatura do XML.</param>
        public XmlEventoCancelamento(ConfigXml cfg, X509Certificate2 x509Cert)
            : base(cfg,Classes.Enumerados.TipoArquivo.RecepcaoEventoCancelamento)
        {
            // Reply values are read from the "evento" table of the returned document.
            ReturnTable = "evento";
            this.X509Cert = x509Cert;
        }

        /// <summary>
        /// Função que adiciona informações ao XML
        /// </summary>
        public void AddCancelamento(envEvento evento)
        {
            // Both infEvento and detEvento are filled from the same event object, so it must hold
            // the general fields and the cancellation details such as Protocolo and Justificativa.
            Add("infEvento", evento);
            Add("detEvento", evento);
        }

        /// <summary>
        /// Função que forma o XML de Cancelamento
        /// </summary>
        public string formaXml(string idLote)
        {
            #region Forma o Evento de Cancelamento
            // The event is signed before it is wrapped; wrapping adds evento and envEvento around
            // it, and the signature covers only the infEvento element named here.
            string xmlCancelamentoConteudo = getXml(true).OuterXml;
            Classes.clsAssinaturaDigital.Assinatura.AssinaXml(xmlCancelamentoConteudo, EnmNomesTabelas.infEvento.ToString(),
              X509Cert);

            // Reads the signed result from the shared static XMLDocAssinado, so it must run
            // straight after AssinaXml and before any other signing call replaces that document.
            string xmlEvento = geraTagEvento("1.00", idLote, Classes.clsAssinaturaDigital.Assinatura.XMLDocAssinado);

            //versao 1.00

            #endregion

            return xmlEvento;
        }

        /// formatação do XML de retorno
        public virtual SitRetorno Retorno(XmlDocument xml, Classes.Enumerados.TipoArquivo tipoTransacao, int idnota)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // The reply may arrive wrapped in an outer element or as escaped text; the inner
                // markup of the first child, or else the plain text, is reparsed as the document
                // to read.
                doc.LoadXml(xml.ChildNodes.Count > 0 ? xml.FirstChild.InnerXml : xml.InnerText);

                XmlRetorno retorno = new XmlRetorno(doc, ReturnTable);

                int _cStat = retorno.getValue("cStat").ToInt32();
                // Only status codes 135 and 136 count as an accepted cancellation; any other code,
                // including rejections, yields false with the code and reason kept.
                bool _cancelado = (_cStat >= 135 && _cStat <= 136);
                string _xMotivo = retorno.getValue("xMotivo").ToString();

                return new SitRetorno(_cancelado, _cStat, _xMotivo,tipoTransacao, idnota);
            }
            catch
            {
                Erros.Add("Erro na função de retorno de status");
                return new SitRetorno(false, 0, "Erro na função de retorno de status", tipoTransacao, idnota);
            }
        }


        #region Métodos Privados

        /// <summary>
        /// Gera a tag de envEvento
        /// </summary>
        /// <param name="versao">Versão do XML</param>
        /// <param name="idLote">Lote que será enviado pra SEFAZ</param>
        /// <param name="conteudoEnvEvento">o XML já assinado, ou seja, o outerXml do InterXml do XmlDocument</param>
        /// <returns>retorna o XML EnvEvento</returns>
        private string geraTagEnvEvento(string versao, string idLote, string conteudoEnvEvento)
        {
            // The batch envelope carries idLote ahead of the evento content; values are joined as
            // text with no escaping, so they must already be valid XML.
            string retorno = "<envEvento versao=\"" + versao + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><idLote>" + idLote.ToString() + "</idLote>" + conteudoEnvEvento + "</envEvento>";

            return retorno;
        }


        /// <summary>
        /// Gera a tag de Evento através do InnerXml do XmlDocument original
        /// </summary>
        /// <param name="versao">Versão do XML</param>
        /// <param name="idLote">Lote do Envio</param>
        /// <param name="xml">XmlDocument assinado</param>
        /// <returns>retorna o XML Evento</returns>
        private string geraTagEvento(string versao, string idLote, XmlDocument xml)
        {
            // The signed document carries the Signature inside infEvento; these two indices cut it
            // out so it can be moved after the closing infEvento tag. If either marker is missing
            // IndexOf returns -1 and Substring throws.
            int indiceInicial = xml.InnerXml.IndexOf("<Signature xmlns");
            int indiceFinal = xml.InnerXml.IndexOf("</infEvento>");
            string conteudoSignature = xml.InnerXml.Substring(indiceInicial, indiceFinal - indiceInicial);

            // Everything before the signature, with infEvento closed here; the signature text
            // follows it, so the signature becomes a sibling of infEvento inside evento.
            string conteudoSemSignature = xml.InnerXml.Substring(0, indiceInicial) + "</infEvento>";

            string conteudoEvento = conteudoSemSignature + conteudoSignature;

            string conteudoEnvEvento = "<evento versao=\"" + versao +  "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">"
                      + conteudoEvento + "</evento>";

            conteudoEnvEvento = geraTagEnvEvento(versao, idLote, conteudoEnvEvento);

            return conteudoEnvEvento;
        }


        #endregion

        #region Classe envEvento
        /// <summary>
        /// Classe de envio do Evento para a SEFAZ.
        /// </summary>
        public class envEvento
        {
            /// <summary>
            /// Inicia uma nova instância do objeto envEvento
            /// </summary>
            public envEvento()
            { }

            /// <summary>
            /// Inicia uma nova instância do objeto envEvento
            /// </summary>
            /// <param name="cfg">Configurações para montagem da tag</param>
            public envEvento(ConfigXml cfg)
            {
                // Production maps to "1" and every other environment to "2".
                this.Ambiente = cfg.Ambiente == Classes.Enumerados.TipoAmbiente.producao ? "1" : "2";
                // The batch and event layout version is fixed at 1.00, matching the version passed
                // when the envelope is built.
                this.Versao = "1.00";
            }

            /// <summary>
            /// Id do Evento
            /// </summary>
            public string Id { get; set; }
            /// <summary>
            /// Identificador do órgão
            /// </summary>
            public string Orgao { get; set; }
            /// <summary>
            /// Tipo do Ambiente: 1-Produção; 2-Homologação
            /// </summary>
            public string Ambiente { get; set; }
            /// <summary>
            /// Documento do proprietário da empresa
            /// </summary>
            public string CNPJ { get; set; }
            /// <summary>
            /// CPF do autor do evento
            /// </summary>
            public string CPF { get; set; }
            /// <summary>
            /// Chave de Acesso
            /// </summary>
            public string ChaveAcesso { get; set; }
            /// <summary>
            /// Data e hora do evento
            /// </summary>
            public string DataHora { get; set; }
            /// <summary>
            /// Código do Tipo do Evento
            /// </summary>
            public string Tipo { get; set; }
            /// <summary>
            /// Número Sequencial do Evento.
            /// </summary>
            public string NumSeq { get; set; }
            /// <summary>
            /// Versão do Evento
            /// </summary>
            public string VersaoEvento { get; set; }
            /// <summary>
            /// Versão do Envio do Evento.
            /// </summary>
            public string Versao { get; set; }
            /// <summary>
            /// Descrição do Evento
            /// </summary>
            public string Descricao { get; set; }
            /// <summary>
            /// Número do Protocolo
            /// </summary>
            public string Protocolo { get; set; }
            /// <summary>
            /// Justificativa do Cancelamento
            /// </summary>
            public string Justificativa { get; set; }
            /// <summary>
            /// Id Lote
            /// </summary>
            public string IdLote { get; set; }
        }
        #endregion

    }
}
