/*
 * Empty subclass of MvvmCross's plugin bootstrap action, so setup loads the plugin through the
 * Settings PluginLoader.
 */
using Cirrious.CrossCore.Plugins;

namespace Callera.Droid.Bootstrap
{
    public class SettingsPluginBootstrap
        : MvxPluginBootstrapAction<Acr.MvvmCross.Plugins.Settings.PluginLoader>
    {
    }
}
