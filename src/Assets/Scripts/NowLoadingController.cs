/*
 * Loading indicator that pulses twelve child flowers in turn, each shrinking from 0.8 scale to
 * zero over _timerTotal with a staggered start. When _hidden is set, it also follows the network
 * message window. While that window shows, it moves off screen and clears the loading flag, and it
 * returns otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class NowLoadingController : MonoBehaviour {

    [SerializeField]
    float _timerTotal = 1.0f;
    List<GameObject> _listFlower;
    [SerializeField]
    GameObject _hidden;
    BoxCollider _col;

    float _timer;

    float partsDelay;

    Vector3 firstPos;
    void Start () {
        _listFlower = new List<GameObject>();
        for(int i = 1; i <= 12; i++)
        {
            GameObject flower;
            if (_hidden == null) {
                flower = gameObject.transform.FindChild(string.Format("flower_{0:00}", i)).gameObject;
            } else {
                flower = _hidden.transform.FindChild(string.Format("flower_{0:00}", i)).gameObject;
            }
            _listFlower.Add(flower);
        }
        _col = GetComponent<BoxCollider>();
        if (_col != null)
        {
            _col.center = new Vector2(-4.0f, 1.0f);
        }
        partsDelay = (_timerTotal / _listFlower.Count);
        firstPos = transform.localPosition;
    }
	
	void Update ()
    {
        for (int i = 0; i < _listFlower.Count; i++) {
            // With _timerTotal 1, partsDelay is 1/12. At _timer 0.25, flower 3 has localTimer 0
            // and scale 0.8, while flower 4 wraps to about 0.917 and scale about 0.067.
            float localTimer = _timer - i * partsDelay ;
            if (localTimer < 0) {
                localTimer += _timerTotal;
            }
            _listFlower[i].transform.localScale = Vector3.one * 0.8f * (1.0f - localTimer / _timerTotal);
        }
         
        _timer += Time.deltaTime;
        if (_timer > _timerTotal) {
            _timer -= _timerTotal;
        }
        if (_hidden != null) {
            if (NetworkCommon.isMessageWindowShow) {
                CommonFunc._isLoading = false;
                transform.localPosition = new Vector3(2000, 0);
                CommonFunc.Obstruction(false, true);
            }
            else {
                transform.localPosition = firstPos;
                CommonFunc._isLoading = true;
                CommonFunc.Obstruction(true, true);
            }
        }  
	}
}
