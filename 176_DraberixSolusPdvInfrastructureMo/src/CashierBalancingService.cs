/*
 * Stores cashier balancing records and closure snapshots on the device. SaveCashierBalancing keeps
 * two growing lists in Akavache's UserAccount cache, one for customer-credit balancings and one
 * for the rest: it reads the whole list, appends the new record and writes the list back.
 * SaveCashierBalancingFile writes each closure as JSON under a year/month/day folder tree in local
 * app data. It then walks that tree, removing closure files 30 or more days old and empty folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Newtonsoft.Json;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class CashierBalancingService : ICashierBalanceService
    {
        public async Task SaveCashierBalancing(CashierBalancingRequestModel cashierBalancing)
        {
            var userAccount = BlobCache.UserAccount;

            // Keys are checked first, so a list that is not stored yet starts empty instead of
            // being read from an absent key.
            var listKeys = await userAccount.GetAllKeys().FirstOrDefaultAsync();

            IEnumerable<CashierBalancingRequestModel> cashierBalancingList = null;

            // The IsCustomerCreditBalancing flag picks the key read here, and the same flag picks
            // the key written below, so the two lists never mix.
            if (cashierBalancing.IsCustomerCreditBalancing)
            {
                if (listKeys != null && listKeys.Contains("cashierBalanceCustomerCredit"))
                    cashierBalancingList = await userAccount.GetObject<IEnumerable<CashierBalancingRequestModel>>("cashierBalanceCustomerCredit");
            }
            else
            {
                if (listKeys != null && listKeys.Contains("cashierBalance"))
                    cashierBalancingList = await userAccount.GetObject<IEnumerable<CashierBalancingRequestModel>>("cashierBalance");
            }

            var cashierBalancingCacheList = new List<CashierBalancingRequestModel>();

            if (cashierBalancingList != null)
                cashierBalancingCacheList = cashierBalancingList.ToList();

            // Nothing checks for duplicates, so saving the same model twice stores it twice.
            cashierBalancingCacheList.Add(cashierBalancing);

            cashierBalancingList = cashierBalancingCacheList.AsEnumerable();

            if (cashierBalancing.IsCustomerCreditBalancing)
                await userAccount.InsertObject("cashierBalanceCustomerCredit", cashierBalancingList);
            else
                await userAccount.InsertObject("cashierBalance", cashierBalancingList);
        }

        public void SaveCashierBalancingFile(CashierClosureModel cashierClosure)
        {
            var localPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DRABERIX_FILES");
            var directory = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            // The month name comes from the current culture, so folder names follow the device
            // language. For example, a closure saved on day 5 of month 3 under an English culture
            // lands in .../cashierClosure/<year>/March/5/.
            string monthName = directory.GetMonthName(DateTime.Now.Month);
            string dayName = DateTime.Now.Day.ToString();

            string yearName = $"/{DateTime.Now.Year}";
            // Upper-cases only the first letter, because some cultures return month names in
            // lowercase; "março" becomes "Março".
            string mothCompleteName = $"/{monthName?.Substring(0, 1).ToUpper() + monthName?.Substring(1)}";

            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }

            string localPathFileName = localPath + $"{(cashierClosure.IsCustomerCreditBalancing ? "/cashierClosureCustomerCredit" : "/cashierClosure")}{yearName}{mothCompleteName}/{dayName}/";

            if (!Directory.Exists(localPathFileName))
            {
                Directory.CreateDirectory(localPathFileName);
            }

            // The file name carries the CashierOpeningId, so a second closure for the same opening
            // on the same day overwrites the earlier file.
            File.WriteAllText($"{localPathFileName}{(cashierClosure.IsCustomerCreditBalancing ? "cashierClosureCustomerCredit" : "cashierClosure")}_{cashierClosure.CashierOpeningId}.json", JsonConvert.SerializeObject(cashierClosure));

            // Walks the year, month and day levels. A year or month folder with no subfolders is
            // deleted, and so is a day folder with no files.
            var directories = Directory.GetDirectories(localPath + (cashierClosure.IsCustomerCreditBalancing ? "/cashierClosureCustomerCredit" : "/cashierClosure"));

            if (directories.Length > 0)
            {
                foreach (var item in directories)
                {
                    var directory2 = Directory.GetDirectories(item);

                    if (directory2.Length > 0)
                    {
                        foreach (var item2 in directory2)
                        {
                            var directory3 = Directory.GetDirectories(item2);

                            if (directory3.Length > 0)
                            {
                                foreach (var item3 in directory3)
                                {
                                    var directory4 = Directory.GetFiles(item3);

                                    if (directory4.Length > 0)
                                    {
                                        foreach (var item4 in directory4)
                                        {
                                            // Every file found is read as a CashierClosureModel. A
                                            // file with a ClosingDate 31 days before now is
                                            // deleted, and one from 29 days before now is kept.
                                            var file = JsonConvert.DeserializeObject<CashierClosureModel>(File.ReadAllText(item4));

                                            if (file != null && file.ClosingDate <= DateTime.Now.AddDays(-30))
                                            {
                                                File.Delete(item4);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Directory.Delete(item3);
                                    }
                                }
                            }
                            else
                            {
                                Directory.Delete(item2);
                            }
                        }
                    }
                    else
                    {
                        Directory.Delete(item);
                    }
                }
            }

            // The folder just written to is pruned again by the same age rule. The file saved
            // above stays unless its own ClosingDate is already 30 days old.
            foreach (var item3 in Directory.GetFiles(localPathFileName))
            {
                var file = JsonConvert.DeserializeObject<CashierClosureModel>(File.ReadAllText(item3));

                if (file != null && file.ClosingDate <= DateTime.Now.AddDays(-30))
                {
                    File.Delete(item3);
                }
            }
        }
    }
}
