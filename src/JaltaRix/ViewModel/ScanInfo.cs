/*
 * Holds one scanned device's identity and network settings, parsed from a 73-byte reply frame, and
 * sends two UDP broadcast commands to port 8967 that address the device by its MAC. Each
 * byte-array setter refreshes its matching display string. Each string setter parses user input
 * back into the matching byte array, so both forms stay paired. Both command handlers build a
 * request frame and the reply they expect, then send the request from the owner view model's
 * LocalIP to its BroadcastIP. They wait up to 1.5 s for a reply and report the outcome through the
 * owner's StatuMessage. Datas must be set before either command runs, because the frames are built
 * from the stored MAC and address arrays.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GalaSoft.MvvmLight.Command;
using IDevicePart.Tools;
using JaltaRix.DllResouces;
using NorverioTools;

namespace JaltaRix.ViewModel
{
    public class ScanInfo
    {
        private string deviceName;                                                        //设备名
        private string hardWareVersionString;                                             //硬件版本
        private string softWareVersionString;                                             //应用软件版本
        private string mACString;                                                         //MAC地址
        private string iPString;                                                          //IP地址
        private string subnetString;                                                      //子网掩码
        private string getwayString;                                                      //网关地址
        private string dNSServerIPString;                                                 //第一DNS服务器IP
        private string dNSServerIP_SpareString;                                           //第二DNS服务器IP

        public string Lighting_View
        {
            get { return Strings.Lighting; }
        }
        public string Download_View
        {
            get { return Strings.Download; }
        }
        public RelayCommand LightCommand { get; set; }
        public RelayCommand ConfigNetCommand { get; set; }
        bool enable_DHCP;                                                                 //IP动/静态效果位
        /// <summary>
        /// Placeholder client. Each command handler replaces it with a fresh client bound to the
        /// owner's LocalIP and closes it in its finally block.
        /// </summary>
        UdpClient _client = new UdpClient(new IPEndPoint(IPAddress.Any, 0));              //UDP客户端
        /// <summary>
        /// Each command overwrites this with the owner's BroadcastIP. Receive then overwrites it
        /// again with the replying sender's address.
        /// </summary>
        IPEndPoint _endpoint = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 8967);  //特殊广播地址
        byte[] mAC;
        byte[] iP;
        byte[] getway;
        byte[] subnet;
        byte[] dNSServerIP;
        byte[] dNSServerIP_Spare;

        /// <summary>
        /// Light request frame is this 4-byte header, the 6-byte MAC and a 2-byte CRC. That makes 4
        /// + 6 + 2 = 12 bytes, which matches the 0x0C in the header.
        /// </summary>
        byte[] LightCommandBytesHeard = { 0x00, 0x0C, 0x67, 0x1C };
        byte[] LightCommandBytes = new byte[0];
        /// <summary>
        /// The expected light reply uses the same header as the request. It therefore equals the
        /// request frame exactly, so success means the device echoed the frame byte for byte.
        /// </summary>
        byte[] LightCommandResBytesHeard = { 0x00, 0x0C, 0x67, 0x1C };
        byte[] LightCommandResBytes = new byte[0];
        /// <summary>
        /// Config frame is header 4 + MAC 6 + five 4-byte addresses 20 + DHCP flag 1 + CRC 2 = 33
        /// bytes, which matches the 0x21 in the header.
        /// </summary>
        byte[] ConfigNettCommandBytesHeard = { 0x00, 0x21, 0x67, 0x1B };
        byte[] ConfigNettCommandBytes = new byte[0];
        /// <summary>
        /// Only header, MAC and a trailing status byte of 1 are compared in the config reply, 11
        /// bytes in total.
        /// </summary>
        byte[] ConfigNetCommandResBytesHeard = { 0x00, 0x0D, 0x67, 0x1B };
        byte[] ConfigNetCommandResBytes = new byte[0];
        /// <summary>
        /// Owner view model; it supplies LocalIP and BroadcastIP and receives every status or error
        /// text.
        /// </summary>
        private ScanDeviceViewModel _scanModuleViewModel;

        public ScanInfo(ScanDeviceViewModel scanModuleViewModel)
        {
            LightCommand = new RelayCommand(OnLightCommand);
            ConfigNetCommand = new RelayCommand(OnConfigNetCommand);
            _scanModuleViewModel = scanModuleViewModel;
        }

        /// <summary>
        /// Frame layout: bytes 0-3 are not read, 4-35 name, 36-39 hardware version, 40-43 software
        /// version, 44-49 MAC, 50-53 IP, 54-57 subnet, 58-61 gateway, 62-65 DNS 1, 66-69 DNS 2.
        /// Byte 70 is covered by the CRC but not stored, and 71-72 hold the CRC.
        /// </summary>
        public byte[] Datas
        {
            set
            {
                // Checked first because every fixed offset below assumes exactly 73 bytes.
                if (value.Length != 73) throw new Exception(string.Format(Strings.ErrDataLength, 73, value.Length));
                // CRC is computed over bytes 0-70, which is 73 - 2 = 71 bytes, and compared with
                // the two bytes at 71-72. On a mismatch, nothing is stored.
                byte[] crc = CRCHelper.GetCRC(BytesToolsHelper.MyByteTakeSpecial(value, 0, value.Length - 2));
                if (!BytesToolsHelper.ByteEquals(crc, BytesToolsHelper.MyByteTakeSpecial(value, 71, 2))) throw new Exception(string.Format(Strings.CRCError, value[71], value[72], crc[0], crc[1]));
                DeviceName = BytesToolsHelper.MyByteTakeSpecial(value, 4, 32);
                HardWareVersion = BytesToolsHelper.MyByteTakeSpecial(value, 36, 4);
                SoftWareVersion = BytesToolsHelper.MyByteTakeSpecial(value, 40, 4);
                MAC = BytesToolsHelper.MyByteTakeSpecial(value, 44, 6);
                IP = BytesToolsHelper.MyByteTakeSpecial(value, 50, 4);
                Subnet = BytesToolsHelper.MyByteTakeSpecial(value, 54, 4);
                Getway = BytesToolsHelper.MyByteTakeSpecial(value, 58, 4);
                DNSServerIP = BytesToolsHelper.MyByteTakeSpecial(value, 62, 4);
                DNSServerIP_Spare = BytesToolsHelper.MyByteTakeSpecial(value, 66, 4);
                // DHCP is reset to off on every parse; no byte of the frame sets it.
                Enable_DHCP = false;
            }
        }
        public string NameString
        {
            get { return deviceName; }
        }
        public string MACString
        {
            get { return mACString;}
        }
        public string HardWareVersionString
        {
            get
            {
                return hardWareVersionString;
            }
        }
        public string SoftWareVersionString
        {
            get
            {
                return softWareVersionString;
            }
        }
        /// <summary>
        /// Parses the text into iP first and updates iPString only if that succeeds. On failure,
        /// the exception text goes to StatuMessage and both old values stay. The four string
        /// setters below follow the same pattern.
        /// </summary>
        public string IPString
        {
            get
            {
                return iPString;
            }
            set
            {
                try
                {
                    iP = BytesToolsHelper.MyStringToVersion(value);
                    iPString = value;
                }
                catch (Exception e)
                {
                    _scanModuleViewModel.StatuMessage = e.ToString();
                }
                
            }
        }
        public string SubnetString
        {
            get
            {
                return subnetString;
            }
            set
            {
                try
                {
                    subnet = BytesToolsHelper.MyStringToVersion(value);
                    subnetString = value;
                }
                catch (Exception e)
                {
                    _scanModuleViewModel.StatuMessage = e.ToString();
                }
            }
        }
        public string GetwayString
        {
            get
            {
                return getwayString;
            }
            set
            {
                try
                {
                    getway = BytesToolsHelper.MyStringToVersion(value);
                    getwayString = value;
                }
                catch (Exception e)
                {
                    _scanModuleViewModel.StatuMessage = e.ToString();
                }
            }
        }
        public string DNSServerIPString
        {
            get
            {
                return dNSServerIPString;
            }
            set
            {
                try
                {
                    dNSServerIP = BytesToolsHelper.MyStringToVersion(value);
                    dNSServerIPString = value;
                }
                catch (Exception e)
                {
                    _scanModuleViewModel.StatuMessage = e.ToString();
                }
            }
        }
        public string DNSServerIP_SpareString
        {
            get
            {
                return dNSServerIP_SpareString;
            }
            set
            {
                try
                {
                    dNSServerIP_Spare = BytesToolsHelper.MyStringToVersion(value);
                    dNSServerIP_SpareString = value;
                }
                catch (Exception e)
                {
                    _scanModuleViewModel.StatuMessage = e.ToString();
                } 
            }
        }
        public byte[] MAC
        {
            get { return mAC; }
            // Setting the bytes also rebuilds the MAC text, so MACString always reflects the last
            // assigned array.
            set { mAC = value;mACString = BytesToolsHelper.MyMACToString(value); }
        }
        public byte[] HardWareVersion
        {
            // These version properties are write-only. Only the formatted string is kept, not the
            // raw bytes.
            set { hardWareVersionString = BytesToolsHelper.MyVerToString(value); }
        }
        public byte[] SoftWareVersion
        {
            set { softWareVersionString = BytesToolsHelper.MyVerToString(value); }
        }
        public byte[] DeviceName
        {
            // Decodes the 32-byte name field with the system default encoding and strips the NUL
            // padding, so a name such as "AB" followed by 30 zero bytes becomes "AB".
            set { deviceName = Encoding.Default.GetString(value).Replace("\0",""); }
        }
        public byte[] IP
        {
            get { return iP; }
            set { iP = value;iPString = BytesToolsHelper.MyVerToString(value); }
        }
        public byte[] Getway
        {
            get { return getway; }
            set { getway = value;getwayString = BytesToolsHelper.MyVerToString(value); }
        }
        public byte[] Subnet
        {
            get { return subnet; }
            set { subnet = value;subnetString = BytesToolsHelper.MyVerToString(value); }
        }
        public byte[] DNSServerIP
        {
            get { return dNSServerIP; }
            set { dNSServerIP = value;dNSServerIPString = BytesToolsHelper.MyVerToString(value); }
        }
        public byte[] DNSServerIP_Spare
        {
            get { return dNSServerIP_Spare; }
            set { dNSServerIP_Spare = value;dNSServerIP_SpareString = BytesToolsHelper.MyVerToString(value); }
        }
        public byte[] Enable_DHCPBytes
        {
            // One byte, 1 for DHCP on and 0 for off, appended as the last data byte of the config
            // frame.
            get { return new byte[] { (byte)(Enable_DHCP?1:0) }; }
        }
        public bool Enable_DHCP
        {
            get { return enable_DHCP; }
            set { enable_DHCP = value;}
        }

        /// <summary>
        /// Sends the light command, then sets StatuMessage to LightSuccess, NoResponse or
        /// LightFail. Any exception text replaces the status.
        /// </summary>
        private void OnLightCommand()
        {
            try
            {
                _scanModuleViewModel.StatuMessage = Strings.Executing;
                // The frame is rebuilt from empty on every call, so repeated clicks never
                // accumulate bytes from an earlier run.
                LightCommandBytes = new byte[0];
                LightCommandBytes = LightCommandBytes.Concat(LightCommandBytesHeard).ToArray();
                LightCommandBytes = LightCommandBytes.Concat(mAC).ToArray();
                // CRC is computed over the 10 bytes of header and MAC only, then appended.
                LightCommandBytes = LightCommandBytes.Concat(CRCHelper.GetCRC(LightCommandBytes)).ToArray();
                LightCommandResBytes = new byte[0];
                LightCommandResBytes = LightCommandResBytes.Concat(LightCommandResBytesHeard).ToArray();
                LightCommandResBytes = LightCommandResBytes.Concat(mAC).ToArray();
                LightCommandResBytes = LightCommandResBytes.Concat(CRCHelper.GetCRC(LightCommandResBytes)).ToArray();
                // Binding to LocalIP makes the broadcast leave from the address the owner has
                // selected.
                _client = new UdpClient(new IPEndPoint(IPAddress.Parse(_scanModuleViewModel.LocalIP), 0));
                _endpoint = new IPEndPoint(IPAddress.Parse(_scanModuleViewModel.BroadcastIP), 8967);
                _client.Send(LightCommandBytes, LightCommandBytes.Length, _endpoint);             //发送点灯指令
                DateTime nowDT = DateTime.Now;
                TimeSpan t = DateTime.Now - nowDT;
                // Busy-polls until a datagram is queued or 1500 ms have elapsed. Only the first
                // queued datagram is read.
                while (t.TotalMilliseconds < 1500 && _client.Available == 0)                     //等待设备回复 最多1.5s
                {
                    t = DateTime.Now - nowDT;
                }
                byte[] RXD = new byte[0];
                if (_client.Available > 0)
                {
                    RXD = _client.Receive(ref _endpoint);
                }
                // An exact match is checked before the empty case; an empty RXD can never equal
                // the 12-byte expected reply.
                if (BytesToolsHelper.ByteEquals(LightCommandResBytes, RXD)) //成功
                {
                    _scanModuleViewModel.StatuMessage = Strings.LightSuccess;
                }
                else if (RXD.Length == 0)//未回复
                {
                    _scanModuleViewModel.StatuMessage = Strings.NoResponse;
                }
                else//点灯失败
                {
                    _scanModuleViewModel.StatuMessage = Strings.LightFail;
                }
            }
            catch (Exception e)
            {
                _scanModuleViewModel.StatuMessage = e.ToString();
            }
            finally
            {
                // Closed on every path, including after exceptions, and the next command creates
                // its own client.
                _client?.Close();
            }
        }
        /// <summary>
        /// Sends the edited network settings to the device addressed by its MAC and reports
        /// ConfigNetSuccess, NoResponse or ConfigNetFail. Exception text is reported instead when
        /// any step throws.
        /// </summary>
        private void OnConfigNetCommand()
        {
            try
            {
                _scanModuleViewModel.StatuMessage = Strings.Executing;
                ConfigNettCommandBytes = new byte[0];
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(ConfigNettCommandBytesHeard).ToArray();
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(mAC).ToArray();
                // These arrays come from Datas or from the string setters, so edits the user typed
                // are sent as bytes.
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(IP).ToArray();
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(Subnet).ToArray();
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(Getway).ToArray();
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(DNSServerIP).ToArray();
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(DNSServerIP_Spare).ToArray();
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(Enable_DHCPBytes).ToArray();
                // CRC covers the first 31 bytes and brings the frame to 33.
                ConfigNettCommandBytes = ConfigNettCommandBytes.Concat(CRCHelper.GetCRC(ConfigNettCommandBytes)).ToArray();
                ConfigNetCommandResBytes = new byte[0];
                ConfigNetCommandResBytes = ConfigNetCommandResBytes.Concat(ConfigNetCommandResBytesHeard).ToArray();
                ConfigNetCommandResBytes = ConfigNetCommandResBytes.Concat(mAC).ToArray();
                // Status byte 1 is the only value accepted as success.
                ConfigNetCommandResBytes = ConfigNetCommandResBytes.Concat(new byte[]{ 1 }).ToArray();

                _client = new UdpClient(new IPEndPoint(IPAddress.Parse(_scanModuleViewModel.LocalIP), 0));
                _endpoint = new IPEndPoint(IPAddress.Parse(_scanModuleViewModel.BroadcastIP), 8967);
                _client.Send(ConfigNettCommandBytes, ConfigNettCommandBytes.Length, _endpoint);             //发送网络配置指令
                DateTime nowDT = DateTime.Now;
                TimeSpan t = DateTime.Now - nowDT;
                while (t.TotalMilliseconds < 1500 && _client.Available == 0)                     //等待设备回复 最多1.5s
                {
                    t = DateTime.Now - nowDT;
                }
                byte[] RXD = new byte[0];
                if (_client.Available > 0)
                {
                    RXD = _client.Receive(ref _endpoint);
                }
                // Only the first 11 reply bytes are compared, so any bytes after the status byte,
                // such as a CRC, do not affect the result.
                if (BytesToolsHelper.ByteEquals(BytesToolsHelper.MyByteTakeSpecial(RXD, 0, 11), ConfigNetCommandResBytes)) //成功
                {
                    _scanModuleViewModel.StatuMessage = Strings.ConfigNetSuccess;
                }
                else if (RXD.Length == 0)//未回复
                {
                    _scanModuleViewModel.StatuMessage = Strings.NoResponse;
                }
                else//配置失败
                {
                    _scanModuleViewModel.StatuMessage = Strings.ConfigNetFail;
                }
            }
            catch (Exception e)
            {
                _scanModuleViewModel.StatuMessage = e.ToString();
            }
            finally
            {
                _client?.Close();
            }
        }
    }
}
