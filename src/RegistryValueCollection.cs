/*
 * Stores RegistryValue objects in a CollectionBase and looks them up by position or by ValueName,
 * ignoring case because both sides are lowered with ToLower. Sort orders the values by their own
 * CompareTo. Enumeration goes through a nested enumerator that steps an index over the list and
 * reads each item back through the typed integer indexer. That enumerator has no version check, so
 * a change to the list while a loop runs is not detected.
 */
using System;
using System.Collections;

//Collection class to hold Values
namespace SmartReg
{
    public class RegistryValueCollection : CollectionBase
    {
        public RegistryValue this[int index]
        {
            get
            {
                return (RegistryValue)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns the first value whose ValueName equals name ignoring case, or null if none does;
        /// a null name or a null ValueName throws at ToLower.
        /// </summary>
        public RegistryValue this[string name]
        {
            get
            {
                RegistryValue nValue = null;
                name = name.ToLower();

                foreach (RegistryValue rValue in List)
                {
                    if (rValue.ValueName.ToLower() == name)
                    {
                        nValue = rValue;
                        break;
                    }
                }

                return nValue;
            }
        }

        #region Collection Specific Commands

        public void Remove(RegistryValue itemToRemove)
        {
            if (itemToRemove != null)
            {
                List.Remove(itemToRemove);
            }
        }

        public void Add(RegistryValue value)
        {
            List.Add(value);
        }
        #endregion

        public void Sort()
        {
            InnerList.Sort();
        }

        /// <summary>
        /// Uses the same case-insensitive match as the string indexer, so GetStringValue can check
        /// "path" against a value named "Path".
        /// </summary>
        public bool Contains(string name)
        {
            bool found = false;

            name = name.ToLower();

            foreach (RegistryValue rValue in List)
            {
                if (rValue.ValueName.ToLower() == name)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        #region IEnumerator interface.
        /// <summary>
        /// Because this hides the base method with 'new', only a foreach over an expression typed
        /// RegistryValueCollection uses ValueEnumerator.
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            return new ValueEnumerator(this);
        }

        private class ValueEnumerator : IEnumerator
        {
            private RegistryValueCollection owner;
            private int index = -1;

            public ValueEnumerator(RegistryValueCollection pValues)
            {
                owner = pValues;
            }

            #region IEnumerator interface
            public bool MoveNext()
            {
                // Increments first and then compares; with three values, index becomes 0 to 2
                // (true), then 3 (false).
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
                    // Reads through the typed indexer, so calling Current outside the range 0 to
                    // Count-1 throws.
                    RegistryValue rValue = owner[index];

                    return rValue;
                }
            }
            #endregion
        }
        #endregion
    }
}
