/*
 * Pairs a file's raw bytes with its name.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class CloudFile
    {
        public byte[] FileBuffer { get; set; }
        public string FileName { get; set; }
    }
}
