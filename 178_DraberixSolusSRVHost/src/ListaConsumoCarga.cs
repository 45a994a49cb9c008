/*
 * Serializable row type for the carga_pdv grid, with one string property per column, so time
 * stamps and flags are held as text.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Windows;
using System;

namespace Draberix.Solus.SRV.Host
{
   [Serializable]
    public class ListaConsumoCarga
    {
        public string Cod_Pdv { get; set; }
        public string Tipo { get; set; }
        public string datahora_envio_carga { get; set; }
        public string carga_em_consumo{ get; set; }
        public string datahora_Insercao { get; set; }
        public string datahora_carga_consumida { get; set; }
        public string carga_autorizada { get; set; }
        /// <summary>
        /// Every property starts as an empty string, so a property left unassigned reads as empty
        /// rather than null.
        /// </summary>
        public ListaConsumoCarga()
        {
          this.Cod_Pdv = "";
          this.Tipo = "";
          this.datahora_envio_carga = "";
          this.carga_em_consumo = "";
          this.datahora_Insercao = "";
          this.datahora_carga_consumida = "";
          this.carga_autorizada = "";
        }
    }
}
