/*
 * Builds Bematech ESC/POS byte sequences for text, QR codes and barcodes on top of the
 * Daruma-derived base printer class. Each method maps the caller's size, height, width or type
 * enums onto raw command parameters, adds center alignment, appends the payload bytes and hands
 * the result to ImpressaoDireta. TrataRetorno then turns the printer's numeric result into a
 * RetornoDual. MontaQrCodeBit only returns the bytes for the caller to send, while ImprimeTexto
 * and ImprimeCodigoBarras transmit immediately.
 */
using Draberix.Automacao.Dual.BematechEscPos;
using Draberix.Automacao.Dual.DarumaEscPos;
using Draberix.Automacao.Dual.Enumerados;
using System;
using System.Collections.Generic;
using System.Text;

namespace Draberix.Automacao.Dual.BematechEscPos
{
    public class BEMANFESCPOS : DR7NFESCPOS, IDUAL
    {
        /// <summary>
        /// Sets DUAL.marca to the Bematech brand string and installs BEMANFESCPOSCFG, whose
        /// FontePequena is fixed at 63.
        /// </summary>
        public BEMANFESCPOS()
        {
            DUAL.marca = "BEMATECHESCPOS";
            Configuracao = new BEMANFESCPOSCFG();
        }

        /// <summary>
        /// Only builds and returns the command bytes; nothing is sent to the printer here.
        /// </summary>
        public override byte[] MontaQrCodeBit(QRCodeDual qrCode)
        {
            // Unknown sizes fall back to the Normal module size of 4, the same as this initial
            // value.
            byte tamanho = 4;
            // Tratativa de tamanho
            switch (qrCode.Tamanho)
            {
                case QRCodeTamanhoTextoDual.Normal:
                    tamanho = 4;
                    break;
                case QRCodeTamanhoTextoDual.Medio:
                    tamanho = 6;
                    break;
                case QRCodeTamanhoTextoDual.Grande:
                    tamanho = 8;
                    break;
                default:
                    tamanho = 4;
                    break;
            }
            int txtLen = qrCode.Texto.Length;
            List<byte> command = new List<byte>();
            //seleciona Centralizado
            command.AddRange(new byte[] { 27, 97, 49 });
            command.AddRange(new byte[] { 29, 107, 81 });
            command.AddRange(new byte[] { 2 });
            command.AddRange(new byte[] { tamanho, 00, 01 }); //2D, V3
            // The text length is written as two bytes, low then high, so a 300-character text
            // gives 44 then 1.
            command.Add((byte)(txtLen % 256));
            command.Add((byte)(txtLen / 256));
            command.AddRange(Encoding.UTF8.GetBytes(qrCode.Texto));
            command.AddRange(new byte[1]);
            return command.ToArray();
        }

        /// <summary>
        /// Concatenates every formatted element into one string and sends it in a single call. An
        /// empty list reports ERRO with ErroSemElementos and sends nothing, and any exception is
        /// reported as ERRO with ErroDesconhecido.
        /// </summary>
        public override RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            string strTexto = "";
            // Starts as Desconhecido so that every path returns a defined status.
            RetornoDual retorno = new RetornoDual
            {
                Retorno = RetornoDual.RetornaMensagem((int)ValorRetorno.Desconhecido)
            };
            try
            {
                if (texto.Count.Equals(0))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem((int)ValorRetorno.ERRO);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem((int)ValorRetorno.ErroSemElementos));
                }
                else
                {
                    for (int i = 0; i < texto.Count; i++)
                    {
                        strTexto += FormataTexto(texto[i]);
                    }
                    // ADICIONAR O COMANDO DE ESPAÇO PARA SUBIR O TEXTO // 
                    strTexto = Convert.ToChar(27).ToString() + Convert.ToChar(51).ToString() + Convert.ToChar(10).ToString() + strTexto;
                    // The ESC 3 10 prefix added just above sets line spacing to 10 dots once for
                    // the whole batch.
                    short result = Convert.ToInt16(ImpressaoDireta.EnviaStringImpressora(strTexto));
                    // TrataRetorno assigns retorno from the printer's result code, replacing the
                    // Desconhecido default.
                    TrataRetorno(result, out retorno);
                }
            }
            catch (System.Exception ex)
            {
                retorno.Retorno = RetornoDual.RetornaMensagem((int)ValorRetorno.ERRO);
                retorno.Erros.Add(RetornoDual.RetornaMensagem((int)ValorRetorno.ErroDesconhecido, ex));
            }
            return retorno;
        }

        /// <summary>
        /// Sends centering as its own write, then one command with height (GS h), module width (GS
        /// w), readable-text position (GS H), text font (GS f 1) and the barcode itself. Only the
        /// second send's result is checked.
        /// </summary>
        public override void ImprimeCodigoBarras(CodigoBarraDual codigo, out RetornoDual retornoDual)
        {
            retornoDual = null;
            byte comandoBarras = 73; //b'\x1d\x6b\x49'
            byte alturaBarras = 50; //b'\x1d\x68\x32'
            byte larguraBarras = 2; // b'\x1d\x77\x02'
            byte interpretarBarras = 0; //b'\x1d\x48\x00'
            // Bematech tem 3 alturas
            switch (codigo.Altura)
            {
                case CodigoBarraAlturaTextoDual.Normal:
                    alturaBarras = 50;
                    break;
                case CodigoBarraAlturaTextoDual.Medio:
                    alturaBarras = 75;
                    break;
                case CodigoBarraAlturaTextoDual.Grande:
                    alturaBarras = 125;
                    break;
                default:
                    alturaBarras = 50;
                    break;
            }
            // Tratativa de tamanho
            switch (codigo.Largura)
            {
                case CodigoBarraLarguraTextoDual.Pequeno:
                    larguraBarras = 2;
                    break;
                case CodigoBarraLarguraTextoDual.Medio:
                    larguraBarras = 3;
                    break;
                case CodigoBarraLarguraTextoDual.Grande:
                    larguraBarras = 4;
                    break;
                default:
                    larguraBarras = 2;
                    break;
            }
            //Verifica se mostrar embaixo 
            if (codigo.MostraTexto)
            {
                // Value 2 prints the readable digits below the bars, and 0 hides them.
                interpretarBarras = 2;
            }
            else
            {
                interpretarBarras = 0;
            }
            // Types without a case keep the initial 73, so they print as EAN13.
            switch (codigo.Tipo)
            {
                case TipoCodigoBarraDual.EAN13:
                    comandoBarras = 73;
                    break;
                case TipoCodigoBarraDual.EAN8:
                    comandoBarras = 69;
                    break;
                case TipoCodigoBarraDual.ITF:
                    comandoBarras = 72;
                    break;
                case TipoCodigoBarraDual.CODE128B:
                    comandoBarras = 67;
                    break;
                case TipoCodigoBarraDual.UPCA:
                    comandoBarras = 68;
                    break;
            }
            //seleciona Centralizado
            ImpressaoDireta.EnviaByteImpressora(new byte[] { 27, 97, 49 });
            List<byte> command = new List<byte>();
            command.AddRange(new byte[] { 29, 104, alturaBarras });
            command.AddRange(new byte[] { 29, 119, larguraBarras });
            command.AddRange(new byte[] { 29, 72, interpretarBarras });
            command.AddRange(new byte[] { 29, 102, 1 });
            // The data length goes in as a single byte after the type code, which is the
            // length-prefixed form of GS k.
            command.AddRange(new byte[] { 29, 107, comandoBarras, (byte)codigo.Texto.Length });

            command.AddRange(Encoding.UTF8.GetBytes(codigo.Texto));
            command.AddRange(new byte[1]); //NUL
            command.AddRange(new byte[1]); //NUL
            short result = Convert.ToInt16(ImpressaoDireta.EnviaByteImpressora(command.ToArray()));
            TrataRetorno(result, out retornoDual);
        }
    }
}
