using UnityEngine;

/// <summary>
/// Picks mouse input in the editor and touch input everywhere else; the static field is shared by
/// all callers.
/// </summary>
public class CRInputManager : MonoBehaviour {

	public static InputBase CRInput; 
	void Awake()
	{
		if(Application.isEditor)
		{
			CRInput = new InputEditor();
		}
		else
		{
			CRInput = new InputAndroid();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Gets the input object.
	/// </summary>
	/// <returns>The input object.</returns>
	public InputBase GetInputObject()
	{
		return CRInput;
	}
}
