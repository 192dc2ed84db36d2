// Stand-ins for device plugins that no registry here serves: MvvmCross PictureChooser (the camera and the
// gallery hand back an image file's bytes), Chance UserInteraction (dialogs written to the console, confirms
// answered yes), EShyMedia DeviceInfo (read from this machine), ModernHttpClient (hands on to HttpClientHandler),
// Plugin.SimpleAudioPlayer and Plugin.MediaManager (sound devices that play nothing), MvvmCross WebBrowser (the
// phone's browser: the page's address written to the console).
using System;
using System.IO;
using System.Threading.Tasks;

namespace MvvmCross.Plugins.PictureChooser
{
    public interface IMvxPictureChooserTask
    {
        void TakePicture(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled);
        void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled);
    }

    public class MvxPictureChooserTask : IMvxPictureChooserTask
    {
        private readonly string _cameraFile, _libraryFile;

        public MvxPictureChooserTask(string cameraFile, string libraryFile)
        {
            _cameraFile = cameraFile;
            _libraryFile = libraryFile;
        }

        public void TakePicture(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            Hand(_cameraFile, pictureAvailable, assumeCancelled);
        }

        public void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            Hand(_libraryFile, pictureAvailable, assumeCancelled);
        }

        /// <summary>
        /// Unlike the MvvmCross picture chooser, this stub ignores maxPixelDimension and
        /// percentQuality and hands over the file's bytes unscaled and unrecompressed; a missing
        /// file stands in for a cancelled pick.
        /// </summary>
        private static void Hand(string file, Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            if (!File.Exists(file))
            {
                assumeCancelled();
                return;
            }
            using (var stream = File.OpenRead(file))
                pictureAvailable(stream);
        }
    }
}

namespace MvvmCross.Plugins.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }

    public class MvxWebBrowserTask : IMvxWebBrowserTask
    {
        private readonly TextWriter _console;

        public MvxWebBrowserTask(TextWriter console)
        {
            _console = console;
        }

        public void ShowWebPage(string url)
        {
            _console.WriteLine("Browser: " + url);
        }
    }
}

namespace Chance.MvvmCross.Plugins.UserInteraction
{
    public interface IUserInteraction
    {
        void Alert(string message, Action done = null, string title = "", string okText = "OK");
        Task<bool> ConfirmAsync(string message, string title = "", string okButton = "OK", string cancelButton = "Cancel");
    }

    public class UserInteraction : IUserInteraction
    {
        private readonly TextWriter _console;

        public UserInteraction(TextWriter console)
        {
            _console = console;
        }

        public void Alert(string message, Action done = null, string title = "", string okText = "OK")
        {
            _console.WriteLine("Alert: " + message);
            done?.Invoke();
        }

        /// <summary>
        /// No dialog is shown: the result is always true at once, as if the OK button were pressed.
        /// The title and cancel text are ignored, and Alert calls done straight away.
        /// </summary>
        public Task<bool> ConfirmAsync(string message, string title = "", string okButton = "OK", string cancelButton = "Cancel")
        {
            _console.WriteLine("Confirm: " + message + " -> " + okButton);
            return Task.FromResult(true);
        }
    }
}

namespace EShyMedia.MvvmCross.Plugins.DeviceInfo
{
    public class DeviceInfo
    {
        public string DeviceName { get; set; }
        public string DeviceType { get; set; }
        public string SoftwareVersion { get; set; }
    }

    public interface IMvxDeviceInfo
    {
        DeviceInfo GetDeviceInfo();
    }

    public class MvxDeviceInfo : IMvxDeviceInfo
    {
        public DeviceInfo GetDeviceInfo()
        {
            return new DeviceInfo
            {
                DeviceName = Environment.MachineName,
                DeviceType = System.Runtime.InteropServices.RuntimeInformation.OSDescription,
                SoftwareVersion = Environment.OSVersion.VersionString
            };
        }
    }
}

namespace ModernHttpClient
{
    /// <summary>
    /// This stub adds nothing to HttpClientHandler, unlike ModernHttpClient, which routes requests
    /// through the platform's native networking stack.
    /// </summary>
    public class NativeMessageHandler : System.Net.Http.HttpClientHandler
    {
    }
}

namespace Plugin.SimpleAudioPlayer.Abstractions
{
    public interface ISimpleAudioPlayer
    {
        bool Load(Stream audioStream);
        void Play();
    }
}

namespace Plugin.SimpleAudioPlayer
{
    public static class CrossSimpleAudioPlayer
    {
        public static Abstractions.ISimpleAudioPlayer CreateSimpleAudioPlayer()
        {
            return new SilentPlayer();
        }

        private class SilentPlayer : Abstractions.ISimpleAudioPlayer
        {
            /// <summary>
            /// Any non-null stream counts as loaded without being read, and Play makes no sound.
            /// </summary>
            public bool Load(Stream audioStream)
            {
                return audioStream != null;
            }

            public void Play()
            {
            }
        }
    }
}

namespace Plugin.MediaManager.Abstractions.Enums
{
    public enum MediaFileType
    {
        Audio
    }

    public enum ResourceAvailability
    {
        Local
    }
}

namespace Plugin.MediaManager.Abstractions.EventArguments
{
    public class MediaFinishedEventArgs : EventArgs
    {
    }
}

namespace Plugin.MediaManager.Abstractions
{
    public interface IMediaManager
    {
        event EventHandler<EventArguments.MediaFinishedEventArgs> MediaFinished;
        Task Play(string url, Enums.MediaFileType fileType, Enums.ResourceAvailability availability);
        Task Stop();
    }
}

namespace Plugin.MediaManager
{
    public static class CrossMediaManager
    {
        public static Abstractions.IMediaManager Current { get; } = new SilentMediaManager();

        private class SilentMediaManager : Abstractions.IMediaManager
        {
            public event EventHandler<Abstractions.EventArguments.MediaFinishedEventArgs> MediaFinished;

            public Task Play(string url, Abstractions.Enums.MediaFileType fileType, Abstractions.Enums.ResourceAvailability availability)
            {
                // MediaFinished fires at once, before the returned task is seen, instead of when
                // playback ends, since nothing is played.
                MediaFinished?.Invoke(this, new Abstractions.EventArguments.MediaFinishedEventArgs());
                return Task.CompletedTask;
            }

            public Task Stop()
            {
                return Task.CompletedTask;
            }
        }
    }
}
