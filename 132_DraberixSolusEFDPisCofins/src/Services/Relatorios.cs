/*
 * Exports a fixed set of PIS and COFINS reports for a date range to PDF, packs them into one zip
 * named from the dates and CNPJ, and then removes the working PDF folder. The constructor stores
 * the period, CNPJ and database connection and fills the report table. GerarRelatorio checks that
 * every report file exists, creates the PDF folder, exports each report with both dates as
 * parameters, replaces any earlier zip and compresses the PDFs. The PDF folder is deleted after
 * compression whether it succeeded or not, and also when an exception is caught.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.ExtensionMethods;
using Draberix.Functions;
using Draberix.Report;
using Stimulsoft.Report;

namespace Draberix.Solus.EFD.PisCofins.Services
{
    public sealed class Relatorios
    {
        private DateTime _dataInicial;
        private DateTime _dataFinal;
        public DateTime DataInicial { get => _dataInicial; set => _dataInicial = value; }
        public DateTime DataFinal { get => _dataFinal; set => _dataFinal = value; }
        public string ArquivoCompactado
        {
            get
            {
                // Dates use yyMMdd, and the CNPJ loses its slash, hyphen and dots, so
                // "12.345.678/0001-90" becomes "12345678000190". The name is rebuilt on every
                // read, so it follows later changes to the dates or to DiretorioArquivoCompactado.
                return DiretorioArquivoCompactado + @"\RELATORIOS_EFD_PIS_COFINS_" + DataInicial.ToString("yyMMdd") + "_" + 
                       DataFinal.ToString("yyMMdd") + "_" + cnpj.Replace("/", "").Replace("-", "").Replace(".", "") + ".zip";
            }
        }
        /// <summary>
        /// Empty until the constructor sets it; it is read only when the zip name is built.
        /// </summary>
        string cnpj = "";

        /// <summary>
        /// ExcluiPastaTemp deletes this whole folder recursively, including any files not produced
        /// here.
        /// </summary>
        private string DiretorioArquivosPDF = Application.StartupPath + @"\Arquivos\EFD\RelatorioContribuicoes";
        public string DiretorioArquivoCompactado = Application.StartupPath + @"\Arquivos\EFD";
        /// <summary>
        /// Each entry holds the report file, the PDF file name and two parameter names. Exports and
        /// the compressed list follow this order.
        /// </summary>
        List<object[]> lstRelatorios = new List<object[]>();
        public Relatorios(string CNPJ, DateTime dtIni, DateTime dtFim, DatabaseConnection db)
        {
            DataInicial = dtIni;
            DataFinal = dtFim;
            cnpj = CNPJ;
            // Overwrites the shared Globals.db, and ExistemRelatorios reads its BaseType to choose
            // the report folder.
            Globals.db = db;

            // Array [0] Nome do arquivo do relaório; [1] Nome do arquivo PDF para gravar; [2] e [3] Nomes dos parâmetros a passar para o relatorio;
            lstRelatorios.AddRange(new List<object[]>
            {
                /* PIS */
                new object[] { "EFD_PIS_credito.dll", "Credito de PIS.pdf", "DtInicial", "DtFinal"},
                new object[] { "EFD_PIS_detalhamento_base_calculo.dll", "Detalhamento da base de calculo de PIS.pdf", "DtInicial", "DtFinal" },
                new object[] { "EFD_PIS_detalhamento_contribuicao.dll", "Detalhamento da contribuicao de PIS.pdf", "DtInicial", "DtFinal" },
                new object[] { "EFD_PIS_receitas_isentas.dll", "Receitas isentas de PIS.pdf", "DtInicial", "DtFinal" },
                new object[] { "EFD_PIS_detalhamento_receitas_isentas.dll", "Detalhamento das receitas isentas de PIS.pdf", "DtInicial", "DtFinal" },

                /* COFINS */
                new object[] { "EFD_COFINS_credito.dll", "Credito de COFINS.pdf", "DtInicial", "DtFinal" },
                new object[] { "EFD_COFINS_detalhamento_base_calculo.dll", "Detalhamento da base de calculo de COFINS.pdf", "DtInicial", "DtFinal" },
                new object[] { "EFD_COFINS_detalhamento_contribuicao.dll", "Detalhamento da contribuicao de COFINS.pdf", "DtInicial", "DtFinal" },
                new object[] { "EFD_COFINS_receitas_isentas.dll", "Receitas isentas de COFINS.pdf", "DtInicial", "DtFinal" },
                new object[] { "EFD_COFINS_detalhamento_receitas_isentas.dll", "Detalhamento das receitas isentas de COFINS.pdf", "DtInicial", "DtFinal" },

                /* COFINS e PIS */
                new object[] { "EFD_Consolidacao_Operacoes_CST.dll", "Consolidação das Operações por CST.pdf", "DtInicial", "DtFinal" },
            });
        }

        /// <summary>
        /// Returns true only when all report files exist, the PDF folder is ready and
        /// Files.Compress reports success. exibirMsg hides only the success message; the
        /// missing-file warning and the error message are still shown.
        /// </summary>
        public bool GerarRelatorio(bool exibirMsg = true)
        {
            try
            {
                bool retorno = false;

                if (!ExistemRelatorios())
                { return false; }

                if (CriaPastaTemp())
                {
                    List<String> listaPDFs = new List<string>();

                    foreach (var item in lstRelatorios)
                    {
                        List<string> _param = new List<string>(new string[] { item[2].ToString(), item[3].ToString() });
                        // Both report parameters receive the dates as dd/MM/yyyy strings.
                        List<object> _vlrParam = new List<object>(new object[] { DataInicial.ToString("dd/MM/yyyy"), DataFinal.ToString("dd/MM/yyyy") });
                        Reports.StimulExportDocument(item[0].ToString(), DiretorioArquivosPDF + @"\" + item[1].ToString(), _param.ToArray(), _vlrParam.ToArray(), StiExportFormat.Pdf);

                        // The list uses the same path the export wrote to, so the zip gets exactly
                        // these files.
                        listaPDFs.Add(DiretorioArquivosPDF + @"\" + item[1].ToString());
                    }

                    //Deleta o arquivo zip caso exista
                    if (File.Exists(ArquivoCompactado))
                    { File.Delete(ArquivoCompactado); }

                    if (Files.Compress(listaPDFs, ArquivoCompactado))
                    {
                        retorno = true;
                        if (exibirMsg)
                        { Msg.Information("Arquivo gerado com sucesso em: \n" + ArquivoCompactado); }
                    }

                    // Runs whatever Compress returned, so the PDFs exist only inside the zip
                    // afterward.
                    ExcluiPastaTemp();
                }
                return retorno;
            }
            catch (Exception e)
            {
                // Shown even when exibirMsg is false.
                Msg.Information("Não foi possível gerar o arquivo dos relatórios de pis e cofins. Log de erro foi gerado.");
                ExcluiPastaTemp();
                Globals.gravaLog(e);
                return false;
            }
        }

        private bool ExistemRelatorios()
        {
            // Reports are looked up in a folder named after the upper-cased database base type.
            string _diretorioReports = Application.StartupPath + @"\Reports\" + Globals.db.BaseType.ToUpper() + @"\";
            List<string> _falta = new List<string>();
            foreach (var item in lstRelatorios)
            {
                if (!File.Exists(_diretorioReports + item[0].ToString()))
                { _falta.Add(item[0].ToString()); }
            }
            // Every missing file is listed in one warning and logged, and GerarRelatorio then
            // stops before any folder is created.
            if (_falta.Count > 0)
            {
                var txt = "Não é possível gerar os relatórios por falta dos seguintes arquivos: \n\n - " + _falta.Join("\n - ");
                Msg.Warning(txt); Globals.log.Save(txt);
            }
            return (_falta.Count == 0);
        }

        /// <summary>
        /// Errors are logged rather than thrown, and false makes GerarRelatorio return false
        /// without exporting.
        /// </summary>
        private bool CriaPastaTemp()
        {
            try
            {
                if (!Directory.Exists(DiretorioArquivosPDF))
                { Directory.CreateDirectory(DiretorioArquivosPDF); }
                return true;
            }
            catch (Exception e)
            { Globals.log.Save(e); return false; }
        }

        /// <summary>
        /// Errors are logged rather than thrown, so a failed cleanup does not change
        /// GerarRelatorio's result.
        /// </summary>
        private bool ExcluiPastaTemp()
        {
            try
            {
                if (Directory.Exists(DiretorioArquivosPDF))
                { Directory.Delete(DiretorioArquivosPDF, true); }
                return true;
            }
            catch (Exception e)
            { Globals.log.Save(e); return false; }
        }
    }
}
