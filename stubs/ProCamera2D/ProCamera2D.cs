// Stand-in for two classes of the ProCamera2D camera asset (and its MinMaxSlider attribute): a
// camera that follows its target along z and eases toward its height, and a camera shake.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2D : MonoBehaviour
	{
		/// <summary>Set by the scene.</summary>
		public Transform target;
		/// <summary>Seconds the height easing takes.</summary>
		public float VerticalFollowSmoothness = 0.23f;
		Vector3 offset;

		void Start()
		{
			offset = transform.position - target.position;
		}

		void LateUpdate()
		{
			Vector3 p = transform.position;
			p.y += (target.position.y + offset.y - p.y) * Mathf.Min(1, Time.deltaTime / VerticalFollowSmoothness);
			p.z = target.position.z + offset.z;
			transform.position = p;
		}
	}

	public class ProCamera2DShake : MonoBehaviour
	{
		const float Duration = 0.5f;
		float left, strength;
		Vector3 applied;

		/// <summary>Preset 0 is a light shake, 1 a strong one.</summary>
		public void Shake(int presetIndex)
		{
			strength = presetIndex == 0 ? 0.1f : 0.4f;
			left = Duration;
			Debug.Log("camera shakes, preset " + presetIndex);
		}

		void LateUpdate()
		{
			Vector3 o = Vector3.zero;
			if (left > 0)
			{
				left -= Time.deltaTime;
				float s = strength * left / Duration;
				o = new Vector3(Random.Range(-s, s), Random.Range(-s, s), 0);
			}
			transform.position += o - applied;
			applied = o;
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class MinMaxSliderAttribute : System.Attribute
	{
		public MinMaxSliderAttribute(float min, float max) { }
	}
}
