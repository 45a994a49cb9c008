/*
 * Declares a printer driver type that adds no behaviour of its own. Every member it declares
 * forwards straight to the DRFRDUAL base with the same arguments and returns the base result.
 * Printing, opening communication, the drawer, the beep and message lookup therefore all run the
 * inherited code, and the type is also offered through IDUAL.
 */
using Draberix.Automacao.Dual.Structs;
using System.Collections.Generic;
using Draberix.Automacao.Dual.Daruma.Drivers;

namespace Draberix.Automacao.Dual.Daruma
{
    /// <summary>
    /// Each override only calls base, so changing behaviour for this model means replacing the body
    /// of the matching override. Callers holding a DRFRDUAL or IDUAL reference still reach these
    /// overrides through virtual dispatch.
    /// </summary>
    public class DR700LDUAL : DRFRDUAL, IDUAL
    {
        /// <summary>
        /// The new modifier hides the base Configuracao so that code holding a DR700LDUAL reference
        /// sees it typed as ICFGDUAL. Both accessors read and write the base storage, so the
        /// inherited methods share one configuration.
        /// </summary>
        public new ICFGDUAL Configuracao
        {
            get { return base.Configuracao; }
            set { base.Configuracao = value; }
        }

        public override int TrataRetorno(int numRetorno, out RetornoDual retorno)
        {
            return base.TrataRetorno(numRetorno, out retorno);
        }

        public override MensagemDual RetornaErro(int numErro)
        {
            return base.RetornaErro(numErro);
        }

        public override MensagemDual RetornaAviso(int numAviso)
        {
            return base.RetornaAviso(numAviso);
        }

        public override MensagemDual RetornaMetodo(int numMetodo)
        {
            return base.RetornaMetodo(numMetodo);
        }

        public override RetornoDual RetornaStatus(int codStatus)
        {
            return base.RetornaStatus(codStatus);
        }

        public override RetornoDual ImprimeArquivoTxt(ArquivoTextoDual texto)
        {
            return base.ImprimeArquivoTxt(texto);
        }

        public override RetornoDual ImprimeDoc(List<DocDual> lstDoc)
        {
            return base.ImprimeDoc(lstDoc);
        }

        public override RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            return base.ImprimeTexto(texto);
        }

        public override RetornoDual ImprimeDoc(DocDual doc)
        {
            return base.ImprimeDoc(doc);
        }

        public override RetornoDual ImprimeTexto(TextoDual texto)
        {
            return base.ImprimeTexto(texto);
        }

        public override RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            return base.ImprimeCodigoBarras(codigo);
        }

        public override RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            return base.ImprimeQrCode(qrCode);
        }

        public override RetornoDual AbreComunicacao(string porta, int velocidade)
        {
            return base.AbreComunicacao(porta, velocidade);
        }

        /// <summary>
        /// This overload hands back, through its out parameters, whatever port and speed the base
        /// reports instead of taking them from the caller.
        /// </summary>
        public override RetornoDual AbreComunicacao(out string porta, out int velocidade)
        {
            return base.AbreComunicacao(out porta, out velocidade);
        }

        public override RetornoDual AcionaGaveta()
        {
            return base.AcionaGaveta();
        }

        public override RetornoDual SinalSonoro()
        {
            return base.SinalSonoro();
        }
    }
}
