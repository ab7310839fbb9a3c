/*
 * Reads and writes non-public instance properties, and invokes non-public instance methods, by
 * name through reflection. Property lookups are cached in two static dictionaries, one for reads
 * and one for writes, so each pair of type and property is looked up once and later calls reuse
 * the PropertyInfo. Method calls are not cached and take no arguments.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Vallevan.Practices.CompositeUI
{
    public class ReflectionUtil
    {
        /// <summary>
        /// Only NonPublic is set, so public members are not matched by these flags.
        /// </summary>
        private const BindingFlags privateSetProperty = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty;
        private const BindingFlags privateGetProperty = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty;
        private const BindingFlags privateInvokeMember = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod;
        private static Dictionary<string, PropertyInfo> m_GetProperties = new Dictionary<string, PropertyInfo>();
        private static Dictionary<string, PropertyInfo> m_SetProperties = new Dictionary<string, PropertyInfo>();

        public static void SetProperty(object target, string property, Object value)
        {
            PropertyInfo propertyInfo;
            // For a target of runtime type A.B and property Text, the key is "A.B/Text"; a
            // subclass gets its own entry.
            string key = target.GetType().FullName + "/" + property;
            if (!m_SetProperties.TryGetValue(key, out propertyInfo))
            {
                propertyInfo = target.GetType().GetProperty(property, privateSetProperty);
                m_SetProperties.Add(key, propertyInfo);
            }
            propertyInfo.SetValue(target, value, privateSetProperty, null, null, null);
        }
        public static object GetProperty(object target, string propertyName)
        {
            PropertyInfo propertyInfo;
            string key = target.GetType().FullName + "/" + propertyName;
            if (!m_GetProperties.TryGetValue(key, out propertyInfo))
            {
                propertyInfo = target.GetType().GetProperty(propertyName, privateGetProperty);
                m_GetProperties.Add(key, propertyInfo);
            }
            return propertyInfo.GetValue(target, privateGetProperty, null, null, null);
        }

        public static object InvokeMethod(object target, string methodName)
        {
            // With a null argument array, only a parameterless method matches; the method's return
            // value is passed back, or null for a void method.
            return target.GetType().InvokeMember(methodName, privateInvokeMember, null, target, null);
        }

    }
}
