/*
 * Runs one report through the Reports helper twice, feeding it an in-memory DataSet: first
 * exported to PDF, then shown in the viewer. The .mrt file is first copied to the folder Reports
 * loads from. A WhenOpen timer closes any message box and keeps its text, so an error is reported
 * as a value instead of blocking the run. The finally block disposes the timer and deletes the PDF
 * and the copied folder.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Report;
using Stimulsoft.Report;
using Xunit;

namespace Enterprise.Tests.OldStack
{
    [Collection("OldStack")]
    public class ReportTests
    {
        private readonly OldStackDb _Db;
        public ReportTests(OldStackDb db) { _Db = db; }

        [Fact]
        public void ShowsAndExportsAReportFedWithADataSet()
        {
            // Reports are read from <program>\Reports\<base type>\.
            string pasta = Path.Combine(Application.StartupPath, "Reports", "INTERBASE");
            Directory.CreateDirectory(pasta);
            // The report comes from the OldStack folder next to the test assembly and is
            // overwritten on every run.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), "OldStack", "Clientes.mrt"), Path.Combine(pasta, "Clientes.mrt"), true);
            string pdf = Path.Combine(Path.GetTempPath(), "oldstack_" + Guid.NewGuid().ToString("N") + ".pdf");
            string erro = null;
            // The returned Timer is kept so it can be disposed in finally. Until then, any message
            // box is closed and its caption stored in erro.
            Timer mensagem = Ui.WhenOpen(f => f.GetType().Name.Contains("MessageBox"), f => { erro = f.Text; f.Close(); });

            DataSet ds = new DataSet("Grupos");
            DataTable t = ds.Tables.Add("Grupos");
            t.Columns.Add("CODGRUPO", typeof(int));
            t.Columns.Add("DESCRICAO");
            t.Rows.Add(1, "BEBIDAS");
            t.Rows.Add(2, "LATICINIOS");
            try
            {
                Reports.Conectar(_Db.Open(), "DBSolusConnection", false);
                Reports.StimulExportDocument("Clientes.mrt", pdf, ds, StiExportFormat.Pdf);
                // A null erro means no message box appeared during the export.
                Assert.Null(erro);
                string texto = File.ReadAllText(pdf);
                Assert.StartsWith("%PDF", texto);
                // Finding a row value from the DataSet shows that the DataSet, not the database,
                // fed the report.
                Assert.Contains("LATICINIOS", texto);

                Reports.Exibir("Clientes.mrt", ds);
                // The viewer is found by its title, which is the report name. Single also fails if
                // more than one such window is open.
                Form janela = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Clientes");
                DataGridView grade = FindGrid(janela);
                // Two rows, the ones added to the DataSet above.
                Assert.Equal(2, ((DataTable)grade.DataSource).Rows.Count);
                janela.Close();
            }
            finally
            {
                mensagem.Dispose();
                File.Delete(pdf);
                // Deletes the whole Reports tree under the program folder, not just INTERBASE.
                Directory.Delete(Path.Combine(Application.StartupPath, "Reports"), true);
            }
        }

        /// <summary>
        /// Depth-first search of the control tree. It returns the first DataGridView found, or null
        /// when there is none.
        /// </summary>
        private static DataGridView FindGrid(Control c)
        {
            foreach (Control filho in c.Controls)
            {
                if (filho is DataGridView)
                    return (DataGridView)filho;
                DataGridView g = FindGrid(filho);
                if (g != null)
                    return g;
            }
            return null;
        }
    }
}
