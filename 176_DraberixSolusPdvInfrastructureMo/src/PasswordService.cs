/*
 * Generates numeric passwords in random or sequential mode and compares two password-type
 * settings. GeneratePassword edits the caller's list in place and returns it. Random mode keeps a
 * rolling history of issued numbers to avoid repeats, while sequential mode keeps only the last
 * number issued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class PasswordService : IPasswordService
    {
        /// <summary>
        /// True when the two settings differ as strings; two nulls compare equal, giving false.
        /// </summary>
        public Task<bool> CheckPasswords(int? passwordTypePos, int? passwordTypeCloud)
        {
            return Task.FromResult(passwordTypePos?.ToString() != passwordTypeCloud?.ToString());
        }
        public Task<List<int>> GeneratePassword(int? passwordType, List<int> passwordsUsed)
        {
            int nextPassword;
            var rnd = new Random();
            // A null list becomes an empty one, and any passwordType other than 1 or 2, null
            // included, returns the list unchanged.
            passwordsUsed = passwordsUsed ?? new List<int>();
            switch (passwordType)
            {
                case 1://Senha Randomica
                    // Next(1, 999) yields 1 to 998, so once 998 numbers are stored, a repeat
                    // reissues the oldest entry and moves it to the end instead of searching.
                    nextPassword = rnd.Next(1, 999);
                    if (passwordsUsed.Contains(nextPassword))
                    {
                        if (passwordsUsed.Count >= 998)
                        {
                            nextPassword = passwordsUsed[0];
                            passwordsUsed.RemoveAt(0);
                            passwordsUsed.Add(nextPassword);
                            break;
                        }

                        do
                        {
                            nextPassword = rnd.Next(1, 999);
                        } while (passwordsUsed.Contains(nextPassword));

                        passwordsUsed.Add(nextPassword);
                        if (passwordsUsed.Count >= 998)
                            passwordsUsed.RemoveAt(0);
                    }
                    else
                    {
                        passwordsUsed.Add(nextPassword);
                        if (passwordsUsed.Count > 998)
                            passwordsUsed.RemoveAt(0);
                    }
                    break;
                case 2://Senha Sequencial
                    // Sequential trace: [41] gives 42, [999] wraps to 1, and an empty list gives
                    // 1.
                    var lastPassword = passwordsUsed.Count > 0 ? passwordsUsed[0] : 0;
                    nextPassword = lastPassword < 999 ? lastPassword + 1 : 1;
                    passwordsUsed?.Clear();
                    passwordsUsed.Add(nextPassword);
                    break;
            }
            return Task.FromResult(passwordsUsed);
        }
    }
}
