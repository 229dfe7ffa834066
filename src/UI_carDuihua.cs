/*
 * Runs a pre-race dialogue. On show, the panel slides from startPos to endPos over three seconds,
 * the player's and the boss's portraits are set, and lines from cfg_FightTalk for the current
 * level are shown one per click on objBj. When no line exists for the next stage, the panel hides
 * and CRRaceManager's TalkEnd is called.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_carDuihua : CRBaseUI {
    public static UI_carDuihua instance;

    private UISprite icoMy;
    private UISprite icoOther;
    private GameObject objInfoMy;
    private GameObject objInfoOther;
    private UILabel labTalkMy;
    private UILabel labTalkOther;

    private Transform startPos;
    private Transform endPos;

    private GameObject moveBj;
    /// <summary>
    /// Race id taken from CRRaceManager.currLevel on show; it keys both cfg_Races and
    /// cfg_FightTalk.
    /// </summary>
    public uint nowFightID;

    /// <summary>
    /// 1-based line number within the current fight's dialogue.
    /// </summary>
    public uint nowStage = 1;

    public override void OnStart()
    {
        instance = this;

        startPos = transform.Find("startPos");
        endPos = transform.Find("endPos");
        moveBj = transform.Find("moveObj").gameObject;

        moveBj.transform.localPosition = startPos.localPosition;

        icoMy = moveBj.transform.Find("myLeftobj/headIco").GetComponent<UISprite>();
        icoOther = moveBj.transform.Find("otherRightobj/headIco").GetComponent<UISprite>();

        objInfoMy = moveBj.transform.Find("myLeftobj/objInfo").gameObject;
        objInfoOther = moveBj.transform.Find("otherRightobj/objInfo").gameObject;

        labTalkMy = objInfoMy.transform.Find("lblInfo").GetComponent<UILabel>();
        labTalkOther = objInfoOther.transform.Find("lblInfo").GetComponent<UILabel>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            MoveStart();

            nowFightID = CRRaceManager.currLevel;

            TalkStart();
        }
        else
        {
            // Resetting to startPos on hide lets the next Show slide the panel in again.
            moveBj.transform.localPosition = startPos.localPosition;
        }
    }

    public void MoveStart()
    {
        iTween.MoveTo(moveBj, endPos.position, 3);
    }

    public void TalkStart()
    {
        string tou = string.Empty;
        // The head sprite name is a gender prefix plus Figureurl; any gender other than 1 uses the
        // woman set.
        if (CRPlayerManager.mPlayerData.Gender == 1)
        {
            tou = "man_tou_" + CRPlayerManager.mPlayerData.Figureurl;
        }
        else
        {
            tou = "woman_tou_" + CRPlayerManager.mPlayerData.Figureurl;
        }
        CRUIManager.instance.setSpriteIco(icoMy, "Atlas_Head", tou);
        // The boss portrait is picked by the race's level, so level 3 gives boss3.
        string oTou = "boss" + CRConfigManager.cfg_Races[nowFightID].level.ToString();
        CRUIManager.instance.setSpriteIco(icoOther, "Atlas_Boss", oTou);

        nowStage = 1;
        SetStage();
    }

    /// <summary>
    /// fTarget 1 puts the line in the player's bubble and any other value in the opponent's; a
    /// stage with no entry ends the dialogue.
    /// </summary>
    public void SetStage()
    {
        objInfoMy.SetActive(false);
        objInfoOther.SetActive(true);

        if (CRConfigManager.cfg_FightTalk[nowFightID].ContainsKey(nowStage))
        {
            CRConfigManager.fightTalk fTalk = CRConfigManager.cfg_FightTalk[nowFightID][nowStage];
            if (fTalk.fTarget == 1)
            {
                objInfoMy.SetActive(true);
                objInfoOther.SetActive(false);
                labTalkMy.text = fTalk.fContent;
            }
            else {
                objInfoMy.SetActive(false);
                objInfoOther.SetActive(true);

                labTalkOther.text = fTalk.fContent;
            }
        }
        else {
            Show(false);

            CRRaceManager.instance.TalkEnd();
        }
    }

    public void OnButtonClick(GameObject go)
    {
        string btnName = go.name;
        // Each click on objBj advances one stage; clicking past the last line ends the talk.
        if (btnName == "objBj")
        {
            nowStage++;

            SetStage();
        }
    }
}
