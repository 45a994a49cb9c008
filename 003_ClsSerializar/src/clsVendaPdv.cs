using System;
using System.Collections.Generic;
using Draberix.Solus;

namespace ClsSerializar
{
    /// <summary>
    /// A sale with its items, payments and financial entries. All of its parts stay null until
    /// Start is called.
    /// </summary>
    [Serializable()]
    public class _VendaPDV
    {

        private bool _Cancelado = false;
        public bool Cancelado
        {
            // Setting true marks every item inactive. Setting false does not reactivate any item.
            // Setting true requires ItensCupom to be non-null, so call Start first.
            set
            {

                _Cancelado = value;
                if (_Cancelado)
                {
                    for (Int32 i = 0; i < ItensCupom.Count; i++)
                    {
                        ItensCupom[i].Ativo = false;
                    }
                }
            }
            get
            {
                return _Cancelado;
            }
        }
        public String Regime_Tributacao_Empresa;
        public String Regime_Incidencia_Empresa;
        public Decimal AliqImpCFSN_Empresa;
        public _Valores Valores = null;
        /// <summary>
        /// The item type comes from the Draberix.Solus namespace.
        /// </summary>
        public List<Draberix.Solus.Prod> ItensCupom = null;
        public List<_FormaPGTO> FormasList = null;
        public List<_Financeiro> FinancList = null;
        public _InfoVenda InfoVenda = null;
        public _InfoCaixa InfoCaixa = null;
        public _Observacoes Observacoes = null;

        

        /// <summary>
        /// Método privado para executar os eventos de preparação do objeto
        /// da classe _VendaPDV para  a próxima venda
        /// </summary>
        private void Criar()
        {
            Valores = new _Valores();
            ItensCupom = new List<Draberix.Solus.Prod>();
            FormasList = new List<_FormaPGTO>();
            FinancList = new List<_Financeiro>();
            InfoVenda = new _InfoVenda();
            InfoCaixa = new _InfoCaixa();
            Observacoes = new _Observacoes();
        }

        private void Apagar()
        {
            Valores = null;
            ItensCupom = null;
            FormasList = null;
            FinancList = null;
            InfoVenda = null;
            InfoCaixa = null;
            Observacoes = null;
        }

        /// <summary>
        /// Clears the lists in place, so any other holder of these list objects also sees them
        /// emptied.
        /// </summary>
        private void Limpar()
        {
            if (ItensCupom != null)
            {
                ItensCupom.Clear();
            }
            if (FormasList != null)
            {
                FormasList.Clear();
            }
            if (FinancList != null)
            {
                FinancList.Clear();
            }
        }

        /// <summary>
        /// Inicia o objeto _vendaPdv, Cria e libera objetos e variáveis
        /// </summary>
        public void Start()
        {
            Limpar();
            Apagar();
            Criar();
            _Cancelado = false;
        }
    }
    /// <summary>
    /// Estrutura responsável por conter as informações de valores
    /// que serão exibidos pelos formulários e gravados do arquivo binário
    /// </summary>
    [Serializable()]
    public class _Valores
    {
        /// <summary>
        /// Coluna Compra na Datatable, armazena o total bruto dos itens da venda com acréscimo
        /// </summary>
        public Decimal Compra = 0;
        /// <summary>
        /// Coluna Desconto da Datatable, armazena o desconto dos itens
        /// </summary>
        public Decimal Desconto = 0;
        /// <summary>
        /// Percentual de desconto
        /// </summary>
        public Decimal PercDescInicial = 0;
        /// <summary>
        /// Acomula os desconto de itens + zerar os valores 
        /// de total desconto da venda caso a compra mude
        /// </summary>
        public Decimal TotalDesconto = 0;
        /// <summary>
        /// Coluna  da Datatable, armazena o acréscimo dos itens
        /// </summary>
        public Decimal Acrescimo = 0;
        /// <summary>
        /// Valor de acréscimo inicial qunado a venda é iniciada
        /// </summary>
        public Decimal VlrAcresInicial = 0;
        /// <summary>
        /// Acomula os valores de acréscimo de em cima do compra
        /// </summary>
        public Decimal TotalAcrescimo = 0;

        /// <summary>
        /// Verifica se tem desconto para preencher a tela
        /// </summary>
        public Decimal PerDesc = 0;
        public Decimal TaxaServico = 0;
        public Decimal PercComissao = 0;
        /// <summary>
        /// Atributo que acumula o total da compra com 
        /// acréscimo e desconto para pagamento
        /// </summary>
        public Decimal Pagar = 0;
        /// <summary>
        /// Acomula os valores e utilizados quando necessario descontar
        /// Total Pago - Total Compra para valor Restante Pagar
        /// </summary>
        public Decimal Restante = 0;
        /// <summary>
        /// Variável utilizada para preencher o textbox do resumo da venda
        /// que acumula os valores e paga é maior que 0 a finalização é zerada
        /// para começar uma nova.
        /// </summary>
        public Decimal Pago = 0;
        /// <summary>
        /// Not set by Executar.
        /// </summary>
        public Decimal CompraPago = 0;
        /// <summary>
        /// Calculado para acomular os valores de pago - total da
        /// compra ou finaçizaçao da venda
        /// </summary>
        public Decimal Troco = 0;

        /// <summary>
        /// Limpar does not reset this field.
        /// </summary>
        public Int32 ValorTotalPontosProdutos = 0;

        public TotalImposto TotalImposto = new TotalImposto();

        /// <summary>
        /// Zerar os valores
        /// </summary>
        public void Limpar()
        {
            Compra = 0;
            Desconto = 0;
            PercDescInicial = 0;
            TotalDesconto = 0;
            Acrescimo = 0;
            VlrAcresInicial = 0;
            TotalAcrescimo = 0;
            PerDesc = 0;
            Pagar = 0;
            Restante = 0;
            Pago = 0;
            CompraPago = 0;
            Troco = 0;
            TotalImposto = new TotalImposto();
        }

        /// <summary>
        /// Calcular valores de compras
        /// </summary>
        public void Executar(Decimal ValorTotalVenda)
        {
            Compra = ValorTotalVenda;
            TotalAcrescimo = Acrescimo + VlrAcresInicial;
            TotalDesconto = Desconto + (Compra * (PercDescInicial / 100));
            Pagar = Compra + TotalAcrescimo - TotalDesconto;
            // Pagar is rounded to two decimals through text in the current culture before being
            // subtracted. Troco is negative while the payment is short.
            Troco = Pago - Convert.ToDecimal(Pagar.ToString("0.00"));
            Restante = -Troco;
            // Restante is never negative. Overpayment shows as Troco, not as a negative remainder.
            if (Restante < 0)
            {
                Restante = 0;
            }
        }
    }

    /// <summary>
    /// estrutura responsável pelo recebimento da info
    /// de observação do item da venda ou cupom não fiscal
    /// </summary>
    [Serializable()]
    public class _Observacoes
    {
        public String Observacao = "";
    }
}
