/*
 * Makes the editor mouse stand in for touch input. Fire1 yields Press, Keep, Move and Up, the
 * mouse deltas come from the base class, and the scroll wheel stands in for pinching.
 */
using UnityEngine;

public class InputEditor : InputBase {
	public InputEditor():base(){}

		/// <summary>
		/// Gets the type of the input.
		/// </summary>
		/// <returns>The input type.</returns>
		public override InputType GetInputType ()
		{
				if (Input.GetButtonDown ("Fire1")) {
						inputType = InputType.Press;
				} else if (Input.GetButton ("Fire1")) {
						inputType = InputType.Keep;
						// While Fire1 is held, any non-zero mouse movement turns Keep into Move.
						if (Mathf.Abs (Input.GetAxis ("Mouse X")) > 0 || Mathf.Abs (Input.GetAxis ("Mouse Y")) > 0) {
								inputType = InputType.Move;
						}
				} else if (Input.GetButtonUp ("Fire1")) {
						inputType = InputType.Up;
				} else {
						inputType = InputType.None;
				}
				return inputType;
		}

		public override  void GetDeltaPosition (out float x, out float y)
		{
				base.GetDeltaPosition (out x, out y);
		}

		public override Vector2 GetDeltaPosition ()
		{
				return base.GetDeltaPosition ();
		}

		public override float GetWheelNum ()
		{
				// The scroll axis is negated, so scrolling up gives a negative wheel value.
				wheel = Input.GetAxis ("Mouse ScrollWheel") * -1;
				return wheel;
		}

}
