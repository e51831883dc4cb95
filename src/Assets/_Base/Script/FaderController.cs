/*
 * Controls a full-screen fade built from a sprite with a TweenAlpha, plus optional loading and
 * title overlays. Callers pick the direction with SetFadeOut or SetFadeIn, then Play runs the
 * tween from the matching end. Each instance renames its object to FaderName in Start. The static
 * helpers find the fader by that name, so they only see faders whose Start has already run.
 */
using UnityEngine;

public class FaderController : MonoBehaviour
{

    //フェードの黒い板
    [SerializeField]　private　GameObject _fader;
    //親カメラに設置するため取得
    [SerializeField]　private　Camera _camera;
    [SerializeField] private GameObject _title;
    [SerializeField]　private　GameObject _loading;

    // Tweenのkeyから座標指定が必要な場面に備えて
    private　TweenAlpha tweenAlpha;

    // リトライ処理に備えてtrue(フェードアウト処理)からスタートするよう
    private　bool _playAnimationForward = true;




    public static string FaderName = "Fader";
    public bool IsFadeOut
    {
        get
        {
            bool flag = true;
            return _playAnimationForward == flag;
        }
    }
    public bool IsFadeIn
    {
        get
        {
            return !_playAnimationForward;
        }
    }

    void Awake()
    {
        tweenAlpha=_fader.GetComponent<TweenAlpha>();
        // フェードはポーズさせないため
        tweenAlpha.ignoreTimeScale=true;
    }

    // Use this for initialization
    void Start ()
    {
        transform.name = FaderName;
    }

    // Update is called once per frame
    void Update ()
    {
    }

    public void SetFadeOut()
    {
        _playAnimationForward = true;
    }

    public void SetFadeIn()
    {
        // リトライ等、すでにフェードインしているのにもかかわらず、フェードイン処理させる場合に、フェードアウトさせない（画面がブラックなのにポワット一瞬で明るくなる）処理を行うための切り替え。
        tweenAlpha.tweenFactor=1f;

        _playAnimationForward = false;
    }

    public void SetLoadingLog(bool flag)
    {
        _loading.SetActive(flag);
    }

    public void SetDuration(float time)
    {
        tweenAlpha.duration = time;
    }

    public void SetColor(Color set)
    {
        _fader.GetComponent<UISprite>().color = set;
    }

    public void SetOnFinishedDelegate(EventDelegate.Callback callback)
    {
        // EventDelegate.Set replaces any callbacks already on onFinished rather than adding
        // another.
        EventDelegate.Set(tweenAlpha.onFinished,callback);
    }

    public void SetFadeTweenEnabled(bool s)
    {
        tweenAlpha.enabled=s;
    }

    public void SetFadeTweenDisable()
    {
        SetFadeTweenEnabled(false);
    }

    public void Play()
    {
        _fader.SetActive(true);
        SetFadeTweenEnabled(true);

        // Forward starts from factor 0 and reverse from 1, so each Play runs the whole fade no
        // matter where an earlier tween stopped.
        if(_playAnimationForward)
        {
            tweenAlpha.tweenFactor= 0f;
            tweenAlpha.PlayForward();
        }
        else
        {
            tweenAlpha.tweenFactor = 1f;
            tweenAlpha.PlayReverse();
        }
    }

    public void SetEventTitleCall(string cap, string title)
    {
        // The _title object needs children named Chapter and Title, each with a UILabel.
        _title.transform.FindChild("Chapter").GetComponent<UILabel>().text = cap;
        _title.transform.FindChild("Title").GetComponent<UILabel>().text = title;
        _title.SetActive(true);
    }

    public bool IsEventFadeOut
    {
        get
        {
            // True only while the title overlay is shown, which SetEventTitleCall turns on.
            return _title.activeSelf;
        }
    }

    // 即座にフェード終了させる
    public void FinishImmediately()
    {
        // Switches to a fade in with a 0.01 s duration and destroys the fader after the same
        // delay, so the screen clears almost at once.
        SetFadeIn();
        tweenAlpha.duration = 0.01f;
        Play();
        Destroy(gameObject, 0.01f);
    }

    public static bool IsAnyFader()
    {
        return ( GetFader() != null );
    }
    public static FaderController GetFader()
    {
        // GameObject.Find only returns active objects; when several share the name, it returns one
        // of them.
        GameObject obj = GameObject.Find(FaderName);
        if ( obj == null )
        {
            return null;
        }
        return obj.GetComponent<FaderController>();
    }

    // フェード中、または、フェードイン中かどうか
    public static bool IsAlreadyFadeIn()
    {
        // Returns false when no fader exists, so a false result does not tell "no fader" apart
        // from a fader set to fade out.
        if ( GameObject.Find(FaderName) != null )
        {
            GameObject obj = GameObject.Find(FaderName);
            FaderController fade = obj.GetComponent<FaderController>();
            return fade.IsFadeIn;
        }
        return false;
    }
    public static bool IsAlreadyFadeOut()
    {
        if ( GameObject.Find(FaderName) != null )
        {
            GameObject obj = GameObject.Find(FaderName);
            FaderController fade = obj.GetComponent<FaderController>();
            return fade.IsFadeOut;
        }
        return false;
    }

    public static void DestroyAllFader()
    {
        if ( IsAnyFader() )
        {
            // Destroys every FaderController in the scene, including ones not yet renamed, but
            // only when a named fader is found first.
            FaderController[] objs = FindObjectsOfType<FaderController>();
            foreach ( FaderController obj in objs )
            {
                Destroy(obj.gameObject);
            }
        }
    }

    /// 現在のフェーダーを即座に終了させる
    public static void FinishFaderImmediately()
    {
        var fader = GetFader();
        if ( fader != null )
        {
            fader.FinishImmediately();
        }
    }

}
