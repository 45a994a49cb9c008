namespace PDV.UI.Forms
{
    /// <summary>
    /// Decimal places GBL.ExibirDigito keeps on a menu's input: a menu option is a whole number.
    /// </summary>
    public static class DigitosMenu
    {
        public const int MenuComanda = 0;
    }
}
