/*
 * Declares four serializable data holders that have only public fields and no methods.
 * PctImpressao, PctFechamento and PctCancelamento each embed their own PctOrigem, created when the
 * holder is constructed. PctImpressao and PctCancelamento also carry a list of Prod items.
 * Defaults are empty strings, zeros, false, -1 or null, chosen field by field.
 */
using System;
using System.Collections.Generic;
using Draberix.Solus;
using Draberix.Solus.Comanda;
using System.Security.Cryptography;

namespace Draberix.Srv.Imp
{
    [Serializable]
    public class PctOrigem
    {
        public string Descricao = "";
        public int Codigo = 0;
        public bool pesquisarImp_Remota = false;
        /// <summary>
        /// Both identifiers default to -1, unlike Codigo, which defaults to 0.
        /// </summary>
        public int IdentificadorPV = -1;
        public int IdCdOrigem = -1;
        public string PontoVenda = null;
    }

    [Serializable]
    public class PctImpressao
    {
        public string Titulo = "";
        public string Observacao = "";
        public int CodVendedor = 0;
        public int NrPessoas = 0;
        public string NomeVendedor = "";
        public int Comanda = 0;
        public string IfoodCodigo = "";
        public string senha = "";
        public string ResumoPedido = "";
        /// <summary>
        /// Each instance gets its own empty list, so Items is not null unless some code assigns
        /// null.
        /// </summary>
        public List<Prod> Items = new List<Prod>();
        public PctOrigem Origem = new PctOrigem();
        public bool pesquisarImp_Remota = false;
        /// <summary>
        /// These nullable dates start null, so readers must check HasValue before using them.
        /// </summary>
        public DateTime? dtEntrega = null;
        public DateTime? hrEntrega = null;
        public bool Integracao = false;
        public DateTime? dtMovto = null;
        public string EnderecoDelivery = "";
        public string NomeCliente = "";
        public string TipoIntegracao = "";
        /// <summary>
        /// tipoEntrega has no initializer, so it starts null rather than empty like the other
        /// strings.
        /// </summary>
        public string tipoEntrega;
    }

    [Serializable]
    public class PctFechamento
    {
        public int NrMesa = 0;
        public int NrPessoas = 0;
        public int NrLugarNaMesa = 0;
        public string EndImpRemota = "";
        public string NmVendedor = "";
        public decimal VlrDesconto = 0;
        public decimal PercDesconto = 0;
        /// <summary>
        /// The print type starts as NaoDefinido until a caller sets it.
        /// </summary>
        public enmTipoImpressao TipoImpressao = enmTipoImpressao.NaoDefinido;
        public PctOrigem Origem = new PctOrigem();
        public mdImpRemota ImpRemota = new mdImpRemota();
        public bool ComandaUnificada = false;
        public bool SomenteAuxiliar = false;
        public bool Aux = false;
    }

    [Serializable]
    public class PctCancelamento
    {
        public int Comanda = 0;
        public int CodVendedor = 0;
        public string NomeVendedor = "";
        /// <summary>
        /// DhAtual takes the local clock time at construction.
        /// </summary>
        public DateTime DhAtual = DateTime.Now;
        public string Titulo = "";

        public List<Prod> Items = new List<Prod>();

        public PctOrigem Origem = new PctOrigem();

        public bool pesquisarImp_Remota = false;
    }
}
