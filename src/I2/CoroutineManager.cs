/*
 * Starts coroutines for code without its own MonoBehaviour, using one lazily created hidden host
 * object.
 */
using System.Collections;
using UnityEngine;

namespace I2
{
	public class CoroutineManager : MonoBehaviour
	{
		public static Coroutine Start (IEnumerator coroutine)
		{
			if (mInstance == null)
			{
				GameObject go = new GameObject ("_Coroutiner");
				go.hideFlags |= HideFlags.HideAndDontSave;
				
				mInstance = go.AddComponent<CoroutineManager>();

				// DontDestroyOnLoad is applied only in play mode; otherwise the host is just
				// hidden.
				if (Application.isPlaying)
					DontDestroyOnLoad (go);
			}
			return mInstance.StartCoroutine (coroutine);
		}
		
		private static CoroutineManager mInstance;
	}
}
