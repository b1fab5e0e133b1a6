/*
 * Empty subclass of MvvmCross's plugin bootstrap action, so setup loads the plugin through the
 * DeviceInfo PluginLoader.
 */
using Cirrious.CrossCore.Plugins;

namespace Callera.Droid.Bootstrap
{
    public class DeviceInfoPluginBootstrap
        : MvxPluginBootstrapAction<Acr.MvvmCross.Plugins.DeviceInfo.PluginLoader>
    {
    }
}
