namespace PDV.UI.Helpers.Enumerates
{
    public enum DisplayInputMode
    {
        /// <summary>
        /// Text is 0, the default of an unassigned field.
        /// </summary>
        Text = 0,
        Number = 1,
        Password = 2,
        Date = 3,
        CodBarra = 4,
        // Named by the display key handling (GBL.DigitoCliente) as a mode that takes no masked input.
        None = 5,
    }
}
