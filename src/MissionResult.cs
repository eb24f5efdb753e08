/// <summary>
/// How a mission ends: Complete, Fail or NotComplete.
/// </summary>
public enum MissionResult { Complete, Fail, NotComplete }
