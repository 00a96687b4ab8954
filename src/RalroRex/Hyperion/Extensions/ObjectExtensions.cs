using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RalroRex.Hyperion.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Returns a custom Attribute from it's name property
        /// </summary>
        public static T GetAttributeFrom<T>(this object instance, string propertyName)
            where T : Attribute
        {
            var attrType = typeof(T);
            var property = instance.GetType().GetProperty(propertyName);
            // Throws if the property is missing or carries no attribute of type T, because First
            // has no fallback.
            return (T)property.GetCustomAttributes(attrType, false).First();
        }

        /// <summary>
        /// Returns the value of a properfty on a class from the property name
        /// </summary>
        public static object GetPropValue(this object instance, string propName)
        {
            // Public instance properties only; an unknown name throws NullReferenceException
            // rather than returning null.
            return instance.GetType().GetProperty(propName).GetValue(instance, null);
        }

        /// <summary>
        /// Returns true if an objec has a property with the name provided
        /// </summary>
        public static bool HasProperty(this object obj, string propertyName)
        {
            // We can also check the propertyName here if required
            return obj.GetType().GetProperty(propertyName) != null;
        }

        /// <summary>
        /// Returns true if an objec has a property with the name provided
        /// </summary>
        public static bool HasProperty(this object obj, string propertyName, BindingFlags bindingFlags)
        {
            return obj.GetType().GetProperty(propertyName, bindingFlags) != null;
        }

        /// <summary>
        /// Returns a property from the name in the object
        /// </summary>
        public static object GetProperty(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName).GetValue(obj);
        }

        /// <summary>
        /// Returns a property from the name in the object
        /// </summary>
        public static object GetProperty(this object obj, string propertyName, BindingFlags bindingFlags)
        {
            return obj.GetType().GetProperty(propertyName, bindingFlags).GetValue(obj);
        }

        /// <summary>
        /// Returns a property from the name in the object
        /// </summary>
        public static T GetProperty<T>(this object obj, string propertyName)
        {
            return (T)obj.GetType().GetProperty(propertyName).GetValue(obj);
        }

        /// <summary>
        /// Returns a property from the name in the object
        /// </summary>
        public static T GetProperty<T>(this object obj, string propertyName, BindingFlags bindingFlags)
        {
            return (T)obj.GetType().GetProperty(propertyName, bindingFlags).GetValue(obj);
        }

        /// <summary>
        /// Sets the value of a property to the value provided
        /// </summary>
        public static void SetProperty(this object obj, string propertyName, object value)
        {
            try
            {
                var property = obj.GetType().GetProperty(propertyName);
                // We can also check for a property setter here if required
                property.SetValue(obj, Convert.ChangeType(value, property.PropertyType), null);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Adds a series of values to an enumerable property
        /// </summary>
        public static void AddToEnumerableProperty<T>(this object obj, string propertyName, IEnumerable<T> valuesToAdd)
        {
            try
            {
                var property = obj.GetType().GetProperty(propertyName);
                IEnumerable<T> propertyValues = (IEnumerable<T>)GetPropValue(obj, propertyName);
                // Concat yields a lazy sequence, so the property must accept an IEnumerable<T>,
                // and the values are read when it is enumerated.
                property.SetValue(obj, propertyValues.Concat(valuesToAdd), null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Invokes a generic function on an instance of an object with the calling object,containing class , calling method and type definition as
        /// string names, this is used to enable invoking class methods from an xml file format
        /// </summary>
        public static T InvokeGenericMethodWithReflection<T>(this object objectInvokedOn,string objectContainingTargetMethod,string genericMethodBeingInvoked, string typeUsedByGenericMethod,params object[] parameters)
        {
            // Type names are resolved through TypesFactory, which lets method names and types come
            // from strings stored in xml.
            Type type = TypesFactory.ResolveType(typeUsedByGenericMethod);
            MethodInfo genericMethod = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods().
                First(x => x.Name.Equals(genericMethodBeingInvoked) && x.IsGenericMethod);
            MethodInfo concreteMethod = genericMethod.MakeGenericMethod(type);
            // For a static method, objectInvokedOn may be null; the result is cast, so a wrong T
            // throws InvalidCastException.
            return (T)concreteMethod.Invoke(objectInvokedOn, parameters);
        }

        /// <summary>
        /// Invokes a generic function on an instance of an object with the calling object,containing class , calling method and type definition as
        /// string names, this is used to enable invoking class methods from an xml file format
        /// </summary>
        public static T InvokeGenericMethodWithReflection<T>(object objectInvokedOn,string objectContainingTargetMethod,string genericMethodBeingInvoked, string typeUsedByGenericMethod,object[] parameters,BindingFlags bindingFlags)
        {
            Type type = TypesFactory.ResolveType(typeUsedByGenericMethod);
            MethodInfo genericMethod = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods(bindingFlags).
                First(x => x.Name.Equals(genericMethodBeingInvoked) && x.IsGenericMethod);
            MethodInfo concreteMethod = genericMethod.MakeGenericMethod(type);
            return (T)concreteMethod.Invoke(objectInvokedOn, parameters);
        }

        public static T InvokeMethodWithReflection<T>(this object objectInvokedOn, string objectContainingTargetMethod, string methodBeingInvoked, params object[] parameters)
        {
            // Only non-generic methods are matched, and overloads are not told apart by their
            // parameters.
            MethodInfo method_ = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods().
                First(x => x.Name.Equals(methodBeingInvoked) && !x.IsGenericMethod);
            return (T)method_.Invoke(objectInvokedOn, parameters);
        }

        public static T InvokeMethodWithReflection<T>(object objectInvokedOn, string objectContainingTargetMethod, string methodBeingInvoked, object[] parameters, BindingFlags bindingFlags)
        {
            MethodInfo method_ = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods(bindingFlags).
                First(x => x.Name.Equals(methodBeingInvoked) && !x.IsGenericMethod);
            return (T)method_.Invoke(objectInvokedOn, parameters);
        }
    }
}
