using System;

namespace Draberix.Solus.Param
{
    /// <summary>
    /// Holds the one connection shared by every settings object in this namespace. It is static, so
    /// the last Parametros built decides which database all of them read and write.
    /// </summary>
    public static class Dados
    {
        /// <summary>
        /// Set by the Parametros constructor and tested for null and Open status before
        /// ParamIdentificacao queries it.
        /// </summary>
        public static Database.DatabaseConnection db;
    }

    /// <summary>
    /// Parâmetros das NFPs contidos no computador.
    /// </summary>
    public class ParamNfpPDV : BasicParam
    {
        /// <summary>
        /// Only names the table. BasicParam supplies loading and saving, and every property below
        /// reads a column from Source and queues a write through InsereCampo.
        /// </summary>
        public ParamNfpPDV()
        { 
            Table = "PARAM_NFP_PDV";
        }

        /// <summary>
        /// Número de Usuário do Computador.
        /// </summary>
        public int NrUsuario
        {
            // Each getter converts the named column of the loaded row through Class.ConvertValue.
            // What comes back for a missing row or a null column is decided there, not here.
            get { return Class.ConvertValue.ToInt("NRUSUARIO", Source); }
            // The column name must match the getter's exactly, or the value written will not be
            // the one read back.
            set { InsereCampo("NRUSUARIO", value); }
        }

        /// <summary>
        /// MF-ADICIONAL
        /// </summary>
        public string MfAd
        {
            get { return Class.ConvertValue.ToString("MF_AD", Source); }
            set { InsereCampo("MF_AD", value); }
        }


        /// <summary>
        /// Número de Fabricação do Equipamento.
        /// </summary>
        public string NrFabricacao
        {
            get { return Class.ConvertValue.ToString("NRFABRICACAO", Source); }
            set { InsereCampo("NRFABRICACAO", value); }
        }

        /// <summary>
        /// Tipo do Equipamento.
        /// </summary>
        public string TipoECF
        {
            get { return Class.ConvertValue.ToString("TIPOECF", Source); }
            set { InsereCampo("TIPOECF", value); }
        }

        /// <summary>
        /// Marca do Equipamento.
        /// </summary>
        public string MarcaEcf
        {
            get { return Class.ConvertValue.ToString("MARCA_ECF", Source); }
            set { InsereCampo("MARCA_ECF", value); }
        }

        /// <summary>
        /// Modelo do Equipamento.
        /// </summary>
        public string ModeloEcf
        {
            get { return Class.ConvertValue.ToString("MODELO_ECF", Source); }
            set { InsereCampo("MODELO_ECF", value); }
        }

        /// <summary>
        /// CCF/CVC/CBP
        /// </summary>
        public int CcfCvcCbp
        {
            get { return Class.ConvertValue.ToInt("CCF_CVC_CBP", Source); }
            set { InsereCampo("CCF_CVC_CBP", value); }
        }
        
        /// <summary>
        /// Versão do Sw Externo
        /// </summary>
        public string VersaoSbecf
        {
            get { return Class.ConvertValue.ToString("VERSAO_SBECF", Source); }
            set { InsereCampo("VERSAO_SBECF", value); }
        }

        /// <summary>
        /// Data / Hora do Firmware
        /// </summary>
        public DateTime DhFirmware
        {
            get { return Class.ConvertValue.ToDateTime("DH_FIRMWARE", Source); }
            // Dates go through the overload that takes enmTypeDateField.Date, so the field is sent
            // as a date value rather than a plain object.
            set { InsereCampo("DH_FIRMWARE", Database.enmTypeDateField.Date,value); }
        }

        /// <summary>
        /// Data de Inclusão dos Dados.
        /// </summary>
        public DateTime DhCadastro
        {
            get { return Class.ConvertValue.ToDateTime("DH_CADASTRO", Source); }
            // Same date overload as DhFirmware. Keep both setters on it so the two columns are
            // written the same way.
            set { InsereCampo("DH_CADASTRO", Database.enmTypeDateField.Date,value); }
        }

        /// <summary>
        /// Versão da DLL
        /// </summary>
        public string VersaoDll
        {
            get { return Class.ConvertValue.ToString("VERSAO_DLL", Source); }
            set { InsereCampo("VERSAO_DLL", value); }
        }

        /// <summary>
        /// Parâmetro para descrição de ISENTO.
        /// </summary>
        public string DescrIsento
        {
            get { return Class.ConvertValue.ToString("DESCR_ISENTO", Source); }
            set { InsereCampo("DESCR_ISENTO", value); }
        }

        /// <summary>
        /// Parâmetro para descrição de Não-Tributado.
        /// </summary>
        public string DescrNaoTrib
        {
            get { return Class.ConvertValue.ToString("DESCR_NAOTRIB", Source); }
            set { InsereCampo("DESCR_NAOTRIB", value); }
        }
        /// <summary>
        /// Parâmetro para descrição de Sub-Tributado.
        /// </summary>
        public string DescrSubTrib
        {
            get { return Class.ConvertValue.ToString("DESCR_SUBTRIB", Source); }
            set { InsereCampo("DESCR_SUBTRIB", value); }
        }
        /// <summary>
        /// Parâmetro para descrição da Aliquota A
        /// </summary>
        public string DescrTa
        {
            // DESCR_TA to DESCR_TI form one series of rate descriptions, A to I. A new rate needs
            // its own column and property.
            get { return Class.ConvertValue.ToString("DESCR_TA", Source); }
            set { InsereCampo("DESCR_TA", value); }
        }
        /// <summary>
        /// Parâmetro para descrição da Aliquota B
        /// </summary>
        public string DescrTb
        {
            get { return Class.ConvertValue.ToString("DESCR_TB", Source); }
            set { InsereCampo("DESCR_TB", value); }
        }
        /// <summary>
        /// Parâmetro para descrição da Aliquota C
        /// </summary>
        public string DescrTc
        {
            get { return Class.ConvertValue.ToString("DESCR_TC", Source); }
            set { InsereCampo("DESCR_TC", value); }
        }
        /// <summary>
        /// Parâmetro para descrição da Aliquota D
        /// </summary>
        public string DescrTd
        {
            get { return Class.ConvertValue.ToString("DESCR_TD", Source); }
            set { InsereCampo("DESCR_TD", value); }
        }
        /// <summary>
        /// Parâmetro para descrição da Aliquota E
        /// </summary>
        public string DescrTe
        {
            get { return Class.ConvertValue.ToString("DESCR_TE", Source); }
            set { InsereCampo("DESCR_TE", value); }
        }
        /// <summary>
        /// Parâmetro para descrição da Aliquota F
        /// </summary>
        public string DescrTf
        {
            get { return Class.ConvertValue.ToString("DESCR_TF", Source); }
            set { InsereCampo("DESCR_TF", value); }
        }
        /// <summary>
        /// Parâmetro para descrição da Aliquota G
        /// </summary>
        public string DescrTg
        {
            get { return Class.ConvertValue.ToString("DESCR_TG", Source); }
            set { InsereCampo("DESCR_TG", value); }
        }

        /// <summary>
        /// Parâmetro para descrição da Aliquota H
        /// </summary>
        public string DescrTh
        {
            get { return Class.ConvertValue.ToString("DESCR_TH", Source); }
            set { InsereCampo("DESCR_TH", value); }
        }

        /// <summary>
        /// Parâmetro para descrição da Aliquota I
        /// </summary>
        public string DescrTi
        {
            get { return Class.ConvertValue.ToString("DESCR_TI", Source); }
            set { InsereCampo("DESCR_TI", value); }
        }

        /// <summary>
        /// Código do PDV na integração com o Sistema.
        /// </summary>
        public int CodPdv
        {
            // Read as an int, so a missing or non-numeric value comes back as whatever
            // ConvertValue.ToInt returns, not as an error.
            get { return Class.ConvertValue.ToInt("CODPDV", Source); }
            set { InsereCampo("CODPDV", value); }
        }

        /// <summary>
        /// ID do equipamento para importação em NFP
        /// </summary>
        public string IdEcfNfp
        {
            get { return Class.ConvertValue.ToString("IDECF_NFP", Source); }
            set { InsereCampo("IDECF_NFP", value); }
        }

        /// <summary>
        /// Modo de operação do equipamento na importação para NFP 
        /// </summary>
        public int ModecfNfp
        {
            get { return Class.ConvertValue.ToInt("MODECF_NFP", Source); }
            set { InsereCampo("MODECF_NFP", value); }
        }
    }

    /// <summary>
    /// Parâmetro contendo informações sobre as comutadoras (CMT) do sistema.
    /// </summary>
    public class ParamCmtComutadoras : BasicParam
    {
        /// <summary>
        /// The comutadora settings live in CMTCOMUTADORAS, the same code as
        /// enmTables.CMTCOMUTADORAS.
        /// </summary>
        public ParamCmtComutadoras()
        {
            Table = "CMTCOMUTADORAS";
        }

        /// <summary>
        /// Código da comutadora.
        /// </summary>
        public int ICodComutadora
        {
            // The same CODCOMUTADORA column is exposed as CodComutadora in ParamCmtMicroterminais,
            // which links a microterminal to its comutadora.
            get { return Class.ConvertValue.ToInt("CODCOMUTADORA", Source); }
            set { InsereCampo("CODCOMUTADORA", value); }
        }

        /// <summary>
        /// Tempo que a comutadora está aguardando uma mensagem para ENVIAR.
        /// </summary>
        public int Schedule
        {
            // Plain int with no unit conversion. Callers must agree on the unit stored in
            // SCHEDULE.
            get { return Class.ConvertValue.ToInt("SCHEDULE", Source); }
            set { InsereCampo("SCHEDULE", value); }
        }

        /// <summary>
        /// Tempo que a comutadora está aguardando para RECEBER a resposta.
        /// </summary>
        public int DelayRetorno
        {
            get { return Class.ConvertValue.ToInt("DELAYRETORNO", Source); }
            set { InsereCampo("DELAYRETORNO", value); }
        }

        /// <summary>
        /// Porta COM da comutadora se esta for conectada ao PC através de um adpatador serial USB.
        /// </summary>
        public string Porta
        {
            get { return Class.ConvertValue.ToString("PORTA", Source); }
            set { InsereCampo("PORTA", value); }
        }

        /// <summary>
        /// Stored as a bool through ConvertValue.ToBool, so the column's representation has to be
        /// one that ToBool accepts.
        /// </summary>
        public bool SenhaOff
        {
            get { return Class.ConvertValue.ToBool("SENHA_OFF", Source); }
            set { InsereCampo("SENHA_OFF", value); }
        }

        /// <summary>
        /// Tentativas de menagem de saída com balança.
        /// </summary>
        public int TentativasBal
        {
            get { return Class.ConvertValue.ToInt("TENTATIVAS_BAL", Source); }
            set { InsereCampo("TENTATIVAS_BAL", value); }
        }

        /// <summary>
        /// Tentativas de mensagens de saída com impressora.
        /// </summary>
        public int TentativasImp
        {
            get { return Class.ConvertValue.ToInt("TENTATIVAS_IMP", Source); }
            set { InsereCampo("TENTATIVAS_IMP", value); }
        }
        
    }

    /// <summary>
    /// Parâmetro contendo informações sobre o microterminais (cpu) de cada linha para o microPDV.
    /// </summary>
    public class ParamCmtMicroterminais : BasicParam
    {
        public ParamCmtMicroterminais()
        {
            // One row per microterminal. Which row Source holds depends on how BasicParam is
            // opened.
            Table = "CMTMICROTERMINAIS";
        }

        /// <summary>
        /// Código da CPU/Probo.
        /// </summary>
        public int CodMicroterminal
        {
            get { return Class.ConvertValue.ToInt("CODMICROTERMINAL", Source); }
            set { InsereCampo("CODMICROTERMINAL", value); }
        }

        /// <summary>
        /// Código da tecla que será utilizada como atalho de fechamento de venda.
        /// </summary>
        public int CodTeclas
        {
            // Reads and writes CODTECLA, the key of CMTTECLAS.
            get { return Class.ConvertValue.ToInt("CODTECLA", Source); }
            set { InsereCampo("CODTECLA", value); }
        }
        /// <summary>
        /// Código do programa que será executado.
        /// </summary>
        public int CodPrograma
        {
            get { return Class.ConvertValue.ToInt("CODPROGRAMA", Source); }
            set { InsereCampo("CODPROGRAMA", value); }
        }
        /// <summary>
        /// Código da tela que será aberta.
        /// </summary>
        public bool CodTela
        {
            // Declared bool and bound to its own CODTELA column, separate from CodTeclas.
            get { return Class.ConvertValue.ToBool("CODTELA", Source); }
            set { InsereCampo("CODTELA", value); }
        }
        /// <summary>
        /// Define se a comutadora está Habilitada ou não.
        /// </summary>
        public bool Habilitado
        {
            get { return Class.ConvertValue.ToBool("HABILITADO", Source); }
            set { InsereCampo("HABILITADO", value); }
        }
        /// <summary>
        /// Equipamento de Impressão.
        /// </summary>
        public string Impressora
        {
            get { return Class.ConvertValue.ToString("IMPRESSORA", Source); }
            set { InsereCampo("IMPRESSORA", value); }
        }
        public bool VendaAux
        {
            get { return Class.ConvertValue.ToBool("VENDAAUX", Source); }
            set { InsereCampo("VENDAAUX", value); }
        }
        /// <summary>
        /// Porta da Impressora
        /// </summary>
        public string PortaImpressora
        {
            get { return Class.ConvertValue.ToString("PORTAIMPRESSORA", Source); }
            set { InsereCampo("PORTAIMPRESSORA", value); }
        }

        /// <summary>
        /// Porta da Torre de Fidelidade.
        /// </summary>
        public string PortaTorre
        {
            get { return Class.ConvertValue.ToString("PORTATORRE", Source); }
            set { InsereCampo("PORTATORRE", value); }
        }
        /// <summary>
        /// Tipo da Comutadora.
        /// </summary>
        public string Driver
        {
            get { return Class.ConvertValue.ToString("DRIVER", Source); }
            set { InsereCampo("DRIVER", value); }
        }
        /// <summary>
        /// Endereço da Máquina.
        /// </summary>
        public string Endereco
        {
            get { return Class.ConvertValue.ToString("ENDERECO", Source); }
            set { InsereCampo("ENDERECO", value); }
        }

        /// <summary>
        /// Código da Comutadora.
        /// </summary>
        public int CodComutadora
        {
            // Same column name as ParamCmtComutadoras.ICodComutadora. The value must match an
            // existing comutadora code.
            get { return Class.ConvertValue.ToInt("CODCOMUTADORA", Source); }
            set { InsereCampo("CODCOMUTADORA", value); }
        }

        /// <summary>
        /// Código da Origem de Venda (ECF).
        /// </summary>
        public int IdCdOrigem
        {
            get { return Class.ConvertValue.ToInt("IDCDORIGEM", Source); }
            set { InsereCampo("IDCDORIGEM", value); }
        }

        /// <summary>
        /// Descrição da Máquina.
        /// </summary>
        public string Descricao
        {
            get { return Class.ConvertValue.ToString("DESCRICAO", Source); }
            set { InsereCampo("DESCRICAO", value); }
        }

        /// <summary>
        /// Balança da Máquina.
        /// </summary>
        public string Balanca
        {
            // The property is named Balanca but the column is IT_BALANCA. Keep the column string
            // if the property is renamed.
            get { return Class.ConvertValue.ToString("IT_BALANCA", Source); }
            set { InsereCampo("IT_BALANCA", value); }
        }
        
    }

    /// <summary>
    /// Parâmetro contendo informações sobre os programas do microPDV.
    /// </summary>
    public class ParamCmtProgramas : BasicParam
    {
        public ParamCmtProgramas()
        {
            // One row per program. CODPROGRAMA ties it to ParamCmtMicroterminais.CodPrograma.
            Table = "CMTPROGRAMAS";
        }

        /// <summary>
        /// Código do programa à ser executado.
        /// </summary>
        public int CodPrograma
        {
            get { return Class.ConvertValue.ToInt("CODPROGRAMA", Source); }
            set { InsereCampo("CODPROGRAMA", value); }
        }
        /// <summary>
        /// Descrição do programa.
        /// </summary>
        public string Descricao
        {
            get { return Class.ConvertValue.ToString("DESCRICAO", Source); }
            set { InsereCampo("DESCRICAO", value); }
        }
        /// <summary>
        /// Solicitar o código do operador antes da abertura da tela.
        /// </summary>
        public bool PegaOperador
        {
            get { return Class.ConvertValue.ToBool("PEGAOPERADOR", Source); }
            set { InsereCampo("PEGAOPERADOR", value); }
        }
        /// <summary>
        /// Solicitar o código do cliente antes de abrir a tela.
        /// </summary>
        public bool PegaCliente
        {
            get { return Class.ConvertValue.ToBool("PEGACLIENTE", Source); }
            set { InsereCampo("PEGACLIENTE", value); }
        }

        /// <summary>
        /// Solicitar a quantidade que o cliente quer levar antes da abertura da tela.
        /// </summary>
        public bool PegaQtde
        {
            get { return Class.ConvertValue.ToBool("PEGAQTDE", Source); }
            set { InsereCampo("PEGAQTDE", value); }
        }
        /// <summary>
        /// Solicitar o código da mesa antes de abrir a tela.
        /// </summary>
        public bool PegaMesa
        {
            get { return Class.ConvertValue.ToBool("PEGAMESA", Source); }
            set { InsereCampo("PEGAMESA", value); }
        }
        /// <summary>
        /// Mostrar os parâmetros de impressão de ticket.
        /// </summary>
        public bool ImprimeTicket
        {
            get { return Class.ConvertValue.ToBool("IMPRIMETICKET", Source); }
            set { InsereCampo("IMPRIMETICKET", value); }
        }
        /// <summary>
        /// Esse programa possui impressão local?
        /// </summary>
        public bool ImpressaoLocal
        {
            get { return Class.ConvertValue.ToBool("IMPRESSAOLOCAL", Source); }
            set { InsereCampo("IMPRESSAOLOCAL", value); }
        }
        /// <summary>
        /// Primeira Linha do Cabeçalho do Ticket.
        /// </summary>
        public string CabecalhoL1
        {
            get { return Class.ConvertValue.ToString("CABECALHOL1", Source); }
            set { InsereCampo("CABECALHOL1", value); }
        }
        /// <summary>
        /// Segunda Linha do Cabeçalho do Ticket.
        /// </summary>
        public string CabecalhoL2
        {
            get { return Class.ConvertValue.ToString("CABECALHOL2", Source); }
            set { InsereCampo("CABECALHOL2", value); }
        }
        /// <summary>
        /// Terceira Linha do Cabeçalho do Ticket.
        /// </summary>
        public string CabecalhoL3
        {
            get { return Class.ConvertValue.ToString("CABECALHOL3", Source); }
            set { InsereCampo("CABECALHOL3", value); }
        }
        /// <summary>
        /// Primeira Linha do Rodapé do Ticket.
        /// </summary>
        public string RodapeL1
        {
            get { return Class.ConvertValue.ToString("RODAPEL1", Source); }
            set { InsereCampo("RODAPEL1", value); }
        }
        /// <summary>
        /// Segunda Linha do Rodapé do Ticket.
        /// </summary>
        public string RodapeL2
        {
            get { return Class.ConvertValue.ToString("RODAPEL2", Source); }
            set { InsereCampo("RODAPEL2", value); }
        }
        /// <summary>
        /// Terceira Linha do Rodapé do Ticket.
        /// </summary>
        public string RodapeL3
        {
            get { return Class.ConvertValue.ToString("RODAPEL3", Source); }
            set { InsereCampo("RODAPEL3", value); }
        }
        /// <summary>
        /// Número de Linhas que serão saltadas no próximo ticket da impressora.
        /// </summary>
        public int SaltoProximoTicket
        {
            // Number of lines fed before the next ticket. It is not range-checked here, so
            // negative values reach the printer logic unchanged.
            get { return Class.ConvertValue.ToInt("SALTOPROXIMOTICKET", Source); }
            set { InsereCampo("SALTOPROXIMOTICKET", value); }
        }
        /// <summary>
        /// Reconhecer o preço do produto pesável com 5 dígitos.
        /// </summary>
        public bool Pesavel5Digitos
        {
            get { return Class.ConvertValue.ToBool("PESAVEL5DIGITOS", Source); }
            set { InsereCampo("PESAVEL5DIGITOS", value); }
        }
        /// <summary>
        /// Aceitar o preco do produto igual a zero.
        /// </summary>
        public bool AceitaPrecoZero
        {
            get { return Class.ConvertValue.ToBool("ACEITAPRECOZERO", Source); }
            set { InsereCampo("ACEITAPRECOZERO", value); }
        }
        /// <summary>
        /// Imprimir o produto e o preço, caso a balança não retorne o peso correto.
        /// </summary>
        public bool ImprimePreco
        {
            get { return Class.ConvertValue.ToBool("IMPRIMEPRECO", Source); }
            set { InsereCampo("IMPRIMEPRECO", value); }
        }
        /// <summary>
        /// Quer imprimir o rodapé?
        /// </summary>
        public bool ImprimeRodape
        {
            get { return Class.ConvertValue.ToBool("IMPRIMERODAPE", Source); }
            set { InsereCampo("IMPRIMERODAPE", value); }
        }
        /// <summary>
        /// Quer imprimir separadamente o código de barras do produto não pesável da Quantidade?
        /// </summary>
        public bool ImprimeIndividual
        {
            get { return Class.ConvertValue.ToBool("IMPRIMEINDIVIDUAL", Source); }
            set { InsereCampo("IMPRIMEINDIVIDUAL", value); }
        }
        /// <summary>
        /// Imprimir as quantidade atrás do código de barras? Caso NÃO, ele exibirá uma tela de entrada da quantidade.
        /// </summary>
        public bool ImprimeObs
        {
            get { return Class.ConvertValue.ToBool("IMPRIMEOBS", Source); }
            set { InsereCampo("IMPRIMEOBS", value); }
        }
        /// <summary>
        /// Endereço que será convertido em Código de Barras em formato BARCODE para ser impresso na tela.
        /// </summary>
        public int Endereco
        {
            // In CMTPROGRAMAS the ENDERECO column is an int, but in CMTMICROTERMINAIS a column of
            // the same name is read as a string. Do not share conversion code between the two.
            get { return Class.ConvertValue.ToInt("ENDERECO", Source); }
            set { InsereCampo("ENDERECO", value); }
        }
    }

    /// <summary>
    /// Parâmetro contendo informações sobre as teclas dedicadas do microPDV.
    /// </summary>
    public class ParamCmtTeclas : BasicParam
    {
        public ParamCmtTeclas()
        {
            // One row per key. CODTECLA is referenced from CMTMICROTERMINAIS.
            Table = "CMTTECLAS";
        }
        
        /// <summary>
        /// Código da tecla que será utilizada como atalho de fechamento de venda.
        /// </summary>
        public int CodTecla
        {
            get { return Class.ConvertValue.ToInt("CODTECLA", Source); }
            set { InsereCampo("CODTECLA", value); }
        }
        /// <summary>
        /// Descrição da tecla que será exibida na tela.
        /// </summary>
        public string Descricao
        {
            get { return Class.ConvertValue.ToString("DESCRICAO", Source); }
            set { InsereCampo("DESCRICAO", value); }
        }

        /// <summary>
        /// Código ASCII A que será enviado como atalho.
        /// </summary>
        public string CodBarraA
        {
            // CODBARRA_A to CODBARRA_Z are 26 string columns with a fixed naming pattern, one per
            // letter, each read and written unchanged as text.
            get { return Class.ConvertValue.ToString("CODBARRA_A", Source); }
            set { InsereCampo("CODBARRA_A", value); }
        }
        /// <summary>
        /// Código ASCII B que será enviado como atalho.
        /// </summary>
        public string CodBarraB
        {
            get { return Class.ConvertValue.ToString("CODBARRA_B", Source); }
            set { InsereCampo("CODBARRA_B", value); }
        }
        /// <summary>
        /// Código ASCII C que será enviado como atalho.
        /// </summary>
        public string CodBarraC
        {
            get { return Class.ConvertValue.ToString("CODBARRA_C", Source); }
            set { InsereCampo("CODBARRA_C", value); }
        }
        /// <summary>
        /// Código ASCII D que será enviado como atalho.
        /// </summary>
        public string CodBarraD
        {
            get { return Class.ConvertValue.ToString("CODBARRA_D", Source); }
            set { InsereCampo("CODBARRA_D", value); }
        }
        /// <summary>
        /// Código ASCII E que será enviado como atalho.
        /// </summary>
        public string CodBarraE
        {
            get { return Class.ConvertValue.ToString("CODBARRA_E", Source); }
            set { InsereCampo("CODBARRA_E", value); }
        }

        /// <summary>
        /// Código ASCII F que será enviado como atalho.
        /// </summary>
        public string CodBarraF
        {
            get { return Class.ConvertValue.ToString("CODBARRA_F", Source); }
            set { InsereCampo("CODBARRA_F", value); }
        }
        /// <summary>
        /// Código ASCII G que será enviado como atalho.
        /// </summary>
        public string CodBarraG
        {
            get { return Class.ConvertValue.ToString("CODBARRA_G", Source); }
            set { InsereCampo("CODBARRA_G", value); }
        }
        /// <summary>
        /// Código ASCII H que será enviado como atalho.
        /// </summary>
        public string CodBarraH
        {
            get { return Class.ConvertValue.ToString("CODBARRA_H", Source); }
            set { InsereCampo("CODBARRA_H", value); }
        }
        /// <summary>
        /// Código ASCII I que será enviado como atalho.
        /// </summary>
        public string CodBarraI
        {
            get { return Class.ConvertValue.ToString("CODBARRA_I", Source); }
            set { InsereCampo("CODBARRA_I", value); }
        }
        /// <summary>
        /// Código ASCII J que será enviado como atalho.
        /// </summary>
        public string CodBarraJ
        {
            get { return Class.ConvertValue.ToString("CODBARRA_J", Source); }
            set { InsereCampo("CODBARRA_J", value); }
        }

        /// <summary>
        /// Código ASCII K que será enviado como atalho.
        /// </summary>
        public string CodBarraK
        {
            get { return Class.ConvertValue.ToString("CODBARRA_K", Source); }
            set { InsereCampo("CODBARRA_K", value); }
        }
        
        /// <summary>
        /// Código ASCII L que será enviado como atalho.
        /// </summary>
        public string CodBarraL
        {
            get { return Class.ConvertValue.ToString("CODBARRA_L", Source); }
            set { InsereCampo("CODBARRA_L", value); }
        }
        /// <summary>
        /// Código ASCII M que será enviado como atalho.
        /// </summary>
        public string CodBarraM
        {
            get { return Class.ConvertValue.ToString("CODBARRA_M", Source); }
            set { InsereCampo("CODBARRA_M", value); }
        }
        /// <summary>
        /// Código ASCII N que será enviado como atalho.
        /// </summary>
        public string CodBarraN
        {
            get { return Class.ConvertValue.ToString("CODBARRA_N", Source); }
            set { InsereCampo("CODBARRA_N", value); }
        }
        /// <summary>
        /// Código ASCII O que será enviado como atalho.
        /// </summary>
        public string CodBarraO
        {
            get { return Class.ConvertValue.ToString("CODBARRA_O", Source); }
            set { InsereCampo("CODBARRA_O", value); }
        }
        /// <summary>
        /// Código ASCII P que será enviado como atalho.
        /// </summary>
        public string CodBarraP
        {
            get { return Class.ConvertValue.ToString("CODBARRA_P", Source); }
            set { InsereCampo("CODBARRA_P", value); }
        }

        /// <summary>
        /// Código ASCII Q que será enviado como atalho.
        /// </summary>
        public string CodBarraQ
        {
            get { return Class.ConvertValue.ToString("CODBARRA_Q", Source); }
            set { InsereCampo("CODBARRA_Q", value); }
        }
        /// <summary>
        /// Código ASCII R que será enviado como atalho.
        /// </summary>
        public string CodBarraR
        {
            get { return Class.ConvertValue.ToString("CODBARRA_R", Source); }
            set { InsereCampo("CODBARRA_R", value); }
        }
        /// <summary>
        /// Código ASCII S que será enviado como atalho.
        /// </summary>
        public string CodBarraS
        {
            get { return Class.ConvertValue.ToString("CODBARRA_S", Source); }
            set { InsereCampo("CODBARRA_S", value); }
        }
        /// <summary>
        /// Código ASCII T que será enviado como atalho.
        /// </summary>
        public string CodBarraT
        {
            get { return Class.ConvertValue.ToString("CODBARRA_T", Source); }
            set { InsereCampo("CODBARRA_T", value); }
        }
        /// <summary>
        /// Código ASCII U que será enviado como atalho.
        /// </summary>
        public string CodBarraU
        {
            get { return Class.ConvertValue.ToString("CODBARRA_U", Source); }
            set { InsereCampo("CODBARRA_U", value); }
        }

        /// <summary>
        /// Código ASCII V que será enviado como atalho.
        /// </summary>
        public string CodBarraV
        {
            get { return Class.ConvertValue.ToString("CODBARRA_V", Source); }
            set { InsereCampo("CODBARRA_V", value); }
        }
        /// <summary>
        /// Código ASCII W que será enviado como atalho.
        /// </summary>
        public string CodBarraW
        {
            get { return Class.ConvertValue.ToString("CODBARRA_W", Source); }
            set { InsereCampo("CODBARRA_W", value); }
        }
        /// <summary>
        /// Código ASCII X que será enviado como atalho.
        /// </summary>
        public string CodBarraX
        {
            get { return Class.ConvertValue.ToString("CODBARRA_X", Source); }
            set { InsereCampo("CODBARRA_X", value); }
        }
        /// <summary>
        /// Código ASCII Y que será enviado como atalho.
        /// </summary>
        public string CodBarraY
        {
            get { return Class.ConvertValue.ToString("CODBARRA_Y", Source); }
            set { InsereCampo("CODBARRA_Y", value); }
        }
        /// <summary>
        /// Código ASCII Z que será enviado como atalho.
        /// </summary>
        public string CodBarraZ
        {
            get { return Class.ConvertValue.ToString("CODBARRA_Z", Source); }
            set { InsereCampo("CODBARRA_Z", value); }
        }
    }

    /// <summary>
    /// Parâmetro de Touch Screen
    /// </summary>
    public class ParamTouch : BasicParam
    {
        public ParamTouch()
        {
            // The touch screen settings table. It is not listed in enmTables, so code driven by
            // that enum will not reach it.
            Table = "PARAM_TOUCH";
        }

        /// <summary>
        /// Path das imagens do aplicativo.
        /// </summary>
        public string PathImg
        {
            // The property is PathImg but the column is PATH_IMGS, plural.
            get { return Class.ConvertValue.ToString("PATH_IMGS", Source); }
            set { InsereCampo("PATH_IMGS", value); }
        }

        /// <summary>
        /// Remover as vendas emitidadas no PDV.
        /// </summary>
        public bool RemoveVda
        {
            get { return Class.ConvertValue.ToBool("REMOVE_VDA", Source); }
            set { InsereCampo("REMOVE_VDA", value); }
        }

        /// <summary>
        /// Após quantos minutos de inatividade esse módulo será fechado, para liberar o maquinário caso tenath ficado esquecido com alguém...
        /// </summary>
        public int MinutosOciosa
        {
            // Minutes of idle time, read as an int. Zero or negative values are passed on
            // unchanged, so callers decide what they mean.
            get { return Class.ConvertValue.ToInt("MINUTOS_OCIOSA", Source); }
            set { InsereCampo("MINUTOS_OCIOSA", value); }
        }

        /// <summary>
        /// Limpar marcas verdes e vermelhas da tela de monitoria da mesa depois do tempo solicitado no campo TEMPO_LIMPEZA
        /// </summary>
        public bool LimpaMesa
        {
            get { return Class.ConvertValue.ToBool("LIMPA_MESA", Source); }
            set { InsereCampo("LIMPA_MESA", value); }
        }

        /// <summary>
        /// Tempo em segundos da marca de Pronto ou Entregue do mapa da mesa serão limpas.
        /// </summary>
        public int TempoLimpeza
        {
            // Seconds, per the summary. This is a different unit from MinutosOciosa in the same
            // table.
            get { return Class.ConvertValue.ToInt("TEMPO_LIMPEZA", Source); }
            set { InsereCampo("TEMPO_LIMPEZA", value); }
        }

        /// <summary>
        /// Porta que do aplicativo que será enviado os comandos de impressão do totem.
        /// </summary>
        public string PortaImpressao
        {
            get { return Class.ConvertValue.ToString("PORTA_IMPRESSAO", Source); }
            set { InsereCampo("PORTA_IMPRESSAO", value); }
        }

        /// <summary>
        /// ASCII que será enviado para as impressoras de NF Pendente
        /// </summary>
        public string IT_NF
        {
            // The property keeps the column's underscore name, IT_NF, unlike the other members.
            get { return Class.ConvertValue.ToString("IT_NF", Source); }
            set { InsereCampo("IT_NF", value); }
        }

        /// <summary>
        /// Imprime os produtos individualmente, mesmo que na venda estejam agrupados.
        /// </summary>
        public bool ImprimeIndividual
        {
            get { return Class.ConvertValue.ToBool("IMPRIME_INDIVIDUAL", Source); }
            set { InsereCampo("IMPRIME_INDIVIDUAL", value); }
        }

        /// <summary>
        /// Usa o valor limite de compra do cartão.
        /// </summary>
        public bool UsaValorLimiteComanda
        {
            get { return Class.ConvertValue.ToBool("USA_VALORLIMITECOMANDA", Source); }
            set { InsereCampo("USA_VALORLIMITECOMANDA", value); }
        }

        /// <summary>
        /// Usa os indicadores de menu no mapa de mesas.
        /// </summary>
        public bool UsaIndicadoresMapaMesa
        {
            // The column is USA_INDICADORES, shorter than the property name.
            get { return Class.ConvertValue.ToBool("USA_INDICADORES", Source); }
            set { InsereCampo("USA_INDICADORES", value); }
        }

        /// <summary>
        /// Usar a pesquisa de subgrupo.
        /// </summary>
        public bool UsaPesquisaSubGrupo
        {
            get { return Class.ConvertValue.ToBool("USA_PESQUISA_SUBGRUPO", Source); }
            set { InsereCampo("USA_PESQUISA_SUBGRUPO", value); }
        }

        /// <summary>
        /// Verifica se a balança está instalada
        /// </summary>
        public bool BalancaInstalada
        {
            get { return Class.ConvertValue.ToBool("BALANCA_INSTALADA", Source); }
            set { InsereCampo("BALANCA_INSTALADA", value); }
        }

        /// <summary>
        /// Porta que a balança esta instalada em caso de ela estar instalada.
        /// </summary>
        public string BalancaPorta
        {
            get { return Class.ConvertValue.ToString("BALANCA_PORTA", Source); }
            set { InsereCampo("BALANCA_PORTA", value); }
        }

        /// <summary>
        /// Tipo da balança
        /// </summary>
        public int BalancaTipo
        {
            get { return Class.ConvertValue.ToInt("BALANCA_TIPO", Source); }
            set { InsereCampo("BALANCA_TIPO", value); }
        }


    }

    /// <summary>
    /// Parâmetro dos pedidos feitos por uma outra PDV ou Sistema de Auto Atendimento
    /// </summary>
    public class ParamWeb : BasicParam
    {
        public ParamWeb()
        {
            // The web order settings table. Like PARAM_TOUCH, it is absent from enmTables.
            Table = "PARAM_WEB";
        }

        /// <summary>
        /// Tempo para verificar se há novos pedidos.
        /// </summary>
        public int TempoVerifica
        {
            get { return Class.ConvertValue.ToInt("TEMPOVERIFICA", Source); }
            set { InsereCampo("TEMPOVERIFICA", value); }
        }
        /// <summary>
        /// Path para salvar as imagens enviads pelo sistema.
        /// </summary>
        public string PathImgLocal
        {
            get { return Class.ConvertValue.ToString("PATHIMGLOCAL", Source); }
            set { InsereCampo("PATHIMGLOCAL", value); }
        }
        /// <summary>
        /// Path de onde vem as imagens dos produtos
        /// </summary>
        public string PathImgWeb
        {
            get { return Class.ConvertValue.ToString("PATHIMGWEB", Source); }
            set { InsereCampo("PATHIMGWEB", value); }
        }
        /// <summary>
        /// Caso haja mais de uma configuração de formas de pagamento.
        /// </summary>
        public string ArqConfigFormas
        {
            get { return Class.ConvertValue.ToString("ARQCONFIGFORMAS", Source); }
            set { InsereCampo("ARQCONFIGFORMAS", value); }
        }
        /// <summary>
        /// Vendedor que a PDV ativará para concluir os pedidos.
        /// </summary>
        public int CodVendedorWeb
        {
            // The property is CodVendedorWeb, but the column is plain CODVENDEDOR.
            get { return Class.ConvertValue.ToInt("CODVENDEDOR", Source); }
            set { InsereCampo("CODVENDEDOR", value); }
        }
        /// <summary>
        /// Tipo de cliente que será aberto na PDV.
        /// </summary>
        public int TipoCli
        {
            get { return Class.ConvertValue.ToInt("TIPOCLI", Source); }
            set { InsereCampo("TIPOCLI", value); }
        }
        /// <summary>
        /// A PDV poderá verificar a entrada de novos pedidos de forma automatica.
        /// </summary>
        public bool VerifAutomatica
        {
            get { return Class.ConvertValue.ToBool("VERIFAUTOMATICA", Source); }
            set { InsereCampo("VERIFAUTOMATICA", value); }
        }
        /// <summary>
        /// A PDV poderá notificar sempre que existir uma nova notificação.
        /// </summary>
        public bool NotifNovPed
        {
            // The property is spelled NotifNovPed and the column NOTIFNOVOPED. Keep the column
            // string as it is.
            get { return Class.ConvertValue.ToBool("NOTIFNOVOPED", Source); }
            set { InsereCampo("NOTIFNOVOPED", value); }
        }
        /// <summary>
        /// A PDV poderá emitir um som sempre que receber notificação de um novo pedido.
        /// </summary>
        public bool SomNovoPed
        {
            get { return Class.ConvertValue.ToBool("SOMNOVOPED", Source); }
            set { InsereCampo("SOMNOVOPED", value); }
        }
        /// <summary>
        /// URL de localização do WEBSERVICES
        /// </summary>
        public string URLWebService
        {
            get { return Class.ConvertValue.ToString("URLWEBSERVICE", Source); }
            set { InsereCampo("URLWEBSERVICE", value); }
        }
        /// <summary>
        /// Condição de Pagamento padrão para ser utilizada quando o sistema for gerar a venda.
        /// </summary>
        public int CodCondicao
        {
            // The property is CodCondicao but the column is CODCOND.
            get { return Class.ConvertValue.ToInt("CODCOND", Source); }
            set { InsereCampo("CODCOND", value); }
        }

    }
}
