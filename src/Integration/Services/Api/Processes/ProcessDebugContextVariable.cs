namespace Integration.Services.Api.Processes
{
    /// <summary>
    /// Value is typed object because a process variable can hold either a number or a string, so
    /// callers must check its runtime type.
    /// </summary>
    public class ProcessDebugContextVariable : OData
    {
        /// <summary>
        /// This property indicates the variable name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// This property indicates the assigned value to a variable
        /// </summary>
        public object Value { get; set; }
    }
}
