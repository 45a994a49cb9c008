namespace Draberix.Automacao.ECF.Daruma
{
    /// <summary>
    /// One flag of the Daruma status reply: SnBm is bit m of status digit n (RetornaStatusDaruma).
    /// </summary>
    public enum DecodificacaoStatus
    {
        S1B0, S1B1, S1B2, S1B3, S2B0, S2B1, S2B2, S2B3, S3B0, S3B1, S3B2, S3B3, S4B0, S4B1, S4B2, S4B3,
        S5B0, S5B1, S5B2, S5B3, S6B0, S6B1, S6B2, S6B3, S7B0, S7B1, S7B2, S7B3, S8B0, S8B1, S8B2, S8B3,
        S9B0, S9B1, S9B2, S9B3, S10B0, S10B1, S10B2, S11B0, S11B1, S11B2, S12B0, S12B1, S12B2, S12B3,
        S13B0, S13B1, S13B2, S13B3, S14B0, S14B1, S14B2, S14B3
    }
}
