/*
 * Serializable holder for a list of SQL texts, each paired with an integer number.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.SRV.Host
{
    [Serializable]
    public class ArqScript
    {
        public List<Scriptss> Scripts { get; set; }
    }
    [Serializable]
    public class Scriptss
    {
        public int Numero { get; set; }
        public string SQL { get; set; }
    }
}
