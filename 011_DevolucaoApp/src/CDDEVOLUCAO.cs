/*
 * Plain data holder for one return header row, with each column mapped directly onto a property.
 */
using System;

namespace DevolucaoApp
{
    public class CDDEVOLUCAO
    {
        public int CODDEVOLUCAO { get; set; }

        public string OBS { get; set; }

        public DateTime DHCADASTRO { get; set; }

        public DateTime DHALTER { get; set; }

        public string STATUS { get; set; }
    }
}
