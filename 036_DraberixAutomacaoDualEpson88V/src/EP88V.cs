/*
 * Drives an Epson printer by building raw ESC/POS command strings, sending each through
 * ImpressaoDireta.EnviaStringImpressora, and turning the returned status into a RetornoDual with
 * TrataRetorno. Barcode and QR code printing first validate the text. When that fails they return
 * an error result without sending anything; otherwise they format the data with FormataCodeBarBmp
 * or FormataQrCodeBmp and end with ESC @ to reset the printer. The drawer, cutter and beeper
 * methods each send fixed command bytes. Every command method but SinalSonoro catches exceptions
 * and reports them as error 2.
 */
using System;
using Draberix.Automacao.Dual.Enumerados;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Epson88V
{
    public class EP88V : DUAL, IDUAL
    {
        /// <summary>
        /// Set to an EP88VCFG by the constructor; the public setter lets callers replace it with
        /// any other ICFGDUAL.
        /// </summary>
        public ICFGDUAL Configuracao { get; set; }


        public EP88V()
        {
            // Sets the inherited marca field to the brand name.
            marca = "Epson";
            Configuracao = new EP88VCFG();
        }


        public override RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            string aux = null;
            bool isnumber = true;
            string aux_valida = null;
            var retorno = new RetornoDual();
            // Starts as message -1, but every exit below replaces it: with message 0 plus an
            // error, or with the object TrataRetorno produces.
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            Int32 status = 0;

            try
            {
                // Null or empty text is rejected with error 4 before any bytes are sent; the
                // Length checks in the branches rely on this guard.
                if (codigo.Texto == "" || codigo.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                    return retorno;
                }


                if (codigo.Tipo == TipoCodigoBarraDual.EAN13)
                { //EAN13
                    aux_valida = codigo.Texto;
                    isnumber = aux_valida.IsNumber();
                    // EAN13 takes exactly 12 or 13 characters, all digits. For example,
                    // "789123456789" (12 digits) passes, while an 11-digit text or one containing
                    // a letter returns error 32.
                    if ((codigo.Texto.Length < 12 || codigo.Texto.Length > 13) || (isnumber == false))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(32));
                        return retorno;
                    }


                    // The whole CodigoBarraDual is passed, so the formatter receives both the type
                    // and the text.
                    aux = FormataCodeBarBmp(codigo);

                    // The send result is narrowed with ToInt16, and TrataRetorno's out parameter
                    // replaces retorno with a new result object.
                    status = ImpressaoDireta.EnviaStringImpressora(aux).ToInt16();
                    TrataRetorno(status, out retorno);
                }
                else if (codigo.Tipo == TipoCodigoBarraDual.EAN8)
                { //EAN8
                    aux_valida = codigo.Texto;
                    isnumber = aux_valida.IsNumber();
                    // EAN8 takes exactly 7 or 8 characters, all digits; anything else returns
                    // error 33.
                    if ((codigo.Texto.Length < 7 || codigo.Texto.Length > 8) || (isnumber == false))
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(33));
                        return retorno;
                    }


                    aux = FormataCodeBarBmp(codigo);

                    status = ImpressaoDireta.EnviaStringImpressora(aux).ToInt16();
                    TrataRetorno(status, out retorno);
                }
                else if (codigo.Tipo == TipoCodigoBarraDual.CODABARRA)
                {
                    // CODABARRA only limits the length to 23. Unlike CODE39 and the default
                    // branch, its characters are not checked with ValidaCodigoBarras.
                    if (codigo.Texto.Length > 23)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(39));
                        return retorno;
                    }


                    aux = FormataCodeBarBmp(codigo);

                    status = ImpressaoDireta.EnviaStringImpressora(aux).ToInt16();
                    TrataRetorno(status, out retorno);
                }
                else if (codigo.Tipo == TipoCodigoBarraDual.CODE39)
                {
                    // Length is checked before characters, so a 30-character text with invalid
                    // characters reports error 40, not 37.
                    if (codigo.Texto.Length > 24)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(40));
                        return retorno;
                    }
                    aux_valida = codigo.Texto;
                    var valida = ValidaCodigoBarras(aux_valida);
                    if (valida == false)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                        return retorno;
                    }

                    aux = FormataCodeBarBmp(codigo);
                    status = ImpressaoDireta.EnviaStringImpressora(aux).ToInt16();
                    TrataRetorno(status, out retorno);
                }
                else
                {
                    // Any other TipoCodigoBarraDual lands here, with a 15-character limit (error
                    // 41) and the same character check as CODE39.
                    if (codigo.Texto.Length > 15)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(41));
                        return retorno;
                    }
                    aux_valida = codigo.Texto;
                    var valida = ValidaCodigoBarras(aux_valida);
                    if (valida == false)
                    {
                        retorno.Retorno = RetornoDual.RetornaMensagem(0);
                        retorno.Erros.Add(RetornoDual.RetornaMensagem(37));
                        return retorno;
                    }

                    aux = FormataCodeBarBmp(codigo);
                    status = ImpressaoDireta.EnviaStringImpressora(aux).ToInt16();
                    TrataRetorno(status, out retorno);
                }

                // ESC @ (27, 64) is sent after every branch that reached its send, even when
                // TrataRetorno reported a failure. Its own status is discarded, so it never
                // changes retorno.
                ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString()).ToInt16(); //Inicializa impressora
            }
            catch (Exception e)
            {
                // Errors already in retorno are kept, and error 2 is appended with the exception.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, e));
            }

            return retorno;
        }
        public override RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            string aux = null;
            var retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            Int32 status = 0;

            try
            {
                if (qrCode.Texto == "" || qrCode.Texto == null)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(4));
                    return retorno;
                }
                // Texts longer than 700 characters return error 29; exactly 700 is allowed.
                if (qrCode.Texto.Length > 700)
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(29));
                    return retorno;
                }

                aux = FormataQrCodeBmp(qrCode);

                // A null or empty formatted result counts as a formatting failure (error 44), and
                // nothing is sent, not even the reset.
                if (aux.IsNotNullOrEmpty())
                {
                    status = ImpressaoDireta.EnviaStringImpressora(aux).ToInt16();
                    TrataRetorno(status, out retorno);

                    // The reset is sent only on the path where the QR data itself was sent.
                    ImpressaoDireta.EnviaStringImpressora(Convert.ToChar(27).ToString() + Convert.ToChar(64).ToString()).ToInt16(); //Inicializa impressora
                }
                else
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(44));
                    return retorno;
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, e));
            }

            return retorno;
        }
        /// <summary>
        /// The returned object shows an error when a send throws or fails; after a failed first
        /// send, its error is kept.
        /// </summary>
        public override RetornoDual AcionaGaveta()
        {
            // No initial message is set here, so the result comes from TrataRetorno or from the
            // catch block.
            var retorno = new RetornoDual();
            Int32 status = 0;

            try
            {
                string abre = "";
                // ESC p m t1 t2 pulses drawer pin m; this first send uses m = 0 with t1 = 25 and
                // t2 = 250.
                abre = Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(0).ToString() + Convert.ToChar(25).ToString() + Convert.ToChar(250).ToString();
                status = ImpressaoDireta.EnviaStringImpressora(abre).ToInt16();
                TrataRetorno(status, out retorno);

                // The same pulse on pin m = 1 is sent whatever the first result was, so both
                // drawer connector pins are pulsed.
                abre = Convert.ToChar(27).ToString() + Convert.ToChar(112).ToString() + Convert.ToChar(1).ToString() + Convert.ToChar(25).ToString() + Convert.ToChar(250).ToString();
                status = ImpressaoDireta.EnviaStringImpressora(abre).ToInt16();
                if (retorno.Erros.Count == 0)
                    TrataRetorno(status, out retorno);
            }
            catch (Exception e)
            {
                // If the first send throws, the second pulse is never sent.
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, e));
            }

            return retorno;
        }
        public override RetornoDual AcionaGuilhotina()
        {
            var retorno = new RetornoDual();
            Int32 status = 0;
            try
            {
                // GS V 0 (29, 86, 0) is the ESC/POS paper cut command.
                string corta = Convert.ToChar(29).ToString() + Convert.ToChar(86).ToString() + Convert.ToChar(0).ToString();
                status = ImpressaoDireta.EnviaStringImpressora(corta).ToInt16();
                TrataRetorno(status, out retorno);
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2, e));
            }

            return retorno;
        }
        public override RetornoDual SinalSonoro()
        {
            var retorno = new RetornoDual();
            Int32 status = 0;

            // ESC ( A: the length bytes 5 and 0 give 5 + 0 × 256 = 5 parameter bytes, which are
            // the five that follow (97, 100, 2, 16, 16).
            var comando = Convert.ToChar(27).ToString() + Convert.ToChar(40).ToString() + Convert.ToChar(65).ToString() + Convert.ToChar(5).ToString() + //Comprimento n1 + n2
                           Convert.ToChar(0).ToString() + Convert.ToChar(97).ToString() + Convert.ToChar(100).ToString() + Convert.ToChar(2).ToString() + Convert.ToChar(16).ToString() + Convert.ToChar(16).ToString();
            // There is no try/catch here, so an exception from the send reaches the caller instead
            // of becoming error 2.
            status = ImpressaoDireta.EnviaStringImpressora(comando).ToInt16();
            TrataRetorno(status, out retorno);
            return retorno;
        }
    }

}
