using System.Reflection;

namespace ralroRex.Helpers
{
    /// <summary>
    /// RalroRex.Extensions.ObjectExtensions' reflection calls as extension methods, the form the
    /// JSON converters call them in (this.InvokeGenericMethodWithReflection...).
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Calls objectContainingTargetMethod.genericMethodBeingInvoked&lt;typeUsedByGenericMethod&gt;
        /// on objectInvokedOn with parameters; the type names are resolved by TypesFactory.
        /// </summary>
        public static T InvokeGenericMethodWithReflection<T>(this object objectInvokedOn, string objectContainingTargetMethod, string genericMethodBeingInvoked, string typeUsedByGenericMethod, object[] parameters)
        {
            return RalroRex.Extensions.ObjectExtensions.InvokeGenericMethodWithReflection<T>(objectInvokedOn, objectContainingTargetMethod, genericMethodBeingInvoked, typeUsedByGenericMethod, parameters);
        }

        public static T InvokeGenericMethodWithReflection<T>(this object objectInvokedOn, string objectContainingTargetMethod, string genericMethodBeingInvoked, string typeUsedByGenericMethod, object[] parameters, BindingFlags bindingFlags)
        {
            return RalroRex.Extensions.ObjectExtensions.InvokeGenericMethodWithReflection<T>(objectInvokedOn, objectContainingTargetMethod, genericMethodBeingInvoked, typeUsedByGenericMethod, parameters, bindingFlags);
        }
    }
}
