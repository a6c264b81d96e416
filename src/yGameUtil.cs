/*
 * Shared helpers: the reference screen size and a percent roll.
 */
using UnityEngine;

public class yGameUtil
{
    public static yGameUtil Instance = new yGameUtil();

    public Vector2 WINDOW_SIZE = new Vector2(1280, 720);

    public bool ProbCalculator(int percent, int total)
    {
        // Percent 30 of total 100 is true for draws 0 to 29, so 30 in 100.
        return Random.Range(0, total) < percent;
    }
}
