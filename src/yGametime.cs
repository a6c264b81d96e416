/*
 * Shared access to the frame's delta time.
 */
using UnityEngine;

public class yGametime
{
    public static yGametime Instance = new yGametime();

    public float GameTimeDelta
    {
        get { return Time.deltaTime; }
    }
}
