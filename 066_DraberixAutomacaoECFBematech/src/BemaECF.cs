/*
 * Implements part of the ECF fiscal-printer driver for Bematech printers. It holds a BemaCFG
 * configuration and keeps cached tables of tax rates, payment methods and non-fiscal totalizers,
 * which are filled on demand through LeituraAliqFpgtosTnfs. Private helpers check a port name,
 * turn the printer's comma-separated payment list into trimmed names, and copy rate strings into
 * sixteen ICMS and sixteen ISS slots. RetornoImpressora reads an ACK, two status bytes and an
 * error code from the BemaFi library in one call. Each later check overwrites the message chosen
 * by an earlier one, so the error code usually decides the final MensagemIF.
 */
#region NameSpaces
using System;
using Draberix.Framework.Core;
using Draberix.Automacao.ECF.Structs;
using System.Linq;
using System.IO.Ports;
#endregion

namespace Draberix.Automacao.ECF.Bematech
{
    /// <summary>
    /// Classe responsável por implementar a ECF Bematech
    /// </summary>
    public partial class BemaECF : ECF, IECF
    {

        #region Construtores
        /// <summary>
        /// Construtor que inicializa as configurações da ECF
        /// </summary>
        public BemaECF()
        {
            // Every new instance gets its own BemaCFG, so Configuracao is non-null right after
            // construction and stays so until the setter assigns something else.
            this.configuracao = new BemaCFG();
        }
        #endregion

        #region Campos/Propriedades
        /// <summary>
        /// Propriedade que recebe/devolve as configurações da ECF (BemaCFG)
        /// </summary>
        public Structs.ICFGECF Configuracao
        {
            // The getter hands back the same BemaCFG object held in the field, typed as ICFGECF,
            // so changes made through it reach this instance.
            get { return configuracao; }
            // The as cast gives null for a null value or for any ICFGECF that is not a BemaCFG, so
            // such an assignment clears the configuration without throwing, and the getter then
            // returns null.
            set { this.configuracao = value as BemaCFG; }
        }

        /// <summary>
        /// Propriedade que armazena as configurações da ECF (BemaCFG)
        /// </summary>
        private BemaCFG configuracao = null;

        private string bematech = "Bematech";

        /// <summary>
        /// Campo que armazena as aliquotas da ECF
        /// </summary>
        public AliquotasIF aliquotas = null;

        /// <summary>
        /// Campo que armazena as formas de pagamento da ECF
        /// </summary>
        public string[] fpgtos = null;

        /// <summary>
        /// Campo que armazena os totalizadores não-tributados da ECF
        /// </summary>
        string[] tnfs = null;

        private int UltimoItemNF = 0;
        #endregion

        #region Métodos

        /// <summary>
        /// Método que verifica se a porta escolhida é válida
        /// </summary>
        /// <param name="porta">Porta de comunicação</param>
        /// <returns>Retorna com o resultado da validação</returns>
        private static RetornoIF VerificaPortaCom(string porta)
        {
            // Starts with message -1, but each of the three branches below replaces it, so that
            // value never reaches the caller.
            RetornoIF ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(-1);


            // The port list is read fresh on every call, so the answer reflects the serial ports
            // the system reports at that moment.
            String[] portasCom = System.IO.Ports.SerialPort.GetPortNames();

            // USB skips the port list entirely, and ToUpper makes this one test case-insensitive:
            // "usb", "Usb" and "USB" all pass.
            if (porta.ToUpper() == "USB")
            {
                ret.Retorno = RetornoIF.RetornaMensagem(1);
            }
            else if (portasCom.Any(x => x.Equals(porta)))
            {
                // Reached only when porta equals a listed name exactly; Equals is case-sensitive
                // here, so "com1" fails when the system lists "COM1".
                ret.Retorno = RetornoIF.RetornaMensagem(1);
            }
            else
            {
                // On failure the result carries message 0 and the reason, message 258, goes into
                // Erros, so callers can tell a bad port from other failures.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(258));
            }
            // The returned RetornoIF is a new object per call; nothing about the port is stored on
            // the class.
            return ret;
        }

        /// <summary>
        /// Método auxiliar que verifica se as variáveis das aliquotas, formas de pagamentos e totalizadores não-tributados estão preenchidas
        /// </summary>
        private void LeituraAliqFpgtosTnfs()
        {
            // A cache is read from the printer only while its field is null. Once a load leaves it
            // non-null, later calls reuse it, so to pick up changed printer tables the field must
            // first be set back to null. Each of the three checks is independent, so one failed
            // load does not block the others.
            if (aliquotas == null) { this.LeCadastroAliquotas(out this.aliquotas); }
            if (fpgtos == null) { this.LeCadastroFormasPagto(out this.fpgtos); }
            if (tnfs == null) { this.LeCadastroTotalizadoresNaoFiscais(out this.tnfs); }
        }

        /// <summary>
        /// Builds the list of payment names from the printer's raw comma-separated reply. Every
        /// read piece is cut to its first 16 characters, blank names are counted out, and the first
        /// n names are returned trimmed.
        /// </summary>
        private static string[] PreencheArrayDeFormasPagto(string formasPagto)
        {
            if (string.IsNullOrEmpty(formasPagto)) { formasPagto = formasPagto.AsString(); }
            // The last two comma-separated pieces are never read. With 22 pieces, only the first
            // 20 are used. Fewer than 2 pieces gives an empty array.
            string[] formas = formasPagto.Split(',');
            int size = formas.Length;
            // Math.Max keeps the length at zero for one or no pieces, because new string[-1] would
            // throw OverflowException.
            string[] formaspgtos = new string[Math.Max(size - 2, 0)];
            int n = 0;

            for (int i = 0; i < size - 2; i++)
            {
                // The name is the first 16 characters of a piece and anything after them is
                // dropped. Substring(0, 16) throws ArgumentOutOfRangeException for a shorter
                // piece, so every piece that is read must hold at least 16 characters.
                formaspgtos[i] = formas[i].Substring(0, 16);
                // Blank, space-padded names are not counted. For example, with 20 read pieces
                // where only the first two hold text, such as "DINHEIRO" and "CHEQUE" padded to
                // 16, n ends at 2.
                if (formaspgtos[i].Trim().IsNotNullOrEmpty()) { n++; }
            }

            // The result is sized to the count of non-blank names, not to the number of pieces
            // read.
            string[] formaspgtosAtivos = new string[n];
            for (int i = 0; i < n; i++)
            {
                // Trim removes the padding: the 16-character "DINHEIRO        " becomes
                // "DINHEIRO", so callers see the bare names.
                formaspgtosAtivos[i] = formaspgtos[i].Trim();
            }
            return formaspgtosAtivos;
        }


        /// <summary>
        /// Copies rate strings in order into slots TI01 to TI16, with index 0 going to TI01 and
        /// index 15 to TI16. A null list leaves every slot as it was, and a shorter list leaves the
        /// remaining slots untouched. Entries past index 15 match no case and change nothing.
        /// </summary>
        private static void PreencherAliquotasIcms(string[] lista, ref AliquotasIF aliquotas)
        {
            if (lista != null)
            {
                for (int i = 0; i < lista.Length; i++)
                {
                    // Each entry goes through ECF.FormataDecimal before the index is checked, so
                    // entries beyond the sixteenth slot are still converted before being skipped.
                    decimal aliq = ECF.FormataDecimal(lista[i]);
                    switch (i)
                    {
                        case 0: aliquotas.TI01.Aliquota = aliq; break;
                        case 1: aliquotas.TI02.Aliquota = aliq; break;
                        case 2: aliquotas.TI03.Aliquota = aliq; break;
                        case 3: aliquotas.TI04.Aliquota = aliq; break;
                        case 4: aliquotas.TI05.Aliquota = aliq; break;
                        case 5: aliquotas.TI06.Aliquota = aliq; break;
                        case 6: aliquotas.TI07.Aliquota = aliq; break;
                        case 7: aliquotas.TI08.Aliquota = aliq; break;
                        case 8: aliquotas.TI09.Aliquota = aliq; break;
                        case 9: aliquotas.TI10.Aliquota = aliq; break;
                        case 10: aliquotas.TI11.Aliquota = aliq; break;
                        case 11: aliquotas.TI12.Aliquota = aliq; break;
                        case 12: aliquotas.TI13.Aliquota = aliq; break;
                        case 13: aliquotas.TI14.Aliquota = aliq; break;
                        case 14: aliquotas.TI15.Aliquota = aliq; break;
                        case 15: aliquotas.TI16.Aliquota = aliq; break;
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as PreencherAliquotasIcms but fills the TS01 to TS16 slots. Index 0
        /// goes to TS01 and index 15 to TS16, a null list changes nothing, and extra entries are
        /// skipped.
        /// </summary>
        private static void PreencherAliquotasIss(string[] lista, ref AliquotasIF aliquotas)
        {
            if (lista != null)
            {
                for (int i = 0; i < lista.Length; i++)
                {
                    // Conversion rules are those of ECF.FormataDecimal, as for the ICMS rates.
                    decimal aliq = ECF.FormataDecimal(lista[i]);
                    switch (i)
                    {
                        case 0: aliquotas.TS01.Aliquota = aliq; break;
                        case 1: aliquotas.TS02.Aliquota = aliq; break;
                        case 2: aliquotas.TS03.Aliquota = aliq; break;
                        case 3: aliquotas.TS04.Aliquota = aliq; break;
                        case 4: aliquotas.TS05.Aliquota = aliq; break;
                        case 5: aliquotas.TS06.Aliquota = aliq; break;
                        case 6: aliquotas.TS07.Aliquota = aliq; break;
                        case 7: aliquotas.TS08.Aliquota = aliq; break;
                        case 8: aliquotas.TS09.Aliquota = aliq; break;
                        case 9: aliquotas.TS10.Aliquota = aliq; break;
                        case 10: aliquotas.TS11.Aliquota = aliq; break;
                        case 11: aliquotas.TS12.Aliquota = aliq; break;
                        case 12: aliquotas.TS13.Aliquota = aliq; break;
                        case 13: aliquotas.TS14.Aliquota = aliq; break;
                        case 14: aliquotas.TS15.Aliquota = aliq; break;
                        case 15: aliquotas.TS16.Aliquota = aliq; break;

                    }
                }
            }
        }


        /// <summary>
        /// Asks the printer library for the status of the last command and reduces it to one
        /// MensagemIF. The steps run in a fixed order: ACK, then ST1, then ST2, then the error
        /// code. A later step replaces the message from an earlier one, so only one message
        /// survives.
        /// </summary>
        private MensagemIF RetornoImpressora()
        {
            // Holds an empty MensagemIF until one of the steps below picks a message.
            MensagemIF retorno = new MensagemIF();

            // The four values start at 0, and the native call fills them by reference; any value
            // it leaves alone stays 0.
            int ACK = 0;
            int ST1 = 0;
            int ST2 = 0;
            int retErro = 0;

            // A single call returns all four values together, so they describe the same printer
            // reply.
            BemaFi.Bematech_FI_RetornoImpressoraMFD(ref ACK, ref ST1, ref ST2, ref retErro);

            // Records, before the bytes are examined, whether the ACK or either status byte showed
            // a problem. The switch uses this in case 0 to keep an earlier error instead of
            // reporting success.
            bool erroAnterior = ACK != 6 || ST1 != 0 || ST2 != 0;

            // An ACK other than 6 selects message 0, but any non-zero ST1 or ST2, or the error
            // switch, can replace it.
            if (ACK != 6)
            {
                retorno = RetornoIF.RetornaMensagem(0);
            }


            //Varifica o Status1
            if (ST1 >= 128)
            {
                // Only the highest set bit of ST1 chooses a message, because the tests run as
                // else-if from 128 downward. For example, ST1 = 68 (64 + 4) matches the 64 test
                // and gives 251, and the 4 is never examined.
                retorno = RetornoIF.RetornaMensagem(262);
                ST1 = ST1 - 128;
            }
            else if (ST1 >= 64)
            {
                retorno = RetornoIF.RetornaMensagem(251);
                ST1 = ST1 - 64;
            }
            else if (ST1 >= 32)
            {
                retorno = RetornoIF.RetornaMensagem(180);
                ST1 = ST1 - 32;
            }
            else if (ST1 >= 16)
            {
                retorno = RetornoIF.RetornaMensagem(15);
                ST1 = ST1 - 16;
            }
            else if (ST1 >= 8)
            {
                // Bit 8 of ST1 maps to message 0, the same message as a missing ACK.
                retorno = RetornoIF.RetornaMensagem(0);
                ST1 = ST1 - 8;
            }
            else if (ST1 >= 4)
            {
                retorno = RetornoIF.RetornaMensagem(139);
                ST1 = ST1 - 4;
            }
            else if (ST1 >= 2)
            {
                retorno = RetornoIF.RetornaMensagem(118);
                ST1 = ST1 - 2;
            }
            else if (ST1 >= 1)
            {
                retorno = RetornoIF.RetornaMensagem(3);
                ST1 = ST1 - 1;
            }

            //Verifica o Status2
            if (ST2 >= 128)
            {
                // ST2 follows the same highest-bit rule, and its message replaces any message
                // chosen from ST1. For example, ST1 = 4 first gives 139, and then ST2 = 16 changes
                // it to 4.
                retorno = RetornoIF.RetornaMensagem(999);
                ST2 = ST2 - 128;
            }
            else if (ST2 >= 64)
            {
                retorno = RetornoIF.RetornaMensagem(110);
                ST2 = ST2 - 64;
            }
            else if (ST2 >= 32)
            {
                retorno = RetornoIF.RetornaMensagem(348);
                ST2 = ST2 - 32;
            }
            else if (ST2 >= 16)
            {
                retorno = RetornoIF.RetornaMensagem(4);
                ST2 = ST2 - 16;
            }
            else if (ST2 >= 8)
            {
                retorno = RetornoIF.RetornaMensagem(349);
                ST2 = ST2 - 8;
            }
            else if (ST2 >= 4)
            {
                retorno = RetornoIF.RetornaMensagem(166);
                ST2 = ST2 - 4;
            }
            else if (ST2 >= 2)
            {
                retorno = RetornoIF.RetornaMensagem(113);
                ST2 = ST2 - 2;
            }
            else if (ST2 >= 1)
            {
                // The lowest ST2 bit also maps to message 0.
                retorno = RetornoIF.RetornaMensagem(0);
                ST2 = ST2 - 1;
            }


            // This switch comes last, so whatever it assigns replaces the messages chosen from
            // ACK, ST1 and ST2, except code 0 when one of them already reported an error. Several
            // printer codes share one message, for example 3, 4, 97, 98, 103, 113 and 196. Codes
            // without a case fall through to message 999.
            switch (retErro)
            {
                case 0:
                    // With ACK 6, ST1 0, ST2 0 and retErro 0, erroAnterior is false and the result
                    // is message 1. With ST2 = 8 instead, erroAnterior is true, so message 349
                    // from the ST2 step is kept.
                    if (!erroAnterior) retorno = RetornoIF.RetornaMensagem(1);
                    break;

                case 1:
                    // Code 1 is the only code here that gives message 2.
                    retorno = RetornoIF.RetornaMensagem(2);
                    break;

                case 2:
                    // Codes 2 and 18 both give message 0, the same message a missing ACK produces.
                    retorno = RetornoIF.RetornaMensagem(0);
                    break;

                case 3:
                    retorno = RetornoIF.RetornaMensagem(3);
                    break;

                case 4:
                    retorno = RetornoIF.RetornaMensagem(3);
                    break;

                case 6:
                    retorno = RetornoIF.RetornaMensagem(76);
                    break;

                case 7:
                    retorno = RetornoIF.RetornaMensagem(118);
                    break;

                case 8:
                    retorno = RetornoIF.RetornaMensagem(122);
                    break;

                case 9:
                    retorno = RetornoIF.RetornaMensagem(330);
                    break;

                case 10:
                    retorno = RetornoIF.RetornaMensagem(15);
                    break;

                case 11:
                    // Codes 11 and 12 give message 262, the same message that ST1's top bit
                    // produces.
                    retorno = RetornoIF.RetornaMensagem(262);
                    break;

                case 12:
                    retorno = RetornoIF.RetornaMensagem(262);
                    break;

                case 13:
                    retorno = RetornoIF.RetornaMensagem(184);
                    break;

                case 14:
                    retorno = RetornoIF.RetornaMensagem(4);
                    break;

                case 16:
                    // Codes 16 and 36 share message 157.
                    retorno = RetornoIF.RetornaMensagem(157);
                    break;

                case 17:
                    retorno = RetornoIF.RetornaMensagem(268);
                    break;

                case 18:
                    retorno = RetornoIF.RetornaMensagem(0);
                    break;

                case 20:
                    retorno = RetornoIF.RetornaMensagem(13);
                    break;

                case 21:
                    retorno = RetornoIF.RetornaMensagem(80);
                    break;

                case 22:
                    retorno = RetornoIF.RetornaMensagem(446);
                    break;

                case 23:
                    retorno = RetornoIF.RetornaMensagem(343);
                    break;

                case 24:
                    retorno = RetornoIF.RetornaMensagem(54);
                    break;

                case 25:
                    retorno = RetornoIF.RetornaMensagem(268);
                    break;

                case 26:
                    retorno = RetornoIF.RetornaMensagem(162);
                    break;

                case 27:
                    retorno = RetornoIF.RetornaMensagem(166);
                    break;

                case 28:
                    retorno = RetornoIF.RetornaMensagem(450);
                    break;

                case 29:
                    retorno = RetornoIF.RetornaMensagem(381);
                    break;

                case 30:
                    retorno = RetornoIF.RetornaMensagem(123);
                    break;

                case 31:
                    retorno = RetornoIF.RetornaMensagem(120);
                    break;

                case 33:
                    retorno = RetornoIF.RetornaMensagem(119);
                    break;

                case 34:
                    retorno = RetornoIF.RetornaMensagem(170);
                    break;

                case 35:
                    retorno = RetornoIF.RetornaMensagem(279);
                    break;

                case 36:
                    retorno = RetornoIF.RetornaMensagem(157);
                    break;

                case 38:
                    retorno = RetornoIF.RetornaMensagem(447);
                    break;

                case 39:
                    retorno = RetornoIF.RetornaMensagem(178);
                    break;

                case 40:
                    retorno = RetornoIF.RetornaMensagem(78);
                    break;

                case 41:
                    retorno = RetornoIF.RetornaMensagem(325);
                    break;

                case 43:
                    retorno = RetornoIF.RetornaMensagem(52);
                    break;

                case 44:
                    retorno = RetornoIF.RetornaMensagem(48);
                    break;

                case 45:
                    retorno = RetornoIF.RetornaMensagem(50);
                    break;

                case 47:
                    retorno = RetornoIF.RetornaMensagem(44);
                    break;

                case 48:
                    retorno = RetornoIF.RetornaMensagem(119);
                    break;

                case 49:
                    retorno = RetornoIF.RetornaMensagem(42);
                    break;

                case 51:
                    retorno = RetornoIF.RetornaMensagem(110);
                    break;

                case 52:
                    retorno = RetornoIF.RetornaMensagem(418);
                    break;

                case 53:
                    retorno = RetornoIF.RetornaMensagem(418);
                    break;

                case 58:
                    retorno = RetornoIF.RetornaMensagem(60);
                    break;

                case 59:
                    retorno = RetornoIF.RetornaMensagem(273);
                    break;

                case 60:
                    retorno = RetornoIF.RetornaMensagem(274);
                    break;

                case 62:
                    retorno = RetornoIF.RetornaMensagem(301);
                    break;

                case 63:
                    retorno = RetornoIF.RetornaMensagem(266);
                    break;

                case 64:
                    retorno = RetornoIF.RetornaMensagem(445);
                    break;

                case 66:
                    retorno = RetornoIF.RetornaMensagem(305);
                    break;

                case 69:
                    retorno = RetornoIF.RetornaMensagem(202);
                    break;

                case 70:
                    retorno = RetornoIF.RetornaMensagem(142);
                    break;

                case 71:
                    retorno = RetornoIF.RetornaMensagem(140);
                    break;

                case 73:
                    retorno = RetornoIF.RetornaMensagem(347);
                    break;

                case 74:
                    retorno = RetornoIF.RetornaMensagem(324);
                    break;

                case 76:
                    retorno = RetornoIF.RetornaMensagem(110);
                    break;

                case 77:
                    retorno = RetornoIF.RetornaMensagem(326);
                    break;

                case 80:
                    retorno = RetornoIF.RetornaMensagem(172);
                    break;

                case 81:
                    retorno = RetornoIF.RetornaMensagem(176);
                    break;

                case 82:
                    retorno = RetornoIF.RetornaMensagem(120);
                    break;

                case 85:
                    retorno = RetornoIF.RetornaMensagem(142);
                    break;

                case 86:
                    retorno = RetornoIF.RetornaMensagem(327);
                    break;

                case 88:
                    retorno = RetornoIF.RetornaMensagem(328);
                    break;

                case 89:
                    retorno = RetornoIF.RetornaMensagem(305);
                    break;

                case 90:
                    retorno = RetornoIF.RetornaMensagem(233);
                    break;

                case 91:
                    retorno = RetornoIF.RetornaMensagem(140);
                    break;

                case 92:
                    retorno = RetornoIF.RetornaMensagem(213);
                    break;

                case 93:
                    retorno = RetornoIF.RetornaMensagem(16);
                    break;

                case 95:
                    retorno = RetornoIF.RetornaMensagem(54);
                    break;

                case 96:
                    retorno = RetornoIF.RetornaMensagem(123);
                    break;

                case 97:
                    retorno = RetornoIF.RetornaMensagem(3);
                    break;

                case 98:
                    retorno = RetornoIF.RetornaMensagem(3);
                    break;

                case 100:
                    retorno = RetornoIF.RetornaMensagem(329);
                    break;

                case 101:
                    retorno = RetornoIF.RetornaMensagem(126);
                    break;

                case 102:
                    retorno = RetornoIF.RetornaMensagem(170);
                    break;

                case 103:
                    retorno = RetornoIF.RetornaMensagem(3);
                    break;

                case 105:
                    retorno = RetornoIF.RetornaMensagem(325);
                    break;

                case 106:
                    retorno = RetornoIF.RetornaMensagem(13);
                    break;

                case 107:
                    retorno = RetornoIF.RetornaMensagem(13);
                    break;

                case 108:
                    retorno = RetornoIF.RetornaMensagem(331);
                    break;

                case 110:
                    retorno = RetornoIF.RetornaMensagem(52);
                    break;

                case 111:
                    retorno = RetornoIF.RetornaMensagem(332);
                    break;

                case 112:
                    retorno = RetornoIF.RetornaMensagem(60);
                    break;

                case 113:
                    retorno = RetornoIF.RetornaMensagem(3);
                    break;

                case 114:
                    retorno = RetornoIF.RetornaMensagem(333);
                    break;

                case 115:
                    retorno = RetornoIF.RetornaMensagem(334);
                    break;

                case 118:
                    // Codes 118 and 120 share message 257.
                    retorno = RetornoIF.RetornaMensagem(257);
                    break;

                case 119:
                    retorno = RetornoIF.RetornaMensagem(140);
                    break;

                case 120:
                    retorno = RetornoIF.RetornaMensagem(257);
                    break;

                case 121:
                    retorno = RetornoIF.RetornaMensagem(136);
                    break;

                case 122:
                    retorno = RetornoIF.RetornaMensagem(136);
                    break;

                case 123:
                    retorno = RetornoIF.RetornaMensagem(276);
                    break;

                case 124:
                    retorno = RetornoIF.RetornaMensagem(335);
                    break;

                case 126:
                    retorno = RetornoIF.RetornaMensagem(336);
                    break;

                case 128:
                    retorno = RetornoIF.RetornaMensagem(16);
                    break;

                case 130:
                    retorno = RetornoIF.RetornaMensagem(215);
                    break;

                case 140:
                    retorno = RetornoIF.RetornaMensagem(50);
                    break;

                case 142:
                    retorno = RetornoIF.RetornaMensagem(57);
                    break;

                case 143:
                    retorno = RetornoIF.RetornaMensagem(337);
                    break;

                case 144:
                    retorno = RetornoIF.RetornaMensagem(54);
                    break;

                case 145:
                    retorno = RetornoIF.RetornaMensagem(338);
                    break;

                case 146:
                    retorno = RetornoIF.RetornaMensagem(85);
                    break;

                case 147:
                    retorno = RetornoIF.RetornaMensagem(338);
                    break;

                case 148:
                    retorno = RetornoIF.RetornaMensagem(448);
                    break;

                case 152:
                    retorno = RetornoIF.RetornaMensagem(339);
                    break;

                case 154:
                    retorno = RetornoIF.RetornaMensagem(339);
                    break;

                case 155:
                    retorno = RetornoIF.RetornaMensagem(340);
                    break;

                case 156:
                    retorno = RetornoIF.RetornaMensagem(341);
                    break;

                case 159:
                    retorno = RetornoIF.RetornaMensagem(16);
                    break;

                case 162:
                    retorno = RetornoIF.RetornaMensagem(342);
                    break;

                case 170:
                    retorno = RetornoIF.RetornaMensagem(127);
                    break;

                case 171:
                    retorno = RetornoIF.RetornaMensagem(343);
                    break;

                case 172:
                    retorno = RetornoIF.RetornaMensagem(156);
                    break;

                case 173:
                    retorno = RetornoIF.RetornaMensagem(156);
                    break;

                case 174:
                    retorno = RetornoIF.RetornaMensagem(135);
                    break;

                case 175:
                    retorno = RetornoIF.RetornaMensagem(135);
                    break;

                case 177:
                    retorno = RetornoIF.RetornaMensagem(329);
                    break;

                case 178:
                    retorno = RetornoIF.RetornaMensagem(449);
                    break;

                case 181:
                    // Codes 181, 182 and 187 all give message 259.
                    retorno = RetornoIF.RetornaMensagem(259);
                    break;

                case 182:
                    retorno = RetornoIF.RetornaMensagem(259);
                    break;

                case 183:
                    retorno = RetornoIF.RetornaMensagem(72);
                    break;

                case 186:
                    // Code 186 maps to message 186, the same number.
                    retorno = RetornoIF.RetornaMensagem(186);
                    break;

                case 187:
                    retorno = RetornoIF.RetornaMensagem(259);
                    break;

                case 191:
                    retorno = RetornoIF.RetornaMensagem(16);
                    break;

                case 192:
                    retorno = RetornoIF.RetornaMensagem(145);
                    break;

                case 195:
                    retorno = RetornoIF.RetornaMensagem(346);
                    break;

                case 196:
                    retorno = RetornoIF.RetornaMensagem(3);
                    break;

                case 198:
                    retorno = RetornoIF.RetornaMensagem(143);
                    break;




                default:
                    // Message 999 is also what ST2's top bit selects, so the returned message
                    // alone does not show which of the two produced it.
                    retorno = RetornoIF.RetornaMensagem(999);
                    break;

            }
            // Only this one MensagemIF is returned. Unlike VerificaPortaCom, no Erros list is
            // filled, so messages replaced along the way are not kept anywhere.
            return retorno;
        }

        #endregion
    }
}
