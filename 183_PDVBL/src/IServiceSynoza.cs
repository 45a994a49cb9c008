using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using Draberix.ElsaVo.Business;
using PDV.BL.Classes;
using DRABERIX.NFe40.Classes;

namespace PDV.BL
{
    /// <summary>
    /// Only members marked [OperationContract] can be called by a remote client. EnviarMsg is a
    /// property without that attribute, so WCF does not expose it, and it only works when the
    /// caller holds the implementation object itself. The connection string, company, PDV code and
    /// operator are sent through separate setter calls rather than with each operation, so the
    /// implementation has to keep them as state between calls. What a later call sees depends on
    /// the service instance mode and on those setters having run first. Out and ref values reach
    /// the client only when the call completes. If the implementation throws, the client receives a
    /// fault and no out value.
    /// </summary>
    [ServiceContract]
    public interface IServiceSynoza
    {
        /// <summary>
        /// Setando métodos dentro do serviço synoza para intercomunicação deste com o pdv.
        /// </summary>
        Action<string> EnviarMsg { get; set; }

        /// <summary>
        /// Verifica se a conexão foi setada e está "ON"
        /// </summary>
        [OperationContract]
        Boolean VerificaConexao();

        /// <summary>
        /// String de conexão para o solus
        /// </summary>
        [OperationContract]
        void StringConexao(string strigConexao);

        /// <summary>
        /// Id da empresa (Relativo ao que foi logado no Ponto de venda).
        /// </summary>
        /// <param name="idEmpresa"></param>
        [OperationContract]
        void SetIdEmpresa(int idEmpresa);

        /// <summary>
        /// Código do ponto de venda
        /// </summary>
        /// <param name="codPdv"></param>
        [OperationContract]
        void SetCodPdv(string codPdv);

        /// <summary>
        /// id do operador de caixa q está atendendo o PDV.
        /// </summary>
        /// <param name="idOperadorCaixa"></param>
        [OperationContract]
        void SetCodOperadorCaixa(int idOperadorCaixa);

        #region CARGA

        /// <summary>
        /// Solicita a carga de produtos no servidor
        /// </summary>
        /// <param name="dtAlteracao">data para carga incremental, Datetime.MinValue == MAMMOTH</param>
        /// <returns>Dataset contendo a carga de produtos</returns>
        [OperationContract]
        DataSet CargaProduto(DateTime dtAlteracao);

        /// <summary>
        /// Solicita a carga de parametrod no servidor
        /// </summary>
        /// <param name="dtAlteracao">Data para carga incremental, Datetime.MinValue == MAMMOTH</param>
        /// <returns>Dataset contendo a carga dos parâmetros</returns>
        [OperationContract]
        DataSet CargaParametro(DateTime dtAlteracao);

        /// <summary>
        /// Solicita a carga de pdv a partir dos dados que serão carregados.
        /// </summary>
        /// <param name="dtAlteracao">Data para carga incremenetal, Datetime.MinValue == MAMMOTH</param>
        /// <returns>Dataset com a carga dos dados do synoza</returns>
        [OperationContract]
        DataSet CargaDados(DateTime dtAlteracao, Boolean cicloSynoza);

        /// <summary>
        /// Obtem a carga conforme o código passado
        /// </summary>
        /// <param name="codPDV"></param>
        /// <param name="tipoCarga"></param>
        /// <param name="dbLocalVazio">DB local passado faz a indicativo para que faça uma carga completa</param>
        /// <returns></returns>
        [OperationContract]
        List<string> ObtemCarga(Int32 idEmpresa, String codPDV, String tipoCarga, Boolean dbLocalVazio, out string dhUltimaCarga);

        /// <summary>
        /// Verificar se o PDV já foi instalado.
        /// </summary>
        /// <param name="codPDV">Código do PDV que subiu a carga</param>
        [OperationContract]
        Boolean PDVInstalado(string codPDV);

        /// <summary>
        /// confirmar o recebimento da carga
        /// </summary>
        /// <param name="idEmpresa"></param>
        /// <param name="codPdv"></param>
        /// <param name="tipo"></param>
        /// <param name="dhUltimaCargaConsumida"></param>
        /// <param name="consumindo"></param>
        /// <param name="dhConsumo"></param>
        [OperationContract]
        void ConfirmarRecebimentoCarga(Int32 idEmpresa, String codPdv, String tipo, DateTime dhUltimaCargaConsumida, Boolean consumindo, DateTime dhConsumo);

        /// <summary>
        /// Solicita a geração de uma carga de produto
        /// 
        /// OBSERVAÇÕES IMPORTANTES: Solicitar a geração de carga PDV 
        /// irá matar todas as threads de geração de carga atuais se 
        /// existir e portanto qualquer carga que esteja em geração, 
        /// será abortada e perderá o momento de processamento.
        /// </summary>
        /// <param name="dtAlteracao">Carga incremental</param>
        /// <returns>Sinalizador de geração</returns>
        [OperationContract]
        Boolean GerarCargaProduto(DateTime dtAlteracao);

        /// <summary>
        /// Solicita a geração de uma carga de dados para o PDV.
        /// 
        /// OBSERVAÇÕES IMPORTANTES: Solicitar a geração de carga PDV 
        /// irá matar todas as threads de geração de carga atuais se 
        /// existir e portanto qualquer carga que esteja em geração, 
        /// será abortada e perderá o momento de processamento.
        /// </summary>
        /// <param name="dtAlteracao"></param>
        /// <returns></returns>
        [OperationContract]
        Boolean GerarCargaDados(DateTime dtAlteracao);

        /// <summary>
        /// Solicita a geração de uma carga de parametros para o PDV
        /// 
        /// OBSERVAÇÕES IMPORTANTES: Solicitar a geração de carga PDV 
        /// irá matar todas as threads de geração de carga atuais se 
        /// existir e portanto qualquer carga que esteja em geração, 
        /// será abortada e perderá o momento de processamento.
        /// </summary>
        /// <param name="dtAlteracao"></param>
        /// <returns></returns>
        [OperationContract]
        Boolean GerarCargaParametros(DateTime dtAlteracao);

        /// <summary>
        /// Faz a geração da carga de produtos automaticamente conforme a última 
        /// data/hora de alteração de produto.
        /// 
        /// OBSERVAÇÕES IMPORTANTES: Solicitar a geração de carga PDV 
        /// irá matar todas as threads de geração de carga atuais se 
        /// existir e portanto qualquer carga que esteja em geração, 
        /// será abortada e perderá o momento de processamento.
        /// </summary>
        /// <returns>Sinalizador de geração</returns>
        [OperationContract]
        Boolean GerarCargaProdutoAutomatico();

        /// <summary>
        /// Faz a geração da carga de dados automaticamente conforme a última 
        /// data/hora de alteração dos dados.
        /// 
        /// OBSERVAÇÕES IMPORTANTES: Solicitar a geração de carga PDV 
        /// irá matar todas as threads de geração de carga atuais se 
        /// existir e portanto qualquer carga que esteja em geração, 
        /// será abortada e perderá o momento de processamento.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Boolean GerarCargaDadosAutomatico();

        /// <summary>
        /// Faz a geração da carga de parametros automaticamente conforme a última data/hora de 
        /// alteração dos parametros
        /// 
        /// OBSERVAÇÕES IMPORTANTES: Solicitar a geração de carga PDV 
        /// irá matar todas as threads de geração de carga atuais se 
        /// existir e portanto qualquer carga que esteja em geração, 
        /// será abortada e perderá o momento de processamento.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Boolean GerarCargaParametrosAutomatico();

        /// <summary>
        /// Refaz a carga de dados do SYNOZA-PDV conforme última data completa em que carga de 
        /// dados foi gerada.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Boolean RefazerCargaDados();

        /// <summary>
        /// Refaz as cargas solicitadas da última data completa gerada.
        /// </summary>
        /// <param name="parametros"></param>
        /// <param name="dados"></param>
        /// <returns></returns>
        [OperationContract]
        Boolean RefazerCarga(Boolean parametros, Boolean dados);
        #endregion

        #region Envia TABELA

        /// <summary>
        /// Processar eventos de carga aguardando na fila de envio
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean ProcessarEventos();


        /// <summary>
        /// Grava arquivo 100 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo100SqlLite(string keyName, Arquivo100 arquivo);


        /// <summary>
        /// Grava arquivo 101 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo101SqlLite(string keyName, Arquivo101 arquivo);

        /// <summary>
        /// Grava arquivo 102 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo102SqlLite(string keyName, Arquivo102 arquivo);

        /// <summary>
        /// Grava arquivo 103 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo103SqlLite(string keyName, Arquivo103 arquivo);

        /// <summary>
        /// Grava arquivo 104 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo104SqlLite(string keyName, Arquivo104 arquivo);

        /// <summary>
        /// Grava arquivo 105 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo105SqlLite(string keyName, Arquivo105 arquivo);

        /// <summary>
        /// Grava arquivo 106 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo106SqlLite(string keyName, Arquivo106 arquivo);

        /// <summary>
        /// Grava arquivo 107 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo107SqlLite(string keyName, Arquivo107 arquivo);

        /// <summary>
        /// Grava arquivo 108 do SQL LITE
        /// </summary>
        /// <returns>Sinalizador de processamento</returns>
        [OperationContract]
        Boolean GravaArquivo108SqlLite(string keyName, Arquivo108 arquivo);

        #endregion

        #region Recarga

        /// <summary>
        /// This UF is held for the recharge calls, yet the listing methods below still take the uf
        /// they filter on as an explicit argument.
        /// </summary>
        [OperationContract]
        void SetaUfPdv(string ufPdv);

        /// <summary>
        /// The bool carries the outcome and msg carries the accompanying text.
        /// </summary>
        [OperationContract]
        Boolean RecebeTabelasRecarga(out string msg);

        /// <summary>
        /// The NSU comes back through an out parameter along with the recharge details. infoRecarga
        /// is typed as List&lt;object&gt;, so over WCF each element's runtime type must be known to
        /// the serializer, for example through KnownType or ServiceKnownType. An element of an
        /// unknown type makes the reply fail to serialize.
        /// </summary>
        [OperationContract]
        Boolean TransacaoRecargaOnline(clsProdutoTransacao produto, out string msg, out string nsu, out List<object> infoRecarga);

        /// <summary>
        /// Confirmation is a separate round trip from TransacaoRecargaOnline. The outcome is in the
        /// bool and the text in msg.
        /// </summary>
        [OperationContract]
        Boolean ConfirmacaoRecarga(int codCompra, int codRetorno, out string msg);

        [OperationContract]
        List<clsOperadoras> ListaOperadorasAtuantesUF(string uf, out string msg);

        /// <summary>
        /// This has the same signature as ListaOperadorasAtuantesUF. There is no bool result, so
        /// callers judge success from the returned list together with msg.
        /// </summary>
        [OperationContract]
        List<clsOperadoras> ListaOperadorasOnlineAtuantesUF(string uf, out string msg);

        /// <summary>
        /// codOperadora is a string, and no UF is passed, so filtering by state is not part of this
        /// call.
        /// </summary>
        [OperationContract]
        List<clsProdutos> ListaProdutosOnLineOperadora(string codOperadora, out string msg);
        #endregion

        #region NFC-e

        /// <summary>
        /// Envia pacote preenchemdo do PDV para para o serviço gerar assinar e enviar a NFC-e
        /// </summary>        
        [OperationContract]   
        Boolean EnviarNFCe(string idcodSegContribuinte, string codSegContribuinte, PacoteEnvio pct, string codPDV, out string[] erros, out RetornoInformacoes retornoInformacoes);

        /// <summary>
        /// pacote is passed by ref. WCF sends it and then overwrites the caller's variable with the
        /// object the service returns, so references kept to the old object do not see the changes.
        /// ambiente is a string here but an int in EnviarNFCeContingencia.
        /// </summary>
        [OperationContract]
        Boolean enviarEventoCancelamentoNFCe(string ambiente, ref EventoCancelamento pacote, string codPDV, out string msg);

        /// <summary>
        /// Serviço do SYNOZA para enviar a inutilização de notas para sefaz 
        /// </summary>        
        [OperationContract]
        bool inutilizarNumeracaoNFCe(ref DRABERIX.NFe40.Classes.Estrutura.DadosInutilizacao dadosNotas, string uf, string cnpj, string codIbge, out string msg, out string status, out RetornoInformacoes retornoInformacoes);

        /// <summary>
        /// Serviço do synoza para enviar uma NFC-e em contingência
        /// O pacote será recuperado do Sqlite
        /// </summary>        
        [OperationContract]
        bool EnviarNFCeContingencia(int ambiente, string uf, string codPDV, string chaveAcesso, out string erro, out RetornoInformacoes retornoInformacoes);

        /// <summary>
        /// Método que verifica se existe algo pendente da NFC-e, retornando true se há
        /// ou false se não há
        /// </summary>        
        [OperationContract]
        bool VerificacoesInicializacaoNFCe(out string mensagem);

        #endregion
    }
}
