/*
 * Subclass of DLL_NF whose constructor sets its type, mode and command strings.
 */
using ZENNETOR;

namespace IT_PRTNF
{
    public class IT_PRTNF : DLL_NF
    {
        public IT_PRTNF() : base()
        {
            DualTipo = 1;
            draberixW32 = enmDraberixW32.Customizado;

            DualCodGuilhotina = "#27#109";

            // This static value is set through the base type, so every DLL_NF instance shares it.
            DLL_NF.DualCodGaveta = "#27#112#48#27#48";
        }
    }
}
