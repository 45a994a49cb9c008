/*
 * Data class for a param_compra row, selected with select * by Param_DAO.CarregaParamCompra. Its
 * seven flags are nullable booleans, so null is a third state besides true and false.
 */
using System;

namespace Draberix.Solus.GB
{
    public class param_compra
    {
        /// <summary>
        /// Matches the idEmpresa the DAO loader filters on.
        /// </summary>
        public int id_empresa { get; set; }
        public int id_param_compra { get; set; }
        public Nullable<bool> solicita_senha_liberacao_limite_compra { get; set; }
        public Nullable<bool> analisa_fluxo_caixa_calculo_limite_compra { get; set; }
        public Nullable<bool> baixa_estoque_troca { get; set; }
        public Nullable<bool> verifica_limite_compra { get; set; }
        public Nullable<bool> gera_previsao_compra { get; set; }
        public Nullable<bool> pesq_prod_forn_cotacao { get; set; }
        public Nullable<bool> solicita_senha_forn_cotacao { get; set; }
        public string url_srv_cotacao { get; set; }
        /// <summary>
        /// This is non-nullable, so an instance built by the Parametros constructor holds
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime datahora_insercao { get; set; }
        public System.DateTime datahora_alteracao { get; set; }
    }
}
