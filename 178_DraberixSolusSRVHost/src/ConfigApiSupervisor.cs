/*
 * Serializable settings object carrying a single supervisor API address string.
 */
using System;

namespace Draberix.Solus.SRV.Host
{
    [Serializable]
    public class ConfigApiSupervisor
    {
        public string EnderecoApiSupervisor { get; set; }

    }
}
