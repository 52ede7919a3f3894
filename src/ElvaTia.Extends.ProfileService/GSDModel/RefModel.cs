/*
 * Converts one parameter entry of a device profile into a fixed-size byte field and back into
 * text. The constructor sizes the field from the entry's data type and element count, parses its
 * allowed-values string into discrete values and ordered ranges, stores the default value, and
 * gathers any named choices from the profile's value list. Text goes in through DatasText or
 * SetDatasByTextstring, which parse it by type, check numbers against the allowed values and then
 * write Datas; GetDatasTextstring reads Datas back into text. IsBigEndian and IsHexData are read
 * on every conversion, so both directions must use the same settings for a value to round-trip.
 */
using Tools = IDevicePart.Tools;
using ElvaTia.Extends.ProfileService.Lang;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ElvaTia.Extends.ProfileService.GSDModel
{
    public class RefModel
    {
        private Ref _itemRef;
        /// <summary>
        /// 允许值集合
        /// </summary>
        private object[] _allowValues;
        /// <summary>
        /// 范围类型 eq:2..1023
        /// </summary>
        private List<AllowValueObj> _allowValuesRange;
        /// <summary>
        /// Supplies the text lookups for Text and the value list for ItemAssignList. It is set
        /// first because Text can be needed during construction, in an error message.
        /// </summary>
        private GetwayProfile profile;

        public readonly int BytedatasLength;
        public int RefNum;
        /// <summary>
        /// Read on every get and set. Changing it after data is stored changes how the existing
        /// bytes are read; the bytes themselves are not converted.
        /// </summary>
        public bool IsBigEndian;

        public Ref ItemRef { get { return _itemRef; } }

        /// <summary>
        /// Starts empty, and only the Datas setter replaces it. Until a value is stored, reading an
        /// IP, MAC or numeric value indexes this empty array and throws, while the two string types
        /// read back as an empty string.
        /// </summary>
        private byte[] datas = new byte[0];
        public RefModel(Ref itemRef, bool BigEndian, GetwayProfile _getwayProfile, int num)
        {
            profile = _getwayProfile;
            IsBigEndian = BigEndian;
            // Must be assigned before the length calculation below, since Length and DataType both
            // read _itemRef.
            _itemRef = itemRef;
            // The size of one value of DataType times Length; every Datas assignment must match it.
            BytedatasLength = Length * (DataType switch
            {
                RecordDataRefTypeEnum.Integer16 or RecordDataRefTypeEnum.Unsigned16 => 2,
                RecordDataRefTypeEnum.Integer32 or RecordDataRefTypeEnum.Unsigned32 or RecordDataRefTypeEnum.Float32 => 4,
                RecordDataRefTypeEnum.Integer64 or RecordDataRefTypeEnum.Unsigned64 or RecordDataRefTypeEnum.Float64 => 8,
                _ => 1
            });
            // Created before DatasText is assigned further down, because ValidValue reads this
            // list when it checks the default value.
            _allowValuesRange = new List<AllowValueObj>();

            // A blank or space-only AllowedValues leaves _allowValues null, and ValidValue then
            // accepts every value.
            if (!string.IsNullOrEmpty(AllowedValues?.Trim(' ')))
            {
                //sample:          2..1023……4..4……6..7……11..12……14..15……17..19……202..202……2013..2013
                var allowValuesStringRange = AllowedValues.Split(' ').Where(s => s.Contains("..")).Select(s => s.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
                // Each range token must split into exactly two bounds, so "5.." or "1..2..3"
                // throws. Bounds are parsed as DataType, and a parse failure here escapes
                // unwrapped, unlike the discrete-value parse below.
                foreach (var item in allowValuesStringRange)
                {
                    if (item.Length == 2)
                    {
                        dynamic sv = GetDynamicValueFromString(item[0]);
                        dynamic lv = GetDynamicValueFromString(item[1]);
                        // Rejects a reversed range such as "10..5". A single-value range like
                        // "4..4" passes.
                        if (sv > lv)
                            throw new Exception(ResourceStringInfo.LimitValueError + $"AllowedValues:{lv}>{sv}");
                        // Ranges must appear in ascending order, and only the last added range is
                        // compared. A range may start at the previous range's end but not below
                        // it, so "2..1023 1023..2000" passes while "2..1023 500..600" throws
                        // because 1023 > 500.
                        var lastValueObj = _allowValuesRange.LastOrDefault();
                        if (lastValueObj != null)
                        {
                            if (lastValueObj.LValue > sv)
                                throw new Exception(ResourceStringInfo.LimitValueError + $"AllowedValues:{lastValueObj.LValue}>{sv}");
                            _allowValuesRange.Add(new AllowValueObj { LValue = lv, SValue = sv });
                        }
                        else
                        {
                            _allowValuesRange.Add(new AllowValueObj { LValue = lv, SValue = sv });
                        }
                    }
                    else
                    {
                        throw new Exception(ResourceStringInfo.LimitValueError + "AllowedValues:" + AllowedValues);
                    }
                }

                try
                {
                    // Every token without ".." is parsed with the same type as DataType. Empty
                    // tokens from doubled or trailing spaces are skipped. A parse failure is
                    // rethrown with the parameter text added.
                    _allowValues = AllowedValues.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where(s => !s.Contains("..")).Select(s => GetDynamicValueFromString(s)).ToArray();
                }
                catch (Exception ex)
                {
                    throw new Exception("DonwloadModel RefModel " + Text + ex.Message);
                }
            }
            // Runs after the allowed values are parsed, so the default is checked against them.
            // IsHexData is still false at this point, so the default is always read in decimal, IP
            // or MAC form. Any parse, length or limit error escapes the constructor.
            if (!string.IsNullOrEmpty(DefaultValue))
            {
                DatasText = DefaultValue;
            }

            //赋值处理
            if (!string.IsNullOrEmpty(ValueItemTarget))
            {
                // The list exists only when ValueItemTarget is set and otherwise stays null. It
                // stays empty when no value entry matches, and when several match only the first
                // one is used.
                ItemAssignList = new List<AssignModel>();
                var itemValue = profile.ValueList.Where(m => m.ID.Equals(ValueItemTarget));
                if (itemValue.Any())
                {
                    foreach (var item in itemValue.FirstOrDefault().Assignments)
                    {
                        ItemAssignList.Add(new AssignModel { Content = item.Content, Text = profile.GetTextByTextID(item.TextId) });
                    }
                }
            }
        }

        /// <summary>
        /// One inclusive range, with SValue as the lower bound and LValue as the upper. Both are
        /// boxed as the runtime type of DataType, so the dynamic comparisons in ValidValue compare
        /// values of the same type.
        /// </summary>
        private class AllowValueObj
        {
            public dynamic SValue { get; set; }
            public dynamic LValue { get; set; }
        }

        /// <summary>
        /// 数据
        /// </summary>
        public byte[] Datas
        {
            get => datas;
            set
            {
                // Every writer goes through this check, so once a value is set, datas always holds
                // exactly BytedatasLength bytes. A null value throws NullReferenceException here.
                if (value.Length != BytedatasLength)
                    throw new Exception(ResourceStringInfo.DataLengthMismatch);
                datas = value;
            }
        }

        public bool IsAllowedValue()
        {
            return true;
        }


        /// <summary>
        /// 是否16进制格式解析 false为普通解析
        /// </summary>
        public bool IsHexData { get; set; }

        /// <summary>
        /// Setting this parses the text into Datas, and getting it formats the current bytes. The
        /// two round-trip only if IsHexData and IsBigEndian stay the same in between.
        /// </summary>
        public string DatasText { get => GetDatasTextstring(); set => SetDatasByTextstring(value); }

        public void SetDatasByTextstring(string value)
        {
            if (Is_IP_Address)
            {
                // The four-part check rejects short forms that IPAddress.Parse would accept, such
                // as "10.1", and rejects IPv6 text. The catch turns parse errors, and a field that
                // is not four bytes long, into IPError. The bytes are stored in written order and
                // are never reversed for IsBigEndian.
                if (value.Split('.').Length != 4)
                {
                    throw new FormatException(ResourceStringInfo.IPError);
                }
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
                string[] val;
                if (value.Contains(":"))
                {
                    val = value.Split(':');
                }
                else
                {
                    throw new Exception(ResourceStringInfo.MACError);
                }
                // Needs exactly six colon-separated hex parts, and an empty part becomes 0, so
                // "00::1A:2B:3C:4D" stores 00 00 1A 2B 3C 4D. A part above FF, bad hex, or a field
                // that is not six bytes long all come out as MACError.
                if (val.Length != 6)
                {
                    throw new Exception(ResourceStringInfo.MACError);
                }
                var datas = new byte[6];
                try
                {
                    for (int i = 0; i < 6; i++)
                    {
                        datas[i] = string.IsNullOrEmpty(val[i]) ? (byte)0 : Convert.ToByte(val[i], 16);
                    }
                    Datas = datas;
                }
                catch (Exception)
                {
                    throw new Exception(ResourceStringInfo.MACError);
                }

            }
            else
            {
                if (IsHexData)
                {
                    // Hex input is never checked by ValidValue. The helper's bytes are reversed
                    // and copied into the low indexes, with zeros in the rest, and big-endian then
                    // reverses the whole field. If the helper returns 12 34 for a 4-byte field,
                    // the field becomes 34 12 00 00, or 00 00 12 34 when big-endian.
                    var temDatas = Tools.BytesToolsHelper.HexStringToByteArray(value).Reverse().ToArray();
                    if (temDatas.Length > BytedatasLength)
                        throw new FormatException(ResourceStringInfo.DataLengthError);
                    byte[] newTemDatas = new byte[BytedatasLength];
                    for (int i = 0; i < newTemDatas.Length; i++)
                    {
                        if (i < temDatas.Length)
                            newTemDatas[i] = temDatas[i];
                    }
                    Datas = IsBigEndian ? newTemDatas.Reverse().ToArray() : newTemDatas;
                    return;
                }
                byte[] newdata = new byte[BytedatasLength];
                switch (DataType)
                {
                    // 8-bit values are stored without the IsBigEndian reversal that the wider
                    // types below get.
                    case RecordDataRefTypeEnum.BitArea:
                    case RecordDataRefTypeEnum.Integer8:
                    case RecordDataRefTypeEnum.Unsigned8:
                        dynamic value8 = GetDynamicValueFromString(value);
                        if (!ValidValue(value8))
                        {
                            // _allowValues is non-null here, because ValidValue fails only when
                            // allowed values were parsed. The message lists the discrete values
                            // and then each range as (low-high).
                            var allowValuesStr = string.Join(",", _allowValues) + "," + string.Join(",", _allowValuesRange.Select(m => $"({m.SValue.ToString()}-{m.LValue.ToString()})"));
                            throw new Exception(string.Format(ResourceStringInfo.DataExceedingLimit, allowValuesStr));
                        }
                        // The parsed byte or sbyte is stored as its byte, so only the first byte
                        // of the field is set and the rest stay zero.
                        var temDatas8 = new byte[] { (byte)value8 };
                        for (int i = 0; i < newdata.Length; i++)
                        {
                            if (i < temDatas8.Length)
                                newdata[i] = temDatas8[i];
                        }
                        Datas = newdata;
                        return;
                    case RecordDataRefTypeEnum.VisibleString:
                        // Characters outside ASCII are encoded as '?'. Longer text is cut off and
                        // shorter text is zero-padded, so "AB" in a 4-byte field becomes 41 42 00
                        // 00, or 00 00 42 41 when big-endian. Strings never go through an
                        // allowed-value check.
                        var temDatasAscii = System.Text.Encoding.ASCII.GetBytes(value);
                        for (int i = 0; i < newdata.Length; i++)
                        {
                            if (i < temDatasAscii.Length)
                                newdata[i] = temDatasAscii[i];
                        }
                        Datas = IsBigEndian ? newdata.Reverse().ToArray() : newdata;
                        return;
                    case RecordDataRefTypeEnum.VisibleStringUnicode:
                        // UTF-16 little-endian uses two bytes per character, so a 6-byte field
                        // holds three characters. With an odd field length, only the low byte of
                        // the last character that fits is kept.
                        var temDatasU = System.Text.UnicodeEncoding.Unicode.GetBytes(value);

                        for (int i = 0; i < newdata.Length; i++)
                        {
                            if (i < temDatasU.Length)
                                newdata[i] = temDatasU[i];
                        }
                        Datas = IsBigEndian ? newdata.Reverse().ToArray() : newdata;
                        return;
                    case RecordDataRefTypeEnum.Integer16:
                    case RecordDataRefTypeEnum.Integer32:
                    case RecordDataRefTypeEnum.Integer64:
                    case RecordDataRefTypeEnum.Unsigned16:
                    case RecordDataRefTypeEnum.Unsigned32:
                    case RecordDataRefTypeEnum.Unsigned64:
                    case RecordDataRefTypeEnum.Float32:
                    case RecordDataRefTypeEnum.Float64:
                        dynamic valueint = GetDynamicValueFromString(value);
                        if (!ValidValue(valueint))
                        {
                            var allowValuesStr = string.Join(",", _allowValues) + "," + string.Join(",", _allowValuesRange.Select(m => $"({m.SValue.ToString()}-{m.LValue.ToString()})"));
                            throw new Exception(string.Format(ResourceStringInfo.DataExceedingLimit, allowValuesStr));
                        }

                        // The overload is picked from the runtime type of the parsed value, so it
                        // yields exactly that type's size in host byte order. On a little-endian
                        // host, Unsigned16 258 gives 02 01, which is stored as 01 02 when
                        // big-endian. When Length is above 1, only one element's bytes are written
                        // and the rest stay zero.
                        var temDatasint = BitConverter.GetBytes(valueint);
                        for (int i = 0; i < newdata.Length; i++)
                        {
                            if (i < temDatasint.Length)
                                newdata[i] = temDatasint[i];
                        }
                        Datas = IsBigEndian ? newdata.Reverse().ToArray() : newdata;
                        return;
                }
            }
        }

        /// <summary>
        /// Big-endian fields are reversed first to undo the setter's reversal, then read from
        /// offset 0. Hex mode applies "X2" to integer types only, which gives at least two
        /// uppercase digits in two's complement, so Integer16 -1 shows FFFF. Floats always use
        /// default formatting, and parsing and display of decimals follow the current culture.
        /// </summary>
        public string GetDatasTextstring()
        {

            if (Is_IP_Address)
            {
                // IP and MAC fields are read in stored order regardless of IsBigEndian, which
                // matches the setter.
                return Datas[0].ToString() + "." + Datas[1].ToString() + "." + Datas[2].ToString() + "." + Datas[3].ToString();
            }
            else if (Is_MAC_Address)
            {
                return Datas[0].ToString("X2") + ":" + Datas[1].ToString("X2") + ":" + Datas[2].ToString("X2") + ":" + Datas[3].ToString("X2") + ":" + Datas[4].ToString("X2") + ":" + Datas[5].ToString("X2");
            }
            else
            {
                string formatStr = IsHexData ? "X2" : "";
                byte[] tdata;
                if (IsBigEndian)
                {
                    tdata = Datas.Reverse().ToArray();
                }
                else
                {
                    tdata = Datas;
                }
                switch (DataType)
                {
                    case RecordDataRefTypeEnum.Integer8:
                        // The stored byte is read as signed, as the setter parses it. So C8 is
                        // shown as -56 in decimal and as C8 in hex.
                        sbyte value8 = (sbyte)tdata[0];
                        return value8.ToString(formatStr);
                    case RecordDataRefTypeEnum.Integer16:
                        return BitConverter.ToInt16(tdata, 0).ToString(formatStr);
                    case RecordDataRefTypeEnum.Integer32:
                        return BitConverter.ToInt32(tdata, 0).ToString(formatStr);
                    case RecordDataRefTypeEnum.Integer64:
                        return BitConverter.ToInt64(tdata, 0).ToString(formatStr);
                    case RecordDataRefTypeEnum.BitArea:
                    case RecordDataRefTypeEnum.Unsigned8:
                        var valueu8 = tdata[0];
                        return valueu8.ToString(formatStr);
                    case RecordDataRefTypeEnum.Unsigned16:
                        return BitConverter.ToUInt16(tdata, 0).ToString(formatStr);
                    case RecordDataRefTypeEnum.Unsigned32:
                        return BitConverter.ToUInt32(tdata, 0).ToString(formatStr);
                    case RecordDataRefTypeEnum.Unsigned64:
                        return BitConverter.ToUInt64(tdata, 0).ToString(formatStr);
                    case RecordDataRefTypeEnum.Float32:
                        return BitConverter.ToSingle(tdata, 0).ToString();
                    case RecordDataRefTypeEnum.Float64:
                        return BitConverter.ToDouble(tdata, 0).ToString();
                    case RecordDataRefTypeEnum.VisibleString:
                        // For big-endian fields tdata has already been reversed back to the order
                        // the setter wrote, so the text reads back the way it was written, with the
                        // trailing zero padding trimmed.
                        return System.Text.Encoding.ASCII.GetString(tdata).TrimEnd('\0');
                    case RecordDataRefTypeEnum.VisibleStringUnicode:
                        return System.Text.Encoding.Unicode.GetString(tdata).TrimEnd('\0');
                }
            }
            // Reached only when DataType holds a number outside the declared members, which
            // Enum.Parse accepts from numeric text.
            return null;
        }


        /// <summary>
        /// Parses text into the .NET type that matches DataType and boxes it as object. Callers
        /// rely on that boxed type for dynamic comparison and for the BitConverter overload choice.
        /// Format and overflow errors propagate, and BitArea is parsed as an unsigned byte.
        /// </summary>
        private object GetDynamicValueFromString(string value)
        {
            object returnValue;
            switch (DataType)
            {
                case RecordDataRefTypeEnum.BitArea:
                case RecordDataRefTypeEnum.Unsigned8:
                    returnValue = Byte.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Integer8:
                    returnValue = SByte.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Integer16:
                    returnValue = Int16.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Integer32:
                    returnValue = Int32.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Integer64:
                    returnValue = Int64.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Unsigned16:
                    returnValue = UInt16.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Unsigned32:
                    returnValue = UInt32.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Unsigned64:
                    returnValue = UInt64.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Float32:
                    returnValue = float.Parse(value);
                    break;
                case RecordDataRefTypeEnum.Float64:
                    returnValue = double.Parse(value);
                    break;
                // Reached for VisibleString and VisibleStringUnicode, so an AllowedValues string
                // on a string-typed entry makes the constructor throw.
                default:
                    throw new Exception("不支持该类型转换");
            }
            return returnValue;
        }

        /// <summary>
        /// Returns true when AllowedValues was blank. Otherwise the value must equal a discrete
        /// value or fall inside one inclusive range. With "1 2 3" and no ranges, 4 fails because
        /// the empty range list has no match. Equality holds only because both sides were parsed to
        /// the same boxed type.
        /// </summary>
        private bool ValidValue(dynamic value)
        {
            if (_allowValues == null)
            {
                return true;
            }
            if (_allowValues != null && Enumerable.Contains(_allowValues, value))
            {
                return true;
            }
            return _allowValuesRange == null || _allowValuesRange.Any(allowValueObj =>
            {
                return allowValueObj.SValue <= value && value <= allowValueObj.LValue;
            });
        }

        /// <summary>
        /// 通过值判断合法
        /// </summary>
        /// <param name="valueString"></param>
        /// <returns></returns>
        public bool ValidValue(string valueString)
        {
            // Text that cannot be parsed as DataType throws instead of returning false.
            var value = GetDynamicValueFromString(valueString);
            return ValidValue(value);
        }

        /// <summary>
        /// 赋值信息（下拉框）
        /// </summary>
        public List<AssignModel> ItemAssignList { get; set; }
        /// <summary>
        /// One named choice: Content is the value to store, and Text is its display text looked up
        /// from the profile.
        /// </summary>
        public class AssignModel
        {
            public object Content { get; set; }
            public string Text { get; set; }
        }


        /// <summary>
        /// iten族的Target不为空
        /// </summary>
        public string ValueItemTarget => _itemRef.ValueItemTarget;
        /// <summary>
        /// RecordDataRef 目标
        /// </summary>
        public RecordDataRefTypeEnum DataType => (RecordDataRefTypeEnum)Enum.Parse(typeof(RecordDataRefTypeEnum), _itemRef.DataType);
        /// <summary>
        /// 数据偏移量
        /// </summary>
        public int ByteOffset => _itemRef.ByteOffset;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue => _itemRef.DefaultValue;
        /// <summary>
        /// 允许值集
        /// </summary>
        public string AllowedValues => _itemRef.AllowedValues;
        /// <summary>
        /// 是否可以更改
        /// </summary>
        public bool Changeable => _itemRef.Changeable;
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visible => _itemRef.Visible;
        /// <summary>
        /// 是否IP地址
        /// </summary>
        public bool Is_IP_Address => _itemRef.Is_IP_Address;
        /// <summary>
        /// 名称描述
        /// </summary>
        public string Text => profile.GetTextByTextID(_itemRef.TextId);

        /// <summary>
        /// 是否Mac地址
        /// </summary>
        public bool Is_MAC_Address => _itemRef.Is_MAC_Address;
        /// <summary>
        /// RecordDataRef 所属数据长度
        /// </summary>
        public int Length => _itemRef.Length;

        public enum DataItemTypeEnum
        {
            Integer8,
            Integer16,
            Integer32,
            Integer64,
            Unsigned8,
            Unsigned16,
            Unsigned32,
            Unsigned64,
            Float32,
            Float64
        }
        /// <summary>
        /// Member names must match the profile's DataType text exactly, because Enum.Parse is
        /// called case-sensitively. The constructor's size switch sets each member's byte width.
        /// </summary>
        public enum RecordDataRefTypeEnum
        {
            BitArea,
            Integer8,
            Integer16,
            Integer32,
            Integer64,
            Unsigned8,
            Unsigned16,
            Unsigned32,
            Unsigned64,
            Float32,
            Float64,
            VisibleString,
            VisibleStringUnicode
        }
    }
}
