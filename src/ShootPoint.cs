/*
 * Holds one serializable shot position as an angle and a z value.
 */
using System;
using UnityEngine;

[Serializable]
public struct ShootPoint
{
	public float angle;

	public float z;
}
