/*
 * Every method has an empty body, so logging and assertion calls anywhere compile but have no
 * effect at run time.
 */
using UnityEngine;

public static class cs_Debug
{
    public static void Log(string message)
    {
    }
    public static void LogWarning(string message)
    {
    }
    public static void LogError(string message)
    {
    }

    public static void Assert(bool condition, string message)
    {
    }

    public static void Assert(bool condition)
    {
    }
}
