// Stand-in for Unity's coroutine scheduler: runs each routine to its first yield, then resumes it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Hosting
{
	static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static void Clear()
		{
			running.Clear();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.stack.Push(routine);
			running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Tick()
		{
			foreach (Coroutine c in running.ToArray()) {
				if (c.done) {
					continue;
				}
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) {
					c.done = true;
					continue;
				}
				if (c.waitFor != null) {
					if (!c.waitFor.done) {
						continue;
					}
					c.waitFor = null;
				} else if (World.frame < c.resumeFrame || World.now + 1e-6 < c.resumeAt) {
					continue;
				}
				Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running) {
				if (c.owner == (object)owner) {
					c.done = true;
				}
			}
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in running) {
				if (c.owner == (object)owner && c.methodName == methodName) {
					c.done = true;
				}
			}
		}

		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0) {
				IEnumerator top = c.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Messages.LogException(e);
					c.done = true;
					return;
				}
				if (!moved) {
					c.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) {
					c.stack.Push((IEnumerator)current);
					continue;
				}
				if (current is Coroutine) {
					c.waitFor = (Coroutine)current;
					return;
				}
				// Any other yielded value resumes on the next frame here, WaitForEndOfFrame and
				// WaitForFixedUpdate included. Unity resumes WaitForEndOfFrame later in the same
				// frame.
				c.resumeFrame = World.frame + 1;
				c.resumeAt = current is WaitForSeconds ? World.now + ((WaitForSeconds)current).seconds : 0;
				return;
			}
			c.done = true;
		}
	}

	static class Invokes
	{
		class Pending
		{
			internal MonoBehaviour owner;
			internal System.Reflection.MethodInfo method;
			internal double due;
			internal float repeatRate;
		}

		static readonly List<Pending> pending = new List<Pending>();

		internal static void Clear()
		{
			pending.Clear();
		}

		internal static void Add(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			System.Reflection.MethodInfo m = Messages.Find(owner.GetType(), methodName);
			if (m == null || m.GetParameters().Length != 0) {
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			pending.Add(new Pending { owner = owner, method = m, due = World.now + time, repeatRate = repeatRate });
		}

		internal static bool Has(MonoBehaviour owner, string methodName)
		{
			return pending.Exists(p => p.owner == (object)owner && p.method.Name == methodName);
		}

		internal static void Tick()
		{
			foreach (Pending p in pending.ToArray()) {
				if (p.owner.destroyed) {
					pending.Remove(p);
					continue;
				}
				if (World.now + 1e-6 < p.due) {
					continue;
				}
				// A repeat rate of zero or less gives a single call here. Unity's InvokeRepeating
				// throws for a rate that small.
				if (p.repeatRate > 0f) {
					p.due += p.repeatRate;
				} else {
					pending.Remove(p);
				}
				Messages.Call(p.owner, p.method, null);
			}
		}
	}
}
