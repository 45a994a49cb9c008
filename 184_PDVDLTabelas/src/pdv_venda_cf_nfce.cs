/*
 * Plain record of numero, serie, chave_acesso, protocolo_autorizacao and datahora_autorizacao for
 * one pdv_venda_cf. It is matched only by id_pdv_venda_cf because it has no id_empresa, and
 * ambiente is an unchecked int.
 */
using System;

namespace PDV.DL.Tabelas
{
    public class pdv_venda_cf_nfce
    {
        public int id_pdv_venda_cf { get; set; }

        public int numero { get; set; }

        public int serie { get; set; }

        public string chave_acesso { get; set; }

        public string protocolo_autorizacao { get; set; }

        public DateTime datahora_autorizacao { get; set; }

        public int ambiente { get; set; }

        public string versao_aplic_sefaz { get; set; }

        public int qtde_itens { get; set; }
    }
}
