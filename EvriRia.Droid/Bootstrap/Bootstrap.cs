/*
 * Registers MvvmCross plugins for the Android app. Each class has an empty body and derives from
 * MvxPluginBootstrapAction, with a plugin's PluginLoader as the type argument; that base class
 * loads the plugin when setup runs bootstrap actions. Seven plugins are covered: Json, device
 * info, download cache, messenger, file, picture chooser and user interaction.
 */
using MvvmCross.Platform.Plugins;

using EShyMedia.MvvmCross.Plugins.DeviceInfo;
using MvvmCross.Plugins.DownloadCache;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Json;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.PictureChooser;
using Chance.MvvmCross.Plugins.UserInteraction;

namespace EvriRia.Droid.Bootstrap
{
	/// <summary>
	/// Json plugin bootstrap.
	/// </summary>
	public class JsonPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
	{
	}

	/// <summary>
	/// Device info plugin bootstrap.
	/// </summary>
	public class DeviceInfoPluginBootstrap
		: MvxPluginBootstrapAction<EShyMedia.MvvmCross.Plugins.DeviceInfo.PluginLoader>
	{
	}

	/// <summary>
	/// Download cache plugin bootstrap.
	/// </summary>
	public class DownloadCachePluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
	{
	}

	/// <summary>
	/// As with the classes above, the type argument alone selects which plugin loads.
	/// </summary>
	public class MessengerPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
	{
	}

	public class FilePluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
	{
	}

	public class PictureChooserPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.PictureChooser.PluginLoader>
	{ 
	}

	public class UserInteractionPluginBootstrap
		: MvxPluginBootstrapAction<Chance.MvvmCross.Plugins.UserInteraction.PluginLoader>
	{
	}
}
