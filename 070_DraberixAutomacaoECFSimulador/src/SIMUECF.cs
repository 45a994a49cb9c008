/*
 * Simulates a fiscal printer (ECF) for tests: commands return a RetornoIF built from
 * RetornoIF.RetornaMensagem, and anything that would be printed goes line by line through
 * GravarTXT to the FrmEmulador window instead of to hardware. Sale state lives in two instance
 * fields. The xVenda struct accumulates the purchase value, per-item values and change, and the
 * status struct records whether a fiscal or non-fiscal receipt is open. Opening, closing and
 * cancelling a receipt also write "S" or "N" into CUPOMABERTO.LOG in the working directory, and a
 * document counter survives between runs in NRCUPOM.log. A sale must follow the device order of
 * open, sell items, totalize, pay and close, because totalization recomputes the change from the
 * accumulated purchase value and closing resets it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Simulador
{
    /// <summary>
    /// State is split between the instance and the working directory. xVenda, status and
    /// exibeSimulador belong to each object, but the NRCUPOM.log counter and the .LOG flag files
    /// are shared by every instance, and every process, that runs in the same current directory.
    /// </summary>
    [DraberixTestClass]
    public class SIMUECF : ECF, IECF
    {
        /// <summary>
        /// The getter returns the stored object through its interface type. The setter casts with
        /// "as", so assigning any ICFGECF that is not a SIMUCFGECF stores null rather than
        /// throwing, and later reads of Configuracao then return null.
        /// </summary>
        public ICFGECF Configuracao
        {
            get { return this.configuracao; }
            set { this.configuracao = value as SIMUCFGECF; }
        }

        /// <summary>
        /// Typed backing store for Configuracao. The constructor always fills it with a SIMUCFGECF,
        /// so it is non-null until a caller assigns an incompatible object through the property.
        /// </summary>
        private SIMUCFGECF configuracao;

        public AliquotasIF aliquotas = null;
        public string[] fpgtos = null;

        /// <summary>
        /// Builds the simulator with a fixed configuration: serial settings, decimal places,
        /// reading type and tax indicator. Only the shown configuration object holds these values,
        /// and no code in this class opens the configured port. exibeSimulador is forwarded on
        /// every print so that callers can run headless by passing false.
        /// </summary>
        public SIMUECF(bool exibeSimulador = true)
        {
            // Field initializers run before the constructor body, so this assignment overrides the
            // "= true" on the field declaration below, and the argument decides the flag.
            this.exibeSimulador = exibeSimulador;
            this.configuracao = new SIMUCFGECF();
            this.configuracao.Iat = IAT_IF.ISSQN;
            this.configuracao.LocalArquivos = "C:";
            this.configuracao.NumDecQtde = 3;
            this.configuracao.NumDecVlr = 3;
            this.configuracao.PortaSerial = "COM10";
            this.configuracao.ReducaoZAutomatica = false;
            this.configuracao.SangriaMensagem = null;
            this.configuracao.SuprimentoMensagem = null;
            this.configuracao.TipoLmf = LMF_IF.COMPLETA;
            this.configuracao.Velocidade = 115200;
            // Removes any SimuladorEcf.TXT left in the working directory when an instance is
            // created. The path is built with a backslash separator, so it assumes Windows-style
            // paths.
            FileHelper.TryDelete(Directory.GetCurrentDirectory() + @"\SimuladorEcf.TXT");
        }

        /// <summary>
        /// Its initializer is always overwritten by the constructor, which is the only code shown
        /// that sets it. GravarTXT reads it on every line.
        /// </summary>
        private bool exibeSimulador = true;
        #region Envio de comandos de serviço ECF-IF

        #region Venda -------------------------------------------------------------


        /// <summary>
        /// Running totals for the receipt in progress. Because _xVenda is a struct stored in a
        /// field, statements such as xVenda.VlrCompra += ... update this instance's copy in place.
        /// A fresh default value has zero totals and a null VlrItem list, which the sale methods
        /// create lazily.
        /// </summary>
        public _xVenda xVenda;
        #endregion //venda

        #region Metodos

        /// <summary>
        /// Shared by the fiscal and non-fiscal cancel-surcharge and cancel-discount entry points.
        /// It only logs a line and reports success, and it does not touch xVenda, so the totals
        /// keep any earlier surcharge or discount.
        /// </summary>
        private RetornoIF CancelaAcrescimoDescontoItemCupom(int numItem, bool cancelaAcrescimo)
        {
            string pAcresDesc = cancelaAcrescimo ? "Acréscimo" : "Desconto";

            // The item number is zero-padded to three digits. For example numItem 7 with
            // cancelaAcrescimo false gives "Desconto do item 007 cancelado".
            string _return = pAcresDesc + " do item " + numItem.ToString("000") + " cancelado";
            GravarTXT(_return);

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// Every simulated print funnels through here. The newline is appended so that each call
        /// becomes one output line, and the display flag is passed along so FrmEmulador.Print can
        /// decide whether to show the window.
        /// </summary>
        private void GravarTXT(string S)
        {
            FrmEmulador.Print(S + "\n", this.exibeSimulador);
        }

        /// <summary>
        /// Advances the persistent document counter and hands the new value back through the ref
        /// parameter. Callers that need a COO, such as AbreCupomFiscal, use it; other callers pass
        /// a local variable only to bump the sequence. The value printed and saved is always the
        /// new one.
        /// </summary>
        private void AddNrCupom(ref int NrCupom)
        {
            try
            {
                // The file is read by its bare name but written further down under
                // Directory.GetCurrentDirectory(). The two refer to the same file as long as
                // relative paths resolve against the current directory.
                string[] lines = FileHelper.TryRead("NRCUPOM.log");
                // Only the first line is parsed. A null result, an empty array (lines[0] throws)
                // or a failing conversion all land in the catch below.
                NrCupom = lines[0].ConvertTo<int>();
            }
            catch
            {
                // Any failure restarts the sequence from zero, so a missing or unreadable
                // NRCUPOM.log makes the next document number 1.
                NrCupom = 0;
            }
            // Incremented after the read, so a file holding "41" yields 42, and 42 is what gets
            // printed, returned and written back.
            NrCupom++;
            GravarTXT("Nr Cupom : " + NrCupom.ToString());
            // Stores the new value so that the next call, even from a later process, continues
            // from it.
            FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\NRCUPOM.log", NrCupom.ToString(), false);
        }

        #endregion metodos


        /// <summary>
        /// Ignores numRetorno and always reports success: the out parameter gets RetornaMensagem(1)
        /// and the method returns 1.
        /// </summary>
        public int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(1);
            return 1;
        }

        /// <summary>
        /// Translates a device error number into a message through a fixed table. The message code
        /// is not a constant offset of the error number, so each mapping has to be read from its
        /// case. For example -1 maps to 2, -6 maps to 258, 1 maps to 41, 179 maps to 219, 184 maps
        /// to 220, 301 maps to 236, 400 maps to 241 and 10000 maps to 255.
        /// </summary>
        public MensagemIF RetornaErro(int numErro)
        {
            MensagemIF _Msg = new MensagemIF();

            // Numbers with no case, such as -11, 180 to 183, 200 or 300, fall through to the
            // default and get message 999.
            switch (numErro)
            {
                case -1:
                    _Msg = RetornoIF.RetornaMensagem(2);
                    break;
                case -2:
                    _Msg = RetornoIF.RetornaMensagem(3);
                    break;
                case -3:
                    _Msg = RetornoIF.RetornaMensagem(4);
                    break;
                case -4:
                    _Msg = RetornoIF.RetornaMensagem(5);
                    break;
                case -5:
                    _Msg = RetornoIF.RetornaMensagem(6);
                    break;
                case -6:
                    _Msg = RetornoIF.RetornaMensagem(258);
                    break;
                case -7:
                    _Msg = RetornoIF.RetornaMensagem(8);
                    break;
                case -8:
                    _Msg = RetornoIF.RetornaMensagem(9);
                    break;
                case -9:
                    _Msg = RetornoIF.RetornaMensagem(10);
                    break;
                case -10:
                    _Msg = RetornoIF.RetornaMensagem(11);
                    break;
                case -12:
                    _Msg = RetornoIF.RetornaMensagem(12);
                    break;
                case -24:
                    _Msg = RetornoIF.RetornaMensagem(13);
                    break;
                case -25:
                    _Msg = RetornoIF.RetornaMensagem(14);
                    break;
                case -27:
                    _Msg = RetornoIF.RetornaMensagem(15);
                    break;
                case -28:
                    _Msg = RetornoIF.RetornaMensagem(16);
                    break;
                case -40:
                    _Msg = RetornoIF.RetornaMensagem(17);
                    break;
                case -50:
                    _Msg = RetornoIF.RetornaMensagem(18);
                    break;
                case -51:
                    _Msg = RetornoIF.RetornaMensagem(19);
                    break;
                case -52:
                    _Msg = RetornoIF.RetornaMensagem(20);
                    break;
                case -53:
                    _Msg = RetornoIF.RetornaMensagem(21);
                    break;
                case -60:
                    _Msg = RetornoIF.RetornaMensagem(22);
                    break;
                case -90:
                    _Msg = RetornoIF.RetornaMensagem(23);
                    break;
                case -99:
                    _Msg = RetornoIF.RetornaMensagem(24);
                    break;
                case -101:
                    _Msg = RetornoIF.RetornaMensagem(25);
                    break;
                case -102:
                    _Msg = RetornoIF.RetornaMensagem(26);
                    break;
                case -103:
                    _Msg = RetornoIF.RetornaMensagem(27);
                    break;
                case -104:
                    _Msg = RetornoIF.RetornaMensagem(28);
                    break;
                case -105:
                    _Msg = RetornoIF.RetornaMensagem(29);
                    break;
                case -106:
                    _Msg = RetornoIF.RetornaMensagem(30);
                    break;
                case -107:
                    _Msg = RetornoIF.RetornaMensagem(31);
                    break;
                case -110:
                    _Msg = RetornoIF.RetornaMensagem(32);
                    break;
                case -112:
                    _Msg = RetornoIF.RetornaMensagem(33);
                    break;
                case -113:
                    _Msg = RetornoIF.RetornaMensagem(34);
                    break;
                case -114:
                    _Msg = RetornoIF.RetornaMensagem(35);
                    break;
                case -115:
                    _Msg = RetornoIF.RetornaMensagem(36);
                    break;
                case -116:
                    _Msg = RetornoIF.RetornaMensagem(37);
                    break;
                case -117:
                    _Msg = RetornoIF.RetornaMensagem(38);
                    break;
                case -118:
                    _Msg = RetornoIF.RetornaMensagem(39);
                    break;
                case -119:
                    _Msg = RetornoIF.RetornaMensagem(40);
                    break;
                case 0:
                    _Msg = RetornoIF.RetornaMensagem(0);
                    break;
                case 1:
                    _Msg = RetornoIF.RetornaMensagem(41);
                    break;
                case 2:
                    _Msg = RetornoIF.RetornaMensagem(42);
                    break;
                case 3:
                    _Msg = RetornoIF.RetornaMensagem(43);
                    break;
                case 4:
                    _Msg = RetornoIF.RetornaMensagem(44);
                    break;
                case 5:
                    _Msg = RetornoIF.RetornaMensagem(45);
                    break;
                case 6:
                    _Msg = RetornoIF.RetornaMensagem(46);
                    break;
                case 7:
                    _Msg = RetornoIF.RetornaMensagem(47);
                    break;
                case 8:
                    _Msg = RetornoIF.RetornaMensagem(48);
                    break;
                case 9:
                    _Msg = RetornoIF.RetornaMensagem(49);
                    break;
                case 10:
                    _Msg = RetornoIF.RetornaMensagem(50);
                    break;
                case 11:
                    _Msg = RetornoIF.RetornaMensagem(51);
                    break;
                case 12:
                    _Msg = RetornoIF.RetornaMensagem(52);
                    break;
                case 13:
                    _Msg = RetornoIF.RetornaMensagem(53);
                    break;
                case 14:
                    _Msg = RetornoIF.RetornaMensagem(54);
                    break;
                case 15:
                    _Msg = RetornoIF.RetornaMensagem(55);
                    break;
                case 16:
                    _Msg = RetornoIF.RetornaMensagem(56);
                    break;
                case 17:
                    _Msg = RetornoIF.RetornaMensagem(57);
                    break;
                case 18:
                    _Msg = RetornoIF.RetornaMensagem(58);
                    break;
                case 19:
                    _Msg = RetornoIF.RetornaMensagem(59);
                    break;
                case 20:
                    _Msg = RetornoIF.RetornaMensagem(60);
                    break;
                case 21:
                    _Msg = RetornoIF.RetornaMensagem(61);
                    break;
                case 22:
                    _Msg = RetornoIF.RetornaMensagem(62);
                    break;
                case 23:
                    _Msg = RetornoIF.RetornaMensagem(63);
                    break;
                case 24:
                    _Msg = RetornoIF.RetornaMensagem(64);
                    break;
                case 25:
                    _Msg = RetornoIF.RetornaMensagem(65);
                    break;
                case 26:
                    _Msg = RetornoIF.RetornaMensagem(66);
                    break;
                case 27:
                    _Msg = RetornoIF.RetornaMensagem(67);
                    break;
                case 28:
                    _Msg = RetornoIF.RetornaMensagem(68);
                    break;
                case 29:
                    _Msg = RetornoIF.RetornaMensagem(69);
                    break;
                case 30:
                    _Msg = RetornoIF.RetornaMensagem(70);
                    break;
                case 31:
                    _Msg = RetornoIF.RetornaMensagem(71);
                    break;
                case 32:
                    _Msg = RetornoIF.RetornaMensagem(72);
                    break;
                case 33:
                    _Msg = RetornoIF.RetornaMensagem(73);
                    break;
                case 34:
                    _Msg = RetornoIF.RetornaMensagem(74);
                    break;
                case 35:
                    _Msg = RetornoIF.RetornaMensagem(75);
                    break;
                case 36:
                    _Msg = RetornoIF.RetornaMensagem(76);
                    break;
                case 37:
                    _Msg = RetornoIF.RetornaMensagem(77);
                    break;
                case 38:
                    _Msg = RetornoIF.RetornaMensagem(78);
                    break;
                case 39:
                    _Msg = RetornoIF.RetornaMensagem(79);
                    break;
                case 40:
                    _Msg = RetornoIF.RetornaMensagem(80);
                    break;
                case 41:
                    _Msg = RetornoIF.RetornaMensagem(81);
                    break;
                case 42:
                    _Msg = RetornoIF.RetornaMensagem(82);
                    break;
                case 43:
                    _Msg = RetornoIF.RetornaMensagem(83);
                    break;
                case 44:
                    _Msg = RetornoIF.RetornaMensagem(84);
                    break;
                case 45:
                    _Msg = RetornoIF.RetornaMensagem(85);
                    break;
                case 46:
                    _Msg = RetornoIF.RetornaMensagem(86);
                    break;
                case 47:
                    _Msg = RetornoIF.RetornaMensagem(87);
                    break;
                case 48:
                    _Msg = RetornoIF.RetornaMensagem(88);
                    break;
                case 49:
                    _Msg = RetornoIF.RetornaMensagem(89);
                    break;
                case 50:
                    _Msg = RetornoIF.RetornaMensagem(90);
                    break;
                case 51:
                    _Msg = RetornoIF.RetornaMensagem(91);
                    break;
                case 52:
                    _Msg = RetornoIF.RetornaMensagem(92);
                    break;
                case 53:
                    _Msg = RetornoIF.RetornaMensagem(93);
                    break;
                case 54:
                    _Msg = RetornoIF.RetornaMensagem(94);
                    break;
                case 55:
                    _Msg = RetornoIF.RetornaMensagem(95);
                    break;
                case 56:
                    _Msg = RetornoIF.RetornaMensagem(96);
                    break;
                case 57:
                    _Msg = RetornoIF.RetornaMensagem(97);
                    break;
                case 58:
                    _Msg = RetornoIF.RetornaMensagem(98);
                    break;
                case 59:
                    _Msg = RetornoIF.RetornaMensagem(99);
                    break;
                case 60:
                    _Msg = RetornoIF.RetornaMensagem(100);
                    break;
                case 61:
                    _Msg = RetornoIF.RetornaMensagem(101);
                    break;
                case 62:
                    _Msg = RetornoIF.RetornaMensagem(102);
                    break;
                case 63:
                    _Msg = RetornoIF.RetornaMensagem(103);
                    break;
                case 64:
                    _Msg = RetornoIF.RetornaMensagem(104);
                    break;
                case 65:
                    _Msg = RetornoIF.RetornaMensagem(105);
                    break;
                case 66:
                    _Msg = RetornoIF.RetornaMensagem(106);
                    break;
                case 67:
                    _Msg = RetornoIF.RetornaMensagem(107);
                    break;
                case 68:
                    _Msg = RetornoIF.RetornaMensagem(108);
                    break;
                case 69:
                    _Msg = RetornoIF.RetornaMensagem(109);
                    break;
                case 70:
                    _Msg = RetornoIF.RetornaMensagem(110);
                    break;
                case 71:
                    _Msg = RetornoIF.RetornaMensagem(111);
                    break;
                case 72:
                    _Msg = RetornoIF.RetornaMensagem(112);
                    break;
                case 73:
                    _Msg = RetornoIF.RetornaMensagem(113);
                    break;
                case 74:
                    _Msg = RetornoIF.RetornaMensagem(114);
                    break;
                case 75:
                    _Msg = RetornoIF.RetornaMensagem(115);
                    break;
                case 76:
                    _Msg = RetornoIF.RetornaMensagem(116);
                    break;
                case 77:
                    _Msg = RetornoIF.RetornaMensagem(117);
                    break;
                case 78:
                    _Msg = RetornoIF.RetornaMensagem(118);
                    break;
                case 79:
                    _Msg = RetornoIF.RetornaMensagem(119);
                    break;
                case 80:
                    _Msg = RetornoIF.RetornaMensagem(120);
                    break;
                case 81:
                    _Msg = RetornoIF.RetornaMensagem(121);
                    break;
                case 82:
                    _Msg = RetornoIF.RetornaMensagem(122);
                    break;
                case 83:
                    _Msg = RetornoIF.RetornaMensagem(123);
                    break;
                case 84:
                    _Msg = RetornoIF.RetornaMensagem(124);
                    break;
                case 85:
                    _Msg = RetornoIF.RetornaMensagem(125);
                    break;
                case 86:
                    _Msg = RetornoIF.RetornaMensagem(126);
                    break;
                case 87:
                    _Msg = RetornoIF.RetornaMensagem(127);
                    break;
                case 88:
                    _Msg = RetornoIF.RetornaMensagem(128);
                    break;
                case 89:
                    _Msg = RetornoIF.RetornaMensagem(129);
                    break;
                case 90:
                    _Msg = RetornoIF.RetornaMensagem(130);
                    break;
                case 91:
                    _Msg = RetornoIF.RetornaMensagem(131);
                    break;
                case 92:
                    _Msg = RetornoIF.RetornaMensagem(132);
                    break;
                case 93:
                    _Msg = RetornoIF.RetornaMensagem(133);
                    break;
                case 94:
                    _Msg = RetornoIF.RetornaMensagem(134);
                    break;
                case 95:
                    _Msg = RetornoIF.RetornaMensagem(135);
                    break;
                case 96:
                    _Msg = RetornoIF.RetornaMensagem(136);
                    break;
                case 97:
                    _Msg = RetornoIF.RetornaMensagem(137);
                    break;
                case 98:
                    _Msg = RetornoIF.RetornaMensagem(138);
                    break;
                case 99:
                    _Msg = RetornoIF.RetornaMensagem(139);
                    break;
                case 100:
                    _Msg = RetornoIF.RetornaMensagem(140);
                    break;
                case 101:
                    _Msg = RetornoIF.RetornaMensagem(141);
                    break;
                case 102:
                    _Msg = RetornoIF.RetornaMensagem(142);
                    break;
                case 103:
                    _Msg = RetornoIF.RetornaMensagem(143);
                    break;
                case 104:
                    _Msg = RetornoIF.RetornaMensagem(144);
                    break;
                case 105:
                    _Msg = RetornoIF.RetornaMensagem(145);
                    break;
                case 106:
                    _Msg = RetornoIF.RetornaMensagem(146);
                    break;
                case 107:
                    _Msg = RetornoIF.RetornaMensagem(147);
                    break;
                case 108:
                    _Msg = RetornoIF.RetornaMensagem(136);
                    break;
                case 109:
                    _Msg = RetornoIF.RetornaMensagem(149);
                    break;
                case 110:
                    _Msg = RetornoIF.RetornaMensagem(150);
                    break;
                case 111:
                    _Msg = RetornoIF.RetornaMensagem(151);
                    break;
                case 112:
                    _Msg = RetornoIF.RetornaMensagem(152);
                    break;
                case 113:
                    _Msg = RetornoIF.RetornaMensagem(153);
                    break;
                case 114:
                    _Msg = RetornoIF.RetornaMensagem(154);
                    break;
                case 115:
                    _Msg = RetornoIF.RetornaMensagem(155);
                    break;
                case 116:
                    _Msg = RetornoIF.RetornaMensagem(156);
                    break;
                case 117:
                    _Msg = RetornoIF.RetornaMensagem(157);
                    break;
                case 118:
                    _Msg = RetornoIF.RetornaMensagem(158);
                    break;
                case 119:
                    _Msg = RetornoIF.RetornaMensagem(159);
                    break;
                case 120:
                    _Msg = RetornoIF.RetornaMensagem(160);
                    break;
                case 121:
                    _Msg = RetornoIF.RetornaMensagem(161);
                    break;
                case 122:
                    _Msg = RetornoIF.RetornaMensagem(162);
                    break;
                case 123:
                    _Msg = RetornoIF.RetornaMensagem(163);
                    break;
                case 124:
                    _Msg = RetornoIF.RetornaMensagem(164);
                    break;
                case 125:
                    _Msg = RetornoIF.RetornaMensagem(165);
                    break;
                case 126:
                    _Msg = RetornoIF.RetornaMensagem(166);
                    break;
                case 127:
                    _Msg = RetornoIF.RetornaMensagem(167);
                    break;
                case 128:
                    _Msg = RetornoIF.RetornaMensagem(168);
                    break;
                case 129:
                    _Msg = RetornoIF.RetornaMensagem(169);
                    break;
                case 130:
                    _Msg = RetornoIF.RetornaMensagem(170);
                    break;
                case 131:
                    _Msg = RetornoIF.RetornaMensagem(171);
                    break;
                case 132:
                    _Msg = RetornoIF.RetornaMensagem(172);
                    break;
                case 133:
                    _Msg = RetornoIF.RetornaMensagem(173);
                    break;
                case 134:
                    _Msg = RetornoIF.RetornaMensagem(174);
                    break;
                case 135:
                    _Msg = RetornoIF.RetornaMensagem(175);
                    break;
                case 136:
                    _Msg = RetornoIF.RetornaMensagem(176);
                    break;
                case 137:
                    _Msg = RetornoIF.RetornaMensagem(177);
                    break;
                case 138:
                    _Msg = RetornoIF.RetornaMensagem(178);
                    break;
                case 139:
                    _Msg = RetornoIF.RetornaMensagem(179);
                    break;
                case 140:
                    _Msg = RetornoIF.RetornaMensagem(180);
                    break;
                case 141:
                    _Msg = RetornoIF.RetornaMensagem(181);
                    break;
                case 142:
                    _Msg = RetornoIF.RetornaMensagem(182);
                    break;
                case 143:
                    _Msg = RetornoIF.RetornaMensagem(183);
                    break;
                case 144:
                    _Msg = RetornoIF.RetornaMensagem(184);
                    break;
                case 145:
                    _Msg = RetornoIF.RetornaMensagem(185);
                    break;
                case 146:
                    _Msg = RetornoIF.RetornaMensagem(186);
                    break;
                case 147:
                    _Msg = RetornoIF.RetornaMensagem(187);
                    break;
                case 148:
                    _Msg = RetornoIF.RetornaMensagem(188);
                    break;
                case 149:
                    _Msg = RetornoIF.RetornaMensagem(189);
                    break;
                case 150:
                    _Msg = RetornoIF.RetornaMensagem(190);
                    break;
                case 151:
                    _Msg = RetornoIF.RetornaMensagem(191);
                    break;
                case 152:
                    _Msg = RetornoIF.RetornaMensagem(192);
                    break;
                case 153:
                    _Msg = RetornoIF.RetornaMensagem(193);
                    break;
                case 154:
                    _Msg = RetornoIF.RetornaMensagem(194);
                    break;
                case 155:
                    _Msg = RetornoIF.RetornaMensagem(195);
                    break;
                case 156:
                    _Msg = RetornoIF.RetornaMensagem(196);
                    break;
                case 157:
                    _Msg = RetornoIF.RetornaMensagem(197);
                    break;
                case 158:
                    _Msg = RetornoIF.RetornaMensagem(198);
                    break;
                case 159:
                    _Msg = RetornoIF.RetornaMensagem(199);
                    break;
                case 160:
                    _Msg = RetornoIF.RetornaMensagem(200);
                    break;
                case 161:
                    _Msg = RetornoIF.RetornaMensagem(201);
                    break;
                case 162:
                    _Msg = RetornoIF.RetornaMensagem(202);
                    break;
                case 163:
                    _Msg = RetornoIF.RetornaMensagem(203);
                    break;
                case 164:
                    _Msg = RetornoIF.RetornaMensagem(204);
                    break;
                case 165:
                    _Msg = RetornoIF.RetornaMensagem(205);
                    break;
                case 166:
                    _Msg = RetornoIF.RetornaMensagem(206);
                    break;
                case 167:
                    _Msg = RetornoIF.RetornaMensagem(207);
                    break;
                case 168:
                    _Msg = RetornoIF.RetornaMensagem(208);
                    break;
                case 169:
                    _Msg = RetornoIF.RetornaMensagem(209);
                    break;
                case 170:
                    _Msg = RetornoIF.RetornaMensagem(210);
                    break;
                case 171:
                    _Msg = RetornoIF.RetornaMensagem(211);
                    break;
                case 172:
                    _Msg = RetornoIF.RetornaMensagem(212);
                    break;
                case 173:
                    _Msg = RetornoIF.RetornaMensagem(213);
                    break;
                case 174:
                    _Msg = RetornoIF.RetornaMensagem(214);
                    break;
                case 175:
                    _Msg = RetornoIF.RetornaMensagem(215);
                    break;
                case 176:
                    _Msg = RetornoIF.RetornaMensagem(216);
                    break;
                case 177:
                    _Msg = RetornoIF.RetornaMensagem(217);
                    break;
                case 178:
                    _Msg = RetornoIF.RetornaMensagem(218);
                    break;
                case 179:
                    _Msg = RetornoIF.RetornaMensagem(219);
                    break;
                case 184:
                    _Msg = RetornoIF.RetornaMensagem(220);
                    break;
                case 185:
                    _Msg = RetornoIF.RetornaMensagem(221);
                    break;
                case 186:
                    _Msg = RetornoIF.RetornaMensagem(222);
                    break;
                case 187:
                    _Msg = RetornoIF.RetornaMensagem(223);
                    break;
                case 188:
                    _Msg = RetornoIF.RetornaMensagem(224);
                    break;
                case 189:
                    _Msg = RetornoIF.RetornaMensagem(225);
                    break;
                case 190:
                    _Msg = RetornoIF.RetornaMensagem(226);
                    break;
                case 191:
                    _Msg = RetornoIF.RetornaMensagem(227);
                    break;
                case 192:
                    _Msg = RetornoIF.RetornaMensagem(228);
                    break;
                case 193:
                    _Msg = RetornoIF.RetornaMensagem(229);
                    break;
                case 194:
                    _Msg = RetornoIF.RetornaMensagem(230);
                    break;
                case 195:
                    _Msg = RetornoIF.RetornaMensagem(231);
                    break;
                case 196:
                    _Msg = RetornoIF.RetornaMensagem(232);
                    break;
                case 197:
                    _Msg = RetornoIF.RetornaMensagem(233);
                    break;
                case 198:
                    _Msg = RetornoIF.RetornaMensagem(234);
                    break;
                case 199:
                    _Msg = RetornoIF.RetornaMensagem(235);
                    break;
                case 301:
                    _Msg = RetornoIF.RetornaMensagem(236);
                    break;
                case 302:
                    _Msg = RetornoIF.RetornaMensagem(237);
                    break;
                case 303:
                    _Msg = RetornoIF.RetornaMensagem(238);
                    break;
                case 304:
                    _Msg = RetornoIF.RetornaMensagem(239);
                    break;
                case 305:
                    _Msg = RetornoIF.RetornaMensagem(240);
                    break;
                case 400:
                    _Msg = RetornoIF.RetornaMensagem(241);
                    break;
                case 401:
                    _Msg = RetornoIF.RetornaMensagem(242);
                    break;
                case 402:
                    _Msg = RetornoIF.RetornaMensagem(243);
                    break;
                case 403:
                    _Msg = RetornoIF.RetornaMensagem(244);
                    break;
                case 404:
                    _Msg = RetornoIF.RetornaMensagem(245);
                    break;
                case 405:
                    _Msg = RetornoIF.RetornaMensagem(246);
                    break;
                case 406:
                    _Msg = RetornoIF.RetornaMensagem(247);
                    break;
                case 407:
                    _Msg = RetornoIF.RetornaMensagem(248);
                    break;
                case 10000:
                    _Msg = RetornoIF.RetornaMensagem(255);
                    break;
                case 10001:
                    _Msg = RetornoIF.RetornaMensagem(256);
                    break;
                case 10002:
                    _Msg = RetornoIF.RetornaMensagem(257);
                    break;
                default://desconhecido
                    _Msg = RetornoIF.RetornaMensagem(999);
                    break;
            }
            return _Msg;
        }

        /// <summary>
        /// Translates a warning number into a message. Numbers without a case, including 3, get
        /// message -1, and the new MensagemIF created above is always replaced.
        /// </summary>
        public MensagemIF RetornaAviso(int numAviso)
        {
            MensagemIF _Msg = new MensagemIF();

            switch (numAviso)
            {
                case 0:
                    _Msg = RetornoIF.RetornaMensagem(250);//'Dados não disponíveis'
                    break;
                case 1:
                    _Msg = RetornoIF.RetornaMensagem(251);//'Ação executada com sucesso'
                    break;
                case 2:
                    _Msg = RetornoIF.RetornaMensagem(249);//'Completado com sucesso'
                    break;
                case 4:
                    _Msg = RetornoIF.RetornaMensagem(252);//'Nova data menor que a anterior.'
                    break;
                case 5:
                    _Msg = RetornoIF.RetornaMensagem(254);//'Pedido de redução 2x no mesmo dia.'
                    break;
                case 40:
                    _Msg = RetornoIF.RetornaMensagem(253);//'Memória fiscal indisponível'
                    break;
                default:
                    _Msg = RetornoIF.RetornaMensagem(-1);//'Aviso pendente desconhecido. Chamando DescreverAviso novamente...'
                    break;
            }
            return _Msg;
        }
        /// <summary>
        /// Only 0 and 1 are mapped, to messages 0 and 1. Any other number returns the freshly
        /// constructed MensagemIF unchanged, so callers get a default object rather than null.
        /// </summary>
        public MensagemIF RetornaMetodo(int numMetodo)
        {
            MensagemIF _Msg = new MensagemIF();

            switch (numMetodo)
            {
                case 0:
                    _Msg = RetornoIF.RetornaMensagem(0);
                    break;
                case 1:
                    _Msg = RetornoIF.RetornaMensagem(1);
                    break;
                default:
                    break;
            }
            return _Msg;
        }

        /// <summary>
        /// Returns an InformacaoIF whose only field set here is NumEcf = 1, and always reports
        /// success. LeDadosUltimaRZ copies this object into the summary map.
        /// </summary>
        public RetornoIF LeInformacaoIF(out InformacaoIF infoIF)
        {
            infoIF = new InformacaoIF();
            infoIF.NumEcf = 1;
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Returns an empty EmpresaIF with a success result, because the simulator holds no company
        /// record.
        /// </summary>
        public RetornoIF LeCadastroEmpresa(out EmpresaIF empresa)
        {
            empresa = new EmpresaIF();
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Hands back a new, empty AliquotasIF with a success result. Nothing in the simulator
        /// registers tax rates.
        /// </summary>
        public RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas)
        {
            aliquotas = new AliquotasIF();

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// The array has 20 slots that are all null. Callers that read names from it must handle
        /// null entries.
        /// </summary>
        public RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais)
        {
            totalizadoresNaoFiscais = new string[20];
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Always offers the same 16 placeholder payment names, "Forma 1" to "Forma 16".
        /// EfetuaPagamentoCupomFiscal prints only the index it receives, so these labels never
        /// appear in the simulated output.
        /// </summary>
        public RetornoIF LeCadastroFormasPagto(out string[] formasPagto)
        {
            formasPagto = new string[] {"Forma 1","Forma 2","Forma 3","Forma 4","Forma 5","Forma 6","Forma 7","Forma 8",
            "Forma 9","Forma 10","Forma 11","Forma 12","Forma 13","Forma 14","Forma 15","Forma 16"};

            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Like the non-fiscal totalizers, this is 20 null slots with a success result.
        /// </summary>
        public RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais)
        {
            relatoriosGerenciais = new string[20];

            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Returns a new, empty TotalizadoresFiscaisIF. The totals accumulated in xVenda are not
        /// reflected here.
        /// </summary>
        public RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            tfs = new TotalizadoresFiscaisIF();
            return _funcRetorno;
        }

        public RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs)
        {
            tnfs = new TotalizadoresNaoFiscaisIF();
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Returns a new ContadoresIF with whatever defaults its constructor sets. The persistent
        /// NRCUPOM.log counter is not read.
        /// </summary>
        public RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores)
        {
            contadores = new ContadoresIF();

            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Reports DateTime.MinValue rather than the clock, so callers that compare the device time
        /// with the current time see a very old date.
        /// </summary>
        public RetornoIF LeDataHoraIF(out DateTime dataHoraIF)
        {
            int _coo = 0;

            dataHoraIF = DateTime.MinValue;
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);

            return _funcRetorno;
        }

        /// <summary>
        /// Like LeDataHoraIF, it returns DateTime.MinValue as the time of the last Z reduction.
        /// </summary>
        public RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRZ)
        {
            int _coo = 0;

            dataHoraRZ = DateTime.MinValue;
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);

            return _funcRetorno;
        }

        /// <summary>
        /// The fiscal day date is also DateTime.MinValue. By contrast, LeDadosUltimaRZ stamps its
        /// map with DateTime.Today.
        /// </summary>
        public RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia)
        {
            dataMovimentoDia = DateTime.MinValue;

            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Grand total is always zero, regardless of any sales simulated.
        /// </summary>
        public RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal)
        {
            vlrGrandeTotal = 0;

            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// The version comes back as a string of eight spaces, not a real version number.
        /// </summary>
        public RetornoIF LeVersaoDll(out string versaoDll)
        {

            versaoDll = new string(' ', 8);

            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Builds the summary map that GeraMapaResumo and the Z-reduction overload return. It has
        /// ECF number 1 from LeInformacaoIF, today's date as the fiscal day and the caller's
        /// starting COO.
        /// </summary>
        public RetornoIF LeDadosUltimaRZ(int cooInicial, out MapaResumoIF mapaResumo)
        {
            mapaResumo = new MapaResumoIF();
            InformacaoIF info;
            // The RetornoIF from LeInformacaoIF is discarded; that method always succeeds in this
            // class.
            LeInformacaoIF(out info);
            mapaResumo.Ecf = info;
            mapaResumo.DataMovimentoDiaFiscal = DateTime.Today;
            // Writes into Contadores, so it depends on the MapaResumoIF constructor having created
            // that object; a null Contadores would throw NullReferenceException here.
            mapaResumo.Contadores.COOi = cooInicial;

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Free MFD percentage is reported as 0.00 with a success result.
        /// </summary>
        public RetornoIF LePercMfdLivre(out decimal percMfdLivre)
        {
            percMfdLivre = 0.00M;

            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Matches the NumEcf value that LeInformacaoIF reports.
        /// </summary>
        public RetornoIF LeNumEcf(out int num)
        {
            num = 1;
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(1);
            return _funcRetorno;
        }

        /// <summary>
        /// Always 0. It does not read NRCUPOM.log, so it can differ from the COO that
        /// AbreCupomFiscal just handed out.
        /// </summary>
        public RetornoIF LeCooAtual(out int coo)
        {
            coo = 0;

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }
        #endregion //InformacoeIF
        #region Consultas - Status

        /// <summary>
        /// Dispatches a status code to one of the private RetornaStatus* helpers, and each helper
        /// answers with a fixed message code. The try/catch turns any exception from a helper into
        /// a failed result instead of letting it propagate.
        /// </summary>
        public RetornoIF RetornaStatus(int codStatus)
        {
            RetornoIF _funcRetorno = new RetornoIF();

            try
            {
                // Codes without a case here, for example 3, 5, 12 or 34, take the default branch.
                switch (codStatus)
                {
                    case 1:
                        _funcRetorno = RetornaStatusMemoriaFiscalPresente();
                        break;
                    case 2:
                        _funcRetorno = RetornaStatusMemoriaFitaDetalhePresente();
                        break;
                    case 4:
                        _funcRetorno = RetornaStatusMemoriaFitaDetalheDisponivel();
                        break;
                    case 7:
                        _funcRetorno = RetornaStatusUsuarioProgramado();
                        break;
                    case 10:
                        _funcRetorno = RetornaStatusDiaFiscal();
                        break;
                    case 11:
                        _funcRetorno = RetornaStatusReducaoZ();
                        break;
                    case 13:
                        _funcRetorno = RetornaStatusPapelPresente();
                        break;
                    case 14:
                        _funcRetorno = RetornaStatusGavetaAberta();
                        break;
                    case 19:
                        _funcRetorno = RetornaStatusEcfLigado();
                        break;
                    case 20:
                        _funcRetorno = RetornaStatusECF();
                        break;
                    case 22:
                        _funcRetorno = RetornaStatusCupomFiscal();
                        break;
                    case 23:
                        _funcRetorno = RetornaStatusCupomNaoFiscal();
                        break;
                    case 24:
                        _funcRetorno = RetornaStatusDllFabricante();
                        break;
                    case 25:
                        _funcRetorno = RetornaStatusModoFiscal();
                        break;
                    case 26:
                        _funcRetorno = RetornaStatusEcfOnline();
                        break;
                    case 27:
                        _funcRetorno = RetornaStatusLeitura();
                        break;
                    case 28:
                        _funcRetorno = RetornaStatusLeituraDoc();
                        break;
                    case 29:
                        _funcRetorno = RetornaStatusImpLeitura();
                        break;
                    case 30:
                        _funcRetorno = RetornaStatusImpDoc();
                        break;
                    case 31:
                        _funcRetorno = RetornaStatusIniciacao();
                        break;
                    case 32:
                        _funcRetorno = RetornaStatusImpLeituraX();
                        break;
                    case 33:
                        _funcRetorno = RetornaTipoDocumentoAtualECF();
                        break;
                    case 35:
                        _funcRetorno = RetornaStatusImpLeituraReduzido();
                        break;
                    case 36:
                        _funcRetorno = RetornaStatusReducaoZDia();
                        break;
                    default://desconhecido

                        // An unknown code is reported as a failure: result message 0 plus error
                        // 277 in Erros.
                        _funcRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                        _funcRetorno.Erros.Add(RetornoIF.RetornaMensagem(277));
                        break;
                }
            }
            catch (Exception Ex)
            {
                // Exceptions produce result message 0 and error 2, and the exception itself is
                // passed to RetornaMensagem.
                _funcRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                _funcRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, Ex));
            }

            return _funcRetorno;
        }

        private RetornoIF RetornaStatusDllFabricante()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(263);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusEcfLigado()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(264);
            return _funcRetorno;
        }

        RetornoIF RetornaStatusModoFiscal()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(273);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusLeitura()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(283);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusLeituraDoc()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(284);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusImpLeitura()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(285);
            return _funcRetorno;
        }

        /// <summary>
        /// Answers with the same message code, 285, as RetornaStatusImpLeitura.
        /// </summary>
        private RetornoIF RetornaStatusImpLeituraReduzido()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(285);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusImpDoc()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(286);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusEcfOnline()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(278);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusPapelPresente()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(265);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusReducaoZ()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(266);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusReducaoZDia()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(302);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusIniciacao()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(267);
            return _funcRetorno;
        }

        /// <summary>
        /// The only fiscal-receipt status that changes at run time. It reads status.cfAberto, which
        /// AbreCupomFiscal sets and EncerraCupomFiscal, CancelaCupomFiscal and AbreCupomNaoFiscal
        /// clear.
        /// </summary>
        private RetornoIF RetornaStatusCupomFiscal()
        {
            RetornoIF _funcRetorno = new RetornoIF();

            // The in-memory flag decides the answer. CUPOMABERTO.LOG is not consulted, so a new
            // instance reports "closed" even if the file says "S".
            if (status.cfAberto)
            {
                _funcRetorno.Retorno = RetornoIF.RetornaMensagem(118);
            }
            else
            {
                _funcRetorno.Retorno = RetornoIF.RetornaMensagem(122);
            }
            return _funcRetorno;
        }

        /// <summary>
        /// Mirrors the fiscal check but reads status.cnfAberto, which AbreCupomNaoFiscal sets and
        /// EncerraCupomNaoFiscal and CancelaCupomFiscal clear.
        /// </summary>
        private RetornoIF RetornaStatusCupomNaoFiscal()
        {
            RetornoIF _funcRetorno = new RetornoIF();

            if (status.cnfAberto)
            {
                _funcRetorno.Retorno = RetornoIF.RetornaMensagem(119);
            }
            else
            {
                _funcRetorno.Retorno = RetornoIF.RetornaMensagem(123);
            }
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusGavetaConectada()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(272);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusMemoriaFiscalDisponivel()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(275);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusMemoriaFiscalPresente()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(288);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusMemoriaFitaDetalhePresente()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(290);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusMemoriaFitaDetalheDisponivel()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(292);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusMemoriaFiscalInicializada()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(294);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusMemoriaFitaDetalheInicializada()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(296);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusUsuarioProgramado()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(295);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusTabelaDecodificacaoGT()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(298);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusConfiguracaoECF()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(300);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusDiaFiscal()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(303);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusReducaoZDiaFiscalAnterior()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(304);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusGavetaAberta()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(306);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusPortaSerialfisco()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(308);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusGuilhotina()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(310);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusEnergia()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(312);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusECF()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(314);
            return _funcRetorno;
        }

        private RetornoIF RetornaStatusTampa()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(316);
            return _funcRetorno;
        }

        /// <summary>
        /// Returns message code 286, the same code as RetornaStatusImpDoc.
        /// </summary>
        private RetornoIF RetornaStatusImpLeituraX()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(286);
            return _funcRetorno;
        }

        private RetornoIF RetornaTipoDocumentoAtualECF()
        {
            RetornoIF _funcRetorno = new RetornoIF();
            _funcRetorno.Retorno = RetornoIF.RetornaMensagem(322);
            return _funcRetorno;
        }

        #endregion //Status

        #region Imprimir - Relatorios



        /// <summary>
        /// Prints a placeholder X reading. Unlike the memory-fiscal readings, it does not advance
        /// the NRCUPOM.log counter.
        /// </summary>
        public RetornoIF ImprimeLeituraX()
        {
            // The 40-dash rule is the separator used throughout the simulated output, and it
            // matches the 30 + 10 column layout used for totals.
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Leitura X -- >> ");
            GravarTXT("Conteúdo ... ");
            GravarTXT(" << -- . -- >>");
            // The trailing blank lines appear after most printed documents in this class.
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// Date-range variant of the fiscal memory reading. It prints a header, consumes a document
        /// number and logs the range and reading type.
        /// </summary>
        public RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LMF_IF tipoLeitura)
        {

            string _tipo = (tipoLeitura == LMF_IF.COMPLETA) ? "C" : "S";

            GravarTXT("<< EMISSAO DA LEITURA MEMORIA FISCAL >> ");
            int _nrCupom = 0;
            // Bumps the persistent counter so that this reading takes a document number, as
            // receipts do. The value is printed by AddNrCupom, not returned.
            AddNrCupom(ref _nrCupom);
            // Concatenating the enum prints its member name, for example "Tipo de
            // Leitura:COMPLETA".
            GravarTXT("Tipo de Leitura:" + tipoLeitura);
            // Dates use a fixed day/month/year pattern, so 3 March of a year prints as 03/03/yyyy
            // with that year.
            GravarTXT("Data Inicio:" + dataInicial.ToString("dd/MM/yyyy"));
            GravarTXT("Data Fim:" + dataFinal.ToString("dd/MM/yyyy"));
            GravarTXT("Leitura...");
            GravarTXT("Gravação...");
            GravarTXT("Finaliza...");
            GravarTXT("---------------------------------------");

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// Counter-range variant. The output is the same as the date overload, except that the CRZ
        /// bounds are printed as plain integers.
        /// </summary>
        public RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LMF_IF tipoLeitura)
        {

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            string _tipo = (tipoLeitura == LMF_IF.COMPLETA) ? "C" : "S";

            GravarTXT("<< EMISSAO DA LEITURA MEMORIA FISCAL >> ");
            int _nrCupom = 0;
            AddNrCupom(ref _nrCupom);
            GravarTXT("Tipo de Leitura:" + tipoLeitura);
            GravarTXT("CRZ Inicio:" + crzInicial.ToString());
            GravarTXT("CRZ Fim:" + crzFinal.ToString());
            GravarTXT("Leitura...");
            GravarTXT("Gravação...");
            GravarTXT("Finaliza...");
            GravarTXT("---------------------------------------");

            return _funcRetorno;
        }

        /// <summary>
        /// Logs a cash-in slip with its amount. idxFormaPagto is not printed, and xVenda is not
        /// touched, so a supply does not affect an open receipt's totals.
        /// </summary>
        public RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFormaPagto)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Suprimento -- >> ");
            // "#,##0.00" groups thousands and keeps two decimals. Under a culture with comma
            // grouping and a dot decimal point, 1234.5 prints as "1,234.50".
            GravarTXT("Valor     " + vlrSuprimento.ToString("#,##0.00"));
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            return _funcRetorno;
        }

        /// <summary>
        /// Withdrawal counterpart of ImprimeSuprimento, with the same layout and the same
        /// independence from xVenda.
        /// </summary>
        public RetornoIF ImprimeSangria(decimal vlrSangria)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Sangria -- >> ");
            GravarTXT("Valor     " + vlrSangria.ToString("#,##0.00"));
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            return _funcRetorno;
        }

        //Não Documentado no SIMULADOR
        public RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo)
        {
            mapaResumo = new MapaResumoIF();

            GravarTXT("Gerar Mapa ... ");

            // The map comes entirely from LeDadosUltimaRZ (ECF number 1, today's fiscal day, the
            // starting COO); the one assigned above is replaced.
            RetornoIF _funcRetorno = LeDadosUltimaRZ(cooi, out mapaResumo);
            return _funcRetorno;
        }

        /// <summary>
        /// Prints a placeholder Z reduction headed by the given date. The starting COO it hands
        /// back is always 0, and no counter or flag file is updated.
        /// </summary>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            cooi = 0;

            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Redução Z -- >> ");
            GravarTXT(dataHora.ToString("dd/MM/yyyy"));
            GravarTXT("Conteúdo ... ");
            GravarTXT(" << -- . -- >>");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            return _funcRetorno;
        }

        /// <summary>
        /// Prints the reduction first and builds the summary map only when that print returned code
        /// 1. The map's COOi therefore carries the 0 produced by the printing overload.
        /// </summary>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo)
        {
            int cooi = 0;
            mapaResumo = new MapaResumoIF();
            RetornoIF _funcRetorno = ImprimeReducaoZ(dataHora, out cooi);
            // If the print result were not 1, the caller would get the failed result together with
            // the empty map created above.
            if (_funcRetorno.Retorno.Codigo == 1)
            {
                _funcRetorno = GeraMapaResumo(cooi, out mapaResumo);
            }
            return _funcRetorno;
        }

        /// <summary>
        /// Logs a placeholder configuration report; it does not print the values held in
        /// Configuracao.
        /// </summary>
        public RetornoIF ImprimeConfiguracaoIF()
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Configuração -- >> ");
            GravarTXT("Conteúdo ... ");
            GravarTXT(" << -- . -- >>");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            return _funcRetorno;
        }

        /// <summary>
        /// Opening a report is a no-op that reports success. Report text is printed in full by
        /// ImprimeTextoRG or ImprimeRG, without needing this call first.
        /// </summary>
        public RetornoIF AbreRGX()
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Same no-op as AbreRGX; the report name is not printed or stored.
        /// </summary>
        public RetornoIF AbreRG(string nomeRG)
        {

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Prints a complete management report, with header, body and footer, in one call, so
        /// EncerraRG has nothing to close.
        /// </summary>
        public RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Relatório Gerencial -- >> ");
            GravarTXT(" ");
            // Each array element becomes exactly one output line, through GravarTXT.
            texto.ForEach(t => GravarTXT(t));
            GravarTXT(" ");
            GravarTXT(" << -- Fim do Relatorio -- >> ");
            GravarTXT(" << -- . -- >> ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            return _funcRetorno;
        }

        /// <summary>
        /// Closing a report is a no-op that reports success, because the text methods already print
        /// the footer.
        /// </summary>
        public RetornoIF EncerraRG()
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Same layout as ImprimeTextoRG, but with the report name on an extra header line.
        /// </summary>
        public RetornoIF ImprimeRG(string nomeRG, string[] texto)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Relatório Gerencial -- >> ");
            GravarTXT(" << -- " + nomeRG + " -- >> ");
            GravarTXT(" ");
            texto.ForEach(t => GravarTXT(t));
            GravarTXT(" ");
            GravarTXT(" << -- Fim do Relatorio -- >> ");
            GravarTXT(" << -- . -- >> ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            return _funcRetorno;
        }

        /// <summary>
        /// Same output as ImprimeTextoRG for the same text.
        /// </summary>
        public RetornoIF ImprimeRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Relatório Gerencial -- >> ");
            GravarTXT(" ");
            texto.ForEach(t => GravarTXT(t));
            GravarTXT(" ");
            GravarTXT(" << -- Fim do Relatorio -- >> ");
            GravarTXT(" << -- . -- >> ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            return _funcRetorno;
        }
        #endregion //Relatorios - Imprimir

        #region Venda Cupom Fiscal

        /// <summary>
        /// Returns fixed CCF and COO values of 1, independent of the NRCUPOM.log counter and of any
        /// receipt state.
        /// </summary>
        public RetornoIF RetornaCcfCoo(out int ccf, out int coo)
        {
            ccf = 1;
            coo = 1;

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Starts a fiscal receipt: it prints the header and the optional customer, takes the next
        /// document number as the COO, writes "S" to CUPOMABERTO.LOG and sets status.cfAberto.
        /// xVenda is not reset here; only EncerraCupomFiscal and CancelaCupomFiscal clear it, so
        /// totals left over from an unfinished receipt carry into this one.
        /// </summary>
        public RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo)
        {
            ccf = 1;
            coo = 1;
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            GravarTXT(new string('-', 40));
            GravarTXT("<< -- Cupom Aberto -- >>");
            // A null customer, as passed by the parameterless overload, skips both customer lines.
            if (consumidor != null)
            {
                GravarTXT("Consumidor: " + consumidor.RazaoSocial);
                GravarTXT("CNPJ / CPF: " + consumidor.CpfCnpj);
            }
            // The COO of 1 assigned above is replaced by the persistent counter, so successive
            // receipts get increasing COOs while CCF stays 1.
            AddNrCupom(ref coo);
            // Marks a receipt as open on disk; EncerraCupomFiscal and CancelaCupomFiscal write "N"
            // back.
            FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\CUPOMABERTO.LOG", "S", false);
            status.cfAberto = true;
            return _funcRetorno;
        }
        public RetornoIF AbreCupomFiscal(out int ccf, out int coo)
        {
            RetornoIF _funcRetorno = AbreCupomFiscal(null, out ccf, out coo);
            return _funcRetorno;
        }

        /// <summary>
        /// In-memory open flags queried by RetornaStatusCupomFiscal and
        /// RetornaStatusCupomNaoFiscal. The default value has both flags false.
        /// </summary>
        public struct _Status
        {
            public bool cfAberto;
            public bool cnfAberto;
        }
        /// <summary>
        /// Public, so tests can read or force the flags directly.
        /// </summary>
        public _Status status;

        /// <summary>
        /// Registers one item. It adds quantity times unit price, unrounded, to VlrCompra and
        /// appends the same value to VlrItem, where item n is stored at index n-1. It then prints a
        /// description line and a quantity and price line.
        /// </summary>
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc)
        {

            // Both masks evaluate to "0.000": "0." padded with zeros to five characters.
            string mask = "0.".PadRight(5, '0');
            string mask2 = "0.".PadRight(5, '0');

            // The total text is formatted with six decimals and then the last four characters are
            // cut off, which truncates rather than rounds to two decimals. For example 2.5 × 3.333
            // = 8.3325 gives "8.332500" and then "8.33".
            string total = (qtde * vlrUnitario).ToString("0.000000");
            total = total.Substring(0, total.Length - 4);

            // The full-precision product is accumulated. Rounding happens only once, in
            // TotalizaCupomFiscal, and the printed per-item total is the truncated text.
            xVenda.VlrCompra += qtde * vlrUnitario;

            // Created on the first item of a receipt, because a reset or default _xVenda has a
            // null list.
            if (xVenda.VlrItem.IsNullOrEmpty())
            {
                xVenda.VlrItem = new List<decimal>();
            }
            // The list position is the item number minus one. LancaDescAcresItemCupomFiscal and
            // CancelaItemCupomFiscal depend on that when they look up an item.
            xVenda.VlrItem.Add(qtde * vlrUnitario);

            // The code is left-aligned in 13 columns and the description right-aligned in 20,
            // followed by the tax-rate text after "ST:".
            GravarTXT(codigoItem.PadRight(13) + descricao.PadLeft(20) + " ST:" + aliquota);
            // With qtde 2, unidade "UN" and price 1.5, the line reads "x. " then "  2.000", " UN",
            // " R$ ", "     1.500", "= " and "      3.00".
            GravarTXT("x. " + qtde.ToString(mask2).PadLeft(7) + unidade.PadLeft(3) + " R$ " + vlrUnitario.ToString(mask).PadLeft(10) + "= " + total.PadLeft(10));

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// Convenience overload that passes a zero percentage discount.
        /// </summary>
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario)
        {
            RetornoIF _funcRetorno = VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario, IAD_IF.DESCONTO_PERC, 0);
            return _funcRetorno;
        }

        /// <summary>
        /// Subtotal is reported as zero even while xVenda.VlrCompra holds the accumulated value.
        /// </summary>
        public RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            vlrSubTotal = 0.00M;

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Balance due, change, last-item number and totals are all read as zero in this group of
        /// readers. They do not consult xVenda.
        /// </summary>
        public RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar)
        {
            vlrSaldoPagar = 0;
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        public RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco)
        {
            vlrTroco = 0;
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        public RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            numItem = 0;
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        public RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal)
        {
            vlrTotal = 0;
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        public RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal)
        {
            vlrTotal = 0;
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Applies a surcharge or discount to the running purchase value and logs it. Value
        /// variants add or subtract vlrDescAcres directly. Percentage variants apply the percentage
        /// to the stored value of item numItem, which must be between 1 and the number of items
        /// sold; otherwise the list index throws ArgumentOutOfRangeException.
        /// </summary>
        public RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres)
        {
            string _return = null;

            switch (iad)
            {
                case IAD_IF.ACRESCIMO_VLR:
                    _return = "Acréscimo item " + numItem.ToString("000") + " de R$ " + vlrDescAcres.ToString("#,##0.00");
                    xVenda.VlrCompra += vlrDescAcres;
                    break;
                case IAD_IF.ACRESCIMO_PERC:
                    _return = "Acréscimo item " + numItem.ToString("000") + " de " + vlrDescAcres.ToString("#,##0.00") + " %";
                    // For item 2 stored as 40.00 and vlrDescAcres 10, this adds 0.10 × 40.00 =
                    // 4.00 to VlrCompra.
                    xVenda.VlrCompra += (vlrDescAcres / 100) * xVenda.VlrItem[numItem - 1];
                    break;
                case IAD_IF.DESCONTO_VLR:
                    _return = "Desconto item " + numItem.ToString("000") + " de R$ " + vlrDescAcres.ToString("#,##0.00");
                    xVenda.VlrCompra -= vlrDescAcres;
                    break;
                case IAD_IF.DESCONTO_PERC:
                    _return = "Desconto item " + numItem.ToString("000") + " de " + vlrDescAcres.ToString("#,##0.00") + " %";
                    // With the same item and 10 percent, VlrCompra drops by 4.00. The item's own
                    // entry in VlrItem keeps its original value.
                    xVenda.VlrCompra -= (vlrDescAcres / 100) * xVenda.VlrItem[numItem - 1];
                    break;
            }

            // If iad matches no case, _return stays null and null + "\n" prints an empty line.
            GravarTXT(_return);

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// Subtracts the item's stored value from the purchase value. The list entry is left in
        /// place, so later item numbers keep their indexes. A number outside 1..count throws from
        /// the list indexer, and calling before any sale throws NullReferenceException on the null
        /// list.
        /// </summary>
        public RetornoIF CancelaItemCupomFiscal(int numItem)
        {
            xVenda.VlrCompra -= xVenda.VlrItem[numItem - 1];
            GravarTXT("Item " + numItem.ToString("000") + " cancelado");

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Fiscal entry point for the shared cancel helper, with cancelaAcrescimo false, which logs
        /// "Desconto".
        /// </summary>
        public RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
        {
            return CancelaAcrescimoDescontoItemCupom(numItem, false);
        }


        /// <summary>
        /// Fiscal entry point for the shared helper, with cancelaAcrescimo true, which logs
        /// "Acréscimo".
        /// </summary>
        public RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
        {
            return CancelaAcrescimoDescontoItemCupom(numItem, true);
        }

        /// <summary>
        /// Closes the item phase: the net surcharge is stored and the change is reset to minus the
        /// amount due, so each payment then adds towards zero and beyond. Calling it again
        /// recomputes VlrTroco from scratch and discards payments already added.
        /// </summary>
        public RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            // Net adjustment: surcharge 2.00 and discount 0.50 give +1.50, and surcharge 0 with
            // discount 1.00 gives -1.00.
            xVenda.VlrAdicional = vlrAcres - vlrDesc;
            // The amount due is rounded to two decimals by formatting and parsing back with the
            // current culture, then negated. A VlrCompra of 8.3325 with no adjustment gives
            // VlrTroco = -8.33.
            xVenda.VlrTroco = -Convert.ToDecimal((xVenda.VlrCompra + xVenda.VlrAdicional).ToString("0.00"));
            GravarTXT(new string('-', 40));
            // "Total" shows the purchase value before the adjustment; the adjustment appears on
            // its own line below.
            GravarTXT("Total".PadRight(30) + xVenda.VlrCompra.ToString("0.00").PadLeft(10));
            // A zero adjustment prints neither line. A discount prints with its minus sign, for
            // example "-1.00".
            if (xVenda.VlrAdicional > 0.00M)
            {
                GravarTXT("Acréscimo".PadRight(30) + xVenda.VlrAdicional.ToString("0.00").PadLeft(10));
            }
            else if (xVenda.VlrAdicional < 0.00M)
            {
                GravarTXT("Desconto".PadRight(30) + xVenda.VlrAdicional.ToString("0.00").PadLeft(10));
            }
            GravarTXT(new string('-', 40));

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Totalizes with no surcharge and no discount.
        /// </summary>
        public RetornoIF TotalizaCupomFiscal()
        {
            RetornoIF _funcRetorno = TotalizaCupomFiscal(0.00M, 0.00M);
            return _funcRetorno;
        }

        /// <summary>
        /// Adds the tendered amount to VlrTroco, which TotalizaCupomFiscal left at minus the amount
        /// due. The value after the last payment is the change printed on closing. msgAdicional is
        /// not printed.
        /// </summary>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFPGTO, string msgAdicional)
        {

            // Continuing the 8.33 example, paying 10.00 takes VlrTroco from -8.33 to 1.67. Paying
            // 5.00 and then 5.00 reaches the same result.
            xVenda.VlrTroco += vlrFPGTO;
            // The label "Forma índice NN" is padded to 30 columns and the amount right-aligned in
            // 10, the same 40-column layout as the totals.
            GravarTXT(("Forma índice " + idxFpgto.ToString("00")).PadRight(30) + vlrFPGTO.ToString("#,##0.00").PadLeft(10));

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Payment without an extra message.
        /// </summary>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFPGTO)
        {
            RetornoIF _funcRetorno = EfetuaPagamentoCupomFiscal(idxFpgto, vlrFPGTO, null);
            return _funcRetorno;
        }

        /// <summary>
        /// Closes with no promotional text.
        /// </summary>
        public RetornoIF EncerraCupomFiscal()
        {
            RetornoIF _funcRetorno = EncerraCupomFiscal(null);
            return _funcRetorno;
        }

        /// <summary>
        /// Prints the change and the optional promotional lines, writes "N" to CUPOMABERTO.LOG,
        /// then clears xVenda and status.cfAberto. EncerraCupomNaoFiscal reuses it after clearing
        /// its own flag.
        /// </summary>
        public RetornoIF EncerraCupomFiscal(string[] msgPromo)
        {
            // VlrTroco is printed as is: it is negative if payments fell short of the total, and
            // it equals minus the amount due if no payment was made.
            GravarTXT("Troco                          " + xVenda.VlrTroco.ToString("#,##0.00"));

            GravarTXT(new string('-', 40));

            // IsNull guards only the array itself. A non-null array that contains null elements,
            // as EncerraCupomNaoFiscal builds from a null message, still prints those elements as
            // empty lines.
            if (!msgPromo.IsNull())
            {
                msgPromo.ForEach(t => GravarTXT(t));
            }

            GravarTXT(new string('-', 40));
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            // Receipt no longer open on disk.
            FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\CUPOMABERTO.LOG", "N", false);
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            // The reset comes after the troco line has been printed, so the change shown is the
            // one for this receipt. The new struct drops VlrItem back to null for the next sale.
            xVenda = new _xVenda();
            status.cfAberto = false;
            return _funcRetorno;
        }

        /// <summary>
        /// Customer identification is accepted and discarded. Only AbreCupomFiscal prints customer
        /// details.
        /// </summary>
        public RetornoIF IdentificaConsumidor(ConsumidorIF consumidor)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }


        /// <summary>
        /// Cancels whichever receipt is open. It logs a cancellation document that takes its own
        /// number from the counter, writes "N" to CUPOMABERTO.LOG and clears xVenda together with
        /// both open flags. It is also used for non-fiscal receipts.
        /// </summary>
        public RetornoIF CancelaCupomFiscal()
        {
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Cancelamento de Cupom -- >> ");
            int _nrCupom = 0;
            // The cancellation consumes a document number, so the next receipt's COO skips one.
            AddNrCupom(ref _nrCupom);
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\CUPOMABERTO.LOG", "N", false);
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            xVenda = new _xVenda();
            status.cnfAberto = false;
            status.cfAberto = false;
            return _funcRetorno;
        }

        /// <summary>
        /// Additional copy is a no-op that reports success.
        /// </summary>
        public RetornoIF ImprimeCupomFiscalAdicional()
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }
        #region Venda Cupom não Fiscal
        /// <summary>
        /// Per-receipt money state. VlrCompra is the running purchase value, VlrAdicional is the
        /// net surcharge from totalization, VlrTroco starts at minus the amount due and grows with
        /// each payment, and VlrItem stores each item's value at index item number minus one.
        /// </summary>
        public struct _xVenda
        {
            public decimal VlrCompra;
            public decimal VlrAdicional;
            public decimal VlrTroco;
            public List<decimal> VlrItem;
        }

        /// <summary>
        /// Opens a non-fiscal receipt by running the fiscal opening, so it prints the same "Cupom
        /// Aberto" header, consumes a document number and writes "S". It then switches the
        /// in-memory flags so that only cnfAberto is set. gnf receives the fiscal CCF, which is
        /// always 1.
        /// </summary>
        public RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo)
        {
            gnf = 0;
            coo = 0;

            // The zero assignments above are overwritten here, because the out values come from
            // AbreCupomFiscal.
            RetornoIF _funcRetorno = AbreCupomFiscal(consumidor, out gnf, out coo);
            // AbreCupomFiscal set cfAberto; clearing it keeps the fiscal and non-fiscal statuses
            // from both reading as open.
            status.cfAberto = false;
            status.cnfAberto = true;
            return _funcRetorno;
        }

        public RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo)
        {
            RetornoIF _funcRetorno = AbreCupomNaoFiscal(null, out gnf, out coo);
            return _funcRetorno;
        }

        /// <summary>
        /// Records a non-fiscal entry worth vlrFpgto. It is added to the purchase value, the change
        /// and the item list, so the cancel methods can address it by position. The surcharge or
        /// discount is only printed, never applied to the totals.
        /// </summary>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc)
        {
            xVenda.VlrCompra += vlrFpgto;
            // TotalizaCupomNaoFiscal later overwrites VlrTroco with minus the amount due, so this
            // addition only shows up in the closing change if totalization is skipped.
            xVenda.VlrTroco += vlrFpgto;
            GravarTXT(tnf.PadRight(30) + vlrFpgto.ToString("#,##0.00").PadLeft(10));
            string _return = null;

            if (xVenda.VlrItem.IsNullOrEmpty())
            {
                xVenda.VlrItem = new List<decimal>();
            }
            xVenda.VlrItem.Add(vlrFpgto);

            // Builds the adjustment text. An unmatched iad leaves it null, but it is printed only
            // when the amount is non-zero.
            switch (iad)
            {
                case IAD_IF.ACRESCIMO_VLR:
                    _return = "Acréscimo de R$ " + vlrAcresDesc.ToString("#,##0.00");
                    break;
                case IAD_IF.ACRESCIMO_PERC:
                    _return = "Acréscimo de " + vlrAcresDesc.ToString("#,##0.00") + " %";
                    break;
                case IAD_IF.DESCONTO_VLR:
                    _return = "Desconto de R$ " + vlrAcresDesc.ToString("#,##0.00");
                    break;
                case IAD_IF.DESCONTO_PERC:
                    _return = "Desconto de " + vlrAcresDesc.ToString("#,##0.00") + " %";
                    break;
            }
            // A zero adjustment prints nothing, which is how the two-argument overload avoids an
            // empty "Acréscimo de 0.00 %" line.
            if (vlrAcresDesc != 0.00M)
            {
                GravarTXT(_return);
            }
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Passes a zero percentage surcharge, so only the entry line is printed.
        /// </summary>
        public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto)
        {
            return RecebeItemCupomNaoFiscal(tnf, vlrFpgto, IAD_IF.ACRESCIMO_PERC, 0.00M);
        }

        /// <summary>
        /// Shares the fiscal item list and rules: a 1-based number, the stored value is subtracted
        /// and the entry stays in the list.
        /// </summary>
        public RetornoIF CancelaItemCupomNaoFiscal(int numItem)
        {
            return CancelaItemCupomFiscal(numItem);
        }

        /// <summary>
        /// Same shared helper as the fiscal version; it only logs, and no totals change.
        /// </summary>
        public RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
        {
            return CancelaAcrescimoDescontoItemCupom(numItem, false);
        }

        public RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
        {
            return CancelaAcrescimoDescontoItemCupom(numItem, true);
        }

        /// <summary>
        /// Delegates fully to fiscal totalization, including the reset of VlrTroco from the
        /// purchase value.
        /// </summary>
        public RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            return TotalizaCupomFiscal(vlrAcres, vlrDesc);
        }

        public RetornoIF TotalizaCupomNaoFiscal()
        {
            return TotalizaCupomNaoFiscal(0.00M, 0.00M);
        }

        /// <summary>
        /// Payments reuse the fiscal logic, so they accumulate into VlrTroco in the same way.
        /// </summary>
        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            return EfetuaPagamentoCupomFiscal(idxFpgto, vlrFormaPagto, msgAdicional);
        }

        public RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            return EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, null);
        }

        public RetornoIF EncerraCupomNaoFiscal()
        {
            return EncerraCupomNaoFiscal(null);
        }

        /// <summary>
        /// Clears the non-fiscal flag and then closes through EncerraCupomFiscal, which prints the
        /// change, writes "N", resets xVenda and clears cfAberto.
        /// </summary>
        public RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            // The message is always wrapped in a one-element array. A null msgPromo therefore
            // passes the null check in EncerraCupomFiscal and prints a single empty line between
            // the separators.
            string[] arrMsgPromo = new string[] { msgPromo };
            status.cnfAberto = false;
            RetornoIF _funcRetorno = EncerraCupomFiscal(arrMsgPromo);
            return _funcRetorno;
        }

        /// <summary>
        /// Non-fiscal cancellation is the same operation as the fiscal one and clears both flags.
        /// </summary>
        public RetornoIF CancelaCupomNaoFiscal()
        {
            return CancelaCupomFiscal();
        }
        #endregion //Venda Cupom não Fiscal

        #endregion //Cupom Fiscal / Não Fiscal

        #region CCD

        /// <summary>
        /// Opening a credit/debit voucher only reports success. Nothing is printed and none of the
        /// arguments are kept.
        /// </summary>
        public RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor)
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Logs the voucher text inside the CCD header and footer and reports success.
        /// </summary>
        public RetornoIF ImprimeTextoCcd(string texto)
        {
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- CCD -- >> ");
            GravarTXT(texto);
            GravarTXT(" << -- . -- >>");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// Closing the voucher is a no-op that reports success.
        /// </summary>
        public RetornoIF EncerraCcd()
        {
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        //Não Documentado no SIMULADOR
        public RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
        {
            // Runs open, text and close in sequence and stops at the first step whose result code
            // is not 1, returning that step's result. In this class every step returns code 1, so
            // all three run.
            RetornoIF _funcRetorno = AbreCcd(idxFpgto, coo, vlrFormaPagto, consumidor);

            if (_funcRetorno.Retorno.Codigo == 1)
            {

                _funcRetorno = ImprimeTextoCcd(texto);

                if (_funcRetorno.Retorno.Codigo == 1)
                {

                    _funcRetorno = EncerraCcd();
                }
            }

            return _funcRetorno;
        }

        /// <summary>
        /// Logs a fixed voucher-reversal block. The COO and the customer are not printed, so every
        /// overload produces identical output.
        /// </summary>
        public RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
        {
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- Extorno de CCD -- >> ");
            GravarTXT("Conteúdo");
            GravarTXT(" << -- . -- >>");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Reversal with COO 0 and no customer.
        /// </summary>
        public RetornoIF EstornaCcd()
        {
            return EstornaCcd(0, null);
        }

        /// <summary>
        /// Chooses the overload by COO: 0 goes through the parameterless version and anything else
        /// passes the COO on. Both paths print the same block. Exceptions become result message 0
        /// plus error 2, with the exception attached.
        /// </summary>
        public RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo)
        {

            RetornoIF _funcRetorno = new RetornoIF();
            try
            {
                if (coo == 0)
                {
                    _funcRetorno = EstornaCcd();
                }
                else
                {
                    _funcRetorno = EstornaCcd(coo, null);
                }
            }
            catch (Exception Ex)
            {
                _funcRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                _funcRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, Ex));
            }
            return _funcRetorno;
        }

        /// <summary>
        /// Branches on cooCF, but the non-zero branch forwards cooCCD, and both paths print the
        /// same reversal block. Exceptions are converted to a failed result in the same way as in
        /// the three-argument overload.
        /// </summary>
        public RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
        {

            RetornoIF _funcRetorno = new RetornoIF();
            try
            {
                if (cooCF == 0)
                {
                    _funcRetorno = EstornaCcd();
                }
                else
                {
                    _funcRetorno = EstornaCcd(cooCCD, null);
                }
            }
            catch (Exception Ex)
            {
                _funcRetorno.Retorno = RetornoIF.RetornaMensagem(0);
                _funcRetorno.Erros.Add(RetornoIF.RetornaMensagem(2, Ex));
            }
            return _funcRetorno;
        }

        /// <summary>
        /// Logs a fixed second-copy block for a voucher and reports success.
        /// </summary>
        public RetornoIF ImprimeSegundaViaCcd()
        {
            GravarTXT(new string('-', 40));
            GravarTXT(" << -- 2ª Via de CCD -- >> ");
            GravarTXT("Conteúdo");
            GravarTXT(" << -- . -- >>");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            GravarTXT(" ");
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }
        #endregion //CCD

        #region Sintegra

        /// <summary>
        /// Simulates exporting the fiscal file for a date range. It prints a header and the range,
        /// consumes a document number and reports success. It only logs; nothing is written to the
        /// given directory.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final)
        {
            GravarTXT("<< EMISSAO DO SINTEGRA >> ");
            int _nrCupom = 0;
            AddNrCupom(ref _nrCupom);
            GravarTXT("Data Inicio:" + inicio.ToString("dd/MM/yyyy"));
            GravarTXT("Data Fim:" + final.ToString("dd/MM/yyyy"));
            GravarTXT("Leitura...");
            GravarTXT("Gravação...");
            GravarTXT("Finaliza...");
            GravarTXT("---------------------------------------");

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        #endregion //Sintegra

        #region Gaveta / Guilhotina

        /// <summary>
        /// Logs the drawer opening. GAVABERTA.LOG, created by AbreComunicacao, is not updated here.
        /// </summary>
        public RetornoIF AbreGaveta()
        {
            GravarTXT("Abriu a gaveta");

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Logs the cutter action; the requested cut type is not printed.
        /// </summary>
        public RetornoIF AcionaGuilhotina(CORTE_IF corte)
        {
            GravarTXT("Acionou a guilhotina");

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }
        #endregion //Gaveta / Guilhotina

        #region COM

        /// <summary>
        /// Opening communication ignores the port and speed. It makes sure the four state files
        /// exist in the working directory, creating any missing one with "N".
        /// </summary>
        public RetornoIF AbreComunicacao(string porta, int velocidade)
        {
            // Each file is written only when it is absent, so an "S" left in CUPOMABERTO.LOG by an
            // earlier run survives reconnection.
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\CUPOMABERTO.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\CUPOMABERTO.LOG", "N", false);
            }
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\RELATORIOABERTO.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\RELATORIOABERTO.LOG", "N", false);
            }
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\ZPENDENTE.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\ZPENDENTE.LOG", "N", false);
            }
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\GAVABERTA.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\GAVABERTA.LOG", "N", false);
            }
            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };
            return _funcRetorno;
        }

        /// <summary>
        /// Same file checks as the other overload, but reports placeholder connection settings
        /// instead of reading them from Configuracao.
        /// </summary>
        public RetornoIF AbreComunicacao(out string porta, out int velocidade)
        {
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\CUPOMABERTO.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\CUPOMABERTO.LOG", "N", false);
            }
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\RELATORIOABERTO.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\RELATORIOABERTO.LOG", "N", false);
            }
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\ZPENDENTE.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\ZPENDENTE.LOG", "N", false);
            }
            if (!File.Exists(Directory.GetCurrentDirectory() + @"\GAVABERTA.LOG"))
            {
                FileHelper.TryWrite(Directory.GetCurrentDirectory() + @"\GAVABERTA.LOG", "N", false);
            }

            // Port comes back as eight spaces and speed as 0, not the "COM10" and 115200 set in
            // the constructor's configuration.
            porta = new string(' ', 8);
            velocidade = 0;

            RetornoIF _funcRetorno = new RetornoIF()
            {
                Retorno = RetornoIF.RetornaMensagem(1)
            };

            return _funcRetorno;
        }

        /// <summary>
        /// Parameterless cut defaults to CORTE_IF.PARCIAL and prints the same log line as an
        /// explicit cut.
        /// </summary>
        public RetornoIF AcionaGuilhotina()
        {
            return AcionaGuilhotina(CORTE_IF.PARCIAL);
        }

        #endregion //COM

    }
}
