/*
 * Loads an IBPT tax table from a per-state semicolon CSV, and turns item tax amounts into totals,
 * percentages and printable message lines. Loading runs in two steps that share instance state.
 * validarArquivoCsv finds and reads the file and stores the column position of each required
 * header field in the idx fields. carregarArquivoCsv then uses those positions to split every data
 * row into an MdNcmIbpt with four rate entries. Calculation starts at calcularImposto, which
 * zeroes the totals on MdCalcTributosIbpt, lets calcularTributos sum the item taxes by sphere, and
 * has montarMensagem join header, tax lines and footer into calcIbpt.Mensagem. Exceptions are
 * caught inside the methods, reported to the ExceptionHandler and turned into zeros, null, an
 * empty list or false rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using System.Globalization;
using Draberix.Framework.Core;

namespace Draberix.Solus.GT
{
    public class BsIbpt
    {
        /// <summary>
        /// Receives every caught exception together with a context message; no method here
        /// rethrows, so this handler is the only place a failure is reported beyond the boolean
        /// results and msgErro.
        /// </summary>
        private ExceptionHandler trataErro;

        /// <summary>
        /// Column positions in the CSV header row. validarArquivoCsv fills them and
        /// carregarArquivoCsv reads them; -1 means the field was not found. They live on the
        /// instance, so loading two files at once on the same object would mix their positions.
        /// </summary>
        private int idxCodigo = -1;
        private int idxEx = -1;
        private int idxTipo = -1;
        private int idxDescricao = -1;
        private int idxAliqNacional = -1;
        private int idxAliqImportado = -1;
        private int idxAliqEstadual = -1;
        private int idxAliqMunicipal = -1;
        private int idxDtInicio = -1;
        private int idxDtFim = -1;
        private int idxChave = -1;
        private int idxVersao = -1;

        public BsIbpt(ExceptionHandler trataErro)
        {
            this.trataErro = trataErro;

            // This is the only place the positions are reset. A later validation that stops at a
            // missing field therefore keeps the positions found for earlier fields in that run,
            // and any found in an earlier run.
            iniciaIds();
        }

        #region Metodos

        #region calcularImposto
        /// <summary>
        /// Returns true when at least one message line was built, and false when an exception
        /// reaches the catch below. Zeroing first is required because calcularTributos adds into
        /// these fields with +=; on an object left from a previous run, the old totals would
        /// otherwise be added in again. The message is built even when there are no items or the
        /// total is zero, so layout 1 still yields the header, a zero federal line and the footer.
        /// </summary>
        public bool calcularImposto(MdCalcTributosIbpt calcIbpt)
        {
            calcIbpt.VlrImpostoTotal = 0;
            calcIbpt.VlrImpostoFederal = 0;
            calcIbpt.VlrImpostoEstadual = 0;
            calcIbpt.VlrImpostoMunicipal = 0;
            calcIbpt.PercImpostoTotal = 0;
            calcIbpt.PercImpostoFederal = 0;
            calcIbpt.PercImpostoEstadual = 0;
            calcIbpt.PercImpostoMunicipal = 0;

            try
            {
                // Requiring VlrTotalItens above zero keeps the percentage divisions in
                // calcularTributos away from a zero divisor. A null Itens list throws here and
                // ends in the catch below.
                if (calcIbpt.Itens.Count > 0 &&
                    calcIbpt.VlrTotalItens > 0)
                {                    
                    calcularTributos(calcIbpt);
                }

                // Runs whatever the guard decided, so the message always reflects the totals as
                // they stand, zeros included.
                return montarMensagem(calcIbpt);
            }
            catch (Exception e)
            {
                // Reached, for example, when Itens is null. The totals are cleared again so no
                // partial sum is left on the object.
                trataErro.Handle(e, "Exceção gerada ao calcular o valor aproximado de imposto.");

                calcIbpt.VlrImpostoTotal = 0;
                calcIbpt.VlrImpostoFederal = 0;
                calcIbpt.VlrImpostoEstadual = 0;
                calcIbpt.VlrImpostoMunicipal = 0;
                calcIbpt.PercImpostoTotal = 0;
                calcIbpt.PercImpostoFederal = 0;
                calcIbpt.PercImpostoEstadual = 0;
                calcIbpt.PercImpostoMunicipal = 0;

                return false;
            }
        }

        /// <summary>
        /// Sets each tax entry's VlrTributo from its own calcularVlrTributo and adds it to the
        /// sphere total it belongs to, building on the zeros calcularImposto has just written.
        /// </summary>
        private void calcularTributos(MdCalcTributosIbpt calcIbpt)
        {
            try
            {
                if (calcIbpt.Itens.Count > 0 &&
                    calcIbpt.VlrTotalItens > 0)
                {
                    // Every entry of every item is visited, so the sphere totals cover the whole
                    // sale, not just one item.
                    foreach (MdProdIbpt prod in calcIbpt.Itens)
                    {
                        foreach (MdTributoIbpt trib in prod.Tributos)
                        {
                            // The amount is written back onto the entry before it is added, so the
                            // items keep their per-tax values after the call.
                            trib.VlrTributo = trib.calcularVlrTributo();

                            // Nacional and importado rates both feed the federal total. An entry
                            // whose Tributo matches none of these four cases gets its VlrTributo
                            // stored but is added to no sphere.
                            switch (trib.Tributo) 
                            { 
                                case EnmTributoIbpt.Federal_nacional:
                                    calcIbpt.VlrImpostoFederal += trib.VlrTributo;
                                    break;
                                case EnmTributoIbpt.Federal_importado:
                                    calcIbpt.VlrImpostoFederal += trib.VlrTributo;
                                    break;
                                case EnmTributoIbpt.Estadual:
                                    calcIbpt.VlrImpostoEstadual += trib.VlrTributo;
                                    break;
                                case EnmTributoIbpt.Municipal:
                                    calcIbpt.VlrImpostoMunicipal += trib.VlrTributo;
                                    break;
                            }                            
                        }
                    }

                    // The grand total is taken from each item's VlrTotalTributos rather than from
                    // adding the three sphere totals built above.
                    calcIbpt.VlrImpostoTotal = calcIbpt.Itens.Sum(i => i.VlrTotalTributos);
                    // Each percentage is the sphere's share of the items' total times 100, then
                    // rounded to two decimals with the AwayFromZero rule. For example, a federal
                    // 7.30 over a total of 45.00 gives 16.2222… stored as 16.22, and a state 8.10
                    // gives exactly 18.00. Because each share is rounded on its own and the total
                    // comes from another source, the three sphere percentages need not add up to
                    // PercImpostoTotal.
                    calcIbpt.PercImpostoTotal = ((calcIbpt.VlrImpostoTotal / calcIbpt.VlrTotalItens) * 100);
                    calcIbpt.PercImpostoTotal = calcIbpt.PercImpostoTotal.ToDecimal(2, RoundingRule.AwayFromZero);
                    calcIbpt.PercImpostoFederal = ((calcIbpt.VlrImpostoFederal / calcIbpt.VlrTotalItens) * 100);
                    calcIbpt.PercImpostoFederal = calcIbpt.PercImpostoFederal.ToDecimal(2, RoundingRule.AwayFromZero);
                    calcIbpt.PercImpostoEstadual = ((calcIbpt.VlrImpostoEstadual / calcIbpt.VlrTotalItens) * 100);
                    calcIbpt.PercImpostoEstadual = calcIbpt.PercImpostoEstadual.ToDecimal(2, RoundingRule.AwayFromZero);
                    calcIbpt.PercImpostoMunicipal = ((calcIbpt.VlrImpostoMunicipal / calcIbpt.VlrTotalItens) * 100);
                    calcIbpt.PercImpostoMunicipal = calcIbpt.PercImpostoMunicipal.ToDecimal(2, RoundingRule.AwayFromZero);
                }
            }
            catch (Exception e)
            {
                // Unlike the handler in calcularImposto, this one does not end the flow:
                // calcularImposto still goes on to build the message, now with all totals at zero.
                trataErro.Handle(e, "Exceção gerada ao calcular o valor aproximado dos tributos.");

                calcIbpt.VlrImpostoTotal = 0;
                calcIbpt.VlrImpostoFederal = 0;
                calcIbpt.VlrImpostoEstadual = 0;
                calcIbpt.VlrImpostoMunicipal = 0;
                calcIbpt.PercImpostoTotal = 0;
                calcIbpt.PercImpostoFederal = 0;
                calcIbpt.PercImpostoEstadual = 0;
                calcIbpt.PercImpostoMunicipal = 0;
            }
        }

        /// <summary>
        /// Joins header, tax lines and footer in that order, leaving out any part that came back
        /// null or empty. The footer is produced whenever Chave is not null, so the result is then
        /// true even when no tax line was built.
        /// </summary>
        private bool montarMensagem(MdCalcTributosIbpt calcIbpt)
        {
            try
            {
                List<String> informacaoMensagem = new List<String>();

                // Null for any layout other than 1, and then left out.
                string cabecalho = montarCabecalho(calcIbpt);
                if (cabecalho.IsNotNullOrEmpty())
                {
                    informacaoMensagem.Add(cabecalho);
                }

                // Never null, because montarTributos returns an empty list on failure, so the
                // Count check is enough.
                List<String> tributos = montarTributos(calcIbpt);
                if (tributos.Count > 0)
                {
                    informacaoMensagem.AddRange(tributos);
                }

                // Null when Chave is null, and then left out.
                string rodape = montarRodape(calcIbpt);
                if (rodape.IsNotNullOrEmpty())
                {
                    informacaoMensagem.Add(rodape);
                }

                // The list is replaced before the check, so a call that builds no lines leaves an
                // empty list rather than the previous message.
                calcIbpt.Mensagem = new List<string>();
                if (informacaoMensagem.Count > 0)
                {
                    calcIbpt.Mensagem.AddRange(informacaoMensagem);
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                trataErro.Handle(e, "Exceção gerada ao recuperar a mensagem informativo de valor aproximado de tributos.");

                return false;
            }
        }

        /// <summary>
        /// Only layout 1 has a header line; every other OpcaoLayout yields null, which
        /// montarMensagem skips.
        /// </summary>
        private string montarCabecalho(MdCalcTributosIbpt calcIbpt)
        {
            try
            {
                switch (calcIbpt.OpcaoLayout)
                { 
                    case 1:
                        return "Você pagou aproximadamente: ";
                }
                
                return null;
            }
            catch (Exception e)
            {
                trataErro.Handle(e, "Exceção gerada ao montar o cabeçalho da mensagem do valor aproximado de impostos.");

                return null;
            }
            
        }

        /// <summary>
        /// Right-aligns the key after the source label on a 40-character line.
        /// </summary>
        private string montarRodape(MdCalcTributosIbpt calcIbpt)
        {
            try
            {
                string fonte = "Fonte: IBPT";
                // "Fonte: IBPT" is 11 characters, so Chave is padded on the left to 29; a
                // 6-character key gets 23 spaces. A key longer than 29 characters is not cut, so
                // the line grows past 40. A null Chave throws in PadLeft, and the catch then
                // returns null, which drops the footer.
                string chave = calcIbpt.Chave.PadLeft(40 - fonte.Length, ' ');

                return fonte + chave;
            }
            catch (Exception e)
            {
                trataErro.Handle(e, "Exceção gerada ao montar o rodapé da mensagem do valor aproximado de impostos.");

                return null;
            }

        }

        /// <summary>
        /// Formats the sphere totals and the items' total, and picks the lines to show from whether
        /// the items include products, services or both, as told by each item's Servico flag.
        /// </summary>
        private List<String> montarTributos(MdCalcTributosIbpt calcIbpt)
        {
            try
            {
                // An empty Itens list makes both flags false.
                bool existeProdutos = calcIbpt.Itens.Exists(i => !i.Servico);
                bool existeServicos = calcIbpt.Itens.Exists(i => i.Servico);
                // ToString with a format uses the current culture, so 1234.5 prints as 1.234,50
                // under pt-BR and as 1,234.50 under en-US.
                string vlrImpostoFederal = calcIbpt.VlrImpostoFederal.ToString("#,##0.00");
                string vlrImpostoEstadual = calcIbpt.VlrImpostoEstadual.ToString("#,##0.00");
                string vlrImpostoMunicipal = calcIbpt.VlrImpostoMunicipal.ToString("#,##0.00");
                string vlrTotalItens = calcIbpt.VlrTotalItens.ToString("#,##0.00");

                List<String> retorno = new List<String>();

                switch (calcIbpt.OpcaoLayout)
                { 
                    // Layout 1 gives one line per sphere plus a closing total line. The federal
                    // line always appears, the state line only with products and the municipal
                    // line only with services, so a mix of both gives four lines ending in the
                    // produtos/serviços total. With no items only the federal line is built.
                    case 1:
                        string formatRetorno = "R$ {0} de tributos {1}";
                        string formatRetorno2 = "R$ {0} pelos {1}";
                        string detalheRetornoFed = String.Format(formatRetorno, vlrImpostoFederal, "federais");
                        string detalheRetornoEst = null;
                        string detalheRetornoMun = null;
                        string vlrRetorno = null;

                        // The product test decides the state line and the wording of the total
                        // line; the service test inside it adds the municipal line.
                        if (existeProdutos)
                        {
                            detalheRetornoEst = String.Format(formatRetorno, vlrImpostoEstadual, "estaduais");                            

                            if (existeServicos)
                            {
                                detalheRetornoMun = String.Format(formatRetorno, vlrImpostoMunicipal, "municipais");
                                vlrRetorno = String.Format(formatRetorno2, vlrTotalItens, "produtos/serviços");
                            }
                            else
                            {
                                vlrRetorno = String.Format(formatRetorno2, vlrTotalItens, "produtos");
                            }                            
                        }
                        else
                        {
                            if (existeServicos)
                            {
                                detalheRetornoMun = String.Format(formatRetorno, vlrImpostoMunicipal, "municipais");
                                vlrRetorno = String.Format(formatRetorno2, vlrTotalItens, "serviços");
                            }
                        }

                        // Lines left null by the branches above are skipped, and the order stays
                        // federal, state, municipal, total.
                        if (detalheRetornoFed.IsNotNullOrEmpty())
                        {
                            retorno.Add(detalheRetornoFed);
                        }
                        if (detalheRetornoEst.IsNotNullOrEmpty())
                        {
                            retorno.Add(detalheRetornoEst);
                        }
                        if (detalheRetornoMun.IsNotNullOrEmpty())
                        {
                            retorno.Add(detalheRetornoMun);
                        }
                        if (vlrRetorno.IsNotNullOrEmpty())
                        {
                            retorno.Add(vlrRetorno);
                        }
                        break;
                    // Every layout other than 1 gets one compact line naming only the spheres
                    // present. Products alone show federal and state, services alone show federal
                    // and municipal, and both show all three. For example, products only with 7.30
                    // and 8.10 give "Trib aprox R$: 7,30 Federal e 8,10 Estadual" under pt-BR.
                    // With no items no line is built.
                    default:
                        string mensagemCabecalho = "Trib aprox R$: ";
                        string formatRetorno3 = mensagemCabecalho + "{0} Federal e {1} Estadual";
                        string formatRetorno4 = mensagemCabecalho + "{0} Federal e {1} Municipal";
                        string formatRetorno5 = mensagemCabecalho + "{0} Fed, {1} Est e {2} Mun";
                        string vlrRetorno2 = null;

                        if (existeProdutos)
                        {
                            if (existeServicos)
                            {
                                vlrRetorno2 = String.Format(formatRetorno5, vlrImpostoFederal, vlrImpostoEstadual, vlrImpostoMunicipal);
                            }
                            else
                            {
                                vlrRetorno2 = String.Format(formatRetorno3, vlrImpostoFederal, vlrImpostoEstadual);
                            }
                        }
                        else
                        {
                            if (existeServicos)
                            {
                                vlrRetorno2 = String.Format(formatRetorno4, vlrImpostoFederal, vlrImpostoMunicipal);
                            }
                        }

                        if (vlrRetorno2.IsNotNullOrEmpty())
                        {
                            retorno.Add(vlrRetorno2);
                        }
                        break;
                }                                

                return retorno;
            }
            catch (Exception e)
            {
                trataErro.Handle(e, "Exceção gerada ao montar os tributos da mensagem do valor aproximado de impostos.");

                // An empty list rather than null, so montarMensagem's Count check still works
                // after a failure here.
                return new List<String>();
            }
        }
        #endregion

        #region carregarArquivoCsv
        /// <summary>
        /// Fills dadosIbpt from the state's CSV. validarArquivoCsv must run first, inside this
        /// call, because it locates the file and sets the idx fields used below. Returns false with
        /// msgErro set either by the validation or by the catch. dadosIbpt is then the empty
        /// MdCsvIbpt created at the start, never null.
        /// </summary>
        public bool carregarArquivoCsv(string caminhoPasta, string ufEmpresa, out string msgErro, out MdCsvIbpt dadosIbpt)
        {
            // Both out values get a value before anything can fail, so every return path leaves
            // them set.
            dadosIbpt = new MdCsvIbpt();
            msgErro = null;

            try
            {
                string[] linhas;
                if (validarArquivoCsv(caminhoPasta, ufEmpresa, out linhas, out msgErro))
                {
                    // Validity dates, key and version are read once, from the first data row, and
                    // taken for the whole table. A file holding only a header line throws here,
                    // and the load fails through the catch.
                    string informacoesGeraisIbpt = linhas[1];
                    string[] informacoesGeraisSep = informacoesGeraisIbpt.Split(new string[] { ";" }, StringSplitOptions.None);
                    // The fallback passed for an unreadable start date is default(DateTime); for
                    // the end date it is the current time plus one day.
                    DateTime dtInicio = informacoesGeraisSep[idxDtInicio].ToDateTimeOrDefault(default(DateTime));
                    DateTime dtFim = informacoesGeraisSep[idxDtFim].ToDateTimeOrDefault(DateTime.Now.AddDays(1));
                    string chave = informacoesGeraisSep[idxChave];
                    string versao = informacoesGeraisSep[idxVersao];

                    List<string> linhasDadosNcm = linhas.ToList();
                    // Only the header row is removed; linhas[1] is parsed again below as an
                    // ordinary NCM row.
                    linhasDadosNcm.RemoveAt(0);

                    List<MdNcmIbpt> ncms = new List<MdNcmIbpt>();
                    foreach (string linhaNcm in linhasDadosNcm)
                    {
                        // Blank lines, such as a trailing empty line, are skipped instead of being
                        // split.
                        if (linhaNcm.IsNullOrEmpty())
                        {
                            continue;
                        }

                        // Rows are split on every semicolon with no quote handling, so a semicolon
                        // inside a description shifts the later fields. A row with fewer fields
                        // than the highest position throws, and the whole load then fails in the
                        // catch.
                        string[] dadosNcm = linhaNcm.Split(new string[] { ";" }, StringSplitOptions.None);

                        string codigo = dadosNcm[idxCodigo];
                        string excecao_tipi = dadosNcm[idxEx];
                        string tipo = dadosNcm[idxTipo];
                        string descricao = dadosNcm[idxDescricao];

                        List<MdTributoIbpt> tributos = new List<MdTributoIbpt>();
                        // The four rates are always added in this order (nacional, importado,
                        // estadual, municipal), so every MdNcmIbpt carries exactly four entries.
                        tributos.Add(getTributoNcm(dadosNcm[idxAliqNacional], EnmTributoIbpt.Federal_nacional));
                        tributos.Add(getTributoNcm(dadosNcm[idxAliqImportado], EnmTributoIbpt.Federal_importado));
                        tributos.Add(getTributoNcm(dadosNcm[idxAliqEstadual], EnmTributoIbpt.Estadual));
                        tributos.Add(getTributoNcm(dadosNcm[idxAliqMunicipal], EnmTributoIbpt.Municipal));

                        ncms.Add(new MdNcmIbpt(codigo, excecao_tipi, tipo, descricao, tributos));
                    }

                    dadosIbpt = new MdCsvIbpt(dtInicio, dtFim, chave, versao, ncms);

                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                // The message is logged without the hint and returned to the caller with it.
                msgErro = "Exceção gerada ao carregar o arquivo csv disponibilizado pelo Ibpt.";
                trataErro.Handle(e, msgErro);
                msgErro += " Verifique o log de erro gerado.";

                return false;
            }
        }
        #endregion

        #region validarArquivoCsv
        /// <summary>
        /// Checks, one step after another, that the state code is given, the folder exists and
        /// holds a CSV named for that state, then reads the file and looks up each required header
        /// column. It stops at the first failure with a message that names it. On success, linhas
        /// holds every line of the file with the header first, and the idx fields hold the
        /// positions. On a failure after reading, linhas keeps what was read.
        /// </summary>
        public bool validarArquivoCsv(string caminhoPasta, string ufEmpresa, out string[] linhas, out string msgErro)
        {
            msgErro = null;
            linhas = new string[0];

            try
            {
                // Checked before touching the disk, since the state code is part of the file name
                // searched for.
                if (ufEmpresa.IsNotNullOrEmpty())
                {
                    if (Directory.Exists(caminhoPasta))
                    {
                        List<String> arquivosCsv = new List<string>(Directory.GetFiles(caminhoPasta, "*.csv"));
                        if (arquivosCsv != null &&
                            arquivosCsv.Count > 0)
                        {
                            // Files are matched case-insensitively by the start of their full
                            // path, against the folder joined with a backslash plus TabelaIBPTax
                            // and the state. With uf sp, a file named TabelaIBPTaxSP followed by
                            // any suffix matches. If several match, the first one that GetFiles
                            // lists is used.
                            string nomeInicial = caminhoPasta + "\\TabelaIBPTax" + ufEmpresa;
                            string arquivoCsv = arquivosCsv.FirstOrDefault(a => a.ToUpper().StartsWith(nomeInicial.ToUpper()));
                            if (arquivoCsv.IsNotNullOrEmpty() &&
                                File.Exists(arquivoCsv))
                            {
                                try
                                {
                                    // The file is decoded with the ANSI code page of the pt-BR
                                    // culture, not UTF-8, so accented text in a file saved in that
                                    // code page reads correctly.
                                    TextInfo textInfo = CultureInfo.GetCultureInfo("pt-BR").TextInfo;
                                    Encoding enc = Encoding.GetEncoding(textInfo.ANSICodePage);
                                    linhas = FileHelper.Read(arquivoCsv, enc, true);
                                    // The header must be the first line; an empty first line is
                                    // reported as an empty file.
                                    if (linhas.Count() > 0 &&
                                        linhas[0].IsNotNullOrEmpty())
                                    {
                                        string[] cabecalho = linhas[0].Split(new string[] { ";" }, StringSplitOptions.None);
                                        if (cabecalho.Count() > 0)
                                        {
                                            List<string> cabecalhoList = cabecalho.ToList();
                                            // Each position is the first header field whose
                                            // upper-cased text contains the keyword, so order and
                                            // substrings matter. With a header such as
                                            // codigo;ex;tipo;descricao;nacionalfederal;importadosfederal;estadual;municipal;vigenciainicio;vigenciafim;chave;versao,
                                            // the positions come out 0 through 11 in turn. Any
                                            // earlier field that contains EX or FIM, for instance,
                                            // would be taken instead. Accented forms are listed
                                            // because ToUpper keeps the accents.
                                            idxCodigo = cabecalhoList.FindIndex(c => c.ToUpper().Contains("CODIGO") ||
                                                                          c.ToUpper().Contains("CÓDIGO"));
                                            if (idxCodigo != -1)
                                            {
                                                // EX is a short keyword, so no field before the
                                                // exception column may contain those two letters.
                                                idxEx = cabecalhoList.FindIndex(c => c.ToUpper().Contains("EX"));
                                                if (idxEx != -1)
                                                {
                                                    idxTipo = cabecalhoList.FindIndex(c => c.ToUpper().Contains("TIPO"));
                                                    if (idxTipo != -1)
                                                    {
                                                        idxDescricao = cabecalhoList.FindIndex(c => c.ToUpper().Contains("DESCRICAO") ||
                                                                                          c.ToUpper().Contains("DESCRIÇÃO"));
                                                        if (idxDescricao != -1)
                                                        {
                                                            idxAliqNacional = cabecalhoList.FindIndex(c => c.ToUpper().Contains("NACIONAL"));
                                                            if (idxAliqNacional != -1)
                                                            {
                                                                idxAliqImportado = cabecalhoList.FindIndex(c => c.ToUpper().Contains("IMPORTADO"));
                                                                if (idxAliqImportado != -1)
                                                                {
                                                                    idxAliqEstadual = cabecalhoList.FindIndex(c => c.ToUpper().Contains("ESTADUAL"));
                                                                    if (idxAliqEstadual != -1)
                                                                    {
                                                                        idxAliqMunicipal = cabecalhoList.FindIndex(c => c.ToUpper().Contains("MUNICIPAL"));
                                                                        if (idxAliqMunicipal != -1)
                                                                        {
                                                                            // The start column accepts INICIO, INÍCIO or
                                                                            // INICIAL, and the end column accepts FIM or FINAL.
                                                                            idxDtInicio = cabecalhoList.FindIndex(c => c.ToUpper().Contains("INICIO") ||
                                                                                                           c.ToUpper().Contains("INÍCIO") ||
                                                                                                           c.ToUpper().Contains("INICIAL"));
                                                                            if (idxDtInicio != -1)
                                                                            {
                                                                                idxDtFim = cabecalhoList.FindIndex(c => c.ToUpper().Contains("FIM") ||
                                                                                                            c.ToUpper().Contains("FINAL"));
                                                                                if (idxDtFim != -1)
                                                                                {
                                                                                    idxChave = cabecalhoList.FindIndex(c => c.ToUpper().Contains("CHAVE"));
                                                                                    if (idxChave != -1)
                                                                                    {
                                                                                        idxVersao = cabecalhoList.FindIndex(c => c.ToUpper().Contains("VERSAO") ||
                                                                                                                     c.ToUpper().Contains("VERSÃO"));
                                                                                        if (idxVersao != -1)
                                                                                        {
                                                                                            // Reached only when all twelve columns were found.
                                                                                            return true;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // Each missing column has its own message naming the
                                                                                            // state, the folder and the field. The search stops
                                                                                            // at the first missing column, so the positions
                                                                                            // after it keep their previous values.
                                                                                            msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"versao\".";
                                                                                            return false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"chave\".";
                                                                                        return false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"datafim\".";
                                                                                    return false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"datain\".";
                                                                                return false;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"municipal\".";
                                                                            return false;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"estadual\".";
                                                                        return false;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"importado\".";
                                                                    return false;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"nacional\".";
                                                                return false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"descricao\".";
                                                            return false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"tipo\".";
                                                        return false;
                                                    }
                                                }
                                                else
                                                {
                                                    msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"ex\".";
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem o campo \"código\".";
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            msgErro = "A linha de cabeçalho do arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " não tem os campos separados por ;.";
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        msgErro = "O arquivo csv da uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + " está vazio.";
                                        return false;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Read and decoding errors land here, apart from the outer
                                    // catch, so the message says the file could not be read rather
                                    // than validated.
                                    msgErro = "Exceção gerada ao ler as informações do arquivo csv disponibilizado pelo Ibpt.";
                                    trataErro.Handle(e, msgErro);
                                    msgErro += " Verifique o log de erro gerado.";

                                    return false;
                                }
                            }
                            else
                            {
                                msgErro = "Não foi localizado o arquivo csv para a uf " + ufEmpresa.ToUpper() + " na pasta " + caminhoPasta + ".";
                                return false;
                            }
                        }
                        else
                        {
                            msgErro = "Não foram localizados arquivos csv na pasta " + caminhoPasta + ".";
                            return false;
                        }
                    }
                    else
                    {
                        msgErro = "A pasta " + caminhoPasta + " não foi localizada.";
                        return false;
                    }
                }
                else
                {
                    msgErro = "A uf da empresa não pode ser nula ou vazia.";
                    return false;
                }
            }
            catch (Exception e)
            {
                // Covers failures outside the read, such as a folder that exists but cannot be
                // listed.
                msgErro = "Exceção gerada ao validar o arquivo csv disponibilizado pelo Ibpt.";
                trataErro.Handle(e, msgErro);
                msgErro += " Verifique o log de erro gerado.";

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Builds one rate entry of the given kind from the text of a CSV rate. Dots are turned
        /// into commas first, so a rate written as 13.45 reaches ToDecimal as 13,45. Any exception
        /// here ends in the catch of carregarArquivoCsv.
        /// </summary>
        private MdTributoIbpt getTributoNcm(string cargaTributaria, EnmTributoIbpt tipoTributo)
        {
            MdTributoIbpt trib = new MdTributoIbpt(tipoTributo, 0, cargaTributaria.Replace(".", ",").ToDecimal(), 0);
            return trib;
        }

        /// <summary>
        /// Sets every column position back to -1, meaning not found.
        /// </summary>
        private void iniciaIds()
        {
            idxCodigo = -1;
            idxEx = -1;
            idxTipo = -1;
            idxDescricao = -1;
            idxAliqNacional = -1;
            idxAliqImportado = -1;
            idxAliqEstadual = -1;
            idxAliqMunicipal = -1;
            idxDtInicio = -1;
            idxDtFim = -1;
            idxChave = -1;
            idxVersao = -1;
        }
        #endregion
    }
}
