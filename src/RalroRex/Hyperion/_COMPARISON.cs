using System;
using System.Collections.Generic;

namespace RalroRex.Hyperion
{
	// data structures used to return comparison results

	//this structure stores the results of a single property, as a couple of xObjects
	public struct ObjComparisonTuple {

		/// <summary>
		/// Null means the property is absent in the baseline version.
		/// </summary>
		public xObject Baseline;
		public xObject Revised;
		public ComparisonStatus ResultStatus;

		/// <summary>
		/// The four null/non-null cases are disjoint, so exactly one branch sets ResultStatus. As a
		/// struct, this only updates the copy it is called on, so a copy read from a dictionary
		/// must be written back.
		/// </summary>
		public void Compare() {
			if (Baseline == null && Revised == null) // should only ever occur for a propery of an added / omitted object
				ResultStatus = ComparisonStatus.Undefined;
			if (Baseline != null && Revised == null)
				ResultStatus = ComparisonStatus.Omitted;
			if (Baseline == null && Revised != null)
				ResultStatus = ComparisonStatus.Added;
			if (Baseline != null && Revised != null) {
				// Equality is judged only by HashValue, so two values with the same hash count as
				// Equal even if their contents differ.
				if (Baseline.HashValue != Revised.HashValue)
					ResultStatus = ComparisonStatus.Changed;
				else
					ResultStatus = ComparisonStatus.Equal;
			}

		}
	}

	public struct ComparisonResult {    
		public bool AreEqual;
		/// <summary>
		/// xObject identifying the instance in the two versions, with the status of the comparison
		/// </summary>
		public xComparisonResult Properties;
		/// <summary>
		/// comparison lineage info, children of the parent object being compared
		/// </summary>
		public Dictionary<string, List<ComparisonResult>> Children; //Type name and results - done this way so if child type is different or none we know
		/// <summary>
		/// map of property names and values that differ between the two versions of the "parent" object, organization and name in tuple
		/// </summary>
		public Dictionary<string,Dictionary<string, ObjComparisonTuple>> Differences;
	}

	//status of the comparison of the instance ob objects 
	public enum ComparisonStatus {
		Added,
		Omitted,
		Changed,
		Equal,
		Undefined,
		NotApplicable
	}
}
