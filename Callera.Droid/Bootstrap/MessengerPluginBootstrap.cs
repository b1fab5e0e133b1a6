/*
 * Empty subclass of MvvmCross's plugin bootstrap action, so setup loads the plugin through the
 * Messenger PluginLoader.
 */
using Cirrious.CrossCore.Plugins;

namespace Callera.Droid.Bootstrap
{
    public class MessengerPluginBootstrap
        : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }
}
