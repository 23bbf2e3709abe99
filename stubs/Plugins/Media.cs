// Stands in for Plugin.Media (camera and photo gallery). The phone has a camera and a gallery; the photo the user
// takes or picks is the file named by VALDAVEX_PICK_FILE, copied into the app's cache folder (see DeviceFiles).
// When VALDAVEX_PICK_FILE is unset the user cancels and the result is null.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Plugins;

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice
    {
        Rear,
        Front
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool RotateImage { get; set; }
        public bool AllowCropping { get; set; }
        public bool SaveMetaData { get; set; }
        public CameraDevice DefaultCamera { get; set; }
    }

    public class PickMediaOptions
    {
        public bool RotateImage { get; set; }
    }

    public class MediaFile : IDisposable
    {
        readonly Func<Stream> streamGetter;
        bool disposed;

        public MediaFile(string path, Func<Stream> streamGetter)
        {
            Path = path;
            this.streamGetter = streamGetter;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(MediaFile));
            return streamGetter();
        }

        public void Dispose()
        {
            disposed = true;
        }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }

        Task<bool> Initialize();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static readonly Lazy<IMedia> implementation = new Lazy<IMedia>(() => new MediaStandIn());

        public static IMedia Current => implementation.Value;
    }

    internal class MediaStandIn : IMedia
    {
        /// <summary>
        /// Fixed true here; the real plugin reports the device's hardware.
        /// </summary>
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        /// <summary>
        /// Only Directory and Name are passed on; rotation, cropping, metadata and default camera,
        /// which the real plugin applies, are ignored.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var source = DeviceFiles.Chosen;
            if (source == null)
            {
                Console.WriteLine("Camera: cancelled");
                return Task.FromResult<MediaFile>(null);
            }
            var path = DeviceFiles.CopyToCache(source, options?.Directory, options?.Name);
            Console.WriteLine("Camera: took " + path);
            return Task.FromResult(new MediaFile(path, () => File.OpenRead(path)));
        }

        /// <summary>
        /// The options are ignored, so the photo is not rotated as the real plugin can do.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var source = DeviceFiles.Chosen;
            if (source == null)
            {
                Console.WriteLine("Gallery: cancelled");
                return Task.FromResult<MediaFile>(null);
            }
            var path = DeviceFiles.CopyToCache(source, "Pictures", null);
            Console.WriteLine("Gallery: picked " + path);
            return Task.FromResult(new MediaFile(path, () => File.OpenRead(path)));
        }
    }
}
