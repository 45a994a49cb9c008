using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Resources;
using Draberix.Class;
using System.Configuration;
using Draberix.Log_Events;
using Ionic.Zip;
using System.Text.RegularExpressions;

namespace Draberix.Functions
{
    /// <summary>
    /// Holds no state apart from the regex field below; every member is static and is called
    /// directly on the class.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Scratch slot for the regex-based checks: isValidDate, isValidTime, isValidDecimal,
        /// isValidNumber, isValidEMail and ValidadeRegEx each assign a freshly built Regex here
        /// immediately before matching, so no value is carried from one call to the next.
        /// </summary>
        private static Regex expressaoRegular;
        
        /// <summary>
        /// Verifica se o valor informado é o proprio valor repetindo, Ex. 11111111 ou 00000000.
        /// </summary>
        /// <param name="element">Valor a ser verificado.</param>
        /// <returns>True campos repetidos False Campos não são repedidos</returns>
        public static bool IsEveryWordEqual(string element)
        {
            // Null and empty input fall through to this false, so a blank value is not treated as
            // a run of equal characters.
            bool res = false;
            if (!string.IsNullOrEmpty(element) && element.Length > 0)
            {
                char verificador = element[0];
                // The first character repeated to the full length is the only string the input can
                // equal; e.g. "00000000" matches "0" repeated 8 times, while "00000001" differs in
                // the last place.
                string valor = new string(verificador, element.Length);
                return element.Equals(valor);
            }
            return res;
        }

        /// <summary>
        /// Queries WMI for every Win32_NetworkAdapterConfiguration instance and gathers the
        /// addresses of the adapters that report IP as enabled.
        /// </summary>
        public static string verificaIpInterno()
        {
            ManagementClass Mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection Moc = Mc.GetInstances();
            string ipFormatado = "";
            ManagementObject mo = new ManagementObject();
            foreach (ManagementObject Mo in Moc)
            {
                // The ipEnabled property is cast straight to bool; adapters reporting false are
                // skipped so their address arrays are not read.
                if ((bool)Mo["ipEnabled"] == false)
                    continue;

                String[] ips = (String[])Mo["IPAddress"];

                // Every address of every enabled adapter is appended in enumeration order with
                // nothing placed between them.
                foreach (string ip in ips)
                    ipFormatado += ip;
            }
            // When no adapter is enabled the result is the empty string.
            return ipFormatado;
        }

        /// <summary>
        /// Verifica o IP Externo da maquina.
        /// </summary>
        /// <returns>String que representa o ip externo.</returns>
        public static string VerificaIpExterno()
        {
            string valor = "";

            try
            {
                // Fetches the page at a fixed HTTP address with a blocking request; any network or
                // parsing failure lands in the catch below.
                System.Net.WebRequest Requisicao = System.Net.WebRequest.Create("http://www.ipcheck.example/ip.asp");
                System.Net.HttpWebResponse Resposta = (System.Net.HttpWebResponse)Requisicao.GetResponse();
                System.IO.Stream SS = Resposta.GetResponseStream();
                System.IO.StreamReader SR = new System.IO.StreamReader(SS);
                string Site = SR.ReadToEnd();
                SR.Close();
                SS.Close();
                Resposta.Close();

                valor = "IP.";
                // The address is located by position: the scan starts 30 characters past the end
                // of the first "IP." marker in the page, so the page layout must keep exactly that
                // gap before the address text.
                int PosicaoInicialP = Site.IndexOf(valor) + valor.Length + 30;
                valor = string.Empty;
                // Characters are copied one at a time until the next '<', i.e. up to the start of
                // the following HTML tag; running past the end of the page throws and is handled
                // by the catch.
                while (Site[PosicaoInicialP].ToString() != "<")
                {
                    valor += Site[PosicaoInicialP].ToString();
                    PosicaoInicialP++;
                }
            }
            catch
            {
                // Every failure, including network errors and an index past the end of the page,
                // is reported as an empty string instead of an exception.
                valor = "";
            }

            // Trim removes spaces or line breaks that sit between the marker offset and the
            // closing tag.
            return valor.Trim();
        }

        /// <summary>
        /// Funcao para validar CPF
        /// </summary>
        /// <param name="aNum">Número do CPF</param>
        /// <returns>Verdadeiro se o CPF é valido</returns>
        public static bool ValidCPF(string aNum)
        {
            // vNum holds the nine base digits and vDig the two computed check digits.
            int vPos;
            int[] vNum = new int[9];
            int[] vDig = new int[2];
            string vStrNum;
            bool vRetorno = false;
            // The whole check runs inside a try so that a conversion or indexing exception yields
            // false instead of propagating.
            try
            {
                // Null or empty input is rejected before any stripping or parsing.
                if (string.IsNullOrEmpty(aNum))
                    { return false;}

                //Retiro tudo que for pontuação e faço o TRIM
                vStrNum = aNum.Replace("-", "").Replace(".", "").Replace("/", "").Replace(" ", "");
                // At least 11 characters must remain after stripping; only positions 0 to 10 are
                // read, so anything beyond the eleventh character is ignored.
                if (!string.IsNullOrEmpty(vStrNum) && vStrNum.Length >= 11)
                {
                    // Repeated-digit numbers such as 11111111111 satisfy the check-digit
                    // arithmetic, so they are rejected here first.
                    if (IsEveryWordEqual(vStrNum)) { return false; }
                    // Each of the first nine characters is converted to its digit value through
                    // ConvertValue.ToInt.
                    for (vPos = 0; vPos <= 8; vPos++)
                    {
                        vNum[vPos] = ConvertValue.ToInt(vStrNum[vPos].ToString());
                    }
                    //Calcula o primeiro digito verificador
                    vDig[0] = vNum[8] * 2 + vNum[7] * 3 + vNum[6] * 4 + vNum[5] * 5 + vNum[4] * 6 + vNum[3] * 7 + vNum[2] * 8 + vNum[1] * 9 + vNum[0] * 10;
                    // Weights run from 10 on the first digit down to 2 on the ninth; the check
                    // digit is 11 minus the remainder mod 11, and results of 10 or 11 become 0 on
                    // the next line. Worked example for 111.444.777-35: the weighted sum is 162,
                    // 162 mod 11 is 8, and 11 - 8 gives 3.
                    vDig[0] = ConvertValue.ToInt(11 - vDig[0] % 11);
                    vDig[0] = (vDig[0] >= 10) ? 0 : vDig[0];
                    //Calcula o segundo digito verificador
                    vDig[1] = vDig[0] * 2 + vNum[8] * 3 + vNum[7] * 4 + vNum[6] * 5 + vNum[5] * 6 + vNum[4] * 7 + vNum[3] * 8 + vNum[2] * 9 + vNum[1] * 10 + vNum[0] * 11;
                    // The second digit weights the nine base digits 11 down to 3 and the first
                    // check digit by 2; for 111.444.777-35 the sum is 204, 204 mod 11 is 6, and 11
                    // - 6 gives 5, so the computed pair is "35".
                    vDig[1] = ConvertValue.ToInt(11 - vDig[1] % 11);
                    vDig[1] = (vDig[1] >= 10) ? 0 : vDig[1];
                    string campogerado = vDig[0].ToString() + vDig[1].ToString();
                    string ultimasdosenviados = vStrNum[9].ToString() + vStrNum[10].ToString();
                    // The two computed digits are compared as text with the tenth and eleventh
                    // characters of the stripped input.
                    vRetorno = campogerado == ultimasdosenviados;
                }
            }
            catch { vRetorno = false; }
            return vRetorno;

        }

        /// <summary>
        /// Função que valida o CNPJ
        /// </summary>
        /// <param name="aNum">CNPJ a ser validado(Com Máscara)</param>
        /// <returns></returns>
        public static bool ValidCNPJ(string aNum)
        {

            // vNum holds the twelve base digits and vDig the two computed check digits; as in
            // ValidCPF, any exception in the try below becomes false.
            int vPos;
            int[] vNum = new int[12];
            int[] vDig = new int[2];
            string vStrNum = "";
            bool vRetorno = false;
            try
            {
                if (String.IsNullOrEmpty(aNum))
                {
                    return false;
                }
                //Verifico se o CNPJ possuí máscara
                if (aNum.Length == 18)
                {
                    // An 18-character value is taken to be the masked form and only its digit
                    // characters are kept; any other length is used unchanged and so must already
                    // be bare digits.
                    for (vPos = 0; vPos <= 17; vPos++)
                    {
                        char ch = aNum[vPos];
                        if (char.IsNumber(ch))
                        {
                            vStrNum += ch.ToString();
                        }
                    }
                }
                else
                {
                    vStrNum = aNum;
                }
                // At least 14 characters are needed; only the first 14 are read.
                if (!string.IsNullOrEmpty(vStrNum) && vStrNum.Length >= 14)
                {
                    // Repeated-digit values are rejected before the arithmetic, as in ValidCPF.
                    if (IsEveryWordEqual(vStrNum)) { return false; }
                    for (vPos = 0; vPos <= 11; vPos++)
                    {
                        vNum[vPos] = ConvertValue.ToInt(vStrNum[vPos].ToString());
                    }
                    //Calcula o 1º digito verificador
                    vDig[0] = vNum[11] * 2 + vNum[10] * 3 + vNum[9] * 4 + vNum[8] * 5 + vNum[7] * 6 + vNum[6] * 7 + vNum[5] * 8 + vNum[4] * 9 + vNum[3] * 2 + vNum[2] * 3 + vNum[1] * 4 + vNum[0] * 5;
                    // First check digit: weights 5,4,3,2,9,8,7,6,5,4,3,2 on the twelve base digits
                    // from left to right, then 11 minus the remainder mod 11, with 10 or 11 mapped
                    // to 0. Worked example for 11.222.333/0001-81: the sum is 102, 102 mod 11 is
                    // 3, and 11 - 3 gives 8.
                    vDig[0] = 11 - (vDig[0] % 11);
                    vDig[0] = (vDig[0] >= 10) ? 0 : vDig[0];
                    //Calcula o 2º digito verificador
                    vDig[1] = vDig[0] * 2 + vNum[11] * 3 + vNum[10] * 4 + vNum[9] * 5 + vNum[8] * 6 + vNum[7] * 7 + vNum[6] * 8 + vNum[5] * 9 + vNum[4] * 2 + vNum[3] * 3 + vNum[2] * 4
                                  + vNum[1] * 5 + vNum[0] * 6;
                    // Second check digit: weights 6,5,4,3,2,9,8,7,6,5,4,3 on the base digits plus
                    // 2 on the first check digit; for the same example the sum is 120, 120 mod 11
                    // is 10, and 11 - 10 gives 1, so the pair is "81".
                    vDig[1] = 11 - (vDig[1] % 11);
                    vDig[1] = (vDig[1] >= 10) ? 0 : vDig[1];
                    string campogerado = vDig[0].ToString() + vDig[1].ToString();
                    string campo_enviado = vStrNum[12].ToString() + vStrNum[13].ToString();
                    // The computed pair must equal characters 12 and 13 of the digit string
                    // exactly.
                    vRetorno = campogerado == campo_enviado;
                }
            }
            catch { vRetorno = false; }

            return vRetorno;
        }

        /// <summary>
        /// Removes dots, slashes, spaces and hyphens, the punctuation used in masked registration
        /// numbers.
        /// </summary>
        private static string FormatString(string value)
        {
           return value.Replace(".", "").Replace("/", "").Replace(" ", "").Replace("-", "");
        }

        /// <summary>
        /// Valida o numero em relacao a Inscricao estadual
        /// </summary>
        /// <param name="stateAcronym">A sigla do estado.</param>
        /// <param name="ie">Inscricao Estadual Numero.</param>
        /// <returns></returns>
        public static bool ValidateStateRegistration(string stateAcronym, string ie)
        {
            // Punctuation is stripped first, so a masked value and a bare value are checked alike;
            // the filter loop below then drops any remaining characters other than digits and P.
            ie = FormatString(ie);
            Boolean boolRegistration = false;
            String checkSum;
            Int32 somaSum = 0;
            Int32 iSeq; int peso = 0;
            int counter; string textNumber;
            String verifyingDigit = ""; string strStart = "";

            // The literal exemption word, in any letter case, is accepted for every state without
            // a check-digit test.
            if (ie.Trim().ToUpper() == "ISENTO") return true;

            // iSeq is a 1-based position here and in the weight loops below, which read character
            // iSeq - 1.
            iSeq = 1;
            while (iSeq <= ie.Trim().Length)
            {
                // Only digits and the letter P are kept, in either case, so any other separator or
                // letter is dropped before the state rules run. A lower-case "p" is kept as is,
                // and the SP rule treats it as "P".
                if ("0123456789P".IndexOf(ie.Substring(iSeq - 1, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                    strStart += ie.Substring(iSeq - 1, 1);
                iSeq += 1;
            }

            // Each case rebuilds the expected number from the leading digits of strStart plus
            // freshly computed check digits and sets boolRegistration only if that rebuilt text
            // equals strStart exactly, so a wrong length fails just like a wrong digit. An acronym
            // without a case leaves the result false.
            switch (stateAcronym.ToUpper())
            {
                case "AC": // Acre
                    {
                        // Padding with zeros before cutting to the state's length lets the loops
                        // index a short input without going out of range; the final equality with
                        // strStart still rejects the short input, because the rebuilt text has the
                        // full length. AC numbers must begin with 01.
                        verifyingDigit = (strStart.Trim() + "00000000000").Substring(0, 11);
                        if (verifyingDigit.Substring(0, 2) == "01")
                        {
                            somaSum = 0;
                            peso = 4;
                            iSeq = 1;

                            while (iSeq <= 11)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                if (peso == 1)
                                    peso = 9;
                                somaSum = (somaSum + counter * peso);
                                peso -= 1;
                                iSeq += 1;
                            }

                            somaSum = 0;
                            // The check digit is computed over the first 12 digits with weights
                            // 5,4,3,2 followed by 9 down to 2: whenever peso reaches 1 it wraps to
                            // 9.
                            verifyingDigit = (strStart.Trim() + "000000000000").Substring(0, 12);
                            peso = 5; iSeq = 1;

                            while (iSeq <= 12)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));

                                if (peso == 1)
                                    peso = 9;
                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            // A remainder of 0 or 1 gives check digit 0; otherwise the digit is 11
                            // minus the remainder.
                            Int32 sum = somaSum % 11;
                            String checkSumTemp = ((sum < 2) ? "0" : Convert.ToString(11 - sum));
                            // Taking the last character of the text is a pattern used throughout
                            // this method: it keeps a single digit, so a two-character value such
                            // as "10" contributes only its final "0".
                            checkSum = (checkSumTemp.Substring(checkSumTemp.Length - 1));

                            textNumber = (verifyingDigit.Substring(0, 12) + checkSum);

                            // A valid AC number is therefore 13 digits: 12 base digits followed by
                            // this check digit.
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "AL": // Alagoas
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        // Alagoas numbers must start with 24 and have nine digits.
                        if (verifyingDigit.Substring(0, 2) == "24")
                        {
                            // Weights run 9 down to 2 over the first eight digits.
                            somaSum = 0; peso = 9; iSeq = 1;
                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            // This rule multiplies the sum by 10 and uses the remainder itself as
                            // the digit, with remainder 10 becoming 0. Example 240000048: the sum
                            // is 2*9 + 4*8 + 4*2 = 58, 580 mod 11 is 8, so the ninth digit must be
                            // 8.
                            somaSum = (somaSum * 10);
                            
                            Int32 rest = somaSum % 11;
                            checkSum = ((rest == 10 ? "0" : Convert.ToString(rest)).Substring((rest == 10 ? "0" : Convert.ToString(rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "AM": // Amazonas
                    {
                        // No prefix is required for Amazonas; the nine-digit number is weighted 9
                        // down to 2 over its first eight digits.
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        somaSum = 0;
                        iSeq = 1;
                        peso = 9;

                        while (iSeq <= 8)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            somaSum = (somaSum + (counter * peso));
                            peso -= 1;
                            iSeq += 1;
                        }

                        Int32 remainder = somaSum % 11;

                        // A sum of 11 or more uses the usual rule (remainder 0 or 1 gives 0,
                        // otherwise 11 minus the remainder); a smaller sum uses 11 minus the sum
                        // itself, e.g. a sum of 5 gives digit 6.
                        checkSum = ((somaSum >= 11) ?
                            ((remainder < 2) ? "0" : Convert.ToString(11 - remainder))
                            .Substring((remainder < 2 ? "0": Convert.ToString(11 - remainder)).Length - 1) : 
                            (11 - somaSum).ToString());
                        
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        
                        if (textNumber == strStart)
                            boolRegistration = true;

                    }
                    break;
                case "AP": // Amapa
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        peso = 9;
                        // Amapá numbers must start with 03; the prefix is checked before any
                        // weights are applied.
                        if (verifyingDigit.Substring(0, 2) == "03")
                        {
                            verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                            somaSum = 0;
                            textNumber = "";
                            checkSum = "";
                            iSeq = 1;
                            while (iSeq <= 8)
                            {
                                counter = (int.Parse(verifyingDigit.Substring(iSeq - 1, 1)));
                                // textNumber temporarily collects the eight base digits so they
                                // can be read as one integer for the range test.
                                textNumber += counter.ToString();
                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            // Converting the eight digits to an integer drops the leading zero, so
                            // 03012345 becomes 3012345; the range bounds below are written with a
                            // leading zero, which C# reads as an ordinary decimal literal, not
                            // octal.
                            int basecalc = 0, incalc = 0; int i = System.Convert.ToInt32(textNumber);
                            // The integer range chooses two constants: basecalc is added to the
                            // weighted sum and incalc replaces a result of 11. Up to 3017000 uses
                            // 5 and 0, up to 3019022 uses 9 and 1, and anything higher uses 0 and
                            // 0.
                            if (i >= 03000001 && i <= 03017000)
                            {
                                basecalc = 5;
                                incalc = 0;
                            }
                            else if (i >= 03017001 && i <= 03019022)
                            {
                                basecalc = 9;
                                incalc = 1;
                            }
                            else if (i >= 03019023)
                            {
                                basecalc = 0;
                                incalc = 0;
                            }

                            // Worked example 030123459: weights 9 down to 2 give 74, the base
                            // 3012345 falls in the first range so 5 is added for 79, 79 mod 11 is
                            // 2, and 11 - 2 gives 9.
                            somaSum = (somaSum + basecalc);
                            Int32 remainder = somaSum % 11;
                            Int32 subtraction = 11 - remainder;
                            checkSum = (subtraction.ToString());

                            // 11 minus the remainder is used directly, except that 10 becomes 0
                            // and 11 becomes the range's incalc constant.
                            switch (subtraction)
                            {
                                case 10:
                                    checkSum = "0";
                                    break;
                                case 11:
                                    checkSum = incalc.ToString();
                                    break;
                            }

                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);

                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "BA": // Bahia
                    {
                        // Bahia accepts only 8- or 9-digit numbers after filtering; other lengths
                        // return false straight away.
                        switch (strStart.Length)
                        {
                            case 8:
                                verifyingDigit = (strStart.Trim() + "00000000").Substring(0, 8);
                                break;
                            case 9:
                                verifyingDigit = (strStart.Trim() + "00000000").Substring(0, 9);
                                break;
                            default:
                                return false;
                        }

                        // The IndexOf(...) + 1 > 0 test only asks whether the digit appears in the
                        // list. For 8-digit numbers the first digit chooses modulo 10 (0 to 5 or
                        // 8) or modulo 11 (6, 7 or 9); for 9-digit numbers the same choice is made
                        // on the second digit. In each branch the last digit is computed first and
                        // then used to compute the second-to-last.
                        if ("0123458".IndexOf(verifyingDigit.Substring(0, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0 && verifyingDigit.Length == 8)
                        {
                            somaSum = 0;
                            peso = 7;
                            iSeq = 1;
                            // The last digit is computed from the first six digits weighted 7 down
                            // to 2, as 10 minus the remainder mod 10, with remainder 0 giving 0.
                            while (iSeq <= 6)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                if (iSeq == 1)
                                    peso = 7;
                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            // Example 12345663: 1*7 + 2*6 + 3*5 + 4*4 + 5*3 + 6*2 = 77, 77 mod 10
                            // is 7, and 10 - 7 gives 3, which must be the eighth digit.
                            Int32 rest = somaSum % 10;
                            checkSum = ((rest == 0 ? "0" : Convert.ToString(10 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(10 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 7) + checkSum);

                            if (textNumber == strStart)
                                boolRegistration = true;

                            // The second-to-last digit is only worked out once the last one has
                            // matched; a mismatch leaves the result false.
                            if (boolRegistration)
                            {
                                somaSum = 0;
                                peso = 0;
                                iSeq = 1;

                                // Weights run 8 down to 2 over seven positions, but position 7 is
                                // replaced by the verified last digit: for 12345663 the sum is
                                // 8+14+18+20+20+18+3*2 = 104, 104 mod 10 is 4, giving 6 for the
                                // seventh digit.
                                while (iSeq <= 7)
                                {
                                    counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                    switch (iSeq)
                                    {
                                        case 7:
                                            counter = (int.Parse(verifyingDigit.Substring(iSeq, 1)));
                                            break;
                                        case 1:
                                            peso = 8;
                                            break;
                                    }
                                    somaSum = (somaSum + (counter * peso));
                                    peso -= 1;
                                    iSeq += 1;
                                }
                                rest = somaSum % 10;
                                string secondCheckSum = ((rest == 0 ? "0" : Convert.ToString(10 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(10 - rest)).Length - 1));
                                // The rebuilt number places the second computed digit before the
                                // first, matching their positions seven and eight.
                                textNumber = (verifyingDigit.Substring(0, 6) + secondCheckSum + checkSum);

                                boolRegistration = (textNumber == strStart);
                            }
                        }
                        else if ("679".IndexOf(verifyingDigit.Substring(0, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0 && verifyingDigit.Length == 8)
                        {
                            // Same two-step layout as the branch above, but both digits use 11
                            // minus the remainder mod 11, with remainder 0 giving 0 and a result
                            // of 10 cut to its last character.
                            somaSum = 0;
                            peso = 7;
                            iSeq = 1;
                            while (iSeq <= 6)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                if (iSeq == 1)
                                    peso = 7;
                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            checkSum = ((rest == 0 ? "0" : Convert.ToString(11 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 7) + checkSum);

                            if (textNumber == strStart)
                                boolRegistration = true;

                            if (boolRegistration)
                            {
                                somaSum = 0;
                                peso = 0;
                                iSeq = 1;

                                while (iSeq <= 7)
                                {
                                    counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                    switch (iSeq)
                                    {
                                        case 7:
                                            counter = (int.Parse(verifyingDigit.Substring(iSeq, 1)));
                                            break;
                                        case 1:
                                            peso = 8;
                                            break;
                                    }
                                    somaSum = (somaSum + (counter * peso));
                                    peso -= 1;
                                    iSeq += 1;
                                }
                                rest = somaSum % 11;
                                string secondCheckSum = ((rest == 0 ? "0" : Convert.ToString(11 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                                textNumber = (verifyingDigit.Substring(0, 6) + secondCheckSum + checkSum);

                                boolRegistration = (textNumber == strStart);
                            }
                        }
                        else if ("0123458".IndexOf(verifyingDigit.Substring(1, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0 && verifyingDigit.Length == 9)
                        {
                            // Nine-digit form chosen by a second digit in 0 to 5 or 8: the last
                            // digit comes from the first seven digits weighted 8 down to 2, modulo
                            // 10.
                            somaSum = 0;
                            peso = 8;
                            iSeq = 1;
                            while (iSeq <= 7)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                if (iSeq == 1)
                                    peso = 8;
                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 10;
                            checkSum = ((rest == 0 ? "0" : Convert.ToString(10 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(10 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);

                            if (textNumber == strStart)
                                boolRegistration = true;

                            if (boolRegistration)
                            {
                                somaSum = 0;
                                peso = 0;
                                iSeq = 1;

                                // Second pass over eight positions weighted 9 down to 2, with
                                // position 8 replaced by the verified last digit.
                                while (iSeq <= 8)
                                {
                                    counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                    switch (iSeq)
                                    {
                                        case 8:
                                            counter = (int.Parse(verifyingDigit.Substring(iSeq, 1)));
                                            break;
                                        case 1:
                                            peso = 9;
                                            break;
                                    }
                                    somaSum = (somaSum + (counter * peso));
                                    peso -= 1;
                                    iSeq += 1;
                                }
                                rest = somaSum % 10;
                                string secondCheckSum = ((rest == 0 ? "0" : Convert.ToString(11 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                                textNumber = (verifyingDigit.Substring(0, 7) + secondCheckSum + checkSum);

                                boolRegistration = (textNumber == strStart);

                            }
                        }
                        else if ("679".IndexOf(verifyingDigit.Substring(1, 1), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0 && verifyingDigit.Length == 9)
                        {
                            // Nine-digit form chosen by a second digit of 6, 7 or 9: the same
                            // weights as the previous branch, with both digits taken modulo 11.
                            somaSum = 0;
                            peso = 8;
                            iSeq = 1;
                            while (iSeq <= 7)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                if (iSeq == 1)
                                    peso = 8;
                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            checkSum = ((rest == 0 ? "0" : Convert.ToString(11 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);

                            if (textNumber == strStart)
                                boolRegistration = true;

                            if (boolRegistration)
                            {
                                somaSum = 0;
                                peso = 0;
                                iSeq = 1;

                                while (iSeq <= 8)
                                {
                                    counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                    switch (iSeq)
                                    {
                                        case 8:
                                            counter = (int.Parse(verifyingDigit.Substring(iSeq, 1)));
                                            break;
                                        case 1:
                                            peso = 9;
                                            break;
                                    }
                                    somaSum = (somaSum + (counter * peso));
                                    peso -= 1;
                                    iSeq += 1;
                                }
                                rest = somaSum % 11;
                                string secondCheckSum = ((rest == 0 ? "0" : Convert.ToString(11 - rest)).Substring((rest == 0 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                                textNumber = (verifyingDigit.Substring(0, 7) + secondCheckSum + checkSum);

                                boolRegistration = (textNumber == strStart);
                            }
                        }
                    }
                    break;
                case "CE": // Ceara
                    {
                        // Ceará numbers have nine digits: eight base digits and one check digit.
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        somaSum = 0; iSeq = 1; peso = 10;
                        while (iSeq <= 8)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            // The weight comes from 9 + 1 - iSeq, i.e. 9 on the first digit down
                            // to 2 on the eighth.
                            counter = (counter * (9 + 1 - iSeq));
                            somaSum = (somaSum + counter);
                            iSeq += 1;
                        }
                        Int32 rest = somaSum % 11;
                        Int32 sub = 11 - rest;
                        // The digit is 11 minus the remainder, with 10 or 11 becoming 0; for
                        // example a remainder of 4 gives 7.
                        if (sub > 9)
                            sub = 0;
                        checkSum = (Convert.ToString(sub).Substring(Convert.ToString(sub).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "DF": // Distrito Federal
                    {
                        // Distrito Federal numbers have 13 digits: 11 base digits and two check
                        // digits.
                        verifyingDigit = (strStart.Trim() + "0000000000000").Substring(0, 13);
                        peso = 2; somaSum = 0;
                        // Weights are applied from the right: position 11 gets 2, rising to 9 at
                        // position 4, then wrapping back to 2 at position 3.
                        iSeq = 11;

                        while (iSeq >= 1)
                        {

                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            peso += 1;
                            if (peso > 9)
                                peso = 2;
                            iSeq += -1;
                        }
                        Int32 rest = somaSum % 11;
                        // Remainder 0 or 1 gives 0, otherwise 11 minus the remainder.
                        checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                        textNumber = verifyingDigit.Substring(0, 11) + checkSum;

                        // The second digit repeats the scheme over the first 12 characters of the
                        // input, so the twelfth position is weighted 2 and the weights of the
                        // others shift up by one.
                        somaSum = 0; peso = 2; iSeq = 12;
                        while (iSeq >= 1)
                        {
                            counter = (int.Parse(verifyingDigit.Substring(iSeq - 1, 1)));
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            peso += 1;
                            if (peso > 9)
                                peso = 2;
                            iSeq += -1;
                        }
                        rest = somaSum % 11;
                        checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 12) + checkSum);

                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "ES": // Espirito Santo
                    {
                        // Espírito Santo: nine digits, weights 9 down to 2 on the first eight,
                        // remainder 0 or 1 giving 0 and otherwise 11 minus the remainder.
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        somaSum = 0; iSeq = 1; peso = 10;
                        while (iSeq <= 8)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * (9 + 1 - iSeq));
                            somaSum = (somaSum + counter);
                            iSeq += 1;
                        }
                        Int32 rest = somaSum % 11;
                        checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "GO": // Goias
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        // The first two digits are looked up as a substring of the text
                        // "10,11,15"; among digit pairs only 10, 11 and 15 occur there, so those
                        // are the accepted prefixes.
                        if ("10,11,15".IndexOf(verifyingDigit.Substring(0, 2), 0, StringComparison.OrdinalIgnoreCase) + 1 > 0)
                        {
                            somaSum = 0; iSeq = 1; peso = 10;
                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * (9 + 1 - iSeq));
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            // Remainder 0 gives 0; remainder 1 gives 1 only when the eight base
                            // digits lie between 10103105 and 10119997 inclusive, and 0 otherwise;
                            // any other remainder gives 11 minus it.
                            switch (rest)
                            {
                                case 0:
                                    checkSum = "0";
                                    break;
                                case 1:
                                    Int32 num = int.Parse(verifyingDigit.Substring(0, 8));
                                    checkSum = ((num < 10103105 || num > 10119997) ? "0" : "1").Substring((num < 10103105 || num > 10119997 ? "0" : "1").Length - 1);
                                    break;
                                default:
                                    checkSum = (Convert.ToString(11 - rest).Substring(Convert.ToString(11 - rest).Length - 1));
                                    break;
                            }
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "MA": // Maranhão
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        // Maranhão numbers must start with 12; the digit uses the same weights and
                        // remainder rule as Espírito Santo.
                        if (verifyingDigit.Substring(0, 2) == "12")
                        {
                            somaSum = 0; iSeq = 1; peso = 10;
                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * (9 + 1 - iSeq));
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "MT": // Mato Grosso
                    {
                        // Only eight base digits are taken, so a Mato Grosso number passes only as
                        // nine digits: the eight base digits plus the check digit.
                        verifyingDigit = (strStart.Trim() + "0000000000").Substring(0, 8);
                        // Weights run from the right, 2 on position 8 up to 9 on position 1.
                        somaSum = 0; peso = 2; iSeq = 8;
                        while (iSeq >= 1)
                        {
                            counter = (int.Parse(verifyingDigit.Substring(iSeq - 1, 1)));
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            peso += 1;
                            if (peso > 9)
                                peso = 2;
                            iSeq += -1;
                        }
                        Int32 rest = (somaSum % 11);
                        checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                        textNumber = verifyingDigit.Substring(0, 8) + checkSum;
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "MS": // Mato Grosso do Sul
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        // Mato Grosso do Sul numbers must start with 28 and otherwise follow the
                        // nine-digit scheme used for Espírito Santo.
                        if (verifyingDigit.Substring(0, 2) == "28")
                        {

                            somaSum = 0; iSeq = 1; peso = 10;
                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * (9 + 1 - iSeq));
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "MG": // Minas Gerais
                    {
                        // Minas Gerais numbers have 13 digits: 11 base digits and two check
                        // digits.
                        verifyingDigit = (strStart.Trim() + "0000000000000").Substring(0, 13);
                        // For the first check digit a 0 is inserted after the first three digits,
                        // giving a 12-character string to weight.
                        checkSum = verifyingDigit.Substring(0, 3) + "0" + verifyingDigit.Substring(3, 8);
                        peso = 2; iSeq = 1; string strSoma = "";

                        while (iSeq <= 12)
                        {
                            counter = int.Parse(checkSum.Substring(iSeq - 1, 1));
                            // Weights alternate 1, 2, 1, 2 from the left: peso starts at 2 and
                            // flips before each use.
                            peso = (peso == 2 ? 1 : 2);
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            strSoma += counter.ToString();
                            iSeq += 1;
                        }
                        // Each product is written out as text and the digits of that text are
                        // added, so a product of 16 contributes 1 + 6 = 7; this digit sum replaces
                        // somaSum.
                        somaSum = strSoma.Select((t, i) => int.Parse(strSoma.Substring(i, 1))).Sum();
                        counter = somaSum;
                        // Counting up to the next multiple of 10 makes the check digit the
                        // distance to it: a digit sum of 32 needs 8 to reach 40, and a sum already
                        // on a multiple of 10 gives 0.
                        while ((counter % 10) != 0)
                        {
                            counter += 1;
                        }
                        Int32 intImc2 = counter - somaSum;
                        checkSum = intImc2.ToString();
                        textNumber = (verifyingDigit.Substring(0, 11) + checkSum);

                        // Only the first 12 input characters are compared here; shorter input
                        // cannot match and stays false.
                        if (strStart.Length >= 12)
                        {
                            if (textNumber == strStart.Substring(0, 12))
                                boolRegistration = true;
                        }

                        if (boolRegistration)
                        {
                            // The second digit weights the first 12 digits 3, 2, then 11 down to 2
                            // (peso wraps from below 2 to 11), with remainder 0 or 1 giving 0.
                            somaSum = 0; peso = 3; iSeq = 1;

                            while (iSeq <= 12)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                if (peso < 2)
                                    peso = 11;

                                somaSum = (somaSum + (counter * peso));
                                peso -= 1;
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            counter = (11 - rest);
                            checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 12) + checkSum);
                            // Once the first digit has passed, a wrong second digit returns false
                            // at once.
                            if (textNumber == strStart)
                                boolRegistration = true;
                            else
                                return false;
                        }
                    }
                    break;
                case "PA": // Para
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        // Pará numbers must start with 15 and follow the same nine-digit rule as
                        // Espírito Santo.
                        if (verifyingDigit.Substring(0, 2) == "15")
                        {
                            somaSum = 0; iSeq = 1; peso = 10;

                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * (9 + 1 - iSeq));
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "PB": // Paraiba
                    {
                        // Paraíba: nine digits weighted 9 down to 2, and 11 minus the remainder
                        // with 10 or 11 mapped to 0.
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        somaSum = 0; iSeq = 1; peso = 10;
                        while (iSeq <= 8)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * (9 + 1 - iSeq));
                            somaSum = (somaSum + counter);
                            iSeq += 1;
                        }
                        Int32 rest = somaSum % 11;
                        Int32 sub = (11 - rest);
                        if (sub > 9)
                            sub = 0;
                        checkSum = (Convert.ToString(sub).Substring(Convert.ToString(sub).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "PE": // Pernambuco
                    {
                        // Pernambuco numbers are checked as nine digits, seven base digits and two
                        // check digits; padding to 14 only keeps the indexing in range.
                        verifyingDigit = (strStart.Trim() + "00000000000000").Substring(0, 14);
                        peso = 2; somaSum = 0;
                        // The first digit weights the seven base digits from the right, 2 on
                        // position 7 up to 8 on position 1.
                        iSeq = 7;
                        while (iSeq >= 1)
                        {
                            counter = (int.Parse(verifyingDigit.Substring(iSeq - 1, 1)));
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            peso += 1;
                            if (peso > 9)
                                peso = 2;
                            iSeq += -1;
                        }
                        Int32 remainder = somaSum % 11;
                        Int32 subtraction = (11 - remainder);

                        // Remainder 0 or 1 gives digit 0; otherwise the digit is 11 minus the
                        // remainder.
                        if (subtraction > 9)
                            subtraction -= 10;

                        checkSum = (Convert.ToString(subtraction).Substring(Convert.ToString(subtraction).Length - 1));

                        if (remainder == 0 || remainder == 1)
                            checkSum = Convert.ToString(0).Substring(Convert.ToString(0).Length - 1);

                        textNumber = (verifyingDigit.Substring(0, 7) + checkSum);
                        // The input must have at least eight characters, and its first eight must
                        // equal the seven base digits plus this digit.
                        if (strStart.Length >= 8 && textNumber == strStart.Substring(0, 8))
                            boolRegistration = true;

                        if (boolRegistration)
                        {
                            // The second digit weights the first eight input digits from the
                            // right, 2 up to 9, and uses the same remainder rule.
                            somaSum = 0;  peso = 2;
                            iSeq = 8;
                            while (iSeq >= 1)
                            {
                                counter = (int.Parse(verifyingDigit.Substring(iSeq - 1, 1)));
                                counter = (counter * peso);
                                somaSum = (somaSum + counter);
                                peso += 1;
                                if (peso > 9)
                                    peso = 2;
                                iSeq += -1;
                            }
                            remainder = somaSum % 11;
                            subtraction = (11 - remainder);
                            if (subtraction > 9)
                                subtraction -= 10;
                            checkSum = (Convert.ToString(subtraction).Substring(Convert.ToString(subtraction).Length - 1));
                            if (remainder == 0 || remainder == 1)
                                checkSum = Convert.ToString(0).Substring(Convert.ToString(0).Length - 1);
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);

                            // A mismatch on the ninth digit returns false at once; a match
                            // requires strStart to be exactly nine characters.
                            if (textNumber == strStart)
                                boolRegistration = true;
                            else
                                return false;
                        }
                    }
                    break;
                case "PI": // Piaui
                    {
                        // Piauí: same nine-digit rule as Espírito Santo, without a prefix check.
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        somaSum = 0; iSeq = 1; peso = 10;
                        while (iSeq <= 8)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * (9 + 1 - iSeq));
                            somaSum = (somaSum + counter);
                            iSeq += 1;
                        }
                        Int32 rest = somaSum % 11;
                        checkSum = ((rest < 2 ? "0" : Convert.ToString(11 - rest)).Substring((rest < 2 ? "0" : Convert.ToString(11 - rest)).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "PR": // Parana
                    {
                        // Paraná numbers have ten digits: eight base digits and two check digits.
                        verifyingDigit = (strStart.Trim() + "0000000000").Substring(0, 10);
                        // Weights come from the right and cycle 2 to 7: positions 8 down to 1 get
                        // 2,3,4,5,6,7,2,3.
                        somaSum = 0; peso = 2; iSeq = 8;
                        while (iSeq >= 1)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            peso += 1;
                            if (peso > 7)
                                peso = 2;
                            iSeq += -1;
                        }
                        Int32 remainder = somaSum % 11;
                        checkSum = ((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Substring((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        // The second digit is computed over textNumber, i.e. the eight base digits
                        // plus the computed first digit, with weights 2 to 7 cycling from position
                        // 9.
                        somaSum = 0; peso = 2; iSeq = 9;
                        while (iSeq >= 1)
                        {
                            counter = int.Parse(textNumber.Substring(iSeq - 1, 1));
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            peso += 1;
                            if (peso > 7)
                                peso = 2;
                            iSeq += -1;
                        }
                        remainder = somaSum % 11;
                        checkSum = ((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Substring((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Length - 1));
                        // Appending the second digit yields the full ten-character number compared
                        // with the input.
                        textNumber += checkSum;
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "RJ": // Rio de Janeiro
                    {
                        // Rio de Janeiro numbers have eight digits: seven base digits and one
                        // check digit.
                        verifyingDigit = (strStart.Trim() + "00000000").Substring(0, 8);
                        // Weights from the right are 2 to 7 and then 2 again, so positions 7 down
                        // to 1 get 2,3,4,5,6,7,2.
                        somaSum = 0; peso = 2; iSeq = 7;
                        while (iSeq >= 1)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * peso);
                            somaSum = (somaSum + counter);
                            peso += 1;
                            if (peso > 7)
                                peso = 2;
                            iSeq += -1;
                        }
                        Int32 remainder = somaSum % 11;
                        checkSum = ((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Substring((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 7) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "RN": // Rio Grande do Norte
                    {
                        // Rio Grande do Norte accepts 9- or 10-digit numbers; other lengths return
                        // false at once.
                        switch (strStart.Length)
                        {
                            case 9:
                                verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                                break;
                            case 10:
                                verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 10);
                                break;
                            default:
                                return false;
                        }
                        
                        // The nine-digit form must start with 20 and weights its first eight
                        // digits 9 down to 2.
                        if (verifyingDigit.Substring(0, 2) == "20" && verifyingDigit.Length == 9)
                        {
                            somaSum = 0; iSeq = 1;
                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * (9 + 1 - iSeq));
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            // The sum is multiplied by 10 and the remainder mod 11 is itself the
                            // digit, with 10 becoming 0.
                            somaSum = (somaSum * 10);
                            Int32 rest = somaSum % 11;
                            checkSum = ((rest > 9 ? "0" : Convert.ToString(rest)).Substring((rest > 9 ? "0" : Convert.ToString(rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                        else if (verifyingDigit.Length == 10)
                        {
                            // The ten-digit form has no prefix test and weights the first nine
                            // digits 10 down to 2.
                            somaSum = 0; iSeq = 1;
                            while (iSeq <= 9)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * (10 + 1 - iSeq));
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            somaSum = (somaSum * 10);
                            Int32 rest = somaSum % 11;
                            // A remainder of 10 gives the text "10", of which only the last
                            // character "0" is kept.
                            checkSum = ((rest > 10 ? "0" : Convert.ToString(rest)).Substring((rest > 10 ? "0" : Convert.ToString(rest)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 9) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "RO": // Rondonia
                    {
                        // Rondônia has two forms: nine characters, and otherwise a 14-digit number
                        // built from the padded input.
                        if (strStart.Length == 9)
                        {
                            verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 8);
                            // In the nine-digit form only characters 3 to 7 are weighted; the
                            // first three are not part of the sum.
                            checkSum = strStart.Trim().Substring(3, 5);
                            somaSum = 0; iSeq = 1;
                            while (iSeq <= 5)
                            {
                                counter = int.Parse(checkSum.Substring(iSeq - 1, 1));
                                // 7 - iSeq yields weights 6, 5, 4, 3 and 2 for the five digits.
                                counter = (counter * (7 - iSeq));
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            Int32 rest = somaSum % 11;
                            Int32 sub = (11 - rest);
                            // A result of 10 or 11 is reduced by 10, giving 0 or 1.
                            if (sub > 9)
                                sub -= 10;
                            checkSum = (Convert.ToString(sub).Substring(Convert.ToString(sub).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                        else
                        {
                            // The longer form uses 13 base digits and one check digit, 14 in all.
                            verifyingDigit = (strStart.Trim() + "0000000000000").Substring(0, 13);
                            checkSum = verifyingDigit;
                            somaSum = 0;

                            Int32 intPesoProcesso = 7;
                            for (counter = 1; counter <= 13; counter++)
                            {
                                // The weight is intPesoProcesso minus the position: 6 down to 2
                                // for positions 1 to 5, then at position 6 the base jumps from 7
                                // to 15, so positions 6 to 13 get 9 down to 2.
                                if (intPesoProcesso - counter == 1)
                                {
                                    intPesoProcesso = 15;
                                }
                                int intDigito = int.Parse(checkSum.Substring(counter - 1, 1));
                                intDigito = (intDigito * ((intPesoProcesso) - (counter)));
                                somaSum = (somaSum + intDigito);
                            }


                            Int32 remainder = somaSum % 11;
                            Int32 subtraction = (11 - remainder);
                            if (subtraction > 9)
                                subtraction -= 10;
                            checkSum = (Convert.ToString(subtraction).Substring(Convert.ToString(subtraction).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 13) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "RR": // Roraima
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        // Roraima numbers must start with 24.
                        if (verifyingDigit.Substring(0, 2) == "24")
                        {
                            somaSum = 0; iSeq = 1;
                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                // Weights rise with position, 1 on the first digit to 8 on the
                                // eighth, and the check digit is the sum modulo 9.
                                counter = (counter * iSeq);
                                somaSum = (somaSum + counter);
                                iSeq += 1;
                            }
                            Int32 remainder = somaSum % 9;

                            checkSum = (Convert.ToString(remainder).Substring(Convert.ToString(remainder).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                    }
                    break;
                case "RS": // Rio Grande do Sul
                    {
                        verifyingDigit = (strStart.Trim() + "0000000000").Substring(0, 10);
                        // The first three digits are read as a number; only when it is above zero
                        // is the check done, otherwise the result stays false.
                        Int32 univDigitPart1 = int.Parse(verifyingDigit.Substring(0, 3));
                        if (univDigitPart1 > 0)
                        {

                            // Weights from the right cycle 2 to 9 over nine base digits, so
                            // positions 9 down to 2 get 2 through 9 and position 1 gets 2;
                            // remainder 0 or 1 gives 0.
                            somaSum = 0; peso = 2; iSeq = 9;
                            while (iSeq >= 1)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * peso);
                                somaSum = (somaSum + counter);
                                peso += 1;
                                if (peso > 9)
                                    peso = 2;
                                iSeq += -1;
                            }
                            Int32 remainder = somaSum % 11;
                            checkSum = ((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Substring((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Length - 1));
                            textNumber = (verifyingDigit.Substring(0, 9) + checkSum);
                            // A ten-digit match is required; a mismatch returns false immediately.
                            if (textNumber == strStart)
                                boolRegistration = true;
                            else
                                return false;
                        }
                    }
                    break;
                case "SC": // Santa Catarina
                    {
                        // Santa Catarina: nine digits weighted 9 down to 2, remainder 0 or 1
                        // giving 0, otherwise 11 minus the remainder.
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        somaSum = 0; iSeq = 1;
                        while (iSeq <= 8)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * (9 + 1 - iSeq));
                            somaSum = (somaSum + counter);
                            iSeq += 1;
                        }
                        Int32 remainder = (somaSum % 11);
                        checkSum = ((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Substring((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Length - 1));
                        if (remainder == 0 || remainder == 1)
                        {
                            checkSum = Convert.ToString(0);
                        }

                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "SE": // Sergipe
                    {
                        // Sergipe: nine digits weighted 9 down to 2; 11 minus the remainder, with
                        // 10 or 11 mapped to 0.
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        somaSum = 0; iSeq = 1;

                        while (iSeq <= 8)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                            counter = (counter * (9 + 1 - iSeq));
                            somaSum = (somaSum + counter);
                            iSeq += 1;
                        }

                        Int32 rest = somaSum % 11;
                        Int32 sub = (11 - rest);
                        if (sub > 9)
                            sub = 0;
                        checkSum = (Convert.ToString(sub).Substring(Convert.ToString(sub).Length - 1));
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "SP": // Sao Paulo
                    {
                        // A leading P, in either case, selects the rural producer form; all other
                        // input uses the 12-digit form.
                        if (strStart.StartsWith("P", StringComparison.OrdinalIgnoreCase))
                        {
                            //"Produtor Rural PF: 12 dígitos, sendo que o 1º deverá ser “P” e o 9º sempre “P” aba10Dig."
                            verifyingDigit = (strStart.Trim() + "0000000000000").Substring(0, 13);
                            // Only the eight digits after the P feed the sum.
                            checkSum = (verifyingDigit.Substring(1, 8));
                            // Weights run 1, 3, 4, 5, 6, 7, 8, 10: the switch skips 2 and 9 as
                            // peso advances.
                            somaSum = 0; peso = 1; iSeq = 1;

                            while (iSeq <= 8)
                            {
                                counter = int.Parse(checkSum.Substring(iSeq - 1, 1));
                                counter = (counter * peso);
                                somaSum = (somaSum + counter);
                                peso += 1;
                                switch (peso)
                                {
                                    case 2:
                                        peso = 3;
                                        break;
                                    case 9:
                                        peso = 10;
                                        break;
                                }
                                iSeq += 1;
                            }
                            Int32 remainder = somaSum % 11;
                            checkSum = (Convert.ToString(remainder).Substring(Convert.ToString(remainder).Length - 1));
                            // The rebuilt text keeps the first nine characters of the input,
                            // inserts the digit (sum mod 11, last character kept) after them, and
                            // then appends the next three input characters, 13 characters in all.
                            textNumber = (verifyingDigit.Substring(0, 9) + checkSum + verifyingDigit.Substring(10, 3));
                            if (textNumber == strStart)
                                boolRegistration = true;
                        }
                        else
                        {
                            // The ordinary form has 12 digits, with check digits at positions 9
                            // and 12.
                            verifyingDigit = (strStart.Trim() + "000000000000").Substring(0, 12);
                            somaSum = 0; peso = 1; iSeq = 1;
                            while (iSeq <= 8)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * peso);
                                somaSum = (somaSum + counter);
                                peso += 1;
                                switch (peso)
                                {
                                    case 2:
                                        peso = 3;
                                        break;
                                    case 9:
                                        peso = 10;
                                        break;
                                }
                                iSeq += 1;
                            }
                            Int32 remainder = somaSum % 11;
                            checkSum = (Convert.ToString(remainder).Substring(Convert.ToString(remainder).Length - 1));
                            // The first check digit, the sum mod 11 with a remainder of 10 cut to
                            // "0", is placed ninth, followed by the input's tenth and eleventh
                            // digits. Example 110042490114: the sum is 1+3+0+0+24+14+32+90 = 164,
                            // 164 mod 11 is 10, so the ninth digit must be 0.
                            textNumber = (verifyingDigit.Substring(0, 8) + checkSum + verifyingDigit.Substring(9, 2));

                            // The second digit weights the first 11 input digits from the right, 2
                            // rising to 10 and then wrapping to 2; for the example the sum is 125,
                            // and 125 mod 11 gives 4.
                            somaSum = 0; peso = 2; iSeq = 11;

                            while (iSeq >= 1)
                            {
                                counter = int.Parse(verifyingDigit.Substring(iSeq - 1, 1));
                                counter = (counter * peso);
                                somaSum = (somaSum + counter);
                                peso += 1;
                                if (peso > 10)
                                    peso = 2;
                                iSeq += -1;
                            }
                            remainder = somaSum % 11;
                            checkSum = (Convert.ToString(remainder).Substring(Convert.ToString(remainder).Length - 1));
                            textNumber += checkSum;
                        }
                        // Both SP forms share this final equality test against the filtered input.
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
                case "TO": // Tocantis
                    {
                        verifyingDigit = (strStart.Trim() + "000000000").Substring(0, 9);
                        // iSeq starts at 2 so that weight 11 - iSeq runs 9 down to 2 while the
                        // digit index iSeq - 2 runs 0 to 7.
                        somaSum = 0; iSeq = 2;
                        while (iSeq <= 9)
                        {
                            counter = int.Parse(verifyingDigit.Substring(iSeq - 2, 1));
                            counter = (counter * (11 - iSeq));
                            somaSum = (somaSum + counter);
                            iSeq += 1;
                        }
                        Int32 remainder = somaSum % 11;
                        checkSum = (remainder < 2) ? "0" : Convert.ToString(11 - remainder);
                        // Remainder 0 or 1 gives 0, otherwise 11 minus the remainder; the
                        // nine-digit result must equal the input.
                        checkSum = (remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Substring((remainder < 2 ? "0" : Convert.ToString(11 - remainder)).Length - 1);
                        textNumber = (verifyingDigit.Substring(0, 8) + checkSum);
                        if (textNumber == strStart)
                            boolRegistration = true;
                    }
                    break;
            }
            // Stays false for unknown states and for every failed comparison.
            return boolRegistration;
        }


        /// <summary>
        /// Função que Valida a inscrição Estadual de cada Estado
        /// </summary>
        /// <param name="Inscricao">Inscrição Estadual</param>
        /// <param name="UF">Sigla do Estado</param>
        /// <returns></returns>
        public static bool ValidIE(string Inscricao, string UF)
        {
            // Only swaps the argument order; all the work is in ValidateStateRegistration.
            return ValidateStateRegistration(UF, Inscricao);
        }

        /// <summary>
	    /// Permite que um CPF com mascara seja utilizado na aplicação
        /// </summary>
        /// <param name="CPFComMascara">Número do CPF.</param>
        /// <param name="ValidaCPF">Valida o cpf.</param>
        /// <param name="ObrigaCPF_CNPJ">Obriga o preenchimento.</param>
        /// <param name="MsgErro">Texto de Erro.</param>
        /// <returns>verdadeiro se o CPF está correto, falso se não está.</returns>
        public static bool PermiteCpf(string CPFComMascara, bool ValidaCPF, bool ObrigaCPF_CNPJ, ref string MsgErro)
        {
            try
            {
                // Dots, hyphens and spaces are removed only to see whether anything remains; the
                // check itself is made on the original text, which ValidCPF strips again.
                string CPF = CPFComMascara.Replace(".", "").Replace("-", "").Replace(" ", "");
                // MsgErro is cleared so messages left from an earlier call are not carried into
                // this one.
                MsgErro = "";
                // The CNPJ slot is passed empty and CNPJ validation disabled, so only the CPF rule
                // and the required-field rule apply.
                return PermiteCpfCnpj(CPF, "", CPFComMascara, ValidaCPF, false, ObrigaCPF_CNPJ, ref MsgErro);
            }
            catch
            {
                // A null input makes Replace throw; the catch turns that into false with a fixed
                // message.
                MsgErro = "Erro ao validar o CPF!";
                return false;
            }
        }

        /// <summary>
	    /// Permite que um CNPJ com mascara seja utilizado na aplicação
	    /// </summary>
        /// <param name="CNPJComMascara">Número do CNPJ.</param>
        /// <param name="ValidaCNPJ">Valida o CNPJ.</param>
        /// <param name="ObrigaCPF_CNPJ">Obriga o preenchimento.</param>
        /// <param name="MsgErro">Texto de erro de log do cnpj.</param>
        /// <returns>verdadeiro se o CNPJ está correto, falso se não está.</returns>
        public static bool PermiteCnpj(string CNPJComMascara, bool ValidaCNPJ, bool ObrigaCPF_CNPJ, ref string MsgErro)
        {
            try
            {
                // The hyphen is turned into a space and spaces are then removed, so hyphens vanish
                // along with dots and slashes.
                string CNPJ = CNPJComMascara.Replace(".", "").Replace("-", " ").Replace("/", "").Replace(" ", "");
                MsgErro = "";
                // Mirrors PermiteCpf with the CPF slot empty, so only CNPJ validation and the
                // required-field rule can apply.
                return PermiteCpfCnpj("", CNPJ, CNPJComMascara, false, ValidaCNPJ, ObrigaCPF_CNPJ, ref MsgErro);
            }
            catch
            {
                MsgErro = "Erro ao validar o CNPJ!";
                return false;
            }
        }

        /// <summary>
        /// Permite que um CPF ou CNPJ sejam utilizado na aplicação
        /// </summary>
        /// <param name="CPF">Número do CPF.</param>
        /// <param name="CNPJ">Número do CNPJ.</param>
        /// <param name="docComMascara">Documento com mascara.</param>
        /// <param name="ValidaCPF">Valida o cpf.</param>
        /// <param name="ValidaCNPJ">Valida o CNPJ.</param>
        /// <param name="ObrigaCPF_CNPJ">Obriga o preenchimento.</param>
        /// <param name="MsgErro">Texto de erro de log do cnpj.</param>
        /// <returns>verdadeiro se o documento está correto, falso se não está.</returns>
        private static bool PermiteCpfCnpj(string CPF, string CNPJ, string docComMascara, bool ValidaCPF, bool ValidaCNPJ, bool ObrigaCPF_CNPJ, ref string MsgErro)
        {
            try
            {
                // Ok starts true, so with no validation requested and the field not required, any
                // input, even empty, passes.
                bool Ok = true;
                if (ValidaCPF && (CPF != ""))
                {
                    // The stripped CPF and CNPJ arguments only decide whether a check runs; the
                    // validators receive docComMascara, the text as the caller entered it.
                    Ok = ValidCPF(docComMascara);
                    if (!Ok)
                    {
                        MsgErro = MsgErro + "CPF Inválido!\n";
                    }
                }
                if (ValidaCNPJ && (CNPJ != ""))
                {
                    // When both checks run, Ok holds the CNPJ result, though both error messages
                    // can be appended.
                    Ok = ValidCNPJ(docComMascara);
                    if (!Ok)
                    {
                        MsgErro = MsgErro + "CNPJ Inválido!\n";
                    }
                }
                // Each failure appends its own line to MsgErro, so several messages can accumulate
                // in one call.
                if (ObrigaCPF_CNPJ && ((CPF == "") && (CNPJ == "")))
                {
                    Ok = false;
                    MsgErro = MsgErro + "- O campo CPF/CNPJ é de preenchimento obrigatório!\n";
                }
                return Ok;
            }
            catch
            {
                // On an unexpected error the message is replaced rather than appended.
                MsgErro = "Erro ao verificar a permissão do documento!";
                return false;
            }
        }

        /// <summary>
        /// Função que aplica uma máscara em uma string
        /// </summary>
        /// <param name="Numeros">String com os números a serem mascarados.</param>
        /// <param name="Mascara">String com a máscara a ser utilizada.</param>
        /// <returns></returns>
        public static string setMascara(string Numeros, string Mascara)
        {
            string Retorno = "";
            // Walks the mask once, consuming input characters only at placeholder positions; the
            // loop stops as soon as either string is used up, so literals after the last filled
            // placeholder are not emitted. Example: "12345678901" with mask "NNN.NNN.NNN-NN" gives
            // "123.456.789-01", while "1234" gives "123.4".
            for (int MascaraIndex = 0, NumerosIndex = 0; (MascaraIndex < Mascara.Length && NumerosIndex < Numeros.Length); MascaraIndex++)
            {
                // N, X and A are placeholders; every other mask character is copied literally.
                if (Mascara[MascaraIndex] == 'N' || Mascara[MascaraIndex] == 'X' || Mascara[MascaraIndex] == 'A')
                {
                    // An N placeholder accepts only a digit; a non-digit ends the output there,
                    // keeping what was built so far. X and A accept any character.
                    if (Mascara[MascaraIndex] == 'N' && !char.IsNumber(Numeros[NumerosIndex]))
                    {
                        break;
                    }
                    Retorno += Numeros[NumerosIndex].ToString();
                    NumerosIndex++;
                }
                else
                {
                    Retorno += Mascara[MascaraIndex].ToString();
                }
            }
            return Retorno;
        }

        /// <summary>
        /// Função que calcula a quantidade de dias entre duas datas
        /// </summary>
        /// <param name="aData1">Data Inicial</param>
        /// <param name="aData2">Data Final</param>
        /// <returns>Retorna a Quantidade de dias entre as duas datas</returns>
        public static int CountDaysBetween(DateTime aData1, DateTime aData2)
        {
            TimeSpan TS;
            
            // The earlier date is subtracted from the later one, so the span is non-negative in
            // either argument order; equal dates give a zero span.
            if (aData1 < aData2)
            {
                TS = aData2.Subtract(aData1);
            }
            else
            {
                if (aData1 > aData2)
                {
                    TS = aData1.Subtract(aData2);
                }
                else
                    TS = aData1.Subtract(aData2);
            }

            // Whole days only: the fractional part of TotalDays is truncated, so a span of 1 day
            // 22 hours (about 1.92 days) counts as 1.
            return ConvertValue.ToInt(decimal.Truncate(ConvertValue.ToDecimal(TS.TotalDays)).ToString());  
        }

        /// <summary>
        /// Função que determina se o valor é um número decimal e seta a casa decimal encontrado
        /// </summary>
        /// <param name="aValor">Valor a ser verificado</param>
        /// <returns>True caso seja um numero decimal, False caso valor seja inteiro</returns>
        public static bool IsDecimal(decimal aValor)
        {
            // True when the value minus its truncation toward zero is nonzero: 2.50 gives true,
            // 3.00 gives false, and -1.5 gives true through a remainder of -0.5.
            return (aValor - decimal.Truncate(aValor)) != 0? true : false;
        }

        /// <summary>
        /// Pega apenas a parte flutuante do Valor.
        /// </summary>
        /// <param name="aValor"> Valor </param>
        /// <returns> Apenas Decimais </returns>
        public static decimal OnlyDecimalParts(decimal aValor)
        {
            // Truncation is toward zero, so the sign follows the input: 7.25 gives 0.25 and -1.75
            // gives -0.75.
            return (aValor - decimal.Truncate(aValor));      
        }

        /// <summary>
        /// Procurar se um numero está em uma faixa de Valores - Mínimo e Máximo
        /// </summary>
        /// <param name="aValue"> Valor </param>
        /// <param name="aMin"> Menor </param>
        /// <param name="aMax"> Maior </param>
        /// <returns> Retorna se o valor está dentro da faixa de Mínimo e Máximo</returns>
        public static bool InRange(decimal aValue, decimal aMin, decimal aMax)
        {
            bool Resultado = false;

            // Steps from aMin up to aMax by 1 and answers true when aValue equals one of the
            // visited values; e.g. 3 with bounds 1 and 5 is found on the third step. When aMin is
            // above aMax the loop does not run and the answer is false.
            for (decimal xRow = aMin; xRow <= aMax; xRow++)
            {
                if (aValue == xRow)
                {
                    Resultado = true;
                    break;
                }
            }

            return Resultado;
        }

        public static string Copy(string aValor, int aTamanhoCampo)
        {
            // Copies from the start of the string.
            return Copy(aValor, aTamanhoCampo, 0);
        }

        public static string Copy(string aValor, int aTamanhoCampo, int aPosicaoInicial)
        {
            // Null or empty input returns an empty string.
            if (string.IsNullOrEmpty(aValor))
            {
                return String.Empty;
            }
            // A value longer than the field yields aTamanhoCampo characters from aPosicaoInicial;
            // otherwise everything from aPosicaoInicial to the end. Example: Copy("ABCDEF", 3, 1)
            // gives "BCD", and Copy("AB", 5) gives "AB".
            return ((aValor.Length > aTamanhoCampo) ? aValor.Substring(aPosicaoInicial, aTamanhoCampo) : aValor.Substring(aPosicaoInicial, (aValor.Length - aPosicaoInicial)));
        }

        public static void Sleep(int aSeconds)
        {
            // Counts changes of the wall-clock seconds field, polling every 25 ms, instead of
            // measuring elapsed time.
            int CurrentTime = DateTime.Now.Second;

            // Zero or negative aSeconds returns at once. Because the first change can come just
            // after the call, a wait for n seconds lasts between about n - 1 and n seconds.
            while (aSeconds > 0)
            {
                System.Threading.Thread.Sleep(25);
                // Any change of the seconds value counts as one tick, including the wrap from 59
                // to 0.
                if (CurrentTime != DateTime.Now.Second)
                {
                    CurrentTime = DateTime.Now.Second;
                    aSeconds--;
                }
            }
        }

        /// <summary>
        /// Verifica se já existe outra instância da aplicação em execução
        /// </summary>
        /// <returns>Verdadeiro se há mais de uma instância, caso contrário falso</returns>
        public static bool RunningInstance()
        {
            try
            {
                System.Diagnostics.Process Current = System.Diagnostics.Process.GetCurrentProcess();
                // Processes are matched by name only, and the list includes the calling process,
                // so a count above 1 means at least one other process with the same name.
                System.Diagnostics.Process[] Processes = System.Diagnostics.Process.GetProcessesByName(Current.ProcessName);

                return Processes.Length > 1;
            }
            catch
            {
                // If the process list cannot be read, the answer is false.
                return false;
            }
        }

        public static ConvertValue GetAppConfig(string CfgName) {
            try
            {
                // Reads the key from the appSettings section of the application configuration and
                // wraps the raw text in a ConvertValue so the caller picks the conversion.
                return new ConvertValue(ConfigurationManager.AppSettings[CfgName]);
            }
            catch
            {
                // A failure while reading the configuration yields a ConvertValue over an empty
                // string.
                return new ConvertValue("");
            }
        }

        /// <summary>
        /// Retorna uma string com o nome do aplicativo
        /// </summary>
        /// <returns>String com o nome do aplicativo</returns>
        public static string AppName()
        {
            // The executable's file name without folder or extension.
            return Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        }

        /// <summary>
        /// Retorna uma string com o serial do disco do sistema.
        /// </summary>
        /// <returns>Retorna uma string com o serial do disco, caso não encontre retorna vazio.</returns>
        private static string getSerialHD()
        {
            try
            {
                //Descobre o numero de serie do HD
                ManagementObject DiscoDuro = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
                // Loads the Win32_LogicalDisk instance for drive C: through WMI before its
                // VolumeSerialNumber property is read.
                DiscoDuro.Get();
                return DiscoDuro["VolumeSerialNumber"].ToString();
            }
            catch
            {
                // Any WMI failure, or a missing property value whose ToString throws, yields an
                // empty string.
                return "";
            }
        }
        
        /// <summary>
        /// Converte uma string em um número inteiro
        /// </summary>
        /// <param name="Text">Texto a ser convertido</param>
        /// <returns>Número com o equivalente ao texto original</returns>
        public static int TextToNumber(string Text)
        {
            // A null Text makes Length throw, and the catch returns 0.
            try
            {
                // Adds the UTF-16 code of each character, so "AB" gives 65 + 66 = 131 and the same
                // total comes from any rearrangement of the letters.
                int Retorno = 0;
                for (int xRow = 0; xRow < Text.Length; xRow++)
                {
                    Retorno += Text[xRow];
                }
                return Retorno;
            }
            catch{ return 0;}
        }

        public static bool isValidDate(string Value)
        {
            try
            {
                bool IsValid = true;

                // The pattern fixes the dd/MM/yyyy shape: day 01 to 31, month 01 to 12 and a
                // four-digit year from 1000 to 3999, each part with leading zeros.
                expressaoRegular = new Regex(@"^(0[1-9]|[12][0-9]|3[01])/(0[1-9]|1[012])/[1-3][0-9]{3}$");

                // The split parts are used only after the pattern has matched, so by then there
                // are exactly three parts.
                string[] ArrDate = Value.Split(new Char[] { '/' });

                if (!expressaoRegular.IsMatch(Value))
                {
                    IsValid = false;
                }
                else if ((ArrDate[1] == "04" || ArrDate[1] == "06" || ArrDate[1] == "09" || ArrDate[1] == "11") && ConvertValue.ToInt(ArrDate[0]) > 30)
                {
                    // April, June, September and November stop at day 30.
                    IsValid = false;
                }
                else if (ArrDate[1] == "02")
                {
                    // February allows 28 days, or 29 when the year is divisible by 4; days 30 and
                    // 31 fail in both branches.
                    if (ConvertValue.ToInt(ArrDate[0]) > 28 && (ConvertValue.ToInt(ArrDate[2]) % 4) != 0)
                    {
                        IsValid = false;
                    }
                    if (ConvertValue.ToInt(ArrDate[0]) > 29 && (ConvertValue.ToInt(ArrDate[2]) % 4) == 0)
                    {
                        IsValid = false;
                    }
                }

                // A date that passes all tests returns true; any exception, such as one from a
                // null Value, returns false.
                return IsValid;
            }
            catch{return false;}
        }

        public static bool isValidTime(string Value)
        {
            try
            {
                // Accepts 24-hour HH:mm from 00:00 to 23:59 with two-digit hours and minutes;
                // seconds are not allowed.
                expressaoRegular = new Regex(@"^([0-1][0-9]|[2][0-3]):[0-5][0-9]$");
                return expressaoRegular.IsMatch(Value);
            }
            catch{return false;}
        }

        public static bool isValidDateTime(string Value)
        {
            try
            {
                // Any text ConvertValue.ToDateTime can parse is reformatted and checked by the
                // date and time rules; an exception returns false.
                DateTime DT = ConvertValue.ToDateTime(Value);

                // In a .NET custom format the / stands for the current culture's date separator,
                // so the isValidDate pattern matches only when that separator is a slash.
                string pDate = DT.ToString("dd/MM/yyyy");
                // Seconds are dropped by the HH:mm format, so they play no part in the check.
                string pTime = DT.ToString("HH:mm");

                return isValidDate(pDate) && isValidTime(pTime);

            }
            catch{ return false; }
        }

        public static bool isValidDecimal(string Value)
        {
            try
            {
                // Optional sign, one to three digits, any number of dot-separated three-digit
                // groups, then an optional dot or comma and up to four more digits. "1.234,56" and
                // "1234" match, but "12345678" does not, since without separators at most seven
                // digits fit.
                expressaoRegular = new Regex(@"^[-+]?\d{1,3}(\.\d{3})*[.,]?\d{0,4}$");
                return expressaoRegular.IsMatch(Value);     
            }
            catch{ return false; }
        }

        public static bool isValidNumber(string Value)
        {
            try
            {
                // Digits only, in any count; the empty string matches, and a null Value throws
                // inside IsMatch and comes back false.
                expressaoRegular = new Regex(@"^\d{0,}$");
                return expressaoRegular.IsMatch(Value);
            }
            catch{ return false; }
        }

        public static bool isValidEMail(string Value)
        {
            try
            {
                expressaoRegular = new Regex(@"^[a-zA-Z0-9_\.-]{2,}@([A-Za-z0-9_-]{2,}\.)+[A-Za-z]{2,4}$");
                return expressaoRegular.IsMatch(Value);
            }
            catch{ return false; }
        }

        public static bool ValidadeRegEx(string Expression, string Value)
        {
            try
            {
                // The caller supplies the pattern; a pattern that fails to parse throws in the
                // Regex constructor and is answered with false, the same as a non-match.
                expressaoRegular = new Regex(Expression);
                return expressaoRegular.IsMatch(Value);
            }
            catch{ return false; }
        }

        public static string NormalizeAccentedChars(string value)
        {
            // Null input is returned as null; letters not in the table below, such as ñ, are left
            // as they are.
            string Retorno = value;
            
            if (value != null)
            {
                // Maps each plain letter to the accented forms it replaces; the table is rebuilt
                // on every call.
                Dictionary<char, char[]> VerificaNormalizacao = new Dictionary<char, char[]>();

                VerificaNormalizacao.Add('a', new char[] { 'à', 'á', 'ä', 'â', 'ã' });
                VerificaNormalizacao.Add('A', new char[] { 'À', 'Á', 'Ä', 'Â', 'Ã' });
                VerificaNormalizacao.Add('c', new char[] { 'ç' });
                VerificaNormalizacao.Add('C', new char[] { 'Ç' });
                VerificaNormalizacao.Add('e', new char[] { 'è', 'é', 'ë', 'ê' });
                VerificaNormalizacao.Add('E', new char[] { 'È', 'É', 'Ë', 'Ê' });
                VerificaNormalizacao.Add('i', new char[] { 'ì', 'í', 'ï', 'î' });
                VerificaNormalizacao.Add('I', new char[] { 'Ì', 'Í', 'Ï', 'Î' });
                VerificaNormalizacao.Add('o', new char[] { 'ò', 'ó', 'ö', 'ô', 'õ' });
                VerificaNormalizacao.Add('O', new char[] { 'Ò', 'Ó', 'Ö', 'Ô', 'Õ' });
                VerificaNormalizacao.Add('u', new char[] { 'ù', 'ú', 'ü', 'û' });
                VerificaNormalizacao.Add('U', new char[] { 'Ù', 'Ú', 'Ü', 'Û' });
                
                // One full-string Replace per accented character, so "Ação" becomes "Acao".
                foreach (char ChrNeutral in VerificaNormalizacao.Keys)
                    foreach (char ChrAccented in VerificaNormalizacao[ChrNeutral])
                        Retorno = Retorno.Replace(ChrAccented, ChrNeutral);
            }

            return Retorno;
        }

        /// <summary>
        /// Check-digit helpers for numeric barcodes: Validar splits off the last character and
        /// compares it with getDigitoVerificador's result for the rest.
        /// </summary>
        public static class CodBarra
        {
            /// <summary>
            /// Verifica se o codigo de barra é valido atraves do digito verificador
            /// </summary>
            /// <param name="CodBarra">codigo de barras</param>
            /// <returns></returns>
            public static bool Validar(string CodBarra)
            {
                // A single-character code leaves an empty base, for which getDigitoVerificador
                // returns an empty string, so the comparison fails; an empty code returns false
                // directly.
                int iTam = CodBarra.Length;
                if (iTam > 0)
                {                    
                    string _NrBase = CodBarra.Substring(0, iTam - 1);
                    string _DigVerif = CodBarra[iTam - 1].ToString();

                    // The comparison is between single-character strings, so the last character
                    // must be the digit itself.
                    return _DigVerif == getDigitoVerificador(_NrBase);
                }
                else
                {
                    return false; 
                }
                
            }

            /// <summary>
            /// Calcula o digito verificador atraves do Codigo de barras passado
            /// </summary>
            /// <param name="NrBase"></param>
            /// <returns></returns>
            public static string getDigitoVerificador(string NrBase)
            {
                // A null or empty base returns an empty string.
                if (string.IsNullOrEmpty(NrBase)) { return string.Empty; }

                string DigVerificador = "";
                string StrMultiplicador = "";
                int QtdBase = 0;
                int _MultNumeroPar = 0;
                int _MultNumeroImpar = 0;
                int Nr = 0;
                int IntSomaP = 0;
                int IntSomaM = 0;
                int DigModulo = 0;
           
                // Preenche _QtdBase com a quantidade de digitos que o codigo de barras passado possuí
                switch (NrBase.Length)
                {
                    // Seven-digit base (an EAN-8 code without its check digit): characters at even
                    // indexes are weighted 3 and odd ones 1.
                    case 7:
                        QtdBase = 7;
                        _MultNumeroPar = 3;
                        _MultNumeroImpar = 1;
                        break;
                    // Twelve-digit base (an EAN-13 code without its check digit): even indexes
                    // weighted 1 and odd ones 3. Any other length leaves QtdBase at 0, the loop
                    // does not run, and the result is "0".
                    case 12:
                        QtdBase = 12;
                        _MultNumeroPar = 1;
                        _MultNumeroImpar = 3;
                        break;
                }
                
                // Realiza calculo dos campos impares e pares e somando para calcular o DVR
                for (int xRow = 0; xRow <= QtdBase - 1; xRow++)
                {
                    // Sums the digits at even and odd indexes separately, counting from the left.
                    Nr = ConvertValue.ToInt(NrBase.Substring(xRow, 1));

                    if (xRow % 2 == 0)
                    {
                        IntSomaM = IntSomaM + Nr;
                    }
                    else
                    {
                        IntSomaP = IntSomaP + Nr;
                    }
                }

                // Soma o valor Multiplicado e calcula o modulo
                StrMultiplicador = (IntSomaM * _MultNumeroPar + IntSomaP * _MultNumeroImpar).ToString();
                // Only the last decimal digit of the weighted total matters. Example 400638133393:
                // even-index digits sum to 20 and odd-index ones to 23, 20 + 23*3 = 89, so the
                // check digit is 10 - 9 = 1; for the 7-digit base 9638507 the total is 24*3 + 14 =
                // 86, giving 4.
                DigModulo = ConvertValue.ToInt(StrMultiplicador.Substring(StrMultiplicador.Length - 1, 1));

                // Retorna o DVR necessatio para o final do codigo de barras
                DigVerificador = (10 - DigModulo).ToString();
                // A last digit of 0 makes 10 - 0 = 10, which is reported as 0.
                if (DigVerificador == "10")
                {
                    DigVerificador = "0";
                }

                return DigVerificador;
            }

            /// <summary>
            /// Modulo-10 check digit for a base of any length, with weights 1 and 3 alternating
            /// from the first character; "400638133393" gives 89, which rounds up to 90, so the
            /// digit is 1.
            /// </summary>
            public static string getDigitoVerificadorGS1(string nrBase)
            {
                try
                {
                    // A null or empty base returns an empty string before any digit is read.
                    if (string.IsNullOrEmpty(nrBase))
                    {
                        return string.Empty;
                    }

                    int soma = 0;

                    for (int i = 0; i < nrBase.Length; i++)
                    {
                        int _digito = System.Convert.ToInt32(nrBase.Substring(i, 1));
                        // Weight 1 on even indexes and 3 on odd ones, counted from the left; for a
                        // 12-digit base this matches the 12-digit case of getDigitoVerificador.
                        int _peso = (i % 2 == 0 ? 1 : 3);

                        soma += (_digito * _peso);
                    }

                    int resto = soma % 10;
                    // Rounds the sum up to the next multiple of ten and keeps a sum already on a
                    // multiple, so the digit is the gap: 89 becomes 90 and gives 1, while 90 stays
                    // 90 and gives 0.
                    int dezena = ((soma / 10) + (resto == 0 ? 0 : 1)) * 10;
                    int digito = dezena - soma;

                    if (digito == 10)
                    {
                        digito = 0;
                    }

                    return digito.ToString();
                }
                catch
                {
                    // A non-digit character makes Convert.ToInt32 throw, and the result is an
                    // empty string.
                    return string.Empty;
                }
            }           
            

        }
    }
}
