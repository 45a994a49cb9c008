namespace Draberix.Fiscal.Sat.Infrastructure.Elgin
{
    /// <summary>
    /// ReturnMessageTable codes used when parsing the Elgin driver's replies.
    /// </summary>
    public static class eReturnCode
    {
        public const int Ok = 1;
        public const int ParsingFailed = 2;
        public const int GenericErrorCode = 12;
    }
}
