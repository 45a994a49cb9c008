#pragma warning disable 1591

namespace Draberix.Pdv.Nano.Android {
	
	
	/// <summary>
	/// Stub classes for Resource
	/// </summary>
	public partial class Resource {
		
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
