/*
 * Maps simulator result names onto the numbers of TipoRetornoDual, so a codigos value cast to int
 * or to TipoRetornoDual lands on the matching message; erro_desconhecido, for example, is 23,
 * Ex_generico. The names from erro_conteudo_cod_barra_limite on have no TipoRetornoDual
 * counterpart and take numbers from 300 upward.
 */
namespace Draberix.Automacao.Dual.Enumerados
{
    /// <summary>
    /// Códigos do simulador, dados como números de mensagem de RetornoDual (TipoRetornoDual).
    /// Os que não têm mensagem própria caem em "Retorno não identificado.".
    /// </summary>
    public enum codigos
    {
        /// <summary>
        /// Because erro is 0, a default(codigos) or an unassigned field reads as erro, not as
        /// sucesso.
        /// </summary>
        erro = TipoRetornoDual.Ex_erro_impressor,
        sucesso = TipoRetornoDual.Sucesso,
        exception = TipoRetornoDual.Ex_erro_dll,
        /// <summary>
        /// erro_conteudo_vazio borrows Codigo_invalido (4), so an empty content and an invalid code
        /// give the same number and the same message.
        /// </summary>
        erro_conteudo_vazio = TipoRetornoDual.Codigo_invalido,
        impressora_offline = TipoRetornoDual.Ex_imp_off_line,
        aviso_status_online = TipoRetornoDual.Imp_on_line,
        aviso_status_papel = TipoRetornoDual.Ok_papel,
        erro_guilhotina = TipoRetornoDual.Sem_guilhotina,
        aviso_status_guilhotina = TipoRetornoDual.Com_guilhotina,
        aviso_status_tampa = TipoRetornoDual.Tampa_termica_fechada,
        tampa_aberta = TipoRetornoDual.Tampa_termica_aberta,
        aviso_status_gaveta = TipoRetornoDual.Ok_gaveta,
        sem_conexao_gaveta = TipoRetornoDual.Erro_gaveta,
        parametro_invalido = TipoRetornoDual.Ex_metodo_inv,
        fim_papel = TipoRetornoDual.Ex_imp_sem_papel,
        erro_desconhecido = TipoRetornoDual.Ex_generico,
        requer_posicao_absoluta = TipoRetornoDual.Sem_posicao_autenticacao,
        comprimento_invalido_maximo = TipoRetornoDual.Ex_maximo_qrcode,
        codigo_barra_invalido = TipoRetornoDual.Ex_codigo_barra_invalido,
        comprimento_invalido_exato = TipoRetornoDual.Ex_codigo_barra_ean13_invalido,
        arquivo_nao_encontrado = TipoRetornoDual.Ex_arquivo_nao_encontrado,
        impressora_desligada = TipoRetornoDual.Ex_imp_off_line_papel_tampa,
        erro_comprimento_cod_barra = TipoRetornoDual.Ex_codigo_barra_39_93_invalido,
        aviso_status_gaveta_aberta = TipoRetornoDual.Ok_gaveta_fechada,
        aviso_inicializacao = TipoRetornoDual.Ex_sem_aviso,
        comm_error = TipoRetornoDual.Ok_imp_erro_comunicacao,
        aviso_status_impressora_ligada = TipoRetornoDual.Ok_imp_com_energia,
        parametro_status_invalido = TipoRetornoDual.Ex_codigo_status_inv,
        aviso_status_imprimindo = TipoRetornoDual.Ok_pagina_verificada,
        /// <summary>
        /// Starts a run of implicit values: versao_invalida is 301 and aviso_problemas_status is
        /// 309. Adding a name inside this run shifts every later number by one, which changes any
        /// code that is stored or compared as an int.
        /// </summary>
        erro_conteudo_cod_barra_limite = 300,
        versao_invalida,
        log_nao_habilitado,
        erro_codpag,
        ack_eot1_recebido,
        ack_eot_recebidos,
        aviso_finalizacao,
        aviso_impdoc,
        aviso_log,
        aviso_problemas_status
    }
}
