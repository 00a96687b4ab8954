/*
 * Keeps comparison state: a persistence provider passed to the constructor, a fixed list of
 * allowed TM1 type names, and a public list of ComparePair groups.
 */
using System;
using System.Collections.Generic;
using RalroRex;

namespace DordaTix.Deployment.TM1.Comparison
{
    public partial class FileComparer : IComparer
    {
        private IPersistance _dbProvider;
        private List<string> _allowedTypes = new List<string> {"TM1.Cube", "TM1.Dimension", "TM1.Process", "TM1.Chore", "TM1.Rule", "TM1.Subset", "TM1.NativeView" };

        public List<List<ComparePair>> Result = new List<List<ComparePair>>();

        public FileComparer(IPersistance databaseProvider)
        {
            // Stored as given; a null provider is not rejected here.
            _dbProvider = databaseProvider;

        }
    }
}
