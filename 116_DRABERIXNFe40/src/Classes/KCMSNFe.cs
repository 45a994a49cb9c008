/*
 * Collects the parts of an NF-e into one DadosNFe and hands it to an Arquivo for XML generation.
 * Each PreencheDadosNFe overload is chosen by the type of its argument and replaces one member of
 * objDadosNfe, so calling the same overload twice keeps only the later value. GeraXmlNFe passes
 * the accumulated object to Arquivo.GeraNotaFiscal. The path properties are plain storage;
 * PathRepositorios is the only one copied into the Arquivo, and only in the constructor.
 */
using DRABERIX.NFe40.Classes.Estrutura;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DRABERIX.NFe40.Classes
{
    public class KCMSNFe
    {
        // palavras-chave: arquivo-NFE    ------- INICIO
        private String _pathRepositorios;
        public String PathRepositorios
        {
            get
            {
                return this._pathRepositorios;
            }
            set
            {
                _pathRepositorios = value;
            }
        }

        private String _pathGerarNfe;

        public String PathGerarNfe
        {
            get
            {
                return this._pathGerarNfe;
            }
            set
            {
                this._pathGerarNfe = value;
            }
        }

        private String _pathGravarRetorno;

        public String PathGravarRetorno
        {
            get
            {
                return this._pathGravarRetorno;
            }
            set
            {
                this._pathGravarRetorno = value;
            }
        }

        private String _webServiceComunicacao;

        public String WebServiceComunicacao
        {
            get
            {
                return this._webServiceComunicacao;
            }
            set
            {
                this._webServiceComunicacao = value;
            }
        }

        /// <summary>
        /// The field initializer runs before the constructor, which then assigns a new DadosNFe
        /// again; the setter lets callers replace the whole object, null included.
        /// </summary>
        private DadosNFe objDadosNfe = new DadosNFe();
        public DadosNFe ObjDadosNfe
        {
            get
            {
                return this.objDadosNfe;
            }
            set
            {
                this.objDadosNfe = value;
            }
        }

        /// <summary>
        /// As with objDadosNfe, the constructor replaces this initial instance with a new Arquivo.
        /// </summary>
        Arquivo objArquivo = new Arquivo();

        // palavras-chave: arquivo-NFE    ------- FIM

        public KCMSNFe()
        {
            this.PathRepositorios = @"C:\Dados\NFE";
            this.objDadosNfe = new DadosNFe();
            this.objArquivo = new Arquivo();
            // The Arquivo gets the path value only here; later assignments to PathRepositorios on
            // this class are not forwarded, so it keeps the default.
            this.objArquivo.PathRepositorios = this.PathRepositorios;
        }

        

        public Boolean PreencheDadosNFe(ralmefenDadosIdentificacaoNota dadosIdentificacaoNota)
        {
            try
            {
                // The try catches a failure of this assignment, for example a
                // NullReferenceException after ObjDadosNfe was set to null, and then returns
                // false. The other overloads follow the same pattern.
                this.objDadosNfe.ralmefenDadosIdentificacao = dadosIdentificacaoNota;

                return true;
            }
            catch
            {
                return false;
            }
        }
       
        public Boolean PreencheDadosNFe(ralmefenDadosEmitenteNota dadosEmitenteNota)
        {
            try
            {
                objDadosNfe.ralmefenDadosEmitente = dadosEmitenteNota;

                return true;
            }
            catch
            {
                return false;
            }
        }

        public Boolean PreencheDadosNFe(ralmefenDadosDestinatarioNota dadosDestinatarioNota)
        {
            try
            {
                objDadosNfe.ralmefenDadosDestinatarioNota = dadosDestinatarioNota;

                return true;
            }
            catch
            {
                return false;
            }
        }
        
        public Boolean PreencheDadosNFe(ralmefenDadosLocalRetirada dadosLocalRetirada)
        {
            try
            {
                objDadosNfe.ralmefenDadosLocalRetirada = dadosLocalRetirada;
                return true;
            }
            catch
            {
                return false;
            }
        }
       
        public Boolean PreencheDadosNFe(ralmefenDadosLocalEntrega dadosLocalEntrega)
        {
            try
            {
                this.objDadosNfe.ralmefenDadosLocalEntrega = dadosLocalEntrega;
                return true;
            }
            catch
            {
                return false;
            }
        }
       
        public Boolean PreencheDadosNFe(ralmefenDadosTotalNota dadosTotalNota)
        {
            try
            {
                this.objDadosNfe.ralmefenDadosTotalNota = dadosTotalNota;
                return true;
            }
            catch
            {
                return false;
            }
        }
      
        public Boolean PreencheDadosNFe(ralmefenDadosTransportadora dadosTransportadora)
        {
            try
            {
                this.objDadosNfe.ralmefenDadosTransportadora = dadosTransportadora;
                return true;
            }
            catch
            {
                return false;
            }
        }
       
        public Boolean PreencheDadosNFe(ralmefenDadosInformacoesAdicionais dadosInfoAdicionais)
        {
            try
            {
                this.objDadosNfe.ralmefenDadosInformacoesAdicionais = dadosInfoAdicionais;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Boolean PreencheDadosNFe(ralmefenDadosEnderecoDestinatario dadosEnderecoDestinatario)
        {
            try
            {
                this.objDadosNfe.ralmefenDadosEnderecoDestinatario = dadosEnderecoDestinatario;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The list is stored as given; nothing here checks it for null or emptiness.
        /// </summary>
        public Boolean PreencheDadosNFe(List<ralmefenDadosFormaPagamento> dadosFormaPagamento)
        {
            try
            {
                this.objDadosNfe.ralmefenDadosFormaPagamento = dadosFormaPagamento;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Boolean PreencheDadosNFe(ralmefenDadosEnderecoEmitente dadosEnderecoEmitente)
        {
            try
            {
                this.objDadosNfe.ralmefenDadosEnderecoEmitente = dadosEnderecoEmitente;
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        public Boolean GeraXmlNFe()
        {
            // GeraNotaFiscal's AddRow calls take their objects from ObjDadosNfe.ObjArq.enviaNFe,
            // while the overloads above set the ralmefenDados* members. Its boolean result is
            // discarded, and true is returned either way.
            objArquivo.GeraNotaFiscal(ObjDadosNfe);
            
            return true;
        }


        public Boolean EnviaNFe()
        {
            return true;
        }

    }
}
