/*
 * Tests for the scan dialog's view model, run against a Gateway served on the loopback address.
 * xUnit builds a new instance for each test, so each test gets its own Gateway and
 * ScanDeviceViewModel, and Dispose shuts that gateway down. ScanOne runs a scan and requires
 * exactly one answer, and its ScanInfo is then used for the light command or a network change. The
 * remaining tests cover a scan with no answer or no network card, and announcement frames with a
 * bad CRC or length.
 */
using System;
using System.Linq;
using System.Net;
using GatewayDevice;
using JaltaRix.DllResouces;
using JaltaRix.ViewModel;
using Xunit;

namespace ElvaTia.Tests
{
    /// <summary>
    /// The scan dialog's jobs through ScanDeviceViewModel and ScanInfo, against the stand-in gateway on 127.0.0.1.
    /// </summary>
    public class ScanTests : IDisposable
    {
        private readonly Gateway gateway = new Gateway();
        /// <summary>
        /// Both addresses are loopback so the scan request reaches the gateway started on
        /// IPAddress.Loopback.
        /// </summary>
        private readonly ScanDeviceViewModel scan = new ScanDeviceViewModel() { LocalIP = "127.0.0.1", BroadcastIP = "127.0.0.1" };

        public void Dispose()
        {
            this.gateway.Dispose();
        }

        private ScanInfo ScanOne()
        {
            this.scan.ScanCommand.Execute(null);
            Assert.Equal(string.Format(Strings.SearchFinish, 1), this.scan.StatuMessage);
            return Assert.Single(this.scan.ScanInfos);
        }

        [Fact]
        public void ScanListsTheGatewayWithItsSettings()
        {
            this.gateway.Start(IPAddress.Loopback);
            ScanInfo info = this.ScanOne();
            Assert.Equal(new[] { "IOT01 Gateway", "1.0.0.0", "2.1.0.3", "00:1A:2B:3C:4D:5E" },
                new[] { info.NameString, info.HardWareVersionString, info.SoftWareVersionString, info.MACString });
            Assert.Equal(new[] { "192.168.1.10", "255.255.255.0", "192.168.1.1", "192.168.1.1", "192.168.1.2" },
                new[] { info.IPString, info.SubnetString, info.GetwayString, info.DNSServerIPString, info.DNSServerIP_SpareString });
        }

        [Fact]
        public void LightSucceeds()
        {
            this.gateway.Start(IPAddress.Loopback);
            this.ScanOne().LightCommand.Execute(null);
            Assert.Equal(Strings.LightSuccess, this.scan.StatuMessage);
        }

        [Fact]
        public void NetworkChangeIsConfirmedAndTheNextScanShowsIt()
        {
            this.gateway.Start(IPAddress.Loopback);
            ScanInfo info = this.ScanOne();
            // An invalid address set on the property is reported as an exception in StatuMessage,
            // and the property reverts to the scanned value.
            info.IPString = "192.168.1.300";
            Assert.Contains("Exception", this.scan.StatuMessage);
            Assert.Equal("192.168.1.10", info.IPString);

            info.IPString = "192.168.2.20";
            info.GetwayString = "192.168.2.1";
            info.Enable_DHCP = true;
            // The new settings go to the gateway only through ConfigNetCommand. The gateway's DHCP
            // flag confirms they arrived, and the next scan shows the new address.
            info.ConfigNetCommand.Execute(null);
            Assert.Equal(Strings.ConfigNetSuccess, this.scan.StatuMessage);
            Assert.True(this.gateway.DHCP);

            info = this.ScanOne();
            Assert.Equal(new[] { "192.168.2.20", "255.255.255.0", "192.168.2.1" }, new[] { info.IPString, info.SubnetString, info.GetwayString });
        }

        [Fact]
        public void WithNothingListeningNoDeviceIsFoundAndWithNoCardTheScanAsksForOne()
        {
            // No gateway was started, so nothing answers.
            this.scan.ScanCommand.Execute(null);
            Assert.Equal(Strings.SearchNoDevice, this.scan.StatuMessage);
            Assert.Empty(this.scan.ScanInfos);

            this.scan.LocalIP = null;
            this.scan.ScanCommand.Execute(null);
            Assert.Equal(Strings.PleaseSelectNetworkCard, this.scan.StatuMessage);
        }

        /// <summary>
        /// A good frame is 73 bytes with its CRC in bytes 71 and 72. (71, 73) flips a CRC byte at
        /// full length. (0, 72) drops the last byte, and the length error is reported.
        /// </summary>
        [Theory]
        [InlineData(71, 73)]
        [InlineData(0, 72)]
        public void AnnouncementWithAWrongCrcOrLengthIsRefused(int corrupt, int length)
        {
            byte[] good = this.gateway.Announcement();
            byte[] frame = (byte[])good.Clone();
            frame[corrupt] ^= 0xFF;
            frame = frame.Take(length).ToArray();
            ScanInfo info = new ScanInfo(this.scan);
            Exception error = Assert.Throws<Exception>(() => info.Datas = frame);
            // The CRC message gives the received bytes first, then the expected ones.
            Assert.Equal(length != 73 ? string.Format(Strings.ErrDataLength, 73, length)
                : string.Format(Strings.CRCError, frame[71], frame[72], good[71], good[72]), error.Message);
            // After a refused frame no fields are filled.
            Assert.Null(info.NameString);
        }
    }
}
