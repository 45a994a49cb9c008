using System;
using System.IO;
using System.IO.Pipes;
using System.Security;
using System.Text;


namespace Draberix.Automacao.Balanca.ToledoExe
{
    class Program
    {
        private const int OPCAO_ESCRITA = 1;
        private const int VELOCIDADE = 0;
        private const int BITDADOS = 0;
        private const int PARIDADE = 2;

        /// <summary>
        /// Lets the catch below also receive corrupted-state exceptions, such as access violations
        /// raised inside the native driver.
        /// </summary>
        [SecurityCritical()]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += UnhandledException;

            using (NamedPipeServerStream stream = new NamedPipeServerStream("Draberix.Automacao.Toledo.Exe", PipeDirection.Out))
            {
                // Blocks until the client connects, before the scale port is opened.
                stream.WaitForConnection();

                decimal peso = 0;
                try
                {
                    // The serial port number; a missing or non-numeric argument throws, and the
                    // client receives 0.
                    string porta = args[0];

                    //Declaração do StringBuilder que será passado como referência no método PegaPeso.
                    //Onde, após executar o método, a DLL irá alocar a String referente ao peso da balança no parametro do StringBuilder.
                    StringBuilder sbTest = new StringBuilder();

                    //Método responsável por abrir a porta serial no qual a Balança está configurada.
                    P05.AbrePorta(int.Parse(porta), VELOCIDADE, BITDADOS, PARIDADE);

                    int count = 0;
                    int ret = 0;

                    DateTime dTimeout = DateTime.Now;
            
                    // Ends after 15 attempts or 3 seconds, whichever comes first.
                    while (count < 15)
                    {
                        //Timeout de 3 segundos.
                        if (DateTime.Now.Subtract(dTimeout).TotalSeconds >= 3)
                            break;

                        ret = P05.PegaPeso(OPCAO_ESCRITA, sbTest, null);

                        decimal dTest = 0.0M;

                        //Essa função "TryParse" retorna verdadeiro ou falso, onde caso retornar "true", significa que a conversão foi feita com sucesso.
                        decimal.TryParse(sbTest.ToString(), out dTest);

                        // Zero, negative or unparsable text counts as no reading, leaving the
                        // weight at 0.
                        if (dTest > 0)
                        {
                            peso = decimal.Parse(sbTest.ToString());
                            break;
                        }

                        count++;
                        System.Threading.Thread.Sleep(100);
                    }

                    // Uses the unit from the last call only; 1 means grams, so 1500 becomes 1.5
                    // kg.
                    if (ret == 1)
                    {
                        peso = peso / 1000;
                    }

                    //Método responsável por fechar a porta serial no qual a Balança está configurada. Esse método deve ser executado obrigatoriamente quando
                    //encerrar a aplicação.
                    P05.FechaPorta();
                }
                catch
                {
                    using (StreamWriter sw = new StreamWriter(stream))
                    {
                        sw.AutoFlush = true;
                        //Escrevendo um texto para o Stream. O método é aceito e igual ao Console.WriteLine, podendo passar a string ou concatenar e mais objetos para string.
                        sw.WriteLine(peso);
                        stream.Close();
                    }
                }
                finally
                {
                    // Runs on every path, so the client always gets one line with the weight, or 0
                    // when nothing was read.
                    if (stream.IsConnected)
                    using (StreamWriter sw = new StreamWriter(stream))
                    {
                        sw.AutoFlush = true;
                        //Escrevendo um texto para o Stream. O método é aceito e igual ao Console.WriteLine, podendo passar a string ou concatenar e mais objetos para string.
                        sw.WriteLine(peso);
                        stream.Close();
                    }                   
                }

            }

            
            
        }

        [SecurityCritical()]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
        }


    }
}
