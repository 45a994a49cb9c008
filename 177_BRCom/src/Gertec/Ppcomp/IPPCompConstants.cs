using System;
using Android.Runtime;

namespace BR.Com.Gertec.Ppcomp {
	// Metadata.xml XPath class reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']"
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/IPPCompConstants", DoNotGenerateAcw=true)]
	public abstract class PPCompConstants : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ALREADYOPEN']"
		[Register ("PPCOMP_ALREADYOPEN")]
		public const int PpcompAlreadyopen = (int) 14;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_BACKSP']"
		[Register ("PPCOMP_BACKSP")]
		public const int PpcompBacksp = (int) 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CANCEL']"
		[Register ("PPCOMP_CANCEL")]
		public const int PpcompCancel = (int) 13;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDAPPNAUT']"
		[Register ("PPCOMP_CARDAPPNAUT")]
		public const int PpcompCardappnaut = (int) 71;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDAPPNAV']"
		[Register ("PPCOMP_CARDAPPNAV")]
		public const int PpcompCardappnav = (int) 70;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDBLOCKED']"
		[Register ("PPCOMP_CARDBLOCKED")]
		public const int PpcompCardblocked = (int) 63;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDERRSTRUCT']"
		[Register ("PPCOMP_CARDERRSTRUCT")]
		public const int PpcompCarderrstruct = (int) 66;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDEXPIRED']"
		[Register ("PPCOMP_CARDEXPIRED")]
		public const int PpcompCardexpired = (int) 65;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDINV']"
		[Register ("PPCOMP_CARDINV")]
		public const int PpcompCardinv = (int) 62;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDINVALIDAT']"
		[Register ("PPCOMP_CARDINVALIDAT")]
		public const int PpcompCardinvalidat = (int) 67;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDINVDATA']"
		[Register ("PPCOMP_CARDINVDATA")]
		public const int PpcompCardinvdata = (int) 69;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDNAUTH']"
		[Register ("PPCOMP_CARDNAUTH")]
		public const int PpcompCardnauth = (int) 64;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDNOTEFFECT']"
		[Register ("PPCOMP_CARDNOTEFFECT")]
		public const int PpcompCardnoteffect = (int) 74;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CARDPROBLEMS']"
		[Register ("PPCOMP_CARDPROBLEMS")]
		public const int PpcompCardproblems = (int) 68;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_COMMERR']"
		[Register ("PPCOMP_COMMERR")]
		public const int PpcompCommerr = (int) 31;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_COMMTOUT']"
		[Register ("PPCOMP_COMMTOUT")]
		public const int PpcompCommtout = (int) 34;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CTLSSAPPNAUT']"
		[Register ("PPCOMP_CTLSSAPPNAUT")]
		public const int PpcompCtlssappnaut = (int) 85;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CTLSSAPPNAV']"
		[Register ("PPCOMP_CTLSSAPPNAV")]
		public const int PpcompCtlssappnav = (int) 84;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CTLSSCOMMERR']"
		[Register ("PPCOMP_CTLSSCOMMERR")]
		public const int PpcompCtlsscommerr = (int) 81;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CTLSSINVALIDAT']"
		[Register ("PPCOMP_CTLSSINVALIDAT")]
		public const int PpcompCtlssinvalidat = (int) 82;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CTLSSMULTIPLE']"
		[Register ("PPCOMP_CTLSSMULTIPLE")]
		public const int PpcompCtlssmultiple = (int) 80;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_CTLSSPROBLEMS']"
		[Register ("PPCOMP_CTLSSPROBLEMS")]
		public const int PpcompCtlssproblems = (int) 83;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_DATANOTFOUND']"
		[Register ("PPCOMP_DATANOTFOUND")]
		public const int PpcompDatanotfound = (int) 35;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_DUMBCARD']"
		[Register ("PPCOMP_DUMBCARD")]
		public const int PpcompDumbcard = (int) 60;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ERR']"
		[Register ("PPCOMP_ERR")]
		public const int PpcompErr = (int) 1000;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ERRCARD']"
		[Register ("PPCOMP_ERRCARD")]
		public const int PpcompErrcard = (int) 61;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ERRFALLBACK']"
		[Register ("PPCOMP_ERRFALLBACK")]
		public const int PpcompErrfallback = (int) 76;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ERRMANDAT']"
		[Register ("PPCOMP_ERRMANDAT")]
		public const int PpcompErrmandat = (int) 19;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ERRMAXAID']"
		[Register ("PPCOMP_ERRMAXAID")]
		public const int PpcompErrmaxaid = (int) 78;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ERRPIN']"
		[Register ("PPCOMP_ERRPIN")]
		public const int PpcompErrpin = (int) 42;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_ERRPKTSEC']"
		[Register ("PPCOMP_ERRPKTSEC")]
		public const int PpcompErrpktsec = (int) 9;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_EXECERR']"
		[Register ("PPCOMP_EXECERR")]
		public const int PpcompExecerr = (int) 16;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_F1']"
		[Register ("PPCOMP_F1")]
		public const int PpcompF1 = (int) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_F2']"
		[Register ("PPCOMP_F2")]
		public const int PpcompF2 = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_F3']"
		[Register ("PPCOMP_F3")]
		public const int PpcompF3 = (int) 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_F4']"
		[Register ("PPCOMP_F4")]
		public const int PpcompF4 = (int) 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_INTERR']"
		[Register ("PPCOMP_INTERR")]
		public const int PpcompInterr = (int) 40;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_INVAMOUNT']"
		[Register ("PPCOMP_INVAMOUNT")]
		public const int PpcompInvamount = (int) 77;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_INVCALL']"
		[Register ("PPCOMP_INVCALL")]
		public const int PpcompInvcall = (int) 10;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_INVMODEL']"
		[Register ("PPCOMP_INVMODEL")]
		public const int PpcompInvmodel = (int) 17;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_INVPARM']"
		[Register ("PPCOMP_INVPARM")]
		public const int PpcompInvparm = (int) 11;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_JNIERR']"
		[Register ("PPCOMP_JNIERR")]
		public const int PpcompJnierr = (int) 8001;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_LIMITEXC']"
		[Register ("PPCOMP_LIMITEXC")]
		public const int PpcompLimitexc = (int) 73;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_MCDATAERR']"
		[Register ("PPCOMP_MCDATAERR")]
		public const int PpcompMcdataerr = (int) 41;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_MFERR']"
		[Register ("PPCOMP_MFERR")]
		public const int PpcompMferr = (int) 102;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_MFERRFMT']"
		[Register ("PPCOMP_MFERRFMT")]
		public const int PpcompMferrfmt = (int) 101;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_MFNFOUND']"
		[Register ("PPCOMP_MFNFOUND")]
		public const int PpcompMfnfound = (int) 100;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOAPPLIC']"
		[Register ("PPCOMP_NOAPPLIC")]
		public const int PpcompNoapplic = (int) 22;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOBALANCE']"
		[Register ("PPCOMP_NOBALANCE")]
		public const int PpcompNobalance = (int) 72;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOCARD']"
		[Register ("PPCOMP_NOCARD")]
		public const int PpcompNocard = (int) 43;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOFUNC']"
		[Register ("PPCOMP_NOFUNC")]
		public const int PpcompNofunc = (int) 18;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOSAM']"
		[Register ("PPCOMP_NOSAM")]
		public const int PpcompNosam = (int) 51;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOSEC']"
		[Register ("PPCOMP_NOSEC")]
		public const int PpcompNosec = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOTIFY']"
		[Register ("PPCOMP_NOTIFY")]
		public const int PpcompNotify = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_NOTOPEN']"
		[Register ("PPCOMP_NOTOPEN")]
		public const int PpcompNotopen = (int) 15;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_OK']"
		[Register ("PPCOMP_OK")]
		public const int PpcompOk = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_PARAMNULLERR']"
		[Register ("PPCOMP_PARAMNULLERR")]
		public const int PpcompParamnullerr = (int) 8050;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_PINBUSY']"
		[Register ("PPCOMP_PINBUSY")]
		public const int PpcompPinbusy = (int) 44;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_PORTERR']"
		[Register ("PPCOMP_PORTERR")]
		public const int PpcompPorterr = (int) 30;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_PROCESSING']"
		[Register ("PPCOMP_PROCESSING")]
		public const int PpcompProcessing = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_RSPERR']"
		[Register ("PPCOMP_RSPERR")]
		public const int PpcompRsperr = (int) 33;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_RSPOVRFL']"
		[Register ("PPCOMP_RSPOVRFL")]
		public const int PpcompRspovrfl = (int) 45;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_SAMERR']"
		[Register ("PPCOMP_SAMERR")]
		public const int PpcompSamerr = (int) 50;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_SAMINV']"
		[Register ("PPCOMP_SAMINV")]
		public const int PpcompSaminv = (int) 52;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_TABERR']"
		[Register ("PPCOMP_TABERR")]
		public const int PpcompTaberr = (int) 21;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_TABEXP']"
		[Register ("PPCOMP_TABEXP")]
		public const int PpcompTabexp = (int) 20;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_TIMEOUT']"
		[Register ("PPCOMP_TIMEOUT")]
		public const int PpcompTimeout = (int) 12;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_UNKNOWNSTAT']"
		[Register ("PPCOMP_UNKNOWNSTAT")]
		public const int PpcompUnknownstat = (int) 32;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompConstants']/field[@name='PPCOMP_VCINVCURR']"
		[Register ("PPCOMP_VCINVCURR")]
		public const int PpcompVcinvcurr = (int) 75;

		/// <summary>
		/// Result codes of the pad library, mirrored as compile-time constants, so callers embed
		/// the numbers. PpcompOk is 0 and PpcompProcessing is 1. Codes from 2 upward mark other
		/// outcomes, in bands: 2 to 22 for keys, state and call checks, 30 to 35 for port and
		/// communication, 40 to 45 for internal, PIN and card presence, 50 to 52 for SAM, 60 to 78
		/// for card conditions, 80 to 85 for the CTLS group, and 100 to 102 for the MF group. There
		/// are also a few outliers: 1000, 8001 and 8050. PpcompBacksp and PpcompErrpktsec are both
		/// 8 and 9 respectively; these values are all distinct from each other, so a switch over
		/// them compiles. The values must match the Java library exactly, because results coming
		/// back over JNI are compared against them. The internal constructor limits subclassing to
		/// this assembly.
		/// </summary>
		internal PPCompConstants ()
		{
		}
	}

	/// <summary>
	/// This obsolete alias fails the build when used, and points callers to PPCompConstants.
	/// </summary>
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/IPPCompConstants", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("Use the 'PPCompConstants' type. This type will be removed in a future release.", error: true)]
	public abstract class PPCompConstantsConsts : PPCompConstants {

		/// <summary>
		/// The private constructor means this type can never be created.
		/// </summary>
		private PPCompConstantsConsts ()
		{
		}
	}
}
