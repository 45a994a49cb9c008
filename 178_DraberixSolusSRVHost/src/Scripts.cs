/*
 * Serializable list of scripts, each with a number, a developer name, a date, its text content and
 * a database name.
 */
using System;
using System.Collections.Generic;
    
namespace Draberix.Solus.SRV.Host
{
    [Serializable]
    public class Scripts
    {
        public List<Script> listaScripts { get; set; }
    }

    [Serializable]
    public class Script
    {
        public int Numero { get; set; }
        public string Desenvolvedor { get; set; }
        public DateTime Data { get; set; }
        public string Conteudo { get; set; }
        public string DataBase { get; set; }
    }
}
