using System;

public static class Util
{
    /// <summary>
    /// A new unique id on each call.
    /// </summary>
    public static string GetRandomID()
    {
        return Guid.NewGuid().ToString();
    }
}
