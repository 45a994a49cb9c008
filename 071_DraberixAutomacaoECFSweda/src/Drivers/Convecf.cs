/*
 * Declares the native exports of Convecf.dll as static extern methods, so managed code calls the
 * DLL directly; the class has no fields and no logic of its own. String arguments go in as ANSI,
 * null-terminated copies, StringBuilder arguments are buffers the DLL writes text back into, and
 * ref or out ints receive numbers the DLL sets. Every method returns the DLL's int unchanged, so
 * checking it is left to the caller. Any state between calls lives in the one loaded module that
 * all declarations share, and this class enforces no call order; whatever sequence the DLL
 * requires must be kept by its callers.
 */
using System.Text;
using System.Runtime.InteropServices;


namespace Draberix.Automacao.ECF.Sweda.Drivers
{
    /// <summary>
    /// Only static members, so callers never need an instance; being internal, it is reachable only
    /// from within this assembly.
    /// </summary>
    internal sealed class Convecf
    {
		#region Alteraçãoo simbolo da moeda
		/// <summary>
		/// The leading backslash makes this path rooted on the drive of the process's current
		/// directory, not relative to the executable's folder, so changing the current drive
		/// changes which file is loaded. The DLL is loaded on the first call to any member. A
		/// missing file therefore shows up as DllNotFoundException at that call, and an export the
		/// DLL lacks throws EntryPointNotFoundException only when that one method is first called.
		/// Every declaration repeats the same literal so all of them bind to one loaded module; a
		/// different literal could load a second copy of the driver with separate state. Where no
		/// EntryPoint is given, the export looked up is the C# method name, and renaming such a
		/// method breaks its binding.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AlteraSimboloMoeda(string SimbMoeda);
		#endregion

		#region Alteração de alíquota
		/// <summary>
		/// ICMS_ISS goes by value as a 32-bit int and Aliq as an ANSI string; no range check
		/// happens here, so any int value reaches the DLL as is.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramaAliquota(string Aliq, int ICMS_ISS);
		#endregion

		#region Nomeação de totalizador não fiscal
		/// <summary>
		/// Indice is an int here, unlike ECF_NomeiaRelatorioGerencialMFD further down, whose Indice
		/// is a string; the two call sites are not interchangeable. A null Totaliz reaches the DLL
		/// as a null pointer, which is not the same as an empty string.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NomeiaTotalizadorNaoSujeitoIcms(int Indice, string Totaliz);
		#endregion

		#region Arrendondamento e truncamento
		/// <summary>
		/// Takes no arguments, so nothing on the managed side shapes the call; the int result is
		/// the only feedback.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramaHorarioVerao();

		/// <summary>
		/// ECF_ProgramaArredondamento and ECF_ProgramaTruncamento both take no arguments; the mode
		/// chosen is decided only by which export is called.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramaArredondamento();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramaTruncamento();
		#endregion

		#region Zerando tabelas
		/// <summary>
		/// The four ECF_ApagaTabela declarations take no arguments, so no index or filter limits
		/// what each one acts on; the choice lies entirely in the export called.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ApagaTabelaNomesRelatoriosGerenciais();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ApagaTabelaAliquotas();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ApagaTabelaNomesFormasdePagamento();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ApagaTabelaNomesNaoFiscais();
		#endregion

		#region Vinculação de operador
		/// <summary>
		/// oper is copied into a temporary ANSI buffer for the call; characters outside the system
		/// ANSI code page are replaced during conversion, so accented text depends on that code
		/// page.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramaOperador(string oper);
		#endregion

        #region Índice do comprovante não fiscal
        /// <summary>
        /// StringBuilder parameters are marshaled in and out: the runtime allocates a native buffer
        /// of the builder's Capacity plus a terminator, the DLL writes into it, and text up to the
        /// first NUL is copied back afterwards. The caller must create the builder large enough for
        /// what the DLL writes; new StringBuilder(10), for example, leaves room for ten characters.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_RetornaIndiceComprovanteNaoFiscal(StringBuilder indice);
        #endregion

		#region Diretórios
        /// <summary>
        /// The path returned here comes back as ANSI text in Caminho; size the builder for a full
        /// path, for instance capacity 260 for a path of classic MAX_PATH length.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_Registry_PathMFD(StringBuilder Caminho);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_Registry_Path(StringBuilder caminho);

		/// <summary>
		/// Same buffer rule as the other path readers: RetorCaminho must have capacity for the
		/// whole path before the call.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaPath(StringBuilder RetorCaminho);

		/// <summary>
		/// No arguments are passed, so nothing here selects which values are applied; only the int
		/// result reports back.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_Registry_Default();
		#endregion

		#region Exibir janelas
		/// <summary>
		/// Both options are ANSI strings, not bools, so callers must pass them in the text form the
		/// DLL expects; nothing here converts or validates them.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_LigaDesligaJanelas(string papel, string outros);
		#endregion

		#region Mensagens
		/// <summary>
		/// mensagem is an output buffer; an empty builder with default capacity gives the DLL only
		/// a small buffer, so create it with an explicit capacity.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_Registry_AplMensagem1(StringBuilder mensagem);
		#endregion

		#region Abertura de Cupom
		/// <summary>
		/// CGC_CPF is sent as text, so any digits or punctuation in it reach the DLL exactly as the
		/// caller formatted them.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AbreCupom(string CGC_CPF);

		/// <summary>
		/// Three separate ANSI strings; passing null for one sends a null pointer for that
		/// argument, which differs from sending an empty string.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AbreCupomMFD(string CGC, string Nome, string Endereco);
		#endregion

		#region Venda de Item
		/// <summary>
		/// Every parameter except CasasDecimais is a string, so quantity, unit price and discount
		/// must be formatted as text by the caller. Culture matters: 1.5m.ToString() under a
		/// culture with a comma decimal separator yields "1,5", not "1.5", and that text is what
		/// the DLL receives.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VendeItem(string Codigo, string Descricao, string Aliquota, string TipoQuantidade, string Quantidade, int CasasDecimais, string ValorUnitario, string TipoDesconto, string Desconto);

		/// <summary>
		/// ValorUnitario comes before Quantidade here, the reverse of ECF_VendeItem; both are
		/// strings, so swapped arguments compile without error.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VendeItemDepartamento(string Codigo, string Descricao, string Aliquota, string ValorUnitario, string Quantidade, string Acrescimo, string Desconto, string IndiceDepartamento, string UnidadeMedida);

		/// <summary>
		/// No CasasDecimais argument, and Quantidade precedes ValorUnitario as in ECF_VendeItem but
		/// unlike ECF_VendeItemDepartamento.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VendeItemTresDecimais(string Codigo, string Descricao, string Aliquota, string Quantidade, string ValorUnitario, string TipoDesconto, string Desconto);
		#endregion

		#region Cancelamentos
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CancelaItemAnterior();

		/// <summary>
		/// NumeroItem is text, not an int; an item number read back through ECF_UltimoItemVendido
		/// arrives in a StringBuilder and can be passed on with ToString().
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CancelaItemGenerico(string NumeroItem);

		/// <summary>
		/// Both cFlag and cItem are strings, so the item reference must be converted to text as for
		/// ECF_CancelaItemGenerico.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CancelaAcrescimoDescontoItemMFD(string cFlag, string cItem);

		/// <summary>
		/// All four arguments are positional strings; moving one shifts the meaning of each later
		/// one with no compile error.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AcrescimoDescontoItemMFD(string Item, string AcrescDesc, string TipoAcresDesc, string ValAcrescDesc);

		/// <summary>
		/// Declared under the C# name ECF_AcrescimoDescontoItemMFD but bound through EntryPoint to
		/// the ECF_IdentificaConsumidor export, the same native function as the
		/// ECF_IdentificaConsumidor declaration below. C# overload resolution picks by argument
		/// types, so a call with three StringBuilders reaches ECF_IdentificaConsumidor, not the
		/// ECF_AcrescimoDescontoItemMFD export.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll", EntryPoint = "ECF_IdentificaConsumidor")]
		public static extern int ECF_AcrescimoDescontoItemMFD(StringBuilder nome, StringBuilder endereco, StringBuilder cgc);

		/// <summary>
		/// Takes only the flag, unlike the item-level cancel above, which also takes an item.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CancelaAcrescimoDescontoSubtotalMFD(string cFlag);
		#endregion

		#region Cancelamento de Cupom
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CancelaCupom();
		#endregion

		#region Fechar cupom resumido
		/// <summary>
		/// Two ANSI strings; a long Mensagem is passed whole, and nothing here trims it to any
		/// device limit.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FechaCupomResumido(string FormaPagamento, string Mensagem);
		#endregion

		#region SubTotal
		/// <summary>
		/// The subtotal comes back as text; parsing it into a number is the caller's job, and the
		/// culture used for parsing decides how a decimal separator is read.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_SubTotal(StringBuilder SubTot);
		#endregion

		#region Pegar último item vendido
		/// <summary>
		/// NumeroItem is filled by the DLL; its content can be passed straight on to
		/// ECF_CancelaItemGenerico via ToString().
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_UltimoItemVendido(StringBuilder NumeroItem);
		#endregion

		#region Funções de forma de Pagamento
        /// <summary>
        /// Parcelas is a string like the amount, so an instalment count must be converted to text
        /// before the call.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_EfetuaFormaPagamentoMFD(string FormaPag, string ValorFPag, string Parcelas, string NomeFPag);

		/// <summary>
		/// Six strings in fixed order; the three AcrescimoDesconto arguments sit between
		/// FormaPagamento and ValorPago, so misplacing one silently shifts every later argument.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FechaCupom(string FormaPagamento, string AcrescimoDesconto , string TipoAcrescimoDesconto , string ValorAcrescimoDesconto , string ValorPago, string Mensagem);

		/// <summary>
		/// Takes the same three AcrescimoDesconto strings that ECF_FechaCupom takes in its second
		/// to fourth positions, in the same order.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_IniciaFechamentoCupom(string AcrescimoDesconto, string TipoAcrescimoDesconto, string ValorAcrescimoDesconto);

        /// <summary>
        /// No arguments; the int result is the only thing that comes back.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_TotalizaCupomMFD();

		/// <summary>
		/// Two strings: the form and the amount as text, formatted by the caller as for
		/// ECF_VendeItem.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_EfetuaFormaPagamento(string FormaPagamento, string ValorFormaPagamento);

        /// <summary>
        /// Same first two arguments as ECF_EfetuaFormaPagamento plus a third string, Descricao,
        /// appended at the end.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_EfetuaFormaPagamentoDescricaoForma(string FormaPagamento, string ValorFormaPagamento, string Descricao);
		#endregion

		#region Identificar Cliente
		/// <summary>
		/// Unlike ECF_AbreCupomMFD, which takes customer data as input strings, this takes three
		/// StringBuilders, so the DLL can write into all three buffers; each must be given capacity
		/// by the caller. The three-StringBuilder overload of ECF_AcrescimoDescontoItemMFD binds to
		/// this same export.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_IdentificaConsumidor(StringBuilder nome, StringBuilder endereco, StringBuilder CGC_CPF);
		#endregion

		#region Valor Pago Ultimo Cupom
		/// <summary>
		/// ValorCupom receives text; a parse failure on the managed side is the caller's to handle,
		/// as the DLL's int result says nothing about the format.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ValorPagoUltimoCupom(StringBuilder ValorCupom);
		#endregion

		#region Fecha Cupom Generico
		/// <summary>
		/// A single ANSI string; a null Mensagem arrives as a null pointer rather than as an empty
		/// message.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_TerminaFechamentoCupom(string Mensagem);
		#endregion

		#region Acrescimo e Desconto Subtotal
		/// <summary>
		/// Flag, Tipo and Valor are all strings, so their order is the only thing telling them
		/// apart at the call site.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_AcrescimoDescontoSubtotalMFD(string Flag, string Tipo, string Valor);
		#endregion

		#region Sangria
		/// <summary>
		/// The amount goes in as text, formatted by the caller.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_Sangria(string Valor);
		#endregion

		#region Valor total registradores
		/// <summary>
		/// registradores must be sized for the whole text the DLL writes, which for a register dump
		/// can be long; a small default builder gives the DLL a short buffer.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaRegistradoresFiscais(StringBuilder registradores);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaRegistradoresNaoFiscais(StringBuilder registradores);
		#endregion

		#region Função de Estorno dentro de Fechamento
		/// <summary>
		/// FormaOrigem and FormaDestino are both strings; swapping them compiles, and the DLL
		/// receives them in the order given.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_EstornoFormasPagamento(string FormaOrigem, string FormaDestino, string Valor);
		#endregion

		#region Aumenta descrição do item
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AumentaDescricaoItem(string Descricao);
		#endregion

		#region Definições de preço e quantidade
		/// <summary>
		/// A single string; no unit list is checked on the managed side.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_UsaUnidadeMedida(string UnidadeMedida);
		#endregion

		#region Pegar COO
		/// <summary>
		/// Ret receives the counter as text; convert it with int.Parse or similar only after
		/// checking the int result.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaCOO(StringBuilder Ret);
		#endregion

		#region Z Automatica
		/// <summary>
		/// ECF_ZAUTO and ECF_FechamentoDoDia take no arguments, while ECF_ReducaoZ further down
		/// takes Data and Hora strings; the three are distinct exports.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ZAUTO();
		#endregion

		#region Redução Z
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FechamentoDoDia();
		#endregion

		#region Fechar a porta serial
		/// <summary>
		/// ECF_FechaPortaSerial and ECF_AbrePortaSerial take no arguments, so nothing here chooses
		/// the port; ECF_RetornaPortaVelocidade reports port and speed into two StringBuilders.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FechaPortaSerial();
		#endregion

		#region Abrir Porta Serial
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AbrePortaSerial();
		#endregion

		#region Em próxima função realizar corte automatico
        /// <summary>
        /// tipoCorte goes by value as an int; no range is checked here.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_AtivaDesativaCorteProximoMFD(int tipoCorte);

        /// <summary>
        /// Corte is passed by value, so the DLL cannot write a flag back through it; any answer
        /// comes only through the int result.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaFlagCorteMFD(int Corte);
		#endregion

		#region Configurar ECF
		/// <summary>
		/// The parameter name Velociadde is used as it stands; only position reaches the DLL, but
		/// C# callers using named arguments must spell it exactly this way.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ConfigurarECF(string Guilhotina, string Velociadde, string Modo, string Beep);
		#endregion

		#region Retorno da impressora
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornoImpressora(ref int ACK, ref int ST1, ref int ST2);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornoImpressora(ref int ACK, ref int ST1, ref int ST2, ref int ST3);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NumeroCaixa(StringBuilder NumeroCaixa);

        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_RetornoImpressoraMFD(ref int ACK, ref int ST1, ref int ST2, ref int ST3);
		#endregion

		#region Casas decimais programadas
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_CasasDecimaisProgramada(StringBuilder preco, StringBuilder quantidade);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_PercentualLivreMFD(StringBuilder cMemoriaLivre);
		#endregion

		#region Captura Documentos
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CapturaDocumentos(string TipoDownload, string ArquivoDestino, string COOInicial, string COOFinal, string Mostra);
		#endregion

		#region Download Memoria Fiscal
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_DownloadMF(string Arquivo);
		#endregion

		#region Download Memoria Fiscal estendida
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_DownloadMFD(string Arquivo, string TipoDownload, string ParametroInicial, string ParametroFinal, string UsuarioECF);
		#endregion

		#region Verifica Z Automática Pendente
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaZPendente(StringBuilder zPendente);
		#endregion

        #region Suprimento
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_Suprimento(string Valor, string FormaPag);
		#endregion

		#region Redução Z
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ReducaoZ(string Data, string Hora);
		#endregion

		#region Leitura X
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_LeituraX();
		#endregion

		#region Imprimir Configurações de Impressora
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ImprimeConfiguracoesImpressora();
		#endregion

		#region Verifica Impressora Ligada
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaImpressoraLigada();
		#endregion

		#region Modelo ECF
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaModeloEcf();
		#endregion

		#region Leitura de Memória Fiscal por Data
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_LeituraMemoriaFiscalData(string ZDataInicial, string ZDataFinal);
		#endregion

		#region Leitura de memória fiscal por Redução
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_LeituraMemoriaFiscalReducao(string ZCRZInicial, string ZCRZFinal);
		#endregion

 		#region Leitura de Memória Fiscal Data
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_LeituraMemoriaFiscalDataMFD(string DataIni, string DataFim, string Flag);
		#endregion

		#region Leitura Memoria Fiscal Reducao
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_LeituraMemoriaFiscalReducaoMFD(string RedIni, string RedFim, string Flag);
		#endregion

		#region ECF_ProgramaFormaPagamentoMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_ProgramaFormaPagamentoMFD(string FormaPagto, string OperacaoTef);
		#endregion

		#region Nomeia Relatório Gerencial
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_NomeiaRelatorioGerencialMFD(string Indice, string Descricao);
		#endregion

		#region Respondendo Cupom Adicional
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_CupomAdicionalMFD();
		#endregion

		#region Consulta Memória Serial Data
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_LeituraMemoriaFiscalSerialDataMFD(string DataIni, string DataFim, string Flag);
		#endregion

        #region Leitura da Memória Fiscal Serial por Data

        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_LeituraMemoriaFiscalSerialData(string ZDataInicial, string ZDataFinal);
		#endregion

		#region Numero de série
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NumeroSerie(StringBuilder NumeroSerie);
        #endregion

        #region Numero Serie MFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_NumeroSerieMFD(StringBuilder NumeroSerie);
        #endregion

        #region Numero Série Memória Fiscal
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_NumeroSerieMemoriaMFD(StringBuilder NumeroSerieMFD);
        #endregion

        #region  ECF_MarcaModeloTipoImpressoraMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_MarcaModeloTipoImpressoraMFD(StringBuilder Marca, StringBuilder Modelo, StringBuilder Tipo);
		#endregion

		#region Número Loja
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NumeroLoja(StringBuilder NumeroLoja);
        #endregion

        #region Numero Cupom
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_NumeroCupom(StringBuilder NumeroCupom);
		#endregion

		#region Cliche
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ClicheProprietario(StringBuilder Cliche);
        #endregion

        #region Versão firmware
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VersaoFirmware(StringBuilder VersaoFirmware);
        #endregion

        #region Versão firmware MFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VersaoFirmwareMFD(StringBuilder VersaoFirmware);
        #endregion

        #region Retorna de Alíquota
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_RetornoAliquotas(StringBuilder Aliq);
		#endregion

		#region	Leitura Totalizadores Não Fiscais
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaTotalizadoresNaoFiscaisMFD(StringBuilder Totalizadores);
		#endregion

 		#region ECF_VerificaTotalizadoresNaoFiscaisEx
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaTotalizadoresNaoFiscaisEx(StringBuilder Totalizadores);
		#endregion

        #region ECF_VerificaTruncamento
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaTruncamento(StringBuilder Flag);
        #endregion

		#region ECF_InicioFimGTsMFD
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_InicioFimGTsMFD(StringBuilder gtInicial, StringBuilder gtFinal);
        #endregion

		#region ECF_AcrescimosICMSISS
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AcrescimosICMSISS(StringBuilder icms, StringBuilder iss);
        #endregion

		#region ECF_CancelamentosICMSISS
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CancelamentosICMSISS(StringBuilder icms, StringBuilder iss);
        #endregion

		#region ECF_DescontosICMSISS
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_DescontosICMSISS(StringBuilder icms, StringBuilder iss);
        #endregion

		#region Venda Bruta
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VendaBruta(StringBuilder vendaBruta);

		#endregion

		#region Verificação da RZ sem redução
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaTotalizadoresParciaisMFD(StringBuilder Totalizadores);
		#endregion

		#region Número de COO
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_COO(StringBuilder COOIni, StringBuilder COOAtual);
		#endregion

		#region Contador Fita Detalhe
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_ContadorFitaDetalheMFD(StringBuilder ContadorFita);
		#endregion

		#region Contador de Relatório Gerencial
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_ContadorRelatoriosGerenciaisMFD(StringBuilder Relatorios);
		#endregion

		#region ECF_ContadorOperacoesNaoFiscaisCanceladasMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_ContadorOperacoesNaoFiscaisCanceladasMFD(StringBuilder OperacoesCanceladas);
		#endregion

		#region ECF_DadosUltimaReducaoMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_DadosUltimaReducaoMFD(StringBuilder DadosReducao);
		#endregion

		#region ECF_DadosReducaoMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_DadosReducaoMFD(string CRZ, StringBuilder dados);
		#endregion

		#region Registros tipo 60
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RegistrosTipo60();
		#endregion

		#region Relatório tipo 60 mestre
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RelatorioTipo60Mestre();
		#endregion

		#region Relatório tipo 60 analítico
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RelatorioTipo60Analitico();
		#endregion

		#region ECF_RelatorioTipo60AnaliticoMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_RelatorioTipo60AnaliticoMFD();
		#endregion

        #region Relatório Sintegra MFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_RelatorioSintegraMFD(string Arquivo, string MesInic, string AnoInic, string Razao, string Endereco, string Numero, string Complemento, string Bairro, string Cidade, string CEP, string Telefone, string Fax, string Contato);
        #endregion

        #region ECF_ReproduzirMemoriaFiscalMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_ReproduzirMemoriaFiscalMFD(string Tipo, string FaixaIni, string FaixaFin, string PatTxt, string PatBin);
        #endregion

        #region Referente a reducao
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_DataHoraReducao(StringBuilder Data, StringBuilder Hora);
		#endregion

		#region Versão dll
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VersaoDll(StringBuilder Versao);
		#endregion

		#region Gaveta
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AcionaGaveta();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaEstadoGaveta(out int EstadoGav);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaEstadoGavetaStr(StringBuilder EstadoGav);
		#endregion

		#region ECF_ContadorCupomFiscalMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_ContadorCupomFiscalMFD(StringBuilder CuponsEmitidos);
		#endregion

		#region Numero Cupons Cancelados
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NumeroCuponsCancelados(StringBuilder NumeroCancelamentos);
		#endregion

		#region Numero Operacoes Nao Fiscais
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NumeroOperacoesNaoFiscais(StringBuilder NumeroOperacoes);
		#endregion

		#region Número de Intervenções
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NumeroIntervencoes(StringBuilder NumeroIntervencoes);
		#endregion
		
		#region Número de reduções
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_NumeroReducoes(StringBuilder NumeroReducoes);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ReducoesRestantesMFD(StringBuilder Reducoes);
		#endregion

		#region Retorno dos Contadores no valor do não - fiscal
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ContadoresTotalizadoresNaoFiscais(StringBuilder Contadores);
		#endregion

		#region Contador geral
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_GrandeTotal(StringBuilder GrandeTotal);
		#endregion

		#region MinutosLigada
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_MinutosLigada(StringBuilder Minutos);
		#endregion

        #region Data de movimento
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_DataMovimento(StringBuilder Data);
		#endregion

        #region Data de Moviment Ultima Reducao
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_DataMovimentoUltimaReducaoMFD(StringBuilder DataMovimentoUltimaRZ);
		#endregion

        #region CNPJ.
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_CNPJMFD(StringBuilder CNPJ);
        #endregion

        #region Data e Hora Impressora Fiscal
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_DataHoraImpressora(StringBuilder Data, StringBuilder Hora);
        #endregion

		#region Programação do Descritor de Forma de Pagamento
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_Verifica20DescricaoFormasPagamento(StringBuilder pagam);
		#endregion

		#region Descritor de relatório gerencial
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaRelatorioGerencialProgMFD(StringBuilder rg);
		#endregion

		#region GrandeTotalUltimaReducaoMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_GrandeTotalUltimaReducaoMFD(StringBuilder gt);
		#endregion

		#region ECF_InscricaoEstadualMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_InscricaoEstadualMFD(StringBuilder IE);
		#endregion

		#region ECF_InscricaoMunicipalMFD
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_InscricaoMunicipalMFD(StringBuilder IM);
		#endregion

		#region Situação da impressora
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaEstadoImpressoraMFD(ref int ACK, ref int st1, ref int st2, ref int st3);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornoImpressoraStr(StringBuilder ACK, StringBuilder st1, StringBuilder st2);
		#endregion

		#region Modo da impressora
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaModoOperacao(StringBuilder modoOperacao);
		#endregion

		#region Leitura de Alíquotas com Indice
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_LerAliquotasComIndice(StringBuilder aliquotas);
		#endregion

        #region Leitura Relatório Gerencial
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaRelatorioGerencialMFD(StringBuilder Relatorios);
		#endregion

		#region Leitura Valor Totalizadores Não Fiscais
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_ValorTotalizadorNaoFiscalMFD(string Totalizador, StringBuilder ValorTotal);
		#endregion

		#region Identificação dos meios de pagamento
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_VerificaFormasPagamentoMFD(StringBuilder FormasPagamento);
		#endregion

		#region Mapa resumo e tipo do ECF
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_MapaResumoMFD();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_MapaResumo();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaTipoEcf(StringBuilder Tipo);
		#endregion

		#region Totais Não Fiscais
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaAcrescimoNF(StringBuilder Acrescimo);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaDescontoNF(StringBuilder Acrescimo);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaCancelamentoNF(StringBuilder Acrescimo);
		#endregion

		#region Status da impressora
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_StatusRelatorioGerencial(StringBuilder Status);

        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_StatusEstendidoMFD(ref int iStatus);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_StatusCupomFiscal(StringBuilder Status);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_StatusComprovanteNaoFiscalNaoVinculado(StringBuilder Status);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_StatusComprovanteNaoFiscalVinculado(StringBuilder Status);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaDiaAberto(StringBuilder Status);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_TipoUltimoDocumento(StringBuilder Status);
		#endregion

		#region Último documento e modo TEF
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_UltimoDocumento(StringBuilder modo, StringBuilder doc, StringBuilder fase, StringBuilder COO);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_IniciaModoTEF();
		#endregion

		#region VinculadoTEF
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AbreComprovanteNaoFiscalVinculado(string FormaPag, string Valor, string NumeroCupom);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AbreComprovanteNaoFiscalVinculadoMFD(string FormaPag, string Valor, string NumeroCupom, string CNPJ, string Nome, string Endereco);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_UsaComprovanteNaoFiscalVinculadoTEF(string Texto);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_UsaComprovanteNaoFiscalVinculado(string Texto);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FechaComprovanteNaoFiscalVinculado();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FinalizaModoTEF();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_SegundaViaNaoFiscalVinculadoMFD();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ReimpressaoNaoFiscalVinculadoMFD();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_EstornoNaoFiscalVinculadoMFD(string CGC, string Nome, string Endereco);
		#endregion

		#region Funções TEF
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_TEF_ImprimirRespostaCartao(string path, string MeioPag, string Travar, string valor);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_TEF_ImprimirResposta(string path, string MeioPag, string Travar);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_TEF_FechaRelatorio();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_TEF_EsperarArquivo(string path, string Tempo, string Travar);
		#endregion

		#region Funções Relatorio Gerencial TEF
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RelatorioGerencialTEF(string Texto);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_UsaRelatorioGerencialMFDTEF(string Texto);
		#endregion

		#region Funções Não Fiscal
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RecebimentoNaoFiscal(string IndiceTot, string Valor, string MeioPagamento);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AcrescimoItemNaoFiscalMFD(string numItem, string AcresDesc, string TipoAcresDesc, string vlrAcresDesc);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_CancelaItemNaoFiscalMFD(string numItem);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_SubTotalComprovanteNaoFiscalMFD(StringBuilder SubTot);
		#endregion

		#region Imprime Cheque
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramarLeiauteCheque(string NumBanco, string LeiauteBanco);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramaMoedaSingular(string MoedaSingular);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ProgramaMoedaPlural(string MoedaPlural);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaStatusChequeStr(StringBuilder VerificaStatusCheque);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RetornaPortaVelocidade(StringBuilder Porta, StringBuilder Velocidade);

		/// <summary>
		/// out int, so StatusCheque need not be set first; ECF_VerificaStatusChequeStr above
		/// returns the same kind of status as text.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_VerificaStatusCheque(out int StatusCheque);

		/// <summary>
		/// Six strings in order; Data is plain text and its format is not enforced here.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ImprimeCheque(string Banco, string Valor, string Nominal, string Cidade, string Data, string Mensagem);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_ImprimeCopiaCheque();

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_IncluiCidadeFavorecido(string Cidade, string Nominal);	
		#endregion

		#region Recebimento não fiscal
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AbreRecebimentoNaoFiscalMFD(string CGC, string Nome, string Endereco);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_EfetuaRecebimentoNaoFiscalMFD(string IndiceTotal, string ValorReceb);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FechaRecebimentoNaoFiscalMFD(string Mensagem);

		/// <summary>
		/// Six strings; the second to fourth carry the adjustment as text, in the same order used
		/// by ECF_IniciaFechamentoCupom.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AbreRecebimentoNaoFiscal(string indice, string tipoacredesc, string tipovalor, string acredesci, string receb, string texto);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_EfetuaFormaPagamentoNaoFiscal(string FormaPagam, string ValorFormaPagam);

		/// <summary>
		/// Flag, Tipo, Val: the same order as ECF_AcrescimoDescontoSubtotalMFD.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_AcrescimoDescontoSubtotalRecebimentoMFD(string Flag, string Tipo, string Val);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_TotalizaRecebimentoMFD();
		#endregion

		#region Relatório Gerencial
        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_AbreRelatorioGerencial();

        [DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
        public static extern int ECF_AbreRelatorioGerencialMFD(string Relatorio);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_EnviarTextoCNF(string Texto);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_RelatorioGerencial(string Texto);

		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_UsaRelatorioGerencialMFD(string Texto);

		/// <summary>
		/// No arguments; only the int result reports back.
		/// </summary>
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_FechaRelatorioGerencial();
		#endregion

		#region Funções do Cat52
		[DllImport(@"\Drivers\ECF\Sweda\Convecf.dll")]
		public static extern int ECF_GeraRegistrosCAT52MFD(string pathbin, string datas);
		#endregion
	}
}
