/*
 * Specializes Layout into three job kinds, each pairing the inherited settings with its own
 * package object. LayoutImpressao adds header and footer lines, ImprimeIndividual and
 * TipoSeparacaoProducao. LayoutCancelamento adds only its package. LayoutFechamento adds
 * CabecalhoNF, RodapeNF, Observacao, ExibeLugares and TipoImpressao. Every package is created with
 * its layout and can be swapped through Pacote, and every member is a plain field behind a
 * read-write property with no checks.
 */
using System.Collections.Generic;

namespace LayoutImpressao
{
    public class LayoutImpressao : Layout
    {
        #region Membros
        /// <summary>
        /// Both lists are returned by reference, so callers append lines to them directly. A setter
        /// replaces the whole list and accepts null.
        /// </summary>
        private List<string> cabecalho = new List<string>();
        private List<string> rodape = new List<string>();

        private bool imprimeIndividual = false;

        private Draberix.Srv.Imp.PctImpressao pacote = new Draberix.Srv.Imp.PctImpressao();

        /// <summary>
        /// Starts at NENHUM, the first enum member, until a caller sets GENERO or GRUPO.
        /// </summary>
        private enmTipoSeparacaoProducao tipoSeparacaoProducao = enmTipoSeparacaoProducao.NENHUM;
        #endregion

        #region Construtores
        public LayoutImpressao()
        {}
        #endregion

        #region Propriedades
        public List<string> Cabecalho
        {
            set { cabecalho = value; }
            get { return cabecalho; }
        }
        public List<string> Rodape
        {
            set { rodape = value; }
            get { return rodape; }
        }
        public bool ImprimeIndividual
        {
            set { imprimeIndividual = value; }
            get { return imprimeIndividual; }
        }
        public Draberix.Srv.Imp.PctImpressao Pacote
        {
            set { pacote = value; }
            get { return pacote; }
        }
        public enmTipoSeparacaoProducao TipoSeparacaoProducao
        {
            set { tipoSeparacaoProducao = value; }
            get { return tipoSeparacaoProducao; }
        }
        #endregion
    }

    public class LayoutCancelamento : Layout
    {
        #region Membros
        /// <summary>
        /// Each subclass declares its own Pacote with a type-specific package, so
        /// LayoutCancelamento has no access to LayoutImpressao's PctImpressao.
        /// </summary>
        private Draberix.Srv.Imp.PctCancelamento pacote = new Draberix.Srv.Imp.PctCancelamento();
        #endregion

        #region Construtores
        public LayoutCancelamento()
        {}
        #endregion

        #region Propriedades
        public Draberix.Srv.Imp.PctCancelamento Pacote
        {
            set { pacote = value; }
            get { return pacote; }
        }
        #endregion
    }

    public class LayoutFechamento : Layout
    {
        #region Membros
        private string cabecalhoNF = "";
        private string rodapeNF = "";
        private string observacao = "";
        private bool exibeLugares = false;
        /// <summary>
        /// default() yields the enum's zero value, which stays until TipoImpressao is assigned.
        /// </summary>
        private Draberix.Solus.Comanda.enmTipoImpressao tipoImpressao = default(Draberix.Solus.Comanda.enmTipoImpressao);

        /// <summary>
        /// A fresh PctFechamento is created per layout, and assigning Pacote discards it.
        /// </summary>
        private Draberix.Srv.Imp.PctFechamento pacote = new Draberix.Srv.Imp.PctFechamento();
        #endregion

        #region Construtores
        public LayoutFechamento()
        {}
        #endregion

        #region Propriedades
        public string CabecalhoNF
        {
            set { cabecalhoNF = value; }
            get { return cabecalhoNF; }

        }
        public string RodapeNF
        {
            set { rodapeNF = value; }
            get { return rodapeNF; }
        }
        public string Observacao
        {
            set { observacao = value; }
            get { return observacao; }
        }
        public bool ExibeLugares
        {
            set { exibeLugares = value; }
            get { return exibeLugares; }
        }
        public Draberix.Srv.Imp.PctFechamento Pacote
        {
            set { pacote = value; }
            get { return pacote; }
        }

        public Draberix.Solus.Comanda.enmTipoImpressao TipoImpressao
        {
            get { return tipoImpressao; }
            set { tipoImpressao = value; }
        }
        #endregion
    }
}
