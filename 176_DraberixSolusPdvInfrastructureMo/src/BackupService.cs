/*
 * Copies the top-level files of the BlobCache folder under the app's local data folder into a new
 * Backup subfolder named by the local time to the second, overwriting any file of the same name.
 * It returns an already completed task because all the work runs synchronously.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Akavache;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Copies the local store of the app into Backup/&lt;date&gt;; with deleteOriginalFilesOption the
    /// older backups are removed, keeping the one just made.
    /// </summary>
    public class BackupService : IBackupService
    {
        public Task ExecuteBackup(bool deleteOriginalFilesOption)
        {
            var appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BlobCache.ApplicationName);
            var source = Path.Combine(appFolder, "BlobCache");
            // A missing cache folder ends the call before anything is created, not even the Backup
            // folder.
            if (!Directory.Exists(source))
                return Task.CompletedTask;

            var backupRoot = Path.Combine(appFolder, "Backup");
            var target = Path.Combine(backupRoot, DateTime.Now.ToString("yyyyMMddHHmmss"));
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);

            if (deleteOriginalFilesOption)
            {
                // Ordinal comparison on full paths keeps only the folder this call created,
                // whatever the age of the others.
                foreach (var old in Directory.GetDirectories(backupRoot).Where(d => !string.Equals(d, target, StringComparison.Ordinal)))
                    Directory.Delete(old, true);
            }
            return Task.CompletedTask;
        }
    }
}
