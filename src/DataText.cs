/*
 * One localized string keyed by id; both id and text must be non-empty.
 */
using System;

[Serializable]
public class DataText : IData
{
    public string id;
    public string text;


    public bool IsValid()
    {
        return 0 < id.Length && 0 < text.Length;
    }

    public void PostSerialize()
    {
    }
}
