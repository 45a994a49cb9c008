/*
 * Contract for a file job: uploading a CloudFile to a folder and container, listing a directory's
 * files newer than a minimum date, and saving and reading back a stored date.
 */
using Draberix.Fiscal.Application.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Draberix.Fiscal.Sat.Application.Contracts
{
    public interface IFilesJobService
    {
        Task<bool> UploadFile(CloudFile file, string folderPath, string containerName);
        Task ReprocessingCFes();
        Task CheckSatFiscalFiles(bool isReprocessing);
        /// <summary>
        /// The isReprocessing flag is the same one that CheckSatFiscalFiles receives.
        /// </summary>
        List<FileInfo> GetFilesFromDirectory(string path, DateTime minDate, bool isReprocessing);
        Task SaveLastDate(DateTime date);
        Task<DateTime> GetLastDate();
        Task RunSyncManager();
    }
}
