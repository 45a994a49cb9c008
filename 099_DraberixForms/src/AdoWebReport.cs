/*
 * Builds a report template from a SQL query and a field configuration, writes it as a UTF-8 .awr
 * file in the application's startup folder, then passes that file and a window handle to the
 * native ExecuteReport call. Each public Exporta method runs one content builder, then
 * geraArquivo, then ExecuteReport. The file name given to ExecuteReport must match the one
 * geraArquivo picks from its flag. In the template, the script block opens dataset D with the
 * query text, band1 holds the page header and column titles, and band2 repeats one table row per
 * record of D.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Draberix.Database;
using System.Text;

namespace Draberix.Forms
{
    /// <summary>
    /// Pairs the label shown to the user with the database column name. ToString returns only the
    /// label, so anything that renders the object through ToString shows DescricaoTela.
    /// </summary>
    class DadosCampos
    {
        public string DescricaoTela { get; set; }
        public string DescricaoBanco { get; set; }
        public DadosCampos(string aDescricaoTela, string aDescricaoBanco)
        {
            DescricaoTela = aDescricaoTela; DescricaoBanco = aDescricaoBanco;
        }

        public override string ToString()
        {
            return DescricaoTela;
        }
    }

    class AdoWebReport
    {
        /// <summary>
        /// Native entry point that receives the owner window handle, the full path of the written
        /// .awr file and an empty argument string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("AdoWebreport.dll")]
        public static extern string ExecuteReport(IntPtr Handle, string ArwFile, string Arguments);

        public static void ExportaParaRelatorio(IntPtr oHandle , string sql, string tituloRelatorio, DatabaseConnection db, ConfigBaseCadastro cfgBaseCadastro)
        {
            string nomeRelatorio;
            string nomePath;
            string conteudo = geraConteudo(sql, tituloRelatorio, db, cfgBaseCadastro);
            // Passing true makes geraArquivo write RepExportado.awr, the same name opened below.
            // Changing one without the other makes ExecuteReport open an old file or a missing
            // one.
            geraArquivo(conteudo, true);
            nomeRelatorio = @"\RepExportado.awr";
            nomePath = Application.StartupPath + nomeRelatorio;
            string Result = ExecuteReport(oHandle, nomePath, "");
        }

        public static void ExportaParaRelatorioConfigurado(IntPtr oHandle, string sql, string tituloRelatorio, DatabaseConnection db, ConfigBaseCadastro cfgBaseCadastro)
        {
            string nomeRelatorio;
            string nomePath;
            string conteudo = geraConteudoConfigurado(sql, tituloRelatorio, db, cfgBaseCadastro);
            // Passing false makes geraArquivo write RepConfExportado.awr, which matches the name
            // opened on the next lines.
            geraArquivo(conteudo, false);
            nomeRelatorio = @"\RepConfExportado.awr";
            nomePath = Application.StartupPath + nomeRelatorio;
            string Result = ExecuteReport(oHandle, nomePath, "");
        }

        /// <summary>
        /// Emits every field of ListaCampos in list order, as titles in the header row and as
        /// D.&lt;DescricaoBanco&gt; expressions in the band2 row, so column i in both rows refers
        /// to the same field.
        /// </summary>
        public static string geraConteudo(string sql, string tituloRelatorio, DatabaseConnection db, ConfigBaseCadastro configBaseCadastro)
        {
            DataSet dtsSql = db.AsDataset(sql);
            string conteudo = "";

            conteudo += "<?\n" ;
            conteudo += "D.udl(\"Solus.udl\");\n" ;
            // The query text goes verbatim inside a double-quoted D.sql call that the report
            // engine runs itself, so each DescricaoBanco used in band2 must be a column of that
            // result.
            conteudo += "D.sql(\"" + sql + "\");\n" ;
            conteudo += "?>\n" ;
            conteudo += "<?band1?>\n";
            conteudo += "<style>\n" ;
            conteudo += "body{font-family:Verdana, Arial; font-size:8pt}\n" ;
            conteudo += "h1{font-family:Arial, Verdana; font-size:16pt; color:#367;}\n" ;
            conteudo += "h2{font-family:Arial, Verdana; font-size:12pt; color:#376;}\n" ;
            conteudo += "td{font-family:Arial, Verdana;font-size:10pt;padding:0 5px;}\n" ;
            conteudo += "td.tit{font-weight:bold}\n" ;
            conteudo += "td.titvlr{text-align:right;font-weight:bold}\n" ;
            conteudo += "td.vlr{text-align:right}\n" ;
            conteudo += "td.titcen{text-align:center;font-weight:bold}\n" ;
            conteudo += "td.cen{text-align:center}\n" ;
            conteudo += "</style>\n" ;
            conteudo += "<!-- Cabeçalho do Relatório -->\n" ;
            conteudo += "<h1>" + tituloRelatorio + "</h1>\n" ;
            conteudo += "<p>Emissao : <?sys.now()?></p>\n" ;
            conteudo += "<table>\n<tr>\n" ;
            
            for (int i = 0; i < configBaseCadastro.ListaCampos.Count; i++)
            {
                conteudo += "<td>" + configBaseCadastro.ListaCampos[i].DescricaoTela + "</td>\n";
            }

            conteudo += "</tr>\n";
            conteudo += "<?band2?>\n";
            // band.dst(D) ties the band to dataset D, so the row that follows is emitted once for
            // each record.
            conteudo += "<?band.dst(D)?>\n";
            conteudo += "<!-- Conteúdo do relatório -->\n";
            conteudo += "<tr>\n";

            for (int i = 0; i < configBaseCadastro.ListaCampos.Count; i++)
            {
                conteudo += "<td> <?D." + configBaseCadastro.ListaCampos[i].DescricaoBanco + " ?></td>\n";
            }

            conteudo += "</tr>\n" ;
            conteudo += "<?endband1?>\n";
            // The table is closed after endband1, so it wraps the title row and all repeated data
            // rows.
            conteudo += "</table>\n";

            return conteudo;
        }

        /// <summary>
        /// Only fields flagged ExibeNoAwr become columns. A field with SomaNoAwr but without
        /// ExibeNoAwr gets no total, because all total markup is built from camposExibir.
        /// </summary>
        public static string geraConteudoConfigurado(string sql, string tituloRelatorio, DatabaseConnection db, ConfigBaseCadastro configBaseCadastro)
        {
            List<Campos> camposExibir = new List<Campos>();
            List<decimal> listaTotais = new List<decimal>();
            for (int i = 0; i < configBaseCadastro.ListaCampos.Count; i++)
            {
                if (configBaseCadastro.ListaCampos[i].ExibeNoAwr)
                {
                    camposExibir.Add(configBaseCadastro.ListaCampos[i]);
                }

                if (configBaseCadastro.ListaCampos[i].SomaNoAwr)
                {
                    listaTotais.Add(decimal.Zero);
                }
            }

            DataSet dtsSql = db.AsDataset(sql);
            string conteudo = "";
            conteudo += "<?\n";
            conteudo += "D.udl(\"Solus.udl\");\n";
            conteudo += "D.sql(\"" + sql + "\");\n";
            conteudo += "?>\n";
            conteudo += "<?band1?>\n";
            conteudo += "<style>\n";
            conteudo += "body{font-family:Verdana, Arial; font-size:8pt}\n";
            conteudo += "h1{font-family:Arial, Verdana; font-size:16pt; color:#367;}\n";
            conteudo += "h2{font-family:Arial, Verdana; font-size:12pt; color:#376;}\n";
            conteudo += "td{font-family:Arial, Verdana;font-size:10pt;padding:0 5px;}\n";
            conteudo += "td.tit{font-weight:bold}\n";
            conteudo += "td.titvlr{text-align:right;font-weight:bold}\n";
            conteudo += "td.vlr{text-align:right}\n";
            conteudo += "td.titcen{text-align:center;font-weight:bold}\n";
            conteudo += "td.cen{text-align:center}\n";
            conteudo += "</style>\n";
            conteudo += "<!-- Cabeçalho do Relatório -->\n";
            conteudo += "<h1>" + tituloRelatorio + "</h1>\n";
            conteudo += "<p>Emissao : <?sys.now()?></p>\n";
            conteudo += "<table>\n<tr>\n";

            for (int i = 0; i < camposExibir.Count; i++)
            {
                if (camposExibir[i].SomaNoAwr)
                {
                    // Resets the accumulator $TOT_<column> to 0 in band1, before any data row.
                    // Band2 then adds each record's value and the footer prints the sum. For
                    // example, values 10, 5 and 7 in column VALOR give a footer of 22.
                    conteudo += "<?$TOT_" + camposExibir[i].DescricaoBanco + ".mov(0)?>";
                }
                conteudo += "<td>" + camposExibir[i].DescricaoTela + "</td>\n";
            }

            conteudo += "</tr>\n";
            conteudo += "<?band2?>\n";
            conteudo += "<?band.dst(D)?>\n";
            conteudo += "<!-- Conteúdo do relatório -->\n";
            conteudo += "<tr>\n";

            for (int i = 0; i < camposExibir.Count; i++)
            {
                if (camposExibir[i].SomaNoAwr)
                {
                    string campo = camposExibir[i].DescricaoBanco;
                    // The accumulator is incremented inside the repeated row, so it sees every
                    // record of D exactly once.
                    conteudo += "<?$TOT_" + campo + ".add(D." + campo + ")?>";
                }
                conteudo += "<td> <?D." + camposExibir[i].DescricaoBanco + " ?></td>\n";
            }

            conteudo += "</tr>\n";
            conteudo += "<?endband1?>\n";

            conteudo += "<!-- Rodapé do Relatório -->";
            conteudo += "<tr><td>&nbsp;</td></tr>";
            conteudo += "<tr>";
            for (int i = 0; i < camposExibir.Count; i++)
            {
                // A column without a total still gets an empty cell, so each total stays under its
                // own column. For example, columns NOME and VALOR with only VALOR summed give an
                // empty cell, then the VALOR total with the titvlr right-aligned style.
                if (!camposExibir[i].SomaNoAwr)
                {
                    conteudo += "<td></td>";
                    continue;
                }
                conteudo += "<td class='titvlr'><?$TOT_" + camposExibir[i].DescricaoBanco + "?></td>";
            }
            conteudo  += "</table>\n";

            return conteudo;
        }

        private static void geraArquivo(string conteudo, bool configurado)
        {
            // The path depends only on the startup folder and the flag. WriteAllText replaces any
            // existing file, so each export overwrites the previous report with the same name.
            string nomeRelatorio = configurado ? @"\RepExportado.awr" : @"\RepConfExportado.awr";
            string nomePath = Application.StartupPath + nomeRelatorio;
            File.WriteAllText(nomePath, conteudo, UTF8Encoding.UTF8);
        }
    }
}
