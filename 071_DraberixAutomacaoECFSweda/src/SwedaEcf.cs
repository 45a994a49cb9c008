/*
 * SwedaEcf connects the shared ECF base class and the IECF interface to the Sweda printer library,
 * which is reached only through the static Convecf calls. RetornoImpressora reads four status
 * numbers from the printer and turns them into one MensagemIF. AbreComunicacao checks the library
 * state, opens the serial port and loads the Sweda configuration held in configuracao. The other
 * helpers read comma-separated register strings returned by the library. They cut fixed-width
 * fields out of those strings and copy them into numbered slots: ICMS TI01..TI16, ISS TS01..TS16,
 * report counters R01..R20, and a 23-entry list of non-fiscal totalizers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.IO;
using Draberix.Automacao.ECF.Sweda.Drivers;

namespace Draberix.Automacao.ECF.Sweda
{
    /// <summary>
    /// Classe que implementa os métodos e propriedades de como
    /// se comunicar com o ECF/SWEDA
    ///
    /// Data: 21/02/2008
    /// </summary>
    public partial class SwedaEcf : ECF, IECF
    {
        #region Variaveis Privadas

        /// <summary>
        /// Variavel que confere se está carregado o arquivo de configuração do ECF
        /// </summary>
        private SwedaEcfConfig configuracao = null;

        /// <summary>
        /// Propriedade de aliquotas do ECF.
        /// </summary>
        public AliquotasIF aliquotas = null;

        /// <summary>
        /// String da matriz de formas de pagamento
        /// </summary>
        public string[] FormasPagamento = null;
        private string[] totalizadoresNaoFiscais = null;
        #endregion

        #region Propriedades Publicas

        /// <summary>
        /// Classe que armazena as configurações do ECF
        /// </summary>
        public new ICFGECF Configuracao
        {
            get
            {
                // Returns the Sweda-specific configuration object typed as the shared ICFGECF
                // interface, hiding the base class member of the same name.
                return configuracao;
            }
            set
            {
                // The `as` cast stores null for any ICFGECF that is not a SwedaEcfConfig. A later
                // AbreComunicacao then reaches Carregar on null, and its catch block turns that
                // into a failure result.
                configuracao = value as SwedaEcfConfig;
            }
        }

        /// <summary>
        /// Indica se a impressão das regras dos cupons por causa do TEF
        /// não é necessária.
        /// </summary>
        public bool ModoRapido { get; set; }
        #endregion

        #region Construtores

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public SwedaEcf()
        {
            // A default configuration is created here, so AbreComunicacao can call Carregar even
            // if Configuracao was never assigned.
            configuracao = new SwedaEcfConfig();
        }
        #endregion

        #region Interface Ligação ECF

        /// <summary>
        /// The four status values are checked in order: retorno1, then retorno2, then retorno3,
        /// then retorno4. Each check overwrites retornoMsg, so the last one that assigns decides
        /// the result. The retorno4 switch assigns for every value except 0 when an error flag is
        /// set, so the first three checks only matter when retorno4 is 0.
        /// </summary>
        private Draberix.Automacao.ECF.MensagemIF RetornoImpressora()
        {
            MensagemIF retornoMsg = new MensagemIF();
            // The four values start at zero because they are passed by ref and then filled in by
            // the library call.
            int retorno1 = 0, retorno2 = 0, retorno3 = 0, retorno4 = 0;
            Convecf.ECF_RetornoImpressoraMFD(ref retorno1, ref retorno2, ref retorno3, ref retorno4);
            // erroStatus is computed before the bit checks below, because those checks subtract
            // from retorno2 and retorno3. Any retorno1 other than 6, or any non-zero retorno2 or
            // retorno3, counts as an error.
            bool erroStatus = retorno1 != 6 || retorno2 != 0 || retorno3 != 0;

            #region if retorno 1
            // The message set here only survives if retorno2 and retorno3 are both zero and
            // retorno4 is 0, since every later check overwrites it.
            if (retorno1 != 6)
            {
                retornoMsg = RetornoIF.RetornaMensagem(0);
            }

            #endregion

            #region if retorno2

            // Only the highest set bit of retorno2 is mapped, and the reduced value is not read
            // again. For example, 130 enters the 128 branch and yields message 262, and its bit 2
            // is never examined. Values of 256 or more also land in the 128 branch.
            if (retorno2 >= 128)
            {
                retorno2 = retorno2 - 128;
                retornoMsg = RetornoIF.RetornaMensagem(262);
            }
            else if (retorno2 >= 64)
            {
                retorno2 = retorno2 - 64;
                retornoMsg = RetornoIF.RetornaMensagem(251);
            }
            else if (retorno2 >= 32)
            {
                retorno2 = retorno2 - 32;
                retornoMsg = RetornoIF.RetornaMensagem(180);
            }
            else if (retorno2 >= 16)
            {
                retorno2 = retorno2 - 16;
                retornoMsg = RetornoIF.RetornaMensagem(15);
            }
            else if (retorno2 >= 8)
            {
                retorno2 = retorno2 - 8;
                retornoMsg = RetornoIF.RetornaMensagem(0);
            }
            else if (retorno2 >= 4)
            {
                retorno2 = retorno2 - 4;
                retornoMsg = RetornoIF.RetornaMensagem(139);
            }
            else if (retorno2 >= 2)
            {
                retorno2 = retorno2 - 2;
                retornoMsg = RetornoIF.RetornaMensagem(118);
            }
            else if (retorno2 >= 1)
            {
                retorno2 = retorno2 - 1;
                retornoMsg = RetornoIF.RetornaMensagem(3);
            }

            #endregion

            #region if retorno3

            // Same highest-bit-first mapping as retorno2, applied to retorno3. A message chosen
            // here replaces any message from the retorno2 check. For example, retorno2 = 4 and
            // retorno3 = 8 give 349 rather than 139, as long as retorno4 is 0.
            if (retorno3 >= 128)
            {
                retorno3 = retorno3 - 128;
                retornoMsg = RetornoIF.RetornaMensagem(999);
            }
            else if (retorno3 >= 64)
            {
                retorno3 = retorno3 - 64;
                retornoMsg = RetornoIF.RetornaMensagem(110);
            }
            else if (retorno3 >= 32)
            {
                retorno3 = retorno3 - 32;
                retornoMsg = RetornoIF.RetornaMensagem(348);
            }
            else if (retorno3 >= 16)
            {
                retorno3 = retorno3 - 16;
                retornoMsg = RetornoIF.RetornaMensagem(4);
            }
            else if (retorno3 >= 8)
            {
                retorno3 = retorno3 - 8;
                retornoMsg = RetornoIF.RetornaMensagem(349);
            }
            else if (retorno3 >= 4)
            {
                retorno3 = retorno3 - 4;
                retornoMsg = RetornoIF.RetornaMensagem(166);
            }
            else if (retorno3 >= 2)
            {
                retorno3 = retorno3 - 2;
                retornoMsg = RetornoIF.RetornaMensagem(113);
            }
            else if (retorno3 >= 1)
            {
                retorno3 = retorno3 - 1;
                retornoMsg = RetornoIF.RetornaMensagem(0);
            }

            #endregion

            #region if retorno4

            // retorno4 is matched as a single code, not as bits. Most codes have their own entry,
            // and several codes share one message (for example 11 and 12 both give 262).
            switch (retorno4)
            {
                // Code 0 gives success (1) only when erroStatus is false. Otherwise it leaves the
                // message already chosen from retorno1, retorno2 or retorno3. Example: values 6,
                // 0, 0, 0 give message 1, while 6, 130, 0, 0 keep 262.
                case 0: if (!erroStatus) retornoMsg = RetornoIF.RetornaMensagem(1); break;
                case 1: retornoMsg = RetornoIF.RetornaMensagem(2); break;
                case 2: retornoMsg = RetornoIF.RetornaMensagem(0); break;
                case 3: retornoMsg = RetornoIF.RetornaMensagem(3); break;
                case 4: retornoMsg = RetornoIF.RetornaMensagem(3); break;
                case 6: retornoMsg = RetornoIF.RetornaMensagem(76); break;
                case 7: retornoMsg = RetornoIF.RetornaMensagem(118); break;
                case 8: retornoMsg = RetornoIF.RetornaMensagem(122); break;
                case 9: retornoMsg = RetornoIF.RetornaMensagem(330); break;
                case 10: retornoMsg = RetornoIF.RetornaMensagem(15); break;
                case 11: retornoMsg = RetornoIF.RetornaMensagem(262); break;
                case 12: retornoMsg = RetornoIF.RetornaMensagem(262); break;
                case 13: retornoMsg = RetornoIF.RetornaMensagem(184); break;
                case 14: retornoMsg = RetornoIF.RetornaMensagem(4); break;
                case 16: retornoMsg = RetornoIF.RetornaMensagem(157); break;
                case 17: retornoMsg = RetornoIF.RetornaMensagem(268); break;
                case 18: retornoMsg = RetornoIF.RetornaMensagem(0); break;
                case 20: retornoMsg = RetornoIF.RetornaMensagem(13); break;
                case 21: retornoMsg = RetornoIF.RetornaMensagem(80); break;
                case 22: retornoMsg = RetornoIF.RetornaMensagem(446); break;
                case 23: retornoMsg = RetornoIF.RetornaMensagem(343); break;
                case 24: retornoMsg = RetornoIF.RetornaMensagem(54); break;
                case 25: retornoMsg = RetornoIF.RetornaMensagem(268); break;
                case 26: retornoMsg = RetornoIF.RetornaMensagem(162); break;
                case 27: retornoMsg = RetornoIF.RetornaMensagem(166); break;
                case 28: retornoMsg = RetornoIF.RetornaMensagem(450); break;
                case 29: retornoMsg = RetornoIF.RetornaMensagem(381); break;
                case 30: retornoMsg = RetornoIF.RetornaMensagem(123); break;
                case 31: retornoMsg = RetornoIF.RetornaMensagem(120); break;
                case 33: retornoMsg = RetornoIF.RetornaMensagem(119); break;
                case 34: retornoMsg = RetornoIF.RetornaMensagem(170); break;
                case 35: retornoMsg = RetornoIF.RetornaMensagem(279); break;
                case 36: retornoMsg = RetornoIF.RetornaMensagem(157); break;
                case 38: retornoMsg = RetornoIF.RetornaMensagem(447); break;
                case 39: retornoMsg = RetornoIF.RetornaMensagem(178); break;
                case 40: retornoMsg = RetornoIF.RetornaMensagem(78); break;
                case 41: retornoMsg = RetornoIF.RetornaMensagem(325); break;
                case 43: retornoMsg = RetornoIF.RetornaMensagem(52); break;
                case 44: retornoMsg = RetornoIF.RetornaMensagem(48); break;
                case 45: retornoMsg = RetornoIF.RetornaMensagem(50); break;
                case 47: retornoMsg = RetornoIF.RetornaMensagem(44); break;
                case 48: retornoMsg = RetornoIF.RetornaMensagem(119); break;
                case 49: retornoMsg = RetornoIF.RetornaMensagem(42); break;
                case 51: retornoMsg = RetornoIF.RetornaMensagem(110); break;
                case 52: retornoMsg = RetornoIF.RetornaMensagem(418); break;
                case 53: retornoMsg = RetornoIF.RetornaMensagem(418); break;
                case 58: retornoMsg = RetornoIF.RetornaMensagem(60); break;
                case 59: retornoMsg = RetornoIF.RetornaMensagem(273); break;
                case 60: retornoMsg = RetornoIF.RetornaMensagem(274); break;
                case 62: retornoMsg = RetornoIF.RetornaMensagem(301); break;
                case 63: retornoMsg = RetornoIF.RetornaMensagem(266); break;
                case 64: retornoMsg = RetornoIF.RetornaMensagem(445); break;
                case 66: retornoMsg = RetornoIF.RetornaMensagem(305); break;
                case 69: retornoMsg = RetornoIF.RetornaMensagem(202); break;
                case 70: retornoMsg = RetornoIF.RetornaMensagem(142); break;
                case 71: retornoMsg = RetornoIF.RetornaMensagem(140); break;
                case 73: retornoMsg = RetornoIF.RetornaMensagem(347); break;
                case 74: retornoMsg = RetornoIF.RetornaMensagem(324); break;
                case 76: retornoMsg = RetornoIF.RetornaMensagem(110); break;
                case 77: retornoMsg = RetornoIF.RetornaMensagem(326); break;
                case 80: retornoMsg = RetornoIF.RetornaMensagem(172); break;
                case 81: retornoMsg = RetornoIF.RetornaMensagem(176); break;
                case 82: retornoMsg = RetornoIF.RetornaMensagem(120); break;
                case 85: retornoMsg = RetornoIF.RetornaMensagem(142); break;
                case 86: retornoMsg = RetornoIF.RetornaMensagem(327); break;
                case 88: retornoMsg = RetornoIF.RetornaMensagem(328); break;
                case 89: retornoMsg = RetornoIF.RetornaMensagem(305); break;
                case 90: retornoMsg = RetornoIF.RetornaMensagem(233); break;
                case 91: retornoMsg = RetornoIF.RetornaMensagem(140); break;
                case 92: retornoMsg = RetornoIF.RetornaMensagem(213); break;
                case 93: retornoMsg = RetornoIF.RetornaMensagem(16); break;
                case 95: retornoMsg = RetornoIF.RetornaMensagem(54); break;
                case 96: retornoMsg = RetornoIF.RetornaMensagem(123); break;
                case 97: retornoMsg = RetornoIF.RetornaMensagem(3); break;
                case 98: retornoMsg = RetornoIF.RetornaMensagem(3); break;
                case 100: retornoMsg = RetornoIF.RetornaMensagem(329); break;
                case 101: retornoMsg = RetornoIF.RetornaMensagem(126); break;
                case 102: retornoMsg = RetornoIF.RetornaMensagem(170); break;
                case 103: retornoMsg = RetornoIF.RetornaMensagem(3); break;
                case 105: retornoMsg = RetornoIF.RetornaMensagem(325); break;
                case 106: retornoMsg = RetornoIF.RetornaMensagem(13); break;
                case 107: retornoMsg = RetornoIF.RetornaMensagem(13); break;
                case 108: retornoMsg = RetornoIF.RetornaMensagem(331); break;
                case 110: retornoMsg = RetornoIF.RetornaMensagem(52); break;
                case 111: retornoMsg = RetornoIF.RetornaMensagem(332); break;
                case 112: retornoMsg = RetornoIF.RetornaMensagem(60); break;
                case 113: retornoMsg = RetornoIF.RetornaMensagem(3); break;
                case 114: retornoMsg = RetornoIF.RetornaMensagem(333); break;
                case 115: retornoMsg = RetornoIF.RetornaMensagem(334); break;
                case 118: retornoMsg = RetornoIF.RetornaMensagem(257); break;
                case 119: retornoMsg = RetornoIF.RetornaMensagem(140); break;
                case 120: retornoMsg = RetornoIF.RetornaMensagem(257); break;
                case 121: retornoMsg = RetornoIF.RetornaMensagem(136); break;
                case 122: retornoMsg = RetornoIF.RetornaMensagem(136); break;
                case 123: retornoMsg = RetornoIF.RetornaMensagem(276); break;
                case 124: retornoMsg = RetornoIF.RetornaMensagem(335); break;
                case 126: retornoMsg = RetornoIF.RetornaMensagem(336); break;
                case 128: retornoMsg = RetornoIF.RetornaMensagem(16); break;
                case 130: retornoMsg = RetornoIF.RetornaMensagem(215); break;
                case 140: retornoMsg = RetornoIF.RetornaMensagem(50); break;
                case 142: retornoMsg = RetornoIF.RetornaMensagem(57); break;
                case 143: retornoMsg = RetornoIF.RetornaMensagem(337); break;
                case 144: retornoMsg = RetornoIF.RetornaMensagem(54); break;
                case 145: retornoMsg = RetornoIF.RetornaMensagem(338); break;
                case 146: retornoMsg = RetornoIF.RetornaMensagem(85); break;
                case 147: retornoMsg = RetornoIF.RetornaMensagem(338); break;
                case 148: retornoMsg = RetornoIF.RetornaMensagem(448); break;
                case 152: retornoMsg = RetornoIF.RetornaMensagem(339); break;
                case 154: retornoMsg = RetornoIF.RetornaMensagem(339); break;
                case 155: retornoMsg = RetornoIF.RetornaMensagem(340); break;
                case 156: retornoMsg = RetornoIF.RetornaMensagem(341); break;
                case 159: retornoMsg = RetornoIF.RetornaMensagem(16); break;
                case 162: retornoMsg = RetornoIF.RetornaMensagem(342); break;
                case 170: retornoMsg = RetornoIF.RetornaMensagem(127); break;
                case 171: retornoMsg = RetornoIF.RetornaMensagem(343); break;
                case 172: retornoMsg = RetornoIF.RetornaMensagem(156); break;
                case 173: retornoMsg = RetornoIF.RetornaMensagem(156); break;
                case 174: retornoMsg = RetornoIF.RetornaMensagem(135); break;
                case 175: retornoMsg = RetornoIF.RetornaMensagem(135); break;
                case 177: retornoMsg = RetornoIF.RetornaMensagem(329); break;
                case 178: retornoMsg = RetornoIF.RetornaMensagem(449); break;
                case 181: retornoMsg = RetornoIF.RetornaMensagem(259); break;
                case 182: retornoMsg = RetornoIF.RetornaMensagem(259); break;
                case 183: retornoMsg = RetornoIF.RetornaMensagem(72); break;
                case 186: retornoMsg = RetornoIF.RetornaMensagem(186); break;
                case 187: retornoMsg = RetornoIF.RetornaMensagem(259); break;
                case 191: retornoMsg = RetornoIF.RetornaMensagem(16); break;
                case 192: retornoMsg = RetornoIF.RetornaMensagem(145); break;
                case 195: retornoMsg = RetornoIF.RetornaMensagem(346); break;
                case 196: retornoMsg = RetornoIF.RetornaMensagem(3); break;
                case 198: retornoMsg = RetornoIF.RetornaMensagem(143); break;

                // Any code without its own case, such as 5, 15 or 19, falls here and gives 999.
                // That is the same message the retorno3 128 bit produces.
                default: retornoMsg = RetornoIF.RetornaMensagem(999); break;
            }
            #endregion

            // The object returned is the last RetornaMensagem result assigned above. Nothing in
            // this method sends anything to the printer.
            return retornoMsg;


        }

        /// <summary>
        ///  Método privado que envia o comando para abrir a comunicação com o ECF
        /// </summary>
        /// <returns>Objeto RetornoIF com o retorno</returns>
        private RetornoIF AbreComunicacao()
        {
            // Holds the raw integer from ECF_AbrePortaSerial until TrataRetorno translates it
            // after the other setup calls.
            int retornoDLL = 0;
            RetornoIF retorno = new RetornoIF();
            // Preset to code -1. If RetornaStatusDllFabricante throws, the catch block replaces
            // this with code 0.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // Port opening and configuration loading happen only when the library status check
                // returns code 263. Any other code goes to the else branch unchanged.
                retorno = RetornaStatusDllFabricante();

                if (retorno.Retorno.Codigo == 263)
                {
                    // This call has a matching EstruturaPastas(false, "Sweda") after the
                    // try/catch, which runs whether the steps here succeed or throw.
                    EstruturaPastas(true, "Sweda");

                    // The port is opened before Carregar reads the configuration. The result is
                    // kept in retornoDLL and only checked at TrataRetorno, after the next two
                    // calls.
                    retornoDLL = Convecf.ECF_AbrePortaSerial();

                    // Loads the Sweda configuration into the object held by Configuracao. If that
                    // field is null, this throws and the catch block reports failure.
                    configuracao.Carregar();

                    // Sets the cut option on the printer right after opening. Its return value is
                    // ignored, so a failure here does not change the result.
                    Convecf.ECF_AtivaDesativaCorteProximoMFD(1);

                    // Overwrites the status-check result with the translation of the port-open
                    // return. The final outcome therefore depends on ECF_AbrePortaSerial, not on
                    // code 263.
                    TrataRetorno(retornoDLL, out retorno);

                    // desabilita pop-ups se carregar o cfg.ini, que para o Sweda é o único modo de todas as janelas aparecem não-modais.
                    DesabilitaExibicaoJanelas();
                }
                else
                {
                    // When the library status is not 263, the status result is handed to the
                    // base-class conversion, and the same object is returned without touching the
                    // port.
                    ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the try block, including one from the configuration load,
                // ends as code 0. The detail message (code 2) carries the exception.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                // Adds a detail message (code 2) that carries the caught exception.
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // Runs after both the success path and the exception path, pairing with the
            // EstruturaPastas(true, "Sweda") call made before the port opened.
            EstruturaPastas(false, "Sweda");

            return retorno;
        }

        #endregion

        #region Agrupamentos de Funções

        /// <summary>
        /// Separa a lista de totalizadores fiscais por valores de acumulados e de base de calculo
        /// </summary>
        /// <param name="lista">Lista contendo os registradores fiscais separados por virgula</param>
        /// <param name="sigla">Sigla contendo a letra que será comparada com primeiro caractere de cada indice na lista</param>
        /// <returns>Retorna uma lista com os registradores fiscais separados</returns>
        private static List<string> SeparaLista(List<string> lista, char sigla)
        {
            // Starts empty, so a sigla other than 'S' or 'T', or a list whose first entry is
            // empty, produces an empty result.
            List<string> listaSeparada = new List<string>();

            // Holds the first character of the current entry, which is compared with sigla.
            char decisaoSigla;

            // The loop stops at the first empty entry and ignores everything after it. For
            // ["T-1800", "", "T-0700"], only the first entry is examined.
            for (int i = 0; (i < lista.Count()) && (!lista[i].Equals("")); i++)
            {
                // Every entry before the first empty one needs at least one character, because its
                // first character is read here. A null entry would throw at the Equals test in the
                // loop condition.
                decisaoSigla = lista[i].Substring(0, 1).ToChar();

                /// Verifica se é valor acumulado de icms        Verifica se é valor acumulado de iss
                if ((decisaoSigla == sigla) && (sigla == 'S') || ((decisaoSigla == sigla) && (sigla == 'T')))
                {
                    // Keeps entries whose first character equals sigla, as long as sigla is 'S' or
                    // 'T'. The first two characters are dropped, so "T-1800" becomes "1800". A
                    // matching entry with only one character would throw here.
                    listaSeparada.Add(lista[i].Remove(0, 2));
                }
            }//fim laço for
            // Entries keep their original order, so position i in the result feeds slot i+1 in
            // PreencherAliquotasIcms and PreencherAliquotasIss.
            return listaSeparada;
        }

        /// <summary>
        /// Preenche os valores rentornados em uma lista de String para a lista de aliquotasICMs
        /// </summary>
        /// <param name="lista">Lista contendo os registradores fiscais separados por virgula</param>
        /// <param name="aliquotas">Referência do objeto de aliquotassIF</param>
        private static void PreencherAliquotasIcms(List<string> lista, ref AliquotasIF aliquotas)
        {

            // A null list leaves every ICMS rate as it was. A list with fewer than 16 entries
            // leaves the remaining higher slots unchanged.
            if (lista != null)
            {
                // Position decides the slot: entry 0 goes to TI01 and entry 15 to TI16. Entries
                // past index 15 match no case and are skipped.
                for (int i = 0; i < lista.Count; i++)
                {
                    // Each entry is converted with the base-class FormataDecimal before it is
                    // stored as a rate.
                    decimal var = ECF.FormataDecimal(lista[i]);
                    switch (i)
                    {
                        case 0: aliquotas.TI01.Aliquota = var;
                            break;
                        case 1: aliquotas.TI02.Aliquota = var;
                            break;
                        case 2: aliquotas.TI03.Aliquota = var;
                            break;
                        case 3: aliquotas.TI04.Aliquota = var;
                            break;
                        case 4: aliquotas.TI05.Aliquota = var;
                            break;
                        case 5: aliquotas.TI06.Aliquota = var;
                            break;
                        case 6: aliquotas.TI07.Aliquota = var;
                            break;
                        case 7: aliquotas.TI08.Aliquota = var;
                            break;
                        case 8: aliquotas.TI09.Aliquota = var;
                            break;
                        case 9: aliquotas.TI10.Aliquota = var;
                            break;
                        case 10: aliquotas.TI11.Aliquota = var;
                            break;
                        case 11: aliquotas.TI12.Aliquota = var;
                            break;
                        case 12: aliquotas.TI13.Aliquota = var;
                            break;
                        case 13: aliquotas.TI14.Aliquota = var;
                            break;
                        case 14: aliquotas.TI15.Aliquota = var;
                            break;
                        case 15: aliquotas.TI16.Aliquota = var;
                            break;

                    }//fim switch
                }//fim laço for
            }//fim verificação if
        }

        /// <summary>
        /// Preenche os valores retornados em uma lista de string para a lista de aliquotasISS
        /// </summary>
        /// <param name="lista">Lista de string contendo os registradores preenchidos</param>
        /// <param name="aliquotas">objeto por referencia do implemernto de aliquotas </param>
        private static void PreencherAliquotasIss(List<string> lista, ref AliquotasIF aliquotas)
        {
            // Same null handling as the ICMS version: null changes nothing, and a short list
            // updates only the first slots.
            if (lista != null)
            {
                // Entry i fills TS(i+1), up to TS16. Any extra entries are ignored by the switch.
                for (int i = 0; i < lista.Count(); i++)
                {
                    // Each entry is converted with the base-class FormataDecimal before it is
                    // stored as a rate.
                    decimal var = ECF.FormataDecimal(lista[i]);

                    switch (i)
                    {
                        case 0: aliquotas.TS01.Aliquota = var;
                            break;
                        case 1: aliquotas.TS02.Aliquota = var;
                            break;
                        case 2: aliquotas.TS03.Aliquota = var;
                            break;
                        case 3: aliquotas.TS04.Aliquota = var;
                            break;
                        case 4: aliquotas.TS05.Aliquota = var;
                            break;
                        case 5: aliquotas.TS06.Aliquota = var;
                            break;
                        case 6: aliquotas.TS07.Aliquota = var;
                            break;
                        case 7: aliquotas.TS08.Aliquota = var;
                            break;
                        case 8: aliquotas.TS09.Aliquota = var;
                            break;
                        case 9: aliquotas.TS10.Aliquota = var;
                            break;
                        case 10: aliquotas.TS11.Aliquota = var;
                            break;
                        case 11: aliquotas.TS12.Aliquota = var;
                            break;
                        case 12: aliquotas.TS13.Aliquota = var;
                            break;
                        case 13: aliquotas.TS14.Aliquota = var;
                            break;
                        case 14: aliquotas.TS15.Aliquota = var;
                            break;
                        case 15: aliquotas.TS16.Aliquota = var;
                            break;
                    }//fim switch
                }//fim laço for
            }//fim verificação if
        }

        /// <summary>
        /// preenche a lista dos contadores de relatorios gerenciais de forma dinamica
        /// </summary>
        /// <param name="crgs">é a string retornada que possui os valores totais separados por virgula</param>
        private void PreencherListaDeContadorDeRelatorioGerencial(string crgs, ref ContadoresIF contadores)
        {
            // Receives the report names that LeCadastroRelatoriosGerenciais fills in. Slot i takes
            // name i no matter which record width is used below.
            string[] registradoresNomes;
            // Called before the counter string is checked, so the names are read even when crgs is
            // empty.
            LeCadastroRelatoriosGerenciais(out registradoresNomes);

            // A new RelatoriosIF replaces any earlier counters. An empty or null crgs therefore
            // leaves CRG with its new, unfilled entries.
            contadores.CRG = new RelatoriosIF();

            if (!string.IsNullOrEmpty(crgs))
            {
                int posicaoDaMatrizValor;
                
                // Always fills 20 slots. This needs at least 20 names, and crgs must be long
                // enough for the last 4-character read.
                for (int i = 0; i < 20; i++)
                {
                    // More than 120 names selects a record width of 22 characters; otherwise the
                    // width is 4. For i = 3 the count is read at offset 66 or 12. The last read
                    // ends at character 422 or 80 respectively.
                    if (registradoresNomes.Length > 120) // Cad satélite
                        posicaoDaMatrizValor = i * 22;
                    else                                 // Cad LS
                        posicaoDaMatrizValor = i * 4;

                    switch (i)
                    {
                        // Each case copies name i and the 4-digit counter at the computed offset
                        // into R(i+1), for example i = 0 into R01.
                        case 0: contadores.CRG.R01.Nome = registradoresNomes[i];
                            contadores.CRG.R01.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 1: contadores.CRG.R02.Nome = registradoresNomes[i];
                            contadores.CRG.R02.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 2: contadores.CRG.R03.Nome = registradoresNomes[i];
                            contadores.CRG.R03.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 3: contadores.CRG.R04.Nome = registradoresNomes[i];
                            contadores.CRG.R04.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 4: contadores.CRG.R05.Nome = registradoresNomes[i];
                            contadores.CRG.R05.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 5: contadores.CRG.R06.Nome = registradoresNomes[i];
                            contadores.CRG.R06.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 6: contadores.CRG.R07.Nome = registradoresNomes[i];
                            contadores.CRG.R07.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 7: contadores.CRG.R08.Nome = registradoresNomes[i];
                            contadores.CRG.R08.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 8: contadores.CRG.R09.Nome = registradoresNomes[i];
                            contadores.CRG.R09.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 9: contadores.CRG.R10.Nome = registradoresNomes[i];
                            contadores.CRG.R10.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 10: contadores.CRG.R11.Nome = registradoresNomes[i];
                            contadores.CRG.R11.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 11: contadores.CRG.R12.Nome = registradoresNomes[i];
                            contadores.CRG.R12.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 12: contadores.CRG.R13.Nome = registradoresNomes[i];
                            contadores.CRG.R13.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 13: contadores.CRG.R14.Nome = registradoresNomes[i];
                            contadores.CRG.R14.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 14: contadores.CRG.R15.Nome = registradoresNomes[i];
                            contadores.CRG.R15.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 15: contadores.CRG.R16.Nome = registradoresNomes[i];
                            contadores.CRG.R16.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 16: contadores.CRG.R17.Nome = registradoresNomes[i];
                            contadores.CRG.R17.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 17: contadores.CRG.R18.Nome = registradoresNomes[i];
                            contadores.CRG.R18.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 18: contadores.CRG.R19.Nome = registradoresNomes[i];
                            contadores.CRG.R19.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                        case 19: contadores.CRG.R20.Nome = registradoresNomes[i];
                            contadores.CRG.R20.CER = crgs.Substring(posicaoDaMatrizValor, 4).ToInt32();
                            break;
                    }//fim switch
                }//fim for

            }
        }

        /// <summary>
        /// Desabilita a exibição das janelas (pop-ups) da biblioteca do ECF.
        /// </summary>
        private static RetornoIF DesabilitaExibicaoJanelas()
        {
            // Holds the integer returned by ECF_LigaDesligaJanelas, which decides the result code.
            int retornoDLL = 0;

            // The method is static and touches no instance state, so it can be called as soon as
            // the port is open.
            RetornoIF retorno = new RetornoIF();
            // Preset to code -1 before the library call is tried.
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // Both arguments are "0", which switches the library windows off.
                retornoDLL = Convecf.ECF_LigaDesligaJanelas("0", "0");

                // Only a return of 1 counts as success (code 1). Any other value gives code 0.
                if (retornoDLL == 1)
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(1);
                }
                else
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem(0);
                }


            }
            catch (Exception ex)
            {
                // If the library call throws, the result is code 0 with a detail message (code 2)
                // carrying the exception.
                retorno.Retorno = RetornoIF.RetornaMensagem(0);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
            }

            // Returns the result object, which holds code 1 or 0 and, after an exception, a detail
            // message (code 2).
            return retorno;
        }

        #endregion

        #region Metodos para preencher a lista de registradores
        /// <summary>
        /// Modifica os valores presentes no aliquotas IF
        /// </summary>
        /// <param name="icms">string contendo a lista de Registradores fiscais de ICMS</param>
        /// <returns>Retorna o objeto aliquotas IF por referência </returns>
        private static AliquotasIF PreencherValorAliquotasICMS(string[] icms, ref AliquotasIF aliquotasIf)
        {
            // Fills TI01..TI16 from positions 0..15, so icms needs at least 16 entries or indexing
            // throws.
            for (int i = 0; i < 16; i++)
            {
                switch (i)
                {
                    case 0: aliquotasIf.TI01.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 1: aliquotasIf.TI02.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 2: aliquotasIf.TI03.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 3: aliquotasIf.TI04.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 4: aliquotasIf.TI05.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 5: aliquotasIf.TI06.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 6: aliquotasIf.TI07.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 7: aliquotasIf.TI08.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 8: aliquotasIf.TI09.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 9: aliquotasIf.TI10.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 10: aliquotasIf.TI11.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 11: aliquotasIf.TI12.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 12: aliquotasIf.TI13.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 13: aliquotasIf.TI14.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 14: aliquotasIf.TI15.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                    case 15: aliquotasIf.TI16.VlrBaseCalculo = FormataDecimal(icms[i]);
                        break;
                }//fim do switch
            }//fim laço for

            // Returns the same object it received by ref. AdicionaTotalizadoresFiscais assigns it
            // back to the same variable.
            return aliquotasIf;
        }

        /// <summary>
        /// Modifica os valores presentes no aliquotas IF
        /// </summary>
        /// <param name="iss">string contendo a lista de Registradores fiscais de ISSQN</param>
        /// <returns>Retorna o objeto aliquotas IF por referência</returns>
        private static AliquotasIF PreencherValorAliquotasISS(string[] iss, ref AliquotasIF aliquotasIf)
        {
            // Only 14 positions are copied, into TS01..TS14. TS15 and TS16 keep whatever value
            // they had. iss needs at least 14 entries.
            for (int i = 0; i < 14; i++)
            {
                switch (i)
                {
                    case 0: aliquotasIf.TS01.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 1: aliquotasIf.TS02.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 2: aliquotasIf.TS03.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 3: aliquotasIf.TS04.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 4: aliquotasIf.TS05.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 5: aliquotasIf.TS06.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 6: aliquotasIf.TS07.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 7: aliquotasIf.TS08.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 8: aliquotasIf.TS09.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 9: aliquotasIf.TS10.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 10: aliquotasIf.TS11.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 11: aliquotasIf.TS12.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 12: aliquotasIf.TS13.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;
                    case 13: aliquotasIf.TS14.VlrBaseCalculo = FormataDecimal(iss[i]);
                        break;

                }//fim switch

            }//fim laço for

            // Returns the same object it received by ref. AdicionaTotalizadoresFiscais assigns it
            // back to the same variable.
            return aliquotasIf;
        }//fim metodo

        /// <summary>
        /// Adiciona os valores presentes em TotalizadoresFiscais a aliquotas IF 
        /// </summary>
        /// <param name="totalIcmsTributado">valor presente em totalizadoresFiscais que equivale ao total do tributado de icms</param>
        /// <param name="totalIssqnTributado">valor presente em totalizadoresFiscais que equivale ao total do tributado de iss</param>
        /// <param name="aliquotasIf">Objeto que irá receber os valores, por referência</param>
        /// <returns>Retorna o Objeto de aliquotasIF por referencia</returns>
        private static AliquotasIF AdicionaTotalizadoresFiscais(ref decimal totalIcmsTributado,
                                                                ref decimal totalIssqnTributado,
                                                                ref AliquotasIF aliquotasIf)
        {
            // The buffer is created with initial text and a capacity of 889 characters, then
            // handed to the library, which writes the register list into it.
            StringBuilder totaisFiscais = new StringBuilder("COMPLETO", 889);
            // Reads the fiscal registers in one call. The fields used below come from this single
            // snapshot.
            Convecf.ECF_RetornaRegistradoresFiscais(totaisFiscais);

            // The code below reads fields 3 through 13, so the reply must have at least 14
            // comma-separated fields, or the indexing throws.
            string[] listaTotais = totaisFiscais.ToString().Split(new char[] {','});

            // totalizadores de ICMS tributado
            string[] tributadoICMS = new string[16];
            //total de valor presente em base de cálculo
            string[] tributadoISS = new string[14];
            // contBase is the offset of the current 14-character value inside the field being
            // read. It is reset to 0 before the ISS loop.
            int contBase = 0;

            // Field 6 is read as 16 values of 14 characters each, at offsets 0, 14, 28 and so on
            // up to 210. The field needs at least 224 characters.
            for (int i = 0; i < 16; i++)
            {
                tributadoICMS[i] = listaTotais[6].Substring(contBase, 14);
                contBase += 14;
                // Each value is added to the caller's running total. A caller that passes a
                // non-zero starting value gets that value included in the sum.
                totalIcmsTributado = totalIcmsTributado + FormataDecimal(tributadoICMS[i]);
            }

            // Reset so the ISS values are read from the start of their own field.
            contBase = 0;

            // Field 13 is read as 14 values of 14 characters each, at offsets 0 to 182. It must
            // hold at least 196 characters, and its values are added to the caller's ISS total.
            for (int i = 0; i < 14; i++)
            {
                tributadoISS[i] = listaTotais[13].Substring(contBase, 14);
                contBase += 14;
                totalIssqnTributado = totalIssqnTributado + FormataDecimal(tributadoISS[i]);
            }

            // The base values are written only after both loops have parsed their fields. An
            // exception in either loop leaves aliquotasIf without new base values.
            aliquotasIf = PreencherValorAliquotasICMS(tributadoICMS, ref aliquotasIf);
            aliquotasIf = PreencherValorAliquotasISS(tributadoISS, ref aliquotasIf);

            // Fields 3 to 5 become the single ICMS exempt, non-taxed and substitution totals.
            // Fields 11 to 13 fill the matching ISS entries further down.
            decimal isentoICMS = FormataDecimal(listaTotais[3]);
            aliquotasIf.II01.VlrAcumulado = isentoICMS;
            decimal naoTributadoICMS = FormataDecimal(listaTotais[4]);
            aliquotasIf.NI01.VlrAcumulado = naoTributadoICMS;
            decimal substituicaoICMS = FormataDecimal(listaTotais[5]);
            aliquotasIf.FI01.VlrAcumulado = substituicaoICMS;
            decimal isentoISS = FormataDecimal(listaTotais[11]);
            aliquotasIf.IS01.VlrAcumulado = isentoISS;
            decimal naoTributadoISS = FormataDecimal(listaTotais[12]);
            aliquotasIf.NS01.VlrAcumulado = naoTributadoISS;
            decimal substituicaoISS = FormataDecimal(listaTotais[13]);
            aliquotasIf.FS01.VlrAcumulado = substituicaoISS;
            return aliquotasIf;
        }
        #endregion

        #region Metodos Genericos de preenchimento de totalizadores não fiscais
        /// <summary>
        /// Monta uma lista de TNFS para preencher o objeto de contadores
        /// </summary>
        /// <param name="registradores">É a variarel retornada da biblioteca
        /// sweda que possui os valores do registradores separados por
        /// virgula</param>
        /// <param name="nomesTotalizadoresNF">Nomes dos totalizadores não fiscais</param>
        /// <returns>Retorna uma lista de totalizadores não fiscais</returns>
        private static List<TotalizadorNaoFiscalIF> MontaListaTNFS(string[] registradores, string[] nomesTotalizadoresNF)
        {
            // Always returns 23 entries, in order: 16 totalizers read from the library, 4 blank
            // entries, then 3 value-only entries.
            List<TotalizadorNaoFiscalIF> listaTotalizadorNfIf = new List<TotalizadorNaoFiscalIF>();
            // The raw value strings are kept in this array so entries 20 to 22 can reuse values 13
            // to 15.
            string[] valorRegistradorTNF = new string[16];
            string[] ceoRegistradorTNF = new string[16];
            // Records in field 12 are 18 characters long: a 14-character value followed by a
            // 4-character counter. The value offset starts at 0 and the counter offset at 14.
            int posicaoRegistradorValor = 0;
            int posicaoRegistradorCEO = 14;

            for (int i = 0; i < 23; i++)
            {
                TotalizadorNaoFiscalIF totNf = new TotalizadorNaoFiscalIF();
                if (i < 16)
                {
                    // For i = 2 the value is read from characters 36 to 49 of field 12 and the
                    // counter from 50 to 53. The field needs 288 characters for all 16 records.
                    valorRegistradorTNF[i] =         registradores[12].Substring(posicaoRegistradorValor, 14);
                    posicaoRegistradorValor +=       18;
                    ceoRegistradorTNF[i] =           registradores[12].Substring(posicaoRegistradorCEO,     4);
                    posicaoRegistradorCEO +=         18;
                    // Names are taken by position, so nomesTotalizadoresNF needs at least 16
                    // entries.
                    totNf.Nome =            nomesTotalizadoresNF[i];
                    totNf.Valor =           FormataDecimal(valorRegistradorTNF[i]);
                    totNf.Ceo =             ceoRegistradorTNF[i].ToInt32();
                } //fim if i<16

                // Entries 16 to 19 are set to an empty name, zero value and zero counter
                // regardless of the library data.
                if (i > 15 && i < 20)
                {
                    totNf.Nome = "";
                    totNf.Valor = decimal.Zero;
                    totNf.Ceo = 0;
                } //fim if i>15 && i <=19

                // Entries 20 to 22 set only Valor, reusing the values of records 13, 14 and 15.
                // Their Nome and Ceo are left as the TotalizadorNaoFiscalIF constructor sets them.
                if (i == 20)    //Cancelamento Cupom Fiscal
                    totNf.Valor = FormataDecimal(valorRegistradorTNF[13]);

                if (i == 21)    // Cancelamento Periodico de Vendas
                    totNf.Valor = FormataDecimal(valorRegistradorTNF[14]);

                if (i == 22)    // Cancelamento CCF em Autenticação
                    totNf.Valor = FormataDecimal(valorRegistradorTNF[15]);

                // Every pass adds exactly one entry, so positions in the list match i.
                listaTotalizadorNfIf.Add(totNf);
            }//fim for

            return listaTotalizadorNfIf;

        }

        #endregion

    }
}
