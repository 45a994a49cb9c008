using System;

namespace Draberix.KDS
{
    public class mdCapa
    {
        public int id_kds_capa;         // Id da tabela kds_capa
        public string id_referencia;    // Id vinculado à outra tabela do sistema
        public int codigo;              // Código do pedido
        public string tipo;             // Origem do pedido "BALCAO" "TOUCH"
        public string origem;           // Terminal de origem do pedido
        public string vendedor;         // Vendedor responsável
        /// <summary>
        /// Written to kds_capa as given; null is passed straight to the parameter.
        /// </summary>
        public string senha;            // Senha gerada para receber o pedido
        public DateTime? datahora_inserido;   // Data e hora que o item foi inserido
        public DateTime? datahora_alterado;  // Data e hora que o item foi alterado
        public DateTime? datahora_finalizado; // Data e hora que o pedido foi finalizado
        public DateTime? data_movimento; // Data da iniciação do pedido (regra parcial)

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public mdCapa()
        {
            // -1 marks a capa not yet stored; InsereCapa replaces it with the identity value after
            // a successful insert.
            id_kds_capa = -1;
            id_referencia = null;
            // Sent as-is to kds_capa, so -1 is stored if the caller never sets a code.
            codigo = -1;
            tipo = null;
            origem = null;
            vendedor = null;
            datahora_inserido = null;
            datahora_alterado = null;
            datahora_finalizado = null;
            data_movimento = null;
            senha = null;
        }
    }
}
