/*
 * Turns numeric status codes into MensagemDual objects and groups them into a result with a main
 * return message, a list of errors and a warning. The static RetornaMensagem maps each known code
 * to its Portuguese text and echoes that code back. A code it does not know gets a generic text
 * and the Padrão code instead. An exception's text, if one is given, is appended to the message.
 * The constructor uses the same mapping to fill in its default Retorno and Aviso.
 */
using System;
using System.Collections.Generic;
using Draberix.Automacao.Dual.Enumerados;

namespace Draberix.Automacao.Dual
{
    /// <summary>
    /// Classe que controla os retornos de códigos e mensagens.
    /// Tipos de Retorno: Retorno def, retorno Erro e Retorno Aviso.
    /// </summary>
    public class RetornoDual
    {
        #region Retorno
        /// <summary>
        /// Builds the starting state: a default return message, an empty error list and a "no
        /// warning" message. Each of these is built through RetornaMensagem, so they follow the
        /// same mapping and fallback rules.
        /// </summary>
        public RetornoDual()
        {

            // Padrão is not one of the switch's case labels as written. Unless it has the same
            // value as one of them, this Retorno gets the fallback text "Retorno não
            // identificado." with code Padrão.
            this.Retorno = RetornoDual.RetornaMensagem((int)TipoRetornoDual.Padrão);
            // The list starts empty rather than null, so callers can add to Erros or enumerate it
            // at once without a null check.
            this.Erros = new List<MensagemDual>();
            // Ex_sem_aviso maps to "Sem aviso.", which makes the Aviso say explicitly that there
            // is no warning rather than leaving it null.
            this.Aviso = RetornoDual.RetornaMensagem((int)TipoRetornoDual.Ex_sem_aviso);
        }

        /// <summary>
        /// Public setters let callers replace any of the three values outright, including setting
        /// them to null after construction.
        /// </summary>
        public MensagemDual Retorno { get; set; }
        public List<MensagemDual> Erros { get; set; }
        public MensagemDual Aviso { get; set; }

        /// <summary>
        /// Shortcut for the common case with no exception. It passes null, so the exception-append
        /// step at the end of the main overload is skipped.
        /// </summary>
        public static MensagemDual RetornaMensagem(int cod)
        {
            return RetornaMensagem(cod, null);
        }

        /// <summary>
        /// Looks up the text for cod, sets Codigo from the outcome of that lookup, then optionally
        /// appends exc.Message. A fresh MensagemDual is created on every call, so changing a
        /// returned instance does not affect any other.
        /// </summary>
        public static MensagemDual RetornaMensagem(int cod, Exception exc)
        {
            var retorno = new MensagemDual();
            // Mensagem starts as null on purpose. If no case assigns it, it stays null, and that
            // is how the check after the switch detects an unknown code.
            retorno.Mensagem = null;
            retorno.Codigo = (int)TipoRetornoDual.Padrão;

            // The switch works on the raw int, so callers may pass any integer, not only a cast
            // TipoRetornoDual member. Since C# rejects duplicate case labels, each listed member
            // has a distinct value.
            switch (cod)
            {
                case (int)TipoRetornoDual.Ex_erro_impressor:
                    retorno.Mensagem = "Erro durante a execução.";
                    break;
                case (int)TipoRetornoDual.Sucesso:
                    retorno.Mensagem = "Operação realizada com sucesso.";
                    break;
                case (int)TipoRetornoDual.Ex_erro_dll:
                    retorno.Mensagem = "Erro do método.";
                    break;
                case (int)TipoRetornoDual.Texto_invalido:
                    retorno.Mensagem = "O texto não pode ser vazio ou nulo";
                    break;
                case (int)TipoRetornoDual.Codigo_invalido:
                    retorno.Mensagem = "O código não pode ser vazio ou nulo";
                    break;
                case (int)TipoRetornoDual.Ex_imp_off_line:
                    retorno.Mensagem = "Impressora off line.";
                    break;
                case (int)TipoRetornoDual.Imp_on_line:
                    retorno.Mensagem = "Impressora on line.";
                    break;
                case (int)TipoRetornoDual.Ok_papel:
                    retorno.Mensagem = "Papel ok.";
                    break;
                case (int)TipoRetornoDual.Sem_guilhotina:
                    retorno.Mensagem = "Guilhotina não detectada.";
                    break;
                case (int)TipoRetornoDual.Com_guilhotina:
                    retorno.Mensagem = "Guilhotina detectada.";
                    break;
                case (int)TipoRetornoDual.Tampa_termica_fechada:
                    retorno.Mensagem = "Tampa térmica fechada.";
                    break;
                case (int)TipoRetornoDual.Tampa_termica_aberta:
                    retorno.Mensagem = "Tampa térmica aberta.";
                    break;
                case (int)TipoRetornoDual.Ok_gaveta:
                    retorno.Mensagem = "Gaveta conectada.";
                    break;
                case (int)TipoRetornoDual.Erro_gaveta:
                    retorno.Mensagem = "Gaveta desconectada.";
                    break;
                case (int)TipoRetornoDual.Ex_metodo_inv:
                    retorno.Mensagem = "Método não executado, parâmetro inválido.";
                    break;
                case (int)TipoRetornoDual.Ex_imp_sem_papel:
                    retorno.Mensagem = "Impressora sem papel.";
                    break;
                case (int)TipoRetornoDual.Ex_generico:
                    retorno.Mensagem = "Erro genérico.";
                    break;
                case (int)TipoRetornoDual.Ex_sem_chave:
                    retorno.Mensagem = "A chave ou valor no arquivo do registro(registry) não foi encontrada.";
                    break;
                case (int)TipoRetornoDual.Ex_lin_col_inv:
                    retorno.Mensagem = "Linhas e colunas inválidas.";
                    break;
                case (int)TipoRetornoDual.Ex_atu_chave:
                    retorno.Mensagem = "Erro de atualização de chave.";
                    break;
                case (int)TipoRetornoDual.Sem_posicao_autenticacao:
                    retorno.Mensagem = "Documento não esta na posicão para autenticacão.";
                    break;
                case (int)TipoRetornoDual.Ex_maximo_qrcode:
                    retorno.Mensagem = "Código para impressão de qrcode deve conter no maximo 700 caracteres";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_invalido:
                    retorno.Mensagem = "Tipo de código de barras fora do padrão";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_ean13_invalido:
                    retorno.Mensagem = "Código de barras EAN13 deve conter exatamente 12 caracteres somente numéricos";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_ean8_invalido:
                    retorno.Mensagem = "Código de barras EAN8 deve conter exatamente 7 caracteres somente numéricos";
                    break;
                case (int)TipoRetornoDual.Ex_arquivo_nao_encontrado:
                    retorno.Mensagem = "Arquivo de texto não encontrado ou sem permissão";
                    break;
                case (int)TipoRetornoDual.Ex_imp_off_line_papel_tampa:
                    retorno.Mensagem = "Impressora desligada, fim do papel ou tampa aberta";
                    break;
                case (int)TipoRetornoDual.Ex_imp_barra_vertical:
                    retorno.Mensagem = "Impressora não imprime código de barras vertical";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_39_93_invalido:
                    retorno.Mensagem = "Código de barras CODE39 E CODE93 devem conter somente caracteres alphanuméricos e os seguintes caracteres '/', '-', '.', ' ', '%', '+', '$'";
                    break;
                case (int)TipoRetornoDual.Ex_nao_suportado:
                    retorno.Mensagem = "Comando não suportado";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_128_invalido:
                    retorno.Mensagem = "Código de barras CODE128 deve conter até 20 caracteres";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_93_invalido:
                    retorno.Mensagem = "Código de barras CODE93 deve conter até 24 caracteres";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_39_invalido:
                    retorno.Mensagem = "Código de barras CODE39 deve conter até 15 caracteres";
                    break;
                case (int)TipoRetornoDual.Ok_gaveta_aberta:
                    retorno.Mensagem = "Gaveta aberta";
                    break;
                case (int)TipoRetornoDual.Ok_gaveta_fechada:
                    retorno.Mensagem = "Gaveta fechada";
                    break;
                case (int)TipoRetornoDual.Ex_erro_qrcode:
                    retorno.Mensagem = "Erro na impressão do QrCode";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_barra_93_curto:
                    retorno.Mensagem = "Código de barras CODE93 deve conter até 9 caracteres";
                    break;
                case (int)TipoRetornoDual.Ex_guilhotina_habilitada:
                    retorno.Mensagem = "Guilhotina habilitada";
                    break;
                case (int)TipoRetornoDual.Ex_guilhotina_desabilitada:
                    retorno.Mensagem = "Guilhotina desabilitada";
                    break;
                case (int)TipoRetornoDual.Ex_imp_dll_fabricante_nao_encontrada:
                    retorno.Mensagem = "Não foi possível encontrar a DLL do fabricante.";
                    break;
                // This is the text the constructor places in Aviso by default.
                case (int)TipoRetornoDual.Ex_sem_aviso:
                    retorno.Mensagem = "Sem aviso.";
                    break;
                case (int)TipoRetornoDual.Aviso_poucapapel:
                    retorno.Mensagem = "Papel acabando.";
                    break;
                case (int)TipoRetornoDual.Aviso_bateriafraca:
                    retorno.Mensagem = "Bateria fraca.";
                    break;
                case (int)TipoRetornoDual.Ok_imp_erro_comunicacao:
                    retorno.Mensagem = "Impressora desligada ou sem comunicação.";
                    break;
                case (int)TipoRetornoDual.Ok_imp_dll_fabricante_encontrada:
                    retorno.Mensagem = "DLL do fabricante encontrada";
                    break;
                case (int)TipoRetornoDual.Ok_imp_com_energia:
                    retorno.Mensagem = "Impressora ligada.";
                    break;
                case (int)TipoRetornoDual.Ex_codigo_status_inv:
                    retorno.Mensagem = "Código de status não catalogado.";
                    break;
                case (int)TipoRetornoDual.Ok_pagina_verificada:
                    retorno.Mensagem = "Verificacão de impressão de documento ok.";
                    break;
                // An unmatched code leaves Mensagem null, which routes it into the fallback branch
                // below.
                default:
                    break;
            }

            // Every case above assigns a non-empty literal, so this branch runs only for a code
            // that matches no case label.
            if (String.IsNullOrEmpty(retorno.Mensagem))
            {
                retorno.Mensagem = "Retorno não identificado.";
                // Codigo is set to Padrão here, so an unrecognized input value is never passed
                // back to the caller as if it were a valid code.
                retorno.Codigo = (int)TipoRetornoDual.Padrão;
            }
            else
            {
                // A recognized code is echoed back unchanged. For example, passing
                // (int)TipoRetornoDual.Sucesso yields that same value in Codigo, with "Operação
                // realizada com sucesso." as the text.
                retorno.Codigo = cod;
            }

            // The exception text is added only when an exception is given and its Message is
            // non-empty. A null exc, or one with an empty message, leaves the looked-up text as it
            // is.
            if (exc != null && !String.IsNullOrEmpty(exc.Message))
            {
                // The exception text is joined directly with no separator. For example, the text
                // "Erro genérico." plus an exception message "Timeout" becomes "Erro
                // genérico.Timeout". This also applies to the fallback text for an unknown code.
                retorno.Mensagem += exc.Message;
            }

            // The result always has a non-empty Mensagem and a Codigo that is either the input
            // code or Padrão.
            return retorno;
        }
        #endregion
    }
}
