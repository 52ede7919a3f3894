/*
 * Wraps one `Ref` entry of a gateway profile and keeps its value as a fixed-size byte buffer,
 * converting between text and bytes. The conversion depends on the entry's data type, its IP or
 * MAC flag, hex mode and byte order. The constructor sizes the buffer and parses the
 * allowed-values text into single values and ranges. It then writes the default value through the
 * text setter, so the default is checked against those limits, and builds a list of named
 * assignments from the profile. Writing `DatasText` encodes and validates text into `Datas`, and
 * reading it decodes `Datas`. The `Datas` setter rejects any array whose length differs from the
 * computed size.
 */
using IDevicePart.Tools;
using ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel.Lang;
using ElvaTia.Extends.ProfileService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel.DataType;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    public class RefModel
    {
        //依赖的Ref对象
        private Ref _itemRef;
        /// <summary>
        /// Single permitted values, parsed to the entry's CLR type; null when the allowed-values
        /// text is empty, and an empty array when it holds only ranges.
        /// </summary>
        private object[] _allowValues;
        /// <summary>
        /// Inclusive ranges kept in ascending order, each starting no lower than the previous one
        /// ends.
        /// </summary>
        private List<AllowValueObj> _allowValuesRange;
        private GetwayProfile profile;
        /// <summary>
        /// 数据大小
        /// </summary>
        public readonly int BytedatasLength;
        public int RefNum;
        /// <summary>
        /// 是否大端模式
        /// </summary>
        public bool IsBigEndian;
        public Ref ItemRef
        {
            get { return _itemRef; }
        }
        public RefModel(Ref itemRef, bool BigEndian, GetwayProfile _getwayProfile, int num)
        {
            // `profile` and `_itemRef` are assigned first because the computed properties used
            // below (`DataType`, `Length`, `AllowedValues`, `Text`) read through them.
            profile = _getwayProfile;
            IsBigEndian = BigEndian;
            this._itemRef = itemRef;
            // Buffer size is the per-element size times the element count. For example, if
            // `GetEnumLength` gives 2 and `Length` is 3, every value written to `Datas` must be
            // exactly 6 bytes.
            BytedatasLength = EnumTypeHelper.GetEnumLength(DataType) * Length;
            _allowValuesRange = new List<AllowValueObj>();
            // A null, empty or all-space allowed-values text leaves both limit collections empty,
            // so every value passes `ValidValue`.
            if (!string.IsNullOrEmpty(AllowedValues?.Trim(' ')))
            {
                //处理范围取值,范围优先
                foreach (var s in AllowedValues.Split(' ').Where((s) => s.Contains("..")).Select(s => s.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries)).ToArray())
                {
                    // A range token must split into exactly two parts. "..5" or "1..2..3" lands in
                    // the `else` and throws.
                    if (s.Length == 2)
                    {
                        dynamic svalue = GetDynamicValueFromString(s[0]);
                        dynamic lvalue = GetDynamicValueFromString(s[1]);
                        // Both ends are parsed to the same CLR type, so the `dynamic` comparison
                        // is numeric. "10..5" is rejected.
                        if (svalue > lvalue)
                        {
                            throw new Exception(ResourceStringInfo.LimitValueError + $"AllowedValues:{lvalue}>{svalue}");
                        }
                        //校验范围
                        var lValue = _allowValuesRange.LastOrDefault();
                        //多个范围,后一个值要大于等于当前值
                        if (lValue != null)
                        {
                            // Ranges must be listed in ascending order. "0..10 5..20" throws
                            // because 10 > 5, while "0..10 10..20" is accepted since touching ends
                            // are allowed.
                            if (lValue.LValue > svalue)
                            {
                                throw new Exception(ResourceStringInfo.LimitValueError + $"AllowedValues:{lValue.LValue}>{svalue}");
                            }
                            _allowValuesRange.Add(new AllowValueObj() { LValue = lvalue, SValue = svalue });
                        }
                        else
                        {
                            _allowValuesRange.Add(new AllowValueObj() { LValue = lvalue, SValue = svalue });
                        }
                    }
                    else
                    {
                        throw new Exception(ResourceStringInfo.LimitValueError + $"AllowedValues:{AllowedValues}"); ;
                    }
                }
                try
                {
                    // Parse failures of single values are rethrown with the field text attached.
                    // Every token without ".." goes through the parser; empty tokens from doubled
                    // or trailing spaces are skipped.
                    _allowValues = AllowedValues.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where((s) => !s.Contains("..")).Select((s) => GetDynamicValueFromString(s)).ToArray();
                }
                catch (Exception ex)
                {
                    // Any parse error, such as "300" for `Unsigned8` or a non-numeric token,
                    // surfaces with the entry's display text prefixed.
                    throw new Exception("DonwloadModel RefModel " + Text + ex.Message);
                }
            }
            // The default goes through the `DatasText` setter, so it is parsed and checked against
            // the limits set above. An invalid default makes the constructor throw. `IsHexData` is
            // still false at this point, so the default is read as plain text. Without a default,
            // `Datas` stays zero-length.
            if (!string.IsNullOrEmpty(DefaultValue))
            {
                DatasText = DefaultValue;
            }
            // `ItemAssignList` stays null when no value target is named, and stays empty when the
            // profile has no matching value list.
            if (!string.IsNullOrEmpty(ValueItemTarget))
            {
                ItemAssignList = new List<AssignModel>();
                var values = profile.ValueList.Where(m => m.ID.Equals(ValueItemTarget));
                if (values.Any())
                {
                    // Only the first value list whose ID matches is used; its assignments are
                    // paired with their display texts.
                    foreach (var value in values.FirstOrDefault().Assignments)
                    {
                        ItemAssignList.Add(new AssignModel()
                        {
                            Content = value.Content,
                            Text = profile.GetTextByTextID(value.TextId)
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Starts zero-length until a value is written.
        /// </summary>
        private byte[] datas = new byte[0];
        /// <summary>
        /// 获取该对象的字节数据
        /// </summary>
        public byte[] Datas
        {
            get
            {
                return datas;
            }
            set
            {
                // Every path that stores bytes goes through here, so any wrong-sized result, for
                // example an IP address of another length, throws `DataLengthMismatch`.
                if (value.Length != BytedatasLength)
                {
                    throw new Exception(ResourceStringInfo.DataLengthMismatch);
                }
                datas = value;
            }
        }
        /// <summary>
        /// Returns true when no limits exist. Otherwise a value passes if it equals one of the
        /// single values or lies inside any range, with both ends inclusive. With "0..10", a value
        /// of 10 passes.
        /// </summary>
        private bool ValidValue(dynamic value)
        {
            if (_allowValues == null && (_allowValuesRange == null || _allowValuesRange.Count == 0))
            {
                return true;
            }
            if (_allowValues != null)
            {
                // Single values are compared with `object.Equals` on boxed values. This only
                // matches because both sides were produced by `GetDynamicValueFromString` and
                // share the same CLR type.
                if (Enumerable.Contains(_allowValues, value))
                {
                    return true;
                }
            }
            if (_allowValuesRange != null)
            {
                // The runtime `dynamic` comparison uses the parsed numeric types of both sides.
                return _allowValuesRange.Any(allowValueObj => value >= allowValueObj.SValue && value <= allowValueObj.LValue);
            }
            return true;
        }

        /// <summary>
        /// Returns a boxed value of the CLR type matching `DataType`. That lets the `dynamic`
        /// comparisons and `BitConverter.GetBytes` pick the right width. Out-of-range text such as
        /// "-1" for `Unsigned16` throws from `Parse`. String types are not handled here and throw.
        /// </summary>
        private object GetDynamicValueFromString(string value)
        {
            object Value;
            switch (DataType)
            {
                case RecordDataRefTypeEnum.Integer8:
                    Value = SByte.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Integer16:
                    Value = Int16.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Integer32:
                    Value = Int32.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Integer64:
                    Value = Int64.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Unsigned8:
                    Value = Byte.Parse(value);
                    break;
                case RecordDataRefTypeEnum.BitArea:
                    Value = Byte.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Unsigned16:
                    Value = UInt16.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Unsigned32:
                    Value = UInt32.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Unsigned64:
                    Value = UInt64.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Float32:
                    Value = Single.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Float64:
                    Value = Double.Parse(value);
                    break;
                default:
                    throw new Exception("不支持该类型转换");
            }
            return Value;
        }

        /// <summary>
        /// 是否是HEX数据
        /// </summary>
        public bool IsHexData { set; get; }
        /// <summary>
        /// 数据文本
        /// </summary>
        public string DatasText
        {
            get
            {
                return GetDatasTextstring();
            }
            set
            {
                SetDatasByTextstring(value);
            }
        }
        /// <summary>
        /// 通过文本格式化成相对应类型的数据
        /// </summary>
        /// <param name="value"></param>
        public void SetDatasByTextstring(string value)
        {
            // The IP and MAC branches ignore `DataType`, byte order and the allowed values.
            if (Is_IP_Address)
            {
                // Requires exactly four dot-separated parts before parsing, so "10.1" is refused.
                if (value.Split('.').Length != 4)
                {
                    throw new FormatException(ResourceStringInfo.IPError);
                }
                // The catch also covers the `Datas` length check, so a buffer size other than the
                // address length is reported as `IPError` too.
                try
                {
                    var address = System.Net.IPAddress.Parse(value);
                    Datas = address.GetAddressBytes();
                }
                catch
                {
                    throw new FormatException(ResourceStringInfo.IPError);
                }
            }
            else if (Is_MAC_Address)
            {
                string[] str;
                // Only colon-separated MAC text is accepted.
                if (value.Contains(":"))
                {
                    str = value.Split(':');
                }
                else
                {
                    throw new Exception(ResourceStringInfo.MACError);
                }
                if (str.Length != 6)
                {
                    throw new Exception(ResourceStringInfo.MACError);
                }
                var data = new byte[6];

                try
                {
                    for (var i = 0; i < 6; i++)
                    {
                        // Each part is parsed as hex, and an empty part becomes 0.
                        // "01::03:04:05:06" stores 0 as the second byte, and "1FF" overflows a
                        // byte and becomes `MACError`.
                        data[i] = string.IsNullOrEmpty(str[i]) ? (byte)0 : Convert.ToByte(str[i], 16);
                    }
                    Datas = data;
                }
                catch (Exception)
                {
                    throw new Exception(ResourceStringInfo.MACError);
                }
            }
            else
            {
                // Hex text bypasses type parsing and `ValidValue`, and is stored for any data
                // type.
                if (IsHexData)
                {
                    //HEX转换的规则是高字节在后,低字节在前
                    var bytes = value.HexStringToByteArray().Reverse().ToArray();
                    //填充入数组
                    if (bytes.Length > BytedatasLength)
                    {
                        // Longer input is rejected. Shorter input is zero-padded at the high-order
                        // end, after the low-first ordering from the reverse above.
                        throw new FormatException(ResourceStringInfo.DataLengthError);
                    }
                    var nbytes = new byte[BytedatasLength];
                    for (var i = 0; i < nbytes.Length; i++)
                    {
                        if (i < bytes.Length)
                        {
                            nbytes[i] = bytes[i];
                        }
                    }
                    // The padded buffer is then reversed as a whole when big-endian, matching the
                    // getter.
                    Datas = IsBigEndian ? nbytes.Reverse().ToArray() : nbytes;
                    return;
                }
                var data = new byte[BytedatasLength];
                switch (DataType)
                {
                    case RecordDataRefTypeEnum.Integer8:
                    case RecordDataRefTypeEnum.Unsigned8:
                    case RecordDataRefTypeEnum.BitArea:
                        {
                            // An unparsable value throws straight from `Parse`. The entry's text
                            // is only added when parsing happens in the constructor.
                            dynamic Value = GetDynamicValueFromString(value);
                            if (!ValidValue(Value))
                            {
                                // The error text lists the single values, then each range as
                                // "(low-high)".
                                var svalues = string.Join(",", _allowValues);
                                var lvalues = string.Join(",", _allowValuesRange.Select((m) => $"({m.SValue}-{m.LValue})"));
                                throw new Exception(string.Format(ResourceStringInfo.DataExceedingLimit, svalues + "," + lvalues));
                            }
                            // The explicit cast wraps signed values: `Integer8` "-1" is stored as
                            // 0xFF. Only the first byte is filled and no byte-order reversal is
                            // applied.
                            var bytes = new byte[1] { (byte)Value };

                            for (var i = 0; i < data.Length; i++)
                            {
                                if (i < bytes.Length)
                                {
                                    data[i] = bytes[i];
                                }
                            }
                            Datas = data;
                            break;
                        }
                    case RecordDataRefTypeEnum.VisibleString:
                        {
                            // Characters outside ASCII encode as '?'. Text longer than the buffer
                            // is cut silently, and shorter text leaves zero bytes that the getter
                            // trims.
                            var bytes = Encoding.ASCII.GetBytes(value);
                            for (var i = 0; i < data.Length; i++)
                            {
                                if (i < bytes.Length)
                                {
                                    data[i] = bytes[i];
                                }
                            }
                            // In big-endian mode the whole buffer is reversed. The getter reverses
                            // it back once, so the text reads back in its original order.
                            Datas = IsBigEndian ? data.Reverse().ToArray() : data;
                            break;
                        }
                    case RecordDataRefTypeEnum.VisibleStringUnicode:
                        {
                            // UTF-16 little-endian uses two bytes per character. A buffer of odd
                            // size cuts the last character in half.
                            var bytes = Encoding.Unicode.GetBytes(value);
                            for (var i = 0; i < data.Length; i++)
                            {
                                if (i < bytes.Length)
                                {
                                    data[i] = bytes[i];
                                }
                            }
                            Datas = IsBigEndian ? data.Reverse().ToArray() : data;
                            break;
                        }
                    case RecordDataRefTypeEnum.Float32:
                    case RecordDataRefTypeEnum.Float64:
                    case RecordDataRefTypeEnum.Integer16:
                    case RecordDataRefTypeEnum.Integer32:
                    case RecordDataRefTypeEnum.Integer64:
                    case RecordDataRefTypeEnum.Unsigned16:
                    case RecordDataRefTypeEnum.Unsigned32:
                    case RecordDataRefTypeEnum.Unsigned64:
                        {
                            dynamic Value = GetDynamicValueFromString(value);
                            if (!ValidValue(Value))
                            {
                                var svalues = string.Join(",", _allowValues);
                                var lvalues = string.Join(",", _allowValuesRange.Select((m) => $"({m.SValue}-{m.LValue})"));
                                throw new Exception(string.Format(ResourceStringInfo.DataExceedingLimit, svalues + "," + lvalues));
                            }
                            // Through `dynamic`, the overload for the runtime type is chosen,
                            // giving its natural width in machine byte order. The getter reads
                            // with the matching `BitConverter` method. For example, `Integer16`
                            // 258 on a little-endian machine gives 02 01, stored as 01 02 when
                            // big-endian.
                            var bytes = BitConverter.GetBytes(Value);
                            for (var i = 0; i < data.Length; i++)
                            {
                                // If the buffer is wider than the value (`Length` > 1), only the
                                // leading bytes are filled and the rest stay zero before any
                                // reversal.
                                if (i < bytes.Length)
                                {
                                    data[i] = bytes[i];
                                }
                            }
                            Datas = IsBigEndian ? data.Reverse().ToArray() : data;
                            break;
                        }
                }
            }
        }
        //根据地址分配获得字符串
        public string GetDatasTextstring()
        {
            string value;
            if (Is_IP_Address)
            {
                // Reads only the first four bytes, so `Datas` must already hold an address; a
                // zero-length buffer here throws `IndexOutOfRangeException`.
                value = Datas[0] + "." + Datas[1] + "." + Datas[2] + "." + Datas[3];
            }
            else if (Is_MAC_Address)
            {
                // Upper-case two-digit hex joined by colons, which the setter accepts back
                // unchanged.
                value = Datas[0].ToString("X2") + ":" + Datas[1].ToString("X2") + ":" + Datas[2].ToString("X2") + ":"
                + Datas[3].ToString("X2") + ":" + Datas[4].ToString("X2") + ":" + Datas[5].ToString("X2");
            }
            else
            {
                // In hex mode integers are printed in hexadecimal of their own width, so
                // `Integer16` -1 gives "FFFF". The float cases ignore this format.
                var format = IsHexData ? "X2" : "";
                byte[] bbuff;
                if (IsBigEndian)
                {
                    // Undoes the whole-buffer reversal made by the setter, so the value is always
                    // decoded from offset 0 in machine order.
                    bbuff = Datas.Reverse().ToArray();
                }
                else
                {
                    bbuff = Datas;
                }
                switch (DataType)
                {
                    case RecordDataRefTypeEnum.Integer8:
                        value = ((sbyte)bbuff[0]).ToString(format);
                        break;
                    case RecordDataRefTypeEnum.Integer16:
                        value = BitConverter.ToInt16(bbuff, 0).ToString(format);
                        break;
                    case RecordDataRefTypeEnum.Integer32:
                        value = BitConverter.ToInt32(bbuff, 0).ToString(format);
                        break;
                    case RecordDataRefTypeEnum.Integer64:
                        value = BitConverter.ToInt64(bbuff, 0).ToString(format);
                        break;
                    case RecordDataRefTypeEnum.BitArea:
                    case RecordDataRefTypeEnum.Unsigned8:
                        value = bbuff[0].ToString(format);
                        break;
                    case RecordDataRefTypeEnum.Unsigned16:
                        value = BitConverter.ToUInt16(bbuff, 0).ToString(format);
                        break;
                    case RecordDataRefTypeEnum.Unsigned32:
                        value = BitConverter.ToUInt32(bbuff, 0).ToString(format);
                        break;
                    case RecordDataRefTypeEnum.Unsigned64:
                        value = BitConverter.ToUInt64(bbuff, 0).ToString(format);
                        break;
                    case RecordDataRefTypeEnum.Float32:
                        value = BitConverter.ToSingle(bbuff, 0).ToString();
                        break;
                    case RecordDataRefTypeEnum.Float64:
                        value = BitConverter.ToDouble(bbuff, 0).ToString();
                        break;
                    case RecordDataRefTypeEnum.VisibleString:
                        // Trailing zero padding from the setter is removed. Zeros inside the text
                        // remain.
                        value = Encoding.ASCII.GetString(bbuff).TrimEnd('\0');
                        break;
                    case RecordDataRefTypeEnum.VisibleStringUnicode:
                        value = Encoding.Unicode.GetString(bbuff).TrimEnd('\0');
                        break;
                    default:
                        // Types without a decoding rule yield null rather than throwing.
                        value = null;
                        break;
                }
            }
            return value;
        }
        public bool IsAllowedValue()
        {
            return true;
        }

        /// <summary>
        /// Display text and raw content pairs built in the constructor from the profile's value
        /// list.
        /// </summary>
        public List<AssignModel> ItemAssignList { get; set; }
        public string ValueItemTarget
        {
            get { return _itemRef.ValueItemTarget; }
        }
        public RecordDataRefTypeEnum DataType
        {
            // Parses the type name stored on the `Ref` on every access, case-sensitively. An
            // unknown name throws `ArgumentException`, which already fails construction at the
            // buffer-size step.
            get { return (RecordDataRefTypeEnum)Enum.Parse(typeof(RecordDataRefTypeEnum), _itemRef.DataType); }
        }
        public int ByteOffset
        {
            get { return _itemRef.ByteOffset; }
        }
        public string DefaultValue
        {
            get { return _itemRef.DefaultValue; }
        }
        public string AllowedValues
        {
            get { return _itemRef.AllowedValues; }
        }
        public bool Changeable
        {
            get { return _itemRef.Changeable; }
        }
        public bool Visible
        {
            get { return _itemRef.Visible; }
        }
        public bool Is_IP_Address
        {
            get { return _itemRef.Is_IP_Address; }
        }
        public string Text
        {
            // Resolved through the profile on every read; the constructor also uses it in its
            // parse-error message.
            get { return profile.GetTextByTextID(_itemRef.TextId); }
        }
        public bool Is_MAC_Address
        {
            get { return _itemRef.Is_MAC_Address; }
        }
        public int Length
        {
            get { return _itemRef.Length; }
        }
        /// <summary>
        /// Holds one inclusive range. Both ends are `dynamic` values of the entry's parsed type, so
        /// comparisons against them are resolved at runtime.
        /// </summary>
        class AllowValueObj
        {
            /// <summary>
            /// 较小值
            /// </summary>
            public dynamic SValue { set; get; }
            /// <summary>
            /// 较大值
            /// </summary>
            public dynamic LValue { set; get; }
        }
    }
}
