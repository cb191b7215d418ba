/*
 * Plain data record for an award: id, type, score, and a min–max range.
 */
using UnityEngine;

public class BoxAward  {
    public int Id;
    public int Type;
    public int Score;
    public int Min;
    public int Max;
}
