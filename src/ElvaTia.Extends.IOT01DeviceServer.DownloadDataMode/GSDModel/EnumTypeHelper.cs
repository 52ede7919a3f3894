/*
 * Extension methods that map each data item type and each record ref type to a byte width.
 */
namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    public static class EnumTypeHelper
    {
        /// <summary>
        /// Widths follow the bit size in the name: 8-bit types give 1, 16-bit types 2, 32-bit types
        /// and Float32 4, and 64-bit types and Float64 8.
        /// </summary>
        public static int  GetLength(this  DataType.DataItemTypeEnum itemTypeEnum)
        {
            switch (itemTypeEnum)
            {
                case DataType.DataItemTypeEnum.Integer8:
                    return 1 ;
                case DataType.DataItemTypeEnum.Integer16:
                    return 2 ;
                case DataType.DataItemTypeEnum.Integer32:
                    return 4 ;
                case DataType.DataItemTypeEnum.Integer64:
                    return 8 ;
                case DataType.DataItemTypeEnum.Unsigned8:
                    return 1 ;
                case DataType.DataItemTypeEnum.Unsigned16:
                    return 2 ;
                case DataType.DataItemTypeEnum.Unsigned32:
                    return 4 ;
                case DataType.DataItemTypeEnum.Unsigned64:
                    return 8 ;
                case DataType.DataItemTypeEnum.Float32:
                    return 4 ;
                case DataType.DataItemTypeEnum.Float64:
                    return 8 ;
                default:
                    // Reached only for a value outside the enum, such as (DataItemTypeEnum)42,
                    // which is treated as two bytes wide.
                    return 2 ;
            }
        }

        /// <summary>
        /// Gives the same widths as GetLength for the shared names, plus 1 for BitArea and for both
        /// string kinds.
        /// </summary>
        public static int GetEnumLength(this DataType.RecordDataRefTypeEnum recordDataRefTypeEnum)
        {
            switch (recordDataRefTypeEnum)
            {
                case DataType.RecordDataRefTypeEnum.BitArea:
                    return 1;
                case DataType.RecordDataRefTypeEnum.Integer8:
                    return 1;
                case DataType.RecordDataRefTypeEnum.Integer16:
                    return 2;
                case DataType.RecordDataRefTypeEnum.Integer32:
                    return 4;
                case DataType.RecordDataRefTypeEnum.Integer64:
                    return 8;
                case DataType.RecordDataRefTypeEnum.Unsigned8:
                    return 1;
                case DataType.RecordDataRefTypeEnum.Unsigned16:
                    return 2;
                case DataType.RecordDataRefTypeEnum.Unsigned32:
                    return 4;
                case DataType.RecordDataRefTypeEnum.Unsigned64:
                    return 8;
                case DataType.RecordDataRefTypeEnum.Float32:
                    return 4;
                case DataType.RecordDataRefTypeEnum.Float64:
                    return 8;
                case DataType.RecordDataRefTypeEnum.VisibleString:
                    // Both string kinds report 1 here, a fixed value independent of any string's
                    // length.
                    return 1;
                case DataType.RecordDataRefTypeEnum.VisibleStringUnicode:
                    return 1;
                default:
                    // Undefined values fall back to two bytes, as in GetLength.
                    return 2;
            }
        }
    }
}
