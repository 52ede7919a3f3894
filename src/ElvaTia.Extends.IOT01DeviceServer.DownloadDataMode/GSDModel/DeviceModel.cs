/*
 * Declares an internal class DeviceModel that has no members.
 */
namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    class DeviceModel
    {
        
    }
}
