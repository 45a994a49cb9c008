/*
 * Holds the shared state of the point-of-sale business layer: configuration, database connections,
 * loaded registers, the current sale and one controller per device. Screen requests are forwarded
 * to delegates that the Windows layer plugs in. The fiscal-printer methods query a status code
 * before acting, then report failures through those delegates and through FNC logging. The
 * end-of-day path runs from EmitirRZ through EmiteRzEcf and GerarMapaResumo to CriaArq105 and
 * GravarTabelasRz, optionally followed by GeraNfp. VerificaMapaResumo reruns the map step when
 * param_local shows a Z newer than the last stored map. Pdv, ECFBLO, TECBLO, PDVDAO, Parametros,
 * Empresa and the REFERENCIA_ delegates must be assigned before these methods run.
 */
using Draberix.Database;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Enumerates;
using DatabaseConnection = Draberix.Framework.Data.DatabaseConnection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Framework.Windows;
using LayoutImpressao;
using System.Timers;
using Draberix.Sql_Assistant;
using Draberix.Solus.Param;
using PDV.DL;
using PDV.DL.Tabelas;
using System.IO;
using Draberix.Automacao.SAT;
using PDV.BL.Classes;
using Draberix.Automacao.ECF;
using System.Threading;
using Draberix.Framework.Data;
using Draberix.Automacao.TEF;
using Akavache;
using static Akavache.BlobCache;
using System.Reactive.Disposables;
using System.Data.SqlClient;
using Draberix.Solus.Comanda;
using Draberix.Automacao.Teclado;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.Leitor.Classes;
using Draberix.Srv.Imp;
using Draberix.Solus.GB;

namespace PDV.BL
{
    /// <summary>
    /// The class is static, so every field and property below is one process-wide instance shared
    /// by all callers, and nothing here synchronises access to them.
    /// </summary>
    public static class bsPdv
    {

        #region "Variáveis"

        /// <summary>
        /// Returns the literal "ECF " with its surrounding blanks trimmed, so every call yields
        /// "ECF", and the catch fallback yields the same text. msg_titulo_dual, msg_titulo_sat and
        /// msg_titulo_balanca follow this exact pattern with their own literals.
        /// </summary>
        private static string msg_titulo_ecf
        {
            get
            {
                try
                {
                    string m = "ECF ";
                    m = m.TrimEnd().TrimStart();
                    if (m == null)
                        m = "";
                    return m;
                }
                catch { return "ECF"; }
            }
        }

        private static string msg_titulo_dual
        {
            get
            {
                try
                {
                    string m = "DUAL ";
                    m = m.TrimEnd().TrimStart();
                    if (m == null)
                        m = "";
                    return m;
                }
                catch { return "DUAL"; }
            }
        }

        private static string msg_titulo_sat
        {
            get
            {
                try
                {
                    string m = "SAT ";
                    m = m.TrimEnd().TrimStart();
                    if (m == null)
                        m = "";
                    return m;
                }
                catch { return "SAT"; }
            }
        }


        private static string msg_titulo_balanca
        {
            get
            {
                try
                {
                    string m = "BALANÇA ";
                    m = m.TrimEnd().TrimStart();
                    if (m == null)
                        m = "";
                    return m;
                }
                catch { return "BALANÇA"; }
            }
        }

        public static int numLinhasComprovanteVenda1via = 0;

        // atributos
        private const string leftTituloChar = "";
        private const string rightTituloChar = "";

        // atributos públicos
        public static string MSG_TITULO_LEITOR = "LEITOR";
        /// <summary>
        /// MSG_TITULO_LEITOR, MSG_TITULO_TEF and the other plain string fields can be overwritten
        /// by any caller. The ECF, BALANCA, DUAL and SAT titles are get-only and always come from
        /// the literal-backed private getters above.
        /// </summary>
        public static string MSG_TITULO_ECF { get { return msg_titulo_ecf; } }
        public static string MSG_TITULO_TEF = "TEF";
        public static string MSG_TITULO_BALANCA { get { return msg_titulo_balanca; } }
        public static string MSG_TITULO_DUAL { get { return msg_titulo_dual; } }
        public static string MSG_TITULO_TECLADO = "TECLADO";
        public static string MSG_TITULO_PDV = "PDV";
        public static string MSG_TITULO_SAT { get { return msg_titulo_sat; } }
        public static string MSG_TITULO_NFCE = "NFCE";
        /// <summary>
        /// The type is written in full because System.Threading and System.Windows.Forms, both
        /// imported here, also declare a Timer type, and a bare Timer would be ambiguous and fail
        /// to compile.
        /// </summary>
        public static System.Timers.Timer TmrPDV { get; set; }
        public const string NOME_ARQUIVO_CONFIG_PDV = "pdvconfig.xml";
        /// <summary>
        /// The initializer runs once, when bsPdv is first initialized, and captures the working
        /// directory at that moment. Later Directory.SetCurrentDirectory calls, such as the
        /// driver-folder switch in GeraNfp, do not change this value unless the property is
        /// assigned again.
        /// </summary>
        public static string DiretorioArqConfigPdv { get; set; } = Directory.GetCurrentDirectory();
        public static ArquivoConfigPdv ArqConfigPdv { get; set; }
        public static Draberix.Database.dbUtils dbu;
        public static SqlAssistant SqlAst;
        public static AssemblyData AssExe { get; set; }
        public static string AssFileVersion { get; set; }
        public static Draberix.Solus.Param.Parametros par;
        public static Draberix.Solus.FindProd FProd;
        public static ExceptionHandler TrataErro { get; set; }
        public static LogWriter Log { get; set; }
        /// <summary>
        /// DatabaseConnection resolves to the alias in the using list (the Framework.Data type).
        /// The database namespace's own DatabaseConnection, used for dbLegacyComanda, therefore has
        /// to be written fully qualified.
        /// </summary>
        public static DatabaseConnection dbServer { get; set; }
        public static DatabaseConnection dbLocal { get; set; }
        public static DatabaseConnection dbLegacy { get; set; }
        public static Draberix.Database.DatabaseConnection dbLegacyComanda { get; set; }
        /// <summary>
        /// EmiteRzEcf writes this value right after a Z is confirmed, using DataHoraUltimaRZ. Until
        /// then it holds default(DateTime).
        /// </summary>
        public static DateTime dtHoraRZ { get; set; }
        public static _ralmefenDadosParaVenda DadosParaVenda { get; set; }
        public static _ralmefenDadosFormaImportacao DadosFormaImportacao { get; set; }
        public static List<_ralmefenDadosParaVenda> listaItensImportacao { get; set; }
        public static List<_ralmefenDadosFormaImportacao> listaDadosFormaImp { get; set; }
        public static List<_ralmefenDadosFormaImportacao> listaDadosFormaImpRenegociadas { get; set; }
        public static int IdConsultaPedido { get; set; }
        public static bool VlrFormasPedidosOk { get; set; }
        public static PDV.BL.Classes.GeraImpressao.ParamCouvertConsumacao paramCouvertConsumacao;
        public static IServiceSynoza ServicoElsaVo;
        public static IServiceSynoza ServicoNFCe;

        #endregion "Variáveis"

        #region "Referências para os métodos Windows"
        /// <summary>
        /// Each REFERENCIA_ field is a hook that the Windows layer assigns, so this class can open
        /// screens without referring to any form. The wrappers below invoke their hooks directly.
        /// Calling a wrapper whose hook is still unassigned throws NullReferenceException, so every
        /// hook a business method may reach must be set first.
        /// </summary>
        public static Action REFERENCIA_Repaint;
        public static Func<int, string, string> REFERENCIA_ExibirTelaJustificativaCancelamento;
        public static Func<string, TipoAcessoOperador, bool, bool, bool> REFERENCIA_ExibirTelaPermissaoOperador;
        public static Func<string, TipoAcessoOperador, bool, string, bool, bool> REFERENCIA_ExibirTelaPermissaoOperador2;
        public static Func<int, string, TipoAcessoOperador, bool, string, bool, bool> REFERENCIA_ExibirTelaPermissaoOperador3;
        public static Func<string, string, bool, bool> REFERENCIA_ExibirTelaPergunta;
        public static Func<string, string, bool, string, string, bool, bool> REFERENCIA_ExibirTelaPerguntaCustom;
        public static Func<string, string, bool, bool, int> REFERENCIA_ExibirTelaPergunta3Btn;
        public static Action<string, List<string>> REFERENCIA_ExibirTelaMsg1;
        public static Action<int, int> REFERENCIA_ExibirTelaMsg2;
        public static Action<string, int> REFERENCIA_ExibirTelaMsg3;
        public static Action<string, int, int> REFERENCIA_ExibirTelaMsg4;
        public static Action<string, string, string> REFERENCIA_ExibirTelaMsg5;
        public static Action<string, List<MensagemIF>> REFERENCIA_ExibirTelaMsg6;
        public static Action<string, List<Draberix.Automacao.Dual.MensagemDual>> REFERENCIA_ExibirTelaMsg7;
        public static Action<string, List<MensagemLTR>> REFERENCIA_ExibirTelaMsg8;
        public static Action<string, List<MensagemTEC>> REFERENCIA_ExibirTelaMsg9;
        public static Action<string, List<Draberix.Automacao.Balanca.MensagemBP>> REFERENCIA_ExibirTelaMsg10;
        public static Action<List<string>> REFERENCIA_ExibirTelaMsg11;
        public static Action<string, List<Draberix.Automacao.SAT.MensagemSAT>> REFERENCIA_ExibirTelaMsg12;
        public static Action<string, List<Draberix.Automacao.TEF.Classes.MensagemTEF>> REFERENCIA_ExibirTelaMsgTef;
        public static Action<string, List<string>> REFERENCIA_ExibirTelaProcesso;
        public static Func<bool> REFERENCIA_ExibirTelaControleSerieNfce;
        public static bool exibirRecarga = true;
        public static Func<string, string, string, string, decimal> REFERENCIA_PedeValor;
        public static Func<string, int, NumberType, RoundingRule, string, string, string, decimal> REFERENCIA_PedeValor2;
        public static Func<string, int, NumberType, RoundingRule, bool, string, string, string, decimal> REFERENCIA_PedeValor3;
        /// <summary>
        /// The wrapper for this hook passes the four trailing flags in the order permiteEsc,
        /// vlrMinPermitido, permiteAlterarVlr, permiteTroco, not in the order of its own
        /// parameters. Whatever handler is assigned here must read its arguments in that order.
        /// </summary>
        public static Func<string, int, NumberType, RoundingRule, bool, decimal, bool, bool, string, string, string, Boolean, decimal> REFERENCIA_PedeValor4;
        public static Func<string, string, string, string, bool, decimal, decimal, decimal> REFERENCIA_PedeValor5;
        public static Func<ParamPedeValor, string, int, bool> REFERENCIA_PedeValor6;
        public static Func<ModoFrmUltimasVendas, int> REFERENCIA_TelaUltimasVendas;
        public static Func<string, string, bool, string, bool, RetornoPedeObjeto> REFERENCIA_PedeStringR;
        public static Action REFERENCIA_ModoTreinamentoEntrar;
        public static Action REFERENCIA_ModoTreinamentoSair;
        public static Action<Exception, bool> REFERENCIA_GravarErroExibirTela;
        public static Action<Exception> REFERENCIA_GravarErroExibirTela2;
        public static Action REFERENCIA_FechaTelaProcesso;
        public static Action<int, int, string, List<Draberix.Solus.Prod>, bool> REFERENCIA_ImpRemotaCancelaVenda;
        public static Action<string, string, string> REFERENCIA_SetaGridHoraOperVenda;
        public static Action REFERENCIA_LimpaGridHoraOperVenda;
        public static Action<int, bool, bool, bool> REFERENCIA_AtualizaGridVolumeSubtotal;
        public static Action REFERENCIA_AtualizaVendaUI;
        public static Action REFERENCIA_PedeVendedor;
        public static Action<string> REFERENCIA_SetaVendedor_UI;
        public static Action<string> REFERENCIA_SetaCliente_UI;
        public static Func<bool, bool, bool> REFERENCIA_IdentificaConsumidor;
        #endregion "Referências para os métodos Windows"

        #region "Properties"

        /// <summary>
        /// The methods below read these registers and device controllers without null checks. The
        /// only checks are on OperadorCaixa, in the map and Z paths, and on Pdv, inside CriaArq105.
        /// </summary>
        public static CadEmpresa Empresa { get; set; }
        public static CadPdv Pdv { get; set; }
        public static CadTeclado Teclado { get; set; }
        public static CadOperadorCaixa OperadorCaixa { get; set; }
        public static CadTef Tef { get; set; }
        public static bool TecladoBloqueado { get; set; } = false;
        public static List<cad_justiicativas_cancelamento> cad_justficativa_cancelamento { get; set; }
        public static ParamPdv Parametros { get; set; }
        public static List<cad_forma_pgto> FormasPagto { get; set; }
        public static List<cad_forma_cond_pgto> FormaCondPagto { get; set; }
        public static List<cad_cond_pgto> CondPagto { get; set; }
        public static List<cad_cond_pgto_parcela> CondPagtoParcelas { get; set; }
        public static List<cad_administradora> Administradoras { get; set; }
        public static DataTable ObjSimulacaoPgto { get; set; }
        public static AberturaCaixa AberturaCx { get; set; }
        /// <summary>
        /// Holds the current sale. CupomAberto reads its item list and caches the printer's
        /// open-coupon answer in its CupomFAberto flag.
        /// </summary>
        public static BsVenda VendaPdv { get; set; }
        public static List<Draberix.Automacao.Dual.TextoDual> ListImpDual { get; set; }
        public static bsNfce NFCEBLO { get; set; }
        public static bsSat SATBLO { get; set; }
        public static BsEcf ECFBLO { get; set; }
        public static BsLeitor LEITORBLO { get; set; }
        public static BsBalanca BALANCABLO { get; set; }
        public static BsDual DUALBLO { get; set; }
        public static BsTeclado TECBLO { get; set; }
        public static BsTef TEFBLO { get; set; }
        public static PDV_DAO PDVDAO { get; set; }
        public static int IdFormaTef { get; set; }
        public static long TeclaForma { get; set; }
        public static int itens_auxiliares_apos_geradores { get; set; }
        #endregion Properties

        #region Métodos Windows

        /// <summary>
        /// These are public mutable defaults: 3 and 2 decimal places and the EXATO_PARA_TODOS rule.
        /// Any caller can replace them.
        /// </summary>
        public static int SYS_NUM_DEC_QTDE = 3;
        public static int SYS_NUM_DEC_VLR = 2;
        public static Draberix.Solus.GB.EnmIAT_SYS SYS_REGRA_IAT = Draberix.Solus.GB.EnmIAT_SYS.EXATO_PARA_TODOS;
        public static void Repaint()
        {
            REFERENCIA_Repaint();
        }

        /// <summary>
        /// Returns whatever text the hook produces. This wrapper does not enforce
        /// qtdMinimaCaracteres itself, so the assigned screen has to.
        /// </summary>
        public static string ExibirTelaJustificativaCancelamento(int qtdMinimaCaracteres, string titulo)
        {
            return REFERENCIA_ExibirTelaJustificativaCancelamento(qtdMinimaCaracteres, titulo);
        }
        
        /// <summary>
        /// Overloads with the same name reach different hooks: this one uses
        /// REFERENCIA_ExibirTelaPermissaoOperador, and the one with mensagem uses
        /// REFERENCIA_ExibirTelaPermissaoOperador2. ExibirTelaPermissaoOperador3 also passes an
        /// item index.
        /// </summary>
        public static bool ExibirTelaPermissaoOperador(string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc,bool transparente)
        {
            return REFERENCIA_ExibirTelaPermissaoOperador(titulo, tipoAcesso, permiteEsc, transparente);
        }

        public static bool ExibirTelaPermissaoOperador(string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc,string mensagem,bool transparente)
        {
            return REFERENCIA_ExibirTelaPermissaoOperador2(titulo, tipoAcesso, permiteEsc, mensagem, transparente);
        }

        public static bool ExibirTelaPermissaoOperador3(int idxItem,string titulo, TipoAcessoOperador tipoAcesso, bool permiteEsc,string mensagem,bool transparente)
        {
            return REFERENCIA_ExibirTelaPermissaoOperador3(idxItem, titulo, tipoAcesso, permiteEsc, mensagem, transparente);
        }

        /// <summary>
        /// btnSimFocus defaults to true. The Z confirmation in EmitirRZ and the low-paper prompt in
        /// VerificaPapel pass false.
        /// </summary>
        public static bool ExibirTelaPergunta(string titulo, string msg, bool btnSimFocus = true)
        {
           
            return REFERENCIA_ExibirTelaPergunta(titulo, msg, btnSimFocus);
        }

        /// <summary>
        /// Custom captions and forceChooseOption go to the separate hook
        /// REFERENCIA_ExibirTelaPerguntaCustom, which must be assigned on its own even when the
        /// simple question hook already is.
        /// </summary>
        public static bool ExibirTelaPergunta(string titulo, string msg, bool btnSimFocus, string trueText, string falseText, bool forceChooseOption)
        {
            return REFERENCIA_ExibirTelaPerguntaCustom(titulo, msg, btnSimFocus, trueText, falseText, forceChooseOption);
        }

        /// <summary>
        /// Returns an int rather than a bool, so the screen can report a third outcome. The
        /// assigned screen defines what each value means.
        /// </summary>
        public static int ExibirTelaPergunta3Btn(string titulo, string msg, bool btnSimFocus, bool ExibeBtnEsc)
        {
            return REFERENCIA_ExibirTelaPergunta3Btn(titulo, msg, btnSimFocus, ExibeBtnEsc);
        }

        /// <summary>
        /// The ExibirTelaMsg overloads differ only in argument types, so C# picks the hook from the
        /// static type of the arguments. A List&lt;string&gt; reaches REFERENCIA_ExibirTelaMsg1, a
        /// List&lt;MensagemIF&gt; reaches REFERENCIA_ExibirTelaMsg6, and a title with an int, as in
        /// the calls with 81 and 86 below, reaches REFERENCIA_ExibirTelaMsg3.
        /// </summary>
        public static void ExibirTelaMsg(string titulo, List<string> msgs)
        {
            REFERENCIA_ExibirTelaMsg1(titulo, msgs);
        }

        public static void ExibirTelaMsg(int msg1, int msg2)
        {
            REFERENCIA_ExibirTelaMsg2(msg1, msg2);
        }

        public static void ExibirTelaMsg(string titulo, int msg1)
        {
            REFERENCIA_ExibirTelaMsg3(titulo, msg1);
        }

        public static void ExibirTelaMsg(string titulo, int msg1, int msg2)
        {
            REFERENCIA_ExibirTelaMsg4(titulo, msg1, msg2);
        }

        public static void ExibirTelaMsg(string titulo, string msg1, string msg2)
        {
            REFERENCIA_ExibirTelaMsg5(titulo, msg1, msg2);
        }

        public static void ExibirTelaMsg(string titulo,List<MensagemIF> erros)
        {
            REFERENCIA_ExibirTelaMsg6(titulo, erros);
        }

        public static void ExibirTelaMsg(string titulo, List<Draberix.Automacao.Dual.MensagemDual> erros)
        {
            REFERENCIA_ExibirTelaMsg7(titulo, erros);
        }

        public static void ExibirTelaMsg(string titulo, List<MensagemLTR> erros)
        {
            REFERENCIA_ExibirTelaMsg8(titulo, erros);
        }

        public static void ExibirTelaMsg(string titulo, List<MensagemTEC> erros)
        {
            REFERENCIA_ExibirTelaMsg9(titulo, erros);
        }

        public static void ExibirTelaMsg(string titulo, List<Draberix.Automacao.Balanca.MensagemBP> erros)
        {
            REFERENCIA_ExibirTelaMsg10(titulo, erros);
        }

        /// <summary>
        /// The file-send failure paths in VerificaMapaResumo and EmiteRzEcf use this overload
        /// without a title. REFERENCIA_ExibirTelaMsg11 must be assigned for those notices to
        /// appear.
        /// </summary>
        public static void ExibirTelaMsg(List<string> msgs)
        {
            REFERENCIA_ExibirTelaMsg11(msgs);
        }

        public static void ExibirTelaMsg(string titulo, List<Draberix.Automacao.SAT.MensagemSAT> erros)
        {
            REFERENCIA_ExibirTelaMsg12(titulo, erros);
        }

        public static void ExibirTelaMsg(string titulo, List<Draberix.Automacao.TEF.Classes.MensagemTEF> erros)
        {
            REFERENCIA_ExibirTelaMsgTef(titulo, erros);
        }

        /// <summary>
        /// Opens a progress screen that stays up until FechaTelaProcesso is called.
        /// VerificaMapaResumo and EmiteRzEcf also call FechaTelaProcesso after their whole map
        /// loop, so it can run again after GerarMapaResumo has already closed the screen.
        /// </summary>
        public static void ExibirTelaProcesso(string titulo, List<string> msgs)
        {
            REFERENCIA_ExibirTelaProcesso(titulo, msgs);
        }

        public static bool ExibirTelaControleSerieNfce()
        {
            return REFERENCIA_ExibirTelaControleSerieNfce();
        }

        /// <summary>
        /// The hook returns a decimal, which is boxed into the object passed by ref, so callers
        /// must unbox it as decimal. Whatever valor held before the call is discarded.
        /// </summary>
        public static void PedeValor(string titulo, ref object valor,string subTitulo,string textoSolicitacao,string mensagem)
        {
            valor = REFERENCIA_PedeValor(titulo, subTitulo, textoSolicitacao, mensagem);
        }

        public static decimal PedeValor(string titulo, int qtdCasaDecimal, NumberType nType, RoundingRule rule, string subTitulo, string textoSolicitacao, string mensagem)
        {
            return REFERENCIA_PedeValor2(titulo, qtdCasaDecimal, nType, rule, subTitulo, textoSolicitacao, mensagem);
        }

        public static decimal PedeValor(string titulo, int qtdCasaDecimal, NumberType nType, RoundingRule rule, bool permiteEsc, string subTitulo, string textoSolicitacao, string mensagem)
        {
            return REFERENCIA_PedeValor3(titulo, qtdCasaDecimal, nType, rule, permiteEsc, subTitulo, textoSolicitacao, mensagem);
        }

        /// <summary>
        /// See REFERENCIA_PedeValor4: the flags reach the hook as permiteEsc, vlrMinPermitido,
        /// permiteAlterarVlr, permiteTroco. Their order here is permiteTroco, vlrMinPermitido,
        /// permiteAlterarVlr, permiteEsc.
        /// </summary>
        public static decimal PedeValor(string titulo, int qtdCasaDecimal, NumberType nType, RoundingRule rule, bool permiteTroco, decimal vlrMinPermitido, bool permiteAlterarVlr, bool permiteEsc, string subTitulo, string textoSolicitacao, string mensagem, Boolean transparente = false)
        {
            return REFERENCIA_PedeValor4(titulo, qtdCasaDecimal, nType, rule, permiteEsc, vlrMinPermitido, permiteAlterarVlr, permiteTroco, subTitulo, textoSolicitacao, mensagem, transparente);
        }

        public static decimal PedeValor(string titulo,string subTitulo,string textoSolicitacao,string mensagem,bool transparente,decimal valor, decimal vlrMinPermitido)
        {
            return REFERENCIA_PedeValor5(titulo, subTitulo, textoSolicitacao, mensagem, transparente,valor, vlrMinPermitido);
        }

        public static bool PedeValor(ParamPedeValor paramPedeValor,string Subtitulo, int QtdDecimais)
        {
            return REFERENCIA_PedeValor6(paramPedeValor, Subtitulo, QtdDecimais);
        }

        public static int TelaUltimasVendas(ModoFrmUltimasVendas modoFrmUltimasVendas)
        {
            return REFERENCIA_TelaUltimasVendas(modoFrmUltimasVendas);
        }

        /// <summary>
        /// valor is overwritten with ValorRetorno converted by AsString even when the operator
        /// cancels. The returned DialogResult tells the caller whether to use that value. The hook
        /// receives textoSolicitacao second and permiteEsc third, which differs from this method's
        /// parameter order.
        /// </summary>
        public static bool PedeString(string titulo, ref string valor, bool permiteEsc, string textoSolicitacao, string mensagem, Boolean transparente)
        {
            RetornoPedeObjeto retornoPedeObjeto = REFERENCIA_PedeStringR(titulo, textoSolicitacao, permiteEsc, mensagem, transparente);
            valor = retornoPedeObjeto.ValorRetorno.AsString();
            return retornoPedeObjeto.DialogResult;
        }

        public static void ModoTreinamentoEntrar()
        {
            REFERENCIA_ModoTreinamentoEntrar();
        }

        public static void ModoTreinamentoSair()
        {
            REFERENCIA_ModoTreinamentoSair();
        }

        /// <summary>
        /// The overload with mostrarErroInterno uses REFERENCIA_GravarErroExibirTela. The
        /// single-argument overload, used by GeraNfp, uses REFERENCIA_GravarErroExibirTela2.
        /// </summary>
        public static void GravarErroExibirTela(Exception ex,bool mostrarErroInterno)
        {
             REFERENCIA_GravarErroExibirTela(ex, mostrarErroInterno);
        }

        public static void GravarErroExibirTela(Exception ex)
        {
            REFERENCIA_GravarErroExibirTela2(ex);
        }      

        public static void FechaTelaProcesso()
        {
            REFERENCIA_FechaTelaProcesso();
        }


        public static void ImpRemotaCancelaVenda(int cod, int codVendedor, string nomeVendedor, List<Draberix.Solus.Prod> listaProd,bool vendaDireta)
        {
            REFERENCIA_ImpRemotaCancelaVenda(cod,codVendedor,nomeVendedor,listaProd, vendaDireta);
        }

        public static void SetaGridHoraOperVenda(string textoHora, string textoOper, string textoVenda)
        {
            REFERENCIA_SetaGridHoraOperVenda(textoHora, textoOper, textoVenda);
        }

        public static void LimpaGridHoraOperVenda()
        {
            REFERENCIA_LimpaGridHoraOperVenda();
        }

        public static void AtualizaGridVolumeSubtotal(int idxITem, bool cancelado, bool desconto, bool observacao)
        {
            REFERENCIA_AtualizaGridVolumeSubtotal(idxITem,cancelado,desconto,observacao);
        }
        

        public static void AtualizaVendaUI()
        {
            REFERENCIA_AtualizaVendaUI();
        }

        public static void PedeVendedor()
        {
            REFERENCIA_PedeVendedor();
        }

        public static void SetaVendedor_UI(String nome)
        {
            REFERENCIA_SetaVendedor_UI(nome);
        }

        public static void SetaCliente_UI(String nome)
        {
            REFERENCIA_SetaCliente_UI(nome);
        }

        public static bool IdentificaConsumidor(bool exibeCpfCnpj, bool escRemoveCpf)
        {
            return REFERENCIA_IdentificaConsumidor(exibeCpfCnpj, escRemoveCpf);
        }
        #endregion Métodos Windows

        #region "Métodos"

        /// <summary>
        /// Reads the date and time of the last Z from the fiscal printer. For one specific driver
        /// type, tested with "is", the read happens only when RetornaStatus(33) answers
        /// ematECF_UJDD_Impress_o_Leitura_DD_Mf_rf_Legado. With any other answer the read is
        /// skipped. Every other driver reads directly.
        /// </summary>
        public static DateTime DataHoraUltimaRZ()
        {
            // new DateTime() equals DateTime.MinValue (01/01/0001 00:00). The method returns this
            // value both when the read is skipped and when it reports errors, so the value alone
            // cannot tell the two cases apart.
            DateTime dataHoraRz = new DateTime();

            if (ECFBLO.It_ecf is Draberix.Automacao.ECF.Epson.EPTMT81F )
            {
                if (ECFBLO.It_ecf.RetornaStatus(33).Retorno.Codigo == Retorno.ematECF_UJDD_Impress_o_Leitura_DD_Mf_rf_Legado)
                {
                    RetornoIF rtn = ECFBLO.It_ecf.LeDataHoraReducaoZ(out dataHoraRz);
                    // Any entry in Erros counts as failure, whatever the return code. The errors
                    // are handed to FNC.GravaLogInfo and nothing is shown to the operator.
                    if (rtn.Erros.Count > 0)
                    {
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.LeDataHoraReducaoZ()", rtn.Erros);
                        return new DateTime();
                    }
                }
            }
            else
            {
                RetornoIF rtn = ECFBLO.It_ecf.LeDataHoraReducaoZ(out dataHoraRz);
                if (rtn.Erros.Count > 0)
                {
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.LeDataHoraReducaoZ()", rtn.Erros);
                    return new DateTime();
                }
            }
            
            return dataHoraRz;
        }

        /// <summary>
        /// Returns true without touching the printer when Pdv.UsaEcf is false, so terminals without
        /// an ECF always pass. With an ECF it succeeds only on the exact permitted code for
        /// readings of the fiscal memory status.
        /// </summary>
        public static bool VerificaStatusLeituraEcf()
        {
            bool retorno = true;
            if (Pdv.UsaEcf)
            {
                RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Permitido_Realizar_Leituras_da_MF);
                retorno = (ret.Retorno.Codigo == Retorno.ematECF_Permitido_Realizar_Leituras_da_MF);
                if (retorno == false)
                {
                    // On failure the raw status is first converted to the standard error form, so
                    // ret.Erros carries messages the screen can show.
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                    if (Pdv.UsaTecladoReduzido)
                    {
                        // The reduced keyboard gets its ECF signal before the message screen
                        // opens, so both devices report the failure.
                        TECBLO.MsgECF();
                    }
                    // Only a converted code of 0 is sent to the log, while the message screen
                    // opens on every failure.
                    if (ret.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(27)", ret.Erros);
                    ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Same shape as VerificaStatusLeituraEcf, but it asks whether readings are allowed inside
        /// a fiscal document and succeeds only on the matching permitted code.
        /// </summary>
        public static bool VerificaStatusLeituraDocEcf()
        {
            bool retorno = true;
            if (Pdv.UsaEcf)
            {
                RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Permitido_Realizar_Leituras_em_Documento_Fiscal);
                retorno = (ret.Retorno.Codigo == Retorno.ematECF_Permitido_Realizar_Leituras_em_Documento_Fiscal);
                if (retorno == false)
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.MsgECF();
                    }
                    if (ret.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(28)", ret.Erros);
                    ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Passes the raw status number 35 rather than an enum member, and succeeds only when the
        /// answer is ematECF_Permitido_Realizar_Leitura_X. The ref overload below asks through
        /// stsECF_Permitido_Realizar_Leitura_X and compares against the same success code.
        /// </summary>
        public static bool VerificaStatusImpLeituraEcf()
        {
            bool retorno = true;
            if (Pdv.UsaEcf)
            {
                RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(35);
                retorno = (ret.Retorno.Codigo == Retorno.ematECF_Permitido_Realizar_Leitura_X);
                if (retorno == false)
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.MsgECF();
                    }
                    if (ret.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(35)", ret.Erros);
                    ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Shows no screen. Each converted error message is appended to msg followed by a newline,
        /// and anything msg already held is kept. Example: msg starts empty and errors "A" and "B"
        /// come back, so msg ends as "A\nB\n".
        /// </summary>
        public static bool VerificaStatusImpLeituraEcf(ref string msg)
        {
            bool retorno = true;

            if (Pdv.UsaEcf)
            {
                RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Permitido_Realizar_Leitura_X);
                retorno = (ret.Retorno.Codigo == Retorno.ematECF_Permitido_Realizar_Leitura_X);
                if (retorno == false)
                {
                    // Here the keyboard signal is sent before conversion, and the log call at the
                    // end runs on every failure, not only when the code is 0.
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.MsgECF();
                    }
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                    foreach (MensagemIF ifs in ret.Erros)
                    {
                        msg = msg + ifs.Mensagem + "\n";
                    }
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(29)", ret.Erros);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Unlike the other checks, retorno starts false, so a terminal without an ECF gets false
        /// here. This check also never sends the reduced-keyboard signal.
        /// </summary>
        public static bool VerificaStatusImpDocEcf()
        {
            bool retorno = false;
            if (Pdv.UsaEcf)
            {
                RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Permitido_Imprimir_Documento_Fiscal);
                retorno = (ret.Retorno.Codigo == Retorno.ematECF_Permitido_Imprimir_Documento_Fiscal);
                if (retorno == false)
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                    if (ret.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(30)", ret.Erros);
                    ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Answers whether a coupon is open. It uses one of two printer queries, or the cached
        /// VendaPdv.CupomFAberto flag, depending on Pdv.UsaEcf, the sale's item count,
        /// Status.EmProcessoCnf and the cnf argument.
        /// </summary>
        public static bool CupomAberto(bool cnf = false)
        {
            bool retorno = false;
            // The first branch needs an ECF, an empty sale, no CNF process in progress and cnf
            // false. It is the only branch that asks the printer the general open-coupon question.
            if (Pdv.UsaEcf && ((VendaPdv.listaProd.Count == 0) && (Status.EmProcessoCnf == false && cnf == false)))
            {
                RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Verifica_Cupom_Aberto);
                // A code of 0 is the failed query. It is converted and logged, retorno stays
                // false, and the cached flag keeps its previous value.
                if (ret.Retorno.Codigo != 0)
                {
                    // Any nonzero code counts as open unless it is exactly the "nothing open"
                    // constant. The answer is cached in VendaPdv.CupomFAberto for the third branch
                    // to reuse.
                    retorno = !(ret.Retorno.Codigo == Retorno.ematECF_Nao_possui_cupom_Fiscal_nao_fiscal_ou_Not_Faiscal_Home_aberto);
                    VendaPdv.CupomFAberto = retorno;
                }
                else
                {
                    ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(22)", ret.Erros);
                }
            }
            else if(Pdv.UsaEcf && (Status.EmProcessoCnf || cnf))
            {
                // Reached when cnf is true or a CNF process is active, even if the sale already
                // has items. retorno is true whenever the code differs from
                // ematECF_Cupom_fiscal_nao_fiscal_ou_CCD_CONF_aberto and is cached before the
                // code-0 log.
                RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Verifica_Cupom_Cnf_Aberto);
                retorno = !(ret.Retorno.Codigo == Retorno.ematECF_Cupom_fiscal_nao_fiscal_ou_CCD_CONF_aberto);
                VendaPdv.CupomFAberto = retorno;

                if (ret.Retorno.Codigo == 0)
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(23)", ret.Erros);
            }
            else
                retorno = VendaPdv.CupomFAberto;

            return retorno;
        }

        /// <summary>
        /// Leads the operator through emitting a Z. The choice of path depends on whether
        /// fiscal-memory readings are allowed, on the date/time-mark status compared with 266, and
        /// on modoRzPendente. Each path involves confirmation prompts, a paper check and
        /// EmiteRzEcf.
        /// </summary>
        public static bool EmitirRZ(bool modoRzPendente)
        {
            bool retorno = true;
            // First gate. If fiscal-memory readings are not permitted, the final else branch shows
            // the converted errors and the method still returns true, because retorno is never
            // changed there.
            RetornoIF status = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Permitido_Realizar_Leituras_da_MF);

            if (status.Retorno.Codigo == Retorno.ematECF_Permitido_Realizar_Leituras_da_MF)
            {
                RetornoIF marcaECF = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Data_Hora_Marco_ECF);
                // controleData compares the date/time-mark status with the literal 266. A code of
                // 0 is the failed query: it is only logged, and the method returns true.
                bool controleData = (marcaECF.Retorno.Codigo == 266);
                if (marcaECF.Retorno.Codigo == 0)
                {
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(11)", marcaECF.Erros);
                }
                else
                {
                    if (controleData)
                    {
                        // With controleData set and modoRzPendente false, the operator confirms,
                        // paper is checked and EmiteRzEcf runs. Its result is not stored, so
                        // retorno stays true on this path. With modoRzPendente true nothing is
                        // done and true is returned.
                        if (!modoRzPendente)
                        {
                            // Second gate, on whether the Z itself may be emitted. Any other
                            // answer shows status.Retorno.Mensagem rather than the error list.
                            status = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Permitido_Emissao_Reducao_Z);
                            if (status.Retorno.Codigo == Retorno.ematECF_Permitido_Emitir_a_Reducao_Z)
                            {
                                if (Pdv.UsaTecladoReduzido)
                                    TECBLO.MsgConfirmacao();

                                if (ExibirTelaPergunta(MSG_TITULO_PDV, "Ao emitir a redução Z o ECF ficará inoperante até às 23:59 desta data. " +
                                                       Environment.NewLine + "Deseja realmente prosseguir?", false))
                                {
                                    if (VerificaPapel())
                                    {
                                        EmiteRzEcf();
                                    }
                                }
                            }
                            else
                            {
                                if (Pdv.UsaTecladoReduzido)
                                {
                                    TECBLO.MsgECF();
                                }
                                if (status.Retorno.Codigo == 0)
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(36)", status.Erros);
                                ExibirTelaMsg(MSG_TITULO_ECF, new List<string> { status.Retorno.Mensagem });
                            }
                        }
                    }
                    else
                    {
                        // Any nonzero code other than 266 leads here. The prompt text comes from
                        // message 28, and any open document is cancelled through
                        // FNC.CancelaDocAberto before the question. On this path the result of
                        // EmiteRzEcf becomes the return value.
                        string msg = BsMsg.RetornaMensagem(28);
                        if (Pdv.UsaTecladoReduzido)
                        {
                            TECBLO.LimpaDisplay();
                            TECBLO.MsgConfirmacao();
                        }
                        FNC.CancelaDocAberto(true, false, false);
                        if (ExibirTelaPergunta(MSG_TITULO_ECF, msg, true))
                        {
                            if (VerificaPapel())
                            {
                                retorno = EmiteRzEcf();
                            }
                            else
                            {
                                // Declining the low-paper prompt makes retorno false, and so does
                                // declining the main question below.
                                retorno = false;
                            }
                            // Status.ReducaoZVerificada is set only in pending mode and only after
                            // a successful emission. A declined or failed Z leaves the flag
                            // untouched.
                            if (modoRzPendente && retorno)
                            {
                                Status.ReducaoZVerificada = true;
                            }
                        }
                        else
                            retorno = false;
                    }
                }
            }
            else
            {
                if (Pdv.UsaTecladoReduzido)
                {
                    TECBLO.MsgECF();
                }
                status = ECF.ConverteRetornoStatusEmRetornoPadrao(status);
                if (status.Retorno.Codigo == 0)
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(29)", status.Erros);
                ExibirTelaMsg(MSG_TITULO_ECF, status.Erros);
            }
            return retorno;
        }

        /// <summary>
        /// Returns true when the paper status equals ematECF_Com_Papel_Para_Impressao. Otherwise
        /// the operator is asked, with btnSimFocus false, and that answer is returned. A failed
        /// query (code 0) also differs from the success code, so it too leads to the prompt, and it
        /// is logged afterwards.
        /// </summary>
        private static bool VerificaPapel()
        {
            bool retorno = true;
            RetornoIF status = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Com_Papel_Para_Impressao);
            bool comPapel = (status.Retorno.Codigo == Retorno.ematECF_Com_Papel_Para_Impressao);
            if (!comPapel)
            {
                if (Pdv.UsaTecladoReduzido)
                {
                    TECBLO.MsgConfirmacao();
                }
                retorno = ExibirTelaPergunta(MSG_TITULO_PDV, "Impressora com pouco papel!\nDeseja prosseguir?", false);
            }
            if (status.Retorno.Codigo == 0)
                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(13)", status.Erros);

            return retorno;
        }

        /// <summary>
        /// Reports a pending Z only when the date/time-mark status answers
        /// ematECF_Comando_inválido_ou_não_suportado_pelo_modelo, and in that case it shows the
        /// converted errors. Any other answer returns false, and so does an exception, which goes
        /// to FNC.TratarErro.
        /// </summary>
        public static bool verificaRZPendente()
        {
            RetornoIF retorno = new RetornoIF();
            bool rzPendente = false;

            try
            {

                retorno = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Data_Hora_Marco_ECF);
                if (retorno.Retorno.Codigo == Retorno.ematECF_Comando_inválido_ou_não_suportado_pelo_modelo)
                {
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.MsgECF();
                    }
                    retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
                    ExibirTelaMsg(MSG_TITULO_ECF, retorno.Erros);
                    rzPendente = true;

                }
                if (retorno.Retorno.Codigo == 0)
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(11)", retorno.Erros);
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }
            return rzPendente;
        }

        /// <summary>
        /// Copies a mapa resumo read from the printer into an Arquivo105. The file has a header
        /// (RZ), counters (RzContadores), named counters (RzCons, RzCrgs) and per-rate totalizers
        /// (RzTotalizadores), and every insert and alter stamp is dhemissao. Each section has its
        /// own try, so an exception in one goes to FNC.TratarErro while the others still run. The
        /// object is returned even when only partly filled.
        /// </summary>
        public static Arquivo105 CriaArq105(MapaResumoIF mp, DateTime dhemissao, int idOperCx)
        {
            Arquivo105 arq105 = new Arquivo105();

            try
            {
                arq105.RZ = new ArqPdvRz();
                // VersaoPdv is copied from AssFileVersion, which must already be set for the
                // header to carry a version.
                arq105.RZ.VersaoPdv = AssFileVersion;

                // Pdv is tested for null here. Without a loaded terminal, CodPDV and NumSerieEcf
                // stay unset and the rest of the header is still filled.
                if (Pdv != null)
                {
                    arq105.RZ.CodPDV = Pdv.CodPdv.AsString().Trim();
                    arq105.RZ.NumSerieEcf = Pdv.NumSerieEcf;
                }

                // Dates are stored as strings through ToShortDateTimeString and ToShortDateString.
                // GravarTabelasRz converts them back with ToDateTime, so these formats must
                // round-trip.
                arq105.RZ.DataHoraEmissao = dhemissao.ToShortDateTimeString();
                arq105.RZ.IdOperadorCaixa = idOperCx;
                arq105.RZ.DataMovto = mp.DataMovimentoDiaFiscal.ToShortDateString();
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }

            try
            {
                // The fiscal totals, and the non-fiscal discount, increase and cancel values read
                // in the same block, are copied only when TotalizadoresFiscais exists. VlrIofTotal
                // is set to 0 in this block.
                if (mp.TotalizadoresFiscais != null)
                {
                    arq105.RZ.VlrGTi = mp.TotalizadoresFiscais.VlrGrandeTotalInicial;
                    arq105.RZ.VlrGTf = mp.TotalizadoresFiscais.VlrGrandeTotalAtual;
                    arq105.RZ.VlrVendaBruto = mp.TotalizadoresFiscais.VlrVendaBruta;
                    arq105.RZ.VlrVendaLiquido = mp.TotalizadoresFiscais.VlrVendaLiquida;
                    arq105.RZ.VlrIcmsCanc = mp.TotalizadoresFiscais.VlrCancelamentoIcms;
                    arq105.RZ.VlrIcmsDesconto = mp.TotalizadoresFiscais.VlrDescontoIcms;
                    arq105.RZ.VlrIcmsAcrescimo = mp.TotalizadoresFiscais.VlrAcrescimoIcms;
                    arq105.RZ.VlrIcmsTotal = mp.TotalizadoresFiscais.VlrTotalIcms;
                    arq105.RZ.VlrIcmsTotalTributado = mp.TotalizadoresFiscais.VlrIcmsTributado;
                    arq105.RZ.VlrIssqnCanc = mp.TotalizadoresFiscais.VlrCancelamentoIssqn;
                    arq105.RZ.VlrIssqnDesconto = mp.TotalizadoresFiscais.VlrDescontoIssqn;
                    arq105.RZ.VlrIssqnAcrescimo = mp.TotalizadoresFiscais.VlrAcrescimoIssqn;
                    arq105.RZ.VlrIssqnTotal = mp.TotalizadoresFiscais.VlrTotalIssqn;
                    arq105.RZ.VlrIssqnTotalTributado = mp.TotalizadoresFiscais.VlrIssqnTributado;
                    arq105.RZ.VlrOpnfDesconto = mp.TotalizadoresNaoFiscais.DescontoNaoFiscal;
                    arq105.RZ.VlrOpnfAcrescimo = mp.TotalizadoresNaoFiscais.AcrescimoNaoFiscal;
                    arq105.RZ.VlrOpnfCanc = mp.TotalizadoresNaoFiscais.CancelamentoNaoFiscal;
                    arq105.RZ.VlrIofTotal = 0M;
                }
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }

            try
            {
                if (mp.TotalizadoresNaoFiscais != null)
                {
                    // VlrOpnfTotal is the plain sum of the twenty non-fiscal totalizers T01 to
                    // T20. Example: T01 = 10.00, T02 = 5.50 and the rest 0 give 15.50. The insert
                    // and alter stamps are set after the if, so they are filled even without
                    // non-fiscal totals.
                    arq105.RZ.VlrOpnfTotal = mp.TotalizadoresNaoFiscais.T01.Valor + mp.TotalizadoresNaoFiscais.T02.Valor +
                        mp.TotalizadoresNaoFiscais.T03.Valor + mp.TotalizadoresNaoFiscais.T04.Valor + mp.TotalizadoresNaoFiscais.T05.Valor +
                        mp.TotalizadoresNaoFiscais.T06.Valor + mp.TotalizadoresNaoFiscais.T07.Valor + mp.TotalizadoresNaoFiscais.T08.Valor +
                        mp.TotalizadoresNaoFiscais.T09.Valor + mp.TotalizadoresNaoFiscais.T10.Valor + mp.TotalizadoresNaoFiscais.T11.Valor +
                        mp.TotalizadoresNaoFiscais.T12.Valor + mp.TotalizadoresNaoFiscais.T13.Valor + mp.TotalizadoresNaoFiscais.T14.Valor +
                        mp.TotalizadoresNaoFiscais.T15.Valor + mp.TotalizadoresNaoFiscais.T16.Valor + mp.TotalizadoresNaoFiscais.T17.Valor +
                        mp.TotalizadoresNaoFiscais.T18.Valor + mp.TotalizadoresNaoFiscais.T19.Valor + mp.TotalizadoresNaoFiscais.T20.Valor;
                }
                arq105.RZ.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                arq105.RZ.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }
            try
            {
                // RzContadores is created before the null test on mp.Contadores, so it always
                // exists. RzCons and RzCrgs are created only inside that test.
                arq105.RzContadores = new ArqPdvRzContador();
                if (mp.Contadores != null)
                {
                    arq105.RzContadores.Crz = mp.Contadores.CRZ;
                    arq105.RzContadores.CrzRestante = mp.Contadores.CRZ_Restante;
                    arq105.RzContadores.Cro = mp.Contadores.CRO;
                    arq105.RzContadores.CooInicio = mp.Contadores.COOi;
                    arq105.RzContadores.CooFinal = mp.Contadores.COO;
                    arq105.RzContadores.Cfc = mp.Contadores.CFC;
                    arq105.RzContadores.Cvc = mp.Contadores.CVC;
                    arq105.RzContadores.Gnf = mp.Contadores.GNF;
                    arq105.RzContadores.Grg = mp.Contadores.GRG;
                    arq105.RzContadores.Nfc = mp.Contadores.NFC;
                    arq105.RzContadores.Cnc = mp.Contadores.CNC;
                    arq105.RzContadores.Ccf = mp.Contadores.CCF;
                    arq105.RzContadores.Cfd = mp.Contadores.CFD;
                    arq105.RzContadores.Cbp = mp.Contadores.CBP;
                    arq105.RzContadores.Cmv = mp.Contadores.CMV;
                    arq105.RzContadores.Cbc = mp.Contadores.CBC;
                    arq105.RzContadores.Ncn = mp.Contadores.NCN;
                    arq105.RzContadores.Cdc = mp.Contadores.CDC;
                    arq105.RzContadores.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    arq105.RzContadores.DataHoraInsercao = dhemissao.ToShortDateTimeString();

                    // The named counters CON.T01 to T20 are copied in slot order. An entry is kept
                    // only when its trimmed name is not empty, so unused slots drop out and the
                    // list holds between 0 and 20 items.
                    arq105.RzCons = new List<ArqPdvRzCon>();
                    try
                    {
                        if (mp.Contadores.CON != null)
                        {
                            ArqPdvRzCon rzCon1 = new ArqPdvRzCon();
                            // AsString followed by Trim means a name made only of blanks counts as
                            // empty and is left out by the test below.
                            rzCon1.Nome = mp.Contadores.CON.T01.Nome.AsString().Trim();
                            rzCon1.Contador = mp.Contadores.CON.T01.Ceo;
                            rzCon1.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon1.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon1.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon1);
                            }
                            ArqPdvRzCon rzCon2 = new ArqPdvRzCon();
                            rzCon2.Nome = mp.Contadores.CON.T02.Nome.AsString().Trim();
                            rzCon2.Contador = mp.Contadores.CON.T02.Ceo;
                            rzCon2.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon2.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon2.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon2);
                            }
                            ArqPdvRzCon rzCon3 = new ArqPdvRzCon();
                            rzCon3.Nome = mp.Contadores.CON.T03.Nome.AsString().Trim();
                            rzCon3.Contador = mp.Contadores.CON.T03.Ceo;
                            rzCon3.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon3.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon3.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon3);
                            }
                            ArqPdvRzCon rzCon4 = new ArqPdvRzCon();
                            rzCon4.Nome = mp.Contadores.CON.T04.Nome.AsString().Trim();
                            rzCon4.Contador = mp.Contadores.CON.T04.Ceo;
                            rzCon4.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon4.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon4.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon4);
                            }
                            ArqPdvRzCon rzCon5 = new ArqPdvRzCon();
                            rzCon5.Nome = mp.Contadores.CON.T05.Nome.AsString().Trim();
                            rzCon5.Contador = mp.Contadores.CON.T05.Ceo;
                            rzCon5.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon5.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon5.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon5);
                            }
                            ArqPdvRzCon rzCon6 = new ArqPdvRzCon();
                            rzCon6.Nome = mp.Contadores.CON.T06.Nome.AsString().Trim();
                            rzCon6.Contador = mp.Contadores.CON.T06.Ceo;
                            rzCon6.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon6.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon6.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon6);
                            }
                            ArqPdvRzCon rzCon7 = new ArqPdvRzCon();
                            rzCon7.Nome = mp.Contadores.CON.T07.Nome.AsString().Trim();
                            rzCon7.Contador = mp.Contadores.CON.T07.Ceo;
                            rzCon7.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon7.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon7.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon7);
                            }
                            ArqPdvRzCon rzCon8 = new ArqPdvRzCon();
                            rzCon8.Nome = mp.Contadores.CON.T08.Nome.AsString().Trim();
                            rzCon8.Contador = mp.Contadores.CON.T08.Ceo;
                            rzCon8.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon8.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon8.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon8);
                            }
                            ArqPdvRzCon rzCon9 = new ArqPdvRzCon();
                            rzCon9.Nome = mp.Contadores.CON.T09.Nome.AsString().Trim();
                            rzCon9.Contador = mp.Contadores.CON.T09.Ceo;
                            rzCon9.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon9.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon9.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon9);
                            }
                            ArqPdvRzCon rzCon10 = new ArqPdvRzCon();
                            rzCon10.Nome = mp.Contadores.CON.T10.Nome.AsString().Trim();
                            rzCon10.Contador = mp.Contadores.CON.T10.Ceo;
                            rzCon10.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon10.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon10.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon10);
                            }
                            ArqPdvRzCon rzCon11 = new ArqPdvRzCon();
                            rzCon11.Nome = mp.Contadores.CON.T11.Nome.AsString().Trim();
                            rzCon11.Contador = mp.Contadores.CON.T11.Ceo;
                            rzCon11.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon11.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon11.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon11);
                            }
                            ArqPdvRzCon rzCon12 = new ArqPdvRzCon();
                            rzCon12.Nome = mp.Contadores.CON.T12.Nome.AsString().Trim();
                            rzCon12.Contador = mp.Contadores.CON.T12.Ceo;
                            rzCon12.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon12.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon12.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon12);
                            }
                            ArqPdvRzCon rzCon13 = new ArqPdvRzCon();
                            rzCon13.Nome = mp.Contadores.CON.T13.Nome.AsString().Trim();
                            rzCon13.Contador = mp.Contadores.CON.T13.Ceo;
                            rzCon13.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon13.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon13.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon13);
                            }
                            ArqPdvRzCon rzCon14 = new ArqPdvRzCon();
                            rzCon14.Nome = mp.Contadores.CON.T14.Nome.AsString().Trim();
                            rzCon14.Contador = mp.Contadores.CON.T14.Ceo;
                            rzCon14.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon14.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon14.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon14);
                            }
                            ArqPdvRzCon rzCon15 = new ArqPdvRzCon();
                            rzCon15.Nome = mp.Contadores.CON.T15.Nome.AsString().Trim();
                            rzCon15.Contador = mp.Contadores.CON.T15.Ceo;
                            rzCon15.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon15.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon15.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon15);
                            }
                            ArqPdvRzCon rzCon16 = new ArqPdvRzCon();
                            rzCon16.Nome = mp.Contadores.CON.T16.Nome.AsString().Trim();
                            rzCon16.Contador = mp.Contadores.CON.T16.Ceo;
                            rzCon16.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon16.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon16.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon16);
                            }
                            ArqPdvRzCon rzCon17 = new ArqPdvRzCon();
                            rzCon17.Nome = mp.Contadores.CON.T17.Nome.AsString().Trim();
                            rzCon17.Contador = mp.Contadores.CON.T17.Ceo;
                            rzCon17.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon17.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon17.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon17);
                            }
                            ArqPdvRzCon rzCon18 = new ArqPdvRzCon();
                            rzCon18.Nome = mp.Contadores.CON.T18.Nome.AsString().Trim();
                            rzCon18.Contador = mp.Contadores.CON.T18.Ceo;
                            rzCon18.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon18.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon18.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon18);
                            }
                            ArqPdvRzCon rzCon19 = new ArqPdvRzCon();
                            rzCon19.Nome = mp.Contadores.CON.T19.Nome.AsString().Trim();
                            rzCon19.Contador = mp.Contadores.CON.T19.Ceo;
                            rzCon19.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon19.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon19.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon19);
                            }
                            ArqPdvRzCon rzCon20 = new ArqPdvRzCon();
                            rzCon20.Nome = mp.Contadores.CON.T20.Nome.AsString().Trim();
                            rzCon20.Contador = mp.Contadores.CON.T20.Ceo;
                            rzCon20.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCon20.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCon20.Nome) == false)
                            {
                                arq105.RzCons.Add(rzCon20);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        FNC.TratarErro(ex);
                    }
                    // The CRG entries R01 to R20 follow the same rule: each carries its CER value
                    // and is kept only with a non-empty trimmed name. This inner try is separate,
                    // so a failure here leaves RzCons as already built.
                    arq105.RzCrgs = new List<ArqPdvRzCrg>();
                    try
                    {
                        if (mp.Contadores.CRG != null)
                        {

                            ArqPdvRzCrg rzCRG1 = new ArqPdvRzCrg();
                            rzCRG1.Nome = mp.Contadores.CRG.R01.Nome.AsString().Trim();
                            rzCRG1.CER = mp.Contadores.CRG.R01.CER;
                            rzCRG1.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG1.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG1.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG1);
                            }
                            ArqPdvRzCrg rzCRG2 = new ArqPdvRzCrg();
                            rzCRG2.Nome = mp.Contadores.CRG.R02.Nome.AsString().Trim();
                            rzCRG2.CER = mp.Contadores.CRG.R02.CER;
                            rzCRG2.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG2.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG2.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG2);
                            }
                            ArqPdvRzCrg rzCRG3 = new ArqPdvRzCrg();
                            rzCRG3.Nome = mp.Contadores.CRG.R03.Nome.AsString().Trim();
                            rzCRG3.CER = mp.Contadores.CRG.R03.CER;
                            rzCRG3.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG3.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG3.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG3);
                            }
                            ArqPdvRzCrg rzCRG4 = new ArqPdvRzCrg();
                            rzCRG4.Nome = mp.Contadores.CRG.R04.Nome.AsString().Trim();
                            rzCRG4.CER = mp.Contadores.CRG.R04.CER;
                            rzCRG4.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG4.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG4.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG4);
                            }
                            ArqPdvRzCrg rzCRG5 = new ArqPdvRzCrg();
                            rzCRG5.Nome = mp.Contadores.CRG.R05.Nome.AsString().Trim();
                            rzCRG5.CER = mp.Contadores.CRG.R05.CER;
                            rzCRG5.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG5.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG5.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG5);
                            }
                            ArqPdvRzCrg rzCRG6 = new ArqPdvRzCrg();
                            rzCRG6.Nome = mp.Contadores.CRG.R06.Nome.AsString().Trim();
                            rzCRG6.CER = mp.Contadores.CRG.R06.CER;
                            rzCRG6.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG6.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG6.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG6);
                            }
                            ArqPdvRzCrg rzCRG7 = new ArqPdvRzCrg();
                            rzCRG7.Nome = mp.Contadores.CRG.R07.Nome.AsString().Trim();
                            rzCRG7.CER = mp.Contadores.CRG.R07.CER;
                            rzCRG7.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG7.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG7.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG7);
                            }
                            ArqPdvRzCrg rzCRG8 = new ArqPdvRzCrg();
                            rzCRG8.Nome = mp.Contadores.CRG.R08.Nome.AsString().Trim();
                            rzCRG8.CER = mp.Contadores.CRG.R08.CER;
                            rzCRG8.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG8.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG8.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG8);
                            }
                            ArqPdvRzCrg rzCRG9 = new ArqPdvRzCrg();
                            rzCRG9.Nome = mp.Contadores.CRG.R09.Nome.AsString().Trim();
                            rzCRG9.CER = mp.Contadores.CRG.R09.CER;
                            rzCRG9.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG9.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG9.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG9);
                            }
                            ArqPdvRzCrg rzCRG10 = new ArqPdvRzCrg();
                            rzCRG10.Nome = mp.Contadores.CRG.R10.Nome.AsString().Trim();
                            rzCRG10.CER = mp.Contadores.CRG.R10.CER;
                            rzCRG10.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG10.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG10.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG10);
                            }
                            ArqPdvRzCrg rzCRG11 = new ArqPdvRzCrg();
                            rzCRG11.Nome = mp.Contadores.CRG.R11.Nome.AsString().Trim();
                            rzCRG11.CER = mp.Contadores.CRG.R11.CER;
                            rzCRG11.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG11.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG11.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG11);
                            }
                            ArqPdvRzCrg rzCRG12 = new ArqPdvRzCrg();
                            rzCRG12.Nome = mp.Contadores.CRG.R12.Nome.AsString().Trim();
                            rzCRG12.CER = mp.Contadores.CRG.R12.CER;
                            rzCRG12.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG12.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG12.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG12);
                            }
                            ArqPdvRzCrg rzCRG13 = new ArqPdvRzCrg();
                            rzCRG13.Nome = mp.Contadores.CRG.R13.Nome.AsString().Trim();
                            rzCRG13.CER = mp.Contadores.CRG.R13.CER;
                            rzCRG13.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG13.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG13.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG13);
                            }
                            ArqPdvRzCrg rzCRG14 = new ArqPdvRzCrg();
                            rzCRG14.Nome = mp.Contadores.CRG.R14.Nome.AsString().Trim();
                            rzCRG14.CER = mp.Contadores.CRG.R14.CER;
                            rzCRG14.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG14.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG14.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG14);
                            }
                            ArqPdvRzCrg rzCRG15 = new ArqPdvRzCrg();
                            rzCRG15.Nome = mp.Contadores.CRG.R15.Nome.AsString().Trim();
                            rzCRG15.CER = mp.Contadores.CRG.R15.CER;
                            rzCRG15.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG15.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG15.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG15);
                            }
                            ArqPdvRzCrg rzCRG16 = new ArqPdvRzCrg();
                            rzCRG16.Nome = mp.Contadores.CRG.R16.Nome.AsString().Trim();
                            rzCRG16.CER = mp.Contadores.CRG.R16.CER;
                            rzCRG16.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG16.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG16.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG16);
                            }
                            ArqPdvRzCrg rzCRG17 = new ArqPdvRzCrg();
                            rzCRG17.Nome = mp.Contadores.CRG.R17.Nome.AsString().Trim();
                            rzCRG17.CER = mp.Contadores.CRG.R17.CER;
                            rzCRG17.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG17.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG17.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG17);
                            }
                            ArqPdvRzCrg rzCRG18 = new ArqPdvRzCrg();
                            rzCRG18.Nome = mp.Contadores.CRG.R18.Nome.AsString().Trim();
                            rzCRG18.CER = mp.Contadores.CRG.R18.CER;
                            rzCRG18.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG18.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG18.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG18);
                            }
                            ArqPdvRzCrg rzCRG19 = new ArqPdvRzCrg();
                            rzCRG19.Nome = mp.Contadores.CRG.R19.Nome.AsString().Trim();
                            rzCRG19.CER = mp.Contadores.CRG.R19.CER;
                            rzCRG19.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG19.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG19.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG19);
                            }
                            ArqPdvRzCrg rzCRG20 = new ArqPdvRzCrg();
                            rzCRG20.Nome = mp.Contadores.CRG.R20.Nome.AsString().Trim();
                            rzCRG20.CER = mp.Contadores.CRG.R20.CER;
                            rzCRG20.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                            rzCRG20.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                            if (string.IsNullOrEmpty(rzCRG20.Nome) == false)
                            {
                                arq105.RzCrgs.Add(rzCRG20);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        FNC.TratarErro(ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }

            try
            {
                arq105.RzTotalizadores = new List<ArqPdvRzTotalizador>();
                if (mp.TotalizadoresFiscais != null)
                {
                    // tipoRD is the RoundingRule value 0. casaDecimal is the fill width of the
                    // totalizer names, not the number of decimals in the stored values.
                    RoundingRule tipoRD = 0;
                    int casaDecimal = 4;

                    // The taxed rates TI01 to TI16 are added only when their rate is above 0. The
                    // name is "T" followed by the rate passed through ToDecimalFormat(2, tipoRD)
                    // and ToNumericString and then left-filled with '0' to casaDecimal characters.
                    // Those helpers decide the exact text.
                    if (mp.TotalizadoresFiscais.Aliquotas.TI01.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi01 = new ArqPdvRzTotalizador();
                        rzTotTi01.Totalizador = "TI01";
                        rzTotTi01.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI01.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI01.VlrBaseCalculo;
                        rzTotTi01.Valor = mp.TotalizadoresFiscais.Aliquotas.TI01.VlrAcumulado;
                        rzTotTi01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi01);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI02.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi02 = new ArqPdvRzTotalizador();
                        rzTotTi02.Totalizador = "TI02";
                        rzTotTi02.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI02.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI02.VlrBaseCalculo;
                        rzTotTi02.Valor = mp.TotalizadoresFiscais.Aliquotas.TI02.VlrAcumulado;
                        rzTotTi02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi02);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI03.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi03 = new ArqPdvRzTotalizador();
                        rzTotTi03.Totalizador = "TI03";
                        rzTotTi03.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI03.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI03.VlrBaseCalculo;
                        rzTotTi03.Valor = mp.TotalizadoresFiscais.Aliquotas.TI03.VlrAcumulado;
                        rzTotTi03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi03);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI04.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi04 = new ArqPdvRzTotalizador();
                        rzTotTi04.Totalizador = "TI04";
                        rzTotTi04.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI04.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi04.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI04.VlrBaseCalculo;
                        rzTotTi04.Valor = mp.TotalizadoresFiscais.Aliquotas.TI04.VlrAcumulado;
                        rzTotTi04.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi04.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi04);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI05.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi05 = new ArqPdvRzTotalizador();
                        rzTotTi05.Totalizador = "TI05";
                        rzTotTi05.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI05.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi05.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI05.VlrBaseCalculo;
                        rzTotTi05.Valor = mp.TotalizadoresFiscais.Aliquotas.TI05.VlrAcumulado;
                        rzTotTi05.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi05.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi05);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI06.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi06 = new ArqPdvRzTotalizador();
                        rzTotTi06.Totalizador = "TI06";
                        rzTotTi06.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI06.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi06.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI06.VlrBaseCalculo;
                        rzTotTi06.Valor = mp.TotalizadoresFiscais.Aliquotas.TI06.VlrAcumulado;
                        rzTotTi06.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi06.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi06);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI07.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi07 = new ArqPdvRzTotalizador();
                        rzTotTi07.Totalizador = "TI07";
                        rzTotTi07.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI07.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi07.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI07.VlrBaseCalculo;
                        rzTotTi07.Valor = mp.TotalizadoresFiscais.Aliquotas.TI07.VlrAcumulado;
                        rzTotTi07.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi07.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi07);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI08.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi08 = new ArqPdvRzTotalizador();
                        rzTotTi08.Totalizador = "TI08";
                        rzTotTi08.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI08.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi08.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI08.VlrBaseCalculo;
                        rzTotTi08.Valor = mp.TotalizadoresFiscais.Aliquotas.TI08.VlrAcumulado;
                        rzTotTi08.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi08.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi08);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI09.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi09 = new ArqPdvRzTotalizador();
                        rzTotTi09.Totalizador = "TI09";
                        rzTotTi09.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI09.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi09.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI09.VlrBaseCalculo;
                        rzTotTi09.Valor = mp.TotalizadoresFiscais.Aliquotas.TI09.VlrAcumulado;
                        rzTotTi09.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi09.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi09);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI10.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi10 = new ArqPdvRzTotalizador();
                        rzTotTi10.Totalizador = "TI10";
                        rzTotTi10.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI10.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi10.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI10.VlrBaseCalculo;
                        rzTotTi10.Valor = mp.TotalizadoresFiscais.Aliquotas.TI10.VlrAcumulado;
                        rzTotTi10.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi10.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi10);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI11.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi11 = new ArqPdvRzTotalizador();
                        rzTotTi11.Totalizador = "TI11";
                        rzTotTi11.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI11.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi11.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI11.VlrBaseCalculo;
                        rzTotTi11.Valor = mp.TotalizadoresFiscais.Aliquotas.TI11.VlrAcumulado;
                        rzTotTi11.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi11.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi11);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI12.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi12 = new ArqPdvRzTotalizador();
                        rzTotTi12.Totalizador = "TI12";
                        rzTotTi12.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI12.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi12.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI12.VlrBaseCalculo;
                        rzTotTi12.Valor = mp.TotalizadoresFiscais.Aliquotas.TI12.VlrAcumulado;
                        rzTotTi12.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi12.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi12);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI13.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi13 = new ArqPdvRzTotalizador();
                        rzTotTi13.Totalizador = "TI13";
                        rzTotTi13.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI13.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi13.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI13.VlrBaseCalculo;
                        rzTotTi13.Valor = mp.TotalizadoresFiscais.Aliquotas.TI13.VlrAcumulado;
                        rzTotTi13.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi13.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi13);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI14.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi14 = new ArqPdvRzTotalizador();
                        rzTotTi14.Totalizador = "TI14";
                        rzTotTi14.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI14.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi14.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI14.VlrBaseCalculo;
                        rzTotTi14.Valor = mp.TotalizadoresFiscais.Aliquotas.TI14.VlrAcumulado;
                        rzTotTi14.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi14.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi14);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI15.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi15 = new ArqPdvRzTotalizador();
                        rzTotTi15.Totalizador = "TI15";
                        rzTotTi15.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI15.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi15.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI15.VlrBaseCalculo;
                        rzTotTi15.Valor = mp.TotalizadoresFiscais.Aliquotas.TI15.VlrAcumulado;
                        rzTotTi15.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi15.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi15);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TI16.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTi16 = new ArqPdvRzTotalizador();
                        rzTotTi16.Totalizador = "TI16";
                        rzTotTi16.Nome = "T" +
                            mp.TotalizadoresFiscais.Aliquotas.TI16.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTi16.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TI16.VlrBaseCalculo;
                        rzTotTi16.Valor = mp.TotalizadoresFiscais.Aliquotas.TI16.VlrAcumulado;
                        rzTotTi16.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTi16.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTi16);
                    }

                    // The FI, NI and II totalizers, three each with fixed names F1 to F3, N1 to N3
                    // and I1 to I3, are added unconditionally, even at zero. They come after every
                    // kept TI entry, so the list order is TI, F, N, I, then TS, FS, NS, IS.
                    ArqPdvRzTotalizador rzTotFi01 = new ArqPdvRzTotalizador();
                    rzTotFi01.Totalizador = "FI01";
                    rzTotFi01.Nome = "F1";
                    rzTotFi01.Valor = mp.TotalizadoresFiscais.Aliquotas.FI01.VlrAcumulado;
                    rzTotFi01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.FI01.VlrBaseCalculo;
                    rzTotFi01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotFi01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotFi02 = new ArqPdvRzTotalizador();
                    rzTotFi02.Totalizador = "FI02";
                    rzTotFi02.Nome = "F2";
                    rzTotFi02.Valor = mp.TotalizadoresFiscais.Aliquotas.FI02.VlrAcumulado;
                    rzTotFi02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.FI02.VlrBaseCalculo;
                    rzTotFi02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotFi02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotFi03 = new ArqPdvRzTotalizador();
                    rzTotFi03.Totalizador = "FI03";
                    rzTotFi03.Nome = "F3";
                    rzTotFi03.Valor = mp.TotalizadoresFiscais.Aliquotas.FI03.VlrAcumulado;
                    rzTotFi03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.FI03.VlrBaseCalculo;
                    rzTotFi03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotFi03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    arq105.RzTotalizadores.Add(rzTotFi01);
                    arq105.RzTotalizadores.Add(rzTotFi02);
                    arq105.RzTotalizadores.Add(rzTotFi03);

                    ArqPdvRzTotalizador rzTotNi01 = new ArqPdvRzTotalizador();
                    rzTotNi01.Totalizador = "NI01";
                    rzTotNi01.Nome = "N1";
                    rzTotNi01.Valor = mp.TotalizadoresFiscais.Aliquotas.NI01.VlrAcumulado;
                    rzTotNi01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.NI01.VlrBaseCalculo;
                    rzTotNi01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotNi01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotNi02 = new ArqPdvRzTotalizador();
                    rzTotNi02.Totalizador = "NI02";
                    rzTotNi02.Nome = "N2";
                    rzTotNi02.Valor = mp.TotalizadoresFiscais.Aliquotas.NI02.VlrAcumulado;
                    rzTotNi02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.NI02.VlrBaseCalculo;
                    rzTotNi02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotNi02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotNi03 = new ArqPdvRzTotalizador();
                    rzTotNi03.Totalizador = "NI03";
                    rzTotNi03.Nome = "N3";
                    rzTotNi03.Valor = mp.TotalizadoresFiscais.Aliquotas.NI03.VlrAcumulado;
                    rzTotNi03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.NI03.VlrBaseCalculo;
                    rzTotNi03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotNi03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    arq105.RzTotalizadores.Add(rzTotNi01);
                    arq105.RzTotalizadores.Add(rzTotNi02);
                    arq105.RzTotalizadores.Add(rzTotNi03);

                    ArqPdvRzTotalizador rzTotIi01 = new ArqPdvRzTotalizador();
                    rzTotIi01.Totalizador = "II01";
                    rzTotIi01.Nome = "I1";
                    rzTotIi01.Valor = mp.TotalizadoresFiscais.Aliquotas.II01.VlrAcumulado;
                    rzTotIi01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.II01.VlrBaseCalculo;
                    rzTotIi01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotIi01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotIi02 = new ArqPdvRzTotalizador();
                    rzTotIi02.Totalizador = "II02";
                    rzTotIi02.Nome = "I2";
                    rzTotIi02.Valor = mp.TotalizadoresFiscais.Aliquotas.II02.VlrAcumulado;
                    rzTotIi02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.II02.VlrBaseCalculo;
                    rzTotIi02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotIi02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotIi03 = new ArqPdvRzTotalizador();
                    rzTotIi03.Totalizador = "II03";
                    rzTotIi03.Nome = "I3";
                    rzTotIi03.Valor = mp.TotalizadoresFiscais.Aliquotas.II03.VlrAcumulado;
                    rzTotIi03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.II03.VlrBaseCalculo;
                    rzTotIi03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotIi03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    arq105.RzTotalizadores.Add(rzTotIi01);
                    arq105.RzTotalizadores.Add(rzTotIi02);
                    arq105.RzTotalizadores.Add(rzTotIi03);

                    // The rates TS01 to TS16 follow the TI rule with an "S" prefix and are kept
                    // only when their rate is above 0.
                    if (mp.TotalizadoresFiscais.Aliquotas.TS01.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs01 = new ArqPdvRzTotalizador();
                        rzTotTs01.Totalizador = "TS01";
                        rzTotTs01.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS01.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS01.VlrBaseCalculo;
                        rzTotTs01.Valor = mp.TotalizadoresFiscais.Aliquotas.TS01.VlrAcumulado;
                        rzTotTs01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs01);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS02.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs02 = new ArqPdvRzTotalizador();
                        rzTotTs02.Totalizador = "TS02";
                        rzTotTs02.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS02.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS02.VlrBaseCalculo;
                        rzTotTs02.Valor = mp.TotalizadoresFiscais.Aliquotas.TS02.VlrAcumulado;
                        rzTotTs02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs02);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS03.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs03 = new ArqPdvRzTotalizador();
                        rzTotTs03.Totalizador = "TS03";
                        rzTotTs03.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS03.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS03.VlrBaseCalculo;
                        rzTotTs03.Valor = mp.TotalizadoresFiscais.Aliquotas.TS03.VlrAcumulado;
                        rzTotTs03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs03);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS04.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs04 = new ArqPdvRzTotalizador();
                        rzTotTs04.Totalizador = "TS04";
                        rzTotTs04.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS04.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs04.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS04.VlrBaseCalculo;
                        rzTotTs04.Valor = mp.TotalizadoresFiscais.Aliquotas.TS04.VlrAcumulado;
                        rzTotTs04.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs04.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs04);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS05.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs05 = new ArqPdvRzTotalizador();
                        rzTotTs05.Totalizador = "TS05";
                        rzTotTs05.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS05.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs05.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS05.VlrBaseCalculo;
                        rzTotTs05.Valor = mp.TotalizadoresFiscais.Aliquotas.TS05.VlrAcumulado;
                        rzTotTs05.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs05.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs05);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS06.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs06 = new ArqPdvRzTotalizador();
                        rzTotTs06.Totalizador = "TS06";
                        rzTotTs06.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS06.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs06.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS06.VlrBaseCalculo;
                        rzTotTs06.Valor = mp.TotalizadoresFiscais.Aliquotas.TS06.VlrAcumulado;
                        rzTotTs06.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs06.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs06);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS07.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs07 = new ArqPdvRzTotalizador();
                        rzTotTs07.Totalizador = "TS07";
                        rzTotTs07.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS07.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs07.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS07.VlrBaseCalculo;
                        rzTotTs07.Valor = mp.TotalizadoresFiscais.Aliquotas.TS07.VlrAcumulado;
                        rzTotTs07.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs07.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs07);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS08.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs08 = new ArqPdvRzTotalizador();
                        rzTotTs08.Totalizador = "TS08";
                        rzTotTs08.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS08.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs08.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS08.VlrBaseCalculo;
                        rzTotTs08.Valor = mp.TotalizadoresFiscais.Aliquotas.TS08.VlrAcumulado;
                        rzTotTs08.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs08.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs08);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS09.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs09 = new ArqPdvRzTotalizador();
                        rzTotTs09.Totalizador = "TS09";
                        rzTotTs09.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS09.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs09.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS09.VlrBaseCalculo;
                        rzTotTs09.Valor = mp.TotalizadoresFiscais.Aliquotas.TS09.VlrAcumulado;
                        rzTotTs09.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs09.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs09);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS10.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs10 = new ArqPdvRzTotalizador();
                        rzTotTs10.Totalizador = "TS10";
                        rzTotTs10.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS10.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs10.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS10.VlrBaseCalculo;
                        rzTotTs10.Valor = mp.TotalizadoresFiscais.Aliquotas.TS10.VlrAcumulado;
                        rzTotTs10.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs10.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs10);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS11.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs11 = new ArqPdvRzTotalizador();
                        rzTotTs11.Totalizador = "TS11";
                        rzTotTs11.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS11.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs11.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS11.VlrBaseCalculo;
                        rzTotTs11.Valor = mp.TotalizadoresFiscais.Aliquotas.TS11.VlrAcumulado;
                        rzTotTs11.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs11.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs11);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS12.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs12 = new ArqPdvRzTotalizador();
                        rzTotTs12.Totalizador = "TS12";
                        rzTotTs12.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS12.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs12.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS12.VlrBaseCalculo;
                        rzTotTs12.Valor = mp.TotalizadoresFiscais.Aliquotas.TS12.VlrAcumulado;
                        rzTotTs12.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs12.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs12);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS13.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs13 = new ArqPdvRzTotalizador();
                        rzTotTs13.Totalizador = "TS13";
                        rzTotTs13.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS13.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs13.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS13.VlrBaseCalculo;
                        rzTotTs13.Valor = mp.TotalizadoresFiscais.Aliquotas.TS13.VlrAcumulado;
                        rzTotTs13.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs13.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs13);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS14.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs14 = new ArqPdvRzTotalizador();
                        rzTotTs14.Totalizador = "TS14";
                        rzTotTs14.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS14.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs14.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS14.VlrBaseCalculo;
                        rzTotTs14.Valor = mp.TotalizadoresFiscais.Aliquotas.TS14.VlrAcumulado;
                        rzTotTs14.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs14.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs14);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS15.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs15 = new ArqPdvRzTotalizador();
                        rzTotTs15.Totalizador = "TS15";
                        rzTotTs15.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS15.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs15.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS15.VlrBaseCalculo;
                        rzTotTs15.Valor = mp.TotalizadoresFiscais.Aliquotas.TS15.VlrAcumulado;
                        rzTotTs15.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs15.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs15);
                    }

                    if (mp.TotalizadoresFiscais.Aliquotas.TS16.Aliquota > 0)
                    {
                        ArqPdvRzTotalizador rzTotTs16 = new ArqPdvRzTotalizador();
                        rzTotTs16.Totalizador = "TS16";
                        rzTotTs16.Nome = "S" +
                            mp.TotalizadoresFiscais.Aliquotas.TS16.Aliquota.ToDecimalFormat(2, tipoRD).ToNumericString().FillToLeft('0', casaDecimal);
                        rzTotTs16.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.TS16.VlrBaseCalculo;
                        rzTotTs16.Valor = mp.TotalizadoresFiscais.Aliquotas.TS16.VlrAcumulado;
                        rzTotTs16.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                        rzTotTs16.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                        arq105.RzTotalizadores.Add(rzTotTs16);
                    }

                    // The FS, NS and IS entries are again unconditional. With TotalizadoresFiscais
                    // present, the list holds 18 fixed entries plus one for each positive TI or TS
                    // rate, so between 18 and 50 in total.
                    ArqPdvRzTotalizador rzTotFs01 = new ArqPdvRzTotalizador();
                    rzTotFs01.Totalizador = "FS01";
                    rzTotFs01.Nome = "FS1";
                    rzTotFs01.Valor = mp.TotalizadoresFiscais.Aliquotas.FS01.VlrAcumulado;
                    rzTotFs01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.FS01.VlrBaseCalculo;
                    rzTotFs01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotFs01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotFs02 = new ArqPdvRzTotalizador();
                    rzTotFs02.Totalizador = "FS02";
                    rzTotFs02.Nome = "FS2";
                    rzTotFs02.Valor = mp.TotalizadoresFiscais.Aliquotas.FS02.VlrAcumulado;
                    rzTotFs02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.FS02.VlrBaseCalculo;
                    rzTotFs02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotFs02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotFs03 = new ArqPdvRzTotalizador();
                    rzTotFs03.Totalizador = "FS03";
                    rzTotFs03.Nome = "FS3";
                    rzTotFs03.Valor = mp.TotalizadoresFiscais.Aliquotas.FS03.VlrAcumulado;
                    rzTotFs03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.FS03.VlrBaseCalculo;
                    rzTotFs03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotFs03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    arq105.RzTotalizadores.Add(rzTotFs01);
                    arq105.RzTotalizadores.Add(rzTotFs02);
                    arq105.RzTotalizadores.Add(rzTotFs03);

                    ArqPdvRzTotalizador rzTotNs01 = new ArqPdvRzTotalizador();
                    rzTotNs01.Totalizador = "NS01";
                    rzTotNs01.Nome = "NS1";
                    rzTotNs01.Valor = mp.TotalizadoresFiscais.Aliquotas.NS01.VlrAcumulado;
                    rzTotNs01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.NS01.VlrBaseCalculo;
                    rzTotNs01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotNs01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotNs02 = new ArqPdvRzTotalizador();
                    rzTotNs02.Totalizador = "NS02";
                    rzTotNs02.Nome = "NS2";
                    rzTotNs02.Valor = mp.TotalizadoresFiscais.Aliquotas.NS02.VlrAcumulado;
                    rzTotNs02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.NS02.VlrBaseCalculo;
                    rzTotNs02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotNs02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotNs03 = new ArqPdvRzTotalizador();
                    rzTotNs03.Totalizador = "NS03";
                    rzTotNs03.Nome = "NS3";
                    rzTotNs03.Valor = mp.TotalizadoresFiscais.Aliquotas.NS03.VlrAcumulado;
                    rzTotNs03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.NS03.VlrBaseCalculo;
                    rzTotNs03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotNs03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    arq105.RzTotalizadores.Add(rzTotNs01);
                    arq105.RzTotalizadores.Add(rzTotNs02);
                    arq105.RzTotalizadores.Add(rzTotNs03);

                    ArqPdvRzTotalizador rzTotIs01 = new ArqPdvRzTotalizador();
                    rzTotIs01.Totalizador = "IS01";
                    rzTotIs01.Nome = "IS1";
                    rzTotIs01.Valor = mp.TotalizadoresFiscais.Aliquotas.IS01.VlrAcumulado;
                    rzTotIs01.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.IS01.VlrBaseCalculo;
                    rzTotIs01.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotIs01.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotIs02 = new ArqPdvRzTotalizador();
                    rzTotIs02.Totalizador = "IS02";
                    rzTotIs02.Nome = "IS2";
                    rzTotIs02.Valor = mp.TotalizadoresFiscais.Aliquotas.IS02.VlrAcumulado;
                    rzTotIs02.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.IS02.VlrBaseCalculo;
                    rzTotIs02.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotIs02.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    ArqPdvRzTotalizador rzTotIs03 = new ArqPdvRzTotalizador();
                    rzTotIs03.Totalizador = "IS03";
                    rzTotIs03.Nome = "IS3";
                    rzTotIs03.Valor = mp.TotalizadoresFiscais.Aliquotas.IS03.VlrAcumulado;
                    rzTotIs03.VlrBaseCalculo = mp.TotalizadoresFiscais.Aliquotas.IS03.VlrBaseCalculo;
                    rzTotIs03.DataHoraInsercao = dhemissao.ToShortDateTimeString();
                    rzTotIs03.DataHoraAlteracao = dhemissao.ToShortDateTimeString();
                    arq105.RzTotalizadores.Add(rzTotIs01);
                    arq105.RzTotalizadores.Add(rzTotIs02);
                    arq105.RzTotalizadores.Add(rzTotIs03);
                }
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }

            return arq105;
        }

        /// <summary>
        /// Persists an Arquivo105 through PDVDAO. The header row is written first because its
        /// generated id becomes id_pdv_rz on every child row. If the header insert fails, nothing
        /// else is written and false is returned. Otherwise all four child writes run, and the
        /// result is true only if all five succeeded.
        /// </summary>
        public static bool GravarTabelasRz(Arquivo105 arq105)
        {
            bool retorno = false;

            try
            {
                // The braces after the constructor are only a scope block, not an object
                // initializer, so the assignments run as ordinary statements. Every row takes
                // id_empresa from bsPdv.Empresa, which must be loaded.
                pdv_rz rz = new pdv_rz();
                {
                    rz.id_empresa = bsPdv.Empresa.IdEmpresa;
                    rz.cod_pdv = arq105.RZ.CodPDV;
                    rz.data_movto = arq105.RZ.DataMovto.ToDateTime();
                    rz.datahora_emissao = arq105.RZ.DataHoraEmissao.ToDateTime();
                    rz.id_operador_caixa = arq105.RZ.IdOperadorCaixa;
                    rz.vlr_gt_final = arq105.RZ.VlrGTf;
                    rz.vlr_gt_inicio = arq105.RZ.VlrGTi;
                    rz.vlr_icms_acrescimo = arq105.RZ.VlrIcmsAcrescimo;
                    rz.vlr_icms_canc = arq105.RZ.VlrIcmsCanc;
                    rz.vlr_icms_desconto = arq105.RZ.VlrIcmsDesconto;
                    rz.vlr_icms_total = arq105.RZ.VlrIcmsTotal;
                    rz.vlr_icms_total_tributado = arq105.RZ.VlrIcmsTotalTributado;
                    rz.vlr_iof_total = arq105.RZ.VlrIofTotal;
                    rz.vlr_issqn_acrescimo = arq105.RZ.VlrIssqnAcrescimo;
                    rz.vlr_issqn_canc = arq105.RZ.VlrIssqnCanc;
                    rz.vlr_issqn_desconto = arq105.RZ.VlrIssqnDesconto;
                    rz.vlr_issqn_total = arq105.RZ.VlrIssqnTotal;
                    rz.vlr_issqn_total_tributado = arq105.RZ.VlrIssqnTotalTributado;
                    rz.vlr_opnf_acrescimo = arq105.RZ.VlrOpnfAcrescimo;
                    rz.vlr_opnf_canc = arq105.RZ.VlrOpnfCanc;
                    rz.vlr_opnf_desconto = arq105.RZ.VlrOpnfDesconto;
                    rz.vlr_opnf_total = arq105.RZ.VlrOpnfTotal;
                    rz.vlr_venda_bruto = arq105.RZ.VlrVendaBruto;
                    rz.vlr_venda_liquido = arq105.RZ.VlrVendaLiquido;
                    rz.datahora_insercao = arq105.RZ.DataHoraInsercao.ToDateTime();
                    rz.datahora_alteracao = arq105.RZ.DataHoraAlteracao.ToDateTime();
                }

                int idPdvRz = 0;
                // InsereRz returns success and assigns the new row id through its out parameter.
                // Every child row below reuses that id.
                retorno = PDVDAO.InsereRz(rz, out idPdvRz);

                if (retorno)
                {
                    List<pdv_rz_con> rzCons = new List<pdv_rz_con>();
                    // Each named counter becomes a pdv_rz_con row tied to the header. If RzCons
                    // was never created by CriaArq105, this foreach throws and the catch returns
                    // the value reached so far, which is true after a good header insert.
                    foreach (ArqPdvRzCon arqRzCon in arq105.RzCons)
                    {
                        pdv_rz_con rzCon = new pdv_rz_con();
                        rzCon.id_empresa = bsPdv.Empresa.IdEmpresa;
                        rzCon.id_pdv_rz = idPdvRz;
                        rzCon.nome = arqRzCon.Nome;
                        rzCon.contador = arqRzCon.Contador;
                        rzCon.datahora_insercao = arqRzCon.DataHoraInsercao.ToDateTime();
                        rzCon.datahora_alteracao = arqRzCon.DataHoraAlteracao.ToDateTime();
                        rzCons.Add(rzCon);
                    }
                    pdv_rz_contador rzContador = new pdv_rz_contador();
                    {
                        rzContador.id_pdv_rz = idPdvRz;
                        rzContador.cbc = arq105.RzContadores.Cbc;
                        rzContador.cbp = arq105.RzContadores.Cbp;
                        rzContador.ccf = arq105.RzContadores.Ccf;
                        rzContador.cdc = arq105.RzContadores.Cdc;
                        rzContador.cfc = arq105.RzContadores.Cfc;
                        rzContador.cfd = arq105.RzContadores.Cfd;
                        rzContador.cmv = arq105.RzContadores.Cmv;
                        rzContador.cnc = arq105.RzContadores.Cnc;
                        rzContador.coo_final = arq105.RzContadores.CooFinal;
                        rzContador.coo_inicio = arq105.RzContadores.CooInicio;
                        rzContador.cro = arq105.RzContadores.Cro;
                        rzContador.crz = arq105.RzContadores.Crz;
                        rzContador.crz_restante = arq105.RzContadores.CrzRestante;
                        rzContador.cvc = arq105.RzContadores.Cvc;
                        rzContador.gnf = arq105.RzContadores.Gnf;
                        rzContador.grg = arq105.RzContadores.Grg;
                        rzContador.id_empresa = bsPdv.Empresa.IdEmpresa;
                        rzContador.ncn = arq105.RzContadores.Ncn;
                        rzContador.nfc = arq105.RzContadores.Nfc;
                        // The counter row takes its stamps from arq105.RZ rather than from
                        // RzContadores. CriaArq105 fills both from the same dhemissao, so the
                        // values agree.
                        rzContador.datahora_insercao = arq105.RZ.DataHoraInsercao.ToDateTime();
                        rzContador.datahora_alteracao = arq105.RZ.DataHoraAlteracao.ToDateTime();
                    }

                    List<pdv_rz_crg> rzCrgs = new List<pdv_rz_crg>();
                    foreach (ArqPdvRzCrg arqRzCrg in arq105.RzCrgs)
                    {
                        pdv_rz_crg rzCrg = new pdv_rz_crg();
                        rzCrg.id_empresa = bsPdv.Empresa.IdEmpresa;
                        rzCrg.id_pdv_rz = idPdvRz;
                        rzCrg.nome = arqRzCrg.Nome;
                        rzCrg.cer = arqRzCrg.CER;
                        rzCrg.datahora_insercao = arqRzCrg.DataHoraInsercao.ToDateTime();
                        rzCrg.datahora_alteracao = arqRzCrg.DataHoraAlteracao.ToDateTime();
                        rzCrgs.Add(rzCrg);
                    }

                    // Each totalizer row stores Totalizador in cod_tot_parcial and Nome in nome,
                    // so a code such as "TI01" sits next to its "T"-prefixed rate name.
                    List<pdv_rz_totalizador> rzTotalizadores = new List<pdv_rz_totalizador>();
                    foreach (ArqPdvRzTotalizador rzTot in arq105.RzTotalizadores)
                    {
                        pdv_rz_totalizador tots = new pdv_rz_totalizador();
                        tots.id_empresa = bsPdv.Empresa.IdEmpresa;
                        tots.id_pdv_rz = idPdvRz;
                        tots.nome = rzTot.Nome;
                        tots.valor = rzTot.Valor;
                        tots.base_calculo = rzTot.VlrBaseCalculo;
                        tots.cod_tot_parcial = rzTot.Totalizador;
                        tots.datahora_insercao = rzTot.DataHoraInsercao.ToDateTime();
                        tots.datahora_alteracao = rzTot.DataHoraAlteracao.ToDateTime();
                        rzTotalizadores.Add(tots);
                    }
                    // On bool, &= always evaluates its right side, so every child insert is
                    // attempted even after one fails. Example: InsereRzCon returns false, the
                    // contador, crg and totalizador inserts still run, and the method returns
                    // false. Rows already written are not removed here.
                    retorno &= PDVDAO.InsereRzCon(rzCons);
                    retorno &= PDVDAO.InsereRzContador(rzContador);
                    retorno &= PDVDAO.InsereRzCrg(rzCrgs);
                    retorno &= PDVDAO.InsereRzTotalizador(rzTotalizadores);
                }
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Checks whether the map for the last Z still has to be generated and, if so, generates
        /// it, retrying while the operator agrees. Returns true when nothing is pending and
        /// otherwise the outcome of the last GerarMapaResumo attempt. A failure while sending the
        /// generated file returns false at once.
        /// </summary>
        public static bool VerificaMapaResumo()
        {

            bool retorno = false;

            // The "EMULADOR" setting skips the check entirely and reports success without reading
            // param_local.
            if (bsPdv.Pdv.ItEcf == "EMULADOR")
            { 
                return true;
            }

            // Reads the serial, date and starting COO of the last Z, and the date of the last map,
            // from param_local. GetCell takes each value from the returned data set.
            DataSet ds = bsPdv.dbLocal.GetDataSet("select num_serie_ultima_z, data_ultima_z, data_ultimo_mapa, coo_inicial_ultima_z from param_local");

            string numSerieUltimaZ = ds.GetCell<string>("num_serie_ultima_z");
            DateTime dataUltimaZ = ds.GetCell<DateTime>("data_ultima_z");
            DateTime dtUltimoMapa = ds.GetCell<DateTime>("data_ultimo_mapa");
            int COOi = ds.GetCell<int>("coo_inicial_ultima_z");

            // Only a Z recorded for this terminal's printer serial is considered. A different
            // stored serial returns true without generating anything.
            if (numSerieUltimaZ == bsPdv.Pdv.NumSerieEcf)
            {
                // The dates are compared without their time. Example: last Z on the 10th and last
                // map on the 9th gives 10 > 9, so the map is generated. Both on the 10th means the
                // map is already done, and true is returned.
                if (dataUltimaZ.Date > dtUltimoMapa.Date)
                {
                    MapaResumoIF mp;
                    bool vlrResultado = false;
                    DateTime dtMovto = DateTime.MinValue;
                    bool gravacaoMapaOk = false;
                    bool geraNfpOk = false;

                    do
                    {
                        if (Pdv.UsaTecladoReduzido)
                        {
                            TECBLO.LimpaDisplay();
                            TECBLO.ExibirTexto("Gerando mapa resumo", "Aguarde...");
                        }
                        // GerarMapaResumo gets the stored starting COO and the database's current
                        // date and time. A successful run calls PDVDAO.AtualizaDbUltimoMapa with
                        // the movement date.
                        gravacaoMapaOk = GerarMapaResumo(COOi, PDVDAO.RetornaDataHoraBd(), out mp);
                        if (!gravacaoMapaOk)
                        {
                            if (Pdv.UsaTecladoReduzido)
                            {
                                TECBLO.MsgConfirmacao();
                            }
                            // A failure asks whether to retry. Yes repeats the whole do-while
                            // body, and no leaves the loop with gravacaoMapaOk false.
                            vlrResultado = ExibirTelaPergunta(MSG_TITULO_ECF, "Erro de geração de Mapa Resumo." + Environment.NewLine + "Tentar novamente?", true);
                        }
                        else
                        {
                            // On success vlrResultado is forced to false, so the loop ends after
                            // this pass.
                            vlrResultado = false;
                            dtMovto = mp.DataMovimentoDiaFiscal;
                            if (bsPdv.Pdv.GeraArqNfpAuto)
                            {
                                if (Pdv.UsaTecladoReduzido)
                                {
                                    TECBLO.LimpaDisplay();
                                    TECBLO.ExibirTexto("Gerando arquivo sintegra", "Aguarde...");
                                }
                                
                                if (gravacaoMapaOk)
                                ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Mapa Resumo gerado com sucesso ", "Gerando arquivo Sintegra...", "Atenção! NÃO desligar a CPU e a Impressora enquanto mostrar esta mensagem." });
                                // The file covers only the map's movement date, which is passed as
                                // both start and end.
                                geraNfpOk = GeraNfp(dtMovto);
                                FechaTelaProcesso();
                                try
                                {
                                    if (geraNfpOk)
                                    {
                                        FNC.GravaLogInfo("Arquivo Sintegra foi gerado com sucesso " + System.DateTime.Now.ToShortDateTimeString());
                                        // After a good file the "send" command is invoked through
                                        // FNC.ExecutaPdvArq. An exception there or in the success
                                        // message shows a notice and returns false at once,
                                        // skipping the final FechaTelaProcesso. When GeraNfp
                                        // fails, nothing is sent or shown here.
                                        FNC.ExecutaPdvArq.Invoke("send");
                                        ExibirTelaMsg(MSG_TITULO_ECF, new List<string> { "Arquivo Sintegra foi gerado com sucesso, será movido paro o servidor." });
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    ExibirTelaMsg(new List<string> { "Falha ao tentar enviar o arquivo Sintegra para o servidor, após emissão da redução Z" });
                                    FNC.TratarErro(ex);
                                    return false;
                                }
                            }
                        }

                    } while (vlrResultado);
                    // The result reflects only the map. A failed file generation does not change
                    // it.
                    retorno = gravacaoMapaOk;
                    FechaTelaProcesso();
                }
                else
                {
                    retorno = true;
                }
            }
            else
            {
                retorno = true;
            }

            return retorno;

        }

        /// <summary>
        /// Asks the printer for the mapa resumo starting at cooi. When the answer names a printer
        /// number above 0, it builds the Arquivo105 stamped with dhLocal and writes it both to the
        /// database tables and through FNC.GravarArquivoSqlLite. Success needs a positive NumEcf
        /// and a successful GravarArquivoSqlLite, and the GravarTabelasRz result does not affect
        /// it. Exceptions close the progress screen and are rethrown.
        /// </summary>
        public static bool GerarMapaResumo(int cooi, DateTime dhLocal, out MapaResumoIF mp)
        {
            bool resultado = false;
            mp = null;

            try
            {
                // Message 124 is shown with the do-not-power-off warning while the printer works.
                string msg = BsMsg.RetornaMensagem(124);
                ExibirTelaProcesso(MSG_TITULO_ECF, new List<string> { msg, "Atenção! NÃO desligar a CPU e a Impressora enquanto mostrar esta mensagem." });
                RetornoIF ret = ECFBLO.It_ecf.GeraMapaResumo(cooi, out mp);
                if (mp != null)
                {
                    // The error text is built before the test so the failure branch can report the
                    // printer number, or 0 when mp.Ecf is null.
                    string erro = BsMsg.RetornaMensagem(82) + Environment.NewLine + BsMsg.RetornaMensagem(81) + Environment.NewLine +
                        "Número do ECF = " + (mp.Ecf != null ? mp.Ecf.NumEcf : 0).AsString();
                    if (mp.Ecf != null && mp.Ecf.NumEcf > 0)
                    {
                        resultado = true;
                        
                        // Without a logged-in operator, the map is recorded with operator id 0.
                        int operador_= 0;
                        if (OperadorCaixa != null)
                        {
                            operador_ = OperadorCaixa.IdOperador;
                        }
                        Arquivo105 arq105 = CriaArq105(mp, dhLocal, operador_);
                        bool voltou = GravarTabelasRz(arq105);
                        // Only the serialized copy decides the outcome. When it is written, the
                        // last-map date moves to mp.DataMovimentoDiaFiscal through
                        // PDVDAO.AtualizaDbUltimoMapa. When it is not, resultado drops back to
                        // false and the operator is told the file could not be serialized.
                        if (FNC.GravarArquivoSqlLite(arq105))
                        {
                            FNC.GravaLogInfo("Arquivo de mapa resumo gerado com sucesso!");
                            PDVDAO.AtualizaDbUltimoMapa(mp.DataMovimentoDiaFiscal);
                        }
                        else
                        {

                            resultado = false;
                            ExibirTelaMsg(MSG_TITULO_ECF,
                                            new List<string> { "Problemas ao gerar dados do mapa resumo para o servidor." + Environment.NewLine + "Não foi possível serializar o arquivo." });
                            FNC.GravaLogInfo("Erro no método GerarMapaResumo. Não foi possível serializar o arquivo.");
                        }
                        FechaTelaProcesso();

                    }
                    else
                    {
                        // No valid printer number. The screen is closed, the operator name (or
                        // "Inexistente") is appended to the error text, and the driver errors are
                        // copied into a new list for the log. Both the error list and the composed
                        // text are then shown.
                        FechaTelaProcesso();
                        string operador = "Inexistente";
                        if (OperadorCaixa != null)
                        {
                            operador = OperadorCaixa.Nome;
                        }
                        erro = erro + "\nOperador: " + operador;
                        List<MensagemIF> list = new List<MensagemIF>();
                        for (var i = 0; i < ret.Erros.Count; i++)
                        {
                            list.Add(ret.Erros[i]);
                        }
                        FNC.GravaLogInfo(erro + " A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.GeraMapaResumo ", list);
                        ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                        ExibirTelaMsg(MSG_TITULO_ECF, new List<string> { erro });
                    }
                }
                else
                {
                    // mp came back null. The diagnostic text and its log entry are built inside an
                    // empty catch, so any failure while composing them is ignored. Only message 81
                    // reaches the operator, and resultado stays false.
                    try
                    {
                        string operador = "Inexistente";
                        if (OperadorCaixa != null)
                        {
                            operador = OperadorCaixa.Nome;
                        }
                        string bug = @"Não foi possível realizar a redução Z. PDV.BL.bsPdv.ECFBLO.It_ecf.GeraMapaResumo" + Environment.NewLine +
                               "Operador: " + operador + Environment.NewLine +
                               "mp.Ecf == null = " + (mp.Ecf == null).AsString() + Environment.NewLine +
                               "mp.Ecf.NumEcf > 0 = " + (mp.Ecf != null ? mp.Ecf.NumEcf > 0 : false).AsString() + Environment.NewLine +
                               "Data e Hora: " + System.DateTime.Now.ToShortDateTimeString();
                        List<MensagemIF> list = new List<MensagemIF>();
                        for (var i = 0; i < ret.Erros.Count; i++)
                        {
                            list.Add(ret.Erros[i]);
                        }
                        FNC.GravaLogInfo(bug, list);
                    }
                    catch { }

                    ExibirTelaMsg(MSG_TITULO_ECF, 81);
                }
            }
            catch (Exception ex)
            {
                // The progress screen is closed before rethrowing, so a caller catching the
                // exception does not inherit an open screen.
                FechaTelaProcesso();
                throw ex;
            }

            return resultado;
        }

        /// <summary>
        /// Emits the Z and then records it. It reads the current fiscal movement date, prints the Z
        /// with the database time, shows any printer warning and checks the date/time-mark status
        /// against 266. On a match it stores dtHoraRZ, updates the last-Z record, generates the map
        /// with retries, optionally produces the file, and returns true unless sending the file
        /// throws. Otherwise it logs and shows the errors and returns false.
        /// </summary>
        public static bool EmiteRzEcf()
        {
            try
            {
                string msg = BsMsg.RetornaMensagem(70);   
                ExibirTelaProcesso(MSG_TITULO_ECF, new List<string> { msg, "Atenção! NÃO desligar a CPU e a Impressora enquanto mostrar esta mensagem." });
                // The database time, not the local clock, is passed to the printer and later to
                // GerarMapaResumo, so the Z and the map records carry the same timestamp DtHoraBd.
                DateTime DtHoraBd = PDVDAO.RetornaDataHoraBd();
                FNC.GravaLogInfo("Inicio da chamada de função emissão da redução Z: " + DateTime.Now.ToShortDateTimeString());
                int numSeqArq = 0;
                
                DateTime dataMovimentoDiaFiscal = new DateTime();
                // The movement date is read before the Z is printed, and its RetornoIF is not
                // inspected. Whatever date the out parameter carries is what AtualizaDbUltimaZ
                // later receives.
                ECFBLO.It_ecf.LeDataMovimentoDiaFiscal(out dataMovimentoDiaFiscal);
                // numSeqArq comes back from the printer and is used twice: AtualizaDbUltimaZ
                // stores it, and GerarMapaResumo receives it as the starting COO.
                RetornoIF retorno = ECFBLO.It_ecf.ImprimeReducaoZ(DtHoraBd, out numSeqArq);
                FNC.GravaLogInfo("Termino da chamada de função da redução Z: " + DateTime.Now.ToShortDateTimeString());
                
                // Printer warnings are shown before the outcome is judged, except code 250 and the
                // paper-low code, which CapturaExibeAvisoEcf filters out.
                CapturaExibeAvisoEcf(retorno);

                RetornoIF status = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Data_Hora_Marco_ECF);
                // Whether the Z succeeded is judged from this status query rather than from the
                // ImprimeReducaoZ result. Only the literal 266 counts.
                bool permitidoRrealizarMf = (status.Retorno.Codigo == 266);
                bool gerouMapaResumo = false;

                if (permitidoRrealizarMf)
                {
                    // dtHoraRZ is refreshed through DataHoraUltimaRZ, which can yield 01/01/0001
                    // when its read is skipped or fails.
                    dtHoraRZ = DataHoraUltimaRZ();
                    PDVDAO.AtualizaDbUltimaZ(Pdv.NumSerieEcf, dataMovimentoDiaFiscal, numSeqArq);

                    MapaResumoIF mp = null;

                    DateTime dtUltimoMapa = DateTime.MinValue;
                    bool result = true;
                    // The loop repeats GerarMapaResumo until it succeeds or the operator declines.
                    // On success dtUltimoMapa gets the map's movement date; otherwise it stays
                    // DateTime.MinValue.
                    while (result)
                    {
                        gerouMapaResumo = GerarMapaResumo(numSeqArq, DtHoraBd, out mp);
                        if (!gerouMapaResumo)
                        {
                            result = ExibirTelaPergunta(MSG_TITULO_ECF, "Erro de geração de Mapa Resumo." + Environment.NewLine + "Tentar novamente?", true);
                        }
                        else
                        {
                            result = false;
                            dtUltimoMapa = mp.DataMovimentoDiaFiscal;
                        }
                    }
                    if (Pdv.GeraArqNfpAuto == true)
                    {
                        if(gerouMapaResumo)
                        ExibirTelaProcesso(MSG_TITULO_PDV, new List<string> { "Mapa Resumo gerado com sucesso! ", "Gerando arquivo Sintegra...", "Atenção! NÃO desligar a CPU e a Impressora enquanto mostrar esta mensagem" });
                        // With automatic file generation on, gerouMapaResumo is overwritten with
                        // the GeraNfp result, so from here on it means the file was produced.
                        gerouMapaResumo = GeraNfp(dtUltimoMapa);
                    }
                    FechaTelaProcesso();
                    try
                    {
                        // The send runs only when generation is on and the file was produced. An
                        // exception returns false. Otherwise the method reaches return true even
                        // if the operator gave up on the map.
                        if (Pdv.GeraArqNfpAuto == true && gerouMapaResumo == true)
                        {
                            FNC.GravaLogInfo("Arquivo Sintegra foi gerado com sucesso " + System.DateTime.Now.ToShortDateTimeString());
                            FNC.ExecutaPdvArq.Invoke("send");
                            ExibirTelaMsg(MSG_TITULO_ECF, new List<string> { "Arquivo Sintegra foi gerado com sucesso, este será enviado para o servidor." });
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ExibirTelaMsg(new List<string> { "Falha ao tentar enviar o arquivo Sintegra para o servidor, após emissão da redução Z" });
                        FNC.TratarErro(ex);
                        return false;
                    }
                }
                else
                {
                    // Any status other than 266 leads here. A log entry with the Z errors and the
                    // status code is composed inside an empty catch. The screen is then closed,
                    // the keyboard is signalled, and the errors and a fixed explanation are shown.
                    try
                    {
                        string operador = "Inexistente";
                        if (OperadorCaixa != null)
                        {
                            operador = OperadorCaixa.Nome;
                        }
                        string bug = @"Não foi possível realizar a redução Z. PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeReducaoZ" + Environment.NewLine +
                             "Operador: " + operador + Environment.NewLine +
                             "Data e Hora: " + System.DateTime.Now.ToShortDateTimeString();
                        List<MensagemIF> list = new List<MensagemIF>();
                        for (var i = 0; i < retorno.Erros.Count; i++)
                        {
                            list.Add(retorno.Erros[i]);
                        }
                        FNC.GravaLogInfo(bug, list);
                        FNC.GravaLogInfo("Erro da verificacao do status: " + status.Retorno.Codigo.ToString() + "= " + status.Retorno.Mensagem, status.Erros);
                    }
                    catch { }
                    FechaTelaProcesso();
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.MsgECF();
                    }
                    ExibirTelaMsg(MSG_TITULO_ECF, retorno.Erros);
                    string erro = "Não foi possível gerar o mapa resumo, pois o ECF retornou erro ao emitir a redução Z!";
                    FNC.GravaLogInfo(erro, retorno.Erros);
                    ExibirTelaMsg(MSG_TITULO_ECF, new List<string> { erro });
                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
                return false;
            }
        }

        /// <summary>
        /// Two-step query. cupom becomes true only when the first answer says nothing is open and
        /// the second equals the CNF-open code. The RetornoIF of the last query is returned. If an
        /// exception occurs, the last RetornoIF obtained, or the empty one created at the start, is
        /// returned through FNC.TratarErro.
        /// </summary>
        public static RetornoIF CupomFechado(out bool cupom)
        {
            cupom = false;
            RetornoIF ret = new RetornoIF();

            try
            {
                ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Verifica_Cupom_Aberto);
                if (ret.Retorno.Codigo == Retorno.ematECF_Nao_possui_cupom_Fiscal_nao_fiscal_ou_Not_Faiscal_Home_aberto)
                {
                    ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Verifica_Cupom_Cnf_Aberto);
                    if (ret.Retorno.Codigo == Retorno.ematECF_Cupom_fiscal_nao_fiscal_ou_CCD_CONF_aberto)
                    {
                        cupom = true;
                    }
                    else
                    {
                        // Any other answer to the CNF query leaves cupom false, signals the
                        // keyboard, logs only a code of 0 and shows the errors.
                        if (Pdv.UsaTecladoReduzido)
                        {
                            TECBLO.MsgECF();
                        }
                        if (ret.Retorno.Codigo == 0)
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(23)", ret.Erros);
                        ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                    }
                }
                else
                {
                    // When the first answer is not "nothing open", the error is logged
                    // unconditionally and shown, and cupom stays false.
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.MsgECF();
                    }
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(22)", ret.Erros);
                    ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                }

                return ret;
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
                return ret;
            }
        }
        
        /// <summary>
        /// Opens the cash drawer through whichever device is configured, and only when
        /// Pdv.UsaGaveta is set. The ECF takes precedence over the DUAL. With verificaStatus the
        /// drawer is fired only after a status check. Without it the command is sent at once, and a
        /// failure is logged but not shown.
        /// </summary>
        public static void AbreGaveta(bool verificaStatus)
        {
            try
            {
                if (Pdv.UsaEcf)
                {
                    if (Pdv.UsaGaveta)
                    {
                        if (verificaStatus)
                        {
                            RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Status_Gaveta);
                            // ECF: the drawer is fired only when it is reported closed. A result
                            // other than 1 from AbreGaveta is logged and shown.
                            if (ret.Retorno.Codigo == Retorno.ematECF_Gaveta_fechada)
                            {
                                ret = ECFBLO.It_ecf.AbreGaveta();
                                if (ret.Retorno.Codigo != 1)
                                {
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.AbreGaveta", ret.Erros);
                                    ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                                }
                            }
                            else
                            {
                                if (Pdv.UsaTecladoReduzido)
                                {
                                    TECBLO.MsgECF();
                                }
                                // The flag is taken before ConverteRetornoStatusEmRetornoPadrao
                                // replaces ret, so it tests the raw status code. Errors are shown
                                // only for ematECF_Error_na_abertura_da_gaveta, and any other
                                // status just sends the keyboard signal.
                                bool erroAberto = (ret.Retorno.Codigo == Retorno.ematECF_Error_na_abertura_da_gaveta);
                                ret = ECF.ConverteRetornoStatusEmRetornoPadrao(ret);
                                if (erroAberto)
                                {
                                    ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);
                                }
                            }
                        }
                        else
                        {
                            RetornoIF rtn = ECFBLO.It_ecf.AbreGaveta();
                            if (rtn.Retorno.Codigo != 1)
                            {
                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.AbreGaveta", rtn.Erros);
                            }
                        }
                    }
                }
                else if (Pdv.UsaDual)
                {
                    if (Pdv.UsaGaveta)
                    {
                        Draberix.Automacao.Dual.RetornoDual ret = new Draberix.Automacao.Dual.RetornoDual();
                        if (verificaStatus)
                        {
                            ret = DUALBLO.It_ecnf.RetornaStatus(StatusDUAL.tcpDUAL_ECNF_Estado_Dispositivo);
                            // DUAL with a status check. A synchronized device only shows its
                            // status message and is not fired. The drawer is fired when the device
                            // is unsynchronized or when the first error is the input-sensor error.
                            // Any other state does nothing.
                            if (ret.Retorno.Codigo == Draberix.Automacao.Dual.Retorno.dtrDUAL_ECNF_Sincronizado)
                            {
                                ExibirTelaMsg("DUAL", new List<Draberix.Automacao.Dual.MensagemDual> { ret.Retorno });
                            }
                            else if ((ret.Retorno.Codigo == Draberix.Automacao.Dual.Retorno.dtrDUAL_ECNF_Assincronizado) ||
                                     ((ret.Erros.Count > 0) && (ret.Erros[0].Codigo == Draberix.Automacao.Dual.Retorno.dtrDUAL_ECNF_Sensor_Entrada_com_erro)))
                            {
                                ret = DUALBLO.It_ecnf.AcionaGaveta();
                                if (ret.Retorno.Codigo != 1)
                                {
                                    FNC.GravaLogInfo("Erro no método bsPdv.DUALBLO.It_ecnf.AcionaGaveta ", ret.Erros);
                                    ExibirTelaMsg("DUAL", ret.Erros);
                                }
                            }
                        }
                        else
                        {
                            // Without a status check the DUAL drawer is fired directly. A result
                            // other than 1 is logged but not shown.
                            ret = DUALBLO.It_ecnf.AcionaGaveta();
                            if (ret.Retorno.Codigo != 1)
                            {
                                FNC.GravaLogInfo("A função retornou erro: bsPdv.DUALBLO.It_ecnf.AcionaGaveta", ret.Erros);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Queries the paper status and shows a notice only for the paper-low code. A code of 0 is
        /// logged. The raw RetornoIF is returned so callers can inspect the code themselves.
        /// </summary>
        public static RetornoIF CapturaExibePapelAcabandoEcf()
        {
            RetornoIF ret = ECFBLO.It_ecf.RetornaStatus(StatusECF.stsECF_Com_Papel_Para_Impressao);
            bool avisoPapel = (ret.Retorno.Codigo == Retorno.ematECF_Menor_que_5_Linhas_para_fim_da_fita_de_papel);
            if (avisoPapel)
            {
                ExibirTelaMsg("Aviso do ECF", new List<string> { ret.Retorno.Mensagem });
            }
            if (ret.Retorno.Codigo == 0)
                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(13)", ret.Erros);

            return ret;
        }

        /// <summary>
        /// Shows the Aviso of any printer result unless it is null, code 250 or the paper-low code,
        /// which CapturaExibePapelAcabandoEcf reports separately. ReferenceEquals bypasses any
        /// overloaded == on the Aviso type.
        /// </summary>
        public static void CapturaExibeAvisoEcf(RetornoIF retIf)
        {
            if (!System.Object.ReferenceEquals(retIf.Aviso, null))
            {
                if (!((retIf.Aviso.Codigo == 250) ||
                      (retIf.Aviso.Codigo == Retorno.ematECF_Menor_que_5_Linhas_para_fim_da_fita_de_papel)))
                {
                    ExibirTelaMsg("Aviso do ECF", new List<string> { retIf.Aviso.Mensagem });
                }
            }
        }

        /// <summary>
        /// Prints texto as an RG through the ECF after cancelling any open document. When
        /// comprovante is set and more than one copy is configured, texto is treated as that many
        /// copies laid end to end and printed with one call per copy. A result other than 1 is
        /// logged with FNC.CriaLogDetalhado and shown, and warnings are shown afterwards.
        /// </summary>
        public static RetornoIF ImprimeRG(string[] texto, bool impressaoRapida, bool comprovante)
        {
            RetornoIF retorno = new RetornoIF();
            // For the "EPGEN" driver the "COM" port is opened at Pdv.VelocidadeEcf before
            // printing. The result of that call is not examined.
            if (Pdv.ItEcf == "EPGEN")
            {
                RetornoIF ret = ECFBLO.It_ecf.AbreComunicacao("COM", Pdv.VelocidadeEcf);
            }

            FNC.CancelaDocAberto(true, false, false);
            if (comprovante == true && Parametros.NrViasComprovanteVenda > 1)
            {
                var arrTamTotal = texto.Length;
                // The chunk size is the integer quotient. Example: 30 lines with 3 copies give
                // chunks of 10 starting at 0, 10 and 20. The length must be a multiple of the copy
                // count: with 31 lines the fourth chunk would start at 30, and Array.Copy throws
                // out of this method.
                var nroLinhaComprovante = arrTamTotal / Parametros.NrViasComprovanteVenda;

                for (var nrLinha = 0; nrLinha < arrTamTotal; nrLinha += nroLinhaComprovante)
                {
                    string[] textoTemp = new string[nroLinhaComprovante];
                    Array.Copy(texto, nrLinha, textoTemp, 0, nroLinhaComprovante);
                    // Each chunk overwrites retorno, so the checks below see only the last copy's
                    // result.
                    retorno = ECFBLO.It_ecf.ImprimeRG(textoTemp, impressaoRapida);
                }
            }
            else
                retorno = ECFBLO.It_ecf.ImprimeRG(texto, impressaoRapida);

            if (retorno.Retorno.Codigo != 1)
            {
                string bug = FNC.CriaLogDetalhado();
                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeRG " + bug, retorno.Erros);
                ExibirTelaMsg(MSG_TITULO_ECF, retorno.Erros);
            }

            CapturaExibeAvisoEcf(retorno);
            return retorno;
        }

        /// <summary>
        /// DUAL counterpart of VerificaStatusImpDocEcf. It returns false when the DUAL is not in
        /// use and true only on the permitted non-fiscal-operation code. On failure the errors are
        /// always logged and shown under "DUAL".
        /// </summary>
        public static bool VerificaStatusImpDocDual()
        {
            bool retorno = false;
            if (Pdv.UsaDual)
            {
                Draberix.Automacao.Dual.RetornoDual ret = DUALBLO.It_ecnf.RetornaStatus(StatusDUAL.tcpDUAL_ECNF_Operacao_Nao_Fiscal_Permitida);
                retorno = (ret.Retorno.Codigo == Draberix.Automacao.Dual.Retorno.dtrDUAL_ECNF_Operacao_Nao_Fiscal_Permitida);
                if (retorno == false)
                {
                    ret = Draberix.Automacao.Dual.DUAL.ConverteRetornoStatusEmRetornoPadrao(ret);
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.DUALBLO.It_ecnf.RetornaStatus(7)", ret.Erros);
                    ExibirTelaMsg("DUAL", ret.Erros);
                }
            }

            return retorno;
        }
        
        /// <summary>
        /// Single-day form. The call lists DataFinal first, but both locals hold dtMovto, so the
        /// range is that one day either way.
        /// </summary>
        public static bool GeraNfp(DateTime dtMovto)
        {
            FNC.GravaLogInfo("Inicio da chamada de função GeraNfp: " + System.DateTime.Now.ToShortDateTimeString());
            bool blRetorno = false;

            DateTime DataInicial = dtMovto;
            DateTime DataFinal = dtMovto;

            blRetorno = GeraNfp(DataFinal, DataInicial);

            return blRetorno;
        }

        /// <summary>
        /// Asks the ECF to write the file for the date range into Parametros.DirArqNfpLocal,
        /// retrying while the operator agrees. For the "EGGEN" driver the working directory is
        /// switched to the driver folder for each attempt and restored afterwards. Returns true
        /// only after a recorded success.
        /// </summary>
        public static bool GeraNfp(DateTime DataInicial, DateTime DataFinal)
        {
            bool blRetorno = false;
            {
                string caminho = Parametros.DirArqNfpLocal;

                // An empty path skips normalisation and folder creation and is passed to the
                // driver as it is.
                if (!System.String.IsNullOrEmpty(caminho))
                {
                    FNC.VerificaBarraDir(ref caminho);
                    FNC.CriaDiretorioInexistente(caminho);
                }
                RetornoIF ret;
                string msg = BsMsg.RetornaMensagem(86);
                string dirAtualAppPDV = "";
                try
                {
                    string msgErro = BsMsg.RetornaMensagem(84);

                    // The loop exits only through break, either after success or when the operator
                    // declines a retry.
                    while (true)
                    {
                        if (Pdv.ItEcf == "EGGEN")
                        {
                            try
                            {
                                // The original directory is captured only on the first attempt, so
                                // later attempts do not save the driver folder as the directory to
                                // restore. A failed switch is ignored and the generator still
                                // runs.
                                if (dirAtualAppPDV == "")
                                    dirAtualAppPDV = Directory.GetCurrentDirectory();
                                Directory.SetCurrentDirectory(dirAtualAppPDV + @"\Drivers\ECF\Elgin");
                            }
                            catch
                            { }
                        }
                        ret = ECFBLO.It_ecf.GerarArquivoNFPaulista(caminho, DataInicial, DataFinal);
                        // Code 1 is the only result this call treats as success.
                        if (ret.Retorno.Codigo == 1)
                        {
                            try
                            {
                                // remove o arquivo requisição do SWedaECF
                                if (Pdv.MarcaEcf == "SWEDA")
                                {
                                    // For one MarcaEcf value a helper runs before success is
                                    // recorded. If it throws, GravarErroExibirTela shows the
                                    // error, break is skipped, and the loop asks the printer to
                                    // generate the file again.
                                    FNC.EncontraDiretorioSwedaNFP();
                                }
                                blRetorno = true;
                                break;
                            }
                            catch (Exception ex)
                            {
                                 GravarErroExibirTela(ex);
                            }
                        }
                        else
                        {
                            // Failure path. The screen is closed, the errors are logged with the
                            // requested range and shown, and the operator chooses whether to
                            // retry. Declining leaves blRetorno false.
                            FechaTelaProcesso();
                            if (Pdv.UsaTecladoReduzido)
                            {
                                TECBLO.MsgECF();
                            }
                            string erroLog = @"A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.GerarArquivoNFPaulista(" + DataInicial.ToShortDateTimeString() + ", " + DataFinal.ToShortDateTimeString() + ")";
                            FNC.GravaLogInfo(erroLog, ret.Erros);
                            ExibirTelaMsg(MSG_TITULO_ECF, ret.Erros);

                            if (Pdv.UsaTecladoReduzido)
                            {
                                TECBLO.MsgConfirmacao();
                            }

                            if (!ExibirTelaPergunta(MSG_TITULO_PDV, "Falha ao gerar arquivo de Sintegra. Tentar novamente?",true))
                            {
                                break;
                            }
                        }
                    }
                    if (Pdv.ItEcf == "EGGEN")
                    {
                        int i = 0;
                        // Restoration is tried up to three times and stops as soon as the current
                        // directory equals the saved one. Failures are swallowed.
                        while (dirAtualAppPDV != Directory.GetCurrentDirectory() && i < 3)
                        {
                            try
                            {
                                Directory.SetCurrentDirectory(dirAtualAppPDV);
                            }
                            catch
                            { }
                            i++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On an unexpected exception the screen is closed and, for "EGGEN", the saved
                    // directory is restored once if it was captured. The error and message 86 are
                    // then shown, and the method returns false unless success had already been
                    // recorded.
                    FechaTelaProcesso();
                    if (Pdv.ItEcf == "EGGEN" && dirAtualAppPDV != "")
                    {
                        try
                        {
                            Directory.SetCurrentDirectory(dirAtualAppPDV);
                        }
                        catch
                        { }
                    }
                    GravarErroExibirTela(ex);
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.MsgECF();
                    }
                    ExibirTelaMsg(MSG_TITULO_ECF, 86);
                }
            }
            return blRetorno;
        }

        #endregion "Métodos"
    }
}
