/*
 * Flies the free-fly scene's plane with held keys, checking that W, A and Q pitch, roll and yaw it
 * and that LeftControl and LeftShift bring its speed to 5 and 10.
 */
using UnityEngine;
using Xunit;

public class FreeFlyTests : GameTest
{
	[Fact]
	public void PlaneTurnsTowardItsKeysAndChangesSpeed()
	{
		Run("load Scene_FreeFly", "wait 1");
		Transform plane = GameObject.Find("Plane").transform;
		Assert.InRange(plane.position.z, 9f, 10.5f);
		Run("hold W 1");
		Assert.InRange(plane.eulerAngles.x, 20f, 30f);
		Run("hold A 1");
		Assert.InRange(plane.eulerAngles.z, 20f, 30f);
		Run("hold Q 1");
		Assert.InRange(plane.eulerAngles.y, 330f, 340f);
		Run("hold LeftControl 1");
		Assert.Equal(5f, plane.GetComponent<_PlayerFullFly>().flySpeed, 2);
		Run("hold LeftShift 2");
		Assert.Equal(10f, plane.GetComponent<_PlayerFullFly>().flySpeed, 1);
	}
}
