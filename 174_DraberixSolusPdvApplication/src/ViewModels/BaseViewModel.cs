/*
 * Two base view models share an IsLoading flag for busy indicators: one extends
 * MvxNavigationViewModel with log and navigation services, the other is generic over
 * MvxViewModel<TParameter> with an empty Prepare for subclasses to override.
 */
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public class BaseViewModel : MvxNavigationViewModel
    {

		private bool _isLoading;
		public BaseViewModel(IMvxLogProvider logProvider, IMvxNavigationService navigationService) : base(logProvider, navigationService)
        {
        }

		public bool IsLoading { 
			get => _isLoading; 
			set
			{ 
				SetProperty(ref _isLoading, value);
				// SetProperty raises the change only when the value differs; this call raises it
				// again every time.
				RaisePropertyChanged(() => IsLoading);
			} 
		}
    }

	public class BaseViewModel<TParameter> : MvxViewModel<TParameter>
	{
		private bool _isLoading;

		public bool IsLoading
		{
			get => _isLoading;
			set
			{
				SetProperty(ref _isLoading, value);
				RaisePropertyChanged(() => IsLoading);
			}
		}

		public override void Prepare(TParameter parameter)
		{
		}
	}
}
