/*
 * Collects SAT fiscal XML files (CFe and CFeCanc documents) from a local folder and passes each to
 * an upload call under a per-company container. CheckSatFiscalFiles drives the flow. It takes a
 * cutoff date from the Akavache user-account cache through GetLastDate, or 60 days back when
 * reprocessing, and lists files created since then through GetFilesFromDirectory. For each file it
 * reads the emission date, register number and signature reference to build a new name and folder,
 * then calls UploadFile. It records an emission date with SaveLastDate for the next run's cutoff.
 * ReprocessingCFes and RunSyncManager start the scan with the reprocessing flag on and off
 * respectively.
 */
using Akavache;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Sat.Application.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace Draberix.Fiscal.Sat.Infrastructure.Services
{
    public class FilesJobService : IFilesJobService
    {
        /// <summary>
        /// Forms the upload container name company-{CompanyId}.
        /// </summary>
        public int CompanyId;

        public FilesJobService(int companyId)
        {
            CompanyId = companyId;
        }

        /// <summary>
        /// Completes at once with false without reading its arguments; CheckSatFiscalFiles does not
        /// look at the result.
        /// </summary>
        public Task<bool> UploadFile(CloudFile files, string folderPath, string containerName)
        {
            return Task.FromResult(false);
        }

        public async Task ReprocessingCFes()
        {
            // Runs the scan on a thread pool thread with the fixed 60-day window, ignoring the
            // cached date.
            await Task.Run(() => CheckSatFiscalFiles(true)).ConfigureAwait(false);
        }

        public async Task CheckSatFiscalFiles(bool isReprocessing)
        {
            var date = "";
            var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var userFilePath = Path.Combine(localAppData, "DRABERIX_FILES");

            try
            {
                // When not reprocessing, the cached date is waited on synchronously through
                // Result. GetLastDate never returns anything older than 60 days.
                var lastDate = isReprocessing ? DateTime.Now.AddDays(-60) : GetLastDate().Result;
                var files = GetFilesFromDirectory(Path.Combine(userFilePath, "CFe"), lastDate, isReprocessing);
                if (files.Count > 0)
                {
                    foreach (var file in files)
                    {
                        var cloudFile = new CloudFile();
                        cloudFile.FileBuffer = File.ReadAllBytes(file.FullName);
                        cloudFile.FileName = Path.GetFileName(file.FullName);
                        using (var ms = new MemoryStream(cloudFile.FileBuffer))
                        {
                            ms.Flush();
                            ms.Position = 0;
                            var doc = new XmlDocument();
                            // A null resolver keeps Load from fetching external DTDs or entities
                            // the file refers to.
                            doc.XmlResolver = null;
                            doc.Load(file.FullName);
                            XmlNamespaceManager nameSpaceManager = new XmlNamespaceManager(doc.NameTable);
                            // Only the signature elements use the ns1 prefix. The other paths have
                            // no prefix, so they match only elements in no namespace.
                            nameSpaceManager.AddNamespace("ns1", "http://www.w3.org/2000/09/xmldsig#");

                            string emissionDate;
                            int posCode;
                            string accessKey;
                            var dateFile = "";
                            // A root whose name contains CFeCanc is read from /CFeCanc paths, and
                            // its new name gets CA_ before the key.
                            if (doc.DocumentElement != null && doc.DocumentElement.Name.Contains("CFeCanc"))
                            {
                                emissionDate = doc.DocumentElement?.SelectSingleNode("/CFeCanc/infCFe/ide/dEmi")?.InnerText;
                                // Convert.ToInt32 turns missing numeroCaixa text (null) into 0,
                                // which then becomes the last folder segment.
                                posCode = Convert.ToInt32(doc.DocumentElement?.SelectSingleNode("/CFeCanc/infCFe/ide/numeroCaixa")?.InnerText);
                                // The key is the Reference URI with its first four characters
                                // removed. A missing Reference gives a null key and leaves that
                                // part of the name empty. A Reference without a URI attribute
                                // throws and lands in the catch.
                                accessKey = doc.DocumentElement?.SelectSingleNode("/CFeCanc/ns1:Signature/ns1:SignedInfo/ns1:Reference", nameSpaceManager)?.Attributes?["URI"].Value.Substring(4);
                                // dEmi is read as yyyyMMdd and rewritten as dd-MM-yyyy_ at the
                                // front of the name; a value shorter than eight characters throws.
                                if (emissionDate != null)
                                    dateFile = emissionDate.Substring(6, 2) + "-" + emissionDate.Substring(4, 2) + "-" + emissionDate.Substring(0, 4) + "_";
                                cloudFile.FileName = dateFile + "CA_" + accessKey + Path.GetExtension(file.FullName);
                            }
                            else
                            {
                                emissionDate = doc.DocumentElement?.SelectSingleNode("/CFe/infCFe/ide/dEmi")?.InnerText;
                                posCode = Convert.ToInt32(doc.DocumentElement?.SelectSingleNode("/CFe/infCFe/ide/numeroCaixa")?.InnerText);
                                accessKey = doc.DocumentElement?.SelectSingleNode("/CFe/ns1:Signature/ns1:SignedInfo/ns1:Reference", nameSpaceManager)?.Attributes?["URI"].Value.Substring(4);

                                if (emissionDate != null)
                                    dateFile = emissionDate.Substring(6, 2) + "-" + emissionDate.Substring(4, 2) + "-" + emissionDate.Substring(0, 4) + "_";
                                cloudFile.FileName = dateFile + accessKey + Path.GetExtension(file.FullName);
                            }

                            //File emission date, to compare in control save
                            if (emissionDate != null)
                            {
                                date = emissionDate;
                                var code = posCode;

                                // Uploads one file at a time to SAT/yyyy/MM/{register number} in
                                // company-{CompanyId}, without checking the returned bool.
                                await Task.Run(() =>
                                                    UploadFile(cloudFile,
                                                      $"SAT/{emissionDate.Substring(0, 4)}/{emissionDate.Substring(4, 2)}/{code}",
                                                       $"company-{CompanyId}"))
                                       .ConfigureAwait(false);
                            }

                            // date keeps the last non-null emission date seen, so a file without
                            // dEmi repeats the previous file's save check.
                            if (!string.IsNullOrEmpty(date))
                            {
                                // Rebuilds the date as dd/MM/yyyy, which Convert.ToDateTime parses
                                // in the current culture. lastDate is fixed for the whole run, so
                                // each file past the cutoff saves again. The stored value ends as
                                // the last such file's date, not necessarily the largest.
                                if (lastDate < Convert.ToDateTime(date.Substring(6, 2) + "/" + date.Substring(4, 2) + "/" + date.Substring(0, 4)))
                                    await Task.Run(() => SaveLastDate(Convert.ToDateTime(date.Substring(6, 2) + "/" + date.Substring(4, 2) + "/" + date.Substring(0, 4)))).ConfigureAwait(false);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception skips the remaining files and is not rethrown. The last date
                // reached is still saved, so the next normal run starts from it.
                if (!string.IsNullOrEmpty(date))
                    await Task.Run(() => SaveLastDate(Convert.ToDateTime(date.Substring(6, 2) + "/" + date.Substring(4, 2) + "/" + date.Substring(0, 4)))).ConfigureAwait(false);
            }
        }

        public List<FileInfo> GetFilesFromDirectory(string path, DateTime minDate, bool isReprocessing)
        {
            var filesAll = new List<FileInfo>();
            if (Directory.Exists(path))
            {
                // Searches subfolders at any depth; files lying directly in path are not listed.
                var subFolders = Directory.GetDirectories(path, "*", SearchOption.AllDirectories);
                foreach (string subFolder in subFolders)
                {
                    // The test is on the full path, so every folder below one named with Envio is
                    // skipped as well.
                    if (!subFolder.Contains("Envio"))
                    {
                        var dir = new DirectoryInfo(subFolder);

                        // Drops files created before minDate, plus .zip in any letter case and
                        // .rar only in lower case. Each folder's files are sorted oldest first,
                        // and folders are appended in the order GetDirectories returns them.
                        var files = dir.GetFiles("*")
                            .Where(n => n.CreationTime >= minDate && n.Extension.ToLower() != ".zip" && n.Extension != ".rar")
                            .OrderBy(n => n.CreationTime)
                            .ToList();

                        filesAll = filesAll.Concat(files).ToList();
                    }
                }

                // Reprocessing reorders the whole list newest first; a missing path yields an
                // empty list.
                return isReprocessing ? filesAll.OrderByDescending(n => n.CreationTime).ToList() : filesAll;
            }
            return new List<FileInfo>();
        }

        public async Task SaveLastDate(DateTime date)
        {
            // Overwrites the single CfeLastDate entry that GetLastDate reads back.
            await BlobCache.UserAccount.InsertObject("CfeLastDate", date);
        }

        public async Task<DateTime> GetLastDate()
        {
            var cache = BlobCache.UserAccount;
            // Takes the first key list the cache observable emits.
            IEnumerable<string> allKeys = await cache.GetAllKeys().FirstOrDefaultAsync();
            var lastTime = DateTime.Now.AddDays(-60);
            if (allKeys != null && allKeys.Contains("CfeLastDate"))
            {
                var cachedCfeLastDate = await cache.GetObject<DateTime>("CfeLastDate");
                if (!string.IsNullOrEmpty(cachedCfeLastDate.ToString()))
                    lastTime = cachedCfeLastDate < lastTime ? lastTime : cachedCfeLastDate;
            }
            return lastTime;
        }

        public async Task RunSyncManager()
        {
            // Calling CheckSatFiscalFiles directly runs it on the current thread up to its first
            // await; Task.Run then waits for that same task to finish.
            var syncFileJobs = CheckSatFiscalFiles(false);
            await Task.Run(() => syncFileJobs).ConfigureAwait(false);
        }
    }
}
