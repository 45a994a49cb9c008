/*
 * Serializable data holder with an integer code, three strings and a boolean.
 */
using System;

namespace Draberix.Solus.GB {

[Serializable]
    public class MdImpRemota{
		 public int CodImpRemota{ get; set; }

		 public string Descricao{ get; set; }

		 public string Porta{ get; set; }

		 public bool PermFechar{ get; set; }

		 public string Interpretador{ get; set; }
    }
}
