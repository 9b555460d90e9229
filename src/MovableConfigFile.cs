/*
 * Inspector-tunable movement and animation settings identified by CONFIG_NAME; the component has
 * no behavior of its own and only exposes these values with their defaults.
 */
using UnityEngine;

public class MovableConfigFile : MonoBehaviour 
{
	public string CONFIG_NAME;

	public bool RotateBeforeMoving = true;
	public float MaxClimbHeight = 4.5f;
	public float MovementAnimationDuration = 0.5f;
	public float MovementJumpHeight = 0.25f;
	public float RestingAnimationDistance = 0.15f;
	public float WaterYOffset = 4.5f;
	public float TimeBetweenPathSteps = 1.0f;
	public float TimeBeforeFallingInWater = 0.25f;

	public float TimeBeforeDiving = 0.5f;
	public float RunningJumpHeightMultiplier = 0.75f;

	public float YOffsetWhenSubmerged = -7.0f;
	public float YOffsetWhenHidden = -10.0f;
}
