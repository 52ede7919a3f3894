/*
 * Plain holder that pairs an arbitrary object Content with a display string Text; it has no logic
 * of its own.
 */
namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    public class AssignModel
    {
        public object Content
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }
    }
}
