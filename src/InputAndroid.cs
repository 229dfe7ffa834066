using UnityEngine;

public class InputAndroid  : InputBase {

	public InputAndroid() : base(){}

	/// <summary>
	/// Gets the type of the input.
	/// </summary>
	/// <returns>The input type.</returns>
		public override InputType GetInputType ()
		{
				// Only a single touch updates the state; with two or more touches the last state
				// is kept, and a canceled touch also keeps it.
				if (Input.touchCount == 1) {
						if (Input.GetTouch (0).phase == TouchPhase.Began) {
								inputType = InputType.Press;
						} else if (Input.GetTouch (0).phase == TouchPhase.Moved) {
								inputType = InputType.Move;
						} else if (Input.GetTouch (0).phase == TouchPhase.Ended) {
								inputType = InputType.Up;
						} else if (Input.GetTouch (0).phase == TouchPhase.Stationary) {
								inputType = InputType.Keep;
						}
				} else if (Input.touchCount == 0) {
						inputType = InputType.None;
				}
				return inputType;
		}

		/// <summary>
		/// Gets the delta position.
		/// </summary>
		/// <returns>The delta position.</returns>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public override  void GetDeltaPosition (out float x, out float y)
		{
				base.GetDeltaPosition (out x, out y);
		}

		/// <summary>
		/// Gets the delta position.
		/// </summary>
		/// <returns>The delta position.</returns>
		public override Vector2 GetDeltaPosition ()
		{
				return base.GetDeltaPosition ();
		}

		/// <summary>
		/// Gets the wheel number.
		/// </summary>
		/// <returns>The wheel number.</returns>
		public override float GetWheelNum ()
		{
				// Pinch gives a fixed step: 0.1 when the current distance is larger than the
				// distance with this frame's deltas added, else -0.1. It is 0 unless exactly two
				// touches both moved.
				if (Input.touchCount == 2) {
						if (Input.GetTouch (0).phase == TouchPhase.Moved && Input.GetTouch (1).phase == TouchPhase.Moved) {
								if (Vector2.Distance (Input.GetTouch (0).position, Input.GetTouch (1).position) > Vector2.Distance (Input.GetTouch (0).position + Input.GetTouch (0).deltaPosition, Input.GetTouch (1).position + Input.GetTouch (1).deltaPosition)) {
										wheel = 0.1f;
								} else {
										wheel = -0.1f;
								}
						} else {
								wheel = 0;
						}
				}else{
						wheel=0;
				}
				return wheel;
		}
}
