/*
 * Stores RegistryKey objects in a CollectionBase and looks them up by position or by Name,
 * ignoring case because both sides are lowered with ToLower. Sort orders the keys by their own
 * CompareTo. Enumeration goes through a nested enumerator that walks InnerList by index and reads
 * each item back through the integer indexer. That enumerator has no version check, so a change to
 * the list during a loop is not detected.
 */
using System;
using System.Collections;

//Collection class to hold Keys
namespace SmartReg
{
    public class Keys : CollectionBase
    {
        public RegistryKey this[int index]
        {
            get
            {
                return (RegistryKey)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns the first key whose Name equals name ignoring case, or null if none does; a null
        /// name or a key with a null Name throws a NullReferenceException at ToLower.
        /// </summary>
        public RegistryKey this[string name]
        {
            get
            {
                RegistryKey nKey = null;
                name = name.ToLower();

                foreach (RegistryKey rKey in List)
                {
                    if (rKey.Name.ToLower() == name)
                    {
                        nKey = rKey;
                        break;
                    }
                }

                return nKey;
            }
        }

        #region Collection Specific Commands

        public void Remove(RegistryKey itemToRemove)
        {
            if (itemToRemove != null)
            {
                List.Remove(itemToRemove);
            }
        }

        public void Add(RegistryKey value)
        {
            List.Add(value);
        }
        #endregion

        /// <summary>
        /// Uses RegistryKey.CompareTo, so keys end up ordered by Name.
        /// </summary>
        public void Sort()
        {
            InnerList.Sort();
        }

        /// <summary>
        /// Uses the same case-insensitive match as the string indexer but reports only whether a
        /// key was found, so "SOFTWARE" finds a key named "Software".
        /// </summary>
        public bool Contains(string name)
        {
            bool bc = false;

            name = name.ToLower();

            foreach (RegistryKey rKey in List)
            {
                if (rKey.Name.ToLower() == name)
                {
                    bc = true;
                    break;
                }
            }

            return bc;
        }

        #region IEnumerator interface.
        /// <summary>
        /// Because this hides the base method with 'new', only a foreach over an expression typed
        /// Keys uses KeyEnumerator; code that sees the object as IEnumerable gets CollectionBase's
        /// enumerator.
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            return new KeyEnumerator(this);
        }

        private class KeyEnumerator : IEnumerator
        {
            private Keys owner;
            /// <summary>
            /// Starts before the first item, so the first MoveNext moves to index 0.
            /// </summary>
            private int index = -1;

            public KeyEnumerator(Keys pKeys)
            {
                owner = pKeys;
            }

            #region IEnumerator interface
            public bool MoveNext()
            {
                // Increments first and then compares; with two keys, index becomes 0 and 1 (true),
                // then 2 (false).
                if (++index >= owner.InnerList.Count)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            public void Reset()
            {
                index = -1;
            }

            public object Current
            {
                get
                {
                    // Reads through the typed indexer, so calling Current before MoveNext or after
                    // the end throws from the underlying list.
                    RegistryKey rKey = owner[index];

                    return rKey;
                }
            }
            #endregion
        }
        #endregion
    }
}
