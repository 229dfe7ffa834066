/*
 * Base class for race dashboards. It forwards shift, start-press, N2O and QTE actions to
 * CRSceneRace.instance.uiControl, and leaves display hooks such as updateValue, showQTE and
 * checkIsN2O as empty virtuals for subclasses. Show hides the N2O control and both QTE controls
 * first. gameStart then calls checkIsN2O, letting the subclass decide whether N2O reappears.
 */
using UnityEngine;
public abstract class UI_carDial : CRBaseUI {

    /// <summary>
    /// UI_carDial1 sets this to true at the end of its OnStart.
    /// </summary>
    public bool isLoadOK = false;

    protected UI_carDial()
    {
    }

    public override void OnStart () {
    }

    public override void Show (bool bshow)
    {
        hideN2o();
        hideQTE(1);
        hideQTE(2);
        base.Show (bshow);
        if(bshow){
            // Showing the dial clears both guide click-restriction strings.
            CRGuideManger.canClickUI = string.Empty;
            CRGuideManger.canClickControl = string.Empty;
        }
    }

    public void OnButtonClick(GameObject go)
    {
        string n = go.name;
        if (n == "btnShiftUp") {
            Debuger.Log("#########btnShiftUp");
            CRSceneRace.instance.uiControl.ShiftUp();
        }
        if (n == "btnShiftDown") {
            CRSceneRace.instance.uiControl.ShiftDown();
        }
    }
    public void OnPress(){
        CRSceneRace.instance.uiControl.OnStartPress();
    }

    public void onRelease(){
        CRSceneRace.instance.uiControl.onStartRelease();
    }

    public virtual void startN20(){
        CRSceneRace.instance.uiControl.startN20();
    }
    
    public virtual void endN20(){
        CRSceneRace.instance.uiControl.endN20();
    }
    
    public void enableQTE(){
        Debuger.Log("#------------------------>>enableQTE");
        CRSceneRace.instance.uiControl.enableQTE();
    }
    public void disenableQTE(){
		Debuger.Log("#------------------------>>disenableQTE");
        CRSceneRace.instance.uiControl.disenableQTE();
    }
    
    public virtual void initData(PlayerControl carControl){

    }

    public virtual void gameStart()
    {
        
        Debuger.Log("gameStart");
        checkIsN2O();
        
    }

    public virtual void updateValue(){

    }

    public virtual void showQTE(int direction){

    }

    public virtual void hideQTE(int qteType){

    }

    public virtual void checkIsN2O(){
        
    }

    public virtual void setDialEnable(bool flag){

    }

    public virtual void hideN2o()
    {

    }
}
