// Stand-in for SmoothFollow, the camera follow script of Unity's Standard Assets: each frame the camera
// stands above its target at the given height, behind it by distance.
namespace UnityStandardAssets.Utility
{
	using UnityEngine;

	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10f;
		public float height = 5f;

		void Update ()
		{
			if (target != null)
				transform.position = target.position + new Vector3 (0f, height, -distance);
		}
	}
}
