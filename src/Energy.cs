/*
 * Each Energy component registers its profile in a static table, keyed by sibling position plus
 * one unless that id is already taken, then destroys its own object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Energy : MonoBehaviour
{
    public static Dictionary<int, EnergyProfile> all = new Dictionary<int, EnergyProfile>();
    public EnergyProfile profile;

    private void Awake()
    {
        //根據索引值作為ID
        profile.id = this.transform.GetSiblingIndex() + 1;

        //將Energy物件加入靜態資料裡
        if (!all.ContainsKey(profile.id))
        {
            all.Add(profile.id, profile);
        }

        Destroy(this.gameObject);
    }
}
