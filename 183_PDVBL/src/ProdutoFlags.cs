/*
 * Holds a product's behaviour flags as booleans, covering tax handling, weighing, fractioning,
 * composition, packaging, serial or prescription prompts, customer identification, promotion and
 * web publishing. Only six flags are public: Pesavel, Embalagem, PedeNrSerie, PedeReceita,
 * ExigeIdentificacaoCliente and SeparaUnidades. The rest are private auto-properties that no code
 * outside this class can read or set, and all start false.
 */
using Draberix.Framework.Core;

namespace PDV.BL
{
    public class ProdutoFlags
    {
        private bool RedDentro { get; set; }

        private bool RedFora { get; set; }

        private bool IcmsDentro { get; set; }

        private bool IcmsFora { get; set; }

        private bool SubSaida { get; set; }

        private bool SubTrib { get; set; }

        private bool Servico { get; set; }

        private bool PermiteFracionar { get; set; }

        private bool Combustivel { get; set; }

        public bool Pesavel { get; set; }

        private bool PegarPeso { get; set; }

        private bool Composicao { get; set; }

        public bool Embalagem { get; set; }

        private bool Montado { get; set; }

        private bool ProdAuxiliar { get; set; }

        public bool PedeNrSerie { get; set; }

        public bool PedeReceita { get; set; }

        private bool Importado { get; set; }

        public bool ExigeIdentificacaoCliente { get; set; }

        private bool EmPromocao { get; set; }

        public bool SeparaUnidades { get; set; }

        private bool PromocaoSemVencimento { get; set; }

		private bool PontosdaEmbalagem { get; set; }

        private bool DifereICMS { get; set; } 

        private bool PublicaWeb { get; set; }
    }
}
