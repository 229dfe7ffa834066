/*
 * Runs scene startup as a coroutine: SceneInit, then a wait on isSceneInitOK, then SceneUIInit,
 * then a wait on isSceneUIInitOK, then SceneInitFinish. Progress is pushed to the loading bar
 * every frame while it waits. SceneInit registers PacketProc with NetworkMgr and OnDestroy removes
 * it, so overrides of SceneInit must call the base.
 */
using System.Collections;
using UnityEngine;

public class CRSceneBase : MonoBehaviour
{
	private IEnumerator Start()
	{
		SceneInit();

		while (!isSceneInitOK())
		{
			// Init progress (0–100) fills the first 0.95 of the bar and UI progress fills the last
			// 0.05; an init progress of 50 gives 50*0.95*0.01 = 0.475.
			UI_carLoading.SetPro(getSceneInitProgress()*0.95f*0.01f);
			
			yield return 0;
		}
		
		SceneUIInit();
		
		while (!isSceneUIInitOK())
		{
			UI_carLoading.SetPro(0.95f+getSceneUIProgress()*0.05f*0.01f);
			
			yield return 0;
		}

		UI_carLoading.SetPro (100);
		yield return 0;

		SceneInitFinish();
		
	}
	
	private void OnDestroy()
	{
		if (NetworkMgr.instance)
			NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
		
		SceneDestroy();
	}

	protected virtual void SceneDestroy()
	{
	}
	
	protected virtual void SceneInit()
	{
		NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}
	
	protected virtual void SceneUIInit()
	{

	}
	
	protected virtual void SceneInitFinish()
	{
	}
	
	protected virtual bool isSceneInitOK()
	{
		return true;
	}
	
	protected virtual bool isSceneUIInitOK()
	{
		return true;
	}
	
	protected virtual float getSceneInitProgress()
	{
		return 0f;
	}
	protected virtual float getSceneUIProgress()
	{
		return 0f;
	}
	
	protected virtual void StopGame()
	{

	}
	
	protected virtual void PacketProc(int id, System.IO.Stream body)
	{

	}
}
