using System;
using System.Collections;

namespace SmartReg
{
    /// <summary>
    /// Holds LogEntry items, despite the collection's name.
    /// </summary>
    public class RegistryRootCollection : CollectionBase
    {
        public LogEntry this[int index]
        {
            get
            {
                return (LogEntry)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        #region Collection Specific Commands

        /// <summary>
        /// Null is ignored. Other items are matched through List.Remove.
        /// </summary>
        public void Remove(LogEntry itemToRemove)
        {
            if (itemToRemove != null)
            {
                List.Remove(itemToRemove);
            }
        }

        public void Add(LogEntry value)
        {
            List.Add(value);
        }
        #endregion

        public void Sort()
        {
            // InnerList.Sort requires every LogEntry to be comparable, or it throws.
            InnerList.Sort();
        }

        #region IEnumerator interface.
        public new IEnumerator GetEnumerator()
        {
            return new RootEnumerator(this);
        }

        /// <summary>
        /// Reads the live list with no version check. Changing the collection during enumeration
        /// shifts the positions instead of throwing.
        /// </summary>
        private class RootEnumerator : IEnumerator
        {
            private RegistryRootCollection owner;
            private int index = -1;

            public RootEnumerator(RegistryRootCollection pSearchResults)
            {
                owner = pSearchResults;
            }

            #region IEnumerator interface
            public bool MoveNext()
            {
                // Count is read on every step, so the enumeration reflects the current size of the
                // list.
                if (++index >= owner.List.Count)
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
                    LogEntry sResult = owner[index];

                    return sResult;
                }
            }
            #endregion
        }
        #endregion
    }
}
