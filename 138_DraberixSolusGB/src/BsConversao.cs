/*
 * Rounds decimal and double values to a given number of decimal places, taking the framework
 * rounding rule from an EnmIAT_SYS setting. Both ConverteValor overloads go through
 * ConverteIAT_SYSemRoundingRule, so the mapping lives in one place and any change to it alters
 * decimal and double rounding alike.
 */
using System;
namespace Draberix.Solus.GB
{
    public static class BsConversao
    {
        public static Draberix.Framework.Core.RoundingRule ConverteIAT_SYSemRoundingRule(EnmIAT_SYS iatsys)
        {
            Draberix.Framework.Core.RoundingRule roundingMode;
            // Only Trunca selects truncation; every other EnmIAT_SYS value, even one cast from an
            // undefined integer, falls to AwayFromZero.
            if(iatsys == EnmIAT_SYS.Trunca)
                roundingMode = Draberix.Framework.Core.RoundingRule.Truncate;
            else
                roundingMode = Draberix.Framework.Core.RoundingRule.AwayFromZero;

            return roundingMode;
        }

        public static decimal ConverteValor(decimal valor, int qtdDec, EnmIAT_SYS iatsys)
        {
            decimal result;

            Draberix.Framework.Core.RoundingRule roundingMode = ConverteIAT_SYSemRoundingRule(iatsys);

            result = Draberix.Framework.Core.ConvertType.ToDecimal(valor, qtdDec, roundingMode);

            return result;
        }

        public static double ConverteValor(double valor, int qtdDec, EnmIAT_SYS iatsys)
        {
            double result;

            Draberix.Framework.Core.RoundingRule roundingMode = ConverteIAT_SYSemRoundingRule(iatsys);

            result = valor.ToDouble(qtdDec, roundingMode);

            return result;
        }
    }
}
