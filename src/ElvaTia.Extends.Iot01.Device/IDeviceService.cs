/*
 * Declares an async, cancellable and disposable contract that takes an IP, port and Iot01Device,
 * with progress given as text messages and ProgressState_Update counts.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace ElvaTia.Extends.Iot01.Device
{
    public interface IDeviceService:IDisposable
    {
        /// <summary>
        /// Returns a plain Task, so the caller learns the outcome only as completion, fault or
        /// cancellation.
        /// </summary>
        Task SetDeviceAsync(string ip,int port,Iot01Device device,IProgress<string> ProgressMessage, IProgress<ProgressState_Update> ProgressState
           , CancellationToken ct = default);
        Task<Iot01Device> GetIot01DeviceAsync(string ip, int port, Iot01Device device, IProgress<string> ProgressMessage, IProgress<ProgressState_Update> ProgressState, CancellationToken ct = default);
    }
}
