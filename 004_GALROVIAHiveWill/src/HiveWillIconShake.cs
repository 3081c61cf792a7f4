/*
 * Rocks its object about the local z axis, up to 4 degrees each way, as a sine of game time at 35
 * radians per second, around the rotation that StartShake captured.
 */
using UnityEngine;

namespace GALROVIA.HiveWill
{
	public class HiveWillIconShake : MonoBehaviour
	{
		private float angle = 4f;
		private float speed = 35f;

		private Quaternion startRotation;

		public void StartShake()
		{
			// transform.localRotation から開始姿勢を記録
			startRotation = transform.localRotation;
		}

		private void Update()
		{
			// 左右に回転
			float zAngle = Mathf.Sin(Time.time * speed) * angle;

			transform.localRotation = startRotation * Quaternion.Euler(0f, 0f, zAngle);
		}
	}
}
