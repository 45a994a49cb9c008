/*
 * Opens a search grid over the PARAM_NFP_PDV table and wires its insert and update events to a
 * parameter form. Each event builds a new form, hands it to a Global helper and disposes it.
 */
using Draberix.Solus.EnviaCargaPdv;
using System.Windows.Forms;
using Draberix.Forms;

namespace Draberix.Config
{
    public static class CadNfpPdv
    {
        /// <summary>
        /// Shared by both handlers and replaced on every event, so it only refers to the most
        /// recent form.
        /// </summary>
        static frmParamNfpPdv S;

        public static void Cadastrar()
        {
            Draberix.Forms.Register Rg = new Draberix.Forms.Register(Global.Db.Dados);
            Rg.Text = "Consulta Avançada - Nfp Pdv";
            Rg.AddColumn("Cód. PDV", "CODPDV", 90);
            Rg.AddColumn("Marca ECF", "MARCA_ECF", 240);
            Rg.AddColumn("Modelo ECF", "MODELO_ECF", 120);
            Rg.SQL = "SELECT CODPDV, MARCA_ECF, MODELO_ECF FROM PARAM_NFP_PDV";
            Rg.PrimaryKey = "CODPDV";
            Rg.OnInsert += new Draberix.Forms.InsertEventHandler(Rg_OnInsert);
            Rg.OnUpdate += new Draberix.Forms.UpdateConsultEventHandler(Rg_OnUpdate);

            Rg.Show();
        }

        private static void Rg_OnUpdate(ref int Code)
        {
            S = new frmParamNfpPdv();
            Global.TelaDados(ref Code, "Primeiro selecione um PDV para alterar", S);
            S.Dispose();
        }

        private static void Rg_OnInsert(out int Code)
        {
            S = new frmParamNfpPdv();
            // The out Code is whatever Global.Run returns for this form.
            Code = Global.Run(S);
            S.Dispose();
        }

    }
}
