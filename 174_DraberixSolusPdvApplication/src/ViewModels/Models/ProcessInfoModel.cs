/*
 * Pairs a process name with whether that process is running.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProcessInfoModel
    {
        public string Name { get; set; }
        public bool Running { get; set; }
    }
}
