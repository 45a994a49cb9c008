namespace PDV.BL
{
    /// <summary>
    /// State of the till's splash screen that the business layer reads.
    /// </summary>
    public static class TelaSplashPdv
    {
        public static bool SendoFechadaComSucesso { get; set; }
    }
}
