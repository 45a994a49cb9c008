/*
 * Keeps a list of web service addresses, one entry per UF sigla and environment, in a serialized
 * file at PathCfg. WebServicesNFe owns the list: Open replaces it with the list read from the
 * file, getWebEstado searches it, and Save sorts it by Estado and writes the whole object back.
 * WebServiceEstado gives each entry its environment and names, and urlWebServices its eight
 * address strings. Each of these two classes has an Assign that copies one entry over another.
 */
using System;
using System.Collections.Generic;
using Draberix.Serialization;
using DRABERIX.NFe40.Classes.Enumerados;

namespace DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS
{
    public class WebServicesNFe
    {
        /*Esta classe gerencia os webservices da nfe para cada estado e ambiente*/
        public WebServicesNFe()
        {
            PathCfg = "";
            Estados = new List<WebServiceEstado>();
        }
        public List<WebServiceEstado> Estados { get; set; }
        public string PathCfg { get; set; }

        /*Este Procedimento retorna a classe do estado informado*/
        public WebServiceEstado getWebEstado(string UF, TipoAmbiente Ambiente)
        {
            // Returns the first entry whose Sigla and Ambiente both match, comparing the strings
            // case-sensitively; any later duplicates are never reached, and a miss returns null.
            for (int i = 0; i < Estados.Count; i++)
            {
                if (UF == Estados[i].Sigla && Ambiente == Estados[i].Ambiente)
                    return Estados[i];
            }
            return null;
        }

        public void Open()
        {
            try
            {
                // Only Estados is taken from the deserialized copy, so this object's PathCfg stays
                // as set by the caller.
                WebServicesNFe net =(WebServicesNFe)Srl.Deserialize(PathCfg, typeof(WebServicesNFe));
                Estados = net.Estados;
            }
            catch
            {
                // Any exception while reading leaves an empty list, so callers see no entries
                // rather than an error.
                Estados = new List<WebServiceEstado>();
            }
        }
        public void Save()
        {
            // The list is reordered in place, so positions held by callers change after Save.
            Estados.Sort((a,b) => a.Estado.CompareTo(b.Estado));
            Srl.Serialize(PathCfg, this);
        }
    }

    public class WebServiceEstado
    {
        /*Esta classe armazena os dados do estado*/
        public WebServiceEstado()
        {
            // New entries start in the homologacao environment until assigned.
            Ambiente = TipoAmbiente.homologacao;
            Sigla = "";
            Estado = "";
            WebServices = new urlWebServices();
        }
        public void Assign(WebServiceEstado es)
        {
            Ambiente = es.Ambiente;
            Sigla = es.Sigla;
            Estado = es.Estado;
            // The address values are copied into the existing urlWebServices object rather than
            // replacing it, so references to it stay valid; es.WebServices must not be null.
            WebServices.Assign(es.WebServices);
        }
        public TipoAmbiente Ambiente { get; set; }
        public string Sigla { get; set; }
        public string Estado { get; set; }
        public urlWebServices WebServices { get; set; }
    }

    /*url dos WebServices*/
    public class urlWebServices
    {
        public urlWebServices()
        {
            Recepcao = "";
            RecepcaoEvento = "";
            RetornoRecepcao = "";
            Cancelamento = "";
            Inutilizacao = "";
            Consulta = "";
            StatusServico = "";
            ConsultaCadastro = "";
        }
        /*Este Procedimento equaliza a classe espelho para a edição*/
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
        public string Recepcao { get; set; }
        public string RecepcaoEvento { get; set; }
        public string RetornoRecepcao { get; set; }
        public string Cancelamento { get; set; }
        public string Inutilizacao { get; set; }
        public string Consulta { get; set; }
        public string StatusServico { get; set; }
        public string ConsultaCadastro { get; set; }
    }
}
