/*
 * Wraps a System.IO.Ports SerialPort behind the same connection operations as the TCP variant,
 * running each blocking port call on the thread pool through Task.Run. PortName and BaudRate read
 * and write straight through to the current port object. ConnectAsync fixes the framing at 8 data
 * bits, one stop bit, no parity and no handshake, hooks logging handlers and opens the port.
 * DisconnectAsync disposes that object and replaces it with a fresh one carrying the same name and
 * baud rate, so a later ConnectAsync configures a new instance. Open failures become a
 * ConnectionException with a ConnectionError.
 */
using Panther.Core.Networking;
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Panther.WPF.Networking
{
    public class SerialConnection : ConnectionBase, ISerialConnection
    {
        /// <summary>
        /// Replaced on every disconnect, so the handlers and settings applied in ConnectAsync last
        /// for one open cycle.
        /// </summary>
        private SerialPort _serialPort = new();

        public SerialConnection(string portName = "COM1", int baudRate = 115200)
        {
            PortName = portName;
            BaudRate = baudRate;
        }
      
        public string PortName
        {
            get => _serialPort.PortName;
            set { 
                // Also sets the base Name so the display name follows the port.
                _serialPort.PortName = Name = value; 
                RaisePropertyChanged(nameof(PortName)); 
            }
        }

        public int BaudRate
        {
            get => _serialPort.BaudRate;
            set { _serialPort.BaudRate = value; RaisePropertyChanged(nameof(BaudRate)); }
        }

        /// <inheritdoc />
        public string[] GetPortNames()
        {
            // Lists the port names currently present on the machine, independent of this
            // instance's state.
            return SerialPort.GetPortNames();
        }

        /// <inheritdoc />
        public override Task ConnectAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    State = ConnectionState.Opening;

                    // Framing is applied on each connect because the port object created in
                    // DisconnectAsync carries only the name and baud rate.
                    _serialPort.StopBits = StopBits.One;
                    _serialPort.DataBits = 8;
                    _serialPort.Parity = Parity.None;
                    _serialPort.Handshake = Handshake.None;
                    _serialPort.ErrorReceived += _serialPort_ErrorReceived;
                    _serialPort.Disposed += _serialPort_Disposed;
                    _serialPort.PinChanged += _serialPort_PinChanged;
                    // With no read timeout, ReadLine blocks until the delimiter arrives; writes
                    // give up with a TimeoutException after 3000 ms.
                    _serialPort.ReadTimeout = System.Threading.Timeout.Infinite;
                    _serialPort.WriteTimeout = 3000;
                    _serialPort.NewLine = "\r\n";
                    _serialPort.Encoding = Encoding.UTF8;
                    _serialPort.Open();

                    // If IsOpen is still false, the TimeoutException thrown here is not an
                    // IOException, so it falls to the general catch and is reported as
                    // ConnectionError.General.
                    if (_serialPort.IsOpen)
                    {
                        // baud rate discard data so it will sync
                        // recommended by https://learn.microsoft.com/en-us/dotnet/api/system.io.ports.serialport.discardinbuffer?view=netframework-4.5
                        _serialPort.DiscardInBuffer();
                        _serialPort.DiscardOutBuffer();

                        State = ConnectionState.Open;
                    }
                    else
                    {
                        State = ConnectionState.Closed;
                        throw new TimeoutException("Timed out trying to connect");
                    }

                }
                catch (System.IO.IOException ioe)
                {
                    State = ConnectionState.Closed;
                    ConnectionError error = ConnectionError.General;

                    // Only these two HResult values get a specific error; any other IOException is
                    // reported as General.
                    switch (ioe.HResult)
                    {
                        case -2147024891:
                            error = ConnectionError.AccessDenined;
                            break;
                        case -2146232800: //System.IO.IOException
                            error = ConnectionError.HostNotFound;
                            break;
                    }

                    throw new ConnectionException(error, ioe);
                }
                catch (UnauthorizedAccessException href)
                {
                    State = ConnectionState.Closed;
                    throw new ConnectionException(ConnectionError.AccessDenined, href);
                }
                catch (Exception ex)
                {
                    State = ConnectionState.Closed;
                    throw new ConnectionException(ConnectionError.General, ex);
                }
            });
        }

        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            MvvmCross.MvxOldLog.TaggedTrace("sc", $"****** DataReceived  ******** SERIAL PORT: {_serialPort.BytesToRead}");
        }
        private void _serialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            MvvmCross.MvxOldLog.TaggedWarning("sc", $"****** PinChanged  ******** SERIAL PORT: {e.EventType}");
        }

        private void _serialPort_Disposed(object sender, EventArgs e)
        {
            MvvmCross.MvxOldLog.TaggedWarning("sc", $"****** Disposed  ******** SERIAL PORT");
        }

        private void _serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            MvvmCross.MvxOldLog.TaggedError("sc", $"****** ERROR  ******** SERIAL PORT: {e.EventType}");
        }

        /// <inheritdoc />
        public override Task DisconnectAsync()
        {
            return Task.Run(() =>
            {
                try
                {
                    // Buffers are discarded before closing so pending bytes are not carried over.
                    // Any exception here, for example when the port is not open, is swallowed.
                    _serialPort.DiscardInBuffer();
                    _serialPort.DiscardOutBuffer();
                    _serialPort.Close();
                }
                catch
                {

                }
                finally
                {
                    // Runs even when discarding or closing throws, so State always ends
                    // Disconnected and the field always holds a new port with the same name and
                    // baud rate for the next connect.
                    _serialPort?.Dispose();
                    _serialPort = new SerialPort(PortName, BaudRate);
                    State = ConnectionState.Closed;
                }
            });
        }

        /// <inheritdoc />
        public override Task<string> ReadLineAsync(CancellationToken ct, string delimiter = "\r\n")
        {
            return Task.Run(() =>
            {
                // NewLine is shared port state, so it is set on each call; ReadLine returns the
                // text before the delimiter, without the delimiter itself.
                _serialPort.NewLine = delimiter;
                return _serialPort.ReadLine();
            });
        }

        /// <inheritdoc />
        public override Task WriteLineAsync(string line, CancellationToken ct, string delimiter = "\r\n")
        {
            return Task.Run(() =>
            {
                // WriteLine appends NewLine, here the given delimiter, and is bounded by the 3000
                // ms WriteTimeout set in ConnectAsync.
                _serialPort.NewLine = delimiter;
                _serialPort.WriteLine(line);
            });
        }

        public override Task ClearBuffers()
        {

            return Task.Run(() =>
            {
                // Unlike the TCP version, which only flushes, this drops unread input and unsent
                // output.
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
            });
        }
    }
}
