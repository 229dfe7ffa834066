using UnityEngine;

/// <summary>
/// Default behaviour reads the mouse axes; subclasses keep the last gesture in inputType and wheel.
/// </summary>
public abstract class InputBase {

	/// <summary>
	/// The type of the input.
	/// </summary>
	public InputType inputType = InputType.None;//记录InputType
	/// <summary>
	/// Last wheel value returned by GetWheelNum.
	/// </summary>
	public float wheel = 0;

	/// <summary>
	/// Gets the type of the input.
	/// </summary>
	/// <returns>
	/// The input type.
	/// </returns>
	public virtual InputType GetInputType(){
		return inputType;
	}

	/// <summary>
	/// Sets the type of the input.
	/// </summary>
	public virtual void SetInputType(){}

	/// <summary>
	/// 用于获取当前视角的坐标系
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public virtual void GetDeltaPosition (out float x, out float y) {
			// Reads the mouse axes.
			x = Input.GetAxis ("Mouse X");
			y = Input.GetAxis ("Mouse Y");
	}

	/// <summary>
	/// Gets the delta position.
	/// </summary>
	/// <returns>The delta position.</returns>
	public virtual Vector2 GetDeltaPosition () {
			return new Vector2 {
					x = Input.GetAxis ("Mouse X"),
					y = Input.GetAxis ("Mouse Y")
			};
	}

	/// <summary>
	/// Gets the wheel number.
	/// </summary>
	/// <returns>The wheel number.</returns>
	public virtual float GetWheelNum(){
				return wheel;
	}
}
