/*
 * Hosts the login screen and closes it once a RegisterCompleteMessage arrives from the messenger.
 * The message handler only sets closeOnResume. The unsubscribe and LoginViewModel.Close happen in
 * the next OnResume, so the close runs once this activity is back in the foreground. Back and the
 * action bar's up arrow also unsubscribe before leaving.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;


using Callera.Core.ViewModels;
using Callera.Core;

using Cirrious.MvvmCross.Plugins.Messenger;
using Callera.Core.Model.MvxMessages;

namespace Callera.Droid.Views
{
    [Activity(Label = "")]
    public class LoginView : MvxActivity
    {
        /// <summary>
        /// Kept so CleanupOnClose can unsubscribe this same subscription.
        /// </summary>
        MvxSubscriptionToken _registerCompleteToken;
        /// <summary>
        /// Stays false until registration completes, so an ordinary resume leaves the screen open.
        /// </summary>
        bool closeOnResume = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_Login);

            ColorDrawable colourDrawable = new ColorDrawable(global::Android.Graphics.Color.White);
            this.ActionBar.SetBackgroundDrawable(colourDrawable);
            // Shows the up arrow that OnOptionsItemSelected turns into a back press.
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);

            _registerCompleteToken = App.Messenger.Subscribe<RegisterCompleteMessage>(RegistrationComplete);

            var vm = (LoginViewModel)this.ViewModel;
            vm.PropertyChanged += vm_PropertyChanged;

            // Keeps the soft keyboard hidden when the screen first opens.
            Window.SetSoftInputMode(SoftInput.StateHidden);
        }

        /// <summary>
        /// Subscribed in OnCreate, but it does nothing with the change.
        /// </summary>
        void vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void RegistrationComplete(RegisterCompleteMessage obj)
        {
            closeOnResume = true;
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (closeOnResume)
            {
                CleanupOnClose();
                ((LoginViewModel)this.ViewModel).Close();
            }
        }

        public override void OnBackPressed()
        {
            CleanupOnClose();
            // The subscription is removed before base finishes the activity.
            base.OnBackPressed();
        }

        void CleanupOnClose()
        {
            if (_registerCompleteToken != null)
            {
                App.Messenger.Unsubscribe<RegisterCompleteMessage>(_registerCompleteToken);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returns true with no items inflated, so the bar offers only the up arrow.
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow in the action bar leaves the screen as back does.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return false;
        }
    }    
}
