/*
 * Declares option enums and holds no behavior; where a member is assigned another member's value,
 * it is an alias that shares that value.
 */
using UnityEngine;
using UnityEngine.AI;

namespace AIDesigner
{
	public enum SpawnMode
	{
		SpawnAll,
		SpawnOneRandom
	}
	public enum CheckNoise
	{
		DoNotCheck,
		NoiseDetected,
		NoiseNotDetected,
		/// <summary>
		/// NoNoise and NoNoiseDetected both equal NoiseNotDetected, so all three compare equal.
		/// </summary>
		NoNoise = NoiseNotDetected,
		NoNoiseDetected = NoiseNotDetected
	}
	public enum DropDownBool
	{
		/// <summary>
		/// True is 0, so an unassigned field of this type defaults to True.
		/// </summary>
		True,
		False
	}
	public enum GoalType
	{
		MoveTo,
		Destroy,
		Find
	}
	public enum TargetRangeMode
	{
		DoNotCheck,
		MeleeRange,
		ShootRange,
		Both,
		None,
		/// <summary>
		/// RangedOnly equals ShootRange.
		/// </summary>
		RangedOnly = ShootRange
	}
	public enum TargetStrategy
	{
		TargetNearest,
		TargetClass,
		TargetMostWeight,
		TargetLeastWeight,
		TargetMostHealth,
		TargetLeastHealth,
		TargetMostInjured,
		TargetLeastInjured,
		TargetCustomObject
	}
	public enum ActorType
	{
		CharName,
		Faction,
		Tag
	}
	public enum Logic
	{
		AND,
		OR
	}
	public enum ObstacleAvoidance
	{
		None,
		Low,
		High
	}
	public enum MotorType
	{
		Standard,
		ForwardOnly
	}
	public enum ProcessType
	{
		NonVehicle,
		Vehicle
	}
}
