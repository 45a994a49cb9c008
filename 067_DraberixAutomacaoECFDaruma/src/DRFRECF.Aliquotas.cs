/*
 * Turns fixed-width text read from the fiscal printer into typed results: gerencial report
 * counters paired with their registered names, tax-rate totals, payment-method names and
 * non-fiscal totalizers. Rate data flows in two steps. PreencheAliquotas pairs each 5-character
 * rate code, plus twelve fixed totalizer names, with the 14-digit values in order.
 * PreencheClasseAliquotasIF then splits the pairs into ICMS and ISSQN lists and fills the
 * AliquotasIF slots. The two fixed-name helpers must run before the two rate helpers, because they
 * remove their entries from the shared lists and the rate helpers assign slots by list position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Draberix.Framework.Core;
using Draberix.Automacao.ECF;
using Draberix.Framework.Core.TestTools;
using Draberix.Framework.Core.Helpers;

namespace Draberix.Automacao.ECF.Daruma
{
    public partial class DRFRECF : ECF, IECF
    {
        #region Métodos

        /// <summary>
        /// Reads the registered report names with LeCadastroRelatoriosGerenciais and matches them
        /// by position with 4-digit counters in crgs. When crgs is not empty it must hold at least
        /// 80 characters (20 × 4), and the name array must hold at least 20 entries, or Substring
        /// or the array index throws. For example, crgs starting with "00050012" gives R01.CER = 5
        /// and R02.CER = 12.
        /// </summary>
        private void PreencherListaDeContadorDeRelatorioGerencial(string crgs, ref ContadoresIF contadores)
        {
            string[] array;
            this.LeCadastroRelatoriosGerenciais(out array);

            // Replaced before the crgs check, so an empty or null crgs still discards earlier
            // counters and leaves a fresh RelatoriosIF with no names or counts set.
            contadores.CRG = new RelatoriosIF();

            if (!string.IsNullOrEmpty(crgs))
            {
                for (int i = 0; i < 20; i++)
                {
                    // Offset of the i-th 4-digit counter; for example, i = 3 reads characters 12
                    // to 15.
                    int subString = i * 4;
                    switch (i)
                    {
                        case 0:
                            contadores.CRG.R01.Nome = array[i];
                            contadores.CRG.R01.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 1:
                            contadores.CRG.R02.Nome = array[i];
                            contadores.CRG.R02.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 2:
                            contadores.CRG.R03.Nome = array[i];
                            contadores.CRG.R03.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 3:
                            contadores.CRG.R04.Nome = array[i];
                            contadores.CRG.R04.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 4:
                            contadores.CRG.R05.Nome = array[i];
                            contadores.CRG.R05.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 5:
                            contadores.CRG.R06.Nome = array[i];
                            contadores.CRG.R06.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 6:
                            contadores.CRG.R07.Nome = array[i];
                            contadores.CRG.R07.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 7:
                            contadores.CRG.R08.Nome = array[i];
                            contadores.CRG.R08.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 8:
                            contadores.CRG.R09.Nome = array[i];
                            contadores.CRG.R09.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 9:
                            contadores.CRG.R10.Nome = array[i];
                            contadores.CRG.R10.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 10:
                            contadores.CRG.R11.Nome = array[i];
                            contadores.CRG.R11.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 11:
                            contadores.CRG.R12.Nome = array[i];
                            contadores.CRG.R12.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 12:
                            contadores.CRG.R13.Nome = array[i];
                            contadores.CRG.R13.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 13:
                            contadores.CRG.R14.Nome = array[i];
                            contadores.CRG.R14.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 14:
                            contadores.CRG.R15.Nome = array[i];
                            contadores.CRG.R15.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 15:
                            contadores.CRG.R16.Nome = array[i];
                            contadores.CRG.R16.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 16:
                            contadores.CRG.R17.Nome = array[i];
                            contadores.CRG.R17.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 17:
                            contadores.CRG.R18.Nome = array[i];
                            contadores.CRG.R18.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 18:
                            contadores.CRG.R19.Nome = array[i];
                            contadores.CRG.R19.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                        case 19:
                            contadores.CRG.R20.Nome = array[i];
                            contadores.CRG.R20.CER = crgs.Substring(subString, 4).ToInt32();
                            break;
                    }
                }
            }
        }

        #endregion Métodos

        #region Métodos Internos

        /// <summary>
        /// Sends every key containing "T" to the ICMS list and every other key to the ISSQN list.
        /// With keys from PreencheAliquotas, this puts "T1800", "TF1", "TI1" and "TN1" on one side
        /// and "S0500", "SFS1", "SIS1" and "SNS1" on the other. Each pair is copied into the new
        /// lists, so the removals made later do not touch the caller's sequence.
        /// </summary>
        private static AliquotasIF PreencheClasseAliquotasIF(IEnumerable<KeyPair<string, decimal>> aliquotas)
        {
            AliquotasIF retorno = new AliquotasIF();

            List<KeyPair<string, decimal>> listaTNao = new List<KeyPair<string, decimal>>();
            List<KeyPair<string, decimal>> listaSNao = new List<KeyPair<string, decimal>>();

            foreach (var aliquota in aliquotas)
            {
                if (aliquota.Key.Contains("T"))
                {
                    listaTNao.Add(new KeyPair<string, decimal>(
                                    aliquota.Key.AsString(),
                                    aliquota.Value));
                }
                else
                {
                    listaSNao.Add(new KeyPair<string, decimal>(
                                   aliquota.Key.AsString(),
                                   aliquota.Value));
                }
            }

            // The fixed-name helpers go first because they take TF1…TN2 and SFS1…SNS2 out of the
            // lists. If the rate helpers ran first, those fixed keys would be parsed as rates and
            // would occupy TI/TS slots.
            DRFRECF.AdicionarICMSNaoTributadoAliquotaIF(listaTNao, ref retorno);
            DRFRECF.AdicionarISSQNNaoTributadoAliquotaIF(listaSNao, ref retorno);

            // Only the plain rate entries remain at this point, so list index 0 maps to TI01 or
            // TS01 in the order the rates appeared in the printer's string.
            DRFRECF.AdicionarICMSTributadoAliquotaIF(listaTNao, ref retorno);
            DRFRECF.AdicionarISSQNTributadoAliquotaIF(listaSNao, ref retorno);

            return retorno;
        }

        /// <summary>
        /// Fills the TS01…TS16 slots from the remaining ISSQN entries, by list position. Each key
        /// is a letter followed by four digits, and the first two digits are the integer part of
        /// the percentage. Entries past the sixteenth match no case and are dropped without notice.
        /// </summary>
        private static void AdicionarISSQNTributadoAliquotaIF(List<KeyPair<string, decimal>> listaISSQN, ref AliquotasIF aliquotasIf)
        {

            for (int i = 0; i < listaISSQN.Count; i++)
            {
                // Removes the prefix and puts a comma after the second digit, so "S0500" becomes
                // "05,00", which is read as 5.00 percent.
                decimal aliquota = (listaISSQN[i].Key.Replace("S", "").Insert(2, ",")).ToDecimal(2);
                decimal base_calculo = listaISSQN[i].Value;
                decimal aliquotaPerc = aliquota / 100;
                decimal acumulado = base_calculo * aliquotaPerc;
                // The accumulated tax is cut to two decimals rather than rounded. For example, a
                // base of 123.45 at 18.00 percent gives 22.221, and 22.22 is stored.
                acumulado = DecimalHelper.Truncate(acumulado, 2);

                switch (i)
                {
                    case 0:
                        aliquotasIf.TS01.Aliquota = aliquota;
                        aliquotasIf.TS01.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS01.VlrAcumulado = acumulado;
                        break;

                    case 1:
                        aliquotasIf.TS02.Aliquota = aliquota;
                        aliquotasIf.TS02.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS02.VlrAcumulado = acumulado;
                        break;

                    case 2:
                        aliquotasIf.TS03.Aliquota = aliquota;
                        aliquotasIf.TS03.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS03.VlrAcumulado = acumulado;
                        break;

                    case 3:
                        aliquotasIf.TS04.Aliquota = aliquota;
                        aliquotasIf.TS04.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS04.VlrAcumulado = acumulado;
                        break;

                    case 4:
                        aliquotasIf.TS05.Aliquota = aliquota;
                        aliquotasIf.TS05.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS05.VlrAcumulado = acumulado;
                        break;

                    case 5:
                        aliquotasIf.TS06.Aliquota = aliquota;
                        aliquotasIf.TS06.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS06.VlrAcumulado = acumulado;
                        break;

                    case 6:
                        aliquotasIf.TS07.Aliquota = aliquota;
                        aliquotasIf.TS07.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS07.VlrAcumulado = acumulado;
                        break;

                    case 7:
                        aliquotasIf.TS08.Aliquota = aliquota;
                        aliquotasIf.TS08.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS08.VlrAcumulado = acumulado;
                        break;

                    case 8:
                        aliquotasIf.TS09.Aliquota = aliquota;
                        aliquotasIf.TS09.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS09.VlrAcumulado = acumulado;
                        break;

                    case 9:
                        aliquotasIf.TS10.Aliquota = aliquota;
                        aliquotasIf.TS10.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS10.VlrAcumulado = acumulado;
                        break;

                    case 10:
                        aliquotasIf.TS11.Aliquota = aliquota;
                        aliquotasIf.TS11.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS11.VlrAcumulado = acumulado;
                        break;

                    case 11:
                        aliquotasIf.TS12.Aliquota = aliquota;
                        aliquotasIf.TS12.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS12.VlrAcumulado = acumulado;
                        break;

                    case 12:
                        aliquotasIf.TS13.Aliquota = aliquota;
                        aliquotasIf.TS13.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS13.VlrAcumulado = acumulado;
                        break;

                    case 13:
                        aliquotasIf.TS14.Aliquota = aliquota;
                        aliquotasIf.TS14.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS14.VlrAcumulado = acumulado;
                        break;

                    case 14:
                        aliquotasIf.TS15.Aliquota = aliquota;
                        aliquotasIf.TS15.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS15.VlrAcumulado = acumulado;
                        break;

                    case 15:
                        aliquotasIf.TS16.Aliquota = aliquota;
                        aliquotasIf.TS16.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TS16.VlrAcumulado = acumulado;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the ICMS slots TI01…TI16 by position, the same way the ISSQN helper fills the TS
        /// slots. Each rate comes from the key's digits, and the accumulated value is base × rate /
        /// 100, truncated to two decimals. Entries beyond the sixteenth are ignored.
        /// </summary>
        private static void AdicionarICMSTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < listaICMS.Count; i++)
            {
                // Example: "T1800" becomes "18,00", which is 18.00 percent. A base of 150.00 then
                // gives an accumulated value of 27.00.
                decimal aliquota = (listaICMS[i].Key.Replace("T", "").Insert(2, ",")).ToDecimal(2);
                decimal base_calculo = listaICMS[i].Value;
                decimal aliquotaPerc = aliquota / 100;
                decimal acumulado = base_calculo * aliquotaPerc;
                acumulado = DecimalHelper.Truncate(acumulado, 2);

                switch (i)
                {
                    case 0:
                        aliquotasIf.TI01.Aliquota = aliquota;
                        aliquotasIf.TI01.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI01.VlrAcumulado = acumulado;
                        break;

                    case 1:
                        aliquotasIf.TI02.Aliquota = aliquota;
                        aliquotasIf.TI02.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI02.VlrAcumulado = acumulado;
                        break;

                    case 2:
                        aliquotasIf.TI03.Aliquota = aliquota;
                        aliquotasIf.TI03.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI03.VlrAcumulado = acumulado;
                        break;

                    case 3:
                        aliquotasIf.TI04.Aliquota = aliquota;
                        aliquotasIf.TI04.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI04.VlrAcumulado = acumulado;
                        break;

                    case 4:
                        aliquotasIf.TI05.Aliquota = aliquota;
                        aliquotasIf.TI05.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI05.VlrAcumulado = acumulado;
                        break;

                    case 5:
                        aliquotasIf.TI06.Aliquota = aliquota;
                        aliquotasIf.TI06.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI06.VlrAcumulado = acumulado;
                        break;

                    case 6:
                        aliquotasIf.TI07.Aliquota = aliquota;
                        aliquotasIf.TI07.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI07.VlrAcumulado = acumulado;
                        break;

                    case 7:
                        aliquotasIf.TI08.Aliquota = aliquota;
                        aliquotasIf.TI08.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI08.VlrAcumulado = acumulado;
                        break;

                    case 8:
                        aliquotasIf.TI09.Aliquota = aliquota;
                        aliquotasIf.TI09.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI09.VlrAcumulado = acumulado;
                        break;

                    case 9:
                        aliquotasIf.TI10.Aliquota = aliquota;
                        aliquotasIf.TI10.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI10.VlrAcumulado = acumulado;
                        break;

                    case 10:
                        aliquotasIf.TI11.Aliquota = aliquota;
                        aliquotasIf.TI11.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI11.VlrAcumulado = acumulado;
                        break;

                    case 11:
                        aliquotasIf.TI12.Aliquota = aliquota;
                        aliquotasIf.TI12.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI12.VlrAcumulado = acumulado;
                        break;

                    case 12:
                        aliquotasIf.TI13.Aliquota = aliquota;
                        aliquotasIf.TI13.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI13.VlrAcumulado = acumulado;
                        break;

                    case 13:
                        aliquotasIf.TI14.Aliquota = aliquota;
                        aliquotasIf.TI14.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI14.VlrAcumulado = acumulado;
                        break;

                    case 14:
                        aliquotasIf.TI15.Aliquota = aliquota;
                        aliquotasIf.TI15.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI15.VlrAcumulado = acumulado;
                        break;

                    case 15:
                        aliquotasIf.TI16.Aliquota = aliquota;
                        aliquotasIf.TI16.VlrBaseCalculo = base_calculo;
                        aliquotasIf.TI16.VlrAcumulado = acumulado;
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up the six fixed ISSQN totalizers by exact key and copies only their base value
        /// into FS01, FS02, IS01, IS02, NS01 and NS02. Aliquota and VlrAcumulado are left
        /// untouched. A key that is absent leaves its slot as it was.
        /// </summary>
        private static void AdicionarISSQNNaoTributadoAliquotaIF(List<KeyPair<string, decimal>> listaISSQN, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < 6; i++)
            {
                KeyPair<string, decimal> _aux = null;
                switch (i)
                {
                    case 0:
                        // Find returns the first match, so if a key appears twice, only that first
                        // entry is used and removed, and the second stays behind for the rate
                        // helper.
                        _aux = listaISSQN.Find(x => x.Key.Equals("SFS1"));
                        if (_aux != null) aliquotasIf.FS01.VlrBaseCalculo = _aux.Value;
                        break;
                    case 1:
                        _aux = listaISSQN.Find(x => x.Key.Equals("SFS2"));
                        if (_aux != null) aliquotasIf.FS02.VlrBaseCalculo = _aux.Value;
                        break;
                    case 2:
                        _aux = listaISSQN.Find(x => x.Key.Equals("SIS1"));
                        if (_aux != null) aliquotasIf.IS01.VlrBaseCalculo = _aux.Value;
                        break;
                    case 3:
                        _aux = listaISSQN.Find(x => x.Key.Equals("SIS2"));
                        if (_aux != null) aliquotasIf.IS02.VlrBaseCalculo = _aux.Value;
                        break;
                    case 4:
                        _aux = listaISSQN.Find(x => x.Key.Equals("SNS1"));
                        if (_aux != null) aliquotasIf.NS01.VlrBaseCalculo = _aux.Value;
                        break;
                    case 5:
                        _aux = listaISSQN.Find(x => x.Key.Equals("SNS2"));
                        if (_aux != null) aliquotasIf.NS02.VlrBaseCalculo = _aux.Value;
                        break;
                }
                // Removing the match from the caller's list (a List is a reference, so the ref is
                // not needed for this) is what keeps the fixed keys out of the rate pass that
                // follows.
                if (_aux != null) listaISSQN.Remove(_aux);
            }
        }

        /// <summary>
        /// Copies the base values of the six fixed ICMS totalizers TF1, TF2, TI1, TI2, TN1 and TN2
        /// into FI01, FI02, II01, II02, NI01 and NI02. Each found entry is then deleted from the
        /// list, so the later rate pass sees only numeric rate codes. Missing keys leave their
        /// slots unchanged.
        /// </summary>
        private static void AdicionarICMSNaoTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < 6; i++)
            {
                KeyPair<string, decimal> _aux = null;

                switch (i)
                {
                    case 0:
                        // Exact string comparison, so a key with extra spaces or different case
                        // would not match and would stay in the list.
                        _aux = listaICMS.Find(x => x.Key.Equals("TF1"));
                        if (_aux != null)
                        {
                            aliquotasIf.FI01.VlrBaseCalculo = _aux.Value;
                        }
                        break;
                    case 1:
                        _aux = listaICMS.Find(x => x.Key.Equals("TF2"));
                        if (_aux != null)
                        {
                            aliquotasIf.FI02.VlrBaseCalculo = _aux.Value;
                        }
                        break;
                    case 2:
                        _aux = listaICMS.Find(x => x.Key.Equals("TI1"));
                        if (_aux != null)
                        {
                            aliquotasIf.II01.VlrBaseCalculo = _aux.Value;
                        }
                        break;
                    case 3:
                        _aux = listaICMS.Find(x => x.Key.Equals("TI2"));
                        if (_aux != null)
                        {
                            aliquotasIf.II02.VlrBaseCalculo = _aux.Value;
                        }
                        break;
                    case 4:
                        _aux = listaICMS.Find(x => x.Key.Equals("TN1"));
                        if (_aux != null)
                        {
                            aliquotasIf.NI01.VlrBaseCalculo = _aux.Value;
                        }
                        break;
                    case 5:
                        _aux = listaICMS.Find(x => x.Key.Equals("TN2"));
                        if (_aux != null)
                        {
                            aliquotasIf.NI02.VlrBaseCalculo = _aux.Value;
                        }
                        break;
                }

                // Done after the switch so that one removal line serves all six lookups. If
                // nothing was found, _aux is still null and nothing is removed.
                if (_aux != null) listaICMS.Remove(_aux);
            }
        }

        /// <summary>
        /// Splits a run of 15-character fields into one trimmed name per field. The integer
        /// division drops a trailing partial field, so 40 characters give two names and the last 10
        /// characters are ignored. A string shorter than 15 characters yields an empty array.
        /// </summary>
        private static string[] PreencheArrayDeFormasPagto(string formasPagto)
        {
            // A null or empty input is passed through AsString before Length is read.
            if (string.IsNullOrEmpty(formasPagto))
                formasPagto = formasPagto.AsString();
            int x = (formasPagto.Length / 15);
            string[] FormasPagto = new string[x];
            for (int u = 0; u < x; u++)
            {
                int size = (u * 15);
                string formaPagto = formasPagto.Substring(size, 15).Trim();
                // A field that HasAllCharsOfFirst flags is stored as string.Empty instead of its
                // text, so the array still keeps one slot per field position.
                if (!formaPagto.HasAllCharsOfFirst())
                    FormasPagto[u] = formaPagto;
                else
                    FormasPagto[u] = string.Empty;
            }
            return FormasPagto;
        }

        /// <summary>
        /// Keeps the codes whose first character equals sigla, and returns them through
        /// ToNumericString. For "S" it drops the fixed SFS, SIS and SNS codes, and for "T" it drops
        /// the TF, TI and TN codes. Any other sigla returns an empty list. Every element must be at
        /// least one character long, and the ones that pass the first filter must be at least three
        /// characters long for "S" or two for "T", or Substring throws.
        /// </summary>
        private static List<string> SeparaLista(List<string> lista, string sigla)
        {
            List<string> listaRetorno = new List<string>();
            IEnumerable<string> list = lista.Where(element => element.Substring(0, 1) == sigla);

            if (sigla == "S")
            {
                // The & operator evaluates all three comparisons for each element; since they all
                // read the same three-character prefix, the result is the same as with &&.
                IEnumerable<string> SList = list.Where(element => element.Substring(0, 3) != "SFS" & element.Substring(0, 3) != "SIS" & element.Substring(0, 3) != "SNS");
                foreach (var item in SList)
                {
                    listaRetorno.Add(item.ToNumericString());
                }
            }
            else if (sigla == "T")
            {
                IEnumerable<string> TList = list.Where(element => element.Substring(0, 2) != "TF" & element.Substring(0, 2) != "TI" & element.Substring(0, 2) != "TN");
                foreach (var item in TList)
                {
                    listaRetorno.Add(item.ToNumericString());
                }
            }
            return listaRetorno;
        }

        /// <summary>
        /// Always builds exactly 23 totalizers. Each pass reads from the front of the strings and
        /// then cuts what it read: a 15-character name and a value comprimentoCampo characters
        /// long. nomesTNFS therefore needs at least 345 characters, and valoresTNFS needs at least
        /// 23 × comprimentoCampo characters.
        /// </summary>
        private static List<TotalizadorNaoFiscalIF> MontaListaTNFS(string nomesTNFS, string valoresTNFS, string valoresCON, int comprimentoCampo)
        {
            List<TotalizadorNaoFiscalIF> retorno = new List<TotalizadorNaoFiscalIF>();
            nomesTNFS = nomesTNFS.AsString();
            valoresTNFS = valoresTNFS.AsString();

            for (int i = 0; i < 23; i++)
            {
                TotalizadorNaoFiscalIF obj = new TotalizadorNaoFiscalIF()
                {
                    Nome = nomesTNFS.Substring(0, 15).RemoveOtherAccentedAndSpecialCharacters(),
                    Valor = ECF.FormataDecimal(valoresTNFS.Substring(0, comprimentoCampo))
                };

                // valoresCON is optional. While it has text, each totalizer takes the next 4
                // digits as its Ceo. Once the string is used up, or if it was null to begin with,
                // the remaining totalizers keep the default Ceo.
                if (!string.IsNullOrEmpty(valoresCON))
                {
                    obj.Ceo = valoresCON.Substring(0, 4).ToInt32();
                    valoresCON = valoresCON.Remove(0, 4);
                }

                // Each field is removed from the front after use, so the next iteration's
                // Substring(0, …) reads the next field.
                nomesTNFS = nomesTNFS.Remove(0, 15);
                valoresTNFS = valoresTNFS.Remove(0, comprimentoCampo);
                retorno.Add(obj);
            }
            return retorno;
        }

        /// <summary>
        /// Reads rate codes 5 characters at a time. A leading "1" becomes "T" and anything else
        /// becomes "S", so "11800" becomes "T1800" and "00500" becomes "S0500". The aliquotas
        /// length must be a multiple of 5, or the last Substring throws. After the rates come
        /// twelve fixed totalizer names, and then 28 values of 14 digits each, so
        /// valoresTotalizadores needs at least 392 characters.
        /// </summary>
        private static List<KeyPair<string, decimal>> PreencheAliquotas(string aliquotas, string valoresTotalizadores)
        {
            List<string> listaAux = new List<string>();
            while (!string.IsNullOrEmpty(aliquotas))
            {
                var x = aliquotas.Substring(0, 5);
                x = x.Remove(0, 1).Insert(0, x.Substring(0, 1).Equals("1") ? "T" : "S");
                listaAux.Add(x);
                aliquotas = aliquotas.Remove(0, 5);
            }
            // Appended after the rates, so the fixed names always take the values that follow the
            // last rate. With 10 rates, for example, TF1 gets value index 10 and SNS2 gets index
            // 21.
            string[] nTotalizadoresNaoFis = new string[] { "TF1", "TF2", "TI1", "TI2", "TN1", "TN2", "SFS1", "SFS2", "SIS1", "SIS2", "SNS1", "SNS2" };
            for (int i = 0; i < nTotalizadoresNaoFis.Count(); i++)
                listaAux.Add(nTotalizadoresNaoFis[i]);

            List<string> listaValoresIcmsIssqn = new List<string>();
            for (int i = 0; i < 28; i++)
            {
                // The comma goes before the last two digits, so "00000000012345" becomes
                // "000000000123,45", which is 123.45.
                listaValoresIcmsIssqn.Add(valoresTotalizadores.Substring(0, 14).Insert(12, ","));
                if (!string.IsNullOrEmpty(valoresTotalizadores) && (valoresTotalizadores.Length >= 14))
                    valoresTotalizadores = valoresTotalizadores.Remove(0, 14);
            }

            // Codes and values are paired by index. Only 28 values exist, so with the 12 fixed
            // names at most 16 rate codes (80 characters) fit; more would index past the value
            // list. Values left over after the last code are not used.
            List<KeyPair<string, decimal>> listaRetorno = listaAux
                .Select((t, i) => new KeyPair<string, decimal>(t, listaValoresIcmsIssqn[i].ToDecimal(2))).ToList();

            return listaRetorno;
        }

        #endregion Métodos Internos
    }
}
