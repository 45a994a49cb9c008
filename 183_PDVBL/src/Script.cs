/*
 * Serializable containers for a list of database scripts, each with a number, a developer name and
 * its SQL text.
 */
using System;
using System.Collections.Generic;

namespace PDV.BL
{
    [Serializable]
    public class ArqBdScript
    {
        public List<Script> Scripts { get; set; }
    }

    [Serializable]
    public class Script
    {
        public int Numero { get; set; }

        public string Desenvolvedor { get; set; }

        public string SQL { get; set; }
    }
}
