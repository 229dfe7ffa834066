/*
 * Pre-race countdown: it steps through ready, 3, 2, 1 and go as CRSceneRace's PrepareTime climbs
 * toward StartTime. It uses two sprites so the outgoing word flattens while the incoming one pops
 * in, and it plays a voice clip named after each word. After go, the panel hides itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_carReady : CRBaseUI
{
    UISprite ico1;
    UISprite ico2;
    int index = 0;

    List<string> icoNames = new List<string>(5);

    public override void OnStart()
    {
        ico1 = mTrans.Find("ico1").GetComponent<UISprite>();
        ico2 = mTrans.Find("ico2").GetComponent<UISprite>();

        ico2.transform.localScale = new Vector3(1, 0, 1);

        icoNames.Add("ready");
        icoNames.Add("ready_3");
        icoNames.Add("ready_2");
        icoNames.Add("ready_1");
        icoNames.Add("ready_go");

        CRUIManager.instance.setSpriteIco(ico1,"Atlas_Word",icoNames[0]);
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            index = 0;
            ico1.spriteName = icoNames[index];
            ico1.MakePixelPerfect();
            ico2.transform.localScale = new Vector3(1, 0.01f, 1);
        }
    }

    void Update()
    {
        if (isShow())
        {
            float currTime = CRSceneRace.instance.PrepareTime;
            float countTime = CRSceneRace.StartTime;
            // Each post-decrement lowers the threshold by one second. With StartTime 4,
            // PrepareTime 1.5 picks index 1 (ready_3), 2.5 picks index 2, 3.5 picks index 3 and
            // anything above 4 picks index 4 (go); at 1 or below nothing changes.
            if (currTime > countTime--)
            {
                changeIco(4);
            }
            else if (currTime > countTime--)
            {
                changeIco(3);
            }
            else if (currTime > countTime--)
            {
                changeIco(2);
            }
            else if (currTime > countTime--)
            {
                changeIco(1);
            }
        }
    }

    void changeIco(int i)
    {
        if (index == i)
        {
            return;
        }
        // ico1 takes the outgoing word and flattens over 0.2 s, while ico2 grows into the new word
        // from 1.5 times its size.
        CRUIManager.instance.setSpriteIco(ico1, "Atlas_Word", icoNames[index]);
        ico1.MakePixelPerfect();
        Vector3 scale = ico1.transform.localScale;
        scale.y = 0.01f;
        iTween.ScaleTo(ico1.gameObject, scale, 0.2f);

        index = i;
        CRUIManager.instance.setSpriteIco(ico2, "Atlas_Word", icoNames[index]);
        ico2.MakePixelPerfect();
        scale = ico2.transform.localScale * 1.5f;
        iTween.ScaleFrom(ico2.gameObject, scale, 0.5f);
        CRVoiceManager.instance.PlayAudio(icoNames[index]);

        if (index == 4)
        {
            Invoke("end", 1.5f);
        }
    }

    void end()
    {
        Show(false);
    }
}
