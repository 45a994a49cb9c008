/*
 * Holds one promotion's data (code, type, date range, no-expiry flag, notes, items, status and
 * card flag) in plain fields exposed through matching properties. The constructor sets the code to
 * -1 and the type to NENHUMA, and Assign copies every property from another instance into this
 * one.
 */
using System;
using System.Collections.Generic;
using Draberix.Functions;

namespace Draberix.Solus
{

    public class CDPROMOCAO
    {
        // Somente pra auxiliar na hora de passar os parametros, nao tem a ver com as propriedades
        #region
        int codPromo;
        enmTipoPromocao tipopromo;
        DateTime datade;
        DateTime dataate;
        bool promo_sem_venc;
        string obs;
        /// <summary>
        /// Stays null until assigned, because the constructor never creates a list.
        /// </summary>
        List<CDPROMOCAOITEM> itens;
        string status;
        bool cartaopromocao;
        #endregion

        public CDPROMOCAO()
        {
            CODPROMO = -1;
            TIPOPROMO = enmTipoPromocao.NENHUMA;
        }

        public int CODPROMO { get { return this.codPromo; } set { this.codPromo = value; } }
        public enmTipoPromocao TIPOPROMO { get { return this.tipopromo; } set { this.tipopromo = value; } }
        public DateTime DATADE { get { return this.datade; } set { this.datade = value; } }
        public DateTime DATAATE { get { return this.dataate; } set { this.dataate = value; } }
        public bool PROMO_SEM_VENC { get { return this.promo_sem_venc; } set { this.promo_sem_venc = value; } }
        public string OBS { get { return this.obs; } set { this.obs = value; } }
        public List<CDPROMOCAOITEM> ITENS { get { return this.itens; } set { this.itens = value; } }
        public string STATUS { get { return this.status; } set { this.status = value; } }
        public bool CARTAO_PROMOCAO { get { return this.cartaopromocao; } set { this.cartaopromocao = value; } }

        public void Assign(CDPROMOCAO tb)
        {
            // A null tb throws NullReferenceException here, before any property is copied.
            CODPROMO = tb.CODPROMO;
            TIPOPROMO = tb.TIPOPROMO;
            DATADE = tb.DATADE;
            DATAATE = tb.DATAATE;
            PROMO_SEM_VENC = tb.PROMO_SEM_VENC;
            OBS = tb.OBS;
            // Copies the list reference, so both instances then share one list, and changes made
            // through either are visible to both.
            ITENS = tb.ITENS;
            STATUS = tb.STATUS;
            CARTAO_PROMOCAO = tb.CARTAO_PROMOCAO;
        }
    }

}
