/*
 * Checks an ICMS CST code against the list for the tax regime: 102, 300, 400, 500 and 900 under
 * simpleNational, otherwise 00, 20, 90, 40, 41 and 60. It also rejects a positive rate for codes
 * that carry no ICMS. A leading origin digit is removed first, and the origin argument must be 0
 * to 9. The first failure found is returned.
 */
using Draberix.Solus.Pdv.Core.Messages;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class IcmsValidator : IIcmsValidator
    {
        public MessageModel IcmsValidation(string cstIcmsCode, double? icmsAliquot, int originCstIcmsCode, bool simpleNational)
        {
            var message = MessageResult.ReturnMessage(1);
            // The expected length includes the origin digit: 4 for the three-digit simple codes
            // and 3 for the two-digit normal ones.
            var length = 3;
            if (simpleNational)
            {
                length = 4;
            }

            var cstNumber = cstIcmsCode?.Trim();
            // Examples: "0102" becomes "102" under simpleNational, "060" becomes "60" otherwise,
            // and "102" is kept as it is. A blank code becomes null and fails with 63.
            cstNumber = !string.IsNullOrEmpty(cstNumber) ? cstNumber.Length == length ? cstNumber.Substring(1) : cstNumber : null;

            if (string.IsNullOrEmpty(cstNumber))
            {
                message = MessageResult.ReturnMessage(63);
            }
            else if (originCstIcmsCode < 0 || originCstIcmsCode > 9)
            {
                message = MessageResult.ReturnMessage(78);
            }
            else
            {
                if (simpleNational)
                {
                    if (cstNumber != "102" && cstNumber != "300" && cstNumber != "400" && cstNumber != "500" && cstNumber != "900")
                    {
                        message = MessageResult.ReturnMessage(91);
                        return message;
                    }
                    
                    // 400, 500 and 900 fail with 79 only when the rate is above zero; a null or
                    // zero rate passes.
                    if (cstNumber == "400" || cstNumber == "500")
                    {
                        if (icmsAliquot.HasValue && icmsAliquot > 0)
                        {
                            message = MessageResult.ReturnMessage(79);
                        }
                    }
                    else if (cstNumber == "900")
                    {
                        if (icmsAliquot.HasValue && icmsAliquot > 0)
                        {
                            message = MessageResult.ReturnMessage(79);
                        }
                    }
                    else
                    {
                        // 102 and 300 pass whatever the rate is.
                        if (cstNumber == "102" || cstNumber == "300")
                        {
                            return message;
                        }

                        message = MessageResult.ReturnMessage(63);
                    }
                }
                else
                {
                    if (cstNumber != "00" && cstNumber != "20" && cstNumber != "90" && cstNumber != "40" && cstNumber != "41" && cstNumber != "60")
                    {
                        message = MessageResult.ReturnMessage(91);
                        return message;
                    }
                    // 00, 20 and 90 accept any rate, none included.
                    if(cstNumber == "00" || cstNumber == "20" || cstNumber == "90")
                    {
                        return message;
                    }
                    else if (cstNumber == "40" || cstNumber == "41" || cstNumber == "60")
                    {
                        // 40, 41 and 60 fail with 79 when the rate is above zero and pass with a
                        // null or zero rate.
                        if (icmsAliquot.HasValue && icmsAliquot > 0)
                        {
                            message = MessageResult.ReturnMessage(79);
                            return message;
                        }
                    }
                    else
                    {
                        message = MessageResult.ReturnMessage(63);
                    }
                }                
            }

            return message;
        }
    }
}
