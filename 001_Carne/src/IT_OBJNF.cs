namespace IT_OBJNF
{
    /// <summary>The non-fiscal printer the booklet prints on: the project's one DLL_NF driver (018 IT_PRTNF).</summary>
    public class IT_OBJNF
    {
        public ZENNETOR.DLL_NF IT_NF = new IT_PRTNF.IT_PRTNF();

        /// <summary>Loads the printer configured under this name (the one DLL_NF driver, 018); none configured fails.</summary>
        public void CarregarImpressoraNF(string impressora)
        {
            if (string.IsNullOrEmpty(impressora))
                throw new System.ArgumentException("Impressora não configurada");
            IT_NF = new IT_PRTNF.IT_PRTNF();
        }

        /// <summary>The name of the driver a configured printer loads ("" when none is configured).</summary>
        public string getNomeImpressora(string impressora)
        {
            return string.IsNullOrEmpty(impressora) ? "" : nameof(IT_PRTNF.IT_PRTNF);
        }
    }
}
