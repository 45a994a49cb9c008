/*
 * Runs a backup, with a flag for deleting the original files.
 */
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IBackupService
    {
        Task ExecuteBackup(bool deleteOriginalFilesOption);
    }
}
