/*
 * Empty subclass of MvvmCross's plugin bootstrap action, so setup loads the plugin through the
 * UserDialogs PluginLoader.
 */
using Cirrious.CrossCore.Plugins;

namespace Callera.Droid.Bootstrap
{
    public class UserDialogsPluginBootstrap
        : MvxPluginBootstrapAction<Acr.MvvmCross.Plugins.UserDialogs.PluginLoader>
    {
    }
}
