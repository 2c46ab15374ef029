/*
 * Localized text table loaded from a per-language path. PostSerialize moves the list into a
 * dictionary keyed by id and empties the list, so GetJson and Find read the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class DataTextGroup : IDataGroup
{
    public List<DataText> data;
    public Dictionary<string, DataText> dict;


    public static string GetPath(string lang)
    {
        return string.Format("Json/Texts_{0}", lang);
    }

    public void PostSerialize()
    {
        dict = new Dictionary<string, DataText>();
        foreach (var item in data)
        {
            // Dictionary.Add throws on a duplicate id, so ids must be unique.
            dict.Add(item.id, item);
        }
        data.Clear();

        foreach (var item in dict.Values)
        {
            item.PostSerialize();
        }
    }

    public bool IsValid()
    {
        return 0 < dict.Count && this.dict.Values.All(x => x.IsValid());
    }

    public IData[] GetJson()
    {
        return dict.Values.ToArray();
    }

    public string Find(string id)
    {
        DataText ret = null;
        dict.TryGetValue(id, out ret);
        // An unknown id returns the id itself, so a missing translation shows its key.
        return null != ret ? ret.text : id;
    }
}
