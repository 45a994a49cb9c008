/*
 * Binds the Java class's DEBUG flag as the compile-time constant false, and the internal
 * constructor keeps the abstract type from being subclassed outside this assembly.
 */
using System;
using Android.Runtime;

namespace BR.Com.Gertec.Ppcomp {
	// Metadata.xml XPath class reference: path="/api/package[@name='br.com.gertec.ppcomp']/class[@name='BuildConstants']"
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/BuildConstants", DoNotGenerateAcw=true)]
	public abstract class BuildConstants : global::Java.Lang.Object {

		[Register ("DEBUG")]
		public const bool Debug = false;

		internal BuildConstants ()
		{
		}
	}

	/// <summary>
	/// Marked obsolete with error set to true, so any reference to this type stops compilation and
	/// points callers to BuildConstants.
	/// </summary>
	[global::Android.Runtime.Register ("br/com/gertec/ppcomp/BuildConstants", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("Use the 'BuildConstants' type. This type will be removed in a future release.", error: true)]
	public abstract class BuildConstantsConsts : BuildConstants {

		private BuildConstantsConsts ()
		{
		}
	}
}
