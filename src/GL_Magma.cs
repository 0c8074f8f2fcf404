using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component has no behaviour of its own.
/// </summary>
public class GL_Magma : MonoBehaviour {


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
