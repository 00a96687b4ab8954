/*
 * Turns a tree of XML-deserialized objects into the model's flat form. Flatten walks each property
 * marked with FlattenXml, Process follows its dotted path to the child objects, and AddObject
 * flattens each child recursively before registering it with a relationship. A shared stack of
 * name parts carries the path from the root: each child pushes its own part and any list index
 * while it is flattened and pops them afterwards, and its UniqueName is built from that stack.
 * Relationship types are found by name and created through reflection from this assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using RalroRex.Common;
using RalroRex.Extensions;
using RalroRex.Hyperion;
using RalroRex.Hyperion.Extensions;

namespace RalroRex
{
    public abstract class IXmlObject : xObject
    {
        public override string UniqueName
        {
            get
            {
                return ValueString();
            }
            set
            {
                SetData("UniqueName", value);
            }
        }

        public int Order
        {
            get
            {
                return ValueInt();
            }
            set
            {
                SetData("Order", value);
            }
        }

        /// <summary>
        /// Only nested calls pass a context, so a root call leaves UniqueName and Name as they are.
        /// A property marked Skip is expanded into its marked sub-properties as dotted paths
        /// through GetPropertyReference; any other marked property is processed under its own name.
        /// </summary>
        public void Flatten(Stack<string> currentContext = null, int? currentCount = null)
        {
            if (currentContext != null)
            {
                UniqueName = EPM.GenerationContectHelper.GetUniqueName(currentContext);
                // Name falls back to the unique name, so a child with no name of its own still
                // gets one.
                if (string.IsNullOrEmpty(Name))
                {
                    Name = UniqueName;
                }
            }

            // Children push their name parts and indexes onto the stack, so a call without one
            // starts them on an empty stack.
            currentContext = currentContext ?? new Stack<string>();

            // IsDefined is called with inherit false, so only properties whose own declaration
            // carries FlattenXml are walked.
            var properties = GetType().GetProperties().Where(prop => prop.IsDefined(typeof(FlattenXmlAttribute), false));

            foreach (var prop in properties)
            {
                
                FlattenXmlAttribute attribute = (FlattenXmlAttribute)prop.GetCustomAttributes(typeof(FlattenXmlAttribute), true)[0];
                if (attribute.Skip)
                {
                    var propList = GetPropertyReference(prop, prop.Name).ToList();
                    propList.ForEach(x => Process(x.Item1, x.Item2, currentContext));
                }
                else
                {
                    Process(prop.Name, attribute, currentContext);
                }
            }
        }

        /// <summary>
        /// Reads propertyName from each item of list and yields one flat sequence: a List&lt;&gt;
        /// value is spread into its items, and any other value is yielded itself. Example: two
        /// items whose property holds lists of three and one items yield four values.
        /// </summary>
        public IEnumerable<object> ProcessList(object list, string propertyName)
        {
            foreach (object p in (list as IList))
            {
                var propertyValue = p.GetType().GetProperty(propertyName).GetValue(p, null);
                if (propertyValue.GetType().IsGenericType &&
                    propertyValue.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    foreach (var a in (propertyValue as IList))
                    {
                        yield return a;
                    }
                }
                else
                {
                    yield return propertyValue;
                }
            }
        }
        
        /// <summary>
        /// propertyPath is dotted and starts from this object, and each segment reads a property by
        /// reflection. Once the value is a list, later segments map over all of its items through
        /// ProcessList, so a path A.B.C collects every C across all the B items. A null at any step
        /// ends the call with nothing added.
        /// </summary>
        public void Process(string propertyPath, FlattenXmlAttribute attribute, Stack<string> currentContext, int? currentCount = null)
        {
            var values = propertyPath.Split('.');
            object value = this;
            foreach (string val in values)
            {
                if (value.GetType().IsGenericType &&
                    value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    value = ProcessList(value, val).ToList();
                }
                else
                {
                    value = value.GetType().GetProperty(val).GetValue(value, null);
                }
                
                if (value == null) return;
            }
            
            // The relationship type name joins this object's type name with the child's type name,
            // not with the type that owns the last path segment. Example: a
            // CalculationManagerFormula whose Destination holds a Destination asks for
            // EPM.CalculationManagerFormulaDestination. CreateInstance returns null when no such
            // type exists.
            Assembly assembly = this.GetType().Assembly;
            if (value.GetType().IsGenericType &&
                value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var col = value as IEnumerable;
                foreach (object val in col)
                {
                    string typeName = "EPM." + GetType().Name + val.GetType().Name;
                    var relationship = assembly.CreateInstance(typeName);
                    if (relationship != null)
                    {
                        // With Index set, the count starts at 0 and is pushed as text. For
                        // example, three list items get name parts 0, 1 and 2 in turn.
                        if (attribute.Index)
                        {
                            if (!currentCount.HasValue)
                                currentCount = 0;
                            currentContext.Push(currentCount.ToString());
                        }
                        
                        // Each list item must be an IXmlObject, because this cast throws
                        // otherwise.
                        IXmlObject valObject = (IXmlObject) val;
                        AddObject(valObject, (xRelationship) relationship, attribute, currentContext, currentCount);
                        // An indexed item's count is popped and advanced after it is added.
                        if (currentCount.HasValue)
                        {
                            currentContext.Pop();
                            currentCount = currentCount + 1;
                        }
                    }
                    else
                    {
                        // An item with no matching relationship type is logged to a local file
                        // with a timestamp and skipped; the remaining items are still processed.
                        System.IO.File.AppendAllText(@"C:/Temp/EssbaseApiErrors.txt", System.DateTime.Now+" - Missing Relationship - "+typeName+"\n");
                    }
                }
            }
            else if (!(value is IXmlObject))
            {
                // A wrapper that is not an IXmlObject (such as a form's <displayOptions>) is not
                // linked itself: its marked properties are flattened in its place, as for Skip.
                foreach (var prop in value.GetType().GetProperties().Where(p => p.IsDefined(typeof(FlattenXmlAttribute), false)))
                {
                    var propAttribute = (FlattenXmlAttribute)prop.GetCustomAttributes(typeof(FlattenXmlAttribute), true)[0];
                    if (propAttribute.Skip)
                        GetPropertyReference(prop, propertyPath + "." + prop.Name).ToList().ForEach(x => Process(x.Item1, x.Item2, currentContext));
                    else
                        Process(propertyPath + "." + prop.Name, propAttribute, currentContext);
                }
            }
            else
            {
                // A single child is linked without a count, so it gets no index name part.
                string typeName = "EPM." + GetType().Name + value.GetType().Name;
                var relationship = assembly.CreateInstance(typeName);
                if (relationship != null)
                {
                    AddObject((IXmlObject)value, (xRelationship)relationship, attribute, currentContext);
                }
                else
                {
                    System.IO.File.AppendAllText(@"C:/Temp/EssbaseApiErrors.txt", System.DateTime.Now+" - Missing Relationship - "+typeName+"\n");
                }
            }
        }

        /// <summary>
        /// Registers the relationship after the child is flattened, so the child enters the model
        /// with its unique name (the model indexes objects by it). The child gets this object's
        /// Context, and any name part it contributes is pushed only for the child's own flattening
        /// and popped again afterwards, so siblings see the original context.
        /// </summary>
        private void AddObject(IXmlObject xObj, xRelationship relationship, FlattenXmlAttribute attribute, Stack<string> currentContext, int? currentCount = null)
        {
            
            string uniqueNamePart = attribute.GetUniqueNamePart(xObj);
            // With IgnoreImplicitContext the child starts from a fresh empty stack, so its unique
            // name holds only its own part, and the caller's stack is left untouched.
            if (attribute.IgnoreImplicitContext) currentContext = new Stack<string>();
            if (string.IsNullOrEmpty(uniqueNamePart))
            {
                xObj.Context = Context;
                xObj.Flatten(currentContext, currentCount);
            }
            else
            {
                currentContext.Push(uniqueNamePart);
                xObj.Context = Context;
                xObj.Flatten(currentContext, currentCount);
                currentContext.Pop();
            }
            // By this point the child's whole subtree has already been flattened and linked, so
            // parents are registered after their descendants.
            EPM.ObjectHelper.Add(this, relationship, xObj);
        }

        /// <summary>
        /// Lists the marked sub-properties of info as dotted paths from currentReference; for a
        /// List&lt;&gt; property, the element type's properties are used. Sub-properties marked
        /// Skip are expanded recursively instead of returned. Example: for A of a type whose marked
        /// properties are B and a Skip property C, where C's type marks D, it yields A.B and A.C.D.
        /// </summary>
        private IEnumerable<Tuple<string, FlattenXmlAttribute>> GetPropertyReference(PropertyInfo info, string currentReference = "")
        {
            IEnumerable<PropertyInfo> properties;
            
            if (info.PropertyType.IsGenericType &&
                info.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
                 properties = info.PropertyType.GetGenericArguments()[0].GetProperties().Where(prop => prop.IsDefined(typeof(FlattenXmlAttribute), false));
            else properties = info.PropertyType.GetProperties().Where(prop => prop.IsDefined(typeof(FlattenXmlAttribute), false));
            foreach (PropertyInfo prop in properties)
            {
                string referenceName = currentReference + "." + prop.Name;
                FlattenXmlAttribute attribute = (FlattenXmlAttribute)prop.GetCustomAttributes(typeof(FlattenXmlAttribute), true)[0];
                if (attribute.Skip)
                {
                    var propList = GetPropertyReference(prop, referenceName);
                    foreach (var p in propList)
                    {
                        yield return p;
                    }
                }
                else
                    yield return new Tuple<string, FlattenXmlAttribute>(referenceName, attribute);
            }
        }
    }
}
