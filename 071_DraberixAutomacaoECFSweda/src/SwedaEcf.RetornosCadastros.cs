/*
 * Validates sale input and reads the fiscal printer's registers and settings, turning each driver
 * status code into a RetornoIF with a main message, warnings and errors. Each public reader first
 * calls EstruturaPastas(true, "Sweda"), then makes its Convecf calls, and finally calls
 * EstruturaPastas(false, "Sweda") after the try/catch, so the closing call runs on both paths. A
 * reader hands its driver status to TrataRetorno and parses the returned text only when
 * Retorno.Codigo is 1. Any exception becomes message 2 carrying that exception. The payment method
 * and non-fiscal totalizer name lists are cached in fields and loaded on first use by the
 * validators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Draberix.Automacao.ECF.Sweda.Drivers;

namespace Draberix.Automacao.ECF.Sweda
{
    public partial class SwedaEcf : ECF, IECF
    {
        #region Validating Methods

        /// <summary>
        /// Checks that code, description and unit are filled in, then fits them for printing. Only
        /// the first blank field is reported, because the checks form an else-if chain, and text
        /// made only of spaces counts as blank. With no errors, ValidaDescrItem rewrites all three
        /// fields in place using the configured line widths and the item's rate, quantity and
        /// price. A description still longer than 29 characters is passed to
        /// ECF_AumentaDescricaoItem, and a result of 1 cuts it to 38 characters. For example, a
        /// 45-character description becomes its first 38. Retorno ends as message 1 only on this
        /// success path.
        /// </summary>
        private static RetornoIF ValidaCodDescUnd(ref string cod, ref string desc, ref string und, string aliquota, string qtde, string vlrUnitario, SwedaEcfConfig configuracao)
        {
            var retValidaItem = new RetornoIF();
            retValidaItem.Retorno = RetornoIF.RetornaMensagem(0);
            var labelAumenta = 0;

            if (cod.Trim().IsNullOrEmpty())
                retValidaItem.Erros.Add(RetornoIF.RetornaMensagem(131));

            else if (desc.Trim().IsNullOrEmpty())
                retValidaItem.Erros.Add(RetornoIF.RetornaMensagem(132));

            else if (und.Trim().IsNullOrEmpty())
                retValidaItem.Erros.Add(RetornoIF.RetornaMensagem(221));

            // Descriptions longer than this length go through the driver's extended description
            // call.
            var temp1 = 29;

            if (retValidaItem.Erros.Count == 0)
            {
                ValidaDescrItem(configuracao.TamanhoMaxLinha, configuracao.TamMaxDesc1Linha, aliquota, qtde, vlrUnitario, ref cod, ref desc, ref und);

                if (desc.Length > temp1)
                {
                    labelAumenta = Convecf.ECF_AumentaDescricaoItem(desc);

                    if (labelAumenta == 1)
                    {
                        desc = (desc.Length > 38) 
                                    ? desc.Substring(0, 38) : desc;
                    }
                }
                retValidaItem.Retorno = RetornoIF.RetornaMensagem(1);
            }

            return retValidaItem;
        }

        /// <summary>
        /// Builds the discount or surcharge text that is sent to the printer. The value is first
        /// formatted by AsString, so the out text is set even when validation fails. A negative
        /// value adds error 246.
        /// </summary>
        private RetornoIF ValidaDescAcres(decimal valorDescAcres, string iad, out string strVlrDescAcres)
        {
            var retVal = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(0) };

            strVlrDescAcres = valorDescAcres.AsString();

            if (valorDescAcres < 0)
                retVal.Erros.Add(RetornoIF.RetornaMensagem(246));

            // In the percentage modes "D%" and "A%", values above 99 are rejected. Otherwise
            // ValidaValorAcresDesc produces both the result and the formatted text, and values
            // below 10 get a leading zero. For example, 5 becomes "0" followed by its formatted
            // text.
            if (iad.Equals("D%") || iad.Equals("A%"))
            {
                if (valorDescAcres > 99)
                    retVal.Erros.Add(RetornoIF.RetornaMensagem(140));
                else
                {
                    retVal = ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
                    if (valorDescAcres < 10)
                        strVlrDescAcres = "0" + strVlrDescAcres;
                }
            }
            else
            {
                retVal = ValidaValorAcresDesc(valorDescAcres, out strVlrDescAcres);
            }

            return retVal;
        }

        /// <summary>
        /// Turns a 1-based payment method index into its name, loading the FormasPagamento cache
        /// from the printer the first time it is needed. A value of zero or less is treated as 1.
        /// </summary>
        private RetornoIF ValidaFPGTO(int idxFpgto, out string fpgto)
        {
            var retVal = new RetornoIF();
            retVal.Retorno = RetornoIF.RetornaMensagem(0);

            if (FormasPagamento == null)
            {
                LeCadastroFormasPagto(out FormasPagamento);
            }

            if (idxFpgto <= 0)
                idxFpgto = 1;

            // The empty first entry moves the names one position up, so index 1 selects
            // FormasPagamento[0]. For example, idxFpgto 3 returns FormasPagamento[2].
            var auxList = new List<string>();
            auxList.Add("");
            auxList.AddRange(FormasPagamento.ToList());

            fpgto = auxList[idxFpgto];

            // An empty name, either at a slot with no payment method or at the padding slot, gives
            // error 13 and leaves Retorno as message 0.
            if (string.IsNullOrEmpty(fpgto))
            {
                retVal.Erros.Add(RetornoIF.RetornaMensagem(13));
                return retVal;
            }

            retVal.Retorno = RetornoIF.RetornaMensagem(1);
            return retVal;
        }

        /// <summary>
        /// Checks an item index before it is used, for example in an item cancellation. The index
        /// must be positive and its decimal text no longer than maxLength. For example, with
        /// maxLength 3 the value 1000 fails with error 80. A valid index is then compared with the
        /// last item sold, as reported by the printer.
        /// </summary>
        private RetornoIF ValidaIndice(int indice, int maxLength, out string strIndice)
        {
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            strIndice = indice.AsString();

            if (strIndice.Length > maxLength || indice <= 0)
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(80));
            }
            else
            {
                int flag;
                var indiceCancel = new string(' ', 3);
                var indText = new StringBuilder(4);

                flag = Convecf.ECF_UltimoItemVendido(indText);

                // This replaces the RetornoIF built above. From here on, the driver's status
                // decides Retorno.
                TrataRetorno(flag, out retorno);
                indiceCancel = indText.ToString();

                if (retorno.Retorno.Codigo == 1)
                {
                    // An index beyond the last sold item is rejected. For example, if the last
                    // item is 5, an index of 7 adds error 134 and sets Retorno back to message 0.
                    if (indice > indiceCancel.ToInt32())
                    {
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(134));
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Finds a non-fiscal totalizer by name, ignoring case, and returns its 1-based position as
        /// text. idxTnf stays "-1" on every failure. The name list is read from the printer on
        /// first use and kept in the totalizadoresNaoFiscais field.
        /// </summary>
        private RetornoIF validaTnf(string tnf, out string idxTnf)
        {
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            tnf = tnf.AsString();
            idxTnf = "-1";

            if (tnf == "" || tnf == null)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(170));
            }
            else
            {
                if (totalizadoresNaoFiscais == null)
                {
                    var retLeitura = LeCadastroTotalizadoresNaoFiscais(out totalizadoresNaoFiscais);
                    if (retLeitura.Retorno.Codigo != 1)
                    {
                        // Clearing the cache after a failed read makes the next call ask the
                        // printer again.
                        totalizadoresNaoFiscais = null;
                        return retLeitura;
                    }
                }

                int indice = totalizadoresNaoFiscais.ToList().FindIndex(p => p.Equals(tnf, StringComparison.OrdinalIgnoreCase));

                // A fresh result is built because the cache read above may have replaced nothing,
                // but the outcome must now depend only on the lookup.
                retorno = new RetornoIF();
                retorno.Retorno = RetornoIF.RetornaMensagem(0);

                if (indice == -1)
                {
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(170));
                }
                else if (tnf.ToUpper() == "SANGRIA" || tnf.ToUpper() == "SUPRIMENTO")
                    retorno.Erros.Add(RetornoIF.RetornaMensagem(178));
                else
                {
                    // The position is converted to 1-based numbering. For example, a match at list
                    // position 0 gives "1".
                    idxTnf = (indice + 1).ToString();
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                }
            }
            return retorno;
        }

        #endregion

        #region Metodos Implementados

        /// <summary>
        /// Maps a driver status into a RetornoIF. Status 1 sets Retorno to RetornaErro(1). Status
        /// -11 adds only warning 1. Status -27 adds only warning 2, and only when the printer's
        /// message is "Papel acabando." In those two warning-only cases Retorno stays message 0 and
        /// no error is added. Every other status, including -27 with any other printer message,
        /// adds warning 3 and the error from RetornaErro. The int result is always 0; callers in
        /// this file use only the out parameter.
        /// </summary>
        public int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);

            if (numRetorno == -11)
            {
                retorno.Aviso = RetornaAviso(1);
            }
            else if (numRetorno == -27 &&
                        RetornoImpressora().Mensagem == "Papel acabando.")
            {
                retorno.Aviso = RetornaAviso(2);
            }
            else if (numRetorno == 1)
            {
                retorno.Retorno = RetornaErro(numRetorno);
            }
            else
            {
                retorno.Aviso = RetornaAviso(3);
                retorno.Erros.Add(RetornaErro(numRetorno));
            }
            return 0;
        }

        /// <summary>
        /// Translates a driver status into a message. Statuses 0 and -27 ask the printer for its
        /// current message through RetornoImpressora, so they cost an extra printer query. Any
        /// status not listed returns an empty MensagemIF.
        /// </summary>
        public MensagemIF RetornaErro(int numErro)
        {
            var msgRet = new MensagemIF();

            switch (numErro)
            {
                case 0:
                    {
                        msgRet = RetornoImpressora();
                        break;
                    }
                case 1:
                    {
                        msgRet = RetornoIF.RetornaMensagem(1);
                        break;
                    }
                case -1:
                    {
                        msgRet = RetornoIF.RetornaMensagem(0);
                        break;
                    }
                case -2:
                    {
                        msgRet = RetornoIF.RetornaMensagem(3);
                        break;
                    }
                case -3:
                    {
                        msgRet = RetornoIF.RetornaMensagem(30);
                        break;
                    }
                case -6:
                    {
                        msgRet = RetornoIF.RetornaMensagem(350);
                        break;
                    }
                case -8:
                    {
                        msgRet = RetornoIF.RetornaMensagem(25);
                        break;
                    }
                case -24:
                    {
                        msgRet = RetornoIF.RetornaMensagem(13);
                        break;
                    }
                case -27:
                    {
                        msgRet = RetornoImpressora();
                        break;
                    }
                case -30:
                    {
                        msgRet = RetornoIF.RetornaMensagem(54);
                        break;
                    }
                case -36:
                    {
                        msgRet = RetornoIF.RetornaMensagem(233);
                        break;
                    }
            }
            return msgRet;
        }

        /// <summary>
        /// Any number other than 1 or 2 gives message 250.
        /// </summary>
        public MensagemIF RetornaAviso(int numAviso)
        {
            var msgAviso = new MensagemIF();

            if (numAviso == 1)
            {
                msgAviso = RetornoIF.RetornaMensagem(118);
            }
            else if (numAviso == 2)
            {
                msgAviso = RetornoIF.RetornaMensagem(251); //alerta sobre papel acabando
            }
            else
            {
                msgAviso = RetornoIF.RetornaMensagem(250); //erro com aviso
            }
            return msgAviso;
        }

        /// <summary>
        /// Only 0 and 1 are mapped. Any other number returns an empty MensagemIF.
        /// </summary>
        public MensagemIF RetornaMetodo(int numMetodo)
        {
            var msgMetodo = new MensagemIF();

            switch (numMetodo)
            {
                case 0:
                    {
                        msgMetodo = RetornoIF.RetornaMensagem(0);
                        break;
                    }
                case 1:
                    {
                        msgMetodo = RetornoIF.RetornaMensagem(1);
                        break;
                    }
            }
            return msgMetodo;
        }

        /// <summary>
        /// Gathers the printer's identity: serial numbers, cash register number, brand, model, type
        /// and firmware version, plus the company registration from LeCadastroEmpresa. Each driver
        /// call stores its status in retA, so TrataRetorno sees only the firmware version call's
        /// status. Its result also replaces the one returned by LeCadastroEmpresa.
        /// </summary>
        public RetornoIF LeInformacaoIF(out InformacaoIF infoIF)
        {
            infoIF = new InformacaoIF();
            var retA = 0;
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, "Sweda");

            try
            {
                var numsf = new StringBuilder(20);
                var numsm = new StringBuilder(20);
                var ncaixa = new StringBuilder(4);
                var tip = new StringBuilder(7);
                var mar = new StringBuilder(15);
                var mod = new StringBuilder(20);
                var vers = new StringBuilder(6);
                var emp = new EmpresaIF();

                retA = Convecf.ECF_NumeroSerieMFD(numsf);
                retA = Convecf.ECF_NumeroSerieMemoriaMFD(numsm);
                retA = Convecf.ECF_NumeroCaixa(ncaixa);
                retA = Convecf.ECF_MarcaModeloTipoImpressoraMFD(mar, mod, tip);
                retA = Convecf.ECF_VersaoFirmwareMFD(vers);

                infoIF.Marca = mar.ToString().Trim();
                infoIF.Modelo = mod.ToString().Trim();
                infoIF.Tipo = tip.ToString().Trim();
                infoIF.NumFabricacao = numsf.ToString();
                infoIF.NumSerieMfd = numsm.ToString();
                infoIF.VersaoSbGravado = vers.ToString();
                // ToInt32 is applied to the trimmed cash register number, because the driver fills
                // a fixed 4-character buffer.
                infoIF.NumEcf = ncaixa.ToString().Trim().ToInt32();

                retorno = LeCadastroEmpresa(out emp);
                infoIF.Empresa = emp;

                TrataRetorno(retA, out retorno);
            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");

            return retorno;
        }

        /// <summary>
        /// Builds the company record from two sources. The tax IDs and store number come from the
        /// printer. The company name and trade name come from lines of the fixed INI file. Retorno
        /// is set to message 1 before any call, and the driver statuses are never checked, so only
        /// an exception changes the outcome. Every other reader in this file also calls
        /// EstruturaPastas(true, ...), but this one does it inside its own try block.
        /// </summary>
        public RetornoIF LeCadastroEmpresa(out EmpresaIF empresa)
        {
            empresa = new EmpresaIF();
            var retorno = new RetornoIF();

            try
            {
                EstruturaPastas(true, "Sweda");
                retorno.Retorno = RetornoIF.RetornaMensagem(1);

                var tCNPJ = new StringBuilder();
                var tIM = new StringBuilder();
                var tIE = new StringBuilder();
                string razaoSocialTemp = null;
                string fantasiaTemp = null;

                var tLoja = new StringBuilder();

                Convecf.ECF_CNPJMFD(tCNPJ);
                Convecf.ECF_InscricaoMunicipalMFD(tIM);
                Convecf.ECF_InscricaoEstadualMFD(tIE);
                Convecf.ECF_NumeroLoja(tLoja);

                var pathIni = @"C:\SWEDA\CONFIGURACAO.ini";
                var fileReader = new StreamReader(pathIni, System.Text.Encoding.Default);
                string line = "";
                var totalLinhas = new List<string>();
                var count = 0;

                // Each line is kept with its zero-based number and ": " in front. The searches
                // below use Contains, so this prefix does not affect them.
                while ((line = fileReader.ReadLine()) != null)
                {
                    totalLinhas.Add(count + ": " + line);
                    count++;
                }
                fileReader.Close();
                // First try for the company name: take the text after the first double quote on a
                // line containing "SOCIAL: <". From that text, Remove drops the four characters
                // just before the last character. For example, in a 10-character value it removes
                // positions 5 to 8 and keeps position 9.
                razaoSocialTemp = totalLinhas.Find(y => y.Contains("SOCIAL: <")).RightOf('\"');
                
                if(razaoSocialTemp != null && razaoSocialTemp!="")
                    empresa.RazaoSocial = razaoSocialTemp.Remove(razaoSocialTemp.Length - 5, 4).Trim();

                // Fallback when the first form gives nothing: on a line containing "SOCIAL:", drop
                // only the final character after the quote.
                if(razaoSocialTemp == null || razaoSocialTemp=="")
                {
                    razaoSocialTemp = totalLinhas.Find(y => y.Contains("SOCIAL:")).RightOf('\"');
                    if(razaoSocialTemp != null && razaoSocialTemp!="")
                        empresa.RazaoSocial = razaoSocialTemp.Remove(razaoSocialTemp.Length - 1, 1).Trim();
                }

                // The trade name is read the same way, in two tries. The keys "FATASIA: <" and
                // "FATASIA: " are matched exactly as spelled.
                fantasiaTemp = totalLinhas.Find(y => y.Contains("FATASIA: <")).RightOf('\"');
                
                if(fantasiaTemp!=null && fantasiaTemp != "")
                    empresa.Fantasia = fantasiaTemp.Remove(fantasiaTemp.Length - 5, 4).Trim();

                if(fantasiaTemp == null || fantasiaTemp == "")
                {
                    fantasiaTemp = totalLinhas.Find(y => y.Contains("FATASIA: ")).RightOf('\"');
                    if(fantasiaTemp!=null && fantasiaTemp != "")
                        empresa.Fantasia = fantasiaTemp.Remove(fantasiaTemp.Length - 1, 1).Trim();
                }

                var loja = 0;
                
                loja = tLoja.ToString().ToInt32();

                empresa.Cnpj = tCNPJ.ToString().Trim();
                empresa.IE = tIE.ToString().Trim();
                empresa.IM = tIM.ToString().Trim();
                empresa.NumLoja = loja;

            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");

            return retorno;
        }
        
        /// <summary>
        /// Reads the tax rate table from the printer as comma-separated text. It then splits the
        /// entries into ICMS rates (marked 'T') and ISSQN rates (marked 'S') and fills AliquotasIF
        /// from them. The final result passes through ConverteRetornoStatusEmRetornoPadrao.
        /// </summary>
        public RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas)
        {
            aliquotas = new AliquotasIF();
            var retA = 0;
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            
            try
            {
                EstruturaPastas(true, "Sweda");

                var tAliq = new StringBuilder(300);
                retA = Convecf.ECF_LerAliquotasComIndice(tAliq);
                TrataRetorno(retA, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    var ListaAliquotasTratada = new List<string>(28);
                    var ListaAliquotasICMS = new List<string>();
                    var ListaAliquotasISSQN = new List<string>();
 
                    var ListaAliquotasSWCV = tAliq.ToString().Split(',');
                    
                    // Pega todas as aliquotas sem a quantidade de caracteres
                    for (int i = 0; i < 30; i++)
                    {
                        // Exactly the first 30 fields are read. With fewer fields, the index
                        // throws, and the catch turns that into error 2.
                        ListaAliquotasTratada.Add(ListaAliquotasSWCV[i].Trim());
                    }

                    // filtra as aliquotas de ICMS
                    ListaAliquotasICMS = SeparaLista(ListaAliquotasTratada, 'T');

                    // filtra as aliquotas de ISSQN
                    ListaAliquotasISSQN = SeparaLista(ListaAliquotasTratada, 'S');

                    // passa os dados para AliquotasIF
                    PreencherAliquotasIcms(ListaAliquotasICMS, ref aliquotas);

                    PreencherAliquotasIss(ListaAliquotasISSQN, ref aliquotas);
                }
                retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");

            return retorno;
        }

        /// <summary>
        /// Reads the non-fiscal totalizer names. On success, the out array becomes the Split
        /// result, so its length is the number of fields returned rather than the 30 allocated
        /// above. Only the first 16 names get runs of whitespace collapsed into a single space and
        /// then trimmed. For example, "  A   B " becomes "A B". Fewer than 16 fields makes the loop
        /// throw, which is reported as error 2.
        /// </summary>
        public RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais)
        {
            var retA = 0;
            totalizadoresNaoFiscais = new string[30];
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                 
                EstruturaPastas(true, "Sweda");

                var tTNF = new StringBuilder(300);
                retA = Convecf.ECF_VerificaTotalizadoresNaoFiscaisEx(tTNF);
                TrataRetorno(retA, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    totalizadoresNaoFiscais = tTNF.ToString().Split(',');
                    for (int i = 0; i < 16; i++)
                    {
                        
                        totalizadoresNaoFiscais[i] = Regex.Replace(totalizadoresNaoFiscais[i], @"\s+", " " ).Trim();
                    }
                    
                }

            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");

            return retorno;
        }

        /// <summary>
        /// Keeps the usable payment method names out of 20 fixed slots. A name for which
        /// HasAllCharsOfFirst is true becomes empty, and the non-empty names are counted. The
        /// result has length equal to that count and holds the first qtd slots of temp in their
        /// original order. Exactly 20 input entries are read.
        /// </summary>
        private static string[] PreencheArrayFormasPagto(string[] formasPagto)
        {
            var qtd = 0;
            var qtdFormas = 20;

            var temp = new string[qtdFormas];

            for (int i = 0; i < qtdFormas; i++)
            {
                var teste = formasPagto[i].Trim();

                if (!teste.HasAllCharsOfFirst())
                    temp[i] = teste;
                else
                    temp[i] = string.Empty;

                if (!temp[i].IsNullOrEmpty())
                {
                    temp[i] = temp[i].Trim();
                    qtd++;
                }
            }

            var list = new string[qtd];
            for (int i = 0; i < qtd; i++)
            {
                list[i] = temp[i];
            }

            return list;
        }

        /// <summary>
        /// Reads the 20 payment method descriptions as fixed-width text. A successful read replaces
        /// the 20-slot out array with the shorter array from PreencheArrayFormasPagto.
        /// </summary>
        public RetornoIF LeCadastroFormasPagto(out string[] formasPagto)
        {
            formasPagto = new string[20];
            var retA = 0;
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                EstruturaPastas(true, "Sweda");

                var tAliq = new StringBuilder(350);
                retA = Convecf.ECF_Verifica20DescricaoFormasPagamento(tAliq);
                TrataRetorno(retA, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    var  temp = 0;
                    // Each field starts 17 characters after the previous one, and only its first
                    // 15 characters are taken. For example, the third name is read from offset 34
                    // to 48. The last field ends at offset 338, which fits in the 350-character
                    // buffer.
                    for (var i = 0; i <= 19; i++)
                    {
                        formasPagto[i] = tAliq.ToString().Substring(temp, 15).Trim();
                        temp += 17;
                    }
                    formasPagto = PreencheArrayFormasPagto(formasPagto);
                }

            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;

        }

        /// <summary>
        /// Reads the 20 programmed management report names. The last two characters of the reply
        /// are removed before splitting on commas. Each name then has its whitespace runs
        /// collapsed, and its first two characters are removed. For example, "AB  CD" becomes "AB
        /// CD" and then " CD". At least 20 fields are required, and fewer is reported as error 2.
        /// </summary>
        public RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais)
        {
            var retA = 0;
            relatoriosGerenciais = new string[20];
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                var result = new StringBuilder(600);
                EstruturaPastas(true, "Sweda");
                retA = Convecf.ECF_VerificaRelatorioGerencialProgMFD(result);
                TrataRetorno(retA, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    var tamanho = result.ToString().Length;
                    result.Remove(tamanho - 2, 2);
                    var arrayResult = result.ToString().Split(',');
                    for (int i = 0; i < 20; i++)
                    {
                        relatoriosGerenciais[i] = arrayResult[i];
                        relatoriosGerenciais[i] = Regex.Replace(arrayResult[i], @"\s+", " ").Remove(0,2);
                    }
                }
            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");

            return retorno;
        }

        /// <summary>
        /// Gathers the day's fiscal totals. These are the grand totals at the start of the day and
        /// now, gross sales, and the ICMS and ISS surcharges, discounts and cancellations. All
        /// amounts go through FormataDecimal. The rate table is read first because
        /// AdicionaTotalizadoresFiscais fills the taxed ICMS and ISSQN sums by ref from it. Only
        /// the gross sales call's status reaches TrataRetorno, and that result replaces the rate
        /// table's result.
        /// </summary>
        public RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs)
        {
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            tfs = new TotalizadoresFiscaisIF();
            var aliquota = new AliquotasIF();
            var retA = 0;

            try
            {
                EstruturaPastas(true, "Sweda");

                var inicio = new StringBuilder();
                var fim = new StringBuilder();
                retA = Convecf.ECF_InicioFimGTsMFD(inicio, fim);

                var superTotal = new StringBuilder(18);
                retA = Convecf.ECF_GrandeTotal(superTotal);

                var acrescimoICMS = new StringBuilder(14);
                var acrescimoISS = new StringBuilder(14);
                retA = Convecf.ECF_AcrescimosICMSISS(acrescimoICMS, acrescimoISS);

                var descontoICMS = new StringBuilder(14);
                var descontoISS = new StringBuilder(14);
                retA = Convecf.ECF_DescontosICMSISS(descontoICMS, descontoISS);

                var cancelamentoICMS = new StringBuilder(14);
                var cancelamentoISS = new StringBuilder(14);
                retA = Convecf.ECF_CancelamentosICMSISS(cancelamentoICMS, cancelamentoISS);

                var vendaBruta = new StringBuilder(18);
                retA = Convecf.ECF_VendaBruta(vendaBruta);

                var vlrIcmsTributado = 0m;
                var vlrIssqnTributado = 0m;
                var vlrTotalIcms = 0m;

                retorno = LeCadastroAliquotas(out aliquota);
                aliquota = AdicionaTotalizadoresFiscais(ref vlrIcmsTributado, ref vlrIssqnTributado, ref aliquota);

                tfs.VlrAcrescimoIcms = FormataDecimal(acrescimoICMS.ToString());
                tfs.VlrDescontoIcms = FormataDecimal(descontoICMS.ToString());
                tfs.VlrCancelamentoIcms = FormataDecimal(cancelamentoICMS.ToString());

                tfs.VlrIcmsTributado = vlrIcmsTributado;
                // Total ICMS is the taxed amount plus the accumulated values of II01, NI01 and
                // FI01 taken from the rate table.
                tfs.VlrTotalIcms = vlrIcmsTributado + aliquota.II01.VlrAcumulado + aliquota.NI01.VlrAcumulado + aliquota.FI01.VlrAcumulado;

                tfs.VlrAcrescimoIssqn = FormataDecimal(acrescimoISS.ToString());
                tfs.VlrDescontoIssqn = FormataDecimal(descontoISS.ToString());
                tfs.VlrCancelamentoIssqn = FormataDecimal(cancelamentoISS.ToString());

                // Total ISSQN adds the taxed amount to the surcharge, discount and cancellation
                // values as they come from the printer. For example, 100 + 5 + 10 + 2 gives 117.
                tfs.VlrTotalIssqn = vlrIssqnTributado + tfs.VlrAcrescimoIssqn + tfs.VlrDescontoIssqn + tfs.VlrCancelamentoIssqn;

                tfs.VlrIssqnTributado = vlrIssqnTributado;

                var vlrVendaLiquida = CalculaVlrVendaLiquida(
                    FormataDecimal(vendaBruta.ToString()),
                    FormataDecimal(cancelamentoICMS.ToString()),
                    FormataDecimal(descontoICMS.ToString()),
                    tfs.VlrTotalIssqn,
                    FormataDecimal(cancelamentoISS.ToString()),
                    FormataDecimal(descontoISS.ToString()));

                tfs.VlrGrandeTotalAtual = FormataDecimal(superTotal.ToString());
                tfs.VlrGrandeTotalInicial = FormataDecimal(inicio.ToString());

                tfs.VlrVendaBruta = FormataDecimal(vendaBruta.ToString());
                tfs.VlrVendaLiquida = vlrVendaLiquida;

                tfs.Aliquotas = aliquota;

                TrataRetorno(retA, out retorno);
            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }

        /// <summary>
        /// Reads the day's non-fiscal totals. The cached names from
        /// LeCadastroTotalizadoresNaoFiscais are matched with the printer's register values through
        /// MontaListaTNFS and then converted. Surcharge, cancellation and discount amounts are
        /// added after that, and their driver statuses are not checked. The nested name read ends
        /// with its own EstruturaPastas(false, ...) call before the register read runs.
        /// </summary>
        public RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs)
        {
            var retA = 0;
            tnfs = new TotalizadoresNaoFiscaisIF();
            var retorno = new RetornoIF()
            {
               Retorno = RetornoIF.RetornaMensagem(-1)
            };

            try
            {
                EstruturaPastas(true, "Sweda");

                string[] tNaoFiscais;
                retorno = LeCadastroTotalizadoresNaoFiscais(out tNaoFiscais);

                var arrayTNAOFISCAISSWCV = new StringBuilder(950);
                retA = Convecf.ECF_RetornaRegistradoresNaoFiscais(arrayTNAOFISCAISSWCV);
                // This status replaces the name read's result, so a failed name read is not
                // reported here.
                TrataRetorno(retA, out retorno);
                
                if (retorno.Retorno.Codigo == 1)
                {
                    var listaTNFSwCV = arrayTNAOFISCAISSWCV.ToString().Split(',');
                    var listaTNFTratado = MontaListaTNFS(listaTNFSwCV,tNaoFiscais);
                    tnfs = ConverteListaTotalizadoresNaoFiscais(listaTNFTratado);
                    var acrescimo = new StringBuilder(14);
                    var cancelamento = new StringBuilder(14);
                    var desconto = new StringBuilder(14);

                    retA = Convecf.ECF_RetornaAcrescimoNF(acrescimo);
                    tnfs.AcrescimoNaoFiscal = FormataDecimal(acrescimo.ToString());

                    retA = Convecf.ECF_RetornaCancelamentoNF(cancelamento);
                    tnfs.CancelamentoNaoFiscal = FormataDecimal(cancelamento.ToString());

                    retA = Convecf.ECF_RetornaDescontoNF(desconto);
                    tnfs.DescontoNaoFiscal = FormataDecimal(desconto.ToString());

                }

            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }

        /// <summary>
        /// Reads the day's counters. Each buffer is parsed with ToInt32, and only the final
        /// management report call's status reaches TrataRetorno. ECF_COO fills the starting value
        /// first and the current value second. The management report counts are parsed from the
        /// same text by PreencherListaDeContadorDeRelatorioGerencial. The non-fiscal totals are
        /// attached as CON, but the RetornoIF from that read is discarded.
        /// </summary>
        public RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores)
        {
            var retA = 0;
            contadores = new ContadoresIF();
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                EstruturaPastas(true, "Sweda");

                var crosb = new StringBuilder(4);
                retA = Convecf.ECF_NumeroIntervencoes(crosb);
                contadores.CRO = crosb.ToString().ToInt32();

                var crzsb = new StringBuilder(4);
                retA = Convecf.ECF_NumeroReducoes(crzsb);
                contadores.CRZ = crzsb.ToString().ToInt32();

                var crzrb = new StringBuilder(4);
                retA = Convecf.ECF_ReducoesRestantesMFD(crzrb);
                contadores.CRZ_Restante = crzrb.ToString().ToInt32();

                var cooib = new StringBuilder(6);
                var coofb = new StringBuilder(6);
                retA = Convecf.ECF_COO(cooib, coofb);
                contadores.COO = coofb.ToString().ToInt32();
                contadores.COOi = cooib.ToString().ToInt32();

                var cfdb = new StringBuilder(6);
                retA = Convecf.ECF_ContadorFitaDetalheMFD(cfdb);
                contadores.CFD = cfdb.ToString().ToInt32();

                var grgb = new StringBuilder(6);
                retA = Convecf.ECF_ContadorRelatoriosGerenciaisMFD(grgb);
                contadores.GRG = grgb.ToString().ToInt32();

                var ccfb = new StringBuilder(6);
                retA = Convecf.ECF_ContadorCupomFiscalMFD(ccfb);
                contadores.CCF = ccfb.ToString().ToInt32();

                var cfcb = new StringBuilder(4);
                retA = Convecf.ECF_NumeroCuponsCancelados(cfcb);
                contadores.CFC = cfcb.ToString().ToInt32();

                var nfcb = new StringBuilder(4);
                retA = Convecf.ECF_ContadorOperacoesNaoFiscaisCanceladasMFD(nfcb);
                contadores.NFC = nfcb.ToString().ToInt32();

                var gnfb = new StringBuilder();
                retA = Convecf.ECF_NumeroOperacoesNaoFiscais(gnfb);
                contadores.GNF = gnfb.ToString().ToInt32();

                var grgs = new StringBuilder(659);
                retA = Convecf.ECF_VerificaRelatorioGerencialMFD(grgs);
                TrataRetorno(retA, out retorno);

                PreencherListaDeContadorDeRelatorioGerencial(grgs.ToString(), ref contadores);

                TotalizadoresNaoFiscaisIF tnf;
                LeTotalizadoresNaoFiscaisDiaFiscal(out tnf);
                contadores.CON = tnf;

            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }

            EstruturaPastas(false, "Sweda");
            return retorno;
        }

        /// <summary>
        /// Reads the printer's clock. The 6-character date and 6-character time are joined into 12
        /// characters and parsed with ToDateTime. dataHoraIF stays DateTime.MinValue whenever the
        /// status is not 1 or an exception occurs.
        /// </summary>
        public RetornoIF LeDataHoraIF(out System.DateTime dataHoraIF)
        {
            var retA = 0;
            dataHoraIF = DateTime.MinValue;
            var retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                EstruturaPastas(true, "Sweda");

                var data = new StringBuilder(6);
                var hora = new StringBuilder(6);
                var dataHora = new string(' ', 12);
                
                retA = Convecf.ECF_DataHoraImpressora(data, hora);
                TrataRetorno(retA, out retorno);

                if (retorno.Retorno.Codigo == 1)
                {
                    dataHora = data.ToString() + hora.ToString();
                    dataHoraIF = dataHora.ToDateTime();
                }
            }
            catch (Exception exception)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exception));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }

        #endregion
    }
}
