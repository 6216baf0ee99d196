/*
 * Wraps one Windows CE registry key, named by Hive plus a path relative to that hive, around a
 * native handle used with coredll registry functions through P/Invoke. Load and LoadAll fill the
 * SubKeys and Values collections. SaveTree recreates a copied key tree under a new Parent. WriteTo
 * writes the key and its descendants as .reg-style text. Calls that pass keyHandle need the key to
 * have been opened first. Closing is left to the caller. The stop flag and the result list are
 * static, so every instance shares them.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;
using System.IO;


namespace SmartReg
{
    //This class encapsulates the functionality to open, enumerate and read/write values
    //through the main Registry API.
    public partial class RegistryKey : IComparable, System.ICloneable
    {
        public delegate void ResultEventHandler(object sender, SearchResultEventArgs resultInformation);
        public delegate void SearchStatusHandler(object sender, MessageEventArgs searchStatusInfo);

        private const int ErrorNoMoreItems = 259;
        /// <summary>
        /// Native handle that is 0 until the key is opened; Close, Flush, DeleteSubKey, SaveString
        /// and SaveValue all act on whatever handle this holds.
        /// </summary>
        private uint keyHandle = 0; //subKey descriptor
        /// <summary>
        /// These are public delegate fields, not events, so any holder can replace or call them;
        /// OnResultFound and OnSearchStatusChanged invoke them only when they are non-null.
        /// </summary>
        public ResultEventHandler ResultFound;
        public SearchStatusHandler SearchStatusChanged;

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(uint hKey, string lpSubKey, int ulOptions, int samDesired, ref uint phkResult);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegCreateKeyEx(
           uint hKey,
            string lpSubKey,
            int lpReserved,        // must be set to 0
            string lpClass,
            int dwOptions,
            int samDesired,        // access rights (i.e. KEY_QUERY_VALUE)
            IntPtr lpSecurityAttributes,
            ref uint phkResult,
            ref uint lpdwDisposition);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegEnumKeyEx(
            uint hKey,
            int iIndex,        // subKey[0--?] absolute index
            char[] sKeyName,
            ref int iKeyNameLen,
            int iReservedZero,
            byte[] sClassName,
            int iClassNameLenZero,// pre-set this to zero
            int iFiletimeZero);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegEnumValue(
            uint hKey,
            int iIndex,
            char[] sValueName,
            ref int iValueNameLen,
            int iReservedZero,     // must always be zero
            out int iType,
            byte[] byData,
            ref int iDataLen);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegQueryInfoKey(
             uint hKey,
            char[] lpClass,
            ref int lpcbClass,
            int reservedZero,
            out int cSubkey,    // <-- retrieving these
            out int iMaxSubkeyLen,  // counters
            out int lpcbMaxSubkeyClassLen,
            out int cValueNames,    // <-- using out also
            out int iMaxValueNameLen, // for expediency
            out int iMaxValueLen,
            int securityDescriptorZero,
            int lastWriteTimeZero);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegQueryValueEx(
            uint hKey,
            string lpValueName,
            int lpReserved,       // ((must be zero))
            ref ValueType lpType,
            byte[] lpData,
            ref int lpcbData);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegCloseKey(uint hKey);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegDeleteKey(uint hKey, string lpSubKey);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegDeleteValue(uint hKey, string valueName);

        [DllImport("coredll.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegFlushKey(uint hKey);

        [DllImport("coredll.dll", EntryPoint = "RegSetValueExW", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegSetValueEx(uint hKey, string lpValueName, int lpReserved,
            ValueType lpType, byte[] lpData, int lpcbData);

        /// <summary>
        /// Has no hive prefix; SaveTree builds it with CombineRegistryPath, and ExportPath prefixes
        /// the hive root name to it.
        /// </summary>
        private string subPath; //The path of the key, relative to the main hive.
        public RegistryHive Hive;
        public string Name; //The 'friendly' name of the key
        public int SubKeyCount; //The number of subkeys under this key
        public int ValueCount;
        public int MaxSubKeyNameLength;
        public int MaxValueNameLength;
        public int MaxValueDataLength;
        /// <summary>
        /// LoadSubKeys and LoadValues fill these collections, and WriteTo clears them again after
        /// exporting.
        /// </summary>
        public Keys SubKeys = new Keys();
        public RegistryValueCollection Values = new RegistryValueCollection();
        public RegistryKey Parent; //parent node (if any)
        public bool IsDirty = false; //used for tracking registry modifications
        public bool Exists = true;  //indicates if the key actually exists in the registry
        public bool IsLoaded = false;
        private Keys subKeyCache = new Keys();
        private RegistryValueCollection valueCache = new RegistryValueCollection();
        /// <summary>
        /// Static, so one StopSearch call on any key sets the flag seen by every RegistryKey.
        /// </summary>
        public static bool IsSearchStopped = false;
        /// <summary>
        /// Static, so a single result list is shared by all keys.
        /// </summary>
        public static SearchResultCollection SearchResults = new SearchResultCollection();

        public string SubPath
        {
            get
            {
                return subPath;
            }
        }
        public void SaveString(string valueName, string val)
        {
            // Writes UTF-16 text with an explicit null; "Hi" plus the null is 3 chars, so 6 bytes
            // are passed as the data length.
            Encoding eNc = new UnicodeEncoding();
            //Because the terminating 0 is not saved we must add it ourselves
            byte[] RegData = eNc.GetBytes(val + "\0");

            RegSetValueEx(keyHandle, valueName, 0, ValueType.String, RegData, RegData.Length);
        }

        /// <summary>
        /// Maps the hive to its full root name and joins subPath with a backslash; TrimEnd drops
        /// the separator when subPath is empty, so HKLM with "" gives "HKEY_LOCAL_MACHINE", and an
        /// unmapped hive with "Foo" gives "\Foo".
        /// </summary>
        public string ExportPath
        {
            get
            {
                string rootKey;

                switch (Hive)
                {
                    case RegistryHive.HKCR:
                        rootKey = "HKEY_CLASSES_ROOT";
                        break;

                    case RegistryHive.HKCU:
                        rootKey = "HKEY_CURRENT_USER";
                        break;

                    case RegistryHive.HKLM:
                        rootKey = "HKEY_LOCAL_MACHINE";
                        break;

                    case RegistryHive.HKU:
                        rootKey = "HKEY_USERS";
                        break;

                    default:
                        rootKey = "";
                        break;
                }

                string path = string.Format(@"{0}\{1}", rootKey, subPath);

                return path.TrimEnd(new char[] { '\\' });
            }
        }



        //Stop a search from searching to stop a search
        public void StopSearch()
        {
            // Only sets the shared static flag, so it reaches searches running on any key
            // instance, not only this one.
            IsSearchStopped = true;
        }

        public void Close()
        {
            RegCloseKey(keyHandle);
        }

        /// <summary>
        /// Substring uses IndexOf, Exact uses ==, and Regex treats searchText as the pattern, which
        /// throws ArgumentException if the pattern is invalid; an unlisted mode returns false.
        /// Without case sensitivity, "soft" matches "Software" in Substring mode but not in Exact
        /// mode.
        /// </summary>
        private bool IsMatch(string searchText, string targetText, SearchMode searchMode, bool isCaseSensitive)
        {
            //If it is not case sensitive then convert to lowercase, in the plain modes only
            if (!isCaseSensitive && searchMode != SearchMode.Regex)
            {
                searchText = searchText.ToLower();
                targetText = targetText.ToLower();
            }

            bool m = false;

            switch (searchMode)
            {
                case SearchMode.Substring:
                    if (targetText.IndexOf(searchText) != -1)
                    {
                        m = true;
                    }
                    break;

                case SearchMode.Exact:
                    if (targetText == searchText)
                    {
                        m = true;
                    }
                    break;

                case SearchMode.Regex:
                    {
                        RegexOptions options = RegexOptions.None;

                        if (!isCaseSensitive)
                        {
                            // Lowering would change a regex's escapes (\D, \p{Lu}), so
                            // IgnoreCase is added instead.
                            options |= RegexOptions.IgnoreCase;
                        }

                        m = Regex.IsMatch(targetText, searchText, options);
                        break;
                    }
            }

            return m;
        }

        //Event Dispatch from resultnotification:
        private void OnResultFound(object e, SearchResultEventArgs args)
        {
            // Passes the given sender through unchanged rather than this key.
            if (ResultFound != null)
            {
                ResultFound(e, args);
            }
        }

        //Event Dispatch of resultnotification:progresschange
        private void OnSearchStatusChanged(object e, MessageEventArgs args)
        {
            if (SearchStatusChanged != null)
            {
                SearchStatusChanged(e, args);
            }
        }

        /// <summary>
        /// Loads only this level; the children in SubKeys are left with their own collections
        /// unfilled.
        /// </summary>
        public void Load()
        {
            LoadSubKeys();
            LoadValues();
        }

        /// <summary>
        /// Recurses depth-first over the whole subtree, so both the time taken and the stack depth
        /// follow the depth of the registry below this key.
        /// </summary>
        public void LoadAll()
        {
            LoadSubKeys();
            LoadValues();

            foreach (RegistryKey rKey in SubKeys)
            {
                rKey.LoadAll();
            }
        }

        public void Flush()
        {
            RegFlushKey(keyHandle);
        }

        /// <summary>
        /// ("", "Foo") and ("   ", "Foo") both give "Foo", and ("Software", "Foo") gives
        /// "Software\Foo"; name itself is not trimmed.
        /// </summary>
        public string CombineRegistryPath(string path, string name)
        {
            if (path.Trim().Length == 0)
            {
                return name;
            }
            else
            {
                return path + "\\" + name;
            }
        }

        /// <summary>
        /// Returns the last backslash-separated segment: "Software\Foo" gives "Foo", "Foo" gives
        /// "Foo", and "Software\" gives "".
        /// </summary>
        public string ExtractNameFromPath(string path)
        {
            string p = path.Trim();

            string[] sKeys;

            sKeys = p.Split(new char[] { '\\' });

            if (sKeys.Length == 0)
            {
                return "";
            }

            return sKeys[sKeys.Length - 1];
        }

        public void DeleteSubKey(string subKeyName)
        {
            int rc = 0;
            // Any nonzero status from RegDeleteKey becomes a KeyDeleteException, and the status
            // code itself is not passed on.
            rc = RegDeleteKey(keyHandle, subKeyName);
            if (rc != 0)
            {
                throw new KeyDeleteException();
            }
        }



        public void LoadSubKeys()
        {
            LoadSubKeys(SubKeys);
        }

        public void LoadValues()
        {
            LoadValues(Values);
        }

        /// <summary>
        /// A null value is ignored; otherwise the value writes itself through this key's current
        /// handle.
        /// </summary>
        public void SaveValue(RegistryValue val)
        {
            if (val != null)
            {
                val.SaveTo(keyHandle);
            }
        }

        /// <summary>
        /// Recreates this key under Parent, then writes its values and its children. Parent must be
        /// set and open. The key takes its path from Parent, so a copy lands where it is pasted, and
        /// it is opened only after it has been created, so the handle exists before SaveValue runs.
        /// </summary>
        public void SaveTree()
        {
            // The key is created first so that Open, and the SaveValue calls after it, act on a
            // key that exists.
            Parent.CreateKey(Name);
            Hive = Parent.Hive;
            subPath = CombineRegistryPath(Parent.SubPath, Name);
            Open();

            foreach (RegistryValue regValue in Values)
            {
                SaveValue(regValue);
            }

            foreach (RegistryKey regKey in SubKeys)
            {
                // Each child takes this key's hive, and its own SaveTree then builds its path from
                // this key's SubPath, so the copy keeps its shape under the new location.
                regKey.Hive = Hive;
                regKey.SaveTree();
            }

            // Runs after the child loop, so this handle stays open while every descendant is
            // written.
            Close();
        }

        public static void SaveStringValue(RegistryHive keyRoot, string FullKeyPath, string StringName, string StringValue)
        {
            // The full path is used as both the name and the path, and no Parent is set; the key
            // lives only for this one write and is flushed before it is closed.
            RegistryKey nk = new RegistryKey(keyRoot, FullKeyPath, FullKeyPath, null);
            RegistryValue sv = new RegistryValue(StringName, FullKeyPath, ValueType.String, StringValue);

            nk.Open();
            nk.SaveValue(sv);
            nk.Flush();
            nk.Close();
        }

        public static string GetStringValue(RegistryHive keyRoot, string FullKeyPath, string StringName)
        {
            // Values.Contains ignores case, so StringName does not need exact casing.
            RegistryKey nk = new RegistryKey(keyRoot, FullKeyPath, FullKeyPath, null);
            nk.LoadValues();

            if (nk.Values.Contains(StringName))
            {
                // Returns text formatted by type, so a DWord comes back in the default Hexadecimal
                // form, for example "FF" rather than "255".
                return nk.Values[StringName].StringValue;
            }

            // An empty string here means the value was not found under that name.
            return "";
        }

        public void WriteTo(System.IO.StreamWriter streamWrite)
        {
            // Writes a blank line and then the bracketed full path, as in the .reg file layout.
            streamWrite.WriteLine("\r\n[{0}]", ExportPath);
            LoadValues();

            foreach (RegistryValue regValue in Values)
            {
                regValue.WriteTo(streamWrite);
            }

            // Clearing the values before descending keeps only one key's values in memory at a
            // time during an export.
            Values.Clear();
            LoadSubKeys();

            // Each child writes its header, its values and its own children before the next
            // sibling, giving pre-order output; the child's SubKeys are cleared afterwards.
            foreach (RegistryKey o in SubKeys)
            {
                o.WriteTo(streamWrite);
                o.SubKeys.Clear();
            }
        }

        public int CompareTo(object obj)
        {
            // A non-RegistryKey argument throws InvalidCastException, and a null Name on this key
            // throws a NullReferenceException.
            RegistryKey cmpKey = (RegistryKey)obj;

            return Name.CompareTo(cmpKey.Name);
        }

        /// <summary>
        /// Selects the comparison that IsMatch performs.
        /// </summary>
        public enum SearchMode
        {
            Substring = 0,
            Exact = 1,
            Regex = 2
        }
    }
}
