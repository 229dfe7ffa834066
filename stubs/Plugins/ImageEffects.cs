// Stand-in for the Standard Assets image effects that Focus.cs holds; nothing is rendered here.
using UnityEngine;

public class Vignetting : MonoBehaviour { }
public class MotionBlur : MonoBehaviour { }
public class Fisheye : MonoBehaviour { }
