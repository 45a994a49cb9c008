/*
 * Writes a remote printing package as JSON into a per-day folder under the user's local
 * application data, then prunes old packages. The folder path is PrinterRemotePackages/year/month
 * name/day. The cleanup walks that same three-level tree, deleting package files created ten or
 * more days ago and removing folders it finds empty. Any exception, from writing or from cleanup,
 * is swallowed, so a failed save is silent and the remaining cleanup waits for the next call.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Draberix.OrderCheck.Application.Services;
using Draberix.Printer.Application.Models;
using Newtonsoft.Json;

namespace Draberix.OrderCheck.Infrastructure.Services
{
    public class LogRemotePackageService : ILogRemotePackageService
    {
        public void SaveLogRemotePackage(RemotePrintingPackage remotePrintingPackage)
        {
            try
            {
                var commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var dataDirectory = Path.Combine(commonApplicationData, "DRABERIX_FILES");

                var monthString = DateTimeFormatInfo.CurrentInfo.GetMonthName(DateTime.Now.Month);
                var dayString = DateTime.Now.Day.ToString();

                var yearPath = "/" + DateTime.Now.Year.ToString();
                // The month name comes from the current culture with its first letter upper-cased,
                // e.g. janeiro becomes Janeiro, so the folder name follows the culture in use.
                var monthPath = $@"/{monthString?.Substring(0, 1).ToUpper()}{monthString?.Substring(1)}";

                if (!Directory.Exists(dataDirectory))
                {
                    Directory.CreateDirectory(dataDirectory);
                }

                var currentPath = $"{dataDirectory}/PrinterRemotePackages{yearPath}{monthPath}/{dayString}/";

                if (!Directory.Exists(currentPath))
                {
                    Directory.CreateDirectory(currentPath);
                }

                // Slashes and colons in the key become dashes so the key forms one file name: key
                // a/b:c writes a-b-c.json. A later package with the same key overwrites that file.
                File.WriteAllText($"{currentPath}{remotePrintingPackage.Key.Replace('/', '-').Replace(':', '-')}.json", JsonConvert.SerializeObject(remotePrintingPackage));

                var dataPath = $@"{dataDirectory}/PrinterRemotePackages/";
                var directories = Directory.GetDirectories(dataPath);

                if (directories.Length > 0)
                {
                    // The three nested levels are the year, month and day folders. Files are read
                    // only at the day level.
                    foreach (var directory in directories)
                    {
                        var yearDirectories = Directory.GetDirectories(directory).ToList();
                        if (yearDirectories.Count > 0)
                        {
                            foreach (var yearDirectory in yearDirectories)
                            {
                                var monthDirectories = Directory.GetDirectories(yearDirectory).ToList();
                                if (monthDirectories.Count > 0)
                                {
                                    foreach (var monthDirectory in monthDirectories)
                                    {
                                        var files = Directory.GetFiles(monthDirectory).ToList();

                                        if (files.Count > 0)
                                        {
                                            foreach (var file in files)
                                            {
                                                var content = File.ReadAllText(file);
                                                var remotePackage = JsonConvert.DeserializeObject<RemotePrintingPackage>(content);

                                                // A file is deleted once its package's CreatedOn is
                                                // at least ten days before now. A file whose content
                                                // deserializes to null is kept.
                                                if (remotePackage != null && remotePackage.CreatedOn <= DateTime.Now.AddDays(-10))
                                                {
                                                    File.Delete(file);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A day folder with no files is deleted. A folder
                                            // whose files are all deleted during this pass is
                                            // removed on a later call.
                                            Directory.Delete(monthDirectory);
                                        }
                                    }
                                }
                                else
                                {
                                    Directory.Delete(yearDirectory);
                                }
                            }
                        }
                        else
                        {
                            Directory.Delete(directory);
                        }
                    }
                }

                // Today's folder is checked again with the same ten-day rule.
                var files1 = Directory.GetFiles(currentPath);
                foreach (var file in files1)
                {
                    var content = File.ReadAllText(file);
                    var remotePackage = JsonConvert.DeserializeObject<RemotePrintingPackage>(content);

                    if (remotePackage.CreatedOn <= DateTime.Now.AddDays(-10))
                    {
                        File.Delete(file);
                    }
                }
            }
            catch { }
        }
    }
}
