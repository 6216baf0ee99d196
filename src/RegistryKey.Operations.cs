using System;
using System.IO;
using System.Text;

namespace SmartReg
{
    // The rest of RegistryKey: constructors, opening, loading, searching, exporting and cloning.
    public partial class RegistryKey
    {
        public RegistryKey(RegistryHive hive, string name, string subPath)
            : this(hive, name, subPath, null)
        {
        }

        public RegistryKey(RegistryHive hive, string name, string subPath, RegistryKey parent)
        {
            Hive = hive;
            Name = name;
            this.subPath = subPath;
            Parent = parent;
            uint handle = OpenHandle();
            Exists = handle != 0;
            if (handle != 0)
                RegCloseKey(handle);
        }

        /// <summary>
        /// "HKLM\Software\X"; a hive's own key gives "HKLM\".
        /// </summary>
        public string NameIncludingRoot
        {
            get
            {
                return HiveName(Hive) + "\\" + subPath;
            }
        }

        public static string HiveName(RegistryHive hive)
        {
            return hive.ToString();
        }

        /// <summary>
        /// Opens this key without touching keyHandle; zero when the key does not exist.
        /// </summary>
        private uint OpenHandle()
        {
            uint handle = 0;
            if (RegOpenKeyEx((uint)Hive, subPath, 0, 0, ref handle) != 0)
                return 0;
            return handle;
        }

        public void Open()
        {
            keyHandle = OpenHandle();
            Exists = keyHandle != 0;
        }

        /// <summary>
        /// Creates (or opens) a direct subkey through this key's handle, which must be open.
        /// </summary>
        public void CreateKey(string subKeyName)
        {
            uint newKey = 0, disposition = 0;
            if (keyHandle == 0 || RegCreateKeyEx(keyHandle, subKeyName, 0, null, 0, 0, IntPtr.Zero, ref newKey, ref disposition) != 0)
                throw new RegistryException();
            RegCloseKey(newKey);
        }

        public void DeleteValue(string valueName)
        {
            RegDeleteValue(keyHandle, valueName);
        }

        public void QueryInfo()
        {
            uint handle = OpenHandle();
            Exists = handle != 0;
            if (handle == 0)
                return;
            int classLength = 0, maxClassLength;
            RegQueryInfoKey(handle, null, ref classLength, 0, out SubKeyCount, out MaxSubKeyNameLength,
                out maxClassLength, out ValueCount, out MaxValueNameLength, out MaxValueDataLength, 0, 0);
            RegCloseKey(handle);
        }

        /// <summary>
        /// Fills keys with this key's subkeys, each with its own counts queried.
        /// </summary>
        public void LoadSubKeys(Keys keys)
        {
            keys.Clear();
            QueryInfo();
            uint handle = OpenHandle();
            if (handle == 0)
                return;
            char[] name = new char[MaxSubKeyNameLength + 1];
            for (int index = 0; ; index++)
            {
                int length = name.Length;
                int rc = RegEnumKeyEx(handle, index, name, ref length, 0, null, 0, 0);
                if (rc == ErrorNoMoreItems || rc != 0)
                    break;
                string subName = new string(name, 0, length);
                RegistryKey subKey = new RegistryKey(Hive, subName, CombineRegistryPath(subPath, subName), this);
                subKey.QueryInfo();
                keys.Add(subKey);
            }
            RegCloseKey(handle);
            IsLoaded = true;
        }

        /// <summary>
        /// Fills values with this key's values. The unnamed default value is listed as "Default".
        /// </summary>
        public void LoadValues(RegistryValueCollection values)
        {
            values.Clear();
            QueryInfo();
            uint handle = OpenHandle();
            if (handle == 0)
                return;
            char[] name = new char[MaxValueNameLength + 1];
            byte[] buffer = new byte[MaxValueDataLength];
            for (int index = 0; ; index++)
            {
                int nameLength = name.Length, dataLength = buffer.Length, type;
                int rc = RegEnumValue(handle, index, name, ref nameLength, 0, out type, buffer, ref dataLength);
                if (rc == ErrorNoMoreItems || rc != 0)
                    break;
                byte[] data = new byte[dataLength];
                Array.Copy(buffer, data, dataLength);
                RegistryValue value = new RegistryValue(new string(name, 0, nameLength), NameIncludingRoot, (ValueType)type, data);
                values.Add(value);
            }
            RegCloseKey(handle);
        }

        /// <summary>
        /// Walks this key and its subtree, raising ResultFound for each key name, value name or
        /// value data that matches, until StopSearch is called.
        /// </summary>
        public void Search(string searchText, bool searchKeys, bool searchValues, bool searchData,
            SearchMode searchMode, bool isCaseSensitive)
        {
            if (IsSearchStopped)
                return;
            OnSearchStatusChanged(this, new MessageEventArgs("Searching " + NameIncludingRoot));
            if (searchKeys && Parent != null && IsMatch(searchText, Name, searchMode, isCaseSensitive))
                ReportResult(new SearchResult(SearchMatch.KeyName, this, null));
            if (searchValues || searchData)
            {
                RegistryValueCollection values = new RegistryValueCollection();
                LoadValues(values);
                foreach (RegistryValue value in values)
                {
                    if (searchValues && IsMatch(searchText, value.ValueName, searchMode, isCaseSensitive))
                        ReportResult(new SearchResult(SearchMatch.ValueName, this, value));
                    else if (searchData && IsMatch(searchText, value.StringValue, searchMode, isCaseSensitive))
                        ReportResult(new SearchResult(SearchMatch.ValueData, this, value));
                }
            }
            Keys subKeys = new Keys();
            LoadSubKeys(subKeys);
            foreach (RegistryKey subKey in subKeys)
            {
                if (IsSearchStopped)
                    return;
                subKey.ResultFound = ResultFound;
                subKey.SearchStatusChanged = SearchStatusChanged;
                subKey.Search(searchText, searchKeys, searchValues, searchData, searchMode, isCaseSensitive);
            }
        }

        private void ReportResult(SearchResult entry)
        {
            SearchResults.Add(entry);
            SearchResultEventArgs args = new SearchResultEventArgs();
            args.Entry = entry;
            OnResultFound(this, args);
        }

        /// <summary>
        /// Writes this key and its subtree to a .reg file. A new key of the same path does the
        /// writing, since WriteTo loads and clears what it writes, so this key keeps its loaded
        /// values and subkeys.
        /// </summary>
        public void Export(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.Unicode))
            {
                writer.NewLine = "\r\n";
                writer.WriteLine(RegistryHelper.ExportHeader);
                new RegistryKey(Hive, Name, SubPath).WriteTo(writer);
            }
        }

        /// <summary>
        /// A deep copy: every loaded subkey and value is copied, and the copies point at the new
        /// parents.
        /// </summary>
        public object Clone()
        {
            RegistryKey copy = (RegistryKey)MemberwiseClone();
            copy.keyHandle = 0;
            copy.SubKeys = new Keys();
            copy.Values = new RegistryValueCollection();
            foreach (RegistryKey subKey in SubKeys)
            {
                RegistryKey subCopy = (RegistryKey)subKey.Clone();
                subCopy.Parent = copy;
                copy.SubKeys.Add(subCopy);
            }
            foreach (RegistryValue value in Values)
                copy.Values.Add((RegistryValue)value.Clone());
            return copy;
        }
    }
}
