using System;
using Draberix.Framework.Data;

namespace PDV.SYNOZA.ClassesIntegracao
{
	/**
	<summary>
	Nomes dos campos usados na integração das vendas do PDV: cabeçalho, itens e pagamentos.
	</summary>
	**/
	public class IntegracaoPDVFRG
	{

		#region Campos Cabeçalho

		/** Caixa	Número identificador do caixa	PDV.PDV **/
		public String CodPDV = "CAIXA";

		/** Status	Status da venda - S = cancelado; N = Não cancelado	BL.PDV_VENDA **/
		public String Cancelado = "STATUS";

		/** Loja	Filial do cliente que está realizando a venda	BL.PDV_VENDA **/
		public String IdEmpresa = "LOJA";

		/** codigo_da_venda	Número identificador da venda	BL.PDV_VENDA **/
		public String IdPDVVendaCF = "CODIGO_DA_VENDA";

		/** Data_Emissao_NF	Data da emissão da venda	BL.PDV_VENDA **/
		public String DataEmissao = "DATA_EMISSAO_NF";

		/** Hora_Digitação	Hora da venda	BL.PDV_VENDA **/
		public String HoraEmissao = "HORA_DIGITACAO";

		/** Num_Vendedor	Número identificador do vendedor	PDV.PDV **/
		public String IdOperadorCaixa = "NUM_VENDEDOR";

		/** CPF_ Cliente	Cpf do cliente	PDV.PDV_VENDASCF **/
		public String CPFCliente = "CPF_CLIENTE";

		/** Num_NF	Coo	PDV.PDV_VENDASCF **/
		public String Coo = "NUM_NF";

		/** Total_NF	Valor Total da Venda	PDV.PDV_VENDASCF **/
		public String VlrTotal = "TOTAL_NF";

		/** Desconto_NF	Valor Total do Desconto Do item	PDV.PDV_VENDASCF **/
		public String VlrDescontoTotal = "DESCONTO_NF";

		#endregion

		#region Campos itens (concatenados com o número do item X. 01, 02, 03...)

		/** Codigo_Produto_X	Código de Barras do Produto	PDV.PDV_VENDASCF_DETALHE **/
		public String CodBarra = "CODIGO_PRODUTO_";

		/** Produto_X	Descrição do Produto	PDV.PDV_VENDASCF_DETALHE **/
		public String Descricao = "PRODUTO_";

		/** Qtde_X	Quantidade do Produto	PDV.PDV_VENDASCF_DETALHE **/
		public String Qtde = "QTDE_";

		/** Valor_X	Valor do Produto	PDV.PDV_VENDASCF_DETALHE **/
		public String VlrBruto = "VALOR_";

		/** Desconto_X	Valor Total do Desconto Do item	PDV.PDV_VENDASCF_DETALHE **/
		public String VlrDesconto = "DESCONTO_";

		#endregion

		#region Campos Pagamento (concatenados com o número do pagamento X. 01, 02, 03...)

		/** Forma_Pagto_X	Formas de pagamento da venda	PDV.PDV_VENDASCF_DETALHE **/
		public String DescFormaPgto = "FORMA_PAGTO_";

		/** Valor_Pagto_X	Valor do Pagamento	PDV.PDV_VENDASCF_DETALHE **/
		public String VlrPago = "VALOR_PAGTO_";

		#endregion

	}
}
