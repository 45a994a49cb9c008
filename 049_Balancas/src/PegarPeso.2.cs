/*
 * Reads weight from scales through two native DLLs, or through a serial port wrapper for the
 * FilizolaCS model. AbrirPorta stores the port, model and retry count in static fields, and
 * FecharPorta, TrataModelo and Capturar all read those fields, so AbrirPorta must run first.
 * Capturar prepares the model-specific reader and polls up to Tentativas times until a reading
 * succeeds with a nonzero weight. It turns each raw string into a decimal through TrataModelo,
 * then releases the reader. getImpressora and getNomeBalanca map text to the model enum and the
 * enum to display names.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Draberix.Class;
using ZENNETOR;


namespace Balancas
{ 
    /// <summary>
    /// All members are static, so every caller shares one model, port and retry count at a time.
    /// </summary>
    public class PegarPeso
    {
        #region DLLs
        // Métodos DLLs Toledo Sopralle
        [DllImport("P05.DLL")]
        private static extern int AbrePorta(int Porta, int BaudRate, int DataBits, int Paridade);

        [DllImport("P05.DLL")]
        private static extern int FechaPorta();

        [DllImport("P05.DLL")]
        private static extern int PegaPeso(int OpcaoEscrita, StringBuilder Peso, string Local);

        // Métodos DLL Filizola
        [DllImport("PCSCALE.DLL")]
        private static extern bool InicializaLeitura(Int32 Handle);

        [DllImport("PCSCALE.DLL")]
        private static extern bool SalvaParametrosBalanca(int Balanca, int Modelo, int Porta, int BaudRate);
        
        [DllImport("PCSCALE.DLL")]
        private static extern double ObtemInformacao(int Balanca, int informacao);
        
        [DllImport("PCSCALE.DLL")]
        private static extern bool ConfiguraBalanca(int Balanca, int Handle);
        
        #endregion

        #region Variáveis

        /// <summary>
        /// Before AbrirPorta runs, ModeloBalanca holds the enum default 0, which is Toledo8217, and
        /// Tentativas is 0, so Capturar makes no attempts.
        /// </summary>
        private static _ModeloBalanca ModeloBalanca;
        private static int Tentativas;
        
        // Porta Serial
        private static int PortaCOM;

        #endregion

        #region PrivateMethods

        private static String TrataModelo(String Peso)
        {
            return TrataModelo(Peso, ModeloBalanca);
        }

        /// <summary>
        /// Turns the raw scale string into a decimal-comma text for each model. Models without a
        /// case, such as Emulador, pass through unchanged. Any exception, such as an empty string
        /// in the Filizola case, makes it return "".
        /// </summary>
        public static String TrataModelo(String Peso, _ModeloBalanca aModeloBalanca)
        {
            try
            {
                switch (aModeloBalanca)
                {
                    case _ModeloBalanca.Toledo8217:
                    case _ModeloBalanca.Toledo2096:
                        {
                            // Short readings are left-padded to five digits before the comma goes
                            // in, so "1752" becomes "01752" and then "01,752".
                            if (Peso.Length < 5)
                            {
                                Peso = Peso.PadLeft(5, '0');
                            }

                            Peso = Peso.Insert(2, ",");
                        } break;

                    case _ModeloBalanca.Filizola:
                        {
                            // When the first character is 0, it is dropped and a zero is
                            // appended before the comma goes in, so 01752 becomes 17520 and then
                            // 17,520. Other readings are returned unchanged.
                            if (Peso[0] == '0')
                            {
                                Peso = Peso.Remove(0, 1);
                                Peso = Peso + "0";

                                Peso = Peso.Insert(2, ",");
                            }
                        } break;

                    case _ModeloBalanca.FilizolaBP:
                        {
                            if (Peso.Length < 5)
                            {
                                Peso = Peso.PadLeft(5, '0');
                            }

                            Peso = Peso.Insert(2, ",");
                        } break;

                    case _ModeloBalanca.FilizolaCS:
                        {
                            // Takes the six characters after the STX byte and puts the comma
                            // before the last three, so "\x2001752" gives "001,752". Without STX,
                            // IndexOf returns -1 and the substring starts at 0.
                            Peso = Peso.Substring(Peso.IndexOf('\x2') + 1, 6);
                            Peso = Peso.Insert(Peso.Length - 3, ",");
                        } break;
                }

                return Peso;
            }
            catch { return ""; }
        }
        
        #endregion
        
        #region PublicMethods

        /// <summary>
        /// Records the settings in the static fields, then opens the device for the chosen model.
        /// Success on the P05 models means AbrePorta returned 1. Models with no case, Emulador
        /// among them, return true without opening anything. Any exception, such as a DLL that
        /// cannot be loaded, gives false.
        /// </summary>
        public static Boolean AbrirPorta(int aPortaCOM, int aTentativas, _ModeloBalanca aModeloBalanca)
        {
            try
            {
                Boolean Resultado = true;

                const int BaudRate = 0;
                const int DataBits = 0;
                const int Paridade = 2;

                PortaCOM = aPortaCOM;
                ModeloBalanca = aModeloBalanca;
                Tentativas = aTentativas;

                switch (aModeloBalanca)
                {
                    case _ModeloBalanca.Toledo8217:
                        Resultado = (AbrePorta(PortaCOM, BaudRate, DataBits, Paridade) == 1);
                        break;
                    
                    case _ModeloBalanca.Toledo2096:
                        Resultado = (AbrePorta(PortaCOM, BaudRate, DataBits, Paridade) == 1);
                        break;
						
                    case _ModeloBalanca.Filizola:
                        Resultado = (AbrePorta(PortaCOM, BaudRate, DataBits, Paridade) == 1);
                        break;

                    case _ModeloBalanca.FilizolaBP:
                        Resultado = (AbrePorta(PortaCOM, BaudRate, DataBits, Paridade) == 1);
                        break;

                    case _ModeloBalanca.FilizolaCS:
                        {
                            // This model only opens and closes the P05 port here, and Resultado
                            // stays true whatever those calls return. The real port is opened by
                            // PrepararCaptura.
                            AbrePorta(PortaCOM, BaudRate, DataBits, Paridade);
                            FechaPorta();
                        } break;

                    case _ModeloBalanca.FilizolaMFC:
                        {
                            // Stores the MFC parameters in PCSCALE.DLL, and the result of that
                            // call is the return value.
                            Resultado = SalvaParametrosBalanca(0, 6, PortaCOM, 9600);
                        } break;
                }
                return Resultado;
            }
            catch { return false; }
        }

        /// <summary>
        /// Only the four P05 models close a port here, and success means FechaPorta returned 1.
        /// Every other model returns true. Unlike AbrirPorta, this method has no catch, so an
        /// exception from the DLL reaches the caller.
        /// </summary>
        public static Boolean FecharPorta()
        {
            Boolean Retorno = true;

            switch (ModeloBalanca)
            {
                case _ModeloBalanca.Toledo8217:
                    Retorno = (FechaPorta() == 1);
                    break;
                
                case _ModeloBalanca.Toledo2096:
                    Retorno = (FechaPorta() == 1);
                    break;

                case _ModeloBalanca.Filizola:
                    Retorno = (FechaPorta() == 1);
                    break;

                case _ModeloBalanca.FilizolaBP:
                    Retorno = (FechaPorta() == 1);
                    break;
            }

            return Retorno;
        }

        /// <summary>
        /// Local is always empty at this point, so the current working directory is passed to
        /// PegaPeso. Resultado is true only when PegaPeso returns 1, and the weight text is
        /// whatever the DLL wrote into the StringBuilder.
        /// </summary>
        private static String FazerPesagem(ref Boolean Resultado)
        {
            StringBuilder Peso = new StringBuilder();

            const int OpcaoEscrita = 1;
            String Local = "";

            Local = (Local.Trim() == "" ? System.IO.Directory.GetCurrentDirectory() : Local);

            Resultado = (PegaPeso(OpcaoEscrita, Peso, Local) == 1);

            return Peso.ToString();
        }

        /// <summary>
        /// When Tentativas is zero or less, the loop never runs and the method returns false with
        /// Peso 0, though preparation and cleanup still happen. When all attempts are used, it
        /// returns the last Resultado, which for P05 models can be true with a weight of 0.
        /// </summary>
        public static Boolean Capturar(out decimal Peso)
        {
            Boolean Resultado = false;

            int aux = 0;

            Peso = 0;
            decimal pesoZero = 0;
            PrepararCaptura();
            while (aux < Tentativas)
            {
                aux++;

                switch (ModeloBalanca)
                {
                    case _ModeloBalanca.Toledo8217:
                        Peso = ConvertValue.ToDecimal(TrataModelo(FazerPesagem(ref Resultado)));
                        break;
                    
                    case _ModeloBalanca.Toledo2096:
                        Peso = ConvertValue.ToDecimal(TrataModelo(FazerPesagem(ref Resultado)));
                        break;

                    case _ModeloBalanca.Filizola:
                        Peso = ConvertValue.ToDecimal(TrataModelo(FazerPesagem(ref Resultado)));
                        break;

                    case _ModeloBalanca.FilizolaBP:
                        Peso = ConvertValue.ToDecimal(TrataModelo(FazerPesagem(ref Resultado)));
                        break;

                    case _ModeloBalanca.FilizolaCS:
                        {
                            // The first read's result is discarded. Control character 5 is then
                            // written, and the second read supplies the reading passed to
                            // TrataModelo.
                            DraberixW32.Porta.Ler();
                            DraberixW32.Porta.Escrever(((char)5).ToString());
                            DraberixW32.Porta.Executar();
                            Peso = ConvertValue.ToDecimal(TrataModelo(DraberixW32.Porta.Ler()));
                            Peso = (Peso == pesoZero ? 0 : Peso);
                            Resultado = (Peso != 0);
                        } break;

                    case _ModeloBalanca.FilizolaMFC:
                        
                        int info = 0;
                        // The weight is read only when the first query returns 2. Otherwise Peso
                        // and Resultado keep their values from the previous attempt, which start
                        // as 0 and false.
                        info = ConvertValue.ToInt(ObtemInformacao(0, 0));
                        
                        if (info == 2)
                        {
                            Peso = ConvertValue.ToDecimal(ObtemInformacao(0, 1));
                            Resultado = (Peso != 0);
                        }
                        
                        break;

                    // Emulador
                    case _ModeloBalanca.Emulador:
                        {
                            Peso = 1.752M;
                            Resultado = true;
                        } break;
                }

                // A successful call with zero weight does not stop the loop, so another attempt is
                // made.
                if (Resultado && Peso != 0)
                    break;
            }

            EncerrarCaptura();
            return Resultado;
        }
        
        private static void PrepararCaptura()
        {
            // FilizolaCS opens the named COM port with the settings string "2400,n,8,1" for each
            // capture, and EncerrarCaptura closes it.
            if (ModeloBalanca == _ModeloBalanca.FilizolaCS)
            {
                DraberixW32.Porta.Abrir("COM" + PortaCOM.ToString(), "2400,n,8,1");
            }

            if (ModeloBalanca == _ModeloBalanca.FilizolaMFC)
            {                
                // MFC reading is initialised with handle 0, and the returned flag is ignored.
                InicializaLeitura(0);
            }
        }

        private static void EncerrarCaptura()
        {
            if (ModeloBalanca == _ModeloBalanca.FilizolaCS)
            {
                DraberixW32.Porta.Fechar();
            }
        }

        /// <summary>
        /// Enum.Parse matches a member name case-sensitively, or accepts a numeric string such as
        /// "3", which gives FilizolaCS. Any failure, including null or an unknown name, gives
        /// Emulador.
        /// </summary>
        public static _ModeloBalanca getImpressora(String impressora)
        {
            try
            {
                _ModeloBalanca Retorno = _ModeloBalanca.Emulador;
                Retorno = (_ModeloBalanca)Enum.Parse(typeof(_ModeloBalanca), impressora);

                return Retorno;
            }
            catch { return _ModeloBalanca.Emulador; }
        }

        /// <summary>
        /// Because an unknown name parses to Emulador, this overload returns "EMULADOR" rather than
        /// an empty string for unrecognised text.
        /// </summary>
        public static String getNomeBalanca(String balanca)
        {
            _ModeloBalanca modelo = getImpressora(balanca);

            return getNomeBalanca(modelo);
        }
        
        public static String getNomeBalanca(_ModeloBalanca Balanca)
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

                    case _ModeloBalanca.FlizolaCS155G:
                        return "FILIZOLA CS15 5G";

                    case _ModeloBalanca.FilizolaMFC:
                        return "FILIZOLA MFC";

                    case _ModeloBalanca.Emulador:
                        return "EMULADOR";

                    case _ModeloBalanca.Toledo8217EXE:
                        return "TOLEDO 8217 EXE";

                    // NENHUM and any undefined numeric value fall here and give an empty name.
                    default:
                        return "";
                }
            }
            catch { return "";}
        }

        #endregion
    }
    /// <summary>
    /// The numbers are not in declaration order. getImpressora accepts numeric strings, so changing
    /// a value changes which model a stored number selects.
    /// </summary>
    public enum _ModeloBalanca { NENHUM = -1, Toledo8217 = 0, Toledo2096 = 1, Filizola = 2, FilizolaCS = 3, FlizolaCS155G = 6, FilizolaMFC = 4, FilizolaBP = 5, Emulador = 99, Toledo8217EXE = 7 }
}
