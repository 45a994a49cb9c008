using System;
using System.IO;
using System.Threading;
using Draberix.Automacao.Teclado.Gertec.Drivers;
using Draberix.Framework.Core.Helpers;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Automacao.Teclado.Gertec
{
    /// <summary>
    /// Implementação da GT55TEC.
    /// </summary>
    [DraberixTestClassAttribute]
    public class GT55TEC : TEC, ITEC
    {
        /// <summary>
        /// Verifica se a DLL de comunicacao com POS GT55 Gertec existe.
        /// </summary>
        /// <param name="retornoTec">Retorno com as informacoes da verificacao da DLL.</param>
        private static void VerificaDll(out RetornoTEC retornoTec)
        {
            // Success sets Retorno to message 1. The callers in this class test Retorno.Codigo ==
            // 1, not the error list.
            retornoTec = new RetornoTEC();

            try
            {
                //Estrutura de pastas de nao colocar outra pasta devido o caminho da dll ser declarado manualmente.
                EstruturaPastas(true, "Gertec");

                /*
                 * Caso a caminho seja diferente do caminho padrão, o caminho da Dll tem que ser ajustado na classe Tec55.cs.
                 */
                var caminhoDll = System.IO.Directory.GetCurrentDirectory();
                caminhoDll += @"\DLL_TEC_55.dll";
                if (File.Exists(caminhoDll))
                {
                    retornoTec.Retorno = RetornoTEC.RetornaMensagem(1);
                }
                else
                {
                    retornoTec.Erros.Add(RetornoTEC.RetornaMensagem(8)); //O arquivo DLL_TEC_55.dll nao foi encontrado
                }
                EstruturaPastas(false, "Gertec");
            }
            catch (Exception)
            {
                // The restore in the try block is skipped when an exception is thrown, so it is
                // repeated here.
                EstruturaPastas(false, "Gertec");
                retornoTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retornoTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
        }

        /// <summary>
        /// Apaga uma quantidade de caracteres desde a posicao atual do cursor ate a extremidade dreita. 
        /// </summary>
        /// <param name="tamanho">Valor de repeticoes</param>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        private RetornoTEC ApagaLetra(int tamanho)
        {
            var retTec = new RetornoTEC();
            var resDll = 0;
            try
            {
                VerificaDll(out retTec);

                // Calls BackSpace tamanho times. Zero or a negative value sends nothing and
                // returns the VerificaDll result.
                if (retTec.Retorno.Codigo == 1)
                {
                    for (int i = 0; i < tamanho; i++)
                    {
                        //Estrutura de pastas de nao colocar outra pasta devido o caminho da dll ser declarado manualmente.
                        EstruturaPastas(true, "Gertec");
                        DelayTeclado();
                        resDll = Tec55.BackSpace();
                        // Each call replaces retTec, so only the last BackSpace result is
                        // returned, and earlier failures do not stop the loop.
                        TrataRetorno(resDll, out retTec);
                    }
                }
            }
            catch
            {
                retTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            EstruturaPastas(false, "Gertec");
            return retTec;
        }

        /// <summary>
        /// Realiza a exibicao de um caracter posicionado na possicao atual do cursor.
        /// </summary>
        /// <param name="texto">Caracter que sera exibido no display.</param>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        private RetornoTEC EscreveCaracter(string texto)
        {
            var retTec = new RetornoTEC();
            var resDll = 0;
            try
            {
                VerificaDll(out retTec);

                if (retTec.Retorno.Codigo == 1)
                {
                    // Accents are normalized before the chars are sent one by one.
                    texto = StringHelper.NormalizeAccentedChars(texto);
                    var caracteres = texto.ToCharArray();
                    // For longer text, each char goes through DispCh and only the last char's
                    // result is kept.
                    if (caracteres.Length > 1)
                    {
                        for (int i = 0; i < caracteres.Length; i++)
                        {
                            //Estrutura de pastas de nao colocar outra pasta devido o caminho da dll ser declarado manualmente.
                            EstruturaPastas(true, "Gertec");
                            DelayTeclado();
                            resDll = Tec55.DispCh(caracteres[i]);
                            TrataRetorno(resDll, out retTec);
                        }
                    }
                    else
                    {
                        // An empty string also takes this path. It waits 50 ms plus the busy-wait,
                        // and unlike the loop it does not set the folder structure first.
                        Thread.Sleep(50);
                        DelayTeclado();
                        resDll = Tec55.DispCh(texto.ToChar());
                        TrataRetorno(resDll, out retTec);
                    }



                }
            }
            catch
            {
                retTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            EstruturaPastas(false, "Gertec");
            return retTec;
        }

        /// <summary>
        /// Gera um delay entre os comandos.
        /// </summary>
        private void DelayTeclado()
        {
            int i = 0;
            while (i < VELOCIDADE_DISPLAY)
            {
                i++;
            }
            
        }
        /// <summary>
        /// Trata os retornos do POS pes GT55 da Gertec.
        /// </summary>
        /// <param name="retorno">Valor numerico de retorno.</param>
        /// <param name="retornoTeclado">Retorno do teclado tratado.</param>
        /// <returns>Valor de comparacao interno para caso algum cenario seja necessário realizar mais alguma configuração.</returns>
        public int TrataRetorno(int retorno, out RetornoTEC retornoTeclado)
        {
            // Only a driver return of 1 maps to success, and every other value maps to message 0.
            // Erros stays empty even on failure, and the method always returns 0.
            retornoTeclado = new RetornoTEC();
            retornoTeclado.Retorno = RetornoTEC.RetornaMensagem(0);
            switch (retorno)
            {
                case 0:
                    retornoTeclado.Retorno = RetornoTEC.RetornaMensagem(0);
                    break;
                case 1:
                    retornoTeclado.Retorno = RetornoTEC.RetornaMensagem(1);
                    break;
                default:
                    retornoTeclado.Retorno = RetornoTEC.RetornaMensagem(0);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Exibe uma determidano texto no ponto atual do cursor.
        /// </summary>
        /// <param name="texto">Texto que vai ser exibido.</param>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        public RetornoTEC ExibeTexto(string texto)
        {
            return EscreveCaracter(texto);
        }

        /// <summary>
        /// Posiciona no display do POS o texto na linha e coluna passado por parametro.
        /// </summary>
        /// <param name="texto">Text que vai ser exibido no display do POS.</param>
        /// <param name="linha">Linha que vai ser exibido o texto.</param>
        /// <param name="coluna">Coluna onde vai ser iniciada a exibicao do caracter.</param>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        public RetornoTEC ExibeTexto(string texto, int linha, int coluna)
        {
            var retTec = new RetornoTEC();
            try
            {
                VerificaDll(out retTec);
                if (retTec.Retorno.Codigo == 1)
                {

                    // PosicionaCursor clamps its own copy of the column. The column is clamped
                    // again here to size the text.
                    retTec = PosicionaCursor(linha, coluna);
                    if (coluna < 0)
                        coluna = 0;
                    else if (coluna >= 32)
                        coluna = 32;

                    // The text is cut so it ends at column 33. For example, column 30 with 10
                    // chars keeps 34 - 31 = 3 chars. A null text throws and lands in the catch.
                    if ((coluna + texto.Length) > 33)
                        texto = texto.Substring(0, 34 - (coluna +1));
                    if (retTec.Retorno.Codigo == 1)
                        retTec = EscreveCaracter(texto);
                }              
            }
            catch
            {
                retTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            return retTec;
        }

        /// <summary>
        /// Limpa o texto do POS POS GT55 da Gertec.
        /// </summary>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        public RetornoTEC Limpa()
        {
            var retTec = new RetornoTEC();
            var resDll = 0;
            try
            {
                VerificaDll(out retTec);

                if (retTec.Retorno.Codigo == 1)
                {
                    //Estrutura de pastas de nao colocar outra pasta devido o caminho da dll ser declarado manualmente.
                    EstruturaPastas(true, "Gertec");
                    DelayTeclado();
                    // One FormFeed call, whose return code alone decides the result.
                    resDll = Tec55.FormFeed();
                    TrataRetorno(resDll, out retTec);
                }
            }
            catch
            {
                retTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            EstruturaPastas(false, "Gertec");
            return retTec;
        }

        /// <summary>
        /// Elimina o texto da linha passada por parametro. Esse metodo simula a exclusao do texto de uma linha para o POS GT55
        /// da Gertec, pois o display do POS possui apenas uma linha.
        /// </summary>
        /// <param name="linha">Linha que o texto sera excluido.</param>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        public RetornoTEC Limpa(int linha)
        {
            var retTec = new RetornoTEC();
            try
            {
                VerificaDll(out retTec);

                if (retTec.Retorno.Codigo == 1)
                {
                    // Column 33 is clamped to 32 and reaches GoToXY as 33. Then one space is
                    // written and 33 backspaces follow, working back along the row.
                    retTec = PosicionaCursor(linha, 33);

                    if (retTec.Retorno.Codigo == 1)
                    {
                        retTec = ExibeTexto(" ");

                        if (retTec.Retorno.Codigo == 1)
                            retTec = ApagaLetra(33);
                    }
                }
            }
            catch
            {
                retTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            return retTec;
        }

        /// <summary>
        /// Posiciona o cursor em uma linha e coluna determiada por parametro.
        /// </summary>
        /// <param name="linha">Valor da linha.</param>
        /// <param name="coluna">Valor da coluna.</param>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        public RetornoTEC PosicionaCursor(int linha, int coluna)
        {
            var retTec = new RetornoTEC();
            var resDll = 0;
            try
            {
                VerificaDll(out retTec);

                if (retTec.Retorno.Codigo == 1)
                {
                    // The line is kept within 1..4 and the column within 0..32. GoToXY receives
                    // the line first and the column shifted to one-based, so column 0 is sent as
                    // 1.
                    if (linha <= 0)
                        linha = 1;
                    else if (linha >= 4)
                        linha = 4;

                    if (coluna < 0)
                        coluna = 0;
                    else if (coluna >= 32)
                        coluna = 32;

                    //Estrutura de pastas de nao colocar outra pasta devido o caminho da dll ser declarado manualmente.
                    EstruturaPastas(true, "Gertec");
                    DelayTeclado();
                    resDll = Tec55.GoToXY(linha, coluna + 1);
                    TrataRetorno(resDll, out retTec);
                }
            }
            catch
            {
                retTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            EstruturaPastas(false, "Gertec");
            return retTec;
        }

        /// <summary>
        /// Altera a velocidade do display conforme o valor passado por parametro.
        /// </summary>
        /// <param name="velocidade">Valor da velocidade em milesegundos. Caso o valor seja menor ou igual a zero é atribuido o valor 1.</param>
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC AlteraVelocidade(int velocidade)
        {
            try
            {
                // Zero or less becomes 1 here, where GT44TEC uses 100000. Positive values are
                // scaled by 100000 and overflow the same way above 21474.
                if (velocidade <= 0)
                    velocidade = 1;
                else
                    velocidade *= 100000;
            }
            catch
            {
                velocidade = 100000;
            }
            return AlteraVelocidadeDisp(velocidade);
        }

        /// <summary>
        /// Realiza a limpeza da tela.
        /// </summary>
        /// <returns>Instancia da classe de controle om informacoes do retorno.</returns>
        public RetornoTEC Backspace()
        {
            // One BackSpace call through ApagaLetra, sharing its folder handling and result rules.
            return ApagaLetra(1);
        }

        /// <summary>
        /// O redirecionamento USB é do teclado Smak; no Gertec não há o que redirecionar.
        /// </summary>
        public RetornoTEC RedirectUsbSmak()
        {
            RetornoTEC ret = new RetornoTEC();
            ret.Retorno = RetornoTEC.RetornaMensagem(1);
            return ret;
        }
    }
}
