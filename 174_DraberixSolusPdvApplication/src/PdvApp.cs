/*
 * Sets the Akavache cache application name, initializes its blob cache, then registers
 * MainViewModel as the start screen.
 */
using Akavache;
using Draberix.Solus.Pdv.Application.ViewModels;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application
{
	public class PdvApp : MvxApplication
	{
		public override void Initialize()
		{
			BlobCache.ApplicationName = "SolusPdv";
			BlobCache.EnsureInitialized();
			
			RegisterAppStart<MainViewModel>();
		}
	}
}
