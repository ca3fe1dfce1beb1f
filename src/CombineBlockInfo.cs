using System;
using System.Collections.Generic;

/// <summary>
/// One combinable block: its cells, its property, its attack and its id. Serialized in the save.
/// </summary>
[Serializable]
public class CombineBlockInfo
{
    public enum eBlockProperty
    {
        Fire,
        Ice,
        Lightning,
        Death
    }

    public List<IntVector2> posList = new List<IntVector2>();
    public eBlockProperty blockProperty;
    public int attack;
    public string id;
}
