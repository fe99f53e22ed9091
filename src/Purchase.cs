/*
 * Each Purchase component registers its profile in a static table, keyed by sibling position plus
 * one unless that id is already taken, then destroys its own object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Purchase : MonoBehaviour
{
    public static Dictionary<int, PurchaseProfile> all = new Dictionary<int, PurchaseProfile>();
    public PurchaseProfile profile;

    private void Awake()
    {
        //根據索引值作為ID
        profile.id = this.transform.GetSiblingIndex() + 1;

        //將Purchase物件加入靜態資料裡
        if (!all.ContainsKey(profile.id))
        {
            all.Add(profile.id, profile);
        }

        Destroy(this.gameObject);
    }
}
