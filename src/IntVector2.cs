using System;

/// <summary>
/// A cell position of a block, serialized with the block lists.
/// </summary>
[Serializable]
public struct IntVector2
{
    public int x;
    public int y;

    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
