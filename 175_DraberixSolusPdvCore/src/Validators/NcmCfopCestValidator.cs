/*
 * Checks NCM, CFOP and CEST in that order and reports only the first failure. The NCM must be 2 or
 * 8 characters and parse as a non-negative number. The CFOP must be 4 characters starting with
 * "5". An NFC-e item whose ICMS code is in icmsStCodes must have a CEST. A parse error anywhere
 * gives code 2.
 */
using System;
using System.Collections.Generic;
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class NcmCfopCestValidator : INcmCfopCestValidator
    {
        public MessageModel NcmCfopCestValidation(string ncm, string cfop, string originCstIcmsCode, string cestCode, bool isNfce)
        {
            var message = MessageResult.ReturnMessage(1);
            List<int> icmsStCodes = new List<int> { 10, 30, 60, 70, 201, 202, 203 };
                        
            var ncmNumber = ncm?.Trim();
            var cfopNumber = cfop?.Trim();
            var cestNumber = cestCode?.Trim();

            try
            {
                // Convert.ToInt64 throws on non-digits, which leads to code 2. The sign test
                // catches a value such as "-1", which has a valid length of 2.
                if (string.IsNullOrEmpty(ncmNumber) || ((ncmNumber.Length != 2 && ncmNumber.Length != 8) || Convert.ToInt64(ncmNumber) < 0))
                {
                    message = MessageResult.ReturnMessage(76);
                }
                else if (string.IsNullOrEmpty(cfopNumber) || cfopNumber.Length != 4 || cfopNumber.Substring(0, 1) != "5")
                {
                    message = MessageResult.ReturnMessage(46);
                }
                else if (icmsStCodes.Contains(Convert.ToInt32(originCstIcmsCode)) & isNfce && string.IsNullOrEmpty(cestNumber))
                {
                    message = MessageResult.ReturnMessage(92);
                }
            }
            catch
            {
                message = MessageResult.ReturnMessage(2);
            }

            return message;
        }
    }
}
