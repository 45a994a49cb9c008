using System;
using Android.Runtime;

namespace BR.Com.Gertec.Ppcomp {
	// Metadata.xml XPath class reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']"
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/IPPCompDSPCallbacks", DoNotGenerateAcw=true)]
	public abstract class PPCompDSPCallbacks : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSPMNU_DOWNARROW']"
		[Register ("DSPMNU_DOWNARROW")]
		public const int DspmnuDownarrow = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSPMNU_UPARROW']"
		[Register ("DSPMNU_UPARROW")]
		public const int DspmnuUparrow = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ALIGNMASK']"
		[Register ("DSP_F_ALIGNMASK")]
		public const int DspFAlignmask = 12288;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_BHAVMASK']"
		[Register ("DSP_F_BHAVMASK")]
		public const int DspFBhavmask = 3840;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_BLOCK']"
		[Register ("DSP_F_BLOCK")]
		public const int DspFBlock = 4194304;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_CENTER']"
		[Register ("DSP_F_CENTER")]
		public const int DspFCenter = 4096;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_DATAENTRY']"
		[Register ("DSP_F_DATAENTRY")]
		public const int DspFDataentry = 512;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_DE_ALIGNMASK']"
		[Register ("DSP_F_DE_ALIGNMASK")]
		public const int DspFDeAlignmask = 49152;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_DE_CENTER']"
		[Register ("DSP_F_DE_CENTER")]
		public const int DspFDeCenter = 16384;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_DE_LEFT']"
		[Register ("DSP_F_DE_LEFT")]
		public const int DspFDeLeft = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_DE_RIGHT']"
		[Register ("DSP_F_DE_RIGHT")]
		public const int DspFDeRight = 32768;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_FREETXT']"
		[Register ("DSP_F_FREETXT")]
		public const int DspFFreetxt = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_HOTKEY']"
		[Register ("DSP_F_HOTKEY")]
		public const int DspFHotkey = 8388608;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ICOANIM']"
		[Register ("DSP_F_ICOANIM")]
		public const int DspFIcoanim = 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ICOCTLS']"
		[Register ("DSP_F_ICOCTLS")]
		public const int DspFIcoctls = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ICOERROR']"
		[Register ("DSP_F_ICOERROR")]
		public const int DspFIcoerror = 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ICONMASK']"
		[Register ("DSP_F_ICONMASK")]
		public const int DspFIconmask = 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ICOPCRD']"
		[Register ("DSP_F_ICOPCRD")]
		public const int DspFIcopcrd = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ICORMC']"
		[Register ("DSP_F_ICORMC")]
		public const int DspFIcormc = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_ICOSTANIM']"
		[Register ("DSP_F_ICOSTANIM")]
		public const int DspFIcostanim = 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_LEFT']"
		[Register ("DSP_F_LEFT")]
		public const int DspFLeft = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_RIGHT']"
		[Register ("DSP_F_RIGHT")]
		public const int DspFRight = 8192;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_SHOWIMAGE']"
		[Register ("DSP_F_SHOWIMAGE")]
		public const int DspFShowimage = 1024;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXT2X16']"
		[Register ("DSP_F_TXT2X16")]
		public const int DspFTxt2x16 = 256;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTAPPINV']"
		[Register ("DSP_F_TXTAPPINV")]
		public const int DspFTxtappinv = 327680;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTBLKCARD']"
		[Register ("DSP_F_TXTBLKCARD")]
		public const int DspFTxtblkcard = 458752;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTBLKPASS']"
		[Register ("DSP_F_TXTBLKPASS")]
		public const int DspFTxtblkpass = 524288;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTINSPSC']"
		[Register ("DSP_F_TXTINSPSC")]
		public const int DspFTxtinspsc = 196608;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTINSSC']"
		[Register ("DSP_F_TXTINSSC")]
		public const int DspFTxtinssc = 131072;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTINVPASS']"
		[Register ("DSP_F_TXTINVPASS")]
		public const int DspFTxtinvpass = 393216;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTLTABLE']"
		[Register ("DSP_F_TXTLTABLE")]
		public const int DspFTxtltable = 786432;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTNEXTBLK']"
		[Register ("DSP_F_TXTNEXTBLK")]
		public const int DspFTxtnextblk = 589824;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTNMASK']"
		[Register ("DSP_F_TXTNMASK")]
		public const int DspFTxtnmask = 983040;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTOKPASS']"
		[Register ("DSP_F_TXTOKPASS")]
		public const int DspFTxtokpass = 655360;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTPROCESSING']"
		[Register ("DSP_F_TXTPROCESSING")]
		public const int DspFTxtprocessing = 65536;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTREMOVCARD']"
		[Register ("DSP_F_TXTREMOVCARD")]
		public const int DspFTxtremovcard = 720896;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTSEL']"
		[Register ("DSP_F_TXTSEL")]
		public const int DspFTxtsel = 262144;

		// Metadata.xml XPath field reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='IPPCompDSPCallbacks']/field[@name='DSP_F_TXTSELECTED']"
		[Register ("DSP_F_TXTSELECTED")]
		public const int DspFTxtselected = 851968;

		/// <summary>
		/// Display flags are packed into bit fields of one int, so callers test them with masks.
		/// DspFIconmask 255 covers bits 0 to 7. For example, DspFIcostanim 129 and DspFIcoanim 130
		/// both sit inside that mask. DspFBhavmask 3840 is 0xF00, covering bits 8 to 11, which hold
		/// DspFTxt2x16 256, DspFDataentry 512 and DspFShowimage 1024. DspFAlignmask 12288 is
		/// 0x3000, covering bits 12 and 13. DspFDeAlignmask 49152 is 0xC000, covering bits 14 and
		/// 15. DspFTxtnmask 983040 is 0xF0000, a 4-bit field at bits 16 to 19, holding a number
		/// rather than single flags. For example, DspFTxtappinv 327680 is 5 times 65536, so (flags
		/// &amp; 983040) &gt;&gt; 16 gives 5. Zero-valued flags such as DspFLeft, DspFDeLeft and
		/// DspFFreetxt are the default of their field and cannot be tested with &amp;. DspFBlock
		/// 4194304 is bit 22 and DspFHotkey 8388608 is bit 23, both outside every mask. The menu
		/// arrow values 1 and 2 are separate codes, not display flags.
		/// </summary>
		internal PPCompDSPCallbacks ()
		{
		}
	}

	/// <summary>
	/// This obsolete alias fails the build when used, and points callers to PPCompDSPCallbacks.
	/// </summary>
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/IPPCompDSPCallbacks", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("Use the 'PPCompDSPCallbacks' type. This type will be removed in a future release.", error: true)]
	public abstract class PPCompDSPCallbacksConsts : PPCompDSPCallbacks {

		/// <summary>
		/// The private constructor means this type can never be created.
		/// </summary>
		private PPCompDSPCallbacksConsts ()
		{
		}
	}
}
