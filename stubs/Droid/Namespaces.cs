// Stands in for the namespaces that the app's files name in using lines but take nothing from.
namespace Android.Hardware { class Marker { } }
namespace Android.Net.Wifi { class Marker { } }
namespace Android.Support.V4.Widget { class Marker { } }
namespace Android.Text.Method { class Marker { } }
namespace Android.Util { class Marker { } }
namespace Android.Views.InputMethods { class Marker { } }
namespace Cirrious.MvvmCross.Plugins.Network.Rest { class Marker { } }
