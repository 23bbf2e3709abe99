// Stands in for Xamarin.Essentials.Permissions: the user of the stand-in phone grants every permission asked for.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : BasePermission, new() => new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            /// <summary>
            /// Every check and every request gives Granted here, while Xamarin.Essentials asks the
            /// platform, which can answer Denied.
            /// </summary>
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);

            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
        }

        public class Camera : BasePermission
        {
        }

        public class Photos : BasePermission
        {
        }

        public class StorageRead : BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }
    }
}
