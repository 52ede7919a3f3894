/*
 * Checks a parameter's text value against its ParameterRefProfile. Failure is signalled only by an
 * exception, and success by returning normally.
 */
using ElvaTia.Extends.Iot01.Device.Profile;
using System;
using ElvaTia.Common.Utils;

namespace ElvaTia.Extends.Iot01.Device.Tools
{
    public static class ParameterRefValidHelper
    {
        /// <summary>
        /// The IP and MAC flags are checked before DataType, so a flagged ref skips the type check,
        /// and the IP flag takes priority over the MAC flag.
        /// </summary>
        public static void ParameterRefValid(ParameterRefProfile parameterRef, string value)
        {
            if (parameterRef.IsIPAddress)
            {
                if (!ValidHelper.IsIpAddress(value))
                    throw new Exception("不合法IP地址");
                return;
            }
            if (parameterRef.IsMACAddress)
            {
                // MAC values must use ':' as the separator.
                if (!ValidHelper.IsMacAddress(value, ':'))
                    throw new Exception("不合法MAC地址");
                return;
            }
            // Each Parse result is thrown away, so parsing only tests format and range. For
            // example, "256" fails Unsigned8 with an overflow exception and "abc" fails with a
            // format exception.
            switch (parameterRef.DataType)
            {
                // BitArea uses the same byte check, so it accepts 0 to 255.
                case ParameterRefType.BitArea:
                case ParameterRefType.Unsigned8:
                    byte.Parse(value);
                    break;
                // Integer8 is checked as sbyte, so "-1" passes and "200" fails.
                case ParameterRefType.Integer8:
                    sbyte.Parse(value);
                    break;
                case ParameterRefType.Integer16:
                    Int16.Parse(value);
                    break;
                case ParameterRefType.Integer32:
                    Int32.Parse(value);
                    break;
                case ParameterRefType.Integer64:
                    Int64.Parse(value);
                    break;
                case ParameterRefType.Unsigned16:
                    UInt16.Parse(value);
                    break;
                case ParameterRefType.Unsigned32:
                    UInt32.Parse(value);
                    break;
                case ParameterRefType.Unsigned64:
                    UInt64.Parse(value);
                    break;

                // Float parsing uses the current culture, so the accepted decimal separator
                // depends on it.
                case ParameterRefType.Float32:
                    float.Parse(value);
                    break;
                case ParameterRefType.Float64:
                    double.Parse(value);
                    break;

                // Strings of any content pass, with no check against the ref's Length.
                case ParameterRefType.VisibleString:
                case ParameterRefType.VisibleStringUnicode:
                    break;
                default:
                    throw new Exception("类型不合法");
            }
        }
    }
}
