/*
 * Bundles every part of one outgoing document in a single serializable object. These are the note,
 * the issuer, the recipient, the delivery and pickup places, the items, the totals, transport,
 * billing, export, purchase and payment data, plus a signature string. It has no behaviour.
 */
using System;
using System.Collections.Generic;
using DRABERIX.NFe40.Classes.CRUD.DADOS;

namespace DRABERIX.NFe40.Classes
{
    [Serializable]
    public class PacoteEnvio
    {
        /// <summary>
        /// Sets nothing, so every reference and list stays null until assigned.
        /// </summary>
        public PacoteEnvio()
        {
        }

        public DRABERIX.NFe40.Classes.CRUD.DADOS.Nota Nota { get; set; }
        /// <summary>
        /// A list, so a document can carry several referenced documents.
        /// </summary>
        public List<DRABERIX.NFe40.Classes.CRUD.DADOS.DocRef> DocRef { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.Emitente Emitente { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.Destinatario Destinatario { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.RetiradaEntrega Entrega { get; set; } //DadosRetiradaEntrega/Local de entrega
        /// <summary>
        /// Uses the same type as Entrega. The two places are told apart only by which property
        /// holds them.
        /// </summary>
        public DRABERIX.NFe40.Classes.CRUD.DADOS.RetiradaEntrega Retirada { get; set; } //DadosRetiradaEntrega/Local de retirada
        public List<DRABERIX.NFe40.Classes.CRUD.DADOS.AutorizadosXml> AutorizadosXml { get; set; }
        public List<DRABERIX.NFe40.Classes.CRUD.DADOS.Produto> Produto { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.Total Total { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.Transporte Transporte { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.Cobranca Cobranca { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.Exportacao Exportacao { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.Compra Compra { get; set; }
        public DRABERIX.NFe40.Classes.CRUD.DADOS.FormasPagto FormasPagto { get; set; }
        /// <summary>
        /// A plain string kept alongside the data.
        /// </summary>
        public string Assinatura { get; set; }
    }
}
