using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.Core.Helpers;
using System.IO;

namespace Draberix.Automacao.Teclado
{
    /// <summary>
    /// Classe que representa uma mensagem de retorno
    /// </summary>
    public class MensagemTEC
    {
        /// <summary>
        /// Codigo do retorno
        /// </summary>
        public Int32 Codigo { get; set; }

        /// <summary>
        /// Mensagem de saída.
        /// </summary>
        public String Mensagem { get; set; }
    }

    /// <summary>
    /// Classe que define o Retorno do Teclado.
    /// </summary>
    public class RetornoTEC
    {
        /// <summary>
        /// Mensagem de Retorno do Método.
        /// </summary>
        public MensagemTEC Retorno { get; set; }

        /// <summary>
        /// Possiveis erros ocorridos durante a execução.
        /// </summary>
        public List<MensagemTEC> Erros { get; set; }

        /// <summary>
        /// Construtor inicial da classe.
        /// </summary>
        public RetornoTEC()
        {
            // A new result starts at code 0, the execution-error message, so callers must set code
            // 1 explicitly on success.
            Retorno = RetornoTEC.RetornaMensagem(0);
            Erros = new List<MensagemTEC>();
        }

        /// <summary>
        /// Retorna mensagem .
        /// </summary>
        /// <param name="cod">Código de Retorno</param>
        /// <returns>Mensagem do Retorno</returns>
        public static MensagemTEC RetornaMensagem(Int32 cod)
        {
            return RetornaMensagem(cod, null);
        }

        /// <summary>
        /// Retorna mensagem .
        /// </summary>
        /// <param name="cod">Código de Retorno</param>
        /// <param name="exc">Exceção ocorrida.</param>
        /// <returns>Mensagem do Retorno</returns>
        public static MensagemTEC RetornaMensagem(Int32 cod, Exception exc)
        {
            MensagemTEC msg = new MensagemTEC();

            switch (cod)
            {
                case 0:
                    msg.Mensagem = "Erro durante a execução.";
                    break;
                case 1:
                    msg.Mensagem = "Operação realizada com sucesso.";
                    break;
                case 2:
                    msg.Mensagem = "Erro do Método.";
                    break;
                case 3:
                    msg.Mensagem = "Não foi possível encontrar a DLL Inpout32.";
                    break;
                case 4:
                    msg.Mensagem = "Não foi possível encontrar a DLL Inpout64.";
                    break;
                case 5:
                    msg.Mensagem = "Não foi possível estabelecer comunicação com o teclado.";
                    break;
                case 6:
                    msg.Mensagem = "Sem aviso.";
                    break;
                case 7:
                    msg.Mensagem = "Não foi possível encontrar a DLL sk_access.";
                    break;
                case 8:
                    msg.Mensagem = "Não foi possível encontrar a DLL DLL_TEC_55.";
                    break;
                default:
                    msg.Mensagem = "Erro não identificado.";
                    break;
            }
            if (string.IsNullOrEmpty(msg.Mensagem))
            {
                msg.Mensagem = "Retorno não identificado.";
                msg.Codigo = -1;
            }
            else
            {
                // Any code, including one outside the known list, is kept as given and gets the
                // generic "unidentified" text.
                msg.Codigo = cod;
            }

            if (exc != null && !string.IsNullOrEmpty(exc.Message))
            {
                // The exception text is appended straight after the standard message, with no
                // separator.
                msg.Mensagem += exc.Message;
            }

            return msg;
        }
    }

    /// <summary>
    /// Inteface de comunicação com o teclado
    /// </summary>
    public interface ITEC
    {
        RetornoTEC ExibeTexto(String texto);
        RetornoTEC ExibeTexto(String texto, Int32 linha, Int32 indice);
        RetornoTEC Limpa();
        RetornoTEC Limpa(Int32 linha);
        RetornoTEC PosicionaCursor(Int32 linha, Int32 indice);
        RetornoTEC Backspace();
        RetornoTEC AlteraVelocidade(Int32 velocidade);
        RetornoTEC RedirectUsbSmak();
    }

    /// <summary>
    /// Classe TEC
    /// </summary>
    public class TEC
    {
        #region Variáveis e Constantes da Classe

        private const Int32 LINHA1 = 1;
        private const Int32 LINHA2 = 2;
        
        /// <summary>
        /// Variavel que representa a velocidade de envio de comandos ao display.
        /// </summary>
        public Int32 VELOCIDADE_DISPLAY = 0;

        #endregion

        #region Métodos da Classe

        /// <summary>
        /// Método que permite alterar a velocidade de exibição de texto no teclado.
        /// </summary>
        /// <param name="velocidade">velocidade desejada.</param>
        /// <returns>Retorno dos processos de alteração.</returns>
        public RetornoTEC AlteraVelocidadeDisp(Int32 velocidade)
        {
            RetornoTEC ret = new RetornoTEC();
            ret.Retorno = RetornoTEC.RetornaMensagem(1);
            // Zero or negative leaves the current speed unchanged and reports code 0, with code 2
            // added to Erros.
            if (velocidade > 0)
                VELOCIDADE_DISPLAY = velocidade;
            else
            {
                ret.Retorno = RetornoTEC.RetornaMensagem(0);
                ret.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            return ret;
        }

        /// <summary>
        /// Rotina que valida as linhas do display.
        /// </summary>
        /// <param name="linha">Valor da linha.</param>
        public void AlterarLinha(ref Int32 linha)
        {
           // Keeps the line within the display's two lines; anything below 1 becomes 1 and
           // anything above 2 becomes 2.
           if(linha < LINHA1)
               linha = LINHA1;
           else if (linha > LINHA2)
               linha = LINHA2;
        }

        /// <summary>
        /// Rotina que valida as colunas do display de acordo com o tamanho da linha.
        /// </summary>
        /// <param name="index">Coluna escolhida.</param>
        public void AlterarColuna(ref Int32 index)
        {
            // Keeps the column within 1 to 40, the display's line width.
            if (index < 1)
                index = 1;
            else if (index > 40)
                index = 40;
        }

        /// <summary>
        /// Rotina que formata a string para exibição no display.
        /// </summary>
        /// <param name="texto">Texto.</param>
        /// <param name="index">Coluna inicial do texto.</param>
        /// <returns>Texto ajustado.</returns>
        public String FormataString(String texto, Int32 index)
        {
            // Null or empty text goes through AsString before Length is read below.
            if(String.IsNullOrEmpty(texto))
                texto = texto.AsString();

            if(texto.Length > 40)
                texto = texto.Substring(0, 40);

            // Text is cut so it ends at column 40: at column 35, 41 - 35 = 6 characters remain. An
            // index of zero or less skips this, and only the 40-character cap applies.
            if(index > 0)
            {
                Int32 total = 41;
                total -= index;
                if (texto.Length >= total)
                    texto = texto.Substring(0, total);
            }

            // Accents are replaced only after the text has been cut to length.
            return StringHelper.NormalizeAccentedChars(texto);
        }

        /// <summary>
        /// Rotina que estrutura os caminhos dos diretórios.
        /// </summary>
        /// <param name="inicio">Estruturação do diretório para inicio ou fim das chamadas.</param>
        /// <param name="marca">Marca do teclado a ser utilizado.</param>
        public static void EstruturaPastas(Boolean inicio, String marca)
        {
            
            // This changes the current directory for the whole process, not just this call.
            String dir = Directory.GetCurrentDirectory();
                       string teste = "\\Drivers\\Teclado\\" + marca;
            try
            {
                if (inicio)
                {
                    // The process enters the brand's folder only when the path has no "\Drivers"
                    // yet, so repeated start calls don't nest folders.
                    if (!dir.Contains("\\Drivers"))
                        Directory.SetCurrentDirectory(dir + teste);
                    
                }
                else
                    Directory.SetCurrentDirectory(dir.Replace(teste, ""));
                
            }
            catch
            {
                // On failure, the brand suffix is stripped if present so the process leaves the
                // driver folder; the exception is not rethrown.
                if (Directory.GetCurrentDirectory().Contains(teste))
                {
                    dir = Directory.GetCurrentDirectory().Replace(teste, "");
                    Directory.SetCurrentDirectory(dir);
                }
            }
        }

        #endregion
    } 
}
