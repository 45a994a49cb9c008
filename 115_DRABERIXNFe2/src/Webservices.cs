/*
 * Keeps the table of web service URLs per state and environment, stored as a serialized file at
 * PathCfg. Open replaces Estados with the list read through Srl, or with an empty list if reading
 * fails in any way. Save sorts the entries by state name and writes the whole object back.
 * getWebEstado looks up one entry by state abbreviation and environment. WebServiceEstado and
 * urlWebServices hold one entry and its service URLs, and Assign copies them value by value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Draberix.Functions;

namespace DRABERIX.NFe2
{
    public class WebServicesNFe
    {
        #region Construtores...
        public WebServicesNFe()
        {
            PathCfg = "";
            Estados = new List<WebServiceEstado>();
        } 
        #endregion

        #region Public...
        public List<WebServiceEstado> Estados { get; set; }
        public string PathCfg { get; set; }
        /// <summary>
        /// Linear scan with case-sensitive comparison that returns the first match, or null when
        /// none exists, so callers must check for null.
        /// </summary>
        public WebServiceEstado getWebEstado(string UF, EnmTipoAmbiente Ambiente)
        {
            for (int a = 0; a < Estados.Count; a++)
            {
                if (UF == Estados[a].Sigla && Ambiente == Estados[a].Ambiente)
                {
                    return Estados[a];
                }
            }
            return null;
        }
        public void  Open()
        {
            try
            {
                // Reads a new instance and keeps only its list; PathCfg of this instance is
                // unchanged.
                WebServicesNFe wse = ((WebServicesNFe)Draberix.Serialization.Srl.Deserialize(PathCfg, typeof(WebServicesNFe)));
                Estados = wse.Estados;
            }
            catch
            {
                // Any read error, including a missing file, leaves an empty list and looks the
                // same as an empty configuration.
                Estados = new List<WebServiceEstado>();
            }
        }
        public void Save()
        {
            // Sorts in place, so the caller's Estados order changes too; a null Estado throws
            // here, which is why the constructor defaults it to "".
            Estados.Sort(delegate(WebServiceEstado es1, WebServiceEstado es2) { return es1.Estado.CompareTo(es2.Estado); });
            Draberix.Serialization.Srl.Serialize(PathCfg, this);
        } 
        #endregion
    }

    public class WebServiceEstado
    {
        #region Construtores...

        public WebServiceEstado()
        {
            Ambiente = EnmTipoAmbiente.HOMOLOGACAO;
            Sigla = "";
            Estado = "";
            WebServices = new urlWebServices();
        }
        #endregion

        #region Public...
        /// <summary>
        /// Copies into the existing WebServices object instead of sharing es's instance, so later
        /// changes to es do not affect this entry.
        /// </summary>
        public void Assign(WebServiceEstado es)
        {
            Ambiente = es.Ambiente;
            Sigla = es.Sigla;
            Estado = es.Estado;
            WebServices.Assign(es.WebServices);
        }
        #endregion

        #region Propriedades...
        public EnmTipoAmbiente Ambiente { get; set; }
        public string Sigla { get; set; }
        public string Estado { get; set; }
        public urlWebServices WebServices { get; set; }
        #endregion
    }
    public class urlWebServices
    {
        #region Construtores...
        public urlWebServices()
        {
            Recepcao = "";
            RecepcaoEvento = "";
            RetornoRecepcao = "";
            Cancelamento = "";
            Inutilizacao = "";
            Consulta= "";
            StatusServico = "";
            ConsultaCadastro = "";
        }
        #endregion

        #region Public...
        /// <summary>
        /// Copies all eight URLs, so the two objects stay independent afterwards.
        /// </summary>
        public void Assign(urlWebServices url)
        {
            Recepcao = url.Recepcao;
            RetornoRecepcao = url.RetornoRecepcao;
            Cancelamento = url.Cancelamento;
            Inutilizacao = url.Inutilizacao;
            Consulta = url.Consulta;
            StatusServico = url.StatusServico;
            ConsultaCadastro = url.ConsultaCadastro;
            RecepcaoEvento = url.RecepcaoEvento;
        }
        #endregion

        #region Propriedaes...
        public string Recepcao { get; set; }
        public string RecepcaoEvento { get; set; }
        public string RetornoRecepcao { get; set; }
        public string Cancelamento { get; set; }
        public string Inutilizacao { get; set; }
        public string Consulta { get; set; }
        public string StatusServico { get; set; }
        public string ConsultaCadastro { get; set; }
        #endregion
    }
}
