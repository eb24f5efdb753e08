/*
 * Provides static entry points for initialization, event logging and purchase transactions; their
 * bodies are empty, so calling them has no effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Analytics : MonoBehaviour
{
    static Amplitude amplitude;

    static bool isInited = false;

    public static void Init()
    {
    }

    public static void LogEvent(string eventName, Dictionary<string, object> values = null)
    {
    }

    public static void Transaction(string productId, decimal price, string currency, string receipt, string signature)
    {
    }
}
