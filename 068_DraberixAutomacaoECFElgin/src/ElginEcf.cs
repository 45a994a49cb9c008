using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Elgin
{
    /// <summary>
    /// classe que chama métodos da dll de funções da Elgin
    /// </summary>
    public partial class ElginEcf : ECF, IECF
    {
        /// <summary>
        /// Lista com as aliquotas ICMS e ISSQN cadastradas no ECF.
        /// </summary>

        /// <summary>
        /// Propriedade de ElginEcf para guardar as configurações do ECF
        /// </summary>
        public new Structs.IEcfConfig Configuracao
        {
            get { return configuracao; }
            // Any configuration that is not an ElginEcfConfig is stored as null, and the getter
            // then returns null.
            set { configuracao = value as ElginEcfConfig; }
        }

        ElginEcfConfig configuracao = null;

        /// <summary>
        /// Propriedade de ElginEcf que contém as aliquotas no formato padrão AliquotaIF
        /// </summary>
        public new AliquotasIF aliquotas = null;

        /// <summary>
        /// Propriedade de ElginEcf que contém as formas de pagamento padrão
        /// </summary>
        public new string[] PaymentForms = null;

        /// <summary>
        /// Propriedade de ElginEcf que contém as tabelas padrão de nãofiscais
        /// </summary>
        string[] nonFiscalTotalizerNames = null;

        /// <summary>
        /// Construtor da classe ElginEcf
        /// </summary>
        public ElginEcf() { configuracao = new ElginEcfConfig(); }

        /// <summary>
        /// Obtém as aliquotas cadastradas no ECF
        /// </summary>
        /// <param name="listaAliquotasIcms">Lista recebida por parâmetro com as aliquotas icms</param>
        /// <param name="listaAliquotasIss">Lista recebida por parâmetro com as aliquotas iss</param>
        /// <returns>RetornoIf</returns>
        private RetornoIF ObtemAliquotasCadastras(out List<string> listaAliquotasIcms, out List<string> listaAliquotasIss)
        {
            // Code -1 remains only until TrataRetorno sets the result of the native call.
            RetornoIF retornoIF = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };
            listaAliquotasIcms = new List<string>();
            listaAliquotasIss = new List<string>();

            try
            {
                var sbAliquotasIcms = new StringBuilder(79);
                var sbAliquotasIss = new StringBuilder(79);

                int res = ElginFramework.Elgin_VerificaAliquotasICMS(sbAliquotasIcms);

                TrataRetorno(res, out retornoIF);
                // The ISS rates are read only when the ICMS read returned code 1. Otherwise both
                // lists stay empty.
                if (retornoIF.Retorno.Codigo == 1)
                {
                    res = ElginFramework.Elgin_VerificaAliquotasIss(sbAliquotasIss);
                    TrataRetorno(res, out retornoIF);
                    if (retornoIF.Retorno.Codigo == 1)
                    {
                        // Null characters become spaces so Trim also strips the padding, and each
                        // comma-separated entry becomes one rate. An empty reply still yields a
                        // list with one empty string.
                        listaAliquotasIcms = sbAliquotasIcms.AsString().Replace('\0', ' ').Trim().Split(',').ToList();
                        listaAliquotasIss = sbAliquotasIss.AsString().Replace('\0', ' ').Trim().Split(',').ToList();
                    }
                }

                // When there are errors and none of them is 258, the fiscal state (status 27) is
                // read and replaces the whole return. If that state is 283, the original errors
                // are kept instead.
                if (retornoIF.Erros.Count > 0 && !retornoIF.Erros.Exists(e => e.Codigo == 258))//258-Nenhuma Venda Bruta
                {
                    var retStatus = RetornaStatus(27);//estado fiscal

                    if (retStatus.Retorno.Codigo != 283)//estado fiscal - bloqueado por intervenção técnica
                    {
                        retornoIF = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception gives code 0 with message 2 carrying the exception, and the status
                // check above is skipped.
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return retornoIF;
        }

        /// <summary>
        /// Obtem o simbolo dos acréscimos e dos descontos
        /// </summary>
        /// <param name="iad">IAD_IF acréscimos e descontos no padrão</param>
        /// <returns>string</returns>
        static string RetornaSimboloDescAcres(IAD_IF iad)
        {
            // Any other IAD_IF value gives an empty symbol.
            switch (iad)
            {
                case IAD_IF.ItemRegistroValAcrescido: return "A$";
                case IAD_IF.ItemRegistroPercentAcrescido: return "A%";
                case IAD_IF.ItemRegistroValDescontado: return "D$";
                case IAD_IF.ItemRegistroPercentDescontado: return "D%";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Cancela acréscimo ou o desconto do cupom fiscal
        /// </summary>
        /// <param name="numItem">Número do item</param>
        /// <param name="cancelaAcrescimo">Indica se cancela o acréscimo do item</param>
        /// <returns>RetornoIF</returns>
        RetornoIF CancelaAcrescimoDescontoItemCupomFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem(-1);

            int res = 0;

            try
            {
                // "A" selects the item surcharge and "D" the item discount. The item number is
                // passed as text.
                if (cancelaAcrescimo)
                    res = ElginFramework.Elgin_CancelaAcrescimoDescontoItemMFD("A", numItem.AsString());
                else
                    res = ElginFramework.Elgin_CancelaAcrescimoDescontoItemMFD("D", numItem.AsString());

                TrataRetorno(res, out retornoIF);

                // Same error handling as the rate query: errors other than 258 are replaced by the
                // fiscal state unless that state is 283.
                if (retornoIF.Erros.Count > 0 && !retornoIF.Erros.Exists(e => e.Codigo == 258))//258-Nenhuma Venda Bruta
                {
                    var retStatus = RetornaStatus(27);//estado fiscal

                    if (retStatus.Retorno.Codigo != 283)//estado fiscal - bloqueado por intervenção técnica
                    {
                        retornoIF = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retornoIF;
        }

        /// <summary>
        /// Cancela acréscimo ou o desconto do cupom não fiscal
        /// </summary>
        /// <param name="numItem">Número do item</param>
        /// <param name="cancelaAcrescimo">Indica se cancela o acréscimo do item</param>
        /// <returns>RetornoIF</returns>
        RetornoIF CancelaAcrescimoDescontoItemCupomNaoFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem(-1);

            int res = 0;
            string numItemString = numItem.AsString();

            try
            {
                // primeiro passo: preciso obter o valor de acréscimo ou desconto no item 
                var sbAcrescimo = new string(' ', 50);
                // The gross document total is read into sbAcrescimo and the net total into
                // sbDesconto. Both start as 50 spaces so the native call has room to write.
                int retLeitura = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDocBruto\"", ref sbAcrescimo);
                TrataRetorno(retLeitura, out retornoIF);

                if (retornoIF.Retorno.Codigo == 1)
                {
                    var sbDesconto = new string(' ', 50);
                    retLeitura = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDocLiquido\"", ref sbDesconto);
                    TrataRetorno(retLeitura, out retornoIF);

                    if (retornoIF.Retorno.Codigo == 1)
                    {
                        // The first 11 characters of each reply come before the amount and are
                        // dropped. Null padding is removed, and the remainder is compared as text
                        // with "0,0000". A reply shorter than 11 characters makes Remove throw,
                        // which ends in the catch block.
                        sbAcrescimo = sbAcrescimo.Remove(0, 11).Replace("\0", "").Trim();
                        sbDesconto = sbDesconto.Remove(0, 11).Replace("\0", "").Trim();

                        // A zero gross document total is reported as error 134, and the net total
                        // is not considered.
                        if (sbAcrescimo.Equals("0,0000"))
                        {
                            retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                            retornoIF.Erros.Add(RetornoIF.RetornaMensagem(134)); // mensagem de não possui acréscimo
                        }
                        else if (!sbAcrescimo.Equals("0,0000") && sbDesconto.Equals("0,0000"))
                        {
                            retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                            retornoIF.Erros.Add(RetornoIF.RetornaMensagem(137)); // mensagem de não possui desconto
                        }
                        else
                        {
                            // In the remaining case, the return changes only when it is already 0
                            // and its first error is 137. That error is then swapped for 147.
                            if (retornoIF.Retorno.Codigo == 0)
                            {
                                if (retornoIF.Erros[0].Codigo == 137)
                                {
                                    retornoIF.Erros.RemoveRange(0, 1);
                                    retornoIF.Erros.Add(RetornoIF.RetornaMensagem(147)); // mensagem de não possui desconto nem acréscimo
                                }
                            }
                        }
                    }
                }

                // Same error handling as the other cancel methods, applied to whichever error the
                // checks above added.
                if (retornoIF.Erros.Count > 0 && !retornoIF.Erros.Exists(e => e.Codigo == 258))//258-Nenhuma Venda Bruta
                {
                    var retStatus = RetornaStatus(27);//estado fiscal

                    if (retStatus.Retorno.Codigo != 283)//estado fiscal - bloqueado por intervenção técnica
                    {
                        retornoIF = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return retornoIF;
        }

        /// <summary>
        /// Obtém os totalizadores fiscais do ECF e calcula os totais de ICMS e ISSQN
        /// </summary>
        /// <param name="aliquotasIcms">Aliquotas de ICMS cadastradas no ECF</param>
        /// <param name="aliquotasIss">Aliquotas de ISS cadastradas no ECF</param>
        /// <param name="totalIcms">Valor total de ICMS</param>
        /// <param name="totalIcmsTributado">Valor parcial de ICMS tributado</param>
        /// <param name="totalIssqn">Valor total de ISSQN</param>
        /// <param name="totalIssqnTributado">Valor parcial de ISSQN tributado</param>
        /// <returns>Lista com os totalizadores fiscais</returns>
        private static List<KeyPair<string, decimal>> AdicionaTotalizadoresFiscais(List<string> aliquotasIcms, List<string> aliquotasIss, ref decimal totalIcms, ref decimal totalIcmsTributado, ref decimal totalIssqn, ref decimal totalIssqnTributado)
        {
            var listaAliquotasSobValores = new List<KeyPair<string, decimal>>();

            // Readings are kept per index so each one can be labelled with its rate below.
            decimal[] resDescAcrItem = new decimal[16];
            var listaTotalizadores = new KeyPair<string, decimal>();

            totalIcms = 0;
            totalIcmsTributado = 0;

            totalIssqn = 0;
            totalIssqnTributado = 0;

            int resultado = 0;
            int cont = 0;

            // Fifteen day totals are read, one per index. The first aliquotasIcms.Count indexes
            // are labelled with ICMS rates, the next ones with ISS rates in order through cont,
            // and any left over with "0000". With 3 ICMS and 2 ISS rates, indexes 0-2 are ICMS,
            // 3-4 are ISS and 5-14 are "0000".
            for (int i = 0; i < 15; i++)
            {
                var sbValorAliquota = new string(' ', 25);

                resultado = ElginFramework.Elgin_ExecutaLeitura("LeMoeda", "NomeDadoMonetario=\"TotalDiaValorAliquota[" + i + "]\"", ref sbValorAliquota);
                // The amount is the text after "=" up to the first null character, converted by
                // ToDecimal(2). The array starts zeroed, so += stores just this reading.
                resDescAcrItem[i] += sbValorAliquota.RightOf("=").LeftOf("\0").ToDecimal(2);


                if (aliquotasIcms.Count > i)
                {
                    listaTotalizadores = new KeyPair<string, decimal>(aliquotasIcms[i], resDescAcrItem[i]);
                    listaAliquotasSobValores.Add(listaTotalizadores);
                    totalIcmsTributado += resDescAcrItem[i];
                }
                else
                {
                    if (aliquotasIss.Count > cont)
                    {
                        listaTotalizadores = new KeyPair<string, decimal>(aliquotasIss[cont], resDescAcrItem[i]);
                        listaAliquotasSobValores.Add(listaTotalizadores);
                        totalIssqnTributado += resDescAcrItem[i];
                        cont++;
                    }
                    else
                    {
                        listaTotalizadores = new KeyPair<string, decimal>("0000", resDescAcrItem[i]);
                        listaAliquotasSobValores.Add(listaTotalizadores);
                    }
                }
            }

            var sb = new StringBuilder(889);
            int x = ElginFramework.Elgin_VerificaTotalizadoresParciaisMFD(sb);
            // The reply is split on commas, and fields 1 to 6 are read as TI, TN, TF, SI, SN and
            // SF, in that order. The reply must hold at least seven fields or the indexing throws.
            var resultados = sb.ToString().Split(',');
            // Insert(12, ",") puts a decimal comma after the twelfth character, so each field is
            // read as a whole number of cents. For example, the 14-digit field "00000000012345"
            // becomes "000000000123,45", which is 123.45. A field shorter than 12 characters makes
            // Insert throw, and this method has no try block, so the exception reaches the caller.
            var resTI = resultados[1].Insert(12, ",").ToDecimal(2);
            listaTotalizadores = new KeyPair<string, decimal>("TI", resTI);
            listaAliquotasSobValores.Add(listaTotalizadores);
            var resTN = resultados[2].Insert(12, ",").ToDecimal(2);
            listaTotalizadores = new KeyPair<string, decimal>("TN", resTN);
            listaAliquotasSobValores.Add(listaTotalizadores);
            var resTF = resultados[3].Insert(12, ",").ToDecimal(2);
            listaTotalizadores = new KeyPair<string, decimal>("TF", resTF);
            listaAliquotasSobValores.Add(listaTotalizadores);

            var resSI = resultados[4].Insert(12, ",").ToDecimal(2);
            listaTotalizadores = new KeyPair<string, decimal>("SI", resSI);
            listaAliquotasSobValores.Add(listaTotalizadores);
            var resSN = resultados[5].Insert(12, ",").ToDecimal(2);
            listaTotalizadores = new KeyPair<string, decimal>("SN", resSN);
            listaAliquotasSobValores.Add(listaTotalizadores);
            var resSF = resultados[6].Insert(12, ",").ToDecimal(2);
            listaTotalizadores = new KeyPair<string, decimal>("SF", resSF);
            listaAliquotasSobValores.Add(listaTotalizadores);

            // Each total is the taxed part plus its three non-taxed totalizers. For example, taxed
            // ICMS 100.00 with TI 10.00, TN 5.00 and TF 20.00 gives totalIcms 135.00.
            totalIcms = totalIcmsTributado + resTI + resTN + resTF;
            totalIssqn = totalIssqnTributado + resSI + resSN + resSF;

            return listaAliquotasSobValores;
        }

        /// <summary>
        /// Método que obtém os valores totais de todas alíquotas
        /// </summary>
        /// <param name="listaTotalizadores">List de todos os totalizadores fiscais</param>
        /// <param name="totalIcms">decimal totaliza o valor total das aliquota IC (decimal by referency)</param>
        /// <param name="totalIcmsTributado">decimal totaliza o valor total das aliquota IC tributadas (decimal by referency)</param>
        /// <param name="totalIssqn">Totaliza o valor total das aliquota SQ (decimal by referency)</param>
        /// <param name="totalIssqnTributado">Totaliza o valor total das aliquota SQ tributadas (decimal by referency)</param>
        private static void ObterValoresTotaisTotalizadores(IEnumerable<KeyPair<string, decimal>> listaTotalizadores, ref decimal totalIcms, ref decimal totalIcmsTributado, ref decimal totalIssqn, ref decimal totalIssqnTributado)
        {
            // The totals are added to, never reset, so the caller must zero them first. Any key
            // containing "T" counts as ICMS and every other key counts as ISSQN. TI, TN and TF
            // (and SI, SN, SF) go into the total only, while all other keys also go into the taxed
            // part.
            foreach (KeyPair<string, decimal> itens in listaTotalizadores)
            {
                if (itens.Key.Contains("T"))
                {
                    totalIcms += itens.Value;

                    if (!itens.Key.Contains("TF") && !itens.Key.Contains("TN") && !itens.Key.Contains("TI"))
                        totalIcmsTributado += (itens.Value);
                }
                else
                {
                    totalIssqn += itens.Value;

                    if (!itens.Key.Contains("SF") && !itens.Key.Contains("SN") && !itens.Key.Contains("SI"))
                        totalIssqnTributado += (itens.Value);
                }
            }
        }
        /// <summary>
        /// Método de Classe 
        /// Chama método de consulta dos contadores internos do programa e grava os dados na estrutura MapaResumo
        /// </summary>
        /// <param name="MP"> estrutura do tipo MapaResumo, passado por referencia. Contém os contadores do programa de aplicativo</param>
        /// <returns>Bool - Retorna False em caso de erro.</returns>
        public static bool GravarArquivoMpEgin(MapaResumoELGIN MP)
        {
            bool retorno = false;
                try
                {
                    // The file goes in the process's current working directory, which may differ
                    // from the application folder. It is named CONTADORES_MP_ELGIN.
                    var caminho = Directory.GetCurrentDirectory();
                    retorno = XmlFileHelper.Serialize(caminho + ("\\CONTADORES_MP_ELGIN"), MP, SerializeFormat.Xml, true);
                }
                catch (Exception)
                {
                }
                // Returns false when serialization throws, because the exception is swallowed.
                return retorno; 
        }

        /// <summary>
        /// Método que gera o nome do Arquivo EDF igual ao que e gerado no ECF.
        /// </summary>
        /// <param name="data">DataInicial e DataFinal, mêsmo passo na forma "DataInicial" a "DataFinal"</param>
        /// <param name="part3">Nome inicial do Arquivo, deve ser iniciado com "14"(Carga de Tabela), ou iniciado com "20(UfRn), 40, 59, 60, 67(Relatório Gerencial), 85(geração de EAD)</param>
        /// <returns>Nome do arquivo</returns>
           public string NomeArquivoNFP(string data, string part3 )
           {
               // Stays empty when data is null or shorter than 6 characters, because the exception
               // is swallowed.
               string final = "";
        
               string ano = ""; string mes1 = ""; string dia = ""; 
               

                   // data is read as YYMMDD. Two-digit values 10 to 31 become letters A to V, and
                   // any other value keeps only its second digit. For example, data "130725" with
                   // part3 "14" gives "EL14.D7P".
                   try{
                       // pegando ano , mes e dia
                       ano = data.Substring(0,2); mes1 = data.Substring(2, 2); dia = data.Substring(4, 2);
                       // a partir de 08/10/2012(EAD 85) esta implementado até 31 letras(dias) 
                       switch (ano)
                       {
                           case "10": ano = "A"; break;
                           case "11": ano = "B"; break;
                           case "12": ano = "C"; break;
                           case "13": ano = "D"; break;
                           case "14": ano = "E"; break;
                           case "15": ano = "F"; break;
                           case "16": ano = "G"; break;
                           case "17": ano = "H"; break;
                           case "18": ano = "I"; break;
                           case "19": ano = "J"; break;
                           case "20": ano = "K"; break;
                           case "21": ano = "L"; break;
                           case "22": ano = "M"; break;
                           case "23": ano = "N"; break;
                           case "24": ano = "O"; break;
                           case "25": ano = "P"; break;
                           case "26": ano = "Q"; break;
                           case "27": ano = "R"; break;
                           case "28": ano = "S"; break;
                           case "29": ano = "T"; break;
                           case "30": ano = "U"; break;
                           case "31": ano = "V"; break;
                           default: ano = ano.Substring(1, 1); break;
                       }
                       switch (mes1)
                       {
                           case "10": mes1 = "A"; break;
                           case "11": mes1 = "B"; break;
                           case "12": mes1 = "C"; break;
                           default: mes1 = mes1.Substring(1, 1); break;
                       }
                       switch (dia)
                       {
                           case "10": dia = "A"; break;
                           case "11": dia = "B"; break;
                           case "12": dia = "C"; break;
                           case "13": dia = "D"; break;
                           case "14": dia = "E"; break;
                           case "15": dia = "F"; break;
                           case "16": dia = "G"; break;
                           case "17": dia = "H"; break;
                           case "18": dia = "I"; break;
                           case "19": dia = "J"; break;
                           case "20": dia = "K"; break;
                           case "21": dia = "L"; break;
                           case "22": dia = "M"; break;
                           case "23": dia = "N"; break;
                           case "24": dia = "O"; break;
                           case "25": dia = "P"; break;
                           case "26": dia = "Q"; break;
                           case "27": dia = "R"; break;
                           case "28": dia = "S"; break;
                           case "29": dia = "T"; break;
                           case "30": dia = "U"; break;
                           case "31": dia = "V"; break;
                           default: dia = dia.Substring(1, 1); break;
                       }
        
                       // The name is "EL" plus part3, a dot, and the three coded date characters.
                       final = "EL" + part3 + "." + ano + mes1 + dia;
               
                   }catch(Exception ){}
              
                
            return final;
           }
        #region Métodos Auxiliares

        /// <summary>
        /// Método auxiliar para preencher as aliquotas icms
        /// </summary>
        /// <param name="lista">Lista contendo as aliquotas icms cadastradas no ECF</param>
        /// <param name="aliquotas">as aliquotas de icms cadastradas no ECF</param>
        private static void PreencherAliquotasIcms(List<string> lista, ref AliquotasIF aliquotas)
        {
            // preencher as aliquotas tributadas icms
            if (lista != null)
            {
                // List position i chooses the slot TI01 to TI16, and entries after the sixteenth
                // are ignored. Tags are appended to the static listaAliquotasIcmsIssqn, which must
                // already exist. Calling this twice adds the tags again.
                for (int i = 0; i < lista.Count; i++)
                {
                    var aliquota = FormataDecimal(lista[i]);

                    //Regra para prenchimento das aliquotas
                    switch (i)
                    {
                        case 0:
                            aliquotas.TI01.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI01");
                            break;
                        case 1:
                            aliquotas.TI02.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI02");
                            break;
                        case 2:
                            aliquotas.TI03.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI03");
                            break;
                        case 3:
                            aliquotas.TI04.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI04");
                            break;
                        case 4:
                            aliquotas.TI05.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI05");
                            break;
                        case 5:
                            aliquotas.TI06.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI06");
                            break;
                        case 6:
                            aliquotas.TI07.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI07");
                            break;
                        case 7:
                            aliquotas.TI08.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI08");
                            break;
                        case 8:
                            aliquotas.TI09.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI09");
                            break;
                        case 9:
                            aliquotas.TI10.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI10");
                            break;
                        case 10:
                            aliquotas.TI11.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI11");
                            break;
                        case 11:
                            aliquotas.TI12.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI12");
                            break;
                        case 12:
                            aliquotas.TI13.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI13");
                            break;
                        case 13:
                            aliquotas.TI14.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI14");
                            break;
                        case 14:
                            aliquotas.TI15.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI15");
                            break;
                        case 15:
                            aliquotas.TI16.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TI16");
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Método auxiliar para preencher as aliquotas ISS
        /// </summary>
        /// <param name="lista">Lista contendo as aliquotas ISS cadastradas no ECF</param>
        /// <param name="aliquotas">as aliquotas de ISS cadastradas no ECF</param>
        private static void PreencherAliquotasIss(List<string> lista, ref AliquotasIF aliquotas)
        {
            // Preenchendo as Aliquotas de Iss no Objeto "Aliquotas"
            if (lista != null)
            {
                // Same layout as the ICMS fill, using TS01 to TS16. These tags are appended after
                // any ICMS tags already in the shared list.
                for (int i = 0; i < lista.Count; i++)
                {
                    var aliquota = FormataDecimal(lista[i]);

                    //Regra para prenchimento das aliquotas
                    switch (i)
                    {
                        case 0:
                            aliquotas.TS01.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS01");
                            break;
                        case 1:
                            aliquotas.TS02.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS02");
                            break;
                        case 2:
                            aliquotas.TS03.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS03");
                            break;
                        case 3:
                            aliquotas.TS04.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS04");
                            break;
                        case 4:
                            aliquotas.TS05.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS05");
                            break;
                        case 5:
                            aliquotas.TS06.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS06");
                            break;
                        case 6:
                            aliquotas.TS07.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS07");
                            break;
                        case 7:
                            aliquotas.TS08.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS08");
                            break;
                        case 8:
                            aliquotas.TS09.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS09");
                            break;
                        case 9:
                            aliquotas.TS10.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS10");
                            break;
                        case 10:
                            aliquotas.TS11.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS11");
                            break;
                        case 11:
                            aliquotas.TS12.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS12");
                            break;
                        case 12:
                            aliquotas.TS13.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS13");
                            break;
                        case 13:
                            aliquotas.TS14.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS14");
                            break;
                        case 14:
                            aliquotas.TS15.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS15");
                            break;
                        case 15:
                            aliquotas.TS16.Aliquota = aliquota;
                            listaAliquotasIcmsIssqn.Add("TS16");
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Método que preenche a classe aliquotas do tipo AliquotasIF
        /// Está será utiliza no método "ObtemTotalizadoresAliquota()" para represtar as já existentes no ECF
        /// </summary>
        /// <param name="aliquotas">List de todos os totalizadores fiscais</param>
        /// <returns>Aliquotas preenchidas</returns>
        private static AliquotasIF PreencheClasseAliquotasIF(IEnumerable<KeyPair<string, decimal>> aliquotas)
        {
            var aliquoIF = new AliquotasIF();
            var listaIcms = new List<KeyPair<string, decimal>>();
            var listaIss = new List<KeyPair<string, decimal>>();

            foreach (var itens in aliquotas)
            {

                // "T" is tested first, so a key containing both letters goes to ICMS. Keys with
                // neither letter, such as "0000", are dropped.
                if (itens.Key.Contains("T"))
                {
                    //in icms
                    listaIcms.Add(new KeyPair<string, decimal>(itens.Key.AsString(), itens.Value));
                }
                else if (itens.Key.Contains("S"))
                {
                    //in issqn
                    listaIss.Add(new KeyPair<string, decimal>(itens.Key.AsString(), itens.Value));
                }
            }

            // Non-taxed values are filled before taxed ones for both taxes, and both helpers write
            // into the same aliquoIF.
            AdicionarICMSNaoTributadoAliquotaIF(listaIcms, ref aliquoIF);
            AdicionarISSQNNaoTributadoAliquotaIF(listaIss, ref aliquoIF);

            AdicionarICMSTributadoAliquotaIF(listaIcms, ref aliquoIF);
            AdicionarISSQNTributadoAliquotaIF(listaIss, ref aliquoIF);

            return aliquoIF;
        }
        /// <summary>
        /// Método que preenche a lista de formas de pagamento cadastrado no ECF
        /// </summary>
        /// <param name="formasPagto">pega os meios cadastrados no Ecf</param>
        /// <returns>Retorna a lista de formas de pagamento</returns>
        private static string[] PreencheArrayFormasPagto(string formasPagto)
        {
            int cont = 0;
            if (string.IsNullOrEmpty(formasPagto))
            {
                formasPagto = formasPagto.AsString();
            }
            // Each payment method takes a fixed 57-character record. Integer division drops a
            // trailing partial record: a 120-character string gives 2 records, and its last 6
            // characters are ignored.
            int tamFormas = 57; // o string que listará os meios de pagamentos terão o valor 57 fixo para cada
            int quant = formasPagto.Length / tamFormas; // vezes que ocorrerá os laços de repetição para pegar os meios de pagamentos
            var listaFormas = new string[quant];

            for (int i = 0; i < quant; i++)
            {
                int total = i * tamFormas; // seguirá incrementando a variável de 57 em 57...
                var res = formasPagto.Substring(total, tamFormas).Trim(); // pegando os 57 caracteres a partir de determinada posição 

                // A record for which HasAllCharsOfFirst is true is treated as empty.
                if (!res.HasAllCharsOfFirst()) listaFormas[i] = res;
                else listaFormas[i] = string.Empty;

                if (!listaFormas[i].IsNullOrEmpty())
                {
                    // Only the first 12 characters form the name, so a nonempty record must be at
                    // least 12 characters long after trimming.
                    listaFormas[i] = listaFormas[i].Substring(0, 12).Trim(); // pegando apenas os 12 primeiros caracteres
                    cont++;
                }
            }

            // Only the first cont slots are copied, so filled records are expected to come before
            // empty ones.
            var retorno = new string[cont];

            for (int j = 0; j < cont; j++)
            {
                retorno[j] = listaFormas[j];
            }

            return retorno;
        }

        /// <summary>
        /// Método de clase que preenche as aliquotas referentes ao ISSQN tributado para o objeto AliquotaIF
        /// </summary>
        /// <param name="listaISSQN">Lista com os totalizadores de ISSQN</param>
        /// <param name="aliquotasIf">Aliquotas a preencher</param>
        private static void AdicionarISSQNTributadoAliquotaIF(List<KeyPair<string, decimal>> listaISSQN, ref AliquotasIF aliquotasIf)
        {
            for (int y = 0; y < listaISSQN.Count; y++)
            {
                // The key without "S" gets a comma after its second digit: digits "0500" become
                // "05,00", which is 5.00 percent. The key must have at least two characters left
                // or Insert throws.
                decimal aliquota = listaISSQN[y].Key.Replace("S", "").Insert(2, ",").ToDecimal(2);
                decimal valors = listaISSQN[y].Value;
                // The rate is a percentage, so it is divided by 100. For example, a base of 123.45
                // at 5.00 gives 6.1725, which DecimalHelper.Truncate cuts to 6.17.
                decimal insc = aliquota / 100;
                decimal impst = valors * insc;
                impst = DecimalHelper.Truncate(impst, 2);

                // The list position, not the key, chooses the slot TS01 to TS16. Entries after the
                // sixteenth are not stored.
                switch (y)
                {
                    case 0:
                        aliquotasIf.TS01.Aliquota = aliquota;
                        aliquotasIf.TS01.VlrBaseCalculo = valors;
                        aliquotasIf.TS01.VlrAcumulado = impst;
                        break;
                    case 1:
                        aliquotasIf.TS02.Aliquota = aliquota;
                        aliquotasIf.TS02.VlrBaseCalculo = valors;
                        aliquotasIf.TS02.VlrAcumulado = impst;
                        break;
                    case 2:
                        aliquotasIf.TS03.Aliquota = aliquota;
                        aliquotasIf.TS03.VlrBaseCalculo = valors;
                        aliquotasIf.TS03.VlrAcumulado = impst;
                        break;
                    case 3:
                        aliquotasIf.TS04.Aliquota = aliquota;
                        aliquotasIf.TS04.VlrBaseCalculo = valors;
                        aliquotasIf.TS04.VlrAcumulado = impst;
                        break;
                    case 4:
                        aliquotasIf.TS05.Aliquota = aliquota;
                        aliquotasIf.TS05.VlrBaseCalculo = valors;
                        aliquotasIf.TS05.VlrAcumulado = impst;
                        break;
                    case 5:
                        aliquotasIf.TS06.Aliquota = aliquota;
                        aliquotasIf.TS06.VlrBaseCalculo = valors;
                        aliquotasIf.TS06.VlrAcumulado = impst;
                        break;
                    case 6:
                        aliquotasIf.TS07.Aliquota = aliquota;
                        aliquotasIf.TS07.VlrBaseCalculo = valors;
                        aliquotasIf.TS07.VlrAcumulado = impst;
                        break;
                    case 7:
                        aliquotasIf.TS08.Aliquota = aliquota;
                        aliquotasIf.TS08.VlrBaseCalculo = valors;
                        aliquotasIf.TS08.VlrAcumulado = impst;
                        break;
                    case 8:
                        aliquotasIf.TS09.Aliquota = aliquota;
                        aliquotasIf.TS09.VlrBaseCalculo = valors;
                        aliquotasIf.TS09.VlrAcumulado = impst;
                        break;
                    case 9:
                        aliquotasIf.TS10.Aliquota = aliquota;
                        aliquotasIf.TS10.VlrBaseCalculo = valors;
                        aliquotasIf.TS10.VlrAcumulado = impst;
                        break;
                    case 10:
                        aliquotasIf.TS11.Aliquota = aliquota;
                        aliquotasIf.TS11.VlrBaseCalculo = valors;
                        aliquotasIf.TS11.VlrAcumulado = impst;
                        break;
                    case 11:
                        aliquotasIf.TS12.Aliquota = aliquota;
                        aliquotasIf.TS12.VlrBaseCalculo = valors;
                        aliquotasIf.TS12.VlrAcumulado = impst;
                        break;
                    case 12:
                        aliquotasIf.TS13.Aliquota = aliquota;
                        aliquotasIf.TS13.VlrBaseCalculo = valors;
                        aliquotasIf.TS13.VlrAcumulado = impst;
                        break;
                    case 13:
                        aliquotasIf.TS14.Aliquota = aliquota;
                        aliquotasIf.TS14.VlrBaseCalculo = valors;
                        aliquotasIf.TS14.VlrAcumulado = impst;
                        break;
                    case 14:
                        aliquotasIf.TS15.Aliquota = aliquota;
                        aliquotasIf.TS15.VlrBaseCalculo = valors;
                        aliquotasIf.TS15.VlrAcumulado = impst;
                        break;
                    case 15:
                        aliquotasIf.TS16.Aliquota = aliquota;
                        aliquotasIf.TS16.VlrBaseCalculo = valors;
                        aliquotasIf.TS16.VlrAcumulado = impst;
                        break;

                }
            }
        }

        #endregion
    }
}
