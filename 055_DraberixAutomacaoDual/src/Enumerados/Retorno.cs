namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Answers of IDUAL.RetornaStatus by name (codes of the RetornoDual message table, TipoRetornoDual).
    /// </summary>
    public static class Retorno
    {
        public const int dtrDUAL_ECNF_Sensor_Entrada_com_erro = (int)Enumerados.TipoRetornoDual.Erro_gaveta;
        public const int dtrDUAL_ECNF_Sincronizado = (int)Enumerados.TipoRetornoDual.Ok_gaveta_aberta;
        public const int dtrDUAL_ECNF_Assincronizado = (int)Enumerados.TipoRetornoDual.Ok_gaveta_fechada;
        public const int dtrDUAL_ECNF_Operacao_Nao_Fiscal_Permitida = (int)Enumerados.TipoRetornoDual.Ok_pagina_verificada;
    }
}
