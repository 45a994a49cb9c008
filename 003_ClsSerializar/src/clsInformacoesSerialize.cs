using System;

namespace ClsSerializar
{
    /// <summary>
    /// Customer data attached to a sale through _InfoVenda.DadosCliente.
    /// </summary>
    [Serializable()]
    public class _DadosCliente
    {
        public int CodCli = 0;
        public string RazaoSocial = "";
        public string CPF = "";
        public string CNPJ = "";
        public string RG = "";
        public string IE = "";
        public string Endereco = "";
        public string Bairro = "";
        public string Cidade = "";
        public string CEP = "";
        //dados para NFCE
        public string Senha = "";
        //dados para conta corrente
        public decimal Saldo = 0;
        public string NrCartao = ""; //Buscado pelo SP_GETYPDVDADOS
        public bool CartaoBloqueado = false; //Buscado pelo SP_GETYPDVDADOS
        public bool CartaoVencido = false; //Buscado pelo SP_GETYPDVDADOS
        public decimal Saldo_Conta_Assinada = 0;
        public decimal PercDesc = 0; //Usado quando passa o cliente na venda - recupera a negociacao
        public int DiaVencFatura = 0; //Retorna quando o cliente faz parte do SE_VERIFICACLIBLOQ
        public bool AvisoInVenda = false; //Opção do Tab parametros do cliente
        public bool Cadastrado = false; //Opção do Tab parametros do cliente
    }

    /// <summary>
    /// Seller data attached to a sale. Comissao starts at 0.
    /// </summary>
    [Serializable()]
    public class _DadosVendedor
    {
        public int CodVendedor=0;
        public string Nome="";
        public decimal Comissao=0;
    }

    /// <summary>
    /// Card-terminal reply fields. They are filled only while a response is pending, so every field
    /// may be null.
    /// </summary>
    public class _DadosTEF
    {
        // RESPOSTAS SALVAR QUANDO PENDENTE
        public string comando;	//RESPOSTA PENDENTE
        public string identificacao;//RESPOSTA PENDENTE
        public decimal valor_total;//RESPOSTA PENDENTE
        public string nome_produto;//RESPOSTA PENDENTE
        public string cod_rede_autorizadora;//RESPOSTA PENDENTE
        public string bin_cartao;//RESPOSTA PENDENTE
        public string cod_transacao;//RESPOSTA PENDENTE
        public string nsu;//RESPOSTA PENDENTE
        public string cod_autorizacao;//RESPOSTA PENDENTE
        public string tipo_parcelamento;//RESPOSTA PENDENTE
        public string qtde_parcelas;//RESPOSTA PENDENTE
        /// <summary>
        /// Nullable, so a reply with no receipt date stays null instead of falling back to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? data_transacao_comprovante;//RESPOSTA PENDENTE
        public string hora_transacao_comprovante;//RESPOSTA PENDENTE
        public string dh_transacao_comprovante;
        public string finalizacao;//RESPOSTA PENDENTE
        public string mensagem_operador;//RESPOSTA PENDENTE
    }
    /// <summary>
    /// Has one member, DH_TRANSACAO_COMPROVANTE, where the class holds separate date, time and
    /// combined fields. Map by name.
    /// </summary>
    public enum enmDADOSTEF
    {                                 
        COMANDO,
	    IDENTIFICACAO,                         
	    VALOR_TOTAL,                          
	    NOME_PRODUTO,                  
	    COD_REDE_AUTORIZADORA,                        
	    BIN_CARTAO,                                  
	    COD_TRANSACAO,                   
	    NSU,                     
	    COD_AUTORIZACAO,                       
	    TIPO_PARCELAMENTO,                        
	    QTDE_PARCELAS,   
        DH_TRANSACAO_COMPROVANTE,
	    FINALIZACAO,                             
        MENSAGEM_OPERADOR                
    }
}
