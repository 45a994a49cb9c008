namespace Draberix.KDS
{
    public class mdObservacao
    {
        public int id_kds_obervacao;        // Id - PK da tabela kds_observacao
        public int id_referencia;           // Id vinculado à tabela do item
        /// <summary>
        /// InsereObservacao stores this text as given, so callers choose the label.
        /// </summary>
        public string tipo_referencia;      // 'CAPA' , 'ITEM'
        public string obs;                   // Observação

        public mdObservacao()
        {
            // -1 means "no owner yet"; InsereObservacao then falls back to the capa id it
            // receives.
            id_kds_obervacao = -1;
            id_referencia  = -1;
            tipo_referencia = null;
            obs = null;
        }
    }
}
