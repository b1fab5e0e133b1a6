/*
 * Empty subclass of MvvmCross's plugin bootstrap action, so setup loads the plugin through the
 * File PluginLoader.
 */
using Cirrious.CrossCore.Plugins;

namespace Callera.Droid.Bootstrap
{
    public class FilePluginBootstrap
        : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.File.PluginLoader>
    {
    }
}
