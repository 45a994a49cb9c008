using System;

namespace Draberix.KDS
{
    /// <summary>
    /// Classe que define os itens de um pedido no Kds
    /// </summary>
    public class mdItem
    {
        public int id_kds_item;                         // Id - PK da tabela kds_item
        public int id_kds_capa;                         // Id vinculado à capa do pedido
        /// <summary>
        /// Stored as text, while CancelaItemKDS matches it against an int converted with ToString,
        /// so only plain decimal digits can be cancelled.
        /// </summary>
        public string id_referencia;                    // Id do item no sistema
        /// <summary>
        /// Also used as the CDPRODUTOS barcode to look up the kitchen sector; a barcode with no
        /// product row makes the insert fail.
        /// </summary>
        public string codigo;                           // Código Barra do produto
        public string descricao;                        // Descrição do produto
        public decimal quantidade;                      // Quantidade do item no pedido
        public string unidade;                          // Unidade
        public DateTime? datahora_inserido;             // Data e hora em que o item foi inserido
        public DateTime? datahora_alterado;             // Data e hora em que o item foi alterado
        public DateTime? datahora_finalizado;           // Data e hora em que o item foi finalizado
        public mdItemMonitor itemMonitor;               // Monitores vinculados a este item
        public mdObservacao itemObservacao;             // Observação do item
        public string status;                           // Status do Item
        /// <summary>
        /// Not read by InsereItem; the sector written to kds_item always comes from the product
        /// lookup on codigo.
        /// </summary>
        public int CodSetorKDS;                         // Código do setor ao qual está vinculado

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public mdItem()
        {
            id_kds_item = -1;
            id_kds_capa = -1;
            id_referencia = null;
            codigo = null;
            descricao = null;
            quantidade = 0;
            unidade = null;
            datahora_inserido = null;
            datahora_alterado = null;
            datahora_finalizado = null;
            // Created here so InsereItem can fill id_kds_item and insert the monitor link without
            // a null check; cod_monitor stays 0 if never set.
            itemMonitor = new mdItemMonitor();
            itemObservacao = new mdObservacao();
            status = null;
            CodSetorKDS = 0; 
        }
    }
}
