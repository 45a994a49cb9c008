using System;
using System.Collections.Generic;

namespace ZENNETOR
{
    //Classe com Propriedades e métodos Genericos do Sistema.
    public class DLL_Logs
    {
        //Variáveis Privadas
        private static Draberix.Log_Events.LogEvents Log = new Draberix.Log_Events.LogEvents();

        //Método construtor da Classe DLL_Logs
        public DLL_Logs()
        {
        }

        //Variaveis de erros ocorridos.
        private static string MensagensErros = "";

        /// <summary>
        /// Adiciona uma mensagem na variavel publica MensagensErros.
        /// </summary>
        /// <param name="MSGErro">Mensagem de erro para adicionar em uma variavel</param>
        static public void AddErro(string MSGErro)
        {

            //Verifica se a mensagem já existe
            if (MensagensErros.IndexOf(MSGErro) == -1)
            {
                // Strips one trailing newline so the "\n" appended below does not leave a blank
                // line; the empty check stops an index of -1.
                if ((MSGErro != "") && (MSGErro[MSGErro.Length - 1] == '\n'))
                {
                    MSGErro = MSGErro.Remove(MSGErro.Length - 1, 1);
                }
                // The duplicate check above is a substring search, so a message already contained
                // in a longer one is not added again.
                MensagensErros += MSGErro + "\n";
            }

            // Normalises to CRLF after every call; "\r" is removed first so existing "\r\n" pairs
            // do not become "\r\r\n".
            MensagensErros = MensagensErros.Replace("\r", "");
            MensagensErros = MensagensErros.Replace("\n", "\r\n");

            // Logged even when the text was a duplicate and not stored, so the log can hold
            // repeats the collected text lacks.
            Log.Save(MSGErro);
        }

        /// <summary>
        /// Returns the collected messages and clears them, so a second call returns "" until new
        /// errors arrive; whitespace-only content also returns "".
        /// </summary>
        static public string ITReturn()
        {

            string Ret = "";
            if (MensagensErros.Trim() != "")
            {
                Ret = MensagensErros;
            }

            MensagensErros = "";

            return Ret;
        }
    }
}
