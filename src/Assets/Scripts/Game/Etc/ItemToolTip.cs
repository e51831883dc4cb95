/*
 * Keeps a tooltip attached to a target transform every frame: it sits 0.2 above the target, and
 * the height it reaches decides how it is shown. Above y 0.7 its children are deactivated. Between
 * 0.4 and 0.7 it is moved beside and slightly below the target, toward the screen centre. At 0.4
 * or lower it stays directly above the target.
 */
using UnityEngine;

public class ItemToolTip : MonoBehaviour {


    /// <summary>ポジションターゲット</summary>
    public Transform target;
    /// <summary>
    /// Starts true, so the first ShowTip(false) deactivates the children. ShowTip only loops over
    /// children when the requested state differs from this flag.
    /// </summary>
    private bool isShow = true;

    // Update is called once per frame
    void Update()
    {
        SetPos();
    }

    /// <summary>ポジション設定</summary>
    public void SetPos()
    {
        if(target != null)
        {
            transform.position = target.position + new Vector3(0, 0.2f, 0);

            if (transform.position.y > 0.7f)
            {
                if (isShow)
                {
                    ShowTip(false);
                }
            }
            else if (transform.position.y > 0.4f)
            {
                ShowTip(true);
                if (transform.position.x > 0f)
                {
                    // The x tested equals the target's x, since only y was offset. A target at x
                    // 0.5 puts the tip at x -0.13 (left side); a target at x -0.5 puts it at x
                    // 0.13.
                    transform.position = target.position + new Vector3(-0.63f, -0.25f, 0);
                }
                else
                {
                    transform.position = target.position + new Vector3(0.63f, -0.25f, 0);
                }
            }
            else
            {
                ShowTip(true);
            }
        }
    }

    // ツールチップ表示の切り替え
    private void ShowTip(bool flg)
    {
        if (isShow != flg)
        {
            isShow = flg;
            foreach (Transform tran in transform)
            {
                tran.gameObject.SetActive(flg);
            }
        }
    }
}
