using System.Collections.Generic;

namespace Touch
{
    // Itens das listas de pesquisa do frmPesquisaItem (gênero > grupo > subgrupo > produto).
    public class Genero
    {
        public int codGenero;
        public string descricao;
    }

    public class Grupo
    {
        public int codGenero;
        public int codGrupo;
        public string descricao;
    }

    public class SubGrupo
    {
        public int codGenero;
        public int codGrupo;
        public int codSubGrupo;
        public string descricao;
    }

    public class Produto
    {
        public string codBarra;
        public string descricao;
    }

    // Linha do pedido em digitação (paralela a ListaPedido).
    public class Pedido
    {
        public decimal Qtde;
        public string codBarra;
        public string descricao;
        public int Lugar;
        public string fracaoMont;
        public string Obs;
        public int idxMontagem;
        public List<mdObs> lstObs;
    }

    // Preço capturado de cada item do pedido, para o preço das montagens.
    public class ComandaProdutos
    {
        public string codbarra;
        public decimal vlrvenda;
        public int idxmontagem;
    }

    // Maior e menor preço das peças de uma montagem.
    public class Montagem
    {
        public int idxMontagem;
        public decimal maiorPreco;
        public decimal menorPreco;
    }

    // Observação escolhida para um item (código e texto).
    public class mdObs
    {
        public int idx;
        public string obs;

        public mdObs(int idx, string obs)
        {
            this.idx = idx;
            this.obs = obs;
        }
    }
}
