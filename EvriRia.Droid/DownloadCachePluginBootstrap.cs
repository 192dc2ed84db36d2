/*
 * Loads the MvvmCross File plugin before the download cache plugin, so the file plugin is ready
 * when the download cache plugin loads.
 */
using MvvmCross.Droid.Shared.Caching;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.DownloadCache;
using MvvmCross.Plugins.File;

namespace EvriRia.Droid
{
	 public class DownloadCachePluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
	{
		protected override void Load(IMvxPluginManager manager)
		{
			MvvmCross.Plugins.File.PluginLoader.Instance.EnsureLoaded();
			base.Load(manager);
		}
	}
}
