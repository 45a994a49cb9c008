/*
 * Part of the DRFRECF printer class that talks to the Daruma driver through DarumaFramework. It
 * decodes single status bits, reads information fields into preallocated buffers sized per code,
 * reads registered tax rates, cancels item surcharges and discounts, totalizes with a surcharge or
 * discount, and turns fixed-width totalizer text into sums. Every driver call here sits between
 * ECF.EstruturaPastas(true, "Daruma") and EstruturaPastas(false, "Daruma"). TrataRetorno turns
 * driver integer codes into a RetornoIF. When that result has errors and none has code 258,
 * several methods read a printer status and may return it, converted, in place of the driver
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
using Draberix.Automacao.ECF.Daruma.Drivers;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Daruma
{
    [DraberixTestClass()]
    public partial class DRFRECF : ECF, IECF
    {
        #region Propriedades
        /// <summary>
        /// Kept as the Daruma-specific configuration type so CaracterSeparador can be read
        /// directly. The constructor creates it, so it is non-null until the Configuracao setter
        /// assigns something else.
        /// </summary>
        private DRFRCFGECF configuracao = null;
        /// <summary>
        /// Public tax-rate table. ObtemAliquotasCadastras declares a local string with the same
        /// name, so that method never reads or writes this field.
        /// </summary>
        public AliquotasIF aliquotas = null;
        public string[] fpgtos = null;
        private string[] tnfs = null;

        /// <summary>
        /// Hides the base Configuracao with the same interface type but stores into the typed
        /// field. The setter uses an as-cast, so assigning null or an ICFGECF that is not a
        /// DRFRCFGECF leaves configuracao null. Later reads of configuracao.CaracterSeparador would
        /// then throw NullReferenceException.
        /// </summary>
        new public Structs.ICFGECF Configuracao
        {
            get{return configuracao;}
            set{configuracao = value as DRFRCFGECF;}
        }
        #endregion
        #region Construtor
        /// <summary>
        /// Starts with a default DRFRCFGECF so methods that read configuration work before any
        /// Configuracao assignment.
        /// </summary>
        public DRFRECF()
        {
            configuracao = new DRFRCFGECF();
        }
        #endregion
        #region Métodos
        /// <summary>
        /// Reads one bit from the printer's status string. The driver fills a 16-character buffer
        /// and the last two characters are dropped. The character at 1-based position byteStatus is
        /// parsed as one hexadecimal digit (0 to 15), and RetornaByte turns it into four binary
        /// digits, least significant first. The digit at index bitStatus becomes codRetorno.
        /// Example: status character 'A' is 10, RetornaByte gives "0101", and bitStatus 1 yields 1.
        /// The bool result is false on every path, so callers read only codRetorno.
        /// </summary>
        private static bool DecodificaStatus(int byteStatus, int bitStatus, ref int codRetorno)
        {
            // Passed by ref to the driver. If it still trims to empty after the call, decoding is
            // skipped and codRetorno keeps the value the caller preset.
            string strStatus = new string(' ', 16);
            bool resultado = false;
            ECF.EstruturaPastas(true, "Daruma");
            DarumaFramework.rStatusImpressora_ECF_Daruma(ref strStatus);
            // Any exception in here is swallowed and codRetorno keeps the caller's preset.
            // Examples are a character outside the hex digits, or a byteStatus of 0 or beyond the
            // shortened length. The closing EstruturaPastas call is still reached.
            try
            {                                
                if (!String.IsNullOrEmpty(strStatus.AsString().Trim()))
                {
                    // If the buffer comes back at 16 characters, dropping the last two leaves 14.
                    // That matches the positions 1 through 14 that RetornaStatusDaruma asks for.
                    string string_hex = strStatus.Substring(0, strStatus.Length - 2);
                    // A string argument ignores the D specifier because string does not take
                    // format strings. The result is just the single character at index byteStatus
                    // - 1.
                    string ponto_float = String.Format("{0:D}", string_hex.Substring(byteStatus - 1, 1));
                    // Base-16 parse of one character, giving 0 to 15. This keeps RetornaByte
                    // within its four-digit range.
                    int resultado_float = Convert.ToInt32(ponto_float, 16);

                    // Index bitStatus in the low-to-high string means bit 0 is the lowest-value
                    // bit. For 6 ("0110"), bit 0 is 0, bit 1 is 1, bit 2 is 1 and bit 3 is 0.
                    // Convert.ToInt16 turns the '0' or '1' character into the number.
                    codRetorno = Convert.ToInt16(RetornaByte(resultado_float).ToString().Substring(bitStatus, 1));  
                }
            }
            catch{}

            // Reached after the try whether decoding succeeded, was skipped or threw. It closes
            // the bracket opened before the driver call.
            ECF.EstruturaPastas(false, "Daruma");
            return resultado;
        }
        /// <summary>
        /// Builds the binary digits of b by repeated division by 2, appending each remainder, so
        /// the string reads least significant bit first. It then pads with '0' to four characters.
        /// Example: 10 gives remainders 0, 1, 0, 1, so "0101". 1 gives "1", padded to "1000". 0
        /// skips the loop and gives "0000". Values above 15 yield more than four digits, and the
        /// negative pad count makes the string constructor throw ArgumentOutOfRangeException.
        /// </summary>
        private static string RetornaByte(int b)
        {
            int valor = b;
            int resto = 0;
            string retbyte = "";
            while (valor != 0)
            {
                resto = valor % 2;
                valor = valor / 2;
                retbyte = retbyte + resto.ToString();
            }
            // Pads on the right because the digits are already in low-to-high order, so the
            // missing high bits belong at the end.
            retbyte = retbyte + (new string('0', 4 - retbyte.Length));
            return retbyte;
        }
        /// <summary>
        /// Translates a DecodificacaoStatus value into a DecodificaStatus call for a fixed status
        /// position (1 to 14) and bit (0 to 3), and returns the decoded 0 or 1. Each case first
        /// presets resultado to a fallback, and the fallback differs between cases. It is returned
        /// unchanged when the status buffer is blank or decoding throws. A value matched by no case
        /// returns -1 without querying the printer.
        /// </summary>
        private static int RetornaStatusDaruma(DecodificacaoStatus info)
        {
            int resultado = -1;
            switch (info)
            {
                // Example: S1B0 presets 0, so a blank or unreadable status reads as 0. If the
                // first status character is '3' ("1100"), bit 0 is 1 and 1 is returned.
                case DecodificacaoStatus.S1B0:
                    resultado = 0;
                    DecodificaStatus(1, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S1B1:
                    resultado = 0;
                    DecodificaStatus(1, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S1B2:
                    resultado = 0;
                    DecodificaStatus(1, 2, ref resultado);
                    break;
                // Here the preset is 1, so a failed read reports this bit as set rather than
                // clear.
                case DecodificacaoStatus.S1B3:
                    resultado = 1;
                    DecodificaStatus(1, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S2B0:
                    resultado = 1;
                    DecodificaStatus(2, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S2B1:
                    resultado = 1;
                    DecodificaStatus(2, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S2B2:
                    resultado = 1;
                    DecodificaStatus(2, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S2B3:
                    resultado = 1;
                    DecodificaStatus(2, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S3B0:
                    resultado = 0;
                    DecodificaStatus(3, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S3B1:
                    resultado = 0;
                    DecodificaStatus(3, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S3B2:
                    resultado = 0;
                    DecodificaStatus(3, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S3B3:
                    resultado = 0;
                    DecodificaStatus(3, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S4B0:
                    resultado = 1;
                    DecodificaStatus(4, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S4B1:
                    resultado = 1;
                    DecodificaStatus(4, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S4B2:
                    resultado = 1;
                    DecodificaStatus(4, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S4B3:
                    resultado = 0;
                    DecodificaStatus(4, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S5B0:
                    resultado = 1;
                    DecodificaStatus(5, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S5B1:
                    resultado = 1;
                    DecodificaStatus(5, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S5B2:
                    resultado = 0;
                    DecodificaStatus(5, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S5B3:
                    resultado = 0;
                    DecodificaStatus(5, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S6B0:
                    resultado = 0;
                    DecodificaStatus(6, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S6B1:
                    resultado = 1;
                    DecodificaStatus(6, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S6B2:
                    resultado = 0;
                    DecodificaStatus(6, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S6B3:
                    resultado = 1;
                    DecodificaStatus(6, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S7B0:
                    resultado = 0;
                    DecodificaStatus(7, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S7B1:
                    resultado = 0;
                    DecodificaStatus(7, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S7B2:
                    resultado = 0;
                    DecodificaStatus(7, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S7B3:
                    resultado = 0;
                    DecodificaStatus(7, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S8B0:
                    resultado = 0;
                    DecodificaStatus(8, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S8B1:
                    resultado = 1;
                    DecodificaStatus(8, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S8B2:
                    resultado = 0;
                    DecodificaStatus(8, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S8B3:
                    resultado = 0;
                    DecodificaStatus(8, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S9B0:
                    resultado = 0;
                    DecodificaStatus(9, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S9B1:
                    resultado = 0;
                    DecodificaStatus(9, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S9B2:
                    resultado = 0;
                    DecodificaStatus(9, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S9B3:
                    resultado = 0;
                    DecodificaStatus(9, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S10B0:
                    resultado = 1;
                    DecodificaStatus(10, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S10B1:
                    resultado = 1;
                    DecodificaStatus(10, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S10B2:
                    resultado = 1;
                    DecodificaStatus(10, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S11B1:
                    resultado = 1;
                    DecodificaStatus(11, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S11B2:
                    resultado = 1;
                    DecodificaStatus(11, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S11B0:
                    resultado = 0;
                    DecodificaStatus(11, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S12B0:
                    resultado = 1;
                    DecodificaStatus(12, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S12B1:
                    resultado = 0;
                    DecodificaStatus(12, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S12B2:
                    resultado = 0;
                    DecodificaStatus(12, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S12B3:
                    resultado = 0;
                    DecodificaStatus(12, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S13B0:
                    resultado = 0;
                    DecodificaStatus(13, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S13B1:
                    resultado = 0;
                    DecodificaStatus(13, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S13B2:
                    resultado = 0;
                    DecodificaStatus(13, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S13B3:
                    resultado = 0;
                    DecodificaStatus(13, 3, ref resultado);
                    break;
                case DecodificacaoStatus.S14B0:
                    resultado = 0;
                    DecodificaStatus(14, 0, ref resultado);
                    break;
                case DecodificacaoStatus.S14B1:
                    resultado = 0;
                    DecodificaStatus(14, 1, ref resultado);
                    break;
                case DecodificacaoStatus.S14B2:
                    resultado = 0;
                    DecodificaStatus(14, 2, ref resultado);
                    break;
                case DecodificacaoStatus.S14B3:
                    resultado = 0;
                    DecodificaStatus(14, 3, ref resultado);
                    break;
            }
            return resultado;
        }
        /// <summary>
        /// Asks the driver for information item cod and returns it as text in info. The driver
        /// receives resp by ref, preallocated with spaces to the length chosen for that code. For
        /// example, code 3 gets 364 characters and code 135 gets 7250. TrataRetorno turns the
        /// driver's integer result into the returned RetornoIF.
        /// </summary>
        private RetornoIF RetornaInformacaoDaruma(int cod, out string info)
        {
            var retorno = new RetornoIF();
            info = "";
            string resp = null;
            ECF.EstruturaPastas(true, "Daruma");
            // Codes with no case, such as 0 or 174, leave resp null when it is handed to the
            // driver. Codes 102, 124 and 168 get a zero-length string.
            switch (cod)
            {
                case 1:
                    resp = new string(' ', 18);
                    break;
                case 2:
                    resp = new string(' ', 18);
                    break;
                case 3:
                    resp = new string(' ', 364);
                    break;
                case 4:
                    resp = new string(' ', 39);
                    break;
                case 5:
                    resp = new string(' ', 39);
                    break;
                case 6:
                    resp = new string(' ', 260);
                    break;
                case 7:
                    resp = new string(' ', 13);
                    break;
                case 8:
                    resp = new string(' ', 13);
                    break;
                case 9:
                    resp = new string(' ', 247);
                    break;
                case 10:
                    resp = new string(' ', 39);
                    break;
                case 11:
                    resp = new string(' ', 13);
                    break;
                case 12:
                    resp = new string(' ', 13);
                    break;
                case 13:
                    resp = new string(' ', 13);
                    break;
                case 14:
                    resp = new string(' ', 13);
                    break;
                case 15:
                    resp = new string(' ', 13);
                    break;
                case 16:
                    resp = new string(' ', 13);
                    break;
                case 17:
                    resp = new string(' ', 13);
                    break;
                case 18:
                    resp = new string(' ', 13);
                    break;
                case 19:
                    resp = new string(' ', 13);
                    break;
                case 20:
                    resp = new string(' ', 11);
                    break;
                case 21:
                    resp = new string(' ', 66);
                    break;
                case 22:
                    resp = new string(' ', 24);
                    break;
                case 23:
                    resp = new string(' ', 3);
                    break;
                case 24:
                    resp = new string(' ', 4);
                    break;
                case 25:
                    resp = new string(' ', 4);
                    break;
                case 26:
                    resp = new string(' ', 6);
                    break;
                case 27:
                    resp = new string(' ', 6);
                    break;
                case 28:
                    resp = new string(' ', 6);
                    break;
                case 29:
                    resp = new string(' ', 6);
                    break;
                case 30:
                    resp = new string(' ', 6);
                    break;
                case 31:
                    resp = new string(' ', 6);
                    break;
                case 32:
                    resp = new string(' ', 6);
                    break;
                case 33:
                    resp = new string(' ', 6);
                    break;
                case 34:
                    resp = new string(' ', 6);
                    break;
                case 35:
                    resp = new string(' ', 6);
                    break;
                case 36:
                    resp = new string(' ', 6);
                    break;
                case 37:
                    resp = new string(' ', 4);
                    break;
                case 38:
                    resp = new string(' ', 4);
                    break;
                case 39:
                    resp = new string(' ', 4);
                    break;
                case 40:
                    resp = new string(' ', 4);
                    break;
                case 41:
                    resp = new string(' ', 4);
                    break;
                case 42:
                    resp = new string(' ', 4);
                    break;
                case 43:
                    resp = new string(' ', 80);
                    break;
                case 44:
                    resp = new string(' ', 80);
                    break;
                case 45:
                    resp = new string(' ', 4);
                    break;
                case 46:
                    resp = new string(' ', 1);
                    break;
                case 47:
                    resp = new string(' ', 12);
                    break;
                case 48:
                    resp = new string(' ', 13);
                    break;
                case 49:
                    resp = new string(' ', 12);
                    break;
                case 50:
                    resp = new string(' ', 6);
                    break;
                case 51:
                    resp = new string(' ', 6);
                    break;
                case 52:
                    resp = new string(' ', 6);
                    break;
                case 53:
                    resp = new string(' ', 4);
                    break;
                case 54:
                    resp = new string(' ', 4);
                    break;
                case 55:
                    resp = new string(' ', 6);
                    break;
                case 56:
                    resp = new string(' ', 1);
                    break;
                case 57:
                    resp = new string(' ', 1);
                    break;
                case 58:
                    resp = new string(' ', 3);
                    break;
                case 59:
                    resp = new string(' ', 11);
                    break;
                case 60:
                    resp = new string(' ', 11);
                    break;
                case 61:
                    resp = new string(' ', 11);
                    break;
                case 62:
                    resp = new string(' ', 11);
                    break;
                case 63:
                    resp = new string(' ', 12);
                    break;
                case 64:
                    resp = new string(' ', 1);
                    break;
                case 65:
                    resp = new string(' ', 12);
                    break;
                case 66:
                    resp = new string(' ', 14);
                    break;
                case 67:
                    resp = new string(' ', 6);
                    break;
                case 68:
                    resp = new string(' ', 6);
                    break;
                case 69:
                    resp = new string(' ', 8);
                    break;
                case 70:
                    resp = new string(' ', 8);
                    break;
                case 71:
                    resp = new string(' ', 8);
                    break;
                case 72:
                    resp = new string(' ', 14);
                    break;
                case 73:
                    resp = new string(' ', 14);
                    break;
                case 74:
                    resp = new string(' ', 14);
                    break;
                case 75:
                    resp = new string(' ', 14);
                    break;
                case 76:
                    resp = new string(' ', 14);
                    break;
                case 77:
                    resp = new string(' ', 20);
                    break;
                case 78:
                    resp = new string(' ', 21);
                    break;
                case 79:
                    resp = new string(' ', 7);
                    break;
                case 80:
                    resp = new string(' ', 20);
                    break;
                case 81:
                    resp = new string(' ', 20);
                    break;
                case 82:
                    resp = new string(' ', 6);
                    break;
                case 83:
                    resp = new string(' ', 6);
                    break;
                case 84:
                    resp = new string(' ', 6);
                    break;
                case 85:
                    resp = new string(' ', 14);
                    break;
                case 86:
                    resp = new string(' ', 2);
                    break;
                case 87:
                    resp = new string(' ', 48);
                    break;
                case 88:
                    resp = new string(' ', 96);
                    break;
                case 89:
                    resp = new string(' ', 122);
                    break;
                case 90:
                    resp = new string(' ', 20);
                    break;
                case 91:
                    resp = new string(' ', 20);
                    break;
                case 92:
                    resp = new string(' ', 20);
                    break;
                case 93:
                    resp = new string(' ', 21);
                    break;
                case 94:
                    resp = new string(' ', 2);
                    break;
                case 95:
                    resp = new string(' ', 2);
                    break;
                case 96:
                    resp = new string(' ', 14);
                    break;
                case 97:
                    resp = new string(' ', 2);
                    break;
                case 98:
                    resp = new string(' ', 10);
                    break;
                case 99:
                    resp = new string(' ', 14);
                    break;
                case 100:
                    resp = new string(' ', 2);
                    break;
                case 101:
                    resp = new string(' ', 100);
                    break;
                case 102:
                    resp = new string(' ', 0);
                    break;
                case 103:
                    resp = new string(' ', 5);
                    break;
                case 104:
                    resp = new string(' ', 8);
                    break;
                case 105:
                    resp = new string(' ', 8);
                    break;
                case 106:
                    resp = new string(' ', 8);
                    break;
                case 107:
                    resp = new string(' ', 3);
                    break;
                case 108:
                    resp = new string(' ', 1);
                    break;
                case 109:
                    resp = new string(' ', 1);
                    break;
                case 110:
                    resp = new string(' ', 1);
                    break;
                case 111:
                    resp = new string(' ', 1);
                    break;
                case 112:
                    resp = new string(' ', 1);
                    break;
                case 113:
                    resp = new string(' ', 1);
                    break;
                case 114:
                    resp = new string(' ', 1);
                    break;
                case 115:
                    resp = new string(' ', 1);
                    break;
                case 116:
                    resp = new string(' ', 1);
                    break;
                case 117:
                    resp = new string(' ', 1);
                    break;
                case 118:
                    resp = new string(' ', 1);
                    break;
                case 119:
                    resp = new string(' ', 1);
                    break;
                case 120:
                    resp = new string(' ', 3);
                    break;
                case 121:
                    resp = new string(' ', 2);
                    break;
                case 122:
                    resp = new string(' ', 2);
                    break;
                case 123:
                    resp = new string(' ', 2);
                    break;
                case 124:
                    resp = new string(' ', 0);
                    break;
                case 125:
                    resp = new string(' ', 80);
                    break;
                case 126:
                    resp = new string(' ', 300);
                    break;
                case 127:
                    resp = new string(' ', 300);
                    break;
                case 128:
                    resp = new string(' ', 300);
                    break;
                case 129:
                    resp = new string(' ', 4);
                    break;
                case 130:
                    resp = new string(' ', 20);
                    break;
                case 131:
                    resp = new string(' ', 84);
                    break;
                case 132:
                    resp = new string(' ', 219);
                    break;
                case 133:
                    resp = new string(' ', 2);
                    break;
                case 134:
                    resp = new string(' ', 8);
                    break;
                case 135:
                    resp = new string(' ', 7250);
                    break;
                case 136:
                    resp = new string(' ', 3);
                    break;
                case 137:
                    resp = new string(' ', 6);
                    break;
                case 138:
                    resp = new string(' ', 10);
                    break;
                case 139:
                    resp = new string(' ', 2);
                    break;
                case 140:
                    resp = new string(' ', 1164);
                    break;
                case 141:
                    resp = new string(' ', 1);
                    break;
                case 142:
                    resp = new string(' ', 1);
                    break;
                case 143:
                    resp = new string(' ', 2);
                    break;
                case 144:
                    resp = new string(' ', 1);
                    break;
                case 145:
                    resp = new string(' ', 2);
                    break;
                case 146:
                    resp = new string(' ', 1);
                    break;
                case 147:
                    resp = new string(' ', 1);
                    break;
                case 148:
                    resp = new string(' ', 5);
                    break;
                case 149:
                    resp = new string(' ', 22);
                    break;
                case 150:
                    resp = new string(' ', 2);
                    break;
                case 151:
                    resp = new string(' ', 2);
                    break;
                case 152:
                    resp = new string(' ', 14);
                    break;
                case 153:
                    resp = new string(' ', 4);
                    break;
                case 154:
                    resp = new string(' ', 14);
                    break;
                case 155:
                    resp = new string(' ', 14);
                    break;
                case 156:
                    resp = new string(' ', 12);
                    break;
                case 157:
                    resp = new string(' ', 14);
                    break;
                case 158:
                    resp = new string(' ', 7);
                    break;
                case 159:
                    resp = new string(' ', 280);
                    break;
                case 160:
                    resp = new string(' ', 280);
                    break;
                case 161:
                    resp = new string(' ', 180);
                    break;
                case 162:
                    resp = new string(' ', 3);
                    break;
                case 163:
                    resp = new string(' ', 20);
                    break;
                case 164:
                    resp = new string(' ', 6);
                    break;
                case 165:
                    resp = new string(' ', 1);
                    break;
                case 166:
                    resp = new string(' ', 256);
                    break;
                case 167:
                    resp = new string(' ', 8);
                    break;
                case 168:
                    resp = new string(' ', 0);
                    break;
                case 169:
                    resp = new string(' ', 573);
                    break;
                case 170:
                    resp = new string(' ', 599);
                    break;
                case 171:
                    resp = new string(' ', 8);
                    break;
                case 172:
                    resp = new string(' ', 14);
                    break;
                case 173:
                    resp = new string(' ', 14);
                    break;
                // Codes 501 and 578 sit outside the run from 1 to 173 and get 38 and 60
                // characters.
                case 501:
                    resp = new string(' ', 38);
                    break;
                case 578:
                    resp = new string(' ', 60);
                    break;
            }
            // The code is sent as its decimal text, so 3 goes out as "3".
            int cod_retorno = DarumaFramework.rRetornarInformacao_ECF_Daruma(cod.ToString(), ref resp);
            // TrataRetorno assigns retorno through its out parameter, so the instance created at
            // the top never reaches the caller.
            TrataRetorno(cod_retorno, out retorno);
            // info is taken from resp even when the returned result reports an error, so callers
            // must check the code before using the text.
            info = resp.AsString();
            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }
        /// <summary>
        /// Reads the registered tax rates into listaAliquotas. The driver fills a 150-character
        /// buffer, which is trimmed and split on configuracao.CaracterSeparador only when the
        /// converted result code is 1. Otherwise the list stays empty. When the driver result has
        /// errors and none has code 258, status 27 is read, and unless its code is 283 that
        /// converted status replaces the driver result.
        /// </summary>
        private RetornoIF ObtemAliquotasCadastras(out List<string> listaAliquotas)
        {
            // Preset so the catch block has an instance to update when the driver call throws
            // before TrataRetorno runs.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            // Capacity 28 is only a starting size. The split below replaces the list with a new
            // one of whatever length the text yields.
            listaAliquotas = new List<string>(28);
            ECF.EstruturaPastas(true, "Daruma");
            try
            {
                // Local string that shadows the public aliquotas field, which this method leaves
                // untouched.
                var aliquotas = new string(' ', 150);
                int cod_retorno = DarumaFramework.rLerAliquotas_ECF_Daruma(ref aliquotas);

                TrataRetorno(cod_retorno, out retorno);
                // Example: with a separator of ';', a buffer "1800;1200;0500" followed by spaces
                // trims to "1800;1200;0500" and splits into three entries.
                if (retorno.Retorno.Codigo == 1)
                    listaAliquotas = aliquotas.AsString().Trim().Split(configuracao.CaracterSeparador).ToList();

                // When an error with code 258 is present, the fallback is skipped and the driver
                // result is returned as it stands.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    var statusGaveta = RetornaStatus(27);
                    // Status code 283 keeps the driver's own errors. Any other status code is
                    // returned instead, converted to the standard form.
                    if (statusGaveta.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusGaveta);
                    }
                }
            }
            catch(Exception ex)
            {
                // Replaces the summary with message 0 and appends message 2 carrying the
                // exception. Errors already on retorno stay in the list.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }
        /// <summary>
        /// Maps the surcharge or discount kind to a two-character code: A or D for surcharge or
        /// discount, followed by $ for an amount or % for a percentage. Any other value returns an
        /// empty string.
        /// </summary>
        private static string RetornaSimboloDescAcres(IAD_IF iad)
        {
            switch (iad)
            {
                case IAD_IF.Acrescimo: //--------------------- (Acrescimo Valor)
                    return "A$";
                case IAD_IF.Acrescimo_Percentual: //---------- (Acrescimo Percentual)
                    return "A%";
                case IAD_IF.Desconto: //---------------------- (Desconto Valor)
                    return "D$";
                case IAD_IF.Desconto_Percentual: //-----------(Desconto Percentual)
                    return "D%";
                default:
                    return "";
                    
            }
        }
        /// <summary>
        /// Cancels the surcharge (cancelaAcrescimo true) or the discount on item numItem. It goes
        /// ahead only when RetornaStatusCupomFiscal reports code 268; any other status is converted
        /// and returned without a driver call. ValidaIndice, given 3, must then return code 1 and
        /// supplies the item text sent to the driver. An exception yields message 0 plus message 2
        /// carrying the exception.
        /// </summary>
        private RetornoIF CancelaAcrescimoDescontoItemCupomFiscal(int numItem, bool cancelaAcrescimo)
        {
            // Preset to message -1. The status query below replaces it, so the preset only matters
            // if that query throws and the catch updates it.
            RetornoIF retorno = new RetornoIF {Retorno = RetornoIF.RetornaMensagem(-1)};
            int cod_retorno = 0;
            try
            {
                // The status query runs before EstruturaPastas(true, ...), so it is outside the
                // bracket opened on the next line.
                retorno = RetornaStatusCupomFiscal();
                ECF.EstruturaPastas(true, "Daruma");
                if (retorno.Retorno.Codigo == 268)
                {
                    string NumItem;
                    // On a failed validation, the ValidaIndice result itself is returned and no
                    // cancel call is made.
                    retorno = ValidaIndice(numItem, 3, out NumItem);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        if (cancelaAcrescimo)
                            cod_retorno = DarumaFramework.iCFCancelarAcrescimoItem_ECF_Daruma(NumItem);
                        else
                            cod_retorno = DarumaFramework.iCFCancelarDescontoItem_ECF_Daruma(NumItem);

                        TrataRetorno(cod_retorno, out retorno);

                        // Same fallback as the tax-rate read but with status 29. Unless that
                        // status code is 285, it replaces the driver result.
                        if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                        {
                            var statusGaveta = RetornaStatus(29);
                            if (statusGaveta.Retorno.Codigo != 285)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(statusGaveta);
                            }
                        }
                    }
                }
                else
                {
                    // The receipt-state result becomes the answer, so callers see why the cancel
                    // was not attempted.
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }
        /// <summary>
        /// Counterpart of the fiscal cancel that skips the receipt-state check and goes straight to
        /// ValidaIndice and the iCNF driver calls. Its error fallback has two stages. Status 29
        /// with any code but 285 is returned. If it is 285, RetornaStatusCupomNaoFiscal is read and
        /// returned unless its code is 279. Only when both checks pass does the driver's own error
        /// result stay.
        /// </summary>
        private RetornoIF CancelaAcrescimoDescontoItemCupomNaoFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int cod_retorno = 0;
            ECF.EstruturaPastas(true, "Daruma");
            try
            {
                string NumIt;
                retorno = ValidaIndice(numItem, 3, out NumIt);
                if (retorno.Retorno.Codigo == 1)
                {
                    if (cancelaAcrescimo)
                        cod_retorno = DarumaFramework.iCNFCancelarAcrescimoItem_ECF_Daruma(NumIt);
                    else
                        cod_retorno = DarumaFramework.iCNFCancelarDescontoItem_ECF_Daruma(NumIt);

                    TrataRetorno(cod_retorno, out retorno);

                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF statusGaveta = RetornaStatus(29);
                        if (statusGaveta.Retorno.Codigo != 285)
                        {
                            retorno = ConverteRetornoStatusEmRetornoPadrao(statusGaveta);
                        }
                        else
                        {
                            statusGaveta = RetornaStatusCupomNaoFiscal();
                            if (statusGaveta.Retorno.Codigo != 279)
                            {
                                retorno = ConverteRetornoStatusEmRetornoPadrao(statusGaveta);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }
        /// <summary>
        /// Adds each totalizer value to the caller's running sums, so callers start them at zero to
        /// get plain totals. A key containing "T" goes to the ICMS total, and also to the taxed
        /// ICMS total unless it contains TF, TN or TI. Every other key goes to the ISSQN total, and
        /// also to the taxed ISSQN total unless it contains SF, SN or SI. Example: T01=10, TF=5,
        /// S01=3, SN=2 gives totalIcms 15, totalIcmsTributado 10, totalIssqn 5, totalIssqnTributado
        /// 3.
        /// </summary>
        private static void ObterValoresTotaisTotalizadores(IEnumerable<KeyPair<string, decimal>> listaTotalizadores, ref decimal totalIcms, ref decimal totalIcmsTributado, ref decimal totalIssqn, ref decimal totalIssqnTributado)
        {
            foreach (var totalizador in listaTotalizadores)
            {
                if (totalizador.Key.Contains("T"))
                {
                    totalIcms += totalizador.Value;
                    if (!totalizador.Key.Contains("TF") && !totalizador.Key.Contains("TN") && !totalizador.Key.Contains("TI"))
                        totalIcmsTributado += totalizador.Value;
                }
                else
                {
                    totalIssqn += totalizador.Value;
                    if (!totalizador.Key.Contains("SF") && !totalizador.Key.Contains("SN") && !totalizador.Key.Contains("SI"))
                        totalIssqnTributado += totalizador.Value;
                }
            }
        }
        /// <summary>
        /// Splits valoresTotalizadores into 28 consecutive 13-character fields and pairs field i
        /// with aliquotas[i]. That is 28 × 13 = 364 characters, the length RetornaInformacaoDaruma
        /// allocates for code 3. Shorter text throws ArgumentOutOfRangeException, fewer than 28
        /// labels throws IndexOutOfRangeException, and characters past 364 are ignored.
        /// </summary>
        private static List<KeyPair<string, decimal>> AdicionaTotalizadoresFiscais(string valoresTotalizadores, string[] aliquotas)
        {
            var lista = new List<KeyPair<string, decimal>>();
            var valor = new decimal[28];
            for (int i = 0; i < 28; i++)
            {
                // A comma is inserted after the eleventh digit, so "0000000012345" becomes
                // "00000000123,45" before ToDecimal(2) parses it.
                valor[i] = valoresTotalizadores.Substring(0, 13).Insert(11, ",").ToDecimal(2);
                // Removing the consumed field moves the next one to the front, so the Substring
                // above always reads from index 0.
                valoresTotalizadores = valoresTotalizadores.Remove(0, 13);
                var item = new KeyPair<string, decimal>(aliquotas[i], valor[i]);
                lista.Add(item);
            }
            return lista;
        }
        /// <summary>
        /// Checks the value and code through ValidaDescAcres. Only on result code 1 does it
        /// totalize the fiscal receipt with code ad and the returned valDecimal; a failed
        /// validation is returned without any driver call.
        /// </summary>
        private RetornoIF TotalizaAcresDesc(decimal valor, string ad)
        {
            ECF.EstruturaPastas(true, "Daruma");
            var retorno = ValidaDescAcres(valor, ad, out var valDecimal);
            if (retorno.Retorno.Codigo == 1)
            {
                int cod_retorno = DarumaFramework.iCFTotalizarCupom_ECF_Daruma(ad, valDecimal);
                TrataRetorno(cod_retorno, out retorno);
            }
            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }
        /// <summary>
        /// Same sequence as TotalizaAcresDesc, but the driver call is
        /// iCNFTotalizarComprovante_ECF_Daruma.
        /// </summary>
        private RetornoIF TotalizaAcresDescCnf(decimal valor, string ad)
        {
            ECF.EstruturaPastas(true, "Daruma");
            var retorno = ValidaDescAcres(valor, ad, out var valDecimal);
            if (retorno.Retorno.Codigo == 1)
            {
                int cod_retorno = DarumaFramework.iCNFTotalizarComprovante_ECF_Daruma(ad, valDecimal);
                TrataRetorno(cod_retorno, out retorno);
            }
            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }
        /// <summary>
        /// Copies rate strings, converted by FormataDecimal, into TI01 through TI16 by position:
        /// entry 0 to TI01, entry 15 to TI16. Entries from index 16 on are converted but not
        /// stored. A null list leaves aliquotas unchanged.
        /// </summary>
        private static void PreencherAliquotasIcms(List<string> lista, ref AliquotasIF aliquotas)
        {
            if (lista != null)
            {
                for (int i = 0; i < lista.Count; i++)
                {
                    decimal aliquota = FormataDecimal(lista[i]);
                    switch (i)
                    {
                        case  0: aliquotas.TI01.Aliquota = aliquota; break; case  1: aliquotas.TI02.Aliquota = aliquota; break;
                        case  2: aliquotas.TI03.Aliquota = aliquota; break; case  3: aliquotas.TI04.Aliquota = aliquota; break;
                        case  4: aliquotas.TI05.Aliquota = aliquota; break; case  5: aliquotas.TI06.Aliquota = aliquota; break;
                        case  6: aliquotas.TI07.Aliquota = aliquota; break; case  7: aliquotas.TI08.Aliquota = aliquota; break;
                        case  8: aliquotas.TI09.Aliquota = aliquota; break; case  9: aliquotas.TI10.Aliquota = aliquota; break;
                        case 10: aliquotas.TI11.Aliquota = aliquota; break; case 11: aliquotas.TI12.Aliquota = aliquota; break;
                        case 12: aliquotas.TI13.Aliquota = aliquota; break; case 13: aliquotas.TI14.Aliquota = aliquota; break;
                        case 14: aliquotas.TI15.Aliquota = aliquota; break; case 15: aliquotas.TI16.Aliquota = aliquota; break;
                    }
                }
            }
        }
        /// <summary>
        /// Same positional copy as PreencherAliquotasIcms, into TS01 through TS16, with the same
        /// handling of null lists and entries past index 15.
        /// </summary>
        private static void PreencherAliquotasIss(List<string> lista, ref AliquotasIF aliquotas)
        {
            if (lista != null)
            {
                for (int i = 0; i < lista.Count; i++)
                {
                    decimal aliquota = FormataDecimal(lista[i]);
                    switch (i)
                    {
                        case  0: aliquotas.TS01.Aliquota = aliquota; break; case  1: aliquotas.TS02.Aliquota = aliquota; break;
                        case  2: aliquotas.TS03.Aliquota = aliquota; break; case  3: aliquotas.TS04.Aliquota = aliquota; break;
                        case  4: aliquotas.TS05.Aliquota = aliquota; break; case  5: aliquotas.TS06.Aliquota = aliquota; break;
                        case  6: aliquotas.TS07.Aliquota = aliquota; break; case  7: aliquotas.TS08.Aliquota = aliquota; break;
                        case  8: aliquotas.TS09.Aliquota = aliquota; break; case  9: aliquotas.TS10.Aliquota = aliquota; break;
                        case 10: aliquotas.TS11.Aliquota = aliquota; break; case 11: aliquotas.TS12.Aliquota = aliquota; break;
                        case 12: aliquotas.TS13.Aliquota = aliquota; break; case 13: aliquotas.TS14.Aliquota = aliquota; break;
                        case 14: aliquotas.TS15.Aliquota = aliquota; break; case 15: aliquotas.TS16.Aliquota = aliquota; break;
                    }
                }
            }
        }
        #endregion
    }
}
