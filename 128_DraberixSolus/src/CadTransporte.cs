/*
 * Opens a search grid of transport fiscal documents, each joined to its carrier, and wires the
 * grid's insert, update, consult and cancel events to the static handlers below. The Cadastrar
 * overloads must run first: they set the static db, dbU and codUsuario on frmCadDocTransporte, and
 * every handler reads frmCadDocTransporte.db. Alterar and Cancelar first read the row's STATUS and
 * go ahead only when it is "AB". Cancelar then writes 'CA' and the current time into DTALTER.
 */
using System;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Params;
using Draberix.Controls;
using Draberix.Models;

namespace Draberix.Solus
{
    public class CadTransporte
    {
        /// <summary>
        /// Each handler replaces this with a new form and disposes it once the dialog returns, so
        /// afterwards it points to a disposed form.
        /// </summary>
        public static frmCadDocTransporte S;

        public static string xSql = "";

        public static void Alterar(ref int Code)
        {
            // Only "AB" allows editing, and any other status gets the cancelled message; unlike
            // Cancelar, the value is compared without Trim.
            if (frmCadDocTransporte.db.SQL("SELECT STATUS FROM CDDOCFISCALTRANSPORTE WHERE ID_CDDOCFISCALTRANSPORTE = " + Code.ToString()).ToString().Equals("AB"))
            {
                S = new frmCadDocTransporte();
                Global.TelaDados(ref Code, enmStatusForm.Alterar, "Primeiro selecione um registro para alterar!", S);
                S.Dispose();
            }
            else
            {
                Msg.Information("Não é possível alterar um documento cancelado!");
                // On refusal Code becomes 0, so the caller gets 0 instead of the selected id.
                Code = 0;
            }
        }

        public static void Consultar(ref int Code)
        {
            S = new frmCadDocTransporte();
            Global.TelaDados(ref Code, enmStatusForm.Consultar, "Primeiro selecione uma registro para consultar!", S);
            S.Dispose();
        }

        public static void Incluir(out int Code)
        {
            S = new frmCadDocTransporte();
            Code = Global.Run(S);
            S.Dispose();
        }

        public static void Cancelar(ref int Code)
        {
            // A Code of 0 means no row is selected, and Code stays 0.
            if (Code != 0)
            {
                if (frmCadDocTransporte.db.SQL("SELECT STATUS FROM CDDOCFISCALTRANSPORTE WHERE ID_CDDOCFISCALTRANSPORTE = " + Code.ToString()).ToString().Trim().Equals("AB"))
                {
                    if (Msg.Question("Confirma cancelamento do documento selecionado?"))
                    {
                        // DTALTER is sent as DateTime.Now.ToString() in quotes, so its text format
                        // follows the current culture.
                        if (!frmCadDocTransporte.db.ToModify("UPDATE CDDOCFISCALTRANSPORTE SET STATUS = 'CA', DTALTER = " + frmCadDocTransporte.dbU.QuotedStr(DateTime.Now.ToString()) + " WHERE ID_CDDOCFISCALTRANSPORTE = " + Code.ToString()))
                        {
                            Msg.Information("Erro ao cancelar documento!");
                        }
                    }
                    else
                    {
                        // Declining the confirmation or finding the document already cancelled
                        // resets Code to 0; a failed update leaves Code unchanged.
                        Code = 0;
                    }
                }
                else
                {
                    Msg.Information("O documento selecionado já se encontra cancelado!");
                    Code = 0;
                }
            }
            else
            {
                Msg.Information("Primeiro selecione um registro para cancelar!");
            }
        }

        private static void Pesquisar(int CodEmpresa)
        {
            Register r = new Draberix.Forms.Register(frmCadDocTransporte.db);

            r.AddColumn("Código", "ID_CDDOCFISCALTRANSPORTE", 60);
            r.AddColumn("Emissão", "IDLANCTELAS", 80);
            r.AddColumn("Nº Nota", "IDREF", 60);
            r.AddColumn("Razão Social", "RAZAOSOCIAL", 240);
            r.AddColumn("Nº Documento", "NRDOC", 90);
            r.AddColumn("Série", "SERIE", 35);
            r.AddColumn("Status", "STATUS", 40);
            r.AddColumn("Data Emissão", "DTEMISSAO", 75);

            r.SQL = "SELECT DFT.ID_CDDOCFISCALTRANSPORTE, " +
                    "case DFT.IDLANCTELAS When 'F' then 'Própria' When 'E' Then 'Terceiros' Else 'Não Informado' end As IDLANCTELAS, " +
                    "case DFT.IDLANCTELAS WHEN 'F' THEN (SELECT CODNOTA FROM NFFAT WHERE IDNFFAT = DFT.IDREF) WHEN 'E' THEN (SELECT CODNOTA FROM NFENTRADA WHERE IDENF = DFT.IDREF) ELSE 'Não Informado' END AS CODNOTA, " +
                    "T.RAZAOSOCIAL, DFT.NRDOC, DFT.SERIE, STATUS, DTEMISSAO " +
                    "FROM CDDOCFISCALTRANSPORTE DFT " +
                    "INNER JOIN CDTRANSPORTADORA T ON DFT.CODTRANS = T.CODTRANS";

            // A copy of the grid query is kept in the static xSql.
            CadTransporte.xSql = r.SQL;
            r.PrimaryKey = "ID_CDDOCFISCALTRANSPORTE";
            r.Text = "Cadastro de Documento Fiscal de Transporte";
            r.OnInsert += new InsertEventHandler(Incluir);
            r.OnUpdate += new UpdateConsultEventHandler(Alterar);
            r.OnToConsult += new UpdateConsultEventHandler(Consultar);
            r.OnToCancel += new UpdateConsultEventHandler(Cancelar);

            // Cadastrar(DB, codUser) passes 0 here.
            Sls.codEmpresa = CodEmpresa;

            r.Show();
        }

        public static void Cadastrar(DatabaseConnection DB, int codUser)
        {
            // These static fields are shared by every form instance, so they must be set before
            // Pesquisar opens the grid.
            frmCadDocTransporte.db = DB;
            frmCadDocTransporte.dbU = new Draberix.Database.dbUtils(DB);
            frmCadDocTransporte.codUsuario = codUser;

            Pesquisar(0);
        }

        public static void Cadastrar(int CodEmpresa, DatabaseConnection DB, int codUser)
        {
            frmCadDocTransporte.db = DB;
            frmCadDocTransporte.dbU = new Draberix.Database.dbUtils(DB);
            frmCadDocTransporte.codUsuario = codUser;

            Pesquisar(CodEmpresa);
        }

    }
}
