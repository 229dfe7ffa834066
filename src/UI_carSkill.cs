/*
 * Drives the four skill slots on the car skill panel. OnStart maps skill IDs 10001 to 10004 to the
 * UISkillItem components on child objects with the same names. It registers updateSkill with
 * CRSkillManager so that a changed skill refreshes only its own slot, then starts hidden. Showing
 * the panel refreshes every slot, sets the title and subscribes to mainReturn, which hides the
 * panel and reopens UI_carMain.
 */
using UnityEngine;
using System.Collections.Generic;
/*
 * UI界面 车七大技能的操作
 * 此界面的操作通常企图通过配置单元表来实现（数据与UI操作完全分离，操作所有的技能都是通过技能ID）
 * 
 */ 
public class UI_carSkill : CRBaseUI
{
    public static UI_carSkill instance;
    private Dictionary<uint, UISkillItem> skill_Items = new Dictionary<uint,UISkillItem>(4);      //存储着4个UISkillItem
    public override void OnStart()
    {
        instance = this;
        groupID = 1;
        skill_Items[10001] = mTrans.FindChild("10001").GetComponent<UISkillItem>();      //依次添加界面上的物体（UISkillItem脚本）
        skill_Items[10002] = mTrans.FindChild("10002").GetComponent<UISkillItem>();
        skill_Items[10003] = mTrans.FindChild("10003").GetComponent<UISkillItem>();
        skill_Items[10004] = mTrans.FindChild("10004").GetComponent<UISkillItem>();
        // Registered once per OnStart. From then on each skill change reaches updateSkill with its
        // ID, and the handler does not check whether the panel is visible.
        CRSkillManager.instance.AddSkillChangeHandler(updateSkill);         //对每一项技能添加刷新技能的方法
        Show(false);
    }
    public override void Show(bool bshow)       //UI界面开关，外部显隐此界面的时候调用的方法，初始化时会关闭该界面
    {
        if (bshow && skill_Items.Count > 0)
        {
            foreach (UISkillItem item in skill_Items.Values)            //以上面物体的个数为循环条件多次循环，每次更新一个技能脚本（更新4次）
            {
                item.updateSkill();
            }
            UI_carMain.instance.ChangeTitle(26);                        //修改标题上的文字
            Messenger.AddListener("mainReturn", OnReturn);           //添加技能界面后退时候的监听
        }
        else if (Messenger.eventTable.ContainsKey("mainReturn"))     //如果关闭了技能管理界面，并且已经添加监听了，则把监听移除
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
        base.Show(bshow);
    }
    private void OnReturn()     //界面后退，关掉技能界面，强制打开车库界面
    {
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain");
    }
    private void updateSkill(uint id)      //通过技能ID来从4个技能脚本中找到对应的那个脚本，调用“更新技能”的方法
    {
        // The ID must be one of the four keys filled in OnStart; any other ID makes the dictionary
        // indexer throw KeyNotFoundException.
        skill_Items[id].updateSkill();
    }
    public void OnButtonClick(GameObject go)       //界面按钮的回调方法
    {
        string tagstr = go.name;
        if (tagstr == "btnClose")   //如果按下了关闭按钮，则关闭该界面
        {
            Show(false);
        }
    }
}
