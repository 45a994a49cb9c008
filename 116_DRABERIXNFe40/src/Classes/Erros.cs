/*
 * Keeps one process-wide list of error messages in a static field; Add appends, Clear empties it,
 * and getList returns that same list rather than a copy.
 */
using System;
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes
{
    public static class Erros
    {
        static List<String> erros = new List<String>();
        public static void Add(String MsgErro)
        {
            erros.Add(MsgErro);
        }

        public static List<String> getList()
        {
            return erros;
        }

        public static void Clear()
        {
            erros.Clear();
        }
    }
}
