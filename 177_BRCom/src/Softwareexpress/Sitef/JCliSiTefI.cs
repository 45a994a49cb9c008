/*
 * Holds static per-type storage for a managed class registered against a Java class name: one
 * internal class handle, one constructor field, and a Delegate field plus an nint field for every
 * bound member stem. All fields are static, so they are shared by every JCliSiTefI instance and
 * every thread rather than held per object. Apart from the Java type name on the attribute,
 * nothing in the class holds data. The nint fields start at zero and the Delegate fields start at
 * null until something assigns them.
 */
using System;
using Android.Runtime;

namespace BR.Com.Softwareexpress.Sitef {
	/// <java-name>
	/// br/com/softwareexpress/sitef/JCliSiTefI
	/// </java-name>
	[global::Android.Runtime.Register ("br/com/softwareexpress/sitef/JCliSiTefI", DoNotGenerateAcw=true)]
	public partial class JCliSiTefI : global::Java.Lang.Object {
		/// <summary>
		/// The one field marked internal, so any type in the same assembly can read or replace it.
		/// All other fields here are private, either by explicit modifier or by the C# default for
		/// class members without one. Being nint, it is 32 or 64 bits wide to match the running
		/// process.
		/// </summary>
		internal	static	nint	java_class_handle;
		/// <summary>
		/// The only nint field with no Delegate partner; every other id_ field has a cb_ field with
		/// the same stem. No access modifier is given, so it is private to JCliSiTefI.
		/// </summary>
		static nint id_ctor;
		/// <summary>
		/// Typed as the base Delegate class, so any delegate type can be stored here. Code that
		/// invokes it must cast it back to a concrete delegate type. It has no modifier, so it is
		/// private like the id_ fields.
		/// </summary>
		static Delegate cb_getBuffer;
		static Delegate cb_setBuffer_Ljava_lang_String_;
		/// <summary>
		/// Both handles share one declaration and therefore the same private static modifiers. The
		/// getter and setter of the same stem still keep separate storage, so assigning one leaves
		/// the other at zero.
		/// </summary>
		private static nint id_getBuffer, id_setBuffer_Ljava_lang_String_;
		
		/// <summary>
		/// Unlike the groups around it, this stem has a get field and no set field, so there is
		/// nothing to write for it.
		/// </summary>
		static Delegate cb_getCampo;
		private static nint id_getCampo;
		
		/// <summary>
		/// A getter and setter pair for this stem. obtemChaveSeguranca further down is a different
		/// stem with its own fields and does not share storage with these.
		/// </summary>
		static Delegate cb_getChaveSeguranca;
		static Delegate cb_setChaveSeguranca_Ljava_lang_String_;
		private static nint id_getChaveSeguranca, id_setChaveSeguranca_Ljava_lang_String_;
		
		/// <summary>
		/// A read-only stem: there is a get field only, as with getCodigoServico, getDadosSaida,
		/// getDadosServico and getProximoComando that follow.
		/// </summary>
		static Delegate cb_getCodigoResposta;
		private static nint id_getCodigoResposta;
		
		static Delegate cb_getCodigoServico;
		private static nint id_getCodigoServico;
		
		/// <summary>
		/// A get and set pair. The two nint handles for the stem are declared together on the next
		/// line.
		/// </summary>
		static Delegate cb_getDadosContas;
		static Delegate cb_setDadosContas_Ljava_lang_String_;
		private static nint id_getDadosContas, id_setDadosContas_Ljava_lang_String_;
		
		static Delegate cb_getDadosDesfazimento;
		static Delegate cb_setDadosDesfazimento_Ljava_lang_String_;
		private static nint id_getDadosDesfazimento, id_setDadosDesfazimento_Ljava_lang_String_;
		
		static Delegate cb_getDadosSaida;
		private static nint id_getDadosSaida;
		
		static Delegate cb_getDadosServico;
		private static nint id_getDadosServico;
		
		static Delegate cb_getProximoComando;
		private static nint id_getProximoComando;
		
		/// <summary>
		/// getSenha, obtemSenha, setSenhaPinPad and seteSenha are four separate stems spread
		/// through the class. Changing one group leaves the other three untouched.
		/// </summary>
		static Delegate cb_getSenha;
		private static nint id_getSenha;
		
		static Delegate cb_getTamanhoMaximo;
		/// <summary>
		/// Only the _S setter variant of setTamanhoMaximo sits here. The _I variant is declared
		/// much later with its own cb_ and id_ fields, so an edit to this group does not reach that
		/// one.
		/// </summary>
		static Delegate cb_setTamanhoMaximo_S;
		private static nint id_getTamanhoMaximo, id_setTamanhoMaximo_S;
		
		static Delegate cb_getTamanhoMinimo;
		/// <summary>
		/// Same split as the maximum-size group: this is the _S setter, and the _I setter for
		/// setTamanhoMinimo appears later as a separate pair.
		/// </summary>
		static Delegate cb_setTamanhoMinimo_S;
		private static nint id_getTamanhoMinimo, id_setTamanhoMinimo_S;
		
		static Delegate cb_getTipoCampo;
		private static nint id_getTipoCampo;
		
		static Delegate cb_getTipoCodigoEmBarras;
		/// <summary>
		/// The _S setter for this stem sits with its getter. The _I setter,
		/// setTipoCodigoEmBarras_I, is a separate pair declared further down.
		/// </summary>
		static Delegate cb_setTipoCodigoEmBarras_S;
		private static nint id_getTipoCodigoEmBarras, id_setTipoCodigoEmBarras_S;
		
		/// <summary>
		/// The five track groups from TipoTrilha1 through Trilha3 each hold their own getter and
		/// setter fields. leTrilha3 further down is another stem with its own storage.
		/// </summary>
		static Delegate cb_getTipoTrilha1;
		static Delegate cb_setTipoTrilha1_Ljava_lang_String_;
		private static nint id_getTipoTrilha1, id_setTipoTrilha1_Ljava_lang_String_;
		
		static Delegate cb_getTipoTrilha2;
		static Delegate cb_setTipoTrilha2_Ljava_lang_String_;
		private static nint id_getTipoTrilha2, id_setTipoTrilha2_Ljava_lang_String_;
		
		static Delegate cb_getTrilha1;
		static Delegate cb_setTrilha1_Ljava_lang_String_;
		private static nint id_getTrilha1, id_setTrilha1_Ljava_lang_String_;
		
		static Delegate cb_getTrilha2;
		static Delegate cb_setTrilha2_Ljava_lang_String_;
		private static nint id_getTrilha2, id_setTrilha2_Ljava_lang_String_;
		
		static Delegate cb_getTrilha3;
		static Delegate cb_setTrilha3_Ljava_lang_String_;
		private static nint id_getTrilha3, id_setTrilha3_Ljava_lang_String_;
		
		/// <summary>
		/// getVersaoCliSiTef, getVersaoCliSiTefI, getVersion and obtemVersao each have their own
		/// field pair. No handle is shared among them.
		/// </summary>
		static Delegate cb_getVersaoCliSiTef;
		private static nint id_getVersaoCliSiTef;
		
		static Delegate cb_getVersaoCliSiTefI;
		private static nint id_getVersaoCliSiTefI;
		
		static Delegate cb_getVersion;
		private static nint id_getVersion;
		
		/// <summary>
		/// Three GeraTrace stems begin with a capital G and share the same leading name parts. They
		/// differ only in the trailing part of the identifier, so each is a distinct pair of
		/// fields.
		/// </summary>
		static Delegate cb_GeraTrace_Ljava_lang_String_Ljava_lang_String_arrayB;
		private static nint id_GeraTrace_Ljava_lang_String_Ljava_lang_String_arrayB;
		
		static Delegate cb_GeraTrace_Ljava_lang_String_Ljava_lang_String_I;
		private static nint id_GeraTrace_Ljava_lang_String_Ljava_lang_String_I;
		
		static Delegate cb_GeraTrace_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_GeraTrace_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		/// <summary>
		/// Starts with a capital L, while leTrilhaChipInterativo further down starts with a
		/// lowercase l. C# identifiers are case-sensitive, so these are unrelated fields even
		/// though they read alike.
		/// </summary>
		static Delegate cb_LeTrilhaChipInterativo_I;
		private static nint id_LeTrilhaChipInterativo_I;
		
		/// <summary>
		/// abrePinPad has only an unsuffixed pair, and so do fechaPinPad, descarregaMensagens and
		/// continuaFuncaoSiTefInterativo. None of them has a suffixed companion.
		/// </summary>
		static Delegate cb_abrePinPad;
		private static nint id_abrePinPad;
		
		/// <summary>
		/// The pattern from here on is an unsuffixed pair followed by a suffixed pair of the same
		/// stem. The two pairs are separate fields, so one being assigned says nothing about the
		/// other.
		/// </summary>
		static Delegate cb_carregaArquivosTraducao;
		private static nint id_carregaArquivosTraducao;
		
		static Delegate cb_carregaArquivosTraducao_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_carregaArquivosTraducao_Ljava_lang_String_Ljava_lang_String_;
		
		/// <summary>
		/// The configuraIntSiTefInterativo and configuraIntSiTefInterativoEx stems each come in
		/// unsuffixed and suffixed forms, giving four independent pairs.
		/// </summary>
		static Delegate cb_configuraIntSiTefInterativo;
		private static nint id_configuraIntSiTefInterativo;
		
		static Delegate cb_configuraIntSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_configuraIntSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_configuraIntSiTefInterativoEx;
		private static nint id_configuraIntSiTefInterativoEx;
		
		static Delegate cb_configuraIntSiTefInterativoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_configuraIntSiTefInterativoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_consultaDescontoSocioTorcedor;
		private static nint id_consultaDescontoSocioTorcedor;
		
		static Delegate cb_consultaDescontoSocioTorcedor_Ljava_lang_String_;
		private static nint id_consultaDescontoSocioTorcedor_Ljava_lang_String_;
		
		static Delegate cb_consultaParametrosSiTef;
		private static nint id_consultaParametrosSiTef;
		
		/// <summary>
		/// The suffixed variant of consultaParametrosSiTef. It is a separate field from the
		/// unsuffixed one just above and from obtemParametrosSiTef further down.
		/// </summary>
		static Delegate cb_consultaParametrosSiTef_I;
		private static nint id_consultaParametrosSiTef_I;
		
		static Delegate cb_consultaQtdeDescontoSocioTorcedor;
		private static nint id_consultaQtdeDescontoSocioTorcedor;
		
		static Delegate cb_consultaQtdeDescontoSocioTorcedor_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
		private static nint id_consultaQtdeDescontoSocioTorcedor_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_continuaFuncaoSiTefInterativo;
		private static nint id_continuaFuncaoSiTefInterativo;
		
		static Delegate cb_correspondenteBancarioSiTefInterativo;
		private static nint id_correspondenteBancarioSiTefInterativo;
		
		static Delegate cb_correspondenteBancarioSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_correspondenteBancarioSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_descarregaMensagens;
		private static nint id_descarregaMensagens;
		
		static Delegate cb_desfazTransacaoSiTefInterativo;
		private static nint id_desfazTransacaoSiTefInterativo;
		
		static Delegate cb_desfazTransacaoSiTefInterativo_Ljava_lang_String_;
		private static nint id_desfazTransacaoSiTefInterativo_Ljava_lang_String_;
		
		static Delegate cb_efetuaPagamentoSiTefInterativo;
		private static nint id_efetuaPagamentoSiTefInterativo;
		
		static Delegate cb_efetuaPagamentoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_efetuaPagamentoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_enviaRecebeSiTefDireto;
		private static nint id_enviaRecebeSiTefDireto;
		
		/// <summary>
		/// Long identifiers like this are legal C#; the whole suffix is part of the field name.
		/// Renaming any part breaks every reference that spells the full name.
		/// </summary>
		static Delegate cb_enviaRecebeSiTefDireto_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
		private static nint id_enviaRecebeSiTefDireto_SSSarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
		
		static Delegate cb_enviaRecebeSitServicos;
		private static nint id_enviaRecebeSitServicos;
		
		/// <summary>
		/// enviaRecebeSitServicos is a different stem from enviaRecebeSiTefDireto and
		/// executaEnviaRecebeSiTefDireto nearby. Each keeps its own storage.
		/// </summary>
		static Delegate cb_enviaRecebeSitServicos_SarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_enviaRecebeSitServicos_SarrayBSSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_escreveMensagemPermanentePinPad;
		private static nint id_escreveMensagemPermanentePinPad;
		
		static Delegate cb_escreveMensagemPermanentePinPad_Ljava_lang_String_;
		private static nint id_escreveMensagemPermanentePinPad_Ljava_lang_String_;
		
		static Delegate cb_escreveMensagemPinPad;
		private static nint id_escreveMensagemPinPad;
		
		static Delegate cb_escreveMensagemPinPad_Ljava_lang_String_;
		private static nint id_escreveMensagemPinPad_Ljava_lang_String_;
		
		static Delegate cb_executaEnviaRecebeSiTefDireto;
		private static nint id_executaEnviaRecebeSiTefDireto;
		
		static Delegate cb_executaEnviaRecebeSiTefDireto_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
		private static nint id_executaEnviaRecebeSiTefDireto_SSSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_S;
		
		static Delegate cb_fechaPinPad;
		private static nint id_fechaPinPad;
		
		/// <summary>
		/// The finaliza groups that follow cover several distinct stems, such as
		/// FuncaoSiTefInterativo, TransacaoIdentificadaSiTef, its Bonus form and
		/// TransacaoSiTefInterativo with Bonus and Ex. Each has its own unsuffixed and suffixed
		/// pairs.
		/// </summary>
		static Delegate cb_finalizaFuncaoSiTefInterativo;
		private static nint id_finalizaFuncaoSiTefInterativo;
		
		static Delegate cb_finalizaFuncaoSiTefInterativo_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_finalizaFuncaoSiTefInterativo_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_finalizaTransacaoIdentificadaSiTef;
		private static nint id_finalizaTransacaoIdentificadaSiTef;
		
		static Delegate cb_finalizaTransacaoIdentificadaSiTef_SSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_finalizaTransacaoIdentificadaSiTef_SSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_finalizaTransacaoIdentificadaSiTefBonus;
		private static nint id_finalizaTransacaoIdentificadaSiTefBonus;
		
		static Delegate cb_finalizaTransacaoIdentificadaSiTefBonus_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_finalizaTransacaoIdentificadaSiTefBonus_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_finalizaTransacaoSiTefInterativo;
		private static nint id_finalizaTransacaoSiTefInterativo;
		
		static Delegate cb_finalizaTransacaoSiTefInterativo_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_finalizaTransacaoSiTefInterativo_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_finalizaTransacaoSiTefInterativoBonus;
		private static nint id_finalizaTransacaoSiTefInterativoBonus;
		
		static Delegate cb_finalizaTransacaoSiTefInterativoBonus_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_finalizaTransacaoSiTefInterativoBonus_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_finalizaTransacaoSiTefInterativoEx;
		private static nint id_finalizaTransacaoSiTefInterativoEx;
		
		static Delegate cb_finalizaTransacaoSiTefInterativoEx_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_finalizaTransacaoSiTefInterativoEx_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_flashVendasSitef;
		private static nint id_flashVendasSitef;
		
		static Delegate cb_flashVendasSitef_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_flashVendasSitef_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_forneceParametroEnviaRecebeSiTefDireto;
		private static nint id_forneceParametroEnviaRecebeSiTefDireto;
		
		static Delegate cb_forneceParametroEnviaRecebeSiTefDireto_SLjava_lang_String_SS;
		private static nint id_forneceParametroEnviaRecebeSiTefDireto_SLjava_lang_String_SS;
		
		static Delegate cb_funcoesGerenciaisSiTefInterativo;
		private static nint id_funcoesGerenciaisSiTefInterativo;
		
		static Delegate cb_funcoesGerenciaisSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_funcoesGerenciaisSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		/// <summary>
		/// getDadosRx has only an unsuffixed pair and sits among the alphabetical run of other
		/// stems, not with the getter groups at the top.
		/// </summary>
		static Delegate cb_getDadosRx;
		private static nint id_getDadosRx;
		
		static Delegate cb_gravaDadosCriptografados;
		private static nint id_gravaDadosCriptografados;
		
		/// <summary>
		/// One of the few suffixes that include arrayB. It is still just part of this field's name
		/// and is stored like every other handle.
		/// </summary>
		static Delegate cb_gravaDadosCriptografados_Ljava_lang_String_IarrayBILjava_lang_String_;
		private static nint id_gravaDadosCriptografados_Ljava_lang_String_IarrayBILjava_lang_String_;
		
		static Delegate cb_informaProdutoCancelamentoVidalink;
		private static nint id_informaProdutoCancelamentoVidalink;
		
		static Delegate cb_informaProdutoCancelamentoVidalink_SLjava_lang_String_S;
		private static nint id_informaProdutoCancelamentoVidalink_SLjava_lang_String_S;
		
		static Delegate cb_informaProdutoVendaVidalink;
		private static nint id_informaProdutoVendaVidalink;
		
		static Delegate cb_informaProdutoVendaVidalink_SLjava_lang_String_SLjava_lang_String_;
		private static nint id_informaProdutoVendaVidalink_SLjava_lang_String_SLjava_lang_String_;
		
		static Delegate cb_informaTotalizadorVenda;
		private static nint id_informaTotalizadorVenda;
		
		static Delegate cb_informaTotalizadorVenda_Ljava_lang_String_;
		private static nint id_informaTotalizadorVenda_Ljava_lang_String_;
		
		static Delegate cb_iniciaCancelamentoIdentificadoSiTefInterativo;
		private static nint id_iniciaCancelamentoIdentificadoSiTefInterativo;
		
		static Delegate cb_iniciaCancelamentoIdentificadoSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaCancelamentoIdentificadoSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_iniciaCancelamentoPagamentoContasSiTefInterativo;
		private static nint id_iniciaCancelamentoPagamentoContasSiTefInterativo;
		
		static Delegate cb_iniciaCancelamentoPagamentoContasSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaCancelamentoPagamentoContasSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_iniciaConfiguracaoSiTefInterativo;
		private static nint id_iniciaConfiguracaoSiTefInterativo;
		
		static Delegate cb_iniciaConfiguracaoSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaConfiguracaoSiTefInterativo_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_iniciaFuncaoAASiTefInterativo;
		private static nint id_iniciaFuncaoAASiTefInterativo;
		
		static Delegate cb_iniciaFuncaoAASiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaFuncaoAASiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_iniciaFuncaoSiTefInterativo;
		private static nint id_iniciaFuncaoSiTefInterativo;
		
		static Delegate cb_iniciaFuncaoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaFuncaoSiTefInterativo_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		/// <summary>
		/// The iniciaFuncaoSiTefInterativo variants with ConsultaPBM, Vidalink and similar endings
		/// are separate stems from the plain iniciaFuncaoSiTefInterativo above. Each has its own
		/// pairs.
		/// </summary>
		static Delegate cb_iniciaFuncaoSiTefInterativoCancelamentoVidalink;
		private static nint id_iniciaFuncaoSiTefInterativoCancelamentoVidalink;
		
		static Delegate cb_iniciaFuncaoSiTefInterativoCancelamentoVidalink_SSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaFuncaoSiTefInterativoCancelamentoVidalink_SSLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_iniciaFuncaoSiTefInterativoConsultaPBM;
		private static nint id_iniciaFuncaoSiTefInterativoConsultaPBM;
		
		static Delegate cb_iniciaFuncaoSiTefInterativoConsultaPBM_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaFuncaoSiTefInterativoConsultaPBM_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_iniciaFuncaoSiTefInterativoConsultaVidalink;
		private static nint id_iniciaFuncaoSiTefInterativoConsultaVidalink;
		
		static Delegate cb_iniciaFuncaoSiTefInterativoConsultaVidalink_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaFuncaoSiTefInterativoConsultaVidalink_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_iniciaFuncaoSiTefInterativoVendaVidalink;
		private static nint id_iniciaFuncaoSiTefInterativoVendaVidalink;
		
		static Delegate cb_iniciaFuncaoSiTefInterativoVendaVidalink_Ljava_lang_String_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_iniciaFuncaoSiTefInterativoVendaVidalink_Ljava_lang_String_SLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		/// <summary>
		/// interrompeLeCartaoDireto has no suffixed pair, unlike leCartaoDireto, leCartaoDiretoEx
		/// and leCartaoDiretoSeguro below, which each have both forms.
		/// </summary>
		static Delegate cb_interrompeLeCartaoDireto;
		private static nint id_interrompeLeCartaoDireto;
		
		static Delegate cb_leCampoCriptografadoPinPad;
		private static nint id_leCampoCriptografadoPinPad;
		
		static Delegate cb_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS;
		private static nint id_leCampoCriptografadoPinPad_Ljava_lang_String_Ljava_lang_String_SS;
		
		static Delegate cb_leCampoPinPad;
		private static nint id_leCampoPinPad;
		
		static Delegate cb_leCampoPinPad_Ljava_lang_String_SS;
		private static nint id_leCampoPinPad_Ljava_lang_String_SS;
		
		static Delegate cb_leCartaoDireto;
		private static nint id_leCartaoDireto;
		
		static Delegate cb_leCartaoDireto_Ljava_lang_String_;
		private static nint id_leCartaoDireto_Ljava_lang_String_;
		
		static Delegate cb_leCartaoDiretoEx;
		private static nint id_leCartaoDiretoEx;
		
		static Delegate cb_leCartaoDiretoEx_Ljava_lang_String_S;
		private static nint id_leCartaoDiretoEx_Ljava_lang_String_S;
		
		static Delegate cb_leCartaoDiretoSeguro;
		private static nint id_leCartaoDiretoSeguro;
		
		static Delegate cb_leCartaoDiretoSeguro_Ljava_lang_String_S;
		private static nint id_leCartaoDiretoSeguro_Ljava_lang_String_S;
		
		static Delegate cb_leCartaoInterativo;
		private static nint id_leCartaoInterativo;
		
		static Delegate cb_leCartaoInterativo_Ljava_lang_String_;
		private static nint id_leCartaoInterativo_Ljava_lang_String_;
		
		static Delegate cb_leCartaoSeguro;
		private static nint id_leCartaoSeguro;
		
		static Delegate cb_leCartaoSeguro_Ljava_lang_String_;
		private static nint id_leCartaoSeguro_Ljava_lang_String_;
		
		static Delegate cb_leDigitoPinPad;
		private static nint id_leDigitoPinPad;
		
		static Delegate cb_leDigitoPinPad_Ljava_lang_String_;
		private static nint id_leDigitoPinPad_Ljava_lang_String_;
		
		static Delegate cb_leDoisDigitosPinPad;
		private static nint id_leDoisDigitosPinPad;
		
		static Delegate cb_leDoisDigitosPinPad_Ljava_lang_String_;
		private static nint id_leDoisDigitosPinPad_Ljava_lang_String_;
		
		static Delegate cb_leSenhaDireto;
		private static nint id_leSenhaDireto;
		
		static Delegate cb_leSenhaDireto_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_leSenhaDireto_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_leSenhaDiretoEx;
		private static nint id_leSenhaDiretoEx;
		
		static Delegate cb_leSenhaDiretoEx_Ljava_lang_String_Ljava_lang_String_S;
		private static nint id_leSenhaDiretoEx_Ljava_lang_String_Ljava_lang_String_S;
		
		static Delegate cb_leSenhaInterativo;
		private static nint id_leSenhaInterativo;
		
		static Delegate cb_leSenhaInterativo_Ljava_lang_String_;
		private static nint id_leSenhaInterativo_Ljava_lang_String_;
		
		static Delegate cb_leSimNaoPinPad;
		private static nint id_leSimNaoPinPad;
		
		static Delegate cb_leSimNaoPinPad_Ljava_lang_String_;
		private static nint id_leSimNaoPinPad_Ljava_lang_String_;
		
		/// <summary>
		/// leTeclaPinPad has only an unsuffixed pair, while the neighbouring le...PinPad stems also
		/// carry a suffixed one.
		/// </summary>
		static Delegate cb_leTeclaPinPad;
		private static nint id_leTeclaPinPad;
		
		static Delegate cb_leTrilha3;
		private static nint id_leTrilha3;
		
		static Delegate cb_leTrilha3_Ljava_lang_String_;
		private static nint id_leTrilha3_Ljava_lang_String_;
		
		static Delegate cb_leTrilhaChipInterativo;
		private static nint id_leTrilhaChipInterativo;
		
		static Delegate cb_obtemChaveSeguranca;
		private static nint id_obtemChaveSeguranca;
		
		static Delegate cb_obtemChaveSeguranca_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_obtemChaveSeguranca_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_obtemDadoPinPad;
		private static nint id_obtemDadoPinPad;
		
		static Delegate cb_obtemDadoPinPad_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_obtemDadoPinPad_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_obtemDadoPinPadDireto;
		private static nint id_obtemDadoPinPadDireto;
		
		static Delegate cb_obtemDadoPinPadDireto_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_obtemDadoPinPadDireto_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_obtemDadoPinPadDiretoEx;
		private static nint id_obtemDadoPinPadDiretoEx;
		
		static Delegate cb_obtemDadoPinPadDiretoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_obtemDadoPinPadDiretoEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_obtemDadoPinPadEx;
		private static nint id_obtemDadoPinPadEx;
		
		static Delegate cb_obtemDadoPinPadEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_obtemDadoPinPadEx_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_obtemDadosCriptografados;
		private static nint id_obtemDadosCriptografados;
		
		static Delegate cb_obtemDadosCriptografados_Ljava_lang_String_ILjava_lang_String_;
		private static nint id_obtemDadosCriptografados_Ljava_lang_String_ILjava_lang_String_;
		
		/// <summary>
		/// obtemInformacoesPinPad, obtemStatusLeitoraSPTrans and obtemVersao have only unsuffixed
		/// pairs in this stretch.
		/// </summary>
		static Delegate cb_obtemInformacoesPinPad;
		private static nint id_obtemInformacoesPinPad;
		
		static Delegate cb_obtemParametrosSiTef;
		private static nint id_obtemParametrosSiTef;
		
		static Delegate cb_obtemParametrosSiTef_ILjava_lang_String_;
		private static nint id_obtemParametrosSiTef_ILjava_lang_String_;
		
		static Delegate cb_obtemQuantidadeTransacoesPendentes;
		private static nint id_obtemQuantidadeTransacoesPendentes;
		
		static Delegate cb_obtemQuantidadeTransacoesPendentes_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_obtemQuantidadeTransacoesPendentes_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_obtemRetornoEnviaRecebeSiTefDireto;
		private static nint id_obtemRetornoEnviaRecebeSiTefDireto;
		
		static Delegate cb_obtemRetornoEnviaRecebeSiTefDireto_S;
		private static nint id_obtemRetornoEnviaRecebeSiTefDireto_S;
		
		static Delegate cb_obtemSenha;
		private static nint id_obtemSenha;
		
		static Delegate cb_obtemSenha_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_obtemSenha_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_obtemStatusLeitoraSPTrans;
		private static nint id_obtemStatusLeitoraSPTrans;
		
		static Delegate cb_obtemVersao;
		private static nint id_obtemVersao;
		
		/// <summary>
		/// pinPadBTExecuta and pinPadInterativo exist only in suffixed form, with no unsuffixed
		/// pair beside them.
		/// </summary>
		static Delegate cb_pinPadBTExecuta_ILjava_lang_String_;
		private static nint id_pinPadBTExecuta_ILjava_lang_String_;
		
		static Delegate cb_pinPadInterativo_ILjava_lang_String_;
		private static nint id_pinPadInterativo_ILjava_lang_String_;
		
		static Delegate cb_registraBonusOffLineSiTef;
		private static nint id_registraBonusOffLineSiTef;
		
		static Delegate cb_registraBonusOffLineSiTef_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_registraBonusOffLineSiTef_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_registraDescontoSocioTorcedor;
		private static nint id_registraDescontoSocioTorcedor;
		
		static Delegate cb_registraDescontoSocioTorcedor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_registraDescontoSocioTorcedor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		static Delegate cb_registraDescontoSocioTorcedorSequencial;
		private static nint id_registraDescontoSocioTorcedorSequencial;
		
		static Delegate cb_registraDescontoSocioTorcedorSequencial_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
		private static nint id_registraDescontoSocioTorcedorSequencial_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
		
		static Delegate cb_registraTefPromocaoSiTef;
		private static nint id_registraTefPromocaoSiTef;
		
		static Delegate cb_registraTefPromocaoSiTef_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		private static nint id_registraTefPromocaoSiTef_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		
		/// <summary>
		/// From here to setValorUnitario the stems are setters with no matching getter fields. Many
		/// of them come as separate _I and _S pairs.
		/// </summary>
		static Delegate cb_setArqTraducao_Ljava_lang_String_;
		private static nint id_setArqTraducao_Ljava_lang_String_;
		
		static Delegate cb_setArqTraducaoCielo_Ljava_lang_String_;
		private static nint id_setArqTraducaoCielo_Ljava_lang_String_;
		
		static Delegate cb_setChaveAcesso_Ljava_lang_String_;
		private static nint id_setChaveAcesso_Ljava_lang_String_;
		
		static Delegate cb_setChaveSecreta_Ljava_lang_String_;
		private static nint id_setChaveSecreta_Ljava_lang_String_;
		
		static Delegate cb_setChaveTrnCancelamento_Ljava_lang_String_;
		private static nint id_setChaveTrnCancelamento_Ljava_lang_String_;
		
		static Delegate cb_setCodigoAutorizacao_Ljava_lang_String_;
		private static nint id_setCodigoAutorizacao_Ljava_lang_String_;
		
		static Delegate cb_setCodigoEmBarras_Ljava_lang_String_;
		private static nint id_setCodigoEmBarras_Ljava_lang_String_;
		
		static Delegate cb_setCodigoLoja_Ljava_lang_String_;
		private static nint id_setCodigoLoja_Ljava_lang_String_;
		
		static Delegate cb_setCodigoProduto_Ljava_lang_String_;
		private static nint id_setCodigoProduto_Ljava_lang_String_;
		
		/// <summary>
		/// The _I and _S pairs of setConfiguraResultado are separate storage. Assigning one does
		/// not fill the other, and the same holds for every _I and _S pair below.
		/// </summary>
		static Delegate cb_setConfiguraResultado_I;
		private static nint id_setConfiguraResultado_I;
		
		static Delegate cb_setConfiguraResultado_S;
		private static nint id_setConfiguraResultado_S;
		
		static Delegate cb_setConfirma_I;
		private static nint id_setConfirma_I;
		
		static Delegate cb_setConfirma_S;
		private static nint id_setConfirma_S;
		
		static Delegate cb_setContinuaNavegacao_I;
		private static nint id_setContinuaNavegacao_I;
		
		static Delegate cb_setDadosCaptura_Ljava_lang_String_;
		private static nint id_setDadosCaptura_Ljava_lang_String_;
		
		static Delegate cb_setDadosEntrada_arrayB;
		private static nint id_setDadosEntrada_arrayB;
		
		static Delegate cb_setDadosTransacao_Ljava_lang_String_;
		private static nint id_setDadosTransacao_Ljava_lang_String_;
		
		static Delegate cb_setDadosTx_arrayB;
		private static nint id_setDadosTx_arrayB;
		
		static Delegate cb_setDataFiscal_Ljava_lang_String_;
		private static nint id_setDataFiscal_Ljava_lang_String_;
		
		static Delegate cb_setDataFiscalOriginal_Ljava_lang_String_;
		private static nint id_setDataFiscalOriginal_Ljava_lang_String_;
		
		static Delegate cb_setDelimitador_I;
		private static nint id_setDelimitador_I;
		
		static Delegate cb_setDelimitador_S;
		private static nint id_setDelimitador_S;
		
		static Delegate cb_setEnderecoSiTef_Ljava_lang_String_;
		private static nint id_setEnderecoSiTef_Ljava_lang_String_;
		
		static Delegate cb_setFuncaoSiTef_I;
		private static nint id_setFuncaoSiTef_I;
		
		static Delegate cb_setFuncaoSiTef_S;
		private static nint id_setFuncaoSiTef_S;
		
		static Delegate cb_setHorario_Ljava_lang_String_;
		private static nint id_setHorario_Ljava_lang_String_;
		
		static Delegate cb_setIdentificacaoPdvOriginal_Ljava_lang_String_;
		private static nint id_setIdentificacaoPdvOriginal_Ljava_lang_String_;
		
		static Delegate cb_setIndiceParametro_I;
		private static nint id_setIndiceParametro_I;
		
		static Delegate cb_setIndiceParametro_S;
		private static nint id_setIndiceParametro_S;
		
		static Delegate cb_setIndiceProduto_I;
		private static nint id_setIndiceProduto_I;
		
		static Delegate cb_setIndiceProduto_S;
		private static nint id_setIndiceProduto_S;
		
		static Delegate cb_setModalidade_I;
		private static nint id_setModalidade_I;
		
		static Delegate cb_setMsgDisplay_Ljava_lang_String_;
		private static nint id_setMsgDisplay_Ljava_lang_String_;
		
		static Delegate cb_setNSUSiTef_Ljava_lang_String_;
		private static nint id_setNSUSiTef_Ljava_lang_String_;
		
		static Delegate cb_setNomeArquivo_Ljava_lang_String_;
		private static nint id_setNomeArquivo_Ljava_lang_String_;
		
		static Delegate cb_setNumeroCuponFiscal_Ljava_lang_String_;
		private static nint id_setNumeroCuponFiscal_Ljava_lang_String_;
		
		static Delegate cb_setNumeroCuponFiscalOriginal_Ljava_lang_String_;
		private static nint id_setNumeroCuponFiscalOriginal_Ljava_lang_String_;
		
		static Delegate cb_setNumeroDocumentoOriginal_Ljava_lang_String_;
		private static nint id_setNumeroDocumentoOriginal_Ljava_lang_String_;
		
		static Delegate cb_setNumeroProdutos_I;
		private static nint id_setNumeroProdutos_I;
		
		static Delegate cb_setNumeroProdutos_S;
		private static nint id_setNumeroProdutos_S;
		
		static Delegate cb_setNumeroTerminal_Ljava_lang_String_;
		private static nint id_setNumeroTerminal_Ljava_lang_String_;
		
		static Delegate cb_setOffsetCartao_I;
		private static nint id_setOffsetCartao_I;
		
		static Delegate cb_setOffsetCartao_S;
		private static nint id_setOffsetCartao_S;
		
		static Delegate cb_setOperador_Ljava_lang_String_;
		private static nint id_setOperador_Ljava_lang_String_;
		
		static Delegate cb_setParametro_Ljava_lang_String_;
		private static nint id_setParametro_Ljava_lang_String_;
		
		static Delegate cb_setParametroCartao_I;
		private static nint id_setParametroCartao_I;
		
		static Delegate cb_setParametroCartao_S;
		private static nint id_setParametroCartao_S;
		
		static Delegate cb_setParametrosAdicionais_Ljava_lang_String_;
		private static nint id_setParametrosAdicionais_Ljava_lang_String_;
		
		static Delegate cb_setProdutos_Ljava_lang_String_;
		private static nint id_setProdutos_Ljava_lang_String_;
		
		static Delegate cb_setQuantidade_I;
		private static nint id_setQuantidade_I;
		
		static Delegate cb_setQuantidade_S;
		private static nint id_setQuantidade_S;
		
		static Delegate cb_setQuantidadeProduto_I;
		private static nint id_setQuantidadeProduto_I;
		
		static Delegate cb_setRedeDestino_I;
		private static nint id_setRedeDestino_I;
		
		static Delegate cb_setRedeDestino_S;
		private static nint id_setRedeDestino_S;
		
		static Delegate cb_setRestricoes_Ljava_lang_String_;
		private static nint id_setRestricoes_Ljava_lang_String_;
		
		static Delegate cb_setSenhaPinPad_Ljava_lang_String_;
		private static nint id_setSenhaPinPad_Ljava_lang_String_;
		
		/// <summary>
		/// setSequencial has only an _I pair, with no _S counterpart.
		/// </summary>
		static Delegate cb_setSequencial_I;
		private static nint id_setSequencial_I;
		
		static Delegate cb_setSupervisor_Ljava_lang_String_;
		private static nint id_setSupervisor_Ljava_lang_String_;
		
		static Delegate cb_setTamDadosEntrada_I;
		private static nint id_setTamDadosEntrada_I;
		
		static Delegate cb_setTamDadosTx_I;
		private static nint id_setTamDadosTx_I;
		
		static Delegate cb_setTamDadosTx_S;
		private static nint id_setTamDadosTx_S;
		
		static Delegate cb_setTamMaxDadosRx_I;
		private static nint id_setTamMaxDadosRx_I;
		
		static Delegate cb_setTamMaxDadosRx_S;
		private static nint id_setTamMaxDadosRx_S;
		
		static Delegate cb_setTamMaxDadosServico_I;
		private static nint id_setTamMaxDadosServico_I;
		
		static Delegate cb_setTamMaxDadosServico_S;
		private static nint id_setTamMaxDadosServico_S;
		
		/// <summary>
		/// The _I setter for setTamanhoMaximo. Its _S counterpart is declared near the top beside
		/// getTamanhoMaximo, so the two sets of handles live far apart.
		/// </summary>
		static Delegate cb_setTamanhoMaximo_I;
		private static nint id_setTamanhoMaximo_I;
		
		/// <summary>
		/// The _I setter for setTamanhoMinimo. Its _S counterpart sits near the top with
		/// getTamanhoMinimo.
		/// </summary>
		static Delegate cb_setTamanhoMinimo_I;
		private static nint id_setTamanhoMinimo_I;
		
		static Delegate cb_setTempoEsperaRx_I;
		private static nint id_setTempoEsperaRx_I;
		
		static Delegate cb_setTempoEsperaRx_S;
		private static nint id_setTempoEsperaRx_S;
		
		static Delegate cb_setTimeout_I;
		private static nint id_setTimeout_I;
		
		static Delegate cb_setTimeout_S;
		private static nint id_setTimeout_S;
		
		static Delegate cb_setTipoCancelamento_I;
		private static nint id_setTipoCancelamento_I;
		
		static Delegate cb_setTipoCancelamento_S;
		private static nint id_setTipoCancelamento_S;
		
		/// <summary>
		/// The _I setter for setTipoCodigoEmBarras. Its _S form and getter are declared near the
		/// top.
		/// </summary>
		static Delegate cb_setTipoCodigoEmBarras_I;
		private static nint id_setTipoCodigoEmBarras_I;
		
		static Delegate cb_setTipoConsulta_I;
		private static nint id_setTipoConsulta_I;
		
		static Delegate cb_setTipoOperacao_I;
		private static nint id_setTipoOperacao_I;
		
		static Delegate cb_setTipoTransacao_I;
		private static nint id_setTipoTransacao_I;
		
		static Delegate cb_setTipoTransacao_S;
		private static nint id_setTipoTransacao_S;
		
		static Delegate cb_setTotalGeral_Ljava_lang_String_;
		private static nint id_setTotalGeral_Ljava_lang_String_;
		
		static Delegate cb_setTotalizador_Ljava_lang_String_;
		private static nint id_setTotalizador_Ljava_lang_String_;
		
		static Delegate cb_setValor_Ljava_lang_String_;
		private static nint id_setValor_Ljava_lang_String_;
		
		static Delegate cb_setValorTotalBonus_Ljava_lang_String_;
		private static nint id_setValorTotalBonus_Ljava_lang_String_;
		
		static Delegate cb_setValorTotalCupon_Ljava_lang_String_;
		private static nint id_setValorTotalCupon_Ljava_lang_String_;
		
		static Delegate cb_setValorUnitario_Ljava_lang_String_;
		private static nint id_setValorUnitario_Ljava_lang_String_;
		
		/// <summary>
		/// The stem seteSenha is distinct from setSenhaPinPad above, and its _I and _S variants are
		/// two independent pairs.
		/// </summary>
		static Delegate cb_seteSenha_I;
		private static nint id_seteSenha_I;
		
		static Delegate cb_seteSenha_S;
		private static nint id_seteSenha_S;
		
		static Delegate cb_validaCampoCodigoEmBarras;
		private static nint id_validaCampoCodigoEmBarras;
		
		static Delegate cb_validaCampoCodigoEmBarras_Ljava_lang_String_S;
		private static nint id_validaCampoCodigoEmBarras_Ljava_lang_String_S;
		
		static Delegate cb_verificaPresencaPinPad;
		/// <summary>
		/// The last field of the class. The class declares fields only: no constructor, method or
		/// property bodies appear here.
		/// </summary>
		private static nint id_verificaPresencaPinPad;
	}
}
