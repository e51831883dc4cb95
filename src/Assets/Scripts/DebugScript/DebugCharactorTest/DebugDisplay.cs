using UnityEngine;
using System.Text;

public class DebugDisplay : MonoBehaviour {
	private const string FPS_LABEL_FORMAT = "FPS:{0:F2}";
	[SerializeField]
	private GameObject _fpsLabelObject;
	private UILabel fpsLabel;


	public float updateInterval = 0.5f;

	private float accum = 0;
	private int frames = 0;
	private float timeleft;

	/// <summary>
	/// This starts far in the past so that the first allocation check runs at once.
	/// </summary>
	private float lastAllocSet = -9999;

	/** How often the GC has been run */
	private float lastCollectNum = 0;
	/** The time which the last garbage collection happened */
	private float lastCollect = 0;
	/** The delta time for the last garbage collection */
	private float delta = 0;
	private float lastDeltaTime = 0;

	/** Number of bytes allocated since the last check. */
	private int allocRate = 0;
	private int lastAllocMemory = 0;
	private int allocMem = 0;

	/** Amount of memory allocated at the last collection */
	private int collectAlloc = 0;

	/** Number of bytes allocated at maximum */
	private int peakAlloc = 0;
	public bool showFPS = false;
	public bool showInEditor = false;
	public bool show = true;



	void Awake() {

		// ラベルを取得
		fpsLabel = _fpsLabelObject.GetComponent<UILabel> ();
	
	}

	// Use this for initialization
	void Start () {
		timeleft = updateInterval;  
		useGUILayout = false;
	}
	
	// Update is called once per frame
	void Update () {
		updateFps();
	}

	private void updateFps()
	{
		// The label is refreshed once per updateInterval (0.5 s by default), not every frame.
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			fpsLabel.text =  WriteStats();

			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;		
		}
	}

	private string WriteStats ()
		{
			// When hidden, or in edit mode without showInEditor, the label is cleared to an empty
			// string.
			if (!show || (!Application.isPlaying && !showInEditor)) return string.Empty;

			// How often is the GC called?
			int collectNum = System.GC.CollectionCount(0);
			// A change in the gen-0 collection count means at least one collection ran since the
			// last refresh. The timing therefore has the refresh interval's granularity.
			// collectAlloc keeps the memory reading from before that collection.
			if (lastCollectNum != collectNum) {
				lastCollectNum = collectNum;
				delta = Time.realtimeSinceStartup - lastCollect;
				lastCollect = Time.realtimeSinceStartup;
				lastDeltaTime = Time.deltaTime;
				collectAlloc = allocMem;
			} 

			// Get info about memory usage
			allocMem = (int)System.GC.GetTotalMemory (false);
			peakAlloc = allocMem > peakAlloc ? allocMem : peakAlloc;

			// Update allocrate at most every 300 ms so that
			// the difference hopefully doesn't get too small
			if (Time.realtimeSinceStartup-lastAllocSet > 0.3F) {
				// How much memory was allocated since the last check
				int diff = allocMem-lastAllocMemory;
				lastAllocMemory = allocMem;
				lastAllocSet = Time.realtimeSinceStartup;

				if (diff >= 0) {
					allocRate = diff;
				}
			}

			System.Text.StringBuilder text = new System.Text.StringBuilder();

			text.Append ("Currently allocated\t\t\t");
			// Values are divided by 1,000,000, so 52,400,000 bytes shows as "52" mb.
			text.Append ((allocMem/1000000.0f).ToString ("0"));
			text.Append ("mb\n");
			
			text.Append("Peak allocated\t\t\t\t");
			text.Append((peakAlloc/1000000.0f).ToString ("0"));
			text.Append("mb (last\tcollect ");
			text.Append((collectAlloc/1000000.0f).ToString ("0"));
			text.Append(" mb)\n");
			
			text.Append("Allocation rate\t\t\t\t");
			text.Append ((allocRate/1000000.0f).ToString ("0.0"));
			text.Append ("mb\n");
						
			text.Append("Collection frequency\t\t");
			text.Append(delta.ToString("0.00"));
			text.Append("s\n");
			
			text.Append("Last collect delta\t\t\t");
			text.Append(lastDeltaTime.ToString ("0.000"));
			text.Append("s (");
			text.Append ((1.0F/lastDeltaTime).ToString ("0.0"));
			text.Append(" fps)");
			if (this.showFPS)
				text.Append("\n" + (1.0F/Time.deltaTime).ToString ("0.0") + " fps");
			return text.ToString();
		}
}
