using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Fields are read from src's runtime type, so dst must be that type or derive from it, or
    /// SetValue throws.
    /// </summary>
    [DocumentationSortingAttribute(0f, DocumentationSortingAttribute.Level.Undoc)]
    public static class ReflectionHelpers
    {
        ///<summary>A helper for copying field data from one object to another, provided both are the same time.
        ///This will copy all fields regardless of visibility level (assuming that the dynamic type of both parameters is the same).</summary>
        ///<param name="src">The object from which the fields will be copied.</param>
        ///<param name="dst">The object to which the fields will be copied. Assumed to be assignable (non-null).</param>
        public static void CopyFields(object src, object dst, BindingFlags bindingAttr = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
        {
            if (src == null) return;
            if (dst == null) return;
            FieldInfo[] fields = src.GetType().GetFields(bindingAttr);
            for (int i = 0; i < fields.Length; ++i)
                if (!fields[i].IsStatic)
                    fields[i].SetValue(dst, fields[i].GetValue(src));
        }

        public static T AccessInternalField<T>(this System.Type type, object obj, string memberName)
        {
            if (string.IsNullOrEmpty(memberName) || type == null)
                return default(T);
            // Only non-public fields are searched. A null obj switches the lookup to static
            // fields.
            var flags = BindingFlags.NonPublic;
            if (obj != null)
                flags |= BindingFlags.Instance;
            else
                flags |= BindingFlags.Static;
            var field = type.GetField(memberName, flags);
            // The field type must equal T exactly. A field of a derived or different type returns
            // default(T) instead of being cast.
            if (field != null && field.FieldType == typeof(T))
                return (T)field.GetValue(obj);
            return default(T);
        }

        public static object GetParentObject(string path, object obj)
        {
            string[] fields = path.Split('.');
            // Walks every segment but the last. For "a.b.c" it returns the object held in field b
            // of field a. Each walked segment must name an instance field, or the chain fails.
            if (fields.Length == 1) 
            {
                return obj;
            }
            obj = obj.GetType().GetField(fields[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
            return GetParentObject(string.Join(".", fields, 1, fields.Length - 1), obj);
        }

        public static string GetFieldPath<TType, TValue>(Expression<System.Func<TType, TValue>> expr)
        {
            MemberExpression me;
            // Only member-access bodies are accepted. Anything else, such as a method call,
            // throws.
            switch (expr.Body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    me = expr.Body as MemberExpression;
                    break;
                default:
                    throw new System.InvalidOperationException();
            }

            List<string> path = new List<string>();
            // Collects names from the outermost member inward and stops at the lambda parameter.
            // So x => x.a.b yields [b, a].
            for (; me != null; me = me.Expression as MemberExpression)
                path.Add(me.Member.Name);

            var sb = new StringBuilder();
            // Reversed so the result reads root first, e.g. "a.b".
            for (int i = path.Count-1; i >= 0; i--)
            {
                sb.Append(path[i]);
                if (i > 0)
                    sb.Append('.');
            }
            return sb.ToString();

        }
    }
}
