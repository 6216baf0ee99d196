/*
 * Holds one registry value (name, key path, fixed type and raw bytes) and converts between those
 * bytes and editable text according to the type. Text types are UTF-16 with a trailing null. DWord
 * text is read and written in the base named by NumericBase. Binary data is written as
 * space-separated hex pairs. StringValueArray adds or strips the extra null at the end of a
 * multi-string. HexExportData lays the bytes out as wrapped, comma-separated lowercase hex for
 * export text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace SmartReg
{
    public partial class RegistryValue : IComparable, ICloneable
    {
        [DllImport("coredll.dll", EntryPoint = "RegSetValueExW", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegSetValueEx(uint hKey, string lpValueName, int lpReserved,
            ValueType lpType, byte[] lpdata, int lpcbdata);

        /// <summary>
        /// Is readonly, so a value's type never changes after construction, and StringValue's
        /// setter always encodes by it.
        /// </summary>
        public readonly ValueType Type;

        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
        public string ValueName;
        public string KeyPath;
        private byte[] data;
        /// <summary>
        /// Only the exact strings "Decimal", "Hexadecimal" and "Binary" are recognised; any other
        /// text makes DWord display "0", and the setter stores 0.
        /// </summary>
        private string numericBase = "Hexadecimal";
        public bool IsDefault = false;



        /// <summary>
        /// Negates the class's == operator, so it compares the same way that operator does.
        /// </summary>
        public static bool operator !=(RegistryValue lhs, RegistryValue rhs)
        {
            return !(lhs == rhs);
        }

        public string NumericBase
        {
            get
            {
                return numericBase;
            }
            set
            {
                numericBase = value;
            }
        }

        private uint DWordValue
        {
            get
            {
                uint rV = 0;

                // Four bytes are read as a uint in BitConverter byte order and one byte as its own
                // value; any other length, including 0, gives 0, and null data throws.
                if (data.Length == 4)
                {
                    rV = BitConverter.ToUInt32(data, 0);
                }
                else if (data.Length == 1)
                {
                    rV = (uint)data[0];
                }

                return rV;
            }
        }

        /// <summary>
        /// Example: 5 yields "101", and 0 yields "0".
        /// </summary>
        public string BinaryValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                uint numValue = DWordValue;

                // Shifts right and prepends the low bit each time: 5 gives "1", then "01", then
                // "101".
                for (; numValue > 0; numValue >>= 1)
                {
                    if ((numValue & 1) == 1)
                    {
                        sb.Insert(0, "1");
                    }
                    else
                    {
                        sb.Insert(0, "0");
                    }
                }

                return sb.Length == 0 ? "0" : sb.ToString();
            }
            set
            {
                // Stores the bytes of the parsed number, which DWordValue reads back only when
                // there are 4 bytes or 1 byte of them.
                data = BitConverter.GetBytes(RegistryHelper.ParseBinaryValue(value));
            }
        }

        public string HexValue
        {
            get
            {
                // Uppercase with no prefix or padding, so 255 gives "FF" and 0 gives "0".
                return DWordValue.ToString("X");
            }
            set
            {
                data = BitConverter.GetBytes(RegistryHelper.ParseHexValue(value));
            }
        }

        private string NumericStringValue
        {
            get
            {
                switch (numericBase)
                {
                    case "Decimal":
                        return DWordValue.ToString();

                    case "Hexadecimal":
                        return HexValue;

                    case "Binary":
                        return BinaryValue;
                }

                return "0";
            }
        }

        //Create a string from the bytes depending on the type of value
        public string StringValue
        {
            get
            {
                // Multi-strings come back as one string with the separating nulls kept inside; an
                // unlisted type gives "".
                switch (Type)
                {
                    case ValueType.String:
                        return GetString();

                    case ValueType.ExpandString:
                        return GetString();

                    case ValueType.MultiString:
                        return GetString(); //No special processing

                    case ValueType.DWord:
                        return NumericStringValue;

                    case ValueType.Binary:
                        return FormatBinaryData();

                    default:
                        return "";
                }
            }

            set
            {
                // Every text type gets one trailing null, so "ab" becomes 6 bytes; a multi-string
                // set this way gets no second terminator, unlike StringValueArray.
                Encoding eNc = new UnicodeEncoding();

                switch (Type)
                {
                    case ValueType.String:
                        data = eNc.GetBytes(value + "\0");
                        break;

                    case ValueType.ExpandString:
                        data = eNc.GetBytes(value + "\0");
                        break;

                    case ValueType.MultiString:
                        data = eNc.GetBytes(value + "\0");
                        break;

                    case ValueType.DWord:
                        {
                            uint newValue = 0;

                            switch (numericBase)
                            {
                                case "Decimal":
                                    // uint.Parse throws on negative input or anything above
                                    // 4294967295.
                                    newValue = uint.Parse(value);
                                    break;

                                case "Hexadecimal":
                                    newValue = RegistryHelper.ParseHexValue(value);
                                    break;

                                case "Binary":
                                    newValue = RegistryHelper.ParseBinaryValue(value);
                                    break;
                            }

                            data = BitConverter.GetBytes(newValue);
                            break;
                        }

                    case ValueType.Binary:
                        {
                            // Expects space-separated hex pairs, the same form FormatBinaryData
                            // produces; the outer spaces are trimmed first. Empty text gives empty
                            // data; a doubled space gives an empty entry, which byte.Parse rejects.
                            string[] sBytes = value.Trim().Length == 0 ? new string[0] : value.Trim().Split(new char[] { ' ' });
                            byte[] bytes = new byte[sBytes.Length];

                            for (int i = 0; i < sBytes.Length; i++)
                            {
                                // Each token is read as hex, so "0a" gives 10, and "1FF" throws
                                // because it does not fit in a byte.
                                bytes[i] = byte.Parse(sBytes[i],
                                    System.Globalization.NumberStyles.HexNumber);
                            }

                            data = bytes;

                            break;
                        }

                    // Any other type leaves data as it was.
                    default:
                        break;
                }
            }
        }

        public string[] StringValueArray
        {
            get
            {
                // GetString has already dropped the final null, so "a\0b\0\0" arrives here as
                // "a\0b\0".
                string s = GetString();

                if (s.Length <= 1)
                {
                    return null;
                }

                if (s.Length >= 2)
                {
                    // Removes the null that ended the last entry, turning "a\0b\0" into "a\0b",
                    // which then splits into {"a","b"}.
                    s = s.Remove(s.Length - 1, 1);
                }

                return s.Split("\0".ToCharArray()[0]);
            }
            set
            {
                Encoding eNc = new UnicodeEncoding();
                StringBuilder sb = new StringBuilder();

                if (value.Length > 0)
                {
                    // Each entry is followed by a null and one more is added at the end, so
                    // {"a","b"} becomes "a\0b\0\0", an empty array becomes "\0", and a null array
                    // throws.
                    foreach (string s in value)
                    {
                        sb.Append(s);
                        sb.Append("\0");
                    }
                }

                sb.Append("\0");

                data = eNc.GetBytes(sb.ToString());
            }
        }

        //Get a general string as per <ValueType>.String
        private string GetString()
        {
            //catch invalid strings
            if (data == null)
            {
                return "";
            }

            // Less than one UTF-16 character of data is treated as an empty string.
            if (data.Length < 2)
            {
                return "";
            }

            UnicodeEncoding eNc = new UnicodeEncoding();

            // Drops the last two bytes, which hold the UTF-16 null terminator.
            return eNc.GetString(data, 0, data.Length - 2); //Remove the last \0
        }

        //Simply return a string describing the binary values in the byte array
        private string FormatBinaryData()
        {
            // Produces uppercase pairs, so {0x0A, 0xFF} gives "0A FF " with a trailing space.
            return FormatBytes("X");
        }

        //Format string does not include : (colon)
        private string FormatBytes(string formatString)
        {
            // Allocates three characters per byte: two digits plus a space.
            StringBuilder sb = new StringBuilder(data.Length * 3);
            string s;

            foreach (byte b in data)
            {
                s = b.ToString(formatString);

                // Single-digit results get a leading zero so that every byte takes exactly two
                // digits.
                if (s.Length == 1)
                {
                    sb.Append("0");
                }

                sb.Append(s);
                sb.Append(" ");
            }

            return sb.ToString();
        }

        private string HexExportData
        {
            get
            {
                // Turns each "xx " into "xx,", so every byte takes three characters.
                string s = FormatBytes("x").Replace(' ', ',');

                // Starts with six spaces so that the first line has the same indent as each
                // continuation line.
                StringBuilder sb = new StringBuilder("      ", s.Length);
                string s2;

                while (s.Length > 0)
                {
                    // A cut at 74 characters ends after the 25th byte's digits, because 24 bytes
                    // make 72 characters and two more digits follow, so each line holds 25 bytes
                    // and the comma that follows is trimmed from the remainder.
                    if (s.Length > 74)
                    {
                        s2 = s.Substring(0, 74).TrimEnd(new char[] { ',' });
                        s = s.Remove(0, 74).TrimStart(new char[] { ',' });
                    }
                    else
                    {
                        s2 = s;
                        s = "";
                    }

                    sb.Append(s2);

                    if (s.Length > 0)
                    {
                        // Every line except the last ends with a comma, a backslash and a line
                        // break, followed by the six-space indent.
                        sb.Append(",\\\r\n      ");
                    }
                }

                // Strips the trailing comma, so bytes {0x01, 0x02} give "      01,02" and empty
                // data gives six spaces.
                return sb.ToString().TrimEnd(new char[] { ',' });
            }
        }
    }
}
