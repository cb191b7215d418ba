/*
 * A serializable horizontal range from xMin to xMax that can be edited in the Inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class Boundary  {
	public float xMin;
	public float xMax;
}
