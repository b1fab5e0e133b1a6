// Stands in for the Android phone itself: its main thread, activity stack, storage folder, camera and gallery
// apps, and the screen read as text with commands on it (the device API that the host example and tests drive).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Droid.Views;

namespace Android.Host
{
    public class Device
    {
        public static Device Current { get; private set; }
        static int _http;
        static long _httpLast;
        internal readonly Looper Main = new Looper();
        internal readonly List<Activity> Stack = new List<Activity>();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal readonly Context AppContext = new Context();
        internal readonly Assembly App;
        internal readonly System.Type ResType;
        internal string Loading;
        internal bool SetUp;
        readonly string _res;
        readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        Dictionary<string, string> _strings;
        Activity _resumed;
        int _launches;

        static Device() => DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

        Device(Assembly app)
        {
            App = app;
            ResType = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            _res = Path.Combine(Path.GetDirectoryName(app.Location), "Resources");
        }

        public static string Folder => System.Environment.GetEnvironmentVariable("CALLERA_DEVICE_DIR")
            ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".callera-device");

        public static Device Start(Assembly appAssembly)
        {
            Current?.Stop();
            var d = Current = new Device(appAssembly);
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            var main = appAssembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            d.Launch(new Intent(d.AppContext, main), null, -1);
            d.WaitIdle();
            return d;
        }

        public Activity Top => Stack.LastOrDefault();
        public object TopViewModel => (Top as MvxActivity)?.ViewModel;
        public bool Finished => Stack.Count == 0 && _launches == 0;
        public List<Exception> Errors => Main.Errors;

        public void Stop()
        {
            Main.Stop();
            if (Current == this) Current = null;
        }

        #region Screen and commands

        public string Screen() => Main.Invoke(() => Render(new List<View>()));

        public void Tap(string target) => Do(() => Find(target).Tap());
        public void Type(string target, string text) => Do(() => ((TextView)Find(target)).Text = text);
        public void Check(string target) => Do(() => ((CompoundButton)Find(target)).Tap());
        public void Pick(string target, int index) => Do(() => ((MvxSpinner)Find(target)).Pick(index));
        public void Back() => Do(() => { var d = TopDialog; if (d == null) Top?.OnBackPressed(); else if (d.Cancelable) d.Cancel(); });
        public void Menu(string id) => Do(() =>
        {
            var item = Top?.Menu?.Items.FirstOrDefault(i => i.IdName == id || string.Equals(i.Title, id, StringComparison.OrdinalIgnoreCase))
                ?? (id == "home" && Top?.ActionBar.HomeAsUp == true ? new MenuItem { IdName = id, ItemId = Android.Resource.Id.Home, Title = "Up" } : null)
                ?? throw new ArgumentException("No menu item " + id);
            Top.OnMenuItemSelected(0, item);
        });

        // Console syntax: tap N, type N TEXT, check N, pick N INDEX, menu ID, back, quit. False after quit.
        public bool Run(string commandLine)
        {
            var m = Regex.Match(commandLine ?? "quit", @"^\s*(\w+)\s*(.*?)\s*$");
            var rest = m.Groups[2].Value;
            var split = Regex.Match(rest, @"^(\S+)\s+(.*)$");
            switch (m.Groups[1].Value.ToLowerInvariant())
            {
                case "": break;
                case "tap": Tap(rest); break;
                case "check": Check(rest); break;
                case "menu": Menu(rest); break;
                case "back": Back(); break;
                case "type": if (split.Success) Type(split.Groups[1].Value, split.Groups[2].Value); else Type(rest, ""); break;
                case "pick": var p = Regex.Match(rest, @"^(.+)\s+(\d+)$"); Pick(p.Groups[1].Value, int.Parse(p.Groups[2].Value)); break;
                case "quit": Stop(); return false;
                default: throw new ArgumentException("Unknown command: " + commandLine);
            }
            return true;
        }

        public bool WaitFor(string text, int timeoutMs = 15000)
        {
            var end = System.Environment.TickCount64 + timeoutMs;
            do
            {
                if (Screen().Contains(text)) return true;
                Thread.Sleep(100);
            } while (System.Environment.TickCount64 < end);
            return false;
        }

        // Idle: nothing queued on the main thread, no HTTP request in flight, and 100 ms without work or an answer.
        public void WaitIdle(int timeoutMs = 30000)
        {
            var end = System.Environment.TickCount64 + timeoutMs;
            while (System.Environment.TickCount64 < end && !(Main.Pending == 0 && _http == 0 && System.Environment.TickCount64 - Math.Max(Main.Last, _httpLast) >= 100))
                Thread.Sleep(20);
        }

        void Do(Action action)
        {
            Main.Invoke(() => { action(); return 0; });
            WaitIdle();
        }

        internal Dialog TopDialog => Dialogs.LastOrDefault(d => d.Showing && !(d.Owner is Activity a && !Stack.Contains(a)));

        string Render(List<View> numbered)
        {
            var sb = new StringBuilder();
            if (Loading != null) sb.AppendLine("(loading) " + Loading);
            var d = TopDialog;
            if (d != null)
            {
                sb.AppendLine("(dialog) " + d.Title);
                Walk(d.Content, 0, sb, numbered);
                sb.Append("--- under: ");
            }
            var a = Top;
            if (a == null) return sb.AppendLine("(app ended)").ToString();
            sb.AppendLine(a.ActionBar.Title ?? (string.IsNullOrEmpty(a.Label) ? a.GetType().Name : a.Label));
            if (d == null)
            {
                if (a.ActionBar.HomeAsUp) sb.AppendLine("(menu) home: Up");
                foreach (var m in a.Menu?.Items ?? new List<MenuItem>()) sb.AppendLine("(menu) " + m.IdName + ": " + m.Title);
                Walk(a.Content, 0, sb, numbered);
            }
            return sb.ToString();
        }

        static void Walk(View v, int depth, StringBuilder sb, List<View> numbered)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            var s = v.Show() ?? (v.IsItem ? "(item)" : null);
            if (s != null)
            {
                numbered.Add(v);
                sb.Append(' ', depth * 2).Append('[').Append(numbered.Count).Append("] ")
                    .Append(v.IdName == null ? "" : v.IdName + ": ").AppendLine(s.Replace('\n', ' '));
            }
            if (v is ViewGroup g)
                foreach (var c in g.Children) Walk(c, s == null ? depth : depth + 1, sb, numbered);
        }

        // A target is the number shown on the screen, a view's id name, or its visible text.
        View Find(string target)
        {
            var n = new List<View>();
            var screen = Render(n);
            return (int.TryParse(target, out var i) && i > 0 && i <= n.Count ? n[i - 1] : null)
                ?? n.FirstOrDefault(v => v.IdName == target)
                ?? n.FirstOrDefault(v => string.Equals((v as TextView)?.Text, target, StringComparison.OrdinalIgnoreCase))
                ?? n.FirstOrDefault(v => v.Show()?.Contains(target, StringComparison.OrdinalIgnoreCase) == true)
                ?? throw new ArgumentException("No view \"" + target + "\" on the screen:\n" + screen);
        }

        #endregion

        #region Activities

        internal static void Run(Action action)
        {
            var m = Current.Main;
            if (Thread.CurrentThread == m.Thread) action();
            else m.Post(_ => action(), null);
        }

        internal static System.Type Target(Intent i) => i.Component
            ?? (i.Action == MediaStore.ActionImageCapture ? typeof(CameraActivity) : i.Action == Intent.ActionGetContent ? typeof(GalleryActivity) : null);

        internal void Launch(Intent intent, Activity caller, int requestCode)
        {
            Interlocked.Increment(ref _launches);
            Main.Post(_ =>
            {
                Interlocked.Decrement(ref _launches);
                var type = Target(intent);
                // An intent that names no activity and carries neither the image-capture nor the
                // get-content action is dropped silently here, where Android's StartActivity
                // throws ActivityNotFoundException.
                if (type == null) return;
                var a = (Activity)Activator.CreateInstance(type);
                a.Intent = intent;
                a.Caller = caller;
                a.RequestCode = requestCode;
                var below = Top;
                Stack.Add(a);
                if (below != null && below.NoHistory)
                {
                    below.Finishing = true;
                    Stack.Remove(below);
                }
                a.Create();
                if (a.Finishing) return;
                _resumed = a;
                a.Resume();
            }, null);
        }

        internal void Finish(Activity a) => Run(() =>
        {
            if (a.Finishing) return;
            a.Finishing = true;
            Stack.Remove(a);
            Main.Post(_ =>
            {
                if (a.RequestCode >= 0 && Stack.Contains(a.Caller)) a.Caller.Deliver(a.RequestCode, a.ResultCode, a.ResultData);
                if (_launches == 0 && Top != null && Top != _resumed) (_resumed = Top).Resume();
            }, null);
        });

        #endregion

        #region Resources and storage

        internal string Name(string kind, int id) => ResType?.GetNestedType(kind)?.GetFields()
            .FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name ?? _ids.FirstOrDefault(p => p.Value == id).Key;

        internal int Id(string name)
        {
            var f = ResType?.GetNestedType("Id")?.GetField(name);
            if (f != null && f.IsLiteral) return (int)f.GetRawConstantValue();
            // A name missing from the app's Resource.Id class still gets an id here. It is a
            // negative one, -1 for the first such name and -2 for the next, and it stays fixed
            // while the device runs. On Android, every id a layout uses is a generated constant.
            lock (_ids) return _ids.TryGetValue(name, out var v) ? v : _ids[name] = -1 - _ids.Count;
        }

        internal string ResFile(string dir, string name) => Directory.Exists(_res) && name != null
            ? Directory.GetDirectories(_res, dir + "*").OrderBy(p => p.Length).SelectMany(Directory.GetFiles)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase))
            : null;

        internal string Str(string s)
        {
            if (s == null || !s.StartsWith("@string/")) return s;
            // Strings are gathered from every values* folder at once, and the first definition of
            // a name that is found wins. Android instead reads the folder that best matches the
            // device's locale and configuration.
            _strings ??= (Directory.Exists(_res) ? Directory.GetDirectories(_res, "values*").SelectMany(Directory.GetFiles) : new string[0])
                .SelectMany(f => XDocument.Load(f).Descendants("string")).GroupBy(e => (string)e.Attribute("name")).ToDictionary(g => g.Key, g => g.First().Value);
            return _strings.TryGetValue(s.Substring(8), out var v) ? v : s;
        }

        internal static Dictionary<string, string> Load(string name)
        {
            var f = Path.Combine(Folder, name + ".json");
            return File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
        }

        internal static void Edit(string name, Action<Dictionary<string, string>> change)
        {
            var d = Load(name);
            change(d);
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, name + ".json"), JsonSerializer.Serialize(d));
        }

        internal static string[] Images() => Directory.CreateDirectory(Path.Combine(Folder, "Pictures")).GetFiles("*", SearchOption.AllDirectories)
            .Select(f => f.FullName).Where(f => Regex.IsMatch(f, @"\.(png|jpe?g)$", RegexOptions.IgnoreCase)).OrderBy(f => f, StringComparer.Ordinal).ToArray();

        #endregion

        class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener l)
            {
                if (l.Name == "HttpHandlerDiagnosticListener") l.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key.EndsWith("Out.Start")) Interlocked.Increment(ref _http);
                else if (e.Key.EndsWith("Out.Stop")) { _httpLast = System.Environment.TickCount64; Interlocked.Decrement(ref _http); }
            }

            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }

    // The main thread: one queue, one thread, a single-threaded SynchronizationContext.
    class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        internal readonly Thread Thread;
        internal readonly List<Exception> Errors = new List<Exception>();
        internal int Pending;
        internal long Last;
        bool _stopped;

        internal Looper()
        {
            Thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                // The phone's locale: prices and totals show in pounds.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                foreach (var a in _queue.GetConsumingEnumerable())
                {
                    if (_stopped) return;
                    // An exception thrown by queued work is recorded in Errors and printed, and
                    // the loop goes on with the next item, whereas on Android an uncaught
                    // exception on the main thread ends the app.
                    try { a(); }
                    catch (Exception e)
                    {
                        lock (Errors) Errors.Add(e);
                        Console.Error.WriteLine("Unhandled on the main thread: " + e);
                    }
                    Last = System.Environment.TickCount64;
                    Interlocked.Decrement(ref Pending);
                }
            }) { IsBackground = true, Name = "main" };
            Thread.Start();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            if (_stopped) return;
            Interlocked.Increment(ref Pending);
            _queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });

        public override SynchronizationContext CreateCopy() => this;

        internal T Invoke<T>(Func<T> f)
        {
            if (Thread.CurrentThread == Thread) return f();
            if (_stopped) throw new InvalidOperationException("The device is stopped");
            T result = default;
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            Post(_ =>
            {
                try { result = f(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                done.Set();
            }, null);
            if (!done.Wait(60000)) throw new TimeoutException("The main thread is busy");
            error?.Throw();
            return result;
        }

        internal void Stop()
        {
            _stopped = true;
            _queue.Add(() => { });
        }
    }

    // The camera app: asks for the path of an image file and writes it where the caller asked (MediaStore.ExtraOutput).
    class CameraActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Title = "Camera";
            var g = new ViewGroup();
            var path = g.Add(new EditText { Hint = "path of an image file to photograph" }, "path");
            var note = g.Add(new TextView(), "note");
            g.Add(new Button { Text = "Take photo" }, "shoot").Click += (s, e) =>
            {
                if (!File.Exists(path.Text))
                {
                    note.Text = "No such file";
                    return;
                }
                var dest = ((Android.Net.Uri)Intent.Extras[MediaStore.ExtraOutput]).Path;
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(path.Text, dest, true);
                SetResult(Result.Ok);
                Finish();
            };
            Content = g;
        }
    }

    // The gallery app: lists the images in Pictures/ and answers the chosen one as a document Uri.
    class GalleryActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Title = "Gallery";
            var g = new ViewGroup();
            var images = Device.Images();
            if (images.Length == 0) g.Add(new TextView { Text = "No images in Pictures/" });
            for (var i = 0; i < images.Length; i++)
            {
                var id = i + 1;
                g.Add(new Button { Text = Path.GetFileName(images[i]) }).Click += (s, e) =>
                {
                    var data = new Intent();
                    data.SetData(Android.Net.Uri.Parse(ContentResolver.Documents + id));
                    SetResult(Result.Ok, data);
                    Finish();
                };
            }
            Content = g;
        }
    }
}
