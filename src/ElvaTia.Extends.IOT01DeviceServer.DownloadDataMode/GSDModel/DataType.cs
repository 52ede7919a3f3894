/*
 * Declares the numeric type codes used by profile data items and record refs.
 */
namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    public class DataType
    {
        public enum DataItemTypeEnum
        {
            Integer8 = 0,
            Integer16 = 1,
            Integer32 = 2,
            Integer64 = 3,
            Unsigned8 = 4,
            Unsigned16 = 5,
            Unsigned32 = 6,
            Unsigned64 = 7,
            Float32 = 8,
            Float64 = 9,
        }

        /// <summary>
        /// The numbering is shifted by one from DataItemTypeEnum to put BitArea at 0, so the same
        /// name has different values in the two enums: Integer8 is 0 there and 1 here.
        /// </summary>
        public enum RecordDataRefTypeEnum
        {
            BitArea = 0,
            Integer8 = 1,
            Integer16 = 2,
            Integer32 = 3,
            Integer64 = 4,
            Unsigned8 = 5,
            Unsigned16 = 6,
            Unsigned32 = 7,
            Unsigned64 = 8,
            Float32 = 9,
            Float64 = 10,
            VisibleString = 11,
            VisibleStringUnicode = 12,
        }

    }
}
