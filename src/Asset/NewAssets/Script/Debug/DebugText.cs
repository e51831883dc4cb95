/*
 * Each press of A or S flips the active state of the first or second assigned object.
 */
using UnityEngine;

public class DebugText : MonoBehaviour {
    [SerializeField]private GameObject o1;
    [SerializeField]private GameObject o2;

	void Update () {

        if( Input.GetKeyDown(KeyCode.A) )
        {
            o1.SetActive( !o1.activeSelf );
        }

        if( Input.GetKeyDown(KeyCode.S) )
        {
            o2.SetActive( !o2.activeSelf );
        }
	}
}
