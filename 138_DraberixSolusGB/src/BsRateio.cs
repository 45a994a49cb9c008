using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.Core;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Esta classe permite efetuar o rateio (detalhar um valor total em um percentual parcial) de valores em uma pedido de venda, por exemplo.
    /// </summary>
    public class BsRateio
    {
        /// <summary>
        /// Replaced by the constructor in every instance, since it is the only constructor.
        /// </summary>
        private EnmModoRateio _modoRateio = EnmModoRateio.PadraoSistema;
        private EnmIAT_SYS _iat = EnmIAT_SYS.Arredonda;

        public BsRateio(EnmModoRateio modoRateio, EnmIAT_SYS iat)
        {
            this._modoRateio = modoRateio;
            this._iat = iat;
        }

        /// <summary>
        /// Recomputed from _iat on every read.
        /// </summary>
        private RoundingRule RoundRule
        {
            get
            {
                return BsConversao.ConverteIAT_SYSemRoundingRule(this._iat);
            }
        }

        /// <summary>
        /// Efetua o rateio de um valor do tipo (Valor ou Percentual) sobre os itens
        /// </summary>
        /// <param name="tipoRateio">Tipo do rateio (valor ou percentual)</param>
        /// <param name="valorTipoRateio">Valor a ser rateado</param>
        /// <param name="qtdeCasasDecimais">Quantidade de casas decimais para o valor rateado</param>
        /// <param name="itens">Lista de itens anexada (paga parcialmente)</param>
        /// <exception cref="ArgumentException">Caso não tenha conseguido realizar o rateio, com o motivo na mensagem.</exception>
        public void Ratear(EnmTipoValorRateio tipoRateio, decimal valorTipoRateio, int qtdeCasasDecimais, ref List<MdProdRateio> itens)
        {
            // Any exception raised here, including those from the mode methods, is rethrown below
            // as ArgumentException carrying the original message.
            try
            {
                // A null or empty list or a zero value leaves every item untouched and raises
                // nothing.
                if (itens != null && itens.Count > 0 && valorTipoRateio != 0)
                {
                    List<MdProdRateio> itensNaoInativos = itens.FindAll(p => p.Prod.Inativo == false);

                    if (itensNaoInativos != null && itensNaoInativos.Count > 0)
                    {
                        // Only active items make up the base. If their net values sum to zero, the
                        // Valor case divides by zero and ends in the ArgumentException below.
                        Decimal totalLiquido = itensNaoInativos.Sum(i => i.Prod.VlrLiquido);
                        Decimal percentual = 0m;
                        Decimal valor = 0m;

                        switch (tipoRateio)
                        {
                            case EnmTipoValorRateio.Valor:
                                valor = valorTipoRateio;
                                // Example: valor 10 on a base of 300 gives 3.3333... percent. The
                                // remainder steps later balance against the exact valor, not a
                                // value recomputed from the percent.
                                percentual = (valor * 100) / totalLiquido;
                                percentual = percentual.ToDecimal(14);
                                break;
                            case EnmTipoValorRateio.Percentual:
                                percentual = valorTipoRateio;
                                percentual = percentual.ToDecimal(14);
                                /* ---> Problema Reportado
                                 * O sistema trunca o valor pois seu IAT de rateio neste caso é Encurtar, assim, se o valor a Ratear for 100
                                 * e Percentual de rateio for 30, o valor rateado não será 100 e sim 99.99
                                 * Sendo assim tem que forçar Arredondamento aqui */
                                valor = ((totalLiquido * percentual) / 100).ToDecimal(2, RoundingRule.AwayFromZero);
                                break;
                        }

                        // The full list is passed on, inactive items included, and each mode
                        // excludes inactive items itself.
                        switch (_modoRateio)
                        {
                            case EnmModoRateio.ECF:
                                this.RatearEcf(valor, percentual, ref itens);
                                break;
                            case EnmModoRateio.SAT:
                                this.RatearSat(valor, percentual, ref itens);
                                break;
                            default:
                                this.RatearPadraoSistema(valor, percentual, ref itens);
                                break;
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                String mensagemErro = "Problema ao ratear o " + tipoRateio.ToString().ToLower() + " de " + valorTipoRateio.ToString("#,##0.0000") + " da lista de produtos.";
                String mensagemErroDetalhada = "";

                if (!string.IsNullOrEmpty(erro.Message))
                {
                    mensagemErroDetalhada = Environment.NewLine + erro.Message;
                }

                throw new ArgumentException(mensagemErro + mensagemErroDetalhada);
            }
        }

        /// <summary>
        /// Splits first per tax totalizer and then per item inside each totalizer. Each totalizer's
        /// item shares add up to its own share, and the totalizer shares add up to valor.
        /// </summary>
        private void RatearEcf(Decimal valor, Decimal percentual, ref List<MdProdRateio> itens)
        {
            List<MdProdRateio> itensRatear = new List<MdProdRateio>();
            // Only items whose CodTotParcial starts with one of these eight prefixes take part.
            // Other items keep whatever VlrRateado they had, and a null code throws.
            List<MdProdRateio> isento = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("TI"));
            List<MdProdRateio> substituto = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("TS"));
            List<MdProdRateio> icms = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("II"));
            List<MdProdRateio> nTribut = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("FI"));
            List<MdProdRateio> servico = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("NI"));
            List<MdProdRateio> iss = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("IS"));
            List<MdProdRateio> ferqIss = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("FS"));
            List<MdProdRateio> nTributIss = itens.FindAll(P => P.Prod.Tributacao.CodTotParcial.StartsWith("NS"));

            isento = isento.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();
            substituto = substituto.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();
            icms = icms.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();
            nTribut = nTribut.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();
            servico = servico.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();
            iss = iss.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();
            ferqIss = ferqIss.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();
            nTributIss = nTributIss.OrderBy(p => p.Prod.Tributacao.CodTotParcial).ToList();

            // This order fixes the order of the totalizers below, and so which totalizer wins a
            // tie for the largest base.
            itensRatear.AddRange(isento);
            itensRatear.AddRange(substituto);
            itensRatear.AddRange(icms);
            itensRatear.AddRange(nTribut);
            itensRatear.AddRange(servico);
            itensRatear.AddRange(iss);
            itensRatear.AddRange(ferqIss);
            itensRatear.AddRange(nTributIss);

            // Inactive items are dropped here, and as in the other modes their VlrRateado is
            // reset to zero.
            itensRatear.FindAll(p => p.Prod.Inativo).ForEach(p => p.VlrRateado = 0);
            itensRatear = itensRatear.FindAll(p => p.Prod.Inativo == false);

            /* Vai Percorrer todos os produtos nao cancelados 
             * Definindo o tipo de totalizador e acumulando o valor do totalizador
             * corrente a partir do maior valor de venda do produto, dessa forma, 
             * qualquer ratiamento errado acarretará numa menor diferença no valor ratiado */
            decimal maiorVlrLiquido = 0;
            int posicaoMaiorVlrLiquido = 0;
            var totalizadores = new List<TotalizadorEcf>();

            foreach (MdProdRateio item in itensRatear)
            {
                var totalizador = totalizadores.FirstOrDefault(p => p.CodTotParcial == item.Prod.Tributacao.CodTotParcial);

                if (totalizador == null)
                {
                    totalizador = new TotalizadorEcf { CodTotParcial = item.Prod.Tributacao.CodTotParcial };
                    totalizadores.Add(totalizador);
                }

                totalizador.VlrLiquido += item.Prod.VlrLiquido;

                // With positive values the running sums only grow, so the final pick is the
                // totalizer with the largest base. On a tie the earlier one keeps it.
                if (totalizador.VlrLiquido > maiorVlrLiquido)
                {
                    maiorVlrLiquido = totalizador.VlrLiquido;
                    var indice = totalizadores.IndexOf(totalizador);
                    posicaoMaiorVlrLiquido = indice;
                }
            }


            /* Calcula o valor de TODOS os totalizadores */
            decimal somaValorRateadoTotalizadores = 0;

            // Example: three totalizers of 100 at 3.3333... percent get 3.33 each under rounding,
            // and the 0.01 left of valor 10 is added to the largest one. If no active item matched
            // a prefix, the list is empty and that indexing throws.
            for (int i = 0; i < totalizadores.Count; i++)
            {
                var totalizador = totalizadores[i];

                decimal vlrRateio = (totalizador.VlrLiquido * percentual) / 100;
                // Uses the configured _iat rule, unlike the forced rounding in the percent case of
                // Ratear.
                vlrRateio = vlrRateio.ToDecimal(2, RoundRule);

                totalizador.VlrRateio = vlrRateio;
                somaValorRateadoTotalizadores += vlrRateio;
            }


            //Calcula a diferença do rateio com o maior valor liquido
            decimal diferencaRateioTotalizadores = valor - somaValorRateadoTotalizadores;
            //Ajusta o valor rateiado no totalizador de maior valor liquido
            totalizadores[posicaoMaiorVlrLiquido].VlrRateio += diferencaRateioTotalizadores;


            /* Percorre todos os totalizadores que possuem produto para efetuar o rateio por produto */
            for (int iTotalizador = 0; iTotalizador < totalizadores.Count; iTotalizador++)
            {
                /* Vai Percorrer todos os produtos nao cancelados 
                 * Guardando o maior valor de venda para ajustar a diferença do arredondamento */
                decimal maiorVlrVenda = 0;
                int posicaoMaiorVlrVenda = 0;

                var totalizador = totalizadores[iTotalizador];
                // Matching on the full code puts every item in exactly one totalizer, since the
                // totalizers were built from the same codes.
                var prods = itensRatear.FindAll(p => p.Prod.Tributacao.CodTotParcial == totalizador.CodTotParcial);
                decimal somaValorRateadoProduto = 0;

                for (int i = 0; i < prods.Count; i++)
                {
                    var item = prods[i];

                    /*Efetua o rateio*/
                    if (item.Prod.VlrLiquido > maiorVlrVenda)
                    {
                        maiorVlrVenda = item.Prod.VlrLiquido;
                        posicaoMaiorVlrVenda = i;
                    }

                    decimal val = (item.Prod.VlrLiquido * percentual) / 100;
                    val = val.ToDecimal(2, RoundRule);

                    somaValorRateadoProduto += val;
                    item.VlrRateado = val;
                    item.Percentual = percentual;
                }

                // This repeats the remainder step one level down. The item with the largest net
                // value in this totalizer absorbs the gap, so item shares sum exactly to the
                // totalizer's share.
                decimal diferencaRateio = totalizador.VlrRateio - somaValorRateadoProduto;
                prods[posicaoMaiorVlrVenda].VlrRateado += diferencaRateio;
            }
        }

        /*Como alguns impostos (ex: ISS) precisam de maior carga transmitida na aliquota ele não permite rateiar ignorando a aliquota */
        private void RatearSat(Decimal valor, Decimal percentual, ref List<MdProdRateio> itens)
        {
            // The copy holds the same item objects, so writes through it reach the caller's items,
            // and its indices match itens.
            List<MdProdRateio> itensRatear = itens.ToList();

            /* Vai Percorrer todos os produtos nao cancelados individualmente
             * guardando o maior valor ratiado para ajustar a diferença do arredondamento
             * e ao mesmo tempo acumula o valor rateado em cada produto para calcular a diferença ao final */
            int posicaoMaiorVlrRateado = 0;
            decimal maiorVlrRateado = 0;
            decimal somaValorRateado = 0;

            for (int i = 0; i < itensRatear.Count; i++)
            { 
                if (itensRatear[i].Prod.Inativo == false)
                {
                    /*Efetua o rateio*/
                    decimal val = (itensRatear[i].Prod.VlrLiquido * percentual) / 100;
                    val = val.ToDecimal(2, RoundRule);

                    itensRatear[i].VlrRateado = val;
                    somaValorRateado += val;

                    // Unlike the default mode, the remainder goes to the item with the largest
                    // rounded share rather than the largest net value. On a tie the first item
                    // wins.
                    if (val > maiorVlrRateado)
                    {
                        maiorVlrRateado = val;
                        posicaoMaiorVlrRateado = i;
                    }
                }
                else
                {
                    // Inactive items are set to zero, which clears any share left from an earlier
                    // split.
                    itensRatear[i].VlrRateado = 0;
                }
            }

            //Calcula a diferença do rateio com o maior valor ratiado
            decimal diferencaRateio = valor - somaValorRateado;
            //Ajusta o valor rateiado no item de maior valor ratiado
            itensRatear[posicaoMaiorVlrRateado].VlrRateado += diferencaRateio;
        }

        /*Como as normas para o CFOP do ICMS backup exigem que o seja indicado o valor de despesas acessórias (Outro na liguagem do C#) no campo 
         * core de trasnferencia de valor, deve-se usar a maior venda como critério de ratiamento pois alguns impostos (ex:ISS) precisa de maior 
         * carda transmitida na aliquota, afim de respeitar impostos sem aliquotas como o ICMS Substituto que seria 0% de aliquota 
         * isso fica simplificadamente claro no proprio backup que precisa ser enviado para a SEFAZ */
        private void RatearPadraoSistema(Decimal valor, Decimal percentual, ref List<MdProdRateio> itens)
        {
            // Same item objects as itens, so the shares written here are seen by the caller.
            List<MdProdRateio> itensRatear = itens.ToList();

            /* Vai Percorrer todos os produtos nao cancelados individualmente
             * guardando o maior valor de venda para ajustar a diferença do arredondamento
             * e ao mesmo tempo acumula o valor rateado em cada produto para calcular a diferença ao final */
            int posicaoMaiorVlrLiquido = 0;
            decimal maiorVlrLiquido = 0;
            // Example with truncation: valor 1 over items of 1 and 2 gives 0.33 and 0.66. The
            // missing 0.01 goes to the item of 2, making it 0.67.
            decimal somaValorRateado = 0;

            for (int i = 0; i < itensRatear.Count; i++)
            {
                if (itensRatear[i].Prod.Inativo == false)
                {
                    /*Efetua o rateio*/
                    decimal val = (itensRatear[i].Prod.VlrLiquido * percentual) / 100;
                    val = val.ToDecimal(2, RoundRule);

                    itensRatear[i].VlrRateado = val;
                    somaValorRateado += val;

                    // The rounding remainder goes to the active item with the largest net value,
                    // and the first one wins a tie.
                    if (itensRatear[i].Prod.VlrLiquido > maiorVlrLiquido)
                    {
                        maiorVlrLiquido = itensRatear[i].Prod.VlrLiquido;
                        posicaoMaiorVlrLiquido = i;
                    }
                }
                else
                {
                    itensRatear[i].VlrRateado = 0;
                }
            }

            //Calcula a diferença do rateio com o maior valor de venda
            decimal diferencaRateio = valor - somaValorRateado;
            //Ajusta o valor rateiado no item de maior valor de venda
            itensRatear[posicaoMaiorVlrLiquido].VlrRateado += diferencaRateio;
        }

        /// <summary>
        /// Running base and share of one tax totalizer, keyed by its full CodTotParcial.
        /// </summary>
        private class TotalizadorEcf
        {
            public String CodTotParcial { get; set; }
            public Decimal VlrLiquido { get; set; }
            public Decimal VlrRateio { get; set; }
        }
    }
}
