/*
 * One tile of a collection window: SetData stores the atlas, sprite name and active flag and fills
 * the image and detail text; ShowImg, on an active tile only, plays the OK sound, hides the NEW
 * icon and asks the CollectingSpecialWindowManager three parents up to show the large image.
 */
using UnityEngine;

public class SpecialImg : MonoBehaviour {

	// イメージスプライト.
	public UISprite img;
	// NEWアイコンオブジェクト
	public GameObject newIcon;
	// 詳細ラベル
	public UILabel detailLabel;

	// 状態.
	private string charId;
	private int imgNo;
	private bool isAcive;
	private string spriteName;
	private UIAtlas atlas;

	// 初期化.
	public void SetData(UIAtlas atlas, string spriteName, string detailText, bool isActive, bool newFlg){

		// 情報をセットする.
		isAcive = isActive;
		this.atlas = atlas;
		this.spriteName = spriteName;

		// 画像をセットする.
		img.atlas = atlas;
		img.spriteName = spriteName;

		// 詳細ラベルをセットする.
		detailLabel.text = detailText;

		// NEWアイコンが立っていたらだす
		if(newFlg) {
			newIcon.SetActive (true);
		}
	}

	// 画像を表示する.
	public void ShowImg()
	{
		if (isAcive) {
			SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
			// NEWアイコンが立っていたら消しておく
			newIcon.SetActive (false);
			// 大きい画像を出す.
			transform.parent.parent.parent.GetComponent<CollectingSpecialWindowManager> ().ShowImgView (atlas, spriteName);
		}
	}

	void Awake() {
	}
}
