/*
 * Each Ball component registers its serialized profile in a shared static table, keyed by its
 * sibling position plus one, then destroys its own object. Other code reads profiles from that
 * table by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour
{
    public static Dictionary<int, BallProfile> all = new Dictionary<int, BallProfile>();
    public BallProfile profile;

    private void Awake()
    {
        //根據索引值作為ID
        profile.id = this.transform.GetSiblingIndex() + 1;

        //將Ball物件加入靜態資料裡
        if (!all.ContainsKey(profile.id))
        {
            // A free ball is marked as owned when it is registered, so it can never show up as
            // unbought.
            if (profile.price == 0)
            {
                profile.IsBuy = true;
            }

            all.Add(profile.id, profile);
        }

        Destroy(this.gameObject);        
    }

    public static BallProfile GetProfile(int id)
    {
        return Ball.all[id];
    }

}
