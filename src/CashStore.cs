/*
 * Adds one PurchaseItem row under this object for each profile in the Purchase table whose type is
 * cash. The rows are created once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashStore : MonoBehaviour {

    public GameObject _itemPrefab;
	void Start () {
		//檢查靜態物件是否存在
        if(Purchase.all.Count > 0)
        {
            // Reads ids 1 through Count, matching the consecutive ids Purchase assigns from
            // sibling positions. The filter keeps only cash entries.
            for(int i = 1; i <= Purchase.all.Count; i++)
            {
                PurchaseProfile profile = Purchase.all[i];
                if(profile.type == MoneyType.Cash)
                {
                    GameObject go =  GameObject.Instantiate<GameObject>(this._itemPrefab);
                    go.transform.SetParent(this.transform);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    PurchaseItem pItem = go.GetComponent<PurchaseItem>();
                    pItem.InitItem(profile);
                }
            }
        }
	}

}
