/*
 * Stores an append-only sequence in pages, each a separate list preallocated for 80,000 items and
 * kept in a dictionary by page index. Add fills the current page and opens the next one when it is
 * full. Enumeration walks pages 0 through the current index in order.
 */
using System.Collections;
using System.Collections.Generic;

namespace FileReader
{
    public class PagedList<T> : IEnumerable<T>
    {
        private const int MaxItemsPerPage = 80_000;

        private Dictionary<int, List<T>> _pagedList;
        private List<T> CurrentList;
        private int CurrentPageIndex = 0;
        private int CurrentListItemCount = 0;

        /// <summary>
        /// A long, so Count can pass the int range across many pages.
        /// </summary>
        private long _totalCount = 0;

        public PagedList() 
        {
            _pagedList = new Dictionary<int, List<T>>();
            CurrentList = new List<T>(MaxItemsPerPage);
            _pagedList[0] = CurrentList;
        }

        public long Count => _totalCount;

        public void Add(T item)
        {
            // For example, the 80,001st item finds the count at 80,000, so it starts page 1 and
            // the count becomes 1.
            if (CurrentListItemCount < MaxItemsPerPage && CurrentListItemCount >= 0)
            {
                CurrentList.Add(item);
                CurrentListItemCount++;
            }
            else
            {
                CurrentListItemCount = 0;

                _pagedList[CurrentPageIndex] = CurrentList;
                CurrentList = new List<T>(MaxItemsPerPage);
                _pagedList[CurrentPageIndex + 1] = CurrentList;

                CurrentPageIndex++;

                CurrentList.Add(item);
                CurrentListItemCount++;
            }

            _totalCount++;
        }


        public IEnumerable<T> GetElements()
        {
            // Pages are added with consecutive keys from 0, so every index up to CurrentPageIndex
            // exists.
            for (int i = 0; i <= CurrentPageIndex; i++)
            {
                foreach (T element in _pagedList[i])
                    yield return element;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return GetElements().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
