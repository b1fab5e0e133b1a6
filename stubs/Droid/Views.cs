// Stands in for Android.Views, Android.Widget and Android.Webkit, and the framework's MvxListView and MvxSpinner:
// views built from the app's layout files (Resources/layout/X.axml, found by name) and bound (local:MvxBind).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Droid.Views;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum WindowFeatures { NoTitle = 1 }

    public enum WindowManagerFlags { LayoutNoLimits = 0x200 }

    public enum SoftInput { StateHidden = 2 }

    public enum ScrollbarStyles { OutsideOverlay = 0x2000000 }

    public class Window
    {
        /// <summary>
        /// Every window call here is accepted and ignored: the title bar, flags, background and
        /// soft-input mode never change, as they do on Android.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public void SetBackgroundDrawable(Drawable drawable) { }
        public void SetSoftInputMode(SoftInput mode) { }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
        void RemoveItem(int id);
        void Clear();
    }

    class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        internal string IdName, Title;
    }

    class OptionsMenu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
        public void RemoveItem(int id) => Items.RemoveAll(i => i.ItemId == id);
        public void Clear() => Items.Clear();
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            var d = Device.Current;
            var file = d.ResFile("menu", d.Name("Menu", menuRes));
            if (file == null)
            {
                Console.Error.WriteLine("warning: no menu " + d.Name("Menu", menuRes));
                return;
            }
            foreach (var e in XDocument.Load(file).Descendants().Where(e => e.Name.LocalName == "item"))
            {
                var id = LayoutInflater.Ref(LayoutInflater.Attr(e, "id"));
                ((OptionsMenu)menu).Items.Add(new MenuItem { IdName = id, ItemId = id == null ? 0 : d.Id(id), Title = d.Str(LayoutInflater.Attr(e, "title")) });
            }
        }
    }

    public class LayoutInflater
    {
        /// <summary>
        /// The resource id is mapped back to its layout name, and root and attachToRoot are
        /// ignored, so the view is never attached, unlike Android, which adds it to root when
        /// attachToRoot is true.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Inflate(Device.Current.Name("Layout", resource), null);

        // Builds the views of Resources/layout/<layout>, binding them to source.
        internal static View Inflate(string layout, object source)
        {
            var file = Device.Current.ResFile("layout", layout);
            if (file != null) return Build(XDocument.Load(file).Root, source);
            Console.Error.WriteLine("warning: no layout " + (layout ?? "for that id") + ", an empty one is shown");
            return new ViewGroup();
        }

        internal static string Attr(XElement e, string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
        internal static string Ref(string value) => value?.Substring(value.IndexOf('/') + 1);

        static View Build(XElement e, object source)
        {
            var d = Device.Current;
            var tag = e.Name.LocalName;
            if (tag == "include") return Inflate(Ref(Attr(e, "layout")), source);
            View v = tag.Substring(tag.LastIndexOf('.') + 1) switch
            {
                "TextView" => new TextView(),
                "EditText" => new EditText(),
                "Button" => new Button(),
                "CheckBox" => new CheckBox(),
                "ImageView" or "ImageButton" => new ImageView(),
                "WebView" => new WebView(),
                "MvxListView" => new MvxListView(),
                "MvxSpinner" => new MvxSpinner(),
                _ => new ViewGroup()
            };
            if (Attr(e, "id") is string id) v.Id = d.Id(v.IdName = Ref(id));
            if (v is TextView t)
            {
                t.Text = d.Str(Attr(e, "text"));
                t.Hint = d.Str(Attr(e, "hint"));
            }
            if (v is ImageView i && Attr(e, "src") != null) i.SetImageDrawable(new Drawable { Name = Ref(Attr(e, "src")) });
            if (Attr(e, "visibility") is string vis) v.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (v is MvxListView l) l.ItemTemplate = Ref(Attr(e, "MvxItemTemplate"));
            if (v is MvxSpinner s) s.ItemTemplate = Ref(Attr(e, "MvxItemTemplate") ?? Attr(e, "MvxDropDownItemTemplate"));
            if (v is ViewGroup g)
                foreach (var c in e.Elements()) g.Add(Build(c, source));
            MvxBinding.Bind(v, Attr(e, "MvxBind"), source);
            return v;
        }
    }

    public class View
    {
        internal string IdName;
        internal ViewGroup Parent;
        internal bool IsItem;
        internal object Item;
        internal List<IDisposable> Bindings;
        internal event Action<string> Changed;

        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public string ContentDescription { get; set; }
        public ScrollbarStyles ScrollBarStyle { get; set; }
        public bool ScrollbarFadingEnabled { get; set; }
        /// <summary>
        /// Every view reports 480 by 480 in this stub, however it is laid out, where Android gives
        /// the measured size, which is 0 before layout.
        /// </summary>
        public int Width => 480;
        public int Height => 480;
        public event EventHandler Click;
        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;
        internal virtual string Show() => Click != null ? "(tap)" : null;
        internal virtual bool Clickable => Click != null;
        internal void OnChanged(string property) => Changed?.Invoke(property);

        // A tap goes to the view if it takes taps, else to its list item or the nearest parent that does.
        internal virtual void Tap()
        {
            if (Clickable) Click?.Invoke(this, EventArgs.Empty);
            else if (IsItem) (Parent as MvxListView)?.ItemTapped(Item);
            else Parent?.Tap();
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        internal T Add<T>(T view, string id = null) where T : View
        {
            view.IdName = id ?? view.IdName;
            view.Parent = this;
            Children.Add(view);
            return view;
        }

        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        string _text = "";

        public string Text
        {
            get => _text;
            set
            {
                if ((value ??= "") == _text) return;
                _text = value;
                TextChanged?.Invoke(this, EventArgs.Empty);
                OnChanged("Text");
            }
        }

        public string Hint { get; set; }
        public event EventHandler TextChanged;
        internal override string Show() => Text != "" ? Text : base.Show();
    }

    public class EditText : TextView
    {
        internal override bool Clickable => true;
        internal override string Show() => Text != "" ? Text : "(" + (string.IsNullOrEmpty(Hint) ? "empty" : Hint) + ")";
    }

    public class Button : TextView
    {
        internal override bool Clickable => true;
        internal override string Show() => Text != "" ? Text : "(button)";
    }

    public class CompoundButton : Button
    {
        bool _checked;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (value == _checked) return;
                _checked = value;
                CheckedChange?.Invoke(this, EventArgs.Empty);
                OnChanged("Checked");
            }
        }

        public event EventHandler CheckedChange;
        internal override string Show() => (Checked ? "[x] " : "[ ] ") + Text;

        internal override void Tap()
        {
            Checked = !Checked;
            base.Tap();
        }
    }

    public class CheckBox : CompoundButton { }

    public class SeekBar : View
    {
        int _progress;

        public int Progress
        {
            get => _progress;
            set
            {
                // Any value is stored and reported, with no clamping to the range from 0 to the
                // maximum, as Android's SeekBar does, and the event fires even when the value is
                // unchanged.
                _progress = value;
                ProgressChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler ProgressChanged;
    }

    public class ImageView : View
    {
        internal Drawable Image;
        public void SetImageDrawable(Drawable drawable) => Image = drawable;
        public void SetImageBitmap(Bitmap bm) => Image = new BitmapDrawable(bm);
        internal override string Show() => Image == null ? base.Show() : "(image" + (Image.Name == null ? "" : " " + Image.Name) + ")";
    }
}

namespace Android.Webkit
{
    using Android.Views;

    public class WebViewClient { }

    public class WebSettings
    {
        /// <summary>
        /// These settings are only stored: no page script runs and zoom is never applied, whatever
        /// they hold, unlike Android's WebView.
        /// </summary>
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public void SetSupportZoom(bool support) { }
    }

    // Fetches the page over HTTP and shows its text, stripped of tags.
    public class WebView : View
    {
        static readonly HttpClient Http = new HttpClient();
        string _page;

        public WebSettings Settings { get; } = new WebSettings();
        /// <summary>
        /// The client is dropped, so its callbacks are never called, and ZoomIn reports success
        /// without changing anything.
        /// </summary>
        public void SetWebViewClient(WebViewClient client) { }
        public bool ZoomIn() => true;

        /// <summary>
        /// The page is shown as plain text once the download finishes, and links in it cannot be
        /// followed, unlike a real WebView, which renders and navigates.
        /// </summary>
        public async void LoadUrl(string url)
        {
            _page = "(loading " + url + ")";
            try
            {
                var html = Regex.Replace(await Http.GetStringAsync(url), @"<(script|style)[\s\S]*?</\1>|<!--[\s\S]*?-->", "", RegexOptions.IgnoreCase);
                _page = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ").Trim();
            }
            catch (Exception e)
            {
                _page = "(page not loaded: " + e.Message + ")";
            }
        }

        internal override string Show() => _page;
    }
}

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
    using Android.Views;

    // Its children are the items, each built from the item template and bound to its item.
    public class MvxListView : ViewGroup
    {
        IEnumerable _items;
        internal string ItemTemplate;
        public ICommand ItemClick { get; set; }

        public IEnumerable ItemsSource
        {
            get => _items;
            set
            {
                if (_items is INotifyCollectionChanged old) old.CollectionChanged -= Changed;
                if ((_items = value) is INotifyCollectionChanged now) now.CollectionChanged += Changed;
                Refill();
            }
        }

        void Changed(object sender, NotifyCollectionChangedEventArgs e) => Device.Run(Refill);

        void Refill()
        {
            Children.ForEach(MvxBinding.Detach);
            Children.Clear();
            foreach (var item in _items ?? new object[0])
            {
                var v = ItemTemplate == null ? new TextView { Text = item?.ToString() } : LayoutInflater.Inflate(ItemTemplate, item);
                v.IsItem = true;
                v.Item = item;
                Add(v);
            }
        }

        internal override string Show() => "(" + Children.Count + " items)";

        internal void ItemTapped(object item)
        {
            if (ItemClick?.CanExecute(item) == true) ItemClick.Execute(item);
        }
    }

    // Selects its first item once items arrive, as Android's spinner does.
    public class MvxSpinner : View
    {
        IEnumerable _items;
        object _selected;
        internal string ItemTemplate;

        public IEnumerable ItemsSource
        {
            get => _items;
            set
            {
                _items = value;
                Device.Current.Main.Post(_ =>
                {
                    if (Items.Count > 0 && !Items.Contains(_selected)) SelectedItem = Items[0];
                }, null);
            }
        }

        public object SelectedItem
        {
            get => _selected;
            set
            {
                if (Equals(value, _selected)) return;
                _selected = value;
                OnChanged("SelectedItem");
            }
        }

        List<object> Items => _items?.Cast<object>().ToList() ?? new List<object>();
        internal void Pick(int index) => SelectedItem = Items[index];

        string Text(object item)
        {
            if (ItemTemplate == null) return item?.ToString();
            var v = LayoutInflater.Inflate(ItemTemplate, item);
            MvxBinding.Detach(v);
            return string.Join(" ", Texts(v));
        }

        static IEnumerable<string> Texts(View v) => new[] { v.Show() }.Concat((v as ViewGroup)?.Children.SelectMany(Texts) ?? new string[0]).Where(s => s != null);

        internal override string Show() => Text(_selected) + " {" + string.Join(" | ", Items.Select((x, i) => i + ": " + Text(x))) + "}";
    }
}
