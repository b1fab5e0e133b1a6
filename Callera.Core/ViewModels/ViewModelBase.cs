/*
 * Base view model that gives each screen bindable Loading and LoadFailed flags, plus shortcuts to
 * the user dialog service, which is resolved on each call. ShowProgressDialog and
 * HideProgressDialog are meant to be called in pairs. Each sets Loading and shows or hides the
 * service's loading overlay.
 */
using System.Threading.Tasks;
using Acr.MvvmCross.Plugins.UserDialogs;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;

namespace Callera.Core.ViewModels
{
    public class ViewModelBase : MvxViewModel
    {
        #region Properties

        private bool _loading;
        private bool _loadFailed;

        public bool Loading
        {
            get { return _loading; }
            set
            {
                _loading = value;
                RaisePropertyChanged(() => Loading);
            }
        }

        public bool LoadFailed
        {
            get { return _loadFailed; }
            set
            {
                _loadFailed = value;
                RaisePropertyChanged(() => LoadFailed);
            }
        }

        #endregion

        #region Dialogs

        public void ShowProgressDialog(string text)
        {
            Loading = true;
            Mvx.Resolve<IUserDialogService>().ShowLoading(text);
        }

        public void HideProgressDialog()
        {
            Loading = false;
            Mvx.Resolve<IUserDialogService>().HideLoading();
        }

        /// <summary>
        /// Returns the ConfirmAsync task, whose result is true when the OK button is chosen;
        /// callers that only want to inform the user may ignore it.
        /// </summary>
        public Task<bool> ShowMessage(string message, string title, string okText = "Ok", string cancelText = null)
        {
            return Mvx.Resolve<IUserDialogService>().ConfirmAsync(message, title, okText, cancelText);
        }

        #endregion
    }
}
