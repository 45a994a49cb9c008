using System;
using System.Collections.Generic;

    namespace Draberix.Solus.GF
    {
        /// <summary>
        /// Struct que representa a estrutura de Condicao.
        /// </summary> 
        public struct RalmefenCondicao
        {
            /// <summary>
            /// Retorna e atribui a propriedade que representa o codigo da condicao.
            /// </summary>
            public Int32 CodCond;
            /// <summary>
            /// Retorna e atribui a propriedade que representa a descricao da condicao.
            /// </summary>
            public String Descricao;
            /// <summary>
            /// Retorna e atribui a propriedade que representa a quantidade de parcelas.
            /// </summary>
            public Int32 QtdParc;
            /// <summary>
            /// Retorna e atribui a propriedade que representa a lista de vencimentos.
            /// </summary>
            public List<Int32> Venc;
            /// <summary>
            /// Retorna e atribui a propriedade que representa o percentua de acrescimo.
            /// </summary>
            public Decimal PerAcresc;
            /// <summary>
            /// Retorna e atribui a propriedade que representa o percentual de desconto.
            /// </summary>
            public Decimal PerDesc;
            /// <summary>
            /// Metodo que limpa os objetos da estrutura da Condicao.
            /// </summary>
            public void Clear()
            {
                // Clear leaves Descricao empty instead of null and Venc as an empty list. A
                // default(RalmefenCondicao) has both null, so calling Clear first makes them safe to
                // use.
                CodCond = 0;
                Descricao = string.Empty;
                PerAcresc = 0;
                PerDesc = 0;
                QtdParc = 0;
                // A new list is assigned instead of clearing the old one. Copies of this struct
                // share the same list reference, so clearing in place would also empty the list
                // held by those copies.
                Venc = new List<int>();
            }
        }
    }
