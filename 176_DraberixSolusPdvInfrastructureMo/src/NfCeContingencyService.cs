/*
 * Keeps a list of pending sales in the Akavache user-account cache under the key
 * "PendingNFCeSales", and builds the numeric access key and QR-code URL for a sale. The save and
 * delete methods each read the whole stored list, change it in memory and write it all back.
 * GenerateAccessKey joins padded fields with a random code from GenerateNfCode, which draws from
 * NextRandomCode. It then appends a mod-11 check digit. ReturnQrCodeString takes that key and
 * appends an uppercase SHA-1 hex digest of the key data joined to a secret code.
 */
using Akavache;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Draberix.Solus.Pdv.Application.ViewModels;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using Formatting = Newtonsoft.Json.Formatting;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{

    public class NfCeContingencyService : INfCeContingencyService
    {
        /// <summary>
        /// One shared cryptographic generator serves every call to NextRandomCode.
        /// </summary>
        private static readonly RandomNumberGenerator CodeGenerator = RandomNumberGenerator.Create();

        public async Task<IEnumerable<SaleModel>> GetNfCeContingencySales()
        {
            // Checking the key list first means a missing entry returns null instead of a failed
            // GetObject lookup.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if (keys != null && keys.Contains("PendingNFCeSales"))
            {
                return await BlobCache.UserAccount.GetObject<IEnumerable<SaleModel>>("PendingNFCeSales");
            }

            // Callers get null, not an empty sequence, when nothing is stored.
            return null;
        }

        public async Task<int> SaveNfCeContingencySales(SaleModel sale)
        {
            var pendingSales = await GetNfCeContingencySales();
            var list = new List<SaleModel>();

            if (pendingSales != null)
                list = pendingSales.ToList();

            list.Add(sale);

            await BlobCache.UserAccount.InsertObject("PendingNFCeSales", list.AsEnumerable());

            // The result is the new pending count; for example, two stored sales plus this one
            // returns 3.
            return list.Count;
        }

        public async Task<int> DeleteNfCeContingencySales(List<SaleModel> pendingSales)
        {
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if (keys != null && keys.Contains("PendingNFCeSales"))
            {
                var listPendingNfCeSales = new List<SaleModel>();

                var salesCached = await BlobCache.UserAccount.GetObject<IEnumerable<SaleModel>>("PendingNFCeSales");

                if (salesCached != null)
                    listPendingNfCeSales = salesCached.ToList();

                // Remove relies on SaleModel equality, so the Id filter below is what removes
                // matching sales when the instances differ.
                pendingSales.ForEach(c => listPendingNfCeSales.Remove(c));

                // Keeps only entries whose Id matches none of the given sales; for example, stored
                // Ids {1,2,3} minus {2} leaves 2 entries.
                var newList =  listPendingNfCeSales.Where(x => pendingSales.All(p => p.Id != x.Id)).ToList();

                await BlobCache.UserAccount.InsertObject("PendingNFCeSales", newList.AsEnumerable());

                return newList.Count;
            }

            // When no list is stored, nothing is written and 0 is returned.
            return 0;
        }

        public string GenerateNfCode(int documentNumber)
        {
            // The literal 01234567 is the number 1234567, which compares equal to the padded code
            // "01234567". The current document number is also rejected.
            var codeNfBlackList = new HashSet<int>() { 00000000, 11111111, 22222222, 33333333, 44444444, 55555555, 66666666, 77777777, 88888888, 99999999, 12345678, 23456789, 34567890,
                                                      45678901, 56789012, 67890123, 78901234, 89012345, 90123456, 01234567, documentNumber};

            var randomNumber = 0;
            do
            {
                randomNumber = NextRandomCode();
            } while (codeNfBlackList.Contains(randomNumber));

            var generatedNfCode = randomNumber.ToString().PadLeft(8, '0');

            return generatedNfCode;
        }

        private static int NextRandomCode()
        {
            var bytes = new byte[4];
            CodeGenerator.GetBytes(bytes);
            // The remainder lies in 0..99999997, so adding 1 gives 1..99999998, which is never
            // more than 8 digits. For example, a raw value of 99999998 yields 1, which becomes
            // "00000001".
            return (int)(BitConverter.ToUInt32(bytes, 0) % 99999998u) + 1;
        }

        public Task<string> GenerateAccessKey(int nfeIssuanceType, string cnPj, string stateCod, string documentSeries, int documentNumber)
        {
            var accessKey = "";

            var cUF = stateCod.PadLeft(2, '0'); 
            var AAMM = DateTime.Now.ToString("yyMM").PadLeft(4, '0');
            // Punctuation is stripped before padding. PadLeft never truncates, so longer input
            // makes the key longer.
            var CNPJ = cnPj.Replace(" ", "").Replace(".", "").Replace(",", "").Replace("-", "").Replace("/", "").PadLeft(14, '0');
            var mod = "65";
            var serie = documentSeries.PadLeft(3, '0');
            var nNF = documentNumber.ToString().PadLeft(9, '0');
            var tpEmis = Convert.ToInt32(nfeIssuanceType).ToString().PadLeft(1, '0');
            var cNF = GenerateNfCode(documentNumber).PadLeft(8, '0');

            // If every field fits its width, the parts join to 2+4+14+2+3+9+1+8 = 43 digits, and
            // the check digit makes 44.
            accessKey += cUF;
            accessKey += AAMM;
            accessKey += CNPJ;
            accessKey += mod;
            accessKey += serie;
            accessKey += nNF;
            accessKey += tpEmis;
            accessKey += cNF;

            var cDV = GetAccessKeyVerifyingDigit(accessKey);
            
            return Task.FromResult(accessKey + cDV);
        }

        private static string GetAccessKeyVerifyingDigit(string accessKey)
        {
            var sum = 0;
            var pos = 2;
            // Weights run 2 to 9 starting from the rightmost digit, then wrap back to 2.
            for (var i = accessKey.Length - 1; i >= 0; i--)
            {
                // A non-digit character makes Convert.ToInt32 throw a FormatException.
                var value = Convert.ToInt32(accessKey[i].ToString());
                sum = sum + (value * pos);
                pos++;

                if(pos == 10)
                {
                    pos = 2;
                }
            }

            var mod = sum % 11;
            int digit;

            // A remainder of 0 or 1 gives digit 0, otherwise 11 minus the remainder. For example,
            // a sum of 105 leaves 6, so the digit is 5.
            if (mod > 1)
                digit = 11 - mod;
            else
                digit = 0;

            return digit.ToString();
        }

        public Task<string> ReturnQrCodeString(string accessKey, string idCodSegContributor, string codSegContributor, string urlQrCode)
        {
            var batment = new StringBuilder();
            batment.Append(accessKey);
            batment.Append("|");
            batment.Append("2");
            batment.Append("|");
            batment.Append(1);
            batment.Append("|");
            // Padding and then trimming leading zeros turns "000012" into "12".
            var idCodSeg = idCodSegContributor.PadLeft(6, '0').TrimStart('0');
            batment.Append(idCodSeg);
            var informationalContent = batment
                                            .ToString()
                                                .Replace(",", ".");
            // The secret code goes only into the hashed text, never into the URL.
            var hashQrCodeData = informationalContent + codSegContributor;

            var digest = BitConverter
                            .ToString(new SHA1Managed()
                                .ComputeHash(new UTF8Encoding().GetBytes(hashQrCodeData))).Replace("-", "");

            // Produces url?p=key|2|1|id|digest, where the digest is uppercase hex without dashes.
            return Task.FromResult($"{urlQrCode}?p={informationalContent}|{digest}");

        }
    }
}
