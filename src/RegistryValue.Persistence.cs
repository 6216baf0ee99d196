using System;
using System.IO;
using System.Text;

namespace SmartReg
{
    // The rest of RegistryValue: constructors, comparison, saving, .reg export and cloning.
    public partial class RegistryValue
    {
        public RegistryValue(ValueType type)
        {
            Type = type;
            data = new byte[0];
        }

        /// <summary>
        /// A value read from the registry; the unnamed default value is listed as "Default".
        /// </summary>
        public RegistryValue(string valueName, string keyPath, ValueType type, byte[] data)
        {
            Type = type;
            KeyPath = keyPath;
            this.data = data;
            IsDefault = valueName.Length == 0;
            ValueName = IsDefault ? "Default" : valueName;
        }

        public RegistryValue(string valueName, string keyPath, ValueType type, string stringValue)
            : this(valueName, keyPath, type, new byte[0])
        {
            StringValue = stringValue;
        }

        /// <summary>
        /// A DWord parsed from text in the given numeric base.
        /// </summary>
        public RegistryValue(ValueType type, string numericBase, string stringValue)
            : this(type)
        {
            this.numericBase = numericBase;
            StringValue = stringValue;
        }

        public static bool operator ==(RegistryValue lhs, RegistryValue rhs)
        {
            if (ReferenceEquals(lhs, rhs))
                return true;
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
                return false;
            return string.Compare(lhs.ValueName, rhs.ValueName, true) == 0 && lhs.Type == rhs.Type
                && Convert.ToBase64String(lhs.data) == Convert.ToBase64String(rhs.data);
        }

        public override bool Equals(object obj)
        {
            return this == obj as RegistryValue;
        }

        public override int GetHashCode()
        {
            return (ValueName ?? "").ToLower().GetHashCode();
        }

        /// <summary>
        /// Writes this value through an open key handle; the default value is written under the
        /// empty name.
        /// </summary>
        public void SaveTo(uint keyHandle)
        {
            RegSetValueEx(keyHandle, IsDefault ? "" : ValueName, 0, Type, data, data.Length);
        }

        /// <summary>
        /// One line of a .reg file: @ or "name", then "string", dword:, hex:, hex(2): or hex(7):.
        /// </summary>
        public void WriteTo(StreamWriter writer)
        {
            string name = IsDefault ? "@" : "\"" + Escape(ValueName) + "\"";
            string text;
            switch (Type)
            {
                case ValueType.String:
                    text = "\"" + Escape(GetString()) + "\"";
                    break;
                case ValueType.DWord:
                    text = "dword:" + DWordValue.ToString("x8");
                    break;
                case ValueType.ExpandString:
                    text = "hex(2):" + HexLines;
                    break;
                case ValueType.MultiString:
                    text = "hex(7):" + HexLines;
                    break;
                default:
                    text = "hex:" + HexLines;
                    break;
            }
            writer.WriteLine("{0}={1}", name, text);
        }

        /// <summary>
        /// HexExportData starts with its line indent, so it begins on a continuation line.
        /// </summary>
        private string HexLines
        {
            get
            {
                return data.Length == 0 ? "" : "\\\r\n" + HexExportData;
            }
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        public object Clone()
        {
            RegistryValue copy = (RegistryValue)MemberwiseClone();
            copy.data = (byte[])data.Clone();
            return copy;
        }

        /// <summary>
        /// Orders values by name.
        /// </summary>
        public int CompareTo(object obj)
        {
            return string.Compare(ValueName, ((RegistryValue)obj).ValueName, true);
        }
    }
}
