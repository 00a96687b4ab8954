/*
 * Turns a SearchRule (member name, operator string, target value and tag flag) into a compiled
 * predicate by building a LINQ expression tree over a parameter of the target type. BuildExpr
 * picks the shape of the expression. An operator that parses as an ExpressionType gives a binary
 * comparison, with strings lower-cased on both sides. A collection member gives either a Count
 * comparison or a match on its items' Name. A string member with another operator calls the string
 * method of that name, and any other member goes through GetNavigationPropertyExpression.
 * CompileRule compiles the result, CombineRules compiles whole rule arrays, ValidateRules filters
 * values through them, and CombinePredicates joins predicate expressions with a supplied logical
 * operator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using RalroRex;
using RalroRex.Extensions;
using System.ComponentModel;

namespace RALVIFEN.Search
{
    public class RuleEngine
    {
        /// <summary>
        /// Entry point for a target type known only at runtime. BuildExpr&lt;T&gt; is closed over
        /// TargetType by reflection, and the result is a boxed Func&lt;TargetType, bool&gt; that
        /// the caller must cast, as CombineRules does.
        /// </summary>
        public static object CompileRule(SearchRule r, Type TargetType)
        {
            // Define the type of the object holding the values
            // and the parameter
            ParameterExpression param = Expression.Parameter(TargetType);
            // The flags include NonPublic because BuildExpr is private. Reflection looks it up by
            // name only, so a second static method named BuildExpr would make this lookup
            // ambiguous.
            MethodInfo method = typeof(RuleEngine).GetMethod("BuildExpr", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            method = method.MakeGenericMethod(TargetType);

            // Reflection wraps any exception thrown inside BuildExpr in a
            // TargetInvocationException, whereas the generic overload lets it surface directly.
            Expression conj = (Expression)method.Invoke(null, new object[] { r, param });
            // The delegate type is built at runtime because the generic
            // Expression.Lambda<TDelegate> needs a type known at compile time.
            Type funcType = typeof(Func<,>).MakeGenericType(TargetType, typeof(Boolean));

            // Collection and navigation rules yield an inner lambda rather than a boolean
            // body, so it must be invoked with the parameter.
            if (conj is LambdaExpression)
                return Expression.Lambda(funcType, Expression.Invoke(
                                        conj, param), param).Compile();
            else
                return Expression.Lambda(funcType, conj,
                                    param).Compile();
        }

        /// <summary>
        /// Unlike the non-generic overload, the body goes straight into a Func&lt;T, bool&gt;
        /// lambda, so this path needs BuildExpr to return a boolean-typed expression rather than an
        /// inner lambda.
        /// </summary>
        public static Func<T, bool> CompileRule<T>(SearchRule r)
        {
            ParameterExpression param = Expression.Parameter(typeof(T));
            Expression conj = BuildExpr<T>(r, param);
            return Expression.Lambda<Func<T, bool>>(conj, param).Compile();
        }

        /// <summary>
        /// Builds the predicate for one rule. The rule is first resolved to a PropertyExpression
        /// and its PropertyType, either a tag lookup or a plain member; the Operator string then
        /// decides which of the branches below forms the comparison.
        /// </summary>
        private static Expression BuildExpr<T>(
                SearchRule r, ParameterExpression param)
        {

            Expression PropertyExpression; Type PropertyType;
            //if the search is by tag ('/' -> referes a tag search field )
            if (r.IsTag == true)
            {
                // Tag rules read Tags[MemberName] through the indexer of the Tags property, so T
                // must expose a Tags property whose indexer takes the member name. The tag value
                // is then handled as a string.
                MemberExpression tags = Expression.Property(param, "Tags");
                Type p = typeof(T).GetProperty("Tags").PropertyType;
                var item = p.GetProperty("Item");

                var keyValue = Expression.Constant(r.MemberName);
                PropertyExpression = Expression.MakeIndex(tags, item, new[] { keyValue });
                PropertyType = typeof(string);
            }
            else
            {
                // Expression.Property throws if T has no property with this name. The declared
                // type of the property drives the branching below.
                PropertyExpression = Expression.Property(param, r.MemberName);
                PropertyType = typeof(T).GetProperty(r.MemberName).PropertyType;
            }
            ExpressionType tBinary;
            // is the operator a known .NET operator?
            if (ExpressionType.TryParse(r.Operator, out tBinary))
            {
                ConstantExpression constant;
                // Are comparing our Expression as a string ?
                // is the expression property a string?
                if (PropertyType == typeof(string))
                {
                    //Our Expression is a string, lets compare ignoring the case
                    MethodCallExpression PropertyExpressionAsString = Expression.Call(PropertyExpression, typeof(string).GetMethod("ToLower", System.Type.EmptyTypes));
                    // The target text is converted and lower-cased just like the property value,
                    // so Equal with target ABC matches a property value of abc.
                    constant = Expression.Constant(TypeDescriptor.GetConverter(PropertyType).ConvertFromInvariantString(r.TargetValue).ToString().ToLower());
                    return Expression.MakeBinary(tBinary, PropertyExpressionAsString, constant);
                }
                else
                {
                    //Our Expression is an Enum, lets convert the target value to it's corresponding type
                    constant = Expression.Constant(TypeDescriptor.GetConverter(PropertyType).ConvertFromInvariantString(r.TargetValue));
                    // The converter can return a different type than the property has. For an int?
                    // property the NullableConverter yields an int constant, which is wrapped in a
                    // Convert to int? so that MakeBinary gets operands of matching types.
                    Expression PropertyExpressionConverted = (constant.Type == PropertyType) ? (Expression)constant : Expression.Convert(constant, PropertyType);
                    return Expression.MakeBinary(tBinary, PropertyExpression, PropertyExpressionConverted);
                }
            }
            else
            {
                //The Operator is not from the expression class, It never would be, because it is an extended query type (.Count, .Contains, .. )
                //First check if it is a dimensionality query (r.MemberName == 'Dimensions'), it has special handling

                // Is our Expression Property a collection?

                if (TypeExtensions.IsCollectionType(PropertyType))
                {
                    // This is a fresh parameter of T, separate from param. Expressions built on it
                    // come back as lambdas over their own parameter, which the non-generic
                    // CompileRule then invokes with param.
                    Type type = typeof(T);
                    ParameterExpression typeParameter = Expression.Parameter(type, type.ToString());

                    //Determine the operator behaviour (what civilization is this for the query)
                    if (r.Operator.StartsWith("Count"))
                    {
                        // Count operators have the form Count_<Expression factory name>, for
                        // example Count_GreaterThan. The part after the underscore names the
                        // static Expression method used to compare the item count.
                        var OperatorParts = r.Operator.Split('_');
                        var CompareOperator = OperatorParts.Length > 1 ? OperatorParts[1] : string.Empty;
                        if (string.IsNullOrWhiteSpace(CompareOperator))
                            throw new Exception("The rule operator for this query is incomplete or corrupted");
                        //Reference the property representing the desired dimensionality, or any collection list
                        MemberExpression PropertyExpression2 = Expression.Property(typeParameter, r.MemberName);
                        //Get the type of the items within the collection dynamically
                        Type ItemType = PropertyExpression2.Type.GetGenericArguments()[0];

                        //Reference the query collection property (need for the .Count query)
                        ParameterExpression parameter = Expression.Parameter(type);
                        // The count is taken from GetItem on its own parameter;
                        // PropertyExpression2 above serves only to find the item type.
                        MemberExpression GetItem = Expression.PropertyOrField(parameter, r.MemberName);

                        //Get the count query for a dynamically generated collection type
                        MethodInfo CountMethod = typeof(Enumerable).GetMethods().Single(m => m.Name == "Count" && m.GetParameters().Length == 1).MakeGenericMethod(new Type[] { ItemType });
                        MethodCallExpression CountExpression = Expression.Call(CountMethod, GetItem);

                        //Defend against compare count values of different type
                        int TargetValueCount;
                        // A target that is not an integer leaves TargetValueCount at 0, so
                        // Count_Equal with target abc tests for an empty collection.
                        int.TryParse(r.TargetValue, out TargetValueCount);

                        //Dynamically build the expression for comparing the expression built with the value
                        MethodInfo Operator = typeof(Expression).GetMethod(CompareOperator, new Type[] {typeof(Expression), typeof(Expression) });
                        Expression BinaryExpression = (Expression)Operator.Invoke(null, new object[] { CountExpression, Expression.Constant(TargetValueCount) });

                        // MakeLambda finds the parameter under GetItem and wraps the comparison as
                        // a lambda from T to bool. Count_GreaterThan with target 2 becomes x =>
                        // Count(x.Member) > 2.
                        return MakeLambda(GetItem, BinaryExpression);
                    }
                    else
                    {//Only they can have an inner object property, if MemberName brings that data too (sh*t!)
                        // Any other operator on a collection matches items whose Name equals the
                        // target value, following the path MemberName then Name.
                        return GetNavigationPropertyExpression(typeParameter, r.TargetValue, r.MemberName, "Name");
                    }
                }
                else if(PropertyType == typeof(string))
                {
                    MethodCallExpression TargetExpression;
                    ConstantExpression constant;
                    //If the expression is a contains, we need to change the string comparison to index of (not supported on linq, requires a wrapper)
                    //Our Expression is a string, lets compare ignoring the case
                    TargetExpression = Expression.Call(PropertyExpression, typeof(string).GetMethod("ToLower", System.Type.EmptyTypes));
                    constant = Expression.Constant(TypeDescriptor.GetConverter(PropertyType).ConvertFromInvariantString(r.TargetValue.ToLower()));
                    // Here the operator names a string instance method that takes one string, such
                    // as Contains, StartsWith or EndsWith. Both sides are lower-cased, so Contains
                    // with target Cube matches MyCUBE. An unknown method name leaves GetMethod
                    // with null, and Expression.Call throws.
                    return Expression.Call(TargetExpression, typeof(string).GetMethod(r.Operator, new[] { PropertyType }), constant);
                }
                else
                {
                    Type type = typeof(T);
                    ParameterExpression typeParameter = Expression.Parameter(type, type.ToString());
                    
                    // A non-string, non-collection member, such as a single related object, is
                    // matched by comparing its Name property with the target value.
                    Expression binaryExpression = GetNavigationPropertyExpression(typeParameter, r.TargetValue, r.MemberName, "Name");
                    return binaryExpression;
                }
            }
        }

        /// <summary>
        /// Walks a property path recursively. A collection step becomes Enumerable.Any over a new
        /// item parameter, with the rest of the path as its predicate; a single-object step just
        /// continues on that property. The last name is compared for equality with value. For
        /// example, the path Cubes, Name with value Sales gives roughly x =&gt; x.Cubes.Any(c =&gt;
        /// c.Name.ToLower() == "sales").
        /// </summary>
        public static Expression GetNavigationPropertyExpression(Expression parameter, string value,
                                                                params string[] properties)
        {
            Expression expression = null;
            if (properties.Count() > 1)
            {
                parameter = Expression.Property(parameter, properties[0]);
                bool IsList = typeof(IEnumerable).IsAssignableFrom(parameter.Type);
                Expression property;
                Type ItemType = null;
                if (IsList)
                {
                    // The item type is taken from the collection's first generic argument, and a
                    // new parameter of that type becomes the root of the remaining path.
                    ItemType = parameter.Type.GetGenericArguments()[0];
                    property = Expression.Parameter(ItemType, ItemType.Name);
                }
                else
                {
                    property = parameter;
                }

                string[] childProperties = properties.Skip(1).ToArray();

                Expression child = GetNavigationPropertyExpression(property, value, childProperties);
                if (IsList)
                {
                    // Single selects Any<TSource>(IEnumerable<TSource>, Func<TSource, bool>), the
                    // overload that takes a predicate; the child lambda is passed as that
                    // predicate.
                    MethodInfo any = typeof(Enumerable).GetMethods().Single(
                        m => m.Name == "Any" && m.GetParameters().Length == 2);
                    any = any.MakeGenericMethod(new Type[] { ItemType });

                    child = Expression.Call(any, parameter, child);
                    // The Any call is wrapped as a lambda over whatever parameter the member chain
                    // in parameter starts from.
                    expression = MakeLambda(parameter, child);
                }
                else
                {
                    expression = child;
                }
            }
            else
            {
                //If the property is string, query should be lower-case
                System.Reflection.PropertyInfo OwnerProperty = parameter.Type.GetProperty(properties[0]);
                MemberExpression x = Expression.Property(parameter, OwnerProperty);
                if (OwnerProperty.PropertyType == typeof(string))
                {
                    MethodInfo op = StringOperation(StringOperators.Contains);
                    var PropertyExpressionAsString = Expression.Call(x, typeof(string).GetMethod("ToLower", System.Type.EmptyTypes));
                    ConstantExpression constant = Expression.Constant(value.ToLower(), typeof(string));
                    // String leaves compare lower-cased values, so the match ignores case.
                    expression = Expression.Equal(PropertyExpressionAsString, constant);
                }
                else
                {
                    // Non-string leaves are compared with value as a string constant.
                    // Expression.Equal throws if the property type defines no equality with
                    // string.
                    ConstantExpression constant = Expression.Constant(value, typeof(string));
                    expression = Expression.Equal(x, constant);
                }
                expression = MakeLambda(parameter, expression);
            }
            return expression;
        }

        /// <summary>
        /// Records the last ParameterExpression it visits, which lets MakeLambda find the parameter
        /// that a member chain hangs off.
        /// </summary>
        private class ParameterVisitor : ExpressionVisitor
        {
            public Expression Parameter { get; private set; }
            protected override Expression VisitParameter(ParameterExpression node)
            {
                Parameter = node;
                return node;
            }
        }

        /// <summary>
        /// Uses the parameter found inside the given expression as the lambda's only parameter. If
        /// the expression contains no ParameterExpression, the visitor leaves null and
        /// Expression.Lambda throws.
        /// </summary>
        private static Expression MakeLambda(Expression parameter, Expression predicate)
        {
            var pVisitor = new ParameterVisitor();
            pVisitor.Visit(parameter);
            Expression p = pVisitor.Parameter;
            return Expression.Lambda(predicate, (ParameterExpression)p);
        }

        /// <summary>
        /// Returns the String instance method named by the operator's Value that takes a single
        /// string, or null if there is none.
        /// </summary>
        private static MethodInfo StringOperation(StringOperators stringOperators)
        {
            return typeof(string)
                .GetMethod(stringOperators.Value, new Type[] { typeof(string) });
        }

        /// <summary>
        /// Each rule goes through the non-generic CompileRule, so rules that yield inner lambdas
        /// are invoked correctly. The resulting array keeps the input order.
        /// </summary>
        public static Func<T, bool>[] CombineRules<T>(SearchRule[] rules)
        {
            List<Func<T, bool>> results = new List<Func<T, bool>>();
            foreach (SearchRule r in rules)
            {
                results.Add((Func<T, bool>)CompileRule(r, typeof(T)));
            }
            return results.ToArray();
        }

        // go over all values an validate them with the rules
        public static IList<T> ValidateRules<T>(IList values, Func<T, bool>[] rules)
        {
            // The foreach casts each element to T, so an element of another type throws
            // InvalidCastException. All stops at the first failing rule, and an empty rules array
            // keeps every value.
            IList<T> report = new List<T>();
            foreach (T value in values)
            {
                //If the value passes all the rules that affect it, add it to the report
                if (rules.All(rule => rule(value)))
                {
                    report.Add(value);
                }
            }
            return report;
        }

        static Expression Combine(Expression first, Expression second)
        {
            // A null first operand lets a fold start from nothing: Combine(null, a) gives a, and
            // Combine(a, b) gives a AndAlso b.
            if (first == null)
            {
                return second;
            }
            else
            {
                return Expression.AndAlso(first, second);
            }
        }

        /// <summary>
        /// Joins the predicates into one lambda over the first predicate's parameters. Later
        /// predicates are invoked with that parameter rather than having their bodies merged,
        /// joined left to right by logicalFunction. Three predicates p0, p1, p2 give (p0.Body op
        /// Invoke(p1, x)) op Invoke(p2, x). An empty list returns null.
        /// </summary>
        public static Expression<Func<T, bool>> CombinePredicates<T>(
                IList<Expression<Func<T, bool>>> predicateExpressions,
                    Func<Expression, Expression, BinaryExpression> logicalFunction)
        {
            Expression<Func<T, bool>> resultPredicateExpression = null;

            if (predicateExpressions.Count > 0)
            {
                Expression<Func<T, bool>> firstPredicateExpression = predicateExpressions[0];
                Expression firstPredicateBody = firstPredicateExpression.Body;

                for (var i = 1; i < predicateExpressions.Count; i++)
                {
                    firstPredicateBody
                        = logicalFunction(
                            firstPredicateBody,
                            Expression.Invoke(
                                predicateExpressions[i],
                                    firstPredicateExpression.Parameters)
                            );
                }
                resultPredicateExpression
                    = Expression.Lambda<Func<T, bool>>(
                        firstPredicateBody,
                            firstPredicateExpression.Parameters);
            }

            return resultPredicateExpression;
        }
    }

    public class OperationConstants
    {

        public static NumericOperators NumericOperators;
        public static StringOperators StringOperators;

        private OperationConstants(String value)
        {
            this.Value = value;
        }

        public string Value { get; set; }
    }

    /// <summary>
    /// The getters hand out a new instance each time, so instances must be compared by Value, not
    /// by reference. Each Value names a System.String method; Equal also parses as an
    /// ExpressionType, so BuildExpr treats it as a binary operator.
    /// </summary>
    public class StringOperators
    {
        private StringOperators(String value)
        {
            this.Value = value;
        }

        public String Value { get; set; }

        public static StringOperators Equal
        {
            get { return new StringOperators("Equal"); }
        }

        public static StringOperators Contains
        {
            get { return new StringOperators("Contains"); }
        }

        public static StringOperators StartsWith
        {
            get { return new StringOperators("StartsWith"); }
        }

        public static StringOperators EndsWith
        {
            get { return new StringOperators("EndsWith"); }
        }
    }

    /// <summary>
    /// Each Value matches an ExpressionType member name, so rules using these pass the TryParse in
    /// BuildExpr and become binary expressions. A new instance is returned on every get.
    /// </summary>
    public class NumericOperators
    {
        private NumericOperators(String value)
        {
            this.Value = value;
        }
        public String Value { get; set; }

        public static NumericOperators Equal
        {
            get { return new NumericOperators("Equal"); }
        }

        public static NumericOperators NotEqual
        {
            get { return new NumericOperators("NotEqual"); }
        }

        public static NumericOperators LessThan
        {
            get { return new NumericOperators("LessThan"); }
        }

        public static NumericOperators LessThanOrEqual
        {
            get { return new NumericOperators("LessThanOrEqual"); }
        }

        public static NumericOperators GreaterThan
        {
            get { return new NumericOperators("GreaterThan"); }
        }

        public static NumericOperators And
        {
            get { return new NumericOperators("And"); }
        }

        public static NumericOperators Or
        {
            get { return new NumericOperators("Or"); }
        }
    }
}
