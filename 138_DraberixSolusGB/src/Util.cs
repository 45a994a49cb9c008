using System;
using System.Linq;

namespace Draberix.Framework.Core.Util
{
    /// <summary>
    /// Códigos de barras EAN-8 e EAN-13: dígito verificador (módulo 10, pesos 1 e 3 da direita) e códigos internos.
    /// </summary>
    public static class Barcode
    {
        public static bool ValidateCode(string code)
        {
            if (string.IsNullOrEmpty(code) || !code.All(char.IsDigit) || (code.Length != 8 && code.Length != 12 && code.Length != 13 && code.Length != 14))
                return false;
            return CheckDigit(code.Substring(0, code.Length - 1)) == code[code.Length - 1] - '0';
        }

        public static string GetEAN13VDigit(string code)
        {
            return CheckDigit(code.Substring(0, 12)).ToString();
        }

        public static string GetEAN8VDigit(string code)
        {
            return CheckDigit(code.Substring(0, 7)).ToString();
        }

        /// <summary>
        /// Código interno (prefixo 2) com o id mais o incremento; o incremento avança a cada código criado.
        /// </summary>
        public static string CreateEAN13Code(int id, ref int increment)
        {
            string code = "2" + (id + increment++).ToString().PadLeft(11, '0');
            return code + GetEAN13VDigit(code);
        }

        public static string CreateEAN8Code(int id, ref int increment)
        {
            string code = "2" + (id + increment++).ToString().PadLeft(6, '0');
            return code + GetEAN8VDigit(code);
        }

        private static int CheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
                sum += (digits[digits.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            return (10 - sum % 10) % 10;
        }
    }

    /// <summary>
    /// Dígitos verificadores (módulo 11) de CPF e CNPJ; pontos, traços e barras são ignorados.
    /// </summary>
    public static class Validation
    {
        public static bool IsValidCPF(string cpf)
        {
            return IsValid(cpf, 11, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool IsValidCNPJ(string cnpj)
        {
            return IsValid(cnpj, 14, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        private static bool IsValid(string value, int length, int[] weights)
        {
            string digits = new string((value ?? "").Where(char.IsDigit).ToArray());
            if (digits.Length != length)
                return false;
            for (int d = length - 2; d < length; d++)
            {
                int sum = 0;
                for (int i = 0; i < d; i++)
                    sum += (digits[i] - '0') * weights[weights.Length - d + i];
                int rest = sum % 11;
                if ((rest < 2 ? 0 : 11 - rest) != digits[d] - '0')
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Installed .NET Framework 4.5+ version, from the "Release" value under NDP\v4\Full in the registry.
    /// </summary>
    public static class Utils
    {
        private static readonly int[] Releases = { 528040, 461808, 461308, 460798, 394802, 394254, 393295, 379893, 378675, 378389 };
        private static readonly string[] Versoes = { "4.8", "4.7.2", "4.7.1", "4.7", "4.6.2", "4.6.1", "4.6", "4.5.2", "4.5.1", "4.5" };

        /// <summary>The version name of a release number (the highest version it reaches); "" below 4.5.</summary>
        public static string GetDotVersion(int release)
        {
            for (int i = 0; i < Releases.Length; i++)
                if (release >= Releases[i])
                    return Versoes[i];
            return "";
        }

        /// <summary>True when the installed release is at least minRelease; current names the installed version.</summary>
        public static bool CheckFor45DotVersion(int minRelease, out string current)
        {
            using (var chave = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                int release = chave?.GetValue("Release") is int r ? r : 0;
                current = GetDotVersion(release);
                return release >= minRelease;
            }
        }
    }
}
