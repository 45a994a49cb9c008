/*
 * Fixes the numbers behind the non-fiscal result messages. Every member has an explicit value, so
 * members can be reordered but their numbers must stay as given. The codes have gaps (47 jumps to
 * 247), so a loop over a numeric range meets undefined values; Enum.IsDefined tells them apart.
 */
namespace Draberix.Automacao.Dual.Enumerados
{
    /// <summary>
    /// Códigos das mensagens de RetornoDual.RetornaMensagem.
    /// </summary>
    public enum TipoRetornoDual
    {
        /// <summary>
        /// Padrão sits at -1, apart from the codes that start at 0. A default(TipoRetornoDual) is
        /// 0, so it means Ex_erro_impressor, not Padrão.
        /// </summary>
        Padrão = -1,
        Ex_erro_impressor = 0,
        Sucesso = 1,
        Ex_erro_dll = 2,
        Texto_invalido = 3,
        Codigo_invalido = 4,
        Ex_imp_off_line = 7,
        Imp_on_line = 8,
        Ok_papel = 9,
        Sem_guilhotina = 11,
        Com_guilhotina = 12,
        Tampa_termica_fechada = 13,
        Tampa_termica_aberta = 14,
        Ok_gaveta = 17,
        Erro_gaveta = 18,
        Ex_metodo_inv = 19,
        Ex_imp_sem_papel = 21,
        Ex_generico = 23,
        Ex_sem_chave = 24,
        Ex_lin_col_inv = 25,
        Ex_atu_chave = 26,
        Sem_posicao_autenticacao = 28,
        Ex_maximo_qrcode = 29,
        Ex_codigo_barra_invalido = 31,
        Ex_codigo_barra_ean13_invalido = 32,
        Ex_codigo_barra_ean8_invalido = 33,
        Ex_arquivo_nao_encontrado = 34,
        Ex_imp_off_line_papel_tampa = 35,
        Ex_imp_barra_vertical = 36,
        Ex_codigo_barra_39_93_invalido = 37,
        Ex_nao_suportado = 38,
        Ex_codigo_barra_128_invalido = 39,
        Ex_codigo_barra_93_invalido = 40,
        Ex_codigo_barra_39_invalido = 41,
        Ok_gaveta_aberta = 42,
        Ok_gaveta_fechada = 43,
        Ex_erro_qrcode = 44,
        Ex_codigo_barra_93_curto = 45,
        Ex_guilhotina_habilitada = 46,
        Ex_guilhotina_desabilitada = 47,
        Ex_imp_dll_fabricante_nao_encontrada = 247,
        Ex_sem_aviso = 250,
        Aviso_poucapapel = 251,
        Aviso_bateriafraca = 252,
        Ok_imp_erro_comunicacao = 258,
        Ok_imp_dll_fabricante_encontrada = 263,
        Ok_imp_com_energia = 264,
        Ex_codigo_status_inv = 277,
        Ok_pagina_verificada = 286
    }
}

namespace Draberix.Automacao.Dual.Enumerados
{
    /// <summary>
    /// Códigos de RetornoDual usados pelos drivers ESC/POS Bematech.
    /// </summary>
    public enum ValorRetorno
    {
        /// <summary>
        /// Each member is defined from a TipoRetornoDual member, so casting between the two enums
        /// keeps the number: (TipoRetornoDual)ValorRetorno.ErroSemElementos is Texto_invalido, 3.
        /// </summary>
        Desconhecido = TipoRetornoDual.Padrão,
        ERRO = TipoRetornoDual.Ex_erro_impressor,
        ErroDesconhecido = TipoRetornoDual.Ex_erro_dll,
        ErroSemElementos = TipoRetornoDual.Texto_invalido
    }
}
