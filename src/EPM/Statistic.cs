/*
 * Keeps a database statistics snapshot as string-keyed entries in the inherited xObject data
 * store, one key per property. Setters hand each value to SetData under the property's own name,
 * and getters read it back by the same key. Counts, sizes and memory totals go through the
 * inherited ValueInt. The two densities and the compression ratio go through the private
 * ValueDouble, which parses the stored string itself. No call order is needed beyond writing a key
 * before its value is read.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    /// <summary>
    /// Database statistics snapshot, compared between servers but left out of search.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = false)]
    public class Statistic : xObject
    {
        /// <summary>
        /// Overridden so the key is read from and written to the base data store under
        /// "UniqueName".
        /// </summary>
        public override string UniqueName { get { return base.ValueString("UniqueName"); } set { base.SetData("UniqueName", value); } }
        /// <summary>
        /// The getter reads through ValueInt, so a stored fraction comes back as a whole number
        /// even though the property type is double.
        /// </summary>
        public double MaximumMemoryNonCompressedBlocks { get { return this.ValueInt("MaximumMemoryNonCompressedBlocks"); } set { this.SetData("MaximumMemoryNonCompressedBlocks", value); } }
        /// <summary>
        /// Each key string is the exact name the value is stored under, and each key matches its
        /// property name. Changing a key literal means values already stored under the old key are
        /// no longer read back.
        /// </summary>
        public double IndexPageSize { get { return this.ValueInt("IndexPageSize"); } set { this.SetData("IndexPageSize", value); } }
        public double IndexCacheSize { get { return this.ValueInt("IndexCacheSize"); } set { this.SetData("IndexCacheSize", value); } }
        public int CountOfUsersConnected { get { return this.ValueInt("CountOfUsersConnected"); } set { this.SetData("CountOfUsersConnected", value); } }
        public int CountOfLocks { get { return this.ValueInt("CountOfLocks"); } set { this.SetData("CountOfLocks", value); } }
        public int CountOfDimensions { get { return this.ValueInt("CountOfDimensions"); } set { this.SetData("CountOfDimensions", value); } }
        public int ElapsedCubeTime { get { return this.ValueInt("ElapsedCubeTime"); } set { this.SetData("ElapsedCubeTime", value); } }
        public double DataCacheSize { get { return this.ValueInt("DataCacheSize"); } set { this.SetData("DataCacheSize", value); } }
        public double DeclaredBlockSize { get { return this.ValueInt("DeclaredBlockSize"); } set { this.SetData("DeclaredBlockSize", value); } }
        public double ActualBlockSize { get { return this.ValueInt("ActualBlockSize"); } set { this.SetData("ActualBlockSize", value); } }
        public int DeclaredMaximumBlocks { get { return this.ValueInt("DeclaredMaximumBlocks"); } set { this.SetData("DeclaredMaximumBlocks", value); } }
        public int ActualMaximumBlocks { get { return this.ValueInt("ActualMaximumBlocks"); } set { this.SetData("ActualMaximumBlocks", value); } }
        public int NonMissingLeafBlocks { get { return this.ValueInt("NonMissingLeafBlocks"); } set { this.SetData("NonMissingLeafBlocks", value); } }
        /// <summary>
        /// Declared as double while PagedInBlocks is int; both are read through ValueInt.
        /// </summary>
        public double PagedOutBlocks { get { return this.ValueInt("PagedOutBlocks"); } set { this.SetData("PagedOutBlocks", value); } }
        public int PagedInBlocks { get { return this.ValueInt("PagedInBlocks"); } set { this.SetData("PagedInBlocks", value); } }
        public int TotalBlocks { get { return this.ValueInt("TotalBlocks"); } set { this.SetData("TotalBlocks", value); } }
        /// <summary>
        /// The non-exclusive lock count is typed double and the exclusive lock count is typed int.
        /// Both go through ValueInt, so they share its parsing and differ only in the returned
        /// type.
        /// </summary>
        public double NonExclusiveLockCount { get { return this.ValueInt("NonExclusiveLockCount"); } set { this.SetData("NonExclusiveLockCount", value); } }
        public int ExclusiveLockCount { get { return this.ValueInt("ExclusiveLockCount"); } set { this.SetData("ExclusiveLockCount", value); } }
        public double TotalMemoryForPagedInBlocks { get { return this.ValueInt("TotalMemoryForPagedInBlocks"); } set { this.SetData("TotalMemoryForPagedInBlocks", value); } }
        public double TotalMemoryForAllBlocks { get { return this.ValueInt("TotalMemoryForAllBlocks"); } set { this.SetData("TotalMemoryForAllBlocks", value); } }
        public double TotalMemoryForIndex { get { return this.ValueInt("TotalMemoryForIndex"); } set { this.SetData("TotalMemoryForIndex", value); } }
        public int CountOfNonMissingNonLeafBlocks { get { return this.ValueInt("CountOfNonMissingNonLeafBlocks"); } set { this.SetData("CountOfNonMissingNonLeafBlocks", value); } }
        /// <summary>
        /// Densities and ratios are read back as double, so a value such as 0.35 keeps its fraction.
        /// </summary>
        public double BlockDensity { get { return this.ValueDouble("BlockDensity"); } set { this.SetData("BlockDensity", value); } }
        /// <summary>
        /// SparseDensity uses the same ValueDouble path as BlockDensity. It and CompressionRatio
        /// are the only other getters that do not go through ValueInt.
        /// </summary>
        public double SparseDensity { get { return this.ValueDouble("SparseDensity"); } set { this.SetData("SparseDensity", value); } }
        public double CompressionRatio { get { return this.ValueDouble("CompressionRatio"); } set { this.SetData("CompressionRatio", value); } }
        public int CountOfInMemoryCompressedBlocks { get { return this.ValueInt("CountOfInMemoryCompressedBlocks"); } set { this.SetData("CountOfInMemoryCompressedBlocks", value); } }
        public double TotalMemoryForInMemoryCompressedBlocks { get { return this.ValueInt("TotalMemoryForInMemoryCompressedBlocks"); } set { this.SetData("TotalMemoryForInMemoryCompressedBlocks", value); } }
        public double DataFileCacheSize { get { return this.ValueInt("DataFileCacheSize"); } set { this.SetData("DataFileCacheSize", value); } }

        /// <summary>
        /// Parses the stored string for a key as a double, independent of the machine's regional
        /// settings. It returns 0 when the string is null, empty or not a number.
        /// </summary>
        private double ValueDouble(string key)
        {
            double result;
            // InvariantCulture makes the point the decimal separator, so "0.35" reads as 0.35 on
            // any locale while "0,35" fails. Float allows surrounding whitespace, a leading sign
            // and an exponent, so " -3.5e-1" gives -0.35. It rejects thousands separators, so
            // "1,200.5" fails.
            double.TryParse(base.ValueString(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
            // The result of TryParse is not checked. On failure it leaves result at 0, so a bad or
            // missing entry reads as 0 instead of throwing.
            return result;
        }
    }
}
