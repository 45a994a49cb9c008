/*
 * Static wrappers that pass barcode validation, EAN-13 and EAN-8 check-digit lookup and EAN code
 * creation unchanged to the framework's Barcode helper; the private constructor stops
 * instantiation.
 */
using Draberix.Framework.Core.Util;

namespace Draberix.Solus.GB
{
    public class BsCodBarraProd
    {
        private BsCodBarraProd() { }

        public static bool Validar(string codBarra) 
        {
            return Barcode.ValidateCode(codBarra);
        }

        public static string PegaDigitoEan13(string codBarra) 
        {
            return Barcode.GetEAN13VDigit(codBarra);
        }

        public static string PegaDigitoEan8(string codBarra)
        {
            return Barcode.GetEAN8VDigit(codBarra);
        }

        /// <summary>
        /// numIncremento is passed by ref, so any value Barcode.CreateEAN13Code writes back reaches
        /// the caller; CriaCodEan8 works the same way.
        /// </summary>
        public static string CriaCodEan13(int id, ref int numIncremento)
        {
            return Barcode.CreateEAN13Code(id, ref numIncremento);
        }

        public static string CriaCodEan8(int id, ref int numIncremento)
        {
            return Barcode.CreateEAN8Code(id, ref numIncremento);
        }
    }
}
