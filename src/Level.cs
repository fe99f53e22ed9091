/*
 * Registers the LevelProfile of each child object under an id equal to its sibling index plus one,
 * then destroys the object. The dictionary is static, so entries outlive later loads, and a
 * repeated id keeps its first profile.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour
{
    public LevelProfile profile;

    public static Dictionary<int, LevelProfile> all = new Dictionary<int, LevelProfile>();

    private void Awake()
    {
        this.profile.id = this.transform.GetSiblingIndex() + 1;
        if (Level.all.ContainsKey(this.profile.id) == false)
        {
            Level.all.Add(this.profile.id, this.profile);
        }
        Destroy(this.gameObject);
    }
}
