    /*
     * Builds the taxpayer-registry query. ConsCad gathers the data version and service code from
     * ConfigXml, plus the UF and document numbers from a DadosCadastro. AddStatus registers that
     * one object for both the ConsCad and infCons tables, and the constructor names infCons as the
     * return table.
     */
    using System;
using DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe40.LayoutsXml
{
    public class XmlConsCadastro : XmlBase
    {
        #region Declaracao de objetos

        private System.Security.Cryptography.X509Certificates.X509Certificate2 X509Cert;

        #endregion

        #region Construtores

        public XmlConsCadastro(ConfigXml cfg, System.Security.Cryptography.X509Certificates.X509Certificate2 x509Cert)
            : base(cfg, Classes.Enumerados.TipoArquivo.ConsCadastro)
        {
            ReturnTable = "infCons";
            X509Cert = x509Cert;
        }

        #endregion

        public void AddStatus(ConsCad cons)
        {
            Add("ConsCad", cons);
            // The same ConsCad feeds both tables.
            Add("infCons", cons);
        }

        public class ConsCad
        {
            public ConsCad(ConfigXml cfg, DadosCadastro cadastro)
            {
                Versao = cfg.VersaoDados;
                Servico = "CONS-CAD";

                //
                // Documento do Cliente
                //
                UF = cadastro.ConsUf;
                // Blank identifiers become null, so IE, CNPJ and CPF each hold a value or null,
                // never an empty string; for example a ConsCnpj of "" leaves CNPJ null. UF is
                // copied as it is, blank or not.
                IE = String.IsNullOrEmpty(cadastro.ConsIe) ? null : cadastro.ConsIe;
                CNPJ = String.IsNullOrEmpty(cadastro.ConsCnpj) ? null : cadastro.ConsCnpj;
                CPF = String.IsNullOrEmpty(cadastro.ConsCpf) ? null : cadastro.ConsCpf;
            }

            #region Propriedades do XML do Servico Consulta Cadastro

            public string Versao { get; set; }
            public string Servico { get; set; }
            public string UF { get; set; }
            public string IE { get; set; }
            public string CNPJ { get; set; }
            public string CPF { get; set; }

            #endregion
        }
    }
} 
