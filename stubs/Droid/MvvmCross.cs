// Stands in for the framework's Android part (Cirrious.MvvmCross.Droid and its binding): the setup, activities
// bound to view models, the view presenter, and local:MvxBind bindings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace Cirrious.MvvmCross.Droid.Platform
{
    using Cirrious.MvvmCross.Droid.Views;

    public abstract class MvxAndroidSetup
    {
        /// <summary>
        /// The application context is ignored here, while the library's setup keeps it for later
        /// use.
        /// </summary>
        protected MvxAndroidSetup(Context applicationContext) { }

        public void Initialize()
        {
            Mvx.ResetIoC();
            var presenter = new MvxAndroidViewPresenter();
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(presenter);
            foreach (var t in GetType().Assembly.GetTypes().Where(t => typeof(IMvxBootstrapAction).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters))
                ((IMvxBootstrapAction)Activator.CreateInstance(t)).Run();
            CreateApp().Initialize();
            InitializeLastChance();
        }

        protected virtual void InitializeLastChance() { }
        protected abstract IMvxApplication CreateApp();

        // The setup singleton: the first activity to start builds the MvxAndroidSetup subclass of its assembly.
        internal static void EnsureInitialized(Activity activity)
        {
            var d = Device.Current;
            if (d.SetUp) return;
            d.SetUp = true;
            var setup = activity.GetType().Assembly.GetTypes().First(t => t.IsSubclassOf(typeof(MvxAndroidSetup)) && !t.IsAbstract);
            ((MvxAndroidSetup)Activator.CreateInstance(setup, activity.ApplicationContext)).Initialize();
        }
    }
}

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxActivity : Activity
    {
        public IMvxViewModel ViewModel { get; set; }

        // The view model named after the activity (LoginView, Login: LoginViewModel), with the request's parameters.
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            MvxAndroidSetup.EnsureInitialized(this);
            var request = Intent?.Extras.GetValueOrDefault(nameof(MvxViewModelRequest)) as MvxViewModelRequest;
            var type = request?.ViewModelType ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .First(t => t.Name == ViewModelName(GetType()) && typeof(IMvxViewModel).IsAssignableFrom(t));
            DataContext = ViewModel = (IMvxViewModel)Activator.CreateInstance(type);
            ViewModel.Init(new MvxBundle(request?.ParameterValues));
            ViewModel.Start();
        }

        internal static string ViewModelName(Type view) => (view.Name.EndsWith("View") ? view.Name.Substring(0, view.Name.Length - 4) : view.Name) + "ViewModel";

        static Type[] Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException) { return new Type[0]; }
        }
    }

    public class MvxSplashScreenActivity : Activity
    {
        readonly int _layout;

        public MvxSplashScreenActivity(int layoutResourceId)
        {
            _layout = layoutResourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(_layout);
            MvxAndroidSetup.EnsureInitialized(this);
            Mvx.Resolve<IMvxAppStart>().Start();
        }
    }

    class MvxAndroidViewPresenter : IMvxViewDispatcher, IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => Device.Current.Top;

        public void ShowViewModel(MvxViewModelRequest request)
        {
            var d = Device.Current;
            var view = d.App.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(MvxActivity)) && MvxActivity.ViewModelName(t) == request.ViewModelType.Name)
                ?? throw new InvalidOperationException("No activity shows " + request.ViewModelType.Name);
            var intent = new Intent(d.AppContext, view);
            intent.PutExtra(nameof(MvxViewModelRequest), request);
            d.Launch(intent, null, -1);
        }

        public void Close(IMvxViewModel viewModel)
            => Device.Run(() => Device.Current.Stack.OfType<MvxActivity>().FirstOrDefault(a => a.ViewModel == viewModel)?.Finish());
    }
}

namespace Cirrious.MvvmCross.Binding
{
    // One "Target Path[, CommandParameter=V]" of a local:MvxBind; the path may be dotted and follows INotifyPropertyChanged.
    class MvxBinding : IDisposable
    {
        readonly View _view;
        readonly string _target;
        readonly string[] _path;
        readonly object _source, _parameter;
        readonly List<INotifyPropertyChanged> _hooked = new List<INotifyPropertyChanged>();
        ICommand _command;
        bool _applying;

        internal static void Bind(View view, string description, object source)
        {
            if (source == null || string.IsNullOrWhiteSpace(description)) return;
            foreach (var part in description.Split(';').Select(p => p.Trim()).Where(p => p != ""))
            {
                var options = part.Split(',');
                var words = options[0].Trim().Split(' ', 2);
                // Of the options after the first comma, only CommandParameter is read. Converter,
                // ConverterParameter, FallbackValue and Mode, which the library's MvxBind syntax
                // accepts, are silently ignored here.
                var parameter = options.Skip(1).Select(o => o.Split('=', 2)).FirstOrDefault(o => o[0].Trim() == "CommandParameter")?[1].Trim().Trim('\'', '"');
                (view.Bindings ??= new List<IDisposable>()).Add(new MvxBinding(view, words[0], words.Length > 1 ? words[1].Trim() : "", source, parameter));
            }
        }

        internal static void Detach(View view)
        {
            view.Bindings?.ForEach(b => b.Dispose());
            (view as ViewGroup)?.Children.ForEach(Detach);
        }

        MvxBinding(View view, string target, string path, object source, object parameter)
        {
            _view = view;
            _target = target;
            _source = source;
            _parameter = parameter;
            _path = path == "" || path == "." ? new string[0] : path.Split('.');
            if (target == "Click") view.Click += (s, e) => { if (_command?.CanExecute(_parameter) == true) _command.Execute(_parameter); };
            view.Changed += p => { if (p == _target && !_applying && (p != "Text" || view is EditText)) Push(); };
            Refresh();
        }

        // Reads the path (a getter that throws reads as empty) and sets the target.
        void Refresh()
        {
            Dispose();
            var value = _source;
            foreach (var name in _path)
            {
                if (value is INotifyPropertyChanged n)
                {
                    n.PropertyChanged += Changed;
                    _hooked.Add(n);
                }
                try { value = value?.GetType().GetProperty(name)?.GetValue(value); }
                catch (Exception) { value = null; }
            }
            _applying = true;
            try
            {
                if (_target == "Click") _command = value as ICommand;
                else if (_target == "Visible") _view.Visibility = value is true ? ViewStates.Visible : ViewStates.Gone;
                else if (_view.GetType().GetProperty(_target) is PropertyInfo p) p.SetValue(_view, To(value, p.PropertyType));
            }
            catch (Exception e) { Console.Error.WriteLine("binding " + _target + ": " + e.Message); }
            finally { _applying = false; }
        }

        void Changed(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || _path.Contains(e.PropertyName)) Device.Run(Refresh);
        }

        // Two-way targets (Text of an EditText, Checked, SelectedItem) write back to the source.
        void Push()
        {
            if (_path.Length == 0) return;
            try
            {
                var owner = _source;
                foreach (var name in _path.Take(_path.Length - 1)) owner = owner?.GetType().GetProperty(name)?.GetValue(owner);
                var p = owner?.GetType().GetProperty(_path.Last());
                if (p?.CanWrite == true) p.SetValue(owner, To(_view.GetType().GetProperty(_target).GetValue(_view), p.PropertyType));
            }
            catch (Exception e) { Console.Error.WriteLine("binding " + _target + ": " + e.Message); }
        }

        static object To(object value, Type type)
        {
            if (type == typeof(string)) return value?.ToString() ?? "";
            if (value == null || type.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type);
        }

        public void Dispose()
        {
            _hooked.ForEach(n => n.PropertyChanged -= Changed);
            _hooked.Clear();
        }
    }
}
