/*
 * Implements ISatService without calling native code. It reports the InMemory manufacturer and a
 * DLL name, and lists no dependent DLLs. Its operations ignore their arguments and return fixed
 * pointer values.
 */
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.InMemory
{
    public partial class InMemorySatService : ISatService
    {
       public const string DllPath = "dllsat.dll";
        public SatManufacturer SatManufacturer  =>SatManufacturer.InMemory;

        public string Dll => DllPath;

        /// <summary>
        /// This is an explicit interface member, so it is reachable only through an ISatService
        /// reference. Each read builds a new empty list.
        /// </summary>
        List<string> ISatService.DependentsDlls => new List<string>()
        {
           
        };      

        public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
        {
            // Returns the same fixed pointer on every call. The session number, activation code,
            // CNPJ and state code are never read.
            return new IntPtr(550162780);
        }

        public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
        {
            // Returns a pointer with value 1 whatever the arguments.
            return new IntPtr(0x00000001);
        }

        public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            // Returns a pointer with value 1 for any session or activation code.
            return new IntPtr(0x00000001);
        }

        
    }
}
