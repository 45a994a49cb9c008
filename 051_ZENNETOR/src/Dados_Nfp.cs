/*
 * Holds a serializable list of description/value string pairs, filled through AddItem, plus a
 * separate _Consumidor record whose fields all start as empty strings.
 */
using System;
using System.Collections.Generic;

namespace ZENNETOR
{
    [Serializable]    
    public class Dados_Nfp
    {

        public void AddItem(string aDescricao)
        {
            Itens.Add(new Dados_Nfp._DadoNfp());
            // Count - 1 addresses the entry appended on the line above; Valor stays empty until a
            // caller assigns it.
            Itens[Itens.Count - 1].Descricao = aDescricao;
        }

        [Serializable]
        public class _DadoNfp 
        {
            public string Descricao = "";            
            public string Valor = "";            
        }
        public List<_DadoNfp> Itens = new List<_DadoNfp>();
    }

    public class _Consumidor
    {
        public string Nome = "";
        public string Cpf_Cnpj = "";
        public string Endereco = "";
    }
}
