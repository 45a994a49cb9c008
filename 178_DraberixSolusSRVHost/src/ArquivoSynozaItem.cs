/*
 * Plain serializable data holder with five independent string properties and no logic; each
 * property stays null until something assigns it.
 */
using System;

namespace Draberix.Solus.SRV.Host
{
    [Serializable]
    public class ArquivoSynozaItem
    {
        public string NomeArquivo { get; set; }

        public string CaminhoArquivo { get; set; }

        public string ExtArquivo { get; set; }

        public string TipoArquivo { get; set; }

        public string ErroProcesso { get; set; }

    }
}
