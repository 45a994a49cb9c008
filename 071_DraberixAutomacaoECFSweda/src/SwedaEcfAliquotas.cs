/*
 * Reads the fields of the last Z reduction and fills the tax-rate and non-fiscal totalizer
 * structures from them, and wraps Convecf driver calls that cancel a coupon, read the last
 * document type and cancel an item surcharge or discount. Every driver wrapper passes the raw
 * integer result to TrataRetorno to build a RetornoIF, then may swap the first error for another
 * message. The list from MontaListaTNFSRedZ always has the 16 entries that
 * ConverteListaTotalizadoresNaoFiscaisRedZ reads. ValidaAliquota turns index codes such as TI01
 * into the driver's rate strings, using the shared aliquotas field, which it loads on first use.
 */
#region Referências
using System;
using System.Collections.Generic;
using System.Text;
using Draberix.Automacao.ECF;
#endregion
namespace Draberix.Automacao.ECF.Sweda
{
    public partial class SwedaEcf : ECF, IECF
    {
        #region Variáveis
        #endregion

        #region Métodos Privados

        /// <summary>
        /// Splits two fixed-width fields of the Z data into per-rate amounts and puts them into
        /// aliquotasIf, which is both updated by ref and returned. The two totals are added to
        /// whatever the caller passes in, so callers must start them at zero to get only this
        /// reduction's sums. dadosUltimaZ needs at least 38 entries; field 16 must hold at least
        /// 224 characters (16 × 14) and field 37 at least 196 (14 × 14), or Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static AliquotasIF AdicionaTotalizadoresFiscaisRedZ(string[] dadosUltimaZ, ref decimal totalIcmsTributado, ref decimal totalIssqnTributado, ref AliquotasIF aliquotasIf)
        {

            // One slot per taxed ICMS rate and per taxed ISSQN rate, in the order the fields list
            // them; the per-rate fill methods take these arrays by position.
            string[] icmsTributadoX = new string[16];
            string[] issqnTributadoX = new string[14];

            int j = 0;

            // j steps by 14, so slot i covers characters 14·i to 14·i+13; slot 3, for example,
            // reads offset 42, length 14.
            for (int i = 0; i < 16; i++)
            {
                icmsTributadoX[i] = (dadosUltimaZ[16].Substring(j, 14));
                j = j + 14;
                // Each 14-character slice goes through FormataDecimal on its own, so the ICMS
                // total is the sum of the 16 values after conversion, not a value read from the
                // printer.
                totalIcmsTributado += FormataDecimal(icmsTributadoX[i]);
            }

            // The offset must go back to zero because the ISSQN slices start at the beginning of a
            // different field.
            j = 0;

            for (int i = 0; i < 14; i++)
            {
                // Field 37 holds 14 slices of the same 14-character width, read with the same
                // offset walk as the ICMS field.
                issqnTributadoX[i] = (dadosUltimaZ[37].Substring(j, 14));
                j = j + 14;
                totalIssqnTributado += FormataDecimal(issqnTributadoX[i]);
            }

            // The ICMS fill runs before the ISS fill, and both run before the fixed totalizers
            // below. Because of this order, the II01/NI01/FI01/IS01/NS01/FS01 values always come
            // from fields 17–22, even if the fill methods set them.
            aliquotasIf = PreencherValorAliquotasICMS(icmsTributadoX, ref aliquotasIf);
            aliquotasIf = PreencherValorAliquotasISS(issqnTributadoX, ref aliquotasIf);

            // Fields 17, 18 and 19 go to the first exempt, non-taxed and substitution ICMS slots.
            // The 02 slots are not set here.
            decimal _vlrIsento = FormataDecimal(dadosUltimaZ[17]);
            aliquotasIf.II01.VlrAcumulado = _vlrIsento;
            decimal _vlrNTributados = FormataDecimal(dadosUltimaZ[18]);
            aliquotasIf.NI01.VlrAcumulado = _vlrNTributados;
            decimal _vlrFTributados = FormataDecimal(dadosUltimaZ[19]);
            aliquotasIf.FI01.VlrAcumulado = _vlrFTributados;

            // Fields 20, 21 and 22 fill the matching ISSQN slots IS01, NS01 and FS01 in the same
            // way.
            decimal _vlrIsento2 = FormataDecimal(dadosUltimaZ[20]);
            aliquotasIf.IS01.VlrAcumulado = _vlrIsento2;
            decimal _vlrNTributados2 = FormataDecimal(dadosUltimaZ[21]);
            aliquotasIf.NS01.VlrAcumulado = _vlrNTributados2;
            decimal _vlrFTributados2 = FormataDecimal(dadosUltimaZ[22]);
            aliquotasIf.FS01.VlrAcumulado = _vlrFTributados2;

            return aliquotasIf;
        }
        /// <summary>
        /// Builds the 16 non-fiscal totalizers from the Z data and the per-totalizer arrays.
        /// Entries 0 and 1 are fixed names whose values and counters come from the Z fields.
        /// Entries 2–15 come from nomesTotalizadoresNF, valor and contador at the same index, so
        /// those arrays need at least 16 items, and their items 0 and 1 are ignored.
        /// </summary>
        private static List<TotalizadorNaoFiscalIF> MontaListaTNFSRedZ(string[] valor, string[] contador, string[] nomesTotalizadoresNF, string[] dadosUltimaZ)
        {
            List<TotalizadorNaoFiscalIF> listaTnfs = new List<TotalizadorNaoFiscalIF>();

            // The count of 16 matches the T01–T16 slots that
            // ConverteListaTotalizadoresNaoFiscaisRedZ fills, so the list's order is the slot
            // order.
            for (int i = 0; i < 16; i++)
            {
                TotalizadorNaoFiscalIF tnf = new TotalizadorNaoFiscalIF();

                // The first two totalizers take their value from Z fields 30 and 31, not from the
                // valor array.
                if (i == 0)
                {
                    tnf.Nome = "SANGRIA";
                    tnf.Valor = FormataDecimal(dadosUltimaZ[30]);
                    // The counters of the first two totalizers are 4-character slices of Z field
                    // 10, at offset 112 for the first and offset 116 for the second, so that field
                    // must be at least 120 characters long.
                    tnf.Ceo = dadosUltimaZ[10].Substring(112, 4).ToInt32();
                }
                else if (i == 1)
                {
                    tnf.Nome = "SUPRIMENTO";
                    tnf.Valor = FormataDecimal(dadosUltimaZ[31]);
                    tnf.Ceo = dadosUltimaZ[10].Substring(116, 4).ToInt32();
                }
                else
                {
                    // From index 2 on, name, value and counter come from the arrays given by the
                    // caller, and ToInt32 turns the counter text into the Ceo value.
                    tnf.Nome = nomesTotalizadoresNF[i];
                    tnf.Valor = FormataDecimal(valor[i]);
                    tnf.Ceo = contador[i].ToInt32();
                }
                listaTnfs.Add(tnf);
            }

            return listaTnfs;
        }
        /// <summary>
        /// Copies the list position by position into the named slots T01–T16 (index 0 to T01, index
        /// 15 to T16). A null list gives a new, unfilled TotalizadoresNaoFiscaisIF. A non-null list
        /// with fewer than 16 items throws ArgumentOutOfRangeException; items past 15 are ignored.
        /// </summary>
        private static TotalizadoresNaoFiscaisIF ConverteListaTotalizadoresNaoFiscaisRedZ(List<TotalizadorNaoFiscalIF> lstTnfs)
        {
            TotalizadoresNaoFiscaisIF tnfs = new TotalizadoresNaoFiscaisIF();

            if (lstTnfs != null)
            {
                // The loop always runs 16 times and each case copies the value, name and counter
                // of a single entry, so the slot count and the list length must agree.
                for (int i = 0; i < 16; i++)
                {
                    switch(i)
                    {
                        case 0:
                            tnfs.T01.Valor = lstTnfs[i].Valor;
                            tnfs.T01.Nome = lstTnfs[i].Nome;
                            tnfs.T01.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 1:
                            tnfs.T02.Valor = lstTnfs[i].Valor;
                            tnfs.T02.Nome = lstTnfs[i].Nome;
                            tnfs.T02.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 2:
                            tnfs.T03.Valor = lstTnfs[i].Valor;
                            tnfs.T03.Nome = lstTnfs[i].Nome;
                            tnfs.T03.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 3:
                            tnfs.T04.Valor = lstTnfs[i].Valor;
                            tnfs.T04.Nome = lstTnfs[i].Nome;
                            tnfs.T04.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 4:
                            tnfs.T05.Valor = lstTnfs[i].Valor;
                            tnfs.T05.Nome = lstTnfs[i].Nome;
                            tnfs.T05.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 5:
                            tnfs.T06.Valor = lstTnfs[i].Valor;
                            tnfs.T06.Nome = lstTnfs[i].Nome;
                            tnfs.T06.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 6:
                            tnfs.T07.Valor = lstTnfs[i].Valor;
                            tnfs.T07.Nome = lstTnfs[i].Nome;
                            tnfs.T07.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 7:
                            tnfs.T08.Valor = lstTnfs[i].Valor;
                            tnfs.T08.Nome = lstTnfs[i].Nome;
                            tnfs.T08.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 8:
                            tnfs.T09.Valor = lstTnfs[i].Valor;
                            tnfs.T09.Nome = lstTnfs[i].Nome;
                            tnfs.T09.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 9:
                            tnfs.T10.Valor = lstTnfs[i].Valor;
                            tnfs.T10.Nome = lstTnfs[i].Nome;
                            tnfs.T10.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 10:
                            tnfs.T11.Valor = lstTnfs[i].Valor;
                            tnfs.T11.Nome = lstTnfs[i].Nome;
                            tnfs.T11.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 11:
                            tnfs.T12.Valor = lstTnfs[i].Valor;
                            tnfs.T12.Nome = lstTnfs[i].Nome;
                            tnfs.T12.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 12:
                            tnfs.T13.Valor = lstTnfs[i].Valor;
                            tnfs.T13.Nome = lstTnfs[i].Nome;
                            tnfs.T13.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 13:
                            tnfs.T14.Valor = lstTnfs[i].Valor;
                            tnfs.T14.Nome = lstTnfs[i].Nome;
                            tnfs.T14.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 14:
                            tnfs.T15.Valor = lstTnfs[i].Valor;
                            tnfs.T15.Nome = lstTnfs[i].Nome;
                            tnfs.T15.Ceo = lstTnfs[i].Ceo;
                            break;
                        case 15:
                            tnfs.T16.Valor = lstTnfs[i].Valor;
                            tnfs.T16.Nome = lstTnfs[i].Nome;
                            tnfs.T16.Ceo = lstTnfs[i].Ceo;
                            break;
                    }
                }
            }
            return tnfs; 
        }
        /// <summary>
        /// Maps the surcharge/discount kind to two one-character codes: the first is "A" for
        /// surcharge or "D" for discount, the second is "%" for percentage or "$" for amount;
        /// DescontoValor, for example, gives {"D", "$"}. For any other enum value, both entries
        /// stay null.
        /// </summary>
        private static string[] RetornaSimboloDescAcres(IAD_IF iad)
        {
            string[] simbolo = new string[2];
            switch (iad)
            {
                case IAD_IF.AcrescimoPercentual:
                    simbolo[0] = "A";
                    simbolo[1] = "%";
                    break;
                case IAD_IF.AcrescimoValor:
                    simbolo[0] = "A";
                    simbolo[1] = "$";
                    break;
                case IAD_IF.DescontoPercentual:
                    simbolo[0] = "D";
                    simbolo[1] = "%";
                    break;
                case IAD_IF.DescontoValor:
                    simbolo[0] = "D";
                    simbolo[1] = "$";
                    break;
            }

            return simbolo;
        }
        /// <summary>
        /// Cancela o cupom fiscal
        /// </summary>
        private RetornoIF CancelaCupom()
        {
            // Ret starts with message -1, so this result stands if TrataRetorno never replaces
            // Ret; a thrown exception sets message 0 in the catch block.
            int retorno = 0;
            RetornoIF Ret = new RetornoIF();
            Ret.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // The driver returns an integer status; TrataRetorno turns it into a new RetornoIF
                // through its out parameter, replacing the object made above.
                retorno = Draberix.Automacao.ECF.Sweda.Drivers.Convecf.ECF_CancelaCupom();
                TrataRetorno(retorno, out Ret);
                if (Ret.Erros.Count > 0)
                {
                    // Only the first error is looked at. Code 162 or 2 is removed and message 166
                    // is added; since Add appends, that message goes after any other errors, not
                    // in first place.
                    if (Ret.Erros[0].Codigo == 162 || Ret.Erros[0].Codigo == 2)
                    {
                        Ret.Erros.RemoveRange(0, 1);
                        Ret.Erros.Add(RetornoIF.RetornaMensagem(166));
                    }
                    // Whenever any error is present, whether or not it was remapped, the serial
                    // port is closed. The close call's status is stored in retorno but is not put
                    // into Ret.
                    retorno = Draberix.Automacao.ECF.Sweda.Drivers.Convecf.ECF_FechaPortaSerial();
                }
            }
            catch (Exception ex)
            {
                // An exception from the driver call or from processing makes the result message 0,
                // with the exception wrapped as error message 2, so callers get a RetornoIF rather
                // than an exception.
                Ret.Retorno = RetornoIF.RetornaMensagem(0);
                Ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return Ret;
        }
        /// <summary>
        /// Retorna o tipo de documento do último cabeçalho emitido.
        /// </summary>
        private RetornoIF RetornaTipoUltimoDocumento(out string tipoDoc)
        {
            int retorno = 0;
            RetornoIF Ret = new RetornoIF();
            Ret.Retorno = RetornoIF.RetornaMensagem(-1);
            // The driver writes the document type into this StringBuilder, which starts with a
            // capacity of 3.
            StringBuilder pDocumento = new StringBuilder(3);
            retorno = Draberix.Automacao.ECF.Sweda.Drivers.Convecf.ECF_TipoUltimoDocumento(pDocumento);
            // This method has no try/catch, so an exception from the driver call goes straight to
            // the caller.
            TrataRetorno(retorno, out Ret);
            // tipoDoc is set only when the result code is 1; on any other code the caller gets
            // null and should check Ret before using it.
            tipoDoc = null;
            if (Ret.Retorno.Codigo == 1)
                tipoDoc = pDocumento.ToString();
            return Ret;
        }
        /// <summary>
        /// Cancela o acréscimo/desconto em um item do Cupom Fiscal
        /// </summary>
        /// <returns>Devolve RetornoIF</returns>
        private RetornoIF CancelaAcrescimoDescontoItemCupomFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF Ret = new RetornoIF();
            Ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            try
            {
                // pNumItem is then set from ValidaIndice's out parameter, so the two assignments
                // before it do not change the string sent to the driver. The value 3 given here
                // differs from the 2 given by the non-fiscal variant.
                string pNumItem = new string(' ', 3);
                pNumItem = numItem.ToString();
                Ret = ValidaIndice(numItem, 3, out pNumItem);
                // The driver is called only when ValidaIndice returns code 1; otherwise its
                // RetornoIF goes back unchanged.
                if (Ret.Retorno.Codigo == 1)
                {
                    // The same driver call serves both cases: "A" cancels the item's surcharge and
                    // "D" cancels its discount.
                    if (cancelaAcrescimo)
                        retorno = Draberix.Automacao.ECF.Sweda.Drivers.Convecf.ECF_CancelaAcrescimoDescontoItemMFD("A", pNumItem);
                    else
                        retorno = Draberix.Automacao.ECF.Sweda.Drivers.Convecf.ECF_CancelaAcrescimoDescontoItemMFD("D", pNumItem);

                    TrataRetorno(retorno, out Ret);
                    if (Ret.Erros.Count > 0)
                    {
                        // Codes 118 and 184 in the first position are swapped for messages 370 and
                        // 147, and the result code is set to 0. The new message goes to the end of
                        // the error list.
                        if(Ret.Erros[0].Codigo ==118)
                        {
                            Ret.Retorno = RetornoIF.RetornaMensagem(0);
                            Ret.Erros.RemoveRange(0, 1);
                            Ret.Erros.Add(RetornoIF.RetornaMensagem(370));
                        }
                        else if (Ret.Erros[0].Codigo == 184)
                        {
                            Ret.Retorno = RetornoIF.RetornaMensagem(0);
                            Ret.Erros.RemoveRange(0, 1);
                            Ret.Erros.Add(RetornoIF.RetornaMensagem(147));
                        }
                    }
                        
                }

            }
            catch (Exception ex)
            {
                Ret.Retorno = RetornoIF.RetornaMensagem(0);
                Ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return Ret;
        }
        /// <summary>
        /// Cancela o acréscimo/desconto em um item do Cupom Não Fiscal
        /// </summary>
        /// <param name="numItem">numeroDoItem</param>
        /// <returns>Devolve RetornoIF</returns>
        private RetornoIF CancelaAcrescimoDescontoItemCupomNaoFiscal(int numItem, bool cancelaAcrescimo)
        {
            RetornoIF Ret = new RetornoIF();
            Ret.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;

            try
            {
                string pNumItem = new string(' ', 3);
                pNumItem = numItem.ToString();
                // Same flow as the fiscal version, but ValidaIndice is given 2, and only code 184
                // is remapped (to 147). Code 118 stays as TrataRetorno reported it.
                Ret = ValidaIndice(numItem, 2, out pNumItem);
                if (Ret.Retorno.Codigo == 1)
                {
                    if (cancelaAcrescimo)
                        retorno = Draberix.Automacao.ECF.Sweda.Drivers.Convecf.ECF_CancelaAcrescimoDescontoItemMFD("A", pNumItem);
                    else
                        retorno = Draberix.Automacao.ECF.Sweda.Drivers.Convecf.ECF_CancelaAcrescimoDescontoItemMFD("D", pNumItem);
                    TrataRetorno(retorno, out Ret);
                    if (Ret.Erros.Count > 0)
                    {
                        // Only the first error is checked; when it is replaced, the result also
                        // becomes message 0 so callers see a failure.
                        if (Ret.Erros[0].Codigo == 184)
                        {
                            Ret.Retorno = RetornoIF.RetornaMensagem(0);
                            Ret.Erros.RemoveRange(0, 1);
                            Ret.Erros.Add(RetornoIF.RetornaMensagem(147));
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                Ret.Retorno = RetornoIF.RetornaMensagem(0);
                Ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return Ret;
        }
        /// <summary>
        /// Chama o método LeCadastroAliquotas(out AliquotasIF aliquotas); retorna RetornoIF
        /// </summary>
        private RetornoIF ValidaAliquota(ref string aliq)
        {
            // Ret starts at message 0, so it stays a failure unless a matched case sets message 1.
            // aliq is passed by ref and, on a match, is replaced by the driver's rate string.
            RetornoIF Ret = new RetornoIF() {Retorno = RetornoIF.RetornaMensagem(0)};
            aliq = aliq.AsString();
            // The shared aliquotas field is loaded from the printer only the first time it is
            // null; later calls reuse it, so rate changes made after that are not seen here unless
            // the field is reset to null.
            if (aliquotas == null)
            { 
                LeCadastroAliquotas(out aliquotas);
            }
            // The rate is formatted with 2 decimals and the ToEven rounding rule before it is put
            // into the code.
            Framework.Core.RoundingRule rr = Framework.Core.RoundingRule.ToEven;

            switch (aliq)
            {
                case "TI01":
                    // A rate below 10 gets "T0" before the formatted value and a rate of 10 or
                    // more gets only "T", so the digits after the letter keep the same width for
                    // one- and two-digit rates. The TS cases follow the same rule with "S".
                    if (aliquotas.TI01.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI01.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI01.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case "TI02":
                    if (aliquotas.TI02.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI02.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI02.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI03":
                    if (aliquotas.TI03.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI03.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI03.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI04":
                    if (aliquotas.TI04.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI04.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI04.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI05":
                    if (aliquotas.TI05.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI05.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI05.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI06":
                    if (aliquotas.TI06.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI06.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI06.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI07":
                    if (aliquotas.TI07.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI07.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI07.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI08":
                    if (aliquotas.TI08.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI08.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI08.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI09":
                    if (aliquotas.TI09.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI09.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI09.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI10":
                    if (aliquotas.TI10.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI10.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI10.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI11":
                    if (aliquotas.TI11.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI11.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI11.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI12":
                    if (aliquotas.TI12.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI12.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI12.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI13":
                    if (aliquotas.TI13.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI13.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI13.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI14":
                    if (aliquotas.TI14.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI14.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI14.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI15":
                    if (aliquotas.TI15.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI15.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI15.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TI16":
                    if (aliquotas.TI16.Aliquota < 10)
                        aliq = "T0" + aliquotas.TI16.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "T" + aliquotas.TI16.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                // Exempt, non-taxed and substitution ICMS indexes map straight to fixed
                // two-character codes and do not need the loaded rate values.
                case "II01":
                    aliq = "I1";

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "II02":
                    aliq = "I2";

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FI01":
                    aliq = "F1";

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "FI02":
                    aliq = "F2";

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NI01":
                    aliq = "N1";

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "NI02":
                    aliq = "N2";

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS01":
                    if (aliquotas.TS01.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS01.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS01.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS02":
                    if (aliquotas.TS02.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS02.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS02.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS03":
                    if (aliquotas.TS03.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS03.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS03.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS04":
                    if (aliquotas.TS04.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS04.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS04.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS05":
                    if (aliquotas.TS05.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS05.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS05.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS06":
                    if (aliquotas.TS06.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS06.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS06.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS07":
                    if (aliquotas.TS07.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS07.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS07.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS08":
                    if (aliquotas.TS08.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS08.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS08.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS09":
                    if (aliquotas.TS09.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS09.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS09.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS10":
                    if (aliquotas.TS10.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS10.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS10.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS11":
                    if (aliquotas.TS11.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS11.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS11.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS12":
                    if (aliquotas.TS12.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS12.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS12.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS13":
                    if (aliquotas.TS13.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS13.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS13.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS14":
                    if (aliquotas.TS14.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS14.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS14.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS15":
                    if (aliquotas.TS15.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS15.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS15.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "TS16":
                    if (aliquotas.TS16.Aliquota < 10)
                        aliq = "S0" + aliquotas.TS16.Aliquota.ToDecimalFormat(2, rr);
                    else
                        aliq = "S" + aliquotas.TS16.Aliquota.ToDecimalFormat(2, rr);

                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                // These ISSQN indexes count as valid but leave aliq as it was after AsString,
                // unlike the ICMS ones, which are translated.
                case "IS01":
                case "IS02":
                case "FS01":
                case "FS02":
                case "NS01":
                case "NS02":
                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(1);
                    break;

                // An unknown index adds error 4 and ends with result 0. Warning 250 is set here
                // too, as it is on every path through the switch.
                default:
                    Ret.Erros.Add(RetornoIF.RetornaMensagem(4));
                    
                    Ret.Aviso = RetornoIF.RetornaMensagem(250);
                    Ret.Retorno = RetornoIF.RetornaMensagem(0);
                    break;

            }

            return Ret;
        } 
        #endregion
    }
}
