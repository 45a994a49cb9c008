/*
 * Turns the integer results of DarumaFramework calls into RetornoIF objects, and uses them to read
 * device data into InformacaoIF, EmpresaIF, AliquotasIF and string arrays. TrataRetorno is the
 * hub. It combines a call's return value with the error and warning codes the ECF reports for the
 * last command, and maps them through RetornaErro, RetornaAviso and RetornaMetodo into MensagemIF
 * entries. Four of the Le* readers share one fallback: when their result holds errors, none of
 * them coded 258, they query RetornaStatus(27) and may swap in the converted status. Each reader
 * catches exceptions from its try block and creates its out parameter first, so callers still get
 * an object when a read fails.
 */
using System;
using System.Collections.Generic;

using System.Text;


using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Daruma.Drivers;
using Draberix.Framework.Core;
using Draberix.Framework.IO;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Automacao.ECF.Daruma
{
    public partial class DRFRECF : ECF, IECF
    {
        /// <summary>
        /// Trata o retorno do método
        /// </summary>
        /// <param name="numRetorno">retorno do método como inteiro</param>
        /// <param name="retorno">Variável contendo o retorno do método indicando sucesso ou não nas mensagens</param>
        /// <returns>1 para sucesso e 0 para erro</returns>
        public int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            // Builds its result from three inputs: the driver's return value, and the error and
            // warning codes read back from the ECF. The int returned is 1 only when all three are
            // clean: numRetorno 1, error 0 and warning 0. The out RetornoIF carries the detail:
            // Retorno for success, Erros for failure and Aviso for the warning. Each branch below
            // adds one Erros entry or sets Retorno. The readers in this file discard the int and
            // inspect the out value instead.
            retorno = new RetornoIF();

            // Message 0 is what stays in Retorno on every error path, including the catch. Only
            // the two success branches overwrite it, with RetornaMetodo(1).
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            // Opens a pair with the EstruturaPastas(false, "Daruma") call in the finally block, so
            // the closing call runs whichever branch or exception ends the try.
            ECF.EstruturaPastas(true, "Daruma");

            int ret;
            // Both codes are filled by reference from rStatusUltimoCmdInt_ECF_Daruma. Starting at
            // 0 matters in the catch: it maps rcodigoaviso through RetornaAviso even if the
            // exception came before the status call filled it, which gives message 250.
            int rcodigoerro = 0;

            int rcodigoaviso = 0;

            {
                StringBuilder resp = new StringBuilder("", 300);

                StringBuilder resperro = new StringBuilder("", 300);

                StringBuilder respaviso = new StringBuilder("", 300);

                // Before any check, positive values above 1 are flipped to negative by the sign
                // line inside this block. For example, 12 becomes -12 and 5 becomes -5, while 1, 0
                // and values already negative pass unchanged. Every failure result therefore
                // reaches the negative keys of RetornaErro, and 1 and 0 keep their own branches.
                // Any exception in this block becomes error 406 in the catch, so callers receive a
                // RetornoIF instead of an exception.
                try
                {

                    // Tratando o retorno negativo, que é o código de erro do aplicatico é retornado negativo apenas pra tratar de forma geral o erro
                    if (numRetorno > 1) numRetorno *= -1;

                    //-----------------------------------------
                    // ---> Verificando se houve erro no ECF
                    //-----------------------------------------
                    DarumaFramework.rStatusUltimoCmdInt_ECF_Daruma(ref rcodigoerro, ref rcodigoaviso);
                    // These calls run after the status query, so they get the codes it just
                    // filled. They also run after the sign flip, so the return interpreter sees
                    // the negated value, for example -5 for a raw 5.
                    DarumaFramework.eInterpretarErro_ECF_Daruma(rcodigoerro, resperro);
                    DarumaFramework.eInterpretarAviso_ECF_Daruma(rcodigoaviso, respaviso);
                    DarumaFramework.eInterpretarRetorno_ECF_Daruma(numRetorno, resp);

                    //-------------------
                    // ---> verificano o retorno do método, os erros encontrados são posicionados na lista "Erros" da classe retorno, os avisos, classe "Avisos"
                    //-------------------
                    if (numRetorno == 1)
                    {
                        // Even when the driver returns 1, a non-zero ECF error code decides the
                        // outcome. It goes through RetornaErro's positive keys, so for example
                        // rcodigoerro 5 gives message 45, and Retorno keeps message 0.
                        if (rcodigoerro == 0)
                        {
                            // --> método executado corretamente
                            retorno.Retorno = RetornaMetodo(numRetorno);
                        }
                        else
                        {
                            // --> método não executado corretamente, foi encontrado erro na verificação do ECF
                            retorno.Erros.Add(RetornaErro(rcodigoerro));
                        }
                    }
                    else if (numRetorno == 0)
                    {
                        // --> método não executado corretamente, o pacote vindo da DLL não foi enviado ao ECF corretamente
                        if (rcodigoerro == 0)
                        {
                            // A return of 0 with no ECF error has no case of its own in
                            // RetornaErro. Code 999 falls to that method's default and yields
                            // message 999.
                            retorno.Erros.Add(RetornaErro(999));
                        }
                        else
                        {
                            // --> método não executado corretamente, houve um erro na verificação dentro do ECF, o numRetorno nao esta sendo retornado pela DLL e por esse motivo o rcodigoerro foi utilizado
                            retorno.Erros.Add(RetornaErro(rcodigoerro));
                        }
                    }
                    else
                    {
                        //É possível executar alguns comandos específico de forma não detalhada com o Daruma, um desses comandos é o PafNiIniciaFpaMFAdicional_ECF_Daruma, que usa de forma paralela o NaoFiscalCompleto_ECF_daruma e como o DRFR só sabe verificar um retorno positivo
                        //dessa forma esse if foi criado para verificar se o retorno do NaoFiscalCompleto_ECF_daruma é o numero -12, ele está aguardando o comando Abrir  Ecf Vinculado, dessa forma retorna que o comando PafNiIniciaFpaMFAdicional_ECF_Daruma foi executado corretamente.

                        // --> método não executado corretamente, código do erro -----
                        if (rcodigoerro == 0)
                        {
                            // Only the exact pair of result -12 and warning 1 is rescued here; a
                            // raw 12 from the driver lands here too after the sign flip. Retorno
                            // gets the success message, but the int result stays 0, because
                            // numRetorno isn't 1 and the warning isn't 0. Callers must read
                            // Retorno, not the return value, to see this case as success.
                            if (numRetorno == -12 && rcodigoaviso == 1)
                            {
                                retorno.Retorno = RetornaMetodo(1);
                            }
                            else
                            {
                                // Negative results map through RetornaErro's negative keys. For
                                // example, -52 gives message 20 and -6 gives message 258. A
                                // negative value without a case, such as -11 or -13, ends at
                                // message 999.
                                retorno.Erros.Add(RetornaErro(numRetorno));
                            }
                        }
                        else
                        {
                            // --> método não executado corretamente, houve um erro na verificação dentro do ECF, o numRetorno nao esta sendo retornado pela DLL e por esse motivo o rcodigoerro foi utilizado
                            retorno.Erros.Add(RetornaErro(rcodigoerro));
                        }
                    }


                    // Aviso is set on every path that doesn't throw, success included, and again
                    // in the catch. Warning 0 gives message 250, and a code without a case, such
                    // as 3, gives message -1.
                    retorno.Aviso = RetornaAviso(rcodigoaviso);

                    // This test is stricter than the branches above, because a warning alone makes
                    // the result 0. For example, numRetorno 1, error 0 and warning 1 put the
                    // success message in Retorno but still return 0.
                    ret = (rcodigoaviso == 0 && rcodigoerro == 0 && numRetorno == 1) ? 1 : 0;

                }
                catch (Exception)
                {
                    // RetornaErro maps 406 to message 247. Retorno keeps the message 0 set at the
                    // start, so this path reads as a failure in both Retorno and Erros.
                    retorno.Erros.Add(RetornaErro(406));
                    retorno.Aviso = RetornaAviso(rcodigoaviso);

                    ret = 0;
                }

                finally
                {
                    // Closes the pair opened before the try. It runs before ret is returned, on
                    // both the normal path and the catch path.
                    ECF.EstruturaPastas(false, "Daruma");
                }

                return ret;
            }
        }

        /// <summary>
        /// Retorna em uma MensagemIF, o erro compreendido
        /// </summary>
        /// <param name="numErro">retorno do TreatError passado na função TrataRetorno</param>
        /// <returns>MensagemIF</returns>
        public MensagemIF RetornaErro(int numErro)
        {
            // A pure lookup from a numeric code to a MensagemIF from RetornoIF.RetornaMensagem.
            // The instance created here is always replaced, because the switch has a default, so
            // no caller gets this blank object.
            MensagemIF retorno = new MensagemIF();

            // The keys come in two families. Negative values are driver results after
            // TrataRetorno's sign flip. Zero and positive values are ECF error codes from
            // rStatusUltimoCmdInt_ECF_Daruma, plus codes passed in directly, such as 406 from
            // TrataRetorno's catch. Any code without a case, including -11 and the gap from 180 to
            // 183, falls to the default.
            switch (numErro)
            {
                // Codes -1 to -10 map in order to messages 2 to 11, except -6, which goes to
                // message 258 instead of 7. 258 is the same number the readers below test Erros
                // for before they query status. No key in this table produces message 7.
                case -1:
                    retorno = RetornoIF.RetornaMensagem(2);

                    break;

                case -2:
                    retorno = RetornoIF.RetornaMensagem(3);

                    break;

                case -3:
                    retorno = RetornoIF.RetornaMensagem(4);

                    break;

                case -4:
                    retorno = RetornoIF.RetornaMensagem(5);

                    break;

                case -5:
                    retorno = RetornoIF.RetornaMensagem(6);

                    break;

                case -6:
                    retorno = RetornoIF.RetornaMensagem(258);

                    break;

                case -7:
                    retorno = RetornoIF.RetornaMensagem(8);

                    break;

                case -8:
                    retorno = RetornoIF.RetornaMensagem(9);

                    break;

                case -9:
                    retorno = RetornoIF.RetornaMensagem(10);

                    break;

                case -10:
                    retorno = RetornoIF.RetornaMensagem(11);

                    break;

                // Code -12 maps to message 12. When called from TrataRetorno, reaching this case
                // means the rescue of -12 with warning 1 did not apply.
                case -12:
                    retorno = RetornoIF.RetornaMensagem(12);

                    break;

                // From here the negative keys are sparse: -24, -25, -27, -28, -40, -50 to -53,
                // -60, -90, -99, -101 to -107, -110 and -112 to -119. In that order they take the
                // consecutive messages 13 to 40, so for example -101 gives 25 and -119 gives 40.
                case -24:
                    retorno = RetornoIF.RetornaMensagem(13);

                    break;

                case -25:
                    retorno = RetornoIF.RetornaMensagem(14);

                    break;

                case -27:
                    retorno = RetornoIF.RetornaMensagem(15);

                    break;

                case -28:
                    retorno = RetornoIF.RetornaMensagem(16);

                    break;

                case -40:
                    retorno = RetornoIF.RetornaMensagem(17);

                    break;

                case -50:
                    retorno = RetornoIF.RetornaMensagem(18);

                    break;

                case -51:
                    retorno = RetornoIF.RetornaMensagem(19);

                    break;

                case -52:
                    retorno = RetornoIF.RetornaMensagem(20);

                    break;

                case -53:
                    retorno = RetornoIF.RetornaMensagem(21);

                    break;

                case -60:
                    retorno = RetornoIF.RetornaMensagem(22);

                    break;

                case -90:
                    retorno = RetornoIF.RetornaMensagem(23);

                    break;

                case -99:
                    retorno = RetornoIF.RetornaMensagem(24);

                    break;

                case -101:
                    retorno = RetornoIF.RetornaMensagem(25);

                    break;

                case -102:
                    retorno = RetornoIF.RetornaMensagem(26);

                    break;

                case -103:
                    retorno = RetornoIF.RetornaMensagem(27);

                    break;

                case -104:
                    retorno = RetornoIF.RetornaMensagem(28);

                    break;

                case -105:
                    retorno = RetornoIF.RetornaMensagem(29);

                    break;

                case -106:
                    retorno = RetornoIF.RetornaMensagem(30);

                    break;

                case -107:
                    retorno = RetornoIF.RetornaMensagem(31);

                    break;

                case -110:
                    retorno = RetornoIF.RetornaMensagem(32);

                    break;

                case -112:
                    retorno = RetornoIF.RetornaMensagem(33);

                    break;

                case -113:
                    retorno = RetornoIF.RetornaMensagem(34);

                    break;

                case -114:
                    retorno = RetornoIF.RetornaMensagem(35);

                    break;

                case -115:
                    retorno = RetornoIF.RetornaMensagem(36);

                    break;

                case -116:
                    retorno = RetornoIF.RetornaMensagem(37);

                    break;
                case -117:
                    retorno = RetornoIF.RetornaMensagem(38);

                    break;
                case -118:
                    retorno = RetornoIF.RetornaMensagem(39);

                    break;
                case -119:
                    retorno = RetornoIF.RetornaMensagem(40);

                    break;
                // Code 0 means the ECF reported no error and maps to message 0, the same message
                // TrataRetorno puts in Retorno at the start.
                case 0:
                    retorno = RetornoIF.RetornaMensagem(0);

                    break;
                // ECF error codes 1 to 179 keep a fixed offset of 40. For example, 1 gives 41, 5
                // gives 45 and 179 gives 219, and the message numbers run without gaps from 41 to
                // 219.
                case 1:
                    retorno = RetornoIF.RetornaMensagem(41);

                    break;
                case 2:
                    retorno = RetornoIF.RetornaMensagem(42);

                    break;
                case 3:
                    retorno = RetornoIF.RetornaMensagem(43);

                    break;
                case 4:
                    retorno = RetornoIF.RetornaMensagem(44);

                    break;
                case 5:
                    retorno = RetornoIF.RetornaMensagem(45);

                    break;
                case 6:
                    retorno = RetornoIF.RetornaMensagem(46);

                    break;
                case 7:
                    retorno = RetornoIF.RetornaMensagem(47);

                    break;
                case 8:
                    retorno = RetornoIF.RetornaMensagem(48);

                    break;
                case 9:
                    retorno = RetornoIF.RetornaMensagem(49);

                    break;
                case 10:
                    retorno = RetornoIF.RetornaMensagem(50);

                    break;
                case 11:
                    retorno = RetornoIF.RetornaMensagem(51);

                    break;
                case 12:
                    retorno = RetornoIF.RetornaMensagem(52);

                    break;
                case 13:
                    retorno = RetornoIF.RetornaMensagem(53);

                    break;
                case 14:
                    retorno = RetornoIF.RetornaMensagem(54);

                    break;
                case 15:
                    retorno = RetornoIF.RetornaMensagem(55);

                    break;
                case 16:
                    retorno = RetornoIF.RetornaMensagem(56);

                    break;
                case 17:
                    retorno = RetornoIF.RetornaMensagem(57);

                    break;
                case 18:
                    retorno = RetornoIF.RetornaMensagem(58);

                    break;
                case 19:
                    retorno = RetornoIF.RetornaMensagem(59);

                    break;
                case 20:
                    retorno = RetornoIF.RetornaMensagem(60);

                    break;
                case 21:
                    retorno = RetornoIF.RetornaMensagem(61);

                    break;
                case 22:
                    retorno = RetornoIF.RetornaMensagem(62);

                    break;
                case 23:
                    retorno = RetornoIF.RetornaMensagem(63);

                    break;
                case 24:
                    retorno = RetornoIF.RetornaMensagem(64);

                    break;
                case 25:
                    retorno = RetornoIF.RetornaMensagem(65);

                    break;
                case 26:
                    retorno = RetornoIF.RetornaMensagem(66);

                    break;
                case 27:
                    retorno = RetornoIF.RetornaMensagem(67);

                    break;
                case 28:
                    retorno = RetornoIF.RetornaMensagem(68);

                    break;
                case 29:
                    retorno = RetornoIF.RetornaMensagem(69);

                    break;
                case 30:
                    retorno = RetornoIF.RetornaMensagem(70);

                    break;
                case 31:
                    retorno = RetornoIF.RetornaMensagem(71);

                    break;
                case 32:
                    retorno = RetornoIF.RetornaMensagem(72);

                    break;
                case 33:
                    retorno = RetornoIF.RetornaMensagem(73);

                    break;
                case 34:
                    retorno = RetornoIF.RetornaMensagem(74);

                    break;
                case 35:
                    retorno = RetornoIF.RetornaMensagem(75);

                    break;
                case 36:
                    retorno = RetornoIF.RetornaMensagem(76);

                    break;
                case 37:
                    retorno = RetornoIF.RetornaMensagem(77);

                    break;
                case 38:
                    retorno = RetornoIF.RetornaMensagem(78);

                    break;
                case 39:
                    retorno = RetornoIF.RetornaMensagem(79);

                    break;
                case 40:
                    retorno = RetornoIF.RetornaMensagem(80);

                    break;
                case 41:
                    retorno = RetornoIF.RetornaMensagem(81);

                    break;
                case 42:
                    retorno = RetornoIF.RetornaMensagem(82);

                    break;
                case 43:
                    retorno = RetornoIF.RetornaMensagem(83);

                    break;
                case 44:
                    retorno = RetornoIF.RetornaMensagem(84);

                    break;
                case 45:
                    retorno = RetornoIF.RetornaMensagem(85);

                    break;
                case 46:
                    retorno = RetornoIF.RetornaMensagem(86);

                    break;
                case 47:
                    retorno = RetornoIF.RetornaMensagem(87);

                    break;
                case 48:
                    retorno = RetornoIF.RetornaMensagem(88);

                    break;
                case 49:
                    retorno = RetornoIF.RetornaMensagem(89);

                    break;
                case 50:
                    retorno = RetornoIF.RetornaMensagem(90);

                    break;
                case 51:
                    retorno = RetornoIF.RetornaMensagem(91);

                    break;
                case 52:
                    retorno = RetornoIF.RetornaMensagem(92);

                    break;
                case 53:
                    retorno = RetornoIF.RetornaMensagem(93);

                    break;
                case 54:
                    retorno = RetornoIF.RetornaMensagem(94);

                    break;
                case 55:
                    retorno = RetornoIF.RetornaMensagem(95);

                    break;
                case 56:
                    retorno = RetornoIF.RetornaMensagem(96);

                    break;
                case 57:
                    retorno = RetornoIF.RetornaMensagem(97);

                    break;
                case 58:
                    retorno = RetornoIF.RetornaMensagem(98);

                    break;
                case 59:
                    retorno = RetornoIF.RetornaMensagem(99);

                    break;
                case 60:
                    retorno = RetornoIF.RetornaMensagem(100);

                    break;
                case 61:
                    retorno = RetornoIF.RetornaMensagem(101);

                    break;
                case 62:
                    retorno = RetornoIF.RetornaMensagem(102);

                    break;
                case 63:
                    retorno = RetornoIF.RetornaMensagem(103);

                    break;
                case 64:
                    retorno = RetornoIF.RetornaMensagem(104);

                    break;
                case 65:
                    retorno = RetornoIF.RetornaMensagem(105);

                    break;
                case 66:
                    retorno = RetornoIF.RetornaMensagem(106);

                    break;
                case 67:
                    retorno = RetornoIF.RetornaMensagem(107);

                    break;
                case 68:
                    retorno = RetornoIF.RetornaMensagem(108);

                    break;
                case 69:
                    retorno = RetornoIF.RetornaMensagem(109);

                    break;
                case 70:
                    retorno = RetornoIF.RetornaMensagem(110);

                    break;
                case 71:
                    retorno = RetornoIF.RetornaMensagem(111);

                    break;
                case 72:
                    retorno = RetornoIF.RetornaMensagem(112);

                    break;
                case 73:
                    retorno = RetornoIF.RetornaMensagem(113);

                    break;
                case 74:
                    retorno = RetornoIF.RetornaMensagem(114);

                    break;
                case 75:
                    retorno = RetornoIF.RetornaMensagem(115);

                    break;
                case 76:
                    retorno = RetornoIF.RetornaMensagem(116);

                    break;
                case 77:
                    retorno = RetornoIF.RetornaMensagem(117);

                    break;
                case 78:
                    retorno = RetornoIF.RetornaMensagem(118);

                    break;
                case 79:
                    retorno = RetornoIF.RetornaMensagem(119);

                    break;
                case 80:
                    retorno = RetornoIF.RetornaMensagem(120);

                    break;
                case 81:
                    retorno = RetornoIF.RetornaMensagem(121);

                    break;
                case 82:
                    retorno = RetornoIF.RetornaMensagem(122);

                    break;
                case 83:
                    retorno = RetornoIF.RetornaMensagem(123);

                    break;
                case 84:
                    retorno = RetornoIF.RetornaMensagem(124);

                    break;
                case 85:
                    retorno = RetornoIF.RetornaMensagem(125);

                    break;
                case 86:
                    retorno = RetornoIF.RetornaMensagem(126);

                    break;
                case 87:
                    retorno = RetornoIF.RetornaMensagem(127);

                    break;
                case 88:
                    retorno = RetornoIF.RetornaMensagem(128);

                    break;
                case 89:
                    retorno = RetornoIF.RetornaMensagem(129);

                    break;
                case 90:
                    retorno = RetornoIF.RetornaMensagem(130);

                    break;
                case 91:
                    retorno = RetornoIF.RetornaMensagem(131);

                    break;
                case 92:
                    retorno = RetornoIF.RetornaMensagem(132);

                    break;
                case 93:
                    retorno = RetornoIF.RetornaMensagem(133);

                    break;
                case 94:
                    retorno = RetornoIF.RetornaMensagem(134);

                    break;
                case 95:
                    retorno = RetornoIF.RetornaMensagem(135);

                    break;
                case 96:
                    retorno = RetornoIF.RetornaMensagem(136);

                    break;
                case 97:
                    retorno = RetornoIF.RetornaMensagem(137);

                    break;
                case 98:
                    retorno = RetornoIF.RetornaMensagem(138);

                    break;
                case 99:
                    retorno = RetornoIF.RetornaMensagem(139);

                    break;
                case 100:
                    retorno = RetornoIF.RetornaMensagem(140);

                    break;
                case 101:
                    retorno = RetornoIF.RetornaMensagem(141);

                    break;
                case 102:
                    retorno = RetornoIF.RetornaMensagem(142);

                    break;
                case 103:
                    retorno = RetornoIF.RetornaMensagem(143);

                    break;
                case 104:
                    retorno = RetornoIF.RetornaMensagem(144);

                    break;
                case 105:
                    retorno = RetornoIF.RetornaMensagem(145);

                    break;
                case 106:
                    retorno = RetornoIF.RetornaMensagem(146);

                    break;
                case 107:
                    retorno = RetornoIF.RetornaMensagem(147);

                    break;
                case 108:
                    retorno = RetornoIF.RetornaMensagem(148);

                    break;
                case 109:
                    retorno = RetornoIF.RetornaMensagem(149);

                    break;
                case 110:
                    retorno = RetornoIF.RetornaMensagem(150);

                    break;
                case 111:
                    retorno = RetornoIF.RetornaMensagem(151);

                    break;
                case 112:
                    retorno = RetornoIF.RetornaMensagem(152);

                    break;
                case 113:
                    retorno = RetornoIF.RetornaMensagem(153);

                    break;
                case 114:
                    retorno = RetornoIF.RetornaMensagem(154);

                    break;
                case 115:
                    retorno = RetornoIF.RetornaMensagem(155);

                    break;
                case 116:
                    retorno = RetornoIF.RetornaMensagem(156);

                    break;
                case 117:
                    retorno = RetornoIF.RetornaMensagem(157);

                    break;
                case 118:
                    retorno = RetornoIF.RetornaMensagem(158);

                    break;
                case 119:
                    retorno = RetornoIF.RetornaMensagem(159);

                    break;
                case 120:
                    retorno = RetornoIF.RetornaMensagem(160);

                    break;
                case 121:
                    retorno = RetornoIF.RetornaMensagem(161);

                    break;
                case 122:
                    retorno = RetornoIF.RetornaMensagem(162);

                    break;
                case 123:
                    retorno = RetornoIF.RetornaMensagem(163);

                    break;
                case 124:
                    retorno = RetornoIF.RetornaMensagem(164);

                    break;
                case 125:
                    retorno = RetornoIF.RetornaMensagem(165);

                    break;
                case 126:
                    retorno = RetornoIF.RetornaMensagem(166);

                    break;
                case 127:
                    retorno = RetornoIF.RetornaMensagem(167);

                    break;
                case 128:
                    retorno = RetornoIF.RetornaMensagem(168);

                    break;
                case 129:
                    retorno = RetornoIF.RetornaMensagem(169);

                    break;
                case 130:
                    retorno = RetornoIF.RetornaMensagem(170);

                    break;
                case 131:
                    retorno = RetornoIF.RetornaMensagem(171);

                    break;
                case 132:
                    retorno = RetornoIF.RetornaMensagem(172);

                    break;
                case 133:
                    retorno = RetornoIF.RetornaMensagem(173);

                    break;
                case 134:
                    retorno = RetornoIF.RetornaMensagem(174);

                    break;
                case 135:
                    retorno = RetornoIF.RetornaMensagem(175);

                    break;
                case 136:
                    retorno = RetornoIF.RetornaMensagem(176);

                    break;
                case 137:
                    retorno = RetornoIF.RetornaMensagem(177);

                    break;
                case 138:
                    retorno = RetornoIF.RetornaMensagem(178);

                    break;
                case 139:
                    retorno = RetornoIF.RetornaMensagem(179);

                    break;
                case 140:
                    retorno = RetornoIF.RetornaMensagem(180);

                    break;
                case 141:
                    retorno = RetornoIF.RetornaMensagem(181);

                    break;
                case 142:
                    retorno = RetornoIF.RetornaMensagem(182);

                    break;
                case 143:
                    retorno = RetornoIF.RetornaMensagem(183);

                    break;
                case 144:
                    retorno = RetornoIF.RetornaMensagem(184);

                    break;
                case 145:
                    retorno = RetornoIF.RetornaMensagem(185);

                    break;
                case 146:
                    retorno = RetornoIF.RetornaMensagem(186);

                    break;
                case 147:
                    retorno = RetornoIF.RetornaMensagem(187);

                    break;
                case 148:
                    retorno = RetornoIF.RetornaMensagem(188);

                    break;
                case 149:
                    retorno = RetornoIF.RetornaMensagem(189);

                    break;
                case 150:
                    retorno = RetornoIF.RetornaMensagem(190);

                    break;
                case 151:
                    retorno = RetornoIF.RetornaMensagem(191);

                    break;
                case 152:
                    retorno = RetornoIF.RetornaMensagem(192);

                    break;
                case 153:
                    retorno = RetornoIF.RetornaMensagem(193);

                    break;
                case 154:
                    retorno = RetornoIF.RetornaMensagem(194);

                    break;
                case 155:
                    retorno = RetornoIF.RetornaMensagem(195);

                    break;
                case 156:
                    retorno = RetornoIF.RetornaMensagem(196);

                    break;
                case 157:
                    retorno = RetornoIF.RetornaMensagem(197);

                    break;
                case 158:
                    retorno = RetornoIF.RetornaMensagem(198);

                    break;
                case 159:
                    retorno = RetornoIF.RetornaMensagem(199);

                    break;
                case 160:
                    retorno = RetornoIF.RetornaMensagem(200);

                    break;
                case 161:
                    retorno = RetornoIF.RetornaMensagem(201);

                    break;
                case 162:
                    retorno = RetornoIF.RetornaMensagem(202);

                    break;
                case 163:
                    retorno = RetornoIF.RetornaMensagem(203);

                    break;
                case 164:
                    retorno = RetornoIF.RetornaMensagem(204);

                    break;
                case 165:
                    retorno = RetornoIF.RetornaMensagem(205);

                    break;
                case 166:
                    retorno = RetornoIF.RetornaMensagem(206);

                    break;
                case 167:
                    retorno = RetornoIF.RetornaMensagem(207);

                    break;
                case 168:
                    retorno = RetornoIF.RetornaMensagem(208);

                    break;
                case 169:
                    retorno = RetornoIF.RetornaMensagem(209);

                    break;
                case 170:
                    retorno = RetornoIF.RetornaMensagem(210);

                    break;
                case 171:
                    retorno = RetornoIF.RetornaMensagem(211);

                    break;
                case 172:
                    retorno = RetornoIF.RetornaMensagem(212);

                    break;
                case 173:
                    retorno = RetornoIF.RetornaMensagem(213);

                    break;
                case 174:
                    retorno = RetornoIF.RetornaMensagem(214);

                    break;
                case 175:
                    retorno = RetornoIF.RetornaMensagem(215);

                    break;
                case 176:
                    retorno = RetornoIF.RetornaMensagem(216);

                    break;
                case 177:
                    retorno = RetornoIF.RetornaMensagem(217);

                    break;
                case 178:
                    retorno = RetornoIF.RetornaMensagem(218);

                    break;
                case 179:
                    retorno = RetornoIF.RetornaMensagem(219);

                    break;
                // Codes 180 to 183 have no case and fall to message 999. Codes 184 to 199 resume
                // with an offset of 36, so 184 gives 220 and 199 gives 235.
                case 184:
                    retorno = RetornoIF.RetornaMensagem(220);

                    break;
                case 185:
                    retorno = RetornoIF.RetornaMensagem(221);

                    break;
                case 186:
                    retorno = RetornoIF.RetornaMensagem(222);

                    break;
                case 187:
                    retorno = RetornoIF.RetornaMensagem(223);

                    break;
                case 188:
                    retorno = RetornoIF.RetornaMensagem(224);

                    break;
                case 189:
                    retorno = RetornoIF.RetornaMensagem(225);

                    break;
                case 190:
                    retorno = RetornoIF.RetornaMensagem(226);

                    break;
                case 191:
                    retorno = RetornoIF.RetornaMensagem(227);

                    break;
                case 192:
                    retorno = RetornoIF.RetornaMensagem(228);

                    break;
                case 193:
                    retorno = RetornoIF.RetornaMensagem(229);

                    break;
                case 194:
                    retorno = RetornoIF.RetornaMensagem(230);

                    break;
                case 195:
                    retorno = RetornoIF.RetornaMensagem(231);

                    break;
                case 196:
                    retorno = RetornoIF.RetornaMensagem(232);

                    break;
                case 197:
                    retorno = RetornoIF.RetornaMensagem(233);

                    break;
                case 198:
                    retorno = RetornoIF.RetornaMensagem(234);

                    break;
                case 199:
                    retorno = RetornoIF.RetornaMensagem(235);

                    break;
                // Codes 301 to 305 take messages 236 to 240, right after the block that ends at
                // 235.
                case 301:
                    retorno = RetornoIF.RetornaMensagem(236);

                    break;
                case 302:
                    retorno = RetornoIF.RetornaMensagem(237);

                    break;
                case 303:
                    retorno = RetornoIF.RetornaMensagem(238);

                    break;
                case 304:
                    retorno = RetornoIF.RetornaMensagem(239);

                    break;
                case 305:
                    retorno = RetornoIF.RetornaMensagem(240);

                    break;

                // Codes 400 to 407 take messages 241 to 248. Code 406 is the one TrataRetorno's
                // catch passes, so that path yields message 247.
                case 400:
                    retorno = RetornoIF.RetornaMensagem(241);

                    break;

                case 401:
                    {
                        retorno = RetornoIF.RetornaMensagem(242);

                        break;
                    }

                case 402:
                    {
                        retorno = RetornoIF.RetornaMensagem(243);

                        break;
                    }

                case 403:
                    {
                        retorno = RetornoIF.RetornaMensagem(244);

                        break;
                    }

                case 404:
                    {
                        retorno = RetornoIF.RetornaMensagem(245);

                        break;
                    }

                case 405:
                    {
                        retorno = RetornoIF.RetornaMensagem(246);

                        break;
                    }

                case 406:
                    {
                        retorno = RetornoIF.RetornaMensagem(247);

                        break;
                    }

                case 407:
                    {
                        retorno = RetornoIF.RetornaMensagem(248);

                        break;
                    }

                // Codes 10000 to 10002 take messages 255 to 257. The numbers 249 to 254 are
                // skipped here because RetornaAviso uses them.
                case 10000:
                    {
                        retorno = RetornoIF.RetornaMensagem(255);

                        break;
                    }

                case 10001:
                    {
                        retorno = RetornoIF.RetornaMensagem(256);

                        break;
                    }

                case 10002:
                    {
                        retorno = RetornoIF.RetornaMensagem(257);

                        break;
                    }

                // Every code without a case ends here with message 999. This includes 999 itself,
                // which TrataRetorno passes for a return of 0 with no ECF error.
                default:

                    retorno = RetornoIF.RetornaMensagem(999);

                    break;
            }

            return retorno;
        }

        /// <summary>
        /// Retorna em uma MensagemIF, o aviso compreendido
        /// </summary>
        /// <param name="numAviso">Retorno do TreatError passado na função TrataRetorno</param>
        /// <returns>MensagemIF</returns>
        public MensagemIF RetornaAviso(int numAviso)
        {
            // Warning codes from rStatusUltimoCmdInt_ECF_Daruma map to messages 249 to 254, but
            // not in numeric order. Code 0 gives 250, 1 gives 251, 2 gives 249, 4 gives 252, 5
            // gives 254 and 40 gives 253.
            MensagemIF retorno = new MensagemIF();

            switch (numAviso)
            {
                case 0:
                    retorno = RetornoIF.RetornaMensagem(250);

                    break;

                case 1:
                    retorno = RetornoIF.RetornaMensagem(251);

                    break;

                case 2:
                    retorno = RetornoIF.RetornaMensagem(249);

                    break;

                case 4:
                    retorno = RetornoIF.RetornaMensagem(252);

                    break;

                case 5:
                    retorno = RetornoIF.RetornaMensagem(254);

                    break;

                case 40:
                    retorno = RetornoIF.RetornaMensagem(253);

                    break;

                // Any other warning code, 3 included, gets message -1. That is the same
                // placeholder message the readers below put in Retorno before their first call.
                default:

                    retorno = RetornoIF.RetornaMensagem(-1);
                    break;
            }

            return retorno;
        }

        /// <summary>
        /// Retorna em uma MensagemIF, o retorno do método compreendido
        /// </summary>
        /// <param name="numMetodo">retorno do método</param>
        /// <returns>MensagemIF</returns>
        public MensagemIF RetornaMetodo(int numMetodo)
        {
            // Only 0 and 1 have cases. Any other value returns this blank MensagemIF as built, not
            // a RetornaMensagem result. TrataRetorno calls this method only with 1.
            MensagemIF retorno = new MensagemIF();

            switch (numMetodo)
            {
                case 0:
                    retorno = RetornoIF.RetornaMensagem(0);

                    break;

                case 1:
                    retorno = RetornoIF.RetornaMensagem(1);

                    break;
            }

            return retorno;
        }

        /// <summary>
        /// Fills an InformacaoIF from a series of RetornaInformacaoDaruma reads plus
        /// LeCadastroEmpresa. It returns the RetornoIF of the first read, or the status-based
        /// replacement below. infoIF is created before any call, so callers get an empty object
        /// when the first read fails or an exception happens early.
        /// </summary>
        public RetornoIF LeInformacaoIF(out InformacaoIF infoIF)
        {
            infoIF = new InformacaoIF();

            RetornoIF ret = new RetornoIF();

            // Message -1 is the placeholder result. It is replaced by the first read's RetornoIF
            // unless that call throws, in which case the catch sets Retorno to message 0.
            ret.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                // The initial values only satisfy definite assignment. Each out call must assign
                // its variable before it returns, so NEcf's empty string is overwritten before
                // ToInt32 sees it.
                string NSerieMfd = null, TipoEcf = null, MarcaEcf = null, ModeloEcf = null, VersaoSB = null, VersaoSB2 = null, NFabricacao = null, NEcf = "";

                // The read at index 77, which feeds NumSerieMfd, gates everything else. The other
                // fields are read only when its Retorno code is 1.
                ret = RetornaInformacaoDaruma(77, out NSerieMfd);
                if (ret.Retorno.Codigo == 1)
                {
                    // The RetornoIF values of these seven reads are discarded. A failure in one of
                    // them is not reported, and its field just gets whatever string the call left
                    // in its out parameter.
                    RetornaInformacaoDaruma(79, out TipoEcf);
                    RetornaInformacaoDaruma(80, out MarcaEcf);
                    RetornaInformacaoDaruma(81, out ModeloEcf);
                    RetornaInformacaoDaruma(107, out NEcf);
                    RetornaInformacaoDaruma(83, out VersaoSB);
                    RetornaInformacaoDaruma(84, out VersaoSB2);
                    RetornaInformacaoDaruma(78, out NFabricacao);

                    infoIF.Tipo = TipoEcf;
                    infoIF.Marca = MarcaEcf;
                    infoIF.Modelo = ModeloEcf;
                    infoIF.VersaoSbInstalado = VersaoSB;
                    infoIF.VersaoSbGravado = VersaoSB2;
                    infoIF.NumSerieMfd = NSerieMfd;
                    infoIF.NumFabricacao = NFabricacao;
                    // If this conversion throws, the catch reports it and infoIF keeps the fields
                    // already assigned above, but Empresa stays unset.
                    infoIF.NumEcf = NEcf.ToInt32();

                    EmpresaIF emp;
                    // Only the EmpresaIF is kept; LeCadastroEmpresa's own RetornoIF is ignored.
                    // Errors while reading company data therefore don't change this method's
                    // result.
                    LeCadastroEmpresa(out emp);
                    infoIF.Empresa = emp;
                }

                // This check runs when the result holds errors and none of them has code 258. The
                // device status is then queried with RetornaStatus(27). Unless that status comes
                // back with Retorno code 283, ret is replaced by what
                // ConverteRetornoStatusEmRetornoPadrao builds from it, so the caller sees the
                // status outcome instead of the read's own errors.
                if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retStatus = RetornaStatus(27);

                    if (retStatus.Retorno.Codigo != 283)
                    {
                        ret = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }
            }
            catch (Exception e)
            {
                // Retorno becomes message 0, and the exception is attached through message 2. If
                // the first read already assigned ret, the entry is appended to that object's
                // Erros after whatever it held.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, e));

            }

            return ret;
        }

        /// <summary>
        /// Reads seven company fields through RetornaInformacaoDaruma into a new EmpresaIF. Unlike
        /// LeInformacaoIF, nothing gates the reads. Every read runs and every field is assigned
        /// even when the first read failed.
        /// </summary>
        public RetornoIF LeCadastroEmpresa(out EmpresaIF empresa)
        {
            empresa = new EmpresaIF();

            RetornoIF ret = new RetornoIF();

            // Placeholder result with message -1. It survives only if the first read throws, and
            // then the catch changes Retorno to message 0.
            ret.Retorno = RetornoIF.RetornaMensagem(-1);


            try
            {
                string cnpj = null, im = null, ie = null, razaosocial = null, fantasia = null, endereco = null, numLoja = null;

                // Only the read at index 90, which feeds Cnpj, sets ret. The six later results are
                // dropped, so the returned RetornoIF reflects that one read.
                ret = RetornaInformacaoDaruma(90, out cnpj);
                RetornaInformacaoDaruma(92, out im);
                RetornaInformacaoDaruma(91, out ie);
                RetornaInformacaoDaruma(87, out razaosocial);
                RetornaInformacaoDaruma(88, out fantasia);
                RetornaInformacaoDaruma(89, out endereco);
                RetornaInformacaoDaruma(129, out numLoja);

                empresa.Cnpj = cnpj;
                empresa.IM = im;
                empresa.IE = ie;
                empresa.RazaoSocial = razaosocial;
                empresa.Fantasia = fantasia;
                empresa.Endereco = endereco;
                // The out call at index 129 assigned numLoja before this conversion. If the
                // conversion throws, the catch reports it and the fields assigned above stay set.
                empresa.NumLoja = numLoja.ToInt32();

                // Same status fallback as LeInformacaoIF. An error list without code 258 triggers
                // RetornaStatus(27), and any status code other than 283 replaces ret with the
                // converted status.
                if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retStatus = RetornaStatus(27);

                    if (retStatus.Retorno.Codigo != 283)
                    {
                        ret = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }
            }
            catch (Exception e)
            {
                // Retorno becomes message 0, and the exception is added as message 2 to ret's
                // Erros, which may already hold the first read's errors.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, e));

            }


            return ret;
        }

        /// <summary>
        /// Gets the raw list from ObtemAliquotasCadastras and splits it with SeparaLista by the
        /// markers "T" and "S". The two lists go to PreencherAliquotasIcms and
        /// PreencherAliquotasIss. Unlike the other readers, it has no status fallback and no
        /// EstruturaPastas pair of its own.
        /// </summary>
        public RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas)
        {
            aliquotas = new AliquotasIF();

            RetornoIF ret = new RetornoIF();
            // Placeholder result with message -1. It is replaced by ObtemAliquotasCadastras's
            // RetornoIF unless that call throws.
            ret.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                List<string> totAliquotas;
                ret = ObtemAliquotasCadastras(out totAliquotas);

                // The split runs only when ObtemAliquotasCadastras reported no errors. Otherwise
                // aliquotas stays the empty instance created at the top.
                if (ret.Erros.Count == 0)
                {
                    List<string> iCMs = SeparaLista(totAliquotas, "T");
                    List<string> iSSs = SeparaLista(totAliquotas, "S");

                    // Both fill methods receive the same AliquotasIF by ref, so whatever each one
                    // sets is visible to the caller.
                    PreencherAliquotasIcms(iCMs, ref aliquotas);
                    PreencherAliquotasIss(iSSs, ref aliquotas);
                }


            }
            catch (Exception ex)
            {
                // Retorno becomes message 0, and the exception is added as message 2, so callers
                // see failures in Erros rather than as a thrown exception.
                ret.Retorno = RetornoIF.RetornaMensagem(0);
                ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            return ret;
        }

        /// <summary>
        /// Splits the response to driver query "170" into 20 fixed-width entries of 15 characters
        /// each. It runs the result through TrataRetorno and the shared status fallback. This
        /// reader and LeCadastroFormasPagto call DarumaFramework directly, so each opens its own
        /// EstruturaPastas pair around the work.
        /// </summary>
        public RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais)
        {
            int ret = 0;

            //Tratando paths das dlls --------//
            EstruturaPastas(true, "Daruma");
            // The array always has 20 slots. If an exception stops the loop, the slots not reached
            // stay null rather than empty.
            totalizadoresNaoFiscais = new string[20];


            RetornoIF rettratretorno = new RetornoIF();
            // Placeholder result. TrataRetorno's out parameter replaces it, unless an exception
            // comes first, in which case the catch turns it into message 0.
            rettratretorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // The buffer is passed by ref, so the driver's string comes back in resp. The loop
                // consumes 300 characters (20 × 15); a shorter string makes Substring or Remove
                // throw, and the catch reports that.
                string resp = new string(' ', 599);

                // The loop below parses resp before TrataRetorno looks at ret. The slots are
                // therefore filled from whatever resp holds even when the call failed.
                ret = DarumaFramework.rRetornarInformacao_ECF_Daruma("170", ref resp);

                int i = 0;
                while (i < 20)
                {
                    // Because each pass reads the first 15 characters and then removes them, slot
                    // i covers characters 15*i to 15*i+14 of the original response. For example,
                    // slot 2 is characters 30 to 44. Trimmed entries for which HasAllCharsOfFirst
                    // is true are stored as empty strings.
                    string tot = resp.Substring(0, 15).Trim();
                    if (!tot.HasAllCharsOfFirst())
                        totalizadoresNaoFiscais[i] = tot;
                    else
                        totalizadoresNaoFiscais[i] = string.Empty;

                    resp = resp.Remove(0, 15);

                    i++;
                }

                // TrataRetorno opens and closes its own EstruturaPastas pair inside the one this
                // method opened. Its out value replaces the placeholder, and its int result is
                // discarded.
                TrataRetorno(ret, out rettratretorno);

                // Same status fallback as the other readers. A result with errors, none coded 258,
                // leads to RetornaStatus(27), and any status code other than 283 replaces the
                // result.
                if (rettratretorno.Erros.Count > 0 && !rettratretorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retStatus = RetornaStatus(27);

                    if (retStatus.Retorno.Codigo != 283)
                    {
                        rettratretorno = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }
            }
            catch (Exception e)
            {
                // Retorno becomes message 0, and the exception is added as message 2. The slots
                // parsed before the failure stay in the out array.
                rettratretorno.Retorno = RetornoIF.RetornaMensagem(0);
                rettratretorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // This closing call is not in a finally block. The catch handles any Exception thrown
            // in the try, so execution reaches it after either path.
            EstruturaPastas(false, "Daruma");

            return rettratretorno;
        }

        /// <summary>
        /// Reads driver query "126" and builds the out array with PreencheArrayDeFormasPagto.
        /// formasPagto starts as a zero-length array, so callers get that array rather than null
        /// when the read does not reach the parse.
        /// </summary>
        public RetornoIF LeCadastroFormasPagto(out string[] formasPagto)
        {
            formasPagto = new string[0];

            // Opens the pair that the EstruturaPastas(false, "Daruma") call at the end closes,
            // around both the driver call and TrataRetorno's own nested pair.
            EstruturaPastas(true, "Daruma");
            int ret = 0;

            RetornoIF rettratretorno = new RetornoIF();
            rettratretorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // A 300-character buffer passed by ref. Unlike the "170" reader, this method waits
                // for TrataRetorno before parsing it.
                string resp = new string(' ', 300);

                ret = DarumaFramework.rRetornarInformacao_ECF_Daruma("126", ref resp);
                // The out RetornoIF replaces the placeholder; the int result, which would be 0
                // whenever a warning is present, is discarded.
                TrataRetorno(ret, out rettratretorno);

                // Parsing is gated on Retorno rather than on the int result. Error paths in
                // TrataRetorno leave message 0 there, and its success branches set
                // RetornaMetodo(1) even when a warning is present.
                if (rettratretorno.Retorno.Codigo == 1)
                {
                    formasPagto = PreencheArrayDeFormasPagto(resp);
                }

                // Same status fallback as the other readers. On errors without code 258,
                // RetornaStatus(27) is queried, and any status code other than 283 replaces the
                // result.
                if (rettratretorno.Erros.Count > 0 && !rettratretorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retStatus = RetornaStatus(27);

                    if (retStatus.Retorno.Codigo != 283)
                    {
                        rettratretorno = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    }
                }
            }
            catch (Exception e)
            {
                // Retorno becomes message 0, and the exception is added as message 2. formasPagto
                // keeps whatever was assigned before the exception, at least the empty array.
                rettratretorno.Retorno = RetornoIF.RetornaMensagem(0);
                rettratretorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // Closes the pair opened at the top. The catch handles any Exception from the try, so
            // this call runs after both the normal path and the error path.
            EstruturaPastas(false, "Daruma");

            return rettratretorno;
        }
    }
}
