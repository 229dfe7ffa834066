/*
 * Finds the four UISlider children zhuangdiliBar, speedBar, jiasuBar and controlBar once in
 * OnStart and fills them at once through Setvalue.
 */
using UnityEngine;

public class UI_carSpeed : CRBaseUI
{
    UISlider zhuangdiliBar;
    UISlider speedBar;
    UISlider jiasuBar;
    UISlider controlBar;
    public override void OnStart()
    {
        zhuangdiliBar = transform.Find("zhuangdiliBar").GetComponent<UISlider>();
        speedBar = transform.Find("speedBar").GetComponent<UISlider>();
        jiasuBar = transform.Find("jiasuBar").GetComponent<UISlider>();
        controlBar = transform.Find("controlBar").GetComponent<UISlider>();
        Setvalue();
    }

    /// <summary>
    /// Every slider gets a fixed value between 0 and 1 (0.3, 0.5, 0.7, 0.9 in field order), and
    /// nothing here reads car data, so calling it again restores exactly these values.
    /// </summary>
    public void Setvalue()
    {
        zhuangdiliBar.sliderValue = 0.3f;
        speedBar.sliderValue = 0.5f;
        jiasuBar.sliderValue = 0.7f;
        controlBar.sliderValue = 0.9f;
    }

    public void OnButtonClick(GameObject go)
    {
        string tagstr = go.name;
        if (tagstr == "ImgBtn_Game")
        {

        }

    }

    void Update()
    {
    }



}
