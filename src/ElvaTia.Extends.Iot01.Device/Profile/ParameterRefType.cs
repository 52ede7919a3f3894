namespace ElvaTia.Extends.Iot01.Device.Profile
{
    /// <summary>
    /// 参数项的数据类型: the GSD file's type names, numbered as the image's RecordDataRefTypeEnum
    /// </summary>
    public enum ParameterRefType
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
