/*
 * Holds point-of-sale helpers that all read shared state from bsPdv: asking for a phone number on
 * the card terminal, building promotional fiscal lines, checking a package's registered components
 * against the local database, validating barcodes, computing PIS/COFINS for a sale item, and
 * preparing and sending text to the dual printer. In the tax path, CalculaPisCofins builds its
 * input through CarregaPisCofins, passes it to BsPisCofins.Calcular and writes the results back
 * into the product's Tributacao. In the printing path, header and line-feed helpers produce string
 * lists, MontaImpressao turns those lines into TextoDual items, and Imprimir sends them and then
 * resets bsPdv.ListImpDual.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Akavache;
using Diag = System.Diagnostics;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Automacao.Dual.Tanca;
using Draberix.Automacao.ECF;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.Teclado;
using Draberix.Automacao.TEF;
using Draberix.Automacao.TEF.Classes;
using Draberix.Database;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Solus.Comanda;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using Draberix.Solus.GT.SatCFe;
using Draberix.Sql_Assistant;
using PDV.DL;
using SAT = Draberix.Automacao.SAT;
using MdPisCofins = Draberix.Solus.GT.MdPisCofins;

namespace PDV.BL
{
    public partial class FNC
    {

        /// <summary>
        /// Returns true with numero filled only when the TEF prompt returns code 1; any other code
        /// shows and logs the errors, leaves numero as the device left it, and returns false.
        /// </summary>
        public static bool SolicitaCelularPinPad(out string numero)
        {
            RetornoTEF retorno = new RetornoTEF();
            numero = "";
            // The prompt text, the confirmation text and the limits 10 and 11 go to the TEF layer;
            // numero starts empty and is filled by reference.
            retorno = bsPdv.TEFBLO.It_tef.SolicitaValorUsuario("Digite o numero (xx) xxxxx-xxxx", "Confirme o num", 10, 11, ref numero);
            if (retorno.Retorno.Codigo == 1)
            {
                // Characters at positions 2 and 3 of the returned string are read as a number, and
                // only that many rightmost characters are kept, so a "11" there keeps the last 11
                // characters. A reply shorter than four characters makes Substring throw.
                int indInicial = numero.Substring(2, 2).ToInt32();
                numero = numero.GetRight(indInicial);
            }
            else
            {
                // With the reduced keyboard, the first error message is also shown shortened on
                // its display before the on-screen message; this reads Erros[0], so the error list
                // must hold at least one entry.
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto(ReduzTexto(retorno.Erros[0].Mensagem, true));
                }
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, retorno.Erros);
                GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.SolicitaValorUsuario", retorno.Erros);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string unless fiscal-printer info and its company exist, the fiscal-day
        /// date is read with code 1, and the value is above zero; otherwise it returns one line of
        /// digits separated by spaces.
        /// </summary>
        public static string RetornaMinasLegal(decimal valorCupom)
        {
            string msg = "";
            string cnpj = "";
            string data = "";
            string valor = "";
            if (!bsPdv.ECFBLO.InfoEcf.IsNull() && !bsPdv.ECFBLO.InfoEcf.Empresa.IsNull())
            {
                cnpj = bsPdv.ECFBLO.InfoEcf.Empresa.Cnpj;
                DateTime dtMovDiaFiscal;
                if (bsPdv.ECFBLO.It_ecf.LeDataMovimentoDiaFiscal(out dtMovDiaFiscal).Retorno.Codigo == 1)
                {
                    // ToShortDateString follows the current culture, so the digits left after
                    // removing the slashes depend on that culture's date order.
                    data = dtMovDiaFiscal.ToShortDateString();
                    if (valorCupom > 0)
                    {
                        valor = valorCupom.ToDecimalFormat(2);
                        // The CNPJ goes through LimpaCPFCNPJ, and both comma and dot are removed
                        // from the formatted value, so a value formatted as 1.234,56 becomes
                        // 123456.
                        msg = "MINAS LEGAL: " + LimpaCPFCNPJ(cnpj) + " " + data.Replace("/", "") + " " + valor.Replace(",", "").Replace(".", "");
                    }
                }

            }
            return msg;
        }


        /// <summary>
        /// Returns either two lines or an empty list. The lines are produced only when company info
        /// exists, the IE is filled, the fiscal-day date is read with code 1 and the sale's COO is
        /// positive.
        /// </summary>
        public static List<string> RetornaCupomMania()
        {
            List<string> msg = new List<string>();
            string ie = "";
            string data = "";
            string coo = "";
            string ecf = "";
            if (!bsPdv.ECFBLO.InfoEcf.IsNull() && !bsPdv.ECFBLO.InfoEcf.Empresa.IsNull())
            {
                ie = bsPdv.ECFBLO.InfoEcf.Empresa.IE;
                if (ie.IsNotNullOrEmpty())
                {
                    DateTime dtMovDiaFiscal;
                    if (bsPdv.ECFBLO.It_ecf.LeDataMovimentoDiaFiscal(out dtMovDiaFiscal).Retorno.Codigo == 1)
                    {
                        // A fixed dd/MM/yy format gives six digits once the slashes are removed,
                        // whatever the culture.
                        data = dtMovDiaFiscal.ToString("dd/MM/yy");
                        if (!bsPdv.VendaPdv.coo.IsNull() && bsPdv.VendaPdv.coo > 0)
                        {
                            coo = bsPdv.VendaPdv.coo.ToString().FillToLeft('0', 6);
                            ecf = bsPdv.ECFBLO.InfoEcf.NumEcf.ToString().FillToLeft('0', 3);
                            msg.Add("CUPOM MANIA, CONCORRA A PRÊMIOS");
                            // The code is concatenated without separators in this order: the IE
                            // with dots removed and trimmed, the date, the COO passed through
                            // FillToLeft with width 6, and the printer number passed through
                            // FillToLeft with width 3.
                            msg.Add("ENVIE SMS P/ 6789: " + ie.Replace(".", "").Trim() + data.Replace("/", "") + coo + ecf);
                        }
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Called by VerificaProdInativoEmbalagem with the component barcodes it found. Every path
        /// inside the loop returns, so only the first barcode in lista decides the result. An empty
        /// list, or any exception, returns false.
        /// </summary>
        private static bool VerificaProdInativoEmbInterna(DataTable dsEmb, List<string> lista, string codbarra, out string codProdInativo, bool prodAdicionado)
        {
            DataTable ds = new DataTable();
            codProdInativo = "";

            try
            {
                foreach (string bar in lista)
                {
                    // Lists the components registered for the package whose barcode matches bar;
                    // single quotes are doubled before the value is put inside the SQL literal.
                    string sql = "select e.cod_barra_item " +
                             "from cad_produto p inner join cad_produto_embalagem e on e.id_produto_item = p.id_produto  " +
                             "where e.id_produto = (select b.id_produto from cad_produto_codbarra b where b.cod_barra like '" + bar?.Replace("'", "''") + "')";

                    ds = bsPdv.dbLocal.GetDataTable(sql);

                    // If the first component is itself a package, its composition, with
                    // quantities, is checked by VerificaProdInativoEmbalagem, which can call back
                    // here one level deeper. If it is not a package, codProdInativo becomes "0"
                    // and the result is false.
                    if (ds.Rows.Count > 0)
                    {
                        DataTable ds2 = bsPdv.dbLocal.GetDataTable("select COD_BARRA_ITEM, QTDE FROM cad_produto_embalagem e inner join cad_produto_codbarra c on e.id_produto = c.id_produto where c.cod_barra = '" + bar?.Replace("'", "''") + "'");
                        return FNC.VerificaProdInativoEmbalagem(ds2, bar, out codProdInativo, prodAdicionado);
                    }
                    else
                    {
                        codProdInativo = "0";
                        return false;
                    }
                }
            }
            catch {}
            return false;
        }

        /// <summary>
        /// Returns true when the barcodes in dsEmb differ from the components registered for
        /// codbarra. A barcode missing from the registry is reported through codProdInativo, as is
        /// a row-count difference. When the counts match, the check goes down into the first
        /// component. If an exception occurs, the value of retorno at that moment is returned.
        /// </summary>
        public static bool VerificaProdInativoEmbalagem(DataTable dsEmb, string codbarra, out string codProdInativo, bool prodAdicionado)
        {
            bool retorno = false;
            codProdInativo = "";
            try
            {
                // The inner join with cad_produto_tributacao leaves out components that have no
                // tax row, so those components count as absent from listaEmHistorico.
                string sql = "select e.cod_barra_item " +
                             "from cad_produto p inner join cad_produto_tributacao t on t.id_produto = p.id_produto   inner join cad_produto_embalagem e on e.id_produto_item = p.id_produto  " +
                             "where e.id_produto = (select b.id_produto from cad_produto_codbarra b where b.cod_barra like '" + codbarra?.Replace("'", "''") + "')";

                DataTable ds = bsPdv.dbLocal.GetDataTable(sql);
                DataTable ds2 = dsEmb;
                List<string> listaEmHistorico = ds.AsEnumerable().Select(row => row["cod_barra_item"].ToString()).ToList();
                List<string> listaEmVenda = new List<string>();
                // prodAdicionado chooses which column of dsEmb holds the sale barcodes:
                // "cod_barra" or "cod_barra_item". If the chosen column is missing, Select throws
                // and the catch returns false.
                if (prodAdicionado)
                    listaEmVenda = ds2.AsEnumerable().Select(row => row["cod_barra"].ToString()).ToList();
                else
                    listaEmVenda = ds2.AsEnumerable().Select(row => row["cod_barra_item"].ToString()).ToList();

                foreach (string item in listaEmVenda)
                {
                    // The search stops at the first sale barcode that is not registered, and that
                    // barcode becomes codProdInativo.
                    if (listaEmHistorico.FindIndex(x => x.Equals(item)) == -1)
                    {
                        codProdInativo = item;
                        retorno = true;
                        break;
                    }
                }

                // A different row count alone also returns true, even when every barcode matched.
                // For example, three registered components against two rows in dsEmb gives true,
                // possibly with codProdInativo still empty.
                if (ds2.Rows.Count != ds.Rows.Count)
                {
                    retorno = true;
                }
                else
                {
                    // The nested call overwrites codProdInativo, including a value set by the loop
                    // above.
                    bool teste = FNC.VerificaProdInativoEmbInterna(dsEmb, listaEmHistorico, codbarra, out codProdInativo, prodAdicionado);
                    if (teste){
                        retorno = true;
                    }
                }
            }
            catch
            {
            }
            return retorno;
        }

        /// <summary>
        /// Returns true when some registered component of the package has p.auxiliar equal to "1"
        /// when mesaAux is false, or "0" when it is true. The comparison is on text, so only those
        /// exact strings match; errors and packages without components give false.
        /// </summary>
        public static bool VerificaProdAuxEmbalagem(DataTable dsEmb, string codbarra, bool mesaAux)
        {
            bool retorno = false;
            int mesaAuxilar;
            if (mesaAux)
                mesaAuxilar = 0;
            else
                mesaAuxilar = 1;

            try
            {
                string sql = "select e.cod_barra_item, p.auxiliar " +
                             "from cad_produto p inner join cad_produto_tributacao t on t.id_produto = p.id_produto   inner join cad_produto_embalagem e on e.id_produto_item = p.id_produto  " +
                             "where e.id_produto = (select b.id_produto from cad_produto_codbarra b where b.cod_barra like '" + codbarra?.Replace("'", "''") + "')";

                DataTable ds = bsPdv.dbLocal.GetDataTable(sql);

                for (int item = 0; item < ds.Rows.Count; item++)
                {
                    if (ds.Rows[item][1].ToString().Equals(mesaAuxilar.ToString()))
                    {
                        retorno = true;
                        break;
                    }
                }
            }
            catch {}
            return retorno;
        }

        /// <summary>
        /// Verifica se trata-se de um código de barra GTIN
        /// </summary>
        /// <param name="codBarra"></param>
        /// <returns></returns>
        public static string VerificaCodBarraGtin(string codBarra)
        {
            // verifica se o código tem 8, 12, 13 ou 14 dígitos
            if (codBarra.Length == 8 || codBarra.Length == 12 || codBarra.Length == 13 || codBarra.Length == 14)
            {

                // verifica se inicia com código de país
                string codPais = codBarra.Substring(0, 3);
                // Only codes with a length of 8, 12, 13 or 14 and the prefix 789 or 790 are
                // checked; any other code returns null. A null codBarra throws on Length.
                if (codPais == "789" || codPais == "790")
                {

                    // The last character is compared with the check digit that
                    // getDigitoVerificador computes over all the preceding characters; the code is
                    // returned unchanged on a match and null otherwise.
                    string codEan = codBarra.Substring(0, (codBarra.Length - 1));
                    string digVerificador = codBarra.Substring((codBarra.Length - 1), 1);
                    string strCalculo = Draberix.Functions.Utils.CodBarra.getDigitoVerificador(codEan);

                    if (digVerificador == strCalculo)
                    {
                        return codBarra;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Returns true only when the CST for the chosen tax is filled, an input object was built,
        /// and Calcular returned no message. An empty CST returns false with msgErro empty and the
        /// product untouched.
        /// </summary>
        public static bool CalculaPisCofins(ref Produto prod, EnmTributo tributo, out string msgErro)
        {
            bool retorno = false;
            msgErro = "";
            List<string> msgErroTmp = new List<string>();
            // cria objetos de negócios necessários
            ExceptionHandler excHandler = new ExceptionHandler();
            // A new business object is created on each call and works against the server database,
            // bsPdv.dbServer.
            BsPisCofins bsPisCofins = new BsPisCofins(excHandler, bsPdv.dbServer);

            // faz cálculo do Pis
            try
            {
                MdPisCofins inf = null;
                var codCst = tributo == EnmTributo.Pis ? prod.produto.Tributacao.CodCstPis : prod.produto.Tributacao.CodCstCofins;
                if (!String.IsNullOrEmpty(codCst))
                {
                    // Messages collected by CarregaPisCofins go into msgErroTmp; they do not reach
                    // msgErro.
                    inf = CarregaPisCofins(bsPisCofins, prod, prod.VlrLiquidoTotal, tributo, out msgErroTmp);
                }
                if (inf != null)
                {
                    string msgErroPis = "";
                    MdPisCofins info = bsPisCofins.Calcular(inf, tributo, out msgErroPis);

                    // A calculation message is appended after a newline, so msgErro starts with
                    // "\n" when it is not empty.
                    if (!String.IsNullOrEmpty(msgErroPis))
                    {
                        msgErro += "\n" + msgErroPis;
                    }
                    else
                    {
                        retorno = true;
                    }
                    // The base is written even when Calcular failed. It comes from the input
                    // object, which CarregaPisCofins set to prod.VlrLiquidoTotal, and falls back
                    // to zero if absent.
                    if (tributo == EnmTributo.Pis)
                    {
                        prod.produto.Tributacao.VlrBaseCalcPis = (inf?.Tributo?.VlrBase).GetValueOrDefault();
                    }
                    else if (tributo == EnmTributo.Cofins)
                    {
                        prod.produto.Tributacao.VlrBaseCalcCofins = (inf?.Tributo?.VlrBase).GetValueOrDefault();
                    }

                    // atribui valores obtidos no objeto do item
                    if (retorno)
                    {
                        // Only after success are the CST, revenue nature, rate, base and tax value
                        // copied from the calculated result into the fields for the chosen tax.
                        if (tributo == EnmTributo.Pis)
                        {
                            prod.produto.Tributacao.CodCstPis = info.CST.Codigo;
                            prod.produto.Tributacao.CodNaturezaReceitaPis = info.NaturezaReceita.Codigo;
                            prod.produto.Tributacao.PercAliquotaPis = info.Tributo.Aliquota.PercAliquota;
                            prod.produto.Tributacao.VlrBaseCalcPis = info.Tributo.VlrBase;
                            prod.produto.Tributacao.VlrAliqPis = info.Tributo.VlrTributo;
                        }
                        else if (tributo == EnmTributo.Cofins)
                        {
                            prod.produto.Tributacao.CodCstCofins = info.CST.Codigo;
                            prod.produto.Tributacao.CodNaturezaReceitaCofins = info.NaturezaReceita.Codigo;
                            prod.produto.Tributacao.PercAliquotaCofins = info.Tributo.Aliquota.PercAliquota;
                            prod.produto.Tributacao.VlrBaseCalcCofins = info.Tributo.VlrBase;
                            prod.produto.Tributacao.VlrAliqCofins = info.Tributo.VlrTributo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The tax name is uppercased into the message, so EnmTributo.Pis yields "Erro ao
                // calcular as informações de PIS. " followed by the exception text.
                msgErro = "Erro ao calcular as informações de " + tributo.ToString().ToUpper() + ". " + ex.Message;
                GravaLogInfo(ex.Message + " " + msgErro);
                return false;
            }

            return retorno;
        }

        /// <summary>
        /// Carrega as informações base para cálculo do Pis e Cofins, separados por CST
        /// </summary>
        /// <param name="bsPisCofins">Instância de BsPisCofins.</param>
        /// <param name="item">Item que será usado para efetuar o cálculo.</param>
        /// <param name="VlrLiquidoTotal">Valor líquido total do item (l_preco - desconto).</param>
        /// <param name="tributo">Indica se os valores a serem carregados são de Pis ou Cofins.</param>
        /// <param name="msgErro">Retorna alguma possível mensagem de erro caso aconteça.</param>
        /// <returns>Informações preenchidas de Pis ou Cofins.</returns>
        private static MdPisCofins CarregaPisCofins(BsPisCofins bsPisCofins, Produto item, decimal VlrLiquidoTotal, EnmTributo tributo, out List<string> msgErro)
        {
            // Each lookup's message is added to msgErro, but loading goes on, so a partly filled
            // object can be returned. On an exception an empty MdPisCofins is returned, never
            // null, so CalculaPisCofins still calls Calcular with it.
            msgErro = new List<string>();
            try
            {
                // declara variaveis
                string msgErroPisCofins;

                // cria objeto de PisCofins
                MdPisCofins retorno = new MdPisCofins();

                // carrega o CST selecionado
                var codCst = tributo == EnmTributo.Pis ? item.produto.Tributacao.CodCstPis : item.produto.Tributacao.CodCstCofins;
                if (!String.IsNullOrEmpty(codCst))
                {
                    // The CST is loaded before the revenue nature because CarregaNaturezaReceita
                    // receives retorno.CST.
                    retorno.CST = bsPisCofins.CarregaCST(codCst, tributo, out msgErroPisCofins);
                    if (!String.IsNullOrEmpty(msgErroPisCofins))
                    {
                        msgErro.Add(msgErroPisCofins);
                    }
                }
                else
                {
                    retorno.CST = new MdCstPisCofins();
                }
                // inicializa a natureza e o tipo de crédito
                retorno.NaturezaCredito = new MdNaturezaCreditoPisCofins();
                retorno.TipoCredito = new MdTipoCreditoPisCofins();

                // se foi informada natureza de receita, carrega
                var codNatureza = tributo == EnmTributo.Pis ? item.produto.Tributacao.CodNaturezaReceitaPis : item.produto.Tributacao.CodNaturezaReceitaCofins;
                if (!String.IsNullOrEmpty(codNatureza))
                {
                    retorno.NaturezaReceita = bsPisCofins.CarregaNaturezaReceita(retorno.CST, codNatureza, tributo, out msgErroPisCofins);
                    if (!String.IsNullOrEmpty(msgErroPisCofins))
                    {
                        msgErro.Add(msgErroPisCofins);
                    }
                }
                else
                {
                    retorno.NaturezaReceita = new MdNaturezaReceitaPisCofins();
                }

                // carrega os tributos associados ao Pis Atual
                retorno.Tributo = new MdTributo();
                // The base is the value passed in, not a value read from the item.
                retorno.Tributo.VlrBase = VlrLiquidoTotal;
                var idAliq = tributo == EnmTributo.Pis ? item.produto.Tributacao.IdAliquotaPis : item.produto.Tributacao.IdAliquotaCofins;
                // The rate is looked up by the rate id for the chosen tax, whether or not a CST or
                // nature was found.
                retorno.Tributo.Aliquota = bsPisCofins.CarregaAliquotaPisCofins(idAliq, tributo, out msgErroPisCofins);
                if (!String.IsNullOrEmpty(msgErroPisCofins))
                {
                    msgErro.Add(msgErroPisCofins);
                }
                // retorna
                return retorno;
            }
            catch (Exception ex)
            {
                msgErro = new List<string> { "Erro ao carregar as informações de " + tributo.ToString().ToUpper() + ". " + ex.Message };
                GravaLogInfo(ex.Message + " " + string.Join(" ", msgErro));
                return new MdPisCofins();
            }
        }

        /// <summary>
        /// Metodo que monta a lista a ser impressa em equipamentos dual
        /// </summary>
        /// <param name="listImp"> Atual lista com os valores preenchidos</param>
        /// <param name="Texto"> Linhas de texto a serem impressas</param>
        /// <param name="observacaoCupom"> Indica se o texto a ser impresso deve ter a fonte padrão</param>
        /// <param name="negrito"> Indica se o texto a ser impressso deve ter a fonte em negrito</param>
        /// <param name="condensado"> Indica se o texto a ser impresso deve ser impresso em fonte condensada</param>
        /// <param name="acionaGuilhotina"> Indica se a guilhotina deve ser acionada após a impressão</param>
        /// <returns> Lista com as impressoes da fila</returns>
        public static System.Collections.Generic.List<TextoDual> MontaImpressao(System.Collections.Generic.List<TextoDual> listImp, System.Collections.Generic.List<string> Texto, bool observacaoCupom = false, bool negrito = false, bool condensado = false, bool acionaGuilhotina = false)
        {
            // When the shared list is null, both bsPdv.ListImpDual and the listImp argument are
            // replaced by new lists. Items the caller passed are then dropped, and the returned
            // list is a separate object from the shared one.
            if (bsPdv.ListImpDual.IsNull()) // Inicializa a lista de impressão
            {
                bsPdv.ListImpDual = new System.Collections.Generic.List<TextoDual>();
                listImp = new System.Collections.Generic.List<TextoDual>();
            }
            // Without a dual printer, the list is returned as received.
            if (bsPdv.Pdv.UsaDual)
            {
                // For the TC650 driver, the observation, bold and cut flags are forced off before
                // the lines are built.
                if (bsPdv.DUALBLO.It_ecnf is TC650)
                {
                    observacaoCupom = false;
                    negrito = false;
                    acionaGuilhotina = false;
                }
                int cont = 0;
                if (Texto.Count > 0)
                {
                    foreach (string linha in Texto)
                    {
                        cont++;
                        TextoDual texto = new TextoDual();
                        // Every line gets "\n" except the last one, unless the driver is BEMA25,
                        // where the last line gets one too. For example, ["A","B"] becomes "A\n"
                        // and "B".
                        if(cont == Texto.Count && !(bsPdv.DUALBLO.It_ecnf is Draberix.Automacao.Dual.Bematech2500.BEMA25)) //é guardado o texto na variavel texto do tipo TextoDual para que posterioemente seja chamado o metodo de impressão da DLL
                            texto.Texto = linha;
                        else
                            texto.Texto = linha + "\n"; //é guardado o texto na variavel texto do tipo TextoDual para que posterioemente seja chamado o metodo de impressão da DLL
                        // The "senha: " test runs on the text after the newline is added. A
                        // password line in coupon notes takes the default font over condensed or
                        // medium size.
                        if((texto.Texto.Contains("senha: ") & observacaoCupom))//linhas de senha em observações do cupom usam a fonte padrão
                            texto.Tamanho = TamanhoTextoDual.FontePadrao;
                        else if (condensado)
                                texto.Tamanho = TamanhoTextoDual.TamanhoP;
                        else
                                texto.Tamanho = TamanhoTextoDual.TamanhoM;
                        if (negrito)
                            texto.EstiloFonte = EstiloFonteTextoDual.Negrito;

                        // One TextoDual is added per input line, in order; an empty Texto list
                        // adds nothing.
                        listImp.Add(texto);//guarda um texto por vez na listImp
                    }
                }
            }
            return listImp;
        }

        /// <summary>
        /// Metodo que imprime na impressora Dual
        /// </summary>
        /// <param name="listImp">Lista de texto a ser impressa</param>
        /// <param name="acionaGuilhotina">Indica se a guilhotina deve ser acionada ao termino da impressão</param>
        /// <returns></returns>
        public static RetornoDual Imprimir(System.Collections.Generic.List<TextoDual> listImp, bool acionaGuilhotina = false)
        {
            // When the dual printer is off, a new RetornoDual is returned without printing.
            RetornoDual retorno = new RetornoDual();
            if (bsPdv.Pdv.UsaDual)
            {
                // The cut sequence is appended to the list only for models outside the listed set.
                // The listed models are cut by a separate call after printing instead.
                if ((bsPdv.Pdv.ItDual != "DRGEN" & bsPdv.Pdv.MarcaDual != "BEMATECH" & bsPdv.Pdv.ItDual != "EMULADOR" & bsPdv.Pdv.ItDual != "TC825" & bsPdv.Pdv.ItDual != "DR7NFESCPOS" & bsPdv.Pdv.ItDual != "BMMP4200") & acionaGuilhotina) //Verifica se é possivel acionar a guilhotina
                {
                    TextoDual texto = new TextoDual();
                    texto.Tamanho = TamanhoTextoDual.TamanhoM;
                    texto.EstiloFonte = EstiloFonteTextoDual.Normal;
                    // Apart from the two listed brands and the TC650 and ESCPOS drivers, one raw
                    // control-character sequence is appended. TC650 and ESCPOS get a different
                    // two-character sequence, and the two listed brands get none here.
                    if (bsPdv.Pdv.MarcaDual != "DIMEP" && bsPdv.Pdv.MarcaDual != "SWEDA" && bsPdv.Pdv.ItDual != "TC650" && bsPdv.Pdv.ItDual != "ESCPOS")
                    {
                        texto.Texto = Convert.ToChar(29) + "" + Convert.ToChar(86) + Convert.ToChar(0);
                        listImp.Add(texto);
                    }
                    if (bsPdv.Pdv.ItDual == "TC650" || bsPdv.Pdv.ItDual == "ESCPOS")
                    {
                        texto.Texto = Convert.ToChar(27) + "" + Convert.ToChar(109);
                        listImp.Add(texto);
                    }
                }
                bool continuaImpressao = true;
                // For EGI7, a leading "\n" item is removed and a single "\n" is printed on its own
                // first. That call's result is then replaced by the result of the list print.
                if (bsPdv.Pdv.ItDual == "EGI7")
                {
                    if (listImp.FirstOrDefault()?.Texto == "\n") //O primeiro item da lista deve ser diferente de \n
                    {
                        listImp.RemoveAt(0);
                    }
                    retorno = bsPdv.DUALBLO.It_ecnf.ImprimeTexto(new TextoDual() { Texto = "\n", EstiloFonte = EstiloFonteTextoDual.Normal, Tamanho = TamanhoTextoDual.TamanhoM}); //O primeiro \n a ser impresso é feito em separado
                }
                if (continuaImpressao)
                {
                    retorno = bsPdv.DUALBLO.It_ecnf.ImprimeTexto(listImp); //Manda iprimir a lista recebida
                    // Models that skipped the appended sequence above, plus one of the listed
                    // brands, get the hardware cut after the text; its return value is not
                    // checked.
                    if ((bsPdv.Pdv.ItDual == "DRGEN" || bsPdv.Pdv.MarcaDual == "BEMATECH" || bsPdv.Pdv.ItDual == "EMULADOR" || bsPdv.Pdv.ItDual == "TC825" || bsPdv.Pdv.MarcaDual == "DIMEP" || bsPdv.Pdv.ItDual == "DR7NFESCPOS" || bsPdv.Pdv.ItDual == "BMMP4200") & acionaGuilhotina) bsPdv.DUALBLO.It_ecnf.AcionaGuilhotina();
                }
                // Any code other than 1 shows a notice on the keyboard and the error screen, and
                // logs the errors.
                if (retorno.Retorno.Codigo != 1)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, retorno.Erros);
                    GravaLogInfo("A função retornou erro: bsPdv.DUALBLO.It_ecnf.ImprimeTexto " + retorno.Erros?.ToString());
                }
                // The shared list is reset whatever the result; the listImp argument itself is not
                // cleared.
                bsPdv.ListImpDual = new System.Collections.Generic.List<TextoDual>();//Esvazia a lista de impressão
            }
            return retorno;
        }

        /// <summary>
        /// Appends blank entries to the given list and returns that same list. The count is
        /// NumLinhaEspDual, or 5 when that is zero or negative; nothing is added for the PRTGEN
        /// driver. The three listed brands get "\n" entries, the others empty strings, which
        /// MontaImpressao later ends with "\n".
        /// </summary>
        public static List<string> AvancoLinhasDual(List<string> linhas)
        {
            if (bsPdv.Pdv.ItDual != "PRTGEN")
            {
                int numlinhas = bsPdv.Pdv.NumLinhaEspDual > 0 ? bsPdv.Pdv.NumLinhaEspDual : 5;
                for (int n = 0; n < numlinhas; n++)
                {
                    if (bsPdv.Pdv.MarcaDual == "DIMEP" || bsPdv.Pdv.MarcaDual == "DARUMAESCPOS" || bsPdv.Pdv.MarcaDual == "BEMATECHESCPOS")
                    {
                        linhas.Add("\n");
                    }
                    else
                    {
                        linhas.Add("");
                    }
                }
            }
            return linhas;
        }

        public static List<string> CabecalhoNF(bool condensado)
        {
            var dsEmpresa = bsPdv.Empresa;
            List<string> lCabecalho = new List<string>();
            // The width comes from the dual printer's small font when condensado is set, otherwise
            // from its normal font; it is 0 without a dual printer.
            int qtdCaracter = bsPdv.Pdv.UsaDual ? condensado ? bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena : bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal : 0;
            // With no custom header, six lines are built: the trade name, the corporate name,
            // street and number, district with city and UF, CNPJ with IE, and a dash line. Each
            // line goes through FillRL with the width. A null MsgCabecalhoNf makes Trim throw.
            if (bsPdv.Parametros.MsgCabecalhoNf.Trim().IsNullOrEmpty())
            {
                lCabecalho.Add(dsEmpresa.Fantasia.FillRL(' ', qtdCaracter));
                lCabecalho.Add(dsEmpresa.RazaoSocial.FillRL(' ', qtdCaracter));
                lCabecalho.Add((dsEmpresa.Logradouro + ", " + dsEmpresa.NumeroEndereco).FillRL(' ', qtdCaracter));
                lCabecalho.Add((dsEmpresa.Bairro + " - " + dsEmpresa.Municipio + "/" + dsEmpresa.UF).FillRL(' ', qtdCaracter));
                lCabecalho.Add(("CNPJ: " + dsEmpresa.Cnpj + "  IE: " + dsEmpresa.IE).FillRL(' ', qtdCaracter));
                lCabecalho.Add("".FillRL('-', qtdCaracter));
            }
            else
            {
                // A custom header is added as a single entry without FillRL, followed by the same
                // dash line.
                lCabecalho.Add(bsPdv.Parametros.MsgCabecalhoNf);
                lCabecalho.Add("".FillRL('-', qtdCaracter));
            }
            return lCabecalho;
        }

        /// <summary>
        /// Builds a compact header where the name with CNPJ and the full address each take one line
        /// when they fit in tamanho. For example, with tamanho 48, a 55-character name-and-CNPJ
        /// line is split into a name line and a CNPJ line.
        /// </summary>
        public static List<string> CabecalhoNFSintetico(int tamanho)
        {
            var dsEmpresa = bsPdv.Empresa;
            List<string> lCabecalho = new List<string>();
            if (bsPdv.Parametros.MsgCabecalhoNf.Trim().IsNullOrEmpty())
            {
                string campo1 = dsEmpresa.RazaoSocial + " CNPJ: " + dsEmpresa.Cnpj;
                string campo2 = dsEmpresa.Logradouro + ", " + dsEmpresa.NumeroEndereco + ", " + dsEmpresa.Bairro + " - " + dsEmpresa.Municipio + "/" + dsEmpresa.UF;
                if (campo1.Length > tamanho)
                {
                    lCabecalho.Add(dsEmpresa.RazaoSocial.FillRL(' ', tamanho));
                    lCabecalho.Add(("CNPJ: " + dsEmpresa.Cnpj).FillRL(' ', tamanho));
                }
                else
                {
                    lCabecalho.Add((campo1).FillRL(' ', tamanho));
                }

                // The address is split the same way, into street with number, then district with
                // city and UF.
                if (campo2.Length > tamanho)
                {
                    lCabecalho.Add((dsEmpresa.Logradouro + ", " + dsEmpresa.NumeroEndereco).FillRL(' ', tamanho));
                    lCabecalho.Add((dsEmpresa.Bairro + " - " + dsEmpresa.Municipio + "/" + dsEmpresa.UF).FillRL(' ', tamanho));
                }
                else
                {
                    lCabecalho.Add((campo2).FillRL(' ', tamanho));
                }

            }
            else
            {
                // A custom header is returned alone, with no separator line, unlike CabecalhoNF.
                lCabecalho.Add(bsPdv.Parametros.MsgCabecalhoNf);
            }
            return lCabecalho;
        }
    }
}
