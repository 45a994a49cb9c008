namespace Draberix.Fiscal.Sat.Application.Model
{
    /// <summary>
    /// A return code with its text, as given by ReturnMessageTable.
    /// </summary>
    public class MessageResult
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }
}
