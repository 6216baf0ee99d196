/*
 * Stores SearchResult objects in a CollectionBase with typed access by position, plus add, remove
 * and sort operations. There is no lookup by name, unlike the key and value collections.
 * Enumeration goes through a nested enumerator that steps an index over the list and reads each
 * item through the typed indexer. That enumerator has no version check, so it does not detect
 * changes made while a loop runs.
 */
using System;
using System.Collections;

namespace SmartReg
{
    /// <summary>
    /// Holds the results of the last search.
    /// </summary>
    public class SearchResultCollection : CollectionBase
    {
        public SearchResult this[int index]
        {
            get
            {
                return (SearchResult)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        #region Collection Specific Commands

        /// <summary>
        /// A null argument is ignored instead of being passed to the list.
        /// </summary>
        public void Remove(SearchResult itemToRemove)
        {
            if (itemToRemove != null)
            {
                List.Remove(itemToRemove);
            }
        }

        public void Add(SearchResult value)
        {
            List.Add(value);
        }
        #endregion

        public void Sort()
        {
            // InnerList.Sort requires every SearchResult to be comparable, or it throws.
            InnerList.Sort();
        }

        #region IEnumerator interface.
        /// <summary>
        /// Because this hides the base method with 'new', only a foreach over an expression typed
        /// SearchResultCollection uses this enumerator.
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            return new SearchResultEnumerator(this);
        }

        private class SearchResultEnumerator : IEnumerator
        {
            private SearchResultCollection owner;
            /// <summary>
            /// Starts before the first item, so the first MoveNext selects index 0.
            /// </summary>
            private int index = -1;

            public SearchResultEnumerator(SearchResultCollection searchResults)
            {
                owner = searchResults;
            }

            #region IEnumerator interface
            public bool MoveNext()
            {
                // With an empty collection, the first call moves index to 0 and returns false.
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
                    // Throws when index is outside the list, for example before the first
                    // MoveNext.
                    SearchResult sResult = owner[index];

                    return sResult;
                }
            }
            #endregion
        }
        #endregion
    }
}
