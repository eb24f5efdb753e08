/// <summary>
/// Mission type; IMissionController.createInstance picks the rules from it.
/// </summary>
public enum Mission { Destroy, DestroyBeforeArea }
