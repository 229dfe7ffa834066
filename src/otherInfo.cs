/*
 * Plain holder of public fields, with no behavior of its own.
 */
using UnityEngine;

public class  oTherInfo {
	public  int type;
	public  uint raceID;
	public string oName;
	public uint oSex;
	public string Figureurl;
}
