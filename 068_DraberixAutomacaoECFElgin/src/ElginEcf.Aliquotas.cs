/*
 * Turns the fixed-width and comma-separated text read from the Elgin fiscal printer into the
 * library's tax-rate, report-counter and non-fiscal-total structures, and checks item fields
 * before an item is sold. PreencheAliquotas builds one list of key/value pairs whose keys mark
 * each value: "T"/"S" plus four digits for ICMS/ISSQN rates, "00000" for empty rate slots, and
 * "TF1".."SN1" for the non-taxed totals. The non-taxed helpers find their entries by key, copy
 * them into the FI/II/NI or FS/IS/NS slots and remove them from that shared list, while the taxed
 * ICMS helper maps entries by position into TI01..TI16. The two report-counter fillers pair names
 * from LeCadastroRelatoriosGerenciais with counts cut from the printer text.
 */
using System;
using System.Collections.Generic;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Structs;
using System.Linq;
using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace Draberix.Automacao.ECF.Elgin
{
    public partial class ElginEcf : ECF, IECF
    {
        /// <summary>
        /// Adiciona os itens ICMS tributados a lista de aliquotaIF.
        /// </summary>
        /// <param name="listaICMS"></param>
        /// <param name="aliquotasIf"></param>
        private static void AdicionarICMSTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            // Each list position i goes to slot TI(i+1), so the list order decides which slot a
            // rate lands in; there is no default case, so entries after the sixteenth are not
            // stored anywhere.
            for(int i = 0; i < listaICMS.Count; i++)
            {
                // The key is expected as "T" plus four digits with two implied decimals: "T1800"
                // loses the "T" to give "1800", and the comma inserted at index 2 gives "18,00"
                // before ToDecimal(2) reads it.
                decimal aliquota = listaICMS[i].Key.Replace("T", "").Insert(2, ",").ToDecimal(2);
                decimal vlrBc = listaICMS[i].Value;
                // The rate is a percentage, so with rate 18 and base 250.00 the factor is 0.18 and
                // the accumulated tax is 45.00; the product is passed to DecimalHelper.Truncate
                // with 2 places, not rounded by this code.
                decimal div = (aliquota / 100);
                decimal soma = (vlrBc * div);
                soma = DecimalHelper.Truncate(soma, 2);

                switch(i)
                {
                    case 0:
                        aliquotasIf.TI01.Aliquota = aliquota;
                        aliquotasIf.TI01.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI01.VlrAcumulado = soma;
                        break;

                    case 1:
                        aliquotasIf.TI02.Aliquota = aliquota;
                        aliquotasIf.TI02.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI02.VlrAcumulado = soma;
                        break;

                    case 2:
                        aliquotasIf.TI03.Aliquota = aliquota;
                        aliquotasIf.TI03.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI03.VlrAcumulado = soma;
                        break;

                    case 3:
                        aliquotasIf.TI04.Aliquota = aliquota;
                        aliquotasIf.TI04.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI04.VlrAcumulado = soma;
                        break;

                    case 4:
                        aliquotasIf.TI05.Aliquota = aliquota;
                        aliquotasIf.TI05.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI05.VlrAcumulado = soma;
                        break;

                    case 5:
                        aliquotasIf.TI06.Aliquota = aliquota;
                        aliquotasIf.TI06.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI06.VlrAcumulado = soma;
                        break;

                    case 6:
                        aliquotasIf.TI07.Aliquota = aliquota;
                        aliquotasIf.TI07.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI07.VlrAcumulado = soma;
                        break;

                    case 7:
                        aliquotasIf.TI08.Aliquota = aliquota;
                        aliquotasIf.TI08.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI08.VlrAcumulado = soma;
                        break;

                    case 8:
                        aliquotasIf.TI09.Aliquota = aliquota;
                        aliquotasIf.TI09.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI09.VlrAcumulado = soma;
                        break;

                    case 9:
                        aliquotasIf.TI10.Aliquota = aliquota;
                        aliquotasIf.TI10.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI10.VlrAcumulado = soma;
                        break;

                    case 10:
                        aliquotasIf.TI11.Aliquota = aliquota;
                        aliquotasIf.TI11.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI11.VlrAcumulado = soma;
                        break;

                    case 11:
                        aliquotasIf.TI12.Aliquota = aliquota;
                        aliquotasIf.TI12.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI12.VlrAcumulado = soma;
                        break;

                    case 12:
                        aliquotasIf.TI13.Aliquota = aliquota;
                        aliquotasIf.TI13.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI13.VlrAcumulado = soma;
                        break;

                    case 13:
                        aliquotasIf.TI14.Aliquota = aliquota;
                        aliquotasIf.TI14.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI14.VlrAcumulado = soma;
                        break;

                    case 14:
                        aliquotasIf.TI15.Aliquota = aliquota;
                        aliquotasIf.TI15.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI15.VlrAcumulado = soma;
                        break;

                    case 15:
                        aliquotasIf.TI16.Aliquota = aliquota;
                        aliquotasIf.TI16.VlrBaseCalculo = vlrBc;
                        aliquotasIf.TI16.VlrAcumulado = soma;
                        break;
                }
            }
        }

        /// <summary>
        /// Adiciona os itens ISSQN nao tributados a lista de aliquotaIF.
        /// </summary>
        /// <param name="listaISSQN"></param>
        /// <param name="aliquotasIf"></param>
        private static void AdicionarISSQNNaoTributadoAliquotaIF(List<KeyPair<string, decimal>> listaISSQN, ref AliquotasIF aliquotasIf)
        {
            // Runs the three lookups in a fixed order (SF, SI, SN); the loop only sequences them,
            // each case handling one key kind.
            for (int i = 0; i < 3; i++)
            {
                KeyPair<string, decimal> valorISSQN = null;

                switch (i)
                {
                    case 0:           
                        // Find returns the first pair whose key contains the text, or null when
                        // none does; on null the slot keeps whatever value it already had.
                        valorISSQN = listaISSQN.Find(x => x.Key.Contains("SF"));
                        if (valorISSQN != null) aliquotasIf.FS01.VlrBaseCalculo = valorISSQN.Value;
                        break;

                    case 1:
                        valorISSQN = listaISSQN.Find(x => x.Key.Contains("SI"));
                        if (valorISSQN != null) aliquotasIf.IS01.VlrBaseCalculo = valorISSQN.Value;
                        break;

                    case 2:
                        valorISSQN = listaISSQN.Find(x => x.Key.Contains("SN"));
                        if (valorISSQN != null) aliquotasIf.NS01.VlrBaseCalculo = valorISSQN.Value;
                        break;
                }

                // Removing the matched pair takes it out of the caller's list, since the list is
                // passed as a reference, so later position-based processing of that list no longer
                // sees it.
                if (valorISSQN != null) listaISSQN.Remove(valorISSQN);
            }
        }

        /// <summary>
        /// Adiciona os itens ICMS nao tributados a lista de aliquotaIF.
        /// </summary>
        /// <param name="listaICMS"></param>
        /// <param name="aliquotasIf"></param>
        private static void AdicionarICMSNaoTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            // Same pattern as the ISSQN helper for the ICMS keys; "TI" can only match the
            // non-taxed "TI1" key here, because taxed keys are "T" followed by digits.
            for (int i = 0; i < 3; i++)
            {
                KeyPair<string, decimal> valorICMS = null;

                switch (i)
                {
                    case 0:
                        valorICMS = listaICMS.Find(x => x.Key.Contains("TF"));
                        if (valorICMS != null) aliquotasIf.FI01.VlrBaseCalculo = valorICMS.Value;
                        break;

                    case 1:
                        valorICMS = listaICMS.Find(x => x.Key.Contains("TI"));
                        if (valorICMS != null) aliquotasIf.II01.VlrBaseCalculo = valorICMS.Value;
                        break;

                    case 2:
                        valorICMS = listaICMS.Find(x => x.Key.Contains("TN"));
                        if (valorICMS != null) aliquotasIf.NI01.VlrBaseCalculo = valorICMS.Value;
                        break;
                }

                // The match is removed from the caller's list so that only the remaining entries
                // stay for later use.
                if (valorICMS != null) listaICMS.Remove(valorICMS);
            }
        }

        /// <summary>
        /// Preenche a lista contadorIF.CRG.
        /// </summary>
        /// <param name="crgs">lista de crgs trazida da elgin</param>
        /// <param name="contadores"></param>
        private void PreencherListaDeContadorRelatorioGerencial(string crgs, ref ContadoresIF contadores)
        {
            string[] nomeCrg;
            // The names array is indexed 0..19 below, so LeCadastroRelatoriosGerenciais must
            // supply at least 20 names whenever the count text is not empty.
            LeCadastroRelatoriosGerenciais(out nomeCrg);
            // CRG is replaced before the empty check, so null or empty input leaves a fresh
            // RelatoriosIF rather than the previous counters.
            contadores.CRG = new RelatoriosIF();
            
            if (!string.IsNullOrEmpty(crgs))
            {
                int pSobe;

                for (int i = 0; i < 20; i++)
                {
                    // Text longer than 120 characters is read as 22-character records with the
                    // 4-digit count at the start of each; otherwise the counts are packed 4
                    // characters apart. For report 4 (i = 3) the offset is 66 in the wide layout
                    // and 12 in the packed one.
                    if (crgs.Length > 120)
                    {
                        pSobe = i * 22;
                    }
                    else
                    {
                        pSobe = i * 4;
                    }
                    
                    // Reading 20 counts needs at least 19*22+4 = 422 characters in the wide layout
                    // and 19*4+4 = 80 in the packed one; shorter text makes Substring throw
                    // ArgumentOutOfRangeException.
                    switch (i)
                    {
                        case 0:
                            contadores.CRG.R01.Nome = nomeCrg[i];
                            contadores.CRG.R01.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 1:
                            contadores.CRG.R02.Nome = nomeCrg[i];
                            contadores.CRG.R02.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 2:
                            contadores.CRG.R03.Nome = nomeCrg[i];
                            contadores.CRG.R03.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 3:
                            contadores.CRG.R04.Nome = nomeCrg[i];
                            contadores.CRG.R04.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 4:
                            contadores.CRG.R05.Nome = nomeCrg[i];
                            contadores.CRG.R05.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 5:
                            contadores.CRG.R06.Nome = nomeCrg[i];
                            contadores.CRG.R06.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 6:
                            contadores.CRG.R07.Nome = nomeCrg[i];
                            contadores.CRG.R07.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 7:
                            contadores.CRG.R08.Nome = nomeCrg[i];
                            contadores.CRG.R08.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 8:
                            contadores.CRG.R09.Nome = nomeCrg[i];
                            contadores.CRG.R09.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 9:
                            contadores.CRG.R10.Nome = nomeCrg[i];
                            contadores.CRG.R10.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 10:
                            contadores.CRG.R11.Nome = nomeCrg[i];
                            contadores.CRG.R11.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 11:
                            contadores.CRG.R12.Nome = nomeCrg[i];
                            contadores.CRG.R12.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 12:
                            contadores.CRG.R13.Nome = nomeCrg[i];
                            contadores.CRG.R13.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 13:
                            contadores.CRG.R14.Nome = nomeCrg[i];
                            contadores.CRG.R14.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 14:
                            contadores.CRG.R15.Nome = nomeCrg[i];
                            contadores.CRG.R15.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 15:
                            contadores.CRG.R16.Nome = nomeCrg[i];
                            contadores.CRG.R16.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 16:
                            contadores.CRG.R17.Nome = nomeCrg[i];
                            contadores.CRG.R17.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 17:
                            contadores.CRG.R18.Nome = nomeCrg[i];
                            contadores.CRG.R18.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 18:
                            contadores.CRG.R19.Nome = nomeCrg[i];
                            contadores.CRG.R19.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                        case 19:
                            contadores.CRG.R20.Nome = nomeCrg[i];
                            contadores.CRG.R20.CER = crgs.Substring(pSobe, 4).ToInt32();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Preenche a lista contadorIF.CRG a partir de uma linha separada por vírgula.
        /// Quando CRG vier do status, 'z' - modelo de ECF no qual não há como conferir reduções.
        /// </summary>
        /// <param name="crgs">lista de crgs trazida da elgin</param>
        /// <param name="contadores"></param>
        private void PreencherListaDeContadorRelatorioGerencialz(string crgs, ref ContadoresIF contadores)
        {
            // Counts arrive here as comma-separated fields, where field i is the counter of report
            // i+1.
            string[] crg = new string[20];
            string[] nomeCrg;
            LeCadastroRelatoriosGerenciais(out nomeCrg);
            // As in the fixed-width variant, CRG is reset before the empty check, so empty input
            // gives a fresh, unfilled RelatoriosIF.
            contadores.CRG = new RelatoriosIF();

            if (!string.IsNullOrEmpty(crgs))
            {
                for (int i = 0; i < 20; i++)
                {
                    // The split result replaces the 20-slot array created above; it must hold at
                    // least 20 fields, because crg[0]..crg[19] are each read once.
                    crg = crgs.Split(',');

                    switch (i)
                    {
                        case 0:
                            contadores.CRG.R01.Nome = nomeCrg[i];
                            contadores.CRG.R01.CER = crg[0].ToInt32();
                            break;
                        case 1:
                            contadores.CRG.R02.Nome = nomeCrg[i];
                            contadores.CRG.R02.CER = crg[1].ToInt32();
                            break;
                        case 2:
                            contadores.CRG.R03.Nome = nomeCrg[i];
                            contadores.CRG.R03.CER = crg[2].ToInt32();
                            break;
                        case 3:
                            contadores.CRG.R04.Nome = nomeCrg[i];
                            contadores.CRG.R04.CER = crg[3].ToInt32();
                            break;
                        case 4:
                            contadores.CRG.R05.Nome = nomeCrg[i];
                            contadores.CRG.R05.CER = crg[4].ToInt32();
                            break;
                        case 5:
                            contadores.CRG.R06.Nome = nomeCrg[i];
                            contadores.CRG.R06.CER = crg[5].ToInt32();
                            break;
                        case 6:
                            contadores.CRG.R07.Nome = nomeCrg[i];
                            contadores.CRG.R07.CER = crg[6].ToInt32();
                            break;
                        case 7:
                            contadores.CRG.R08.Nome = nomeCrg[i];
                            contadores.CRG.R08.CER = crg[7].ToInt32();
                            break;
                        case 8:
                            contadores.CRG.R09.Nome = nomeCrg[i];
                            contadores.CRG.R09.CER = crg[8].ToInt32();
                            break;
                        case 9:
                            contadores.CRG.R10.Nome = nomeCrg[i];
                            contadores.CRG.R10.CER = crg[9].ToInt32();
                            break;
                        case 10:
                            contadores.CRG.R11.Nome = nomeCrg[i];
                            contadores.CRG.R11.CER = crg[10].ToInt32();
                            break;
                        case 11:
                            contadores.CRG.R12.Nome = nomeCrg[i];
                            contadores.CRG.R12.CER = crg[11].ToInt32();
                            break;
                        case 12:
                            contadores.CRG.R13.Nome = nomeCrg[i];
                            contadores.CRG.R13.CER = crg[12].ToInt32();
                            break;
                        case 13:
                            contadores.CRG.R14.Nome = nomeCrg[i];
                            contadores.CRG.R14.CER = crg[13].ToInt32();
                            break;
                        case 14:
                            contadores.CRG.R15.Nome = nomeCrg[i];
                            contadores.CRG.R15.CER = crg[14].ToInt32();
                            break;
                        case 15:
                            contadores.CRG.R16.Nome = nomeCrg[i];
                            contadores.CRG.R16.CER = crg[15].ToInt32();
                            break;
                        case 16:
                            contadores.CRG.R17.Nome = nomeCrg[i];
                            contadores.CRG.R17.CER = crg[16].ToInt32();
                            break;
                        case 17:
                            contadores.CRG.R18.Nome = nomeCrg[i];
                            contadores.CRG.R18.CER = crg[17].ToInt32();
                            break;
                        case 18:
                            contadores.CRG.R19.Nome = nomeCrg[i];
                            contadores.CRG.R19.CER = crg[18].ToInt32();
                            break;
                        case 19:
                            contadores.CRG.R20.Nome = nomeCrg[i];
                            contadores.CRG.R20.CER = crg[19].ToInt32();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Retorna a lista de TotalizadoresNaoFiscaisIF
        /// </summary>
        /// <param name="nomesTNFS">lista de nomes dos TNFS</param>
        /// <param name="valoresTNFS">lista de valores dos TNFS</param>
        /// <param name="valoresCON">Lista de 'CON'. Relaciona a CER com os TNFs. Estão numa linha separados por vírgula.</param>
        /// <returns></returns>
        private static List<TotalizadorNaoFiscalIF> MontaListaTNFS(string nomesTNFS, string valoresTNFS, string valoresCON, int comprimentoCampo, decimal desc, decimal canc, decimal acres)
        {
            List<TotalizadorNaoFiscalIF> lista = new List<TotalizadorNaoFiscalIF>();

            nomesTNFS = nomesTNFS.AsString();
            valoresTNFS = valoresTNFS.AsString();

            // CON values are paired with the first nine totalizers by position; when the list has
            // fewer fields, the remaining totalizers keep the default Ceo.
            string[] lstCONVlr = valoresCON.Split(',');

            // The result always has 23 entries in a fixed order: nine read from the printer text
            // (0..8), eleven blank placeholders (9..19), then discount, cancellation and increase
            // (20..22).
            for (int i = 0; i < 23; i++)
            {
                
                // Names come in 20-character blocks and values in blocks of comprimentoCampo
                // characters, so the inputs need at least 180 name characters and
                // 9*comprimentoCampo value characters. Commas in a name become spaces before
                // special characters are removed and the name is trimmed.
                if (i < 9)
                {
                    TotalizadorNaoFiscalIF tnfs = new TotalizadorNaoFiscalIF()
                    {
                        Nome = nomesTNFS.Replace(",", " ").Substring(0, 20).RemoveOtherAccentedAndSpecialCharacters().Trim(),
                        Valor = ECF.FormataDecimal(valoresTNFS.Substring(0, comprimentoCampo))
                    };

                    if (i < lstCONVlr.Count())
                    {
                        tnfs.Ceo = lstCONVlr[i].ToInt32();
                    }

                    // Dropping the block just read moves the next one to index 0, which is why
                    // both Substring calls above always start at 0.
                    nomesTNFS = nomesTNFS.Remove(0, 20);
                    valoresTNFS = valoresTNFS.Remove(0, comprimentoCampo);

                    lista.Add(tnfs);
                }
                
                // Blank entries fill positions 9..19 so that the three fixed totals below always
                // sit at positions 20, 21 and 22.
                if (i > 8 && i < 20)
                {
                    TotalizadorNaoFiscalIF tnfs = new TotalizadorNaoFiscalIF()
                    {
                        Nome = " ",
                        Valor = 0.00M,
                        Ceo = 0
                    };
                    
                    lista.Add(tnfs);
                }
                  
                if (i > 19)
                {

                    TotalizadorNaoFiscalIF tnfs = new TotalizadorNaoFiscalIF()
                    {
                        Nome = "desconto",
                        Valor = desc,
                        Ceo = 0
                    };

                    lista.Add(tnfs);
                    // The counter is advanced by hand after each of the three adds, so the block
                    // runs only once (at i = 20); i reaches 22, and the loop's own increment then
                    // ends it at 23.
                    i++;

                    TotalizadorNaoFiscalIF tnfs2 = new TotalizadorNaoFiscalIF()
                    {
                        Nome = "cancelamento",
                        Valor = canc,
                        Ceo = 0
                    };

                    lista.Add(tnfs2);
                    i++;

                    TotalizadorNaoFiscalIF tnfs3 = new TotalizadorNaoFiscalIF()
                    {
                        Nome = "acrescimo",
                        Valor = acres,
                        Ceo = 0
                    };

                    lista.Add(tnfs3);                                   
                }
            }

            return lista;
        }

        /// <summary>
        /// Preenche uma lista de KeyPair de ICMS e ISSQN.
        /// </summary>
        /// <param name="aliquotasIcms">aliquotas de ICMS</param>
        /// <param name="aliquotasIssqn">aliquotas de ISSQN</param>
        /// <param name="valoresTotalizadores">valores da aliquotas ICMS e ISSQN</param>
        private static List<KeyPair<string, decimal>> PreencheAliquotas(string aliquotasIcms, string aliquotasIssqn, string valoresTotalizadores)
        {
            List<string> listaAliqIcmsIssqn = new List<string>();

            // The loop stops when only spaces remain or fewer than 4 characters are left; for
            // example "1800 0700" gives "T1800" then "T0700".
            while (!string.IsNullOrEmpty(aliquotasIcms.TrimEnd()))
            {
                if (aliquotasIcms.Length >= 4)
                {
                    // Each rate takes a 5-character slot, and only its first 4 characters are
                    // kept. "1800" becomes "T1800", and removing the slot also drops the fifth
                    // character.
                    string aliq = aliquotasIcms.Substring(0, 4);
                    aliq = aliq.Insert(0, "T");
                    listaAliqIcmsIssqn.Add(aliq);
                    aliquotasIcms = aliquotasIcms.Remove(0, Math.Min(5, aliquotasIcms.Length));                                        
                }
                else
                {
                    break;
                }
            }

            // ISSQN rates use the same 5-character slots as ICMS, tagged with "S" instead ("0500"
            // becomes "S0500"), and are added after all ICMS rates.
            while (!string.IsNullOrEmpty(aliquotasIssqn.TrimEnd()))
            {
                if (aliquotasIssqn.Length >= 4)
                {
                    string aliq = aliquotasIssqn.Substring(0, 4);
                    aliq = aliq.Insert(0, "S");
                    listaAliqIcmsIssqn.Add(aliq);
                    aliquotasIssqn = aliquotasIssqn.Remove(0, Math.Min(5, aliquotasIssqn.Length));                                        
                }
                else
                {
                    break;
                }
            }

            // Pads the rate keys up to 16 with "00000"; when 16 or more rates were read nothing is
            // added, so the list can grow past 16 entries.
            for (int i = listaAliqIcmsIssqn.Count(); i < 16; i++) //valores de ICMS e ISSQN, preenche os que faltarem com zero.
            {
                string aliq = "00000";
                listaAliqIcmsIssqn.Add(aliq);
            }

            // These six keys follow the 16 rate slots in this order, matching the order of the six
            // non-taxed values in the totalizer text, and are the keys the non-taxed helpers later
            // look up.
            string[] valoresNaoTributados = new string[] { "TF1", "TI1", "TN1", "SF1", "SI1", "SN1" };

            for (int i = 0; i < valoresNaoTributados.Count(); i++)
            {
                listaAliqIcmsIssqn.Add(valoresNaoTributados[i]);
            }          

            List<string> listaValoresIcmsIssqn = new List<string>();

            // Reads 22 values of 14 digits, one per key, so valoresTotalizadores must hold at
            // least 22*14 = 308 characters, or Substring throws.
            for (int i = 0; i < 22; i++)
            {
                // A comma goes before the last two digits, so "00000000012345" becomes
                // "000000000123,45", which ToDecimal(2) reads as the value.
                listaValoresIcmsIssqn.Add(valoresTotalizadores.Substring(0, 14).Insert(12, ","));

                // Each value is cut from the front of the text; the remainder is only shortened
                // while it still holds a whole 14-character block.
                if(!string.IsNullOrEmpty(valoresTotalizadores) && valoresTotalizadores.Length >= 14)
                valoresTotalizadores = valoresTotalizadores.Remove(0, 14);
            }

            // Keys and values are paired by position, so key i gets value i; there are 22 values,
            // so the key list must not go past 22 entries, which holds when at most 16 rates were
            // read.
            List<KeyPair<string, decimal>> lstAliqIcms = listaAliqIcmsIssqn.Select((t, i) => new KeyPair<string, decimal>(t, listaValoresIcmsIssqn[i].ToDecimal(2))).ToList();

            return lstAliqIcms;
        }

        /// <summary>
        /// Valida os campos: codigo, descrição e unidade do item.
        /// </summary>
        /// <param name="cod"></param>
        /// <param name="desc"></param>
        /// <param name="und"></param>
        /// <returns></returns>
        private static RetornoIF ValidaCodDescUnd(ref string cod, ref string desc, ref string und, string aliquota, string qtde, string vlrUnitario, ElginEcfConfig configuracao)
        {
            RetornoIF retorno = new RetornoIF();
            // The result starts as an error and only becomes success once every check has passed,
            // so any path that adds an error reports failure.
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoEnum.Erro);

            // The else-if chain reports only the first empty field, in the order code,
            // description, unit.
            if (string.IsNullOrEmpty(cod))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoEnum.ECF_CodigoTamanhoInvalido));
            }
            else if (string.IsNullOrEmpty(desc))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoEnum.ECF_DescricaoTamanhoInvalido));
            }
            else if (string.IsNullOrEmpty(und))
            {
                retorno.Erros.Add(RetornoIF.RetornaMensagem(RetornoEnum.ECF_UnidadeTamanhoInvalido));
            }

            // Description length that fits one printed line; it is used only to restore a
            // description that ValidaDescrItem cut shorter than this.
            int tamDescEmUmaLinha = 29;

            if (retorno.Erros.Count == 0)
            {
                string descOld = desc;
                // ValidaDescrItem can change the code, description and unit through ref, using the
                // line-size settings together with the rate, quantity and unit price; the caller
                // gets these changed values back.
                ValidaDescrItem(configuracao.TamanhoMaxLinha, configuracao.TamMaxDesc1Linha, aliquota, qtde, vlrUnitario, ref cod, ref desc, ref und);

                // If a description longer than 29 characters comes back shorter than 29, it is
                // restored to the first 29 characters of the original; for example, a 40-character
                // text cut to 20 becomes its first 29 characters.
                if (descOld.Length > tamDescEmUmaLinha && desc.Length < tamDescEmUmaLinha)
                {
                    desc = descOld.Substring(0, tamDescEmUmaLinha);
                }

                // Success is set only after ValidaDescrItem has run, and the fields passed by
                // reference now hold the adjusted values.
                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoEnum.Sucesso);
            }

            return retorno;
        }
    }
}
