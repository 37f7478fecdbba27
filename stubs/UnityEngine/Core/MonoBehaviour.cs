// Stand-in for Unity's MonoBehaviour: a script whose messages the frame loop calls, with coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Hosting.Messages.CallForRoutine(this, methodName, value);
			if (routine == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine c = StartCoroutine(routine);
			if (c != null) {
				c.methodName = methodName;
			}
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			Hosting.Coroutines.Stop(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Hosting.Coroutines.Start(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Hosting.Invokes.Add(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Hosting.Invokes.Add(this, methodName, time, repeatRate);
		}

		public bool IsInvoking(string methodName)
		{
			return Hosting.Invokes.Has(this, methodName);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Coroutine waitFor;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;

		internal Coroutine()
		{
		}
	}
}
