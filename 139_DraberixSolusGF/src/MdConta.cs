/*
 * Holds IdConta and the CodAgencia, CodConta and CodBanco strings, with no logic.
 */
using System;

namespace Draberix.Solus.GF
{
    public class MdConta
    {
        public Int32 IdConta { get; set; }
        public string CodAgencia { get; set; }
        public string CodConta { get; set; }
        public string CodBanco { get; set; }
    }
}
