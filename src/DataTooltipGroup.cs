/*
 * Tooltip table loaded from a per-language path. PostSerialize moves the list into a dictionary
 * keyed by id, which Find and skill linking then read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class DataTooltipGroup : IDataGroup
{
    public List<DataTooltip> data;
    public Dictionary<string, DataTooltip> dict;


    public static string GetPath(string lang)
    {
        return string.Format("Json/Tooltips_{0}", lang);
    }

    public void PostSerialize()
    {
        dict = new Dictionary<string, DataTooltip>();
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

    public DataTooltip Find(string id)
    {
        DataTooltip ret = null;
        dict.TryGetValue(id, out ret);
        // Returns null for an unknown id; DataSkillGroup.Link stores that null as the skill's
        // tooltip.
        return ret;
    }
}
