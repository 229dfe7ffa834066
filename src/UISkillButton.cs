/*
 * On press release, sends this button's skillID to the skill manager.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UISkillButton : MonoBehaviour
{
	public uint skillID;
	void OnPress(bool pressed){
		if(pressed == false){
			CRSkillManager.instance.ModifySkillState(skillID);
		}
	}
}
