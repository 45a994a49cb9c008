/*
 * Keeps point-of-sale settings in static fields, fills them from application configuration keys,
 * and exposes them through public static properties that any caller may read or overwrite.
 * CarregarConfigPDV checks that PDV.exe.config exists in the current working directory and, if so,
 * runs the four private initializers in turn. CarregarConfigPDVSRV checks for pdv.srv.exe.config
 * instead and runs only the server initializer. Each initializer reads its keys one after another
 * through Utils.GetAppConfig inside its own try block. A failure partway through a group leaves
 * that group's later fields at their previous values, while the other groups still load.
 */
using Draberix.Functions;
using System;
using System.IO;

namespace PdvParam
{
    /// <summary>
    /// All state lives in static fields, so there is one shared copy per process. The code has no
    /// locking around loading or reading.
    /// </summary>
    public static class PdvParam
    {
        /// <summary>
        /// _dataBaseCmd and _serverCmd are filled by the PDV group, and _nfpServer and
        /// _extensaoScript by the server group. No initializer assigns _dbUser, so it changes only
        /// through DbUser.
        /// </summary>
        private static string _dataBaseCmd;
        private static string _serverCmd;
        private static int _codPdv;
        private static string _nfpServer;
        private static string _extensaoScript;
        private static string _dbUser;

        /// <summary>
        /// Read as strings by IniciarParametrosPDV from keys with the same names, from Base through
        /// Password.
        /// </summary>
        private static string _base;
        private static string _baseCmd;
        private static string _dataBase;
        private static string _server;
        private static string _user;
        private static string _password;

        /// <summary>
        /// Integer and boolean settings pass through ToInt and ToBool, so their final values depend
        /// on how those conversions treat missing or non-numeric text.
        /// </summary>
        private static int _dualTipo;
        private static int _dualLinVenda;
        private static string _dualCodGaveta;
        private static int _dualTimer;
        private static int _nrCasasValor;
        private static int _nrCasasQtde;
        private static bool _impContraValeApenasDual;
        private static string _ordemResumoVenda;
        private static bool _logDataRegis;
        private static bool _impUmaViaTef;
        private static string _drPathNfp;

        /// <summary>
        /// Loaded from upper-case keys such as SWSANGRIA. Renaming a field or property does not
        /// change which key is read; only the string passed to GetAppConfig does.
        /// </summary>
        private static int _swSangria;
        private static int _swSuprimento;
        private static int _swContraVale;
        private static int _swEntrada;
        private static int _swSaida;

        private static bool _urVincCartao;
        private static bool _urVincOutros;

        /// <summary>
        /// Loaded as plain strings from keys named exactly TA to TF, I, N and F. _tclDelay and
        /// _tclThread come from TCL_DELAY and TCL_THREAD.
        /// </summary>
        private static string _TA;
        private static string _TB;
        private static string _TC;
        private static string _TD;
        private static string _TE;
        private static string _TF;
        private static string _I;
        private static string _N;
        private static string _F;
        private static int _tclDelay;
        private static bool _tclThread;

        /// <summary>
        /// _pastaVenda and _verificaStatusPapel are filled by the PDV group, even though they are
        /// declared apart from it.
        /// </summary>
        private static string _pastaVenda;
        private static int _codLoja;
        private static bool _verificaStatusPapel;

        /// <summary>
        /// Filled by IniciarParametrosPDVSRV. _pastaServer is read from the key PathServer, not
        /// PastaServer.
        /// </summary>
        private static string _nfpLocal;
        private static string _pastaServer;

        /// <summary>
        /// Loaded from the key LOGECF by IniciarParametrosTESTEINTERPRET.
        /// </summary>
        private static bool _logEcf;

        /// <summary>
        /// The label strings and _Aliquota are all loaded by IniciarParametrosTESTEINTERPRET.
        /// </summary>
        private static string _lblCartao;
        private static string _lblOutros;
        private static string _lblCheque;
        private static string _lblTicket;
        private static string _lblDinheiro;
        private static string _Aliquota;
        /// <summary>
        /// Starts false, and none of the loaders touch it. It changes only when a caller sets
        /// TrocouConfig.
        /// </summary>
        private static bool _trocouConfig = false;
        /// <summary>
        /// _impSinalSonoro and _textoTxServico belong to the print-layout group loaded by
        /// IniciarParametroLayoutImpressao.
        /// </summary>
        private static bool _impSinalSonoro;
        private static string _textoTxServico;

        /// <summary>
        /// Loaded at the end of IniciarParametrosPDV, so an exception on any earlier PDV key leaves
        /// these three unchanged.
        /// </summary>
        private static string _textoGeraComanda;
        private static string _textoFechaComanda;
        private static string _textoEmitirLista;

        /// <summary>
        /// Plain pass-through accessors with no validation. A value set here stays until the next
        /// load of its group replaces it, and a load overwrites any value set by a caller.
        /// </summary>
        public static int CodPdv { get => _codPdv; set => _codPdv = value; }
        public static string DataBaseCmd { get => _dataBaseCmd; set => _dataBaseCmd = value; }
        public static string ServerCmd { get => _serverCmd; set => _serverCmd = value; }
        public static string NfpServer { get => _nfpServer; set => _nfpServer = value; }
        public static string ExtensaoScript { get => _extensaoScript; set => _extensaoScript = value; }
        public static string DbUser { get => _dbUser; set => _dbUser = value; }
        public static string Base { get => _base; set => _base = value; }
        public static string BaseCmd { get => _baseCmd; set => _baseCmd = value; }
        public static string DataBase { get => _dataBase; set => _dataBase = value; }
        public static string Server { get => _server; set => _server = value; }
        public static string User { get => _user; set => _user = value; }
        public static string Password { get => _password; set => _password = value; }
        public static int DualTipo { get => _dualTipo; set => _dualTipo = value; }
        public static int DualLinVenda { get => _dualLinVenda; set => _dualLinVenda = value; }
        public static string DualCodGaveta { get => _dualCodGaveta; set => _dualCodGaveta = value; }
        public static int DualTimer { get => _dualTimer; set => _dualTimer = value; }
        public static int NrCasasValor { get => _nrCasasValor; set => _nrCasasValor = value; }
        public static int NrCasasQtde { get => _nrCasasQtde; set => _nrCasasQtde = value; }
        public static bool ImpContraValeApenasDual { get => _impContraValeApenasDual; set => _impContraValeApenasDual = value; }
        public static string OrdemResumoVenda { get => _ordemResumoVenda; set => _ordemResumoVenda = value; }
        public static bool LogDataRegis { get => _logDataRegis; set => _logDataRegis = value; }
        public static bool ImpUmaViaTef { get => _impUmaViaTef; set => _impUmaViaTef = value; }
        public static string DrPathNfp { get => _drPathNfp; set => _drPathNfp = value; }
        public static int SwSangria { get => _swSangria; set => _swSangria = value; }
        public static int SwSuprimento { get => _swSuprimento; set => _swSuprimento = value; }
        public static int SwContraVale { get => _swContraVale; set => _swContraVale = value; }
        public static int SwEntrada { get => _swEntrada; set => _swEntrada = value; }
        public static int SwSaida { get => _swSaida; set => _swSaida = value; }
        public static bool UrVincCartao { get => _urVincCartao; set => _urVincCartao = value; }
        public static bool UrVincOutros { get => _urVincOutros; set => _urVincOutros = value; }
        public static string TA { get => _TA; set => _TA = value; }
        public static string TB { get => _TB; set => _TB = value; }
        public static string TC { get => _TC; set => _TC = value; }
        public static string TD { get => _TD; set => _TD = value; }
        public static string TE { get => _TE; set => _TE = value; }
        public static string TF { get => _TF; set => _TF = value; }
        public static string I { get => _I; set => _I = value; }
        public static string N { get => _N; set => _N = value; }
        public static string F { get => _F; set => _F = value; }
        public static string LblCartao { get => _lblCartao; set => _lblCartao = value; }
        public static string LblOutros { get => _lblOutros; set => _lblOutros = value; }
        public static string LblCheque { get => _lblCheque; set => _lblCheque = value; }
        public static string LblTicket { get => _lblTicket; set => _lblTicket = value; }
        public static string LblDinheiro { get => _lblDinheiro; set => _lblDinheiro = value; }
        public static string Aliquota { get => _Aliquota; set => _Aliquota = value; }
        public static bool TrocouConfig { get => _trocouConfig; set => _trocouConfig = value; }
        public static bool ImpSinalSonoro { get => _impSinalSonoro; set => _impSinalSonoro = value; }
        public static bool LogEcf { get => _logEcf; set => _logEcf = value; }
        public static int TclDelay { get => _tclDelay; set => _tclDelay = value; }
        public static bool TclThread { get => _tclThread; set => _tclThread = value; }
        public static bool VerificaStatusPapel { get => _verificaStatusPapel; set => _verificaStatusPapel = value; }
        public static string TextoTxServico { get => _textoTxServico; set => _textoTxServico = value; }
        public static string TextoEmitirLista { get => _textoEmitirLista; set => _textoEmitirLista = value; }
        public static string TextoGeraComanda { get => _textoGeraComanda; set => _textoGeraComanda = value; }
        public static string TextoFechaComanda { get => _textoFechaComanda; set => _textoFechaComanda = value; }
        public static string PastaServer { get => _pastaServer; set => _pastaServer = value; }
        public static string PastaVenda { get => _pastaVenda; set => _pastaVenda = value; }
        public static string NfpLocal { get => _nfpLocal; set => _nfpLocal = value; }

        /// <summary>
        /// Returns true whenever the PDV config file exists, even if some or all keys failed to
        /// load, because each initializer swallows its own exceptions. False means no initializer
        /// ran and every field keeps its prior value. The server group is loaded here too, so a
        /// later CarregarConfigPDVSRV call rereads the same four keys.
        /// </summary>
        public static bool CarregarConfigPDV()
        {
            if (ExisteArquivoConfigPDV())
            {
                IniciarParametrosPDV();
                IniciarParametrosPDVSRV();
                // No initializer reads a field set by another, so this order only decides which
                // group is loaded first.
                IniciarParametrosTESTEINTERPRET();
                IniciarParametroLayoutImpressao();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads only the server group, guarded by pdv.srv.exe.config rather than PDV.exe.config. A
        /// process can therefore load the four server paths without the PDV file. Returns false if
        /// the file is absent or if anything inside the try block throws.
        /// </summary>
        public static bool CarregarConfigPDVSRV()
        {
            try
            {
                if (ExisteArquivoConfigPDVSRV())
                {
                    IniciarParametrosPDVSRV();
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Looks in the process's current working directory, which can differ from the executable's
        /// folder when the process is started from elsewhere. Any exception, including one from
        /// GetCurrentDirectory, is reported as false.
        /// </summary>
        public static bool ExisteArquivoConfigPDV()
        {
            try
            {
                string path = Directory.GetCurrentDirectory();
                // Adds the separator only when it is missing. For example, C:\Pdv becomes
                // C:\Pdv\PDV.exe.config, while a root such as C:\ already ends with one and is
                // left as it is.
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
                return File.Exists((path + "PDV.exe.config"));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same directory lookup as ExisteArquivoConfigPDV, but for the server file name.
        /// </summary>
        public static bool ExisteArquivoConfigPDVSRV()
        {
            try
            {
                string path = Directory.GetCurrentDirectory();
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
                return File.Exists((path + "pdv.srv.exe.config"));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads every PDV key in the order written, all inside one try block. For example, if the
        /// DualTipo read throws, the method stops there: Base through Password are already updated,
        /// while DualTipo and every field after it keep their old values.
        /// </summary>
        private static void IniciarParametrosPDV()
        {
            try
            {
                _base = Utils.GetAppConfig("Base").ToString();
                _baseCmd = Utils.GetAppConfig("BaseCmd").ToString();
                _dataBase = Utils.GetAppConfig("DataBase").ToString();
                _dataBaseCmd = Utils.GetAppConfig("DataBaseCmd").ToString();
                _server = Utils.GetAppConfig("Server").ToString();
                _serverCmd = Utils.GetAppConfig("ServerCmd").ToString();
                _user = Utils.GetAppConfig("User").ToString();
                _password = Utils.GetAppConfig("Password").ToString();

                _dualTipo = Utils.GetAppConfig("DualTipo").ToInt();
                _dualLinVenda = Utils.GetAppConfig("DualLinVenda").ToInt();
                _dualCodGaveta = Utils.GetAppConfig("DualCodGaveta").ToString();
                _dualTimer = Utils.GetAppConfig("DualTimer").ToInt();
                _nrCasasValor = Utils.GetAppConfig("NrCasasValor").ToInt();
                _nrCasasQtde = Utils.GetAppConfig("NrCasasQtde").ToInt();
                _impContraValeApenasDual = Utils.GetAppConfig("ImpContraValeApenasDual").ToBool();
                _ordemResumoVenda = Utils.GetAppConfig("OrdemResumoVenda").ToString();
                _logDataRegis = Utils.GetAppConfig("LogDataRegis").ToBool();

                _verificaStatusPapel = Utils.GetAppConfig("VerificaStatusPapel").ToBool();
                _impUmaViaTef = Utils.GetAppConfig("ImpUmaViaTef").ToBool();
                _drPathNfp = Utils.GetAppConfig("DRPATHNFP").ToString();
                _swSangria = Utils.GetAppConfig("SWSANGRIA").ToInt();
                _swSuprimento = Utils.GetAppConfig("SWSUPRIMENTO").ToInt();
                _swContraVale = Utils.GetAppConfig("SWCONTRAVALE").ToInt();
                _swEntrada = Utils.GetAppConfig("SWENTRADA").ToInt();
                _swSaida = Utils.GetAppConfig("SWSAIDA").ToInt();
                _TA = Utils.GetAppConfig("TA").ToString();
                _TB = Utils.GetAppConfig("TB").ToString();
                _TC = Utils.GetAppConfig("TC").ToString();
                _TD = Utils.GetAppConfig("TD").ToString();
                _TE = Utils.GetAppConfig("TE").ToString();
                _TF = Utils.GetAppConfig("TF").ToString();
                _I = Utils.GetAppConfig("I").ToString();
                _N = Utils.GetAppConfig("N").ToString();
                _F = Utils.GetAppConfig("F").ToString();

                // These keys use underscores, unlike their field names.
                _urVincCartao = Utils.GetAppConfig("UR_VINC_CARTAO").ToBool();
                _urVincOutros = Utils.GetAppConfig("UR_VINC_OUTROS").ToBool();
                _tclDelay = Utils.GetAppConfig("TCL_DELAY").ToInt();
                _tclThread = Utils.GetAppConfig("TCL_THREAD").ToBool();

                // The key PDV feeds CodPdv. CodLoja fills _codLoja.
                _codPdv = Utils.GetAppConfig("PDV").ToInt();
                _pastaVenda = Utils.GetAppConfig("PastaVenda").ToString();
                _codLoja = Utils.GetAppConfig("CodLoja").ToInt();

                _textoGeraComanda = Utils.GetAppConfig("TextoGeraComanda").ToString();
                _textoFechaComanda = Utils.GetAppConfig("TextoFechaComanda").ToString();
                _textoEmitirLista = Utils.GetAppConfig("TextoEmitirLista").ToString();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads four path and extension strings. The key for _extensaoScript is spelled
        /// ExtencaoScript, and the lookup uses that spelling.
        /// </summary>
        private static void IniciarParametrosPDVSRV()
        {
            try
            {
                _pastaServer = Utils.GetAppConfig("PathServer").ToString();
                _nfpLocal = Utils.GetAppConfig("NFPLocal").ToString();
                _nfpServer = Utils.GetAppConfig("NFPServer").ToString();
                _extensaoScript = Utils.GetAppConfig("ExtencaoScript").ToString();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Loads LOGECF, the payment labels and Aliquota. An exception at one key leaves that key
        /// and the ones after it unchanged.
        /// </summary>
        private static void IniciarParametrosTESTEINTERPRET()
        {
            try
            {
                _logEcf = Utils.GetAppConfig("LOGECF").ToBool();
                _lblCartao = Utils.GetAppConfig("LblCartao").ToString();
                _lblOutros = Utils.GetAppConfig("LblOutros").ToString();
                _lblTicket = Utils.GetAppConfig("LblTicket").ToString();
                _lblCheque = Utils.GetAppConfig("LblCheque").ToString();
                _lblDinheiro = Utils.GetAppConfig("LblDinheiro").ToString();
                _Aliquota = Utils.GetAppConfig("Aliquota").ToString();
            }
            catch
            {

            }
        }

        /// <summary>
        /// ImpSinalSonoro is read first, so an exception there also skips the service-fee text and
        /// its fallback.
        /// </summary>
        private static void IniciarParametroLayoutImpressao()
        {
            try
            {
                _impSinalSonoro= Utils.GetAppConfig("ImpSinalSonoro").ToBool();
                _textoTxServico = Utils.GetAppConfig("TextoTaxaServico").ToString();
                // Only an empty string triggers the built-in label. A value of spaces is kept as
                // given, and if the read itself throws, the field keeps its previous value.
                if (_textoTxServico == "")
                {
                    _textoTxServico = "Tx. Servico op.";
                }
            }
            catch
            {

            }
        }
    }
    
}
