/*
 * Reads printer and coupon state through the Epson native interface, turns the raw status buffers
 * and error codes into numbered library messages, and uses those readings to guard fiscal-coupon
 * operations. RetornaStatus is the dispatcher: a status number selects either a field decode in
 * EstadoEcf or one of the RetornaStatus helpers. The open, cancel and item-cancel operations call
 * RetornaStatus again after a native failure, so that a status reading can replace the native
 * error. Each method here that calls the native interface opens EstruturaPastas(true, "Epson") and
 * calls EstruturaPastas(false, "Epson") after its try/catch, so the closing call runs even when an
 * exception was caught. Results travel as RetornoIF objects: Retorno holds the outcome, code 1 is
 * tested before going on, and Erros collects failures.
 */
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Epson;
using Draberix.Framework.IO;
using System;

namespace Draberix.Automacao.ECF.Epson
{
    public partial class EPTMT81F : ECF, IECF
    {
        /// <summary>
        /// Queries the printer once and decodes one field of the returned state, chosen by codigo.
        /// Codes 0, 2, 3 and 4 read the status buffer and codes 5 to 8 read the situacao buffer.
        /// Any other codigo, or a field value no branch matches, leaves retorno as freshly
        /// constructed. The codes RetornaStatus passes in here are 0, 2, 4, 5, 6, 7 and 8.
        /// </summary>
        public RetornoIF EstadoEcf(int codigo)
        {
            // Branches that set nothing return this default Retorno unchanged; case 3 with a field
            // other than "1" is one of them.
            RetornoIF retorno = new RetornoIF();
            try
            {
                // Opened here and closed after the empty catch, so the pair stays balanced even
                // when the native call throws.
                EstruturaPastas(true, "Epson");
                // The native call fills these buffers by ref, so each one is pre-sized with
                // spaces: 16 characters for status and for situacao.
                string status = new string(' ', 16);
                string situacao = new string(' ', 16);
                // extra is pre-sized to 4 characters and extendido to 100; extra takes part in the
                // empty-buffer test below, but extendido is never read in this method.
                string extra = new string(' ', 4);
                string extendido = new string(' ', 100);
                // A non-zero result goes to the error branch below; only a zero result leads to
                // the field-by-field decoding.
                int result = global::Epson.InterfaceEpson.EPSON_Obter_Estado_ImpressoraEX(ref status, ref situacao, ref extra, ref extendido);
                if (result != 0)
                {
                    // Each buffer is stripped of NUL characters and trimmed before the test, so a
                    // buffer holding only NULs and spaces counts as empty. When status, situacao
                    // and extra all come back empty, the result is not translated and message 258
                    // is reported directly.
                    if (status.Replace("\0", "").Trim().Equals("") &&
                    situacao.Replace("\0", "").Trim().Equals("") &&
                    extra.Replace("\0", "").Trim().Equals(""))
                    {
                        // 258 is also the code that AbreCupomFiscal, CancelaCupomFiscal and
                        // CancelaItemCupomFiscal exclude before they query status again after a
                        // failure.
                        retorno.Retorno = RetornoIF.RetornaMensagem(258);
                    }
                    else
                    {
                        // TrataRetorno supplies retorno through its out parameter, so the object
                        // created above is replaced by the translated native result.
                        TrataRetorno(result, out retorno);
                    }
                }
                else
                {
                    // Every case compares text fields taken by offset and length with '0'/'1'
                    // strings, never with numbers; there is no default, so unlisted codes fall
                    // through with the default retorno.
                    switch (codigo)
                    {
                        case 0:
                            // Offset 0 of status: "1" gives message 184, and anything else,
                            // including a space left in the buffer, gives 278.
                            if (SeparaString(status, 0, 1) == "1")
                                retorno.Retorno = RetornoIF.RetornaMensagem(184);
                            else
                                retorno.Retorno = RetornoIF.RetornaMensagem(278);
                            break;
                        case 2:
                            // Offset 14 is read first but matters only when offset 2 is not "1".
                            // With offset 2 at "1" the answer is 262 whatever offset 14 holds.
                            // Offset 2 "0" with offset 14 "1" gives 251, and both at "0" gives
                            // 265.
                            bool permiteVirarFolha = SeparaString(status, 14, 1) == "1";
                            if (SeparaString(status, 2, 1) == "1")
                                retorno.Retorno = RetornoIF.RetornaMensagem(262);
                            else if (permiteVirarFolha)
                                retorno.Retorno = RetornoIF.RetornaMensagem(251);
                            else
                                retorno.Retorno = RetornoIF.RetornaMensagem(265);
                            break;
                        case 3:
                            // Only a "1" at offset 15 sets a message, 251, the same message case 2
                            // can return; any other value leaves the default.
                            if (SeparaString(status, 15, 1) == "1")
                                retorno.Retorno = RetornoIF.RetornaMensagem(251);
                            break;
                        case 4: // Gaveta
                            // ModoGaveta changes how the offset-3 flag of status is read. In mode
                            // "0", a "1" gives 307 and anything else gives 306. In any other mode,
                            // a null ModoGaveta included, the mapping is reversed.
                            if (_configuracao.ModoGaveta == "0")
                            {
                                if (SeparaString(status, 3, 1) == "1")
                                    retorno.Retorno = RetornoIF.RetornaMensagem(307);
                                else
                                    retorno.Retorno = RetornoIF.RetornaMensagem(306);
                            }
                            else
                            {
                                if (SeparaString(status, 3, 1) == "1")
                                    retorno.Retorno = RetornoIF.RetornaMensagem(306);
                                else
                                    retorno.Retorno = RetornoIF.RetornaMensagem(307);
                            }
                            break;
                        case 5:
                            // Offset 3 of situacao: "1" gives 274, and anything else gives 273.
                            if (SeparaString(situacao, 3, 1) == "1")
                                retorno.Retorno = RetornoIF.RetornaMensagem(274);
                            else
                                retorno.Retorno = RetornoIF.RetornaMensagem(273);
                            break;
                        case 6:
                            // The four characters at offsets 12 to 15 of situacao are matched as
                            // text. "0010" and "0011" both give 120. A pattern not listed, such as
                            // "0101" or "1100", leaves the default Retorno.
                            if (SeparaString(situacao, 12, 4) == "0000")
                                retorno.Retorno = RetornoIF.RetornaMensagem(322);
                            else if (SeparaString(situacao, 12, 4) == "0001")
                                retorno.Retorno = RetornoIF.RetornaMensagem(118);
                            else if (SeparaString(situacao, 12, 4) == "0010")
                                retorno.Retorno = RetornoIF.RetornaMensagem(120);
                            else if (SeparaString(situacao, 12, 4) == "0011")
                                retorno.Retorno = RetornoIF.RetornaMensagem(120);
                            else if (SeparaString(situacao, 12, 4) == "0100")
                                retorno.Retorno = RetornoIF.RetornaMensagem(121);
                            else if (SeparaString(situacao, 12, 4) == "1000")
                                retorno.Retorno = RetornoIF.RetornaMensagem(119);
                            break;
                        case 7:
                            // The two characters at offsets 4 and 5 of situacao: "00" gives 292,
                            // and "01", "10" and "11" each give 293. Any other text, such as two
                            // spaces, leaves the default.
                            if (SeparaString(situacao, 4, 2) == "00")
                                retorno.Retorno = RetornoIF.RetornaMensagem(292);
                            else if (SeparaString(situacao, 4, 2) == "01")
                                retorno.Retorno = RetornoIF.RetornaMensagem(293);
                            else if (SeparaString(situacao, 4, 2) == "10")
                                retorno.Retorno = RetornoIF.RetornaMensagem(293);
                            if (SeparaString(situacao, 4, 2) == "11")
                                retorno.Retorno = RetornoIF.RetornaMensagem(293);
                            break;
                        case 8:
                            // Offset 8 of situacao: "1" gives 302, and anything else gives 303.
                            if (SeparaString(situacao, 8, 1) == "1")
                                retorno.Retorno = RetornoIF.RetornaMensagem(302);
                            else
                                retorno.Retorno = RetornoIF.RetornaMensagem(303);
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Runs after the empty catch, so an exception from the native call or from decoding is
            // dropped, and the caller gets whatever retorno held at that moment.
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Translates a printer error code given as text into a library message through a fixed
        /// table. Most keys are four hexadecimal digits; the others are "406" and "DESL". Matching
        /// is exact after upper-casing, so surrounding spaces, padding or a missing leading zero
        /// send a code to the default, message 999.
        /// </summary>
        private static MensagemIF RetornaErro(string numErro)
        {
            MensagemIF retorno;
            // Upper-casing lets a lower-case code such as "080a" match the "080A" key; a null
            // numErro throws here, and nothing in this method catches it.
            switch (numErro.ToUpper())
            {
                // "0001" maps to message 0 and "0000" to message 1, the same two messages
                // RetornaMetodo returns for 0 and 1.
                case "0001":
                    retorno = RetornoIF.RetornaMensagem(0);
                    break;
                case "0000":
                    retorno = RetornoIF.RetornaMensagem(1);
                    break;
                case "0521":
                    retorno = RetornoIF.RetornaMensagem(4);
                    break;
                case "0301":
                    retorno = RetornoIF.RetornaMensagem(12);
                    break;
                case "0908":
                    retorno = RetornoIF.RetornaMensagem(13);
                    break;
                case "0217":
                    retorno = RetornoIF.RetornaMensagem(23);
                    break;
                case "0807":
                    retorno = RetornoIF.RetornaMensagem(30);
                    break;
                case "0202":
                    retorno = RetornoIF.RetornaMensagem(54);
                    break;
                case "0107":
                    retorno = RetornoIF.RetornaMensagem(57);
                    break;
                case "080A":
                    retorno = RetornoIF.RetornaMensagem(62);
                    break;
                case "051D":
                    retorno = RetornoIF.RetornaMensagem(65);
                    break;
                case "0A1A":
                    retorno = RetornoIF.RetornaMensagem(66);
                    break;
                case "0A1B":
                    retorno = RetornoIF.RetornaMensagem(67);
                    break;
                case "0E1D":
                    retorno = RetornoIF.RetornaMensagem(78);
                    break;
                case "050D":
                    retorno = RetornoIF.RetornaMensagem(79);
                    break;
                case "050E":
                    retorno = RetornoIF.RetornaMensagem(81);
                    break;
                case "051C":
                    retorno = RetornoIF.RetornaMensagem(96);
                    break;
                case "0803":
                    retorno = RetornoIF.RetornaMensagem(110);
                    break;
                case "0304":
                    retorno = RetornoIF.RetornaMensagem(112);
                    break;
                // Several keys share one message. "0304" and "0305" both give 112, and the pairs
                // 090F/0910, 0A02/0A08 and 0914/0915 give 130, 159 and 321. 0A1F and 0A25 both
                // give 371.
                case "0305":
                    retorno = RetornoIF.RetornaMensagem(112);
                    break;
                case "0A0E":
                    retorno = RetornoIF.RetornaMensagem(115);
                    break;
                case "090F":
                    retorno = RetornoIF.RetornaMensagem(130);
                    break;
                case "0910":
                    retorno = RetornoIF.RetornaMensagem(130);
                    break;
                case "0907":
                    retorno = RetornoIF.RetornaMensagem(134);
                    break;
                case "0A20":
                    retorno = RetornoIF.RetornaMensagem(135);
                    break;
                case "0905":
                    retorno = RetornoIF.RetornaMensagem(140);
                    break;
                case "0E11":
                    retorno = RetornoIF.RetornaMensagem(156);
                    break;
                case "090C":
                    retorno = RetornoIF.RetornaMensagem(158);
                    break;
                case "0A02":
                    retorno = RetornoIF.RetornaMensagem(159);
                    break;
                case "0A08":
                    retorno = RetornoIF.RetornaMensagem(159);
                    break;
                case "0E07":
                    retorno = RetornoIF.RetornaMensagem(160);
                    break;
                case "0E0F":
                    retorno = RetornoIF.RetornaMensagem(175);
                    break;
                case "051F":
                    retorno = RetornoIF.RetornaMensagem(207);
                    break;
                case "0A1F":
                    retorno = RetornoIF.RetornaMensagem(371);
                    break;
                case "020B":
                    retorno = RetornoIF.RetornaMensagem(232);
                    break;
                case "0601":
                    retorno = RetornoIF.RetornaMensagem(293);
                    break;
                case "0606":
                    retorno = RetornoIF.RetornaMensagem(297);
                    break;
                case "0914":
                    retorno = RetornoIF.RetornaMensagem(321);
                    break;
                case "0915":
                    retorno = RetornoIF.RetornaMensagem(321);
                    break;
                case "0A0B":
                    retorno = RetornoIF.RetornaMensagem(317);
                    break;
                case "0702":
                    retorno = RetornoIF.RetornaMensagem(318);
                    break;
                case "0E12":
                    retorno = RetornoIF.RetornaMensagem(320);
                    break;
                case "0E1E":
                    retorno = RetornoIF.RetornaMensagem(325);
                    break;
                case "0502":
                    retorno = RetornoIF.RetornaMensagem(329);
                    break;
                case "0A11":
                    retorno = RetornoIF.RetornaMensagem(370);
                    break;
                case "0A25":
                    retorno = RetornoIF.RetornaMensagem(371);
                    break;
                // "406" is the only three-character key, and RetornaErro(int) called with 406
                // produces exactly this text.
                case "406":
                    retorno = RetornoIF.RetornaMensagem(247);
                    break;
                // A non-hexadecimal key that gives 258, the same message EstadoEcf reports when
                // the status buffers come back empty.
                case "DESL":
                    retorno = RetornoIF.RetornaMensagem(258);
                    break;
                // From this key onward the table mostly hands out message numbers that rise in
                // step with the key order, starting at 470.
                case "0002":
                    retorno = RetornoIF.RetornaMensagem(470);
                    break;
                case "0003":
                    retorno = RetornoIF.RetornaMensagem(471);
                    break;
                case "0101":
                    retorno = RetornoIF.RetornaMensagem(472);
                    break;
                case "0102":
                    retorno = RetornoIF.RetornaMensagem(473);
                    break;
                case "0106":
                    retorno = RetornoIF.RetornaMensagem(474);
                    break;
                case "0108":
                    retorno = RetornoIF.RetornaMensagem(475);
                    break;
                case "0109":
                    retorno = RetornoIF.RetornaMensagem(476);
                    break;
                case "0201":
                    retorno = RetornoIF.RetornaMensagem(477);
                    break;
                case "0203":
                    retorno = RetornoIF.RetornaMensagem(478);
                    break;
                case "0204":
                    retorno = RetornoIF.RetornaMensagem(479);
                    break;
                case "0205":
                    retorno = RetornoIF.RetornaMensagem(480);
                    break;
                case "0206":
                    retorno = RetornoIF.RetornaMensagem(481);
                    break;
                case "0207":
                    retorno = RetornoIF.RetornaMensagem(482);
                    break;
                case "0208":
                    retorno = RetornoIF.RetornaMensagem(483);
                    break;
                case "0209":
                    retorno = RetornoIF.RetornaMensagem(484);
                    break;
                case "020A":
                    retorno = RetornoIF.RetornaMensagem(485);
                    break;
                case "020C":
                    retorno = RetornoIF.RetornaMensagem(486);
                    break;
                case "020D":
                    retorno = RetornoIF.RetornaMensagem(487);
                    break;
                case "020E":
                    retorno = RetornoIF.RetornaMensagem(488);
                    break;
                case "020F":
                    retorno = RetornoIF.RetornaMensagem(489);
                    break;
                case "0210":
                    retorno = RetornoIF.RetornaMensagem(490);
                    break;
                case "0211":
                    retorno = RetornoIF.RetornaMensagem(491);
                    break;
                case "0212":
                    retorno = RetornoIF.RetornaMensagem(492);
                    break;
                case "0213":
                    retorno = RetornoIF.RetornaMensagem(493);
                    break;
                case "0214":
                    retorno = RetornoIF.RetornaMensagem(494);
                    break;
                case "0215":
                    retorno = RetornoIF.RetornaMensagem(495);
                    break;
                case "0302":
                    retorno = RetornoIF.RetornaMensagem(496);
                    break;
                case "0303":
                    retorno = RetornoIF.RetornaMensagem(497);
                    break;
                case "0306":
                    retorno = RetornoIF.RetornaMensagem(498);
                    break;
                case "0307":
                    retorno = RetornoIF.RetornaMensagem(499);
                    break;
                case "0308":
                    retorno = RetornoIF.RetornaMensagem(500);
                    break;
                case "0309":
                    retorno = RetornoIF.RetornaMensagem(501);
                    break;
                case "030A":
                    retorno = RetornoIF.RetornaMensagem(502);
                    break;
                case "030B":
                    retorno = RetornoIF.RetornaMensagem(503);
                    break;
                case "030C":
                    retorno = RetornoIF.RetornaMensagem(504);
                    break;
                case "030E":
                    retorno = RetornoIF.RetornaMensagem(505);
                    break;
                case "0401":
                    retorno = RetornoIF.RetornaMensagem(506);
                    break;
                case "0402":
                    retorno = RetornoIF.RetornaMensagem(507);
                    break;
                case "0501":
                    retorno = RetornoIF.RetornaMensagem(508);
                    break;
                case "0503":
                    retorno = RetornoIF.RetornaMensagem(509);
                    break;
                case "0504":
                    retorno = RetornoIF.RetornaMensagem(510);
                    break;
                case "0505":
                    retorno = RetornoIF.RetornaMensagem(511);
                    break;
                case "0508":
                    retorno = RetornoIF.RetornaMensagem(512);
                    break;
                case "0509":
                    retorno = RetornoIF.RetornaMensagem(513);
                    break;
                case "050C":
                    retorno = RetornoIF.RetornaMensagem(514);
                    break;
                case "050F":
                    retorno = RetornoIF.RetornaMensagem(515);
                    break;
                case "0510":
                    retorno = RetornoIF.RetornaMensagem(516);
                    break;
                case "0513":
                    retorno = RetornoIF.RetornaMensagem(517);
                    break;
                case "0514":
                    retorno = RetornoIF.RetornaMensagem(518);
                    break;
                case "0515":
                    retorno = RetornoIF.RetornaMensagem(519);
                    break;
                case "0516":
                    retorno = RetornoIF.RetornaMensagem(520);
                    break;
                case "0517":
                    retorno = RetornoIF.RetornaMensagem(521);
                    break;
                case "0518":
                    retorno = RetornoIF.RetornaMensagem(522);
                    break;
                case "0519":
                    retorno = RetornoIF.RetornaMensagem(523);
                    break;
                case "051A":
                    retorno = RetornoIF.RetornaMensagem(524);
                    break;
                case "051B":
                    retorno = RetornoIF.RetornaMensagem(525);
                    break;
                case "051E":
                    retorno = RetornoIF.RetornaMensagem(526);
                    break;
                case "0520":
                    retorno = RetornoIF.RetornaMensagem(527);
                    break;
                case "0605":
                    retorno = RetornoIF.RetornaMensagem(528);
                    break;
                case "0607":
                    retorno = RetornoIF.RetornaMensagem(529);
                    break;
                case "0608":
                    retorno = RetornoIF.RetornaMensagem(530);
                    break;
                case "0609":
                    retorno = RetornoIF.RetornaMensagem(531);
                    break;
                case "0701":
                    retorno = RetornoIF.RetornaMensagem(532);
                    break;
                case "0703":
                    retorno = RetornoIF.RetornaMensagem(533);
                    break;
                case "0704":
                    retorno = RetornoIF.RetornaMensagem(534);
                    break;
                case "0801":
                    retorno = RetornoIF.RetornaMensagem(535);
                    break;
                case "0802":
                    retorno = RetornoIF.RetornaMensagem(536);
                    break;
                case "0804":
                    retorno = RetornoIF.RetornaMensagem(537);
                    break;
                case "0805":
                    retorno = RetornoIF.RetornaMensagem(538);
                    break;
                case "0806":
                    retorno = RetornoIF.RetornaMensagem(539);
                    break;
                case "0808":
                    retorno = RetornoIF.RetornaMensagem(540);
                    break;
                case "0809":
                    retorno = RetornoIF.RetornaMensagem(541);
                    break;
                case "080B":
                    retorno = RetornoIF.RetornaMensagem(542);
                    break;
                case "080C":
                    retorno = RetornoIF.RetornaMensagem(543);
                    break;
                case "080D":
                    retorno = RetornoIF.RetornaMensagem(544);
                    break;
                case "080E":
                    retorno = RetornoIF.RetornaMensagem(545);
                    break;
                case "080F":
                    retorno = RetornoIF.RetornaMensagem(546);
                    break;
                case "0901":
                    retorno = RetornoIF.RetornaMensagem(547);
                    break;
                case "0902":
                    retorno = RetornoIF.RetornaMensagem(548);
                    break;
                case "0903":
                    retorno = RetornoIF.RetornaMensagem(549);
                    break;
                case "0904":
                    retorno = RetornoIF.RetornaMensagem(550);
                    break;
                case "0906":
                    retorno = RetornoIF.RetornaMensagem(551);
                    break;
                case "0909":
                    retorno = RetornoIF.RetornaMensagem(552);
                    break;
                case "0911":
                    retorno = RetornoIF.RetornaMensagem(553);
                    break;
                case "0912":
                    retorno = RetornoIF.RetornaMensagem(554);
                    break;
                case "0913":
                    retorno = RetornoIF.RetornaMensagem(555);
                    break;
                case "0A01":
                    retorno = RetornoIF.RetornaMensagem(556);
                    break;
                case "0A03":
                    retorno = RetornoIF.RetornaMensagem(557);
                    break;
                case "0A04":
                    retorno = RetornoIF.RetornaMensagem(558);
                    break;
                case "0A05":
                    retorno = RetornoIF.RetornaMensagem(559);
                    break;
                case "0A06":
                    retorno = RetornoIF.RetornaMensagem(560);
                    break;
                case "0A07":
                    retorno = RetornoIF.RetornaMensagem(561);
                    break;
                case "0A09":
                    retorno = RetornoIF.RetornaMensagem(562);
                    break;
                case "0A0A":
                    retorno = RetornoIF.RetornaMensagem(563);
                    break;
                case "0A0C":
                    retorno = RetornoIF.RetornaMensagem(564);
                    break;
                case "0A0F":
                    retorno = RetornoIF.RetornaMensagem(565);
                    break;
                case "0A12":
                    retorno = RetornoIF.RetornaMensagem(566);
                    break;
                case "0A13":
                    retorno = RetornoIF.RetornaMensagem(567);
                    break;
                case "0A14":
                    retorno = RetornoIF.RetornaMensagem(568);
                    break;
                case "0A15":
                    retorno = RetornoIF.RetornaMensagem(569);
                    break;
                case "0A16":
                    retorno = RetornoIF.RetornaMensagem(570);
                    break;
                case "0A17":
                    retorno = RetornoIF.RetornaMensagem(571);
                    break;
                case "0A18":
                    retorno = RetornoIF.RetornaMensagem(572);
                    break;
                case "0A19":
                    retorno = RetornoIF.RetornaMensagem(573);
                    break;
                case "0A1C":
                    retorno = RetornoIF.RetornaMensagem(574);
                    break;
                case "0A1D":
                    retorno = RetornoIF.RetornaMensagem(575);
                    break;
                case "0A1E":
                    retorno = RetornoIF.RetornaMensagem(576);
                    break;
                case "0A21":
                    retorno = RetornoIF.RetornaMensagem(577);
                    break;
                case "0A22":
                    retorno = RetornoIF.RetornaMensagem(578);
                    break;
                case "0A23":
                    retorno = RetornoIF.RetornaMensagem(579);
                    break;
                case "0A24":
                    retorno = RetornoIF.RetornaMensagem(580);
                    break;
                case "0A26":
                    retorno = RetornoIF.RetornaMensagem(581);
                    break;
                case "0A27":
                    retorno = RetornoIF.RetornaMensagem(582);
                    break;
                case "0A28":
                    retorno = RetornoIF.RetornaMensagem(583);
                    break;
                case "0A29":
                    retorno = RetornoIF.RetornaMensagem(584);
                    break;
                case "0A2A":
                    retorno = RetornoIF.RetornaMensagem(585);
                    break;
                case "0A2B":
                    retorno = RetornoIF.RetornaMensagem(586);
                    break;
                case "0E01":
                    retorno = RetornoIF.RetornaMensagem(587);
                    break;
                case "0E02":
                    retorno = RetornoIF.RetornaMensagem(588);
                    break;
                case "0E03":
                    retorno = RetornoIF.RetornaMensagem(589);
                    break;
                case "0E04":
                    retorno = RetornoIF.RetornaMensagem(147);
                    break;
                case "0E05":
                    retorno = RetornoIF.RetornaMensagem(591);
                    break;
                case "0E06":
                    retorno = RetornoIF.RetornaMensagem(592);
                    break;
                case "0E08":
                    retorno = RetornoIF.RetornaMensagem(593);
                    break;
                case "0E09":
                    retorno = RetornoIF.RetornaMensagem(594);
                    break;
                case "0E0A":
                    retorno = RetornoIF.RetornaMensagem(595);
                    break;
                case "0E0B":
                    retorno = RetornoIF.RetornaMensagem(596);
                    break;
                case "0E0C":
                    retorno = RetornoIF.RetornaMensagem(597);
                    break;
                case "0E0D":
                    retorno = RetornoIF.RetornaMensagem(598);
                    break;
                case "0E0E":
                    retorno = RetornoIF.RetornaMensagem(599);
                    break;
                case "0E10":
                    retorno = RetornoIF.RetornaMensagem(600);
                    break;
                case "0E13":
                    retorno = RetornoIF.RetornaMensagem(601);
                    break;
                case "0E14":
                    retorno = RetornoIF.RetornaMensagem(602);
                    break;
                case "0E15":
                    retorno = RetornoIF.RetornaMensagem(603);
                    break;
                case "0E16":
                    retorno = RetornoIF.RetornaMensagem(604);
                    break;
                case "0E17":
                    retorno = RetornoIF.RetornaMensagem(605);
                    break;
                case "0E18":
                    retorno = RetornoIF.RetornaMensagem(606);
                    break;
                case "0E19":
                    retorno = RetornoIF.RetornaMensagem(607);
                    break;
                case "0E1A":
                    retorno = RetornoIF.RetornaMensagem(608);
                    break;
                case "0E1B":
                    retorno = RetornoIF.RetornaMensagem(609);
                    break;
                case "0E1C":
                    retorno = RetornoIF.RetornaMensagem(610);
                    break;
                case "3001":
                    retorno = RetornoIF.RetornaMensagem(611);
                    break;
                case "3002":
                    retorno = RetornoIF.RetornaMensagem(612);
                    break;
                case "3003":
                    retorno = RetornoIF.RetornaMensagem(613);
                    break;
                case "3004":
                    retorno = RetornoIF.RetornaMensagem(614);
                    break;
                case "3005":
                    retorno = RetornoIF.RetornaMensagem(615);
                    break;
                case "3006":
                    retorno = RetornoIF.RetornaMensagem(616);
                    break;
                case "3007":
                    retorno = RetornoIF.RetornaMensagem(617);
                    break;
                case "3008":
                    retorno = RetornoIF.RetornaMensagem(618);
                    break;
                case "3009":
                    retorno = RetornoIF.RetornaMensagem(619);
                    break;
                // "FFFF" is matched as an ordinary key and gives 620.
                case "FFFF":
                    retorno = RetornoIF.RetornaMensagem(620);
                    break;
                // Any code not listed, the empty string included, lands here and gives 999.
                default:
                    retorno = RetornoIF.RetornaMensagem(999);
                    break;
            }
            return retorno;
        }

        /// <summary>
        /// Formats the integer in decimal with no padding before the lookup. So 406 becomes "406"
        /// and gives 247, while 1 becomes "1", which is not a key, and gives 999.
        /// </summary>
        public MensagemIF RetornaErro(int numErro)
        {
            return RetornaErro(numErro.ToString());
        }

        /// <summary>
        /// Only 0 and 1 are mapped, to messages 0 and 1; any other number returns the MensagemIF
        /// constructed on the first line of the method.
        /// </summary>
        public MensagemIF RetornaMetodo(int numMetodo)
        {
            MensagemIF metodo = new MensagemIF();
            switch (numMetodo)
            {
                case 0:
                    metodo = RetornoIF.RetornaMensagem(0);
                    break;
                case 1:
                    metodo = RetornoIF.RetornaMensagem(1);
                    break;
            }
            return metodo;
        }

        /// <summary>
        /// Dispatches a status number to the reader that answers it. Codes 1, 10, 13, 14, 25, 26
        /// and 33 go to EstadoEcf with selectors 7, 8, 2, 4, 5, 0 and 6. Codes 11, 19, 22, 23, 24,
        /// 27 to 30, 35 and 36 go to dedicated helpers. Codes 2, 4, 7, 20, 31 and 32 are accepted
        /// but return a freshly constructed RetornoIF. Anything else gives code 0 with error 277.
        /// </summary>
        public RetornoIF RetornaStatus(int codStatus)
        {
            RetornoIF retorno = new RetornoIF();
            try
            {
                // EstadoEcf and the two coupon readers below open and close their own bracket as
                // well, so those calls nest inside the one opened here.
                EstruturaPastas(true, "Epson");
                switch (codStatus)
                {
                    case 1:
                        // Status 1 reads the two-character field at offsets 4 and 5 of situacao,
                        // which gives 292 for "00" and 293 otherwise.
                        retorno = EstadoEcf(7);
                        break;
                    case 2:
                        break;
                    case 4:
                        break;
                    case 7:
                        break;
                    case 10:
                        retorno = EstadoEcf(8);
                        break;
                    case 11:
                        retorno = RetornaStatusReducaoZ();
                        break;
                    case 13:
                        // Status 13 reads status offsets 2 and 14 through EstadoEcf(2), giving
                        // 262, 251 or 265.
                        retorno = EstadoEcf(2);
                        break;
                    case 14:
                        // Status 14 reads the offset-3 flag of status, interpreted according to
                        // ModoGaveta.
                        retorno = EstadoEcf(4);
                        break;
                    case 19:
                        retorno = RetornaStatusEcfLigado();
                        break;
                    case 20:
                        break;
                    case 22: // Cupom Fiscal Aberto
                        retorno = RetornaStatusCupomFiscal();
                        break;
                    case 23: // Cupom Não fiscal Aberto
                        retorno = RetornaStatusCupomNaoFiscal();
                        break;
                    case 24:
                        retorno = RetornaStatusDllFabricante();
                        break;
                    case 25:
                        retorno = EstadoEcf(5);
                        break;
                    case 26:
                        retorno = EstadoEcf(0);
                        break;
                    case 27:
                        retorno = RetornaStatusLeitura();
                        break;
                    case 28:
                        retorno = RetornaStatusLeituraDoc();
                        break;
                    case 29:
                        retorno = RetornaStatusImpLeitura();
                        break;
                    case 30:
                        retorno = RetornaStatusImpDoc();
                        break;
                    case 31:
                        break;
                    case 32:
                        break;
                    case 33:
                        retorno = EstadoEcf(6);
                        break;
                    case 35:
                        retorno = RetornaStatusImpLeituraReduzido();
                        break;
                    case 36:
                        retorno = RetornaStatusReducaoZDia();
                        break;
                    default:
                        // Unknown codes come back as failure code 0 with error 277 in Erros,
                        // unlike the accepted codes above, which return silently with an unset
                        // result.
                        retorno.Retorno = RetornoIF.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(277));
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception raised by a reader becomes code 0 plus error 2, which carries the
                // exception.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Reads the 56-character coupon-state buffer and reports through messages 122 and 268 to
        /// 271. The character at offset 54 is consulted only when the first two characters are
        /// "01"; every other outcome, including an unexpected character at offset 54, gives 122.
        /// </summary>
        private RetornoIF RetornaStatusCupomFiscal()
        {
            RetornoIF retorno = new RetornoIF();
            try
            {
                EstruturaPastas(true, "Epson");
                string status_cupom = new string(' ', 56);
                int result = global::Epson.InterfaceEpson.EPSON_Obter_Estado_Cupom(ref status_cupom);
                // TrataRetorno replaces retorno. Only code 1 lets the buffer be decoded; otherwise
                // the translated native error is returned as is.
                TrataRetorno(result, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // Worked cases: "01" with "0", "1" or "2" at offset 54 gives 268; "01"
                        // with "3" gives 270; "01" with "4" gives 269; "01" with "5" gives 271.
                        // "01" with "7", or any start other than "01", gives 122.
                        string aux = SeparaString(status_cupom, 0, 2);
                        if (aux.Equals("00"))
                            retorno.Retorno = RetornoIF.RetornaMensagem(122);
                        else
                        {
                            if (aux.Equals("01"))
                            {
                                switch (SeparaString(status_cupom, 54, 1))
                                {
                                    case "0":
                                    case "1":
                                    case "2":
                                        retorno.Retorno = RetornoIF.RetornaMensagem(268);
                                        break;
                                    case "3":
                                        retorno.Retorno = RetornoIF.RetornaMensagem(270);
                                        break;
                                    case "4":
                                        retorno.Retorno = RetornoIF.RetornaMensagem(269);
                                        break;
                                    case "5":
                                        retorno.Retorno = RetornoIF.RetornaMensagem(271);
                                        break;
                                    default:
                                        retorno.Retorno = RetornoIF.RetornaMensagem(122);
                                        break;
                                }
                            }
                            else
                            {
                                retorno.Retorno = RetornoIF.RetornaMensagem(122);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Reads the same 56-character coupon-state buffer as RetornaStatusCupomFiscal but looks
        /// for "05" in the first two characters. It maps offset 54 to messages 279 to 282 instead
        /// of 268 to 271, with 123 as the fallback.
        /// </summary>
        private RetornoIF RetornaStatusCupomNaoFiscal()
        {
            RetornoIF retorno = new RetornoIF();
            try
            {
                EstruturaPastas(true, "Epson");
                string status_nao_fiscal = new string(' ', 56);
                int result = global::Epson.InterfaceEpson.EPSON_Obter_Estado_Cupom(ref status_nao_fiscal);
                // A failed native read is returned as translated by TrataRetorno, without decoding
                // the buffer.
                TrataRetorno(result, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    string aux = SeparaString(status_nao_fiscal, 0, 2);
                    if (aux.Equals("00"))
                        retorno.Retorno = RetornoIF.RetornaMensagem(123);
                    else
                    {
                        if (aux.Equals("05"))
                        {
                            // Worked cases: "05" with "0", "1" or "2" at offset 54 gives 279; "05"
                            // with "3" gives 281; "05" with "4" gives 280; "05" with "5" gives
                            // 282. "00", any other prefix, or an unlisted character gives 123.
                            switch (SeparaString(status_nao_fiscal, 54, 1))
                            {
                                case "0":
                                case "1":
                                case "2":
                                    retorno.Retorno = RetornoIF.RetornaMensagem(279);
                                    break;
                                case "3":
                                    retorno.Retorno = RetornoIF.RetornaMensagem(281);
                                    break;
                                case "4":
                                    retorno.Retorno = RetornoIF.RetornaMensagem(280);
                                    break;
                                case "5":
                                    retorno.Retorno = RetornoIF.RetornaMensagem(282);
                                    break;
                                default:
                                    retorno.Retorno = RetornoIF.RetornaMensagem(123);
                                    break;
                            }
                        }
                        else
                        {
                            retorno.Retorno = RetornoIF.RetornaMensagem(123);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Opens a fiscal coupon without consumer data by delegating with a null ConsumidorIF. ccf
        /// and coo are set to 0 first so they are assigned before anything can throw.
        /// </summary>
        public RetornoIF AbreCupomFiscal(out int ccf, out int coo)
        {
            // The -1 message stays in place only until the delegated call returns and replaces
            // retorno.
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            ccf = 0;
            coo = 0;
            try
            {
                retorno = AbreCupomFiscal(null, out ccf, out coo);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            return retorno;
        }

        /// <summary>
        /// Opens a fiscal coupon once AbreJornadaFiscal reports code 1, sending the consumer's
        /// CpfCnpj, RazaoSocial and Endereco to the printer, then reads ccf and coo back through
        /// RetornaCcfCoo. A null consumer, or a null field, becomes an empty string, so a call
        /// without consumer data sends three empty texts.
        /// </summary>
        public RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo)
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            ccf = 0;
            coo = 0;
            try
            {
                // AbreJornadaFiscal runs before the bracket here is opened. If it answers anything
                // other than code 1, its result is returned unchanged, and ccf and coo stay 0.
                retorno = AbreJornadaFiscal();
                EstruturaPastas(true, "Epson");
                if (retorno.Retorno.Codigo == 1)
                {
                    string cpf_cnpj = "";
                    string razao_social = "";
                    string endereco = "";
                    if (consumidor != null)
                    {
                        if (consumidor.CpfCnpj != null)
                            cpf_cnpj = consumidor.CpfCnpj;
                        if (consumidor.RazaoSocial != null)
                            razao_social = consumidor.RazaoSocial;
                        if (consumidor.Endereco != null)
                            endereco = consumidor.Endereco;
                    }
                    // The fourth argument is always an empty string and the fifth always the
                    // constant 2; only the first three vary with the consumer.
                    int result = global::Epson.InterfaceEpson.EPSON_Fiscal_Abrir_Cupom(cpf_cnpj, razao_social, endereco, "", 2);
                    TrataRetorno(result, out retorno);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        // ccf and coo are refreshed only after a successful open; after a failure
                        // they keep the 0 assigned above.
                        RetornaCcfCoo(out ccf, out coo);
                    }
                    // After a native error other than 258, status 30 is queried. Unless that
                    // status answers 286, it replaces the native error, converted through
                    // ECF.ConverteRetornoStatusEmRetornoPadrao. A 258 error is always kept as
                    // TrataRetorno produced it.
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF erro = RetornaStatus(30);
                        // Example: a native error with status 30 answering 286 keeps the
                        // TrataRetorno error; any other status answer becomes the result instead.
                        if (erro.Retorno.Codigo != 286)
                        {
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(erro);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Cancels the current fiscal coupon only when status 29 answers 285. Otherwise nothing is
        /// sent to the printer, and the status reading itself, converted to the standard form,
        /// becomes the result.
        /// </summary>
        public RetornoIF CancelaCupomFiscal()
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                // RetornaStatus brackets its own EstruturaPastas calls, so this query runs before
                // this method opens its bracket.
                RetornoIF status = RetornaStatus(29);
                if (status.Retorno.Codigo == 285)
                {
                    // The bracket is opened only on this branch, but EstruturaPastas(false) at the
                    // end runs on every path.
                    EstruturaPastas(true, "Epson");
                    int result = global::Epson.InterfaceEpson.EPSON_Fiscal_Cancelar_Cupom();
                    TrataRetorno(result, out retorno);
                    // When GuilhotinaHabilitada is false, a successful cancel is followed by
                    // AvancaPapel(7), whose result replaces the cancel result, so the caller sees
                    // the outcome of AvancaPapel.
                    if (retorno.Retorno.Codigo == 1 && !_configuracao.GuilhotinaHabilitada)
                    {
                        retorno = AvancaPapel(7);
                    }
                    // Same recovery as in AbreCupomFiscal, but against status 29 expecting 285. If
                    // the printer still answers 285 the native error stands; otherwise the status
                    // replaces it.
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF erro = RetornaStatus(29);
                        if (erro.Retorno.Codigo != 285)
                        {
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(erro);
                        }
                    }
                }
                else
                {
                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(status);
                    // Only the first error is inspected. When it is 262, it is removed and 249 is
                    // appended to the end of Erros in its place.
                    if (retorno.Erros[0].Codigo == 262)
                    {
                        retorno.Erros.RemoveAt(0);
                        retorno.Erros.Add(RetornoIF.RetornaMensagem(249));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the status query, the native call or the paper feed becomes
                // code 0 plus error 2.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Delegates to CancelaDescAcresItemFiscal with the flag true.
        /// </summary>
        public RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
        {
            return CancelaDescAcresItemFiscal(numItem, true);
        }

        /// <summary>
        /// The same delegation as CancelaAcrescimoItemCupomFiscal, but with the flag false.
        /// </summary>
        public RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
        {
            return CancelaDescAcresItemFiscal(numItem, false);
        }

        /// <summary>
        /// Cancels one item of the open coupon. ValidaIndice(numItem, 3, …) produces the text
        /// passed to EPSON_Fiscal_Cancelar_Item, and a result other than code 1 from it is returned
        /// without calling the printer.
        /// </summary>
        public RetornoIF CancelaItemCupomFiscal(int numItem)
        {
            RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            try
            {
                EstruturaPastas(true, "Epson");
                string _numItem;
                retorno = ValidaIndice(numItem, 3, out _numItem);
                if (retorno.Retorno.Codigo == 1)
                {
                    int result = global::Epson.InterfaceEpson.EPSON_Fiscal_Cancelar_Item(_numItem);
                    TrataRetorno(result, out retorno);
                    // On a native error other than 258, status 29 is checked first. If it is 285,
                    // RetornaStatusCupomFiscal is checked too, and the native error is kept only
                    // when that answers 268. Otherwise whichever status reading disagreed replaces
                    // the native error.
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF erro = RetornaStatus(29);
                        if (erro.Retorno.Codigo != 285)
                        {
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(erro);
                        }
                        else
                        {
                            // Reached only when status 29 answered 285; at that point the coupon
                            // reader decides whether the native error or its own reading is
                            // returned.
                            erro = RetornaStatusCupomFiscal();
                            if (erro.Retorno.Codigo != 268)
                            {
                                retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(erro);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }
            EstruturaPastas(false, "Epson");
            return retorno;
        }

        /// <summary>
        /// Passes idxFpgto and vlrFormaPagto through unchanged, with an empty string as the third
        /// argument of the three-argument overload.
        /// </summary>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            return EfetuaPagamentoCupomFiscal(idxFpgto, vlrFormaPagto, "");
        }
    }
}
