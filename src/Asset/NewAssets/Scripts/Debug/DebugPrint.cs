/*
 * Debug-build overlay that collects Unity log messages, shows them on a panel, and once a second
 * rebuilds a text of device, account and memory figures. The first instance persists across scenes
 * and checks at startup for stored error logs, native log lines and crash reports, offering to
 * mail them; later instances destroy themselves. Errors and exceptions are appended to PlayerPrefs
 * under LOG_DATA and native log lines under LOGCAT_DATA, so they survive until sent or cancelled.
 * _mode2 chooses between one cloned text per log entry and a rolling text of the last 40 lines,
 * and OnClick cycles the view level.
 */
using UnityEngine;
using System;

public partial class DebugPrint : MonoBehaviour
{
    const string Address = "report@bugreports.example";

    const string LOG_DATA = "logdata";
    const string LOGCAT_DATA = "logcatdata";

    const int LEVEL_MAX = 2;

    [SerializeField] private GameObject _refarenceText;
    [SerializeField] private UnityEngine.UI.Text _allText;

    [SerializeField] private UnityEngine.UI.Text _systemText;

    [SerializeField] private GameObject _panel;

    [SerializeField] private GameObject _dialog;

    [SerializeField] private bool _DebugMode;
    [SerializeField] private bool _mode2 = true;

    /// <summary>
    /// Line cap for _queueString, set to 40 in the first Awake. Both line-queue paths drop the
    /// oldest line before adding a new one once the cap is reached.
    /// </summary>
    private int _size;

    /// <summary>
    /// View level cycled by OnClick: 1 shows the log and 2 shows the system text; with _DebugMode
    /// off, 0 leaves the panel transparent.
    /// </summary>
    private int _showLevel;
    /// <summary>
    /// Cloned log entries in display order, oldest first; Log adds to it only when _mode2 is false.
    /// </summary>
    private System.Collections.Generic.Queue<GameObject> _q_obj;
    private System.Collections.Generic.Queue<string> _queueString;

    private float _timer;

    private System.Text.StringBuilder _sb;


    /// <summary>
    /// Garbage-collection tracking updated every frame in Update: the time and count of the last
    /// detected collection, the seconds between the last two, and the frame time when it was seen.
    /// </summary>
    private float _lastCollect;
    private float _lastCollectNum;
    private float _delta;
    private float _lastDeltaTime;

    /// <summary>
    /// Heap byte counts from GC.GetTotalMemory: the size just before the last detected collection,
    /// the current size, the highest size seen, and the size at the last rate sample.
    /// </summary>
    private int _collectAlloc;
    private int _allocMem;
    private int _peakAlloc;
    private int _lastAllocMemory;
    private float _lastAllocSet = 9999f;
    private int _allocRate;

    /// <summary>
    /// Texts gathered by CheckBugReport from the native plugin and from PlayerPrefs;
    /// onDialogCallBack joins them into the mail body.
    /// </summary>
    private string _logcat = string.Empty;
    private string _report = string.Empty;

    private static AndroidJavaObject _plugin;

    /// <summary>
    /// Static so that it outlives the first instance; any later instance sees false and destroys
    /// itself in Awake.
    /// </summary>
    private static bool _fristAwake = true;

    /// <summary>
    /// Calls the static Crash method of the native debug class with a test message, then releases
    /// the Java class handle.
    /// </summary>
    public static void CrashTest()
    {
        AndroidJavaClass jc = new AndroidJavaClass("jp.renviro.itest.NativeDebug");
        jc.CallStatic("Crash", "Crash Test");
        jc.Dispose();
    }

    /// <summary>
    /// Initializes the native plugin, asks it for a pending report, and reads stored native log
    /// lines. If any report source is non-empty, it stops the title animation and asks the user to
    /// send.
    /// </summary>
    private void CheckBugReport()
    {
        Debug.Log("CheckBugReporter");

        AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc2.GetStatic<AndroidJavaObject>("currentActivity");

        _plugin = new AndroidJavaObject("jp.renviro.itest.NativeDebug");
        _plugin.Call("Initialize");
        _report = _plugin.Call<string>("CheckReport", activity, Address);

        _logcat = PlayerPrefs.GetString(LOGCAT_DATA, string.Empty);

        // 取得できていたら送信ダイアログ表示
        if (CrashReport.reports.Length > 0 || PlayerPrefs.HasKey(LOG_DATA) || !string.IsNullOrEmpty(_report) || !string.IsNullOrEmpty(_logcat))
        {
            // The title animation stays stopped while the prompt is up; onDialogCallBack, Cancel
            // or a later Awake plays it again.
            GameObject title = GameObject.Find( "/UI Root Title" );
            
            if( title != null )
            {
                title.GetComponent<Animation>().Stop();
            }
            // On Android the plugin shows a native dialog; on other platforms the in-scene _dialog
            // object is activated instead.
            if( Application.platform == RuntimePlatform.Android )
            {
                _plugin.Call("ShowDialog", activity, "レポート", "バグレポートが存在しています。恐れ入りますが送信をお願いします", "送信する", "キャンセル");
            }
            else
            {
                _dialog.SetActive(true);
            }
        }

        // Releases the local Java references, while _plugin stays alive in the static field.
        activity.Dispose();
        jc2.Dispose();

    }

    /// <summary>
    /// The argument goes through bool.Parse, so it must read true or false in any letter case, and
    /// any other text throws before either branch runs.
    /// </summary>
    public void onDialogCallBack( string str )
    {
        if( bool.Parse(str) == true )
        {
            // The body joins the plugin report, the native log lines and the stored error log in
            // that order. All three stores are cleared right after the mail is opened.
            Sbuject(_report + _logcat + PlayerPrefs.GetString(LOG_DATA, string.Empty));

            CrashReport.RemoveAll();
            PlayerPrefs.DeleteKey(LOG_DATA);
            PlayerPrefs.DeleteKey( LOGCAT_DATA );


            GameObject title = GameObject.Find( "/UI Root Title" );
            
            if( title != null )
            {
                title.GetComponent<Animation>().Play();
            }
        }
        else
        {
            Cancel();
        }
    }

    // レポートをメールで送る
    private void Sbuject(string body)
    {
        // Uri.EscapeDataString percent-encodes the body so that line breaks and symbols survive in
        // the mailto query.
        Application.OpenURL("mailto:" + Address + "?subject=BugReport&body=" + Uri.EscapeDataString(body));
    }

    /// <summary>
    /// Receives native log text and skips the main-log header line. Everything else is appended to
    /// LOGCAT_DATA and saved at once, then split into lines for the rolling queue.
    /// </summary>
    public void onCallBack(string str)
    {
        if( str.Contains("beginning of /dev/log/main") == true  )
        {
            return;
        }

        String list = string.Empty;
        if( PlayerPrefs.HasKey( LOGCAT_DATA ) )
        {
            list = PlayerPrefs.GetString( LOGCAT_DATA );
        }

        list = list + str + "\n";
        PlayerPrefs.SetString( LOGCAT_DATA, list );
        PlayerPrefs.Save();

        string[] _s = str.Split('\n');

        foreach( string s in _s )
        {
            // For a three-line chunk with the queue already at 40, the three oldest lines are
            // dropped one by one, so the count stays at 40.
            if( _queueString.Count >= _size )
            {
                _queueString.Dequeue();
            }
            _queueString.Enqueue(s);
        }
    }

    private void Awake()
    {

        // Outside a debug build the overlay removes itself before any setup or report check.
        if( !Debug.isDebugBuild )
        {
            Destroy(gameObject);
            return;
        }

        if( _fristAwake )
        {

            // The prompt starts hidden, and CheckBugReport may show it again.
            _dialog.SetActive( false );

            _size = 40;

            _q_obj = new System.Collections.Generic.Queue<GameObject>();

            _queueString = new System.Collections.Generic.Queue<string>(_size);


            Debug.developerConsoleVisible = true;
            CheckBugReport();

            // Keeps this first instance across scene loads, which is why later copies take the
            // else branch and are destroyed.
            DontDestroyOnLoad( gameObject );

            if( _panel != null )
            {
                // With _DebugMode set in the inspector the panel starts half transparent;
                // otherwise it starts fully transparent.
                if ( _DebugMode )
                {
                    _panel.GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,0.5f);
                }
                else
                {
					_panel.GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f, 0f);
                }
            }

            _fristAwake = false;
        }
        else
        {
            // A later copy plays the title animation and unsubscribes before destroying itself, so
            // only the first instance keeps handling logs.
            GameObject title = GameObject.Find( "/UI Root Title" );
            
            if( title != null )
            {
                title.GetComponent<Animation>().Play();
            }

            Application.logMessageReceived -= Log;
            Destroy( gameObject );
        }

    }

    /// <summary>
    /// Declining the report still discards it: crash reports and both PlayerPrefs logs are deleted.
    /// </summary>
    public void Cancel()
    {
        GameObject title = GameObject.Find( "/UI Root Title" );
        
        if( title != null )
        {
            title.GetComponent<Animation>().Play();
        }

        _dialog.SetActive(false);
        
        CrashReport.RemoveAll();

        PlayerPrefs.DeleteKey(LOG_DATA);
        PlayerPrefs.DeleteKey( LOGCAT_DATA );
    }

    private void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
        // Update replaces this builder again each time it rebuilds the system text.
        _sb = new System.Text.StringBuilder();
    }

    /// <summary>
    /// OnEnable
    /// </summary>
    private void OnEnable()
    {
        // The subscription follows the enabled state, so a disabled overlay receives no log
        // messages.
        Application.logMessageReceived += Log;
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    private void OnDisable()
    {
        Application.logMessageReceived -= Log;
    }

    /// <summary>
    /// Update
    /// </summary>
    private void Update()
    {
        // Nothing runs until the reference text, system text and panel are all assigned.
        if (_refarenceText == null || _systemText == null || _panel == null )
        {
            return;
        }

        if ( !Debug.isDebugBuild ) 
        {
            return;
        }

        // [SystemText]
        _timer += Time.deltaTime;
        // The system text is rebuilt once the timer reaches one second. The timer then resets to
        // zero, which drops any overshoot.
        if (_timer >= 1.0f)
        {
            _sb = new System.Text.StringBuilder();


            // FPS comes from this single frame's delta rather than an average over the second; for
            // example, 0.02 s gives 50.0.
            float fps = 1.0f / Time.deltaTime;
            _sb.Append(fps.ToString("0.0") + "FPS :" + Application.targetFrameRate + "\n");

            uint monoUsedSize = UnityEngine.Profiler.GetMonoUsedSize();
            uint monoHeapSize = UnityEngine.Profiler.GetMonoHeapSize();
            uint totalAllocMem = UnityEngine.Profiler.GetTotalAllocatedMemory();
            uint totalReservedMem = UnityEngine.Profiler.GetTotalReservedMemory();

            string name = string.Empty;
            // Reading the player name can throw, and any exception falls back to a placeholder
            // name.
            try
            {
                name = PlayerDataCenter.PlayerData.Name;
            }
            catch ( Exception )
            {
                name = "未取得";
            }

            _sb.AppendFormat("isObst[ {0} ]\n", CommonFunc._isObstruction.ToString());
            _sb.AppendFormat("Name:[ {0} ]\n", name);
            _sb.AppendFormat("ServerRoot [ {0} ]\n", NetworkManager.ServerRoot );
            _sb.AppendFormat("Identifier [ {0} ]\n", AppInfo.identifier );
            _sb.AppendFormat("CID:{0}\nSID:{1}\n", NetworkManager.ClientId, NetworkManager.GetServerId() );
            _sb.AppendFormat("SUP:{0}\n", NetworkManager.GetSupportCode() );
            _sb.AppendFormat("DUID:{0}\n", SystemInfo.deviceUniqueIdentifier );
            _sb.AppendFormat("Device Quality [ {0} ] {1}\n", GameMain.GetDeviceQualitySetting(), QualitySettings.GetQualityLevel() );
            _sb.AppendFormat("\n");

            _sb.AppendFormat("MONO: {0} / {1} {2:f1}%)\n", unitConverter(monoUsedSize), unitConverter(monoHeapSize), 100.0f * monoUsedSize / monoHeapSize  );
            _sb.AppendFormat("TOTAL: {0} / {1} ({2:f1}%)\n", unitConverter(totalAllocMem), unitConverter(totalReservedMem), 100.0f * totalAllocMem / totalReservedMem  );

            _sb.AppendFormat("SYSTM: {0} GRAPHICS: {1} \n", unitConverter( ( uint ) ( UnityEngine.SystemInfo.systemMemorySize ) ), unitConverter( ( uint ) ( UnityEngine.SystemInfo.graphicsMemorySize ) ) );

            // ASSETBUNDLE
            _sb.AppendFormat("AB cache:{0:f1} / {1:f1}  / {2:f1} \n", unitConverter( ( uint ) ( Caching.spaceOccupied * 1 ) ), unitConverter( ( uint ) ( Caching.spaceFree * 1 ) ), unitConverter( ( uint ) ( Caching.maximumAvailableDiskSpace * 1 ) ) );

            _sb.AppendLine();

            // These figures are the GC tracking values left by earlier frames, because the
            // tracking code below runs after this block.
            _sb.AppendLine("Curretly allocated: " + (_allocMem/1000000.0f).ToString("0") + "MB");
            _sb.AppendLine("Peak allocated" + (_peakAlloc/1000000.0f).ToString("0") + "MB" + "(last collect: " + (_collectAlloc/1000000.0f).ToString("0") + "MB)");
            _sb.AppendLine("Allocation rate: " + (_allocRate/1000000.0f).ToString("0.0") + "MB");
            _sb.AppendLine("Collection frequency: " + _delta.ToString("0.00"));
            _sb.AppendLine("Last collect data: " + _lastDeltaTime.ToString("0.000") + "s(" + (1.0f/_lastDeltaTime).ToString("0.0") + "fps)");

            _sb.AppendFormat("{0} × {1} : {2}(dpi)\n", Screen.width, Screen.height, Screen.dpi);
            _sb.AppendLine("ImageEffects : " + SystemInfo.supportsImageEffects);
            _sb.AppendLine(SystemInfo.operatingSystem);
            _sb.AppendLine(SystemInfo.processorType);
            _sb.AppendLine(SystemInfo.graphicsDeviceName);
            _sb.AppendLine(SystemInfo.deviceName);
            _sb.AppendLine(SystemInfo.deviceModel);
            _sb.AppendLine(Application.dataPath);
            _sb.AppendLine(Application.persistentDataPath);
            _sb.AppendLine(Application.temporaryCachePath);

            _systemText.color = Color.black;

            _systemText.text = _sb.ToString();

            _timer = 0.0f;
        }



        //  [Gc.CollectionCount]と前回との比較で、前回から増えていればGCが動いたとみなす
        int collectCount = GC.CollectionCount(0);
        if (_lastCollectNum != collectCount)
        {
            _lastCollectNum = collectCount;
            // _delta is the time in seconds between the last two detected collections.
            // _collectAlloc keeps the heap size read in the previous frame, which is just before
            // this collection was noticed.
            _delta = Time.realtimeSinceStartup - _lastCollect;
            _lastCollect = Time.realtimeSinceStartup;
            _lastDeltaTime = Time.deltaTime;
            _collectAlloc = _allocMem;
        }

        // Gc.GetTotalMemoryメソッドで「Heapメモリの割り当て量」を取得
        _allocMem = (int)GC.GetTotalMemory(false);
        // The peak only ever grows and is never reset while the overlay lives.
        _peakAlloc = _allocMem > _peakAlloc ? _allocMem : _peakAlloc;

        // Once more than 0.3 s has passed since the last sample, the rate becomes the heap growth
        // since that sample. A negative difference, such as after a collection, keeps the previous
        // rate.
        if (Time.realtimeSinceStartup - _lastAllocSet > 0.3f)
        {
            int _alloc = _allocMem - _lastAllocMemory;
            _lastAllocMemory = _allocMem;
            _lastAllocSet = Time.realtimeSinceStartup;
            if (_alloc >= 0)
            {
                _allocRate = _alloc;
            }
        }



        // Level 1 shows the log and level 2 shows the system text; with _DebugMode set but the
        // level at 0, nothing in this branch changes.
        if (_DebugMode || _showLevel > 0)
        {
            if (_showLevel == 1)
            {
                _systemText.gameObject.SetActive(false);

                // Entry mode makes each cloned log text opaque, while rolling mode rebuilds
                // _allText from the queued lines every frame.
                if( !_mode2 )
                {
                    _panel.GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,0.5f);
                    _panel.GetComponent<CanvasGroup>().alpha = 1f;

                    if( _q_obj != null )
                    {
                        foreach( GameObject g in _q_obj )
                        {
                            var text = g.GetComponent<UnityEngine.UI.Text>();
                            text.color = new Color( text.color.r, text.color.g, text.color.b, 1f );

                        }
                    }
                }
                else
                {
                    _allText.gameObject.SetActive(true);
					_panel.GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,0.5f);
                    _panel.GetComponent<CanvasGroup>().alpha = 1f;

                    string str = string.Empty;
                    foreach( string s in _queueString )
                    {
                        str = str + s + "\n";
                    }

                    _allText.text = str;
                }


            }
            else if( _showLevel == 2 )
            {
                _systemText.gameObject.SetActive(true);
                _allText.gameObject.SetActive(false);
				_panel.GetComponent<CanvasGroup>().alpha = 1f;


            }
        }
        else if( !_mode2 )
        {
            // Hidden state: in entry mode the cloned texts are made transparent rather than
            // destroyed, so they reappear at level 1.
            _systemText.gameObject.SetActive(false);
			_panel.GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,0f);
            _panel.GetComponent<CanvasGroup>().alpha = 0f;

            if( _q_obj != null )
            {
                foreach( GameObject g in _q_obj )
                {
                    var text = g.GetComponent<UnityEngine.UI.Text>();
                    text.color = new Color( text.color.r, text.color.g, text.color.b, 0f );
                }
            }
        }
        else
        {
			_panel.GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,0f);
            _panel.GetComponent<CanvasGroup>().alpha = 0f;
        }
    }

    /// <summary>
    /// Appends to the stored error log and saves immediately, so the text is kept even if the app
    /// ends before a later save.
    /// </summary>
    private void StackLog(string message, string stackTrace)
    {
        // PlayerPrefsにデータ格納
        string logList = PlayerPrefs.GetString(LOG_DATA, string.Empty);
        logList =  logList + message + "\n" + stackTrace +  "\n";
        PlayerPrefs.SetString(LOG_DATA, logList);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Log
    /// </summary>
    /// <param name="message">string</param>
    /// <param name="stackTrace">string</param>
    /// <param name="type">UnityEngine.LogType</param>
    private void Log(string message, string stackTrace, LogType type)
    {
        if (_refarenceText == null || _panel == null || !Debug.isDebugBuild) 
        {
            return;
        }

        // Errors, exceptions and any message containing Exception are stored in full, then shown
        // only up to the first colon plus the stack trace. For example, "NullReferenceException:
        // ..." shows as "NullReferenceException" followed by its trace.
        if( ( type == LogType.Exception || message.Contains("Exception") ) || type == LogType.Error )
        {
            StackLog( message, stackTrace );
            string[] _s =  message.Split(':');
            message = _s[0] + "\n" + stackTrace;
        }

        // The 400-character cap applies before color tags are added, so the tags are never cut
        // off.
        if (message.Length >= 400)
        {
            message = message.Substring(0, 400);
        }

        Color color = Color.clear;
        switch (type)
        {
        case LogType.Log:
            color = Color.black;
            break;
        case LogType.Warning:
            color = Color.yellow;
            message = "<color=yellow>" + message + "</color>";
            break;
        case LogType.Error:
            color = Color.red;
            message = "<color=red>" + message + "</color>";
            break;
        case LogType.Assert:
        case LogType.Exception:
            color = Color.magenta;
            message = "<color=magenta>" + message + "</color>";
            break;
        default:
            break;
        }

        if ( !_mode2 )
        {
            // Entry mode turns each message into its own cloned text under the panel, sized at 24
            // units per character of the longest line and 20 units per line. For example, three
            // lines with at most 10 characters give 240 by 60.
            GameObject g = GameObject.Instantiate(_refarenceText) as GameObject;
            g.transform.SetParent(_panel.transform);

            RectTransform rc = g.GetComponent<RectTransform>();

            UnityEngine.UI.Text text = g.GetComponentInChildren<UnityEngine.UI.Text>();
            text.color = color;

            // When the overlay is hidden, the new entry is made transparent to match the hidden
            // state that Update keeps.
            if( ! _DebugMode )
            {
                text.color = new Color( text.color.r, text.color.g, text.color.b, 0f );
            }

            string[] __ = message.Split('\n');
            int count = 0;
            foreach( string s in __ )
            {
                count = Mathf.Max( s.Length, count );
            }

            rc.sizeDelta = new Vector2( count * 24, __.Length * 20 );

            // The new entry is placed below all queued entries by summing their heights.
            float _y = 0.0f;
            if( _q_obj != null )
            {
                foreach( GameObject obj in _q_obj )
                {
                    _y = _y + obj.GetComponent<RectTransform>().sizeDelta.y;
                }
            }
            rc.anchoredPosition = new Vector2(10.0f, -_y);

            if( _q_obj != null )
            {
                _q_obj.Enqueue( g );
            }


            text.text = message;

            // At 24 entries the oldest is destroyed, and the rest are restacked from y = 0
            // downward, each placed below the previous entry's height.
            if( _q_obj != null && _q_obj.Count >= 24 )
            {
                Destroy( _q_obj.Dequeue() );

                float next = 0.0f;

                foreach( GameObject obj in _q_obj )
                {
                    RectTransform rt = obj.GetComponent<RectTransform>();

                    rt.anchoredPosition = new Vector2(10.0f, next);
                    next = rt.anchoredPosition.y - rt.sizeDelta.y;
                }
            }
        }
        else
        {
            // Rolling mode adds the lines to the same 40-line queue that onCallBack fills.
            string[] _s =  message.Split('\n');

            foreach( string s in _s )
            {
                if( _queueString.Count >= _size )
                {
                    _queueString.Dequeue();
                }
                _queueString.Enqueue(s);
            }
        }
    }

    /// <summary>
    /// Cycles the level 0, 1, 2 and back to 0. _DebugMode follows whether the level is above 0,
    /// which overwrites the inspector value after the first click.
    /// </summary>
    public void OnClick()
    {
        _showLevel++;

        if( _showLevel == 3 )
        {
            _showLevel = 0;
        }


        if ( _showLevel > 0 )
        {
           _DebugMode = true;
        }
        else
        {
            _DebugMode = false;
        }

    }


    /// <summary>
    /// Picks the largest unit in which the value is at least 1, dividing by powers of 1024; for
    /// example, 5,242,880 bytes gives 5MB and 1,536 bytes gives 1.5KB.
    /// </summary>
    private string unitConverter( uint unit)
    {
        float rundam = ( unit / ( float )( 1024 ) );
        if( rundam < 1f )
        {
            return unit.ToString("#.##") + "B";
        }
        rundam = ( unit / ( ( float )( 1024 * 1024 ) ) );
        if( rundam < 1f )
        {
            return ( unit / ( ( float )( 1024 ) ) ).ToString("#.##") + "KB";
        }
        rundam = ( unit / ((float)(1024 * 1024 * 1024)) );

        if( rundam < 1f )
        {
            return ( unit / ( ( float )( 1024 * 1024 ) ) ).ToString("#.##") + "MB";
        }

        rundam = (unit / ((float)1024 * 1024 * 1024 * 1024));
        if( rundam < 1 )
        {
            return ( unit / ( (float)( 1024 * 1024 * 1024 ) ) ).ToString("#.##") +"GB";
        }
        return ( unit / ( (float)1024 * 1024 * 1024 * 1024 ) ).ToString("#.##") + "TB";
    }
}
