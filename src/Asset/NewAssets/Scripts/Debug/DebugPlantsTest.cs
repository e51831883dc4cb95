/*
 * Turns each child of an object layer into a selectable entry with its own button, and makes the
 * first child the current object. Start runs the setup in a fixed order, because every later step
 * reads the list and the current object that LoadObject fills. Buttons for objects, for animations
 * and for seven steps are cloned from reference buttons and stacked downward. The click handlers
 * switch the current object, play an animation through a TreeManager or ObstacleBase on it, or set
 * a TreeManager step. Only the current object sits at the origin, and the rest are moved far
 * below.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugPlantsTest : MonoBehaviour {

	[SerializeField] private GameObject[] _objectList;
    [SerializeField] private GameObject _object;

    [SerializeField] private GameObject _objectLayer;

    private Vector3 animationMenuButtonPosition;

    [SerializeField]private GameObject _animationButtonLayer;
    [SerializeField]private GameObject _objectButtonLayer;
    [SerializeField]private GameObject _stepButtonLayer;

    [SerializeField]private GameObject _animationMenuObject;
    [SerializeField]private GameObject _animationButtonReference;
    [SerializeField]private GameObject _objectButtonReference;
    [SerializeField]private GameObject _stepButtonReference;



    private Vector3 HIDE_POS = new Vector3( 0, -1500, 0 );
    /// <summary>
    /// All three button lists share this stride, so button i sits at y = -120 * i; for example, the
    /// fourth button is at -360.
    /// </summary>
    private Vector3 animationMenuButtonPositionStride = new Vector3( 0, -120, 0 );


    private static Dictionary<string, int> ot;
	/// <summary>
	/// The reference buttons are hidden only after all clones exist, and each clone is activated
	/// explicitly, so the clones still show.
	/// </summary>
	void Start () {

        LoadObject();
        AllObjectSetting();
        LoadObjectButton();
        LoadAnimationButton( _object );
        LoadStepButton( _object );

        _animationButtonReference.SetActive(false);
        _objectButtonReference.SetActive(false);
        _stepButtonReference.SetActive(false);

        ResetAllObjectPosition();
	}

    private void LoadObject()
    {
        int num = _objectLayer.transform.childCount;

        List<GameObject> objectList = new List<GameObject>();

        for( int i = 0 ; i < num ; i++ )
        {
            GameObject obj = _objectLayer.transform.GetChild(i).gameObject;
            // Every entry starts at the origin, and ResetAllObjectPosition later moves all but the
            // current one to HIDE_POS.
            obj.transform.localPosition = Vector3.zero;

            objectList.Add( obj );
        }
        _objectList = objectList.ToArray();
        // The layer must have at least one child, or this index throws; the first child in
        // hierarchy order becomes the initial current object.
        _object = _objectList[0];
    }

    private void AllObjectSetting()
    {
    }

    /// <summary>
    /// Entries are hidden by position rather than by deactivation: every entry goes to HIDE_POS,
    /// and only the current one returns to the origin.
    /// </summary>
    private void ResetAllObjectPosition()
    {
        foreach( GameObject obj in _objectList )
        {
            obj.transform.localPosition = HIDE_POS;
        }
        _object.transform.localPosition = Vector3.zero;

    }

    /// <summary>
    /// Creates one button per AnimationState of the first Animation found under the given object,
    /// labelled with the state name. It is called once from Start, so the list reflects the object
    /// that was current at that time.
    /// </summary>
    private void LoadAnimationButton( GameObject _c )
    {

        Animation anim = _c.GetComponentInChildren<Animation>();

        Vector3 initPos = Vector3.zero;
        foreach( AnimationState child in anim )
        {
            string key =  child.name;
            GameObject button = GameObject.Instantiate( _animationButtonReference ) as GameObject;
            button.transform.parent = this._animationButtonLayer.transform;
            button.transform.localPosition = initPos;
            button.transform.localScale = Vector3.one;
            button.SetActive(true);

            // The label is the button's first child, and renaming it to the key lets the click
            // handlers read the choice back from the label object they receive.
            UILabel uiLabel = button.transform.GetChild(0).gameObject.GetComponent<UILabel>();
            uiLabel.text = key;
            uiLabel.name = key;

            initPos += this.animationMenuButtonPositionStride;
        }
    }

    private void LoadStepButton( GameObject _c )
    {
        Vector3 initPos = Vector3.zero;
        // Creates seven fixed buttons, labelled step 0 to step 6; SetStep parses the number back
        // out of this text.
        for( int i = 0 ; i < 7 ; i++ )
        {
            string label = string.Format("step {0}", i);
            GameObject button = GameObject.Instantiate( _stepButtonReference ) as GameObject;
            button.transform.parent = this._stepButtonLayer.transform;
            button.transform.localPosition = initPos;
            button.transform.localScale = Vector3.one;
            button.SetActive(true);

            UILabel uiLabel = button.transform.GetChild(0).gameObject.GetComponent<UILabel>();
            uiLabel.text = label;
            uiLabel.name = label;

            initPos += this.animationMenuButtonPositionStride;
        }
    }

    private void LoadObjectButton()
    {
        Vector3 initPos = Vector3.zero;
        foreach( GameObject c in _objectList )
        {
            // Each button is labelled and named after the first child of an entry, which is the
            // name SetObject matches against.
            GameObject childObj = c.transform.GetChild(0).gameObject;
            string key =  childObj.name;
            GameObject button = GameObject.Instantiate( _objectButtonReference ) as GameObject;
            button.transform.parent = this._objectButtonLayer.transform;
            button.transform.localPosition = initPos;
            button.transform.localScale = Vector3.one;
            button.SetActive(true);

            UILabel uiLabel = button.transform.GetChild(0).gameObject.GetComponent<UILabel>();
            uiLabel.text = key;
            uiLabel.name = key;

            initPos += this.animationMenuButtonPositionStride;
        }
    }

	void Update () {
	
	}

    /// <summary>
    /// 木を変更する
    /// </summary>
    /// <param name="label">選択したボタン</param>
    public void SetObject( GameObject label )
    {
        // The old object is deactivated first. If no entry matches the label name, _object keeps
        // its old value and stays inactive.
        if( _object != null )
        {
            _object.SetActive( false );
        }
        foreach( GameObject c in _objectList )
        {
            GameObject childObj = c.transform.GetChild(0).gameObject;
            // Matching uses the clicked label's name, which LoadObjectButton set to this same
            // child name.
            if( childObj.name == label.name )
            {
                _object = c;
                _object.SetActive( true );
            }

        }
        // This runs after the switch, so the new current object is the one placed at the origin.
        ResetAllObjectPosition();
    }

    /// <summary>
    /// アニメーションを変更する
    /// </summary>
    /// <param name="label">選択したボタン</param>
    public void SetAnimation( GameObject label )
    {
        UILabel uiLabel = label.GetComponent<UILabel>();
        Debug.Log("set animation " + uiLabel.text );

        // A TreeManager on the current object takes precedence, and only objects without one fall
        // back to ObstacleBase.
        TreeManager treeManager = _object.GetComponent<TreeManager>();
        if( treeManager != null )
        {
            treeManager.ResetForDebugScene();
            treeManager.SetAnimation( uiLabel.text );
        }
        else
        {
            ObstacleBase ob = _object.GetComponent<ObstacleBase>();
            if ( ob != null )
            {
                ob.ResetForDebugScene();
                // Only the texts select, idle and cut trigger an action; for any other animation
                // name the obstacle is just reset.
                switch( uiLabel.text )
                {
                    case "select":
                        ob.Select();
                        break;
                    case "idle":
                        ob.Idle();
                        break;
                    case "cut":
                        ob.Cut();
                        break;
                }
            }
        }
    }


    /// <summary>
    /// ステップを変更する
    /// </summary>
    /// <param name="label">選択したボタン</param>
    public void SetStep( GameObject label )
    {
        UILabel uiLabel = label.GetComponent<UILabel>();
        string _step = uiLabel.text.ToString();
        // For the label "step 3" this leaves " 3", which int.TryParse accepts because leading
        // white space is allowed, giving 3.
        _step = _step.Replace("step", string.Empty );

        int val;
        if( int.TryParse( _step, out val ) )
        {
            Debug.Log("set step "+ val );
            TreeManager treeManager = _object.GetComponent<TreeManager>();
            // Steps apply only to objects with a TreeManager, and other objects ignore the click.
            if( treeManager != null )
            {
                treeManager.SetStep(val);
            }
        }
    }

}
