/*
 * Reads weights from serial scales through two native libraries and the Porta serial helper, and
 * turns the raw readings into decimal text. AbrirPorta has to run first, because it stores the
 * model, the COM port and the retry count in static fields that Capturar and FecharPorta read
 * later. Capturar calls PrepararCaptura, reads up to Tentativas times until it gets a successful
 * nonzero weight, and then calls EncerrarCaptura. Each model reads in its own way: P05.DLL serves
 * the Toledo models plus Filizola and FilizolaBP, Porta serves FilizolaCS, and PCSCALE.DLL serves
 * FilizolaMFC. The name helpers map configuration strings to models and display names.
 */
using Draberix.Class;
using ZENNETOR.DraberixW32;
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace Balancas
{
   
   /// <summary>
   /// Toledo8217 through FilizolaBP take the implicit values 0 to 5, while Emulador is pinned at
   /// 99.
   /// </summary>
   public enum _ModeloBalanca
   {
       Toledo8217,
       Toledo2096,
       Filizola,
       FilizolaCS,
       FilizolaMFC,
       FilizolaBP,
       Emulador = 99
   }

   /// <summary>
   /// All state is static, so only one scale can be configured per process at a time, and a second
   /// AbrirPorta call replaces the first.
   /// </summary>
   public class PegarPeso
   {
       //DLLS
       [DllImport("P05.DLL")]
       private static extern int AbrePorta(int Porta   , int BaudRate, int DataBits, int Paridade);

       [DllImport("P05.DLL")]
       private static extern int FechaPorta();

       [DllImport("P05.DLL")]
       private static extern int PegaPeso(int OpcaoEscrita, StringBuilder Peso, string Local);

       /// <summary>
       /// These PCSCALE entry points are used only by FilizolaMFC.
       /// </summary>
       [DllImport("PCSCALE.DLL")]
       private static extern bool InicializaLeitura(int Handle);

       [DllImport("PCSCALE.DLL")]
       private static extern bool SalvaParametrosBalanca(int Balanca, int Modelo, int Porta, int BaudRate);

       [DllImport("PCSCALE.DLL")]
       private static extern double ObtemInformacao(int Balanca, int informacao);

       [DllImport("PCSCALE.DLL")]
       private static extern bool ConfiguraBalanca(int Balanca, int Handle);

       //variáveis
       private static _ModeloBalanca ModeloBalanca = _ModeloBalanca.Toledo8217;
       private static int PortaCOM;
       /// <summary>
       /// Starts at 0, and with 0 Capturar never reads, so it returns false with a weight of 0.
       /// </summary>
       private static int Tentativas;

       private static string TrataModelo(string Peso)
       {
           return TrataModelo(Peso, ModeloBalanca);
       }


       /// <summary>
       /// Inserts a comma as the decimal separator. Any exception, such as from a string that is
       /// too short or empty, yields "". FilizolaMFC and Emulador are returned unchanged.
       /// </summary>
       public static string TrataModelo(string Peso, _ModeloBalanca aModeloBalanca)
       {
           try
           {
               switch(aModeloBalanca)
               {
                   case _ModeloBalanca.Toledo8217:
                       // For example "1752" is padded to "01752" and becomes "01,752".
                       if(Peso.Length<5)
                           Peso = Peso.PadLeft(5, '0');
                       Peso = Peso.Insert(2, ",");
                       break;
                   case _ModeloBalanca.Toledo2096:
                       // Drops the first character, appends "0" and inserts the comma, so "X1234"
                       // → "1234" → "12340" → "12,340".
                       Peso = Peso.Remove(0, 1);
                       Peso += "0";
                       Peso = Peso.Insert(2, ",");
                       break;
                   case _ModeloBalanca.Filizola:
                       // Converted like Toledo2096 only when the first character is '0'.
                       // Otherwise the reading is returned unchanged.
                       if (Peso[0] == '0')
                       {
                           Peso = Peso.Remove(0, 1);
                           Peso += "0";
                           Peso = Peso.Insert(2, ",");
                       }
                       break;
                   case _ModeloBalanca.FilizolaBP:
                           if (Peso.Length < 5)
                               Peso = Peso.PadLeft(5, '0');
                           Peso = Peso.Insert(2, ",");                       
                       break;
                   case _ModeloBalanca.FilizolaCS:
                       // Takes the six characters after the 0x02 byte and puts the comma after
                       // three of them, so "\x02001752..." gives "001,752". With no 0x02 present,
                       // IndexOf returns -1 and the copy starts at index 0.
                       Peso = Peso.Substring(Peso.IndexOf('\x002') + 1, 6);
                       Peso = Peso.Insert(3, ",");
                       break;
               }
                         
               return Peso;
           }
           catch
           {
               return "";
           }
       }

       //fiuncionalidade
       public static bool AbrirPorta(int aPortaCOM, int aTentativas, _ModeloBalanca aModeloBalanca)
       {
           // Returns false on any exception, but by then the model, port and tries have already
           // been stored.
           try
           {
               bool Resultado = true;

               // These fixed values are what is passed to AbrePorta for every P05 model; the port
               // number is the only per-call setting.
               int BaudRate = 0, Data = 0, Paridade = 2;
             
               PortaCOM = aPortaCOM;

               ModeloBalanca = aModeloBalanca;

               Tentativas = aTentativas;

               switch(aModeloBalanca)
               {
                   case _ModeloBalanca.Toledo8217:
                        Resultado = AbrePorta(PortaCOM, BaudRate, Data, Paridade) == 1;
                       break;
                   case _ModeloBalanca.Toledo2096:
                        Resultado = AbrePorta(PortaCOM, BaudRate, Data, Paridade) == 1;
                       break;
                   case _ModeloBalanca.Filizola:
                       Resultado = AbrePorta(PortaCOM, BaudRate, Data, Paridade) == 1;
                       break;
                   case _ModeloBalanca.FilizolaBP:
                       Resultado = AbrePorta(PortaCOM, BaudRate, Data, Paridade) == 1;
                       break;
                   case _ModeloBalanca.FilizolaCS:
                       // The result here is ignored and the port is closed at once, so FilizolaCS
                       // always reports true. The actual port is opened by PrepararCaptura.
                       AbrePorta(PortaCOM, BaudRate, Data, Paridade);
                       FechaPorta();
                       break;
                   case _ModeloBalanca.FilizolaMFC:
                       // Only FilizolaMFC stores its settings in PCSCALE, using scale index 0,
                       // model 6 and 9600 baud. Emulador has no case and returns true.
                       Resultado = SalvaParametrosBalanca(0, 6, PortaCOM, 9600);
                       break;
               }

               return Resultado;
           }
           catch
           {
               return false;
           }
       }

       /// <summary>
       /// Only the P05-backed models close a port here. The other models return true, and
       /// FilizolaCS closes its own port in EncerrarCaptura.
       /// </summary>
       public static bool FecharPorta()
       {
           bool Resultado = true;
           switch (ModeloBalanca)
           {
               case _ModeloBalanca.Toledo8217:
                   Resultado = FechaPorta() == 1;
                   break;
               case _ModeloBalanca.Toledo2096:
                   Resultado = FechaPorta() == 1;
                   break;
               case _ModeloBalanca.Filizola:
                   Resultado = FechaPorta() == 1;
                   break;
               case _ModeloBalanca.FilizolaBP:
                   Resultado = FechaPorta() == 1;
                   break;
           } 

           return Resultado;
       }

       private static string FazerPesagem(ref bool Resultado)
       {
           StringBuilder Tara = new StringBuilder();
           int           Opcao     = 1;

           string Local = "";
           // Local is always empty at this point, so the current working directory is what gets
           // passed to PegaPeso.
           Local = Local.Trim() == "" ? Directory.GetCurrentDirectory() : Local;

           // A return value of 1 from PegaPeso counts as success. Whatever it put in the buffer is
           // returned either way.
           Resultado = PegaPeso(Opcao, Tara, Local) == 1;

           return Tara.ToString();
       }

       public static bool Capturar(out decimal Peso)
       {           

           bool Resultado = false;
           int I     = 0;
           decimal ZERO = 0;
           Peso      = 0;
           PrepararCaptura();

           // Stops early only when the attempt both succeeded and gave a nonzero weight. If it
           // never does, the last attempt's values are returned, which can mean true with Peso 0
           // for the P05 models.
           while (I < Tentativas)
           {
               I++;
               switch (ModeloBalanca)
               {
                   case _ModeloBalanca.Toledo8217:
                       Peso      = ConvertValue.ToDecimal((object)TrataModelo(FazerPesagem(ref Resultado)));
                       break;
                   case _ModeloBalanca.Toledo2096:
                       Peso      = ConvertValue.ToDecimal((object)TrataModelo(FazerPesagem(ref Resultado)));
                       break;
                   case _ModeloBalanca.Filizola:
                       Peso      = ConvertValue.ToDecimal((object)TrataModelo(FazerPesagem(ref Resultado)));
                       break;
                   case _ModeloBalanca.FilizolaBP:
                       Peso       = ConvertValue.ToDecimal((object)TrataModelo(FazerPesagem(ref Resultado)));
                       break;
                   case _ModeloBalanca.FilizolaCS:
                       // The first read's result is thrown away. The code then sends the 0x05
                       // character, calls Executar, and parses the next read.
                       Porta.Ler();
                       Porta.Escrever('\x0005'.ToString());
                       Porta.Executar();
                       Peso = ConvertValue.ToDecimal((object)TrataModelo(Porta.Ler()));
                       Peso = Peso == ZERO ? 0 : Peso;
                       Resultado = Peso != 0;
                       break;
                   case _ModeloBalanca.FilizolaMFC:
                       int Status = 0;
                       Status = ConvertValue.ToInt((object)ObtemInformacao(0, 0));
                       // The weight is read only when information 0 reports status 2. Otherwise
                       // Peso and Resultado keep their values from the previous attempt.
                       if (Status == 2)
                       {
                           Peso = ConvertValue.ToDecimal((object)ObtemInformacao(0, 1));
                           Resultado = Peso != 0;
                       }
                       break;
                   case _ModeloBalanca.Emulador:
                       // A fixed weight lets the rest of the program run without a scale attached.
                       Peso = 1.752M;
                       Resultado = true;
                       break;
               }
               if ((Resultado == true) && (Peso != 0)) break;
           } 
           EncerrarCaptura();
           return Resultado;
       }
       
       
       /// <summary>
       /// Only FilizolaCS opens a port here, as "COM" plus the stored number at 2400,n,8,1.
       /// FilizolaMFC starts reading with handle 0, and the other models need nothing.
       /// </summary>
       private static void PrepararCaptura()
       {            
            if (ModeloBalanca == _ModeloBalanca.FilizolaCS)
                Porta.Abrir("COM" + PortaCOM, "2400,n,8,1");
            if (ModeloBalanca == _ModeloBalanca.FilizolaMFC)
                InicializaLeitura(0);
       }

       private static void EncerrarCaptura()
       {            
            if (ModeloBalanca == _ModeloBalanca.FilizolaCS) 
                Porta.Fechar();
       }

       public static _ModeloBalanca getImpressora(string impressora)
       {
           try
           {
               _ModeloBalanca _ret = _ModeloBalanca.Emulador;
               // Matches an enum name exactly, as in "FilizolaCS". A numeric string like "99" also
               // parses, and null or an unknown name falls back to Emulador.
               _ret = (_ModeloBalanca)Enum.Parse(typeof(_ModeloBalanca), impressora);
               return _ret;
           }
           catch
           {
               return _ModeloBalanca.Emulador;
           }
       }

       public static string getNomeBalanca(string balanca)
       {
           _ModeloBalanca _modelo = getImpressora(balanca);
           return getNomeBalanca(_modelo);
       }

       /// <summary>
       /// A value outside the declared members, which Enum.Parse can produce from a numeric string,
       /// returns "".
       /// </summary>
       public static string getNomeBalanca(_ModeloBalanca Balanca)
       {
           try
           {
               switch (Balanca)
               {
                   case _ModeloBalanca.Toledo8217:
                       return "TOLEDO 8217";
                   case _ModeloBalanca.Toledo2096:
                       return "TOLEDO 2096";
                   case _ModeloBalanca.Filizola:
                       return "FILIZOLA";
                   case _ModeloBalanca.FilizolaBP:
                       return "FILIZOLA BP";
                   case _ModeloBalanca.FilizolaCS:
                       return "FILIZOLA CS";
                   case _ModeloBalanca.FilizolaMFC:
                       return "FILIZOLA MFC";
                   case _ModeloBalanca.Emulador:
                       return "EMULADOR";
                   default:
                       return "";
               }
           }
           catch
           {
               return "";
           }
       }


    }

   
}
