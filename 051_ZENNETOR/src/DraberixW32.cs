using System;
using System.Runtime.InteropServices;

namespace ZENNETOR
{
    /// <summary>
    /// P/Invoke bindings for the native libraries below; each DLL must be found on the DLL search
    /// path at first call, or that call throws.
    /// </summary>
    public class DraberixW32
    {
        /// <summary>
        /// Library names used by all DllImport attributes in this class.
        /// </summary>
        private const string dllW32 = "DraberixW32.dll";
        private const string dllWinIO = "WinIo.dll";
        private const string dllInpout32 = "Inpout32.dll";
        /// <summary>
        /// Altera a resolução de tela para 800x600
        /// </summary>
        /// <returns>Retorna se está resolução existe</returns>
        [DllImport(dllW32, EntryPoint = "Resolucao800x600")]
        public static extern bool Resolucao800x600();

        /// <summary>
        /// Ajusta a hora do computador.
        /// </summary>
        /// <param name="DataHora">Envia a data(00/00/0000) e hora(00:00:00) no formato mascarado para acerto da data e hora do computador</param>
        [DllImport(dllW32, EntryPoint = "HoraCerta")]
        public static extern bool HoraCerta(string DataHora);

        //Classe para conexão com os duais cynotra (Ex: ITW32/ITR32)
        public class Dual
        {
            /// <summary>
            /// Imprime o texto no Dual(Ex: Dual Extendido).
            /// </summary>
            /// <param name="strTexto">O texto para imprimir(Sem \r\n)</param>
            /// <param name="Porta">O nome da porta para comunicar com o dual</param>
            /// <returns>Sucesso ou falha na impressão</returns>
            [DllImport(dllW32, EntryPoint = "ETextoDual")]
            public static extern bool Extendido(string strTexto, string Porta);

            /// <summary>
            /// Imprime o Texto em Negrito no Dual
            /// </summary>
            /// <param name="strTexto">O texto para imprimir(Sem \r\n)</param>
            /// <param name="Porta">O nome da porta para comunicar com o dual</param>
            /// <returns>Sucesso ou falha na impressão</returns>
            [DllImport(dllW32, EntryPoint = "NTextoDual")]
            public static extern bool Negrito(String strTexto, String Porta);
            
            /// <summary>
            /// Imprime Texo no Dual
            /// </summary>
            /// <param name="strTexto">O texto para imprimir(Sem \r\n)</param>
            /// <param name="Porta">O nome da porta para comunicar com o dual</param>
            /// <returns>Sucesso ou falha na impressão</returns>
            [DllImport(dllW32, EntryPoint = "TextoDual")]
            public static extern bool Texto(string strTexto, string Porta);

            /// <summary>
            /// Imprime Charactere no Dual.
            /// </summary>
            /// <param name="C">Qual o charactere que deseja imprimir</param>
            /// <param name="Porta">O nome da porta para comunicar com o dual</param>
            /// <returns>Sucesso ou falha na impressão</returns>
            [DllImport(dllW32, EntryPoint = "CharDual")]
            public static extern bool Char(char C, string Porta);

            /// <summary>
            /// Abre a Gaveta do Dual.
            /// </summary>
            /// <param name="Porta">Qual a porta de comunicação com o Dual</param>
            /// <returns>Sucesso ou Falha</returns>
            [DllImport(dllW32, EntryPoint = "AcionaGaveta")]
            public static extern bool AcionaGaveta(string Porta);
        }

        //Classe para biblioteca portas
        public class Porta
        {
            //Classe para conexão com a Porta Paralela e adicionar o valor da Porta
            public class WinIo
            {
                /// <summary>
                /// Inicializa o WinIO
                /// </summary>
                /// <returns>Sucesso - Falha</returns>
                [DllImport(dllWinIO, EntryPoint = "InitializeWinIo")]
                public static extern bool Iniciar();

                /// <summary>
                /// Finaliza o WinIO
                /// </summary>
                /// <returns>Sucesso - Falha</returns>
                [DllImport(dllWinIO, EntryPoint = "ShutdownWinIo")]
                public static extern bool Finalizar();

                /// <summary>
                /// Envia comando para porta
                /// </summary>
                /// <param name="PortAddr">Endereço da Porta Paralela</param>
                /// <param name="PortVal">Comando que deseja enviar para a Porta</param>
                /// <param name="bSize">Tamanho em bytes que será lido/enviado</param>
                /// <returns>Sucesso - Falha</returns>
                [DllImport(dllWinIO, EntryPoint = "SetPortVal")]
                public static extern bool Escrever(int PortAddr, int PortVal, byte bSize);
            }

            //Classe responsável para comunicação com a biblioteca Inpout32.dll referente a Porta.
            public class Inpout32
            {
                /// <summary>
                /// Envio dos bytes(comandos) para a porta.
                /// </summary>
                /// <param name="endereco">Endereço da Porta(Address Port)</param>
                /// <param name="valor">Byte para envio do comando</param>
                [DllImport(dllInpout32, EntryPoint = "Out32")]
                public static extern void Escrever(int endereco, byte valor);

                /// <summary>
                /// Leitura de byte para a porta.
                /// </summary>
                /// <param name="endereco">Endereço da Porta(Address Port)</param>
                /// <returns>Retorno do byte</returns>
                [DllImport(dllInpout32, EntryPoint = "Inp32")]
                public static extern byte Ler(int endereco);
            }

            /// <summary>
            /// Abre a Porta
            /// </summary>
            /// <param name="NomePorta">Nome da porta no formato: LPT1:</param>
            /// <param name="ConfigPorta">Se não for necessário configurar a porta, enviar: ""</param>
            /// <returns>Sucesso - Falha</returns>
            [DllImport(dllW32, EntryPoint = "Porta_Abrir")]
            public static extern bool Abrir(string NomePorta, string ConfigPorta);

            /// <summary>
            /// Fecha a Porta
            /// </summary>
            /// <returns>Sucesso - Falha</returns>
            [DllImport(dllW32, EntryPoint = "Porta_Fechar")]
            public static extern bool Fechar();

            /// <summary>
            /// Escreve string na porta aberta
            /// </summary>
            /// <param name="Comando">String para envio para a Porta</param>
            /// <returns>Sucesso - Falha</returns>
            [DllImport(dllW32, EntryPoint = "Porta_Escrever")]
            public static extern bool Escrever(string Comando);

            /// <summary>
            /// Lê linha da porta aberta
            /// </summary>
            /// <returns>Em caso de falha retorna: null</returns>
            [DllImport(dllW32, EntryPoint = "Porta_Ler")]
            public static extern string Ler();

            /// <summary>
            /// Adiciona um caracter para ser escrito na Porta posteriormente utilizando método Executar
            /// </summary>
            /// <param name="B">byte ou caracter a ser adicionado</param>
            /// <returns>Sucesso - Falha</returns>
            [DllImport(dllW32, EntryPoint = "Porta_Adicionar")]
            public static extern bool Adicionar(byte B);

            /// <summary>
            /// Envia os dados que já foram adicionados através do método Adicionar
            /// </summary>
            /// <returns>Sucesso - Falha</returns>
            [DllImport(dllW32, EntryPoint = "Porta_Executar")]
            public static extern bool Executar();
        }
    }
}
