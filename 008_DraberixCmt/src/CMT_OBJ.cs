/*
 * Wraps one terminal: the constructor picks a CMT_ABS driver by name, which reports its state
 * through the caller's ref status, then connects it and records address, driver and final status.
 */
using Draberix.Cmt;
using System;


namespace Draberix.Cmt
{
    public class CMT_OBJ
    {
        public CMT_ABS Clt;
        public string Endereco { get; set; }
        public string Driver { get; set; }
        public int Idx { get; set; }
        public int TamanhoDisplay { get; set; } = 40;

        public enmStatusTerminal Status { get; set; }
       
        public CMT_OBJ(string TerminalDriver, int NrTerminal, string Porta, ref enmStatusTerminal status, int idx = -1,bool iniciarTransmissao = true)
        {
            // Matching ignores case; a null name throws and unknown names fall back to SM_CMT.
            switch (TerminalDriver.ToUpper())
            {
                case "CMT_COLLETER_ETH":
                    Clt = new CMT_COLLETER_ETH(ref status);
                    break;
                case "CMT_COLLETER_HUB":
                    Clt = new CMT_COLLETER_HUB(ref status);
                    break;
                case "CMT_WILBOR":
                    Clt = new CMT_WILBOR(ref status);
                    break;
                case "CMT_JAIA":
                    Clt = new CMT_JAIA(ref status);
                    // Only this and the Gertec driver store idx; others keep Idx at 0, though idx
                    // still reaches Conectar.
                    Idx = idx;
                     break;
                case "CMT_GERTEC_ETH":
                    Clt = new CMT_GERTEC_ETH(ref status);
                    Idx = idx;
                    // Gertec display size is 20 instead of the default 40.
                    TamanhoDisplay = 20;
                    break;
                default:
                    Clt = new SM_CMT(ref status);
                    break;
            }

            if (Clt != null)
            {
                // If the driver constructor set comErro, Conectar is skipped and Endereco, Driver
                // and Status stay unset.
                if (status != enmStatusTerminal.comErro)
                {
                    Clt.Conectar(NrTerminal, Porta, ref status, idx,iniciarTransmissao);
                    this.Endereco = Porta;
                    this.Driver = TerminalDriver;
                    this.Status = status;
                }
            }
        }
    }
}
