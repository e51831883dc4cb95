/*
 * Debug viewer that loads twelve crop prefabs through ResourceManager.LoadResourceAsync callbacks
 * into an object layer, then builds a vertical list of buttons named after them. Pressing a button
 * shows that object and hides the previous one. Button lists can also be built from an object's
 * animation states or step objects. SetAnimation and SetStep pass a label's text to the PlantBase
 * on the shown object, so SetObject must have run before either of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugVgtbTest : MonoBehaviour {

    Vector3 animationMenuButtonPosition;
    /// <summary>
    /// Each new button is placed 120 units below the previous one, so every list grows downward
    /// from its layer's origin.
    /// </summary>
    Vector3 animationMenuButtonPositionStride = new Vector3(0, -120, 0);

    [SerializeField]
    List<GameObject> _objectList;

    [SerializeField]
    GameObject _object; //表示しているオブジェクト

    [SerializeField]
    GameObject _objectLayer; //オブジェクトの選択肢のレイヤー

    [SerializeField]
    GameObject _animationButtonLayer; // アニメーションボタンのレイヤー
    [SerializeField]
    GameObject _objectButtonLayer; // オブジェクトボタンのレイヤー
    [SerializeField]
    GameObject _stepButtonLayer; // アニメーションステップボタンのレイヤー

    [SerializeField]
    GameObject _animationMenuObject; // 表示モード変更のレイアウトを表示いているゲームオブジェクト

    //----------------------------------------------------------------------------------------------------//

    [SerializeField]
    GameObject _animationButtonReference;
    [SerializeField]
    GameObject _objectButtonReference;
    [SerializeField]
    GameObject _stepButtonReference;

	void Start () {
        LoadObject();
        AllObjectSetting();

        // The reference buttons serve as hidden templates for Instantiate, and each clone is
        // switched on explicitly with SetActive(true).
        _animationButtonReference.SetActive(false);
        _objectButtonReference.SetActive(false);
        _stepButtonReference.SetActive(false);
	}

    // オブジェクトをロードする
    private void LoadObject() {

        int maxFlowerCount = 12; // 経つ草の最大数

        _objectList = new List<GameObject>();

        // Item numbers run from 1 to 12 and become names such as "item001" through "item012".
        for (int i = 1; i <= maxFlowerCount; ++i) {

            var loadItemNo = string.Format("item{0:000}", i);
            // A for-loop variable is shared by all iterations, so the lambda captures this
            // per-iteration copy instead of i.
            var index = i;

            ResourceManager.LoadResourceAsync("Prefabs/Crop/" + loadItemNo, (obj) => {
                Debug.Log("loaded " + loadItemNo);
                GameObject load            = Instantiate(obj) as GameObject;
                load.transform.parent      = _objectLayer.transform;
                load.transform.localPosition     = MakePosition(index);
                load.transform.localScale  = Vector3.one * 1.5f;

                // Objects are appended in the order their callbacks run, which need not match the
                // item number.
                _objectList.Add(load);

                // The object buttons are built once, when the twelfth object has been added.
                if (_objectList.Count == maxFlowerCount) {
                    LoadObjectButton();
                }
            });
        }
    }

    // 全てのオブジェクトの設定
    private void AllObjectSetting() {
    }

    // チェックボックス型のオブジェクトをレイアウトに並べる
    private Vector3 MakePosition(int number) {

        int x = 3;
        int y = 4;

        // For example, number 5 gives _x = 5 % 4 = 1 and _y = (5 - 1) / 3 = 1 by integer division.
        // That yields x = 300 / 3 * 1 + 300 * 1.5 = 550 and y = 600 - 1 * 600 / 4 = 450.
        int _x = number % y; // x軸
        int _y = (number - _x) / x; // y軸

        float objectLayerHeight = 600;
        float objectLayerWidth  = 300;

        // xはレイアウト作成が18から始まっているので*x
        // 配置した所から更に配置開始位置をxに合わせるために * (x * 0.5)をしています。
        // yは左端で整列を行うためしているので特に弄ること無くそのままで利用可能です。
        return new Vector3(objectLayerWidth / x * _x + objectLayerWidth * (x * 0.5f), 
                            objectLayerHeight - _y * objectLayerHeight / y, 0);
    }

    // アニメーション選択ボタンをロードする
    private void LoadAnimationButton(GameObject _c) {

        // Each AnimationState yielded by the plant's Animation gets one button, labelled with the
        // state's name.
        var anim = _c.GetComponent<PlantBase>().Animation;

        Vector3 listPos = Vector3.zero;

        foreach (AnimationState itr in anim) {

            string animeName = itr.name;

            GameObject load                = Instantiate<GameObject>(_animationButtonReference);
            load.transform.parent          = _animationButtonLayer.transform;
            load.transform.localPosition   = listPos;
            load.transform.localScale      = Vector3.one;
            load.SetActive(true);

            var text                       = load.transform.GetChild(0).gameObject.GetComponent<UILabel>();
            text.text                      = animeName;
            text.name                      = animeName;

            listPos += animationMenuButtonPositionStride;
        }
    }

    // アニメーションのステップ数のボタンをロードする
    private void LoadStepButton(GameObject _c) {

        var plant = _c.GetComponent<PlantBase>();

        Vector3 listPos = Vector3.zero;

        // One button per step index from 0 to StepCount - 1, each labelled with that step object's
        // name.
        for (var i = 0; i < plant.StepCount; ++i) {

            var stepObj = plant.GetStepObject(i);

            string animeName = stepObj.name;

            GameObject load = Instantiate<GameObject>(_stepButtonReference);
            load.transform.parent = _stepButtonLayer.transform;
            load.transform.localPosition = listPos;
            load.transform.localScale = Vector3.one;
            load.SetActive(true);

            var text = load.transform.GetChild(0).gameObject.GetComponent<UILabel>();
            text.text = animeName;
            text.name = animeName;

            listPos += animationMenuButtonPositionStride;
        }
    }

    // オブジェクトボタンをロードする
    private void LoadObjectButton() {

        Vector3 listPos = Vector3.zero;

        foreach (GameObject itr in _objectList) {

            string objectName = itr.name;

            GameObject load                = Instantiate<GameObject>(_objectButtonReference);
            load.transform.parent          = _objectButtonLayer.transform;
            load.transform.localPosition   = listPos;
            load.transform.localScale      = Vector3.one;
            load.SetActive(true);

            var text                       = load.transform.GetChild(0).gameObject.GetComponent<UILabel>();
            text.text                      = objectName;
            // Naming the label's GameObject after the object lets SetObject match the pressed
            // label by name against _objectList.
            text.name                      = objectName;

            listPos += animationMenuButtonPositionStride;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    // ゲームオブジェクト
    public void SetObject(GameObject label) {

        if(_object != null) { // 前のオブジェクトを非表示にする
            _object.SetActive(false);
        }

        // Every object whose name equals the label's is activated, and the last match becomes
        // _object. With no match, the previous object stays hidden but remains in _object.
        foreach (GameObject itr in _objectList) {
            if (itr.name == label.name) {
                _object = itr;
                _object.SetActive(true); // ゲームオブジェクトを表示する
            }
        }
    }

    // アニメーションの再生
    public void SetAnimation(GameObject label) {
        var text = label.GetComponent<UILabel>();
        Debug.Log("set animation " + text.text);
        var plant = _object.GetComponent<PlantBase>();
        plant.SetAnimation(text.text);
    }

    public void SetStep(GameObject label) {

        var text = label.GetComponent<UILabel>();
        string numTxt = text.text.ToString();
        // A label such as "step3" becomes "3", which parses to 3 and is sent as zero-based index
        // 2. Text that does not parse after removing "step" is ignored.
        numTxt = numTxt.Replace("step", string.Empty);
        int val;
        if (int.TryParse(numTxt, out val)) {
            Debug.Log("set step " + val);
            var plant = _object.GetComponent<PlantBase>();
            plant.SetStep(val - 1, true);
        }
    }
}
