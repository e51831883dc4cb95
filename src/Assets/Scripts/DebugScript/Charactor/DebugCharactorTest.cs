/*
 * Debug viewer for character models. It takes the children of _charactorLayer that carry NpcBase
 * and sorts them by the number in their names. It then builds one button per character and one per
 * animation state of the first character. Clicking a character button hides the current character,
 * shows and centres the match, starts its idle animation and moves the red highlight to that
 * label. Clicking an animation button plays that state through NpcBase and highlights it. The
 * selected character and the two last-clicked labels are the state these callbacks share.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
public class DebugCharactorTest : MonoBehaviour
{
	private List<GameObject> _charactorList;
	[SerializeField]
	private GameObject _charactorLayer;
	private GameObject _charactor;
	private Vector3 animationMenuButtonPosition;
	[SerializeField]
	private GameObject _animationButtonLayer;
	[SerializeField]
	private GameObject _charactorButtonLayer;
	[SerializeField]
	private GameObject _animationMenuObject;
	
	[SerializeField]
	private GameObject _animationButtonReference;
	[SerializeField]
	private GameObject _charactorButtonReference;

	private Vector3 HIDE_POS = new Vector3(0.0f, -500.0f, 0.0f);
	private Vector3 animationMenuButtonPositionStride = new Vector3(0.0f, -120.0f, 0.0f);

	void Start()
	{
		this.AllCharactorSetting();
		// Requires at least one child with NpcBase; an empty list makes this index throw.
		this._charactor = this._charactorList[0];
		this.LoadCharactorButton();
		this.LoadAnimationButton(this._charactor);
		this._animationButtonReference.SetActive(false);
		this._charactorButtonReference.SetActive(false);
		this.ResetAllCharactorPosition();
	}

	// キャラクターの読み込み
	private void AllCharactorSetting()
	{
		this._charactorList = new List<GameObject>();
		for(int i=0; i<this._charactorLayer.transform.childCount; i++){
			Transform _tf = this._charactorLayer.transform.GetChild(i);
			NpcBase _nb = _tf.GetComponent<NpcBase>() ;
			// Children without NpcBase are left out of every menu, so the NpcBase lookups on
			// _charactor always find the component.
			if(_nb != null){
				this._charactorList.Add(_tf.gameObject);
			}else{

				Debug.LogWarning
					(_tf.name+":コンポーネント NPC Baseが設定されていません！\n"+
					 "NPCBaseをアタッチし、Character Model Rootに自身のモデルデータのゲームオブジェクトを入れてください");
			}
			Renderer _r = _tf.GetComponentInChildren<Renderer>();
			// Warns when the first renderer's material name contains body but its shader is not
			// Custom/TransparentCharactor. The check runs for every child, including those just
			// skipped.
			if(_r != null && _r.material.name.Contains("body") 
				&& _r.sharedMaterial.shader.name != "Custom/TransparentCharactor"){
					Debug.LogWarning
					(_tf.name+":シェーダの設定が正しくありません\n"+
					 "マテリアルのシェーダをCustom/TransparentCharactorシェーダに変更してください");
			}
		}

		// 番号順に並び替える。
		this._charactorList.Sort(
		delegate(GameObject a ,GameObject b) {
			Regex  regex = new Regex("[^0-9]");	
			string ma = regex.Replace(a.name, string.Empty); 
			string mb = regex.Replace(b.name, string.Empty); 
			// Only digits are compared, so npc3 sorts before npc12 (3 - 12 < 0). A name with no
			// digits leaves an empty string, and int.Parse throws on it.
			return int.Parse(ma) - int.Parse(mb);
		}
		);

		//　とりあえず全員非表示
		foreach (GameObject _c in this._charactorList){
			_c.SetActive(false);
		}
	}
	
	private void ResetAllCharactorPosition()
	{
		//　とりあえず全員の位置を更新
		foreach (GameObject _c in this._charactorList){
			_c.transform.localPosition = HIDE_POS;
		}
		// Every character is parked at y = -500 first, then the selected one is moved back to the
		// origin.
		this._charactor.transform.localPosition = Vector3.zero;
	}
	
	
	// アニメーション切り替えメニューを生成
	private void LoadAnimationButton(GameObject _c){
		Animation _a = _c.GetComponent<Animation>();
		
		Vector3 newMenuPosition = Vector3.zero;
		// Enumerating an Animation component yields one AnimationState per clip, so one button is
		// made for each clip of the character passed in.
		foreach (AnimationState _s in _a){
			string aniName = _s.name ;
			GameObject _go =(GameObject)Instantiate(this._animationButtonReference);
			_go.transform.parent = this._animationButtonLayer.transform;

			_go.transform.localPosition = newMenuPosition;
			_go.transform.localScale = Vector3.one;
			_go.SetActive(true);
				UILabel _la = _go.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			_la.text = aniName;
			_la.name = aniName;
			newMenuPosition+=animationMenuButtonPositionStride;

		}
	}
	
	// キャラクター切り替えメニューを生成
	private void LoadCharactorButton(){
		Vector3 newMenuPosition = Vector3.zero;
		foreach(GameObject _c in this._charactorList){
			string aniName = _c.name ;
			GameObject _go =(GameObject)Instantiate(this._charactorButtonReference);
			_go.transform.parent = this._charactorButtonLayer.transform;
			
			_go.transform.localPosition = newMenuPosition;
			_go.transform.localScale = Vector3.one;
			_go.SetActive(true);
			UILabel _la = _go.transform.GetChild(0).gameObject.GetComponent<UILabel>();
			_la.text = aniName;
			// SetCharactor compares this renamed label object's name with each character's name.
			_la.name = aniName;
			
			newMenuPosition+=animationMenuButtonPositionStride;
		}
	}
	
	
	void Update()
	{
	
	}
	
	// 　選ばれてるボタンの色を変えるよう。
	private GameObject lastLabelGameObject = null;
	private GameObject lastLabelGameObjectAnimation = null;

	// 立ってるキャラを切り替える
	public void SetCharactor (GameObject label){

		if (this._charactor != null) {
			this._charactor.SetActive (false);
		}

		foreach (GameObject _c in this._charactorList) {
			if (_c.name == label.name) {
				this._charactor = _c;
				this._charactor.SetActive (true);
			}
		}

		this.ResetAllCharactorPosition (); 
		NpcBase _npc = this._charactor.GetComponent<NpcBase>();
		if(_npc.enabled){
			_npc.SetAnimation("idle");
		}
		
		if(this.lastLabelGameObject != null){
			UILabel _la = this.lastLabelGameObject.GetComponent<UILabel>();
			_la.gradientTop    = Color.black;
		}
		this.lastLabelGameObject = label;
		UILabel _lab = this.lastLabelGameObject.GetComponent<UILabel>();
		_lab.gradientTop    = Color.red;
		// Switching characters turns the animation label black but keeps the reference, so the
		// next SetAnimation call resets the same label again.
		if(this.lastLabelGameObjectAnimation != null){
			UILabel _la = this.lastLabelGameObjectAnimation.GetComponent<UILabel>();
			_la.gradientTop    = Color.black;
		}

	}

	
	// キャラのアニメーションを切り替える
	public void SetAnimation (GameObject label){
		UILabel _la = label.GetComponent<UILabel>();
		Debug.Log("set animation "+_la.text);
		NpcBase _npc = this._charactor.GetComponent<NpcBase>();
		// The animation menu lists only the first character's states, but the chosen name is
		// passed to whichever character is selected now.
		_npc.SetAnimation(_la.text);


		// 　選ばれてるボタンの色を変えるよう。
		if(this.lastLabelGameObjectAnimation != null){
			UILabel _la2 = this.lastLabelGameObjectAnimation.GetComponent<UILabel>();
			_la2.gradientTop    = Color.black;
		}
		
		this.lastLabelGameObjectAnimation = label;
		UILabel _la3 = this.lastLabelGameObjectAnimation.GetComponent<UILabel>();
		_la3.gradientTop    = Color.red;
	}

	
	// キャラの向きを左にする
	public void SetCharactorLFlip(){
		NpcBase _npc = this._charactor.GetComponent<NpcBase>();
		_npc.BodyLFlip();
	}

	// キャラの向きを右にする
	public void SetCharactorRFlip(){
		NpcBase _npc = this._charactor.GetComponent<NpcBase>();
		_npc.BodyRFlip();
	}
}
