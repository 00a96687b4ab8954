/*
 * Builds OData request paths fluently: the self-referencing type parameter T lets each chaining
 * method change this one instance and return it as the derived type. Callers pick a key with
 * Single, an action with Count or Delta, and options with Select, AddParameter and Expansions,
 * then call Build. Build emits the name, action, key and options in that order. The top flag
 * chooses between URL query form and the nested form used inside an expansion.
 */
using System.Collections.Generic;
using System.Linq;
using Integration.Services.Api.Helpers;

namespace Integration.Services.Api
{
    public abstract class OQuery<T, U> where T : OQuery<T, U>
    {
        protected OQuery()
        {
            Parameters = new Dictionary<ODataParameter, string>();
            Expansions = new List<string>();
        }

        protected string ObjectName { get; set; }

        protected string Name { get; set; }

        protected string DeltaParameterValue { get; set; }

        protected ODataAction Action { get; set; }

        protected string ActionValue { get; set; }

        public List<string> Expansions { get; set; }

        protected readonly Dictionary<ODataParameter, string> Parameters;

        protected readonly Dictionary<ODataParameter, string> BatchParameters;

        public virtual T Single(string name)
        {
            // Build uses ObjectName only when top is true, appending it as (name); nested builds
            // leave it out.
            ObjectName = name;
            return (T)this;
        }

        public virtual T Count()
        {
            // Action holds one value, so Count and Delta replace each other and the last call
            // decides the path suffix.
            Action = ODataAction.Count;
            return (T)this;
        }

        public virtual T Delta(string deltaValue)
        {
            Action = ODataAction.Delta;
            DeltaParameterValue = deltaValue;
            return (T)this;
        }

        public virtual T Select(params U[] select)
        {
            // Values are turned into text with ToString and joined by commas, e.g. A and B store
            // "A,B"; an empty array stores an empty string.
            Parameter(ODataParameter.Select, string.Join(",", select.Select(x => x.ToString())));
            return (T) this;
        }

        /// <summary>
        /// Selects fields given by name, e.g. "Rules".
        /// </summary>
        public virtual T Select(string select)
        {
            Parameter(ODataParameter.Select, select);
            return (T) this;
        }

        public virtual UT Select<UT>(params U[] select) where UT : OQuery<T, U>
        {
            Parameter(ODataParameter.Select, string.Join(",", select.Select(x => x.ToString())));
            return (UT)this;
        }

        public virtual T AddParameter(ODataParameter parameter, string value)
        {
            Parameter(parameter, value);
            return (T) this;
        }

        /// <summary>
        /// Runs whenTrue when condition holds, otherwise whenFalse if given; both work on this
        /// same instance, so their return values are ignored.
        /// </summary>
        public T If(bool condition, System.Func<T, T> whenTrue, System.Func<T, T> whenFalse = null)
        {
            if (condition == true)
            {
                whenTrue((T)this);
            }
            else if (whenFalse != null)
            {
                whenFalse((T)this);
            }

            return (T)this;
        }

        public void Parameter(ODataParameter parameter, string value)
        {
            // Setting a key that is already present overwrites it, so the latest call wins:
            // Select("Name") then Select("Name,Rules") leaves only "Name,Rules".
            if (Parameters.ContainsKey(parameter))
            {
                Parameters[parameter] = value;
            }
            else
            {
                Parameters.Add(parameter, value);
            }
        }

        public virtual string Build(bool top = false)
        {
            // building object
            var builder = Name;

            if (this.Action == ODataAction.Count)
            {
                builder = string.Format("{0}/{1}", builder, this.Action.ToDescription());
            }

            // building object
            if (Action == ODataAction.Delta)
            {
                // Appends "/", the action's description and the delta value in parentheses; this
                // comes before the key step, so any key follows the delta part.
                builder = string.Format("{0}/{1}({2})", builder, this.Action.ToDescription(), DeltaParameterValue);
            }

            // build object selection
            if (ObjectName != null && top)
            {
                builder = builder + "(" + ObjectName + ")";
            }

            // build parameters
            var parms = string.Empty;
            if (Parameters.Count > 0)
            {
                var parameters = Parameters.Select(parameter => parameter.Key.ToDescription() + "=" + parameter.Value)
                    .ToList();
                // Top level joins options with "&" as in a URL query; nested builds use ";" as
                // OData expects inside parentheses.
                parms = string.Join(top ? "&" : ";", parameters);
            }

            // build exansions
            var expansions = string.Empty;
            if (Expansions.Any())
            {
                expansions = "$expand=" + string.Join(",", Expansions);
            }

            // build the full path
            var built = string.Join(top ? "&" : ";", new[] {parms, expansions}.Where(x => !string.IsNullOrEmpty(x)));
            if (built == string.Empty)
            {
                return builder;
            }

            // Example: Name "Cubes", key "c1", one parameter described as D with value "Name",
            // expansion "Views": top gives "Cubes(c1)?D=Name&$expand=Views", nested gives
            // "Cubes(D=Name;$expand=Views)".
            return builder + (top ? "?" + built : "(" + built + ")");
        }
    }
}
