/*
 * Adds one EnergyItem row under this object for every entry in the Energy table. The rows are
 * built once, in Start.
 */
using UnityEngine;

public class EnergyStore : MonoBehaviour {
    public GameObject _itemPrefab;

    //Energy store
	void Start () {
        //檢查物件是否存在
        if (Energy.all.Count > 0)
        {
            // Ids are read from 1 through Count, which relies on the consecutive sibling-based ids
            // Energy assigns. Unlike the purchase stores, no entry is filtered out.
            for(int i = 1; i <= Energy.all.Count; i++)
            {
                EnergyProfile profile = Energy.all[i];
                {

                    GameObject go = GameObject.Instantiate<GameObject>(this._itemPrefab);
                    go.transform.SetParent(this.transform);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    EnergyItem eItem = go.GetComponent<EnergyItem>();
                    eItem.InitItem(profile);
                }
            }
        }
	}
	
}
