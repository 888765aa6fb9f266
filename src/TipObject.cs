using UnityEngine;

namespace brameno.JCustom
{
	/// <summary>
	/// Remembers how its object was built and puts it back so on reset().
	/// </summary>
	public class TipObject : MonoBehaviour
	{
		Vector3 startLocalPosition;
		Vector3 startLocalScale;
		bool startActive;
		bool recorded;

		void Awake()
		{
			recorded = true;
			startLocalPosition = transform.localPosition;
			startLocalScale = transform.localScale;
			startActive = gameObject.activeSelf;
		}

		public void reset()
		{
			// An object never activated has not recorded its start yet, and has not moved.
			if (!recorded)
			{
				return;
			}
			transform.localPosition = startLocalPosition;
			transform.localScale = startLocalScale;
			gameObject.SetActive(startActive);
		}
	}
}
