namespace Integration.Services.Api.Processes
{
    /// <summary>
    /// Variable definition of a process; StartByte and EndByte give the byte span of the variable's
    /// data within the source table.
    /// </summary>
    public class ProcessVariable : OData
    {
        /// <summary>
        /// This property indicates the name of the variable.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// This property indicates the variable type. Supported variable values are Numeric or String.
        /// </summary>
        public ProcessVariableType Type { get; set; }

        /// <summary>
        /// This property indicates the position where the variable is found within the process.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// This property indicates the START-BYTE in the table where the variable data is.
        /// </summary>
        public int StartByte { get; set; }

        /// <summary>
        /// This property indicates the END-BYTE in the table where the variable data is.
        /// </summary>
        public int EndByte { get; set; }
    }
}
