namespace IT_OBJ
{
    /// <summary>The fiscal printer wrapper the till parameters read the printer name from.</summary>
    public class DLL_PDV
    {
        /// <summary>The name of the driver a configured fiscal printer loads ("" when none is configured).</summary>
        public string getNomeImpressora(string impressora)
        {
            return impressora ?? "";
        }
    }
}
