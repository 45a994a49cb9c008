using Draberix.Automacao.Dual.Enumerados;

namespace Draberix.Automacao.Dual.Enums
{
    /// <summary>
    /// Códigos de RetornoDual da gravação e leitura da configuração Bematech (mp2032).
    /// </summary>
    public enum RetornaDUAL
    {
        RetornoFalha = TipoRetornoDual.Ex_erro_impressor,
        RetornoLeituraSucesso = TipoRetornoDual.Sucesso,
        RetornoFalhaTentativaGravarFormatoDLL = TipoRetornoDual.Ex_erro_dll,
        RetornoLeituraFalhou = TipoRetornoDual.Ex_sem_chave,
        RetornoGravacaoFalhou = TipoRetornoDual.Ex_atu_chave,
        RetornoFalhaBuscandoDLL = TipoRetornoDual.Ex_imp_dll_fabricante_nao_encontrada
    }
}
