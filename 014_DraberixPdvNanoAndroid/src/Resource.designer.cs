#pragma warning disable 1591

namespace Draberix.Pdv.Nano.Android
{
	// Aapt generates this file!
	/// <summary>Aapt generated resources</summary>
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
#pragma warning restore 1591
