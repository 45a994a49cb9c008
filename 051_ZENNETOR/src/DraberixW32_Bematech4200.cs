/*
 * Declares native entry points for three libraries, with one outer class per library and each
 * outer class holding its own dllW32 constant. Nested classes such as Dual and Porta read the
 * constant of the class that encloses them, so identical EntryPoint names bind to a different DLL
 * depending on which outer class the caller goes through. Each library loads on the first call
 * into it, and a missing file or entry point throws DllNotFoundException or
 * EntryPointNotFoundException only at that call.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENNETOR
{


    /// <summary>
    /// Besides its own library, this class reaches WinIo.dll and Inpout32.dll through the two
    /// classes nested under Porta, so those calls need all three files present.
    /// </summary>
    public class DraberixW32_Bematech4200
    {
        const string dllW32 = "DraberixW32Bematech.dll";
        const string dllWinIO = "WinIo.dll";
        const string dllInpout32 = "Inpout32.dll";

        #region Reservado

        /// <summary>
        /// These declarations set no CharSet, so string arguments in this file go out as ANSI, and
        /// bool results are read as a four-byte Win32 BOOL where any nonzero value means true.
        /// </summary>
        [DllImport(dllW32, EntryPoint = "Resolucao800x600")]
        public static extern bool Resolucao800x600();

        [DllImport(dllW32, EntryPoint = "HoraCerta")]
        public static extern bool HoraCerta(string DataHora);

        #endregion


        public class Dual
        {
            [DllImport(dllW32, EntryPoint = "ETextoDual")]
            public static extern bool Extendido(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "NTextoDual")]
            public static extern bool Negrito(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "TextoDual")]
            public static extern bool Texto(string strTexto, string Porta);
            /// <summary>
            /// With ANSI marshalling the UTF-16 char is converted to a single byte, so a character
            /// outside the system code page does not reach the library unchanged.
            /// </summary>
            [DllImport(dllW32, EntryPoint = "CharDual")]
            public static extern bool Char(char C, string Porta);
            [DllImport(dllW32, EntryPoint = "AcionaGaveta")]
            public static extern bool AcionaGaveta(string Porta);                                
        }

        /// <summary>
        /// Apart from Abrir, none of these calls takes a port name or handle, so whatever Fechar,
        /// Escrever, Adicionar and Executar act on is held inside the native library for the whole
        /// process.
        /// </summary>
        public class Porta 
        {
            [DllImport(dllW32, EntryPoint = "Porta_Abrir")]
            public static extern bool Abrir(string NomePorta, string ConfigPorta);
            [DllImport(dllW32, EntryPoint = "Porta_Fechar")]
            public static extern bool Fechar();
            [DllImport(dllW32, EntryPoint = "Porta_Escrever")]
            public static extern bool Escrever(String Comando);
            /// <summary>
            /// The marshaller copies the returned ANSI text and frees the native pointer with
            /// CoTaskMemFree, so the library must allocate the result with that allocator.
            /// </summary>
            [DllImport(dllW32, EntryPoint = "Porta_Ler")]
            public static extern String Ler();
            [DllImport(dllW32, EntryPoint = "Porta_Adicionar")]
            public static extern bool Adicionar(byte B);
            [DllImport(dllW32, EntryPoint = "Porta_Executar")]
            public static extern bool Executar();

            public class WinIo
            {
                [DllImport(dllWinIO, EntryPoint = "InitializeWinIo")]
                public static extern bool Iniciar();
                [DllImport(dllWinIO, EntryPoint = "ShutdownWinIo")]
                public static extern bool Finalizar();
                [DllImport(dllWinIO, EntryPoint = "SetPortVal")]
                public static extern bool Escrever(int PortAddr, int PortVal, byte bSize);                            
            }

            public class Inpout32
            {
                /// <summary>
                /// Out32 returns void, so a write gives no result to check; Inp32 yields one byte
                /// per call.
                /// </summary>
                [DllImport(dllInpout32, EntryPoint = "Out32")]
                public static extern void Escrever(int endereco, byte valor);
                [DllImport(dllInpout32, EntryPoint = "Inp32")]
                public static extern byte Ler(int endereco);                                
            } 
        }
    }

    /// <summary>
    /// Only Dual is declared here, using the same entry names as the other two classes but bound to
    /// DraberixW32_ElginI9.dll, so code that picks a class at run time cannot call AcionaGaveta or
    /// Porta through this one.
    /// </summary>
    public class DraberixW32_ElginI9
    {
        const string dllW32 = "DraberixW32_ElginI9.dll";

        public class Dual
        {
            [DllImport(dllW32, EntryPoint = "ETextoDual")]
            public static extern bool Extendido(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "NTextoDual")]
            public static extern bool Negrito(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "TextoDual")]
            public static extern bool Texto(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "CharDual")]
            public static extern bool Char(char C, string Porta);
        }
    }

    /// <summary>
    /// Mirrors the Bematech declarations entry for entry and differs only in dllW32, so a signature
    /// changed in one class has to be repeated here for both to be called the same way.
    /// </summary>
    public class DraberixW32_Epson
    {
        const string dllW32 = "DraberixW32Epson.dll";
        const string dllWinIO = "WinIo.dll";
        const string dllInpout32 = "Inpout32.dll";

        #region Reservado

        [DllImport(dllW32, EntryPoint = "Resolucao800x600")]
        public static extern bool Resolucao800x600();

        [DllImport(dllW32, EntryPoint = "HoraCerta")]
        public static extern bool HoraCerta(string DataHora);

        #endregion

        public class Dual
        {
            [DllImport(dllW32, EntryPoint = "ETextoDual")]
            public static extern bool Extendido(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "NTextoDual")]
            public static extern bool Negrito(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "TextoDual")]
            public static extern bool Texto(string strTexto, string Porta);
            [DllImport(dllW32, EntryPoint = "CharDual")]
            public static extern bool Char(char C, string Porta);
            [DllImport(dllW32, EntryPoint = "AcionaGaveta")]
            public static extern bool AcionaGaveta(string Porta);                                
        }

        public class Porta 
        {
            [DllImport(dllW32, EntryPoint = "Porta_Abrir")]
            public static extern bool Abrir(string NomePorta, string ConfigPorta);
            [DllImport(dllW32, EntryPoint = "Porta_Fechar")]
            public static extern bool Fechar();
            [DllImport(dllW32, EntryPoint = "Porta_Escrever")]
            public static extern bool Escrever(String Comando);
            [DllImport(dllW32, EntryPoint = "Porta_Ler")]
            public static extern String Ler();
            [DllImport(dllW32, EntryPoint = "Porta_Adicionar")]
            public static extern bool Adicionar(byte B);
            [DllImport(dllW32, EntryPoint = "Porta_Executar")]
            public static extern bool Executar();

            /// <summary>
            /// These name the same WinIo.dll and Inpout32.dll as the Bematech copies, so both sets
            /// share one loaded instance of each library within the process.
            /// </summary>
            public class WinIo
            {
                [DllImport(dllWinIO, EntryPoint = "InitializeWinIo")]
                public static extern bool Iniciar();
                [DllImport(dllWinIO, EntryPoint = "ShutdownWinIo")]
                public static extern bool Finalizar();
                [DllImport(dllWinIO, EntryPoint = "SetPortVal")]
                public static extern bool Escrever(int PortAddr, int PortVal, byte bSize);                            
            }

            public class Inpout32
            {
                [DllImport(dllInpout32, EntryPoint = "Out32")]
                public static extern void Escrever(int endereco, byte valor);
                [DllImport(dllInpout32, EntryPoint = "Inp32")]
                public static extern byte Ler(int endereco);                                
            } 
        }
    }
}
