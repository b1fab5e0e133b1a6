// Stands in for Android.App (activities, dialogs, action bar), Android.Resource (android.R ids), Android.Support.V4.App.DialogFragment and
// Android.Runtime; activities run their lifecycle on the device's main thread (Android.Host.Device).
using System;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label, Theme;
        public bool MainLauncher, NoHistory;
        public ScreenOrientation ScreenOrientation;
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class ActionBar
    {
        public string Title { get; set; }
        /// <summary>
        /// Does nothing in this stub, unlike Android, which sets the drawable as the action bar
        /// background.
        /// </summary>
        public void SetBackgroundDrawable(Drawable d) { }
        internal bool HomeAsUp;
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
        /// <summary>
        /// The icon is ignored in this stub; on Android it replaces the action bar icon.
        /// </summary>
        public void SetIcon(Drawable icon) { }
    }

    public class Activity : Context
    {
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode;
        internal Intent ResultData;
        internal bool Finishing;
        internal View Content;
        internal OptionsMenu Menu;
        internal object DataContext;

        public Intent Intent { get; set; }
        public ActionBar ActionBar { get; } = new ActionBar();
        public Window Window { get; } = new Window();
        public MenuInflater MenuInflater { get; } = new MenuInflater();
        ActivityAttribute Attr => GetType().GetCustomAttribute<ActivityAttribute>();
        internal bool NoHistory => Attr?.NoHistory == true;
        internal string Label => Attr?.Label;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) => Content = LayoutInflater.Inflate(Device.Current.Name("Layout", layoutResID), DataContext);
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
        public void StartActivityForResult(Intent intent, int requestCode) => Device.Current.Launch(intent, this, requestCode);

        public void SetResult(Result resultCode, Intent data = null)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish() => Device.Current.Finish(this);

        internal void Create()
        {
            // Always passes a null bundle, whereas Android passes the saved state when it
            // recreates an activity.
            OnCreate(null);
            var menu = new OptionsMenu();
            if (!Finishing && OnCreateOptionsMenu(menu)) Menu = menu;
        }

        internal void Resume() => OnResume();
        internal void Deliver(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    public class Dialog
    {
        internal readonly Context Owner;
        internal View Content;
        internal string Title;
        internal bool Showing, Cancelable = true;

        public Dialog(Context context)
        {
            Owner = context;
        }

        public Window Window { get; } = new Window();
        public void SetContentView(int layoutResID) => Content = LayoutInflater.Inflate(Device.Current.Name("Layout", layoutResID), null);
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
        public void Hide() => Showing = false;
        public event EventHandler CancelEvent;

        public void Show()
        {
            Showing = true;
            Device.Current.Dialogs.Remove(this);
            Device.Current.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            Showing = false;
            Device.Current.Dialogs.Remove(this);
        }

        internal void Cancel()
        {
            Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Android
{
    // Android's own resources (android.R): the id of the action bar's up arrow.
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.Support.V4.App
{
    using Android.App;

    public class DialogFragment
    {
        public Dialog Dialog { get; set; }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    // Hands the app's resource ids to the libraries' Resource classes, once (the app's Resource.UpdateIdValues).
    public static class ResourceIdManager
    {
        static bool _done;

        public static void UpdateIdValues()
        {
            if (_done || Device.Current?.ResType == null) return;
            _done = true;
            Device.Current.ResType.GetMethod("UpdateIdValues")?.Invoke(null, null);
        }
    }
}
