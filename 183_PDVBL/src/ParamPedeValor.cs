using System;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Enumerates;

namespace PDV.BL
{
    public class ParamPedeValor
    {
        /// <summary>
        /// Defaults: two decimals, Esc and editing allowed, change not allowed, minimum value zero.
        /// subTitulo and mensagem start empty, while titulo, textoSolicitacao, funcao and the
        /// Msg/Titulo members start null. rule is not set here, so it keeps the enum's default
        /// value.
        /// </summary>
        public ParamPedeValor()
        {
            qtdCasaDecimal = 2;
            vlrMinPermitido = -1;
            permiteEsc = true;
            permiteAlterarVlr = true;
            permiteTroco = false;
            vlrMinPermitido = decimal.Zero;
            subTitulo = "";
            mensagem = "";
        }

        /// <summary>
        /// Titulo
        /// </summary>
        public String titulo
        {
            get; set;
        }

        /// <summary>
        /// Valor
        /// </summary>
        public decimal valor
        {
            get; set;
        }

        /// <summary>
        /// Qtde de casas decimais
        /// </summary>
        public int qtdCasaDecimal
        {
            get; set;
        }

        /// <summary>
        /// Tipo da caixa que ira habilitar
        /// </summary>
        public NumberType nType
        {
            get; set;
        }

        /// <summary>
        /// Regra de arredondamento
        /// </summary>
        public RoundingRule rule
        {
            get; set;
        }

        /// <summary>
        /// Permite efetuar o press√£o do esc
        /// </summary>
        public bool permiteEsc
        {
            get; set;
        }

        /// <summary>
        /// Valor minimo permitido
        /// </summary>
        public decimal vlrMinPermitido
        {
            get; set;
        }

        /// <summary>
        /// Permite alterar o Valor
        /// </summary>
        public bool permiteAlterarVlr
        {
            get; set;
        }

        /// <summary>
        /// Permite troco
        /// </summary>
        public bool permiteTroco
        {
            get; set;
        }

        /// <summary>
        /// Sub titulo
        /// </summary>
        public string subTitulo
        {
            get; set;
        }

        public string textoSolicitacao
        {
            get; set;
        }

        public string mensagem
        {
            get; set;
        }
        public Func<string, bool> funcao
        {
            get; set;
        }
        public bool Transparente { get; set; }

        public string Msg1Esq { get; set; }
        public string Msg2Esq { get; set; }
        public string Titulo1Esq { get; set; }
        public string Titulo2Esq { get; set; }
        public int TamanhoMaximo { get; set; }
    }
}
