/*
 * A serializable group of a start colour, end alpha, count (default 10) and offset (default zero).
 */
using UnityEngine;

[System.Serializable]
public class DamageFloaterSettings
{
    public Color ColorStart;
    public float AlphaEnd;
    public int Count = 10;
    public Vector3 Offset = Vector3.zero;
}
