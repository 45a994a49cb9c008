using System;
using System.Collections.Generic;

namespace DRABERIX.NFe31
{
    /// <summary>
    /// Header data of the invoice plus the ralmefen data groups. Only ralmefenDadosIdentificacao and the two
    /// lists get values on creation; the other groups keep their default value until assigned.
    /// </summary>
    public class DadosNFe
    {

        public ralmefenDadosIdentificacaoNota ralmefenDadosIdentificacao;
        public ralmefenDadosEmitenteNota ralmefenDadosEmitente;
        public ralmefenDadosDestinatarioNota ralmefenDadosDestinatarioNota;
        public ralmefenDadosLocalRetirada ralmefenDadosLocalRetirada;
        public ralmefenDadosLocalEntrega ralmefenDadosLocalEntrega;
        /// <summary>
        /// Created at construction, so the list is non-null unless it is replaced.
        /// </summary>
        public List<ralmefenDadosDet> ralmefenDadosDetalhamento = new List<ralmefenDadosDet>();
        public ralmefenDadosTotalNota ralmefenDadosTotalNota;
        public ralmefenDadosTransportadora ralmefenDadosTransportadora;
        public ralmefenDadosInformacoesAdicionais ralmefenDadosInformacoesAdicionais;
        public ralmefenDadosEnderecoDestinatario ralmefenDadosEnderecoDestinatario;
        public ralmefenDadosEnderecoEmitente ralmefenDadosEnderecoEmitente;
        /// <summary>
        /// Created at construction, so the list is non-null unless it is replaced.
        /// </summary>
        public List<ralmefenDadosFormaPagamento> ralmefenDadosFormaPagamento = new List<ralmefenDadosFormaPagamento>();

        public DadosNFe()
        {
            ralmefenDadosIdentificacao = new ralmefenDadosIdentificacaoNota();
        }

        #region declaração das variaveis privadas
        private Arquivo _objArq = new Arquivo();
        /// <summary>
        /// Text fields start as empty strings, not null.
        /// </summary>
        private String _versaoLeiaute = "";
        private List<ItensNFe> _listaItensNFE = new List<ItensNFe>();
        private String _UF = "";
        private String _Municipio = "";
        /// <summary>
        /// Numeric fields start at zero until set.
        /// </summary>
        private int _codNumericoNF = 0;
        private String _naturezaDaOperacao = "";
        private String _codModeloDocumentoFiscal = "";
        private int _serieDocFiscal = 0;
        private int _numeroNotaFiscal = 0;
        private int _idNotaFiscal = 0;
        /// <summary>
        /// The time is read once when the instance is created, in local time. It is not refreshed
        /// later, so a long-lived object keeps that moment unless the property is set.
        /// </summary>
        private DateTime _dtEmissao = DateTime.Now;
        /// <summary>
        /// Same as _dtEmissao: the creation time of the instance, in local time.
        /// </summary>
        private DateTime _dtSaida = DateTime.Now;
        /// <summary>
        /// Backing field for CodigoMunFatorGeradorICMS1. The public name differs by the trailing 1.
        /// </summary>
        private int CodigoMunFatorGeradorICMS = 0;
        /// <summary>
        /// Only stored here. Nothing in this class computes it.
        /// </summary>
        private int _digitoVerificadorChaveAcesso = 0;
        private String _versaoProcessoEmissaoNFe = "";
        /// <summary>
        /// Also defaults to the creation time, even when emission is not in contingency.
        /// </summary>
        private DateTime _dataHoraEntradaContigencia = DateTime.Now;
        private String _justificaContigencia = "";
        /// <summary>
        /// Defaults to HOMOLOGACAO. Any other environment has to be set explicitly.
        /// </summary>
        private EnmTipoAmbiente _tipoAmbiente = EnmTipoAmbiente.HOMOLOGACAO;
        private EnmTipoGeracao _tipoGeracao = EnmTipoGeracao.INDIVIDUAL;
        private EnmFormaPagamento _formaPagamento = EnmFormaPagamento.A_VISTA;
        private EnmTipoDocFiscal _tipoDctoFiscal = EnmTipoDocFiscal.SAIDA;
        private EnmTipoImpressaoDANFE _tipoImpressaoDANFE = EnmTipoImpressaoDANFE.RETRATO;
        /// <summary>
        /// Defaults to NORMAL. A contingency emission needs this changed along with the contingency
        /// date and JustificaContigencia.
        /// </summary>
        private EnmFormaEmissaoNFE _tipoEmissaoNFe = EnmFormaEmissaoNFE.NORMAL;
        private EnmFinalidadeEmissao _tipoFinalidadeEmissao = EnmFinalidadeEmissao.NORMAL;
        private EnmProcessoEmissaoNFE _tipoProcessoEmissao = EnmProcessoEmissaoNFE.APLICATIVO_CONTRIBUINTE;
        #endregion

        #region declarações das propriedades
        /// <summary>
        /// The setter accepts null, which replaces the Arquivo created at construction.
        /// </summary>
        public Arquivo ObjArq { get { return _objArq; } set { _objArq = value; } }

        /// <summary>
        /// Lista com os itens que compoe a NFE
        /// </summary>
        public List<ItensNFe> ListaItensNFE { get { return _listaItensNFE; } set { _listaItensNFE = value; } }

        /// <summary>
        /// UF original da NFE
        /// </summary>
        public String UF { get { return _UF; } set { _UF = value; } }

        /// <summary>
        /// municipio de origem da geração da NF
        /// </summary>
        public String Municipio { get { return _Municipio; } set { _Municipio = value; } }

        /// <summary>
        /// Codigo numerico da NFE, geralmente igual ao codigo de identificacao da NFE.
        /// </summary>
        public int CodNumericoNF { get { return _codNumericoNF; } set { _codNumericoNF = value; } }

        /// <summary>
        /// Descrição da natureza da operação quanto a notação fiscal.
        /// </summary>
        public String NaturezaDaOperacao { get { return _naturezaDaOperacao; } set { _naturezaDaOperacao = value; } }

        /// <summary>
        /// Codigo do modelo do documento fiscal.É sempre 55
        /// </summary>
        public String CodModeloDocumentoFiscal { get { return _codModeloDocumentoFiscal; } set { _codModeloDocumentoFiscal = value; } }

        /// <summary>
        /// Numero de serie da NF.
        /// </summary>
        public int SerieDocFiscal { get { return _serieDocFiscal; } set { _serieDocFiscal = value; } }

        /// <summary>
        /// Numero da nota fiscal fazendo parte do cabeçalho da NFE
        /// </summary>
        public int IdNotaFiscal { get { return _idNotaFiscal; } set { _idNotaFiscal = value; } }

        /// <summary>
        /// Numero da nota fiscal que vai realmente para o XML
        /// </summary>
        public int NumeroNotaFiscal { get { return _numeroNotaFiscal; } set { _numeroNotaFiscal = value; } }

        /// <summary>
        /// Data de emissão da NF.
        /// </summary>
        public DateTime DtEmissao { get { return _dtEmissao; } set { _dtEmissao = value; } }

        /// <summary>
        /// Data de saida da NF.
        /// </summary>
        public DateTime DtSaida { get { return _dtSaida; } set { _dtSaida = value; } }

        /// <summary>
        /// Código numerico do percurso do ICMS. Passar o código deando primeiro entre UF de origem e UF de destino.
        /// </summary>
        public int CodigoMunFatorGeradorICMS1 { get { return CodigoMunFatorGeradorICMS; } set { CodigoMunFatorGeradorICMS = value; } }

        /// <summary>
        /// Digito de verificação.
        /// </summary>
        public int DigitoVerificadorChaveAcesso { get { return _digitoVerificadorChaveAcesso; } set { _digitoVerificadorChaveAcesso = value; } }

        /// <summary>
        /// Indica o número da versão do leiaute do XML.
        /// </summary>
        public String VersaoLeiaute { get { return _versaoLeiaute; } set { _versaoLeiaute = value; } }

        /// <summary>
        /// Indica a versão do processo de emissão da NFE.Deve ser usada a sigla do aplicativo nessa propriedade para facilitar no sistema da receita.
        /// </summary>
        public String VersaoProcessoEmissaoNFe { get { return _versaoProcessoEmissaoNFe; } set { _versaoProcessoEmissaoNFe = value; } }

        /// <summary>
        /// Cso tenha algum erro na emissão em que teve vários rollback's e de preferencia q a NF esteja sendo feita em contigencia, 
        /// nesses casos deve ser passa a data e hora que entrou em contigencia no momento da emissão ou logo após
        /// </summary>
        public DateTime DataHoraEntradaContigencia { get { return _dataHoraEntradaContigencia; } set { _dataHoraEntradaContigencia = value; } }

        /// <summary>
        /// Obrigatório a partir da versão 1.20 da NFe. Informar a justificativa da entrada em contigencia.
        /// </summary>
        public string JustificaContigencia { get { return _justificaContigencia; } set { _justificaContigencia = value; } }

       


        /// <summary>
        /// Identificador do ambiente passado para os relatórios. Homologação ou Produção
        /// </summary>
        public EnmTipoAmbiente TipoAmbiente { get { return _tipoAmbiente; } set { _tipoAmbiente = value; } }

        /// <summary>
        /// Geração de NFE Convencional ou Individual. Passe CONVENCIONAL para gerar NFE por operação, 
        /// passe individual para gerar NFE por NFE(ex. manufatura de produtos do extrativismo, combustiveis)
        /// </summary>
        public EnmTipoGeracao TipoGeracao { get { return _tipoGeracao; } set { _tipoGeracao = value; } }

        /// <summary>
        /// Indica se a NFE é A Vista ou A Prazo
        /// </summary>
        public EnmFormaPagamento FormaPagamento { get { return _formaPagamento; } set { _formaPagamento = value; } }

        /// <summary>
        /// Indica se o documento fiscal é de entrada ou saída
        /// </summary>
        public EnmTipoDocFiscal TipoDctoFiscal { get { return _tipoDctoFiscal; } set { _tipoDctoFiscal = value; } }

        /// <summary>
        /// Indica o tipo de impressão do DANFE
        /// </summary>
        public EnmTipoImpressaoDANFE TipoImpressaoDANFE { get { return _tipoImpressaoDANFE; } set { _tipoImpressaoDANFE = value; } }

        /// <summary>
        /// Indica a forma de emissão da NFE. Normal ou Contigencia
        /// </summary>
        public EnmFormaEmissaoNFE TipoEmissaoNFe { get { return _tipoEmissaoNFe; } set { _tipoEmissaoNFe = value; } }

        /// <summary>
        /// Indica o tipo de finalidade de emissão da Nota Fiscal
        /// </summary>
        public EnmFinalidadeEmissao TipoFinalidadeEmissao { get { return _tipoFinalidadeEmissao; } set { _tipoFinalidadeEmissao = value; } }

        /// <summary>
        /// Indica o processo de emissão da NFE
        /// </summary>
        public EnmProcessoEmissaoNFE TipoProcessoEmissao { get { return _tipoProcessoEmissao; } set { _tipoProcessoEmissao = value; } }
        #endregion
        
    }
}
