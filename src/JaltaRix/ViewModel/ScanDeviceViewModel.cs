/*
 * Finds devices by broadcasting one UDP scan frame from a chosen local address and storing each
 * reply datagram as a ScanInfo in ScanInfos. OnScanCommand runs synchronously on the calling
 * thread. It waits up to 1.5 s for the first reply, then keeps reading while each next reply
 * arrives within 0.5 s. Status and the final count go to StatuMessage, and OK sets DialogResult
 * only once an item is selected.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using NorverioTools;
using JaltaRix.DllResouces;

namespace JaltaRix.ViewModel
{
    public class ScanDeviceViewModel : ViewModelBase
    {
        /// <summary>
        /// Created anew for each scan and closed in its finally block.
        /// </summary>
        UdpClient _client;
        /// <summary>
        /// Replaced on each scan; Receive then overwrites it with each sender's address.
        /// </summary>
        IPEndPoint _endpoint = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 8967);
        private string localIP = "0.0.0.0";

        /// <summary>
        /// The frame body; the constructor appends its CRC, so the sent frame is these bytes
        /// followed by CRCHelper.GetCRC of them.
        /// </summary>
        byte[] ScanCommandBytes = new byte[] { 0x00, 0x06, 0x67, 0x1a };

        public ScanDeviceViewModel()
        {
            ScanCommand = new RelayCommand(OnScanCommand);
            // Runs once per instance; running it again would append a second CRC.
            ScanCommandBytes = ScanCommandBytes.Concat(CRCHelper.GetCRC(ScanCommandBytes)).ToArray();
        }

        private bool? dialogResult;

        private string statuMessage;

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                RaisePropertyChanged(nameof(DialogResult));
            }
        }

        private ObservableCollection<ScanInfo> scanInfos = new ObservableCollection<ScanInfo>();

        /// <summary>
        /// The setter raises no change notification; a scan clears and refills this same
        /// collection, which notifies the grid itself.
        /// </summary>
        public ObservableCollection<ScanInfo> ScanInfos
        {
            get { return scanInfos; }
            set
            {
                scanInfos = value;
            }
        }


        private ScanInfo selectScanInfoItem;


        public RelayCommand ScanCommand { get; set; }


        public RelayCommand OKCommand
        {
            get => new RelayCommand(() =>
            {
                if (SelectScanInfoItem != null)
                {
                    DialogResult = true;
                }
                else
                {
                    StatuMessage = Strings.PleaseSelectModule;
                }

            }, false);
        }



        public RelayCommand CancelCommand
        {
            get => new RelayCommand(() =>
            {
                DialogResult = false;
            }, false);
        }

        public ScanInfo SelectScanInfoItem
        {
            get { return selectScanInfoItem; }
            set
            {
                selectScanInfoItem = value;
                RaisePropertyChanged(nameof(SelectScanInfoItem));
            }
        }

        public string LocalIP
        {
            get { return localIP; }
            set
            {
                localIP = value;
                RaisePropertyChanged(nameof(LocalIP));
            }
        }

        /// <summary>
        /// Where the scan, light and network-config frames go: the limited broadcast reaches
        /// gateways on any subnet; 127.0.0.1 reaches a stand-in on this machine.
        /// </summary>
        public string BroadcastIP { get; set; } = "255.255.255.255";

        public string SearchDevice { get => Strings.SesrchDevice; }
        public string OK { get => Strings.OK; }
        public string Cancel { get => Strings.Cancel; }
        public string NetWorkCard { get => Strings.NetworkCard; }
        public string State { get => Strings.State; }
        public string StatuMessage
        {
            get { return statuMessage; }
            set
            {
                statuMessage = value;
                RaisePropertyChanged(nameof(StatuMessage));
            }
        }


        private void OnScanCommand()
        {

            try
            {
                // Only null is caught here; an unparsable address makes IPAddress.Parse throw into
                // the outer catch.
                if (LocalIP == null)
                {
                    StatuMessage = Strings.PleaseSelectNetworkCard;
                    return;
                }

                StatuMessage = Strings.Executing;
                // Port 0 lets the system pick a free port; binding to the chosen address sends the
                // frame out through that network card.
                _client = new UdpClient(new IPEndPoint(IPAddress.Parse(localIP), 0));
                _endpoint = new IPEndPoint(IPAddress.Parse(BroadcastIP), 8967);
                // Receive is called only when Available is above zero, so this timeout is a
                // backstop.
                _client.Client.ReceiveTimeout = 1500;

                if (ScanInfos != null)
                {
                    ScanInfos.Clear();
                }


                _client.Send(ScanCommandBytes, ScanCommandBytes.Length, _endpoint);

                // Polls Available instead of blocking, spinning for up to 1500 ms until the first
                // datagram is queued.
                var nowTime = DateTime.Now;
                var timeSpan = DateTime.Now - nowTime;
                while (timeSpan.TotalMilliseconds < 1500.0 && _client.Available == 0)
                {
                    timeSpan = DateTime.Now - nowTime;

                }

                int deviceCount = 0;
                byte[] reply = null;


                // With nothing after 1.5 s, reply stays null, the loop is skipped and "no device"
                // is reported.
                if (_client.Available > 0)
                {
                    reply = _client.Receive(ref _endpoint);
                }

                // Each pass stores one datagram, then waits up to 500 ms for the next; for
                // example, three replies spaced 100 ms apart give deviceCount 3, and the scan ends
                // 500 ms after the third.
                while (reply != null)
                {
                    try
                    {
                        var newInfo = new ScanInfo(this);
                        // The raw datagram is stored as-is in Datas.
                        newInfo.Datas = reply;

                        ScanInfos.Add(newInfo);
                        deviceCount++;
                        reply = null;

                        //没数据，就等0.5秒，超时还没数据，就退出

                        nowTime = DateTime.Now;
                        timeSpan = DateTime.Now - nowTime;
                        while (timeSpan.TotalMilliseconds < 500.0 && _client.Available == 0)
                        {
                            timeSpan = DateTime.Now - nowTime;

                        }

                        if (_client.Available > 0)
                        {
                            reply = _client.Receive(ref _endpoint);
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception text replaces the count message, and replies already added
                        // stay in ScanInfos; finally still closes the socket.
                        StatuMessage = e.ToString();
                        return;
                    }
                }


                if (deviceCount != 0)
                {
                    // SearchFinish receives the count as its first format argument.
                    StatuMessage = string.Format(Strings.SearchFinish, deviceCount);
                }
                else
                {
                    StatuMessage = Strings.SearchNoDevice;
                }
            }
            catch (Exception e)
            {
                StatuMessage = e.ToString();
                return;
            }
            finally
            {
                // Every way out, a failed send or receive included, closes the socket.
                _client?.Close();
            }


        }

    }
}
