/*
 * Four AI states: idle, patrolling, attacking and turning into position.
 */
using UnityEngine;

public enum AIState
{
	Idle,
	Patrol,
	Attacking,
	TurnPosition
}
