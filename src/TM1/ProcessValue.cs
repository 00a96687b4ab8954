/*
 * Writes a parsed node's value into the target's mapped property through SetData, converting it
 * for bool targets; nodes with a blank mapped property write nothing.
 */
using System;
using RalroRex.Common;
using RalroRex;

namespace TM1
{
    public class ProcessValue : ICodeNodeProcess
    {
        /// <summary>
        /// Defaults to true, in which case even an empty or null value is written as it stands.
        /// </summary>
        private bool OverwriteValue = true;
        /// <summary>
        /// Warnings are written only when this is set.
        /// </summary>
        private IQDLogger _logger;

        public ProcessValue(bool OverwriteIfNullEmpty = true, IQDLogger pLogger = null)
        {
            OverwriteValue = OverwriteIfNullEmpty;
            _logger = pLogger;
        }

        public void ProcessNode(CodeNode Node, xObject Target)
        {
            // If MappedProperty is an object(Value doesnt exist), no need to process anything. Default values should be processed here.
            if (!string.IsNullOrWhiteSpace(Node.MappedProperty))
            {
                var val = (object)null;
                if (Node.TargetDataType == typeof(bool))
                {
                    int nVal;
                    // Bool values must be the integers 0 or 1: "1" gives true and "0" gives false,
                    // while "2" or "yes" is logged when a logger exists and leaves val null.
                    if (int.TryParse(Node.Value, out nVal))
                    {
                        if (nVal == 0 || nVal == 1)
                            val = Convert.ToBoolean(nVal);
                        else
                            if(_logger != null)
                            _logger.Warn($"Interpretation error for code {Node.Code} with value {Node.Value} of target type {Node.TargetDataType.ToString()} for object {Target.LogicalName} name {Target.Name}. Not a Boolean value");
                    }
                    else
                        if (_logger != null)
                        _logger.Warn($"Interpretation error for code {Node.Code} with value {Node.Value} of target type {Node.TargetDataType.ToString()} for object {Target.LogicalName} name {Target.Name}. Not a valid numeric value");

                }
                else
                {
                    // When OverwriteValue is false, empty non-bool values are written as null.
                    if (OverwriteValue || !string.IsNullOrEmpty(Node.Value))
                        val = Node.Value;
                }

                // Called even when val stayed null, so a rejected bool passes null to SetData.
                Target.SetData(Node.MappedProperty, val, Node.TargetDataType);
            }
        }
    }
}
