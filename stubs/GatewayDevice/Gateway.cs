// Stand-in for the IOT01 gateway's UDP configuration service (port 8967): answers the scan, light and
// network-config frames that the scan dialog (JaltaRix.ViewModel.ScanDeviceViewModel, ScanInfo) sends.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GatewayDevice
{
    /// <summary>
    /// One gateway: its settings, announced on a scan, and the UDP listener that answers the frames.
    /// Frames are header (length high, length low, 0x67, command), body, CRC-16/Modbus low byte first.
    /// </summary>
    public class Gateway : IDisposable
    {
        public const int Port = 8967;
        private const byte Scan = 0x1A, Config = 0x1B, Light = 0x1C;

        public string Name { get; set; } = "IOT01 Gateway";
        public byte[] HardwareVersion { get; set; } = { 1, 0, 0, 0 };
        public byte[] SoftwareVersion { get; set; } = { 2, 1, 0, 3 };
        public byte[] MAC { get; set; } = { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E };
        public byte[] IP { get; set; } = { 192, 168, 1, 10 };
        public byte[] Subnet { get; set; } = { 255, 255, 255, 0 };
        public byte[] Getway { get; set; } = { 192, 168, 1, 1 };
        public byte[] DNS1 { get; set; } = { 192, 168, 1, 1 };
        public byte[] DNS2 { get; set; } = { 192, 168, 1, 2 };
        public bool DHCP { get; set; }

        private UdpClient udp;
        private Thread listener;
        private volatile bool stopped;

        public void Start(IPAddress address)
        {
            this.udp = new UdpClient(new IPEndPoint(address, Port));
            this.listener = new Thread(this.Listen) { IsBackground = true };
            this.listener.Start();
            Log("listening on " + address + ":" + Port + ", MAC " + Hex(this.MAC));
        }

        public void Dispose()
        {
            this.stopped = true;
            this.udp?.Close();
            this.listener?.Join();
        }

        private void Listen()
        {
            while (!this.stopped)
            {
                try
                {
                    IPEndPoint from = null;
                    byte[] frame = this.udp.Receive(ref from);
                    Log("from " + from + ": " + Hex(frame));
                    byte[] reply = this.Answer(frame);
                    if (reply != null)
                    {
                        this.udp.Send(reply, reply.Length, from);
                        Log("to " + from + ": " + Hex(reply));
                    }
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    // Closed by Dispose, or a reset reported for an earlier send: go on until stopped.
                }
            }
        }

        /// <summary>
        /// The reply to one frame, or null when it is ignored.
        /// </summary>
        public byte[] Answer(byte[] frame)
        {
            if (frame.Length < 6 || !CRC(frame.Take(frame.Length - 2).ToArray()).SequenceEqual(frame.Skip(frame.Length - 2)))
            {
                Log("ignored: wrong CRC or too short");
                return null;
            }
            byte command = frame[3];
            if (command == Scan && frame.Length == 6)
            {
                Log("scan: announcing " + this.Name + " at " + string.Join(".", this.IP));
                return this.Announcement();
            }
            if ((command == Light && frame.Length == 12) || (command == Config && frame.Length == 33))
            {
                if (!frame.Skip(4).Take(6).SequenceEqual(this.MAC))
                {
                    Log("ignored: frame for MAC " + Hex(frame.Skip(4).Take(6).ToArray()));
                    return null;
                }
                if (command == Light)
                {
                    Log("light: LED blinks");
                    return frame;
                }
                this.IP = frame.Skip(10).Take(4).ToArray();
                this.Subnet = frame.Skip(14).Take(4).ToArray();
                this.Getway = frame.Skip(18).Take(4).ToArray();
                this.DNS1 = frame.Skip(22).Take(4).ToArray();
                this.DNS2 = frame.Skip(26).Take(4).ToArray();
                this.DHCP = frame[30] == 1;
                Log("config: IP " + string.Join(".", this.IP) + ", subnet " + string.Join(".", this.Subnet) + ", gateway "
                    + string.Join(".", this.Getway) + ", DNS " + string.Join(".", this.DNS1) + " " + string.Join(".", this.DNS2) + ", DHCP " + this.DHCP);
                return WithCRC(new byte[] { 0x00, 0x0D, 0x67, Config }.Concat(this.MAC).Concat(new byte[] { 1 }).ToArray());
            }
            Log("ignored: unknown command or length");
            return null;
        }

        /// <summary>
        /// 73 bytes: header, name (32, NUL padded), hardware and software versions (4 each), MAC (6),
        /// IP, subnet, gateway, two DNS (4 each), DHCP (1), CRC (2).
        /// </summary>
        public byte[] Announcement()
        {
            byte[] name = new byte[32];
            byte[] text = Encoding.Default.GetBytes(this.Name);
            Array.Copy(text, name, Math.Min(text.Length, 32));
            return WithCRC(new byte[] { 0x00, 73, 0x67, Scan }.Concat(name).Concat(this.HardwareVersion).Concat(this.SoftwareVersion)
                .Concat(this.MAC).Concat(this.IP).Concat(this.Subnet).Concat(this.Getway).Concat(this.DNS1).Concat(this.DNS2)
                .Concat(new byte[] { (byte)(this.DHCP ? 1 : 0) }).ToArray());
        }

        private static byte[] WithCRC(byte[] data)
        {
            return data.Concat(CRC(data)).ToArray();
        }

        /// <summary>
        /// CRC-16/Modbus (0xA001 reflected, start 0xFFFF), low byte first.
        /// </summary>
        private static byte[] CRC(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return new byte[] { (byte)crc, (byte)(crc >> 8) };
        }

        private static string Hex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", " ");
        }

        private static void Log(string message)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " gateway " + message);
        }
    }
}
