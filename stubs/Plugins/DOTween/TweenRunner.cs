// Stand-in for DOTween's hidden updater: one "[DOTween]" object, kept across scene loads, advances every live tween by Time.deltaTime in its LateUpdate.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal class TweenRunner : MonoBehaviour
	{
		private static TweenRunner instance;
		private static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			if (instance == null)
			{
				// no runner yet, or the old one was destroyed with the tweens it drove
				tweens.Clear();
				GameObject runnerObject = new GameObject("[DOTween]");
				instance = runnerObject.AddComponent<TweenRunner>();
				DontDestroyOnLoad(runnerObject);
			}
			tweens.Add(tween);
		}

		void LateUpdate()
		{
			float deltaTime = Time.deltaTime;
			Tween[] live = tweens.ToArray();
			for (int i = 0; i < live.Length; i++)
			{
				live[i].Advance(deltaTime);
			}
			tweens.RemoveAll(tween => tween.killed);
		}
	}
}
