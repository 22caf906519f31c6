/*
 * Names four states a camera shake can be in, from fading in to inactive.
 */
using UnityEngine;

namespace EZCameraShake
{
	public enum CameraShakeState
	{
		FadingIn,
		FadingOut,
		Sustained,
		Inactive
	}
}
