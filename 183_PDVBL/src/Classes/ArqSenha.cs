using System;
using System.Collections.Generic;

namespace PDV.BL
{
    /// <summary>
    /// ArqSenha.xml: the last passwords handed out by the till, with the password type they were
    /// made under.
    /// </summary>
    [Serializable]
    public class ArqSenha
    {
        public short TipoSenha { get; set; }
        public List<string> Senha { get; set; }

        public ArqSenha()
        {
            Senha = new List<string>();
        }
    }
}
