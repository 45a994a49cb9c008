/*
 * Describes the cash-register opening data carried by Arquivo101: an opening record, an optional
 * Suprimento record and its payment lines. The Arquivo101 constructor builds only the
 * SuprimentoPgto list, so AberturaCaixa and Suprimento stay null until assigned.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

using PDV.BL.Classes.TabelasArquivo;
using Draberix.Solus.Param;
using Draberix.Solus.GF;

using PDV.BL.Enumerados;
using Draberix.Framework.IO;

namespace PDV.BL.Classes
{
	public class ArqPdvAberturaCaixa
	{
		public int IdEmpresa { get; set; }
		public int IdPdvAberturaCaixa { get; set; }
        /// <summary>
        /// Nullable, so an opening can exist with no linked Suprimento id.
        /// </summary>
        public decimal? IdPdvSuprimento { get; set; }
		public string CodPdv { get; set; }
		public int IdOperadorCaixa { get; set; }
		/// <summary>
		/// All dates here are strings, so their format is left to the code that fills them.
		/// </summary>
		public string DatahoraEmissao { get; set; }
		public string DataMovto { get; set; }
		public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
        public string VersaoPdv { get; set; }
	}

    [Serializable]
    public class Arquivo101 : ArquivoPdv
    {
        public ArqPdvAberturaCaixa AberturaCaixa { get; set; }

        /// <summary>
        /// Suprimento do PDV
        /// </summary>
        public ArqPdvSuprimento Suprimento { get; set; }

        /// <summary>
        /// Lista para as formas de pagamento do suprimento.
        /// </summary>
        public List<ArqPdvSuprimentoPgto> SuprimentoPgto { get; set; }

        public Arquivo101()
        {
            SuprimentoPgto = new List<ArqPdvSuprimentoPgto>();
        }
    }
}
