// Joystick asset stand-in: the move stick's value, which the host sets.
using UnityEngine;

public static class FP_Input
{
	public static Vector3 stick;

	public static Vector3 MoveInputValue()
	{
		return new Vector3(stick.x, 0f, stick.z);
	}
}
