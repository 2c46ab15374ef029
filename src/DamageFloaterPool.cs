/*
 * Keeps a reusable list of floating text pop-ups for each of six kinds: damage, HP, armor, weapon,
 * gold and score. Awake prebuilds a few instances per kind from that kind's prefab. Each Push call
 * reads a format text, takes a free instance from the kind's list (or makes and appends a new
 * one), fills in the number and starts it at the given position. A floater counts as free while
 * its component is disabled, and the lists only grow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pools floating pop-ups per kind; a kind with no free instance gets a new one, which is added
/// to the pool.
/// </summary>
public class DamageFloaterPool : MonoBehaviour
{
    public GameObject DamagePrefab;
    public GameObject HPPrefab;
    public GameObject ArmorPrefab;
    public GameObject WeaponPrefab;
    public GameObject GoldPrefab;
    public GameObject ScorePrefab;

    /// <summary>
    /// One list per kind; every entry is made by Create from the matching prefab and parented under
    /// this object.
    /// </summary>
    List<DamageFloater> m_damages;
    List<DamageFloater> m_hps;
    List<DamageFloater> m_armors;
    List<DamageFloater> m_weapons;
    List<DamageFloater> m_golds;
    List<DamageFloater> m_scores;

    void Awake()
    {
        GameObjectUtil.RemoveChildren(this);
        m_damages = new List<DamageFloater>();
        m_hps = new List<DamageFloater>();
        m_armors = new List<DamageFloater>();
        m_weapons = new List<DamageFloater>();
        m_scores = new List<DamageFloater>();
        m_golds = new List<DamageFloater>();
        // Prebuilds five damage and five score floaters and one of every other kind; while all
        // five damage floaters are enabled, the next damage hit makes GetOrCreate add a sixth.
        InitFloaters(ref m_damages, DamagePrefab, 5);
        InitFloaters(ref m_hps, HPPrefab, 1);
        InitFloaters(ref m_weapons, WeaponPrefab, 1);
        InitFloaters(ref m_armors, ArmorPrefab, 1);
        InitFloaters(ref m_golds, GoldPrefab, 1);
        InitFloaters(ref m_scores, ScorePrefab, 5);
    }

    private void InitFloaters(ref List<DamageFloater> list, GameObject prefab, int count)
    {
        list.Clear();
        for (int i = 0; i < count; i++)
        {
            DamageFloater floater = Create(prefab);
            list.Add(floater);
        }
    }

    public void PushDamage(Vector3 position, int value)
    {
        // The text entry is used as a string.Format pattern with the pushed value as {0}.
        string format = GVar.Data.Texts.Find("floater_damage");
        Push(ref m_damages, DamagePrefab, position, value, format);
    }

    public void PushScore(Vector3 position, int value)
    {
        string format = GVar.Data.Texts.Find("floater_score");
        Push(ref m_scores, ScorePrefab, position, value, format);
    }

    public void PushGold(Vector3 position, int value)
    {
        string format = GVar.Data.Texts.Find("floater_gold");
        Push(ref m_golds, GoldPrefab, position, value, format);
    }

    public void PushHP(Vector3 position, int value)
    {
        string format = GVar.Data.Texts.Find("floater_hp");
        Push(ref m_hps, HPPrefab, position, value, format);
    }

    public void PushWeapon(Vector3 position, int value)
    {
        string format = GVar.Data.Texts.Find("floater_weapon");
        Push(ref m_weapons, WeaponPrefab, position, value, format);
    }

    public void PushArmor(Vector3 position, int value)
    {
        string format = GVar.Data.Texts.Find("floater_armor");
        Push(ref m_armors, ArmorPrefab, position, value, format);
    }

    /// <summary>
    /// Shared by every Push method: get a free or new floater of the kind, set its text, then start
    /// it at the position shifted by its scaled offset.
    /// </summary>
    private void Push(ref List<DamageFloater> list, GameObject prefab, Vector3 position, int value, string format)
    {
        DamageFloater floater = GetOrCreate(ref list, prefab);
        if (floater != null)
        {
            floater.SetText(string.Format(format, value));
            // The first CanvasScaler found in the scene is used, and it is looked up on every
            // push.
            CanvasScaler scaler = FindObjectOfType<CanvasScaler>();
            Vector3 compensate = floater.Offset;
            // Offset is scaled per axis by screen size over the reference resolution; e.g. y 50
            // with reference height 960 on a 1920-pixel-high screen becomes 100.
            compensate.x *= (float)Screen.width / scaler.referenceResolution.x;
            compensate.y *= (float)Screen.height / scaler.referenceResolution.y;
            floater.StartFloating(position + compensate);
        }
    }

    private DamageFloater GetOrCreate(ref List<DamageFloater> list, GameObject prefab)
    {
        DamageFloater floater = GetInactive(ref list);
        if (floater != null)
        {
            return floater;
        }

        floater = Create(prefab);
        list.Add(floater);
        return floater;
    }

    private DamageFloater GetInactive(ref List<DamageFloater> list)
    {
        // Linear scan that returns the first floater whose component is disabled, or null when all
        // are enabled or the list is empty.
        foreach (DamageFloater floater in list)
        {
            if (!floater.enabled)
            {
                return floater;
            }
        }

        return null;
    }

    private DamageFloater Create(GameObject prefab)
    {
        // Instantiates the whole prefab but keeps only the DamageFloater found anywhere in its
        // hierarchy, reparented under this pool; StopFloating runs before the floater is stored or
        // handed out.
        GameObject obj = GameObject.Instantiate(prefab);
        DamageFloater floater = obj.GetComponentInChildren<DamageFloater>();
        floater.transform.SetParent(transform);
        floater.StopFloating();
        return floater;
    }
}
