// Replacement for the camera-shake asset's CameraShaker, which is not here: each shake rises to its magnitude,
// dies away, and while it lives offsets the camera's local position.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		class Shake
		{
			public float magnitude, roughness, fadeIn, fadeOut, time, phase;
			public CameraShakeState state;
		}

		readonly List<Shake> shakes = new List<Shake>();
		Vector3 rest;
		Vector3 offset;

		void Awake()
		{
			Instance = this;
		}

		void Update()
		{
			rest = transform.localPosition - offset;
			offset = Vector3.zero;
			foreach (Shake shake in shakes)
			{
				shake.time += Time.deltaTime;
				shake.phase += Time.deltaTime * shake.roughness;
				float strength;
				if (shake.state == CameraShakeState.FadingIn && shake.time < shake.fadeIn)
					strength = shake.time / shake.fadeIn;
				else
				{
					if (shake.state == CameraShakeState.FadingIn)
					{
						shake.state = CameraShakeState.FadingOut;
						shake.time = 0f;
					}
					strength = shake.fadeOut > 0 ? 1f - shake.time / shake.fadeOut : 0f;
					if (strength <= 0f)
						shake.state = CameraShakeState.Inactive;
				}
				strength = Math.Max(strength, 0f) * shake.magnitude;
				offset += new Vector3((float)Math.Sin(shake.phase * 7.1), (float)Math.Sin(shake.phase * 5.3 + 1), 0) * strength;
			}
			shakes.RemoveAll(s => s.state == CameraShakeState.Inactive);
			transform.localPosition = rest + offset;
		}

		/// <summary>
		/// Returns nothing here, unlike the asset's ShakeOnce, which returns the shake instance it
		/// starts.
		/// </summary>
		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime });
		}
	}
}
