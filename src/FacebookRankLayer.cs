/*
 * Rebuilds the Facebook leaderboard each time it is shown. It clears the old rows, sorts the rank
 * list from GameSDKManager with UserComparer, and creates one row per user with its rank, name,
 * score and picture.
 */
using System;
using System.Collections;
using UnityEngine;

public class FacebookRankLayer : MonoBehaviour {
	public GameObject itemPrefab;
	public GameObject content;

	void OnEnable()
	{
        // GetComponentsInChildren also returns the content's own transform, which is why that
        // transform is skipped.
        foreach (Transform child in content.GetComponentsInChildren<Transform>())
        {
            if(child != content.transform)
            {
                Destroy(child.gameObject);
            }
        }

        ArrayList arrayList =  GameSDKManager.share.GetFacebookRankList();

        UserComparer comparer = new UserComparer();

        //根据積分排序
        arrayList.Sort(comparer);

		for (int i = 0; i < arrayList.Count; i++)
		{
            FacebookUserInfo info = (FacebookUserInfo)arrayList[i];
            FacebookRankItem item = UnityEngine.Object.Instantiate(itemPrefab).GetComponent<FacebookRankItem>();
            item.transform.parent = content.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            // The loop index is passed as the rank, so the first row gets 0.
            item.SetRanking(i);
            item.SetName(info.name);
            item.SetScore(info.score);
            item.downloadPicture(info.imageSource);

        }
	}

	public void CloseBtnCallback() {
		gameObject.SetActive (false);
	}

}
