/*
 * Holds one per-form line of a cash closing, with its amounts, a description and an IDCONDFORMA,
 * linked to its closing through IDFECHAMENTO. Properties only read and write their fields.
 */
using System.Data.SqlClient;
using Draberix.Forms;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Serialization;
using Draberix.Solus.Param;
using Draberix.Solus.Resources;

namespace Draberix.Solus.Structs
{
    public struct ralmefenFormasFechamentoCaixa
    {
        private int idFormaFechamentoCaixa;
        /// <summary>
        /// Matches ralmefenFechamentoCaixa.IDFECHAMENTO, but nothing here checks that the closing
        /// exists.
        /// </summary>
        private int idFechamento;
        private decimal vlrForma;
        private string descricao;
        private int idCondForma;
        /// <summary>
        /// The four decimals are all 0 in a default value, and no relation between them is computed
        /// here.
        /// </summary>
        private decimal vlrInformado;
        private decimal vlrSangriaForma;
        private decimal vlrSuprimentoForma;


        public int IDFORMAFECHAMENTOCAIXA
        {
            get { return idFormaFechamentoCaixa; }
            set { idFormaFechamentoCaixa = value; }
        }

        public int IDFECHAMENTO
        {
            get { return idFechamento; }
            set { idFechamento = value; }
        }

        public decimal VLRFORMA
        {
            get { return vlrForma; }
            set { vlrForma = value; }
        }

        public string DESCRICAO
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public int IDCONDFORMA
        {
            get { return idCondForma; }
            set { idCondForma = value; }
        }

        public decimal VLRINFORMADO
        {
            get { return vlrInformado; }
            set { vlrInformado = value; }
        }

        public decimal VLRSANGRIAFORMA
        {
            get { return vlrSangriaForma; }
            set { vlrSangriaForma = value; }
        }

        public decimal VLRSUPRIMENTOFORMA
        {
            get { return vlrSuprimentoForma; }
            set { vlrSuprimentoForma = value; }
        }
    }
}
