// Stand-in for Unity's message dispatch: calls a script's Start, Update, OnTriggerEnter2D... by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Hosting
{
	static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!cache.TryGetValue(type, out methods)) {
				methods = cache[type] = new Dictionary<string, MethodInfo>();
			}
			MethodInfo found;
			if (methods.TryGetValue(name, out found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(Flags)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
				}
				if (found != null) {
					break;
				}
			}
			methods[name] = found;
			return found;
		}

		// calls the message; an exception in the script is logged, as Unity does, and the game goes on
		internal static object Call(Component target, MethodInfo method, object arg)
		{
			return Call(target, method, method.GetParameters().Length == 0 ? null : new object[] { arg });
		}

		internal static object Call(Component target, MethodInfo method, object[] args)
		{
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException ?? e);
			} catch (ArgumentException e) {
				LogException(e);
			}
			return null;
		}

		internal static void LogException(Exception e)
		{
			string site = "";
			System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(e, true);
			for (int i = 0; i < trace.FrameCount; i++) {
				System.Diagnostics.StackFrame frame = trace.GetFrame(i);
				MethodBase m = frame.GetMethod();
				if (m != null && m.DeclaringType != null && m.DeclaringType.Assembly != typeof(Messages).Assembly) {
					string file = frame.GetFileName();
					site = " (in " + m.DeclaringType.Name + "." + m.Name + (file == null ? "" : ", " + System.IO.Path.GetFileName(file) + ":" + frame.GetFileLineNumber()) + ")";
					break;
				}
			}
			// Only the exception's type name, its message and the first stack frame outside this
			// assembly are logged. Unity logs the full stack trace.
			Debug.LogError(e.GetType().Name + ": " + e.Message + site);
		}

		internal static IEnumerator CallForRoutine(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				return null;
			}
			return Call(target, m, arg) as IEnumerator;
		}

		// sends a message to every script of the object that has it; enabledOnly for the frame messages
		internal static void Send(GameObject go, string name, object arg, bool enabledOnly)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || !mb.awoken || (enabledOnly && !mb.enabled)) {
					continue;
				}
				MethodInfo m = Find(mb.GetType(), name);
				if (m != null) {
					object result = Call(mb, m, arg);
					if (result is IEnumerator && go.activeInHierarchy) {
						Coroutines.Start(mb, (IEnumerator)result);
					}
				}
				if (go.destroyed || !go.activeInHierarchy) {
					return;
				}
			}
		}

		internal static bool Has(GameObject go, string name)
		{
			foreach (Component c in go.components) {
				if (c is MonoBehaviour && Find(c.GetType(), name) != null) {
					return true;
				}
			}
			return false;
		}
	}
}
