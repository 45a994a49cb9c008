using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Automacao.Teclado.Gertec
{
    /// <summary>
    /// Implementação da GT44TEC.
    /// </summary>
    [DraberixTestClassAttribute]  
    public class GT44TEC : TEC, ITEC
    {
        private const int ENDERECO = 0x60;
        private const byte COLUNA = 0X00;
        private const int LINHA1 = 0x01;

        /// <summary>
        /// Envia os comandos necessarios para interagir com o visor do POS. os quais serao usados por todos os meotodos da
        /// classe.
        /// </summary>
        /// <param name="caracter">Caracter e/ou comando a ser processado.</param>
        /// <returns>True: Caso tenha realizado a execucao dos comandos com sucesso. False: Caso nao tenha alguma excecao.</returns>
        private bool EnviaComando(byte caracter)
        {
            var retorno = false;
            try
            {
                //Estrutura de pastas de nao colocar outra pasta devido o caminho da dll ser declarado manualmente.
                EstruturaPastas(true, "Gertec");
                // The value read is discarded. Only the order of read, write and pause matters
                // here.
                Inpout32.Ler(0x64);
                Inpout32.Escrever(ENDERECO, caracter);
                DelayTeclado();
                retorno = true;
            }
            catch
            {
                retorno = false;
            }
            // Runs after both success and failure, so the folder change made above is undone
            // before returning.
            EstruturaPastas(false, "Gertec");  
            return retorno;
        }

        /// <summary>
        /// Gera um delay entre os comandos.
        /// </summary>
        private void DelayTeclado()
        {
            // Busy-wait of VELOCIDADE_DISPLAY iterations. It keeps the thread busy rather than
            // sleeping, and zero or a negative value means no pause.
            int i = 0;
            while (i < VELOCIDADE_DISPLAY)
            {
                i++;
            }

        }

        /// <summary>
        /// Exibe a mensagens no display dos pos Gertec de diferentes linhas e colunas, conforme os parametros passados. 
        /// Os comandos e regras sao especificos para os terminais que o display tem 4 linhas e 40 caracteres por linha.
        /// </summary>
        /// <param name="texto">Texto que ira paraprocessar e posicionar no Display dos POS Gertec, que possuem as especificacoes diferciadas.</param>
        /// <param name="linha">Linha na qual o texto sera exibido.</param>
        /// <param name="index">Coluna da linha na qual o texto sera exibido.</param>
        /// <param name="posicionaCursorAuto">True: realiza o parametro e/ou ajuste do posicionamento do cursor, quando esta
        /// sendo chamado por outro metodo. False: processa somente a exibicao do texto, quando eh chama externamente.</param>
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        private RetornoTEC ExibeTexto(string texto, int linha, int index, bool posicionaCursorAuto)
        {
            var retorno = new RetornoTEC();
            try
            {
                // If either driver file is missing, nothing is sent and retorno carries the error
                // set by VerificaDll.
                VerificaDll(out retorno);

                if (retorno.Erros.Count == 0)
                {
                    // The column arrives zero-based and is shifted by one before AlterarColuna and
                    // FormataString see it, so column 0 becomes 1.
                    index++;
                    AlterarColuna(ref index);
                    texto = FormataString(texto, index);        
                    // Each char is cast to a byte, so a char above U+00FF keeps only its low byte.
                    List<byte> bytes = texto.Select(t => (byte) t).ToList();

                    // With empty text nothing is sent, and the result from VerificaDll is returned
                    // as it stands.
                    if (bytes.Any())
                    {
                        AlterarLinha(ref linha);
                        retorno = new RetornoTEC();


                        // Only the positioned overload moves the cursor. Here index has already
                        // passed through AlterarColuna and passes through it again inside
                        // MovimentaCursor.
                        if (posicionaCursorAuto)
                            retorno = MovimentaCursor(linha, index, true);
                        
                        if (retorno.Erros.Count == 0)
                        {
                            retorno = new RetornoTEC();
                            // The text bytes are sent between 0xFB and 0xFC. If 0xFB fails,
                            // nothing else is sent and the result holds neither a message nor an
                            // error.
                            if (EnviaComando(0xFB))
                            {
                                // Any stops at the first byte that fails, so the rest of the text
                                // is not sent.
                                if (bytes.Any(b => !EnviaComando(b)))
                                    retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));

                                // 0xFC is still sent after a failed byte. Success is set only when
                                // it and every text byte went through.
                                if (EnviaComando(0xFC))
                                {
                                    if (retorno.Erros.Count == 0)
                                        retorno.Retorno = RetornoTEC.RetornaMensagem(1);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                retorno.Retorno = RetornoTEC.RetornaMensagem(0);
                retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            return retorno;
        }

        /// <summary>
        /// Realiza dois tratamentos de validacao do posicionamento do cursor. Que sao, caso o parametro "linha" que
        /// esta sendo atribuido é menor que 1 ou maior que 4 eh atribuido as extremidades maximo ou minimo. O outro
        /// tratamento é de caso o parametro "metodoLocal" for TRUE, sera executado o metodo AlterarColuna, caso o parametro seja
        /// FALSE sera executado uma logica quando o parametro "index" for menor que 1 eh atribuido o valor 1, caso seja maior que
        /// 39 e atribuido o valor 40, caso contrario é atualizado o valor de index mais 1.
        /// Após essas etapas é realizado o posicionamendo do cursor conforme os parametrso atribautos.
        /// </summary>
        /// <param name="linha">Linha da posicao do cursor.</param>
        /// <param name="index">Coluna da linha do cursor.</param>
        private RetornoTEC MovimentaCursor(int linha, int index, bool metodoLocal)
        {
            var retorno = new RetornoTEC();
            var status = true;
            try
            {
                VerificaDll(out retorno);     
                if (retorno.Erros.Count == 0)
                {
                    AlterarLinha(ref linha);
                    if (metodoLocal)
                    {
                        AlterarColuna(ref index);
                    }
                    else
                    {

                        // Public callers pass a zero-based column, which is shifted by one and
                        // kept within 1..40. For example, -3 becomes 1, 0 becomes 1, 39 becomes 40
                        // and 45 becomes 40.
                        index++;
                        if (index <= 0)
                            index = 1;
                        else if (index > 39)
                            index = 40;
                    }

                    retorno = new RetornoTEC();
                    // The bytes go out as 0xD6, then column, then line. The byte cast keeps only
                    // the low byte, so both values must already be clamped. &= does not
                    // short-circuit, so all three bytes are sent even after one fails.
                    status &= EnviaComando(0xD6);
                    status &= EnviaComando((byte)index);
                    status &= EnviaComando((byte)linha);

                    // On failure the result has neither an error entry nor a success message.
                    if (status)
                        retorno.Retorno = RetornoTEC.RetornaMensagem(1);
                }         
            }
            catch
            {
                retorno.Retorno = RetornoTEC.RetornaMensagem(0);
                retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            return retorno;
        }

        /// <summary>
        /// Verifica se existe a dll Inpout32 no caminho conforme o diretorio real. 
        /// </summary>
        /// <param name="retornoTec">Retorno com as informacoes do processamento do metodo. caso a  dll inpout32 tenha sido
        /// encontrado o atributo Retorno.Status igual a 1, caso contrario fica igual a 0.</param>
        private static void VerificaDll(out RetornoTEC retornoTec)
        {
            retornoTec = new RetornoTEC();

            try
            {
                //Estrutura de pastas de nao colocar outra pasta devido o caminho da dll ser declarado manualmente.
                EstruturaPastas(true, "Gertec");
                // Looks in the current working directory as left by EstruturaPastas(true, ...),
                // not in the folder named in the DllImport path.
                var caminhoDll = System.IO.Directory.GetCurrentDirectory();
                caminhoDll += @"\Inpout32.dll";
                if (System.IO.File.Exists(caminhoDll))
                {
                    // Both Inpout32.dll and Inpoutx64.dll must be present. Replace changes every
                    // occurrence in the full path, not only in the file name.
                    caminhoDll = caminhoDll.Replace("Inpout32", "Inpoutx64");
                    if (System.IO.File.Exists(caminhoDll))
                    {
                        retornoTec.Retorno = RetornoTEC.RetornaMensagem(1);
                    }
                    else
                    {
                        retornoTec.Erros.Add(RetornoTEC.RetornaMensagem(4)); //O Aruivo Inpoutx64.Dll nao foi encontrado.
                    }
                }
                else
                {
                    retornoTec.Erros.Add(RetornoTEC.RetornaMensagem(3)); //O arquivo Inpout32.Dll nao foi encontrado.            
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
        /// Exibe a informacao que foi passada por parametro no visor do POS.
        /// </summary>
        /// <param name="texto">Texto que sera exibido no visor dos terminais de pagamentos Gertec GT44.</param>        
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC ExibeTexto(string texto)
        {
            return ExibeTexto(texto, 0x01, 0x00, false);
        }

        /// <summary>
        /// Exibe a informacao e posiciona o cursor eme determinada coluna e linha.
        /// </summary>
        /// <param name="texto">Texto que sera exibido no visor dos terminais de pagamentos Gertec GT44.</param>
        /// <param name="linha">Linha que o texto exibido estara posicionado.</param>
        /// <param name="coluna">Coluna que o texto exibido estara posicionado.</param>
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC ExibeTexto(string texto, int linha, int coluna)
        {
            return ExibeTexto(texto, linha, coluna, true);
        }

        /// <summary>
        /// Realiza a limpeza de todo o visor do POS.
        /// </summary>        
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC Limpa()
        {
            var retorno = new RetornoTEC();
            try
            {
                VerificaDll(out retorno);

                // The result of EnviaComando is not checked, so the returned status comes only
                // from VerificaDll.
                if (retorno.Erros.Count == 0)
                    EnviaComando(0xD4);
            }
            catch
            {
                retorno.Retorno = RetornoTEC.RetornaMensagem(0);
                retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }             
            return retorno;
        }

        /// <summary>
        /// Limpa uma determinada linha do display do POS.
        /// </summary>
        /// <param name="linha">Valor da linha que sera limpa.</param>
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC Limpa(int linha)
        {
            var retorno = new RetornoTEC();
            var status = true; 

            try
            {
                VerificaDll(out retorno);

                if (retorno.Erros.Count == 0)
                {
                    retorno = new RetornoTEC();

                    AlterarLinha(ref linha);

                    // Moves to column 0 of the line, overwrites it with spaces, then moves back to
                    // the line start so later text begins there.
                    retorno = MovimentaCursor(linha, 00, true);
                    if (retorno.Erros.Count == 0)
                    {
                        retorno = new RetornoTEC();
                        if (EnviaComando(0xFB))
                        {
                            // The loop sends 41 spaces (0 through 40) and stops at the first byte
                            // that fails.
                            for (int i = 00; i <= 40; i++)
                            {
                                status &= EnviaComando(0x20); //Envia o codigo do carecter vazio para apagar.
                                if (!status)
                                {
                                    break;
                                }
                            }

                            status &= EnviaComando(0xFC);
                            retorno = MovimentaCursor(linha, 00, true);
                            // Success needs every byte and the second move to succeed. If 0xFB
                            // fails, the empty result created above is returned.
                            if (status && retorno.Erros.Count == 0)
                                retorno = new RetornoTEC() { Retorno = RetornoTEC.RetornaMensagem(1) };
                        }
                    }
                }

            }
            catch
            {
                retorno.Retorno = RetornoTEC.RetornaMensagem(0);
                retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }
            return retorno;
        }

        /// <summary>
        /// Realiza a movimentacao de uma casa para esquerda sobreescrevendo o caracter da tela com um caracter vazio.
        /// </summary>        
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC Backspace()
        {
            var retornoTec = new RetornoTEC();
            try
            {
                var status = true;

                VerificaDll(out retornoTec);

                if (retornoTec.Erros.Count == 0)
                {
                    retornoTec = new RetornoTEC();
                    // All four bytes are sent even if one fails. An error is added only when one
                    // of the first three fails, and the final 0xFC alone can still block the
                    // success message.
                    status &= EnviaComando(0xFB);
                    status &= EnviaComando(0xFC);
                    status &= EnviaComando(0xD2);
                    if (!status)
                        retornoTec.Erros.Add(RetornoTEC.RetornaMensagem(2));

                    status &= EnviaComando(0xFC);
                    if (status)
                        retornoTec.Retorno = RetornoTEC.RetornaMensagem(1);
                }
            }
            catch
            {
                retornoTec.Retorno = RetornoTEC.RetornaMensagem(0);
                retornoTec.Erros.Add(RetornoTEC.RetornaMensagem(2));
            }             
            return retornoTec;
        }

        /// <summary>
        /// Posiciona o cursor em uma determinad linha e/ou coluna.
        /// </summary>
        /// <param name="linha">Linha que o cursor sera posicionado.</param>
        /// <param name="coluna">Coluna que o cursor sera posicionado.</param>
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC PosicionaCursor(int linha, int coluna)
        {
            return MovimentaCursor(linha, coluna, false);
        }

        /// <summary>
        /// Altera a velocidade do display conforme o valor passado por parametro.
        /// </summary>
        /// <param name="velocidade">Valor da velocidade em milesegundos. Caso o valor seja menor ou igual a zero é atribuido o valor padrao.</param>
        /// <returns>Uma instancia da classe RetornoTEC com as informecoes de processamento. Caso a implementacao do metodo
        /// tenha sido realiza com sucesso o atributo status tem que ter o valor de 1.</returns>
        public RetornoTEC AlteraVelocidade(int velocidade)
        {
            // These two bytes are sent before the value is checked, and their results are ignored.
            EnviaComando(0xFC);
            EnviaComando(0xE5);
            try
            {
                // The value is scaled into the busy-wait count, so 3 becomes 300000, and zero or
                // less uses 100000. Values above 21474 overflow int and, unless compiled as
                // checked, wrap instead of reaching the catch.
                if (velocidade <= 0)
                    velocidade = 100000;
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
