/*
 * Drives a treasure chest on an island. Its children are shown only while the scene's Charactor
 * object is active. A tap either opens the treasure and removes the chest or shows a notify
 * window, depending on the island kind and today's count. RemoveTreasure disables the collider and
 * fades the chest's renderers before destroying it.
 */
using System.Collections;
using UnityEngine;

public class TreasureController : MonoBehaviour
{
    public Renderer[] rendererList;

    private GameObject charactorObj;
    private Transform tran;

    private void Awake()
    {
        // Awake requires a Charactor child under the scene root, and Update reads it on every
        // frame.
        charactorObj = CommonFunc.GetSceneRootTran().FindChild("Charactor").gameObject;
        tran = transform;
    }

    private void Update()
    {
        if (charactorObj.activeSelf)
        {
            foreach (Transform child in tran)
            {
                child.gameObject.SetActive(true);
            }
        } else
        {
            foreach (Transform child in tran)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

	private void OnClickEvent()
	{
        if (!CommonFunc.TouchEventCheck("6010200013", false)) return;

        // A count of 0 for the current island kind opens the treasure directly. Any other count
        // shows the notify window, passing this chest along. Other island kinds do nothing.
        var treasureData = PlayerDataCenter.TreasureData;

        // 持ってるかどうかはそれぞれの条件で
		if (CommonFunc.islandKind == CommonConst.IslandKind.MY_ISLAND && treasureData.TodayMyIslandGetTreasureCount == 0)
        {
            // 獲得できる宝箱を持っていないなら宝箱窓出す
			CommonFunc.OpenTreasure();
            Destroy(gameObject);
		} else if (CommonFunc.islandKind == CommonConst.IslandKind.MY_ISLAND)
        {
            // 獲得できる宝箱を持っているので、その関する窓出す
			GameObject window = CommonFunc.CreateWindow("Prefabs/Common/Window/TreasureNotifyWindow", "TreasureNotifiWindow", SoundManager.SeName.None);
            window.GetComponent<TreasureNotifyWindowManager>().SetData(gameObject, 2);
		} else if (CommonFunc.islandKind == CommonConst.IslandKind.FRIEND_ISLAND && treasureData.TodayFriendIslandGetTreasureCount == 0)
        {
            // 獲得できる宝箱を持っていないなら宝箱窓出す
			CommonFunc.OpenTreasure();
            Destroy(gameObject);
		} else if (CommonFunc.islandKind == CommonConst.IslandKind.FRIEND_ISLAND)
		{
			// 獲得できる宝箱を持っているので、その関する窓出す
			GameObject window = CommonFunc.CreateWindow("Prefabs/Common/Window/TreasureNotifyWindow", "TreasureNotifiWindow", SoundManager.SeName.None);
			window.GetComponent<TreasureNotifyWindowManager>().SetData(gameObject, 2);
		}
	}

    public void RemoveTreasure()
    {
        // Disabling the collider first stops further taps during the fade.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        StartCoroutine(RemoveAnim());
    }

    IEnumerator RemoveAnim()
    {
        float nowTime = 0;
        float removeTime = 2f;
        while(nowTime < removeTime)
        {
            // 20ミリ秒ごとに更新
            nowTime += 0.02f;
            for (int i = 0; i < rendererList.Length; i++) {
                // Alpha drops by 0.01 per 0.02 s wait, from 0.99 toward 0 in about 100 steps. For
                // example, at a nowTime of 0.5 it is 0.75.
                float alpha = 1f - (nowTime / removeTime);
                alpha = Mathf.Clamp(alpha, 0f, 1f);
                rendererList[i].material.SetFloat("_Alpha", alpha);
            }
            yield return new WaitForSeconds(0.02f);
        }

        Destroy(gameObject);
    }
}
