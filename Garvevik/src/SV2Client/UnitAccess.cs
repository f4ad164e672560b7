using System;
using System.Threading;
using System.Threading.Tasks;

namespace SV2Client
{
    /// <summary>
    /// The client's one entry point: the monitor that polls the units and the controller that sends
    /// them commands, over one connection. After Dispose, Instance makes a new one.
    /// </summary>
    public sealed class UnitAccess : IDisposable
    {
        private static readonly object _instanceLock = new object();
        private static UnitAccess _instance;

        private readonly UnitConnection _connection;

        private UnitAccess()
        {
            _connection = new UnitConnection();
            Monitor = new UnitMonitor(_connection);
            GarvevikController = new GarvevikController(_connection);
        }

        public static UnitAccess Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    return _instance ??= new UnitAccess();
                }
            }
        }

        public UnitMonitor Monitor { get; }

        public GarvevikController GarvevikController { get; }

        /// <summary>
        /// The password every request to the units carries.
        /// </summary>
        public string GarvevikPassword
        {
            get { return _connection.Password; }
            set { _connection.Password = value; }
        }

        public Task StartMonitoringAsync(CancellationToken ct)
        {
            return Monitor.StartAsync(ct);
        }

        public Task StopMonitoringAsync(CancellationToken ct)
        {
            return Monitor.StopAsync(ct);
        }

        public void Dispose()
        {
            Monitor.Dispose();
            _connection.Dispose();
            lock (_instanceLock)
            {
                if (_instance == this)
                {
                    _instance = null;
                }
            }
        }
    }
}
