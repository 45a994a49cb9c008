/*
 * Private helpers of the Daruma fiscal-printer class check and reshape values before they reach
 * the Daruma driver, and prepare the driver's environment. Tax-rate codes from the interface
 * become printer codes built from the rates stored in this.aliquotas. Payment and Tnf entries are
 * resolved against this.fpgtos and this.tnfs, and amounts, item fields and indexes are
 * range-checked. Other helpers ask the driver for information by code, read printer status, and
 * check a directory, a serial port, two DLLs and DarumaFrameWork.xml. The validators return a
 * RetornoIF whose Retorno code gives the outcome and whose Erros list carries the reasons. Methods
 * that call the driver directly or read files from the current directory wrap that work between
 * EstruturaPastas(true, "Daruma") and EstruturaPastas(false, "Daruma").
 */
namespace Draberix.Automacao.ECF.Daruma
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Draberix.Framework.IO;

    /// <summary>
    /// Classe Daruma FrameWork ECF.
    /// </summary>
    public partial class DRFRECF : ECF, IECF
    {
        #region Methods

        //*****************************************
        // Métodos Privados
        //*****************************************
        #region Private

        /// <summary>
        /// Valida aliquota vinda da interface.
        /// </summary>
        /// <param name="aliq">Aliquota enviada pela interface.</param>
        /// <returns>Retorno da operação.</returns>
        private RetornoIF ValidaAliquota(ref string aliq)
        {
            // The result starts as OPERACAO_FALHA. Every recognised code in the switch overwrites
            // it with OPERACAO_SUCESSO, so only the default branch leaves a failing result. Each
            // branch, the default included, sets Aviso to TRATAR.
            RetornoIF retorno = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA),
            };

            // The normalised text is what the switch matches. Because aliq is passed by ref, the
            // caller's variable holds the printer-side code after a match. When nothing matches,
            // it keeps this normalised text.
            aliq = aliq.AsString();

            // Case onde verifica o código da alíquota que foi enviado.
            switch (aliq)
            {
                // The sixteen "TI" codes, TI01 to TI16, each read the matching slot of
                // this.aliquotas. Each turns that rate into "T" plus the rate formatted with two
                // decimal places under RoundingRule.ToEven. Matching is an ordinal, case-sensitive
                // string comparison, so "ti01" or " TI01" falls through to the default branch.
                case "TI01":
                    // Rates below 10 get an extra "0" after the prefix. A rate of 7 produces "T0"
                    // followed by the formatted 7. A rate of 18 produces "T" followed by the
                    // formatted 18. Zero and negative rates also take this "T0" branch.
                    if (this.aliquotas.TI01.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI01.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        // A rate of exactly 10 already fails the "< 10" test, so it lands here and
                        // gets the single-letter prefix.
                        aliq = "T" + this.aliquotas.TI01.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                // This case builds the code the same way as TI01 but reads this.aliquotas.TI02.
                // The later "TI" cases differ only in which slot they read.
                case "TI02":

                    if (this.aliquotas.TI02.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI02.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI02.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI03":

                    if (this.aliquotas.TI03.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI03.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI03.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI04":

                    if (this.aliquotas.TI04.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI04.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI04.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI05":

                    if (this.aliquotas.TI05.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI05.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI05.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI06":

                    if (this.aliquotas.TI06.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI06.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI06.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI07":

                    if (this.aliquotas.TI07.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI07.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI07.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI08":

                    if (this.aliquotas.TI08.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI08.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI08.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI09":

                    if (this.aliquotas.TI09.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI09.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI09.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI10":

                    if (this.aliquotas.TI10.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI10.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI10.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI11":

                    if (this.aliquotas.TI11.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI11.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI11.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI12":

                    if (this.aliquotas.TI12.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI12.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI12.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI13":

                    if (this.aliquotas.TI13.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI13.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI13.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI14":

                    if (this.aliquotas.TI14.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI14.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI14.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI15":

                    if (this.aliquotas.TI15.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI15.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI15.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TI16":

                    if (this.aliquotas.TI16.Aliquota < 10)
                    {
                        aliq = "T0" + this.aliquotas.TI16.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "T" + this.aliquotas.TI16.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;

                // The "I", "F" and "N" codes of this first group do not read this.aliquotas. They
                // map straight to fixed two-character codes, such as "II01" to "I1", "FI02" to
                // "F2" and "NI01" to "N1".
                case "II01":
                    aliq = "I1";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "II02":
                    aliq = "I2";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "FI01":
                    aliq = "F1";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "FI02":
                    aliq = "F2";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "NI01":
                    aliq = "N1";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "NI02":
                    aliq = "N2";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS01":
                    // The "TS" codes repeat the TI construction with prefix "S". For
                    // this.aliquotas.TS01, a rate of 5 yields "S0" plus the formatted 5, and a
                    // rate of 12 yields "S" plus the formatted 12. The other TS cases differ only
                    // in the slot read.
                    if (this.aliquotas.TS01.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS01.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS01.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS02":

                    if (this.aliquotas.TS02.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS02.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS02.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS03":

                    if (this.aliquotas.TS03.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS03.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS03.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS04":

                    if (this.aliquotas.TS04.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS04.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS04.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS05":

                    if (this.aliquotas.TS05.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS05.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS05.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS06":

                    if (this.aliquotas.TS06.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS06.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS06.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS07":

                    if (this.aliquotas.TS07.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS07.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS07.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS08":

                    if (this.aliquotas.TS08.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS08.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS08.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);
                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS09":

                    if (this.aliquotas.TS09.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS09.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS09.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS10":

                    if (this.aliquotas.TS10.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS10.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS10.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS11":
                    if (this.aliquotas.TS11.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS11.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS11.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS12":

                    if (this.aliquotas.TS12.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS12.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS12.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS13":

                    if (this.aliquotas.TS13.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS13.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS13.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS14":

                    if (this.aliquotas.TS14.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS14.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS14.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS15":

                    if (this.aliquotas.TS15.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS15.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS15.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "TS16":

                    if (this.aliquotas.TS16.Aliquota < 10)
                    {
                        aliq = "S0" + this.aliquotas.TS16.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven); //2 casas decimais
                    }
                    else
                    {
                        aliq = "S" + this.aliquotas.TS16.Aliquota.ToDecimalFormat(2, Framework.Core.RoundingRule.ToEven);

                    }

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                // The second fixed group maps to three-character codes that keep the "S", such as
                // "IS01" to "IS1", "FS02" to "FS2" and "NS01" to "NS1". Like the first group, it
                // does not consult this.aliquotas.
                case "IS01":
                    aliq = "IS1";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "IS02":
                    aliq = "IS2";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "FS01":
                    aliq = "FS1";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "FS02":
                    aliq = "FS2";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "NS01":
                    aliq = "NS1";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                case "NS02":
                    aliq = "NS2";

                    //passou na validação e montou a aliq
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);

                    break;
                // Any other text ends here, including an empty string or a "TI"/"TS" number above
                // 16. The caller gets ALIQUOTA_NAO_ENCONTRADA in Erros with OPERACAO_FALHA, and
                // aliq keeps the normalised input.
                default:
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.ALIQUOTA_NAO_ENCONTRADA));
                    retorno.Aviso = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TRATAR);
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);

                    break;
            }

            return retorno;
        }

        /// <summary>
        /// Valida o valor de desconto/acréscimo.
        /// </summary>
        /// <param name="valorDescAcres">Valor de desconto/acréscimo.</param>
        /// <param name="iad">Tipo, (D)esconto/(A)créscimo.</param>
        /// <param name="strVlrDescAcres">Valor de desconto/acréscimo convertido em <see cref="string"/>.</param>
        /// <returns>Retorno da operação.</returns>
        private RetornoIF ValidaDescAcres(Decimal valorDescAcres, string iad, out string strVlrDescAcres)
        {
            // The result starts as a failure. On most paths below it is replaced by the RetornoIF
            // that base.ValidaValorAcresDesc returns. The only exception is a percentage above 99,
            // which keeps this instance.
            var retorno = new RetornoIF
            {
                Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA),
            };

            // This is the fallback text for the out parameter. The caller receives it when the
            // percentage rule rejects the value before the base method can set it.
            strVlrDescAcres = valorDescAcres.AsString();

            if (valorDescAcres < 0)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.VALOR_INVALIDO));
            }

            // Only the exact strings "D%" and "A%" select the percentage rule. The comparison is
            // ordinal and case-sensitive, and a null iad throws NullReferenceException here. Any
            // other type, such as "D" or "A", goes straight to the base check with no upper bound
            // applied in this method.
            if (iad.Equals("D%") || iad.Equals("A%"))
            {
                // 99 itself passes on to the base check. Values such as 99.01 or 100 are rejected
                // with PORCENTAGEM_INVALIDA, and Retorno stays OPERACAO_FALHA.
                if (valorDescAcres > 99)
                {
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.PORCENTAGEM_INVALIDA));
                }
                else
                {
                    // The base class both judges the amount and produces its string form through
                    // the out parameter. It overwrites the fallback text set above, and its
                    // RetornoIF becomes the method's result.
                    retorno = base.ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
                }
            }
            else
            {
                retorno = base.ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }

            return retorno;
        }

        /// <summary>
        /// Valida codigo e descricao do item.
        /// </summary>
        /// <param name="cod">Codigo</param>
        /// <param name="desc">Descricao</param>
        /// <param name="und">Unidade</param>
        /// <param name="aliquota">Aliquota.</param>
        /// <param name="qtde">Quantidade</param>
        /// <param name="vlrUnitario">Valor unitário.</param>
        /// <param name="configuracao">Configurações gerais do ECF</param>
        /// <returns>Retorno da operação.</returns>
        private static RetornoIF ValidaCodDescUnd(ref string cod, ref string desc, ref string und, string aliquota, string qtde, string vlrUnitario, DRFRCFGECF configuracao)
        {
            // Retorno stays OPERACAO_FALHA unless all three required fields are present. The
            // method is static and reads limits only from the configuracao it is given.
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);

            // The checks form an else-if chain, so only the first empty field is reported. With
            // cod "123", desc empty and und empty, Erros gets DESC_ITEM_INVALIDA alone. Null and
            // "" are treated alike. Whitespace-only text counts as present. aliquota, qtde and
            // vlrUnitario are not checked here.
            if (string.IsNullOrEmpty(cod))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.COD_ITEM_INVALIDO));
            }
            else if (string.IsNullOrEmpty(desc))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.DESC_ITEM_INVALIDA));
            }
            else if (string.IsNullOrEmpty(und))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.UNIDADE_OBRIGATORIA));
            }

            // ValidaDescrItem receives cod, desc and und by ref, together with the line-width
            // limits from configuracao. Any change it makes reaches the caller through this
            // method's own ref parameters. Success is then set without looking at anything that
            // call produces.
            if (retorno.Erros.Count == 0)
            {
                ValidaDescrItem(configuracao.TamanhoMaxLinha, configuracao.TamMaxDesc1Linha, aliquota, qtde, vlrUnitario, ref cod, ref desc, ref und);
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);
            }

            return retorno;
        }

        /// <summary>
        /// Valida indice de uma variavel (Meio Pagamento e Tno)
        /// </summary>
        /// <param name="indice">Valor do indice.</param>
        /// <param name="maxLength">Maximo de caracteres para validar.</param>
        /// <param name="strIndice">Indice da forma de pagamento, convertida para <see cref="string"/>.</param>
        /// <returns>Retorno da operação.</returns>
        private RetornoIF ValidaIndice(int indice, int maxLength, out string strIndice)
        {
            // Retorno stays at failure when the index is rejected by the length or sign check, so
            // that path never contacts the driver.
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
            // This call with true is paired with the call with false just before the return, so
            // the driver query runs between them. Code added in between should keep that pairing.
            ECF.EstruturaPastas(true, "Daruma");

            strIndice = indice.AsString();

            // The length check uses the decimal text of the index. With maxLength 2, indice 99
            // ("99") passes, while 100 ("100") fails with PARAMETRO_INVALIDO. Any negative number
            // fails the same way.
            if (strIndice.Length > maxLength || indice < 0)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.PARAMETRO_INVALIDO));
            }
            else
            {
                int cRetorno;
                // The driver's answer comes back through a ref string, so the buffer is created
                // beforehand as three spaces.
                var notaFiscal = new string(' ', 3);

                // The driver is asked for the information identified by "58", and its integer
                // status is mapped by TrataRetorno. TrataRetorno replaces the RetornoIF built at
                // the top, so the driver's own errors become the result.
                cRetorno = Draberix.Automacao.ECF.Daruma.Drivers.DarumaFramework.rRetornarInformacao_ECF_Daruma("58", ref notaFiscal);
                TrataRetorno(cRetorno, out retorno);
                
                // The index is compared with the number parsed from the buffer only after a
                // successful driver call. A driver failure is returned exactly as TrataRetorno
                // produced it. If the buffer parses to 10, indice 10 passes and 11 fails with
                // FORMAPGTO_INVALIDA.
                if (retorno.Retorno.Codigo == MensagensIF.Mensagem.OPERACAO_SUCESSO)
                {
                    if (indice > notaFiscal.ToInt32())
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.FORMAPGTO_INVALIDA));
                        retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                    }
                }
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Valida o indice da forma de pagamento e obtém o descritor do meio de pagamento.
        /// </summary>
        /// <param name="idxFpgto">Indice da forma de pagamento.</param>
        /// <param name="fpgto">Descritor do meio de pagamento.</param>
        /// <returns>Retorno da operação.</returns>
        private RetornoIF ValidaFPGTO(int idxFpgto, out string fpgto)
        {
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);

            // Zero and negative indexes are coerced to 1, so they select the first descriptor
            // instead of failing.
            if (idxFpgto <= 0)
            {
                idxFpgto = 1;
            }

            // An empty placeholder at position 0 shifts this.fpgtos by one, so the one-based index
            // reads the list directly. With fpgtos ["Dinheiro", "Cartao"], index 2 gives "Cartao",
            // and index 3 is past the end, giving an empty string.
            List<string> meiosPgto = new List<string>();
            meiosPgto.Add("");
            meiosPgto.AddRange(this.fpgtos.ToList());
            fpgto = idxFpgto < meiosPgto.Count ? meiosPgto[idxFpgto] : string.Empty;

            // Two cases end here as FORMAPGTO_NAO_ENCONTRADA with fpgto empty: an index past the
            // end, and an empty descriptor stored in this.fpgtos. Any other descriptor gives
            // OPERACAO_SUCESSO.
            if (string.IsNullOrEmpty(fpgto))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.FORMAPGTO_NAO_ENCONTRADA));
            }
            else
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);
            }

            return retorno;
        }

        /// <summary>
        /// Valida Tno passado na interface.
        /// </summary>
        /// <param name="tnf">Tno que se deseja validar.</param>
        /// <param name="idxTnf">Indice convertido em <see cref="string"/>.</param>
        /// <returns>Retorno da operação.</returns>
        private RetornoIF ValidaTnf(string tnf, out string idxTnf)
        {
            RetornoIF retorno = new RetornoIF();
            // The name is normalised with AsString before it is compared against the list.
            tnf = tnf.AsString();

            // This is the value the caller receives in idxTnf when no name matches.
            idxTnf = "-1";

            // The search over this.tnfs ignores case and stops at the first match, so with
            // duplicate names the lower position wins. With tnfs ["SANGRIA", "SUPRIMENTO"] and tnf
            // "suprimento", idx is 1.
            var idx = tnfs.ToList().FindIndex(p => p.Equals(tnf, StringComparison.OrdinalIgnoreCase));

            retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);

            if (idx == -1)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.TNO_APPS_NAO_ENCONTRADO));
            }
            else
            {
                // The zero-based position becomes one-based text, so idx 1 becomes "2" and idx 0
                // becomes "1".
                idxTnf = (idx + 1).ToString();
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);
            }

            return retorno;

        }

        /// <summary>
        /// Obtém o status do CCD (Comprovante de Crédito e Débito)
        /// </summary>
        /// <param name="cddAberto">Flag para saber se existe CCD aberto.</param>
        /// <returns>Retorno da operação.</returns>
        private RetornoIF StatusCcd(out bool cddAberto)
        {
            // This is a one-character buffer, pre-filled with a space, for the driver's answer to
            // the query identified by "56".
            var buffer = new string(' ', 1);
            RetornoIF retorno = new RetornoIF();
            // The false default means every path that does not reach the check below reports no
            // open CCD.
            cddAberto = false;

            // This call pairs with the closing call after the catch block. Because that call sits
            // outside the try, it runs whether or not the try body throws.
            ECF.EstruturaPastas(true, "Daruma");
            try
            {
                int cRetorno = Draberix.Automacao.ECF.Daruma.Drivers.DarumaFramework.rRetornarInformacao_ECF_Daruma("56", ref buffer);
                TrataRetorno(cRetorno, out retorno);
                // A successful call with a blank answer keeps TrataRetorno's result unchanged. A
                // non-blank answer rebuilds the result from scratch, dropping anything
                // TrataRetorno added. Only the trimmed value "3" sets cddAberto.
                if (retorno.Retorno.Codigo == MensagensIF.Mensagem.OPERACAO_SUCESSO && !string.IsNullOrEmpty(buffer.Trim()))
                {
                    retorno = new RetornoIF();

                    if (buffer.Trim().Equals("3"))
                        cddAberto = true;

                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);
                }

                // This runs when errors are present and none is CONEXAO_FALHA. It fetches printer
                // status for DarumaFrameworkMetodos.CCD. Unless that lookup answers
                // STATUS_INDISPONIVEL, its converted form replaces retorno, so the caller sees
                // status-derived errors instead of the raw driver ones.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == MensagensIF.Mensagem.CONEXAO_FALHA))
                {
                    RetornoIF status = RetornaStatus(DarumaFrameworkMetodos.CCD);
                    if (!(status.Retorno.Codigo == MensagensIF.Mensagem.STATUS_INDISPONIVEL))
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(status);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception keeps whatever retorno held, marks it failed and appends EXCESSAO
                // carrying the exception. cddAberto keeps the value reached before the throw.
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.EXCESSAO, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");

            return retorno;
        }

        /// <summary>
        /// Verifica se a diretório existe e verifica se o usuario tem permissão para escrever nele.
        /// </summary>
        /// <param name="diretorio">Diretorio a verificar.</param>
        /// <returns>Retorno da operação.</returns>
        private static RetornoIF VerificaDiretorio(ref string diretorio)
        {
            // The result starts as ERRO_GENERICO with no errors. A null or empty directory skips
            // the whole try body and returns exactly that.
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.ERRO_GENERICO) };

            try
            {
                if (!string.IsNullOrEmpty(diretorio))
                {
                    // The last character is checked, and a backslash is appended when it is
                    // missing. "Saida" becomes "Saida\", and "Saida\" is unchanged. Because the
                    // parameter is by ref, the caller gets the normalised path.
                    int length = diretorio.Length - 1;
                    if (!diretorio.Substring(length, 1).Equals(@"\"))
                        diretorio = diretorio + @"\";

                    // A missing directory is created through Directory.CreateDirectory, which also
                    // creates missing parents. A failure there, for example from lack of
                    // permission, throws and ends in the catch below.
                    var dirAux = new DirectoryInfo(diretorio);
                    if (!dirAux.Exists)
                        dirAux = Directory.CreateDirectory(diretorio);

                    if (!dirAux.Exists)
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.DIRETORIO_ARQUIVOS_INVALIDO));
                    }
                    else
                    {
                        // Writing an empty "log_temp.txt" tests that files can be written in the
                        // directory. An exception from the helper goes to the catch. The file is
                        // deleted only when the helper returns 1.
                        int rValue = FileHelper.Write(diretorio + "log_temp.txt", "", true, System.Text.Encoding.ASCII, false, false);
                        if (rValue == 1)
                            FileHelper.Delete(diretorio + "log_temp.txt");
    
                        // Success is recorded by changing only the Codigo of the message object
                        // created at the start.
                        retorno.Retorno.Codigo = MensagensIF.Mensagem.OPERACAO_SUCESSO;
                    }
                }
            }
            catch
            {
                // Any exception from the steps above becomes OPERACAO_FALHA plus
                // DIRETORIO_ARQUIVOS_INVALIDO. The exception itself is not kept in the result.
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.DIRETORIO_ARQUIVOS_INVALIDO));
            }
            
            return retorno;
        }

        /// <summary>
        /// Carrega DarumaFrameWork.xml, caso não exista, cria com valores padrão.
        /// </summary>
        /// <param name="porta">Porta de comunicação com a impressora.</param>
        /// <param name="velocidade">Velocidade de comunicação com a impressora.</param>
        private void CarregaDarumaFrameWorkXml(string porta, string velocidade)
        {
            try
            {
                ECF.EstruturaPastas(true, "Daruma");
                // The file path is built from the current directory as it stands after the
                // EstruturaPastas call above.
                string diretorio = Directory.GetCurrentDirectory();
                string path = diretorio + "\\DarumaFrameWork.xml";
                bool existe = File.Exists(path);
                // When the XML is missing, the driver product is set to "ECF" and configuracao
                // saves default values. The code then opens the same path, so reading depends on
                // Salvar having written the file there.
                if (!existe)
                {
                    Draberix.Automacao.ECF.Daruma.Drivers.DarumaFramework.eDefinirProduto("ECF");
                    configuracao.SetarValoresPadrao();
                    configuracao.Salvar();
                }

                // Lines collected here, in their original order, are written back over the file
                // once reading ends.
                List<string> conteudo = new List<string>();
                // Abre o arquivo para leitura.
                FileStream arquivo = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader conteudoArquivo = new StreamReader(arquivo);
                // This flag is true only between a line whose trimmed text is exactly "<ECF>" and
                // the next line that is exactly "</ECF>". Elements with the same names elsewhere
                // in the file are left untouched.
                bool podeEditar = false;
                while (!conteudoArquivo.EndOfStream)
                {
                    string linha = conteudoArquivo.ReadLine();
                    // Empty lines are not added to conteudo, so the rewritten file has none. Lines
                    // made only of spaces are kept.
                    if (!string.IsNullOrEmpty(linha))
                    {
                        if (linha.Trim().Equals("<ECF>")) podeEditar = true;

                        if (linha.Trim().Equals("</ECF>")) podeEditar = false;

                        if (podeEditar)
                        {
                            // Any line inside the section that contains the tag is replaced whole
                            // by a four-space-indented element. With porta "COM3", "
                            // <PortaSerial>COM1</PortaSerial>" becomes "
                            // <PortaSerial>COM3</PortaSerial>". <Velocidade> lines are handled the
                            // same way with velocidade.
                            if (linha.Contains("<PortaSerial>"))
                                linha = "    <PortaSerial>" + porta + "</PortaSerial>";

                            if (linha.Contains("<Velocidade>"))
                                linha = "    <Velocidade>" + velocidade + "</Velocidade>";
                        }

                        conteudo.Add(linha);
                    }
                
                }
            
                // The stream is closed before the delete, then the collected lines are written as
                // ASCII to the same path.
                arquivo.Close();

                File.Delete(path);
                FileHelper.Write(path, conteudo, true, System.Text.Encoding.ASCII, true, true);

                // This line is reached only when no exception occurs. The empty catch below
                // swallows every failure, so the method gives its caller no sign of success or
                // failure.
                ECF.EstruturaPastas(false, "Daruma");
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Verifica se a porta existe no computador.
        /// </summary>
        /// <param name="porta">Porta em COM.</param>
        /// <returns>Retorno da operação.</returns>
        private static RetornoIF VerificaPortaCom(string porta)
        {
            var retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.ERRO_GENERICO) };

            // These are the port names the operating system currently reports for serial ports on
            // this machine.
            string[] listaPortas = System.IO.Ports.SerialPort.GetPortNames();

            // The comparison is exact and case-sensitive, so "COM3" matches a listed "COM3" but
            // "com3" does not. No match yields OPERACAO_FALHA with CONEXAO_FALHA, and a match
            // yields OPERACAO_SUCESSO.
            if (listaPortas.Any(x => x.Equals(porta)))
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);
            }
            else 
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.CONEXAO_FALHA));
            }

            return retorno;
        }

        /// <summary>
        /// Verifica se a dll de gerar NFP existe.
        /// </summary>
        /// <returns>Retorno da operação.</returns>
        private static RetornoIF VerificaDllGerarNfp()
        {
            // No default code is set here, because every path below assigns Retorno itself.
            var retorno = new RetornoIF();

            try
            {
                ECF.EstruturaPastas(true, "Daruma");
                string diretorio = Directory.GetCurrentDirectory();
                // Both libraries are looked up only in the current directory, as read after the
                // EstruturaPastas call.
                diretorio += @"\LeituraMFDBin.dll";

                if (System.IO.File.Exists(diretorio))
                {
                    // The second path comes from a text replacement, turning the path ending in
                    // LeituraMFDBin.dll into one ending in lebin.dll in the same folder.
                    diretorio = diretorio.Replace("LeituraMFDBin", "lebin");
                    if (System.IO.File.Exists(diretorio))
                    {
                        retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_SUCESSO);
                    }
                    else
                    {
                        // When LeituraMFDBin.dll exists but lebin.dll does not, the result is
                        // ACBR_NFP_NAO_WGET.
                        retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.ACBR_NFP_NAO_WGET));
                    }
                }
                else
                {
                    // When LeituraMFDBin.dll is missing, the result is ACBR_NFP_NAO_LEBIN, and
                    // lebin.dll is not checked at all.
                    retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.ACBR_NFP_NAO_LEBIN));
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as errors reading the current directory, become OPERACAO_FALHA
                // with EXCESSAO. The closing EstruturaPastas call after the catch still runs.
                retorno.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.EXCESSAO, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retorno;
        }

        /// <summary>
        /// Valida os resultados obtidos em UploadMFD.
        /// </summary>
        /// <param name="retorno">Código do retorno.</param>
        /// <returns>Retorno da operação.</returns>
        private RetornoIF ValidaRetornoGerarNfp(int retorno)
        {
            RetornoIF retornoif;
            // Only the driver code -6 triggers a status query for
            // DarumaFrameworkMetodos.UploadMFD. Every other code, success included, is mapped by
            // TrataRetorno.
            if (retorno == -6)
            {
                retornoif = this.RetornaStatus(DarumaFrameworkMetodos.UploadMFD);
                // A status of MFD_INEXISENTE becomes OPERACAO_FALHA with CHANGE_DISK added to the
                // status's own errors. Any other status is converted to the standard form by
                // ConverteRetornoStatusEmRetornoPadrao.
                if (retornoif.Retorno.Codigo == MensagensIF.Mensagem.MFD_INEXISENTE)
                {
                    retornoif.Erros.Add(RetornoIF.RetornaMensagem(MensagensIF.Mensagem.CHANGE_DISK));
                    retornoif.Retorno = RetornoIF.RetornaMensagem(MensagensIF.Mensagem.OPERACAO_FALHA);
                }
                else
                {
                    retornoif = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoif);
                }
            }
            else
            {
                TrataRetorno(retorno, out retornoif);
            }

            return retornoif;
        }

        #endregion

        #endregion
    }
}
