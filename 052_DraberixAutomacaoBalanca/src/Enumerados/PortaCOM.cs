/*
 * Serial ports COM1 to COM15, each valued by its port number; ToString gives the name that BP
 * compares against system port names.
 */
using System;

namespace Draberix.Automacao.Balanca.Enumerados
{
    [Serializable]
    public enum PortaCOM
    {
        COM1 = 1,
        COM2 = 2,
        COM3 = 3,
        COM4 = 4,
        COM5 = 5,
        COM6 = 6,
        COM7 = 7,
        COM8 = 8,
        COM9 = 9,
        COM10 = 10,
        COM11 = 11,
        COM12 = 12,
        COM13 = 13,
        COM14 = 14,
        COM15 = 15
    }
}
