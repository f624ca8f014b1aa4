/*
 * Orders an IQueryable by a property path given as a string, such as "Address.City". Each public
 * method picks a Queryable method name and hands off to ApplyOrder, which builds a typed lambda
 * from the path and calls that Queryable method through reflection. The query provider therefore
 * sees an ordinary OrderBy or ThenBy call.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ValteMex.VIM.Common.Extensions
{
	public static class OrderedQueryableExtensions
	{
		public static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, string property, bool ascending)
		{
			return ascending ? ApplyOrder(source, property, "OrderBy") : source.OrderByDescending(property);
		}

		public static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, string property)
		{
			return source.OrderBy(property, true);
		}

		public static IOrderedQueryable<T> OrderByDescending<T>(this IQueryable<T> source, string property)
		{
			return ApplyOrder(source, property, "OrderByDescending");
		}

		public static IOrderedQueryable<T> ThenBy<T>(this IOrderedQueryable<T> source, string property, bool ascending)
		{
			return ascending ? ApplyOrder(source, property, "ThenBy") : source.ThenByDescending(property);
		}

		public static IOrderedQueryable<T> ThenBy<T>(this IOrderedQueryable<T> source, string property)
		{
			return source.ThenBy(property, true);
		}

		public static IOrderedQueryable<T> ThenByDescending<T>(this IOrderedQueryable<T> source, string property)
		{
			return ApplyOrder(source, property, "ThenByDescending");
		}

		static IOrderedQueryable<T> ApplyOrder<T>(IQueryable<T> source, string property, string methodName)
		{
			// Each dotted segment becomes a property access on the type reached so far; for
			// "Address.City" the lambda is x => x.Address.City and the key type is City's property
			// type. An unknown name leaves pi null, and Expression.Property then throws.
			string[] props = property.Split('.');
			Type type = typeof(T);
			ParameterExpression arg = Expression.Parameter(type, "x");
			Expression expr = arg;
			foreach (string prop in props)
			{
				PropertyInfo pi = type.GetProperty(prop);
				expr = Expression.Property(expr, pi);
				type = pi.PropertyType;
			}
			Type delegateType = typeof(Func<,>).MakeGenericType(typeof(T), type);
			LambdaExpression lambda = Expression.Lambda(delegateType, expr, arg);

			object result = typeof(Queryable).GetMethods().Single(
					method => method.Name == methodName
							&& method.IsGenericMethodDefinition
							&& method.GetGenericArguments().Length == 2
							&& method.GetParameters().Length == 2)
					.MakeGenericMethod(typeof(T), type)
					.Invoke(null, new object[] {source, lambda});
			return (IOrderedQueryable<T>) result;
		}
	}
}
