/*
 * Plain data holders for a client linked to a comanda and for one history entry. Fields start at
 * -1 for codes and null for text and nullable ids until a caller sets them; MdHistorico.Assign
 * copies one entry's values onto another.
 */
using System;
using System.Collections.Generic;


namespace Draberix.Solus.Comanda.ML
{
    public class MdClienteComComanda
    {
        public int codCliente = -1;
        public string nomeCliente = null;
        public string sexo = null;
        public int codComanda = -1;
        public int? idEvento = null;
        public int? idCategoria = null;
        public string evento = null;
        public string categoria = null;
        /// <summary>
        /// Created empty in the constructor, so never null on a new instance.
        /// </summary>
        private List<MdHistorico> historicos;

        public MdClienteComComanda()
        {
            historicos = new List<MdHistorico>();
        }
    }

    public class MdHistorico
    {
        public int codComanda = -1;
        public int codCliente = -1;
        public int codUser    = -1;
        /// <summary>
        /// Unlike the nullable ids on MdClienteComComanda, these ids are plain ints starting at -1.
        /// </summary>
        public int idEvento   = -1;
        public int idCategoria = -1;
        public decimal vlrLimite = 0;
        public decimal vlrCouvert = 0;
        public decimal vlrConsumacao = 0;
        public enmTipoHistorico tipo;
        public DateTime dtMovto;
        public DateTime dataHora;

        public MdHistorico()
        {
        }

        /// <summary>
        /// Copies every field of historico onto this instance, and throws NullReferenceException if
        /// historico is null.
        /// </summary>
        public void Assign(MdHistorico historico)
        {
            this.codCliente     = historico.codCliente;
            this.codComanda     = historico.codComanda;
            this.codUser        = historico.codUser;
            this.idEvento       = historico.idEvento;
            this.idCategoria    = historico.idCategoria;
            this.vlrLimite      = historico.vlrLimite;
            this.vlrConsumacao  = historico.vlrConsumacao;
            this.vlrCouvert     = historico.vlrCouvert;
            this.tipo           = historico.tipo;
            this.dtMovto        = historico.dtMovto;
            this.dataHora       = historico.dataHora;
        }
    }
}
