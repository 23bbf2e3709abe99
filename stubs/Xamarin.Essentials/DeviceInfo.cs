// Stands in for Xamarin.Essentials.DeviceInfo (with DevicePlatform and DeviceIdiom): describes the stand-in phone,
// an Android 11 phone.
using System;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Only Android and iOS are defined here, unlike Xamarin.Essentials, which also has UWP,
        /// macOS and others.
        /// </summary>
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => name == other.name;

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => name == null ? 0 : name.GetHashCode();

        public override string ToString() => name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom
    {
        readonly string name;

        DeviceIdiom(string name)
        {
            this.name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString() => name ?? string.Empty;
    }

    /// <summary>
    /// Every value is fixed, unlike Xamarin.Essentials, which reports the device it runs on.
    /// </summary>
    public static class DeviceInfo
    {
        public static string Model => "ValdaVex Stand-in Phone";

        public static string Manufacturer => "ValdaVex";

        public static string VersionString => "11";

        public static Version Version => new Version(11, 0);

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }
}
