// Stands in for MobComDataTransfer: the order (Pedido) a mobile comanda terminal sends and the closing packet (FechaMesa) written for the print server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MobComDataTransfer
{
    [Serializable]
    public class Pedido
    {
        public int mesa;
        public int mesaImp;
        public int idGarcon;
        public string nomeCliente = "";
        public List<PedidoItem> items = new List<PedidoItem>();
    }

    [Serializable]
    public class PedidoItem
    {
        public int CodProd;
        public string codBarra = "";
        public string descricao = "";
        public string unidade = "";
        public string qtde = "1";
        public decimal PrecoVenda;
        public decimal PrecoWeb;
        public int idMontagem;
        public int[] obs;
        public string[] Filtrocomsem;
        public string obsAdd = "";
        public bool Separa_Unidades;
        public bool Pesavel;
        public DateTime DataHora = DateTime.Now;
        public int LugarMesa;
        public int IdCombo;
        public string NomeCombo = "";
        public string ObsCombo = "";
        public decimal QtdeCombo;
        public string IdPedemais = "";
    }

    /// <summary>
    /// Maior e menor preço entre os itens de uma montagem.
    /// </summary>
    public class Montagem
    {
        public int idxMontagem;
        public decimal maiorPreco;
        public decimal menorPreco;
    }

    [Serializable]
    public class _Impressora
    {
        public int IdImpressoraRemota;
        public string Interpretador = "";
        public string nomeImpressora = "";
        public string endImpressora = "";
    }

    [Serializable]
    public class _PacoteOrigem
    {
        public int Codigo;
        public string Descricao = "";
        public int IdCdOrigem = -1;
        public int IdentificadorPV = -1;
        public string PontoVenda;
    }

    /// <summary>
    /// Pedido de fechamento da mesa NrMesa, impresso na ImpressoraRemota.
    /// </summary>
    [Serializable]
    public class FechaMesa
    {
        public int NrMesa;
        public int NrPessoas;
        public string NmVendedor = "";
        public decimal VlrDesconto;
        public decimal PercDesconto;
        public _PacoteOrigem PacoteOrigem = new _PacoteOrigem();
        public _Impressora ImpressoraRemota = new _Impressora();

        public FechaMesa()
        {
        }

        public FechaMesa(int nrMesa, _Impressora impressora)
        {
            NrMesa = nrMesa;
            if (impressora != null) ImpressoraRemota = impressora;
        }
    }

    public static class Mobile
    {
        public static class Srl
        {
            /// <summary>
            /// Grava o objeto em XML no arquivo; true quando o arquivo foi gravado.
            /// </summary>
            public static bool Serialize(string fileName, object obj, Type type)
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                    new XmlSerializer(type).Serialize(stream, obj);
                return File.Exists(fileName);
            }
        }
    }
}
