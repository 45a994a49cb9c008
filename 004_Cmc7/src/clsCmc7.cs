/*
 * Parses a CMC7 line from a cheque into bank, branch, clearing code, cheque number and account,
 * but only after its three check digits pass. The constructor only stores the raw line. startCmc7
 * strips the separator characters and calls verificaCmc7. If that check passes, it cuts the fields
 * out by fixed offsets; otherwise it clears them. The read-only properties then expose whatever
 * startCmc7 last set.
 */
using System;

namespace Cmc7
{
    public class clsCmc7
    {
        /// <summary>
        /// Holds the raw line until startCmc7 rewrites it without separators. The five field
        /// strings stay empty until a parse succeeds.
        /// </summary>
        private string Linha = "";
        private string comp = "";
        private string banco = "";
        private string agencia = "";
        private string conta = "";
        private string cheque = "";
        public clsCmc7(string linhaDigitavel)
        {
            Linha = linhaDigitavel;
        }

        public string Comp
        {
            get { return comp; }
        }

        public string Banco
        {
            get { return banco; }
        }

        public string Agencia
        {
            get { return agencia; }
        }

        public string Conta
        {
            get { return conta; }
        }

        public string Cheque
        {
            get { return cheque; }
        }

        public bool startCmc7()
        {
            // The '<', '>' and ':' marks and spaces are removed first, so a valid line must leave
            // exactly 30 characters for verificaCmc7.
            Linha = Linha.Replace("<", "");
            Linha = Linha.Replace(">", "");
            Linha = Linha.Replace(":", "");
            Linha = Linha.Replace(" ", "");
            if (Linha != "" && verificaCmc7())
            {
                // These offsets are safe only because verificaCmc7 has already required length 30.
                // Positions 7, 18 and 29 are check digits and are skipped.
                banco = Linha.Substring(0, 3);
                agencia = Linha.Substring(3, 4);
                comp = Linha.Substring(8, 3);
                cheque = Linha.Substring(11, 6);
                conta = Linha.Substring(22, 7);
                return true;
            }
            else
            {
                // All fields are cleared on failure, so values from an earlier successful call on
                // the same object do not remain visible.
                banco = "";
                agencia = "";
                comp = "";
                cheque = "";
                conta = "";
                return false;
            }
        }

        private bool verificaCmc7()
        {
            string[] campo = new string[3];
            string[,] resultado = new string[3, 10];
            string Verificador, Dv1, Dv2;
            int multiplica, intValue, intResto;
            int[] somaVetor;

            if (Linha != "" && Linha.Length == 30)
            {
                // Layout: field 0 is positions 0-6, field 1 is 8-17 and field 2 is 19-28. The
                // check digits sit at 7, 18 and 29.
                campo[0] = Linha.Substring(0, 7);
                campo[1] = Linha.Substring(8, 10);
                campo[2] = Linha.Substring(19, 10);
                Verificador = Linha.Substring(18, 1);
                Dv1 = Linha.Substring(7, 1);
                Dv2 = Linha.Substring(29, 1);
                // Field 0 starts with weight 2 and the other fields start with weight 1. The
                // weight then alternates 2,1,2,... along each field.
                for (intValue = 0; intValue < campo.Length; intValue++)
                {
                    if (intValue == 0)
                    {
                        multiplica = 2;
                    }
                    else
                    {
                        multiplica = 1;
                    }
                    for (intResto = 0; intResto < campo[intValue].Length; intResto++)
                    {
                        if (multiplica == 2)
                        {
                            resultado[intValue, intResto] =
                                (Draberix.Class.ConvertValue.ToInt(campo[intValue].Substring(intResto, 1))*multiplica)
                                    .ToString();
                            multiplica = 1;
                        }
                        else
                        {
                            resultado[intValue, intResto] =
                                (Draberix.Class.ConvertValue.ToInt(campo[intValue].Substring(intResto, 1))*multiplica)
                                    .ToString();
                            multiplica = 2;
                        }
                    }
                }
                for (intValue = 0; intValue < campo.Length; intValue++)
                {
                    for (intResto = 0; intResto < campo[intValue].Length; intResto++)
                    {
                        // A two-digit product is reduced to the sum of its digits, e.g. 7*2=14
                        // becomes 1+4=5. The largest product is 18, so one reduction is enough.
                        if (resultado[intValue, intResto].Length > 1)
                        {
                            resultado[intValue, intResto] =
                                (Draberix.Class.ConvertValue.ToInt(resultado[intValue, intResto].Substring(0, 1)) +
                                 Draberix.Class.ConvertValue.ToInt(resultado[intValue, intResto].Substring(1, 1)))
                                    .ToString();
                        }
                    }
                }
                somaVetor = new int[3];
                for (intValue = 0; intValue < campo.Length; intValue++)
                {
                    for (intResto = 0; intResto < campo[intValue].Length; intResto++)
                    {
                        somaVetor[intValue] += Draberix.Class.ConvertValue.ToInt(resultado[intValue, intResto]);
                    }
                }
                for (intValue = 0; intValue < somaVetor.Length; intValue++)
                {
                    somaVetor[intValue] = somaVetor[intValue]%10;
                }
                // The check digit is (10 - sum mod 10) mod 10. Example for field "1234567": the
                // terms 2,2,6,4,1,6,5 sum to 26, 26 mod 10 is 6, and the digit is 4.
                for (intValue = 0; intValue < somaVetor.Length; intValue++)
                {
                    if (somaVetor[intValue] == 0)
                    {
                        somaVetor[intValue] = 0;
                    }
                    else
                    {
                        somaVetor[intValue] = 10 - somaVetor[intValue];
                    }
                }
                // The digit at position 18 is compared with field 0's result, and the digit at
                // position 7 with field 1's. Only the last digit checks the field directly before
                // it.
                if (Draberix.Class.ConvertValue.ToInt(Verificador) == somaVetor[0] &&
                    Draberix.Class.ConvertValue.ToInt(Dv1) == somaVetor[1] &&
                    Draberix.Class.ConvertValue.ToInt(Dv2) == somaVetor[2])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
    }
}
