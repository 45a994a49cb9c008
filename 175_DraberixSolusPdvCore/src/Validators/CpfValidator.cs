/*
 * Checks a CPF number by recomputing its two check digits from the first nine digits with mod-11
 * weights and comparing them with the last two digits. Dots and dashes are removed first. Any
 * exception, such as a null argument or a non-digit character, produces false.
 */
using System;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class CpfValidator : ICpfValidator
    {
        public bool Validate(string cpf)
        {
            try
            {
                int[] multiplicador1 = { 10, 9, 8, 7, 6, 5, 4, 3, 2 };
                int[] multiplicador2 = { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

                // String contendo o CPF
                cpf = cpf.Trim();
                // Only dots and dashes are removed, so spaces or slashes inside the number make
                // int.Parse throw below, and the result is false.
                cpf = cpf.Replace(".", "").Replace("-", "");

                // A repeated digit such as eleven 1s satisfies the check-digit arithmetic, so it
                // is rejected explicitly.
                if (cpf.Length != 11 || cpf == new string(cpf[0], 11))
                {
                    return false;
                }

                // Utilizado no cálculo do 1º dígito verificador
                string tempCpf = cpf.Substring(0, 9);
                int soma = 0;
                for (int i = 0; i < 9; i++)
                {
                    // The first digit is weighted 10 and the ninth is weighted 2.
                    soma += int.Parse(tempCpf[i].ToString()) * multiplicador1[i];
                }

                // Calcula o 1º dígito verificador
                int resto = soma % 11;
                // A remainder of 0 or 1 gives check digit 0, and any other remainder r gives 11 -
                // r. For example, a sum of 295 leaves 9, which gives digit 2.
                if (resto < 2)
                {
                    resto = 0;
                }
                else
                {
                    resto = 11 - resto;
                }

                // Adiciona o 1º dígito verificador na sequência de 9 dígitos restante do CPF
                string digito = resto.ToString();
                // The second check digit is computed over ten digits, the new first digit
                // included, with weights from 11 down to 2.
                tempCpf = tempCpf + digito;
                soma = 0;
                for (int i = 0; i < 10; i++)
                {
                    soma += int.Parse(tempCpf[i].ToString()) * multiplicador2[i];
                }

                // Calcula o 2º dígito verificador
                resto = soma % 11;
                if (resto < 2)
                {
                    resto = 0;
                }
                else
                {
                    resto = 11 - resto;
                }

                // Junta o 2º dígito verificador ao 1º
                digito = digito + resto;

                // Testa se o CPF informado é válido
                return cpf.EndsWith(digito);
            }
            catch
            {
                // Returns false rather than throwing, so callers cannot tell bad input from a
                // wrong check digit.
                return false;
            }
        }
    }
}
