using System;
using System.Text.RegularExpressions;

namespace Draberix.Solus.Pdv.Core.Validators
{
    public class EmailValidator : IEmailValidator
    {
        public bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }

            //Normaliza o dominio
            try
            {
                // The pattern captures the first "@" as group 1 and everything after it as group
                // 2. DomainMapper then rewrites group 2.
                email = Regex.Replace(
                    email,
                    @"(@)(.+)$",
                    DomainMapper,
                    RegexOptions.None,
                    TimeSpan.FromMilliseconds(200)
                );
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                // IdnMapping.GetAscii throws ArgumentException for an invalid domain label, and
                // the exception surfaces through Regex.Replace.
                return false;
            }

            try
            {
                // Requires exactly one "@", no whitespace, and at least one dot after the "@" with
                // text on both sides of it.
                return Regex.IsMatch(
                    email,
                    @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                    RegexOptions.IgnoreCase,
                    TimeSpan.FromMilliseconds(250)
                );
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the matched tail as "@" followed by the ASCII form of the domain, leaving the
        /// local part untouched.
        /// </summary>
        private string DomainMapper(Match match)
        {
            // Captura o Dominio
            var idn = new System.Globalization.IdnMapping();

            // Pega o domínino
            var domainName = idn.GetAscii(match.Groups[2].Value);

            return match.Groups[1].Value + domainName;
        }
    }
}
