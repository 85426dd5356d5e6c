// Engine stand-in: the Java bridge. A Java class name finds the C# class of that full name;
// objects are kept behind IntPtr handles, and methods are called by name with their arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal object target;
		internal Type type;

		protected AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args)
		{
			type = AndroidJNI.FindClass(className);
			target = Activator.CreateInstance(type, args);
		}
		public AndroidJavaObject(IntPtr rawObject)
		{
			target = AndroidJNI.Resolve(rawObject);
			type = target == null ? null : target.GetType();
		}
		internal static AndroidJavaObject Wrap(object o) { return o == null ? null : new AndroidJavaObject { target = o, type = o.GetType() }; }

		public IntPtr GetRawObject() { return AndroidJNI.HandleOf(target); }

		public void Call(string methodName, params object[] args) { Invoke(target, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(target, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(null, methodName, args)); }

		object Invoke(object instance, string name, object[] args)
		{
			BindingFlags flags = BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
			// Takes the first public method with this name and argument count, ignoring argument
			// types, where Unity picks the Java method whose signature matches the arguments.
			MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m == null) throw new MissingMethodException(type.FullName, name);
			ParameterInfo[] ps = m.GetParameters();
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				object a = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).target : args[i];
				values[i] = a is IConvertible && ps[i].ParameterType.IsPrimitive ? System.Convert.ChangeType(a, ps[i].ParameterType) : a;
			}
			// The caller gets the method's own exception, where Unity reports a Java exception as
			// an AndroidJavaException.
			try { return m.Invoke(instance, values); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		static T Convert<T>(object result)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)Wrap(result);
			if (result == null) return default(T);
			return result is T ? (T)result : (T)System.Convert.ChangeType(result, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { type = AndroidJNI.FindClass(className); }
	}

	public static class AndroidJNI
	{
		static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
		static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
		static long next = 0x1000;

		internal static Type FindClass(string name)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
			if (t == null) throw new TypeLoadException("No class " + name);
			return t;
		}

		internal static IntPtr HandleOf(object o)
		{
			if (o == null) return IntPtr.Zero;
			lock (objects)
			{
				if (!handles.TryGetValue(o, out IntPtr h)) { h = new IntPtr(next++); handles[o] = h; objects[h] = o; }
				return h;
			}
		}

		internal static object Resolve(IntPtr handle)
		{
			lock (objects) return objects.TryGetValue(handle, out object o) ? o : null;
		}

		/// <summary>Handles are kept until the end of the process, so the same handle serves.</summary>
		public static IntPtr NewGlobalRef(IntPtr obj) { return obj; }

		/// <summary>For the Java side of a stand-in: the handle of an object, as a raw Java reference.</summary>
		public static IntPtr Raw(object o) { return HandleOf(o); }
		public static object Object(IntPtr handle) { return Resolve(handle); }
	}
}
