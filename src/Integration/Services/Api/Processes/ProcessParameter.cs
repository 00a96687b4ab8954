namespace Integration.Services.Api.Processes
{
    /// <summary>
    /// Parameter of a process; Value is kept as a string even when Type is Numeric, so numeric
    /// values must be parsed by the caller.
    /// </summary>
    public class ProcessParameter : OData
    {
        /// <summary>
        /// This property indicates the name of the parameter
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// This property indicates the process prompt
        /// </summary>
        public string Prompt { get; set; }

        /// <summary>
        /// This property indicates the value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// This property indicates the variable type. Supported values are Numeric and String.
        /// </summary>
        public ProcessVariableType Type { get; set; }
    }
}
