/*
 * Walks the cells of a cellset in row-major order, treating axis 0 as columns and axis 1 as rows.
 * Reset fills the hierarchy name lists and positions the cursor on the first cell and the first
 * column and row tuples. Each MoveNext call then advances one column, wrapping to the next row,
 * and refreshes Current, CurrentColumn and CurrentRow. A third axis, when present, supplies Title
 * and TitleMembers.
 */
namespace Integration.Services.Helpers
{
    using System.Collections.Generic;
    using System.Linq;

    using Integration.Services.Api.Cellset;
    using Integration.Services.Api.Members;

    using Member = Integration.Services.Api.Members.Member;

    public class CellsetHelper
    {
        private readonly Cellset _set;

        /// <summary>
        /// Column index into axis 0, while _y is the row index into axis 1.
        /// </summary>
        private int _x;

        private int _y;

        public readonly List<string> Col;

        public readonly List<string> Row;

        public readonly List<string> Title;

        public CellsetCell Current;

        public IEnumerable<Member> CurrentColumn;

        public IEnumerable<Member> CurrentRow;

        public IEnumerable<Member> TitleMembers;

        public CellsetHelper(Cellset set)
        {
            _set = set;

            Col = new List<string>();
            Row = new List<string>();
            Title = new List<string>();

            // Reset reads the first cell, so it only runs when the cellset has cells.
            if (Any())
            {
                Reset();
            }
        }

        public bool Any()
        {
            return _set.Cells.Any();
        }

        /// <summary>
        /// Reset clears Col, Row and Title and refills them with the hierarchy names.
        /// </summary>
        public void Reset()
        {
            // Puts the cursor back on the first cell, so MoveNext resumes from the start.
            _x = _y = 0;

            Col.Clear();
            Row.Clear();
            Title.Clear();

            foreach (var h in _set.Axes.ElementAt(0).Hierarchies)
            {
                Col.Add(h.Name);
            }

            foreach (var h in _set.Axes.ElementAt(1).Hierarchies)
            {
                Row.Add(h.Name);
            }

            if (_set.Axes.Count() == 3)
            {
                foreach (var h in _set.Axes.ElementAt(2).Hierarchies)
                {
                    Title.Add(h.Name);
                }

                // Only the first tuple of the third axis is exposed as TitleMembers.
                TitleMembers = _set.Axes.ElementAt(2).Tuples.ElementAt(0).Members;
            }

            CurrentColumn = _set.Axes.ElementAt(0).Tuples.ElementAt(0).Members;
            CurrentRow = _set.Axes.ElementAt(1).Tuples.ElementAt(0).Members;
            Current = _set.Cells.ElementAt(0);
        }

        public bool MoveNext()
        {
            if (!Any())
            {
                return false;
            }

            // True on the last column of the last row, so iteration stops there.
            if (_x == _set.Axes.ElementAt(0).Cardinality - 1 && _y == _set.Axes.ElementAt(1).Cardinality - 1)
            {
                return false;
            }

            if (_x == _set.Axes.ElementAt(0).Cardinality - 1)
            {
                _y++;
                _x = 0;
            }
            else
            {
                _x++;
            }

            // Row-major index: with 3 columns, x=1 and y=2 give 3*2+1 = 7.
            Current = _set.Cells.ElementAt(_set.Axes.ElementAt(0).Cardinality * _y + _x);
            CurrentColumn = _set.Axes.ElementAt(0).Tuples.ElementAt(_x).Members;
            CurrentRow = _set.Axes.ElementAt(1).Tuples.ElementAt(_y).Members;
            return true;
        }
    }
}
