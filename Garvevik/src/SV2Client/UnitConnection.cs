/*
 * Turns one request object into one authenticated HTTP POST to a unit, and the unit's reply into a
 * typed object. Both PostAsync overloads end in the second one, which serializes the request and
 * takes the endpoint name from the request's runtime type. It then sends the request with basic
 * credentials and reads the body back as TResponse. One HttpClient serves every caller for the
 * connection's lifetime, so a Password set once applies to every later call that passes none.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SV2Client
{
    /// <summary>
    /// Sends one request DTO to a unit and reads its answer: POST {unit URI}/api/{request type name},
    /// both bodies protobuf (GarvevikServiceModelSerializer), the credentials as HTTP basic
    /// authentication.
    /// </summary>
    internal sealed class UnitConnection : IDisposable
    {
        public const string UserName = "admin";
        private const string ContentType = "application/x-protobuf";

        private static readonly GarvevikServiceModelSerializer _model = new GarvevikServiceModelSerializer();
        private readonly HttpClient _httpClient;

        public UnitConnection()
        {
            // The units serve https with a certificate they make themselves, so any certificate is
            // accepted.
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = static (message, cert, chain, errors) => true
            };
            // The ten-second limit applies to each send. Going over it makes SendAsync throw, and
            // the monitor's catch then marks the unit unresponsive.
            _httpClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
        }

        public string Password { get; set; }

        public static GarvevikServiceModelSerializer Model => _model;

        public Task<TResponse> PostAsync<TResponse>(Uri unitUri, object request, CancellationToken ct)
        {
            // Uses the shared Password. ChangeDevicePasswordAsync calls the other overload so it
            // can log in with the old password instead.
            return PostAsync<TResponse>(unitUri, request, Password, ct);
        }

        public async Task<TResponse> PostAsync<TResponse>(Uri unitUri, object request, string password, CancellationToken ct)
        {
            using var body = new MemoryStream();
            _model.Serialize(body, request);

            // Resolved relative to unitUri, so a unit URI whose path has no trailing slash has its
            // last segment replaced rather than extended.
            using var message = new HttpRequestMessage(HttpMethod.Post, new Uri(unitUri, "api/" + request.GetType().Name));
            message.Content = new ByteArrayContent(body.ToArray());
            message.Content.Headers.ContentType = new MediaTypeHeaderValue(ContentType);
            message.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(UserName + ":" + password)));

            using var response = await _httpClient.SendAsync(message, ct);
            // A failure status throws here, so callers never get a deserialized body from a failed
            // request.
            response.EnsureSuccessStatusCode();
            using var stream = await response.Content.ReadAsStreamAsync(ct);
            return (TResponse)_model.Deserialize(stream, null, typeof(TResponse));
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
