/*
 * List of skill entries that are post-processed, validated, looked up by type name and linked to
 * tooltips. Link needs the tooltip group's dictionary, which that group's PostSerialize builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class DataSkillGroup : IDataGroup
{
    public List<DataSkill> data;


    public void PostSerialize()
    {
        foreach (var item in data)
        {
            item.PostSerialize();
        }
    }

    public bool IsValid()
    {
        return 0 < data.Count && data.All(x => x.IsValid());
    }

    public IData[] GetJson()
    {
        return data.ToArray();
    }

    public DataSkill Find(string type)
    {
        // Null or empty names fall back to "none". Matching on type_name is exact, and an unknown
        // name yields null.
        if (null == type || type.Length <= 0)
        {
            type = "none";
        }

        return data.Find((DataSkill x) => { return x.type_name == type; });
    }

    public void Link(DataTooltipGroup tooltips)
    {
        foreach (var skill in data)
        {
            // A missing tooltip id stores null, which fails IsValid for every skill type except
            // None.
            var tooltip = tooltips.Find(skill.tooltip);
            skill.SetTooltip(tooltip);
        }
    }
}
