/*
 * Pairs a model Guid with a list of failure reason ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DordaTix.Data_Model.Objects
{
    public class GenerationModel
    {
        public GenerationModel(params int[] failureReasons)
        {
            // With no arguments params passes an empty array, and an explicit null also gives an
            // empty list; new GenerationModel(3, 7) gives [3, 7].
            FailureReasonIds = failureReasons == null ? new List<int>() : failureReasons.ToList();
        }

        public Guid ModelId {get;set;}

        public List<int> FailureReasonIds { get; set; }
    }
}
