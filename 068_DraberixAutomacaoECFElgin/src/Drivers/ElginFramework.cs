/*
 * Exposes functions exported by two native libraries, Elgin.dll and Elgin_10010.dll, as static
 * extern methods that the rest of the driver calls to run the printer: coupons, item sales,
 * payments, non-fiscal receipts and vouchers, managerial reports, X and Z readings, memory dumps
 * and status or counter queries. No managed logic sits between caller and library: each method
 * marshals its arguments and hands back the native int result unchanged. Amounts, quantities,
 * dates and flags travel as strings, so formatting is entirely the caller's job. Output comes back
 * through ref strings marshaled as VBByRefStr or through StringBuilder buffers, and in both cases
 * the caller sizes the buffer. The declarations impose no call order, so sequences such as opening
 * a coupon before selling items are left to callers and the native library.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Automacao.ECF.Elgin.Drivers
{
    /// <summary>
    /// Holds only static extern declarations, so it has no fields, no state and no need for
    /// instances. The runtime loads each library on the first call to a method bound to it. A
    /// missing file therefore shows up as DllNotFoundException, and a missing export as
    /// EntryPointNotFoundException, at that first call rather than when the class is first used.
    /// </summary>
    internal sealed class ElginFramework
    {
        #region Statement BLOCK

        /// <summary>
        /// Each path begins with a backslash, so Windows resolves it from the root of the current
        /// drive. String parameters here and below use the C# default ANSI marshaling, which
        /// converts text to the system code page. A null String reaches the library as a null
        /// pointer.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ImprimeCheque")]
        public static extern int Elgin_ImprimeCheque(String Banco, String Valor, String Favorecido,
                                               String Cidade, String Data, String Mensagem);

        /// <summary>
        /// The ref int is passed as a pointer to the caller's variable, so the library sees its
        /// value on entry and can overwrite it. The int return value is a separate status code.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaStatusCheque")]
        public static extern int Elgin_VerificaStatusCheque(ref int iStatusCheque);

        /// <summary>
        /// Takes no arguments and reports only through its int result. This class never interprets
        /// any result, so every caller has to check it.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ProgramaTruncamento")]
        public static extern int Elgin_ProgramaTruncamento();

        /// <summary>
        /// NumeroLinhas is passed by value as a 32-bit integer. No range check happens here, so any
        /// limit is enforced only by the library.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_LinhasEntreCupons")]
        public static extern int Elgin_LinhasEntreCupons(int NumeroLinhas);

        /// <summary>
        /// The baud rate is sent as text, not as a number, and nothing here validates it.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ProgramaBaudRate")]
        public static extern int Elgin_ProgramaBaudRate(String BaudRate);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_AumentaDescricaoItem")]
        public static extern int Elgin_AumentaDescricaoItem(String Descricao);


        /// <summary>
        /// Bound to Elgin_10010.dll while many neighbouring declarations use Elgin.dll, so a single
        /// coupon flow can load both libraries. Moving a declaration to the other file changes
        /// which export runs, or makes the call fail with EntryPointNotFoundException.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AbreCupom")]
        public static extern int Elgin_AbreCupom(String CGC_CPF);


        /// <summary>
        /// Takes no arguments and returns only the native status code, as do the other report
        /// triggers further down.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_RelatorioTipo60Analitico")]
        public static extern int Elgin_RelatorioTipo60Analitico();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CupomAdicionalMFD")]
        public static extern int Elgin_CupomAdicionalMFD();

        /// <summary>
        /// With VBByRefStr, Valor is marshaled as an ANSI buffer sized to the managed string's
        /// current length, and the caller's string is replaced with the buffer contents after the
        /// call. Callers therefore pre-fill it, for example with new string(' ', 20) to allow 20
        /// characters of result.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ValorFormaPagamento")]
        public static extern int Elgin_ValorFormaPagamento(String FormaPagto,
                                                     [MarshalAs(UnmanagedType.VBByRefStr)] ref String Valor);

        /// <summary>
        /// Both arguments are strings, including the item number. Callers convert numbers to text
        /// themselves, and the wrapper adds no padding.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_CancelaAcrescimoNaoFiscalMFD")]
        public static extern int Elgin_CancelaAcrescimoNaoFiscalMFD(String NumItem, String AcresDesc);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_CancelaAcrescimoDescontoSubtotalRecebimentoMFD")]
        public static extern int Elgin_CancelaAcrescimoDescontoSubtotalRecebimentoMFD(String AcresDesc);

        /// <summary>
        /// This one-call close is bound to Elgin.dll, while the split close pair,
        /// Elgin_IniciaFechamentoCupom and Elgin_TerminaFechamentoCupom, is bound to
        /// Elgin_10010.dll. Switching between the two styles therefore also switches libraries.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_FechaCupom")]
        public static extern int Elgin_FechaCupom(String FormaPagamento, String AcrescimoDesconto,
                                            String TipoAcresDesc, String ValorAcresDesc, String ValorPago,
                                            String Mensagem);

        /// <summary>
        /// Troco is written back through VBByRefStr, so the string passed in must already be long
        /// enough for the value. The library's text replaces the caller's string after return.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_TotalDocTroco")]
        public static extern int Elgin_TotalDocTroco([MarshalAs(UnmanagedType.VBByRefStr)] ref String Troco);


        /// <summary>
        /// Takes three strings where Elgin_AbreCupom takes one. Both are bound to Elgin_10010.dll
        /// as distinct exports.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AbreCupomMFD")]
        public static extern int Elgin_AbreCupomMFD(String CGC_CPF, String Nome, String Endereco);

        /// <summary>
        /// The coupon number arrives as text in the caller's pre-sized string. Check the int result
        /// before relying on that text.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_NumeroCupom")]
        public static extern int Elgin_NumeroCupom([MarshalAs(UnmanagedType.VBByRefStr)] ref String aNumeroCupom);


        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CancelaCupom")]
        public static extern int Elgin_CancelaCupom();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_TerminaFechamentoCupom")]
        public static extern int Elgin_TerminaFechamentoCupom(String Mensagem);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_IniciaFechamentoCupom")]
        public static extern int Elgin_IniciaFechamentoCupom(String AcrescimoDesconto,
                                                       String TipoAcrescimoDesconto,
                                                       String ValorAcrescimoDesconto);

        /// <summary>
        /// Takes separate increase and discount values instead of the single value used by
        /// Elgin_IniciaFechamentoCupom. It is also bound to Elgin.dll rather than Elgin_10010.dll.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_IniciaFechamentoCupomMFD")]
        public static extern int Elgin_IniciaFechamentoCupomMFD(String AcrescimoDesconto,
                                                      String TipoAcrescimoDesconto, String ValorAcrescimo,
                                                      String ValorDesconto);

        /// <summary>
        /// CasasDecimais is the only integer among the nine arguments and is passed by value.
        /// Codes, quantities and amounts are all text, so the caller chooses digits and separators
        /// and the wrapper checks none of them.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_VendeItem")]
        public static extern int Elgin_VendeItem(String Codigo, String Descricao, String Aliquota,
                                           String TipoQuantidade, String Quantidade,
                                           int CasasDecimais, String ValorUnitario,
                                           String TipoDesconto, String Desconto);

        /// <summary>
        /// Takes nine strings in a different order and set from Elgin_VendeItem, with no integer
        /// argument. The C# order must match the native export, because the marshaler cannot detect
        /// swapped strings.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_VendeItemDepartamento")]
        public static extern int Elgin_VendeItemDepartamento(String aCodProd, String aDescricao, String aAliquota,
                                                       String aValUnit, String aQuantidade, String aAcrescimo,
                                                       String aDesconto, String aIdcDepto, String aUnidMedida);

        /// <summary>
        /// Both Elgin_CancelaItemGenerico overloads bind the same export. C# picks one by argument
        /// count, and the library receives as many string pointers as the chosen overload passes.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CancelaItemGenerico")]
        public static extern int Elgin_CancelaItemGenerico(String NumeroItem);

        /// <summary>
        /// This overload passes a second string after the item number, against the same entry point
        /// as the one above.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CancelaItemGenerico")]
        public static extern int Elgin_CancelaItemGenerico(String aNumItem, String Quantidade);

        /// <summary>
        /// Bound to Elgin_10010.dll together with the variant that adds a description. The variant
        /// that adds an instalment count, Elgin_EfetuaFormaPagamentoMFD, lives in Elgin.dll.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_EfetuaFormaPagamento")]
        public static extern int Elgin_EfetuaFormaPagamento(String FormaPagamento,
                                                      String ValorFormaPagamento);

        /// <summary>
        /// All four arguments are strings, including the item number and the type selector. The
        /// wrapper passes them through unchanged.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AcrescimoDescontoItemMFD")]
        public static extern int Elgin_AcrescimoDescontoItemMFD(String Item, String AcrescimoDesconto,
                                                      String TipoAcrescimoDesconto,
                                                      String ValorAcrescimoDesconto);

        /// <summary>
        /// Takes only a flag string, which alone selects what the library cancels. Nothing here
        /// checks it.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CancelaAcrescimoDescontoSubtotalMFD")]
        public static extern int Elgin_CancelaAcrescimoDescontoSubtotalMFD(String Flag);

        /// <summary>
        /// Same flag string as the subtotal variant, plus the item number as text.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CancelaAcrescimoDescontoItemMFD")]
        public static extern int Elgin_CancelaAcrescimoDescontoItemMFD(String Flag, String Item);

        /// <summary>
        /// The marshaler copies the buffer back into ValorPago even when the int result reports
        /// failure. The string's content is meaningful only after that result has been checked.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ValorPagoUltimoCupom")]
        public static extern int Elgin_ValorPagoUltimoCupom([MarshalAs(UnmanagedType.VBByRefStr)] ref String ValorPago);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_EfetuaFormaPagamentoDescricaoForma")]
        public static extern int Elgin_EfetuaFormaPagamentoDescricaoForma(String FormaPagamento,
                                                                    String ValorFormaPagamento, String DescricaoFormaPagto);

        /// <summary>
        /// Origin form, destination form and value are all strings passed through as given.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_EstornoFormasPagamento")]
        public static extern int Elgin_EstornoFormasPagamento(String FormaOrigem, String FormaDestino, String Valor);


        /// <summary>
        /// Opening and closing a managerial report are separate exports, and nothing here pairs
        /// them. A caller that opens a report must make the matching close call itself.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AbreRelatorioGerencial")]
        public static extern int Elgin_AbreRelatorioGerencial();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_FechaRelatorioGerencial")]
        public static extern int Elgin_FechaRelatorioGerencial();

        /// <summary>
        /// Two VBByRefStr buffers are filled in one call. Each is limited by the length of the
        /// string passed for it.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_LeNomeRelatorioGerencial")]
        public static extern int Elgin_LeNomeRelatorioGerencial(
            [MarshalAs(UnmanagedType.VBByRefStr)] ref String codigo,
            [MarshalAs(UnmanagedType.VBByRefStr)] ref String nomeRelatorio);

        /// <summary>
        /// Indice is passed by reference as VBByRefStr, so the library can read the index and also
        /// rewrite it. Callers should not assume the string is unchanged afterwards.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AbreRelatorioGerencialMFD")]
        public static extern int Elgin_AbreRelatorioGerencialMFD([MarshalAs(UnmanagedType.VBByRefStr)] ref String Indice);

        /// <summary>
        /// Sends one block of text per call. There is no splitting or length handling here, so long
        /// text reaches the library as is.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_RelatorioGerencial")]
        public static extern int Elgin_RelatorioGerencial(String Texto);


        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_LeituraX")]
        public static extern int Elgin_LeituraX();

        /// <summary>
        /// Date and time are plain strings, and their format is not enforced here.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ReducaoZ")]
        public static extern int Elgin_ReducaoZ(String aData, String aHora);

        /// <summary>
        /// Period bounds and the reading flag are strings. Choosing a date range or a
        /// reduction-number range is done by calling this or Elgin_LeituraMemoriaFiscalReducao.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_LeituraMemoriaFiscalData")]
        public static extern int Elgin_LeituraMemoriaFiscalData(String dataInicial, String DataFinal, String FlagLeitura);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_LeituraMemoriaFiscalReducao")]
        public static extern int Elgin_LeituraMemoriaFiscalReducao(String reducaoInicial, String reducaoFinal,
                                                             String FlagLeitura);


        /// <summary>
        /// Totalizer identifier, amount and payment form are all strings. The wrapper does not look
        /// any of them up.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_RecebimentoNaoFiscal")]
        public static extern int Elgin_RecebimentoNaoFiscal(String aIdTotalizador, String aValRec, String aFormPagto);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AbreComprovanteNaoFiscalVinculado")]
        public static extern int Elgin_AbreComprovanteNaoFiscalVinculado(String aFormPagto, String aValor,
                                                                   String aNumCupom);

        /// <summary>
        /// Takes the same first three arguments as Elgin_AbreComprovanteNaoFiscalVinculado plus
        /// three more strings. Both are bound to Elgin_10010.dll.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AbreComprovanteNaoFiscalVinculadoMFD")]
        public static extern int Elgin_AbreComprovanteNaoFiscalVinculadoMFD(String aFormPagto, String aValor, String aNumCupom,
                                                                      String aCGC, String aNome, String aEndereco);

        /// <summary>
        /// Passes the voucher text through with no line splitting, the same as the managerial
        /// report text.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_UsaComprovanteNaoFiscalVinculado")]
        public static extern int Elgin_UsaComprovanteNaoFiscalVinculado(String aTexto);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_SegundaViaNaoFiscalVinculadoMFD")]
        public static extern int Elgin_SegundaViaNaoFiscalVinculadoMFD();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_FechaComprovanteNaoFiscalVinculado")]
        public static extern int Elgin_FechaComprovanteNaoFiscalVinculado();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AcrescimoItemNaoFiscalMFD")]
        public static extern int Elgin_AcrescimoItemNaoFiscalMFD(String NumItem, String AcresDesc, String Tipo, String Valor);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CancelaItemNaoFiscalMFD")]
        public static extern int Elgin_CancelaItemNaoFiscalMFD(String NumItem);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_FechaRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_FechaRecebimentoNaoFiscalMFD(String Mensagem);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_CancelaRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_CancelaRecebimentoNaoFiscalMFD(String CgcCpf, String Nome, String Endereco);

        /// <summary>
        /// Bound to Elgin.dll, while Elgin_SegundaViaNaoFiscalVinculadoMFD is in Elgin_10010.dll.
        /// Neither takes arguments.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ReimpressaoNaoFiscalVinculadoMFD")]
        public static extern int Elgin_ReimpressaoNaoFiscalVinculadoMFD();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_EstornoNaoFiscalVinculadoMFD")]
        public static extern int Elgin_EstornoNaoFiscalVinculadoMFD
            (String Cpf_Cnpj, String Nome, String Endereco);

        /// <summary>
        /// Opening, each receipt entry, starting the close and finishing the close are separate
        /// exports. The wrapper keeps no state about which step a receipt has reached.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AbreRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_AbreRecebimentoNaoFiscalMFD(String Cpf_Cnpj, String Nome, String Endereco);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_EfetuaRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_EfetuaRecebimentoNaoFiscalMFD(String indexTotalizador, String valor);

        /// <summary>
        /// Increase and discount values are separate strings here, matching
        /// Elgin_IniciaFechamentoCupomMFD rather than the single-value coupon close.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_IniciaFechamentoRecebimentoNaoFiscalMFD")]
        public static extern int Elgin_IniciaFechamentoRecebimentoNaoFiscalMFD(String flagDescAcresc, String tipoDescAcresc,
                                                   String valorAcres, String valorDesc);

        /// <summary>
        /// A StringBuilder is marshaled as a writable ANSI buffer sized by the builder's capacity,
        /// and the library's text is copied back into the builder after return. A default builder
        /// has a capacity of only 16, so callers construct it with room for the whole answer, for
        /// example new StringBuilder(3000).
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaTotalizadoresNaoFiscaisMFD")]
        public static extern int Elgin_VerificaTotalizadoresNaoFiscaisMFD(StringBuilder totalizadores);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ValorTotalizadorNaoFiscalMFD")]
        public static extern int Elgin_ValorTotalizadorNaoFiscalMFD(String Totalizador,
                                                              [MarshalAs(UnmanagedType.VBByRefStr)] ref String valor);

        /// <summary>
        /// This covers the same kind of query as Elgin_ValorTotalizadorNaoFiscalMFD but uses a
        /// StringBuilder instead of a VBByRefStr string. Each output style needs its own
        /// pre-sizing.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ValorTotalizadorNaoFiscal")]
        public static extern int Elgin_ValorTotalizadorNaoFiscal(String Totalizador, StringBuilder valor);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_Sangria")]
        public static extern int Elgin_Sangria(String aValor);

        /// <summary>
        /// Takes a payment form as well as the value, while Elgin_Sangria takes only the value.
        /// Both are strings, and both functions are in Elgin_10010.dll.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_Suprimento")]
        public static extern int Elgin_Suprimento(String aValor, String aForma);

        /// <summary>
        /// The counter and totalizer queries in this group all write into caller-sized
        /// StringBuilders and leave parsing to the caller.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ContadoresTotalizadoresNaoFiscais")]
        public static extern int Elgin_ContadoresTotalizadoresNaoFiscais(StringBuilder Contadores);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaTotalizadoresNaoFiscais")]
        public static extern int Elgin_VerificaTotalizadoresNaoFiscais(StringBuilder Totalizadores);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_NumeroOperacoesNaoFiscais")]
        public static extern int Elgin_NumeroOperacoesNaoFiscais(StringBuilder Operacoes);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ContadorOperacoesNaoFiscaisCanceladasMFD")]
        public static extern int Elgin_ContadorOperacoesNaoFiscaisCanceladasMFD(StringBuilder OperacoesCanceladas);


        /// <summary>
        /// out lets callers pass an unassigned variable, but to the library it is an int pointer
        /// just like the ref int used elsewhere. C# treats the variable as assigned after the call
        /// whether or not the library wrote to it.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_VerificaEstadoGaveta")]
        public static extern int Elgin_VerificaEstadoGaveta(out int EstadoGaveta);

        /// <summary>
        /// The subtotal is read back as text into a pre-sized string. Parsing it into a number is
        /// the caller's task.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_SubTotal")]
        public static extern int Elgin_SubTotal([MarshalAs(UnmanagedType.VBByRefStr)] ref String SubTotal);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_UltimoItemVendido")]
        public static extern int Elgin_UltimoItemVendido([MarshalAs(UnmanagedType.VBByRefStr)] ref String NumeroItem);

        /// <summary>
        /// Text form of the drawer query, writing into a StringBuilder. Like
        /// Elgin_VerificaEstadoGaveta, it is bound to Elgin_10010.dll.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_VerificaEstadoGavetaStr")]
        public static extern int Elgin_VerificaEstadoGavetaStr(StringBuilder strEstado);

        /// <summary>
        /// Same out int pattern as the drawer query, but bound to Elgin.dll.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaZPendente")]
        public static extern int Elgin_VerificaZPendente(out int aRet);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_VerificaEstadoImpressora")]
        public static extern int Elgin_VerificaEstadoImpressora(ref int ACK, ref int ST1, ref int ST2);

        /// <summary>
        /// Returns the same three status ints as Elgin_VerificaEstadoImpressora, plus a fourth
        /// status as text through a pre-sized VBByRefStr string. It lives in Elgin.dll, while the
        /// three-int version is in Elgin_10010.dll.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaEstadoImpressoraMFD")]
        public static extern int Elgin_VerificaEstadoImpressoraMFD(ref int ACK, ref int ST1, ref int ST2,
                                      [MarshalAs(UnmanagedType.VBByRefStr)] ref String ST3);

        /// <summary>
        /// Takes nothing and reports only through its int result.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaImpressoraLigada")]
        public static extern int Elgin_VerificaImpressoraLigada();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_VerificaModoOperacao")]
        public static extern int Elgin_VerificaModoOperacao([MarshalAs(UnmanagedType.VBByRefStr)] ref String ModoOperacao);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaAliquotasIss")]
        public static extern int Elgin_VerificaAliquotasIss(StringBuilder AliquotasIss);

        /// <summary>
        /// Tax-rate lists come back as text in a caller-sized StringBuilder, and splitting them
        /// into entries is left to callers.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaAliquotasICMS")]
        public static extern int Elgin_VerificaAliquotasICMS(StringBuilder AliquotasICMS);

        /// <summary>
        /// The payment-form list is written into a VBByRefStr buffer, so the string passed in must
        /// be long enough for the whole list.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaFormasPagamento")]
        public static extern int Elgin_VerificaFormasPagamento([MarshalAs(UnmanagedType.VBByRefStr)] ref String Formas);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaTruncamento")]
        public static extern int Elgin_VerificaTruncamento([MarshalAs(UnmanagedType.VBByRefStr)] ref String Flag);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_GrandeTotal")]
        public static extern int Elgin_GrandeTotal([MarshalAs(UnmanagedType.VBByRefStr)] ref String GrandeTotal);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaTotalizadoresParciaisMFD")]
        public static extern int Elgin_VerificaTotalizadoresParciaisMFD(StringBuilder Totalizadores);

        /// <summary>
        /// Same query as Elgin_VerificaTotalizadoresParciaisMFD but with ref-string output instead
        /// of a StringBuilder. The two need different pre-sizing code.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaTotalizadoresParciais")]
        public static extern int Elgin_VerificaTotalizadoresParciais([MarshalAs(UnmanagedType.VBByRefStr)] ref String Totalizadores);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaRelatorioGerencialMFD")]
        public static extern int Elgin_VerificaRelatorioGerencialMFD([MarshalAs(UnmanagedType.VBByRefStr)] ref String RelatorioGerencial);

        /// <summary>
        /// Cashier, store, serial and reduction numbers in this group come back through
        /// StringBuilder buffers, so the capacity rule applies to each.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_NumeroCaixa")]
        public static extern int Elgin_NumeroCaixa(StringBuilder NumeroCaixa);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_NumeroCuponsCancelados")]
        public static extern int Elgin_NumeroCuponsCancelados(StringBuilder NumeroCancelamentos);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_NumeroLoja")]
        public static extern int Elgin_NumeroLoja(StringBuilder NumeroLoja);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_NumeroSerie")]
        public static extern int Elgin_NumeroSerie(StringBuilder NumeroSerie);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_NumeroReducoes")]
        public static extern int Elgin_NumeroReducoes(StringBuilder Reducoes);

        /// <summary>
        /// Date and time arrive in two separate VBByRefStr strings, and each needs its own
        /// pre-sized buffer.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_DataHoraReducao")]
        public static extern int Elgin_DataHoraReducao([MarshalAs(UnmanagedType.VBByRefStr)] ref String Data, [MarshalAs(UnmanagedType.VBByRefStr)] ref String Hora);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_FlagsFiscais")]
        public static extern int Elgin_FlagsFiscais([MarshalAs(UnmanagedType.VBByRefStr)] ref String strFlag);

        /// <summary>
        /// StringBuilder twin of Elgin_FlagsFiscais, which returns the same kind of answer through
        /// a ref string.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_FlagsFiscaisStr")]
        public static extern int Elgin_FlagsFiscaisStr(StringBuilder strFlag);

        /// <summary>
        /// iStatus is read and written through a pointer, separately from the method's own return.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_StatusEstendidoMFD")]
        public static extern int Elgin_StatusEstendidoMFD(ref int iStatus);


        /// <summary>
        /// Returns a numeric code in i and a message in ErrorMsg. ErrorMsg must be pre-sized like
        /// every other VBByRefStr output.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_RetornoImpressora")]
        public static extern int Elgin_RetornoImpressora(ref int i, [MarshalAs(UnmanagedType.VBByRefStr)] ref String ErrorMsg);

        /// <summary>
        /// Bound to Elgin_10010.dll, while Elgin_DadosUltimaReducao is in Elgin.dll. Both fill a
        /// StringBuilder that must have room for the whole record.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_DadosUltimaReducaoMFD")]
        public static extern int Elgin_DadosUltimaReducaoMFD(StringBuilder sDados);

        /// <summary>
        /// Elgin_InicioFimGTsMFD is declared twice against the same export: this overload fills two
        /// StringBuilders, and the later one fills two VBByRefStr strings. C# chooses by parameter
        /// type, so the marshaling that runs depends on whether the caller passes builders or ref
        /// strings.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_InicioFimGTsMFD")]
        public static extern int Elgin_InicioFimGTsMFD(StringBuilder cGTInicial, StringBuilder cGTFinal);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_DataHoraImpressora")]
        public static extern int Elgin_DataHoraImpressora([MarshalAs(UnmanagedType.VBByRefStr)] ref String Data, [MarshalAs(UnmanagedType.VBByRefStr)] ref String Hora);

        /// <summary>
        /// The sales and cancellation totals in this group are each returned as text in a
        /// caller-sized StringBuilder.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VendaBruta")]
        public static extern int Elgin_VendaBruta(StringBuilder strRetorno);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_Cancelamentos")]
        public static extern int Elgin_Cancelamentos(StringBuilder Cancelamentos);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_Descontos")]
        public static extern int Elgin_Descontos(StringBuilder Descontos);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VendaLiquida")]
        public static extern int Elgin_VendaLiquida(StringBuilder VendaLiquida);

        /// <summary>
        /// Both the line argument and the text are strings passed through without conversion.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_AutenticacaoMFD")]
        public static extern int Elgin_AutenticacaoMFD(String Linhas, String Texto);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_AcrescimoDescontoSubtotalRecebimentoMFD")]
        public static extern int Elgin_AcrescimoDescontoSubtotalRecebimentoMFD(String flagDescAcresc, String tipoDescAcresc,
                                                                         String valor);

        /// <summary>
        /// nrParcelas is also text, so the caller must format it like the amount.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_EfetuaFormaPagamentoMFD")]
        public static extern int Elgin_EfetuaFormaPagamentoMFD(String formaPgto, String valor, String nrParcelas,
                                                         String DescricaoFormaPgto);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_DadosUltimaReducao")]
        public static extern int Elgin_DadosUltimaReducao(StringBuilder sDados);

        /// <summary>
        /// Takes a single string switch. The accepted values are defined by the library, not here.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_HabilitaDesabilitaRetornoEstendidoMFD")]
        public static extern int Elgin_HabilitaDesabilitaRetornoEstendidoMFD(String hab);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_LeIndicadores")]
        public static extern int Elgin_LeIndicadores(ref int Indicador);

        /// <summary>
        /// Fills three StringBuilders in one call, each limited by its own capacity.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_MarcaModeloTipoImpressoraMFD")]
        public static extern int Elgin_MarcaModeloTipoImpressoraMFD(StringBuilder Marca, StringBuilder Modelo, StringBuilder Tipo);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ModeloImpressora")]
        public static extern int Elgin_ModeloImpressora([MarshalAs(UnmanagedType.VBByRefStr)] ref String ModeloImpressora);

        /// <summary>
        /// The two identifiers come back in separate builders, each needing enough capacity.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_CNPJ_IE")]
        public static extern int Elgin_CNPJ_IE(StringBuilder CGC, StringBuilder IE);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ClicheProprietario")]
        public static extern int Elgin_ClicheProprietario(StringBuilder ClicheProprietario);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_InscricaoMunicipalMFD")]
        public static extern int Elgin_InscricaoMunicipalMFD(StringBuilder InscricaoMunicipal);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_RetornoAliquotas")]
        public static extern int Elgin_RetornoAliquotas([MarshalAs(UnmanagedType.VBByRefStr)] ref String Aliquotas);

        /// <summary>
        /// Second overload of Elgin_InicioFimGTsMFD, using ref strings that the library rewrites in
        /// place.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_InicioFimGTsMFD")]
        public static extern int Elgin_InicioFimGTsMFD([MarshalAs(UnmanagedType.VBByRefStr)] ref String GtInicial, [MarshalAs(UnmanagedType.VBByRefStr)] ref String GtFinal);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_DataMovimento")]
        public static extern int Elgin_DataMovimento([MarshalAs(UnmanagedType.VBByRefStr)] ref String DataMovimento);

        /// <summary>
        /// The remaining counters are returned as text in StringBuilders, with no numeric
        /// conversion here.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ReducoesRestantesMFD")]
        public static extern int Elgin_ReducoesRestantesMFD(StringBuilder Reducoes);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ContadorRelatoriosGerenciaisMFD")]
        public static extern int Elgin_ContadorRelatoriosGerenciaisMFD(StringBuilder Relatorios);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_InicioFimCOOsMFD")]
        public static extern int Elgin_InicioFimCOOsMFD(StringBuilder cCOOInicial, StringBuilder cCOOFinal);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ContadorCupomFiscalMFD")]
        public static extern int Elgin_ContadorCupomFiscalMFD(StringBuilder CuponsEmitidos);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ContadorFitaDetalheMFD")]
        public static extern int Elgin_ContadorFitaDetalheMFD(StringBuilder ContadorFita);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ContadorComprovantesCreditoMFD")]
        public static extern int Elgin_ContadorComprovantesCreditoMFD(StringBuilder Contador);

        /// <summary>
        /// Read back into a pre-sized string, like the other grand-total query Elgin_GrandeTotal.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_GrandeTotalUltimaReducaoMFD")]
        public static extern int Elgin_GrandeTotalUltimaReducaoMFD([MarshalAs(UnmanagedType.VBByRefStr)] ref String grandeTotalZ);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_VersaoFirmware")]
        public static extern int Elgin_VersaoFirmware(StringBuilder versaoFirmware);

        /// <summary>
        /// The index list is written back into Aliquotas, so the string must be sized for all
        /// entries.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_VerificaIndiceAliquotasICMS")]
        public static extern int Elgin_VerificaIndiceAliquotasICMS([MarshalAs(UnmanagedType.VBByRefStr)] ref String Aliquotas);


        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AcionaGaveta")]
        public static extern int Elgin_AcionaGaveta();

        /// <summary>
        /// TipoPeriodo is the only integer and is passed by value. The other six arguments,
        /// including both file names and the period bounds, are strings passed through as given.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_GeraArquivoATO17Binario")]
        public static extern int Elgin_GeraArquivoATO17Binario(String ArquivoBinario, String ArquivoTexto, String PeriodoIni, String PeriodoFim, int TipoPeriodo, String Usuario, String TipoLeitura);

        /// <summary>
        /// Explicit StdCall matches the default DllImport convention on Windows, so it behaves like
        /// the declarations that omit it. NomeArquivo is VBByRefStr, so the library can write a
        /// file name into the caller's pre-sized string.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_GeraRFDBinario", CallingConvention = CallingConvention.StdCall)]
        public static extern int Elgin_GeraRFDBinario(String PeriodoInicial, String PeriodoFinal, String TipoPeriodo, String TipoLeitura, [MarshalAs(UnmanagedType.VBByRefStr)] ref String NomeArquivo);

        /// <summary>
        /// A C# bool is marshaled by default as a 4-byte Win32 BOOL, so aguardar reaches the
        /// library as 0 or 1 in an int-sized slot.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_LeMemoriasBinario")]
        public static extern int Elgin_LeMemoriasBinario(String path, String serie, Boolean aguardar);

        /// <summary>
        /// The cut type is passed by value as a 32-bit integer. This class does not restrict its
        /// values.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_AcionaGuilhotinaMFD")]
        public static extern int Elgin_AcionaGuilhotinaMFD(int oTipoCorte);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ImprimeConfiguracoesImpressora")]
        public static extern int Elgin_ImprimeConfiguracoesImpressora();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_RegistrosTipo60")]
        public static extern int Elgin_RegistrosTipo60();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_RelatorioTipo60Mestre")]
        public static extern int Elgin_RelatorioTipo60Mestre();

        /// <summary>
        /// This export lacks the Elgin_ prefix, so its EntryPoint string must stay exactly as
        /// written. Renaming the C# method is harmless, but editing EntryPoint breaks binding at
        /// the first call.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "RFD_ConvertedaMFDData", CallingConvention = CallingConvention.StdCall)]
        public static extern int RFD_ConvertedaMFDData(String dataInicial, String dataFinal);

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_MapaResumo")]
        public static extern int Elgin_MapaResumo();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_MapaResumoMFD")]
        public static extern int Elgin_MapaResumoMFD();

        /// <summary>
        /// Opening and closing the serial port are separate exports, and nothing here tracks
        /// whether the port is open. Callers must pair the two calls themselves.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_AbrePortaSerial", CallingConvention = CallingConvention.StdCall)]
        public static extern int Elgin_AbrePortaSerial();

        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_FechaPortaSerial")]
        public static extern int Elgin_FechaPortaSerial();

        /// <summary>
        /// Writes into a caller-sized StringBuilder like the other counters.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_TamanhoTotalMFD")]
        public static extern int Elgin_TamanhoTotalMFD(StringBuilder Memorialivre);

        /// <summary>
        /// All three arguments are strings passed through unchanged. A null one arrives as a null
        /// pointer.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin_10010.dll", EntryPoint = "Elgin_IdentificaConsumidor")]
        public static extern int Elgin_IdentificaConsumidor(String CNPJ_CPF, String Nome, String Endereco);

        /// <summary>
        /// Takes a command string and a parameter string, both passed unchanged, and writes the
        /// reply into retorno. retorno must be pre-sized like every VBByRefStr output, or the reply
        /// cannot fit.
        /// </summary>
        [DllImport(@"\Drivers\ECF\Elgin\Elgin.dll", EntryPoint = "Elgin_ExecutaLeitura")]
        public static extern int Elgin_ExecutaLeitura(String Comando, String parametros, [MarshalAs(UnmanagedType.VBByRefStr)] ref String retorno);

        #endregion
    }
}
