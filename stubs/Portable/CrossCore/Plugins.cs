// Stands in for Cirrious.CrossCore.Plugins: plug-in loaders, plug-ins and the bootstrap actions that load them.
using System;
using System.Linq;

namespace Cirrious.CrossCore.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxBootstrapAction
    {
        void Run();
    }

    public class MvxPluginBootstrapAction<TLoader> : IMvxBootstrapAction
        where TLoader : IMvxPluginLoader, new()
    {
        public virtual void Run() => new TLoader().EnsureLoaded();
    }

    // Loads the platform half of a portable plug-in: the class "<namespace>.Droid.Plugin" in a loaded assembly.
    public static class MvxPlatformPlugin
    {
        public static void Load(string pluginNamespace)
        {
            var name = pluginNamespace + ".Droid.Plugin";
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(name, false))
                .FirstOrDefault(t => t != null && typeof(IMvxPlugin).IsAssignableFrom(t));
            // A plug-in without a platform half (or with no service the app calls) loads nothing.
            if (type != null)
                ((IMvxPlugin)Activator.CreateInstance(type)).Load();
        }
    }
}
