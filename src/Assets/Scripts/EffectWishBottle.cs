/*
 * Wish-bottle effect. Start resolves which letter the bottle holds from master event data, or
 * destroys the object when the event id is empty or the letter cannot be resolved. A tap on its 2D
 * collider runs OpenBottle once, moving the bottle into the UI layer and showing the tap
 * animation. The bottle hands itself to the WishBottleAnimeNotification on the tap sprite, and
 * OpenLetterNotification opens a window with the letter's trimmed title and text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class EffectWishBottle : MonoBehaviour
{
    [SerializeField] private GameObject _wait;
    [SerializeField] private GameObject _tap;
    [SerializeField] private SpriteRenderer _tapSprite;
    [SerializeField] private GameObject _TapWave;
    [SerializeField] private GameObject _Effect;
    [HideInInspector] public Vector3 _pos;

    private Coroutine _bottleCoroutine;

    private BoxCollider2D _Collider;

    private string _type;
    [HideInInspector] public string _eventId = string.Empty;

    private bool _isTouch = true;
    public bool IsTouch { get { return _isTouch; } set { _isTouch = value; } }
    private string _LetterNumber = string.Empty;
    private string _title = string.Empty;
    private string _text = string.Empty;

    void Start()
    {
        if (string.IsNullOrEmpty(_eventId))
        {
            Destroy(gameObject);
            return;
        }
        _Collider = GetComponent<BoxCollider2D>();
        _tapSprite.GetComponent<WishBottleAnimeNotification>().SetEffectWishBottle(this);

        _tap.SetActive(false);
        _TapWave.SetActive(false);
        _wait.SetActive(true);
        Debug.Log(_eventId);
        // LotteryType decides how the letter number is formed. "2" appends a saved bookmark, "1"
        // draws a random letter, "0" keeps the event id, and anything else destroys the bottle.
        MasterOperationEvent moe = MasterDataCenter.getMasterOperationEvent[_eventId];
        _type = moe.LotteryType;

        _LetterNumber = _eventId;

        if (_type == "2")
        {
            // With no saved bookmark, the suffix is "01", giving the event id followed by "01".
            String position = PlayerPrefs.GetString("wish_bookmarkt", "01");
            _LetterNumber += position;
        }
        else if (_type == "1")
        {
            Dictionary<string, MasterBottleLetterLottery> masterLotterytable = MasterDataCenter.getMasterBottleLetterLottery;
            float[] probability = new float[masterLotterytable.Count];
            string[] lotteryID = new string[masterLotterytable.Count];

            int _i = 0;
            float probabilitySum = 0f;
            foreach (KeyValuePair<string, MasterBottleLetterLottery> kvp in masterLotterytable)
            {
                probability[_i] = kvp.Value.Probability;
                probabilitySum += probability[_i];
                lotteryID[_i] = kvp.Value.ID;
                _i++;
            }
            // The draw scales to whatever the weights total, so this check only rejects tables
            // whose probabilities add up to more than 100.
            if (probabilitySum <= 100f)
            {
                int i = RandomProbability(probability);
                _LetterNumber = lotteryID[i];
            }
            else
            {
                Debug.LogError("Wish Bottle Letter Probability : " + probabilitySum);
                Destroy(gameObject);
                return;
            }
        }
        else if (_type == "0")
        {
        }
        else
        {
            Debug.LogError("Error Lottery type [ " + _type + " ]");
            Destroy(gameObject);
            return;
        }

        MasterLetterText malt = null;

        // Only twelve-character numbers present in the letter table resolve; otherwise the
        // bookmark is cleared and the bottle destroyed.
        if (_LetterNumber.Length == 12 && MasterDataCenter.getMasterLetterText.ContainsKey(_LetterNumber))
        {
            malt = MasterDataCenter.getMasterLetterText[_LetterNumber];
        }

        if (malt != null)
        {
            String title;
            String text = string.Empty;
            
            // The title is cut to at most 10 characters and the text to at most 140.
            if (malt.Title.Length > 10)
            {
                title = malt.Title.Substring(0, 10);
            }
            else
            {
                title = malt.Title;
            }
            if (malt.Text.Length >= 140)
            {
                text = malt.Text.Substring(0, 140);
            }
            else
            {
                text = malt.Text;
            }
            _title = title;
            _text = text;
        }
        else
        {
            Debug.LogError("Error Letter Text " + _LetterNumber);
            PlayerPrefs.DeleteKey("wish_bookmarkt");
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Picks an index with a chance proportional to its weight. For weights 20, 30, 50 and
    /// Random.value 0.45, the point is 45; it passes index 0, leaving 25, and 25 &lt; 30 returns 1.
    /// The final return covers a point left over by float rounding.
    /// </summary>
    int RandomProbability(params float[] _probability)
    {
        float sum = 0F;
        foreach (var item in _probability)
        {
            sum += item;
        }
        float randomPoint = UnityEngine.Random.value * sum;
        for (int i = 0; i < _probability.Length; i++)
        {
            if (randomPoint < _probability[i])
            {
                return i;
            }
            else
            {
                randomPoint -= _probability[i];
            }
        }
        return _probability.Length - 1;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && _isTouch)
        {
            // Converts the mouse position to world space with the main camera and tests it against
            // the bottle's collider; _isTouch gates taps.
            Vector3 point = CommonFunc.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            var tapCheck = _Collider.OverlapPoint(point);
            if (tapCheck)
            {
                onClick();
            }
        }
    }
    
	public void onClick()
    {
        // _bottleCoroutine is never cleared, so the open sequence starts at most once per bottle.
        if (_bottleCoroutine == null)
        {
            _bottleCoroutine = StartCoroutine(OpenBottle());
        }
    }

    IEnumerator OpenBottle()
    {
        _Effect.SetActive(false);
        SoundManager.Instance.PlaySe(SoundManager.SeName.BottleTap, 1.0f, 1.0f);
        GetComponent<RenderQueueChange>().RestRenderQ();
        transform.SetParent(CommonFunc.GetUIRoot().transform);
        gameObject.layer = LayerMask.NameToLayer("UI");
        // Moves the bottle's children and grandchildren onto the UI layer; deeper descendants keep
        // their layer.
        foreach (Transform tra in transform)
        {
            tra.gameObject.layer = LayerMask.NameToLayer("UI");
            foreach (Transform chil in tra)
            {
                chil.gameObject.layer = LayerMask.NameToLayer("UI");
                
            }
        }
        Transform _camera = CommonFunc.GetMainCamera().transform;
        float size = _camera.gameObject.GetComponent<Camera>().orthographicSize;
        Vector3 uipos = _camera.position;
        // Turns the world offset from the camera into UI-root space by dividing by the
        // orthographic size. With size 5, an offset of (2, 1) becomes (0.4, 0.2), and the tap
        // object is scaled by 1/5 to match.
        transform.position = (transform.position - uipos) / size;

        _wait.SetActive(false);
        _tap.SetActive(true);
        _TapWave.SetActive(true);
        _tap.transform.localScale = new Vector3(1 / size, 1 / size, 1 / size);
        SoundManager.Instance.PlaySe(SoundManager.SeName.BottleSink, 1.0f, 1.0f);
        yield return null;
    }

    /// <summary>
    /// Hides the effect for the given seconds, then re-enables touch and shows the effect again.
    /// </summary>
    public IEnumerator waitTouch(float _second)
    {
        _Effect.SetActive(false);
        yield return new WaitForSeconds(_second);
        _isTouch = true;
        _Effect.SetActive(true);
    }
    
    public void MoveNotification()
    {
        // InverseTransformDirection of a zero vector is zero, so the tap object moves to x 0 and y
        // 0 while scaling to 1 over a third of a second.
        Vector3 scale = _tap.transform.InverseTransformDirection(new Vector3(0, 0, 0));
        iTween.MoveTo(_tap, iTween.Hash("x", scale.x, "y", scale.y, "time", 0.3333f));
        iTween.ScaleTo(_tap, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.3333f));
    }

    public void OpenLetterNotification()
    {
        SoundManager.Instance.PlaySe(SoundManager.SeName.BottleOpen, 1.0f, 1.0f);
        
        GameObject _widow = CommonFunc.CreateWindow("Prefabs/Common/Window/WishBottleWindow", "WishWindow", SoundManager.SeName.None, false);
        
        WishBottleWindow _wishWindow = _widow.GetComponent<WishBottleWindow>();

        _tap.SetActive(false);
        _TapWave.SetActive(false);
        _wishWindow.SetData(_title, _text, _LetterNumber, _type);
        _wishWindow.OpenWindow();
    }
}
