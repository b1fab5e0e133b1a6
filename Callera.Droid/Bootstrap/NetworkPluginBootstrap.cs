/*
 * Empty subclass of MvvmCross's plugin bootstrap action, so setup loads the plugin through the
 * Network PluginLoader.
 */
using Cirrious.CrossCore.Plugins;

namespace Callera.Droid.Bootstrap
{
    public class NetworkPluginBootstrap
        : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Network.PluginLoader>
    {
    }
}
