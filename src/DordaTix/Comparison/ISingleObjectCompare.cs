/*
 * Contract for comparing a single object: one member loads an object by name from authentication
 * details, the other compares by id against a model and a profile.
 */
using Integration.Services.Api;
using Fenletia.Connections;
using System;
using TM1;
using ComparisonResult = DordaTix.Comparison.TM1Compare.ComparisonResult;
using RalroRex;

namespace DordaTix.Comparison
{
    public interface ISingleObjectCompare
    {
        ComparisonResult Compare(Guid id, Model model, IPersistance db, string Profile);
        /// <summary>
        /// When omitted, settings and connection default to null.
        /// </summary>
        xObject LoadObject(AuthenticationDetails details, string objectName, string[] settings = null, Connection connection = null);
    }
}
