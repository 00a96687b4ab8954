/*
 * Describes one quality rule: its text fields, category, severity, active flag and generation
 * date, with validation attributes limiting Name to 1 to 40 characters.
 */
using System;
using System.Collections.Generic;

using FileReader;

namespace DordaTix.Data_Model.QualityRules
{
    public class QualityRule
    {
		public QualityRule()
		{
		}

		[System.ComponentModel.DataAnnotations.Key]
		public Guid RuleID { get; set; }

		[System.ComponentModel.DataAnnotations.MaxLength(40)]
        [System.ComponentModel.DataAnnotations.MinLength(1)]
        public string Name { get; set; }
		public string Description { get; set; }
		public string Cause { get; set; }
		public string Recommendation { get; set; }
		public QRCategory Category { get; set; }
		public string Severity { get; set; }
		/// <summary>
		/// Clauses is private, so the rule's LogicalClause list can be reached only from inside
		/// this class.
		/// </summary>
		private IList<LogicalClause> Clauses {
			get;
			set;
		}
		public DateTime GenerateDate { get; set; }

        public bool Active { get; set; }
	}
}
