namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    /// <summary>
    /// A serial port the TEF pin pad can use.
    /// </summary>
    public class ComPortInfoModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
