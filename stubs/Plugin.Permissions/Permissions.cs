// Stand-in for Plugin.Permissions (not served here): the permission checks and requests that
// Device Manager Mobile makes. The phone's user grants every request. A permission starts
// Unknown, becomes Granted when requested, and also takes the results Android reports through
// OnRequestPermissionsResult for the Android permissions that make it up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Location,
        Storage
    }

    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current => PermissionsImplementation.Current;
    }

    public class PermissionsImplementation : IPermissions
    {
        // Android permission name -> the plugin permission it belongs to.
        private static readonly Dictionary<string, Permission> AndroidNames = new Dictionary<string, Permission>
        {
            { "android.permission.ACCESS_COARSE_LOCATION", Permission.Location },
            { "android.permission.ACCESS_FINE_LOCATION", Permission.Location },
            { "android.permission.READ_EXTERNAL_STORAGE", Permission.Storage },
            { "android.permission.WRITE_EXTERNAL_STORAGE", Permission.Storage }
        };

        private readonly Dictionary<Permission, PermissionStatus> statuses = new Dictionary<Permission, PermissionStatus>();

        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            lock (statuses)
            {
                return Task.FromResult(statuses.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
            }
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            lock (statuses)
            {
                foreach (var permission in permissions)
                {
                    // The user answers "allow".
                    statuses[permission] = PermissionStatus.Granted;
                    results[permission] = PermissionStatus.Granted;
                }
            }
            Console.WriteLine("[permissions] asked: " + string.Join(", ", results.Keys) + " -> Granted");
            return Task.FromResult(results);
        }

        /// <summary>
        /// Takes Android's answer to a permission request: grantResults holds one value per name,
        /// 0 (PERMISSION_GRANTED) or -1 (PERMISSION_DENIED).
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, object grantResults)
        {
            if (permissions == null || !(grantResults is IEnumerable results))
            {
                return;
            }
            // Within one answer a plugin permission is granted only when each of its names is.
            var answer = new Dictionary<Permission, bool>();
            int i = 0;
            foreach (var result in results)
            {
                if (i < permissions.Length && AndroidNames.TryGetValue(permissions[i], out var permission))
                {
                    bool granted = Convert.ToInt32(result) == 0;
                    answer[permission] = granted && (!answer.TryGetValue(permission, out var before) || before);
                }
                i++;
            }
            lock (statuses)
            {
                foreach (var pair in answer)
                {
                    statuses[pair.Key] = pair.Value ? PermissionStatus.Granted : PermissionStatus.Denied;
                }
            }
        }
    }
}
