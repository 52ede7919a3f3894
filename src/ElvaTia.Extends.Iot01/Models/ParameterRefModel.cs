/*
 * Holds one device parameter's profile together with its current text value, and checks every
 * assignment before storing it. The constructor turns the profile's space-separated allowed-values
 * string into a set of single values and an ordered list of inclusive ranges. The Value setter
 * then calls Check. For numeric types, Check parses the text into the parameter's typed number and
 * tests it against those lists; for string types, it tests the characters and the byte length. A
 * stored value raises change notifications for both Value and ValueString, and ValueString maps
 * the number to a name from the profile's assign list.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using ElvaTia.Extends.Iot01.Device.Profile;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.Iot01.Device.Tools;

namespace ElvaTia.Extends.Iot01.Models
{
    public class ParameterRefModel:ViewModelBase
    {
        /// <summary>
        /// One inclusive range from the allowed-values string. SValue is the lower bound and LValue
        /// the upper bound, kept as the parsed numeric type so dynamic comparisons use that type's
        /// ordering.
        /// </summary>
        private class AllowValueObj
        {
            public dynamic SValue { get; set; }
            public dynamic LValue { get; set; }
        }
        public string Value
        {
            get { return _value; }
            set
            {
                // Check sees the untrimmed text and throws on any failure, so a rejected value is
                // neither stored nor announced. The text is compared with the current value only
                // after trimming, so "5" and " 5 " count as the same and raise no notification.
                Check(value, ParameterRef.DataType);
                string newValue = value.Trim();
                if (!newValue.Equals(_value))
                {
                    ParameterRefValidHelper.ParameterRefValid(ParameterRef, newValue);
                   
                    _value = newValue;
                    RaisePropertyChanged(() => Value);
                    RaisePropertyChanged(() => ValueString);
                }
            }
        }
        /// <summary>
        /// Single allowed values, parsed to the parameter's type. This is null until the
        /// constructor reaches the allowed-values step, and it stays null for drop-down, IP and MAC
        /// parameters or an empty allowed string.
        /// </summary>
        object[] _allowValues;
        List<AllowValueObj> _allowValuesRange;//"30..200" -->(30-200)
        public ParameterRefModel(ParameterRefProfile parameterRef)
        {
            ParameterRef = parameterRef;
            if (!string.IsNullOrEmpty(parameterRef.DefaultValue))
            {
                try
                {
                    // Value is assigned from DefaultValue before the allowed lists are built. Both
                    // lists are still null at this point, so ValidValue accepts any number, and
                    // only the parsing and length checks apply to the default.
                    Value = parameterRef.DefaultValue;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            AllowedValues = parameterRef.AllowedValues;
            if (!ParameterRef.IsDropDownList && !ParameterRef.IsIPAddress
                && !ParameterRef.IsMACAddress)
            {
                // The range list is created even when AllowedValues is empty; because _allowValues
                // then stays null, ValidValue lets every value through.
                _allowValuesRange = new List<AllowValueObj>();
                if (!(string.IsNullOrEmpty(AllowedValues?.Trim(' '))))
                {
                    // Tokens are split on single spaces, and a token containing ".." is a range.
                    // For example, "30..200" gives bounds 30 and 200, and "-10..-5" gives -10 and
                    // -5, since only the ".." pair is the separator. Doubled or edge spaces yield
                    // empty tokens, which fail parsing in the single-value step below.
                    foreach (var bounds in AllowedValues.Split(' ').Where(s => s.Contains("..")).Select(s => s.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries)).ToArray())
                    {
                        if (bounds.Length == 2)
                        {
                            dynamic s = GetDynamicValueFromString(bounds[0], ParameterRef.DataType);
                            dynamic l = GetDynamicValueFromString(bounds[1], ParameterRef.DataType);
                            if (s > l)
                                throw new Exception(string.Format("AllowedValues:{0}>{1}", s, l));
                            // Ranges must be listed in ascending order: a new range may start at
                            // the previous upper bound but not below it. So "0..10 10..20" is
                            // accepted, while "0..10 5..20" throws.
                            var current = _allowValuesRange.LastOrDefault();
                            if (current != null)
                            {
                                if (current.LValue > s)
                                    throw new Exception(string.Format("AllowedValues:{0}>{1}", current.LValue, l));
                                _allowValuesRange.Add(new AllowValueObj() { LValue = l, SValue = s });
                            }
                            else
                            {
                                _allowValuesRange.Add(new AllowValueObj() { LValue = l, SValue = s });
                            }
                        }
                        else
                            throw new Exception("Allowed values range format error");
                    }

                    try
                    {
                        // Tokens without ".." become single values. If every token is a range,
                        // this yields an empty but non-null array, which makes ValidValue test the
                        // ranges instead of accepting everything.
                        _allowValues = AllowedValues.Split(' ').Where(s => !s.Contains("..")).Select(s => GetDynamicValueFromString(s, ParameterRef.DataType)).ToArray();

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Parses text into the boxed type that matches the data type, so later equality and
        /// dynamic comparisons happen in that type; for example, "200" as Unsigned8 gives byte 200.
        /// Only FormatException is rewrapped with the expected type name. An out-of-range number
        /// such as "300" for Unsigned8 throws OverflowException unchanged, and types without a case
        /// throw.
        /// </summary>
        private object GetDynamicValueFromString(string value, ParameterRefType DataType)
        {
            object result;
            try
            {
                switch (DataType)
                {
                    // Integer8 is parsed as sbyte, so -128 to 127 is accepted.
                    case ParameterRefType.BitArea:
                    // BitArea shares the byte parser with Unsigned8, so it accepts 0 to 255.
                    case ParameterRefType.Unsigned8:
                        {
                            
                            result = byte.Parse(value);
                            break;
                        }
                    case ParameterRefType.Integer8:
                        {
                            result = sbyte.Parse(value);
                            break;
                        }

                    case ParameterRefType.Integer16:
                        {
                            result = Int16.Parse(value);
                            break;
                        }

                    case ParameterRefType.Integer32:
                        {
                            result = Int32.Parse(value);
                            break;
                        }
                    case ParameterRefType.Integer64:
                        {
                            result = Int64.Parse(value);
                            break;
                        }
                    case ParameterRefType.Unsigned16:
                        {
                            result = UInt16.Parse(value);
                            break;
                        }
                    case ParameterRefType.Unsigned32:
                        result = UInt32.Parse(value);
                        break;
                    case ParameterRefType.Unsigned64:
                        result = UInt64.Parse(value); break;
                    case ParameterRefType.Float32:
                        result = Single.Parse(value);
                        break;
                    case ParameterRefType.Float64:
                        result = Double.Parse(value);
                        break;
                    default:
                        throw new Exception("不支持该类型转换");

                }

            }
            catch (FormatException)
            {
                throw new Exception(string.Format("The data format should be {0}", DataType.ToString()));
            }
            return result;
        }

        /// <summary>
        /// Converts Value to UInt32 first, so a null Value becomes 0, while negative, fractional or
        /// non-numeric text throws even when AssignList is null. The first assign entry whose value
        /// equals the number supplies the name, so a Value of "2" returns the name of the entry
        /// whose Value is 2. With no match, the result is an empty string.
        /// </summary>
        public string ValueString
        {
            get
            {
                var value = "";
                var tempValue = Convert.ToUInt32(Value);
                if (ParameterRef.AssignList != null)
                {
                    foreach (var assingItem in ParameterRef.AssignList)
                    {
                        if ((UInt32)assingItem.Value == tempValue)
                        {
                            value = assingItem.AssinName;
                            break;
                        }
                    }
                }
                return value;
            }
        }

        public ParameterRefProfile ParameterRef { get; }
        string AllowedValues;
        string _value;

        /// <summary>
        /// A value passes if it is one of the single values or lies inside any inclusive range.
        /// When no allowed values are given (both lists null, or AllowedValues empty), any value
        /// passes.
        /// </summary>
        private bool ValidValue(dynamic value)
        {
            if (_allowValues != null)
            {
                // Enumerable.Contains uses the boxed values' Equals, which matches only when both
                // type and value agree. Both sides come from the same parser, so an allowed "7"
                // matches the input "07".
                if (Enumerable.Contains(_allowValues, value))
                    return true;
            }
            // The range test runs only when both lists exist. An allowed string of only single
            // values leaves the range list empty, so any value not in the set fails.
            if (_allowValuesRange != null && _allowValues != null)
            {
                if (_allowValuesRange.Any(allowValueObj =>
                {
                    // Bounds are inclusive: with the range 30..200, both 30 and 200 pass and 201
                    // fails.
                    return ((value >= allowValueObj.SValue) && (value <= allowValueObj.LValue));
                }))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }
         
        private void Check(string DataIn, ParameterRefType DataType)
        {
            // Drop-down, IP and MAC parameters are not checked here at all.
            if (!ParameterRef.IsDropDownList && !ParameterRef.IsIPAddress
                 && !ParameterRef.IsMACAddress)
            {
                switch (DataType)
                {
                    case ParameterRefType.BitArea:
                    case ParameterRefType.Integer8:
                    case ParameterRefType.Unsigned8:
                    case ParameterRefType.Integer16:
                    case ParameterRefType.Integer32:
                    case ParameterRefType.Integer64:
                    case ParameterRefType.Unsigned16:
                    case ParameterRefType.Unsigned32:
                    case ParameterRefType.Unsigned64:
                    case ParameterRefType.Float32:
                    case ParameterRefType.Float64:
                        {

                            var value = GetDynamicValueFromString(DataIn, DataType);
                            if (!ValidValue(value))
                            {
                                // Both lists are non-null whenever ValidValue returns false, so
                                // both joins are safe to run. The message lists the single values
                                // first and then the ranges, for example "Speed:The data is
                                // beyond limits :1,2,(30-200)".
                                string allowValuesStr = string.Join(",", _allowValues);
                                string allowValuesRangeStr = string.Join(",", _allowValuesRange.Select(m => string.Format("({0}-{1})", m.SValue, m.LValue)));
                                throw new Exception(string.Format("{0}The data is  beyond limits :{1}", ParameterRef.Name + ":", allowValuesStr + "," + allowValuesRangeStr));
                            }
                            break;
                        }
                    case ParameterRefType.VisibleString:
                        {
                            byte[] data = Encoding.ASCII.GetBytes(DataIn);
                            if (DataIn != null && DataIn != string.Empty)
                            {
                                var notTranscodedStr = "";
                                foreach (var c in DataIn)
                                {
                                    var temp = c.ToString();
                                    // Encoding.Unicode is UTF-16 little-endian, so index 1 is the
                                    // high byte of the code unit. That byte is nonzero for any
                                    // character above U+00FF, such as '中', and each such character
                                    // is collected in quotes for the message.
                                    if (Encoding.Unicode.GetBytes(temp)[1] > 0)
                                    {
                                        notTranscodedStr += "\"" + temp + "\" ";
                                    }

                                }
                                if (notTranscodedStr != "")
                                { throw new Exception(string.Format("{0}Contains illegal characters: {1}", ParameterRef.Name + ":", notTranscodedStr)); }
                            }
                            // Length is a byte limit, and for VisibleString that is one byte per
                            // character.
                            if (data.Length > ParameterRef.Length)
                                throw new Exception(string.Format("{0}Data Length Over Limit: {1}", ParameterRef.Name + ":\"" + DataIn + "\"",
                                    string.Format("{0}", ParameterRef.Length)));
                            break;
                        }
                    case ParameterRefType.VisibleStringUnicode:
                        {
                            // UTF-16 takes two bytes per character, so a Length of 20 admits ten
                            // ordinary characters.
                            byte[] data = Encoding.Unicode.GetBytes(DataIn);
                            if (data.Length > ParameterRef.Length)
                                throw new Exception(string.Format("{0}Data Length Over Limit: {1}", ParameterRef.Name + ":\"" + DataIn + "\"",
                                 string.Format("{0}", ParameterRef.Length)));
                            break;
                        }
                    // Other data types pass without any check.
                    default:
                        break;
                }
            }

        }
    }
}
