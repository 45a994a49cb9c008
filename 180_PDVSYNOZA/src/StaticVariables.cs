namespace PDV.SYNOZA
{
    /// <summary>
    /// State shared by the Synoza service and its host: whether the service is running and whether
    /// ProcessarEventos is busy with the till files.
    /// </summary>
    public static class StaticVariables
    {
        public static bool ServicoExecutando { get; set; }

        public static bool IsProcessingFiles { get; set; }
    }
}
