/*
 * Reflection helpers that read, write and test public properties by name, and that call methods by
 * name on types resolved through TypesFactory.ResolveType. The getters do not check for a missing
 * property: GetProperty returns null for an unknown name, and the next call throws
 * NullReferenceException, so HasProperty is the check to make first. The Invoke helpers take the
 * first method whose name matches, separating only generic from non-generic, so overloads sharing
 * a name are not told apart by their parameters.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace RalroRex.Extensions
{
public static class ObjectExtensions
{
    public static T GetAttributeFrom<T>(this object instance, string propertyName) where T : Attribute
    {
        var attrType = typeof(T);
        var property = instance.GetType().GetProperty(propertyName);
        // First throws InvalidOperationException when the property carries no attribute of type T.
        return (T)property.GetCustomAttributes(attrType, false).First();
    }

    public static object GetPropValue(this object instance, string propName)
    {
        // Same result as the GetProperty(string) overload below; a null index array reads a
        // non-indexed property.
        return instance.GetType().GetProperty(propName).GetValue(instance, null);
    }
    public static bool HasProperty(this object obj, string propertyName)
    {
        return obj.GetType().GetProperty(propertyName) != null;
    }

    public static bool HasProperty(this object obj, string propertyName, BindingFlags bindingFlags)
    {
        return obj.GetType().GetProperty(propertyName, bindingFlags) != null;
    }

    public static object GetProperty(this object obj, string propertyName)
    {
        return obj.GetType().GetProperty(propertyName).GetValue(obj);
    }

    public static object GetProperty(this object obj, string propertyName, BindingFlags bindingFlags)
    {
        return obj.GetType().GetProperty(propertyName, bindingFlags).GetValue(obj);
    }

    public static T GetProperty<T>(this object obj, string propertyName)
    {
        // For value types the cast is an unboxing, so T must match the property type exactly. For
        // example, an int property read as long throws InvalidCastException.
        return (T)obj.GetType().GetProperty(propertyName).GetValue(obj);
    }

    public static T GetProperty<T>(this object obj, string propertyName, BindingFlags bindingFlags)
    {
        return (T)obj.GetType().GetProperty(propertyName, bindingFlags).GetValue(obj);
    }

    public static void SetProperty(this object obj, string propertyName, object value)
    {
        try
        {
            var prop = obj.GetType().GetProperty(propertyName);
            // Convert.ChangeType lets a string such as "42" be stored in an int property. The
            // value must implement IConvertible, and a null value is accepted only for
            // reference-type properties.
            prop.SetValue(obj, Convert.ChangeType(value, prop.PropertyType), null);
        }
        catch (Exception)
        {
            
            throw;
        }
    }

    public static void AddToEnumerableProperty<T>(this object obj, string propertyName, IEnumerable<T> valuesToAdd)
    {
        try
        {
            var prop = obj.GetType().GetProperty(propertyName);
            var _existing = (IEnumerable<T>)obj.GetPropValue(propertyName);

            // Concat returns a lazy sequence over the old value and valuesToAdd, so the property's
            // type must accept an IEnumerable<T>. A List<T>-typed property makes SetValue throw.
            // Later changes to either source appear when the result is enumerated, and a null
            // existing value makes Concat throw.
            prop.SetValue(obj, _existing.Concat(valuesToAdd), null);
        }
        catch (Exception)
        {

            throw;
        }
    }

    /// <summary>
    /// Invokes a method that is genericised using reflection.
    /// </summary>
    /// <typeparam name="T">The return type of the object we want back</typeparam>
    /// <param name="objectInvokedOn">The object upon which the specified method will be invoked</param>
    /// <param name="objectContainingTargetMethod">The name of the type that declares the method we want to invoke.</param>
    /// <param name="genericMethodBeingInvoked">The name of the generic method we want to invoke.</param>
    /// <param name="typeUsedByGenericMethod">The type signature in which the invoked method is Generic on.</param>
    /// <param name="parameters">The parameters being passed into the method we are invoking.</param>
    /// <returns>An object which represents the result of the type T.</returns>
    public static T InvokeGenericMethodWithReflection<T>(object objectInvokedOn, string objectContainingTargetMethod, string genericMethodBeingInvoked, string typeUsedByGenericMethod, object[] parameters)
    {
        Type _sType = TypesFactory.ResolveType(typeUsedByGenericMethod);

        MethodInfo _method = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods().First(x => x.Name.Equals(genericMethodBeingInvoked) && x.IsGenericMethod);
        // The generic method is closed over the resolved type before it is called. Example: a
        // method declared as M<T> becomes M<X> when typeUsedByGenericMethod resolves to X.
        MethodInfo _generic = _method.MakeGenericMethod(_sType);
        // objectInvokedOn is ignored for static methods, and parameters must match the chosen
        // method in count and type. Exceptions thrown by the target arrive wrapped in
        // TargetInvocationException.
        return (T)_generic.Invoke(objectInvokedOn, parameters);
    }

    public static T InvokeGenericMethodWithReflection<T>(object objectInvokedOn, string objectContainingTargetMethod, string genericMethodBeingInvoked, string typeUsedByGenericMethod, object[] parameters, BindingFlags bindingFlags)
    {
        Type _sType = TypesFactory.ResolveType(typeUsedByGenericMethod);

        // The BindingFlags must include Instance or Static plus Public or NonPublic. Otherwise
        // GetMethods returns nothing and First throws.
        MethodInfo _method = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods(bindingFlags).First(x => x.Name.Equals(genericMethodBeingInvoked) && x.IsGenericMethod);
        MethodInfo _generic = _method.MakeGenericMethod(_sType);
        return (T)_generic.Invoke(objectInvokedOn, parameters);
    }

    public static T InvokeMethodWithReflection<T>(object objectInvokedOn, string objectContainingTargetMethod, string methodBeingInvoked, object[] parameters)
    {
        // Generic methods are excluded, so a non-generic method is chosen even when a generic one
        // with the same name comes first.
        MethodInfo _method = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods().First(x => x.Name.Equals(methodBeingInvoked) && !x.IsGenericMethod);
        return (T)_method.Invoke(objectInvokedOn, parameters);
    }

    public static T InvokeMethodWithReflection<T>(object objectInvokedOn, string objectContainingTargetMethod, string methodBeingInvoked, object[] parameters, BindingFlags bindingFlags)
    {
        MethodInfo _method = TypesFactory.ResolveType(objectContainingTargetMethod).GetMethods(bindingFlags).First(x => x.Name.Equals(methodBeingInvoked) && !x.IsGenericMethod);
        return (T)_method.Invoke(objectInvokedOn, parameters);
    }
}
}
