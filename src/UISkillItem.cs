/*
 * Shows one skill's level, effects, training state and cost, reading live progress from
 * CRSkillManager and level data from CRConfigManager. Init resolves child widgets and hands the
 * skill id to the training button; updateSkill initialises lazily and redraws, and Update repeats
 * it every frame only while the skill is training, so the countdown keeps moving.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UISkillItem : MonoBehaviour {
	
	uint skillID;
	//状态 0 已满级 1 正在训练 2 可训练
	int mState;
	//状态text
	UILabel labText;
	//倒计时
	UILabel labCDTime;
	//训练费用
	UILabel labmoney;
	//等级
	UILabel lab_skillLv;
	//费用图片
	UISprite spr_money;
	//训练按钮
	UISprite spr_btn;
	//玩家等级
	UILabel lab_charLv;
	//当前效果
	UILabel lab_curEff;
	//下级效果
	UILabel lab_nextEff;
	
	bool isInit = false;
	
	UISlider proTime;
	
	public void Init(){
		Transform trans = transform;
		// The GameObject's name must be the skill id as digits; uint.Parse throws otherwise.
		skillID = uint.Parse(name);
		labText = trans.FindChild("Status/labText").GetComponent<UILabel>();
		labCDTime = trans.FindChild("Status/labCDTime").GetComponent<UILabel>();
		labmoney = trans.FindChild("money/labmoney").GetComponent<UILabel>();
		lab_skillLv = trans.FindChild("Status/lab_skillLv").GetComponent<UILabel>();
		spr_money = trans.FindChild("money/spr_money").GetComponent<UISprite>();
		spr_btn = trans.FindChild("btn/spr_btn").GetComponent<UISprite>();
		proTime = trans.FindChild("Status/slider").GetComponent<UISlider>();
		lab_charLv = trans.FindChild("Status/labNeedLv").GetComponent<UILabel>();
		lab_curEff = trans.FindChild("gp_effect/labCurEfftect").GetComponent<UILabel>();
		lab_nextEff = trans.FindChild("gp_effect/labNextEfftect").GetComponent<UILabel>();
		
		UISkillButton cacheSkillBtn = trans.FindChild("btn").GetComponent<UISkillButton>();
		cacheSkillBtn.skillID = skillID;
		
		isInit = true;
	}
	
	void Update(){
		// mState starts at 0, so nothing refreshes here until showSkillInfo has set it to 1.
		if(enabled == false || mState != 1)
			return;
		updateSkill();
	}
	
	public void updateSkill(){
		if(isInit == false){
			Init();
		}
		CRSkillManager.SkillInfo info = CRSkillManager.mSkillData[skillID];
		showSkillInfo(info);
	}
	
	public void showSkillInfo(CRSkillManager.SkillInfo info){
			
		CRConfigManager.SkillObj curObj = CRConfigManager.cfg_Skills[skillID][info.data.Lv];
		// nextObj starts as the current level, so at max level both effect labels show the same
		// value.
		CRConfigManager.SkillObj nextObj = CRConfigManager.cfg_Skills[skillID][info.data.Lv];
		if(info.data.Lv < CRSkillManager.MAX_SKILL_LV)
			nextObj = CRConfigManager.cfg_Skills[skillID][info.data.Lv + 1];
		lab_charLv.text = curObj.sk_needlv.ToString();
		
		if(info.data.Id == (uint)SkillType.ST_GetSilver){
			// The effect is cut to an int before multiplying by 6, so a fractional 2.5 shows as
			// 12.
			lab_curEff.text = ((int)curObj.sk_effect * 6).ToString();
			lab_nextEff.text = ((int)nextObj.sk_effect * 6).ToString();
		}else{
			lab_curEff.text = curObj.sk_effect.ToString();
			lab_nextEff.text = nextObj.sk_effect.ToString();
		}
		if(info.data.Lv == CRSkillManager.MAX_SKILL_LV){
			mState = 0;
			spr_btn.spriteName = "max";
			// At max level the cost group, the parent of labmoney, is hidden.
			NGUITools.SetActive(labmoney.transform.parent.gameObject,false);
			proTime.value = 1;
			labCDTime.text = string.Empty;
			labText.text = CRConfigManager.cfg_Skills[skillID][info.data.Lv].sk_name;
			
		}else if(info.data.State == 1){
			mState = 1;
			spr_btn.spriteName = "fastTraining";
			
			double nowT = info.nowTime;
			// Remaining time is clamped at 0, so an overrun never shows a negative countdown.
			int timeData = info.needTime - (int)nowT;
			if(timeData < 0)
				timeData = 0;
			proTime.value = (float)info.nowTime/info.needTime;
			labCDTime.text = Util.TimeToStr(timeData);
			labText.text = CRConfigManager.cfg_Skills[skillID][info.data.Lv].sk_name;
			// Gold cost is 10 per started minute left: needTime 600 and nowTime 130 leave 470 s,
			// which CountPayForTime rounds up to 8 minutes, giving 80.
			int money = Util.CountPayForTime((int)info.nowTime,info.needTime) * 10;
			labmoney.text = money.ToString();
			spr_money.spriteName = "jinbi_01";
		}else{
			mState = 2;
			spr_btn.spriteName = "startTraining";
			//训练
			spr_money.spriteName = "yinbi";
			labmoney.text = CRConfigManager.cfg_Skills[skillID][info.data.Lv].sk_silver.ToString();
			proTime.value = 0;
			labCDTime.text = Util.TimeToStr((int)curObj.sk_time);
			labText.text = CRConfigManager.cfg_Skills[skillID][info.data.Lv].sk_name;
		}
		
		lab_skillLv.text = info.data.Lv + "";
		
	}
}
