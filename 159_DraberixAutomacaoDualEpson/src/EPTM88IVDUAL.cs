using System.Collections.Generic;
using System.IO.Ports;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Epson
{
    /// <summary>
    /// Driver for the TM88IV. Every IDUAL member forwards unchanged to EPFRDUAL.
    /// </summary>
    public class EPTM88IVDUAL : EPFRDUAL, IDUAL
    {
        #region Propriedades Interface IDUAL

        /// <summary>
        /// Redeclared so the interface property reads and writes the base class's stored
        /// configuration.
        /// </summary>
        public Structs.ICFGDUAL Configuracao
        {
            get
            {
                return base.Configuracao;
            }
            set
            {
                base.Configuracao = value;
            }
        }

        #endregion

        #region Métodos
        // Métodos da classe base que não foram alterados, precisam ser preenchidos aqui para não cair na interface
        public int TrataRetorno(int numRetorno, out RetornoDual retorno)
        {
            return base.TrataRetorno(numRetorno, out retorno);
        }
        public MensagemDual RetornaErro(int numErro)
        {
            return base.RetornaErro(numErro);
        }
        public MensagemDual RetornaAviso(int numAviso)
        {
            return base.RetornaAviso(numAviso);
        }
        public MensagemDual RetornaMetodo(int numMetodo)
        {
            return base.RetornaMetodo(numMetodo);
        }
        public RetornoDual RetornaStatus(int codStatus)
        {
            return base.RetornaStatus(codStatus);
        }
        public RetornoDual ImprimeArquivoTxt(ArquivoTextoDual texto)
        {
            return base.ImprimeArquivoTxt(texto);
        }
        public RetornoDual ImprimeDoc(List<DocDual> lstDoc)
        {
            return base.ImprimeDoc(lstDoc);
        }
        public RetornoDual ImprimeTexto(List<TextoDual> texto)
        {
            return base.ImprimeTexto(texto);
        }
        /// <summary>
        /// Single-document overload. The list overload above passes through the same way.
        /// </summary>
        public RetornoDual ImprimeDoc(DocDual doc)
        {
            return base.ImprimeDoc(doc);
        }
        public RetornoDual ImprimeTexto(TextoDual texto)
        {
            return base.ImprimeTexto(texto);
        }
        public RetornoDual ImprimeCodigoBarras(CodigoBarraDual codigo)
        {
            return base.ImprimeCodigoBarras(codigo);
        }

        /// <summary>
        /// Imprime  QrCode
        /// </summary>
        public RetornoDual ImprimeQrCode(QRCodeDual qrCode)
        {
            return base.ImprimeQrCode(qrCode);
        }
        /// <summary>
        /// Método responsável por Abrir a Comunicação. 
        /// </summary>
        public RetornoDual AbreComunicacao(string porta, int velocidade)
        {
            return base.AbreComunicacao(porta, velocidade);
        }

        /// <summary>
        /// Abre Comunicacao com a porta e a velocidade selecionadas no pafContainer
        /// </summary>
        /// <param name="porta"></param>
        /// <param name="velocidade"></param>
        public RetornoDual AbreComunicacao(out string porta, out int velocidade)
        {
            // The out parameters are filled by the base method, not by this class.
            return base.AbreComunicacao(out porta, out velocidade);
        }
        /// <summary>
        /// Abre a gaveta do PAF, comando obsoleto para as Impressoras EPTM88IV
        /// </summary>
        public RetornoDual AcionaGaveta()
        {
            // This class adds no handling of its own. The base class decides what happens on this
            // printer.
            return base.AcionaGaveta();
        }

        /// <summary>
        /// Aciona o Beep do PAF, comando obsoleto para as Impressoras EPTM88IV
        /// </summary>
        public RetornoDual SinalSonoro()
        {
            return base.SinalSonoro();
        }

        /// <summary>
        /// Aciona Guilhotina, comando obsoleto para as Impressoras EPTM88IV
        /// </summary>
        public RetornoDual AcionaGuilhotina()
        {
            return base.AcionaGuilhotina();
        }


        #endregion
    }
}
