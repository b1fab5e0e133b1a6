/*
 * Empty subclass of MvvmCross's plugin bootstrap action, so setup loads the plugin through the
 * DownloadCache PluginLoader.
 */
using Cirrious.CrossCore.Plugins;

namespace Callera.Droid.Bootstrap
{
    public class DownloadCachePluginBootstrap
        : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
    }
}
