/*
 * Turns numeric return codes from the Elgin driver into shared MensagemIF messages, and reads
 * identification and registration data from the printer: identity, company header, tax rates,
 * non-fiscal totalizers, payment methods and managerial report names. Each reader calls
 * ElginFramework functions with preallocated buffers, trims and parses the text they return, and
 * passes a driver result code to TrataRetorno to build the RetornoIF it returns. Four readers add
 * a fallback: when TrataRetorno reports errors and none has code 258, they query
 * RetornaStatus(27), and unless that gives code 283 they replace the result with the converted
 * status. Every reader catches exceptions and returns message 0 with an error entry built from the
 * exception, so callers receive a result object instead of an exception.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Draberix.Automacao.ECF.Elgin.Drivers;

namespace Draberix.Automacao.ECF.Elgin
{
   
    /// <summary>
    /// Implementa a interface de ECF para impressoras fiscais da marca ELGIN
    /// </summary>
    public partial class ElginEcf : ECF, IECF
    {

        #region Metodos base para tratamento de eventos e retornos de ERRO, AVISO e MÉTODOS EXECUTIVOS

        /// <summary>
        /// Maps an Elgin driver error number to a message through RetornoIF.RetornaMensagem.
        /// Several driver numbers share one message: -50, -27 and 9002 all yield message 392, and
        /// -1 and 0 both yield message 0. Any number not listed falls to the default and yields
        /// message 999. This includes the gaps between listed ranges, such as 16390, 16391 or 1013.
        /// </summary>
        public MensagemIF RetornaErro(int numErro)
        {
            // This initial instance never reaches the caller, because every case and the default
            // assign msg before the return.
            MensagemIF msg = new MensagemIF();
            switch (numErro)
            {
                // The negative numbers are grouped first. Several of them share messages with
                // higher driver numbers: -6 matches 7000 and 7001 on message 258, -4 matches 8012
                // on 414, and -2 matches 11000 and 11001 on 231.
                case -50:
                    msg = RetornoIF.RetornaMensagem(392); break;
                case -27:
                    msg = RetornoIF.RetornaMensagem(392); break;
                case -8:
                    msg = RetornoIF.RetornaMensagem(9); break;
                case -6:
                    msg = RetornoIF.RetornaMensagem(258); break;
                case -5:
                    msg = RetornoIF.RetornaMensagem(6); break;
                case -4:
                    msg = RetornoIF.RetornaMensagem(414); break;
                case -2:
                    msg = RetornoIF.RetornaMensagem(231); break;
                case -1:
                    msg = RetornoIF.RetornaMensagem(0); break;
                case 0:
                    msg = RetornoIF.RetornaMensagem(0); break;
                case 1:
                    msg = RetornoIF.RetornaMensagem(1); break;
                case 2:
                    msg = RetornoIF.RetornaMensagem(439); break;
                case 1000:
                    msg = RetornoIF.RetornaMensagem(42); break;
                case 1001:
                    msg = RetornoIF.RetornaMensagem(438); break;
                case 1002:
                    msg = RetornoIF.RetornaMensagem(368); break;
                case 1003:
                    msg = RetornoIF.RetornaMensagem(442); break;
                case 1004:
                    msg = RetornoIF.RetornaMensagem(110); break;
                case 1005:
                    msg = RetornoIF.RetornaMensagem(436); break;
                case 1006:
                    msg = RetornoIF.RetornaMensagem(228); break;
                case 1007:
                    msg = RetornoIF.RetornaMensagem(47); break;
                case 1008:
                    msg = RetornoIF.RetornaMensagem(435); break;
                case 1009:
                    msg = RetornoIF.RetornaMensagem(434); break;
                case 1010:
                    msg = RetornoIF.RetornaMensagem(433); break;
                case 1011:
                    msg = RetornoIF.RetornaMensagem(432); break;
                case 1012:
                    msg = RetornoIF.RetornaMensagem(88); break;
                case 2000:
                    msg = RetornoIF.RetornaMensagem(426); break;
                case 2001:
                    msg = RetornoIF.RetornaMensagem(426); break;
                case 2002:
                    msg = RetornoIF.RetornaMensagem(431); break;
                case 3000:
                    msg = RetornoIF.RetornaMensagem(430); break;
                case 3001:
                    msg = RetornoIF.RetornaMensagem(429); break;
                case 3002:
                    msg = RetornoIF.RetornaMensagem(428); break;
                case 3003:
                    msg = RetornoIF.RetornaMensagem(427); break;
                case 4000:
                    msg = RetornoIF.RetornaMensagem(426); break;
                case 4001:
                    msg = RetornoIF.RetornaMensagem(425); break;
                case 4002:
                    msg = RetornoIF.RetornaMensagem(424); break;
                case 4003:
                    msg = RetornoIF.RetornaMensagem(423); break;
                case 4004:
                    msg = RetornoIF.RetornaMensagem(422); break;
                case 4097:
                    msg = RetornoIF.RetornaMensagem(459); break;
                case 5000:
                    msg = RetornoIF.RetornaMensagem(421); break;
                case 5001:
                    msg = RetornoIF.RetornaMensagem(420); break;
                case 5002:
                    msg = RetornoIF.RetornaMensagem(419); break;
                case 6000:
                    msg = RetornoIF.RetornaMensagem(180); break;
                case 6001:
                    msg = RetornoIF.RetornaMensagem(418); break;
                case 7000:
                    msg = RetornoIF.RetornaMensagem(258); break;
                case 7001:
                    msg = RetornoIF.RetornaMensagem(258); break;
                case 7002:
                    msg = RetornoIF.RetornaMensagem(417); break;
                case 7003:
                    msg = RetornoIF.RetornaMensagem(112); break;
                case 7004:
                    msg = RetornoIF.RetornaMensagem(251); break;
                case 8000:
                    msg = RetornoIF.RetornaMensagem(443); break;
                case 8001:
                    msg = RetornoIF.RetornaMensagem(416); break;
                case 8002:
                    msg = RetornoIF.RetornaMensagem(415); break;
                case 8003:
                    msg = RetornoIF.RetornaMensagem(255); break;
                case 8004:
                    msg = RetornoIF.RetornaMensagem(4); break;
                case 8005:
                    msg = RetornoIF.RetornaMensagem(4); break;
                case 8006:
                    msg = RetornoIF.RetornaMensagem(319); break;
                case 8007:
                    msg = RetornoIF.RetornaMensagem(117); break;
                case 8008:
                    msg = RetornoIF.RetornaMensagem(357); break;
                case 8009:
                    msg = RetornoIF.RetornaMensagem(4); break;
                case 8010:
                    msg = RetornoIF.RetornaMensagem(305); break;
                case 8011:
                    msg = RetornoIF.RetornaMensagem(81); break;
                case 8012:
                    msg = RetornoIF.RetornaMensagem(414); break;
                case 8013:
                    msg = RetornoIF.RetornaMensagem(142); break;
                case 8014:
                    msg = RetornoIF.RetornaMensagem(13); break;
                case 8015:
                    msg = RetornoIF.RetornaMensagem(305); break;
                case 8016:
                    msg = RetornoIF.RetornaMensagem(30); break;
                case 8017:
                    msg = RetornoIF.RetornaMensagem(233); break;
                case 8018:
                    msg = RetornoIF.RetornaMensagem(325); break;
                case 8019:
                    msg = RetornoIF.RetornaMensagem(352); break;
                case 8020:
                    msg = RetornoIF.RetornaMensagem(353); break;
                case 8021:
                    msg = RetornoIF.RetornaMensagem(354); break;
                case 8022:
                    msg = RetornoIF.RetornaMensagem(355); break;
                case 8023:
                    msg = RetornoIF.RetornaMensagem(305); break;
                case 8024:
                    msg = RetornoIF.RetornaMensagem(356); break;
                case 8025:
                    msg = RetornoIF.RetornaMensagem(357); break;
                case 8026:
                    msg = RetornoIF.RetornaMensagem(134); break;
                case 8027:
                    msg = RetornoIF.RetornaMensagem(151); break;
                case 8028:
                    msg = RetornoIF.RetornaMensagem(358); break;
                case 8029:
                    msg = RetornoIF.RetornaMensagem(359); break;
                case 8030:
                    msg = RetornoIF.RetornaMensagem(360); break;
                case 8031:
                    msg = RetornoIF.RetornaMensagem(361); break;
                case 8032:
                    msg = RetornoIF.RetornaMensagem(158); break;
                case 8033:
                    msg = RetornoIF.RetornaMensagem(305); break;
                case 8034:
                    msg = RetornoIF.RetornaMensagem(362); break;
                case 8035:
                    msg = RetornoIF.RetornaMensagem(363); break;
                case 8036:
                    msg = RetornoIF.RetornaMensagem(364); break;
                case 8037:
                    msg = RetornoIF.RetornaMensagem(365); break;
                case 8038:
                    msg = RetornoIF.RetornaMensagem(366); break;
                case 8039:
                    msg = RetornoIF.RetornaMensagem(367); break;
                case 8040:
                    msg = RetornoIF.RetornaMensagem(440); break;
                case 8041:
                    msg = RetornoIF.RetornaMensagem(257); break;
                case 8042:
                    msg = RetornoIF.RetornaMensagem(13); break;
                case 8043:
                    msg = RetornoIF.RetornaMensagem(186); break;
                case 8044:
                    msg = RetornoIF.RetornaMensagem(80); break;
                case 8045:
                    msg = RetornoIF.RetornaMensagem(369); break;
                case 8046:
                    msg = RetornoIF.RetornaMensagem(245); break;
                case 8047:
                    msg = RetornoIF.RetornaMensagem(245); break;
                case 8048:
                    msg = RetornoIF.RetornaMensagem(369); break;
                case 8049:
                    msg = RetornoIF.RetornaMensagem(137); break;
                case 8050:
                    msg = RetornoIF.RetornaMensagem(370); break;
                case 8051:
                    msg = RetornoIF.RetornaMensagem(371); break;
                case 8052:
                    msg = RetornoIF.RetornaMensagem(372); break;
                case 8053:
                    msg = RetornoIF.RetornaMensagem(373); break;
                case 8054:
                    msg = RetornoIF.RetornaMensagem(305); break;
                case 8055:
                    msg = RetornoIF.RetornaMensagem(96); break;
                case 8056:
                    msg = RetornoIF.RetornaMensagem(374); break;
                case 8057:
                    msg = RetornoIF.RetornaMensagem(170); break;
                case 8058:
                    msg = RetornoIF.RetornaMensagem(375); break;
                case 8059:
                    msg = RetornoIF.RetornaMensagem(81); break;
                case 8060:
                    msg = RetornoIF.RetornaMensagem(376); break;
                case 8061:
                    msg = RetornoIF.RetornaMensagem(377); break;
                case 8062:
                    msg = RetornoIF.RetornaMensagem(147); break;
                case 8063:
                    msg = RetornoIF.RetornaMensagem(147); break;
                case 8064:
                    msg = RetornoIF.RetornaMensagem(136); break;
                case 8065:
                    msg = RetornoIF.RetornaMensagem(378); break;
                case 8066:
                    msg = RetornoIF.RetornaMensagem(379); break;
                case 8067:
                    msg = RetornoIF.RetornaMensagem(261); break;
                case 8068:
                    msg = RetornoIF.RetornaMensagem(81); break;
                case 8069:
                    msg = RetornoIF.RetornaMensagem(377); break;
                case 8070:
                    msg = RetornoIF.RetornaMensagem(380); break;
                case 8071:
                    msg = RetornoIF.RetornaMensagem(381); break;
                case 8072:
                    msg = RetornoIF.RetornaMensagem(233); break;
                case 8073:
                    msg = RetornoIF.RetornaMensagem(158); break;
                case 8074:
                    msg = RetornoIF.RetornaMensagem(382); break;
                case 8075:
                    msg = RetornoIF.RetornaMensagem(383); break;
                case 8076:
                    msg = RetornoIF.RetornaMensagem(349); break;
                case 8077:
                    msg = RetornoIF.RetornaMensagem(153); break;
                case 8078:
                    msg = RetornoIF.RetornaMensagem(156); break;
                case 8079:
                    msg = RetornoIF.RetornaMensagem(395); break;
                case 8080:
                    msg = RetornoIF.RetornaMensagem(256); break;
                case 8081:
                    msg = RetornoIF.RetornaMensagem(384); break;
                case 8082:
                    msg = RetornoIF.RetornaMensagem(157); break;
                case 8083:
                    msg = RetornoIF.RetornaMensagem(140); break;
                case 8084:
                    msg = RetornoIF.RetornaMensagem(144); break;
                case 8085:
                    msg = RetornoIF.RetornaMensagem(386); break;
                case 8086:
                    msg = RetornoIF.RetornaMensagem(166); break;
                case 8087:
                    msg = RetornoIF.RetornaMensagem(441); break;
                case 8088:
                    msg = RetornoIF.RetornaMensagem(387); break;
                case 8089:
                    msg = RetornoIF.RetornaMensagem(60); break;
                case 8090:
                    msg = RetornoIF.RetornaMensagem(183); break;
                case 8091:
                    msg = RetornoIF.RetornaMensagem(388); break;
                case 8092:
                    msg = RetornoIF.RetornaMensagem(456); break;
                case 8093:
                    msg = RetornoIF.RetornaMensagem(389); break;
                case 8094:
                    msg = RetornoIF.RetornaMensagem(65); break;
                case 8095:
                    msg = RetornoIF.RetornaMensagem(215); break;
                case 8096:
                    msg = RetornoIF.RetornaMensagem(303); break;
                case 9000:
                    msg = RetornoIF.RetornaMensagem(390); break;
                case 9001:
                    msg = RetornoIF.RetornaMensagem(391); break;
                case 9002:
                    msg = RetornoIF.RetornaMensagem(392); break;
                case 9003:
                    msg = RetornoIF.RetornaMensagem(46); break;
                case 9004:
                    msg = RetornoIF.RetornaMensagem(197); break;
                case 9005:
                    msg = RetornoIF.RetornaMensagem(393); break;
                case 9006:
                    msg = RetornoIF.RetornaMensagem(394); break;
                case 9007:
                    msg = RetornoIF.RetornaMensagem(393); break;
                case 9008:
                    msg = RetornoIF.RetornaMensagem(393); break;
                case 9009:
                    msg = RetornoIF.RetornaMensagem(44); break;
                case 9010:
                    msg = RetornoIF.RetornaMensagem(393); break;
                case 10000:
                    msg = RetornoIF.RetornaMensagem(400); break;
                case 10001:
                    msg = RetornoIF.RetornaMensagem(396); break;
                case 10002:
                    msg = RetornoIF.RetornaMensagem(396); break;
                case 10003:
                    msg = RetornoIF.RetornaMensagem(437); break;
                case 11000:
                    msg = RetornoIF.RetornaMensagem(231); break;
                case 11001:
                    msg = RetornoIF.RetornaMensagem(231); break;
                case 11002:
                    msg = RetornoIF.RetornaMensagem(319); break;
                case 11003:
                    msg = RetornoIF.RetornaMensagem(397); break;
                case 11004:
                    msg = RetornoIF.RetornaMensagem(398); break;
                case 11005:
                    msg = RetornoIF.RetornaMensagem(399); break;
                case 11006:
                    msg = RetornoIF.RetornaMensagem(54); break;
                case 11007:
                    msg = RetornoIF.RetornaMensagem(400); break;
                case 11008:
                    msg = RetornoIF.RetornaMensagem(401); break;
                // 11009 is the only listed driver number that maps to message -1, the same value
                // each reader below uses as its starting result before any driver call.
                case 11009:
                    msg = RetornoIF.RetornaMensagem(-1); break;
                case 11010:
                    msg = RetornoIF.RetornaMensagem(16); break;
                case 11011:
                    msg = RetornoIF.RetornaMensagem(402); break;
                case 11012:
                    msg = RetornoIF.RetornaMensagem(402); break;
                case 11013:
                    msg = RetornoIF.RetornaMensagem(403); break;
                case 11014:
                    msg = RetornoIF.RetornaMensagem(404); break;
                case 11015:
                    msg = RetornoIF.RetornaMensagem(405); break;
                case 11016:
                    msg = RetornoIF.RetornaMensagem(406); break;
                case 11017:
                    msg = RetornoIF.RetornaMensagem(224); break;
                case 11018:
                    msg = RetornoIF.RetornaMensagem(407); break;
                case 11019:
                    msg = RetornoIF.RetornaMensagem(408); break;
                case 15001:
                    msg = RetornoIF.RetornaMensagem(57); break;
                case 15002:
                    msg = RetornoIF.RetornaMensagem(58); break;
                case 15003:
                    msg = RetornoIF.RetornaMensagem(49); break;
                case 15004:
                    msg = RetornoIF.RetornaMensagem(47); break;
                case 15005:
                    msg = RetornoIF.RetornaMensagem(409); break;
                case 15006:
                    msg = RetornoIF.RetornaMensagem(289); break;
                case 15007:
                    msg = RetornoIF.RetornaMensagem(303); break;
                case 15008:
                    msg = RetornoIF.RetornaMensagem(302); break;
                case 15009:
                    msg = RetornoIF.RetornaMensagem(305); break;
                case 15010:
                    msg = RetornoIF.RetornaMensagem(410); break;
                case 15011:
                    msg = RetornoIF.RetornaMensagem(262); break;
                // The 16385 to 16394 cases come before 15012 to 15018 in the source. Case order
                // does not change the outcome, since a switch on int matches by value.
                case 16385:
                    msg = RetornoIF.RetornaMensagem(460); break;
                case 16386:
                    msg = RetornoIF.RetornaMensagem(461); break;
                case 16387:
                    msg = RetornoIF.RetornaMensagem(462); break;
                case 16388:
                    msg = RetornoIF.RetornaMensagem(463); break;
                case 16389:
                    msg = RetornoIF.RetornaMensagem(464); break;
                case 16392:
                    msg = RetornoIF.RetornaMensagem(465); break;
                case 16393:
                    msg = RetornoIF.RetornaMensagem(466); break;
                case 16394:
                    msg = RetornoIF.RetornaMensagem(467); break;
                case 15012:
                    msg = RetornoIF.RetornaMensagem(127); break;
                case 15013:
                    msg = RetornoIF.RetornaMensagem(184); break;
                case 15014:
                    msg = RetornoIF.RetornaMensagem(113); break;
                case 15015:
                    msg = RetornoIF.RetornaMensagem(411); break;
                case 15016:
                    msg = RetornoIF.RetornaMensagem(412); break;
                case 15017:
                    msg = RetornoIF.RetornaMensagem(184); break;
                case 15018:
                    msg = RetornoIF.RetornaMensagem(413); break;
                // Covers every number without its own case, so the method always returns a message
                // from RetornaMensagem and never the empty instance.
                default:
                    msg = RetornoIF.RetornaMensagem(999); break;
            }

            return msg;

        }

        /// <summary>
        /// Maps warning numbers 0, 1, 2 and 3 to messages 250, 251, 262 and 254. Any other number,
        /// negative ones included, yields message -1 through the default.
        /// </summary>
        public MensagemIF RetornaAviso(int numAviso)
        {
            MensagemIF msg = new MensagemIF();
            switch (numAviso)
            {
                case 0:
                    msg = RetornoIF.RetornaMensagem(250); break;
                case 1:
                    msg = RetornoIF.RetornaMensagem(251); break;
                case 2:
                    msg = RetornoIF.RetornaMensagem(262); break;
                case 3:
                    msg = RetornoIF.RetornaMensagem(254); break;
                default:
                    msg = RetornoIF.RetornaMensagem(-1); break;
            }

            return msg;
        }

        /// <summary>
        /// Maps 0 and 1 to messages 0 and 1. This switch has no default, so any other number
        /// returns the MensagemIF constructed above unchanged, not a message from RetornaMensagem.
        /// </summary>
        public MensagemIF RetornaMetodo(int numMetodo)
        {
            MensagemIF msg = new MensagemIF();
            switch (numMetodo)
            {
                case 0:
                    msg = RetornoIF.RetornaMensagem(0); break;
                case 1:
                    msg = RetornoIF.RetornaMensagem(1); break;
            }

            return msg;
        }

        #endregion

        #region Metodos de Informações de uma Impressora

        /// <summary>
        /// Le os dados da impressora configurada
        /// </summary>
        /// <param name="infoIF"></param>
        /// <returns></returns>
        public RetornoIF LeInformacaoIF(out InformacaoIF infoIF)
        {
            // The out parameter is assigned before the try, so the caller always gets an
            // InformacaoIF object, even when an exception is caught later.
            infoIF = new InformacaoIF();
            int resultado;
            RetornoIF retorno = new RetornoIF();
            // Message -1 is only the starting result. TrataRetorno replaces it on the normal path,
            // and the catch replaces it on an exception.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                // The StringBuilder capacities size the buffers handed to the driver functions,
                // which fill them; their text is read back with ToString after the calls.
                var numSerie = new StringBuilder(30);
                var marca = new StringBuilder(20);
                var tipoImpressoraMfd = new StringBuilder(10);
                var modelo = new StringBuilder(30);
                // A 20-space string passed by ref to Elgin_ExecutaLeitura, which replaces it with
                // the text of the "ECF" integer reading parsed further down.
                var Numerointeiro = new string(' ', 20);

                // resultado is overwritten by each of these calls. The value that finally reaches
                // TrataRetorno is the one from Elgin_VersaoFirmware, so the results of these three
                // calls are not looked at individually.
                resultado = ElginFramework.Elgin_NumeroSerie(numSerie);
                resultado = ElginFramework.Elgin_MarcaModeloTipoImpressoraMFD(marca, modelo, tipoImpressoraMfd);
                resultado = ElginFramework.Elgin_ExecutaLeitura("LeInteiro", "NomeInteiro=\"ECF\"", ref Numerointeiro);
                // Tipo keeps the buffer text untrimmed, while Marca and Modelo are trimmed.
                infoIF.Tipo = tipoImpressoraMfd.ToString();
                infoIF.Marca = marca.ToString().Trim();
                infoIF.Modelo = modelo.ToString().Trim();
                infoIF.NumSerieMfd = numSerie.ToString().Trim();
                // The same serial number buffer fills two fields: NumSerieMfd receives it trimmed
                // and NumFabricacao receives it untrimmed.
                infoIF.NumFabricacao = numSerie.ToString();

                // This instance is replaced through the out parameter of LeCadastroEmpresa on the
                // next line.
                EmpresaIF empresa = new EmpresaIF();
                // The RetornoIF from LeCadastroEmpresa is discarded. Whatever EmpresaIF it hands
                // back, empty or filled up to the point of an exception, is stored in
                // infoIF.Empresa without changing this method's result.
                LeCadastroEmpresa(out empresa);

                // Called again because LeCadastroEmpresa ends with ECF.EstruturaPastas(false,
                // "Elgin"), and the firmware read below comes after that call.
                ECF.EstruturaPastas(true, "Elgin");

                infoIF.Empresa = empresa;

                //VERSÃO BUILD ECF
                var versao = new StringBuilder(20);
                resultado = ElginFramework.Elgin_VersaoFirmware(versao);
                // Null characters written by the driver are turned into spaces so that Trim can
                // strip them from both ends along with ordinary padding.
                infoIF.VersaoSbGravado = versao.Replace('\0', ' ').ToString().Trim();

                // No driver call supplies this field; it is always set to this fixed text.
                infoIF.VersaoSbInstalado = "Informação inexistente";

                // Drops the first 13 characters of the reading, turns nulls into spaces, trims,
                // and converts the remainder with ToInt32. If the reading is shorter than 13
                // characters, Remove throws and the catch below produces message 0.
                infoIF.NumEcf = (Numerointeiro.Remove(0, 13).Replace("\0", " ").Trim()).ToInt32();
                // Builds the result from the firmware read's code only, as set up by the
                // overwriting described above.
                TrataRetorno(resultado, out retorno);


            }
            catch (Exception e)
            {
                // On any exception the result becomes message 0, and RetornaMensagem(2, e) adds an
                // error entry carrying the exception.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // Placed after the try/catch, so it runs on both the normal and the exception path,
            // pairing with the opening EstruturaPastas(true, "Elgin") call.
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Lê os dados de empresas gravados na impressora. Retorno de até 01 empresa
        /// </summary>
        /// <returns>UM Empresa</returns>
        public RetornoIF LeCadastroEmpresa(out EmpresaIF empresa)
        {
            // Assigned before the try, so callers such as LeInformacaoIF always receive an
            // EmpresaIF object, even when reading fails.
            empresa = new EmpresaIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");

                // Message 1 is set before the driver calls. TrataRetorno below overwrites the
                // result on the normal path.
                retorno.Retorno = RetornoIF.RetornaMensagem(1);
                var cnpj = new StringBuilder(18);
                var IM = new StringBuilder(20);
                var ie = new StringBuilder(15);
                var numLoja = new StringBuilder(4);
                // The size of the owner header buffer, which holds several text lines split
                // further down.
                const int size = 186;
                var ClicheProprietario = new StringBuilder(size);

                // The store number is read first, but its result code, like those of the next two
                // calls, is overwritten before it reaches TrataRetorno.
                int resultado = ElginFramework.Elgin_NumeroLoja(numLoja);

                resultado = ElginFramework.Elgin_InscricaoMunicipalMFD(IM);
                resultado = ElginFramework.Elgin_CNPJ_IE(cnpj, ie);
                resultado = ElginFramework.Elgin_ClicheProprietario(ClicheProprietario);
                // The owner header text has its accented characters normalized and is split on
                // line feeds. Entries 0 to 3 are then read as company name, trade name and two
                // address parts.
                string[] razaoenderecofantasia = ClicheProprietario.ToString().NormalizeAccentedCharacters().Split('\n');

                string razaosocial;
                string fantasia;
                string endereco;

                // If the header has fewer than four lines, one of these indexes throws
                // IndexOutOfRangeException, which the catch turns into message 0.
                razaosocial = razaoenderecofantasia[0].Trim();
                fantasia = razaoenderecofantasia[1].Trim();
                endereco = razaoenderecofantasia[2].TrimStart() + razaoenderecofantasia[3].TrimEnd();

                empresa.Cnpj = cnpj.ToString().Trim();
                empresa.IE = ie.ToString().Trim();
                // IM is the only field here that has null characters removed before trimming.
                empresa.IM = IM.ToString().Replace("\0", "").Trim();
                empresa.RazaoSocial = razaosocial;
                empresa.Fantasia = fantasia;
                empresa.Endereco = endereco;
                // The store number text is converted with ToInt16 into NumLoja.
                empresa.NumLoja = numLoja.ToString().ToInt16();
                // resultado holds the code from Elgin_ClicheProprietario, the last driver call
                // above, so only that call's outcome shapes the result.
                TrataRetorno(resultado, out retorno);
                // Fallback: when TrataRetorno reports errors and none has code 258, the printer
                // status is queried with RetornaStatus(27). Unless that status result has code
                // 283, its converted form replaces the whole result, including the errors from
                // TrataRetorno.
                if (retorno.Erros.Count > 0 &&
                    !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF statusRetorno = RetornaStatus(27);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }

                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // Runs on both paths after the try/catch. LeInformacaoIF relies on this order when it
            // calls EstruturaPastas(true, "Elgin") again afterwards.
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// todos cadastros de aliquotas do retorno desta
        /// </summary>
        /// <returns>UM AliquotasIF</returns>
        public RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas)
        {
            // This reader does not call ECF.EstruturaPastas itself. It delegates the driver work
            // to ObtemAliquotasCadastras, which supplies the ICMS and ISS lists.
            aliquotas = new AliquotasIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                List<string> icms;
                List<string> iss;
                // The RetornoIF from ObtemAliquotasCadastras becomes this method's result as is,
                // with no status fallback added here.
                retorno = ObtemAliquotasCadastras(out icms, out iss);
                // The lists are copied into aliquotas only when that result has code 1. Otherwise
                // the caller gets the empty AliquotasIF created above.
                if (retorno.Retorno.Codigo == 1)
                {
                    // ICMS rates are filled before ISS rates, and both helpers write into the same
                    // aliquotas object passed by ref.
                    PreencherAliquotasIcms(icms, ref aliquotas);
                    PreencherAliquotasIss(iss, ref aliquotas);
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            return retorno;
        }

        /// <summary>
        /// Le os totalizadores nao fiscais habilitados na ECF
        /// </summary>
        /// <returns></returns>
        public RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais)
        {
            // The array has 20 slots, but the loop below fills at most the first 9. The other
            // slots, and all slots when the driver call fails, stay null.
            totalizadoresNaoFiscais = new string[20];
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                // The driver writes the totalizer names into this 179-character buffer as fixed
                // 19-character fields.
                var result = new StringBuilder(179);
                int Retorno = ElginFramework.Elgin_VerificaTotalizadoresNaoFiscais(result);
                // The names are parsed only when the driver returns 1. Any other code skips
                // parsing but still goes through TrataRetorno below.
                if (Retorno == 1)
                {
                    // Each pass takes the first 19 characters as one name. It then strips every
                    // comma from the buffer and drops those 19 characters, so the next name starts
                    // at index 0 on the following pass.
                    for (int i = 0; i < 9; i++)
                    {
                        // Substring(0, 19) throws if fewer than 19 characters remain, and the
                        // catch turns that into message 0. On the first pass the slice comes from
                        // the raw text, before any comma has been removed.
                        var totAux = result.ToString().Substring(0, 19).Trim();
                        // A slice for which HasAllCharsOfFirst returns true is stored as an empty
                        // string; any other slice is stored as its trimmed text.
                        if (!totAux.HasAllCharsOfFirst())
                        {
                            totalizadoresNaoFiscais[i] = totAux;
                        }
                        else
                        {
                            totalizadoresNaoFiscais[i] = string.Empty;
                        }
                        // StringBuilder.Replace and Remove change result in place and return the
                        // same builder, so the buffer shrinks step by step. Comma removal happens
                        // before the 19-character drop, which changes where the next slice begins.
                        result = result.Replace(",", "").Remove(0, 19);
                    }
                }

                // Called with the driver code whether or not parsing happened, so a failed read is
                // still reported through the result.
                TrataRetorno(Retorno, out retorno);
                // Same status fallback as in LeCadastroEmpresa: errors other than code 258 lead to
                // RetornaStatus(27), whose converted form replaces the result unless it has code
                // 283.
                if (retorno.Erros.Count > 0 &&
                    !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF statusRetorno = RetornaStatus(27);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }

            // Runs after the try/catch on both paths, pairing with the opening
            // EstruturaPastas(true, "Elgin") call.
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        /// <summary>
        /// Le as formas de pagamento cadastradas na ECF
        /// </summary>
        /// <returns>RetornoIF.formasPagtos[string]</returns>
        public RetornoIF LeCadastroFormasPagto(out string[] formasPagto)
        {
            // Starts as an empty array, so callers get zero entries rather than null when the read
            // fails or an exception is caught.
            formasPagto = new string[0];
            int resultado;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                // A 3016-space string passed by ref as the driver's output; the driver replaces it
                // with the list of payment methods.
                string myFormasDePagto = new string(' ', 3016);
                resultado = ElginFramework.Elgin_VerificaFormasPagamento(ref myFormasDePagto);
                // Here TrataRetorno runs before parsing, and parsing depends on its result code
                // being 1, not on the raw driver code.
                TrataRetorno(resultado, out retorno);
                if (retorno.Retorno.Codigo == 1)
                {
                    // Every comma is removed before the text goes to PreencheArrayFormasPagto,
                    // whose array becomes formasPagto.
                    formasPagto = PreencheArrayFormasPagto(myFormasDePagto.Replace(",", ""));

                }
                // Same status fallback as the other readers: errors other than code 258 lead to
                // RetornaStatus(27), whose converted form replaces the result unless it has code
                // 283.
                if (retorno.Erros.Count > 0 &&
                    !retorno.Erros.Exists(e => e.Codigo == 258))
                {

                    RetornoIF statusRetorno = RetornaStatus(27);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            // Runs after the try/catch on both paths, pairing with the opening
            // EstruturaPastas(true, "Elgin") call.
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;

        }

        /// <summary>
        /// Le os nomes dos relatorios gerenciais cadastrados na ECF
        /// </summary>
        /// <returns>Totalizador Gerencial RetornoIF.relatoriosGerenciais[string]</returns>
        public RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais)
        {
            // The 20 slots are indexed by report number 0 to 19. Slots that are never read stay
            // null.
            relatoriosGerenciais = new string[20];
            int resultado = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                ECF.EstruturaPastas(true, "Elgin");
                // This initial value is replaced on each pass by the text of the loop index.
                string Indice = new string(' ', 2);
                // The same NomeRel variable is passed by ref on every pass, so each call receives
                // the name left by the previous call as its starting text.
                string NomeRel = new string(' ', 30);
                // Asks for reports 0 to 19 in order. The loop stops at the first failed call or
                // the first name beginning with a null character: setting i to 19 lets the loop's
                // i++ end it. For example, if reports 0 and 1 exist and report 2 starts with a
                // null, slots 0 and 1 are filled and slots 2 to 19 stay null.
                for (int i = 0; i < 20; i++)
                {
                    // The index goes to the driver as decimal text, from "0" to "19".
                    Indice = i.ToString();
                    resultado = ElginFramework.Elgin_LeNomeRelatorioGerencial(ref Indice, ref NomeRel);
                    if (resultado == 1)
                    {
                        if (NomeRel.StartsWith("\0"))
                        {
                            i = 19;
                        }
                        else
                        {
                            // Null characters become spaces, and the name is stored without
                            // trimming, so padding remains.
                            relatoriosGerenciais[i] = NomeRel.Replace("\0", " ");
                        }
                    }
                    else
                    {
                        i = 19;
                    }
                }
                // resultado comes from the last call made: either the failed call that ended the
                // loop or the call for index 19. Its initial 0 is always replaced, since the loop
                // runs at least once.
                TrataRetorno(resultado, out retorno);
                // Same status fallback as the other readers: errors other than code 258 lead to
                // RetornaStatus(27), whose converted form replaces the result unless it has code
                // 283.
                if (retorno.Erros.Count > 0 &&
                    !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF statusRetorno = RetornaStatus(27);
                    if (statusRetorno.Retorno.Codigo != 283)
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(statusRetorno);
                    }
                }
            }
            catch (Exception e)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, e));
            }
            // Runs after the try/catch on both paths, pairing with the opening
            // EstruturaPastas(true, "Elgin") call.
            ECF.EstruturaPastas(false, "Elgin");
            return retorno;
        }

        #endregion
    }
}
