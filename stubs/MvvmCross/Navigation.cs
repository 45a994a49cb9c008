// Stands in for MvvmCross navigation: creates the view model through the IoC container, calls Prepare/Initialize and tells the host which view model is shown.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Unlike MvvmCross, which hands navigation to a view presenter and leaves ViewCreated,
    /// ViewAppearing and ViewAppeared to the shown view, this service shows no view and makes those
    /// calls itself, as Close does for the disappearing and destroy calls.
    /// </summary>
    public interface IMvxNavigationService
    {
        event EventHandler<IMvxViewModel> Navigated;
        IMvxViewModel CurrentViewModel { get; }
        Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxIoCProvider _ioc;
        private readonly Stack<IMvxViewModel> _stack = new Stack<IMvxViewModel>();

        public MvxNavigationService(IMvxIoCProvider ioc)
        {
            _ioc = ioc;
        }

        public event EventHandler<IMvxViewModel> Navigated;

        public IMvxViewModel CurrentViewModel => _stack.Count > 0 ? _stack.Peek() : null;

        public Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            var viewModel = (TViewModel)_ioc.IoCConstruct(typeof(TViewModel));
            return Show(viewModel);
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
        {
            var viewModel = (TViewModel)_ioc.IoCConstruct(typeof(TViewModel));
            viewModel.Prepare(param);
            return Show(viewModel);
        }

        public Task<bool> Navigate(Type viewModelType)
            => Show((IMvxViewModel)_ioc.IoCConstruct(viewModelType));

        private async Task<bool> Show(IMvxViewModel viewModel)
        {
            viewModel.Prepare();
            _stack.Push(viewModel);
            viewModel.InitializeTask = MvxNotifyTask.Create(viewModel.Initialize);
            Navigated?.Invoke(this, viewModel);
            viewModel.ViewCreated();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
            await viewModel.InitializeTask.TaskCompleted;
            return true;
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            if (CurrentViewModel != viewModel)
                return Task.FromResult(false);
            viewModel.ViewDisappearing();
            _stack.Pop();
            viewModel.ViewDisappeared();
            viewModel.ViewDestroy();
            return Task.FromResult(true);
        }
    }
}
