/*
 * Reads the properties of a remote object into a name-to-value dictionary. It first calls
 * getPropertyNames through ValueHelper. For each returned name it then calls getPropertyValueAny
 * with that name as a single String parameter at order 0, so each property costs one blocking
 * round trip.
 */
using System;
using System.Collections.Generic;
using Essbase.Clients.Models;

namespace Essbase.Clients.Helpers
{
    public class PropertyHelper
    {
        private readonly ValueHelper _valueHelper;

        public PropertyHelper(ValueHelper valueHelper)
        {
            _valueHelper = valueHelper;
        }
        
        public Dictionary<string, string> GetPropertyValuePairs(Guid sessionId, Guid objectId)
        {
            var returnDictionary = new Dictionary<string, string>();
            
            // A failure here, or a reply whose Value is not enumerable, sits outside the try and
            // reaches the caller.
            var propertyNames = _valueHelper.CallMethod(sessionId, objectId, "getPropertyNames");
            var names = propertyNames.GetValueAsArray<string>();
            foreach (var name in names)
            {
                try
                {
                    var method = new EssbaseMethod()
                    {
                        MethodName = "getPropertyValueAny",
                        MethodParameters = new List<EssbaseMethodParameter>()
                        {
                            new EssbaseMethodParameter()
                            {
                                Order = 0,
                                ParameterValue = name,
                                Type = "String"
                            }
                        }
                    };
                    // A name is left out if its call fails, if Value is not a string (the cast
                    // throws), or if it repeats an earlier name (Add throws). For names a, b, a,
                    // only the first value of a is kept. A null Value is stored as null.
                    var val = _valueHelper.GetMethodValue(sessionId, objectId, method);

                    string retVal = (string)val.Value;
                    returnDictionary.Add(name, retVal);
                }
                catch (Exception e)
                {
                    // skip
                }
            }
            
            return returnDictionary;
        }
    }
}
