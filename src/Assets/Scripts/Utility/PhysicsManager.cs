/*
 * Static wrappers that wake a Rigidbody2D or put it to sleep.
 */
using UnityEngine;

public static class PhysicsManager
{
	public static void WakeUpRigidBody2D(Rigidbody2D body)
	{
		body.WakeUp();
	}

	public static void PutRigidBody2DToSleep(Rigidbody2D body)
	{
		body.Sleep();
	}
}
