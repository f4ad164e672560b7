using System;
using System.Threading;
using System.Threading.Tasks;
using Garvevik.Types;
using Garvevik.WebServiceModel;

namespace SV2Client
{
    /// <summary>
    /// What the unit grants the user the client logs in as.
    /// </summary>
    public class UserPrivileges
    {
        public UserPrivileges(UserRole role)
        {
            Role = role;
        }

        public UserRole Role { get; }

        public bool IsAdmin => Role == UserRole.Administrator;
    }

    /// <summary>
    /// Commands to one unit, sent with UnitAccess.GarvevikPassword. The uuid names the unit the
    /// caller means; the uri is where it is reached.
    /// </summary>
    public class GarvevikController
    {
        private readonly UnitConnection _connection;

        internal GarvevikController(UnitConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Sends the whole settings (with their Action: start or stop encoding). Returns the unit's
        /// results and the context it holds afterwards.
        /// </summary>
        public async Task<(ResultCollection, ContextData)> SetSettingsAsync(string uuid, Uri uri, DeviceSettingsData settings, CancellationToken ct)
        {
            var response = await _connection.PostAsync<SetSettingsRequestResponse>(uri, new SetSettingsRequest { UnitSettings = settings }, ct);
            return (response.Results, response.ContextData);
        }

        public async Task<UserPrivileges> GetUserPrivilegesAsync(string uuid, Uri uri, CancellationToken ct)
        {
            var response = await _connection.PostAsync<GetUserRoleRequestResponse>(uri, new GetUserRoleRequest { Username = UnitConnection.UserName }, ct);
            return new UserPrivileges(response.Role);
        }

        /// <summary>
        /// Logs in with the old password to set the new one.
        /// </summary>
        public async Task<Result> ChangeDevicePasswordAsync(string uuid, Uri uri, string oldPassword, string newPassword, CancellationToken ct)
        {
            var request = new SetUserAccessCodeRequest { Username = UnitConnection.UserName, AccessCode = newPassword };
            var response = await _connection.PostAsync<AccessCodeRequestResponse>(uri, request, oldPassword, ct);
            return response.Result;
        }

        public Task<Result> RebootAsync(string uuid, Uri uri, CancellationToken ct)
        {
            return _connection.PostAsync<Result>(uri, new CommandReboot(), ct);
        }
    }
}
