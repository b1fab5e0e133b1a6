// Stands in for the portable halves of the plug-ins the app bootstraps: each loader loads "<namespace>.Droid.Plugin".
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.DownloadCache
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => MvxPlatformPlugin.Load(GetType().Namespace);
    }
}

namespace Cirrious.MvvmCross.Plugins.File
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => MvxPlatformPlugin.Load(GetType().Namespace);
    }
}

namespace Cirrious.MvvmCross.Plugins.Network
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => MvxPlatformPlugin.Load(GetType().Namespace);
    }
}

namespace Cirrious.MvvmCross.Plugins.Network.Reachability
{
    /// <summary>
    /// This interface is empty in this stub, while the plug-in's IMvxReachability declares
    /// IsHostReachable(string host).
    /// </summary>
    public interface IMvxReachability
    {
    }
}

namespace Acr.MvvmCross.Plugins.UserDialogs
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => MvxPlatformPlugin.Load(GetType().Namespace);
    }
}

namespace Acr.MvvmCross.Plugins.Settings
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => MvxPlatformPlugin.Load(GetType().Namespace);
    }
}

namespace Acr.MvvmCross.Plugins.DeviceInfo
{
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => MvxPlatformPlugin.Load(GetType().Namespace);
    }
}
