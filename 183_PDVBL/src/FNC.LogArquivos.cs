/*
 * Writes log text, names and creates local files, and stores the PDV record types 100 to 108
 * either as XML files or as objects in the Akavache user-account cache. The list overloads of
 * GravaLogInfo flatten message lists into one text block and pass it to the single-string
 * GravaLogInfo. Each GravarArquivoNNN method creates the local directory if needed, builds a name
 * from the PDV code and a timestamp taken from the record, stores that name on the instance and
 * serializes it. The synchronous cache wrappers run the async call on the thread pool and wait for
 * it while holding the shared _lock, so only one of them runs at a time. VerificaVendaAbertaBanco
 * checks whether the newest sale in the local database is still open.
 */
using Draberix.Automacao.Balanca;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Automacao.Teclado;
using Draberix.Solus.Comanda;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using Akavache;
using Draberix.Automacao.TEF.Classes;

using Draberix.Automacao.SAT;
using System.Diagnostics;

namespace PDV.BL
{
    public partial class FNC
    {
        #region LOG

        /// <summary>
        /// Puts msg on its own line when not empty, then one "Codigo = Mensagem" line per entry,
        /// and logs the whole block as one entry; for example msg "Falha" with one entry of code 5
        /// and text "X" gives "Falha", newline, "5 = X", newline. erros must not be null because
        /// foreach would throw, and an empty list logs only msg.
        /// </summary>
        public static void GravaLogInfo(String msg, List<MensagemBP> erros)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(msg))
            {
                sb.Append(msg);
                sb.Append(Environment.NewLine);
            }
            foreach (MensagemBP m in erros)
            {
                sb.Append(m.Codigo);
                sb.Append(" = ");
                sb.Append(m.Mensagem);
                sb.Append(Environment.NewLine);
            }

            FNC.GravaLogInfo(sb.AsString());
        }

        /// <summary>
        /// Same layout as the MensagemBP overload, applied to TEF messages.
        /// </summary>
        public static void GravaLogInfo(String msg, List<MensagemTEF> erros)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(msg))
            {
                sb.Append(msg);
                sb.Append(Environment.NewLine);
            }
            foreach (MensagemTEF m in erros)
            {
                sb.Append(m.Codigo);
                sb.Append(" = ");
                sb.Append(m.Mensagem);
                sb.Append(Environment.NewLine);
            }

            FNC.GravaLogInfo(sb.AsString());
        }

        /// <summary>
        /// Same layout as the MensagemBP overload, applied to TEC messages.
        /// </summary>
        public static void GravaLogInfo(String msg, List<MensagemTEC> erros)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(msg))
            {
                sb.Append(msg);
                sb.Append(Environment.NewLine);
            }
            foreach (MensagemTEC m in erros)
            {
                sb.Append(m.Codigo);
                sb.Append(" = ");
                sb.Append(m.Mensagem);
                sb.Append(Environment.NewLine);
            }

            FNC.GravaLogInfo(sb.AsString());
        }

        /// <summary>
        /// Same layout as the MensagemBP overload, applied to SAT messages.
        /// </summary>
        public static void GravaLogInfo(String msg, List<MensagemSAT> erros)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(msg))
            {
                sb.Append(msg);
                sb.Append(Environment.NewLine);
            }
            foreach (MensagemSAT m in erros)
            {
                sb.Append(m.Codigo);
                sb.Append(" = ");
                sb.Append(m.Mensagem);
                sb.Append(Environment.NewLine);
            }

            FNC.GravaLogInfo(sb.AsString());
        }

        /// <summary>
        /// Builds one AssemblyLogEntry whose EntryName carries the terminal number, so each PDV
        /// writes under its own name, and hands it to bsPdv.Log.
        /// </summary>
        private static void GravaLog(TraceLogEventType severity, String msg)
        {
            AssemblyLogEntry logEntry = new Draberix.Framework.Log.AssemblyLogEntry();
            logEntry.EntryName = bsPdv.MSG_TITULO_PDV;
            Double numTerm = Convert.ToDouble(bsPdv.Pdv.CodPdv.IsNumber() ? bsPdv.Pdv.CodPdv.IsNullOrEmpty() ? "0" : bsPdv.Pdv.CodPdv : "0");
            // Pads to at least three digits, so code "7" gives "007" and "1234" stays "1234"; a
            // zero code adds no suffix at all.
            String terminal = numTerm == 0 ? "" : numTerm.ToString("000");
            // With a debugger attached the name is fixed as "PDV" plus the suffix plus ".svhost",
            // for example "PDV007.svhost"; otherwise the suffix is appended to the PDV title.
            if (Debugger.IsAttached)
            {
                logEntry.EntryName = "PDV" + terminal + ".svhost";
            }
            else
            {
                logEntry.EntryName = logEntry.EntryName + terminal;                
            }
            logEntry.Category = "Eventos de DRABERIX SOLUS PDV";
            logEntry.Date = DateTime.Now;
            logEntry.Message = msg;
            bsPdv.Log.Write(logEntry);
        }

        #endregion


        #region DIRETORIOS e NOMES
        /// <summary>
        /// Returns quietly for a null or empty path, and an existing directory is left untouched.
        /// </summary>
        public static void CriaDiretorioInexistente(String path)
        {
            if (path.IsNullOrEmpty())
            {
                return;
            }

            bool exists = Directory.Exists(path);
            if (!exists)
            {
                try
                {
                    DirectoryInfo dInfo = new DirectoryInfo(path);
                    dInfo.Create();
                }
                catch (Exception ex)
                {
                    // Creation errors are only logged as a warning and are not rethrown, so the
                    // caller continues and any later write into the missing directory fails on its
                    // own.
                    FNC.GravaLogAviso("Erro na função FNC.CriaDiretorioInexistente(string path) " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Uses the current PDV code with surrounding spaces trimmed, so padding in the stored code
        /// does not reach the file name.
        /// </summary>
        public static String CriaNomeArquivo(String sigla, DateTime datahora)
        {
            String dhArq = CriaDataHoraNomeArquivo(datahora);
            String codPdv = bsPdv.Pdv.CodPdv.Trim();
            String nomeArq = CriaNomeArquivo(codPdv, sigla, dhArq);
            return nomeArq;
        }

        /// <summary>
        /// Joins the parts with no separator: code "001", sigla "100" and a 14-digit timestamp give
        /// "001" followed by the 14 digits and then ".100". Two records with the same code, sigla
        /// and second get the same name.
        /// </summary>
        public static String CriaNomeArquivo(String codPdv, String sigla, String dhArq)
        {
            //nome padrão do arquivo: PDV - Data - Hora - Sigla relacionada ao arquivo.
            String nomeArq = codPdv + dhArq + "." + sigla;
            return nomeArq;
        }

        #endregion


        #region ArquivosPDV

        /// <summary>
        /// The name comes from the sale's emission time, not the current clock. nomeArquivo is set
        /// before serializing, so the object passed to Serialize already carries its own file name.
        /// </summary>
        public static bool GravarArquivo100(PDV.BL.Classes.Arquivo100 Instancia)
        {

            bool result = false;

            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);

                String nomeArq = CriaNomeArquivo("100", Instancia.Cf.DatahoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                // The path is joined with a backslash, so DirArqLocal should not end with one. Any
                // exception goes to TratarErro and the method returns false.
                result = XmlFileHelper.Serialize<Classes.Arquivo100>(dir + "\\" + nomeArq, Instancia);

            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }

        /// <summary>
        /// Same steps as GravarArquivo100, with sigla "101" and the cash-opening emission time.
        /// </summary>
        public static bool GravarArquivo101(PDV.BL.Classes.Arquivo101 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("101", Instancia.AberturaCaixa.DatahoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);


            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }

        /// <summary>
        /// Same steps, with sigla "102" and the emission time of Sangria.
        /// </summary>
        public static bool GravarArquivo102(PDV.BL.Classes.Arquivo102 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("102", Instancia.Sangria.DatahoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);

            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }


        /// <summary>
        /// Same steps, with sigla "103" and the emission time of Suprimento.
        /// </summary>
        public static bool GravarArquivo103(PDV.BL.Classes.Arquivo103 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("103", Instancia.Suprimento.DataHoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);

            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }

        /// <summary>
        /// Same steps, with sigla "104" and the emission time of Fechamento.
        /// </summary>
        public static bool GravarArquivo104(PDV.BL.Classes.Arquivo104 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("104", Instancia.Fechamento.DatahoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);

            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }

        /// <summary>
        /// Same steps, with sigla "105" and the emission time of RZ.
        /// </summary>
        public static bool GravarArquivo105(PDV.BL.Classes.Arquivo105 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("105", Instancia.RZ.DataHoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);


            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }

        /// <summary>
        /// Same steps, with sigla "106" and the emission time of Cnf.
        /// </summary>
        public static bool GravarArquivo106(PDV.BL.Classes.Arquivo106 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("106", Instancia.Cnf.DatahoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);


            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }


        /// <summary>
        /// Same steps, with sigla "107" and the emission time of Cancelamento.
        /// </summary>
        public static bool GravarArquivo107(PDV.BL.Classes.Arquivo107 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("107", Instancia.Cancelamento.DatahoraEmissao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);


            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }

        /// <summary>
        /// Unlike the other file types, the name uses the operator action's authorization time
        /// rather than an emission time.
        /// </summary>
        public static bool GravarArquivo108(PDV.BL.Classes.Arquivo108 Instancia)
        {
            bool result = false;
            try
            {
                string dir = bsPdv.Parametros.DirArqLocal;
                CriaDiretorioInexistente(dir);
                String nomeArq = CriaNomeArquivo("108", Instancia.AcoesOperador.DatahoraAutorizacao.ToDateTime());

                Instancia.nomeArquivo = nomeArq;

                result = XmlFileHelper.Serialize(dir + "\\" + nomeArq, Instancia);


            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }

            return result;
        }

        #endregion


        #region UTIL

        /// <summary>
        /// Always gives 14 digits with the day first, so file names sorted as text do not follow
        /// chronological order.
        /// </summary>
        public static String CriaDataHoraNomeArquivo(DateTime dh)
        {
            String dhFormated = dh.ToString("ddMMyyyyHHmmss");
            return dhFormated;
        }

        /// <summary>
        /// Takes the time from the database through PDVDAO rather than from the machine clock.
        /// </summary>
        public static String CriaDataHoraNomeArquivo()
        {
            DateTime dhFiscal = bsPdv.PDVDAO.RetornaDataHoraBd();
            String dhFormated = CriaDataHoraNomeArquivo(dhFiscal);
            return dhFormated;
        }

        #endregion

        #region SQLLITE

        /// <summary>
        /// Loads every cached object of type T from BlobCache.UserAccount and counts them, so the
        /// cost grows with the number of stored objects.
        /// </summary>
        public async static Task<int> GetQtdeArquivosPendentesSqlLiteAsync<T>(string tabela)
        {
            var result = await BlobCache.UserAccount.GetAllObjects<T>();

            return result.Count();
        }

        /// <summary>
        /// Always counts Arquivo100 objects. Task.Run keeps the await off any calling
        /// synchronization context so that Wait can block safely, and an async failure surfaces
        /// from Wait as an AggregateException.
        /// </summary>
        public static int GetQtdeArquivosVendaPendentesSqlLite(string tabela) 
        {

            int result = 0;
            lock (_lock)
            {
                var task = Task.Run(async () =>
                {
                    result = await FNC.GetQtdeArquivosPendentesSqlLiteAsync<PDV.BL.Classes.Arquivo100>(tabela);

                });
                task.Wait();
            }
            return result;
        }


        /// <summary>
        /// result becomes true only after the async write finishes. A failed write throws from Wait
        /// and does not return false. Holding _lock keeps this write from overlapping the other
        /// cache wrappers.
        /// </summary>
        public static bool GravarArquivoSqlLite<T>(string tabela, T arquivo) where T : PDV.BL.Classes.ArquivoPdv, new()
        {
            bool result = false;
            lock (_lock)
            {
                var task = Task.Run(async () =>
                {
                    await FNC.GravarArquivoSqlLiteAsync<T>(tabela, arquivo);
                    result = true;
                });
                task.Wait();
            }
            return result;
        }

        /// <summary>
        /// Each overload uses the class name as the table name, for example "Arquivo100" for
        /// Arquivo100.
        /// </summary>
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo100 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo100>("Arquivo100", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo101 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo101>("Arquivo101", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo102 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo102>("Arquivo102", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo103 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo103>("Arquivo103", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo104 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo104>("Arquivo104", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo105 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo105>("Arquivo105", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo106 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo106>("Arquivo106", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo107 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo107>("Arquivo107", arquivo);
        public static bool GravarArquivoSqlLite(PDV.BL.Classes.Arquivo108 arquivo) => FNC.GravarArquivoSqlLite<PDV.BL.Classes.Arquivo108>("Arquivo108", arquivo);

        #endregion

        #region ConfigPDV

        /// <summary>
        /// Starts from new T(), but the value returned by the async read replaces it. A failure
        /// throws from Wait instead of returning that default.
        /// </summary>
        public static T LerObjetoSqlLite<T>(string tabela) where T : new()
        {

            T result = new T();
            lock (_lock)
            {
                var task = Task.Run(async () =>
                {

                    result = await FNC.LerObjetoSqlLiteAsync<T>(tabela);

                });
                task.Wait();
            }
            return result;
        }

        /// <summary>
        /// Same blocking pattern as GravarArquivoSqlLite&lt;T&gt;, without the ArquivoPdv
        /// constraint, for configuration objects.
        /// </summary>
        public static bool GravarObjetoSqlLite<T>(string tabela, T arquivo) where T : new()
        {
            bool result = false;
            lock (_lock)
            {
                var task = Task.Run(async () =>
                {
                    await FNC.GravarObjetoSqlLiteAsync<T>(tabela, arquivo);
                    result = true;
                });
                task.Wait();
            }
            return result;
        }

        #endregion

        #region Venda Gravada
        /// <summary>
        /// Returns true only when the sale with the highest id is neither closed nor cancelled. An
        /// older open sale is ignored once a newer sale exists.
        /// </summary>
        public static bool VerificaVendaAbertaBanco(out System.Data.DataSet dsVda)
        {
            // The out parameter is assigned first, so callers get an empty DataSet on the early
            // paths unless GetDataSet has already replaced it.
            dsVda = new System.Data.DataSet();

            try
            {


                // The left join gives one row per payment of that sale, or a single row with empty
                // payment columns when it has none. The query keeps only one row.
                string sSql = "select first 1 v.id_pdv_venda_cf,  v.coo,v.ccf, v.cancelado, v.id_cliente, v.nome_cliente, v.doc_cliente, v.datahora_emissao,v.data_movto, v.num_serie_ecf, v.importoupedido, v.cod_comanda, v.vlr_desconto, v.treinamento, p.* from pdv_venda_cf v left outer join pdv_venda_cf_pgto p on v.id_pdv_venda_cf = p.id_pdv_venda_cf where v.encerrado = 0 and v.cancelado = 0 and v.id_pdv_venda_cf = (select max(id_pdv_venda_cf ) from pdv_venda_cf )order by v.id_pdv_venda_cf desc";
                dsVda = bsPdv.dbLocal.GetDataSet(sSql);
                // Reads "cancelado" as a short from the first row. The count checks run first so
                // an empty result returns false instead of failing on row access.
                if (dsVda.Tables.Count > 0 && dsVda.Tables[0].Rows.Count > 0 && dsVda.GetRowCell<short>(0, "cancelado") == 0 )
                {
                    return true;
                }
            }
            catch 
            {
                // Any error shows a message to the operator and reports no open sale.
                bsPdv.ExibirTelaMsg(new List<string>() { "Erro ao recuperar informações da última venda" });
                return false;
            }

            return false;

        }
        #endregion
    }
}
