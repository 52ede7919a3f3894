using System.Collections.Generic;

namespace ElvaTia.Extends.Iot01.Device.Profile
{
    //参数项描述
    /// <summary>
    /// Changeable and Visible default to true. Every other member defaults to false, 0 or null,
    /// so AssignList may be null.
    /// </summary>
    public class ParameterRefProfile
    {
        public string Name { get; set; }
        public bool IsIPAddress { get; set; }
        public bool IsMACAddress { get; set; }
        public bool IsDropDownList { get; set; }
        public ParameterRefType DataType { get; set; }
        public bool Changeable { get; set; } = true;
        public bool Visible { get; set; } = true;
        public int Length { get; set; }
        public int ByteOffset { get; set; }
        public int BitLength { get; set; }
        public string AllowedValues { get; set; }
        public string DefaultValue { get; set; }
        public IEnumerable<Assign> AssignList { get; set; }
    }
    /// <summary>
    /// Pairs a display name with the value it stands for.
    /// </summary>
    public class Assign
    {
        public string AssinName { get; set; }
        public object  Value { get; set; }
    }
}
