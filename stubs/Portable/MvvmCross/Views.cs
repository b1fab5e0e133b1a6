// Stands in for Cirrious.MvvmCross.Views.IMvxViewDispatcher (implemented by the Android part).
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Views
{
    public interface IMvxViewDispatcher
    {
        void ShowViewModel(MvxViewModelRequest request);
        void Close(IMvxViewModel viewModel);
    }
}
